/*
 * Holds the inputs of a lamination check in the object's variable store and exposes them to a
 * property grid, grouped by lettered categories. getHideProperties hides the groups that do not
 * apply to the chosen inflow type and rain law. The private objStringConverter turns TipoQe and
 * TipoLP into fixed drop-down lists drawn from the two static arrays. Most setters store the value
 * and then call the virtual changeData, which is empty here and lets a derived class drop stale
 * results. getCommands offers a single Afflussi-Deflussi command, and ExecuteAction hands every
 * action to the base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Utility;
using selneNor.Utility;
using selneNor.Forms;
using selneNor.core;

namespace selneNor
{
    //Laminazione
    public class csiLaminazione : csiObject
    {
        // Costanti delle categorie
        public const string catGenerale = "A) Generale";
        /// <summary>
        /// The letter prefixes set the order in which the grid lists the categories when it sorts
        /// them by name.
        /// </summary>
        public const string catPortataCostante = "B) Portata costante";
        public const string catTabella = "C) Tabella dati";
        public const string catLeggePioggia = "D) Legge di pioggia";
        public const string catIetogramma = "E) Ietogramma di pioggia";
        public const string catVerifica = "V) Verifica";

        public csiLaminazione(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Only this constructor runs init, so objects made with the single-argument form get no
        /// defaults unless init is called later.
        /// </summary>
        public csiLaminazione(csiComponent component, int index) : base(component, index) { init(); }

        // csiObject
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
            // A stored 0 counts as unset and is replaced: a becomes 65, n becomes 0.5 and passo
            // becomes 60 seconds. These values go through the setters, so each replacement also
            // calls changeData, which a derived override may use to clear results.
            if (a == 0) a = 65;
            if (n == 0) n = 0.5;
            if (passo == 0) passo = 60;
        }

        public override string objectName() { return "Laminazione"; }
        public override int csiType() { return (int)csiObjectType.csiMD_Laminazione; }
        public override int getIcon(int mode) { return 1166; }
        public override bool isSingle() { return true; }
        public override string[] getHideProperties()
        {
            // Names come from independent checks and may repeat. For example, "Legge di pioggia"
            // with "Arpa Lombardia" hides Te, Qe, a and n. "Portata costante" with "Monomia" hides
            // every rain-law and basin field and lists a1 through aT twice. The tests are
            // case-sensitive substring matches on the list entries.
            List<string> options = new List<string>();
            if (!TipoQe.Contains("costante")) options.AddRange(new string[] { "Te", "Qe" });
            if (!TipoQe.Contains("Legge")) options.AddRange(new string[] {"TipoLP","a1","GEV_alfa","GEV_K","GEV_eps",
                                                                          "Tr","wT","aT","a","n","Tp"});
            if (!TipoQe.Contains("Legge") && !TipoQe.Contains("Ietogramma")) options.AddRange(new string[] { "Stot", "Phi", "Tc" });

            if (TipoLP.Contains("Monomia")) options.AddRange(new string[] { "a1", "GEV_alfa", "GEV_K", "GEV_eps", "Tr", "wT", "aT" });
            if (TipoLP.Contains("Arpa")) options.AddRange(new string[] { "a", "n" });

            return options.ToArray();
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Built fresh on each call with a single command, id 1, that targets the
            // AfflussoDeflusso object type; derived classes add their own commands on top, keyed
            // by title like this one.
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd;
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = (int)csiObjectType.csiMD_AfflussoDeflusso;
            cmd.title = "Afflussi-Deflussi";
            cmd.icon = 250;
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);
            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Every action is passed to the base handler.
            string commandKey = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        // Metodo eseguito quando viene cambiato un dato
        public virtual void changeData()
        {
        }

        // Definizione elenchi
        public static string[] _ListofTipoQe = new string[] { "Portata costante", "Legge di pioggia", "Ietogramma di progetto", "Idrogramma" };
        /// <summary>
        /// The checks in this class and its derived class match substrings of these entries.
        /// "costante" matches only the first TipoQe entry, "Legge" only the second, and "Monomia"
        /// and "Arpa" one TipoLP entry each. Renaming an entry therefore changes which fields are
        /// hidden and how the inflow is computed. The first entry of each list is the fallback
        /// passed to getCheckString.
        /// </summary>
        public static string[] _ListofTipoLP = new string[] { "Monomia", "Arpa Lombardia" };

        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Both overrides return true, so the grid offers a drop-down whose choices are the
            /// only accepted values.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is picked by property name, so this converter serves only TipoLP and
                // TipoQe; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("TipoLP"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoLP); // return the elements
                else if (context.PropertyDescriptor.Name.Equals("TipoQe"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoQe); // return the elements
                return null;
            }
        }

        // Proprietà visualizzate in GUI
        #region Definizione proprietà

        [DisplayName("Portata entrante"),
        Description("Tipo di portata entrante"),
        Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string TipoQe
        {
            // The first list entry, "Portata costante", is passed as the fallback to
            // getCheckString.
            get { return getCheckString("TipoQe", _ListofTipoQe[0]); }
            set
            {
                // The value is stored before changeData runs, so an override already sees the new
                // inflow type.
                setVar("TipoQe", value);
                changeData();
            }
        }

        /// <summary>
        /// Simulation length in hours; the derived computation multiplies it by 3600 to step in
        /// seconds.
        /// </summary>
        [DisplayName("Durata di simulazione"),
        Description("Durata di simulazione"),
        SdM(uSdM.ore, uSdM.ore),
        Category(catGenerale)]
        public double Ts
        {
            get { return getVarD("Ts"); }
            set
            {
                setVar("Ts", value);
                changeData();
            }
        }

        [DisplayName("Passo di restituzione"),
        Description("Passo di restituzione"),
        SdM(uSdM.sec, uSdM.sec)]
        [Range("[1;3600]")]
        [Category(catGenerale)]
        public int passo
        {
            get { return getVarI("passo"); }
            set
            {
                // A value outside [1;3600] is neither stored nor followed by changeData, and
                // showRange is called instead. For example, 0 or 7200 is rejected and 60 is
                // accepted.
                if (checkRange("passo", value))
                {
                    setVar("passo", value);
                    changeData();
                }
                else
                    showRange("passo");
            }
        }
        /// <summary>
        /// Used as the inflow while TipoQe is the constant type, and hidden otherwise.
        /// </summary>
        [DisplayName("Q.entrante"),
        Description("Portata entrante"),
        SdM(uSdM.mc_sec, uSdM.mc_sec),
        Category(catPortataCostante)]
        public double Qe
        {
            get { return getVarD("Qe"); }
            set
            {
                setVar("Qe", value);
                changeData();
            }
        }
        /// <summary>
        /// Given in hours; it is compared with the simulation time in seconds after multiplying by
        /// 3600.
        /// </summary>
        [DisplayName("Durata di erogazione"),
        Description("Durata di erogazione"),
        SdM(uSdM.ore, uSdM.ore),
        Category(catPortataCostante)]
        public double Te
        {
            get { return getVarD("Te"); }
            set
            {
                setVar("Te", value);
                changeData();
            }
        }
        [DisplayName("Legge di pioggia"),
        Description("Legge di pioggia adottata"),
        Category(catLeggePioggia)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string TipoLP
        {
            get { return getCheckString("TipoLP", _ListofTipoLP[0]); }
            set
            {
                setVar("TipoLP", value);
                changeData();
            }
        }

        [DisplayName("Coefficiente pluviometrico orario"),
        Description("Coefficiente pluviometrico orario a1"),
        SdM(uSdM.mm_h, uSdM.mm_h),
        Category(catLeggePioggia)]
        public double a1
        {
            get { return getVarD("a1"); }
            set
            {
                setVar("a1", value);
                changeData();
            }
        }
        [DisplayName("GEV alfa"),
        Description("Coefficiente GEV alfa"),
        Category(catLeggePioggia)]
        public double GEV_alfa
        {
            get { return getVarD("GEV_alfa"); }
            set
            {
                setVar("GEV_alfa", value);
                changeData();
            }
        }
        [DisplayName("GEV K"),
        Description("Coefficiente GEV K"),
        Category(catLeggePioggia)]
        public double GEV_K
        {
            get { return getVarD("GEV_K"); }
            set
            {
                setVar("GEV_K", value);
                changeData();
            }
        }
        [DisplayName("GEV eps"),
        Description("Coefficiente GEV eps"),
        Category(catLeggePioggia)]
        public double GEV_eps
        {
            get { return getVarD("GEV_eps"); }
            set
            {
                setVar("GEV_eps", value);
                changeData();
            }
        }
        [DisplayName("Tempo di ritorno adottato"),
        Description("Tempo di ritorno adottato"),
        SdM(uSdM.anno, uSdM.anno),
        Category(catLeggePioggia)]
        public double Tr
        {
            get { return getVarD("Tr"); }
            set
            {
                setVar("Tr", value);
                changeData();
            }
        }
        /// <summary>
        /// Has no setter, so the grid shows it read-only.
        /// </summary>
        [DisplayName("Coefficiente di crescita"),
        Description("Coefficiente di crescita con Tr"),
        Category(catLeggePioggia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double wT
        {
            get { return getVarD("wT"); }
        }
        [DisplayName("Coefficiente di scala n"),
        Description("Coefficiente di scala n"),
        Category(catLeggePioggia)]
        public double n
        {
            get { return getVarD("n"); }
            set
            {
                setVar("n", value);
                changeData();
            }
        }
        /// <summary>
        /// Read-only and shown with the same display name as a; the derived initCalc uses it for
        /// the Arpa law. getHideProperties hides a under Arpa and aT under Monomia, so at most one
        /// of the two is visible.
        /// </summary>
        [DisplayName("Coefficiente pluviometrico a"),
        Description("Coefficiente pluviometrico a"),
        SdM(uSdM.mm_h, uSdM.mm_h),
        Category(catLeggePioggia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double aT
        {
            get { return getVarD("aT"); }
        }
        [DisplayName("Coefficiente pluviometrico a"),
        Description("Coefficiente pluviometrico a"),
        SdM(uSdM.mm_h, uSdM.mm_h),
        Category(catLeggePioggia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double a
        {
            get { return getVarD("a"); }
            set {
                setVar("a", value);
                changeData();
            }
        }
        /// <summary>
        /// Stot, Phi and Tc store their value without calling changeData, unlike the other editable
        /// inputs here, so changing them leaves existing results in place. They stay visible for
        /// both rain-law and Ietogramma inflow.
        /// </summary>
        [DisplayName("Superficie totale"),
        Description("Superficie totale del bacino"),
        SdM(uSdM.mq, uSdM.mq),
        Category(catLeggePioggia)]
        public double Stot
        {
            get { return getVarD("Stot"); }
            set { setVar("Stot", value); }
        }
        [DisplayName("Coefficiente di afflusso medio"),
        Description("Coefficiente di afflusso medio del bacino"),
        Category(catLeggePioggia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Phi
        {
            get { return getVarD("Phi"); }
            set { setVar("Phi", value); }
        }
        [DisplayName("Tempo di corrivazione medio"),
        Description("Tempo di corrivazione medio del bacino"),
        SdM(uSdM.min, uSdM.min),
        Category(catLeggePioggia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tc
        {
            get { return getVarD("Tc"); }
            set { setVar("Tc", value); }
        }
        /// <summary>
        /// Given in minutes; the derived initCalc divides it by 60 to pass the rain duration in
        /// hours.
        /// </summary>
        [DisplayName("Durata di pioggia"),
        Description("Durata della pioggia"),
        SdM(uSdM.min, uSdM.min),
        Category(catLeggePioggia)]
        public double Tp
        {
            get { return getVarD("Tp"); }
            set {
                setVar("Tp", value);
                changeData();
            }
        }

        // Verifica
        [Description("Verifica volume"),
        Category(catVerifica)]
        public string Verifica
        {
            // Has no setter; the text is written through setVar under this key, in the shown code
            // by the derived class's changeData and recalc.
            get { return getVarS("Verifica"); }
        }
        #endregion
    }
}
