/*
 * Drives the design and checking of a reinforced-concrete retaining wall: it offers editor
 * commands, generates a fixed set of 27 load combinations and four default bars, and refits the
 * bars to the wall outline. calculate copies materials, geometry, soil layers, enabled bars,
 * combinations and loads into a Muro model and runs it. It then writes per-combination results,
 * bar coordinates, pile forces and the minimum safety factors back into the component. The
 * computed Muro is cached in the static muri dictionary under the wall's name. selectCombinazione
 * reads from that cache, so it produces rows only after a successful calculate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiProgettoMuroSostegno : csiObject
    {
        #region campi statici
        /// <summary>
        /// Static and shared by every instance. It is null until an init call fills it with the
        /// Nome column of every type-501 object. The nested converter then hands it to the grid as
        /// the dropdown for a property named Combinazione.
        /// </summary>
        public static string[] _ListofCombinazioni = null;
        /// <summary>
        /// Cache of computed Muro models keyed by the wall's Nome and shared across instances.
        /// calculate reuses an entry with the same name and stores the model only after a
        /// successful run. selectCombinazione returns without doing anything when the name is
        /// absent. Two walls with the same Nome share one entry.
        /// </summary>
        public static Dictionary<string, Muro> muri = new Dictionary<string, Muro>();
        #endregion
        #region costanti categorie
        const string catArmature = "B) Armature";
        const string catArmatureCalcolo = "B.1) Armature di calcolo";
        const string catArmatureFuoriCalcolo = "B.2) Armature fuori calcolo";
        const string catCombinazioni = "C) Combinazioni";
        const string catInviluppo = "I) Inviluppo";
        #endregion
        #region object initialize
        /// <summary>
        /// Unlike the other two constructors, this one uses index 0 and never calls init, so
        /// _ListofCombinazioni and the default table strings stay unset until init is called.
        /// </summary>
        public csiProgettoMuroSostegno(csiComponent component) : base(component, 0) { }
        public csiProgettoMuroSostegno(csiComponent component, int index) : base(component, index)
        { init(); }
        public csiProgettoMuroSostegno(csiComponent component, int index, bool bInit) : base(component, index)
        { if (bInit) init(); }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
            // Passes the current shared list in and stores what comes back, reading the Nome
            // column of the type-501 objects. Every instance's init overwrites this one static
            // list.
            _ListofCombinazioni = component.fillStringList(
            _ListofCombinazioni,
            501, "Nome", false);
            // Only "0" or an empty string triggers the default, so any table string already stored
            // is kept. The default is built by asking NTC08 for the table of an empty string and
            // serialising that table back with getDataTab2_5_I; tab2_6_I is handled the same way.
            if (tab2_5_I.Equals("0") || tab2_5_I.Equals("")) // prima volta
                tab2_5_I = NTC08.getDataTab2_5_I(NTC08.getTableTab2_5_I(""));
            if (tab2_6_I.Equals("0") || tab2_6_I.Equals("")) // prima volta
                tab2_6_I = NTC08.getDataTab2_6_I(NTC08.getTableTab2_6_I(""));
        }
        #endregion
        #region csiObject static methods
        /// <summary>
        /// The three identity overrides return constants. The type code 3077 returned by csiType()
        /// is also what getCommands puts into ot_type for the commands addressed to this object.
        /// </summary>
        public override string objectName()
        { return "ProgettoMuroSostegno"; }
        public override int csiType()
        { return 3077; }
        public override bool isSingle()
        { return true; }
        #endregion
        #region csiObject public methods
        /// <summary>
        /// For "Committente" and "Progettista", opens a selection list of CSI_ANAGRAFICA objects
        /// and returns the chosen Nominativo, or an empty string when the selection comes back
        /// null. Every other variable name returns the incoming value unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            switch (varname)
            {
                case "Committente":
                case "Progettista":
                    csiAnagrafica a = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)csiTypes.CSI_ANAGRAFICA, "", true);
                    if (!object.Equals(a, null))
                        return a.Nominativo;
                    return "";
                default:
                    return value;
            }
        }
        #endregion
        #region csiObject commands
        /// <summary>
        /// Builds a new dictionary on every call, keyed by title, so titles must stay unique or Add
        /// throws ArgumentException. ExecuteAction hands this dictionary and the action number to
        /// getCommandKey and branches on the key it gets back.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 140;
            cmd.icon = 361;
            cmd.title = "Combinazioni GEO";
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3152;
            cmd.icon = 1037;
            cmd.title = "Stati limite";
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            // Commands numbered with commands.Count + 1 take their number from their place in the
            // dictionary: 3 here, then 6 for "Genera combinazioni risultanti", 7 for "Genera
            // armature" and 9 for "Calcola". Inserting or removing an earlier entry renumbers
            // them.
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.bDataTreeView = false;
            cmd.bDataEditView = true;
            cmd.icon = 1037;
            cmd.title = "Coefficienti di sicurezza combinazioni";
            commands.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3253;
            cmd.objID = 1;
            cmd.icon = 1146;
            cmd.title = "Sisma";
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3147;
            cmd.objID = 1;
            cmd.icon = 390;
            cmd.title = "Materiali";
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = 451;
            cmd.title = "Genera combinazioni risultanti";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = 182;
            cmd.title = "Genera armature";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 501;
            cmd.icon = 361;
            cmd.title = "Combinazioni";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.bDisabledMode = true;
            // Semicolon-separated list of the column names set on the type-501 combination
            // command; this is the only command with bDisabledMode set.
            cmd.columns = "Nome;Disabilitato;Analisi;Verifica;Combinazione";
            commands.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = 1055;
            cmd.title = "Calcola";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);
            return commands;
        }
        /// <summary>
        /// Action 99 is tested first. The remaining branches are tested in order against the
        /// returned key, and that order matters because "Genera combinazioni risultanti" also
        /// contains "combinazioni" and many keys contain "azioni". Contains is case-sensitive. Any
        /// key that matches no branch is passed on to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1,
            int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);

            // param3 carries the name given to recalc. The action counts as handled whatever
            // recalc returns.
            if (action == 99)
            {
                recalc(param3);
                return true;
            }
            else if (key.Equals("Carichi"))
            {
                VisualizzaCarichi();
                return true;
            }
            else if (key.Equals("Armature"))
            {
                VisualizzaArmature();
                return true;
            }
            else if (key.Equals("Calcola"))
            {
                // Messages are cleared before the run and checked after it. Exceptions that reach
                // this point, including the ApplicationException checks inside calculate, are
                // shown as "Errore di calcolo: " followed by the message.
                component.clearMessages();
                try
                {
                    csiActionCommand.ExecuteProcess(component, this, "Verifica", calculate);
                }
                catch (Exception ex)
                {
                    csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + ex.Message);
                }
                component.checkMessages("Calcolo Muro");
                return true;
            }
            else if (key.Equals("Genera armature"))
            {
                // generaArmature replaces all bars with four simple ones, then updateArmature
                // recomputes their lengths and anchors from the wall outline. The order matters
                // because updateArmature only edits bars that already exist.
                generaArmature();
                updateArmature();
                return true;
            }
            else if (key.Equals("Genera combinazioni risultanti"))
            {
                // This branch must come before the Contains("combinazioni") test, because that
                // test would also match this title.
                generaCombinazioni();
                return true;
            }
            else if (key.Contains("combinazioni"))
            {
                // Reached for keys containing lowercase "combinazioni" other than the one above,
                // such as "Coefficienti di sicurezza combinazioni". The stored string is turned
                // into an editable table. Only when ShowDataSheet returns true is the edited table
                // serialised back into tab2_5_I; a null table leaves the string untouched.
                DataTable table = NTC08.getTableTab2_5_I(tab2_5_I);
                if (table != null)
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.5.I", table, null))
                    {
                        tab2_5_I = NTC08.getDataTab2_5_I(table);
                    }
                return true;
            }
            else if (key.Contains("azioni"))
            {
                // Reached for any key containing "azioni" that matched none of the tests above. It
                // uses the same edit-and-store cycle as the previous branch, applied to tab2_6_I.
                DataTable table2 = NTC08.getTableTab2_6_I(tab2_6_I);
                if (table2 != null)
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.6.I", table2, null))
                    {
                        tab2_6_I = NTC08.getDataTab2_6_I(table2);
                    }
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
        #region accessori
        /// <summary>
        /// Always fetches the object of type 458 with index 1. Every wall-dependent method here
        /// goes through this lookup, so they all work on that one wall.
        /// </summary>
        public csiMuroSostegno getMuroSostegno()
        { return (csiMuroSostegno)component.getObject(458, 1); }
        /// <summary>
        /// Prepares a template csiCarico whose Link is "&lt;csiType&gt;.&lt;ID&gt;" of the wall and
        /// registers it as the component's default object. It then opens the type-136 list with bRO
        /// set, filtered on that same Link. For example, a wall whose csiType is 458 and ID is 1
        /// gives Link "458.1" and the filter Link='458.1'. If no type-136 object is returned, the
        /// template step is skipped but the list still opens.
        /// </summary>
        public void VisualizzaCarichi()
        {
            csiMuroSostegno myParamMuro = getMuroSostegno();
            csiCarico tempObj = (csiCarico)component.getObject(136);
            if (!object.Equals(tempObj, null))
            {
                tempObj.createDataRow(false);
                tempObj.init();
                tempObj.setDefault();
                tempObj.Link = myParamMuro.csiType().ToString() + "." + myParamMuro.ID.ToString();
                component.setDefaultObject(tempObj);
            }
            // These strings must match the positions calculate compares against; a load with any
            // other position is ignored during the calculation.
            csiCarico.setPosizioni(new string[] { "PianoCampagna", "Paramento" });
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 136;
            cmd.filter = "Link='" + myParamMuro.csiType().ToString() + "." + myParamMuro.ID.ToString() + "'";
            cmd.title = "Carichi";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.icon = 147;
            cmd.bRO = true;
            component.handleCommand(cmd);
        }
        /// <summary>
        /// Follows the same template pattern as VisualizzaCarichi for csiFerroCA. Here the command
        /// is created on the wall object and carries the link directly instead of a filter. The bar
        /// types listed are the two straight kinds generaArmature creates.
        /// </summary>
        public void VisualizzaArmature()
        {
            csiMuroSostegno myParamMuro = getMuroSostegno();
            csiFerroCA tempObj = (csiFerroCA)component.getObject(csiObject.otFerroCA);
            if (!object.Equals(tempObj, null))
            {
                tempObj.createDataRow(false);
                tempObj.init();
                tempObj.setDefault();
                tempObj.Link = myParamMuro.csiType().ToString() + "." + myParamMuro.ID.ToString();
                component.setDefaultObject(tempObj);
            }
            // The four positions are exactly the ones updateArmature and calculate branch on; bars
            // with any other position are skipped by both.
            csiFerroCA.setTipoFerri(new string[] { "diritto verticale", "diritto orizzontale" });
            csiFerroCA.setPosizioni(new string[] { "ParamentoMonte", "ParamentoValle", "FondazioneSuperiore", "FondazioneInferiore" });
            csiActionCommand cmd = new csiActionCommand(component, myParamMuro);
            cmd.cmd = 54;
            cmd.ot_type = 119;
            cmd.bRO = true;
            cmd.link = myParamMuro.csiType().ToString() + "." + myParamMuro.ID.ToString();
            cmd.title = "Armature";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.icon = 1077;
            component.handleCommand(cmd);
        }
        #endregion
        #region proprieta private
        /// <summary>
        /// Hidden from the grid. calculate clears it at the start and sets it only after every step
        /// succeeds, so any exception or early false return leaves it false.
        /// </summary>
        [Browsable(false)]
        public bool IsCalc
        {
            get { return getVarB("IsCalc"); }
            set { setVar("IsCalc", value); }
        }
        #endregion
        #region proprieta pubbliche
        [DisplayName("% Spinta passiva")]
        [Description("Percentuale di spinta passiva da considerare nel calcolo[%]")]
        [Category("A) Generale")]
        public double SpintaPassiva
        {
            get { return getVarD("SpintaPassiva"); }
            set { setVar("SpintaPassiva", value); }
        }
        /// <summary>
        /// Read as centimetres by generaArmature and updateArmature, which subtract 2 * Copr from
        /// each bar length in cm, one cover at each end. calculate also passes it to
        /// setOpzioniArmature. recalc("Copr") refits every bar.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Copriferro")]
        [Description("Copriferro")]
        [Category(catArmature)]
        public int Copr
        {
            get { return getVarI("Copr"); }
            set { setVar("Copr", value); }
        }
        /// <summary>
        /// Anchorage length counted in bar diameters. Each bar gets Lanc = Lancor * Diametro / 10,
        /// so Lancor 40 with a 16 mm bar gives Lanc 64. recalc("Lancor") reapplies it to every bar.
        /// </summary>
        [DisplayName("Lunghezza di ancoraggio")]
        [Description("Lunghezza di ancoraggio [num.diametri]")]
        [Category(catArmature)]
        public int Lancor
        {
            get { return getVarI("Lancor"); }
            set { setVar("Lancor", value); }
        }
        // calcolo
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro staffe paramento")]
        [Description("Diametro staffe del paramento")]
        [Category(catArmatureCalcolo)]
        public int DstaffeParam
        {
            // The stem stirrup diameter and spacing are passed together to
            // setArmatureTaglioParamento. The foundation pair goes to setArmatureTaglioFondazione,
            // each call with true as the first argument.
            get { return getVarI("DstaffeParam"); }
            set { setVar("DstaffeParam", value); }
        }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo staffe paramento")]
        [Description("Passo staffe del paramento")]
        [Category(catArmatureCalcolo)]
        public int PassoStaffeParam
        {
            get { return getVarI("PassoStaffeParam"); }
            set { setVar("PassoStaffeParam", value); }
        }
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro staffe fondazione")]
        [Description("Diametro staffe della fondazione")]
        [Category(catArmatureCalcolo)]
        public int DstaffeFondaz
        {
            get { return getVarI("DstaffeFondaz"); }
            set { setVar("DstaffeFondaz", value); }
        }
        [DisplayName("Passo staffe fondazione")]
        [Description("Passo staffe della fondazione")]
        [Category(catArmatureCalcolo)]
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        public int PassoStaffeFondaz
        {
            get { return getVarI("PassoStaffeFondaz"); }
            set { setVar("PassoStaffeFondaz", value); }
        }
        /// <summary>
        /// Drip, PassoRip, Dleg and Nleg are only forwarded to setOpzioniArmature, after Copr and
        /// Lancor and in that order.
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro ripartitori")]
        [Description("Diametro ferri ripartitori")]
        [Category(catArmatureFuoriCalcolo)]
        public int Drip
        {
            get { return getVarI("Drip"); }
            set { setVar("Drip", value); }
        }
        [DisplayName("Passo ripartitori")]
        [Description("Passo ferri ripartitori")]
        [Category(catArmatureFuoriCalcolo)]
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        public int PassoRip
        {
            get { return getVarI("PassoRip"); }
            set { setVar("PassoRip", value); }
        }
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro legature")]
        [Description("Diametro legature")]
        [Category(catArmatureFuoriCalcolo)]
        public int Dleg
        {
            get { return getVarI("Dleg"); }
            set { setVar("Dleg", value); }
        }
        [DisplayName("Numero legature")]
        [Description("Numero di legature a metro lineare")]
        [Category(catArmatureFuoriCalcolo)]
        public int Nleg
        {
            get { return getVarI("Nleg"); }
            set { setVar("Nleg", value); }
        }
        /// <summary>
        /// The four envelope factors have no setters. calculate writes each as the smallest k over
        /// the combinations of its verification type, or 1000 when no such combination returned
        /// results; kqq takes the portanza minimum and kStab the stabilità globale minimum.
        /// </summary>
        [DisplayName("Sicurezza a scorrimento")]
        [Description("Coefficiente di sicurezza a scorrimento")]
        [Category(catInviluppo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ktt
        {
            get { return getVarD("ktt"); }
        }
        [DisplayName("Sicurezza a ribaltamento")]
        [Description("Coefficiente di sicurezza a ribaltamento Mstab/Mrib")]
        [Category(catInviluppo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double krr
        {
            get { return getVarD("krr"); }
        }
        [DisplayName("Sicurezza portanza")]
        [Description("Coefficiente di portanza qlim/N")]
        [Category(catInviluppo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double kqq
        {
            get { return getVarD("kqq"); }
        }
        [DisplayName("Sicurezza globale")]
        [Description("Coefficiente di stabilità globale")]
        [Category(catInviluppo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double kStab
        {
            get { return getVarD("kStab"); }
        }
        /// <summary>
        /// Hidden string holding the serialised table that NTC08.getTableTab2_5_I turns into a
        /// DataTable and getDataTab2_5_I turns back into a string. tab2_6_I works the same way with
        /// its own pair of methods.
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
        #region overrides
        /// <summary>
        /// Only "Lancor" and "Copr" refit the bars, because both enter every bar's anchorage or
        /// length. The method returns false in every case.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("Lancor") || name.Equals("Copr"))
                updateArmature();
            return false;
        }
        #endregion
        #region lettura parametri e calcolo
        /// <summary>
        /// Aggiunge tutte le combinazioni dei carichi allo stato limite
        /// </summary>
        public void generaCombinazioni()
        {
            // Deletes every existing type-501 object first, so earlier edits to the combinations
            // are lost. It then adds 27 fixed entries: nine verifications each for the statica,
            // sismica+ and sismica- analyses. The second argument is the verification name
            // calculate later matches on. For example, ribaltamento, scorrimento and portanza use
            // "SLU_A1_M1_R3" when static and "SLV_R3" when seismic, while the fessurazione and
            // tensioni checks use "Base".
            component.clearData(501);
            csiCombinazioneMuroSostegno.add(component, "Statica1", "ribaltamento", "statica", "SLU_A1_M1_R3");
            csiCombinazioneMuroSostegno.add(component, "Statica2", "scorrimento", "statica", "SLU_A1_M1_R3");
            csiCombinazioneMuroSostegno.add(component, "Statica3", "portanza", "statica", "SLU_A1_M1_R3");
            csiCombinazioneMuroSostegno.add(component, "Statica4", "SLU strutturale", "statica", "SLU_strutturale");
            csiCombinazioneMuroSostegno.add(component, "Statica5", "stabilità globale", "statica", "SLU_A2_M2_R2");
            csiCombinazioneMuroSostegno.add(component, "Statica6", "fessurazione QPERM", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Statica7", "fessurazione FREQ", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Statica8", "tensioni QPERM", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Statica9", "tensioni RARA", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica1+", "ribaltamento", "sismica+", "SLV_R3");
            csiCombinazioneMuroSostegno.add(component, "Sismica2+", "scorrimento", "sismica+", "SLV_R3");
            csiCombinazioneMuroSostegno.add(component, "Sismica3+", "portanza", "sismica+", "SLV_R3");
            csiCombinazioneMuroSostegno.add(component, "Sismica4+", "SLU strutturale", "sismica+", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica5+", "stabilità globale", "sismica+", "SLV_R2");
            csiCombinazioneMuroSostegno.add(component, "Sismica6+", "fessurazione QPERM", "sismica+", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica7+", "fessurazione FREQ", "sismica+", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica8+", "tensioni QPERM", "sismica+", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica9+", "tensioni RARA", "sismica+", "Base");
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
        /// <summary>
        /// Replaces every reinforcement object, not only this wall's, with four 16 mm straight bars
        /// linked to the wall, using lengths taken directly from its dimensions. ExecuteAction
        /// follows this with updateArmature, which overwrites Len0 and the anchors from the wall
        /// outline.
        /// </summary>
        public void generaArmature()
        {
            csiMuroSostegno mws = getMuroSostegno();
            csiFerroCA fc = null;
            component.clearData(csiObject.otFerroCA);
            // geometria
            double he = mws.HParam + Math.Max(mws.HiMonte, mws.HiValle);
            // he is the stem height plus the deeper inner foundation height, and l is the full
            // base width. Both are multiplied by 100 before the cover is taken off. Example:
            // HParam 3, HiMonte 0.5, HiValle 0.4 and Copr 4 give he 3.5, l0 = 350 - 8 = 342 and
            // Len0 "342;90".
            double l = mws.LMonte + mws.LValle + mws.LsParam;
            int diam = 16;
            string link = mws.csiType().ToString() + "." + mws.ID.ToString();
            // verticali a valle
            double l0 = he * 100 - 2 * this.Copr;
            // Len0 and the anchors are "length;angle" strings: angle 90 for the vertical stem bars
            // and 0 for the horizontal foundation bars. The anchor angles of ±90 or 180 turn the
            // bar ends.
            fc = csiFerroCA.add(component, link, "Pos2", "ParamentoValle", "diritto verticale", 1, diam, l0.ToString() + ";90", "Pos.");
            // Lanc is computed from the diameter stored on the new bar, so it stays consistent
            // with diam.
            fc.Lanc = this.Lancor * fc.Diametro / 10;
            fc.Ancoraggio1 = "100;0";
            fc.Ancoraggio2 = (mws.LsParam * 100).ToString() + ";0";

            // verticali a monte
            l0 = he * 100 - 2 * this.Copr;
            fc = csiFerroCA.add(component, link, "Pos1", "ParamentoMonte", "diritto verticale", 1, diam, l0.ToString() + ";90", "Pos.");
            fc.Lanc = this.Lancor * fc.Diametro / 10;
            fc.Ancoraggio1 = (mws.LsParam * 100).ToString() + ";180";
            fc.Ancoraggio2 = (mws.LsParam * 100).ToString() + ";180";
            // tallone a valle
            l0 = l * 100 - 2 * this.Copr;
            fc = csiFerroCA.add(component, link, "Pos3", "FondazioneSuperiore", "diritto orizzontale", 1, diam, l0.ToString() + ";0", "Pos.");
            fc.Lanc = this.Lancor * fc.Diametro / 10;
            fc.Ancoraggio1 = (mws.HiValle * 100).ToString() + ";-90";
            fc.Ancoraggio2 = (mws.HiMonte * 100).ToString() + ";-90";
            // tallone a monte (inferiore)
            l0 = l * 100 - 2 * this.Copr;
            fc = csiFerroCA.add(component, link, "Pos4", "FondazioneInferiore", "diritto orizzontale", 1, diam, l0.ToString() + ";0", "Pos.");
            fc.Lanc = this.Lancor * fc.Diametro / 10;
            fc.Ancoraggio1 = (mws.HiValle * 100).ToString() + ";90";
            fc.Ancoraggio2 = (mws.HiMonte * 100).ToString() + ";90";
        }
        /// <summary>
        /// Refits every reinforcement object, not only those linked to this wall, to the current
        /// Muro outline. It resets Lanc and rewrites Len0 and the anchor strings according to
        /// Posizione. Each segment is written as "length;angle", with lengths in cm and angles in
        /// uSdM.grado_sd, rounded to whole numbers by the "0" format. A two-leg anchor is written
        /// as "l;a;b;c". Bars with any other Posizione keep their values. The method returns at
        /// once when no bar objects exist.
        /// </summary>
        public void updateArmature()
        {
            double l = 0, a = 0, b = 0, c = 0, d = 0, e = 0, f = 0;
            csiMuroSostegno mws = getMuroSostegno();
            Muro muro = mws.getMuro();
            csiObject[] armature = component.getObjects(csiObject.otFerroCA);
            if (object.Equals(armature, null)) return;
            // The loop index is 1-based and read with i - 1. The scratch values l, a, b, c, d and
            // e carry over between bars and are reassigned before each use.
            for (int i = 1; i <= armature.Length; i++)
            {
                csiFerroCA fc = (csiFerroCA)armature[i - 1];
                fc.Lanc = this.Lancor * fc.Diametro / 10;
                if (fc.Posizione.Equals("ParamentoValle"))
                {
                    // The body length is the distance between the two points minus 2 * Copr. For
                    // example, a 380 cm distance with Copr 4 gives 372, written as "372;<angle>".
                    l = muro.getDistVertici(100, 4, uSdM.cm) - 2 * Copr;
                    a = muro.getInclVertici(100, 4, uSdM.grado_sd);
                    fc.Len0 = l.ToString("0") + ";" + a.ToString("0");
                    l = muro.getDistVertici(100, 8, uSdM.cm);
                    a = muro.getInclVertici(1, 8, uSdM.grado_sd);
                    fc.Ancoraggio1 = l.ToString("0") + ";" + a.ToString("0");
                    // The second anchor has a horizontal first leg (angle 0) shortened by the
                    // covers, followed by a second leg measured from the outline. ParamentoMonte
                    // below mirrors it with angle 180.
                    l = muro.getDistVertici(4, 5, uSdM.cm) - 2 * Copr;
                    a = 0;
                    b = muro.getDistVertici(5, 101, uSdM.cm);
                    c = muro.getInclVertici(5, 101, uSdM.grado_sd);
                    fc.Ancoraggio2 = l.ToString("0") + ";" + a.ToString("0") + ";" + b.ToString("0") + ";" + c.ToString("0");
                }
                else if (fc.Posizione.Equals("ParamentoMonte"))
                {
                    l = muro.getDistVertici(101, 5, uSdM.cm) - 2 * Copr;
                    a = muro.getInclVertici(101, 5, uSdM.grado_sd);
                    fc.Len0 = l.ToString("0") + ";" + a.ToString("0");
                    l = muro.getDistVertici(101, 1, uSdM.cm);
                    a = muro.getInclVertici(8, 1, uSdM.grado_sd);
                    fc.Ancoraggio1 = l.ToString("0") + ";" + a.ToString("0");
                    l = muro.getDistVertici(5, 4, uSdM.cm) - 2 * Copr;
                    a = 180;
                    b = muro.getDistVertici(4, 100, uSdM.cm);
                    c = muro.getInclVertici(4, 100, uSdM.grado_sd);
                    fc.Ancoraggio2 = l.ToString("0") + ";" + a.ToString("0") + ";" + b.ToString("0") + ";" + c.ToString("0");
                }
                else if (fc.Posizione.Equals("FondazioneInferiore"))
                {
                    l = muro.getDistVertici(1, 8, uSdM.cm) - 2 * Copr;
                    a = muro.getInclVertici(1, 8, uSdM.grado_sd);
                    fc.Len0 = l.ToString("0") + ";" + a.ToString("0");
                    l = muro.getDistVertici(1, 2, uSdM.cm);
                    a = 90;
                    b = muro.getDistVertici(2, 3, uSdM.cm);
                    c = muro.getInclVertici(2, 3, uSdM.grado_sd);
                    fc.Ancoraggio1 = l.ToString("0") + ";" + a.ToString("0") + ";" + b.ToString("0") + ";" + c.ToString("0");
                    l = muro.getDistVertici(7, 8, uSdM.cm);
                    a = 90;
                    c = muro.getInclVertici(6, 7, uSdM.grado_sd);
                    b = muro.getDistVertici(6, 7, uSdM.cm);
                    fc.Ancoraggio2 = l.ToString("0") + ";" + a.ToString("0") + ";" + b.ToString("0") + ";" + c.ToString("0");
                }
                else if (fc.Posizione.Equals("FondazioneSuperiore"))
                {
                    // The upper foundation bar depends on the foundation shape. A straight
                    // foundation gets one length over points 2, 3, 6 and 7 and hooked ends at -90
                    // on both sides. A pseudo-symmetric one gets a three-segment Len0
                    // "l;a;b;c;d;e" and keeps its previous anchors. Any other shape leaves the bar
                    // as it was.
                    if (muro.isFondazioneDiritta())
                    {
                        l = muro.getDistVertici(
                            new int[] { 2, 3, 6, 7 }, uSdM.cm) - 2 * Copr;
                        a = muro.getInclVertici(2, 7, uSdM.grado_sd);
                        fc.Len0 = l.ToString("0") + ";" + a.ToString("0");
                        l = muro.getDistVertici(1, 2, uSdM.cm);
                        a = -90;
                        b = muro.getDistVertici(1, 8, uSdM.cm) - 2 * Copr;
                        c = muro.getInclVertici(1, 8, uSdM.grado_sd);
                        fc.Ancoraggio1 = l.ToString("0") + ";" + a.ToString("0") + ";" + b.ToString("0") + ";" + c.ToString("0");
                        l = muro.getDistVertici(7, 8, uSdM.cm);
                        a = -90;
                        b = muro.getDistVertici(1, 8, uSdM.cm) - 2 * Copr;
                        c = muro.getInclVertici(1, 8, uSdM.grado_sd);
                        fc.Ancoraggio2 = l.ToString("0") + ";" + a.ToString("0") + ";" + b.ToString("0") + ";" + c.ToString("0");
                    }
                    else if (muro.isFondazionePseudoSimmetrica())
                    {
                        l = muro.getDistVertici(2, 3, uSdM.cm) - 2 * Copr;
                        a = muro.getInclVertici(2, 3, uSdM.grado_sd);
                        b = muro.getDistVertici(3, 6, uSdM.cm) - 2 * Copr;
                        c = muro.getInclVertici(3, 6, uSdM.grado_sd);
                        d = muro.getDistVertici(6, 7, uSdM.cm) - 2 * Copr;
                        e = muro.getInclVertici(6, 7, uSdM.grado_sd);
                        fc.Len0 = l.ToString("0") + ";" + a.ToString("0") + ";" +
                            b.ToString("0") + ";" + c.ToString("0") + ";" +
                            d.ToString("0") + ";" + e.ToString("0");
                    }
                }
            }
        }

        /// <summary>
        /// Assembles and runs the wall analysis, then publishes its results. Missing prerequisites
        /// throw ApplicationException: material options, concrete, steel, bars, combinations,
        /// seismic or limit-state options, or the soil profile. Unknown material types, missing
        /// soil layers, no foundation layer, an empty combination or a failed analysis add an error
        /// and return false. IsCalc becomes true only at the very end.
        /// </summary>
        public bool calculate()
        {
            component.clearMessages();
            component.addMessage("******** VERIFICA MURO ********");
            this.IsCalc = false;
            csiParameter.ParametersList l2k = null; // dati esportati
            csiCombinazioneMuroSostegno comb = null;// temporaneo
            component.addMessage("#MATERIALI");
            csiOpzioniMateriali op = (csiOpzioniMateriali)component.getObject(csiObjType.CSI_OPZIONIMATERIALI, 1);
            if (object.Equals(op, null))
            {
                throw new ApplicationException("Materiali non disponibili");
            }
            if (object.Equals(op.Calcestruzzo, null))
            {
                throw new ApplicationException("Calcestruzzo non assegnato");
            }
            if (object.Equals(op.Acciaio, null))
            {
                throw new ApplicationException("Acciaio non assegnato");
            }
            csiMuroSostegno muroSostegno = this.getMuroSostegno();
            // The bar and combination counts cover all objects of those types, so generaArmature
            // and generaCombinazioni, or manual entries, must run before this method is used.
            if (this.component.getDataCount(csiObject.otFerroCA) == 0)
                throw new ApplicationException("Armature non presenti");
            if (this.component.getDataCount(501) == 0)
                throw new ApplicationException("Combinazioni non presenti");
            csiNTC18SismaMuri sisma = (csiNTC18SismaMuri)component.getObject(
                3253, 1);
            if (object.Equals(sisma, null))
            {
                throw new ApplicationException("Opzioni sismiche non presenti");
            }
            csiNTC18StatiLimite SLU = (csiNTC18StatiLimite)component.getObject(
                3152, 1);
            if (object.Equals(SLU, null))
            {
                throw new ApplicationException("Opzioni stati limite non presenti");
            }
            component.addMessage("#TERRENO");
            // The soil profile is the type-175 object whose Nome equals the wall's TerrenoMonte;
            // its layers are fetched below by the same Nome.
            csiSondaggio sondaggio = (csiSondaggio)component.getObject(
                175, "Nome", muroSostegno.TerrenoMonte);
            if (object.Equals(sondaggio, null))
            {
                throw new ApplicationException("Terreno di monte non presente");
            }
            Muro muroaggio = null;
            // cerca se esiste, altrimenti ne crea uno nuovo
            // in muroaggio ci stanno le fondazioni
            if (!muri.TryGetValue(muroSostegno.Nome, out muroaggio))
                muroaggio = new Muro(true);
            // init(true) runs whether the model came from the cache or was just created, so both
            // go through the same setup before the inputs are set.
            muroaggio.init(true);
            muroaggio.setTipoMuro(Muro.TipoMuro.ca);
            if (sondaggio.Falda)
                component.addMessage("Falda a " + sondaggio.Zw.ToString() + " m");
            else
                component.addMessage("Falda assente");
            csiTipo tipo;
            // Here op.Calcestruzzo is already known to be non-null, so a null tipo means no
            // "Calcestruzzi" type of that name exists. That case returns false with an error
            // instead of throwing; the steel lookup below works the same way.
            tipo = component.getTipo("Calcestruzzi", op.Calcestruzzo);
            if (tipo != null)
                muroaggio.Cls = tipo.getParameters();
            else
            {
                component.addError("Materiale calcestruzzo non assegnato");
                return false;
            }
            tipo = component.getTipo("Acciai", op.Acciaio);
            if (tipo != null)
                muroaggio.Acciaio = tipo.getParameters();
            else
            {
                component.addError("Materiale acciaio non assegnato");
                return false;
            }
            // geometria della struttura
            component.addMessage("#GEOMETRIA");
            muroaggio.setGeometriaParamento(muroSostegno.HParam, muroSostegno.LsParam,
                muroSostegno.InclVParam, muroSostegno.InclMParam);
            muroaggio.setGeometriaFondazione(
                muroSostegno.HeValle, muroSostegno.HiValle, muroSostegno.LValle,
                muroSostegno.HeMonte, muroSostegno.HiMonte, muroSostegno.LMonte,
                muroSostegno.InclFond);
            // Set only when the profile has water; otherwise hw keeps whatever value init(true)
            // gave it.
            if (sondaggio.Falda)
                muroaggio.hw = muroaggio.Hpar + muroaggio.Hestm - sondaggio.Zw; // falda misurata dal piano fondazione bordo valle-monte
            // Without a key, PosSper is set to 0 instead of calling setGeometriaSperone. The same
            // DenteFondazione flag also adds HDente to one soil layer below.
            if (muroSostegno.DenteFondazione)
            {
                muroaggio.setGeometriaSperone(muroSostegno.HDente, muroSostegno.BDente);
                component.addMessage("Dente di fondazione presente");
            }
            else
            {
                muroaggio.PosSper = 0;
                component.addMessage("Dente di fondazione non presente");
            }
            // Pile data is copied only when Pali is true. The staggered alignment is set only for
            // a positive SfasamentoPali; otherwise the model keeps the alignment init(true) left.
            if (muroSostegno.Pali)
            {
                component.addMessage("Pali presenti");
                muroaggio.bPali = muroSostegno.Pali;
                muroaggio.LPali = muroSostegno.LungPali;
                muroaggio.nFilePali = muroSostegno.NumFilePali;
                muroaggio.DiamPali = muroSostegno.DiamPali;
                muroaggio.iPaliX = muroSostegno.IntXPali;
                muroaggio.iPaliY = muroSostegno.IntYPali;
                if (muroSostegno.SfasamentoPali > 0)
                {
                    muroaggio.alignPali = 1; // sfasati
                    muroaggio.deltaXPali = muroSostegno.SfasamentoPali;
                }
            }
            else
                component.addMessage("Pali non presenti");

            // Every layer of the profile is read. updateQuote runs on the first layer before the
            // loop reads hf and s.
            csiStratoTerreno strato = null;
            csiObject[] strati = component.getObjects(134,
                "Sondaggio", sondaggio.Nome);
            if (object.Equals(strati, null) || strati.Length == 0)
            {
                component.addError("Strati non presenti");
                return false;
            }
            strato = (csiStratoTerreno)strati[0];
            strato.updateQuote();
            // H is the stem height plus the largest of the four foundation heights, and each layer
            // counts only down to that depth. Example: H = 4 with layers (hf 0, s 1.5) and (hf
            // 1.5, s 3) gives thicknesses 1.5 and 2.5, and the loop stops at the second. With a
            // key of HDente 0.5 the second becomes 3.0.
            double H = muroSostegno.HParam + Math.Max(Math.Max(muroSostegno.HeMonte, muroSostegno.HeValle),
                Math.Max(muroSostegno.HiMonte, muroSostegno.HiValle));
            muroaggio.Strati.Clear();
            double s; // spessore visibile dello strato
            for (int i = 1; i <= strati.Length; i++)
            {
                strato = (csiStratoTerreno)strati[i - 1];
                // la fondazione visibile è sempre piatta
                if (strato.hf + strato.s < H)
                    s = strato.s;
                else
                    s = H - strato.hf;
                // The key height goes to the layer that reaches H or, when none reaches it, to the
                // last layer. So when a key is present, the last layer added always includes
                // HDente.
                if (muroSostegno.DenteFondazione && (strato.hf + strato.s >= H || i == strati.Length))
                    s += muroSostegno.HDente;
                // gamma and c enter the model divided by 10, while forces read back after the run
                // are multiplied by 10 through divKn.
                muroaggio.Strati.Add(new Muro.StratoTerreno(s, strato.gamma / 10, strato.c * 0.1, strato.fi, strato.delta));
                if (strato.hf + strato.s >= H)
                {
                    break;
                }
            }
            // The lookup starts from the last layer processed. The layer found at depth H becomes
            // the foundation soil with its full thickness s, not the trimmed one.
            strato = strato.getStratoByZ(H);
            if (object.Equals(strato, null))
            {
                component.addError("Strato di terreno non presente in fondazione");
                return false;
            }
            muroaggio.StratoFond = new Muro.StratoTerreno(strato.s, strato.gamma / 10, strato.c * 0.1, strato.fi, strato.delta);
            component.addMessage("Definizione armature");
            // armatura
            muroaggio.Ferri.Clear();
            csiObject[] armature = component.getObjects(csiObject.otFerroCA, "Link", muroSostegno.getLink());
            if (!object.Equals(armature, null) && armature.Length != 0)
            {
                foreach (csiObject obj in armature)
                {
                    csiFerroCA armatura = (csiFerroCA)obj;
                    if (armatura.Disabilitato)
                        continue;
                    // The position is the first Len0 segment length divided by 100. For example,
                    // Len0 "342;90" gives 3.42. Bars with a Posizione outside the four handled
                    // here are not passed to the model.
                    double pos = armatura.getLen0()[0].ro / 100.0;
                    if (armatura.Posizione.Equals("ParamentoMonte"))
                        muroaggio.Ferri.Add(new Muro.Ferro(armatura.getLink(), Muro.PosFerro.paramentoMonte, armatura.Qta, armatura.Diametro, pos));
                    else if (armatura.Posizione.Equals("ParamentoValle"))
                        muroaggio.Ferri.Add(new Muro.Ferro(armatura.getLink(), Muro.PosFerro.paramentoValle, armatura.Qta, armatura.Diametro, pos));
                    else if (armatura.Posizione.Equals("FondazioneSuperiore"))
                        muroaggio.Ferri.Add(new Muro.Ferro(armatura.getLink(), Muro.PosFerro.FondazioneSup, armatura.Qta, armatura.Diametro, pos));
                    else if (armatura.Posizione.Equals("FondazioneInferiore"))
                        muroaggio.Ferri.Add(new Muro.Ferro(armatura.getLink(), Muro.PosFerro.FondazioneInf, armatura.Qta, armatura.Diametro, pos));
                }
            }
            // armature a taglio
            muroaggio.setOpzioniArmature(Copr, Lancor, Drip,PassoRip,Dleg,Nleg);
            muroaggio.setArmatureTaglioParamento(true, DstaffeParam, PassoStaffeParam);
            muroaggio.setArmatureTaglioFondazione(true, DstaffeFondaz, PassoStaffeFondaz);

            muroaggio.setOpzioniFessurazione(SLU.SLF_ambiente, SLU.SLF_armatura);
            muroaggio.setOpzioniSLUMateriali(SLU.SLU_fcd, SLU.SLU_fsd);
            // combinazioni dei carichi
            component.addMessage("#COMBINAZIONI DI CARICO");
            // The same array is reused after the run to write results back, including to disabled
            // combinations.
            csiObject[] combinazioni = component.getObjects(501);
            if (!object.Equals(combinazioni, null) && combinazioni.Length != 0)
            {
                foreach (csiObject obj in combinazioni)
                {
                    comb = (csiCombinazioneMuroSostegno)obj;
                    // se non viene disabilitata
                    if (!comb.Disabilitato)
                    {
                        // recupera parametri specifici
                        csiParameter.ParametersList coefficienti = comb.getParameters();
                        // A single enabled combination with no coefficients stops the whole
                        // calculation. The seismic parameters are passed to every combination,
                        // whatever its analysis type.
                        if (coefficienti.dati.Count == 0)
                        {
                            component.addError("Combinazione di carico non corretta: " + comb.Nome);
                            return false;
                        }
                        muroaggio.addCombinazione(comb.Nome, comb.Verifica,
                            comb.Analisi, coefficienti, sisma.getParameters());
                    }
                }
            }
            // Throws when no combination was added, whether the list was empty or all were
            // disabled. Passing this check also guarantees that combinazioni is non-null for the
            // results loop below.
            if (muroaggio.getCombinazioneCount() == 0) throw new ApplicationException("Tutte le combinazioni sono disabilitate");

            // Only loads linked to this wall, enabled and non-zero, are used. Each of the four
            // position/shape pairs maps to one Muro load form, always as permanente_str with the
            // load's Condizione and Valore / 10. Any other pair is ignored.
            component.addMessage("#CARICHI UNIFORMI");
            csiObject[] carichiUA = component.getObjects(
                136, "Link", muroSostegno.getLink());
            if (!object.Equals(carichiUA, null) && carichiUA.Length != 0)
            {
                foreach (csiObject obj in carichiUA)
                {
                    csiCarico carico = (csiCarico)obj;
                    if (carico.Disabilitato || carico.Valore == 0)
                        continue;
                    // Piano campagna
                    if (carico.Posizione.Equals("PianoCampagna") &&
                        carico.Forma.Equals("carico uniforme"))
                        muroaggio.Carichi.Add(new Muro.Carico(
                            Muro.TipoAzione.permanente_str, Muro.TipoFormaCarico.uniforme, carico.Condizione,
                            carico.Valore / 10, 0, 0));
                    // forza orizzontale in testa
                    if (carico.Posizione.Equals("Paramento") &&
                        carico.Forma.Equals("forza orizzontale"))
                        muroaggio.Carichi.Add(new Muro.Carico(
                            Muro.TipoAzione.permanente_str, Muro.TipoFormaCarico.forza_orizzontale, carico.Condizione,
                            carico.Valore / 10, 0, 0));
                    // forza verticale in testa
                    if (carico.Posizione.Equals("Paramento") &&
                        carico.Forma.Equals("forza verticale"))
                        muroaggio.Carichi.Add(new Muro.Carico(
                            Muro.TipoAzione.permanente_str, Muro.TipoFormaCarico.forza_verticale, carico.Condizione,
                            carico.Valore / 10, 0, 0));
                    // coppia in testa
                    if (carico.Posizione.Equals("Paramento") &&
                        carico.Forma.Equals("coppia"))
                        muroaggio.Carichi.Add(new Muro.Carico(
                            Muro.TipoAzione.permanente_str, Muro.TipoFormaCarico.coppia, carico.Condizione,
                            carico.Valore / 10, 0, 0));
                }
            }

            component.addMessage("#VERIFICA");
            #region calcolo
            // A failure inside the model is both shown to the user and added as a component error,
            // and returns false before any results are written.
            try
            {
                muroaggio.Calculate();
            }
            catch (Exception ex)
            {
                csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + ex.Message);
                component.addError("Errore di calcolo: " + ex.Message);
                return false;
            }
            #endregion
            // The log goes to the temp path plus the active file name with ".log" appended, and is
            // written to the same path again after the results are stored.
            muroaggio.SaveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");
            // 1000 is the starting value for each minimum. For example, scorrimento combinations
            // with k 1.35 and 1.12 leave ktt at 1.12. A type with no results keeps 1000.
            double CS_Stab = 1000;
            double CS_Qlim = 1000;
            double ktt = 1000;
            double krr = 1000;
            foreach (csiObject obj in combinazioni)
            {
                comb = (csiCombinazioneMuroSostegno)obj;
                // Every combination, disabled ones included, is reset first. Only those for which
                // the model returns parameters are filled, so disabled ones end up reset.
                comb.reset();
                l2k = muroaggio.getParametersCombinazione(comb.Nome);
                if (!object.Equals(l2k, null))
                {
                    // Forces and thrusts are multiplied by divKn = 10. ka, ksisma, AltezzaC, Rd
                    // and Ed are copied without scaling, and missing keys read as 0.
                    double divKn = 10.0;
                    comb.setVar("ka", l2k.@get("ka", 0d));
                    comb.setVar("ksisma", l2k.@get("ksisma", 0d));
                    comb.setVar("Gm", l2k.@get("Gm", 0d) * divKn);
                    comb.setVar("Ppt", l2k.@get("Ppt", 0d) * divKn);
                    comb.setVar("Ppq", l2k.@get("Ppq", 0d) * divKn);
                    comb.setVar("InerziaGmV", l2k.@get("InerziaGmV", 0d) * divKn);
                    comb.setVar("InerziaPptV", l2k.@get("InerziaPptV", 0d) * divKn);
                    comb.setVar("InerziaGmH", l2k.@get("InerziaGmH", 0d) * divKn);
                    comb.setVar("InerziaPptH", l2k.@get("InerziaPptH", 0d) * divKn);
                    comb.setVar("SpintaT_H", l2k.@get("SpintaT_H", 0d) * divKn);
                    comb.setVar("SpintaQ_H", l2k.@get("SpintaQ_H", 0d) * divKn);
                    comb.setVar("SpintaC_H", l2k.@get("SpintaC_H", 0d) * divKn);
                    comb.setVar("SpintaN_H", l2k.@get("SpintaN_H", 0d) * divKn);
                    comb.setVar("SpintaA_H", l2k.@get("SpintaA_H", 0d) * divKn);
                    comb.setVar("SpintaW_H", l2k.@get("SpintaW_H", 0d) * divKn);
                    comb.setVar("SpintaS_H", l2k.@get("SpintaS_H", 0d) * divKn);
                    comb.setVar("SpintaG_H", l2k.@get("SpintaG_H", 0d) * divKn);
                    comb.setVar("SpintaT_V", l2k.@get("SpintaT_V", 0d) * divKn);
                    comb.setVar("SpintaQ_V", l2k.@get("SpintaQ_V", 0d) * divKn);
                    comb.setVar("SpintaC_V", l2k.@get("SpintaC_V", 0d) * divKn);
                    comb.setVar("SpintaN_V", l2k.@get("SpintaN_V", 0d) * divKn);
                    comb.setVar("SpintaA_V", l2k.@get("SpintaA_V", 0d) * divKn);
                    comb.setVar("SpintaS_V", l2k.@get("SpintaS_V", 0d) * divKn);
                    comb.setVar("SpintaG_V", l2k.@get("SpintaG_V", 0d) * divKn);
                    comb.setVar("Snv", l2k.@get("Snv", 0d) * divKn);
                    comb.setVar("Taglio", l2k.@get("Taglio", 0d) * divKn);
                    comb.setVar("AltezzaC", l2k.@get("AltezzaC", 0d));
                    comb.setVar("Rd", l2k.@get("Rd", 0d));
                    comb.setVar("Ed", l2k.@get("Ed", 0d));
                    // Only these four verification types get a k and join the minimum. SLU
                    // strutturale, fessurazione and tensioni combinations keep only the shared
                    // fields.
                    if (comb.Verifica.Equals("scorrimento"))
                    {
                        comb.setVar("k", l2k.@get("ktt", 0d));
                        if (comb.getVarD("k") < ktt)
                            ktt = comb.getVarD("k");
                    }
                    else if (comb.Verifica.Equals("ribaltamento"))
                    {
                        comb.setVar("k", l2k.@get("krr", 0d));
                        if (comb.getVarD("k") < krr)
                            krr = comb.getVarD("k");
                    }
                    else if (comb.Verifica.Equals("portanza"))
                    {
                        comb.setVar("k", l2k.@get("kqq", 0d));
                        comb.setVar("QQ1", l2k.@get("QQ1", 0d) * divKn);
                        comb.setVar("QQ2", l2k.@get("QQ2", 0d) * divKn);
                        if (comb.getVarD("k") < CS_Qlim)
                            CS_Qlim = comb.getVarD("k");
                    }
                    else if (comb.Verifica.Equals("stabilità globale"))
                    {
                        comb.setVar("k", l2k.@get("kStab", 0d));
                        if (comb.getVarD("k") < CS_Stab)
                            CS_Stab = comb.getVarD("k");
                    }
                }
            }
            // creazione dei cad
            foreach (Muro.Ferro ferro in muroaggio.Ferri)
            {
                // Each model bar carries the link string of its csiFerroCA, which is resolved back
                // to the object so the computed coordinates can be stored. A link that no longer
                // resolves is skipped.
                csiFerroCA armatura = (csiFerroCA)csiObjectLink.getCsiObject(component, ferro.link);
                if (!object.Equals(armatura, null))
                    armatura.saveCoords(0, ferro.getCoords());
            }
            // pali
            component.clearData(539);
            for (int i = 1; i <= muroaggio.Pali.Count; i++)
            {
                csiPaloMuroSostegno p = new csiPaloMuroSostegno(component);
                p.createDataRow(true);
                p.setDefault();
                p.N = muroaggio.Pali[i - 1].N;
                p.T = muroaggio.Pali[i - 1].T;
                p.Tx = muroaggio.Pali[i - 1].Tx;
                p.Ty = muroaggio.Pali[i - 1].Ty;
                p.x = muroaggio.Pali[i - 1].x;
                p.y = muroaggio.Pali[i - 1].y;
                p.filay = muroaggio.Pali[i - 1].filay;
                component.addNewObject(p);
            }

            // The envelope factors are written under this object's own names, so the grid's ktt,
            // krr, kqq and kStab reflect this run.
            l2k = muroaggio.getParametersCombinazione("Inviluppo");
            this.setVar("kStab", CS_Stab);
            this.setVar("ktt", ktt);
            this.setVar("kqq", CS_Qlim);
            this.setVar("krr", krr);
            try
            {
                muroaggio.SaveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");
                // The model is cached only here, after a successful run. selectCombinazione then
                // fills the result tables with "Inviluppo". An exception in this block returns
                // false with IsCalc still false.
                muri[muroSostegno.Nome] = muroaggio;
                selectCombinazione(component, muroSostegno.Nome, "Inviluppo");
                csiActionCommand.ShowMessage(component, this, "Calcolo eseguito con successo");
            }
            catch (Exception ex)
            {
                component.addError("Errore di calcolo: " + ex.Message);
                return false;
            }
            this.IsCalc = true;
            return true;
        }

        /// <summary>
        /// Static, so it can be called without an instance. It works only on a model already cached
        /// in muri under NomeMuro and does nothing otherwise.
        /// </summary>
        public static void selectCombinazione(csiComponent component, string NomeMuro,
            string NomeComb)
        {
            Muro muroaggio = null;
            // divN = 10 scales forces and moments (M, T, N, Mu, Nu, Tu, Mtens, Ntens, M1fess), and
            // divS = 0.1 scales SigmaC and SigmaF. Math.Round to two decimals uses banker's
            // rounding by default. For example, Mmax 12.3456 becomes M 123.46. Mtens, Ntens, the
            // stresses, M1fess, Wk and Wlim are not rounded.
            double divN = 10.0;
            double divS = 0.1;
            if (!muri.TryGetValue(NomeMuro, out muroaggio))
                return;
            // elimina tutti i risultati dal modello
            component.clearData(468);
            component.clearData(469);
            component.clearData(470);
            // seleziona la combinazione corrente nel progetto
            muroaggio.SelectCombinazione(NomeComb);
            // scrittura delle verifiche ultime e di limitazione delle tensioni e fessure
            // naturalmente datiParamento inizia da 1
            int N = muroaggio.getResParamentoCount();
            // One stem row is written per result index. These rows also carry p, N, Nu and Ntens,
            // which the foundation rows below leave out.
            for (int i = 1; i <= N; i++)
            {
                Muro.MensolaRes rs = muroaggio.getDatiParamento(i);
                csiParamentoMuroSostegno pmws = new csiParamentoMuroSostegno(component);
                pmws.createDataRow(true);
                pmws.setDefault();
                pmws.setVar("z", Math.Round(rs.z, 2));
                pmws.setVar("p", Math.Round(rs.p, 2));
                pmws.setVar("M", Math.Round(rs.Mmax * divN, 2));
                pmws.setVar("T", Math.Round(rs.T * divN, 2));
                pmws.setVar("N", Math.Round(rs.Nmax * divN, 2));
                pmws.setVar("B", Math.Round(rs.B, 2));
                pmws.setVar("H", Math.Round(rs.H, 2));
                pmws.setVar("Afinf", Math.Round(rs.Afinf, 2));
                pmws.setVar("Afsup", Math.Round(rs.Afsup, 2));
                pmws.setVar("Mu", Math.Round(rs.Mu * divN, 2));
                pmws.setVar("Nu", Math.Round(rs.Nu * divN, 2));
                pmws.setVar("Kfls", Math.Round(rs.Kpf, 2));
                pmws.setVar("Kt", Math.Round(rs.Kt, 2));
                pmws.setVar("VerificaFls", rs.combSLUpf);
                pmws.setVar("VerificaT", rs.combSLUt);
                pmws.setVar("Tu", Math.Round(rs.Tu * divN, 2));
                pmws.setVar("Mtens", rs.Mtens * divN);
                pmws.setVar("Ntens", rs.Ntens * divN);
                pmws.setVar("SigmaC", rs.sigmac * divS);
                pmws.setVar("SigmaF", rs.sigmaf * divS);
                pmws.setVar("Ktens", Math.Round(rs.Ktens, 2));
                pmws.setVar("VerificaSigma", rs.combTens);
                pmws.setVar("M1fess", rs.M1fess * divN);
                pmws.setVar("Wk", rs.Wk);
                pmws.setVar("Wlim", rs.wlim);
                pmws.setVar("Kfess", Math.Round(rs.Kfess, 2));
                pmws.setVar("VerificaFess", rs.combFess);
                component.addNewObject(pmws);
            }
            // Upslope foundation rows: the same fields as the stem rows except p, N, Nu and Ntens.
            N = muroaggio.getResFondazioneMonteCount();
            for (int i = 1; i <= N; i++)
            {
                Muro.MensolaRes rs = muroaggio.getDatiFondazioneMonte(i);
                csiFondazioneMonteMuroSostegno pmws = new csiFondazioneMonteMuroSostegno(component);
                pmws.createDataRow(true);
                pmws.setDefault();
                pmws.setVar("z", Math.Round(rs.z, 2));
                pmws.setVar("M", Math.Round(rs.Mmax * divN, 2));
                pmws.setVar("T", Math.Round(rs.T * divN, 2));
                pmws.setVar("B", Math.Round(rs.B, 2));
                pmws.setVar("H", Math.Round(rs.H, 2));
                pmws.setVar("Afinf", Math.Round(rs.Afinf, 2));
                pmws.setVar("Afsup", Math.Round(rs.Afsup, 2));
                pmws.setVar("Mu", Math.Round(rs.Mu * divN, 2));
                pmws.setVar("Kfls", Math.Round(rs.Kpf, 2));
                pmws.setVar("Kt", Math.Round(rs.Kt, 2));
                pmws.setVar("VerificaFls", rs.combSLUpf);
                pmws.setVar("VerificaT", rs.combSLUt);
                pmws.setVar("Tu", Math.Round(rs.Tu * divN, 2));
                pmws.setVar("Mtens", rs.Mtens * divN);
                pmws.setVar("SigmaC", rs.sigmac * divS);
                pmws.setVar("SigmaF", rs.sigmaf * divS);
                pmws.setVar("Ktens", Math.Round(rs.Ktens, 2));
                pmws.setVar("VerificaSigma", rs.combTens);
                pmws.setVar("M1fess", rs.M1fess * divN);
                pmws.setVar("Wk", rs.Wk);
                pmws.setVar("Wlim", rs.wlim);
                pmws.setVar("Kfess", Math.Round(rs.Kfess, 2));
                pmws.setVar("VerificaFess", rs.combFess);
                component.addNewObject(pmws);
            }
            // Downslope foundation rows, with the same fields and scaling as the upslope rows.
            N = muroaggio.getResFondazioneValleCount();
            for (int i = 1; i <= N; i++)
            {
                Muro.MensolaRes rs = muroaggio.getDatiFondazioneValle(i);
                csiFondazioneValleMuroSostegno pmws = new csiFondazioneValleMuroSostegno(component);
                pmws.createDataRow(true);
                pmws.setDefault();
                pmws.setVar("z", Math.Round(rs.z, 2));
                pmws.setVar("M", Math.Round(rs.Mmax * divN, 2));
                pmws.setVar("T", Math.Round(rs.T * divN, 2));
                pmws.setVar("B", Math.Round(rs.B, 2));
                pmws.setVar("H", Math.Round(rs.H, 2));
                pmws.setVar("Afinf", Math.Round(rs.Afinf, 2));
                pmws.setVar("Afsup", Math.Round(rs.Afsup, 2));
                pmws.setVar("Mu", Math.Round(rs.Mu * divN, 2));
                pmws.setVar("Kfls", Math.Round(rs.Kpf, 2));
                pmws.setVar("Kt", Math.Round(rs.Kt, 2));
                pmws.setVar("VerificaFls", rs.combSLUpf);
                pmws.setVar("VerificaT", rs.combSLUt);
                pmws.setVar("Tu", Math.Round(rs.Tu * divN, 2));
                pmws.setVar("Mtens", rs.Mtens * divN);
                pmws.setVar("SigmaC", rs.sigmac * divS);
                pmws.setVar("SigmaF", rs.sigmaf * divS);
                pmws.setVar("Ktens", Math.Round(rs.Ktens, 2));
                pmws.setVar("VerificaSigma", rs.combTens);
                pmws.setVar("M1fess", rs.M1fess * divN);
                pmws.setVar("Wk", rs.Wk);
                pmws.setVar("Wlim", rs.wlim);
                pmws.setVar("Kfess", Math.Round(rs.Kfess, 2));
                pmws.setVar("VerificaFess", rs.combFess);
                component.addNewObject(pmws);
            }
        }
        /// <summary>
        /// Uses the same closed-dropdown pattern as a TypeConverter. It supplies
        /// _ListofCombinazioni for a property named "Combinazione" and null for any other. The list
        /// is whatever the last init call on any instance loaded, or null before any init.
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
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // List associated to priority values.   
                if (context.PropertyDescriptor.Name.Equals("Combinazione"))
                    return new StandardValuesCollection(_ListofCombinazioni);
                else
                    return null;
            }
        }
        #endregion
    }
}
