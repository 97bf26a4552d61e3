/*
 * Holds the project-wide settings of a latero-cement floor design and acts as the entry point that
 * registers and builds the related floor objects. Every property reads and writes a named value
 * through getVar/setVar, and the grid attributes group them by category. objStringConverter limits
 * the string properties to fixed static lists. init refreshes the shared static _ListofSchema from
 * the names of csiSezioneSolaioLC objects, so Schema choices follow the sections that exist.
 * registerObjects adds index-less prototypes, getObject builds indexed instances by type id, and
 * getCommands and ExecuteAction let the user edit two NTC18 tables that are kept as strings on
 * this object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using selneNor.smartdraw;
using selneNor.core;
using selneNor.Solai;
using selneNor.Strutture;
using selviRen;

namespace selneNor
{
    public class csiProgettoSolaioLC : csiObject
    {

        //
        // A) Generale Categoria
        //
        [Description("Tipo di solaio")]
        [Category("A) Generale")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public string TipoSolaio
        {
            get
            {
                // Only a stored value found in _ListofTipoSolaio is returned; anything else, such
                // as an empty or outdated string, falls back to the first entry, "Latero
                // cementizio in opera".
                string s = getVarS("TipoSolaio");
                for (int i = 1; i <= _ListofTipoSolaio.Length; i++)
                    if (_ListofTipoSolaio[i - 1] == s) return s;
                return _ListofTipoSolaio[0];
            }
            set
            {
                // The value is stored only when it exactly matches a list entry; any other value
                // is ignored and the previous stored value stays.
                for (int i = 1; i <= _ListofTipoSolaio.Length; i++)
                    if (_ListofTipoSolaio[i - 1] == value)
                        setVar("TipoSolaio", _ListofTipoSolaio[i - 1]);
            }
        }

        [Description("Normativa di calcolo")]
        [Category("A) Generale")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public string Normativa
        {
            get
            {
                // The first list entry is passed to getCheckString as the default; unlike
                // TipoSolaio, the setter below stores any string, and only the converter's
                // dropdown restricts the choices.
                return getCheckString("Normativa", _ListofTipoNormativa[0]);
            }
            set
            {
                setVar("Normativa", value);
            }
        }

        //
        // <<< D) Calcolo >>> Categoria
        //
        private const string catCalcolo = "D) Calcolo";
        /// <summary>
        /// Properties in the E) and F) groups use literal category strings with the same text as
        /// these constants, so the text must stay identical on both sides or the grid splits the
        /// group in two.
        /// </summary>
        private const string catSemincastro = "D.1) Momenti di semincastro";
        private const string catFasce = "D.2) Fasce piene";
        private const string catArmature = "E) Armature";
        private const string catFessurazione = "F) Verifica a Fessurazione";

        [Description("Schema di calcolo")]
        [Category(catCalcolo)]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public string Schema
        {
            get
            {
                // Depends on init having filled the static _ListofSchema; while it is still null,
                // indexing it for the default throws.
                return getCheckString("Schema", _ListofSchema[0]);
            }
            set
            {
                setVar("Schema", value);
            }
        }

        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        [DisplayName("Armatura compressa")]
        [Description("Utilizza contributo dell'armatura compressa nel calcolo")]
        [Category(catCalcolo)]
        public bool Afcompressa
        {
            get
            {
                return getVarB("Afcompressa");
            }
            set
            {
                setVar("Afcompressa", value);
            }
        }

        [DisplayName("Momento di semi-incastro")]
        [Description("Calcola i momenti di semi-incastro agli appoggi")]
        [Category(catSemincastro)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool MomSemiInc
        {
            get
            {
                return getVarB("MomSemiInc");
            }
            set
            {
                setVar("MomSemiInc", value);
            }
        }

        /// <summary>
        /// Every property here that carries a Range attribute is written through setVarRange rather
        /// than setVar.
        /// </summary>
        [RangeAttribute("[12;24]")]
        [DisplayName("Fattore di semi-incastro")]
        [Description("Fattore di semincastro")]
        [Category(catSemincastro)]
        public double FSemiInc
        {
            get
            {
                return getVarD("FSemiInc");
            }
            set
            {
                setVarRange("FSemiInc", value);
            }
        }

        [DisplayName("Verifica armatura a taglio")]
        [Description("Verifica armatura longitudinale per SLU di taglio")]
        [Category(catCalcolo)]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool SLU_VerArmTaglio
        {
            get
            {
                return getVarB("SLU_VerArmTaglio");
            }
            set
            {
                setVar("SLU_VerArmTaglio", value);
            }
        }


        [DisplayName("Tipo ambiente")]
        [Description("Condizioni ambiente per SLE fessurazione")]
        [Category("F) Verifica a Fessurazione")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public string SLF_ambiente
        {
            get
            {
                // The default comes from selviRen.Solaio, while SLF_armatura below takes its
                // default from selviRen.SolaioLC; the converter offers these same two lists.
                return getCheckString("SLF_ambiente", selviRen.Solaio._ListofTipoAmbiente[0]);
            }
            set
            {
                setVar("SLF_ambiente", value);
            }
        }


        [DisplayName("Tipo armatura")]
        [Description("Tipo di armatura per SLE fessurazione")]
        [Category("F) Verifica a Fessurazione")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public string SLF_armatura
        {
            get
            {
                return getCheckString("SLF_armatura", selviRen.SolaioLC._ListofTipoArmatura[0]);
            }
            set
            {
                setVar("SLF_armatura", value);
            }
        }

        [Description("Calcola fasce piene")]
        [Category(catFasce)]
        [DisplayName("Attiva")]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool Fasce
        {
            get
            {
                return getVarB("Fasce");
            }
            set
            {
                setVar("Fasce", value);
            }
        }

        /// <summary>
        /// Both strip widths are tagged with cm and inch through SdM and share the [0;100] range.
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch)]
        [RangeAttribute("[0;100]")]
        [DisplayName("Fascia piena Lmin")]
        [Description("Fascia piena Lmin")]
        [Category(catFasce)]
        public double FLmin
        {
            get
            {
                return getVarD("FLmin");
            }
            set
            {
                setVarRange("FLmin", value);
            }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [RangeAttribute("[0;100]")]
        [DisplayName("Fascia piena Lmax")]
        [Description("Fascia piena Lmax")]
        [Category(catFasce)]
        public double FLmax
        {
            get
            {
                return getVarD("FLmax");
            }
            set
            {
                setVarRange("FLmax", value);
            }
        }

        /// <summary>
        /// Unlike the nearby lengths, Lanc has no SdM attribute because it is a count of diameters
        /// and not a length.
        /// </summary>
        [RangeAttribute("[0;20]")]
        [DisplayName("Lunghezza di ancoraggio")]
        [Description("Lunghezza di ancoraggio [Numero di diametri]")]
        [Category("E) Armature")]
        public double Lanc
        {
            get
            {
                return getVarD("Lanc");
            }
            set
            {
                setVarRange("Lanc", value);
            }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [RangeAttribute("[2;6]")]
        [DisplayName("Copriferro superiore")]
        [Description("Copriferro superiore")]
        [Category("E) Armature")]
        public double copr_sup
        {
            get
            {
                return getVarD("copr_sup");
            }
            set
            {
                setVarRange("copr_sup", value);
            }
        }


        [DisplayName("Copriferro inferiore")]
        [SdM(uSdM.cm, uSdM.inch)]
        [RangeAttribute("[2;6]")]
        [Description("Copriferro inferiore")]
        [Category("E) Armature")]
        public double copr_inf
        {
            get
            {
                return getVarD("copr_inf");
            }
            set
            {
                setVarRange("copr_inf", value);
            }
        }


        [SdM(uSdM.cm, uSdM.inch)]
        [RangeAttribute("[2;6]")]
        [DisplayName("Interferro")]
        [Description("Interferro")]
        [Category("E) Armature")]
        public double interferro
        {
            get
            {
                return getVarD("interferro");
            }
            set
            {
                setVarRange("interferro", value);
            }
        }


        [DisplayName("Solai")]
        [Description("Numero di campi solaio")]
        [Category("R) Riepilogo")]
        public int NumCampiSolaio
        {
            get
            {
                // Read-only: the value is a live count of csiCampoSolaioLC data in the component,
                // so the grid shows it but cannot edit it.
                return component.getDataCount((int)csiTYPE.csiCampoSolaioLC);
            }
        }

        [DisplayName("Schemi")]
        [Description("Numero di schemi di calcolo")]
        [Category("R) Riepilogo")]
        public int NumSchemi
        {
            get
            {
                // Read-only count of csiSchemaCalcoloSolaioLC data, computed on every read.
                return component.getDataCount((int)csiTYPE.csiSchemaCalcoloSolaioLC);
            }
        }


        // Combinazioni
        [Browsable(false)]
        public string tab2_5_I
        {
            // Hidden from the grid; holds the text that NTC18.getDataTab2_5_I produces, and
            // ExecuteAction turns it back into a table with getTableTab2_5_I.
            get { return getVarS("tab2_5_I"); }
            set { setVar("tab2_5_I", value); }
        }



        // azioni
        [Browsable(false)]
        public string tab2_6_I
        {
            // Hidden string for table 2.6.I, converted to and from a DataTable in the "azioni"
            // branch of ExecuteAction.
            get { return getVarS("tab2_6_I"); }
            set { setVar("tab2_6_I", value); }
        }

        #region costruttore

        /// <summary>
        /// Index-less constructor used for the prototypes in registerObjects; it skips init, so it
        /// does not touch the anagrafica or _ListofSchema.
        /// </summary>
        public csiProgettoSolaioLC(csiComponent component)
            : base(component, 0)
        {
        }

        public csiProgettoSolaioLC(csiComponent component, int index)
            : base(component, index)
        {
            // Indexed instances run init right away, which refills the shared schema list.
            init();
        }

        #endregion costruttore

        #region inizializzazioni

        public override void init()
        {
            // The base initialization runs first, then the anagrafica list is updated, then
            // _ListofSchema is rebuilt from the "Nome" field of every csiSezioneSolaioLC. The list
            // is static, so each init overwrites it for all instances.
            base.init();
            // aggiorna lista anagrafica
            component.updateAnagrafica("Nominativo", false);
            // aggiorna lista schema di calcolo
            _ListofSchema = component.fillStringList(_ListofSchema, (int)csiTYPE.csiSezioneSolaioLC, "Nome", true);
        }

        public override void setDefault()
        {
            // Only TipoSolaio, Afcompressa and MomSemiInc are reset here; the other values keep
            // whatever the base setDefault leaves.
            base.setDefault();
            // Goes through the TipoSolaio setter, which accepts it because it is a list entry.
            TipoSolaio = _ListofTipoSolaio[0];
            Afcompressa = false;
            // D.1) Semincastro
            MomSemiInc = false;

        }

        #endregion inizializzazioni

        // Liste OBJ---->STRING
        // ... Tipo di solaio
        public static string[] _ListofTipoSolaio = new string[]{
            "Latero cementizio in opera",
            "Travetti prefabbricati",
            "Lastre prefabbricate"};

        // ... Normativa di calcolo 
        public static string[] _ListofTipoNormativa = new string[]{
            "NTC18-Stati limite"            
        };

        // ... Schema
        public static string[] _ListofSchema = null;


        // Interfaccia

        public static void registerObjects(csiComponent component)
        {
            // Registers one prototype for each of the twelve floor object types, built with
            // constructors that take no index.
            component.registerObject(new csiProgettoSolaioLC(component));
            component.registerObject(new csiSezioneSolaioLC(component));
            component.registerObject(new csiTrattoSezioneSolaioLC(component));
            component.registerObject(new csiGeneraSolaio(component));
            component.registerObject(new csiOpzioniStampaSolaio(component));
            component.registerObject(new csiOpzioniMaterialiSolaio(component));
            component.registerObject(new csiCarico(component));
            component.registerObject(new csiSezioneCalcoloSolaioLC(component));
            component.registerObject(new csiSezioneVerificaSolaioLC(component));
            component.registerObject(new csiSezioneVerificaSolaioLCSLU(component));
            component.registerObject(new csiSezioneVerificaSolaioLCSLE(component));
            component.registerObject(new csiFasciaSezioneSolaioLC(component));
        }

        /// <summary>
        /// Factory keyed by ot_type that covers the same twelve types registerObjects adds. An
        /// unknown type returns null before any data row is created.
        /// </summary>
        public static csiObject getObject(csiComponent component, int ot_type, int index, bool bInit)
        {
            csiObject cObj;
            switch (ot_type)
            {
                case (int)csiTYPE.csiProgettoSolaioLC:
                    cObj = new csiProgettoSolaioLC(component, index);
                    break;
                case (int)csiTYPE.csiSezioneSolaioLC:
                    // bInit is passed on only to the section types that accept it; the other
                    // constructors ignore it.
                    cObj = new csiSezioneSolaioLC(component, index, bInit);
                    break;
                case (int)csiTYPE.csiTrattoSezioneSolaioLC:
                    cObj = new csiTrattoSezioneSolaioLC(component, index);
                    break;
                case (int)csiTYPE.csiSezioneCalcoloSolaioLC:
                    cObj = new csiSezioneCalcoloSolaioLC(component, index, bInit);
                    break;
                case (int)csiTYPE.csiSezioneVerificaSolaioLC:
                    cObj = new csiSezioneVerificaSolaioLC(component, index, bInit);
                    break;
                case (int)csiTYPE.csiSezioneVerificaSolaioLCSLU:
                    cObj = new csiSezioneVerificaSolaioLCSLU(component, index, bInit);
                    break;
                case (int)csiTYPE.csiSezioneVerificaSolaioLCSLE:
                    cObj = new csiSezioneVerificaSolaioLCSLE(component, index, bInit);
                    break;
                case (int)csiTYPE.csiFasciaSezioneSolaioLC:
                    cObj = new csiFasciaSezioneSolaioLC(component, index);
                    break;
                case (int)csiTYPE.csiGeneraSolaio:
                    cObj = new csiGeneraSolaio(component, index);
                    break;
                case (int)csiTYPE.csiOpzioniStampaSolaio:
                    cObj = new csiOpzioniStampaSolaio(component, index);
                    break;
                case (int)csiTYPE.csiOpzioniMaterialiSolaio:
                    cObj = new csiOpzioniMaterialiSolaio(component, index);
                    break;
                case (int)csiTYPE.csiCarico:
                    cObj = new csiCarico(component, index);
                    break;
                default:
                    return null;
            }
            // The new object gets its data row before it is handed back.
            if (!object.Equals(cObj, null)) cObj.createDataRow();
            return cObj;
        }

        public override string objectName()
        {
            return "ProgettoSolaioLC";
        }

        public override int csiType()
        {
            return (int)csiTYPE.csiProgettoSolaioLC;
        }

        /// <summary>
        /// Returns true, so the project is treated as a single object.
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return 35;
        }

        /// <summary>
        /// For Committente and Progettista, opens the anagrafica list selector and returns the
        /// chosen Nominativo, or "" if nothing is selected. Any other varname gets its incoming
        /// value back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            switch (varname)
            {
                case "Committente":
                case "Progettista":
                    csiAnagrafica cAnag = (csiAnagrafica)csiActionCommand.SelectByListEditor(
                        component.getCmpBase("anagrafica"), this,
                        "Seleziona da lista anagrafica", 100, "", false,
                        component.getCmpArchivio("anagrafica"), false);
                    if (!object.Equals(cAnag, null))
                        return cAnag.Nominativo;
                    return "";
            }
            return value;
        }


        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from the base commands, or from an empty dictionary if the base gives null.
            // The three entries are keyed by title, so a base entry with the same title would make
            // Add throw.
            Dictionary<string, csiActionCommand> cCmdDic = base.getCommands();
            if (object.Equals(cCmdDic, null)) cCmdDic = new Dictionary<string, csiActionCommand>();
            csiActionCommand cCmd = new csiActionCommand(component, this);
            cCmd.cmd = (int)csiActionCommand.COMMAND.SHOWDLG;        // Show modal dialog
            cCmd.ot_type = (int)csiTYPE.csiDatiProgetto; // Object type
            cCmd.objID = 1;                                // ID
            cCmd.icon = 35;
            cCmd.title = "Dati progetto";
            cCmd.bDataEditView = true;
            cCmd.bDataTreeView = false;
            cCmdDic.Add(cCmd.title, cCmd);
            cCmd = new csiActionCommand(component, this);
            cCmd.cmd = (int)csiActionCommand.COMMAND.SHOWDLG;        // Show modal dialog
            cCmd.ot_type = (int)csiTYPE.csiOpzioniMaterialiSolaio; // Object type
            cCmd.objID = 1;                                // ID
            cCmd.icon = 390;
            cCmd.title = "Opzioni materiali";
            cCmd.bDataEditView = true;
            cCmd.bDataTreeView = false;
            cCmdDic.Add(cCmd.title, cCmd);

            cCmd = new csiActionCommand(component, this);
            // The number is taken before this command is added: with no base commands the count is
            // 2, so cmd is 3.
            cCmd.cmd = cCmdDic.Count + 1;              
            cCmd.bSend2obj = true;                          // ExecuteAction
            cCmd.bDataTreeView = false;
            cCmd.bDataEditView = true;
            cCmd.icon = 1037;
            cCmd.title = "Coefficienti di sicurezza combinazioni";
            cCmdDic.Add(cCmd.title, cCmd);
            return cCmdDic;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The dictionary is rebuilt on every call, and the action is mapped back to its key,
            // which is the title. Dispatch works by matching a substring of that title, so
            // "Coefficienti di sicurezza combinazioni" has to keep the word "combinazioni".
            string s = component.getCommandKey(getCommands(),action);
            if (s.Contains("combinazioni"))
            {
                // The stored string is written back only when a table was built and the data sheet
                // returns true. The branch returns true even on cancel, so the base class never
                // sees this action.
                System.Data.DataTable tab = selviRen.NTC18.getTableTab2_5_I(tab2_5_I);
                if (!object.Equals(tab, null))
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.5.I", tab, null))
                    {
                        tab2_5_I = selviRen.NTC18.getDataTab2_5_I(tab);
                    }
                return true;
            }
            else if (s.Contains("azioni"))
            {
                System.Data.DataTable tab = selviRen.NTC18.getTableTab2_6_I(tab2_6_I);
                if (!object.Equals(tab, null))
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.6.I", tab, null))
                    {
                        tab2_6_I = selviRen.NTC18.getDataTab2_6_I(tab);
                    }
                return true;
            }            

            // Any action whose key matches neither word goes to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Makes the grid show a closed dropdown, because both standard-values flags return true.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is chosen by comparing property names as strings, so renaming a
                // property means updating these literals too. Names with no match get null.
                if (context.PropertyDescriptor.Name.Equals("Normativa"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiProgettoSolaioLC._ListofTipoNormativa);
                if (context.PropertyDescriptor.Name.Equals("TipoSolaio"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiProgettoSolaioLC._ListofTipoSolaio);
                if (context.PropertyDescriptor.Name.Equals("Schema"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiProgettoSolaioLC._ListofSchema);
                if (context.PropertyDescriptor.Name.Equals("Progettista"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                if (context.PropertyDescriptor.Name.Equals("Committente"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                if (context.PropertyDescriptor.Name.Equals("SLF_ambiente"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(selviRen.Solaio._ListofTipoAmbiente);
                if (context.PropertyDescriptor.Name.Equals("SLF_armatura"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(selviRen.SolaioLC._ListofTipoArmatura);
                return null;
            }
        }                                               

    }
}
