/*
 * Holds the ultimate-limit-state check of one steel floor beam section at position x on span t,
 * stored as named variables and exposed through read-only properties. fill gets the parent steel
 * section through getSezione and reads Wply and Avz from its profile type. It takes the moment and
 * shear from the solver's verStruct, computes the design resistances Mrd and Vrd, and writes a
 * pass or fail text. draw places a marker at x in the CAD view.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiSezioneVerificaSolaioAcciaioSLU:csiObject
    {
        /// <summary>
        /// Category labels for the property grid; the letter prefixes put the groups in the order
        /// B, C, D, S, T, U, V when categories are sorted alphabetically.
        /// </summary>
        const string catPosizione = "B) Posizione";
        const string catSezione = "C) Sezione";
        const string catCarichi = "D) Carichi";
        const string catSollecitazioni = "S) Sollecitazioni";
        const string catTensioniDeformazioni = "T) Tensioni e deformazioni";
        const string catResistenza = "U) Resistenza";
        const string catVerifica = "V) Verifica";

        /// <summary>
        /// This overload never runs init; the index overload always runs it, and the three-argument
        /// overload runs it only when bInit is true.
        /// </summary>
        public csiSezioneVerificaSolaioAcciaioSLU(csiComponent component):base(component)
        {
        }

        public csiSezioneVerificaSolaioAcciaioSLU(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiSezioneVerificaSolaioAcciaioSLU(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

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
            return "SezioneVerificaSolaioAcciaioSLU";
        }

        public override string objectListName()
        {
            return "SezioniVerificaSolaiAcciaioSLU";
        }


        public override int csiType()
        {
            return 630;
        }

        public override int getIcon(int mode)
        {
            return 1103;
        }

        public override int csiParent()
        { return 595; }
        /// <summary>
        /// Links this object's Sezione value to the parent's Nome field, the same link declared by
        /// the RefKey attribute on Sezione.
        /// </summary>
        public override string[] csiParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }

        public csiSezioneSolaioAcciaio getSezione()
        {
            // Looks up the parent by matching Nome against Sezione and falls back to the
            // component's current section of that type. The result can still be null, which fill
            // checks.
            csiSezioneSolaioAcciaio sez = (csiSezioneSolaioAcciaio)component.getObject((int)csiTypes.ot_SezioneSolaioAcciaio, "Nome", Sezione);
            if (!object.Equals(sez, null)) return sez;
            return (csiSezioneSolaioAcciaio)component.getCurrentObject2((int)csiTypes.ot_SezioneSolaioAcciaio);
        }

        public csiProgettoSolaioAcciaio getProgetto()
        {
            // The cast throws if getObject returns an object of another type.
            return (csiProgettoSolaioAcciaio)component.getObject(3250, 1);
        }

        /// <summary>
        /// Both the missing-section case and the unknown-profile case return before any setVar, so
        /// values from an earlier fill stay as they were.
        /// </summary>
        public void fill(SolaioInAcciaio solaio, int t, double x)
        {
            csiSezioneSolaioAcciaio sezione = getSezione();
            if (sezione == null) return;
            csiTipologia s = component.getTipologia(sezione.Profilato, false);
            if (s == null) return;

            // Only the first entry of the SLU material factor array is used as the steel safety
            // factor.
            double GamMo = sezione.getGammaMatSLU()[0];
            double W = s.getParameter("Wply");
            double Avz = s.getParameter("Avz");

            verStruct vx = solaio.getVerificaSLU(t, x);
            if (!object.Equals(vx, null))
            {
                setVar("Tratto", t);
                setVar("x", Math.Round(x, 2));
                setVar("Base", Math.Round(((sezStructProfilato)vx.sez).profilato.getb(), 2));
                setVar("H", Math.Round(((sezStructProfilato)vx.sez).profilato.geth(), 2));
                setVar("Q", Math.Round(solaio.getQ(t), 2));
                
                // M, T, Mrd and Vrd must be stored before the check below, because the comparisons
                // read them back through their getVarD properties.
                setVar("M", Math.Round(vx.My, 2));
                setVar("T", Math.Round(vx.T, 2));
                // Example: W = 100, fyk = 235 and GamMo = 1.05 give 100 * 1000 * 235 / 1.05 /
                // 1000000 ≈ 22.38; this value is not rounded, unlike M and T.
                setVar("Mrd", W * 1000 * sezione.fyk / GamMo / 1000000);
                // Example: Avz = 10, fyk = 235 and GamMo = 1.05 give 10 * 23500 / (1.05 * 1.732) /
                // 1000 ≈ 129.22.
                setVar("Vrd", Avz * (sezione.fyk * 100) / (GamMo * Math.Sqrt(3)) / 1000);

                // Magnitudes are compared, so M = -30 fails against Mrd = 22.38. If both checks
                // fail the text is "M>Mrd T>Trd"; if only shear fails it is " T>Trd" with a
                // leading space.
                string sVer = "";
                if (Math.Abs(M) > Mrd) sVer += "M>Mrd";
                if (Math.Abs(T)>Vrd) sVer += " T>Trd";
                if (sVer.Equals("")) sVer = "sezione verificata";

                setVar("Verifica", sVer);
            }
        }

        public override void draw(csiDrawMode mode)
        {
            csiObject obj = component.getDrawObject(mode.cadView);

            // changeLayer returns the layer that was active before; it is restored at the end so
            // that later drawing goes back to it.
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string layer = mode.cadView.changeLayer(getLayerName(mode));

            if (mode.drawmode == csiDrawMode.ViewMode.DEFINITION)
            {
                // The definition view links the shape to this object and draws a circle of radius
                // 1 at (x, 0).
                mode.cadView.setLink(this.csiType(), this.ID);
                mode.cadView.setTooltip("X=" + x.ToString("0.##"));
                mode.cadView.addCircle(x, 0, 1);

            }
            else if (mode.drawmode == csiDrawMode.ViewMode.CONTOUR)
            {
            }
            else if (mode.drawmode == csiDrawMode.ViewMode.INSPECTION)
            {
                if (mode.bShowChildreen)
                {
                    // The inspection view draws only when child objects are shown, and it scales x
                    // by 100 before placing the circle.
                    mode.cadView.setLink(this.csiType(), this.ID);

                    mode.cadView.setTooltip("X=" + ExtStrings.ToString(x, 2) + " M=" + ExtStrings.ToString(M, 2) + " T=" + ExtStrings.ToString(T, 2));

                    mode.cadView.addCircle((x*100), 0, 1);
                }
            }
            mode.cadView.changeLayer(layer);
        }

        #region ProprietàPubbliche
        /// <summary>
        /// Hidden from the grid; this is the key that getSezione matches against the parent's Nome.
        /// </summary>
        [Browsable(false)]
        [Description("Sezione")]
        [Position(1, -1)]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione { get { return getVarS("Sezione"); } }

        [SdM(uSdM.m,uSdM.inch)]
        [Description("Tratto")]
        [Category(catPosizione)]
        public int Tratto { get { return getVarI("Tratto"); } }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Ascissa parziale del tratto")]
        [Category(catPosizione)]
        public double x { get { return getVarD("x"); } }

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

        //SOLLECITAZIONI

        [SdM(uSdM.kNm,uSdM.kNm)]
        [Description("Momento flettente del calcolo elastico")]
        [Category(catSollecitazioni)]
        public double M { get { return getVarD("M"); } }

        [SdM(uSdM.kN,uSdM.kN)]
        [Description("Taglio di calcolo elastico")]
        [Category(catSollecitazioni)]
        public double T { get { return getVarD("T"); } }

        //RESISTENZE
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Mrd")]
        [Description("Resistenza di calcolo a flessione")]
        [Category(catResistenza)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Mrd { get { return getVarD("Mrd"); } }

        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Vrd")]
        [Description("Resistenza di calcolo a taglio")]
        [Category(catResistenza)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vrd { get { return getVarD("Vrd"); } }

        //VERIFICA
        [Description("Verifica sigma<=fmt tau<=fvd")]
        [Category(catVerifica)]
        public string Verifica { get { return getVarS("Verifica"); } }
        #endregion

    }
}
