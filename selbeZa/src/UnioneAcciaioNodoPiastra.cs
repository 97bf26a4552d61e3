/*
 * Checks a bolted plate joint and its fillet weld against the loads N, T and M inherited from
 * UnioneAcciaio, writing "OK" or a failure text into slot 0 (bolts), 1 (plate) or 2–3 (weld) of
 * Ver. Each verifica_ method first runs its own action and resistance calculation, so the checks
 * can be called in any order. N and T are multiplied by 1000 before use, and M by 1000/100.
 */
using System;

namespace selbeZa
{
    public class UnioneAcciaioNodoPiastra: UnioneAcciaio
    {
        //dati
        double e = 0;
        double h1 = 1;
        public int ns = 1;      //num di piani di scorrimento bulloni
        public double alfa_prof = 135;

        //bulloni
        public int num_bull = 3;
        public int diam_bull = 8;
        public double ftb_bull = 800;

        //azioni agenti
        double H1 = 0, H2 = 0, H = 0;
        double V1 = 0, V2 = 0, V = 0;
        double R = 0;

        //piastra
        public string acciaio_piastra = "S235";
        public double ftk_piastra = 360;
        public double spess_piastra = 10;
        public double dfori_piastra = 17;

        //cordone saldatura
        public double len_cordone = 80;
        public double spess_gola = 10;
        public double alfa_sald = 15;
        public double fyk_sald = 360;

		public double Ares_bull;

        /// <summary>
        /// Splits N and T evenly over num_bull and adds the moment parts divided by the lever h1,
        /// then sums the two directions as vectors and divides by ns. Example: T=3, N=M=0,
        /// num_bull=3, ns=1 gives V1=1000, R=1000, FvEd[0]=1000.
        /// </summary>
        public void calcola_azioni_bulloni()
        {
            H1 = N * 1000 / num_bull;
            H2 = (N * 1000 * e) / h1;
            H = Math.Sqrt(Math.Pow(H1, 2) + Math.Pow(H2, 2));

            V1 = T * 1000 / num_bull;
            V2 = (M * 1000 / 100) / h1;
            V = Math.Sqrt(Math.Pow(V1, 2) + Math.Pow(V2, 2));

            R = Math.Sqrt(Math.Pow(H, 2) + Math.Pow(V, 2));

            FvEd[0] = R / ns;
        }

        /// <summary>
        /// Bearing on the plate takes the full resultant R, not divided by ns; R is refreshed by
        /// the bolt calculation first.
        /// </summary>
        public void calcola_azioni_piastra()
        {
            calcola_azioni_bulloni();
            FvEd[1] = R;
        }

        /// <summary>
        /// alfa_sald is in degrees. The forces are projected and divided by the throat area of two
        /// cords. Example: N=1, T=0, alfa 15°, gola 10, length 80 gives to≈258.8/1600≈0.162 and
        /// tp≈965.9/1600≈0.604.
        /// </summary>
        public void calcola_azioni_cordone()
        {
            double alfa = (alfa_sald * Math.PI) / 180;
            double to = (N * 1000 * Math.Sin(alfa) + T * 1000 * Math.Cos(alfa)) / (2 * spess_gola * len_cordone);
            double tp = (N * 1000 * Math.Cos(alfa) - T * 1000 * Math.Sin(alfa)) / (2 * spess_gola * len_cordone);

            FvEd[2] = to;
            FvEd[3] = tp;
        }

       
        public void calcola_resistenza_bulloni()
        {
            //FvRd = 0.5 * fub * Ares / YMb
            //Fvrd_bullone= 0.5*fub*Ares_bull/m2       (fub=ftb)

            Ares_bull = Math.PI * Math.Pow(diam_bull, 2) / 4;
            // With diameter 8: Ares≈50.27 and FvRd≈0.5·800·50.27/1.25≈16085.
            FvRd[0] = 0.5 * ftb_bull * Ares_bull / 1.25f;

        }
        public void calcola_resistenza_piastra()
  		{
            //GAMMAm2=0.90/GAMMAm=1,25
			double K1 = 1;
			double Ktheta = 1;
			// With the defaults: 1·1·360·17·10/1.25 = 48960.
			FvRd[1] = K1 * Ktheta * ftk_piastra * dfori_piastra * spess_piastra / 1.25f;
        }
        public void calcola_resistenza_cordone()
        {
            double beta1 = 0.85;
            double beta2 = 1;

            FvRd[2] = beta1 * fyk_sald;
            FvRd[3] = beta2 * fyk_sald;

        }
        
        public void verifica_bulloni() {
            calcola_azioni_bulloni();
            calcola_resistenza_bulloni();
            if (FvRd[0] >= FvEd[0])
                Ver[0] = "OK";
            else
                Ver[0] = "Rd<Ed";
        }

        public void verifica_piastra()
        {
            calcola_azioni_piastra();
            calcola_resistenza_piastra();
            if (FvRd[1] >= FvEd[1])
                Ver[1] = "OK";
            else
                Ver[1] = "Rd<Ed";
        }

        /// <summary>
        /// The combined stress (to²+tp²)^½ is checked against beta1·fyk, and |to| against
        /// beta2·fyk.
        /// </summary>
        public void verifica_saldatura()
        {
            calcola_azioni_cordone();
            calcola_resistenza_cordone();

            double to_tp = Math.Sqrt(Math.Pow(FvEd[2],2) + Math.Pow(FvEd[3],2));
            double to = Math.Abs(FvEd[2]);

            if (FvRd[2] >= to_tp)
                Ver[2] = "OK";
            else
                Ver[2] = "(to^2+tp^2)1/2 < beta1 x Fyk";
            if (FvRd[3] >= to)
                Ver[3] = "OK";
            else
                Ver[3] = "|to| < beta2 x Fyk";

        }
    }
}
