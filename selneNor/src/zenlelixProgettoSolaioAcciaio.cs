/*
 * Models a steel-beam floor slab through two classes: a floor bay that derives its self-weight,
 * elementary loads, section sizes and cross-section drawing from its typology and the beam-profile
 * typology named in it, and a project object that registers and builds the related analysis and
 * check objects by type code. The project also keeps three NTC safety-coefficient tables as
 * strings: init seeds any empty or "0" table from the NTC18 defaults, and each coefficient command
 * opens the matching table in a data sheet, saving it back only when the sheet returns true. The
 * static option lists are shared by every instance and read by the nested converter that feeds the
 * property grid's drop-down lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace selneNor
{
    /// <summary>
    /// Floor bay of a steel-beam slab; every derived value starts from getTipologia() and, for the
    /// beam data, the typology named by its "profilato" parameter.
    /// </summary>
    public class zenlelixCampoSolaioAcciaio : zenlelixCampoSolaio
    {
        /// <summary>
        /// Does not call init(); add() relies on this and calls createDataRow and setDefault
        /// itself.
        /// </summary>
        public zenlelixCampoSolaioAcciaio(zenlelixComponent component) : base(component) {}
        public zenlelixCampoSolaioAcciaio(zenlelixComponent component, int index) : base(component, index) 
        { init(); }
        /// <summary>
        /// bInit lets a loader build the object without running init().
        /// </summary>
        public zenlelixCampoSolaioAcciaio(zenlelixComponent component, int index, bool bInit) : base(component, index) 
        { if (bInit) init(); }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName() { return "CampoSolaioAcciaio"; }
        public override string objectListName() { return "CampoSolaioAcciaio"; }
        public override string getName() { return Nome; }
        public override int zenlelixType() { return 559; }
        public override bool isSingle() { return true; }
        /// <summary>
        /// These geometry fields are dropped from the property view for this bay.
        /// </summary>
        public override string[] getHideProperties()
        {
            return new string[] { "InclX", "InclY", "rotZ", "H" };
        }
        /// <summary>
        /// Returns 0.2 when there is no typology, no matching profile, or a spacing that is not
        /// positive; otherwise the profile's Peso is scaled by 9.81/1000 and spread over the
        /// spacing. Example: Peso 20 and trave_It 100 give ps = 1 and peso = 20 * 9.81 / 1000 / 1 =
        /// 0.1962, which replaces the 0.2 default even though it is smaller.
        /// </summary>
        public override double getPesoProprio()
        {
            double peso = 0.2;
            double ps   = 0;
            var t = getTipologia();
            if (Equals(t, null)) return peso;
            // The second typology is found by the name stored in the bay typology's "profilato"
            // parameter, so a missing or misspelt name falls back to the default weight.
            zenlelixTipologia pf = component.getTipologia(t.getParameterS("profilato"), true);
            if (Equals(pf, null)) return peso;
            // Dividing by 100 makes 100 the spacing that leaves the scaled weight unchanged.
            ps = t.getParameter("trave_It") / 100;
            if (ps > 0) peso = pf.Peso * 9.81 / 1000 / ps;
            return peso;
        }
        /// <summary>
        /// Builds the elementary load list in a fixed order: floor finish, bedding mortar, optional
        /// hollow tiles and lightweight concrete, then plaster; without a typology only the three
        /// fixed items are added.
        /// </summary>
        public override void createAnalisiCarichi(string tipo)
        {
            // Clears the entries tied to LinkDefault before any add, so a repeat call starts again
            // from the cleared entries rather than appending to the earlier ones.
            component.clearData(199, "Link", zenlelixCaricoElementare.LinkDefault);
            zenlelixTipologia t = getTipologia();
            zenlelixCaricoElementare.add(component, "pavimentazione", 0.4, zenlelixCaricoElementare.LinkDefault);
            zenlelixCaricoElementare.add(component, "malta di allettamento 2cm a 19kN/mc", 0.38, zenlelixCaricoElementare.LinkDefault);
            if (t != null)
            {
                // The tile and concrete entries are only considered when a tile height is set;
                // tav_h of 0 skips both.
                double tav_h = t.getParameter("tav_h");
                if (tav_h > 0)
                {
                    // Both unit weights are stored scaled by 100. Example: tav_h 8 and a stored
                    // tav_ps of 800 give tav_ps = 8 and a load of 8 / 100 * 8 = 0.64.
                    double tav_ps = t.getParameter("tav_ps") / 100;
                    double cls_ps = t.getParameter("cls_ps") / 100;
                    zenlelixCaricoElementare.add(component, "tavelloni " + tav_h.ToString() +
                        "cm a " + tav_ps.ToString() + "kN/mc", tav_h / 100 * tav_ps, zenlelixCaricoElementare.LinkDefault);
                    // The concrete depth is what remains of the typology section's getLarghezza in
                    // cm (the same value TraveH shows) after the tiles. Example: 20 minus 8 gives
                    // alg = 12, so the load is 0.12 * cls_ps; with no positive remainder no
                    // concrete entry is made.
                    double alg = t.Forma2D.getLarghezza(selneNor.core.uSdM_L.cm) - tav_h;
                    if (alg > 0)
                        zenlelixCaricoElementare.add(component, "cls alleggerito " + alg + "cm a " + cls_ps.ToString() +
                            "kN/mc", alg / 100 * cls_ps, zenlelixCaricoElementare.LinkDefault);
                }
            }
            zenlelixCaricoElementare.add(component, "intonaco 1.5cm a 19kN/mc", 0.285, zenlelixCaricoElementare.LinkDefault);
        }
        /// <summary>
        /// Width and length come in metres from the bay typology's Forma2D, with trave_It passed as
        /// stored and a closing 0.
        /// </summary>
        public override double[] getDimCalcSezione()
        {
            zenlelixTipologia t = getTipologia();
            return new double[] { t.Forma2D.getLarghezza(selneNor.core.uSdM_L.m), t.getParameter("trave_It"),
                        t.Forma2D.getLunghezza(selneNor.core.uSdM_L.m), 0};
        }
        /// <summary>
        /// Unlike getDimCalcSezione, this takes the sizes from the profile typology and appends
        /// tav_h, and it returns null when either typology is missing, so callers have to handle
        /// null.
        /// </summary>
        public override double[] getDimDrawSezione()
        {
            zenlelixTipologia t = getTipologia();
            if (t == null) return null;
            zenlelixTipologia pf = component.getTipologia(t.getParameterS("profilato"), true);
            if (pf == null) return null;
            return new double[] { pf.Forma2D.getLarghezza(selneNor.core.uSdM_L.m), t.getParameter("trave_It"),
                        pf.Forma2D.getLunghezza(selneNor.core.uSdM_L.m), 0, t.getParameter("tav_h")};
        }
        /// <summary>
        /// Factory order: build without init, create the data row, apply defaults, then hand the
        /// object to the component.
        /// </summary>
        public static zenlelixCampoSolaioAcciaio add(zenlelixComponent component)
        {
            zenlelixCampoSolaioAcciaio p = new zenlelixCampoSolaioAcciaio(component);
            p.createDataRow();
            p.setDefault();
            component.addNewObject(p);
            return p;
        }
        [DisplayName("Profilato")]
        [Description("Profilato")]
        [Category("C) Geometria")]
        public string Profilato { get { return setVarS("Profilato", getParamSTipologia("profilato")); } }
        [SdMAttribute(selneNor.core.uSdM.cm, selneNor.core.uSdM.inch)]
        [DisplayName("Interasse travi")]
        [Description("Interasse travi")]
        [Category("C) Geometria")]
        public double TraveIt { get { return setVarD("TraveIt", getParamDTipologia("trave_It")); } }
        [SdMAttribute(selneNor.core.uSdM.cm, selneNor.core.uSdM.inch)]
        [DisplayName("Larghezza travi")]
        [Description("Larghezza travi")]
        [Category("C) Geometria")]
        public double TraveB { get { return setVarD("TraveB", getTipologia().Forma2D.getLunghezza(selneNor.core.uSdM_L.m)); } }
        [SdMAttribute(selneNor.core.uSdM.cm, selneNor.core.uSdM.inch)]
        [DisplayName("Altezza travi")]
        [Description("Altezza travi")]
        [Category("C) Geometria")]
        public double TraveH { get { return setVarD("TraveH", getTipologia().Forma2D.getLarghezza(selneNor.core.uSdM_L.cm)); } }
        [SdMAttribute(selneNor.core.uSdM.cm, selneNor.core.uSdM.inch)]
        [DisplayName("Altezza tavelloni")]
        [Description("Altezza degli eventuali tavelloni")]
        [Category("C) Geometria")]
        public double tav_h { get { return setVarD("tav_h", getParamDTipologia("tav_h")); } }
        [DisplayName("Peso specifico tavelloni")]
        [Description("Peso specifico eventuali tavelloni")]
        [Category("C) Geometria")]
        public double tav_ps { get { return setVarD("tav_ps", getParamDTipologia("tav_ps")); } }
        [DisplayName("Peso specifico calcestruzzo")]
        [Description("Peso specifico eventuale calcestruzzo")]
        [Category("C) Geometria")]
        public double cls_ps { get { return setVarD("cls_ps", getParamDTipologia("cls_ps")); } }
        /// <summary>
        /// Draws the bay as a closed rectangle whose width is the first value from calcDim over the
        /// loaded coordinates and whose height is H, shifted along x by the reference origin plus
        /// getX(). The pen width is read first and restored at the end so later drawing keeps its
        /// width.
        /// </summary>
        public override void drawSezioneTrasversale(zenlelixDrawMode mode)
        {
            selneNor.core.zenlelixRifInfo R = getRif();
            double[] D = selneNor.core.geometry.calcDim(loadCoords());
            double b = D[0];
            mode.cadView.setTooltip(objectName() + Nome);
            mode.cadView.setLink(zenlelixType(), ID);
            double orig = mode.cadView.getPenWidth();
            mode.cadView.polyline3DStart(selneNor.core.zenlelixColor.byLayer, "VUOTO", 4);
            mode.cadView.polyline3DAdd(R.x + getX() + 0, 0, 0);
            mode.cadView.polyline3DAdd(R.x + getX() + b, 0, 0);
            mode.cadView.polyline3DAdd(R.x + getX() + b, H, 0);
            mode.cadView.polyline3DAdd(R.x + getX() + 0, H, 0);
            mode.cadView.polyline3DEnd(true);
            mode.cadView.setPenWidth(orig);
        }
    }    
    /// <summary>
    /// Project root for the steel-slab design: registers the object types it uses, builds them by
    /// type code and exposes the safety-coefficient commands.
    /// </summary>
    public class zenlelixProgettoSolaioAcciaio : zenlelixObject
    {
        public const string catCalcolo = "D) Calcolo";
        /// <summary>
        /// Static option lists shared by all instances and read by objStringConverter for the
        /// drop-down lists.
        /// </summary>
        public static string[] _ListofTipoSolaio = new string[] { "Acciaio" };
        public static string[] _ListofTipoNormativa = new string[] { "NTC18-Stati limite" };
        /// <summary>
        /// Starts null and is refilled on each init() from the "Nome" values of
        /// SezioneSolaioAcciaio objects.
        /// </summary>
        public static string[] _ListofSchema = null;
        public zenlelixProgettoSolaioAcciaio(zenlelixComponent component) : base(component,0) {}
        public zenlelixProgettoSolaioAcciaio(zenlelixComponent component, int index) : base(component, index) 
        {   init();   }
        /// <summary>
        /// base.init() runs first; each table string that is "0" or empty is then rebuilt from the
        /// NTC18 default table and serialized with the NTC08 helpers, while non-empty tables keep
        /// the user's edits.
        /// </summary>
        public override void init()
        {
            base.init();
            component.updateAnagrafica("Nominativo", false);
            _ListofSchema = component.fillStringList(_ListofSchema, 
                        (int)selneNor.core.geometry.ot2Dim.SezioneSolaioAcciaio
                        , "Nome", true);
            if (tab2_5_I.Equals("0") || tab2_5_I.Equals("")) tab2_5_I = selviRen.NTC08.getDataTab2_5_I(selviRen.NTC18.getTableTab2_5_I(""));
            if (tab2_6_I.Equals("0") || tab2_6_I.Equals("")) tab2_6_I = selviRen.NTC08.getDataTab2_6_I(selviRen.NTC18.getTableTab2_6_I(""));
            if (tab4_4_III.Equals("0") || tab4_4_III.Equals("")) tab4_4_III = selviRen.NTC08.getDataTab4_4_III(selviRen.NTC18.getTableTab4_4_III(""));
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// Registers one instance of each object type the project uses and then sets
        /// zenlelixTrattoSezioneSolaio.specialized_parent, a static value that holds for every
        /// stretch object, to the steel slab section type code.
        /// </summary>
        public static void registerObjects(zenlelixComponent component)
        {
            component.registerObject(new zenlelixProgettoSolaioAcciaio(component));
            component.registerObject(new zenlelixResistenzaFuocoSolaioAcciaio(component));
            component.registerObject(new zenlelixCarico(component));
            component.registerObject(new zenlelixCaricoElementare(component));
            component.registerObject(new zenlelixSezioneSolaioAcciaio(component));
            component.registerObject(new zenlelixSezioneCalcoloSolaioAcciaio(component));
            component.registerObject(new zenlelixSezioneVerificaSolaioAcciaio(component));
            component.registerObject(new zenlelixSezioneVerificaSolaioAcciaioSLU(component));
            component.registerObject(new zenlelixSezioneVerificaSolaioAcciaioSLE(component));
            component.registerObject(new zenlelixSezioneVerificaSolaioAcciaioFUOCO(component));
            component.registerObject(new zenlelixTrattoSezioneSolaio(component));
            component.registerObject(new selviRenAzioniVento(component));
            component.registerObject(new selviRenAzioniSisma(component));
            component.registerObject(new selviRenAzioniNeve(component));
            zenlelixTrattoSezioneSolaio.specialized_parent = (int)selneNor.core.geometry.ot2Dim.SezioneSolaioAcciaio;
        }
        /// <summary>
        /// Maps a type code to a new object; an unknown code returns null and skips createDataRow.
        /// Only the fire, section, calculation and check types pass bInit on; the stretch, action
        /// and load types use the (component, index) constructor.
        /// </summary>
        public static zenlelixObject getObject(zenlelixComponent component, int ot_type, int index, bool bInit)
        {
            zenlelixObject o = null;
            switch (ot_type)
            {
                case (int)zenlelixObjectsAnalysis.zenlelixFireResistanceSlabSteel: o = new zenlelixResistenzaFuocoSolaioAcciaio(component, index, bInit);
                    break;
                case (int)selneNor.core.geometry.ot2Dim.SezioneSolaioAcciaio: 
                    o = new zenlelixSezioneSolaioAcciaio(component, index, bInit);
                    break;
                case (int)zenlelixObjectsAnalysis.zenlelixSectSlabSteelCalc: 
                    o = new zenlelixSezioneCalcoloSolaioAcciaio(component, index, bInit);
                    break;
                case (int)zenlelixObjectsAnalysis.zenlelixSectSlabSteelCheck:
                    o = new zenlelixSezioneVerificaSolaioAcciaio(component, index, bInit);
                    break;
                case (int)zenlelixObjectsAnalysis.zenlelixSectSlabSteelCheckSLU:
                    o = new zenlelixSezioneVerificaSolaioAcciaioSLU(component, index, bInit);
                    break;
                case (int)zenlelixObjectsAnalysis.zenlelixSectSlabSteelCheckSLE:
                    o = new zenlelixSezioneVerificaSolaioAcciaioSLE(component, index, bInit);
                    break;
                case (int)zenlelixObjectsAnalysis.zenlelixSectSlabSteelCheckFire:
                    o = new zenlelixSezioneVerificaSolaioAcciaioFUOCO(component, index, bInit);
                    break;
                case (int)zenlelixObjectsAnalysis.zenlelixSectSlabStretch: o = new zenlelixTrattoSezioneSolaio(component, index);
                    break;
                case (int)zenlelixObjectsAnalysis.zenlelixSectSlabWindSteel: o = new selviRenAzioniVento(component, index);
                    break;
                case (int)zenlelixObjectsAnalysis.zenlelixSectSlabSeismSteel: o = new selviRenAzioniSisma(component, index);
                    break;
                case (int)zenlelixObjectsAnalysis.zenlelixSectSlabSnowSteel: o = new selviRenAzioniNeve(component, index);
                    break;
                case (int)selviRenObj.zenlelixLoad: o = new zenlelixCarico(component, index);
                    break;
                case (int)selviRenObj.zenlelixElemLoad: o = new zenlelixCaricoElementare(component, index);
                    break;
            }
            if (!Equals(o, null)) o.createDataRow();
            return o;
        }
        public override string objectName() { return "ProgettoSolaioAcciaio"; }
        public override int zenlelixType() { return (int)selneNor.core.geometry.otApp.ProgettoSolaioAcciaio; }
        public override bool isSingle() { return true; }
        public override int getIcon(int mode)
        {
            return (int)selneNor.gecad64.enums.Icons.EdificioGreenOn;
        }
        /// <summary>
        /// The dictionary is rebuilt on each call and keyed by title, so a title already present in
        /// the base commands would make Add throw.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> C = base.getCommands();
            if (Equals(C, null)) C = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
            // Project data uses fixed command number 6 and object ID 1.
            cmd.cmd = 6;
            cmd.ot_type = (int)selneNor.core.geometry.ot2Dim.DatiCommittente;
            cmd.objID = 1;
            cmd.icon = 342;
            cmd.title = "Dati progetto";
            C.Add(cmd.title, cmd);
            string[] titles = new string[] { "Coefficienti di sicurezza azioni",
                "Coefficienti di sicurezza combinazioni", "Coefficienti di sicurezza materiali" };
            foreach (string title in titles)
            {
                cmd = new zenlelixActionCommand(component, this);
                // Numbers follow the dictionary size at that moment. Example: if the base returns
                // no commands, "Dati progetto" makes the count 1, so the three coefficient
                // commands get 2, 3 and 4.
                cmd.cmd = C.Count + 1;
                cmd.bSend2obj = true;
                cmd.bDataTreeView = false;
                cmd.bDataEditView = true;
                cmd.icon = 1037;
                cmd.title = title;
                C.Add(cmd.title, cmd);
            }
            return C;
        }
        /// <summary>
        /// Resolves the action back to its title through getCommands() and dispatches by substring.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string title = component.getCommandKey(getCommands(), action);
            // This test must come first, because "combinazioni" contains "azioni"; if the "azioni"
            // branch were checked earlier, the combinations command would open tab 2.6.I.
            if (title.Contains("combinazioni"))
            {
                // Combinations edit tab 2.5.I. The string is replaced only when ShowDataSheet
                // returns true, and true is returned either way, so the base class never sees this
                // action.
                DataTable dt = selviRen.NTC08.getTableTab2_5_I(tab2_5_I);
                if (dt != null)
                    if (zenlelixActionCommand.ShowDataSheet(component, this, "tab 2.5.I", dt, null))
                    {
                        tab2_5_I = selviRen.NTC08.getDataTab2_5_I(dt);
                    }
                return true;
            }
            else if (title.Contains("azioni"))
            {
                // Actions edit tab 2.6.I, following the same pattern of editing and saving.
                DataTable dt = selviRen.NTC08.getTableTab2_6_I(tab2_6_I);
                if (dt != null)
                    if (zenlelixActionCommand.ShowDataSheet(component, this, "tab 2.6.I", dt, null))
                    {
                        tab2_6_I = selviRen.NTC08.getDataTab2_6_I(dt);
                    }
                return true;
            }
            else if (title.Contains("materiali"))
            {
                // Materials edit tab 4.4.III.
                DataTable dt = selviRen.NTC08.getTableTab4_4_III(tab4_4_III);
                if (dt != null)
                    if (zenlelixActionCommand.ShowDataSheet(component, this, "tab 4.4.III", dt, null))
                    {
                        tab4_4_III = selviRen.NTC08.getDataTab4_4_III(dt);
                    }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        [DisplayName("Tipo di solaio")]
        [Description("Tipo di solaio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoSolaio { get { return setVarS("TipoSolaio", _ListofTipoSolaio[0]); } }
        [Description("Normativa di calcolo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Normativa { get { return getCheckString("Normativa", _ListofTipoNormativa[0]); } set { setVar("Normativa", value); } }
        /// <summary>
        /// The three tables are kept as serialized strings and hidden from the grid; they are
        /// edited only through the data sheets in ExecuteAction.
        /// </summary>
        [Browsable(false)]
        public string tab2_5_I { get { return getVarS("tab2_5_I"); } set { setVar("tab2_5_I", value); } }
        [Browsable(false)]
        public string tab2_6_I { get { return getVarS("tab2_6_I"); } set { setVar("tab2_6_I", value); } }
        [Browsable(false)]
        public string tab4_4_III { get { return getVarS("tab4_4_III"); } set { setVar("tab4_4_III", value); } }
        /// <summary>
        /// Hidden, read-only coefficient values read from the object's stored variables.
        /// </summary>
        [Browsable(false)]
        public double gammaMat { get { return getVarD("gammaMat"); } }
        [Browsable(false)]
        public double gammaG1 { get { return getVarD("gammaG1"); } }
        [Browsable(false)]
        public double gammaG2 { get { return getVarD("gammaG2"); } }
        [Browsable(false)]
        public double gammaQ { get { return getVarD("gammaQ"); } }
        /// <summary>
        /// With exclusive standard values, the grid offers only the list chosen by property name; a
        /// property not listed gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Normativa")) return new StandardValuesCollection(zenlelixProgettoSolaioAcciaio._ListofTipoNormativa);
                else if (context.PropertyDescriptor.Name.Equals("TipoSolaio")) return new StandardValuesCollection(zenlelixProgettoSolaioAcciaio._ListofTipoSolaio);
                else if (context.PropertyDescriptor.Name.Equals("Schema")) return new StandardValuesCollection(zenlelixProgettoSolaioAcciaio._ListofSchema);
                else if (context.PropertyDescriptor.Name.Equals("Progettista")) return new StandardValuesCollection(zenlelixComponent._ListofAnagrafica);
                else if (context.PropertyDescriptor.Name.Equals("Committente")) return new StandardValuesCollection(zenlelixComponent._ListofAnagrafica);
                else return null;
            }
        }
    }
}
