using System;
using selneNor;
using selneNor.core;
using System.Windows.Forms;
using System.ComponentModel;

namespace selneNor
{
    public class csiSezioneVerificaSolaioLCSLE : csiObject
    {
        private const string catPosizione = "B) Posizione";
        private const string catSezione = "C) Sezione";
        private const string catVerificaTensioni = "V.1) Verifica alle punte tensionali";
        private const string catVerificaFessurazione = "V.2) Verifica alla fessurazione";
        private const string catVerificaDeformazione = "V.3) Verifica alla deformazione";
        public csiSezioneVerificaSolaioLCSLE(csiComponent component) : base(component)
        {
        }
        public csiSezioneVerificaSolaioLCSLE(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiSezioneVerificaSolaioLCSLE(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// Imposta i valori di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Inizializza le variabili interne
        /// </summary>
        public override void init()
        {
            base.init();
        }
        /// <summary>
        /// torna il nome dell'oggetto
        /// </summary>
        /// <returns>nome dell'oggetto</returns>
        public override string objectName()
        {
            return "SezioneVerificaSolaioLCSLE";
        }
        /// <summary>
        /// torna il nome della lista dell'oggetto
        /// </summary>
        /// <returns>lista dell'oggetto</returns>
        public override string objectListName()
        {
            return "SezioniVerificaSolaiLCSLE";
        }
        /// <summary>
        /// Torna il tipo csi dell'oggetto
        /// </summary>
        /// <returns>tipo csi</returns>
        public override int csiType()
        {
            return 532;
        }
        /// <summary>
        /// Torna l'icona dell'oggetto in funzione del modo
        /// </summary>
        /// <param name="mode">modo</param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return 1103;
        }
        /// <summary>
        /// Torna il tipo csi del parent
        /// </summary>
        /// <returns>tipo csi</returns>
        public override int csiParent()
        {
            return 439;
        }
        /// <summary>
        /// Torna il nome dell'oggetto e della variabile type di riferimento nel parent
        /// </summary>
        /// <returns>Lista di coppie nome oggetto-campo type</returns>
        public override string[] csiParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }
        /// <summary>
        /// Torna la sezione padre:
        /// -ricerca della sezione secondo il nome;
        /// -se non trovato, torna la sezione corrente
        /// </summary>
        /// <returns>oggetto csiSezioneSolaioLC</returns>
        public csiSezioneSolaioLC getSezione()
        {
            csiSezioneSolaioLC sez = (csiSezioneSolaioLC)component.getObject(439, "Nome", Sezione);
            if (!System.Object.Equals(sez, null)) return sez;
            else return (csiSezioneSolaioLC)component.getCurrentObject2(439);
        }
        /// <summary>
        /// Riempie l'oggetto con i dati di verifica allo SLE
        /// </summary>
        /// <param name="solaio">oggetto solaio</param>
        /// <param name="t">n. tratto</param>
        /// <param name="x">x all'interno del tratto</param>
        public void fill(selviRen.SolaioLC solaio, int t, double x)
        {
            double sc_q = solaio.Cls.get("sc_qp", 9.34);
            double sc_r = solaio.Cls.get("sc_rara", 12.45);
            double sf_r = 0.8 * solaio.Acciaio.get("fyk", 450);
            double wK_qp = solaio.WlimFessurazione(0);
            double wK_f = solaio.WlimFessurazione(1);

            selviRen.verStructCA[] v = solaio.getVerificaSLE(t, x);
            if (!System.Object.Equals(v, null))
            {
                this.Tratto = t;
                this.x = Math.Round(x, 2);

                //tensioni per la condizione di esercizio QP:
                //momento di esercizio
                this.Me_qp = Math.Round(v[0].getMy(uSdM.kNm), 2);
                //tensione nel calcestruzzo e verifica
                this.sc_qp = Math.Round(v[0].getSigmaC() / 10, 2);
                this.sf_qp = Math.Round(v[0].getSigmaF() / 10, 2);
                if (sc_qp <= sc_q && sf_qp <= sf_r) Ver_qp = "SI"; else Ver_qp = "NO";

                //tensioni per la condizione di esercizio Rara:
                //momento di esercizio
                this.Me_rara = Math.Round(v[2].getMy(uSdM.kNm), 2);
                //tensione nel calcestruzzo e verifica
                this.sc_rara = Math.Round(v[2].getSigmaC() / 10, 2);
                this.sf_rara = Math.Round(v[2].getSigmaF() / 10, 2);
                if (sc_rara <= sc_r && sf_rara <= sf_r) Ver_rara = "SI"; else Ver_rara = "NO";

                //per la verifica alla fessurazione utilizzo la distanza dalla superficie del ferro della sola metà (Dm)
                double dm = 0;
                if (solaio.isSezSup(t, x)) dm = Math.Round(solaio.getDmFerroSup(t, x), 2);
                else dm = Math.Round(solaio.getDmFerroInf(t, x), 2);

                //wk per la condizione di esercizio QP:
                //interasse delle fessura
                this.srm_qp = Math.Round(v[0].getSrm(dm), 3);
                //ampiezza delle fessura
                this.wk_qp = Math.Round(v[0].getWk(dm), 3);
                //verifica delle fessure
                if (wk_qp <= wK_qp) Ver_fess_qp = "SI"; else Ver_fess_qp = "NO";

                //wk per la condizione di esercizio Frequente:
                //momento di esercizio
                this.Me_freq = Math.Round(v[1].getMy(uSdM.kNm), 2);
                //interasse delle fessura
                this.srm_f = Math.Round(v[1].getSrm(dm), 3);
                //ampiezza delle fessura
                this.wk_f = Math.Round(v[1].getWk(dm), 3);
                //verifica delle fessure
                if (wk_f <= wK_f) Ver_fess_f = "SI"; else Ver_fess_f = "NO";

                //verifica alla deformazione usando la freccia quasi permanente
                this.f_qp = Math.Round(solaio.getFreccia(t, x, selviRen.tCombinazione.qpermanente) * 10, 2);
                this.flim_qp = Math.Round(solaio.getFlim(t), 0);
                if (f_qp <= flim_qp) Ver_def = "SI"; else Ver_def = "NO";
            }
        }

        #region Variabili interne
        /// <summary>
        /// Richiama la sezione di appartenenza tramite type
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("Sezione")]
        [Position(1, -1)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Sezione.Nome")]
        public string Sezione
        {
            get { return getVarS("Sezione"); }
            set { setVar("Sezione", value); }
        }

        // ***
        // *** Posizione
        // ***
        /// <summary>
        /// Numero del tratto
        /// </summary>
        [SdM(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Tratto")]
        [System.ComponentModel.Category(catPosizione)]
        public int Tratto
        {
            get { return getVarI("Tratto"); }
            set { setVar("Tratto", value); }
        }
        /// <summary>
        /// Ascissa del tratto
        /// </summary>
        [SdM(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Ascissa del tratto")]
        [System.ComponentModel.Category(catPosizione)]
        public double x
        {
            get { return getVarD("x"); }
            set { setVar("x", value); }
        }


        /// <summary>
        /// Momento di esercizio in condizione rara
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Me rara")]
        [System.ComponentModel.Description("Momento di esercizio in condizione rara")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public double Me_rara
        {
            get { return getVarD("Me_rara"); }
            set { setVar("Me_rara", value); }
        }
        /// <summary>
        /// Tensione sigmac in condizione rara.
        /// </summary>
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Sigmac rara")]
        [System.ComponentModel.Description("Sigmac in condizione rara")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public double sc_rara
        {
            get { return getVarD("sc_rara"); }
            set { setVar("sc_rara", value); }
        }
        /// <summary>
        /// Tensione sigmaf in condizione rara.
        /// </summary>
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Sigmaf rara")]
        [System.ComponentModel.Description("Sigmaf in condizione rara")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public double sf_rara
        {
            get { return getVarD("sf_rara"); }
            set { setVar("sf_rara", value); }
        }
        /// <summary>
        /// Verifica alle punte tensionali in condizione rara.
        /// </summary>
        [DisplayName("Verifica rara")]
        [System.ComponentModel.Description("Verifica in condizione rara")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public string Ver_rara
        {
            get { return getVarS("Ver_rara"); }
            set { setVar("Ver_rara", value); }
        }


        /// <summary>
        /// Momento di esercizio in condizione quasi permanente
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Me quasi permanente")]
        [System.ComponentModel.Description("Momento di esercizio in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public double Me_qp
        {
            get { return getVarD("Me_qp"); }
            set { setVar("Me_qp", value); }
        }
        /// <summary>
        /// Tensione sigmac in condizione quasi permanente.
        /// </summary>
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Sigmac quasi permanente")]
        [System.ComponentModel.Description("Sigmac in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public double sc_qp
        {
            get { return getVarD("sc_qp"); }
            set { setVar("sc_qp", value); }
        }
        /// <summary>
        /// Tensione sigmaf in condizione quasi permanente.
        /// </summary>
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Sigmaf quasi permanente")]
        [System.ComponentModel.Description("Sigmaf in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public double sf_qp
        {
            get { return getVarD("sf_qp"); }
            set { setVar("sf_qp", value); }
        }
        /// <summary>
        /// Verifica alle punte tensionali in condizione quasi permanente.
        /// </summary>
        [DisplayName("Verifica quasi permanente")]
        [System.ComponentModel.Description("Verifica in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaTensioni)]
        public string Ver_qp
        {
            get { return getVarS("Ver_qp"); }
            set { setVar("Ver_qp", value); }
        }


        /// <summary>
        /// Interasse tra le fessure in condizione quasi permanente.
        /// </summary>
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("srm quasi permanente")]
        [System.ComponentModel.Description("Intervallo tra le fessure in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        public double srm_qp
        {
            get { return getVarD("srm_qp"); }
            set { setVar("srm_qp", value); }
        }
        /// <summary>
        /// Ampiezza delle fessure in condizione quasi permanente.
        /// </summary>
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("wk quasi permanente")]
        [System.ComponentModel.Description("Ampiezza delle fessure in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        public double wk_qp
        {
            get { return getVarD("wk_qp"); }
            set { setVar("wk_qp", value); }
        }
        /// <summary>
        /// Verifica alla fessurazione in condizione quasi permanente.
        /// </summary>
        [DisplayName("Verifica")]
        [System.ComponentModel.Description("Verifica alla fessurazione in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        public string Ver_fess_qp
        {
            get { return getVarS("Ver_fess_qp"); }
            set { setVar("Ver_fess_qp", value); }
        }


        /// <summary>
        /// Momento di esercizio in condizione frequente
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Me frequente")]
        [System.ComponentModel.Description("Momento di esercizio in condizione frequente")]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        public double Me_freq
        {
            get { return getVarD("Me_freq"); }
            set { setVar("Me_freq", value); }
        }
        /// <summary>
        /// Interasse tra le fessure in condizione frequente
        /// </summary>
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("srm frequente")]
        [System.ComponentModel.Description("Intervallo tra le fessure in condizione frequente")]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        public double srm_f
        {
            get { return getVarD("srm_f"); }
            set { setVar("srm_f", value); }
        }
        /// <summary>
        /// Ampiezza delle fessure in condizione frequente
        /// </summary>
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("wk frequente")]
        [System.ComponentModel.Description("ampiezza delle fessure in condizione frequente")]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        public double wk_f
        {
            get { return getVarD("wk_f"); }
            set { setVar("wk_f", value); }
        }
        /// <summary>
        /// Verifica alla fessurazione in condizione frequente.
        /// </summary>
        [DisplayName("Verifica")]
        [System.ComponentModel.Description("Verifica alla fessurazione in condizione frequente")]
        [System.ComponentModel.Category(catVerificaFessurazione)]
        public string Ver_fess_f
        {
            get { return getVarS("Ver_fess_f"); }
            set { setVar("Ver_fess_f", value); }
        }


        /// <summary>
        /// frecce quasi permanente
        /// </summary>
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("freccia quasi permanente")]
        [System.ComponentModel.Description("freccia massima in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaDeformazione)]
        public double f_qp
        {
            get { return getVarD("f_qp"); }
            set { setVar("f_qp", value); }
        }
        /// <summary>
        /// freccia limite
        /// </summary>
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("freccia limite")]
        [System.ComponentModel.Description("freccia massima in condizione quasi permanente")]
        [System.ComponentModel.Category(catVerificaDeformazione)]
        public double flim_qp
        {
            get { return getVarD("flim_qp"); }
            set { setVar("flim_qp", value); }
        }
        /// <summary>
        /// Verifica alla deformazione.
        /// </summary>
        [DisplayName("Verifica")]
        [System.ComponentModel.Description("Verifica alla deformazione")]
        [System.ComponentModel.Category(catVerificaDeformazione)]
        public string Ver_def
        {
            get { return getVarS("Ver_def"); }
            set { setVar("Ver_def", value); }
        }
        #endregion

        /// <summary>
        /// Disegna l'oggetto con la modalità di view aperta
        /// </summary>
        /// <param name="mode">modalità di view</param>

        public override void draw(csiDrawMode mode)
        {
            csiObject parent = component.getDrawObject(mode.cadView);
            // imposto il layer per poter disegnare
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
            string prevLayer = mode.cadView.changeLayer(objectName());
            if (mode.drawmode == 0)
            {
                mode.cadView.setLink(csiType(), ID);
                mode.cadView.setTooltip("X=" + this.x.ToString("0.##"));
                mode.cadView.addCircle(x, 0, 1);
            }
            else if (mode.drawmode == 1)
            {
            }
            else if (mode.drawmode == 2 && mode.bShowChildreen)
            {
            }
            mode.cadView.changeLayer(prevLayer);
        }


        class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                return null;
            }
        }

    }
}
