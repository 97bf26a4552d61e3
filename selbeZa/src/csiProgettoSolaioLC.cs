/*
 * Describes a reinforced-concrete floor project object for a property grid and builds its
 * calculation and materials reports as documents. registerObjects gives the component one
 * prototype of each related class, and getObject builds instances from an integer type code,
 * creating each one's data row. init fills the static schema list, and that list feeds both the
 * property-grid drop-downs and the schema choice in printDocument. printDocument writes the chosen
 * name into the static csiSezioneSolaio.NomeSchema. printRelazioneCalcolo and
 * printRelazioneMateriali read that name back to find the section, so the selection step has to
 * run before either of them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Data;
using Newtonsoft.Json;

namespace selbeZa
{
    // Oggetto progetto solaio LC
    public class csiProgettoSolaioLC : csiObject
    {
        /// <summary>
        /// Category labels for the property grid; the letter-and-number prefixes keep the groups in
        /// order, since the grid sorts categories alphabetically by default.
        /// </summary>
        private const string catCalcolo = "D) Calcolo";
        private const string catSemincastro = "D.1) Momenti di semincastro";
        private const string catFasce = "D.2) Fasce piene";
        private const string catArmature = "E) Armature";
        private const string catFessurazione = "F) Verifica a Fessurazione";
        /// <summary>
        /// Tipo di dato
        /// </summary>
        public static string[] _ListofTipoSolaio = new string[] { "Latero cementizio in opera", "Travetti prefabbricati", "Lastre prefabbricate" };
        /// <summary>
        /// Holds a single entry, so the Normativa drop-down offers only that value and its getter
        /// falls back to it.
        /// </summary>
        public static string[] _ListofTipoNormativa = new string[] { "NTC18-Stati limite" };

        /// <summary>
        /// Static and shared by every instance: it stays null until init or printDocument fills it,
        /// and the converter hands it out for the "Schema" drop-down.
        /// </summary>
        public static string[] _ListofSchema = null;

        /// <summary>
        /// Used only to build the prototypes in registerObjects. It passes index 0 and skips init,
        /// so it never touches the component's lists.
        /// </summary>
        public csiProgettoSolaioLC(csiComponent component) : base(component,0)
        {
        }

        /// <summary>
        /// Always runs init, so getObject's 3103 case refreshes the anagrafica and schema lists
        /// whatever bInit says.
        /// </summary>
        public csiProgettoSolaioLC(csiComponent component, int index) : base(component,index)
        {
            init();
        }

        /// <summary>
        /// Runs init only when bInit is true, so callers can build the object without refreshing
        /// the shared lists.
        /// </summary>
        public csiProgettoSolaioLC(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        // Inizializza la lista committente, progettista prima di ridefinire lo schempo di calcolo
        public override void init()
        {
            base.init();
            // The anagrafica list must be current before the Committente and Progettista
            // drop-downs read csiComponent._ListofAnagrafica.
            component.updateAnagrafica("Nominativo", false);
            // Type code 578 is the one getObject maps to csiSezioneSolaioLC, so the schema list is
            // built from the "Nome" values of the sections.
            _ListofSchema = component.fillStringList(_ListofSchema, 578, "Nome", true);
        }

        public override void setDefault()
        {
            // Sets only these three properties itself; everything else keeps what base.setDefault
            // leaves. TipoSolaio gets the first entry of _ListofTipoSolaio.
            base.setDefault();
            TipoSolaio = "Latero cementizio in opera";
            Afcompressa = false;
            MomSemiInc = false;
        }

        /// <summary>
        /// Registers one prototype of each of the twelve classes listed, built with the
        /// one-argument constructors and no index.
        /// </summary>
        public static void registerObjects(csiComponent component)
        {
            component.registerObject(new csiProgettoSolaioLC(component));
            component.registerObject(new csiSezioneSolaioLC(component));
            component.registerObject(new csiTrattoSezioneSolaioLC(component));
            component.registerObject(new csiGeneraSolaio(component));
            component.registerObject(new csiOpzioniStampaSolaio(component));
            component.registerObject(new csiOpzioniMateriali(component));
            component.registerObject(new csiCarico(component));
            component.registerObject(new csiSezioneCalcoloSolaioLC(component));
            component.registerObject(new csiSezioneVerificaSolaioLC(component));
            component.registerObject(new csiSezioneVerificaSolaioLCSLU(component));
            component.registerObject(new csiSezioneVerificaSolaioLCSLE(component));
            component.registerObject(new csiFasciaSezioneSolaioLC(component));
        }

        /// <summary>
        /// Maps a type code to a new instance at the given index and returns null for unknown
        /// codes. Only the 578, 440, 482, 531 and 532 cases pass bInit on; the other cases use
        /// constructors without it.
        /// </summary>
        public static csiObject getObject(csiComponent component, int ot_type, int index, bool bInit)
        {
            csiObject o;
            switch (ot_type)
            {
                case 3103:
                    o = new csiProgettoSolaioLC(component, index);
                    break;
                case 578:
                    o = new csiSezioneSolaioLC(component, index, bInit);
                    break;
                case 583:
                    o = new csiTrattoSezioneSolaioLC(component, index);
                    break;
                case 440:
                    o = new csiSezioneCalcoloSolaioLC(component, index, bInit);
                    break;
                case 482:
                    o = new csiSezioneVerificaSolaioLC(component, index, bInit);
                    break;
                case 531:
                    o = new csiSezioneVerificaSolaioLCSLU(component, index, bInit);
                    break;
                case 532:
                    o = new csiSezioneVerificaSolaioLCSLE(component, index, bInit);
                    break;
                case csiConst.ot_SolaioLCSezFascia:
                    o = new csiFasciaSezioneSolaioLC(component, index);
                    break;
                case 3106:
                    o = new csiGeneraSolaio(component,index);
                    break;
                case 3119:
                    o = new csiOpzioniStampaSolaio(component, index);
                    break;
                case csiObjType.CSI_OPZIONIMATERIALI:
                    o = new csiOpzioniMateriali(component, index);
                    break;
                case 136:
                    o = new csiCarico(component, index);
                    break;
                default:
                    return null;
            }
            // Each object built here gets its data row before it is returned. The default branch
            // returns null before reaching this line.
            if(!Object.Equals(o,null)) o.createDataRow();
            return o;
        }

        public override string objectName()
        {
            return "ProgettoSolaioLC";
        }

        // Tipo di oggetto
        public override int csiType()
        {
            // Must match the 3103 case in getObject so a stored object of this type is rebuilt as
            // this class.
            return 3103;
        }

        // Verifica se un oggetto è singolo oppure può essere istanziato
        public override bool isSingle()
        {
            // Returning true marks the project as a single object per model rather than a list of
            // instances.
            return true;
        }

        // Icona
        public override int getIcon(int mode)
        {
            // The same icon number is reused for the "Dati progetto" command in getCommands.
            return 35;
        }

        public override string find(object sender, string varname, string value)
        {
            // Only the two anagrafica fields open the selection list; any other variable gets its
            // incoming value back unchanged.
            if (varname.Equals("Committente") || varname.Equals("Progettista"))
            {
                csiAnagrafica t = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica", (int)csiTypes.CSI_ANAGRAFICA, "", false, component.getCmpArchivio("anagrafica"), false);
                // Cancelling the list yields null, which clears the field to an empty string
                // rather than keeping the old name.
                if (!Object.Equals(t, null)) return t.Nominativo;
                else return "";
            }
            else return value;
        }

        // Costruisce il dizionario dei comandi
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Extends whatever commands the base class provides. A null result is replaced with an
            // empty dictionary so the additions below still work.
            Dictionary<string, csiActionCommand> d = base.getCommands();
            if (Object.Equals(d, null)) d = new Dictionary<string, csiActionCommand>();

            csiActionCommand c = new csiActionCommand(component, this);

            // Opzioni intestazione progetto
            c.cmd = 6;
            c.ot_type = 3131;
            c.objID = 1;
            c.icon = 35;
            c.title = "Dati progetto";
            c.bDataEditView = true;
            c.bDataTreeView = false;
            // Dictionary.Add throws if the base dictionary already holds a command with the same
            // title, so titles here must stay unique.
            d.Add(c.title, c);

            // Opzioni materiali
            c = new csiActionCommand(component, this);
            c.cmd = 6;
            c.ot_type = 3147;
            c.objID = 1;
            c.icon = 390;
            c.title = "Opzioni materiali";
            c.bDataEditView = true;
            c.bDataTreeView = false;
            d.Add(c.title, c);

            // Combinazioni STR
            c = new csiActionCommand(component, this);
            c.cmd = 1;
            c.ot_type = 139;
            c.icon = 361;
            c.title = "Combinazioni STR";
            c.bDataEditView = true;
            d.Add(c.title, c);

            // Coefficienti di sicurezza za sollecitazioni e combinazioni
            c = new csiActionCommand(component, this);
            // Numbered after the entries already present. With an empty base dictionary d.Count is
            // 3 at this point, giving cmd 4.
            c.cmd = d.Count + 1;
            // bSend2obj lets this command reach ExecuteAction below, which recognises it by the
            // "combinazioni" in its title.
            c.bSend2obj = true;
            c.bDataTreeView = false;
            c.bDataEditView = true;
            c.icon = 1037;
            c.title = "Coefficienti di sicurezza combinazioni";
            d.Add(c.title, c);

            return d;
        }

        // Esegue un'azione, se non esiste l'azione viene eseguita l'azione di base
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Dispatch depends on substrings of the command title, not on the action number, so
            // renaming a title changes which table is edited.
            string s = component.getCommandKey(getCommands(), action);
            // Contains is case-sensitive. "Coefficienti di sicurezza combinazioni" matches here,
            // but "Combinazioni STR" does not, because of its capital C.
            if (s.Contains("combinazioni"))
            {
                // The stored tab2_5_I string is expanded into a table. The string is replaced only
                // when the sheet dialog returns true, so cancelling keeps the old coefficients.
                DataTable d = NTC18.getTableTab2_5_I(tab2_5_I);
                if (!Object.Equals(d, null))
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.5.I", d, null)) tab2_5_I = NTC18.getDataTab2_5_I(d);
                // Returns true even when the table is null or the dialog is cancelled, so the base
                // action is not run for this title.
                return true;
            }
            else if (s.Contains("azioni") && !s.Equals("Combinazioni STR"))
            {
                // "Combinazioni STR" contains "azioni", so it is excluded by name and falls
                // through to the base action. Any other title containing "azioni" edits tab 2.6.I.
                DataTable d = NTC18.getTableTab2_6_I(tab2_6_I);
                if (!Object.Equals(d, null))
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.6.I", d, null)) tab2_6_I = NTC18.getDataTab2_6_I(d);
                return true;
            }
            
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #region "Override property browser"

        /// <summary>
        /// Supplies drop-down values for the string properties, chosen by property name. Any
        /// property it does not know gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // true means you can't set the value from the text.
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // For "Schema" it returns the static _ListofSchema, which is null until init or
                // printDocument has filled it.
                if (context.PropertyDescriptor.Name.Equals("Normativa")) return new TypeConverter.StandardValuesCollection(_ListofTipoNormativa);
                else
                    if (context.PropertyDescriptor.Name.Equals("TipoSolaio")) return new TypeConverter.StandardValuesCollection(_ListofTipoSolaio);
                else
                    if (context.PropertyDescriptor.Name.Equals("Schema")) return new TypeConverter.StandardValuesCollection(_ListofSchema);
                else
                    if (context.PropertyDescriptor.Name.Equals("Progettista")) return new TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                else
                    if (context.PropertyDescriptor.Name.Equals("Committente")) return new TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                else
                    if (context.PropertyDescriptor.Name.Equals("SLF_ambiente")) return new TypeConverter.StandardValuesCollection(Solaio._ListofTipoAmbiente);
                else
                    if (context.PropertyDescriptor.Name.Equals("SLF_armatura")) return new TypeConverter.StandardValuesCollection(SolaioLC._ListofTipoArmatura);
                else
                    return null;
            }
        }

        #endregion

        #region "Generale"
        [DescriptionAttribute("Tipo di solaio")]
        [CategoryAttribute("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoSolaio
        {
            get
            {
                // Reads the stored text and checks it against the fixed list, because the stored
                // value might not be one of the three options.
                string t = getVarS("TipoSolaio");
                for (int i = 1; i <= _ListofTipoSolaio.Length; i++)
                {
                    if (_ListofTipoSolaio[i - 1] == t) return t;
                }
                // A missing or unknown stored value is shown as the first type, "Latero cementizio
                // in opera".
                return _ListofTipoSolaio[0];
            }
            set
            {
                // Only an exact match with a list entry is stored. Any other text is ignored, and
                // the previous value stays.
                for (int i = 1; i <= _ListofTipoSolaio.Length; i++)
                {
                    if (_ListofTipoSolaio[i - 1] == value) setVar("TipoSolaio", _ListofTipoSolaio[i - 1]);
                }
            }

        }

        [DescriptionAttribute("Normativa di calcolo")]
        [CategoryAttribute("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Normativa
        {
            get
            {
                // Passes the single NTC18 entry as the fallback value to getCheckString.
                return getCheckString("Normativa", _ListofTipoNormativa[0]);
            }
            set
            {
                setVar("Normativa", value);
            }
        }

        #endregion

        #region "Calcolo"

        /// <summary>
        /// Read and written as a boolean variable named "Afcompressa"; setDefault turns it off.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Armatura compressa"), DescriptionAttribute("Utilizza contributo dell'armatura compressa nel calcolo")]
        [CategoryAttribute(catCalcolo)]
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

        /// <summary>
        /// setDefault turns this off; FSemiInc in the same category holds its factor.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("Momento di semi-incastro"), DescriptionAttribute("Calcola i momenti di semi-incastro agli appoggi")]
        [CategoryAttribute(catSemincastro)]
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
        /// The Range attribute declares [12;24], and the value is stored through setVarRange rather
        /// than setVar.
        /// </summary>
        [Range("[12;24]"), DisplayName("Fattore di semi-incastro"), DescriptionAttribute("Fattore di semincastro")]
        [CategoryAttribute(catSemincastro)]
        public double FSemiInc
        {
            get
            {
                return getVarD("FSemiInc");
            }
            set
            {
                setVarRange("FSemiInc",value);
            }
        }

        /// <summary>
        /// Boolean option stored under "SLU_VerArmTaglio". Unlike Afcompressa and MomSemiInc,
        /// setDefault does not set it.
        /// </summary>
        [DisplayName("Verifica armatura a taglio"), DescriptionAttribute("Verifica armatura longitudinale per SLU di taglio")]
        [CategoryAttribute(catCalcolo)]
        [TypeConverter(typeof(edsBooleanConverter))]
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

        #endregion

        #region "Verifica a fessurazione"

        /// <summary>
        /// Its choices come from Solaio._ListofTipoAmbiente through objStringConverter, and the
        /// getter falls back to that list's first entry.
        /// </summary>
        [DisplayName("Tipo ambiente"), DescriptionAttribute("Condizioni ambiente per SLE fessurazione")]
        [CategoryAttribute(catFessurazione)]
        [TypeConverter(typeof(objStringConverter))]
        public string SLF_ambiente
        {
            get
            {
                return getCheckString("SLF_ambiente", Solaio._ListofTipoAmbiente[0]);
            }
            set
            {
                setVar("SLF_ambiente", value);
            }
        }

        /// <summary>
        /// Its choices come from SolaioLC._ListofTipoArmatura, and the getter uses that list's
        /// first entry as the fallback.
        /// </summary>
        [DisplayName("Tipo armatura"), DescriptionAttribute("Tipo di armatura per SLE fessurazione")]
        [CategoryAttribute(catFessurazione)]
        [TypeConverter(typeof(objStringConverter))]
        public string SLF_armatura
        {
            get
            {
                return getCheckString("SLF_armatura", SolaioLC._ListofTipoArmatura[0]);
            }
            set
            {
                setVar("SLF_armatura", value);
            }
        }

        #endregion

        #region "Fasce Piene"

        /// <summary>
        /// Boolean switch for the full-band calculation. FLmin and FLmax in the same category hold
        /// its bounds.
        /// </summary>
        [DescriptionAttribute("Calcola fasce piene")]
        [CategoryAttribute(catFasce)]
        [DisplayName("Attiva")]
        [TypeConverter(typeof(edsBooleanConverter))]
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
        /// Stored via setVarRange with a declared range of [0;100]. The SdM attribute pairs the cm
        /// and inch units for display.
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch), Range("[0;100]"), DisplayName("Fascia piena Lmin"), DescriptionAttribute("Fascia piena Lmin")]
        [CategoryAttribute(catFasce)]
        public double FLmin
        {
            get
            {
                return getVarD("FLmin");
            }
            set
            {
                setVarRange("FLmin",value);
            }
        }

        /// <summary>
        /// Same storage, range and units as FLmin. No code here checks that FLmax is at least
        /// FLmin.
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch), Range("[0;100]"), DisplayName("Fascia piena Lmax"), DescriptionAttribute("Fascia piena Lmax")]
        [CategoryAttribute(catFasce)]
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
        /// Range [0;20], given as a count of bar diameters rather than a length unit, so it has no
        /// SdM attribute.
        /// </summary>
        [Range("[0;20]"), DisplayName("Lunghezza di ancoraggio"), DescriptionAttribute("Lunghezza di ancoraggio [Numero di diametri]")]
        [CategoryAttribute(catArmature)]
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

        /// <summary>
        /// The upper and lower covers and the bar spacing share the [2;6] range and the cm/inch
        /// units.
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch), Range("[2;6]"), DisplayName("Copriferro superiore"), DescriptionAttribute("Copriferro superiore")]
        [CategoryAttribute(catArmature)]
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

        [DisplayName("Copriferro inferiore"), SdM(uSdM.cm, uSdM.inch), Range("[2;6]"), DescriptionAttribute("Copriferro inferiore")]
        [CategoryAttribute(catArmature)]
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

        [SdM(uSdM.cm, uSdM.inch), Range("[2;6]"), DisplayName("Interferro"), DescriptionAttribute("Interferro")]
        [CategoryAttribute(catArmature)]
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
        #endregion


        /// <summary>
        /// Hidden from the grid. It holds the string that NTC18.getDataTab2_5_I builds from the
        /// edited sheet, and getTableTab2_5_I turns it back into a table.
        /// </summary>
        [Browsable(false)]
        public string tab2_5_I
        {
            get
            {
                return getVarS("tab2_5_I");
            }
            set
            {
                setVar("tab2_5_I", value);
            }

        }

        /// <summary>
        /// Hidden counterpart for tab 2.6.I, written only by ExecuteAction after a confirmed sheet
        /// edit.
        /// </summary>
        [Browsable(false)]
        public string tab2_6_I
        {
            get
            {
                return getVarS("tab2_6_I");
            }
            set
            {
                setVar("tab2_6_I", value);
            }

        }

        // Stampa
        public override string printDocument(int index, string title, int mode)
        {
            // Template path: output folder plus the model extension without its first character,
            // then "\object.Template.<index>.docx". Index 1 gives "object.Template.1.docx".
            string f_out = component.getOutputPath() + component.getModelExt().Substring(1) + @"\object.Template." + index.ToString() + ".docx";
            csiActionCommand c = new csiActionCommand(component, this);
            switch (index)
            {
                case 1:
                    // Selezione dello schema
                    _ListofSchema = component.fillStringList(_ListofSchema, 578, "Nome", false);
                    if (_ListofSchema == null || _ListofSchema.Length == 0)
                    {
                        csiActionCommand.ShowMessage(component, this, "Non sono presenti schemi nel progetto");
                        return "";
                    }
                    // With exactly one schema it is taken without asking, and any earlier
                    // NomeSchema is replaced.
                    if (_ListofSchema.Length == 1)
                    {
                        csiSezioneSolaio.NomeSchema = _ListofSchema[0];
                    }
                    else
                    {
                        // Preselects the first schema when none is set or the name is the "(non
                        // assegnato)" placeholder, so the list opens on a real entry.
                        if (csiSezioneSolaio.NomeSchema.Equals("") || csiSezioneSolaio.NomeSchema.Equals("(non assegnato)")) csiSezioneSolaio.NomeSchema = _ListofSchema[0];
                        csiSezioneSolaio.NomeSchema = csiActionCommand.getInputList(component, this, "Selezionare lo schema", _ListofSchema, csiSezioneSolaio.NomeSchema, 300);
                        // An empty answer from getInputList is treated as a cancel, and nothing is
                        // printed.
                        if (csiSezioneSolaio.NomeSchema.Equals(""))
                        {
                            csiActionCommand.ShowMessage(component, this, "Comando annullato");
                            return "";
                        }
                    }
                    // PrintProcess calls printRelazioneCalcolo with the template, and that method
                    // finds the section through the static NomeSchema set above.
                    c.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneCalcolo), f_out, mode);
                    break;
                case 2:
                    // Index 2 does not ask for a schema, so the materials report uses whatever
                    // NomeSchema already holds.
                    c.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneMateriali), f_out, mode);
                    break;
            }
            // Always returns an empty string, including for indexes other than 1 and 2, which
            // print nothing.
            return "";
        }

        public string printRelazioneCalcolo(string template, int mode)
        {
            // The section is found by its "Nome" among the type-578 objects. A name that matches
            // nothing ends the report with a message.
            csiSezioneSolaioLC s = (csiSezioneSolaioLC)component.getObject(578, "Nome", csiSezioneSolaio.NomeSchema);
            if (Object.Equals(s, null))
            {
                csiActionCommand.ShowMessage(component, this, "Assegnare lo schema di calcolo nella scheda opzioni progetto");
                return "";
            }
            // The report is computed for combination 1 only.
            s.Combinazione = 1;
            // Clears the data for the csiConst.ot_SolaioSezTratto type before recalculating.
            component.clearData(csiConst.ot_SolaioSezTratto);
            // Any exception from the calculation or the SLE and SLU results is shown with its
            // message and aborts the report with an empty result.
            try { s.calculate(); s.getRisultatiSLE(); s.getRisultatiSLU(); } catch (Exception ex) { csiActionCommand.ShowMessage(component, this, "Errore nel calcolo dello schema: " + ex.Message); return ""; }

            csiPrintDocument d = new csiPrintDocument(component, "SezioneSolaioLC", s.index);
            // Mode 0 uses the view format (default "pdf"), and every other mode uses the edit
            // format (default "docx").
            if (mode == 0) d.formatExt = csiConfig.getValue("Document.ViewFormat", "pdf");
            else d.formatExt = csiConfig.getValue("Document.EditFormat", "docx");
            // The output name is built from two parts of the active file name plus a fixed suffix
            // and the chosen extension.
            string outfile = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + d.formatExt;
            d.open(template);
            // The processing steps run in a fixed sequence between open and close: includes, then
            // blocks, then tables, then text conversion.
            d.checkInclude(); // forma grezza
            d.expandBlocks();
            d.expandTables(true);
            d.convertText();
            d.close();
            try
            {
                // The generated file is copied over any existing file and the temporary output is
                // deleted. If either step throws, the temporary path is returned, even when the
                // copy already succeeded.
                File.Copy(d.getOutput(), outfile, true); File.Delete(d.getOutput()); return outfile;
            }
            catch
            {
                return d.getOutput();
            }

        }

        // Stampa relazione materiali
        public string printRelazioneMateriali(string template, int mode)
        {
            // Same lookup as the calculation report, but no calculation runs, so the materials
            // pages use whatever results the section already holds.
            csiSezioneSolaioLC s = (csiSezioneSolaioLC)component.getObject(578, "Nome", csiSezioneSolaio.NomeSchema);
            if (Object.Equals(s, null))
            {
                csiActionCommand.ShowMessage(component, this, "Assegnare lo schema di calcolo nella scheda opzioni progetto");
                return "";
            }

            csiPrintDocument d = new csiPrintDocument(component, "SezioneSolaioLC", s.index);
            // The view format is set first and replaced only when mode is 1. Here any mode other
            // than 1 stays on the view format, unlike printRelazioneCalcolo.
            d.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) d.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            string outfile = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione materiali." + d.formatExt;
            d.open(template);
            // setProcess is called with 30, 50, 80 and 100 between the steps. Includes and blocks
            // are not expanded for this report.
            d.setProcess(30);
            d.expandTables(true);
            d.setProcess(50);
            d.convertText();
            d.setProcess(80);
            d.setProcess(100);
            d.close();
            try
            {
                // Copies over any existing file, deletes the temporary output, and returns its
                // path if either step throws.
                File.Copy(d.getOutput(), outfile, true); File.Delete(d.getOutput()); return outfile;
            }
            catch
            {
                return d.getOutput();
            }
        }

        // Nome della combinazione di calcolo
        public string getNomeCombinazione(int cc)
        {
            // Codes 1 to 5 have Italian combination names. Any other code is returned as its
            // number in text, so 7 gives "7".
            if (cc == 1) return "Quasi permanente";
            else if (cc == 2) return "Frequente";
            else if (cc == 3) return "Rara";
            else if (cc == 4) return "Ultima";
            else if (cc == 5) return "Ultima sismica";
            else return cc.ToString();
        }

        // Stampa report combinazioni condizionali calcolo
        public void printCombCondCalcolo(csiSezioneSolaioLC schema, string template)
        {
            // Five combinations times five conditions gives 25 documents, all built from the same
            // "calc.template.<template>.docx" file.
            int cc = 5;
            string f_template_draft = component.getOutputPath() + component.getModelExt().Substring(1) + @"\calc.template." + template + ".docx";

            for (int c = 1; c <= cc; c++)
            {
                for (int s = 1; s <= cc; s++)
                {
                    // Combinazione, NomeCombinazione and Condizione are set on the shared schema
                    // before its results are fetched, and they stay at 5 and 5 after the loop.
                    schema.Combinazione = c;
                    schema.setVar("NomeCombinazione", getNomeCombinazione(c));
                    schema.Condizione = s;
                    schema.getRisultatiDiCalcolo(c, s);
                    csiPrintDocument d = new csiPrintDocument(component,"SezioneSolaioLC", schema.index);
                    d.formatExt = "docx";
                    // A combination or condition is skipped without error when the template fails
                    // to open. Otherwise the result goes to the temp folder, so template "cc" with
                    // c=2, s=3 gives "cc2_3.docx".
                    if (d.open(f_template_draft))
                    {
                        d.expandTables(true);
                        d.close();
                        File.Copy(d.getOutput(), component.getTempPath() + template + c.ToString() + "_" + s.ToString() + ".docx", true);
                    }
                }
            }
        }

        // Stampa report combinazioni per verifiche (di resistenza)
        public void printCombCalcolo(csiSezioneSolaioLC schema, string template)
        {
            // Stays empty for the "ver" template until the z-specific branches below set it.
            string f_template_draft = "";
            // modificato il 17/12/2018 con 5 combinazioni
            int cc = 5;
            for (int z = 1; z <= cc; z++)
            {
                // For templates other than "ver", combinations 1–3 use the "_a" template and 4–5
                // use the "_b" template. "sle" with z=4 reads "calc.template.sle_b.docx".
                if (!template.Equals("ver"))
                {
                    if (z < 4)
                        f_template_draft = component.getOutputPath() + component.getModelExt().Substring(1) + @"\calc.template." + template + "_a.docx";
                    else
                        f_template_draft = component.getOutputPath() + component.getModelExt().Substring(1) + @"\calc.template." + template + "_b.docx";
                }
                // With an NTC standard the combination name is left as it is. Any other standard
                // labels every combination "Combinazione unica".
                if(Normativa.StartsWith("NTC"))
                {
                }
                else
                    schema.setVar("NomeCombinazione", "Combinazione unica");

                schema.Combinazione = z;
                // Only condition 1 is reported for each combination, unlike printCombCondCalcolo.
                schema.Condizione = 1;
                schema.getRisultatiDiCalcolo(z, 1);
                csiPrintDocument d = new csiPrintDocument(component, "SezioneSolaioLC", schema.index);
                d.formatExt = "docx";
                // The "ver" template gives seven files: _a, _c and _d for z=1, _c for z=2, _a for
                // z=3, and _b for z=4 and 5, each named with its suffix and z.
                if (template.Equals("ver"))
                {
                    if (z == 1)
                    {
                        f_template_draft = component.getOutputPath() + component.getModelExt().Substring(1) + @"\calc.template." + template + "_a.docx";
                        // The same document object is opened three times here. Each output is
                        // copied right after its close, before the next open.
                        d.open(f_template_draft);
                        d.expandTables(true);
                        d.close();
                        File.Copy(d.getOutput(), component.getTempPath() + template + "_a" + z.ToString() + ".docx", true);
                        f_template_draft = component.getOutputPath() + component.getModelExt().Substring(1) + @"\calc.template." + template + "_c.docx";
                        d.open(f_template_draft);
                        d.expandTables(true);
                        d.close();
                        File.Copy(d.getOutput(), component.getTempPath() + template + "_c" + z.ToString() + ".docx", true);
                        f_template_draft = component.getOutputPath() + component.getModelExt().Substring(1) + @"\calc.template." + template + "_d.docx";
                        d.open(f_template_draft);
                        d.expandTables(true);
                        d.close();
                        File.Copy(d.getOutput(), component.getTempPath() + template + "_d" + z.ToString() + ".docx", true);
                    }
                    else if (z == 2)
                    {
                        f_template_draft = component.getOutputPath() + component.getModelExt().Substring(1) + @"\calc.template." + template + "_c.docx";
                        d.open(f_template_draft);
                        d.expandTables(true);
                        d.close();
                        File.Copy(d.getOutput(), component.getTempPath() + template + "_c" + z.ToString() + ".docx", true);
                    }
                    else if (z == 3)
                    {
                        f_template_draft = component.getOutputPath() + component.getModelExt().Substring(1) + @"\calc.template." + template + "_a.docx";
                        d.open(f_template_draft);
                        d.expandTables(true);
                        d.close();
                        File.Copy(d.getOutput(), component.getTempPath() + template + "_a" + z.ToString() + ".docx", true);
                    }
                    else if (z >= 4)
                    {
                        f_template_draft = component.getOutputPath() + component.getModelExt().Substring(1) + @"\calc.template." + template + "_b.docx";
                        d.open(f_template_draft);
                        d.expandTables(true);
                        d.close();
                        File.Copy(d.getOutput(), component.getTempPath() + template + "_b" + z.ToString() + ".docx", true);
                    }
                }
                else
                {
                    // The output name follows the same split as the template: "_a<z>" for z up to
                    // 3 and "_b<z>" from 4 on, for example "sle_a2.docx".
                    d.open(f_template_draft);
                    d.expandTables(true);
                    d.close();
                    if (z >= 4)
                        File.Copy(d.getOutput(), component.getTempPath() + template + "_b" + z.ToString() + ".docx", true);
                    else
                        File.Copy(d.getOutput(), component.getTempPath() + template + "_a" + z.ToString() + ".docx", true);
                }
            }
        }
    }
}
