/*
 * Keeps a wall-design project object: its options are property-grid fields, getCommands builds the
 * actions offered for it, and ExecuteAction dispatches them. Generating combinations and bars
 * fills the component's tables of csiCombinazioneMuroSostegno and csiFerroCA objects. calculate
 * reads those tables back, with materials, seismic and limit-state options, soil layers and loads,
 * and uses them to drive a selviRen.Muro model. Its results go onto each combination, onto the
 * envelope factors and onto new pile rows, and the model is cached by wall name in the static muri
 * dictionary. selectCombinazione uses that cache to rebuild the per-section result rows, so it
 * only produces output once calculate has succeeded for the same wall name.
 */
namespace selneNor
{
    using System;
    using System.Collections.Generic;
    using System.Security.Cryptography;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Data;

    using selviRen;
    using selneNor.core;

    public class csiProgettoMuroSostegno : csiObject
    {
        #region "Statiche campo"
        /// <summary>
        /// Shared by every instance and read by objStringConverter for the "Combinazione" dropdown.
        /// init refills it from the Nome column of the object type 501 rows, so the list reflects
        /// the combinations that existed at the last init call.
        /// </summary>
        public static string[] _ListofCombinazioni = null;
        /// <summary>
        /// Cache of calculated models keyed by wall Nome. calculate reuses an entry when one exists
        /// and stores the model only after a successful run; selectCombinazione returns without
        /// doing anything for a name that is not present.
        /// </summary>
        public static Dictionary<string, selviRen.Muro> muri = new Dictionary<string, selviRen.Muro>();

        /// <summary>
        /// Type converter that turns a string property into a closed dropdown. Values outside the
        /// standard set are refused, because GetStandardValuesExclusive returns true.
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
            /// <summary>
            /// Only a property named exactly "Combinazione" gets values, taken from the static
            /// _ListofCombinazioni as it stands at that moment. Any other property gets null, which
            /// means no standard values.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Combinazione"))
                    return new TypeConverter.StandardValuesCollection(csiProgettoMuroSostegno._ListofCombinazioni);
                else
                    return null;
            }
        }

        #endregion

        #region categories
        /// <summary>
        /// Category labels for the property grid; the leading letter and number set the order in
        /// which the grid shows the groups, since it sorts them alphabetically.
        /// </summary>
        private const string catArmature = "B) Armature";
        private const string catArmatureCalcolo = "B.1) Armature di calcolo";
        private const string catArmatureFuoriCalcolo = "B.2) Armature fuori calcolo";
        private const string catCombinazioni = "C) Combinazioni";
        private const string catInviluppo = "I) Inviluppo";
        #endregion

        #region Costruttori
        /// <summary>
        /// Passes index 0 to the base class and, unlike the indexed constructor, does not call
        /// init, so the combination list and the tab2_5_I/tab2_6_I defaults are not prepared here.
        /// </summary>
        public csiProgettoMuroSostegno(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Runs init after the base constructor, so the static combination list is refreshed and
        /// the two coefficient tables are filled whenever an instance is built with an index.
        /// </summary>
        public csiProgettoMuroSostegno(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        #endregion

        #region Funzioni
        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Runs the base init first, then rebuilds the combination list and gives the two
        /// coefficient-table fields their default contents when they are empty.
        /// </summary>
        public override void init()
        {
            base.init();

            // lista delle combinazioni
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 501, "Nome", false);
            // An empty string or "0" both count as "no table yet". The default comes from building
            // the table with an empty source and turning it straight back into its stored string
            // form. The tab2_6_I check below follows the same rule.
            if (tab2_5_I.Equals("0") || tab2_5_I.Equals(""))
                tab2_5_I = selviRen.NTC08.getDataTab2_5_I(selviRen.NTC08.getTableTab2_5_I(""));
            if (tab2_6_I.Equals("0") || tab2_6_I.Equals(""))
                tab2_6_I = selviRen.NTC08.getDataTab2_6_I(selviRen.NTC08.getTableTab2_6_I(""));
        }

        public override string objectName()
        {
            return "ProgettoMuroSostegno";
        }

        public override int csiType()
        {
            return 3077;
        }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Builds the action list, keyed by title, so every title must be unique because
        /// Dictionary.Add throws on a duplicate key. Entries with bSend2obj come back to this
        /// object's ExecuteAction, which tells them apart by title through component.getCommandKey.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();

            ////////////////////////////////////////
            // coefficienti delle combinazioni
            csiActionCommand cmd = new csiActionCommand(component, this);
            // The command number is the running count plus one. Here it is 1; later it is 4 for
            // "Genera combinazioni risultanti" (three entries already added), 5 for "Genera
            // armature" and 7 for "Calcola".
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.bDataTreeView = false;
            cmd.bDataEditView = true;
            cmd.icon = 1037;
            cmd.title = "Coefficienti di sicurezza combinazioni";
            commands.Add(cmd.title, cmd);

            ////////////////////////////////////////
            // sisma
            cmd = new csiActionCommand(component, this);
            // Unlike the numbered entries, this one and "Materiali" use a fixed cmd value with an
            // object type and objID 1, so they point at the single options object of that type and
            // not at this project.
            cmd.cmd = 6;
            cmd.ot_type = 3253;
            cmd.objID = 1;
            cmd.icon = 1146;
            cmd.title = "Sisma";
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);

            ////////////////////////////////////////
            // materiali
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3147;
            cmd.objID = 1;
            cmd.icon = 390;
            cmd.title = "Materiali";
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);

            ////////////////////////////////////////
            // genera combinazioni risultanti
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // ot_type and objID point at this project itself, so the action is routed back here
            // and not to another object.
            cmd.cmd = commands.Count + 1;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.icon = 451;
            cmd.title = "Genera combinazioni risultanti";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);

            ////////////////////////////////////////
            // genera armature
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.icon = 182;
            cmd.title = "Genera armature";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);

            ////////////////////////////////////////
            // lista delle combinazioni
            cmd = new csiActionCommand(component, this);
            // Opens the list of object type 501, the same type that generaCombinazioni clears and
            // fills. The columns string picks the fields that are shown, separated by semicolons.
            cmd.cmd = 1;
            cmd.ot_type = 501;
            cmd.icon = 361;
            cmd.title = "Combinazioni";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.bDisabledMode = true;
            cmd.columns = "Nome;Disabilitato;Analisi;Verifica;Combinazione";
            commands.Add(cmd.title, cmd);

            ////////////////////////////////////////
            // calcola
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.icon = 1055;
            cmd.title = "Calcola";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);

            return commands;
        }

        /// <summary>
        /// Fetches the wall as object type 458, index 1, with a direct cast. The method assumes
        /// that object exists and has that type; callers dereference the result without a check.
        /// </summary>
        public csiMuroSostegno getMuroSostegno()
        {
            return (csiMuroSostegno)component.getObject(458, 1);
        }

        /// <summary>
        /// Prepares a template load linked to the wall, limits load positions to the two that
        /// calculate recognises, then opens the load list filtered to that wall.
        /// </summary>
        public void VisualizzaCarichi()
        {
            csiMuroSostegno muro = getMuroSostegno();

            csiCarico carico = (csiCarico)component.getObject(136);
            if (!object.Equals(carico, null))
            {
                // The template is reset in this order (new row, init, defaults) before Link is
                // set, so the defaults cannot overwrite the link.
                carico.createDataRow(false);
                carico.init();
                carico.setDefault();
                // Link has the form "<wall csiType>.<wall ID>". The list filter below and
                // calculate's lookup through muro.getLink() must agree with this format for the
                // loads to be found.
                carico.Link = muro.csiType().ToString() + "." + muro.ID.ToString();

                component.setDefaultObject(carico);
            }
            // Only "PianoCampagna" and "Paramento" are offered. These are the Posizione values
            // that calculate's load loop tests for.
            csiCarico.setPosizioni(new string[] {
                "PianoCampagna",
                "Paramento" });


            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 136;
            cmd.filter = "Link='" + muro.csiType() + "." + muro.ID.ToString() + "'";
            cmd.title = "Carichi";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.icon = 147;
            cmd.bRO = true;

            component.handleCommand(cmd);
        }

        /// <summary>
        /// Same pattern as VisualizzaCarichi but for bars. Here the list command is built against
        /// the wall, not this project, and uses cmd 54 with a link and not a filter string.
        /// </summary>
        public void VisualizzaArmature()
        {
            csiMuroSostegno muro = getMuroSostegno();

            csiFerroCA ferro = (csiFerroCA)component.getObject(119);
            if (!object.Equals(ferro, null))
            {
                ferro.createDataRow(false);
                ferro.init();
                ferro.setDefault();
                ferro.Link = muro.csiType().ToString() + "." + muro.ID.ToString();

                component.setDefaultObject(ferro);
            }
            // The bar types and positions offered here are the exact strings that generaArmature
            // writes and that updateArmature and calculate compare against.
            csiFerroCA.setTipoFerri(new string[] {
                "diritto verticale",
                "diritto orizzontale" });
            csiFerroCA.setPosizioni(new string[] {
                "ParamentoMonte",
                "ParamentoValle",
                "FondazioneSuperiore",
                "FondazioneInferiore" });


            csiActionCommand cmd = new csiActionCommand(component, muro);
            cmd.cmd = 54;
            cmd.ot_type = 119;
            cmd.bRO = true;
            cmd.link = muro.csiType().ToString() + "." + muro.ID.ToString();
            cmd.title = "Armature";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.icon = 1077;

            component.handleCommand(cmd);
        }
        #endregion

        #region Proprietà

        /// <summary>
        /// Set to false at the start of calculate and to true only when every step, including
        /// saving the log and caching the model, has succeeded.
        /// </summary>
        [Browsable(false)]
        public bool IsCalc
        {
            get { return (bool)getVarB("IsCalc"); }
            set { setVar("IsCalc", value); }
        }

        [DisplayName("% Spinta passiva")]
        [Description("Percentuale di spinta passiva da considerare nel calcolo[%]")]
        [Category("A) Generale")]
        public double SpintaPassiva
        {
            get { return (double)getVarD("SpintaPassiva"); }
            set { setVar("SpintaPassiva", value); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Copriferro")]
        [Description("Copriferro")]
        [Category("B) Armature")]
        public int Copr
        {
            get { return (int)getVarI("Copr"); }
            set { setVar("Copr", value); }
        }

        [DisplayName("Lunghezza di ancoraggio")]
        [Description("Lunghezza di ancoraggio [num.diametri]")]
        [Category("B) Armature")]
        public int Lancor
        {
            get { return (int)getVarI("Lancor"); }
            set { setVar("Lancor", value); }
        }

        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro staffe paramento")]
        [Description("Diametro staffe del paramento")]
        [Category(catArmatureCalcolo)]
        public int DstaffeParam
        {
            get { return (int)getVarI("DstaffeParam"); }
            set { setVar("DstaffeParam", value); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo staffe paramento")]
        [Description("Passo staffe del paramento")]
        [Category(catArmatureCalcolo)]
        public int PassoStaffeParam
        {
            get { return (int)getVarI("PassoStaffeParam"); }
            set { setVar("PassoStaffeParam", value); }
        }

        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro staffe fondazione")]
        [Description("Diametro staffe della fondazione")]
        [Category(catArmatureCalcolo)]
        public int DstaffeFondaz
        {
            get { return (int)getVarI("DstaffeFondaz"); }
            set { setVar("DstaffeFondaz", value); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo staffe fondazione")]
        [Description("Passo staffe della fondazione")]
        [Category(catArmatureCalcolo)]
        public int PassoStaffeFondaz
        {
            get { return (int)getVarI("PassoStaffeFondaz"); }
            set { setVar("PassoStaffeFondaz", value); }
        }

        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro ripartitori")]
        [Description("Diametro ferri ripartitori")]
        [Category(catArmatureFuoriCalcolo)]
        public int Drip
        {
            get { return (int)getVarI("Drip"); }
            set { setVar("Drip", value); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo ripartitori")]
        [Description("Passo ferri ripartitori")]
        [Category(catArmatureFuoriCalcolo)]
        public int PassoRip
        {
            get { return (int)getVarI("PassoRip"); }
            set { setVar("PassoRip", value); }
        }

        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro legature")]
        [Description("Diametro legature")]
        [Category(catArmatureFuoriCalcolo)]
        public int Dleg
        {
            get { return (int)getVarI("Dleg"); }
            set { setVar("Dleg", value); }
        }

        [DisplayName("Numero legature")]
        [Description("Numero di legature a metro lineare")]
        [Category(catArmatureFuoriCalcolo)]
        public int Nleg
        {
            get { return (int)getVarI("Nleg"); }
            set { setVar("Nleg", value); }
        }

        /// <summary>
        /// The four envelope factors below are read-only in the grid. calculate writes them with
        /// setVar as the minimum k over combinations of the matching check type, or 1000 when no
        /// such combination produced results.
        /// </summary>
        [DisplayName("Sicurezza a scorrimento")]
        [Description("Coefficiente di sicurezza a scorrimento")]
        [Category(catInviluppo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ktt
        {
            get { return (double)getVarD("ktt"); }
        }

        [DisplayName("Sicurezza a ribaltamento")]
        [Description("Coefficiente di sicurezza a ribaltamento Mstab/Mrib")]
        [Category(catInviluppo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double krr
        {
            get { return (double)getVarD("krr"); }
        }

        [DisplayName("Sicurezza portanza")]
        [Description("Coefficiente di portanza qlim/N")]
        [Category(catInviluppo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double kqq
        {
            get { return (double)getVarD("kqq"); }
        }

        [DisplayName("Sicurezza globale")]
        [Description("Coefficiente di stabilità globale")]
        [Category(catInviluppo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double kStab
        {
            get { return (double)getVarD("kStab"); }
        }


        /// <summary>
        /// Stored string form of table 2.5.I, converted to and from a DataTable through the NTC08
        /// helpers. Hidden from the grid and edited through the data-sheet action.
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

        #endregion

        /// <summary>
        /// Dispatches an action by the title that component.getCommandKey returns for the action
        /// number. The order of the branches matters: the exact-title tests run before the
        /// substring tests, so "Genera combinazioni risultanti" is handled by its own branch and
        /// never reaches Contains("combinazioni").
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);

            // Action 99 is tested before any title, so it always goes to recalc with param3 as the
            // changed property name, whatever title the number maps to.
            if (action == 99)
            {
                recalc(param3);
                return true;
            }
            else if (cmd.Equals("Carichi"))
            {
                VisualizzaCarichi();
                return true;
            }
            else if (cmd.Equals("Armature"))
            {
                VisualizzaArmature();
                return true;
            }
            else if (cmd.Equals("Calcola"))
            {
                // Messages are cleared before the run and shown afterwards with checkMessages. Any
                // exception thrown by calculate, such as a failed precondition, is turned into a
                // message here and the action still reports true.
                component.clearMessages();
                try
                {
                    calculate();
                }
                catch (Exception ex)
                {
                    csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + ex.Message);
                }
                component.checkMessages("Calcolo Muro");
                return true;
            }
            else if (cmd.Equals("Genera armature"))
            {
                // The bars are created with rough lengths first and then reshaped at once from the
                // model's vertices, so "Genera armature" leaves final geometry and not the rough
                // lengths.
                generaArmature();
                updateArmature();
                return true;
            }
            else if (cmd.Equals("Genera combinazioni risultanti"))
            {
                generaCombinazioni();
                return true;
            }
            else if (cmd.Contains("combinazioni"))
            {
                // The stored string is turned into a DataTable for editing. The field is written
                // back only when ShowDataSheet returns true, so a cancelled edit leaves tab2_5_I
                // as it was.
                DataTable table = selviRen.NTC08.getTableTab2_5_I(tab2_5_I);
                if (!object.Equals(table, null))
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.5.I", table, null))
                    {
                        tab2_5_I = selviRen.NTC08.getDataTab2_5_I(table);
                    }
                return true;
            }
            else if (cmd.Contains("azioni"))
            {
                DataTable table = selviRen.NTC08.getTableTab2_6_I(tab2_6_I);
                if (!object.Equals(table, null))
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.6.I", table, null))
                    {
                        tab2_6_I = selviRen.NTC08.getDataTab2_6_I(table);
                    }
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Only a change to Lancor or Copr reshapes the bars, because both appear in every bar
        /// length and anchorage. The method always returns false.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("Lancor") || name.Equals("Copr"))
                updateArmature();

            return false;
        }

        #region combinazioni
        /// <summary>
        /// Replaces all rows of type 501 with a fixed set of 27 combinations: nine checks, each in
        /// a static, a "sismica+" and a "sismica-" variant. Names such as "Statica1" must stay
        /// unique, because calculate and selectCombinazione look results up by name.
        /// </summary>
        public void generaCombinazioni()
        {
            // Clearing first means that any disabled flags or edits on earlier combination rows
            // are lost on every regeneration.
            component.clearData(501);

            // statica
            csiCombinazioneMuroSostegno.add(component, "Statica1", "ribaltamento", "statica", "SLU_A1_M1_R3");
            // Arguments are name, check type, analysis type and coefficient set. The check-type
            // strings ("ribaltamento", "scorrimento", "portanza", "stabilità globale") are the
            // ones calculate tests to pick which envelope factor each result feeds.
            csiCombinazioneMuroSostegno.add(component, "Statica2", "scorrimento", "statica", "SLU_A1_M1_R3");
            csiCombinazioneMuroSostegno.add(component, "Statica3", "portanza", "statica", "SLU_A1_M1_R3");
            csiCombinazioneMuroSostegno.add(component, "Statica4", "SLU strutturale", "statica", "SLU_strutturale");
            csiCombinazioneMuroSostegno.add(component, "Statica5", "stabilità globale", "statica", "SLU_A2_M2_R2");
            csiCombinazioneMuroSostegno.add(component, "Statica6", "fessurazione QPERM", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Statica7", "fessurazione FREQ", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Statica8", "tensioni QPERM", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Statica9", "tensioni RARA", "statica", "Base");


            // sismica+
            csiCombinazioneMuroSostegno.add(component, "Sismica1+", "ribaltamento", "sismica+", "SLV_R3");
            // The seismic variants reuse the static check names, so they feed the same envelope
            // minima as the static rows.
            csiCombinazioneMuroSostegno.add(component, "Sismica2+", "scorrimento", "sismica+", "SLV_R3");
            csiCombinazioneMuroSostegno.add(component, "Sismica3+", "portanza", "sismica+", "SLV_R3");
            csiCombinazioneMuroSostegno.add(component, "Sismica4+", "SLU strutturale", "sismica+", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica5+", "stabilità globale", "sismica+", "SLV_R2");
            csiCombinazioneMuroSostegno.add(component, "Sismica6+", "fessurazione QPERM", "sismica+", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica7+", "fessurazione FREQ", "sismica+", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica8+", "tensioni QPERM", "sismica+", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica9+", "tensioni RARA", "sismica+", "Base");

            // sismica-
            csiCombinazioneMuroSostegno.add(component, "Sismica1-", "ribaltamento", "sismica-", "SLV_R3");
            csiCombinazioneMuroSostegno.add(component, "Sismica2-", "scorrimento", "sismica-", "SLV_R3");
            csiCombinazioneMuroSostegno.add(component, "Sismica3-", "portanza", "sismica-", "SLV_R3");
            csiCombinazioneMuroSostegno.add(component, "Sismica4-", "SLU strutturale", "sismica-", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica5-", "stabilità globale", "sismica-", "SLV_R2");
            csiCombinazioneMuroSostegno.add(component, "Sismica6-", "fessurazione QPERM", "sismica-", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica7-", "fessurazione FREQ", "sismica-", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica8-", "tensioni QPERM", "sismica-", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica9-", "tensioni RARA", "sismica-", "Base");

        }
        #endregion

        #region armature
        /// <summary>
        /// Replaces every bar row (type 119) with four starter bars, one per position, linked to
        /// the wall. Their lengths come from the wall dimensions and cover; updateArmature later
        /// reshapes them from the model's vertices.
        /// </summary>
        public void generaArmature()
        {
            csiMuroSostegno muro = getMuroSostegno();
            csiFerroCA ferro = null;

            component.clearData(119);

            // Height taken as stem height plus the larger inner foundation thickness. For example
            // HParam 3.0, HiMonte 0.5 and HiValle 0.4 give Hp = 3.5.
            double Hp = muro.HParam + Math.Max(muro.HiMonte, muro.HiValle);
            // Total base width: the upstream and downstream foundation lengths plus the stem
            // thickness.
            double Bp = muro.LMonte + muro.LValle + muro.LsParam;
            // Every starter bar gets diameter 16 whatever the wall size; the user edits diameters
            // afterwards.
            int dstaffe = 16; // diametro standard di staffa
            string link = muro.csiType().ToString() + "." + muro.ID.ToString();

            // paramento valle
            double len0 = Hp * 100 - 2 * Copr;
            // len0 is the height times 100 minus cover at both ends. With Hp 3.5 and Copr 4 that
            // is 350 - 8 = 342, stored as "342;90", a length followed by an angle.
            ferro = csiFerroCA.add(component, link, "Pos2", "ParamentoValle", "diritto verticale", 1, dstaffe, len0.ToString() + ";90", "Pos.");
            // Anchorage length is Lancor diameters divided by 10. For example Lancor 40 and a
            // diameter of 16 give 64.
            ferro.Lanc = Lancor * ferro.Diametro / 10;
            // Anchorage strings use the same "length;angle" pairs as Len0. The stem-thickness
            // anchorage is scaled by 100 like the main length.
            ferro.Ancoraggio1 = "100;0";
            ferro.Ancoraggio2 = (muro.LsParam * 100).ToString() + ";0";

            // paramento monte
            len0 = Hp * 100 - 2 * Copr;
            ferro = csiFerroCA.add(component, link, "Pos1", "ParamentoMonte", "diritto verticale", 1, dstaffe, len0.ToString() + ";90", "Pos.");
            ferro.Lanc = Lancor * ferro.Diametro / 10;
            ferro.Ancoraggio1 = (muro.LsParam * 100).ToString() + ";180";
            ferro.Ancoraggio2 = (muro.LsParam * 100).ToString() + ";180";

            // fondazione superiore
            len0 = Bp * 100 - 2 * Copr;
            // The foundation bars run horizontally (angle 0) over the full base width less cover.
            // With Bp 2.5 and Copr 4 that is 250 - 8 = 242.
            ferro = csiFerroCA.add(component, link, "Pos3", "FondazioneSuperiore", "diritto orizzontale", 1, dstaffe, len0.ToString() + ";0", "Pos.");
            ferro.Lanc = Lancor * ferro.Diametro / 10;
            ferro.Ancoraggio1 = (muro.HiValle * 100).ToString() + ";-90";
            ferro.Ancoraggio2 = (muro.HiMonte * 100).ToString() + ";-90";

            // fondazione inferiore
            len0 = Bp * 100 - 2 * Copr;
            ferro = csiFerroCA.add(component, link, "Pos4", "FondazioneInferiore", "diritto orizzontale", 1, dstaffe, len0.ToString() + ";0", "Pos.");
            ferro.Lanc = Lancor * ferro.Diametro / 10;
            ferro.Ancoraggio1 = (muro.HiValle * 100).ToString() + ";90";
            ferro.Ancoraggio2 = (muro.HiMonte * 100).ToString() + ";90";
        }

        /// <summary>
        /// Reshapes every bar of type 119 from the vertex geometry of the wall's Muro model. Each
        /// bar's Posizione picks which vertices give its main length (Len0) and its two anchorages.
        /// Lengths are asked for in cm and angles in degrees, then written as "length;angle" pairs
        /// rounded to whole numbers.
        /// </summary>
        public void updateArmature()
        {
            double len0 = 0;
            double ang0 = 0;
            double len1 = 0;
            double ang1 = 0;
            double len2 = 0;
            double ang2 = 0;

            csiMuroSostegno muro = getMuroSostegno();

            // The geometry comes from muro.getMuro(), not from the cached muri entry, so it
            // follows the wall's current dimensions even before a calculation.
            selviRen.Muro mrc = muro.getMuro();

            // Every bar of type 119 is reshaped, not only those linked to this wall.
            csiObject[] objs = component.getObjects(119);
            if (!object.Equals(objs, null))
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiFerroCA ferro = (csiFerroCA)objs[i - 1];
                    // Recomputed first for every bar, so a bar whose position matches no branch
                    // below still gets its anchorage length refreshed.
                    ferro.Lanc = Lancor * ferro.Diametro / 10;

                    // Position strings must match exactly (case-sensitive), as written by
                    // generaArmature and offered in VisualizzaArmature.
                    if (ferro.Posizione.Equals("ParamentoValle"))
                    {
                        // Cover is taken off both ends. If the vertex distance is 350.4 cm and
                        // Copr is 4, len0 is 342.4, formatted "342" with the "0" format.
                        len0 = mrc.getDistVertici(100, 4, uSdM.cm) - 2 * Copr;
                        ang0 = mrc.getInclVertici(100, 4, uSdM.grado_sd);
                        ferro.Len0 = len0.ToString("0") + ";" + ang0.ToString("0");

                        len1 = mrc.getDistVertici(100, 8, uSdM.cm);
                        ang1 = mrc.getInclVertici(1, 8, uSdM.grado_sd);
                        ferro.Ancoraggio1 = len1.ToString("0") + ";" + ang1.ToString("0");

                        len0 = mrc.getDistVertici(4, 5, uSdM.cm) - 2 * Copr;
                        ang0 = 0;
                        len1 = mrc.getDistVertici(5, 101, uSdM.cm);
                        ang1 = mrc.getInclVertici(5, 101, uSdM.grado_sd);
                        // This anchorage has two segments, so the string holds two "length;angle"
                        // pairs: the horizontal run along the foundation top less cover, then the
                        // leg along the next edge.
                        ferro.Ancoraggio2 = len0.ToString("0") + ";" + ang0.ToString("0") + ";" + len1.ToString("0") + ";" + ang1.ToString("0");
                    }
                    else if (ferro.Posizione.Equals("ParamentoMonte"))
                    {
                        len0 = mrc.getDistVertici(101, 5, uSdM.cm) - 2 * Copr;
                        ang0 = mrc.getInclVertici(101, 5, uSdM.grado_sd);
                        ferro.Len0 = len0.ToString("0") + ";" + ang0.ToString("0");

                        len1 = mrc.getDistVertici(101, 1, uSdM.cm);
                        ang1 = mrc.getInclVertici(8, 1, uSdM.grado_sd);
                        ferro.Ancoraggio1 = len1.ToString("0") + ";" + ang1.ToString("0");

                        len0 = mrc.getDistVertici(5, 4, uSdM.cm) - 2 * Copr;
                        ang0 = 180;
                        len1 = mrc.getDistVertici(4, 100, uSdM.cm);
                        ang1 = mrc.getInclVertici(4, 100, uSdM.grado_sd);
                        ferro.Ancoraggio2 = len0.ToString("0") + ";" + ang0.ToString("0") + ";" + len1.ToString("0") + ";" + ang1.ToString("0");
                    }
                    else if (ferro.Posizione.Equals("FondazioneInferiore"))
                    {
                        len0 = mrc.getDistVertici(1, 8, uSdM.cm) - 2 * Copr;
                        ang0 = mrc.getInclVertici(1, 8, uSdM.grado_sd);
                        ferro.Len0 = len0.ToString("0") + ";" + ang0.ToString("0");

                        len1 = mrc.getDistVertici(1, 2, uSdM.cm);
                        ang1 = 90;
                        len2 = mrc.getDistVertici(2, 3, uSdM.cm);
                        ang2 = mrc.getInclVertici(2, 3, uSdM.grado_sd);
                        ferro.Ancoraggio1 = len1.ToString("0") + ";" + ang1.ToString("0") + ";" + len2.ToString("0") + ";" + ang2.ToString("0");

                        len1 = mrc.getDistVertici(7, 8, uSdM.cm);
                        ang1 = 90;
                        ang2 = mrc.getInclVertici(6, 7, uSdM.grado_sd);
                        len2 = mrc.getDistVertici(6, 7, uSdM.cm);
                        ferro.Ancoraggio2 = len1.ToString("0") + ";" + ang1.ToString("0") + ";" + len2.ToString("0") + ";" + ang2.ToString("0");
                    }
                    else if (ferro.Posizione.Equals("FondazioneSuperiore"))
                    {
                        // The upper foundation bar is only reshaped for a straight or a
                        // pseudo-symmetric foundation; for any other shape only its Lanc changes
                        // and the earlier lengths remain.
                        if (mrc.isFondazioneDiritta())
                        {
                            // For a straight foundation the main length is measured over the
                            // vertex chain 2-3-6-7, with its angle taken between the end vertices
                            // 2 and 7.
                            len0 = mrc.getDistVertici(new int[] { 2, 3, 6, 7 }, uSdM.cm) - 2 * Copr;
                            ang0 = mrc.getInclVertici(2, 7, uSdM.grado_sd);
                            ferro.Len0 = len0.ToString("0") + ";" + ang0.ToString("0");

                            len1 = mrc.getDistVertici(1, 2, uSdM.cm);
                            ang1 = -90;
                            len2 = mrc.getDistVertici(1, 8, uSdM.cm) - 2 * Copr;
                            ang2 = mrc.getInclVertici(1, 8, uSdM.grado_sd);
                            ferro.Ancoraggio1 = len1.ToString("0") + ";" + ang1.ToString("0") + ";" + len2.ToString("0") + ";" + ang2.ToString("0");

                            len1 = mrc.getDistVertici(7, 8, uSdM.cm);
                            ang1 = -90;
                            len2 = mrc.getDistVertici(1, 8, uSdM.cm) - 2 * Copr;
                            ang2 = mrc.getInclVertici(1, 8, uSdM.grado_sd);
                            ferro.Ancoraggio2 = len1.ToString("0") + ";" + ang1.ToString("0") + ";" + len2.ToString("0") + ";" + ang2.ToString("0");
                        }
                        else if (mrc.isFondazionePseudoSimmetrica())
                        {
                            // The pseudo-symmetric case gives a three-segment Len0 (2-3, 3-6, 6-7)
                            // and leaves both anchorages untouched.
                            len0 = mrc.getDistVertici(2, 3, uSdM.cm) - 2 * Copr;
                            ang0 = mrc.getInclVertici(2, 3, uSdM.grado_sd);
                            len1 = mrc.getDistVertici(3, 6, uSdM.cm) - 2 * Copr;
                            ang1 = mrc.getInclVertici(3, 6, uSdM.grado_sd);
                            len2 = mrc.getDistVertici(6, 7, uSdM.cm) - 2 * Copr;
                            ang2 = mrc.getInclVertici(6, 7, uSdM.grado_sd);
                            ferro.Len0 = len0.ToString("0") + ";" + ang0.ToString("0") + ";" + len1.ToString("0") + ";" + ang1.ToString("0") + ";" + len2.ToString("0") + ";" + ang2.ToString("0");
                        }
                    }
                }
            }
        }
        #endregion

        #region calculate
        /// <summary>
        /// Builds a Muro model from the component's data, runs it, and copies results back onto the
        /// combinations, the envelope factors, the bars and new pile rows, then caches the model by
        /// wall name. Failed preconditions throw ApplicationException for the caller to report.
        /// Failures inside Muro.Calculate or the final save are shown here and end the method with
        /// IsCalc still false.
        /// </summary>
        public void calculate()
        {
            IsCalc = false;
            obbeLiaeter.ParametersList results = null;
            csiCombinazioneMuroSostegno comb = null;

            #region dati
            // materiali
            csiOpzioniMateriali materiali = (csiOpzioniMateriali)component.getObject(3147, 1);
            // The checks run in a fixed order and the first one that fails stops the calculation:
            // materials, concrete, steel, bars, combinations, seismic options, limit-state
            // options, then the upstream soil probe.
            if (object.Equals(materiali, null))
                throw new ApplicationException("Materiali non disponibili");
            if (object.Equals(materiali.Calcestruzzo, null))
                throw new ApplicationException("Calcestruzzo non assegnato");
            if (object.Equals(materiali.Acciaio, null))
                throw new ApplicationException("Acciaio non assegnato");

            // muro
            csiMuroSostegno muro = getMuroSostegno();

            // Counts all bars and combinations, not only enabled or linked ones; the case where
            // every combination is disabled is caught after they are added to the model.
            if (component.getDataCount(119) == 0)
                throw new ApplicationException("Armature non presenti");

            if (component.getDataCount(501) == 0)
                throw new ApplicationException("Combinazioni non presenti");

            // sisma
            csiNTC18SismaMuri sisma = (csiNTC18SismaMuri)component.getObject(3253, 1);
            if (object.Equals(sisma, null))
                throw new ApplicationException("Opzioni sismiche non presenti");


            // stati limite
            csiNTC18StatiLimite statiLimite = (csiNTC18StatiLimite)component.getObject(3152, 1);
            if (object.Equals(statiLimite, null))
                throw new ApplicationException("Opzioni stati limite non presenti");

            // sondaggio
            csiSondaggio sond = (csiSondaggio)component.getObject(175, "Nome", muro.TerrenoMonte);
            if (object.Equals(sond, null))
                throw new ApplicationException("Terreno di monte non presente");
            #endregion

            // An existing model for the same wall name is reused and re-initialised with
            // init(true) so it starts fresh; only a new name allocates a new Muro.
            selviRen.Muro muro_calc = null;
            if (!muri.TryGetValue(muro.Nome, out muro_calc))
                muro_calc = new Muro(true);
            muro_calc.init(true);

            muro_calc.setTipoMuro(selviRen.Muro.TipoMuro.ca);
            muro_calc.setGeometriaParamento(muro.HParam, muro.LsParam, muro.InclVParam, muro.InclMParam);
            muro_calc.setGeometriaFondazione(muro.HeValle, muro.HiValle, muro.LValle, muro.HeMonte, muro.HiMonte, muro.LMonte, muro.InclFond);

            // The water-table height is measured from the model's base: stem height plus the outer
            // upstream thickness minus the probe's water depth Zw.
            if (sond.Falda)
                muro_calc.hw = muro_calc.Hpar + muro_calc.Hestm - sond.Zw;

            if (muro.DenteFondazione)
                muro_calc.setGeometriaSperone(muro.HDente, muro.BDente);

            // Pile data is copied only when piles are enabled. alignPali and deltaXPali are set
            // only for a positive offset, so a zero offset leaves the model's own defaults.
            if (muro.Pali)
            {
                muro_calc.bPali = muro.Pali;
                muro_calc.LPali = muro.LungPali;
                muro_calc.nFilePali = muro.NumFilePali;
                muro_calc.DiamPali = muro.DiamPali;
                muro_calc.iPaliX = muro.IntXPali;
                muro_calc.iPaliY = muro.IntYPali;
                if (muro.SfasamentoPali > 0)
                {
                    muro_calc.alignPali = 1;
                    muro_calc.deltaXPali = muro.SfasamentoPali;
                }
            }

            // strati
            csiStratoTerreno strato_terreno = null;
            // Layers are the soil rows whose Sondaggio field matches the probe's Nome. An empty or
            // missing set stops the calculation.
            csiObject[] objs = component.getObjects(134, "Sondaggio", sond.Nome);
            if (object.Equals(objs, null) || objs.Length == 0)
                throw new ApplicationException("Strati non presenti");
            // updateQuote runs on the first layer before any hf values are read; the loop below
            // depends on those level values.
            strato_terreno = (csiStratoTerreno)objs[0];
            strato_terreno.updateQuote();

            // lunghezza paramento
            double hp = muro.HParam + Math.Max(Math.Max(muro.HeMonte, muro.HeValle), Math.Max(muro.HiMonte, muro.HiValle));

            // Layers are added from the top until the one that reaches the height hp, and that one
            // is cut at hp. For example with hp 3.6, a layer with hf 0 and s 2 adds 2, and a layer
            // with hf 2 and s 3 adds 3.6 - 2 = 1.6, then the loop stops.
            muro_calc.Strati.Clear();
            for (int i = 1; i <= objs.Length; i++)
            {
                strato_terreno = (csiStratoTerreno)objs[i - 1];

                double s;
                if (strato_terreno.hf + strato_terreno.s < hp)
                    s = strato_terreno.s;
                else
                    s = hp - strato_terreno.hf;
                // With a foundation key, every layer added gets the key height HDente on top of
                // its thickness.
                if (muro.DenteFondazione)
                    s += muro.HDente;
                // Unit weight and cohesion are divided by 10 before going to the model; friction
                // angle and wall friction pass through unchanged.
                muro_calc.Strati.Add(new Muro.StratoTerreno(s, strato_terreno.gamma / 10, strato_terreno.c * 0.1, strato_terreno.fi, strato_terreno.delta));

                if (strato_terreno.hf + strato_terreno.s >= hp)
                {
                    break;
                }
            }
            // strato_terreno is the last layer the loop processed. Its getStratoByZ(hp) picks the
            // layer used as foundation soil, and a null result stops the calculation.
            strato_terreno = strato_terreno.getStratoByZ(hp);
            if (object.Equals(strato_terreno, null))
                throw new ApplicationException("Strato di terreno non presente in fondazione");
            muro_calc.StratoFond = new Muro.StratoTerreno(strato_terreno.s, strato_terreno.gamma / 10, strato_terreno.c * 0.1, strato_terreno.fi, strato_terreno.delta);

            // armature
            muro_calc.Ferri.Clear();
            // Only bars whose Link matches the wall are sent to the model, although updateArmature
            // reshapes all of them.
            objs = component.getObjects(119, "Link", muro.getLink());
            if (!object.Equals(objs, null) && objs.Length > 0)
            {
                foreach (csiFerroCA ferro in objs)
                {
                    if (ferro.Disabilitato)
                        continue;
                    // Only the first segment's length (ro) of Len0 is used, divided by 100 to
                    // match the model's units. Bars with any other Posizione are skipped without
                    // an error.
                    double len0 = ferro.getLen0()[0].ro / 100;
                    if (ferro.Posizione.Equals("ParamentoMonte"))
                        muro_calc.Ferri.Add(new Muro.Ferro(ferro.getLink(), Muro.PosFerro.paramentoMonte, ferro.Qta, ferro.Diametro, len0));
                    else if (ferro.Posizione.Equals("ParamentoValle"))
                        muro_calc.Ferri.Add(new Muro.Ferro(ferro.getLink(), Muro.PosFerro.paramentoValle, ferro.Qta, ferro.Diametro, len0));
                    else if (ferro.Posizione.Equals("FondazioneSuperiore"))
                        muro_calc.Ferri.Add(new Muro.Ferro(ferro.getLink(), Muro.PosFerro.FondazioneSup, ferro.Qta, ferro.Diametro, len0));
                    else if (ferro.Posizione.Equals("FondazioneInferiore"))
                        muro_calc.Ferri.Add(new Muro.Ferro(ferro.getLink(), Muro.PosFerro.FondazioneInf, ferro.Qta, ferro.Diametro, len0));
                }
            }
            // The grid options (cover, anchorage, distribution bars, ties, and stirrups for stem
            // and foundation) go to the model after the bars, whatever their values.
            muro_calc.setOpzioniArmature(Copr, Lancor, Drip, PassoRip, Dleg, Nleg);
            muro_calc.setArmatureTaglioParamento(true, DstaffeParam, PassoStaffeParam);
            muro_calc.setArmatureTaglioFondazione(true, DstaffeFondaz, PassoStaffeFondaz);

            // opzioni di fessurazione e tensioni limite
            muro_calc.setOpzioniFessurazione(statiLimite.SLF_ambiente, statiLimite.SLF_armatura);
            muro_calc.setOpzioniSLUMateriali(statiLimite.SLU_fcd, statiLimite.SLU_fsd);

            // calcolo
            csiObject[] combinazioni = component.getObjects(501);
            // Disabled combinations are not added, but they still appear in the result loop
            // further down, where reset clears them.
            if (!object.Equals(combinazioni, null) && combinazioni.Length > 0)
            {
                foreach (csiObject o in combinazioni)
                {
                    comb = (csiCombinazioneMuroSostegno)o;
                    if (!comb.Disabilitato)
                        muro_calc.addCombinazione(
                            comb.Nome,
                            comb.Verifica,
                            comb.Analisi,
                            comb.getParameters(),
                            sisma.getParameters());
                }
            }

            // Relies on the model's combination count, so having combination rows that are all
            // disabled is reported here and not by the count check near the top.
            if (muro_calc.getCombinazioneCount() == 0)
                throw new ApplicationException("Tutte le combinazioni sono disabilitate");


            // carichi
            objs = component.getObjects(136, "Link", muro.getLink());
            // Only enabled loads with a non-zero Valore are used, and only four Posizione/Forma
            // pairs are recognised. Each is sent as a permanent action with its value divided by
            // 10; any other pair is skipped.
            if (!object.Equals(objs, null) && objs.Length > 0)
            {
                foreach (csiObject o in objs)
                {
                    csiCarico carico = (csiCarico)o;
                    if (carico.Disabilitato || carico.Valore == 0)
                        continue;
                    if (carico.Posizione.Equals("PianoCampagna") && carico.Forma.Equals("carico uniforme"))
                        muro_calc.Carichi.Add(new Muro.Carico(Muro.TipoAzione.permanente_str, Muro.TipoFormaCarico.uniforme, carico.Condizione, carico.Valore / 10, 0, 0));
                    if (carico.Posizione.Equals("Paramento") && carico.Forma.Equals("forza orizzontale"))
                        muro_calc.Carichi.Add(new Muro.Carico(Muro.TipoAzione.permanente_str, Muro.TipoFormaCarico.forza_orizzontale, carico.Condizione, carico.Valore / 10, 0, 0));
                    if (carico.Posizione.Equals("Paramento") && carico.Forma.Equals("forza verticale"))
                        muro_calc.Carichi.Add(new Muro.Carico(Muro.TipoAzione.permanente_str, Muro.TipoFormaCarico.forza_verticale, carico.Condizione, carico.Valore / 10, 0, 0));
                    if (carico.Posizione.Equals("Paramento") && carico.Forma.Equals("coppia"))
                        muro_calc.Carichi.Add(new Muro.Carico(Muro.TipoAzione.permanente_str, Muro.TipoFormaCarico.coppia, carico.Condizione, carico.Valore / 10, 0, 0));
                }
            }

            // A failure in the model is shown here and ends the method, so it does not reach
            // ExecuteAction's catch, IsCalc stays false and the cache is not updated.
            try
            {
                muro_calc.Calculate();
            }
            catch (Exception ex)
            {
                csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + ex.Message);
                return;
            }

            // stampo un file di log
            muro_calc.SaveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");

            // Minima start at 1000, so a check type with no enabled combination leaves its
            // envelope factor at 1000 and not at 0.
            double kstab = 1000;
            double kqq = 1000;
            double kll = 1000;
            double krr = 1000;

            double kp = 10; // ulteriore fattore di amplificazione


            // Each combination row is reset first, so a disabled combination or one with no
            // results ends up with cleared values and not stale ones.
            foreach (csiObject c in combinazioni)
            {
                comb = (csiCombinazioneMuroSostegno)c;
                comb.reset();
                results = muro_calc.getParametersCombinazione(comb.Nome);
                if (!object.Equals(results, null))
                {
                    // ka, ksisma, AltezzaC, Rd and Ed are stored as given; the force-like values
                    // below are multiplied by kp. For example a model Gm of 12.5 is stored as 125.
                    comb.setVar("ka", results.get("ka", 0));
                    comb.setVar("ksisma", results.get("ksisma", 0));

                    comb.setVar("Gm", (double)results.get("Gm", 0) * kp);
                    comb.setVar("Ppt", (double)results.get("Ppt", 0) * kp);
                    comb.setVar("Ppq", (double)results.get("Ppq", 0) * kp);
                    comb.setVar("InerziaGmV", (double)results.get("InerziaGmV", 0) * kp);
                    comb.setVar("InerziaPptV", (double)results.get("InerziaPptV", 0) * kp);
                    comb.setVar("InerziaGmH", (double)results.get("InerziaGmH", 0) * kp);
                    comb.setVar("InerziaPptH", (double)results.get("InerziaPptH", 0) * kp);
                    comb.setVar("SpintaT_H", (double)results.get("SpintaT_H", 0) * kp);
                    comb.setVar("SpintaQ_H", (double)results.get("SpintaQ_H", 0) * kp);
                    comb.setVar("SpintaC_H", (double)results.get("SpintaC_H", 0) * kp);
                    comb.setVar("SpintaN_H", (double)results.get("SpintaN_H", 0) * kp);
                    comb.setVar("SpintaA_H", (double)results.get("SpintaA_H", 0) * kp);
                    comb.setVar("SpintaW_H", (double)results.get("SpintaW_H", 0) * kp);
                    comb.setVar("SpintaS_H", (double)results.get("SpintaS_H", 0) * kp);
                    comb.setVar("SpintaG_H", (double)results.get("SpintaG_H", 0) * kp);
                    comb.setVar("SpintaT_V", (double)results.get("SpintaT_V", 0) * kp);
                    comb.setVar("SpintaQ_V", (double)results.get("SpintaQ_V", 0) * kp);
                    comb.setVar("SpintaC_V", (double)results.get("SpintaC_V", 0) * kp);
                    comb.setVar("SpintaN_V", (double)results.get("SpintaN_V", 0) * kp);
                    comb.setVar("SpintaA_V", (double)results.get("SpintaA_V", 0) * kp);
                    comb.setVar("SpintaS_V", (double)results.get("SpintaS_V", 0) * kp);
                    comb.setVar("SpintaG_V", (double)results.get("SpintaG_V", 0) * kp);
                    comb.setVar("Snv", (double)results.get("Snv", 0) * kp);
                    comb.setVar("Taglio", (double)results.get("Taglio", 0) * kp);
                    comb.setVar("AltezzaC", results.get("AltezzaC", 0));
                    comb.setVar("Rd", results.get("Rd", 0));
                    comb.setVar("Ed", results.get("Ed", 0));

                    // Only the four stability checks set k and feed a minimum; structural,
                    // cracking and stress combinations get no k. For example ribaltamento results
                    // of 1.8 and 2.3 give krr 1.8.
                    if (comb.Verifica.Equals("scorrimento"))
                    {
                        comb.setVar("k", results.get("ktt", 0));
                        if ((double)comb.getVarD("k") < kll)
                            kll = (double)comb.getVarD("k");
                    }
                    else if (comb.Verifica.Equals("ribaltamento"))
                    {
                        comb.setVar("k", results.get("krr", 0));
                        if ((double)comb.getVarD("k") < krr)
                            krr = (double)comb.getVarD("k");
                    }
                    else if (comb.Verifica.Equals("portanza"))
                    {
                        comb.setVar("k", results.get("kqq", 0));
                        comb.setVar("QQ1", (double)results.get("QQ1", 0) * kp);
                        comb.setVar("QQ2", (double)results.get("QQ2", 0) * kp);
                        if ((double)comb.getVarD("k") < kqq)
                            kqq = (double)comb.getVarD("k");
                    }
                    else if (comb.Verifica.Equals("stabilità globale"))
                    {
                        comb.setVar("k", results.get("kStab", 0));
                        if ((double)comb.getVarD("k") < kstab)
                            kstab = (double)comb.getVarD("k");
                    }
                }
            }

            // ferri calcolati
            foreach (Muro.Ferro f in muro_calc.Ferri)
            {
                // Each computed bar is found again through its link, and its model coordinates are
                // saved onto the row; bars whose link no longer resolves are skipped.
                csiFerroCA ferro = (csiFerroCA)csiObjectLink.getCsiObject(component, f.link);
                if (!object.Equals(ferro, null))
                    ferro.saveCoords(f.getCoords());
            }

            // per i fogli tecnici
            component.clearData(539);
            // Pile result rows (type 539) are rebuilt from scratch, one per pile in the model;
            // with no piles the table is left empty.
            for (int i = 1; i <= muro_calc.Pali.Count; i++)
            {
                csiPaloMuroSostegno p = new csiPaloMuroSostegno(component);
                p.createDataRow(true);
                p.setDefault();
                p.N = muro_calc.Pali[i - 1].N;
                p.T = muro_calc.Pali[i - 1].T;
                p.Tx = muro_calc.Pali[i - 1].Tx;
                p.Ty = muro_calc.Pali[i - 1].Ty;
                p.x = muro_calc.Pali[i - 1].x;
                p.y = muro_calc.Pali[i - 1].y;
                p.filay = muro_calc.Pali[i - 1].filay;
                component.addNewObject(p);
            }

            results = muro_calc.getParametersCombinazione("Inviluppo");

            // The local kll feeds the ktt property; the other three minima keep their names.
            setVar("kStab", kstab);
            setVar("ktt", kll);
            setVar("kqq", kqq);
            setVar("krr", krr);

            // salvo il file temporaneo con i risultati
            try
            {
                muro_calc.SaveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");
                // The model is cached only here, after the log has been saved, so
                // selectCombinazione always finds the latest successful run for this wall name.
                muri[muro.Nome] = muro_calc;
                // Fills the result rows straight away with the "Inviluppo" combination, which
                // selectCombinazione passes to the model's SelectCombinazione.
                selectCombinazione(component, muro.Nome, "Inviluppo");
                csiActionCommand.ShowMessage(component, this, "Calcolo eseguito con successo");
            }
            catch (Exception ex)
            {
                csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + ex.Message);
                return;
            }

            IsCalc = true;
        }

        /// <summary>
        /// Static so it can be called without a project instance. It clears the three
        /// section-result tables (types 468, 469, 470) and refills them from the cached model for
        /// the chosen combination name. If the wall has no cached model it returns before clearing,
        /// so earlier rows stay.
        /// </summary>
        public static void selectCombinazione(csiComponent component, string NomeMuro, string NomeComb)
        {
            selviRen.Muro muro_calc = null;
            // Same scale factor as in calculate; applied to moments, shears and axial forces,
            // alongside the stress scale ks.
            double kp = 10;
            double ks = 0.1; // per trasformarlo in MPa

            if (!muri.TryGetValue(NomeMuro, out muro_calc))
                return;

            component.clearData(468);
            component.clearData(469);
            component.clearData(470);

            // Selecting the combination on the model before reading the counts makes every
            // get...Count and getDati... call below describe that combination.
            muro_calc.SelectCombinazione(NomeComb);

            // mensola
            int count = muro_calc.getResParamentoCount();
            // The model's result indices start at 1, which matches the loop from 1 to count
            // inclusive.
            for (int i = 1; i <= count; i++)
            {
                selviRen.Muro.MensolaRes res = muro_calc.getDatiParamento(i);
                obbeLiaentoMuroSostegno p = new obbeLiaentoMuroSostegno(component);
                p.createDataRow(true);
                p.setDefault();
                // Most values are rounded to two decimals after scaling. For example an Mmax of
                // 12.345 becomes 123.45, while the stresses only scale: sigmac 250 becomes 25.
                // Mtens, Ntens, M1fess, Wk and Wlim are not rounded.
                p.setVar("z", Math.Round(res.z, 2));
                p.setVar("p", Math.Round(res.p, 2));
                p.setVar("M", Math.Round(res.Mmax * kp, 2));
                p.setVar("T", Math.Round(res.T * kp, 2));
                p.setVar("N", Math.Round(res.Nmax * kp, 2));
                p.setVar("B", Math.Round(res.B, 2));
                p.setVar("H", Math.Round(res.H, 2));
                p.setVar("Afinf", Math.Round(res.Afinf, 2));
                p.setVar("Afsup", Math.Round(res.Afsup, 2));
                p.setVar("Mu", Math.Round(res.Mu * kp, 2));
                p.setVar("Nu", Math.Round(res.Nu * kp, 2));
                p.setVar("Kfls", Math.Round(res.Kpf, 2));
                p.setVar("Kt", Math.Round(res.Kt, 2));
                p.setVar("VerificaFls", res.combSLUpf);
                p.setVar("VerificaT", res.combSLUt);
                p.setVar("Tu", Math.Round(res.Tu * kp, 2));
                p.setVar("Mtens", res.Mtens * kp);
                p.setVar("Ntens", res.Ntens * kp);
                p.setVar("SigmaC", res.sigmac * ks); // MPa
                p.setVar("SigmaF", res.sigmaf * ks); // MPa
                p.setVar("Ktens", Math.Round(res.Ktens, 2));
                p.setVar("VerificaSigma", res.combTens);
                p.setVar("M1fess", res.M1fess * kp); // DaNm;
                p.setVar("Wk", res.Wk);
                p.setVar("Wlim", res.wlim);
                p.setVar("Kfess", Math.Round(res.Kfess, 2));
                p.setVar("VerificaFess", res.combFess);

                component.addNewObject(p);
            }

            // fondazione monte
            count = muro_calc.getResFondazioneMonteCount();
            // Fills the upstream foundation rows. Fields match the stem rows except that there is
            // no p, N, Nu or Ntens.
            for (int i = 1; i <= count; i++)
            {
                selviRen.Muro.MensolaRes res = muro_calc.getDatiFondazioneMonte(i);
                csiFondazioneMonteMuroSostegno p = new csiFondazioneMonteMuroSostegno(component);
                p.createDataRow(true);
                p.setDefault();
                p.setVar("z", Math.Round(res.z, 2));
                p.setVar("M", Math.Round(res.Mmax * kp, 2));
                p.setVar("T", Math.Round(res.T * kp, 2));
                p.setVar("B", Math.Round(res.B, 2));
                p.setVar("H", Math.Round(res.H, 2));
                p.setVar("Afinf", Math.Round(res.Afinf, 2));
                p.setVar("Afsup", Math.Round(res.Afsup, 2));
                p.setVar("Mu", Math.Round(res.Mu * kp, 2));
                p.setVar("Kfls", Math.Round(res.Kpf, 2));
                p.setVar("Kt", Math.Round(res.Kt, 2));
                p.setVar("VerificaFls", res.combSLUpf);
                p.setVar("VerificaT", res.combSLUt);
                p.setVar("Tu", Math.Round(res.Tu * kp, 2));
                p.setVar("Mtens", res.Mtens * kp);
                p.setVar("SigmaC", res.sigmac * ks); // MPa
                p.setVar("SigmaF", res.sigmaf * ks); // MPa
                p.setVar("Ktens", Math.Round(res.Ktens, 2));
                p.setVar("VerificaSigma", res.combTens);
                p.setVar("M1fess", res.M1fess * kp); // DaNm;
                p.setVar("Wk", res.Wk);
                p.setVar("Wlim", res.wlim);
                p.setVar("Kfess", Math.Round(res.Kfess, 2));
                p.setVar("VerificaFess", res.combFess);

                component.addNewObject(p);
            }

            // fondazione valle
            count = muro_calc.getResFondazioneValleCount();
            // Fills the downstream foundation rows in the same way as the upstream ones, from the
            // model's downstream result set.
            for (int i = 1; i <= count; i++)
            {
                selviRen.Muro.MensolaRes res = muro_calc.getDatiFondazioneValle(i);
                csiFondazioneValleMuroSostegno p = new csiFondazioneValleMuroSostegno(component);
                p.createDataRow(true);
                p.setDefault();
                p.setVar("z", Math.Round(res.z, 2));
                p.setVar("M", Math.Round(res.Mmax * kp, 2));
                p.setVar("T", Math.Round(res.T * kp, 2));
                p.setVar("B", Math.Round(res.B, 2));
                p.setVar("H", Math.Round(res.H, 2));
                p.setVar("Afinf", Math.Round(res.Afinf, 2));
                p.setVar("Afsup", Math.Round(res.Afsup, 2));
                p.setVar("Mu", Math.Round(res.Mu * kp, 2));
                p.setVar("Kfls", Math.Round(res.Kpf, 2));
                p.setVar("Kt", Math.Round(res.Kt, 2));
                p.setVar("VerificaFls", res.combSLUpf);
                p.setVar("VerificaT", res.combSLUt);
                p.setVar("Tu", Math.Round(res.Tu * kp, 2));
                p.setVar("Mtens", res.Mtens * kp);
                p.setVar("SigmaC", res.sigmac * ks); // MPa
                p.setVar("SigmaF", res.sigmaf * ks); // MPa
                p.setVar("Ktens", Math.Round(res.Ktens, 2));
                p.setVar("VerificaSigma", res.combTens);
                p.setVar("M1fess", res.M1fess * kp); // DaNm;
                p.setVar("Wk", res.Wk);
                p.setVar("Wlim", res.wlim);
                p.setVar("Kfess", Math.Round(res.Kfess, 2));
                p.setVar("VerificaFess", res.combFess);

                component.addNewObject(p);
            }
        }
        #endregion

        #region find
        /// <summary>
        /// Gives a lookup for the client and designer fields; any other field name gets the current
        /// value back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Committente") || varname.Equals("Progettista"))
            {
                // Opens a list of object type 100 cast to csiAnagrafica. If nothing is chosen an
                // empty string is returned, which clears the field and does not keep the old
                // value.
                csiAnagrafica anagrafica = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 100, "", true);
                if (!object.Equals(anagrafica, null))
                    return anagrafica.Nominativo;
                else
                    return "";
            }
            else
                return value;
        }
        #endregion
    }
}
