using System;

namespace selbeZa
{
    public class csiCalcSLUSezTCAFS : csiCalcSezTCA
    {
        /// <summary>
        /// Costruttore per sezione a T
        /// </summary>
        /// <param name="component"></param>
        public csiCalcSLUSezTCAFS(csiComponent component): base(component,0)
        {
        }
        /// <summary>
        /// Costruttore per sezione a T
        /// </summary>
        /// <param name="component"></param>
        public csiCalcSLUSezTCAFS(csiComponent component, int index) : base(component,index)
        {
            init();
        }
        /// <summary>
        /// Costruttore per sezione a T
        /// </summary>
        /// <param name="component"></param>
        public csiCalcSLUSezTCAFS(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Inizializza variabili
        /// </summary>
        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Setta valori di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            Base = 30;
            Altezza = 60;
            c = 3;
            c2 = 3;
            s_ala = 20;
            s_nervatura = 20;                
        }

        /// <summary>
        /// Resituisce nome della classe
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "CalcSLUSezTCAFS";
        }
        /// <summary>
        /// Codice del csiCalc
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return 3308;
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.DisplayName("Momento applicato")]
        [System.ComponentModel.Description("Momento applicato")]
        [System.ComponentModel.Category("F) Sollecitazioni")]
        public double M
        {
            get { return getVarD("M"); }
            set { setVar("M", value); }
        }
        [SdM(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Asse neutro")]
        [System.ComponentModel.Description("Posizione asse neutro")]
        [System.ComponentModel.Category("G) Verifiche")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double xc
        {
            get
            {
                return getVarD("xc");
            }
        }
        [SdM(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.DisplayName("Momento ultimo")]
        [System.ComponentModel.Description("Momento ultimo")]
        [System.ComponentModel.Category("G) Verifiche")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Mu
        {
            get
            {
                return getVarD("Mu");
            }
        }
        [System.ComponentModel.DisplayName("Coefficiente di sicurezza")]
        [System.ComponentModel.Description("Coefficiente di sicurezza")]
        [System.ComponentModel.Category("G) Verifiche")]
        public double Ks
        {
            get
            {
                return getVarD("Ks");
            }
        }
        /// <summary>
        /// Routine di ricalcolo.
        /// Verifica a flessione allo SLU della sezione a T
        /// </summary>
        /// <param name="name"></param>
        public override bool recalc(string name)
        {
            if (name.StartsWith("@create")) return false;

            // mancano solo variabili di uscita: procedo con il calcolo
            if (Base == 0 || Altezza == 0 || s_nervatura == 0 || s_ala == 0) return false;

            var s = new sezTCA("T1",Base,Altezza,s_ala,s_nervatura);
            s.setAfTesa(Aft.area);
            s.setAfCompressa(Afc.area);
            sezStructCA.Rb_primo = fcd * 10; // Resistenza cls cm --> mm
            sezStructCA.Ra_star = fyd * 10; // Resistenza acciaio cm --> mm
            sezStructCA.Ea = Es * 10; // Modulo elastico acciaio cm --> mm
            sezStructCA.copriferro = c;
            sezStructCA.copriferro2 = c2;

            // Verifica a flessione
            try {
                if (M != 0) {
                    try { s.SLU(0, 0, M*100*100); } catch { csiActionCommand.ShowMessage(component, this, "Errore interno"); return false; }
                    setVar("xc", Math.Round(s.xcl[0],2));
                    setVar("Mu", Math.Round(s.Mu[0]/100/100,4));
                    setVar("Ks", Math.Round(s.Ks[s.ver_coeffmin],2));
                } else {
                    setVar("xc", 0.0);
                    setVar("Mu", 0.0);
                    setVar("Ks", 0.0);
                }
                
            } catch {}

            return true;
        }
    }
}
