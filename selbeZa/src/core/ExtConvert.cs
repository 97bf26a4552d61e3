using System;
using System.Globalization;

namespace selbeZa.core
{
    /// <summary>
    /// conversioni numero/testo: si scrive con il punto decimale, si legge sia il punto sia la virgola
    /// </summary>
    public static class ExtConvert
    {
        public static double ToDouble(string s)
        {
            if (string.IsNullOrEmpty(s)) return 0.0;
            double d;
            // The comma is swapped for a point before the invariant parse, so "3,5" and "3.5" both
            // give 3.5.
            if (double.TryParse(s.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return d;
            return 0.0;
        }

        /// <summary>
        /// lunghezza con unità (es. "30cm", "0.3m", "300 mm") espressa nell'unità u; senza unità il valore è già in u
        /// </summary>
        public static double ToDoubleUL(string s, uSdM_L u)
        {
            if (string.IsNullOrEmpty(s)) return 0.0;
            string t = s.Trim().ToLower();
            int i = t.Length;
            while (i > 0 && char.IsLetter(t[i - 1])) i--;
            string unit = t.Substring(i);
            double v = ToDouble(t.Substring(0, i));
            uSdM_L from;
            // The unit is lower-cased first, so it must match an enum member name exactly. Any
            // unrecognised suffix leaves the number unscaled.
            if (unit.Equals("") || !Enum.TryParse(unit, out from))
                return v;
            // Rescales through metres. For example, "30cm" asked in m gives 30*0.01/1 = 0.3, and
            // asked in mm gives 30*0.01/0.001 = 300.
            return v * metri(from) / metri(u);
        }

        static double metri(uSdM_L u)
        {
            switch (u)
            {
                case uSdM_L.mm: return 0.001;
                case uSdM_L.cm: return 0.01;
                case uSdM_L.inch: return 0.0254;
                case uSdM_L.ft: return 0.3048;
                case uSdM_L.yd: return 0.9144;
                case uSdM_L.km: return 1000.0;
                case uSdM_L.mi: return 1609.344;
                // Metres and any member not listed count as 1.
                default: return 1.0;
            }
        }

        public static string ToString(double d)
        {
            return d.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToString(double d, int decimals)
        {
            return Math.Round(d, decimals).ToString(CultureInfo.InvariantCulture);
        }

        public static string ToString(int i)
        {
            return i.ToString(CultureInfo.InvariantCulture);
        }
    }
}
