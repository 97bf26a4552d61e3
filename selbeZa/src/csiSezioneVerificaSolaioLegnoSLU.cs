/*
 * Holds the ultimate-limit-state check of a timber floor section at one abscissa of one span
 * segment. fill reads the internal forces and section data from a SolaioInLegno, computes stresses
 * and design strengths, and stores everything as named variables. The read-only properties only
 * read those variables back. The object finds its section by the name in Sezione, and draw marks
 * its position in the diagram views.
 */
using System;
using System.Xml.Linq;
using System.ComponentModel;

namespace selbeZa
{
    public class csiSezioneVerificaSolaioLegnoSLU : csiObject
    {
        /// <summary>
        /// Matches the value returned by csiType.
        /// </summary>
        public const int ot_Type = 636;
        const string catPosizione = "B) Posizione";
        const string catSezione = "C) Sezione";
        const string catCarichi = "D) Carichi";
        const string catSollecitazioni = "S) Sollecitazioni";
        const string catTensioniDeformazioni = "T) Tensioni e deformazioni";
        const string catResistenza = "U) Resistenza";
        const string catVerifica = "V) Verifica";

        public csiSezioneVerificaSolaioLegnoSLU(csiComponent component) : base(component) { }
        public csiSezioneVerificaSolaioLegnoSLU(csiComponent component, int index) : base(component, index) { init(); }
        public csiSezioneVerificaSolaioLegnoSLU(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init();  }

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
            return "SezioneVerificaSolaioLegnoSLU";
        }
        public override string objectListName()
        {
            return "SezioniVerificaSolaiLegnoSLU";
        }

        public override int csiType()
        {
            return 636;
        }

        public override int getIcon(int mode)
        {
            return 1103;
        }

        public override int csiParent()
        {
            return 579;
        }
        public override string[] csiParentRelation()
        {
            // Links this object to its parent section by matching Sezione with the parent's Nome.
            return new string[] { "Sezione", "Nome" };
        }

        /// <summary>
        /// A closed list that offers no standard values.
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
                return null;
            }
        }

        /// <summary>
        /// Looks up the section by the stored name. If no section matches, it falls back to the
        /// component's current section object.
        /// </summary>
        public csiSezioneSolaioLegno getSezione()
        {
            csiSezioneSolaioLegno sezione = (csiSezioneSolaioLegno)component.getObject((int)csiTypes.ot_SezioneSolaioLegno, "Nome", Sezione);
            if (!object.Equals(sezione, null))
                return sezione;
            else
                return (csiSezioneSolaioLegno)component.getCurrentObject2((int)csiTypes.ot_SezioneSolaioLegno);
        }
        public csiProgettoSolaioLegno getProgetto()
        {
            return (csiProgettoSolaioLegno)component.getObject(3207, 1);
        }

        /// <summary>
        /// Stores nothing when the verification result, the section or the project is missing, so
        /// earlier values stay in place.
        /// </summary>
        public void fill(SolaioInLegno solaio, int t, double x)
        {
            csiSezioneSolaioLegno sezione = getSezione();
            verStruct v = solaio.getVerificaSLU(t, x);
            csiProgettoSolaioLegno pr = getProgetto();
            if (v != null && sezione!=null && pr!=null)
            {
                setVar("Tratto", t);
                setVar("x", Math.Round(x, 2));
                // v.sez must be a sezStructRett, or these casts throw InvalidCastException.
                setVar("Base", Math.Round(((sezStructRett)v.sez).B, 2));
                setVar("H", Math.Round(((sezStructRett)v.sez).H, 2));
                double q = solaio.getQ(t);
                setVar("Q", Math.Round(q, 2));
                setVar("M", Math.Round(v.My, 2));
                setVar("T", Math.Round(v.T, 2));
                // Sigma and tau are computed from the M and T properties, which read back the
                // values just stored and rounded. M and T must therefore be set before this step.
                setVar("sigma", Math.Round(((sezStructRett)v.sez).getSigmaMax(M), 4));
                setVar("tau", Math.Round(((sezStructRett)v.sez).getTauMax(T,sezione.Kcr), 4));
                setVar("Kmod", sezione.getKmod());
                double gammaMat = sezione.getGammaMatSLU()[0];
                double fmk = getSezione().fmk_tp;
                // Each design strength is Kmod times the characteristic strength divided by the
                // first material factor. For Kmod 0.8, fmk 24 and gammaMat 1.5, fmd is 12.8.
                setVar("fmd", Math.Round(Kmod * fmk / gammaMat, 4));
                double fvk = getSezione().fvk_tp;
                setVar("fvd", Math.Round(Kmod * fvk / gammaMat, 4));
                string stato = "";
                // Failures are appended as text and compared using the rounded stored values. If
                // both checks fail the status is "sigma>fmd tau>fvd"; a tau failure alone gives "
                // tau>fvd" with a leading space; no failure gives "sezione verificata".
                if (sigma > fmd)
                    stato += "sigma>fmd";
                if (tau > fvd)
                    stato += " tau>fvd";
                if (stato.Equals(""))
                    stato = "sezione verificata";
                setVar("Verifica", stato);

                // Copies the material factor used here onto the project object.
                pr.setVar("gammaMat", gammaMat);
            }
        }

        [Browsable(false)]
        [Description("Sezione")]
        [Position(1, -1)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione
        {
            get => getVarS("Sezione");
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Tratto")]
        [Category(catPosizione)]
        public int Tratto
        {
            get => getVarI("Tratto");
        }

        [SdM(uSdM.m, uSdM.inch)]
        [Description("Ascissa parziale del tratto")]
        [Category(catPosizione)]
        public double x
        {
            get => getVarD("x");
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Base della sezione di verifica")]
        [Category(catSezione)]
        public double Base
        {
            get => getVarD("Base");
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Altezza totale della sezione di verifica")]
        [Category(catSezione)]
        public double H
        {
            get => getVarD("H");
        }

        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [Description("Carico distribuito")]
        [Category(catCarichi)]
        public double Q
        {
            get => getVarD("Q");
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [Description("Momento flettente del calcolo elastico")]
        [Category(catSollecitazioni)]
        public double M
        {
            get => getVarD("M");
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Taglio di calcolo elastico")]
        [Category(catSollecitazioni)]
        public double T
        {
            get => getVarD("T");
        }
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Sigma")]
        [Description("Sigma in condizione ultima")]
        [Category(catTensioniDeformazioni)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigma
        {
            get => getVarD("sigma");
        }

        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Tau")]
        [Description("Tau in condizione ultima")]
        [Category(catTensioniDeformazioni)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double tau
        {
            get => getVarD("tau");
        }

        [DisplayName("Kmod")]
        [Description("Coefficiente di modello in funzione della classe di servizio e della durata del carico")]
        [Category(catResistenza)]
        public double Kmod
        {
            get => getVarD("Kmod");
        }
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("fmd")]
        [Description("Resistenza di calcolo a sollecitazioni di compressione: kmod*fmk/gammaM")]
        [Category(catResistenza)]
        public double fmd
        {
            get => getVarD("fmd");
        }
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("fvd")]
        [Description("Resistenza di calcolo a sollecitazioni taglianti: kmod*fvk/gammaM")]
        [Category(catResistenza)]
        public double fvd
        {
            get => getVarD("fvd");
        }

        [Description("Verifica sigma<=fmt tau<=fvd")]
        [Category(catVerifica)]
        public string Verifica
        {
            get => getVarS("Verifica");
        }

        /// <summary>
        /// Draw mode 0 puts a unit circle at (x, 0). Mode 2 does so only when children are shown,
        /// and places it at x*100. The previous layer is restored afterwards.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject Obj = component.getDrawObject(mode.cadView);

            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string curl = mode.cadView.changeLayer(getLayerName(mode));

            if (mode.drawmode == 0)
            {
                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + x.ToString("0.##"));
                mode.cadView.addCircle(x, 0, 1);
            }
            else if (mode.drawmode == 2 && mode.bShowChildreen)
            {
                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + ExtStrings.ToString(x, 2) + " M=" + ExtStrings.ToString(M, 2) + " T=" + ExtStrings.ToString(T, 2));
                mode.cadView.addCircle(x*100, 0, 1);
            }
            mode.cadView.changeLayer(curl);
        }
    }
}
