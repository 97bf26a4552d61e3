using System;

namespace selbeZa
{
    /// <summary>
    /// Calcoli per gli scarichi delle acque meteoriche (UNI EN 12056-3): capacità di gronde,
    /// pluviali e bocche di efflusso. Dimensioni in mm, portate in l/s.
    /// </summary>
    public class libf_QMeteoriche
    {
        /// <summary>
        /// Capacità di una gronda trapezia o rettangolare
        /// </summary>
        /// <param name="W">Altezza d'acqua mm</param>
        /// <param name="T">Larghezza al pelo libero mm</param>
        /// <param name="S">Larghezza al fondo mm</param>
        /// <param name="L">Lunghezza mm (0 = gronda corta)</param>
        /// <param name="pendenza">Pendenza %</param>
        /// <returns>l/s</returns>
        public static double calcQmaxGrondaTrap(double W, double T, double S, double L, double pendenza)
        {
            double A = W * (T + S) / 2.0;
            double P = S + 2.0 * Math.Sqrt(W * W + Math.Pow((T - S) / 2.0, 2.0));
            double Qn = 0.9 * 3.48e-5 * Math.Pow(A, 1.25);
            return calcQmaxGronda(Qn, A, P, W, L, pendenza);
        }

        /// <summary>
        /// Capacità di una gronda semicircolare (segmento circolare di corda T e freccia W)
        /// </summary>
        /// <param name="W">Altezza d'acqua mm</param>
        /// <param name="T">Larghezza al pelo libero mm</param>
        /// <param name="S">Larghezza al fondo mm (non usata)</param>
        /// <param name="L">Lunghezza mm (0 = gronda corta)</param>
        /// <param name="pendenza">Pendenza %</param>
        /// <returns>l/s</returns>
        public static double calcQmaxGrondaCirc(double W, double T, double S, double L, double pendenza)
        {
            if (W <= 0 || T <= 0) return 0;
            double r = (T * T / 4.0 + W * W) / (2.0 * W);
            double theta = 2.0 * Math.Acos((r - W) / r);     // angolo al centro bagnato
            double A = r * r * (theta - Math.Sin(theta)) / 2.0;
            double P = r * theta;
            double Qn = 0.9 * 2.78e-5 * Math.Pow(A, 1.25);
            return calcQmaxGronda(Qn, A, P, W, L, pendenza);
        }

        // fattore di riduzione per gronde lunghe in funzione di L/W
        private static readonly double[] _LW = { 50, 75, 100, 125, 150, 175, 200, 225, 250, 275, 300, 325, 350, 375, 400, 425, 450, 475, 500 };
        private static readonly double[] _FL = { 1.00, 0.97, 0.93, 0.90, 0.86, 0.83, 0.80, 0.78, 0.75, 0.73, 0.70, 0.68, 0.65, 0.63, 0.60, 0.58, 0.56, 0.54, 0.52 };

        /// <summary>
        /// Gronda corta (L &lt;= 50 W): capacità nominale; gronda lunga: ridotta con il fattore F_L;
        /// con pendenza oltre 0.3% vale la maggiore fra questa e la portata di moto uniforme
        /// (Gauckler-Strickler, Ks = 80)
        /// </summary>
        private static double calcQmaxGronda(double Qn, double A, double P, double W, double L, double pendenza)
        {
            if (W <= 0 || A <= 0) return 0;
            double Q = Qn;
            double lw = L / W;
            if (lw > _LW[0])
            {
                double FL = _FL[_FL.Length - 1];
                for (int i = 1; i < _LW.Length; i++)
                    if (lw <= _LW[i])
                    {
                        FL = _FL[i - 1] + (_FL[i] - _FL[i - 1]) * (lw - _LW[i - 1]) / (_LW[i] - _LW[i - 1]);
                        break;
                    }
                Q = Qn * FL;
            }
            if (pendenza > 0.3 && P > 0)
            {
                double Am = A / 1e6;
                double R = Am / (P / 1000.0);
                double Qu = 80.0 * Am * Math.Pow(R, 2.0 / 3.0) * Math.Sqrt(pendenza / 100.0) * 1000.0;
                Q = Math.Max(Q, Qu);
            }
            return Q;
        }

        /// <summary>
        /// Capacità di un pluviale (formula di Wyly-Eaton)
        /// </summary>
        /// <param name="di">Diametro interno mm</param>
        /// <param name="f">Grado di riempimento (es. 0.33 = 1/3 della sezione)</param>
        /// <param name="kb">Scabrezza mm</param>
        /// <returns>l/s</returns>
        public static double calcQmaxPluviale(double di, double f, double kb)
        {
            if (di <= 0 || f <= 0 || kb <= 0) return 0;
            return 2.5e-4 * Math.Pow(kb, -1.0 / 6.0) * Math.Pow(di, 8.0 / 3.0) * Math.Pow(f, 5.0 / 3.0);
        }

        /// <summary>
        /// Capacità della bocca di efflusso di una gronda: a stramazzo per battente fino a metà
        /// diametro, a luce sotto battente oltre. Il battente è l'altezza media della sezione
        /// della gronda (area / larghezza al pelo libero).
        /// </summary>
        /// <param name="k">Coefficiente di scarico (0.5 con filtro, 1.0 scarico libero)</param>
        /// <param name="D">Diametro della bocca mm</param>
        /// <param name="h">Altezza d'acqua nella gronda mm</param>
        /// <param name="b">Larghezza al pelo libero mm</param>
        /// <param name="s">Larghezza al fondo mm</param>
        /// <returns>l/s</returns>
        public static double calcQmaxBoccaEfflusso(double k, double D, double h, double b, double s)
        {
            if (D <= 0 || h <= 0 || b <= 0) return 0;
            double hm = h * (b + s) / (2.0 * b);
            if (hm <= D / 2.0) return k * D * Math.Pow(hm, 1.5) / 7500.0;
            return k * D * D * Math.Sqrt(hm) / 15000.0;
        }
    }
}
