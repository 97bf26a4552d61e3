/*
 * Splits the earthwork volume between two signed section areas A1 and A2, a distance L apart, into
 * cut (positive areas) and fill (negative areas). The base volume is (|A1|+|A2|)/2·L. When the
 * signs differ, each side gets the share A²/(|A1|+|A2|)² of it. Example: A1 = 4, A2 = −2, L = 10
 * gives a volume of 30, cut 13.33 and fill 3.33.
 */
using System;


namespace selviRen
{
    public class Movimenti_Terra
    {
        public static double calcVscavoSezioniRagguagliate(double A1, double A2, double L)
        {
            double area_media = (Math.Abs(A1) + Math.Abs(A2)) / 2.0;

            double volume = area_media * L;

            // Both areas zero match no branch and give 0.
            if ((A1 >= 0 && A2 > 0) || (A1 > 0 && A2 >= 0))
                //Scavo
                return Math.Abs(volume);
            else if ((A1 >= 0 && A2 < 0) || (A1 > 0 && A2 <= 0))
                return Math.Abs(volume * A1 * A1 / Math.Pow(Math.Abs(A1) + Math.Abs(A2), 2));
            else if ((A1 <= 0 && A2 > 0) || (A1 < 0 && A2 >= 0))
                return Math.Abs(volume * A2 * A2 / Math.Pow(Math.Abs(A1) + Math.Abs(A2), 2));
            else
                return 0.0;
        }

        public static double calcVriportoSezioniRagguagliate(double A1, double A2, double L)
        {
            double area_media = (Math.Abs(A1) + Math.Abs(A2)) / 2.0;

            double volume = area_media * L;

            if ((A1 <= 0 && A2 < 0) || (A1 < 0 && A2 <= 0))
                //Riporto
                return Math.Abs(volume);
            else if ((A1 >= 0 && A2 < 0) || (A1 > 0 && A2 <= 0))
                return Math.Abs(volume * A2 * A2 / Math.Pow(Math.Abs(A1) + Math.Abs(A2), 2));
            else if ((A1 <= 0 && A2 > 0) || (A1 < 0 && A2 >= 0))
                return Math.Abs(volume * A1 * A1 / Math.Pow(Math.Abs(A1) + Math.Abs(A2), 2));
            else
                return 0.0;
        }
    }
}
