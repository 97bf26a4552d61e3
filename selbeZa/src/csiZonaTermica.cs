/*
 * Models a thermal zone as a property-grid object: the inputs (Descrizione, GG, Apav, Vlordo, eta)
 * are stored through getVar/setVar, and the outputs are recomputed on every read. The derived
 * getters form a chain. calcS and calcHT read statistics from component.getStatisticData2 with
 * 509. QT scales HT by GG, Q divides QT by eta, and Epi_mq and Epi_mc divide Q by area and volume.
 * Epi_limite and Classe hand values to Dlg311. Each derived getter writes its fresh value back
 * through setVarD or setVarS, so reading a property also changes stored state. The single
 * "Calcola" command reaches calcola through ExecuteAction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design; // necessario x editors

namespace selbeZa {
    public class csiZonaTermica : csiObject {

        /// <summary>
        /// The numeric prefixes make the property grid, which sorts categories alphabetically, list
        /// them in this order.
        /// </summary>
        private const string catGenerale = "1) Generale";
        private const string catInvolucro = "2) Involucro";
        private const string catImpianto = "3) Impianto";
        private const string catPrestazioni = "4) Prestazioni";
        private const string catVerifica = "5) Verifica";

        //dichiarazione costruttori
        public csiZonaTermica(csiComponent component) : base(component, 0) {
        }

        /// <summary>
        /// Unlike the one-argument constructor, this overload always runs init; the three-argument
        /// overload leaves that choice to bInit.
        /// </summary>
        public csiZonaTermica(csiComponent component, int index) : base(component, index) {
            this.init();
        }

        public csiZonaTermica(csiComponent component, int index, bool bInit) : base(component, index) {
            if (bInit) this.init();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName() {
            return "ZonaTermica";
        }

        public override int csiType() {
            return 508;
        }

        public override int getIcon(int mode)
        {
            return 1065;
        }

        /// <summary>
        /// Reports a passing check for every mode without looking at any property value.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Builds a fresh dictionary on each call with one command whose cmd number is cmds.Count +
        /// 1, that is 1, keyed by its title "Calcola". ExecuteAction compares the key it gets back
        /// against that same string.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands() {
            var cmds = new Dictionary<string, csiActionCommand>();
            var cmd = new csiActionCommand(this.component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.icon = 1055;
            cmd.bDataEditView = true;
            cmd.title = "Calcola";
            cmds.Add(cmd.title, cmd);
            return cmds;
        }

        /// <summary>
        /// Takes element 1 of the array returned for 509 and "Superficie". When the component
        /// returns null, the result is 0, which makes SV 0 as well.
        /// </summary>
        public double calcS()
        {
            double[] stats = component.getStatisticData2(509, "Superficie");
            if (!object.Equals(stats, null))
                return stats[1];
            return 0d;
        }

        /// <summary>
        /// Same lookup as calcS, but for the "SxU" field. A null array gives 0, which then turns
        /// QT, Q, Epi_mq and Epi_mc into 0.
        /// </summary>
        public double calcHT()
        {
            double[] stats = component.getStatisticData2(509, "SxU");
            if (!object.Equals(stats, null))
                return stats[1];
            return 0d;
        }

        /// <summary>
        /// Example: GG = 2000 and calcHT() = 100 give 0.22 × 2000 × 100 = 44000. It calls calcHT
        /// directly instead of reading HT, so the "HT" variable is not written here.
        /// </summary>
        public double calcQT()
        {
            return 0.22 * GG * calcHT();
        }

        /// <summary>
        /// Reading SV here recomputes calcS and stores "SV" as a side effect before the value is
        /// passed on together with GG.
        /// </summary>
        public double calcEpiLimite() { 
            return Dlg311.getEpi_limiteResid(GG, SV);
        }

        /// <summary>
        /// Reading Epi_mq walks the chain Epi_mq → Q → QT → calcHT and stores "QT", "Q" and
        /// "Epi_mq" along the way.
        /// </summary>
        public string getClasse() {
            return Dlg311.getClasse(Epi_mq);
        }

        /// <summary>
        /// Builds a ZonaTermica from the current Vlordo and Apav and assigns the same two values to
        /// Superficie and Volume. It then saves to a file named after the active file with ".log"
        /// appended, inside the component's temp path, and only after that runs calculate.
        /// </summary>
        public void calcola() {
            ZonaTermica zona = new ZonaTermica("Napoli", Vlordo, Apav);
            zona.Superficie = Apav;
            zona.Volume = Vlordo;
            zona.save(this.component.getTempPath() + component.getActiveFileName(2) + ".log");
            zona.calculate();
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione"), Category(catGenerale)]
        public string Descrizione
        {
            get
            {
                return this.getVarS("Descrizione");
            }
            set
            {
                this.setVar("Descrizione", value);
            }
        }

        [Description("Gradi giorno"), Category(catGenerale), DisplayName("Gradi Giorno"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double GG
        {
            get
            {
                return this.getVarD("GG");
            }
            set
            {
                this.setVar("GG", value);
            }
        }

        [Description("Superficie netta calpestabile"), Category(catInvolucro), DisplayName("Superficie calpestabile"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Apav
        {
            get
            {
                return this.getVarD("Apav");
            }
            set
            {
                this.setVar("Apav", value);
            }
        }

        [Description("Volume lordo"), Category(catInvolucro), DisplayName("Volume lordo"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vlordo
        {
            get
            {
                return this.getVarD("Vlordo");
            }
            set
            {
                this.setVar("Vlordo", value);
            }
        }

        [Description("Rapporto superficie/volume"), Category(catInvolucro), DisplayName("S/V"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double SV
        {
            get
            {
                // Divides only when Vlordo is positive, so a zero or negative volume stores and
                // returns 0. Example: calcS() = 300 and Vlordo = 1000 give 0.3.
                if (Vlordo > 0)
                    return setVarD("SV", calcS() / Vlordo);
                return this.setVarD("SV", 0);
            }
        }

        [Description("Coefficiente globale di trasmissione termica [W/K]"), Category(catInvolucro), TypeConverter(typeof(selneNorDoubleConverter))]
        public double HT
        {
            get
            {
                // There is no setter, so the grid shows this as read-only; each display recomputes
                // calcHT and stores it under "HT".
                return this.setVarD("HT", this.calcHT());
            }
        }

        [Description("Fabbisogno di energia termica [kWh]"), Category(catInvolucro), TypeConverter(typeof(selneNorDoubleConverter))]
        public double QT
        {
            get
            {
                return this.setVarD("QT", this.calcQT());
            }
        }

        [Description("Rendimento globale"), Category(catImpianto), DisplayName("Rendimento globale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double eta
        {
            get
            {
                return this.getVarD("eta");
            }
            set
            {
                this.setVar("eta", value);
            }
        }

        [Description("Fabbisogno di energia primaria per la climatizzazione invernale [kWh/anno]"), Category(catPrestazioni), DisplayName("Fabbisogno primario invernale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q
        {
            get
            {
                // Guards the division by eta, so eta 0 yields 0. Example: QT 44000 and eta 0.8
                // give 55000.
                if (eta != 0)
                    return this.setVarD("Q", (QT/eta));
                return this.setVarD("Q", 0);
            }
        }

        [Description("Indice di prestazione energetica per la climatizzazione invernale [kWh/mq/anno]"), Category(catPrestazioni), DisplayName("Indice di prestazione energetica invernale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Epi_mq
        {
            get
            {
                // Example: Q 55000 over Apav 100 gives 550. Apav 0 yields 0 instead of a division
                // by zero.
                if (Apav != 0)
                    return this.setVarD("Epi_mq", (Q / Apav));
                return this.setVarD("Epi_mq", 0);
            }
        }

        [Description("Indice di prestazione energetica per la climatizzazione invernale [kWh/mc/anno]"), Category(catPrestazioni), DisplayName("Indice di prestazione energetica invernale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Epi_mc
        {
            get
            {
                // Uses the same Q but divides by Vlordo, so 55000 over 1000 gives 55. Vlordo 0
                // yields 0.
                if (Vlordo != 0)
                    return this.setVarD("Epi_mc", (Q / Vlordo));
                return this.setVarD("Epi_mc", 0);
            }
        }

        [Description("Indice di prestazione energetica limite per la climatizzazione invernale [kWh/mc/anno]"), Category(catVerifica), DisplayName("Indice di prestazione energetica invernale limite"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Epi_limite
        {
            get
            {
                // Read-only; each read recomputes through calcEpiLimite, which itself reads SV and
                // GG.
                return this.setVarD("Epi_limite", calcEpiLimite());
            }
        }

        [Description("Classe energetica"), Category(catVerifica)]
        public string Classe
        {
            get
            {
                // Stores the text from getClasse under "Classe" with setVarS, recomputing the
                // whole Epi_mq chain first.
                return this.setVarS("Classe", getClasse());
            }
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Maps the numeric action back to a key through the dictionary from getCommands. The
            // title set there and the string compared here must stay identical, and any other key
            // returns false.
            string name = this.component.getCommandKey(this.getCommands(), action);
            if(name.Equals("Calcola"))
            {
                this.calcola();
                return true;
            }
            return false;
        }

    }
}
