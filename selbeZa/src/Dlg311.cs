namespace selbeZa
{
    public class Dlg311
    {
        static double[] GG_zona = { 600, 601, 900, 901, 1400, 1401, 2100, 2101, 3000, 3001 };
        static double[,] Epil_resid = { { 8.5, 8.5, 12.8, 12.8, 21.3, 21.3, 34, 34, 46.8, 46.8 }, { 36, 36, 48, 48, 68, 68, 88, 88, 116, 116 } };

        /// <summary>
        /// La classificazione degli edifici è basata
        /// sulla valutazione dell'energia primaria totale per la climatizzazione invernale,
        /// EPi, in base alla seguente scala:
        /// </summary>
        /// <param name="Ep"></param>
        /// <returns></returns>
        public static string getClasse(double Ep)
        {
            if (Ep < 6.3) return "A+"; else
                if (Ep < 12.6) return "A"; else
                if (Ep < 18.9) return "B"; else
                if (Ep < 25.2) return "C"; else
                if (Ep < 31.5) return "D"; else
                if (Ep < 44.0) return "E"; else
                if (Ep < 62.9) return "F"; else
                return "G";
        }

        public double getGG()
        {
            return 100;
        }

        public static int getIndexGGZona(double GG)
        {
            if (GG <= 600) return 1; else
                if (GG <= 601) return 2; else
                if (GG <= 900) return 3; else
                if (GG <= 1400) return 4; else
                if (GG <= 1401) return 5; else
                if (GG <= 2100) return 6; else
                if (GG <= 2101) return 7; else
                if (GG <= 3000) return 8;
            return 9;
        }

        /// <summary>
        /// il limite di prestazione energetica, sulla base della zona climatica dove si colloca l'edificio e rapporto di forma
        /// riferito al valore 8.5 kWh/m2anno
        /// </summary>
        /// <param name="GG"></param>
        /// <param name="SV"></param>
        /// <returns></returns>
        public static double getEpi_limiteResid(double GG, double SV)
        {
            double res = 0.0;
            double Ep = 0.0;
            double Sv = 0.0;

            int z = getIndexGGZona(GG);
            if (z == 1 || z == 9)
            {
                Ep = Epil_resid[0, z - 1];
                Sv = Epil_resid[1, z - 1];
            }
            else
            {
                int i = (z <= 3) ? z - 2 : z - 1;
                double t = (GG - GG_zona[i]) / (GG_zona[i + 1] - GG_zona[i]);
                Ep = Epil_resid[0, i] + (Epil_resid[0, i + 1] - Epil_resid[0, i]) * t;
                Sv = Epil_resid[1, i] + (Epil_resid[1, i + 1] - Epil_resid[1, i]) * t;
            }
            if (SV <= 0.2) return Ep;
            else
                if (SV >= 0.9) return Sv;
            else
            {
                res = Ep + (Sv - Ep) * (SV - 0.2) / (0.9 - 0.2);
                return res;
            }
        }
    }
}
