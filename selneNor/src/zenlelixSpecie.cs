/*
 * Exposes a thermal zone to the property grid in five categories. GG, Apav, Vlordo, eta and
 * Descrizione are stored inputs read and written through getVar and setVar. The other properties
 * are recomputed on every read and written back with setVarD or setVarS. The computed chain runs
 * from component statistics (calcS, calcHT) through QT and Q to the per-area and per-volume
 * indices, then to the limit and class from selviRen.Dlg311. A single command, Calcola, is offered
 * and dispatched to calcola. ZonaTermicaStringConverter supplies fixed drop-down lists for
 * properties of two other object types.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using selneNor;
using System.Drawing.Design;
using System.ComponentModel;
using selneNor.core;
using WinForms = System.Windows.Forms;
using System.Drawing.Imaging;
using selneNor.Windows;
using selneNor.SDK.Core.Helper;
using selneNor.Controls;
using selneNor.Utils;

namespace selneNor
{
    public class zenlelixZonaTermica: zenlelixObject
    {
        private const string catGenerale = "1) Generale";
        private const string catInvolucro = "2) Involucro";
        private const string catImpianto = "3) Impianto";
        private const string catPrestazioni = "4) Prestazioni";
        private const string catVerifica = "5) Verifica";

        /// <summary>
        /// Passes index 0 and skips init, unlike the other two constructors.
        /// </summary>
        public zenlelixZonaTermica(zenlelixComponent component):base(component,0)
        {
        }
        public zenlelixZonaTermica(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit lets a caller create the object without running init.
        /// </summary>
        public zenlelixZonaTermica(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if(bInit)
                init();
        }
        public override void init()
        {
            base.init();
        }

        public override string objectName() { return "ZonaTermica"; }
        public override int zenlelixType() { return 508; }
        public override int getIcon(int mode) { return 1065; }
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> cmds = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand cmd;

            // cmd.cmd is cmds.Count + 1, so the single command gets number 1. Its title is also
            // the dictionary key that ExecuteAction compares against.
            cmd = new zenlelixActionCommand(this.component, (object)this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.icon = 1055;
            cmd.bDataEditView = true;
            cmd.title = "Calcola";
            cmds.Add(cmd.title, cmd);

            return cmds;
        }


        #region Categoria 1) Generale

        [Editor(typeof(pellelixTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(pellelixMultilineStringConverter))]
        [Description("Descrizione")]
        [Category(catGenerale)]
        public string Descrizione
        {
            get { return this.getVarS("Descrizione"); }
            set { this.setVar("Descrizione", value); }
        }

        [DisplayName("Gradi Giorno")]
        [Description("Gradi giorno")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double GG
        {
            get { return this.getVarD("GG"); }
            set { this.setVar("GG", value); }
        }

        #endregion

        #region Categoria 2) Involucro


        [DisplayName("Superficie calpestabile")]
        [Description("Superficie netta calpestabile")]
        [Category(catInvolucro)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Apav
        {
            get { return this.getVarD("Apav"); }
            set { this.setVar("Apav", value); }
        }

        [DisplayName("Volume lordo")]
        [Description("Volume lordo")]
        [Category(catInvolucro)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vlordo
        {
            get { return this.getVarD("Vlordo"); }
            set { this.setVar("Vlordo", value); }
        }

        [DisplayName("S/V")]
        [Description("Rapporto superficie/volume")]
        [Category(catInvolucro)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SV
        {
            get
            {
                // Reading SV recomputes and stores it as calcS divided by Vlordo, e.g. S 300 and
                // Vlordo 1000 give 0.3. When Vlordo is not positive it stores 0.
                if (this.Vlordo > 0.0) return this.setVarD("SV", this.calcS() / this.Vlordo);
                else return this.setVarD("SV", 0.0);
            }
        }

        [Description("Coefficiente globale di trasmissione termica [W/K]")]
        [Category(catInvolucro)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double HT
        {
            // HT and QT have no setter, so each read recalculates them from the component's
            // statistics and saves the result under the same name.
            get { return this.setVarD("HT", this.calcHT()); }
        }
        [Description("Fabbisogno di energia termica [kWh]")]
        [Category(catInvolucro)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double QT
        {
            get { return this.setVarD("QT", this.calcQT());}
        }

        #endregion

        #region Categoria 3) Impianto
        [DisplayName("Rendimento globale")]
        [Description("Rendimento globale")]
        [Category(catImpianto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double eta
        {
            get { return this.getVarD("eta"); }
            set { this.setVar("eta", value); }
        }
        #endregion

        #region Categoria 4) Prestazioni

        [DisplayName("Fabbisogno primario invernale")]
        [Description("Fabbisogno di energia primaria per la climatizzazione invernale [kWh/anno]")]
        [Category(catPrestazioni)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q
        {
            get
            {
                // Reading Q walks the chain QT, calcQT, calcHT. For example, GG 2000 and HT 150
                // give QT 0.22·2000·150 = 66000, and eta 0.8 then gives Q 82500. An eta of 0
                // stores 0 instead of dividing.
                if (this.eta != 0.0) return this.setVarD("Q", this.QT / this.eta);
                else return this.setVarD("Q", 0.0);
            }
        }

        [DisplayName("Indice di prestazione energetica invernale")]
        [Description("Indice di prestazione energetica per la climatizzazione invernale [kWh/mq/anno]")]
        [Category(catPrestazioni)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Epi_mq
        {
            get
            {
                // Divides Q by Apav, so 82500 over 100 gives 825. A zero area stores 0.
                if (this.Apav != 0.0) return this.setVarD("Epi_mq", this.Q / this.Apav);
                else return this.setVarD("Epi_mq", 0.0);
            }
        }

        [DisplayName("Indice di prestazione energetica invernale")]
        [Description("Indice di prestazione energetica per la climatizzazione invernale [kWh/mc/anno]")]
        [Category(catPrestazioni)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Epi_mc
        {
            get
            {
                // Uses the same Q as Epi_mq but divides by Vlordo, with the same zero guard.
                if (this.Vlordo != 0.0) return this.setVarD("Epi_mc", this.Q / this.Vlordo);
                else return this.setVarD("Epi_mc", 0.0);
            }
        }

        #endregion

        #region Categoria 5) Verifica

        [DisplayName("Indice di prestazione energetica invernale limite")]
        [Description("Indice di prestazione energetica limite per la climatizzazione invernale [kWh/mc/anno]")]
        [Category(catVerifica)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Epi_limite
        {
            // The limit depends on GG and SV, so reading it also recomputes and stores SV.
            get { return this.setVarD("Epi_limite", this.calcEpiLimite());}
        }
        [Description("Classe energetica")]
        [Category(catVerifica)]
        public string Classe
        {
            // The class is looked up from Epi_mq, so reading Classe refreshes HT, QT, Q and Epi_mq
            // along the way.
            get { return this.setVarS("Classe", this.getClasse());}
        }
        #endregion

        public double calcS()
        {
            // getStatisticData2 may return null, which yields 0. Otherwise the element at index 1
            // is used, and calcHT does the same with "SxU".
            double[] values = this.component.getStatisticData2(509, "Superficie");
            if (!object.Equals(values, null)) return values[1];
            return 0;
        }
        public double calcHT()
        {
            double[] values = this.component.getStatisticData2(509, "SxU");
            if (!object.Equals(values, null)) return values[1];
            return 0;
        }

        public double calcQT()
        {
            // Calls calcHT directly rather than reading HT, so computing QT does not store a new
            // HT value.
            return 0.22 * this.GG * this.calcHT();
        }
        public double calcEpiLimite()
        {
            return selviRen.Dlg311.getEpi_limiteResid(this.GG, this.SV);
        }
        public string getClasse()
        {
            return selviRen.Dlg311.getClasse(this.Epi_mq);
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Maps the action number back to a key through a newly built command dictionary, so
            // the title "Calcola" must match in getCommands and here. Any other key returns false.
            var key = this.component.getCommandKey(this.getCommands(), action);

            if (key.Equals("Calcola"))
            {
                this.calcola();
                return true;
            }

            return false;
        }

        public void calcola()
        {
            // Builds the selviRen zone from the current Vlordo and Apav with a fixed location
            // string, then sets Superficie and Volume again from the same values.
            selviRen.ZonaTermica tmp = new selviRen.ZonaTermica("Napoli", this.Vlordo, this.Apav);

            tmp.Superficie = this.Apav;
            tmp.Volume = this.Vlordo;

            // Saves the zone to a .log file named after the active file in the component's temp
            // path, before calculate runs.
            tmp.save(this.component.getTempPath() + this.component.getActiveFileName(2) + ".log");

            tmp.calculate();
        }
    }

    public class ZonaTermicaStringConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Exclusive standard values restrict the grid to picking one of the listed entries.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Matches on the owning type's Name string and the property name. Any other
            // combination falls through and returns null, so no list is offered.
            if (context.PropertyDescriptor.ComponentType.Name == "zenlelixElementoDisperdente")
            {
                if (context.PropertyDescriptor.Name == "Componente")
                    return new StandardValuesCollection(zenlelixElementoDisperdente._ListofComponente);
                else if (context.PropertyDescriptor.Name == "Confine")
                    return new StandardValuesCollection(zenlelixElementoDisperdente._ListofConfine);
                else if (context.PropertyDescriptor.Name == "Orientamento")
                    return new StandardValuesCollection(zenlelixElementoDisperdente._ListofOrientamento);

            }
            else if (context.PropertyDescriptor.ComponentType.Name == "zenlelixOmbreggiatura")
            {
                if (context.PropertyDescriptor.Name == "Tipo")
                    return new StandardValuesCollection(zenlelixOmbreggiatura._ListofTipo);
            }
            return null;
        }
    }


}
