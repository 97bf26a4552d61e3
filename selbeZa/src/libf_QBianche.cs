using System;

namespace selbeZa
{
    /// <summary>
    /// Calcoli per le reti di acqua fredda e calda (adduzione idrica, antincendio, gas):
    /// unità di carico degli apparecchi, portate di progetto, velocità, diametri e perdite di carico.
    /// Unità di carico secondo UNI EN 806-3 (1 UC = 0.1 l/s).
    /// </summary>
    public class libf_QBianche
    {
        /// <summary>
        /// Unità di carico dell'apparecchio sanitario
        /// </summary>
        /// <param name="Tipo">Tipo di apparecchio ("WC 6lt", "Lavabo", "Doccia", ...)</param>
        /// <param name="acqua">0 = acqua fredda, 1 = acqua calda, 2 = acqua fredda + calda</param>
        /// <returns>Unità di carico (0 se l'apparecchio non è servito da quell'acqua)</returns>
        public static double getUC(string Tipo, int acqua)
        {
            double fredda = 0;
            double calda = 0;
            if (Tipo.StartsWith("WC")) { fredda = 1; calda = 0; }                   // vaso a cassetta
            else if (Tipo.Equals("Lavabo") || Tipo.Equals("Bidet")) { fredda = 1; calda = 1; }
            else if (Tipo.Equals("Doccia") || Tipo.Equals("Lavello")) { fredda = 2; calda = 2; }
            else if (Tipo.Equals("Vasca")) { fredda = 4; calda = 4; }
            else if (Tipo.StartsWith("Lavatrice") || Tipo.Equals("Lavastoviglie")) { fredda = 2; calda = 0; }

            if (acqua == 0) return fredda;
            else if (acqua == 1) return calda;
            // fredda + calda: il miscelatore eroga la portata di un solo rubinetto
            return Math.Max(fredda, calda);
        }

        /// <summary>
        /// Portata di progetto di una diramazione dalle unità di carico (curva UNI EN 806-3:
        /// fino all'unità di carico di picco Q = UC/10, poi retta logaritmica fino a 300 UC = 1.7 l/s
        /// e fino a 5000 UC = 9 l/s)
        /// </summary>
        /// <param name="UC">Unità di carico totali</param>
        /// <param name="UCpicco">Unità di carico dell'apparecchio più gravoso (0 = 6 UC)</param>
        /// <returns>l/s</returns>
        public static double calcQDiramazione(double UC, double UCpicco = 0)
        {
            if (UCpicco <= 0) UCpicco = 6;
            if (UC <= UCpicco) return UC / 10.0;
            if (UC <= 300)
            {
                double m = (Math.Log(1.7) - Math.Log(UCpicco / 10.0)) / (Math.Log(300) - Math.Log(UCpicco));
                return Math.Exp(Math.Log(UCpicco / 10.0) + m * (Math.Log(UC) - Math.Log(UCpicco)));
            }
            double m2 = (Math.Log(9.0) - Math.Log(1.7)) / (Math.Log(5000) - Math.Log(300));
            return Math.Exp(Math.Log(1.7) + m2 * (Math.Log(UC) - Math.Log(300)));
        }

        /// <summary>
        /// Velocità nella tubazione
        /// </summary>
        /// <param name="Q">Portata l/s</param>
        /// <param name="diametro">Diametro interno mm</param>
        /// <returns>m/s</returns>
        public static double calcVmaxDiramazione(double Q, double diametro)
        {
            if (diametro <= 0) return 0;
            double A = Math.PI * Math.Pow(diametro / 1000.0, 2.0) / 4.0;
            return (Q / 1000.0) / A;
        }

        /// <summary>
        /// Diametro interno minimo perchè la velocità non superi Vmax
        /// </summary>
        /// <param name="Q">Portata l/s</param>
        /// <param name="Vmax">Velocità massima m/s</param>
        /// <returns>mm</returns>
        public static double calcDiamDiramazione(double Q, double Vmax)
        {
            if (Vmax <= 0) return 0;
            return Math.Sqrt(4.0 * (Q / 1000.0) / (Math.PI * Vmax)) * 1000.0;
        }

        // tubi in acciaio serie media UNI EN 10255: diametro nominale e diametro interno (mm)
        private static readonly string[] _DiamCommerciali = { "3/8", "1/2", "3/4", "1", "1 1/4", "1 1/2", "2", "2 1/2", "3", "4", "5", "6" };
        private static readonly double[] _DiamInterni = { 12.5, 16.1, 21.7, 27.3, 36.0, 41.9, 53.1, 68.9, 80.9, 105.3, 130.0, 155.4 };

        /// <summary>
        /// Diametro commerciale (pollici) con diametro interno non inferiore a D
        /// </summary>
        /// <param name="D">Diametro interno richiesto mm</param>
        /// <returns>Es. "3/4"; "-" se D è nullo</returns>
        public static string getDiamCommerciale(double D)
        {
            if (D <= 0) return "-";
            for (int i = 0; i < _DiamInterni.Length; i++)
                if (_DiamInterni[i] >= D) return _DiamCommerciali[i];
            return ">" + _DiamCommerciali[_DiamCommerciali.Length - 1];
        }

        /// <summary>
        /// Perdita di carico continua (Colebrook-White, acqua a 15°C)
        /// </summary>
        /// <param name="D">Diametro interno m</param>
        /// <param name="k">Scabrezza m</param>
        /// <param name="Q">Portata m³/s</param>
        /// <returns>Cadente piezometrica m/m</returns>
        public static double calcJ(double D, double k, double Q)
        {
            if (D <= 0 || Q == 0) return 0;
            const double ni = 1.14e-6;   // viscosità cinematica m²/s
            const double g = 9.81;
            double V = Math.Abs(Q) / (Math.PI * D * D / 4.0);
            double Re = V * D / ni;
            double lambda;
            if (Re < 2000) lambda = 64.0 / Re;
            else
            {
                lambda = 0.02;
                for (int i = 0; i < 50; i++)
                {
                    double l = Math.Pow(-2.0 * Math.Log10(k / (3.71 * D) + 2.51 / (Re * Math.Sqrt(lambda))), -2.0);
                    if (Math.Abs(l - lambda) < 1e-9) { lambda = l; break; }
                    lambda = l;
                }
            }
            return lambda / D * V * V / (2.0 * g);
        }
    }
}
