/*
 * Reads and writes clock times as text. Each field is parsed on its own, and a field that is
 * missing or not numeric counts as 0. getHHMM rounds decimal hours to whole minutes, and calcMesi
 * counts whole calendar months between two dates.
 */
using System;

namespace selbeZa.core
{
    /// <summary>
    /// orari nel formato "HH:MM" (o "HH:MM:SS")
    /// </summary>
    public static class ExtDateTime
    {
        static int part(string hhmm, int i)
        {
            if (string.IsNullOrEmpty(hhmm)) return 0;
            // Both ':' and '.' separate fields, so "8.30" reads the same as "8:30".
            string[] p = hhmm.Trim().Split(':', '.');
            int v;
            return (p.Length > i && int.TryParse(p[i], out v)) ? v : 0;
        }

        public static int getHours(string hhmm) { return part(hhmm, 0); }

        public static int getMinutes(string hhmm) { return part(hhmm, 1); }

        public static double getTotalSeconds(string hhmm) { return getHours(hhmm) * 3600.0 + getMinutes(hhmm) * 60.0 + part(hhmm, 2); }

        /// <summary>
        /// ore decimali in "HH:MM"
        /// </summary>
        public static string getHHMM(double ore)
        {
            // Rounding to total minutes before splitting avoids results like "01:60". For example,
            // 1.75 h gives 105 min, which is "01:45".
            int min = (int)Math.Round(ore * 60);
            return (min / 60).ToString("00") + ":" + (min % 60).ToString("00");
        }

        /// <summary>
        /// mesi interi trascorsi da d1 a d2
        /// </summary>
        public static double calcMesi(DateTime d1, DateTime d2)
        {
            int m = (d2.Year - d1.Year) * 12 + d2.Month - d1.Month;
            // An unfinished last month is not counted. For example, 31 Jan to 15 Feb gives 0.
            if (d2.Day < d1.Day) m--;
            return m;
        }
    }
}
