/*
 * Models a steel floor (solaio) design project as a single-instance csiObject. It registers and
 * builds the section, verification, load and action objects the project uses, exposes general
 * properties to the property grid, and produces the calculation report. init fills in three stored
 * coefficient tables with defaults, and ExecuteAction lets the user edit each table in a data
 * sheet and stores it back as a string. printDocument picks a schema and writes its name to the
 * static csiSezioneSolaio.NomeSchema; printRelazioneCalcolo reads that name back, so the two must
 * run in that order.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiProgettoSolaioAcciaio : csiObject
    {
        public const string catCalcolo = "D) Calcolo";
        /// <summary>
        /// Builds an instance with index 0 and does not call init; registerObjects uses this form
        /// to register a prototype.
        /// </summary>
        public csiProgettoSolaioAcciaio(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Unlike the index-0 form, this constructor runs init, so the schema list and the default
        /// coefficient tables are in place as soon as the object exists.
        /// </summary>
        public csiProgettoSolaioAcciaio(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();
            component.updateAnagrafica("Nominativo", false);

            // _ListofSchema is static, so every instance shares it. It holds the Nome values of
            // ot_SezioneSolaioAcciaio objects and feeds both the Schema drop-down and the schema
            // choice in printDocument.
            _ListofSchema = component.fillStringList(_ListofSchema, (int)csiTypes.ot_SezioneSolaioAcciaio, "Nome", true);

            // A stored table counts as missing when it is empty or "0". In that case the NTC18
            // default table is turned into a string through the matching NTC08 helper and saved,
            // so ExecuteAction later opens the defaults rather than nothing.
            if (tab2_5_I.Equals("0") || tab2_5_I.Equals("")) tab2_5_I = NTC08.getDataTab2_5_I(NTC18.getTableTab2_5_I(""));
            if (tab2_6_I.Equals("0") || tab2_6_I.Equals("")) tab2_6_I = NTC08.getDataTab2_6_I(NTC18.getTableTab2_6_I(""));
            if (tab4_4_III.Equals("0") || tab4_4_III.Equals("")) tab4_4_III = NTC08.getDataTab4_4_III(NTC18.getTableTab4_4_III(""));
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Drop-down source for the grid. Because both Supported and Exclusive return true, only
        /// listed values can be chosen. The list is picked by the property name, and any property
        /// not listed gets null.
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

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Normativa")) return new TypeConverter.StandardValuesCollection(_ListofTipoNormativa);
                else if (context.PropertyDescriptor.Name.Equals("TipoSolaio")) return new TypeConverter.StandardValuesCollection(_ListofTipoSolaio);
                else if (context.PropertyDescriptor.Name.Equals("Schema")) return new TypeConverter.StandardValuesCollection(_ListofSchema);
                else if (context.PropertyDescriptor.Name.Equals("Progettista")) return new TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                else if (context.PropertyDescriptor.Name.Equals("Committente")) return new TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                else return null;
            }
        }

        /// <summary>
        /// TipoSolaio and Normativa each offer a single entry, and their getters fall back to entry
        /// 0.
        /// </summary>
        public static string[] _ListofTipoSolaio = new string[] { "Acciaio" };
        public static string[] _ListofTipoNormativa = new string[] { "NTC18-Stati limite" };
        /// <summary>
        /// Stays null until init or printDocument fills it.
        /// </summary>
        public static string[] _ListofSchema = null;
        [DisplayName("Tipo di solaio"), Description("Tipo di solaio"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoSolaio
        {
            // There is no setter, so the grid shows this property as read-only with the only
            // allowed value.
            get { return setVarS("TipoSolaio", _ListofTipoSolaio[0]); }
        }

        [Description("Normativa di calcolo"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Normativa
        {
            get { return getCheckString("Normativa", _ListofTipoNormativa[0]); }
            set { setVar("Normativa", value); }
        }

        /// <summary>
        /// Hidden from the grid. It holds tab 2.5.I in the string form written by
        /// NTC08.getDataTab2_5_I and parsed back by getTableTab2_5_I in ExecuteAction.
        /// </summary>
        [Browsable(false)]
        public string tab2_5_I { get { return getVarS("tab2_5_I"); } set { setVar("tab2_5_I", value); } }

        [Browsable(false)]
        public string tab2_6_I { get { return getVarS("tab2_6_I"); } set { setVar("tab2_6_I", value); } }

        [Browsable(false)]
        public string tab4_4_III { get { return getVarS("tab4_4_III"); } set { setVar("tab4_4_III", value); } }

        /// <summary>
        /// The partial factors below are hidden and read-only here; they only expose stored
        /// variables.
        /// </summary>
        [Browsable(false)]
        public double gammaMat
        {
            get { return getVarD("gammaMat"); }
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
        /// <summary>
        /// Registers one prototype of each object kind the steel floor project handles, all built
        /// with their single-argument constructors. After that it sets the static
        /// csiTrattoSezioneSolaio.specialized_parent to 595.
        /// </summary>
        public static void registerObjects(csiComponent component)
        {
            component.registerObject(new csiProgettoSolaioAcciaio(component));
            component.registerObject(new csiResistenzaFuocoSolaioAcciaio(component));
            component.registerObject(new csiCarico(component));
            component.registerObject(new csiCaricoElementare(component));
            component.registerObject(new csiSezioneSolaioAcciaio(component));
            component.registerObject(new csiSezioneCalcoloSolaioAcciaio(component));
            component.registerObject(new csiSezioneVerificaSolaioAcciaio(component));
            component.registerObject(new csiSezioneVerificaSolaioAcciaioSLU(component));
            component.registerObject(new csiSezioneVerificaSolaioAcciaioSLE(component));
            component.registerObject(new csiSezioneVerificaSolaioAcciaioFUOCO(component));
            component.registerObject(new csiTrattoSezioneSolaio(component));
            component.registerObject(new csiCalcAzioniVento(component));
            component.registerObject(new csiCalcAzioniSisma(component));
            component.registerObject(new csiCalcAzioniNeve(component));
            csiTrattoSezioneSolaio.specialized_parent = 595;
        }

        /// <summary>
        /// Factory keyed by type code. It returns a new object of the matching class at the given
        /// index, or null for an unknown code. Only the fire, section and verification classes
        /// receive bInit. Every object that is built gets its data row through createDataRow before
        /// it is returned.
        /// </summary>
        public static csiObject getObject(csiComponent component, int ot_type, int index, bool bInit)
        {
            csiObject obj;
            switch (ot_type)
            {
                case 3251: obj = new csiResistenzaFuocoSolaioAcciaio(component, index, bInit); break;
                case (int)csiTypes.ot_SezioneSolaioAcciaio: obj = new csiSezioneSolaioAcciaio(component, index, bInit); break;
                case 627: obj = new csiSezioneCalcoloSolaioAcciaio(component, index, bInit); break;
                case csiComponentModel.cmSezioneVerificaSolaioAcciaio: obj = new csiSezioneVerificaSolaioAcciaio(component, index, bInit); break;
                case 630: obj = new csiSezioneVerificaSolaioAcciaioSLU(component, index, bInit); break;
                case csiComponentModel.cmSezioneVerificaSolaioAcciaioSLE: obj = new csiSezioneVerificaSolaioAcciaioSLE(component, index, bInit); break;
                case csiComponentModel.cmSezioneVerificaSolaioAcciaioFUOCO: obj = new csiSezioneVerificaSolaioAcciaioFUOCO(component, index, bInit); break;
                case csiConst.ot_SolaioSezTratto: obj = new csiTrattoSezioneSolaio(component, index); break;
                case 3273: obj = new csiCalcAzioniVento(component, index); break;
                case 3275: obj = new csiCalcAzioniSisma(component, index); break;
                case 3274: obj = new csiCalcAzioniNeve(component, index); break;
                case 136: obj = new csiCarico(component, index); break;
                case csiEnums.ot_type.CARICO_ELEMENTARE: obj = new csiCaricoElementare(component, index); break;
                default:
                    return null;
            }
            if (!object.Equals(obj, null)) obj.createDataRow();
            return obj;
        }

        public override string objectName()
        {
            return "ProgettoSolaioAcciaio";
        }

        public override int csiType()
        {
            return 3250;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return 35;
        }
        /// <summary>
        /// Adds four commands to whatever the base returns, keyed by title; Dictionary.Add throws
        /// if a title repeats. "Dati progetto" is cmd 6 and opens type 3131. The three coefficient
        /// commands go back to this object, each numbered as the current count plus one. Example:
        /// with no base commands they get 2, 3 and 4.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = 6;
            ac.ot_type = 3131;
            ac.objID = 1;
            ac.icon = 342;
            ac.title = "Dati progetto";
            commands.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.cmd = commands.Count + 1;
            ac.bSend2obj = true; ac.bDataTreeView = false; ac.bDataEditView = true;
            ac.icon = 1037;
            ac.title = "Coefficienti di sicurezza azioni";
            commands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = commands.Count + 1;
            ac.bSend2obj = true; ac.bDataTreeView = false; ac.bDataEditView = true;
            ac.icon = 1037;
            ac.title = "Coefficienti di sicurezza combinazioni";
            commands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = commands.Count + 1;
            ac.bSend2obj = true; ac.bDataTreeView = false; ac.bDataEditView = true;
            ac.icon = 1037;
            ac.title = "Coefficienti di sicurezza materiali";
            commands.Add(ac.title, ac);

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Turns the action number back into a title and matches a word inside it.
            // "combinazioni" must be tested before "azioni" because "combinazioni" also contains
            // "azioni"; swapping the branches would send the combinations command to tab 2.6.I.
            string strAction = component.getCommandKey(getCommands(), action);
            if (strAction.Contains("combinazioni"))
            {
                DataTable dt = NTC08.getTableTab2_5_I(tab2_5_I);
                // The edited table is stored only when the data sheet returns true; in either case
                // the action counts as handled.
                if (dt != null) if (csiActionCommand.ShowDataSheet(component, this, "tab 2.5.I", dt, null))
                    {
                        tab2_5_I = NTC08.getDataTab2_5_I(dt);
                    }
                return true;
            }
            else if (strAction.Contains("azioni"))
            {
                DataTable dt = NTC08.getTableTab2_6_I(tab2_6_I);
                if (dt != null) if (csiActionCommand.ShowDataSheet(component, this, "tab 2.6.I", dt, null))
                    {
                        tab2_6_I = NTC08.getDataTab2_6_I(dt);
                    }
                return true;
            }
            else if (strAction.Contains("materiali"))
            {
                DataTable dt = NTC08.getTableTab4_4_III(tab4_4_III);
                if (dt != null) if (csiActionCommand.ShowDataSheet(component, this, "tab 4.4.III", dt, null))
                    {
                        tab4_4_III = NTC08.getDataTab4_4_III(dt);
                    }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Only index 1 produces a document. The template path is the output path, plus the model
        /// extension without its first character, plus "\object.Template.&lt;index&gt;.docx". The
        /// method always returns "", because the file is created inside PrintProcess.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string outputPath = component.getOutputPath();
            string template = outputPath + component.getModelExt().Substring(1) + "\\object.Template." + index + ".docx";

            csiActionCommand ac = new csiActionCommand(component, this);
            switch (index)
            {
                case 1:
                    // The schema list is rebuilt here with false as the last argument, unlike the
                    // call in init.
                    _ListofSchema = component.fillStringList(_ListofSchema, (int)csiTypes.ot_SezioneSolaioAcciaio, "Nome", false);
                    if (_ListofSchema == null || _ListofSchema.Length == 0)
                    {
                        csiActionCommand.ShowMessage(component, this, "Non sono presenti schemi nel progetto");
                        return "";
                    }
                    // With one schema it is taken without asking. With several, the earlier choice
                    // is preselected in the list dialog, or the first name if the choice is empty
                    // or "(non assegnato)". An empty answer cancels the report.
                    if (_ListofSchema.Length == 1)
                    {
                        csiSezioneSolaio.NomeSchema = _ListofSchema[0];
                    }
                    else
                    {
                        if (csiSezioneSolaio.NomeSchema.Equals("") || csiSezioneSolaio.NomeSchema.Equals("(non assegnato)")) csiSezioneSolaio.NomeSchema = _ListofSchema[0];
                        csiSezioneSolaio.NomeSchema = csiActionCommand.getInputList(component, this, "Selezionare lo schema", _ListofSchema, csiSezioneSolaio.NomeSchema, 300);
                        if (csiSezioneSolaio.NomeSchema.Equals(""))
                        {
                            csiActionCommand.ShowMessage(component, this, "Comando annullato"); ;
                            return "";
                        }
                    }
                    // printRelazioneCalcolo receives only the template path and mode; the chosen
                    // schema reaches it through the static NomeSchema.
                    ac.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneCalcolo), template, mode);
                    break;
                default: break;
            }
            return "";
        }

        /// <summary>
        /// Finds the section named by NomeSchema, picks the template variant, runs the calculation
        /// for combination 1, fills the template and copies the result next to the active file. If
        /// the section is missing or the calculation throws, it shows a message and returns "".
        /// </summary>
        public string printRelazioneCalcolo(string template, int mode)
        {
            csiSezioneSolaioAcciaio sezione = (csiSezioneSolaioAcciaio)component.getObject((int)csiTypes.ot_SezioneSolaioAcciaio, "Nome", csiSezioneSolaio.NomeSchema);
            if (object.Equals(sezione, null))
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile trovare lo schema: " + csiSezioneSolaio.NomeSchema); ;
                return "";
            }
            // Sections whose Tipo is "Semplice" use the template with "a" appended; every other
            // Tipo uses "b".
            if (sezione.Tipo.Equals("Semplice")) template = ExtPath.AppendTo(template, "a"); else template = ExtPath.AppendTo(template, "b");

            string filter = "";
            sezione.Combinazione = 1;
            // ot_SolaioSezTratto data is cleared before calculate, with Combinazione fixed at 1.
            component.clearData(csiConst.ot_SolaioSezTratto);
            try
            {
                sezione.calculate();
                if (sezione.getCampo() != null) filter = "Link='" + sezione.getCampo().getLink() + "|G2'";

                sezione.getRisultatiSLE();
                sezione.getRisultatiSLU();
            }
            catch (Exception ex)
            {
                // An exception from the calculation or from either results call stops the report
                // with the exception text.
                csiActionCommand.ShowMessage(component, this, "Errore durante il calcolo dello schema: " + ex.Message);
                return "";
            }

            csiPrintDocument pd = new csiPrintDocument(component, "SezioneSolaio", sezione.index);
            // Mode 0 uses the configured view format (default pdf); any other mode uses the edit
            // format (default docx).
            if (mode == 0) pd.formatExt = csiConfig.getValue("Document.ViewFormat", "pdf");
            else pd.formatExt = csiConfig.getValue("Document.EditFormat", "docx");

            // The final name is active-file parts 3 and 2, then ".Relazione.", then the chosen
            // extension.
            string outputfilePath = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione." + pd.formatExt;
            pd.AddBaseFilter(csiEnums.ot_type.CARICO_ELEMENTARE, filter);
            // The document steps run in this order: open, conditional blocks, block expansion,
            // tables, text conversion, close.
            pd.open(template);
            pd.testConditionalBlocks(2);
            pd.expandBlocks();
            pd.expandTables(true);
            pd.convertText();
            pd.close();
            // If the copy or the delete fails, the path of the generated file is returned instead,
            // so the caller still gets a document.
            try
            {
                File.Copy(pd.getOutput(), outputfilePath, true);
                File.Delete(pd.getOutput());
                return outputfilePath;
            }
            catch
            {
                return pd.getOutput();
            };
        }
    }
}
