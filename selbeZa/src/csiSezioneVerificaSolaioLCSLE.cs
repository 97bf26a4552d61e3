/*
 * Holds the serviceability check results for one point of a slab section as named values read and
 * written through getVar and setVar. It links to the parent section object of type 439 by matching
 * Sezione to the parent's Nome. fill computes every result value here. It reads limits from the
 * SolaioLC's concrete and steel data and asks the SolaioLC for one check record per load
 * combination at span t and abscissa x. It then writes rounded stresses, crack values and a
 * deflection, each with an SI or NO outcome. draw marks the point on the cad view only in marker
 * mode.
 */
using System;

namespace selbeZa
{
    public class csiSezioneVerificaSolaioLCSLE : csiObject
    {
        /// <summary>
        /// Category names used by the property attributes below to group values in the grid by
        /// position, section and the three kinds of check.
        /// </summary>
        private const string catPosizione = "B) Posizione";
        private const string catSezione = "C) Sezione";
        private const string catVerificaTensioni = "V.1) Verifica alle punte tensionali";
        private const string catVerificaFessurazione = "V.2) Verifica alla fessurazione";
        private const string catVerificaDeformazione = "V.3) Verifica alla deformazione";

        /// <summary>
        /// The overload without an index does not call init; the index overload always does, and
        /// the bInit overload calls it only when true.
        /// </summary>
        public csiSezioneVerificaSolaioLCSLE(csiComponent component) : base(component) { }
        public csiSezioneVerificaSolaioLCSLE(csiComponent component, int index) : base(component, index) { init(); }
        public csiSezioneVerificaSolaioLCSLE(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault() { base.setDefault(); }
        public override void init() { base.init();  }

        public override string objectName()
        {
            return "SezioneVerificaSolaioLCSLE";
        }
        public override string objectListName()
        {
            return "SezioniVerificaSolaiLCSLE";
        }
        /// <summary>
        /// Type code passed to setLink in draw so the marker refers back to this record.
        /// </summary>
        public override int csiType()
        {
            return 532;
        }
        public override int getIcon(int mode)
        {
            return 1103;
        }
        /// <summary>
        /// Parent type 439, the same type getSezione searches for.
        /// </summary>
        public override int csiParent()
        {
            return 439;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }

        /// <summary>
        /// Returns the parent section whose Nome equals Sezione, or the current object of type 439
        /// when no name matches, so an empty or stale Sezione yields whichever section is current.
        /// </summary>
        public csiSezioneSolaioLC getSezione()
        {
            csiSezioneSolaioLC sez = (csiSezioneSolaioLC)component.getObject(439, "Nome", Sezione);
            if (!object.Equals(sez, null))
                return sez;
            else
                return (csiSezioneSolaioLC)component.getCurrentObject2(439);
        }

        /// <summary>
        /// Fills every result field for span t at abscissa x; when the SolaioLC returns no check
        /// records the method writes nothing, not even Tratto and x, and the previous values
        /// remain.
        /// </summary>
        public void fill(SolaioLC solaio, int t, double x)
        {
            // Stress limits come from the concrete data under "sc_qp" and "sc_rara", each get call
            // also given a number (9.34 and 12.45).
            double slp = solaio.Cls.get("sc_qp", 9.34);
            double slr = solaio.Cls.get("sc_rara", 12.45);
            // The steel limit is 0.8 times the value read for "fyk"; with fyk 450 it is 0.8 × 450
            // = 360.
            double slfd = 0.8 * solaio.Acciaio.get("fyk", 450);
            // Crack width limits: index 0 feeds the quasi-permanent check and index 1 the frequent
            // check further down.
            double wp = solaio.WlimFessurazione(0);
            double wr = solaio.WlimFessurazione(1);
            // The array is read at indexes 0, 1 and 2, for the quasi-permanent, frequent and rare
            // cases, so it needs at least three entries.
            verStructCA[] ver = solaio.getVerificaSLE(t, x);
            if (!object.Equals(ver, null))
            {
                Tratto = t;
                // this.x is needed because the parameter x hides the property of the same name;
                // the value is stored rounded to two decimals.
                this.x = Math.Round(x, 2);

                //TENSIONI
                Me_qp = Math.Round(ver[0].getMy(uSdM.kNm), 2);
                // Each stress is divided by 10 and rounded to two decimals, and the check compares
                // these rounded values: a raw concrete stress of 93.44 becomes 9.34, which passes
                // against 9.34, while 93.46 becomes 9.35 and fails.
                sc_qp = Math.Round(ver[0].getSigmaC() / 10, 2);
                sf_qp = Math.Round(ver[0].getSigmaF() / 10, 2);
                // Both concrete and steel stresses must be within their limits for "SI"; exceeding
                // either one gives "NO".
                if (sc_qp <= slp && sf_qp <= slfd)
                    Ver_qp = "SI";
                else
                    Ver_qp = "NO";

                // The rare case uses entry 2 and the higher concrete limit slr, but the same steel
                // limit slfd as the quasi-permanent case.
                Me_rara = Math.Round(ver[2].getMy(uSdM.kNm), 2);
                sc_rara = Math.Round(ver[2].getSigmaC() / 10, 2);
                sf_rara = Math.Round(ver[2].getSigmaF() / 10, 2);
                 if (sc_rara <= slr && sf_rara <= slfd)
                    Ver_rara = "SI";
                else
                    Ver_rara = "NO";

                //FESSURAZIONE
                double barDia = 0;
                // The bar diameter is taken from the upper bars when the SolaioLC reports an upper
                // section at this point, otherwise from the lower bars, and the same diameter is
                // used for both crack checks.
                if (solaio.isSezSup(t, x))
                    barDia = Math.Round(solaio.getDmFerroSup(t, x), 2);
                else
                    barDia = Math.Round(solaio.getDmFerroInf(t, x), 2);
                // Crack spacing and width are rounded to three decimals before the comparison, so
                // a width of 0.2004 is stored as 0.2 and passes a 0.2 limit.
                srm_qp = Math.Round(ver[0].getSrm(barDia), 3);
                wk_qp = Math.Round(ver[0].getWk(barDia), 3);
                if (wk_qp <= wp)
                    Ver_fess_qp = "SI";
                else
                    Ver_fess_qp = "NO";

                // The frequent case comes from entry 1 of the check records.
                Me_freq = Math.Round(ver[1].getMy(uSdM.kNm), 2); ;
                srm_f = Math.Round(ver[1].getSrm(barDia), 3);
                wk_f = Math.Round(ver[1].getWk(barDia), 3);
                // The frequent crack width is compared with wr, the limit obtained with index 1.
                if (wk_f <= wr)
                    Ver_fess_f = "SI";
                else
                    Ver_fess_f = "NO";

                //DEFORMAZIONE
                f_qp = Math.Round(solaio.getFreccia(t, x, tCombinazione.qpermanente) * 10, 2);
                // The deflection is multiplied by 10 and rounded to two decimals, while the limit
                // is rounded to a whole number, so a deflection of 1.234 (12.34 after scaling)
                // against a limit of 12.6 (stored as 13) gives "SI".
                flim_qp = Math.Round(solaio.getFlim(t), 0);
                // The deflection check uses only the quasi-permanent combination and writes a
                // single outcome, Ver_def.
                if (f_qp <= flim_qp)
                    Ver_def = "SI";
                else
                    Ver_def = "NO";
            }

        }

        /// <summary>
        /// Hidden key holding the parent section's Nome; getSezione and csiParentRelation both rely
        /// on it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("Sezione")]
        [Position(1, -1)]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione
        {
            get { return getVarS("Sezione"); }
            set { setVar("Sezione", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Tratto")]
        [System.ComponentModel.Category(catPosizione)]
        public int Tratto
        {
            get { return getVarI("Tratto"); }
            set { setVar("Tratto", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Ascissa del tratto")]
        [System.ComponentModel.Category(catPosizione)]
        public double x
        {
            get { return getVarD("x"); }
            set { setVar("x", value); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.DisplayName("Me rara")]
        [System.ComponentModel.Description("Momento di esercizio in condizione rara")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public double Me_rara
        {
            get { return getVarD("Me_rara"); }
            set { setVar("Me_rara", value); }
        }

        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [System.ComponentModel.DisplayName("Sigmac rara")]
        [System.ComponentModel.Description("Sigmac in condizione rara")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public double sc_rara
        {
            get { return getVarD("sc_rara"); }
            set { setVar("sc_rara", value); }
        }

        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [System.ComponentModel.DisplayName("Sigmaf rara")]
        [System.ComponentModel.Description("Sigmaf in condizione rara")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public double sf_rara
        {
            get { return getVarD("sf_rara"); }
            set { setVar("sf_rara", value); }
        }

        [System.ComponentModel.DisplayName("Verifica rara")]
        [System.ComponentModel.Description("Verifica in condizione rara")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public string Ver_rara
        {
            get { return getVarS("Ver_rara"); }
            set { setVar("Ver_rara", value); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.DisplayName("Me quasi permanente")]
        [System.ComponentModel.Description("Momento di esercizio in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public double Me_qp
        {
            get { return getVarD("Me_qp"); }
            set { setVar("Me_qp", value); }
        }

        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [System.ComponentModel.DisplayName("Sigmac quasi permanente")]
        [System.ComponentModel.Description("Sigmac in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public double sc_qp
        {
            get { return getVarD("sc_qp"); }
            set { setVar("sc_qp", value); }
        }

        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [System.ComponentModel.DisplayName("Sigmaf quasi permanente")]
        [System.ComponentModel.Description("Sigmaf in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public double sf_qp
        {
            get { return getVarD("sf_qp"); }
            set { setVar("sf_qp", value); }
        }

        [System.ComponentModel.DisplayName("Verifica quasi permanente")]
        [System.ComponentModel.Description("Verifica in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public string Ver_qp
        {
            get { return getVarS("Ver_qp"); }
            set { setVar("Ver_qp", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.DisplayName("srm quasi permanente")]
        [System.ComponentModel.Description("Intervallo tra le fessure in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        public double srm_qp
        {
            get { return getVarD("srm_qp"); }
            set { setVar("srm_qp", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.DisplayName("wk quasi permanente")]
        [System.ComponentModel.Description("Ampiezza delle fessure in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        public double wk_qp
        {
            get { return getVarD("wk_qp"); }
            set { setVar("wk_qp", value); }
        }

        [System.ComponentModel.DisplayName("Verifica")]
        [System.ComponentModel.Description("Verifica alla fessurazione in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        public string Ver_fess_qp
        {
            get { return getVarS("Ver_fess_qp"); }
            set { setVar("Ver_fess_qp", value); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.DisplayName("Me frequente")]
        [System.ComponentModel.Description("Momento di esercizio in condizione frequente")]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        public double Me_freq
        {
            get { return getVarD("Me_freq"); }
            set { setVar("Me_freq", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.DisplayName("srm frequente")]
        [System.ComponentModel.Description("Intervallo tra le fessure in condizione frequente")]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        public double srm_f
        {
            get { return getVarD("srm_f"); }
            set { setVar("srm_f", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.DisplayName("wk frequente")]
        [System.ComponentModel.Description("ampiezza delle fessure in condizione frequente")]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        public double wk_f
        {
            get { return getVarD("wk_f"); }
            set { setVar("wk_f", value); }
        }

        [System.ComponentModel.DisplayName("Verifica")]
        [System.ComponentModel.Description("Verifica alla fessurazione in condizione frequente")]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        public string Ver_fess_f
        {
            get { return getVarS("Ver_fess_f"); }
            set { setVar("Ver_fess_f", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.DisplayName("freccia quasi permanente")]
        [System.ComponentModel.Description("freccia massima in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaDeformazione)]
        public double f_qp
        {
            get { return getVarD("f_qp"); }
            set { setVar("f_qp", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.DisplayName("freccia limite")]
        [System.ComponentModel.Description("freccia massima in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaDeformazione)]
        public double flim_qp
        {
            get { return getVarD("flim_qp"); }
            set { setVar("flim_qp", value); }
        }

        [System.ComponentModel.DisplayName("Verifica")]
        [System.ComponentModel.Description("Verifica alla deformazione")]
        [System.ComponentModel.Category(catVerificaDeformazione)]
        public string Ver_def
        {
            get { return getVarS("Ver_def"); }
            set { setVar("Ver_def", value); }
        }

        /// <summary>
        /// Only marker mode draws anything; plan and elevation modes leave the cad view unchanged
        /// apart from the layer switch and restore.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            #region Preparazione

            csiObject obj = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
            // changeLayer returns the layer active before the switch, which is passed back at the
            // end so drawing that follows is not left on this object's layer.
            string s = mode.cadView.changeLayer(objectName());
            #endregion
            #region Plottaggio (condizionale sulla modalità (drawmode))
            // Marker: a circle of size 1.0 at (x, 0), linked to this object, with a tooltip of x
            // to at most two decimals.
            if (mode.drawmode == 0) //marker
            {
                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + x.ToString("0.##"));
                mode.cadView.addCircle(x, 0, 1.0);
            }
            else if (mode.drawmode == 1) //in pianta
            {
            }
            else if (mode.drawmode == 2 && mode.bShowChildreen) //prospetto
            {
            }
            #endregion
            // Restores the layer saved in s.
            mode.cadView.changeLayer(s);
        }
    }
}
