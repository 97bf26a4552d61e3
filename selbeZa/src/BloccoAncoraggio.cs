using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Spinte elementari ****
    /// 1)calcolo della spinta dinamica
    /// 2)calcolo della spinta del terrono
    /// </summary>
    public class BloccoAncoraggio
    {
        public double L;   // larghezza in pianta [m]
        public double L1;  // larghezza nella parte sospesa [m]
        public double h1;  // larghezza nella parte sospesa [m]
        public double h;   // altezza del blocco [m]
 
        public double Lmin;  // larghezza min nella parte a gravità
        public double Lmax;  // larghezza nella parte a gravità
        public double Lint;  // larghezza intermedio tra Lmin e Lmax
        public double hi;    // altezza inferiore nella parte a gravitá
        public double hs;    // altezza superiore nella parte a gravitá
        public double Si;    // spessore inferiore nella parte a gravitá
        public double Ss;    // spessore superiore nella parte a gravitá    
        public double diametro; // idicazione per blocchi circolari con tubo


        //** Costanti  
        public static double gamma_cls = 22;
        public static double gamma_t = 18;

        public BloccoAncoraggio(double L)
        {
            this.L = L;
            this.L1 = getDefaultL1(L);
            this.h1 = getDefaulth1(L);
            this.h = getDefaulth(L);
        }

        public double getVolume()
        {
            double Volume = ((L + L1) / 2) * (h1) * (h);
            return Volume;
        }

        public double getPeso()
        {
            double Peso = getVolume() * gamma_cls;
            return Peso;
        }

        /// <summary>
        /// Restituisce calcolo volume blocco di ancoraggio
        /// k=1) porzione di blocco sospesa
        /// k=2) porzione di blocco appoggiata
        /// k=3) volume totale
        /// </summary>
        /// <param name="k"></param>
        /// <returns></returns>
        public double getVolumeBlocco(int k)
        {
            double A1 = (Lmax + Lmin) * hi / 2;
            double A2 = (Lmax + Lint) * hs / 2;
            double V2 = A1 * Si;
            double V1 = A2 * (Ss + diametro / 1000);

            if (k == 1)
                return V1;
            else if (k == 2)
                return V2;
            else
                return V1 + V2;
        }

        /// <summary>
        /// Restitusce l'altezza del blocco
        /// </summary>
        /// <returns></returns>
        public double getHBlocco()
        {
            double H = Ss + diametro / 1000 + Si;
            return H;
        }

        /// <summary>
        /// Spinta Passiva
        /// </summary>
        /// <param name="r">Quota falda</param>
        public double calcSpintaPassiva(double H, double Kp, double r, double coesione)
        {
            double Spinta = 0;
            Spinta = 0.5 * gamma_t * (Math.Pow(H, 2) - Math.Pow(r, 2)) * Lmax * Kp + 2 * coesione * (H - r) * Lmax * Math.Sqrt(Kp);
            return Spinta;
        }

        public double calcMStab(double H, double Sp)
        {
            double Ms = 0;
            double V1 = getVolumeBlocco(1) * gamma_cls;
            double V2 = getVolumeBlocco(2) * gamma_cls;
            double y1 = hs / 3 * (Lmax + 2 * Lint) / (Lmax + Lint);
            double y2 = hi / 3 * (Lmax + 2 * Lmin) / (Lmax + Lmin);
            Ms = Sp * H / 3 + V1 * y1 + V2 * y2;
            return Ms;
        }

        /// <summary>
        /// Calcl materiale occorrente per gli ancoraggi
        /// </summary>
        /// <param name="Lini">larghezza iniziale</param>
        /// <param name="Lend">larghezza finale</param>
        /// <param name="Lstep">incremento</param>
        /// <returns></returns>
        public static BloccoAncoraggio[] getBlocks(double Lini, double Lend, double Lstep)
        {
            List<BloccoAncoraggio> listBlocchi = new List<BloccoAncoraggio>();
            for (decimal L = (decimal)Lini; L <= (decimal)Lend; L += (decimal)Lstep)
            {
                listBlocchi.Add(new BloccoAncoraggio((double)L));
            }
            return listBlocchi.ToArray();
        }

        /// <summary>
        /// Calcola la spinta in corrispondenza di una diramazione (T)
        /// </summary>
        /// <param name="De">Diametro esterno D</param>
        /// <param name="p">Pressione in bar</param>
        /// <returns></returns>
        public static double calcSpintaDiramazione(double De, double p)
        {
            double D = De / 1000;
            double S = p * 100 * Math.PI * Math.Pow(D, 2) / 4;
            return S;
        }

        /// <summary>
        ///   /// Calcola la spinta in corrispondenza di un cambio di diametro
        /// </summary>
        /// <param name="De">Diametro esterno D</param>
        /// <param name="De2">Diametro esterno D2 secondario </param>
        /// <param name="p">Pressione in bar</param>
        /// <returns></returns>
        public static double calcSpintaCambioDiametro(double De, double De2, double p)
        {
            double D = De / 1000;
            double D2 = De2 / 1000;
            double S = p * 100 * Math.PI * (Math.Pow(D, 2) - Math.Pow(D2, 2)) / 4;
            return S;
        }

        /// <summary>
        /// Calcola la Spinta in corrispondenza di una curva piana
        /// </summary>
        /// <param name="De">Diametro esterno D</param>
        /// <param name="p">Pressione in bar</param>
        /// <param name="angle">Angolo solido di curva in gradi sessggesimali </param>
        /// <returns></returns>
        public static double calcSpintaCurvaPlanimetrica(double De, double p, double angle)
        {
            double D = De / 1000;
            double S = Math.PI * Math.Pow(D, 2) / 4;
            double a = angle * Math.PI / 180;
            return 2 * p*100 * S * Math.Sin(a / 2);
        }

        /// <summary>
        ///  Calcolo della lunghezza di un ancraggio a parallelepipedo per una fondazione diretta
        ///  rispetto alla pressione sul terreno, data la larghezza 
        /// </summary>
        /// <param name="W"></param>
        /// <param name="Hposa"></param>
        /// <returns></returns>
        public static double getLunghezzaBloccoRettangolare(double W, double Hposa)
        {
            double h = 0.5;
            double hi = Hposa - h;
            if (hi <= 0)
                return 0;

            double L = Math.Sqrt(1.25 * W / hi);
            return L;
        }

        public static double getDefaultL1(double L)
        {
            return 0.4 * L;
        }
        public static double getDefaulth(double L)
        {
            return 0.6 * L;
        }
        public static double getDefaulth1(double L)
        {
            return 0.8 * L;
        }

        /// <summary>
        /// Calcolo spinta laterale del blocco con il metodo di Rankine
        /// </summary>
        /// <param name="H">Totale terreno sopra il blocco di ancoraggio m</param>
        /// <param name="L">Larghezza blocco di ancoraggio</param>
        /// <param name="phi">Angolo di attrito terreno</param>
        /// <param name="ps">Peso specifico del terreno kN/mc</param>
        /// <returns></returns>
        public static double calcSpintaRankine(double H, double H1, double L, double phi, double ps, double c)
        {
            double Spinta = 0;
            double h = H - H1;
            double A = H * H - H1 * H1;
            double alfa = (45 + phi / 2) * Math.PI / 180;
            double Tg2alfa = Math.Pow(Math.Tan(alfa), 2);
            Spinta = 0.5 * ps * A * L * Tg2alfa + 2 * c * h * L * Math.Sqrt(Tg2alfa);
            return Spinta;
        }

        /// <summary>
        /// Calcola la reazione del blocco
        /// </summary>
        /// <param name="W">Peso del blocco</param>
        /// <param name="f">Coefficiente di attrito</param>
        /// <param name="ns">COefficiente di sicurezza</param>
        /// <returns></returns>
        public static double calcReazioneBloccoGravità(double W, double f, double ns)
        {
            double R = W * f / ns;
            return R;
        }

        /// <summary>
        /// Calcola la tensione sul terreno di un blocco a gravità
        /// </summary>
        /// <param name="R">Reazione alla base</param>
        /// <param name="L1">larghezza del blocco</param>
        /// <param name="De">dimensioni in profondità del blocco</param>
        public static double calcSigmaClsBloccoGravità(double R, double L1,  double De)
        {
            double sigma = R  / (L1 * De);
            return sigma;
        }

        /// <summary>
        /// Calcolo della tensione del terreno sotto al blocco
        /// </summary>
        /// <param name="R">Reazione della base del blocco</param>
        /// <param name="L">Larghezza del blocco</param>
        /// <param name="h1">altezza del blocco</param>
        /// <param name="W">Peso del blocco</param>
        /// <returns></returns>
        public static double[] calcSigmaTerrenoBloccoGravità(double R, double L, double h1,double W)
        {
            double V = W;
            double A = h1 * L;
            double ex = R / V;
            double sigma1 = V /A * (1 - 6 * ex/h1);
            double sigma2 = V / A  * (1 + 6 * ex / h1);
            return new double[] { sigma1, sigma2 };
        }

    }
}
