/*
 * Exposes a timber floor calculation as an editable property set. Inputs for the span, the main
 * beams, optional secondary beams, optional planking, the constraint type and the loads are stored
 * through getVar/setVar. recalc copies them into a SolaioLegno, runs its Verifica, then writes
 * each result back as a stored variable that a read-only property displays. Strength and stiffness
 * values come from component types in the 'Legnami' category, found by the chosen material names.
 * init must run before recalc, because it creates the SolaioLegno that recalc fills and reuses on
 * every later call.
 */
using selbeZa;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace selbeZa
{
    /// <summary>
    /// A calculation object whose persistent state lives entirely in the base class variable store.
    /// The only instance field is the SolaioLegno engine, which holds no data of its own between
    /// saves.
    /// </summary>
    public class csiCalcSolaioLegno : csiCalcObject
    {

        #region Costructors

        /// <summary>
        /// Unlike the other two constructors, this one passes index 0 and does not call init here,
        /// so the solaio engine must be created by a later init call before recalc runs.
        /// </summary>
        public csiCalcSolaioLegno(csiComponent component) : base(component, 0) { }
        public csiCalcSolaioLegno(csiComponent component, int index) : base(component, index) { init(); }

        /// <summary>
        /// Passing bInit as false lets the caller build the object and defer init, for example
        /// until stored variables have been loaded.
        /// </summary>
        public csiCalcSolaioLegno(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        #endregion

        #region declaration variables categories
        /// <summary>
        /// The letter and number prefixes make the grid's alphabetical category sort list the input
        /// groups A to E first and the results V.1 to V.6 last, in that order. The first block of
        /// categories holds inputs, and the V.* categories hold results written by recalc.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catTraviPrincipali = "B.1) Travi principali";
        public const string catTraviSecondarie = "B.2) Travi secondarie";
        public const string catTavolato = "B.3) Tavolato";
        public const string catVincoli = "C) Vincoli";
        public const string catCarichi = "D) Sovraccarichi";
        public const string catResFuoco = "E) Resistenza al fuoco";
        public const string catVerificaSLU_TP = "V.1) Verifica S.L.U. travi principali";
        public const string catVerificaSLU_TS = "V.2) Verifica S.L.U. travi secondarie";
        public const string catVerificaSLU_Tav = "V.3) Verifica S.L.U. tavolato";
        public const string catVerificaSLE_TP = "V.4) Verifica S.L.E. travi principali";
        public const string catVerificaSLE_TS = "V.5) Verifica S.L.E. travi secondarie";
        public const string catVerificaSLE_Tav = "V.6) Verifica S.L.E. tavolato";
        #endregion


        #region TypeConverter

        /// <summary>
        /// Gives the string properties Vincolo, ClasseServizio and CategoriaEdificio a drop-down
        /// list. Because the values are exclusive, the grid accepts only entries from the matching
        /// SolaioLegno list and not free text.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is chosen by the name of the property being edited. Any property other
                // than the three handled here gets null, which means no standard values are
                // offered.
                if (context.PropertyDescriptor.Name == "Vincolo") return new TypeConverter.StandardValuesCollection(SolaioLegno._ListofTipoVincolo);
                else if (context.PropertyDescriptor.Name == "ClasseServizio") return new TypeConverter.StandardValuesCollection(SolaioLegno._ListofClasseServizio);
                else if (context.PropertyDescriptor.Name == "CategoriaEdificio") return new TypeConverter.StandardValuesCollection(SolaioLegno._ListofCategorieEdificio);
                else return null;
            }
        }

        #endregion

        /// <summary>
        /// A single engine instance is shared by every recalc call. Its input fields are
        /// overwritten on each call, but any field recalc does not set keeps its value from the
        /// previous call.
        /// </summary>
        public SolaioLegno solaio = null;

        /// <summary>
        /// base.init runs first so the variable store is ready before Ke and Km are read.
        /// </summary>
        public override void init()
        {
            base.init();

            solaio = new SolaioLegno();

            // Ke and Km are given a default of 12 only when they are still zero, so values already
            // stored are kept. setVar is called directly because the Ke and Km setters discard the
            // value unless Vincolo is 'Personalizzato'.
            if (Ke == 0) setVar("Ke", 12);
            if (Km == 0) setVar("Km", 12);
        }

        public override void setDefault()
        {
            base.setDefault();

        }

        public override string objectName()
        {
            return "CalcSolaioLegno";
        }

        public override int csiType()
        {
            return 3305;
        }

        public override int getIcon(int mode)
        {
            return 1210;
        }

        /// <summary>
        /// Builds the list of property names that the grid should hide for the current input state,
        /// so it is re-evaluated whenever TS, Tav or Vincolo changes.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> _lst = new List<string>();

            // When secondary beams are off, both their inputs and their S.L.U. and S.L.E. results
            // are hidden.
            if (!TS)
            {
                _lst.Add("Materiale_TS");
                _lst.Add("Base_TS");
                _lst.Add("Altezza_TS");
                _lst.Add("iTS");

                _lst.Add("qs");
                _lst.Add("Ms");
                _lst.Add("Ts");
                _lst.Add("sigmas");
                _lst.Add("taus");
                _lst.Add("VerificaSLU_TS");
                _lst.Add("ufins");
                _lst.Add("VerificaSLE_TS");
            }
            // Same rule for the planking: when Tav is off, its material, thickness and every
            // planking result are hidden.
            if (!Tav)
            {
                _lst.Add("Materiale_Tav");
                _lst.Add("Spessore_Tav");
                _lst.Add("qt");
                _lst.Add("Mt");
                _lst.Add("Tt");
                _lst.Add("sigmat");
                _lst.Add("taut");
                _lst.Add("VerificaSLU_Tav");
                _lst.Add("ufint");
                _lst.Add("VerificaSLE_Tav");
            }

            // Km and Ke matter only for the custom constraint, so they stay visible only while
            // Vincolo is exactly 'Personalizzato'. The comparison is case-sensitive.
            if (!Vincolo.Equals("Personalizzato")) _lst.AddRange(new string[] { "Km", "Ke" });

            return _lst.ToArray();
        }


        /// <summary>
        /// Handles the search button of the three material fields, because Materiale_TP,
        /// Materiale_TS and Materiale_Tav all start with 'Materiale'. Any other variable gets its
        /// current value back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.StartsWith("Materiale"))
            {
                // Opens a selection list of the component's base types, filtered to the 'Legnami'
                // category, so only timber materials can be picked.
                csiTipo _mat = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", 262, "Categoria='Legnami'", true);
                // If nothing is selected, an empty string is returned, so cancelling the dialog
                // clears the material name instead of keeping the old one.
                if (!Equals(_mat, null))
                {
                    return _mat.Nome;
                }
                else return "";
            }
            else return value;
        }

        /// <summary>
        /// Recomputes the whole floor in one pass: it copies every input into solaio, loads the
        /// three materials, calls Verifica, then stores every result. It returns true in all paths
        /// that finish.
        /// </summary>
        public override bool recalc(string name)
        {
            // The '@create' event returns before any input is read, so no calculation runs while
            // the object is being created.
            if (name.Equals("@create")) return true;

            solaio.luce = Luce;
            solaio.Bp = Base_TP;
            solaio.Hp = Altezza_TP;
            solaio.Ip = iTP;
            solaio.bTraviSecondarie = TS;
            solaio.Bs = Base_TS;
            solaio.Hs = Altezza_TS;
            solaio.Is = iTS;
            solaio.bTavolato = Tav;
            solaio.St = Spessore_Tav;
            solaio.G2 = G2;
            solaio.Q1k = Q1k;
            // The constraint's position in the list, minus one, becomes the engine's numeric
            // constraint code. For example, a position of 3 becomes code 2. Unlike classe below,
            // this value is not clamped.
            solaio.vincolo = ExtStrings.indexOf(Vincolo, SolaioLegno._ListofTipoVincolo) - 1;
            solaio.Ke = Ke;
            solaio.Km = Km;
            // The service class is converted the same way but clamped at zero. A lookup result of
            // 2 gives class 1, and a result of 0 or lower gives class 0 instead of a negative
            // number.
            solaio.classe = Math.Max(0, ExtStrings.indexOf(ClasseServizio, SolaioLegno._ListofClasseServizio) - 1);
            // Each material is looked up by name in 'Legnami', and its Fmk, Fvk and E0mean values
            // are copied. The 'rom' parameter is divided by 100 before it is stored as the
            // engine's G value. If a name is not found, that member keeps the strength values from
            // the previous recalc.
            csiTipo mat = component.getTipo("Legnami", Materiale_TP);
            if (mat != null) { solaio.fmkp = mat.getParameter("Fmk"); solaio.fvkp = mat.getParameter("Fvk"); solaio.Ep = mat.getParameter("E0mean"); solaio.Gp = mat.getParameter("rom") / 100.0; }
            mat = component.getTipo("Legnami", Materiale_TS);
            if (mat != null) { solaio.fmks = mat.getParameter("Fmk"); solaio.fvks = mat.getParameter("Fvk"); solaio.Es = mat.getParameter("E0mean"); solaio.Gs = mat.getParameter("rom") / 100.0; }
            mat = component.getTipo("Legnami", Materiale_Tav);
            if (mat != null) { solaio.fmkt = mat.getParameter("Fmk"); solaio.fvkt = mat.getParameter("Fvk"); solaio.Et = mat.getParameter("E0mean"); solaio.Gt = mat.getParameter("rom") / 100.0; }

            // Verifica must run after every input and material assignment above and before any
            // result is read below, because the results are the engine's fields after this call.
            solaio.Verifica();

            // G1 has no setter. It is an output of the engine, stored here so that the read-only
            // G1 property can show it.
            setVar("G1", solaio.G1);

            setVar("qp", solaio.qp);
            setVar("Mpm", solaio.Mpm);
            setVar("Mpe", solaio.Mpe);
            setVar("Tp", solaio.Tp);
            setVar("Sigmapm", solaio.sigmapm);
            setVar("Sigmape", solaio.sigmape);
            setVar("Taup", solaio.taup);
            setVar("VerificaSLU_TP", solaio.verSLUp);

            // Secondary beam and planking results are stored even when TS or Tav is off.
            // getHideProperties only hides them in the grid.
            setVar("qs", solaio.qs);
            setVar("Ms", solaio.Ms);
            setVar("Ts", solaio.Ts);
            setVar("Sigmas", solaio.sigmas);
            setVar("Taus", solaio.taus);
            setVar("VerificaSLU_TS", solaio.verSLUs);

            setVar("qt", solaio.qt);
            setVar("Mt", solaio.Mt);
            setVar("Tt", solaio.Tt);
            setVar("Sigmat", solaio.sigmat);
            setVar("Taut", solaio.taut);
            setVar("VerificaSLU_Tav", solaio.verSLUt);

            // The S.L.E. deflection results and their check strings are stored last, after all the
            // S.L.U. values.
            setVar("ufinp", solaio.ufinp);
            setVar("VerificaSLE_TP", solaio.verSLEp);

            setVar("ufins", solaio.ufins);
            setVar("VerificaSLE_TS", solaio.verSLEs);

            setVar("ufint", solaio.ufint);
            setVar("VerificaSLE_Tav", solaio.verSLEt);

            return true;

        }

        #region Generale
        /// <summary>
        /// Span in metres, which the unit attribute converts for display. recalc passes it to the
        /// engine as luce.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [Description("Luce del solaio"), Category(catGenerale)]
        public double Luce
        {
            get { return getVarD("Luce"); }
            set { setVar("Luce", value); }
        }

        /// <summary>
        /// Stored as the display text chosen from the converter's list. recalc turns it into a
        /// clamped numeric class.
        /// </summary>
        [DisplayName("Classe di servizio"), Description("Classe di servizio"), Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string ClasseServizio
        {
            get { return getVarS("ClasseServizio"); }
            set { setVar("ClasseServizio", value); }
        }

        /// <summary>
        /// Offered through the same drop-down converter, but recalc does not read this value.
        /// </summary>
        [DisplayName("Categoria edificio"), Description("Categoria edificio"), Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string CategoriaEdificio
        {
            get { return getVarS("CategoriaEdificio"); }
            set { setVar("CategoriaEdificio", value); }
        }
        #endregion
        #region Traviprincipali
        /// <summary>
        /// The editor opens find, which fills the field with the name of the chosen 'Legnami' type.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Materiale"), Description("Materiale"), Category(catTraviPrincipali)]
        public string Materiale_TP
        {
            get { return getVarS("Materiale_TP"); }
            set { setVar("Materiale_TP", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [DisplayName("Base"), Description("Base della sezione"), Category(catTraviPrincipali)]
        public double Base_TP
        {
            get { return getVarD("Base_TP"); }
            set { setVar("Base_TP", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [DisplayName("Altezza"), Description("Altezza della sezione"), Category(catTraviPrincipali)]
        public double Altezza_TP
        {
            get { return getVarD("Altezza_TP"); }
            set { setVar("Altezza_TP", value); }
        }

        /// <summary>
        /// The spacing of the main beams, passed to the engine as Ip.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [DisplayName("Interasse"), Description("Interasse"), Category(catTraviPrincipali)]
        public double iTP
        {
            get { return getVarD("iTP"); }
            set { setVar("iTP", value); }
        }
        #endregion
        #region Travisecondarie

        /// <summary>
        /// It sits in the general category and not in the secondary beam group, so it stays visible
        /// while the group is hidden. Changing it affects getHideProperties, so the grid must
        /// refresh.
        /// </summary>
        [DisplayName("Travi secondarie"), Description("Indica se le travi secondarie sono presenti"), Category(catGenerale), Refresh(true, false, false)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool TS
        {
            get { return getVarB("TS"); }
            set { setVar("TS", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Materiale"), Description("Materiale"), Category(catTraviSecondarie)]
        public string Materiale_TS
        {
            get { return getVarS("Materiale_TS"); }
            set { setVar("Materiale_TS", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [DisplayName("Base"), Description("Base della sezione"), Category(catTraviSecondarie)]
        public double Base_TS
        {
            get { return getVarD("Base_TS"); }
            set { setVar("Base_TS", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [DisplayName("Altezza"), Description("Altezza della sezione"), Category(catTraviSecondarie)]
        public double Altezza_TS
        {
            get { return getVarD("Altezza_TS"); }
            set { setVar("Altezza_TS", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [DisplayName("Interasse"), Description("Interasse"), Category(catTraviSecondarie)]
        public double iTS
        {
            get { return getVarD("iTS"); }
            set { setVar("iTS", value); }
        }
        #endregion
        #region Tavolato
        /// <summary>
        /// Works like TS. It switches the planking inputs and results on and off in the grid and
        /// tells the engine whether planking is present.
        /// </summary>
        [DisplayName("Tavolato"), Description("Indica se il tavolato è presente"), Category(catGenerale), Refresh(true, false, false)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Tav
        {
            get { return getVarB("Tav"); }
            set { setVar("Tav", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Materiale"), Description("Materiale"), Category(catTavolato)]
        public string Materiale_Tav
        {
            get { return getVarS("Materiale_Tav"); }
            set { setVar("Materiale_Tav", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [DisplayName("Spessore"), Description("Spessore del tavolato"), Category(catTavolato)]
        public double Spessore_Tav
        {
            get { return getVarD("Spessore_Tav"); }
            set { setVar("Spessore_Tav", value); }
        }
        #endregion
        #region Vincolo
        /// <summary>
        /// The description holds the moment formulas for each constraint. With the custom defaults
        /// Ke = Km = 12, Q = 2 and L = 4, Q*L^2 = 32, so Mm = Me = 32/12 ≈ 2.67.
        /// </summary>
        [Description("Appoggio->Mm=Q*L^2/8 Me=0\n\rIncastro->Mm=Q*L^2/24 Me=Q*L^2/12\n\rSemincastro->Mm=Q*L^2/10 Me=Q*L^2/36\n\rPersonalizzato->Mm=Q*L^2/Km Me=Q*L^2/Ke"), Category(catVincoli)]
        [TypeConverter(typeof(objStringConverter))]
        public string Vincolo
        {
            // The first entry of the constraint list is passed to getCheckString as the default
            // value.
            get { return getCheckString("Vincolo", SolaioLegno._ListofTipoVincolo[0]); }
            set { setVar("Vincolo", value); }
        }

        [DisplayName("Ke di estremità"), Description("In caso di vincolo personalizzato\n\rper il calcolo di Me=Q*L^2/Ke"), Category(catVincoli)]
        public double Ke
        {
            get { return getVarD("Ke"); }
            // The new value is stored only while Vincolo is 'Personalizzato'. With any other
            // constraint the assignment is ignored, and the stored value stays as it was.
            set { if (Vincolo.Equals("Personalizzato")) setVar("Ke", value); }
        }

        [DisplayName("Km di mezzeria"), Description("In caso di vincolo personalizzato\n\rper il calcolo di Mm=Q*L^2/Km"), Category(catVincoli)]
        public double Km
        {
            get { return getVarD("Km"); }
            // Same guard as Ke, so a Km entered before switching to 'Personalizzato' is lost.
            set { if (Vincolo.Equals("Personalizzato")) setVar("Km", value); }
        }
        #endregion

        #region Carichi
        /// <summary>
        /// Read-only, because the engine computes it. Its value stays at what is stored until
        /// recalc runs.
        /// </summary>
        [SdMAttribute(uSdM.kg_mq, uSdM.kg_mq)]
        [DisplayName("Permanenti"), Description("Valore del carico permanente"), Category(catCarichi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double G1
        {
            get { return getVarD("G1"); }            
        }

        /// <summary>
        /// Non-structural permanent load, copied into the engine on every recalc.
        /// </summary>
        [SdMAttribute(uSdM.kg_mq, uSdM.kg_mq)]
        [DisplayName("Permanenti non strutturali"), Description("Valore del carico permanente non strutturale"), Category(catCarichi)]
        public double G2
        {
            get { return getVarD("G2"); }
            set { setVar("G2", value); }
        }
        /// <summary>
        /// Variable load, also copied into the engine on every recalc.
        /// </summary>
        [SdMAttribute(uSdM.kg_mq, uSdM.kg_mq)]
        [DisplayName("Variabili di breve durata"), Description("Valore del carico variabile di breve durata"), Category(catCarichi)]
        public double Q1k
        {
            get { return getVarD("Q1k"); }
            set { setVar("Q1k", value); }
        }

        #endregion
        #region Resistenza al fuoco
        #endregion
        #region Verifiche finali
        #region Traviprincipali
        /// <summary>
        /// From here to the end, every property is a read-only view of a variable written by recalc
        /// after Verifica. Its value stays at what is stored until the next recalc.
        /// </summary>
        [SdMAttribute(uSdM.kN_m, uSdM.kN_m)]
        [DisplayName("Carico"), Description("q travi principali"), Category(catVerificaSLU_TP)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]        
        public double qp
        {
            get { return getVarD("qp"); }
        }

        /// <summary>
        /// Midspan moment of the main beams, which depends on Km for the custom constraint.
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("M mezzeria"), Description("M in mezzeria travi principali"), Category(catVerificaSLU_TP)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]        
        public double Mpm
        {
            get { return getVarD("Mpm"); }
        }

        /// <summary>
        /// End moment of the main beams. Under simple support the formula in Vincolo's description
        /// gives Me = 0.
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("M estremità"), Description("M all'estremità travi principali"), Category(catVerificaSLU_TP)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]
        
        public double Mpe
        {
            get { return getVarD("Mpe"); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio"), Description("T travi principali"), Category(catVerificaSLU_TP)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]

        public double Tp
        {
            get { return getVarD("Tp"); }
        }

        [SdMAttribute(uSdM.kN_cmq, uSdM.kN_cmq)]
        [DisplayName("Sigma in mezzeria"), Description("Sigma in mezzeria travi principali"), Category(catVerificaSLU_TP)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]
        public double sigmapm
        {
            get { return getVarD("sigmapm"); }
        }

        [SdMAttribute(uSdM.kN_cmq, uSdM.kN_cmq)]
        [DisplayName("Sigma all'estremità"), Description("Sigma all'estremità travi principali"), Category(catVerificaSLU_TP)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]
        public double sigmape
        {
            get { return getVarD("sigmape"); }
        }

        /// <summary>
        /// Shear stresses are shown with four decimals, because they are usually much smaller than
        /// the bending stresses in the same unit.
        /// </summary>
        [SdMAttribute(uSdM.kN_cmq, uSdM.kN_cmq), Decimal(4)]
        [DisplayName("Tensione tangenziale"), Description("Tau travi principali"), Category(catVerificaSLU_TP)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]
        public double taup
        {
            get { return getVarD("taup"); }
        }

        /// <summary>
        /// The result of the check is stored as text from the engine and not as a boolean, so it is
        /// shown as the engine wrote it.
        /// </summary>
        [DisplayName("Verifica"), Description("Verifica delle travi principali"), Category(catVerificaSLU_TP)]
        public string VerificaSLU_TP
        {
            get { return getVarS("VerificaSLU_TP"); }            
        }
        #endregion
        #region Travisecondarie
        /// <summary>
        /// Written on every recalc, but hidden by getHideProperties when TS is off.
        /// </summary>
        [SdMAttribute(uSdM.kN_m, uSdM.kN_m)]
        [DisplayName("Carico"), Description("q travi secondarie"), Category(catVerificaSLU_TS)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]
        public double qs
        {
            get { return getVarD("qs"); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento"), Description("M travi secondarie"), Category(catVerificaSLU_TS)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]
        public double Ms
        {
            get { return getVarD("Ms"); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio"), Description("T travi secondarie"), Category(catVerificaSLU_TS)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]
        public double Ts
        {
            get { return getVarD("Ts"); }
        }

        [SdMAttribute(uSdM.kN_cmq, uSdM.kN_cmq)]
        [DisplayName("Sigma"), Description("Sigma travi secondarie"), Category(catVerificaSLU_TS)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]
        public double sigmas
        {
            get { return getVarD("sigmas"); }
        }

        [SdMAttribute(uSdM.kN_cmq, uSdM.kN_cmq), Decimal(4)]
        [DisplayName("Tensione tangenziale"), Description("Tau travi secondarie"), Category(catVerificaSLU_TS)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]

        public double taus
        {
            get { return getVarD("taus"); }
        }

        [DisplayName("Verifica"), Description("Verifica travi secondarie"), Category(catVerificaSLU_TS)]
        public string VerificaSLU_TS
        {
            get { return getVarS("VerificaSLU_TS"); }
        }
        #endregion
        #region Tavolato
        /// <summary>
        /// Written on every recalc, but hidden when Tav is off.
        /// </summary>
        [SdMAttribute(uSdM.kN_m, uSdM.kN_m)]
        [DisplayName("Carico"), Description("q tavolato"), Category(catVerificaSLU_Tav)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]
        public double qt
        {
            get { return getVarD("qt"); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento"), Description("M tavolato"), Category(catVerificaSLU_Tav)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]
        public double Mt
        {
            get { return getVarD("Mt"); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio"), Description("T tavolato"), Category(catVerificaSLU_Tav)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]
        public double Tt
        {
            get { return getVarD("Tt"); }
        }

        [SdMAttribute(uSdM.kN_cmq, uSdM.kN_cmq)]
        [DisplayName("Sigma"), Description("Sigma tavolato"), Category(catVerificaSLU_Tav)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]
        public double sigmat
        {
            get { return getVarD("sigmat"); }
        }

        [SdMAttribute(uSdM.kN_cmq, uSdM.kN_cmq), Decimal(4)]
        [DisplayName("Tau"), Description("Tau tavolato"), Category(catVerificaSLU_Tav)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]

        public double taut
        {
            get { return getVarD("taut"); }
        }

        [DisplayName("Verifica"), Description("Verifica tavolato"), Category(catVerificaSLU_Tav)]
        public string VerificaSLU_Tav
        {
            get { return getVarS("VerificaSLU_Tav"); }
        }
        #endregion
        #region Traviprincipali
        /// <summary>
        /// Deflection is stored in centimetres, unlike the lengths in metres used for the inputs.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("deformazione"), Description("deformazione travi principali"), Category(catVerificaSLE_TP)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]
        public double ufinp
        {
            get { return getVarD("ufinp"); }
        }
        [DisplayName("Verifica"), Description("Verifica travi principali"), Category(catVerificaSLE_TP)]
        public string VerificaSLE_TP
        {
            get { return getVarS("VerificaSLE_TP"); }
        }

        #endregion
        #region Travisecondarie
        /// <summary>
        /// Deflection of the secondary beams, shown in the S.L.E. group and hidden when TS is off.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("deformazione"), Description("deformazione travi secondarie"), Category(catVerificaSLE_TS)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]
        public double ufins
        {
            get { return getVarD("ufins"); }
        }
        [DisplayName("Verifica"), Description("Verifica travi secondarie"), Category(catVerificaSLE_TS)]
        public string VerificaSLE_TS
        {
            get { return getVarS("VerificaSLE_TS"); }
        }
        #endregion
        #region Tavolato
        /// <summary>
        /// Deflection of the planking, hidden when Tav is off.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("deformazione"), Description("deformazione tavolato"), Category(catVerificaSLE_Tav)]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]
        public double ufint
        {
            get { return getVarD("ufint"); }
        }
        /// <summary>
        /// Check text for the planking deflection, written by recalc from the engine's verSLEt.
        /// </summary>
        [DisplayName("Verifica"), Description("Verifica tavolato"), Category(catVerificaSLE_Tav)]
        public string VerificaSLE_Tav
        {
            get { return getVarS("VerificaSLE_Tav"); }
        }

        #endregion
        #endregion

    }
}
