/*
 * Sizes one bolted plate joint with fillet welds. The base class holds the actions N, T and M plus
 * four-slot arrays of demands (FvEd), resistances (FvRd) and verdicts (Ver). Slot 0 is the bolts,
 * slot 1 the plate, and slots 2 and 3 the welds. Each verifica_ method first computes the demand,
 * then the resistance, and writes "OK" or a message into Ver.
 */
using System;
using selneNor.core;

namespace selviRen
{
    /// <summary>
    /// Progetto delle unioni in acciaio
    /// metodo SLU
    /// EN1993
    /// </summary>
    public class UnioneAcciaio
    {
        public double N = 0, T = 0, M = 0;

        /// <summary>
        /// resistenze calcolate su vari caratteristiche
        /// </summary>
        public double[] FvRd = new double[4];

        /// <summary>
        /// sollecitazioni calcolate su vari caratteristiche
        /// </summary>
        public double[] FvEd = new double[4];

        public string[] Ver = new string[4];
    }

    /// <summary>
    /// Unione tra acciai con piastra 
    /// </summary>
    public class UnioneAcciaioNodoPiastra : UnioneAcciaio
    {
        /// <summary>
        /// With e = 0 and h1 = 1 as initialised, H2 is 0 and V2 is M·1000/100.
        /// </summary>
        private double e = 0, h1 = 1;
        /// <summary>
        /// numero di superfici
        /// </summary>
        public int ns = 1;

        public double alfa_prof = 135;

        public int num_bull = 3, diam_bull = 8;

        public double ftb_bull = 800;

        public double Ares_bull;

        private double H1 = 0, H2 = 0, H = 0;
        private double V1 = 0, V2 = 0, V = 0;
        private double R = 0;


        public string acciaio_piastra = "S235";
        public double ftk_piastra = 360;
        public double spess_piastra = 10;
        public double dfori_piastra = 17;
        public double len_cordone = 80;
        public double spess_gola = 10;

        public double alfa_sald = 15;
        public double fyk_sald = 360d;

        public UnioneAcciaioNodoPiastra()
        {
        }

        public void calcola_azioni_bulloni()
        {
            // Actions are scaled by 1000 and shared equally among num_bull bolts.
            H1 = N * 1000 / num_bull;
            H2 = N * 1000 * e / (h1);
            H = Math.Sqrt(Math.Pow(H1, 2) + Math.Pow(H2, 2));

            V1 = T * 1000 / num_bull;
            V2 = M * 1000 / 100 / (h1);
            V = Math.Sqrt(Math.Pow(V1, 2) + Math.Pow(V2, 2));

            // Resultant of the horizontal and vertical parts. N = 10, T = 5 and M = 0 give H1 ≈
            // 3333, V1 ≈ 1667 and R ≈ 3727.
            R = Math.Sqrt(Math.Pow(H, 2) + Math.Pow(V, 2));

            // Divided by the number of shear surfaces ns.
            FvEd[0] = R / ns;
        }

        public void calcola_azioni_piastra()
        {
            calcola_azioni_bulloni();
            // Reruns the bolt calculation and keeps the undivided R for bearing on the plate.
            FvEd[1] = R;
        }

        public void calcola_azioni_cordone()
        {
            double alfa = alfa_sald * Math.PI / 180;
            // Both stresses use twice the throw area, 2·10·80 = 1600 with the defaults.
            double tau_to = (N * 1000 * Math.Sin(alfa) + T * 1000 * Math.Cos(alfa)) / (2 * spess_gola * len_cordone);
            double tau_tp = (N * 1000 * Math.Cos(alfa) - T * 1000 * Math.Sin(alfa)) / (2 * spess_gola * len_cordone);

            FvEd[2] = tau_to;
            FvEd[3] = tau_tp;
        }

        public void calcola_resistenza_bulloni()
        {
            Ares_bull = Math.PI * Math.Pow(diam_bull, 2) / 4;
            // Defaults: area π·64/4 ≈ 50.27, so 0.5·800·50.27/1.25 ≈ 16085.
            FvRd[0] = 0.5 * ftb_bull * Ares_bull / 1.25;
        }

        public void calcola_resistenza_piastra()
        {
            double alfa1 = 1;
            double alfa2 = 1;
            // Defaults: 360·17·10/1.25 = 48960.
            FvRd[1] = alfa1 * alfa2 * ftk_piastra * dfori_piastra * spess_piastra / 1.25;
        }

        public void calcola_resistenza_cordone()
        {
            double betaw1 = 0.85;
            double betaw2 = 1;
            FvRd[2] = betaw1 * fyk_sald;
            FvRd[3] = betaw2 * fyk_sald;
        }

        public void verifica_bulloni()
        {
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

        public void verifica_saldatura()
        {
            calcola_azioni_cordone();
            calcola_resistenza_cordone();
            // The combined stress is compared with 0.85·fyk_sald, and |to| alone with the full
            // fyk_sald.
            double f1=Math.Sqrt(Math.Pow(FvEd[2],2)+Math.Pow(FvEd[3],2));
            double f2=Math.Abs(FvEd[2]);

            if (FvRd[2] >= f1)
                Ver[2] = "OK";
            else
                Ver[2] = "(to^2+tp^2)1/2 < beta1 x Fyk";

            if (FvRd[3] >= f2)
                Ver[3] = "OK";
            else
                Ver[3] = "|to| < beta2 x Fyk";
        }
    }
}
