/*
 * Computes and stores the fire-condition check of one timber floor section at abscissa x on span
 * t. fill asks the SolaioInLegno solver for a verStruct and copies the section size, load, moment
 * and shear into named variables. It then derives the maximum normal and shear stresses from the
 * rectangular section and compares them with design strengths built from the parent section's
 * fmk_tp and fvk_tp. The stored values have no public setters here, and draw places a marker at x
 * in the CAD view.
 */
using System;

namespace selbeZa
{
    public class csiSezioneVerificaSolaioLegnoFUOCO : csiObject
    {
        /// <summary>
        /// Public copy of the type code that csiType returns.
        /// </summary>
        public const int ot_Type = csiGlobal.csiSezioneVerificaSolaioLegnoFUOCO;
        private const string catPosizione = "B) Posizione";
        private const string catSezione = "C) Sezione";
        private const string catCarichi = "D) Carichi";
        private const string catSollecitazioni = "S) Sollecitazioni";
        private const string catTensioniDeformazioni = "T) Tensioni e deformazioni";
        private const string catResistenza = "U) Resistenza";
        private const string catVerifica = "V) Verifica";
        /// <summary>
        /// Same constructor pattern as the other check types: only the index overloads run init,
        /// and the three-argument one does so only when bInit is true.
        /// </summary>
        public csiSezioneVerificaSolaioLegnoFUOCO(csiComponent component) : base(component)
        {

        }
        public csiSezioneVerificaSolaioLegnoFUOCO(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        // bInit viene utilizzato nel caso in cui i valori dell'oggetto provengano da file e non vogliamo alcun valore di default da init 
        public csiSezioneVerificaSolaioLegnoFUOCO(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        //Inizializzazione attributi ai valori di default
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }

        //Identificazione Tipo dell'oggetto
        public override string objectName() // nome stringa del tipo dell'oggetto
        {
            return "SezioneVerificaSolaioLegnoFUOCO";
        }
        public override string objectListName()		// nome stringa dell'elenco di oggetti dello stesso tipo
        {
            return "SezioniVerificaSolaiLegnoFUOCO";
        }
        public override int csiType()		// Identificativo del tipo di oggetto
        {
            return csiGlobal.csiSezioneVerificaSolaioLegnoFUOCO;
        }
        public override int getIcon(int mode)
        {
            return csiIcons.iGREEN_COL;
        }
        /// <summary>
        /// Parent is the timber floor section type, linked through Sezione against the parent's
        /// Nome.
        /// </summary>
        public override int csiParent()
        {
            return csiGlobal.csiSezioneSolaioLegno;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }
        public csiSezioneSolaioLegno getSezione()
        {
            // Matches Nome against Sezione and falls back to the current timber section, so the
            // result is null only if neither exists.
            csiSezioneSolaioLegno obj = (csiSezioneSolaioLegno)component.getObject(csiGlobal.csiSezioneSolaioLegno, "Nome", Sezione);
            if (!object.Equals(obj, null)) return obj;
            return (csiSezioneSolaioLegno)component.getCurrentObject2(csiGlobal.csiSezioneSolaioLegno);
        }
        public csiProgettoSolaioLegno getProgetto()
        {
            // The cast throws if the object found at index 1 is of another type.
            return (csiProgettoSolaioLegno)component.getObject(csiGlobal.csiProgettoSolaioLegno, 1);
        }

        /// <summary>
        /// The solver is called before the parent section is checked. If either comes back null,
        /// nothing is written and earlier values remain.
        /// </summary>
        public void fill(SolaioInLegno solaio, int t, double x, double xr, double yr)
        {
            verStruct verEC0 = solaio.getVerificaFUOCO(t, x, xr, yr);

            csiSezioneSolaioLegno sez = getSezione();
            if (verEC0 != null && sez != null)
            {
                setVar("Tratto", t);
                setVar("x", Math.Round(x, 2));
                // verEC0.sez is cast to sezStructRett, so a section object of another type throws
                // InvalidCastException here.
                setVar("Base", Math.Round(((sezStructRett)verEC0.sez).B, 2));
                setVar("H", Math.Round(((sezStructRett)verEC0.sez).H, 2));
                setVar("Q", Math.Round(solaio.getQ(t), 2));
                // M and T must be stored first: the sigma and tau lines read them back through the
                // getters, so the stresses use the values already rounded to two decimals.
                setVar("M", Math.Round(verEC0.My, 2));
                setVar("T", Math.Round(verEC0.T, 2));
                setVar("sigma", Math.Round(((sezStructRett)verEC0.sez).getSigmaMax(M), 4));
                // The maximum shear stress also depends on the parent section's Kcr.
                setVar("tau", Math.Round(((sezStructRett)verEC0.sez).getTauMax(T, sez.Kcr), 4));
                // Kmod is fixed at 1 and read back through its getter in both strength formulas.
                setVar("Kmod", 1);
                double gammaM = 1;
                // Example: fmk_tp = 24 gives fmd = 1 * 24 * 1.25 / 1 = 30, and fvk_tp = 4 gives
                // fvd = 1 * 4 * 1.25 / 1 = 5.
                double kh = 1.25;

                double ftp = getSezione().fmk_tp;
                setVar("fmd", Math.Round(Kmod * ftp * kh / gammaM, 4));

                double fvp = sez.fvk_tp;
                setVar("fvd", Math.Round(Kmod * fvp * kh / gammaM, 4));

                // Compares the stored values rounded to four decimals. Sigma 32 and tau 3 against
                // 30 and 5 give "sigma>fmd"; if only shear fails the text is " tau>fvd" with a
                // leading space; if nothing fails it is "sezione verificata".
                string ver = "";
                if (sigma > fmd)
                {
                    ver = ver + "sigma>fmd";
                }
                if (tau > fvd)
                {
                    ver = ver + " tau>fvd";
                }
                if (ver.Equals("")) ver = "sezione verificata";
                setVar("Verifica", ver);
            }
        }

        /// <summary>
        /// Hidden from the grid and read-only here; this is the key getSezione uses to find the
        /// parent.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("Sezione")]
        [Position(1, -1)]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione /* utilizzato terzo campo localId dopo zenlelixType e ID sempre 'Nome' oppure 'Localid' occupa il campo 'Lavoro' */
        {
            get { return getVarS("Sezione"); }
        }
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Tratto")]
        [System.ComponentModel.Category(catPosizione)]
        public int Tratto
        {
            get
            {
                return getVarI("Tratto");
            }
        }

        /// <summary>
        /// The abscissa within the span, as passed to fill rounded to two decimals; draw uses it as
        /// the marker coordinate.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Ascissa parziale del tratto")]
        [System.ComponentModel.Category(catPosizione)]
        public double x
        {
            get
            {
                return getVarD("x");
            }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.Description("Base della sezione di verifica")]
        [System.ComponentModel.Category(catSezione)]
        public double Base
        {
            get
            {
                return getVarD("Base");
            }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.Description("Altezza totale della sezione di verifica")]
        [System.ComponentModel.Category(catSezione)]
        public double H
        {
            get
            {
                return getVarD("H");
            }
        }

        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [System.ComponentModel.Description("Carico distribuito")]
        [System.ComponentModel.Category(catCarichi)]
        public double Q
        {
            get
            {
                return getVarD("Q");
            }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento flettente del calcolo elastico")]
        [System.ComponentModel.Category(catSollecitazioni)]
        public double M
        {
            get
            {
                return getVarD("M");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.Description("Taglio di calcolo elastico")]
        [System.ComponentModel.Category(catSollecitazioni)]
        public double T
        {
            get
            {
                return getVarD("T");
            }
        }

        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [System.ComponentModel.DisplayName("Sigma")]
        [System.ComponentModel.Description("Sigma in condizione ultima")]
        [System.ComponentModel.Category(catTensioniDeformazioni)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigma
        {
            get
            {
                return getVarD("sigma");
            }
        }

        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [System.ComponentModel.DisplayName("Tau")]
        [System.ComponentModel.Description("Tau in condizione ultima")]
        [System.ComponentModel.Category(catTensioniDeformazioni)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double tau
        {
            get
            {
                return getVarD("tau");
            }
        }

        /// <summary>
        /// Always 1 after fill, so fmd and fvd reduce to strength times kh divided by gammaM.
        /// </summary>
        [System.ComponentModel.DisplayName("Kmod")]
        [System.ComponentModel.Description("Coefficiente di modello in funzione della classe di servizio e della durata del carico")]
        [System.ComponentModel.Category(catResistenza)]
        public double Kmod
        {
            get
            {
                return getVarD("Kmod");
            }
        }

        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [System.ComponentModel.DisplayName("fmd")]
        [System.ComponentModel.Description("Resistenza di calcolo a sollecitazioni di compressione: kmod*fmk/gammaM")]
        [System.ComponentModel.Category(catResistenza)]
        public double fmd
        {
            get
            {
                return getVarD("fmd");
            }
        }

        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [System.ComponentModel.DisplayName("fvd")]
        [System.ComponentModel.Description("Resistenza di calcolo a sollecitazioni taglianti: kmod*fvk/gammaM")]
        [System.ComponentModel.Category(catResistenza)]
        public double fvd
        {
            get
            {
                return getVarD("fvd");
            }
        }

        [System.ComponentModel.Description("Verifica sigma<=fmt tau<=fvd")]
        [System.ComponentModel.Category(catVerifica)]
        public string Verifica
        {
            get
            {
                return getVarS("Verifica");
            }
        }

        /// <summary>
        /// Same drawing scheme as the other check types: drawmode 0 draws a linked circle of radius
        /// 1 at x, 1 draws nothing, and 2 draws only with child objects shown. The previous layer
        /// is restored afterwards.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject obj = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string layer1 = mode.cadView.changeLayer(getLayerName(mode));
            if (mode.drawmode == 0)
            {
                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + x.ToString("0.##"));
                mode.cadView.addCircle(x, 0, 1);
            }
            else if (mode.drawmode == 1)
            {
            }
            else if (mode.drawmode == 2 && mode.bShowChildreen)
            {
                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + ExtStrings.ToString(x,2) +
                    " M=" + ExtStrings.ToString(M, 2) + " T=" + ExtStrings.ToString(T, 2));
                // Inspection scales x by 100 before placing the circle, while definition mode uses
                // x as it is.
                mode.cadView.addCircle(x * 100, 0, 1);
            }
            mode.cadView.changeLayer(layer1);
        }
    }
}
