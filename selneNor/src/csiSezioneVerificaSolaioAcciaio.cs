/*
 * Two csiObject subclasses here describe check points at positions along a
 * csiSezioneSolaioAcciaio, and each keeps its values in the named variable store through
 * getVarX/setVar. Both find their parent section by matching their Sezione value against the Nome
 * of type-595 objects. If no name matches, they use the component's current type-595 object
 * instead. The first class rewrites action commands to suit the parent's Combinazione, and when
 * executed it recalculates the parent and fetches its results. The second fills itself from a
 * selviRen fire check and builds a pass/fail text. Both draw a circle marker on their own layer
 * and then restore the previous layer.
 */
using System;
using System.ComponentModel;
using selneNor.core;
using System.Drawing.Design;
using csiUtilityFoundation;
using selneNor;

namespace selneNor
{
    //SezioneVerificaSolaioAcciaio
    public class csiSezioneVerificaSolaioAcciaio : csiObject
    {
        #region Inizializzazione
        /// <summary>
        /// Category labels for the property grid, which sorts categories alphabetically, so the
        /// letter and number prefixes fix the order in which the groups appear.
        /// </summary>
        const string catVerifica = "V) Verifica";
        const string catVerificaTens = "V.1) Verifica alle punte di tensione";
        const string catVerificaRes = "V.2) Verifica alla resistenza ultima";
        const string catVerificaDef = "V.4) Verifica alla deformazione";

        /// <summary>
        /// This overload does not call init, unlike the index overloads; the third overload lets
        /// the caller choose whether to call it.
        /// </summary>
        public csiSezioneVerificaSolaioAcciaio(csiComponent component) : base(component)
        {

        }
        public csiSezioneVerificaSolaioAcciaio(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiSezioneVerificaSolaioAcciaio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        #endregion
        #region csiObject
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "SezioneVerificaSolaioAcciaio";
        }
        public override string objectListName()
        {
            return "SezioniVerificaSolaiAcciaio";
        }
        /// <summary>
        /// Type 629 identifies this class. csiParent names type 439, and the relation pairs this
        /// object's Sezione with the parent's Nome.
        /// </summary>
        public override int csiType()
        {
            return 629;
        }
        public override int getIcon(int mode)
        {
            return 1103;
        }
        public override int csiParent()
        {
            return 439;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }
        #endregion
        #region
        /// <summary>
        /// Looks the section up by name among type-595 objects. If none matches, for example when
        /// Sezione is empty, it falls back to the current type-595 object. The result can still be
        /// null, which every caller here checks.
        /// </summary>
        public csiSezioneSolaioAcciaio getSezione()
        {
            csiSezioneSolaioAcciaio sezione = (csiSezioneSolaioAcciaio)component.getObject(595, "Nome", Sezione);
            if (!object.Equals(sezione, null)) return sezione;
            return (csiSezioneSolaioAcciaio)component.getCurrentObject2(595);
        }

        /// <summary>
        /// Only cmd 1 is adjusted. A keyword in the title picks the check family, and Combinazione
        /// then picks the specific title and mode (1–7). The keywords are tested in order, so a
        /// title containing both "tensioni" and "resistenza" is treated as tensioni.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                csiSezioneSolaioAcciaio s = getSezione();
                if (!object.Equals(s, null))
                {

                    // Contains is case-sensitive, and every rewritten title starts with a capital
                    // letter. A command that was already rewritten therefore matches no keyword on
                    // a later pass and is left unchanged.
                    if(ac.title.Contains("tensioni"))
                    {
                        if (s.Combinazione == 1)
                        {
                            ac.title = "Tensioni SLE-C.Permanente"; ac.mode = 1;

                        }
                        else if (s.Combinazione == 3)
                        {
                            ac.title = "Tensioni SLE-C.Rara"; ac.mode = 2;
                        }
                        // The columns are replaced even when Combinazione matched neither branch;
                        // in that case the title and mode stay as they came in.
                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;M;xc;sf;sc;VerSigma";
                        
                    }
                    else if (ac.title.Contains("resistenza"))
                    {

                        if (s.Combinazione == 4)
                        {
                            // Example: a title containing "resistenza" with Combinazione 5 skips
                            // this branch and becomes "Resistenza SLU-C.Ultima sismica" with mode
                            // 4.
                            ac.title = "Resistenza SLU-C.Ultima";ac.mode = 3;
                        }
                        else if (s.Combinazione == 5)
                        {
                            ac.title = "Resistenza SLU-C.Ultima sismica";ac.mode = 4;
                        }

                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;M;xc;Mu;Ks;VerMu;VerTlim";
                    }
                    else if (ac.title.Contains("fessurazione"))
                    {
                        if (s.Combinazione == 1)
                        {
                            ac.title = "Fessurazione SLE-C.Permanente"; ac.mode = 5;
                        }
                        else if (s.Combinazione == 2)
                        {
                            ac.title = "Fessurazione SLE-C.Frequente"; ac.mode = 6;
                        }


                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;M;wlim;wk;VerWlim";

                    }
                    else if (ac.title.Contains("deformazione"))
                    {
                        // Only Combinazione 1 has a deformation title and mode; any other value
                        // keeps the incoming title and mode.
                        if (s.Combinazione == 1)
                        {
                            ac.title = "Deformazioni SLE-C.Permanente"; ac.mode = 7;
                        }


                        ac.columns = "Tratto;Ascissa;Sez;Base;H;b;Aft;Afc;flim;f;VerDef";

                    }
                }

            }
            return ac;
        }

        /// <summary>
        /// The argument is not used. The parent section is recalculated first so that the results
        /// fetched next reflect the current input.
        /// </summary>
        public override bool ExecuteAction(object csiViewOptionObject)
        {
            csiSezioneSolaioAcciaio s = getSezione();
            if (!object.Equals(s, null))
            {
                s.calculate();
                // Only a failure while fetching results is caught and reported as a message; an
                // exception from calculate() propagates. The method returns true in every case,
                // including when no section is found.
                try { s.getRisultatiDiCalcolo(1, Convert.ToInt16(1)); }
                catch
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile recuperare i risultati");
                }
            }

            return true;
        }
        #endregion
        #region Attributi esposti
        /// <summary>
        /// Hidden from the grid. This value is the key that getSezione and RefKey match against the
        /// parent's Nome.
        /// </summary>
        [Browsable(false)]
        [Description("Sezione")]
        [Category("A) Generale")]
        [Position(1,-1)]
        [TypeConverter(typeof(objStringConverter))]

        [RefKey(2, "Sezione.Nome")]
        public string Sezione { get { return getVarS("Sezione"); } set { setVar("Sezione", value); } }
        /// <summary>
        /// Progressiva is the coordinate used to place the marker in draw.
        /// </summary>
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Progressiva")]
        [Category("D) Calcolo")]
        [Position(2, -1)]
        public double Progressiva { get { return getVarD("Progressiva"); } set { setVar("Progressiva", value); } }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Tratto")]
        [Category("D) Calcolo")]
        public int Tratto { get { return getVarI("Tratto"); } set { setVar("Tratto", value); } }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Ascissa")]
        [Category("D) Calcolo")]
        public double Ascissa { get { return getVarD("Ascissa"); } set { setVar("Ascissa", value); } }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Posizione")]
        [Category("D) Calcolo")]
        [Position(0, -1)]
        public int Posizione { get { return getVarI("Posizione"); } set { setVar("Posizione", value); } }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Base della sezione di verifica")]
        [Category(catVerifica)]
        public double Base { get { return getVarD("Base"); } set { setVar("Base", value); } }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Altezza della sezione di verifica")]
        [Category(catVerifica)]
        public double H { get { return getVarD("H"); } set { setVar("H", value); } }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Larghezza del travetto")]
        [Category(catVerifica)]
        public double b { get { return getVarD("b"); } set { setVar("b", value); } }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Spessore della soletta")]
        [Category(catVerifica)]
        public double s { get { return getVarD("s"); } set { setVar("s", value); } }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento")]
        [Category("D) Calcolo")]
        public double M { get { return getVarD("M"); } set { setVar("M", value); } }
        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Taglio")]
        [Category("D) Calcolo")]
        public double T { get { return getVarD("T"); } set { setVar("T", value); } }
        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [Description("Tau")]
        [Category(catVerificaRes)]
        public double tau { get { return getVarD("tau"); } set { setVar("tau", value); } }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Mu")]
        [Category(catVerificaRes)]
        public double Mu { get { return getVarD("Mu"); } set { setVar("Mu", value); } }
        [Description("Ks")]
        [Category(catVerificaRes)]
        public double Ks { get { return getVarD("Ks"); } set { setVar("Ks", value); } }
        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Tlim")]
        [Category(catVerificaRes)]
        public double Tlim { get { return getVarD("Tlim"); } set { setVar("Tlim", value); } }
        [SdM(uSdM.cm, uSdM.cm)]
        [Description("flim")]
        [Category(catVerificaDef)]
        public double flim { get { return getVarD("flim"); } set { setVar("flim", value); } }
        [SdM(uSdM.cm, uSdM.cm)]
        [Description("f")]
        [Category(catVerificaDef)]
        public double f { get { return getVarD("f"); } set { setVar("f", value); } }
        /// <summary>
        /// The Ver* properties hold verification outcome texts, each grouped under the category of
        /// its check.
        /// </summary>
        [Description("Momento ultimo")]
        [Category(catVerificaRes)]
        public string VerMu { get { return getVarS("VerMu"); } set { setVar("VerMu", value); } }
        [Description("Taglio limite")]
        [Category(catVerificaRes)]
        public string VerTlim { get { return getVarS("VerTlim"); } set { setVar("VerTlim", value); } }
        [Description("Sigma")]
        [Category(catVerificaTens)]
        public string VerSigma { get { return getVarS("VerSigma"); } set { setVar("VerSigma", value); } }
        [Description("f")]
        [Category(catVerificaDef)]
        public string VerDef { get { return getVarS("VerDef"); } set { setVar("VerDef", value); } }
        #endregion
        #region DrawProgetti

        /// <summary>
        /// Every mode adds and switches to this object's layer. The previous layer is restored at
        /// the end so later drawing is unaffected.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject dObj = this.component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string oldlayer = mode.cadView.changeLayer(getLayerName(mode));

            if (mode.drawmode == uDrawMode.minptr)
            {
                // Linking the shape to the type and ID ties the picked circle back to this object.
                mode.cadView.setLink(csiType(), ID);
                // "0.##" keeps up to two decimals and drops trailing zeros: 3.456 gives "3.46" and
                // 3.0 gives "3". The separator follows the current culture.
                mode.cadView.setTooltip("X=" + Progressiva.ToString("0.##"));
                // In pointer mode the circle is drawn at Progressiva unscaled, with radius 1.
                mode.cadView.addCircle(Progressiva, 0, 1);
            }
            else if (mode.drawmode == uDrawMode.min)
                ;
            else if ((mode.drawmode == uDrawMode.ext) && (mode.bShowChildreen))
            {

                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + selneNor.core.ExtStrings.ToString(Progressiva, 2) + "/" + ExtStrings.ToString(Ascissa, 2) + " M=" + selneNor.core.ExtStrings.ToString(M, 2) + " T=" + selneNor.core.ExtStrings.ToString(T, 2));
                // In extended mode the position is scaled by 100, so Progressiva 2.5 puts the
                // circle at 250. This mode draws only when bShowChildreen is set.
                mode.cadView.addCircle(Progressiva*100, 0, 1);
            }
            mode.cadView.changeLayer(oldlayer);
        }
        /// <summary>
        /// Tells the grid that Sezione has an exclusive list of standard values, while
        /// GetStandardValues returns null rather than a collection.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }

            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            { return null; }

        }
        #endregion

    }
    //SezioneVerificaSolaioAcciaioFUOCO
    public class csiSezioneVerificaSolaioAcciaioFUOCO : csiObject
    {
        #region Inizializzazione
        /// <summary>
        /// Category labels; the letter prefixes order the groups from position through loads,
        /// stresses and resistance to verification.
        /// </summary>
        const string catPosizione = "B) Posizione";
        const string catSezione = "C) Sezione";
        const string catCarichi = "D) Carichi";
        const string catSollecitazioni = "S) Sollecitazioni";
        const string catTensioniDeformazioni = "T) Tensioni e deformazioni";
        const string catResistenza = "U) Resistenza";
        const string catVerifica = "V) Verifica";
        public csiSezioneVerificaSolaioAcciaioFUOCO(csiComponent component) : base(component)
        {

        }
        public csiSezioneVerificaSolaioAcciaioFUOCO(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Passing bInit false builds the object without running init.
        /// </summary>
        public csiSezioneVerificaSolaioAcciaioFUOCO(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        #endregion
        #region csiObject
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "SezioneVerificaSolaioAcciaioFUOCO";
        }
        public override string objectListName()
        {
            return "SezioniVerificaSolaiAcciaioFUOCO";
        }
        /// <summary>
        /// Type 632, whose parent type is 595, the same type that getSezione searches.
        /// </summary>
        public override int csiType()
        {
            return 632;
        }
        public override int getIcon(int mode)
        {
            return 1103;
        }
        public override int csiParent()
        {
            return 595;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }
        #endregion
        #region
        public csiSezioneSolaioAcciaio getSezione()
        {
            csiSezioneSolaioAcciaio sezione = (csiSezioneSolaioAcciaio)component.getObject(595, "Nome", Sezione);
            if (!object.Equals(sezione, null)) return sezione;
            return (csiSezioneSolaioAcciaio)component.getCurrentObject2(595);
        }
        /// <summary>
        /// Fetches the object of type 3250 with argument 1 and casts it directly to
        /// csiProgettoSolaioAcciaio.
        /// </summary>
        public csiProgettoSolaioAcciaio getProgetto()
        {
            return (csiProgettoSolaioAcciaio)component.getObject(3250, 1);
        }

        /// <summary>
        /// Asks solaio for the fire check at tratto t and abscissa x, also passing xr and yr. If
        /// the call returns null, no variable is written and earlier values remain.
        /// </summary>
        public void fill(selviRen.SolaioInAcciaio solaio,
            int t, double x, double xr, double yr)
        {
            selviRen.verStruct z = solaio.getVerificaFUOCO(t, x, xr, yr);
            if (!object.Equals(z, null))
            {
                setVar("Tratto", t);
                setVar("x", Math.Round(x, 2));
                // The section is cast to sezStructRett, so any other section type throws
                // InvalidCastException here.
                setVar("Base", Math.Round(((selviRen.sezStructRett)z.sez).B, 2));
                setVar("H", Math.Round(((selviRen.sezStructRett)z.sez).H, 2));
                setVar("Q", Math.Round(solaio.getQ(t), 2));
                setVar("M", Math.Round(z.My, 2));
                setVar("T", Math.Round(z.T, 2));
                // The M property reads the "M" variable written just above. M must therefore be
                // stored before sigma is computed, and it enters the formula already rounded to
                // two decimals. The same holds for T and tau.
                setVar("sigma", Math.Round(((selviRen.sezStructRett)z.sez).getSigmaMax(M), 4));
                setVar("tau", Math.Round(((selviRen.sezStructRett)z.sez).getTauMax(T, 1), 4));
                // Kmod is fixed at 1. fmd and fvd are not written by fill, so the checks below
                // compare against whatever values the store already holds for them.
                setVar("Kmod", 1);

                string str = "";
                // The comparisons are strict, so a stress equal to its resistance passes. Example:
                // sigma 12 > fmd 10 with tau within fvd gives "sigma>fmd". If both fail the text
                // is "sigma>fmd tau>fvd", and if only tau fails it is " tau>fvd" with a leading
                // space.
                if (sigma > fmd) str += "sigma>fmd";
                if (tau > fvd) str += " tau>fvd";
                if (str.Equals("")) str = "sezione verificata";
                setVar("Verifica", str);
            }
        }
        #endregion
        #region Attributi esposti
        /// <summary>
        /// The properties of this class are read-only; their values are set only through setVar, as
        /// in fill.
        /// </summary>
        [Browsable(false)]
        [Description("Sezione")]
        [Position(1, -1)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione { get { return getVarS("Sezione"); } }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Tratto")]
        [Category(catPosizione)]
        public int Tratto { get { return getVarI("Tratto"); } }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Ascissa parziale del tratto")]
        [Category(catPosizione)]
        public double x { get { return getVarD("x"); } }
        /// <summary>
        /// Base and H are in cm here, while the corresponding properties of the other class are in
        /// m.
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Base della sezione di verifica")]
        [Category(catSezione)]
        public double Base { get { return getVarD("Base"); } }
        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Altezza totale della sezione di verifica")]
        [Category(catSezione)]
        public double H { get { return getVarD("H"); } }
        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [Description("Carico distribuito")]
        [Category(catCarichi)]
        public double Q { get { return getVarD("Q"); } }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento flettente del calcolo elastico")]
        [Category(catSollecitazioni)]
        public double M { get { return getVarD("M"); } }
        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Taglio di calcolo elastico")]
        [Category(catSollecitazioni)]
        public double T { get { return getVarD("T"); } }
        /// <summary>
        /// Stresses are shown through selneNorDoubleConverter.
        /// </summary>
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Sigma")]
        [Description("Sigma in condizione ultima")]
        [Category(catTensioniDeformazioni)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigma { get { return getVarD("sigma"); } }
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Tau")]
        [Description("Tau in condizione ultima")]
        [Category(catTensioniDeformazioni)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double tau { get { return getVarD("tau"); } }
        [DisplayName("Kmod")]
        [Description("Coefficiente di modello in funzione della classe di servizio e della durata del carico")]
        [Category(catResistenza)]
        public double Kmod { get { return getVarD("Kmod"); } }
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("fmd")]
        [Description("Resistenza di calcolo a sollecitazioni di compressione: kmod*fmk/gammaM")]
        [Category(catResistenza)]
        public double fmd { get { return getVarD("fmd"); } }
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("fvd")]
        [Description("Resistenza di calcolo a sollecitazioni taglianti: kmod*fvk/gammaM")]
        [Category(catResistenza)]
        public double fvd { get { return getVarD("fvd"); } }
        [Description("Verifica sigma<=fmt tau<=fvd")]
        [Category(catVerifica)]
        public string Verifica { get { return getVarS("Verifica"); } }
        #endregion
        #region DrawProgetti
        /// <summary>
        /// Same layer handling as the other class, but the marker is placed by x, the partial
        /// abscissa within the tratto.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject dObj = this.component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string oldlayer = mode.cadView.changeLayer(getLayerName(mode));

            if (mode.drawmode == uDrawMode.minptr)
            {
                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + x.ToString("0.##"));
                mode.cadView.addCircle(x, 0, 1);
            }
            else if (mode.drawmode == uDrawMode.min)
                ;
            else if ((mode.drawmode == uDrawMode.ext) && (mode.bShowChildreen))
            {

                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + ExtStrings.ToString(x, 2) + " M=" + selneNor.core.ExtStrings.ToString(M, 2) + " T=" + selneNor.core.ExtStrings.ToString(T, 2));
                // As in the other class, extended mode scales the position by 100, so x = 1.2
                // gives a circle at 120.
                mode.cadView.addCircle(x * 100, 0, 1);
            }
            mode.cadView.changeLayer(oldlayer);
        }
        /// <summary>
        /// Has the same behaviour as the converter in the other class: values are marked as
        /// exclusive, but none are supplied.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }

            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            { return null; }

        }
        #endregion
    }
}
