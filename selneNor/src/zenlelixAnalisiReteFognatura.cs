/*
 * Holds the sewer-network analysis object: one record per network that turns a few typed-in values
 * into flow figures and stores network statistics fetched from the owning sewer component. The
 * stored statistics change only when update runs. That happens through the "Aggiorna" command in
 * ExecuteAction or a "@print" recalc. The flow properties are computed in their getters, each
 * reading the one before it. Abitanti and Dotazione give QmediaAcq, Kp gives the peak, and Cp
 * scales both for the sewer. The Selezione choice decides which part of the network update asks
 * statistics for.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using selneNor.dataCore;
using selneNor;
using selneNor.core;
using System.Xml.Serialization;

namespace selneNor
{
    [Serializable()]
    public class zenlelixAnalisiReteFognatura : zenlelixObject
    {
        #region FgnNetAnalisiRete
        public const string catGenerale = "A) Generale";
        /// <summary>
        /// Typed view of the owning component, used by update to call calcStatisticheRete. The cast
        /// in each constructor throws InvalidCastException if the component is not a
        /// zenlelixFgnNet.
        /// </summary>
        private zenlelixFgnNet _component;
        #region Costruttori e standard
        public zenlelixAnalisiReteFognatura(zenlelixComponent component) : base(component, 0) { _component = (zenlelixFgnNet)component; }
        public zenlelixAnalisiReteFognatura(zenlelixComponent component, int index) : base(component, index) { _component = (zenlelixFgnNet)component; }
        public override void setDefault() {
            base.setDefault();
        }   // end SetDefault
        // ritorna il identificativo dell'Object
        public override string objectName() { return "AnalisiReteFognatura"; }
        // aggiorna il tipo di Object
        public override int zenlelixType() { return (int)zenlelixObjType.tObjNot.AnalisiReteFognatura; }
        /// <summary>
        /// Reports that a network has only one instance of this object.
        /// </summary>
        public override bool isSingle() { return true; }
        #endregion
        /// <summary>
        /// Ricalcolo del numero di abitanti (se necessario)
        /// </summary>
        public override double calc(object sender, string varname, double value) {
            // Any variable name that contains "Abitanti" is answered with the inhabitant count of
            // the component's territory, using its loaded coordinates. The value passed in is
            // ignored in that case.
            if (varname.Contains("Abitanti")) {
                return component.getTerritorio().getNumAbitanti(component.getTerritorio().loadCoords());
            }
            // Every other variable keeps the value the caller supplied.
            return value;
        }

        /// <summary>
        /// aggiorna le statistiche prima della stampa se richiesto dal chiamante
        /// </summary>
        public override bool recalc(string name) {
            // Statistics are refreshed only for the "@print" request, so stored figures may be
            // stale for other callers. The method returns true whatever the name.
            if (name.Equals("@print")) update();
            return true;
        }
        /// <summary>
        /// Copies the array from calcStatisticheRete into named variables, so the read-only
        /// statistic properties below just read them back. The index-to-name mapping is fixed:
        /// slots 0 to 17 must match the order the component fills them in.
        /// </summary>
        public void update() {
            // preleva le statistiche
            double[] stats = _component.calcStatisticheRete(Selezione.Equals(_ListofSelezione[1]));
            // aggiorna le statistiche di rete
            setVar("Lunghezza", Math.Round(stats[0], 2));
            // Dividing by 10000 turns square metres into hectares, the unit declared on
            // SuperficieBacino. For example, 250000 becomes 25.
            setVar("SuperficieBacino", Math.Round(stats[1] / 10000.0, 2));
            setVar("Pmin", stats[2]);
            setVar("Pmax", stats[3]);
            // Count slots come back as doubles and are truncated by the int cast. Pmin and Pmax
            // are stored unrounded.
            setVarI("NumPozzetti", (int)stats[4]);
            setVarI("NumPozzettiSalto", (int)stats[5]);
            setVarI("NumCollettori", (int)stats[6]);
            setVarI("NumSollevamenti", (int)stats[7]);
            setVarI("NumScaricatori", (int)stats[8]);
            setVar("Phi", Math.Round(stats[9], 2));
            setVar("Salto", Math.Round(stats[10], 2));
            // Rounded to a whole number because UtenzeServite is read back as an int.
            setVar("UtenzeServite", Math.Round(stats[11], 0));
            setVar("Volume", Math.Round(stats[12], 2));
            setVar("Qmax", Math.Round(stats[13], 2));
            // These four counts are stored through setVar, not setVarI, yet the properties read
            // them back with getVarI.
            setVar("NumPunti", stats[14]);
            setVar("NumAreeColanti", stats[15]);
            setVar("NumAreeConsumo", stats[16]);
            setVar("NumProfili", stats[17]);
        }
        // ritorna la lista di comandi disponibili
        public override Dictionary<string, zenlelixActionCommand> getCommands() {
            // A new dictionary is built on every call, and ExecuteAction rebuilds it to resolve
            // the action number. Titles are the keys, so two commands with the same title would
            // make Add throw.
            Dictionary<string, zenlelixActionCommand> commands = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
            // The first command gets number 1, because Count is 0 at this point. Its bSend2obj
            // flag routes it back to this object, where ExecuteAction recognises the "Aggiorna"
            // title.
            ac.cmd = commands.Count + 1; ac.bSend2obj = true; ac.ot_type = zenlelixType(); ac.title = "Aggiorna"; ac.icon = 0x43F;ac.bDataEditView = true;
            commands.Add(ac.title, ac);
            ac = new zenlelixActionCommand(component, this);
            // The second command uses the TABLEFORM mode number rather than a sequential one. It
            // has no special branch in ExecuteAction.
            ac.cmd = (int)zenlelixActionCommand.mode.TABLEFORM; ac.ot_type = zenlelixType(); ac.title = "Esplora dati"; ac.icon = 0x140;ac.bDataEditView = true;
            commands.Add(ac.title, ac);
            return commands;
        }
        // risponde all'azione richiesta
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            // Translates the numeric action back into a command title, using the same list the UI
            // was given.
            string cmd = component.getCommandKey(getCommands(), action);
            // For "Aggiorna", the statistics are recomputed first and then refresh is called, so
            // the display shows the new values.
            if (cmd.Equals("Aggiorna")) { update(); refresh(); }
            // Every action, handled or not, is also passed on to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #region property della fognatura
        [Category(catGenerale), Editor(typeof(pellelixCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Description("Numero di abitanti equivalenti\nValore utilizzato nelle funzioni di analisi")]
        public int Abitanti {
            get { return getVarI("Abitanti"); }
            set { setVarRange("Abitanti", value); }
        }
        [Category(catGenerale), Description("Dotazione l/(ab x g)\nValore utilizzato nelle funzioni di analisi")]
        public double Dotazione {
            get { return getVarD("Dotazione"); }
            set { setVarRange("Dotazione", value); }
        }
        [Category(catGenerale), selneNor.core.SdMAttribute(uSdM.litri_sec, uSdM.litri_sec), TypeConverterAttribute(typeof(selneNorDoubleConverter)), DisplayName("Qmedia in acquedotto"),
        Description("Portata media in acquedotto\nValore utilizzato nelle funzioni di analisi")]
        public double QmediaAcq {
            // Converts l/(ab x g) to l/s by dividing by 86400 seconds. For example, 200 × 4320 /
            // 86400 = 10 l/s. The result is stored via setVarD and its return value is handed
            // back, so reading the property also writes the variable.
            get { return setVarD("QmediaAcq", Dotazione * Abitanti / (24 * 60 * 60)); }
        }
        [Category(catGenerale), Description("Coefficiente di punta\nValore utilizzato nelle funzioni di analisi")]
        public double Kp {
            get { return getVarD("Kp"); }
            set { setVarRange("Kp", value); }
        }
        [Category(catGenerale), selneNor.core.SdMAttribute(uSdM.litri_sec, uSdM.litri_sec), TypeConverterAttribute(typeof(selneNorDoubleConverter)), DisplayName("Qpunta in acquedotto"),
        Description("Portata di punta in acquedotto\nValore utilizzato nelle funzioni di analisi")]
        public double QpuntaAcq {
            // Peak flow is the mean flow times Kp. For example, 10 l/s × 2 = 20 l/s. This is also
            // written back on each read.
            get { return setVarD("QpuntaAcq", QmediaAcq * Kp); }
        }
        [Category(catGenerale), Description("Coefficiente di parzializzazione\nValore utilizzato nelle funzioni di analisi")]
        public double Cp {
            get { return getVarD("Cp"); }
            set { setVarRange("Cp", value); }
        }
        /// <summary>
        /// Index 0 is the default for Selezione. Only index 1 makes update pass true to
        /// calcStatisticheRete.
        /// </summary>
        public static string[] _ListofSelezione = new string[] { "Tutta la rete", "Esplora dati" };
        [Category(catGenerale), Description("Seleziona tutta la rete o una parte di essa"), TypeConverter(typeof(objStringConverter))]
        public string Selezione {
            // Falls back to "Tutta la rete" when the stored value fails getCheckString's check.
            get { return getCheckString("Selezione", _ListofSelezione[0]); }
            set { setVar("Selezione", value); }
        }
        [Category(catGenerale), selneNor.core.SdMAttribute(uSdM.litri_sec, uSdM.litri_sec), TypeConverterAttribute(typeof(selneNorDoubleConverter)), DisplayName("Qmedia in fognatura"),
        Description("Portata media")]
        public double QmediaFgn {
            // Sewer mean flow is the supply mean flow times Cp. For example, 10 × 0.8 = 8 l/s.
            get { return setVarD("QmediaFgn", QmediaAcq * Cp); }
        }
        [Category(catGenerale), selneNor.core.SdMAttribute(uSdM.litri_sec, uSdM.litri_sec), TypeConverterAttribute(typeof(selneNorDoubleConverter)), DisplayName("Qpunta in fognatura"),
        Description("Portata di punta")]
        public double QpuntaFgn {
            // Same scaling applied to the peak. For example, 20 × 0.8 = 16 l/s.
            get { return setVarD("QpuntaFgn", QpuntaAcq * Cp); }
        }
        [Category("E) Elementi"), Description("Numero di pozzetti totali"), DisplayName("Punti")]
        public int NumPunti {
            get { return getVarI("NumPunti"); }
        }
        [Category("E) Elementi"), Description("Numero di aree colanti"), DisplayName("Aree colanti")]
        public int NumAreeColanti {
            get { return getVarI("NumAreeColanti"); }
        }
        [Category("E) Elementi"), Description("Numero di aree di consumo"), DisplayName("Aree di consumo")]
        public int NumAreeConsumo {
            get { return getVarI("NumAreeConsumo"); }
        }
        [Category("E) Elementi"), Description("Numero di pozzetti totali"), DisplayName("Pozzetti")]
        public int NumPozzetti {
            get { return getVarI("NumPozzetti"); }
        }
        [Category("E) Elementi"), Description("Numero di pozzetti di salto"), DisplayName("Pozzetti di salto")]
        public int NumPozzettiSalto {
            get { return getVarI("NumPozzettiSalto"); }
        }
        [Category("E) Elementi"), Description("Numero di collettori"), DisplayName("Collettori")]
        public int NumCollettori {
            get { return getVarI("NumCollettori"); }
        }
        [Category("E) Elementi"), Description("Numero di scaricatori"), DisplayName("Scaricatori")]
        public int NumScaricatori {
            get { return getVarI("NumScaricatori"); }
        }
        [Category("E) Elementi"), Description("Numero di sollevamenti"), DisplayName("Sollevamenti")]
        public int NumSollevamenti {
            get { return getVarI("NumSollevamenti"); }
        }
        [Category("E) Elementi"), Description("Numero di profili"), DisplayName("Profili")]
        public int NumProfili {
            get { return getVarI("NumProfili"); }
        }

        [Category("S) Statistiche"), selneNor.core.SdMAttribute(uSdM.ha, uSdM.ha), Description("Estensione del bacino")]
        public double SuperficieBacino {
            get { return getVarD("SuperficieBacino"); }
        }
        [Category("S) Statistiche"), Description("Phi medio del bacino")]
        public double Phi {
            get { return getVarD("Phi"); }
        }
        [Category("S) Statistiche"), Description("Numero di utenze servite"), DisplayName("Utenze")]
        public int UtenzeServite {
            get { return getVarI("UtenzeServite"); }
        }
        [Category("S) Statistiche"), selneNor.core.SdMAttribute(uSdM.m, uSdM.ft), Description("Lunghezza della rete")]
        [Json(true)]
        public double Lunghezza {
            get { return getVarD("Lunghezza"); }
        }
        [Category("S) Statistiche"), selneNor.core.SdMAttribute(uSdM.mc, uSdM.mc), Description("Volume invasato della rete")]
        public double Volume {
            get { return getVarD("Volume"); }
        }
        [Category("S) Statistiche"), selneNor.core.SdMAttribute(uSdM.m, uSdM.ft), Description("Salto totale")]
        public double Salto {
            get { return getVarD("Salto"); }
        }
        [Category("S) Statistiche"), selneNor.core.SdMAttribute(uSdM.min, uSdM.min), TypeConverterAttribute(typeof(selneNorDoubleConverter)), DecimalAttribute(0), DisplayName("Tempo di corrivazione"),
        Description("Tempo di corrivazione")]
        public double Tc {
            // Tc is only read here; update does not write it.
            get { return getVarD("Tc"); }
        }
        [Category("S) Statistiche"), Description("Pendenza minima dei collettori [%]")]
        public double Pmin {
            get { return getVarD("Pmin"); }
        }
        [Category("S) Statistiche"), Description("Pendenza massima dei collettori [%]")]
        public double Pmax {
            get { return getVarD("Pmax"); }
        }
        [Category("S) Statistiche"), selneNor.core.SdMAttribute(uSdM.mc_sec, uSdM.mc_sec), Description("Portata massima nella rete")]
        public double Qmax {
            get { return getVarD("Qmax"); }
        }
        /// <summary>
        /// Gives the property grid a fixed drop-down for Selezione. Because the values are
        /// exclusive, free text cannot be typed in.
        /// </summary>
        private class objStringConverter : StringConverter {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                // Only Selezione gets the list; any other property using this converter gets null.
                if (context.PropertyDescriptor.Name.Equals("Selezione")) return new StandardValuesCollection(_ListofSelezione);
                return null;
            }
        }
        #endregion
        #endregion
    }
}
