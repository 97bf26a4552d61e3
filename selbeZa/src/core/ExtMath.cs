using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa.core
{
    public static class ExtMath
    {
        /// <summary>
        /// accelerazione di gravità m/s²
        /// </summary>
        public const double _g = 9.81;

        public static double hypot(double a, double b) { return Math.Sqrt(a * a + b * b); }

        public static double fact(int n)
        {
            double f = 1;
            for (int i = 2; i <= n; i++) f *= i;
            return f;
        }

        public static int Min(params int[] values) { return values.Min(); }

        /// <summary>
        /// interpolazione in una tabella: valori di riferimento (x crescenti) e valori corrispondenti
        /// </summary>
        public class Interpolazione
        {
            public List<double> rifs = new List<double>(), values = new List<double>();
            // tabella a doppia entrata: valori [i,j] per rifs[i] e cols[j]
            public double[] cols;
            public double[,] table;

            public Interpolazione() { }
            public Interpolazione(double[] rifs, double[] values) { setRifs(rifs); setValues(values); }
            public Interpolazione(double[] rifs, double[] cols, double[,] table) { setRifs(rifs); this.cols = cols; this.table = table; }

            public void setRifs(double[] rifs) { this.rifs = new List<double>(rifs); }
            public void setValues(double[] values) { this.values = new List<double>(values); }

            /// <summary>
            /// interpolazione lineare; fuori tabella si usa il valore estremo
            /// </summary>
            public double interpolaLIN(double x)
            {
                int n = Math.Min(rifs.Count, values.Count);
                if (x <= rifs[0]) return values[0];
                if (x >= rifs[n - 1]) return values[n - 1];
                for (int i = 2; i <= n; i++)
                    if (x <= rifs[i - 1])
                        return values[i - 2] + (values[i - 1] - values[i - 2]) * (x - rifs[i - 2]) / (rifs[i - 1] - rifs[i - 2]);
                return values[n - 1];
            }
        }
    }
}
