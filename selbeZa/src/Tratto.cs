using System;

namespace selbeZa
{
    /// <summary>
    /// Definzione oggetto Tratto
    /// </summary>
    public class Tratto
    {
        public const int  maxTratti= 10;
        public const int  maxNumFerri = 3;
        public const int  maxComb = 5;
        public const int  maxCond = 11;

        ///< remarks>
        /// COSTRUTTORE
        ///</remarks>
        public Tratto(string link, double L, double G1, double G2, double Qk, int tQk, double Qneve, double Qvento, double E,
           double H, double Hs, double Lt, double It) {
            this.link = link;
            this.L = L;
            this.G1 = G1;
            this.G2 = G2;
            this.Qk = Qk;
            this.tQk = tQk;
            this.Qneve = Qneve;
            this.Qvento = Qvento;
            this.E = E;
            this.H = H;
            this.Hs = Hs;
            this.Lt = Lt;
            this.It = It;
        }

        // Variabili pubbliche (di default a 0)
        public string link;
        public double L;
        public double G1;
        public double G2;
        public double Qk;        
        public int tQk;
        public double Qneve;
        public double Qvento;              
        public double E;
        public double H;
        public double Hs;
        public double Lt;
        public double It;
        public Profilato profilato = null;        ///< il profilato (se esiste) di collegamento ad un nodo
        public int diamTral = 0;                  ///< diametro armatura di traliccio
        public int npTral = 0;                    ///< numero di staffe di armatura del traliccio
        public double Lsx = 0;
        public double Ldx = 0;
        public double xo = 0.0;                 ///< posizione o->x (mm) dell'armatura nella trave
        public int[] fe_d = new int[maxNumFerri] ;  ///< diametro ferro (mm)
        public int[] fe_qta = new int[maxNumFerri]; ///< numero
        public double[] fe_xini = new double[maxNumFerri];
        public double[] fe_xfin = new double[maxNumFerri];
        public string[] fe_link = new string[maxNumFerri];   ///< nome aggiuntivo
        public double Fg1 = 0;   ///< forza X nel nodo derivante da G1
        public double Fg2 = 0;   ///< forza X nel nodo derivante da G2
        public double Fa = 0;    ///< forza X nel nodo derivante da assialpr
        public double xF = 0;    ///< posizione X nel nodo della forza

        public bool bTraliccio = false; ///< identifica se usare staffatura di calcolo o di traliccio
        ///< Calcoli
        public double Qmax;     ///< Valore massimo per controllo valore traliccio
        public double zmax;     ///< Ordinata massima del profilo della trave
        public double[,] M1 = new double[maxCond, 5];   ///< Momento 1 per ogni condizione di carico
        public double[,] T1 = new double[maxCond, 5];   ///< Taglio 1 per ogni condizione di carico
        public double[,] M2 = new double[maxCond, 5];   ///< Momento 2 per ogni condizione di carico
        public double[,] T2 = new double[maxCond, 5];   ///< Taglio 2 per ogni condizione di carico
        public double[,] M12 = new double[maxCond, 5];  ///< Momento 12 per ogni condizione di carico
        public double[,] Q = new double[maxCond, 5];    ///< Taglio 12 per ogni condizione di carico
        public double[,] fmax = new double[maxCond, 5];  ///< Freccia max in condizione Slu, Sleq, Sles
        public double[,] v1 = new double[maxCond, 5];   ///< fattore di riduzione inerzia a taglio per fase 1
        public double[,] fi1 = new double[maxCond, 5];  ///< fattore di riduzione inerzia a momento per fase 1
        public double[,] v2 = new double[maxCond, 5];   ///< fattore di riduzione inerzia a taglio per fase 2
        public double[,] fi2 = new double[maxCond, 5];  ///< fattore di riduzione inerzia a momento per fase 2

        ///< vettore di verifica a SLU per ogni tratto
        ///< punto iniziale/interasse/punto finale/sezione di attacco/incastro/punto fisico
        ///< punto fisico diventa uguale 7 quando il nodo è usato più di un tratto
        public int[] iVer = new int[7];

        public void setferro(int k,int qta, int d, double xini, double xend){
            fe_qta[k - 1] = qta;
            fe_d[k - 1] = d;
            fe_xini[k - 1] = xini;
            fe_xfin[k - 1] = xend;
        }

        public void setTraliccio(int d, int np)
        {
            bTraliccio = true;
            diamTral = d;
            npTral = np;
        }

        public double getG() {
            return G1+G2;
        }
        public double getQ(){
            return Qk + Qneve + Qvento;
        }
        public double getAf(int k){
            double af =  System.Math.PI * System.Math.Pow((fe_d[k - 1] / 1000.0), 2) / 4.0;
            return fe_qta[k - 1] * af;
        }
        
        public double getFeXini(int k){
            return xo + fe_xini[k - 1];
        }
        public double getFeXfin(int k){
            return xo + fe_xfin[k - 1];
        }

        public bool isFe(int k){
            return (fe_qta[k - 1] > 0 && fe_d[k - 1] > 0);
        }
    }
}
