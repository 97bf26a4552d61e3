/*
 * Acts as the project-level object for timber floor design: it registers the prototypes of the
 * related object types, builds new ones by type code, keeps three safety-factor tables as
 * serialized strings and produces the calculation report. init fills the shared schema list and
 * gives each empty table its NTC18 default. getCommands lists the editing commands, and
 * ExecuteAction matches the chosen command's title to open the right table in a data sheet and
 * store it back. printDocument asks for a schema, stores the choice in the static
 * csiSezioneSolaio.NomeSchema and hands off to printRelazioneCalcolo, which calculates that
 * section and fills a Word template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using System.Data;

namespace selbeZa
{
    public class csiProgettoSolaioLegno : csiObject
    {
        #region STRUCTURES 

        /// <summary>
        /// These arrays are static, so every instance shares them; the first entry of each serves
        /// as a property default and the whole array as the drop-down choices in
        /// objStringConverter.
        /// </summary>
        public static string[] _ListofTipoSolaio = new string[] { "Legno" };
        public static string[] _ListofTipoNormativa = new string[] { "NTC18-Stati limite" };
        /// <summary>
        /// Filled by init and printDocument from the names of csiSezioneSolaioLegno objects; the
        /// latest refresh is what every instance and the converter see.
        /// </summary>
        public static string[] _ListofSchema = null;

        #endregion

        #region DATA DEFINITION

        public const string catCalcolo = "D) Calcolo";

        #endregion
        /// <summary>
        /// Index 0 and no init: this is the form registerObjects uses to build a prototype.
        /// </summary>
        public csiProgettoSolaioLegno(csiComponent component) : base(component, 0)
        {
        }
        public csiProgettoSolaioLegno(csiComponent component, int index) : base(component, index)
        {
            init();

        }
        public override void init()
        {
            base.init();
            component.updateAnagrafica("Nominativo", false);
            // Reloads the schema choices from the Nome field of every timber section object in the
            // component.
            _ListofSchema = component.fillStringList(_ListofSchema, csiSezioneSolaioLegno.ot_Type, "Nome", true);

            // A table stored as "0" or empty is replaced by the NTC18 default, built by creating
            // the table from an empty string and serializing it back; any other stored text is
            // kept, so edits made through ExecuteAction survive a later init.
            if ((tab2_5_I.Equals("0") || tab2_5_I.Equals(""))) tab2_5_I = NTC18.getDataTab2_5_I(NTC18.getTableTab2_5_I(""));
            if ((tab2_6_I.Equals("0") || tab2_6_I.Equals(""))) tab2_6_I = NTC18.getDataTab2_6_I(NTC18.getTableTab2_6_I(""));
            if ((tab4_4_III.Equals("0") || tab4_4_III.Equals(""))) tab4_4_III = NTC18.getDataTab4_4_III(NTC18.getTableTab4_4_III(""));
        }
        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Registers one prototype for each object type the timber floor project uses, from the
        /// project itself through sections, checks, loads and the wind, seismic and snow
        /// calculators.
        /// </summary>
        public static void registerObjects(csiComponent component)
        {
            component.registerObject(new csiProgettoSolaioLegno(component));
            component.registerObject(new csiResistenzaFuocoSolaioLegno(component));
            component.registerObject(new csiCarico(component));
            component.registerObject(new csiCaricoElementare(component));
            component.registerObject(new csiSezioneSolaioLegno(component));
            component.registerObject(new csiSezioneCalcoloSolaioLegno(component));
            component.registerObject(new csiSezioneVerificaSolaioLegno(component));
            component.registerObject(new csiSezioneVerificaSolaioLegnoSLU(component));
            component.registerObject(new csiSezioneVerificaSolaioLegnoSLE(component));
            component.registerObject(new csiSezioneVerificaSolaioLegnoFUOCO(component));

            component.registerObject(new csiTrattoSezioneSolaio(component));

            component.registerObject(new csiCalcAzioniVento(component));
            component.registerObject(new csiCalcAzioniSisma(component));
            component.registerObject(new csiCalcAzioniNeve(component));

        }
        /// <summary>
        /// Maps a type code to a new instance at the given index; bInit is passed on only to the
        /// fire-resistance, section and check classes, while the other types always use their
        /// two-argument constructor. An unknown code returns null at once and creates no data row.
        /// </summary>
        public static csiObject getObject(csiComponent component, int ot_type, int index, bool bInit)
        {
            csiObject obj = null;

            switch (ot_type)
            {
                case csiResistenzaFuocoSolaioLegno.ot_Type:
                    obj = new csiResistenzaFuocoSolaioLegno(component, index, bInit);
                    break;
                case csiSezioneSolaioLegno.ot_Type:
                    obj = new csiSezioneSolaioLegno(component, index, bInit);
                    break;
                case csiSezioneCalcoloSolaioLegno.ot_Type:
                    obj = new csiSezioneCalcoloSolaioLegno(component, index, bInit);
                    break;
                case csiSezioneVerificaSolaioLegno.ot_Type:
                    obj = new csiSezioneVerificaSolaioLegno(component, index, bInit);
                    break;
                case csiSezioneVerificaSolaioLegnoSLU.ot_Type:
                    obj = new csiSezioneVerificaSolaioLegnoSLU(component, index, bInit);
                    break;
                case csiSezioneVerificaSolaioLegnoSLE.ot_Type:
                    obj = new csiSezioneVerificaSolaioLegnoSLE(component, index, bInit);
                    break;
                case csiSezioneVerificaSolaioLegnoFUOCO.ot_Type:
                    obj = new csiSezioneVerificaSolaioLegnoFUOCO(component, index, bInit);
                    break;
                case csiTrattoSezioneSolaio.ot_Type:
                    obj = new csiTrattoSezioneSolaio(component, index);
                    break;
                case csiCalcAzioniVento.ot_Type:
                    obj = new csiCalcAzioniVento(component, index);
                    break;
                case csiCalcAzioniSisma.ot_Type:
                    obj = new csiCalcAzioniSisma(component, index);
                    break;
                case csiCalcAzioniNeve.ot_Type:
                    obj = new csiCalcAzioniNeve(component, index);
                    break;
                case csiCarico.ot_Type:
                    obj = new csiCarico(component, index);
                    break;
                case csiCaricoElementare.ot_Type:
                    obj = new csiCaricoElementare(component, index);
                    break;
                default:
                    return null;
            }
            if (!Object.Equals(obj, null)) obj.createDataRow();
            return obj;
        }
        public override string objectName()
        {
            return "ProgettoSolaioLegno";
        }

        public override int csiType()
        {
            return 3207;
        }
        public override bool isSingle()
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return (int)csiIcon.Icon.obj_PROGETTO_SOLAIO_LEGNO;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from the base class's commands; Dictionary.Add throws if one of the titles
            // below is already a key there.
            Dictionary<string, csiActionCommand> coms = base.getCommands();
            if (Object.Equals(coms, null)) coms = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiActionCommand.tipoCmd.EDIT_PARENT;
            ac.ot_type = 3131; // ProgettoSolaio
            ac.objID = 1;
            ac.icon = (int)csiIcon.Icon.obj_PROGETTO_SOLAIO_LEGNO;
            ac.title = "Dati progetto";
            ac.bDataTreeView = false;
            ac.bDataEditView = true;
            coms.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            // cmd is numbered from the current count: with no base commands, the first entry makes
            // the count 1, so "azioni" gets 2, "combinazioni" 3 and "materiali" 4.
            ac.cmd = coms.Count + 1;
            ac.bSend2obj = true;
            ac.bDataTreeView = false;
            ac.bDataEditView = true;
            ac.icon = (int)csiIcon.Icon.toolTABELLA;
            ac.title = "Coefficienti di sicurezza azioni";
            coms.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = coms.Count + 1;
            ac.bSend2obj = true;
            ac.bDataTreeView = false;
            ac.bDataEditView = true;
            ac.icon = (int)csiIcon.Icon.toolTABELLA;
            ac.title = "Coefficienti di sicurezza combinazioni";
            coms.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = coms.Count + 1;
            ac.bSend2obj = true;
            ac.bDataTreeView = false;
            ac.bDataEditView = true;
            ac.icon = (int)csiIcon.Icon.toolTABELLA;
            ac.title = "Coefficienti di sicurezza materiali";
            coms.Add(ac.title, ac);


            // The BIM entry is added only when the BIM flag is set; it edits object 1 of type 299
            // through EDIT_PARENT.
            if (csiActionCommand.CheckFlag(component, this, "BIM", false))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = (int)csiActionCommand.tipoCmd.EDIT_PARENT;
                ac.ot_type = 299; // "ANAGRAFICA"
                ac.objID = 1;
                ac.icon = (int)csiIcon.Icon.toolEDIT;
                ac.title = "BIM";
                ac.bDataTreeView = false;
                ac.bDataEditView = true;
                coms.Add(ac.title, ac);
            }

            return coms;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Dispatch goes by substrings of the command title, not by the number.
            string cmdName = component.getCommandKey(getCommands(), action);
            // "combinazioni" contains "azioni", so it must be tested first; otherwise the
            // combinations command would open the actions table.
            if (cmdName.Contains("combinazioni"))
            {
                // The stored text is only rewritten when ShowDataSheet returns true, and the
                // branch returns true even when the table is null or the sheet is dismissed.
                DataTable dt_Table = NTC18.getTableTab2_5_I(tab2_5_I);
                if (dt_Table != null)
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.5.I", dt_Table, null))
                    {
                        tab2_5_I = NTC18.getDataTab2_5_I(dt_Table);
                    }
                return true;
            }
            else if (cmdName.Contains("azioni"))
            {
                DataTable dt_Table = NTC18.getTableTab2_6_I(tab2_6_I);
                if (dt_Table != null)
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.6.I", dt_Table, null))
                    {
                        tab2_6_I = NTC18.getDataTab2_6_I(dt_Table);
                    }
                return true;
            }
            else if (cmdName.Contains("materiali"))
            {
                DataTable dt_Table = NTC18.getTableTab4_4_III(tab4_4_III);
                if (dt_Table != null)
                {
                    string[] args = new string[] { "WIDTH_COL=1;100" }; // colonna descrizione più larga
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 4.4.III", dt_Table, args))
                        tab4_4_III = NTC18.getDataTab4_4_III(dt_Table);
                }
                return true;
            }
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        // ---- OGGETTO ---
        [DisplayName("Tipo di solaio")]
        [Description("Tipo di solaio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoSolaio
        {
            // Read-only: the value comes from setVarS with the first floor type as its second
            // argument.
            get { return setVarS("TipoSolaio", _ListofTipoSolaio[0]); }
        }
        [Description("Normativa di calcolo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Normativa
        {
            // Reads the stored norm through getCheckString, passing the first entry of the norm
            // list as the default.
            get { return getCheckString("Normativa", _ListofTipoNormativa[0]); }
            set { setVar("Normativa", value); }
        }
        /// <summary>
        /// The three tables are kept as strings; NTC18's getTable methods turn them into DataTables
        /// and its getData methods turn edited tables back into strings.
        /// </summary>
        [Browsable(false)]
        public string tab2_5_I
        {
            get { return getVarS("tab2_5_I"); }
            set { setVar("tab2_5_I", value); }
        }
        [Browsable(false)]
        public string tab2_6_I
        {
            get { return getVarS("tab2_6_I"); }
            set { setVar("tab2_6_I", value); }
        }
        [Browsable(false)]
        public string tab4_4_III
        {
            get { return getVarS("tab4_4_III"); }
            set { setVar("tab4_4_III", value); }
        }
        /// <summary>
        /// The safety factors are read-only here, and nothing in this class writes them.
        /// </summary>
        [Browsable(false)]
        public double gammaMat
        {
            get { return getVarD("gammaMat");  }
        }
        [Browsable(false)]
        public double gammaG1
        {
            get { return getVarD("gammaG1"); }
        }
        [Browsable(false)]
        public double gammaG2
        {
            get { return getVarD("gammaG2"); }
        }
        [Browsable(false)]
        public double gammaQ
        {
            get { return getVarD("gammaQ"); }
        }
        // ---- OGGETTO ----

        // ----------- PRINT --------------
        public override string printDocument(int index, string title, int mode)
        {
            string templatepath = component.getOutputPath();
            // The model extension loses its first character: an extension ".abc" with index 1
            // gives the output path plus "abc\object.Template.1.docx".
            String template = templatepath + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
            csiActionCommand ac = new csiActionCommand(component, this);

            // Insert template specific functions
            switch (index)
            {
                case 1: // Relazione di calcolo
                    // Only index 1 is handled; any other index does nothing and returns an empty
                    // string.
                    _ListofSchema = component.fillStringList(_ListofSchema, csiSezioneSolaioLegno.ot_Type, "Nome", false);
                    if ((_ListofSchema == null) || _ListofSchema.Length == 0)
                    {
                        csiActionCommand.ShowMessage(component, this, "Non sono presenti schemi nel progetto");
                        return "";
                    }
                    else
                    {
                        // A single schema is chosen without asking; with several, the current
                        // choice is preselected, or the first one if none is set or it reads "(non
                        // assegnato)".
                        if (_ListofSchema.Length == 1) csiSezioneSolaio.NomeSchema = _ListofSchema[0];
                        else
                        {
                            if (csiSezioneSolaio.NomeSchema.Equals("") || csiSezioneSolaio.NomeSchema.Equals("(non assegnato)"))
                                csiSezioneSolaio.NomeSchema = _ListofSchema[0];
                            csiSezioneSolaio.NomeSchema = csiActionCommand.getInputList(component, this,
                                       "Selezionare lo schema", _ListofSchema, csiSezioneSolaio.NomeSchema, 300);
                            // An empty answer from the list prompt is treated as a cancelled
                            // command.
                            if (csiSezioneSolaio.NomeSchema.Equals(""))
                            {
                                csiActionCommand.ShowMessage(component, this, "Comando annullato");
                                return "";
                            }
                        }
                    }
                    // printDocument itself returns an empty string in every case; the report path
                    // comes from printRelazioneCalcolo through PrintProcess.
                    ac.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneCalcolo), template, mode);
                    break;
            }
            return "";
        }

        public string printRelazioneCalcolo(string template, int mode)
        {
            // Finds the section whose Nome matches the schema chosen in printDocument; with no
            // match, nothing is printed.
            csiSezioneSolaioLegno sezione = (csiSezioneSolaioLegno)component.getObject(csiSezioneSolaioLegno.ot_Type, "Nome", csiSezioneSolaio.NomeSchema);
            if (sezione == null) return "";

            // Simple framing ("semplice") uses the template with suffix "a"; any other framing
            // uses suffix "b".
            if (sezione.Orditura.Equals("semplice")) template = ExtPath.AppendTo(template, "a"); else template = ExtPath.AppendTo(template, "b");
            string LT1 = "";
            sezione.Combinazione = 1;
            // The combination is set to 1 and every existing csiTrattoSezioneSolaio object is
            // removed before the section is calculated.
            component.clearData(csiTrattoSezioneSolaio.ot_Type);
            try
            {
                sezione.calculate();
                // With a bay present, the load filter keeps only elementary loads linked to that
                // bay's G2 group; without one, the filter stays empty.
                if (sezione.getCampo() != null) LT1 = "Link='" + sezione.getCampo().getLink() + "|G2'";
                sezione.getRisultatiSLE();
                sezione.getRisultatiSLU();
            }
            catch (Exception ex)
            {
                // Any exception from the calculation or result steps stops printing after the
                // message is shown.
                csiActionCommand.ShowMessage(component, this, "Errore nel calcolo della sezione: " + ex.Message);
                return "";
            }
            csiPrintDocument pd = new csiPrintDocument(component, "SezioneSolaio", sezione.index);
            // Mode 0 produces the viewing format (pdf by default); any other mode produces the
            // editing format (docx by default).
            if (mode == 0) pd.formatExt = csiConfig.getValue("Document.ViewFormat", "pdf");
            else pd.formatExt = csiConfig.getValue("Document.EditFormat", "docx");
            string dest_Name = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione" + "." + pd.formatExt;

            // The filter must be added before the template is opened and processed.
            pd.AddBaseFilter(csiCaricoElementare.ot_Type, LT1);
            pd.open(template);
            pd.testConditionalBlocks((0x2)); // base filter
            pd.expandBlocks();
            pd.expandTables(true);
            pd.convertText();
            pd.close();

            try
            {
                // The output is copied over the destination, then the temporary file is deleted;
                // if either step throws, the temporary output path is returned instead, even when
                // the copy already succeeded.
                System.IO.File.Copy(pd.getOutput(), dest_Name, true);
                System.IO.File.Delete(pd.getOutput());
                return dest_Name;
            }
            catch { return pd.getOutput(); }
        }
        /// <summary>
        /// Exclusive standard values make these properties pick-lists that accept no free text; the
        /// list is chosen by property name, and null is returned for any other name.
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
            public override TypeConverter.StandardValuesCollection
              GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Normativa")) return new StandardValuesCollection(_ListofTipoNormativa);
                else if (context.PropertyDescriptor.Name.Equals("TipoSolaio"))
                    return new StandardValuesCollection(_ListofTipoSolaio);
                else if (context.PropertyDescriptor.Name.Equals("Schema"))
                    return new StandardValuesCollection(_ListofSchema);
                else if (context.PropertyDescriptor.Name.Equals("Progettista"))
                    return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                else if (context.PropertyDescriptor.Name.Equals("Committente"))
                    return new StandardValuesCollection(csiComponent._ListofAnagrafica);

                return null;
            }

        }
    }
}
