/*
 * Holds one ultimate limit state check of a floor section: position along a span segment, section
 * sizes, reinforcement, design actions and resistances, each read and written through
 * getVar/setVar. fill takes a SolaioLC at segment t and abscissa x and copies the check's values,
 * rounded to two decimals. The record belongs to a parent of type 439 through its Sezione field
 * matched against the parent's Nome, and draw marks its position with a small circle in the 2D or
 * 3D view.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiSezioneVerificaSolaioLCSLU : csiObject
    {
        #region DATA DEFINITION

        /// <summary>
        /// Grid categories are sorted alphabetically, so the letter prefixes fix the order in which
        /// these groups appear.
        /// </summary>
        private const string catPosizione = "B) Posizione";
        private const string catSezione = "C) Sezione";
        private const string catSollecitazioni = "S) Sollecitazioni";
        private const string catResistenza = "T) Resistenza";
        private const string catVerifica = "V) Verifica";

        #endregion

        public csiSezioneVerificaSolaioLCSLU(csiComponent component) : 
            base(component)
        {
        }
        public csiSezioneVerificaSolaioLCSLU(csiComponent component, int index) :
            base(component, index) {
            init();
        }
        public csiSezioneVerificaSolaioLCSLU(csiComponent component, int index, bool bInit) :
            base(component, index)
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
            return "SezioneVerificaSolaioLCSLU";
        }
        public override string objectListName()
        {
            return "SezioniVerificaSolaiLCSLU";
        }
        public override int csiType()
        {
            return 531;
        }
        public override int getIcon(int mode)
        {
            return 1103;
        }
        public override int csiParent()
        {
            // Parent type 439 is linked through this object's Sezione and the parent's Nome, the
            // same pair getSezione uses for its lookup.
            return 439;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }

        /// <summary>
        /// When no section has the stored name, it falls back to the component's current type-439
        /// object, which need not be the named section.
        /// </summary>
        public csiSezioneSolaioLC getSezione() {
            csiSezioneSolaioLC sez = (csiSezioneSolaioLC)component.getObject(439, "Nome", Sezione);
            if (!Object.Equals(sez, null)) return sez;
            else return (csiSezioneSolaioLC)component.getCurrentObject2(439);
        }

        public void fill(SolaioLC solaio, int t, double x)
        {
            // When no check exists for this segment and abscissa, nothing is written and the
            // previous values stay.
            verStructCA ver = solaio.getVerificaSLU(t, x);
            if (!Object.Equals(ver, null))
            {
                Tratto = t;
                // Rounded to two decimals, e.g. 1.2345 becomes 1.23.
                this.x = Math.Round(x, 2);
                sezStructCA sez = (sezStructCA)ver.sez;
                Base = sez.GetB();
                H = sez.GetHTot();
                b = sez.GetBmin();
                // The flange thickness is read only for non-rectangular sections, so for a
                // rectangular one s keeps whatever value it already had.
                if (!ver.sez.GetType().Name.Equals("sezRettCA"))
                    s = ((sezTCA)ver.sez).s_ala;
                Aft = Math.Round(sez.Aft, 2);
                Afc = Math.Round(sez.Afc, 2);
                // The elastic moment comes from the upper or lower envelope depending on isSezSup,
                // both for the ultimate combination.
                if (solaio.isSezSup(t, x)) Me = Math.Round(solaio.getInvSupM(t, x, tCombinazione.ultima), 2);
                else Me = Math.Round(solaio.getInvInfM(t, x, tCombinazione.ultima), 2);
                Med = Math.Round(ver.getMy(uSdM.kNm), 2);
                Ved = Math.Round(ver.getT(uSdM.kNm), 2);
                Mrd = Math.Round(ver.getMlim(uSdM.kNm), 2);
                Vrd = Math.Round(ver.getVrd(uSdM.kNm), 2);
            }
        }

        // ---------------------SOLO OGGETTO ----------------------
        [Browsable(false)]
        [Description("Sezione")]
        [Position(1, -1)]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione
        {
            get { return getVarS("Sezione"); }
            set { setVar("Sezione", value); }
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Tratto")]
        [Category(catPosizione)]
        public int Tratto
        {
            get { return getVarI("Tratto"); }
            set { setVar("Tratto", value); }
        }
        [SdM(uSdM.m, uSdM.inch)]
        [Description("Ascissa parziale del tratto")]
        [Category(catPosizione)]
        public double x
        {
            get { return getVarD("x"); }
            set { setVar("x", value); }
        }
        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Base della sezione di verifica")]
        [Category(catSezione)]
        public double Base
        {
            get { return getVarD("Base"); }
            set { setVar("Base", value); }
        }
        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Altezza totale della sezione di verifica")]
        [Category(catSezione)]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }
        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Larghezza del travetto")]
        [Category(catSezione)]
        public double b
        {
            get { return getVarD("b"); }
            set { setVar("b", value); }
        }
        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Spessore della soletta")]
        [Category(catSezione)]
        public double s
        {
            get { return getVarD("s"); }
            set { setVar("s", value); }
        }
        [SdM(uSdM.cmq, uSdM.cmq)]
        [Description("Area di ferro tesa")]
        [Category(catSezione)]
        public double Aft
        {
            get { return getVarD("Aft"); }
            set { setVar("Aft", value); }
        }
        [SdM(uSdM.cmq, uSdM.cmq)]
        [Description("Area di ferro compressa")]
        [Category(catSezione)]
        public double Afc
        {
            get { return getVarD("Afc"); }
            set { setVar("Afc", value); }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento flettente del calcolo elastico")]
        [Category(catSollecitazioni)]
        public double Me
        {
            get { return getVarD("Me"); }
            set { setVar("Me", value); }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento flettente di calcolo")]
        [Category(catSollecitazioni)]
        public double Med
        {
            get { return getVarD("Med"); }
            set { setVar("Med", value); }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento ultimo")]
        [Category(catResistenza)]
        public double Mrd
        {
            get { return getVarD("Mrd"); }
            set { setVar("Mrd", value); }
        }
        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Taglio di calcolo")]
        [Category(catSollecitazioni)]
        public double Ved
        {
            get { return getVarD("Ved"); }
            set { setVar("Ved", value); }
        }
        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Resistenza a taglio della sezione senza armatura a taglio")]
        [Category(catResistenza)]
        public double Vrd
        {
            get { return getVarD("Vrd"); }
            set { setVar("Vrd", value); }
        }

        public override void draw(csiDrawMode mode)
        {
            csiObject as3D = this.component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(this.objectName(), csiColor.foreground, 0, true);
            // The object's own layer is made active for this drawing, and the previous layer is
            // restored at the end in every mode.
            string oldLayer = mode.cadView.changeLayer(this.objectName());
            if (mode.drawmode == (short)csiDrawMode.tipo.CADVIEW2D)
            {
                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + x.ToString("0.##"));

                // In 2D the circle of radius 1 sits at x along the axis.
                mode.cadView.addCircle(x, 0, 1);
            }
            else if (mode.drawmode == (short)csiDrawMode.tipo.CADVIEW3D)
            {
                // In 3D the marker is drawn only when children are shown, at x times 100: an
                // abscissa of 2.5 is drawn at 250.
                if (mode.bShowChildreen) {
                    mode.cadView.setLink(csiType(), ID);
                    mode.cadView.setTooltip("X=" + ExtStrings.ToString(x, 2) + " Med=" + ExtStrings.ToString(Med, 2) + " Ved=" + ExtStrings.ToString(Ved, 2));

                    mode.cadView.addCircle(x * 100, 0, 1);
                }
            }
            mode.cadView.changeLayer(oldLayer);
        }

    }
}
