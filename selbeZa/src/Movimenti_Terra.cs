using System;
using DocumentFormat.OpenXml.Spreadsheet;

namespace selbeZa
{
    public class Movimenti_Terra
    {
        // La superficie a del vuoto o delle aree di scavo si ricava con la formula:
        //  a = (|A1|+|A2|)/2 (7.1) , nel caso in cui A1 ed A2 sono aventi lo stesso segno , 
        // ovvero con la formula:
        // a=(|A1|²+|A2|²)/(|A1|+|A2|) (7.2), se A1 ed A2 hanno segno diverso, è evidente che in 
        // questo caso l’area di cui bisogna tenere conto è solo quella di scavo.
        // Il volume del vuoto per sezioni ragguagliate determinato fra due sezioni vale:
        // v = a · L 
        // Per ottenere il volume di sterro relativo alla sola área di scavo è sufficiente prendere la
        // formula del volume ragguagliato e moltiplicarlo per un adeguato termine frazionario.
        //Verifiche di casi notevoli:
        // 1) A1 e A2 positivi oppure nulli  V= a·L Area piena (Vuoto)            f=1
        // r=0 Area tratteggiaiata(Sterro)
        public static double calcVscavoSezioniRagguagliate(double A1, double A2, double L)
        {
            double a = (Math.Abs(A1) + Math.Abs(A2)) / 2;
            double V = a * L;
            if (A1 >= 0 && A2 > 0 || A1 > 0 && A2 >= 0) return Math.Abs(V);
            else if (A1 >= 0 && A2 < 0 || A1 > 0 && A2 <= 0)
                return Math.Abs(V * A1 * A1 / Math.Pow(Math.Abs(A1) + Math.Abs(A2), 2));
            else if (A1 <= 0 && A2 > 0 || A1 < 0 && A2 >= 0)
                return Math.Abs(V * A2 * A2 / Math.Pow(Math.Abs(A1) + Math.Abs(A2), 2));
            else return 0;
        }
        public static double calcVriportoSezioniRagguagliate(double A1, double A2, double L)
        {
            double a = (Math.Abs(A1) + Math.Abs(A2)) / 2;
            double V = a * L;
            if (A1 <= 0 && A2 < 0 || A1 < 0 && A2 <= 0) return Math.Abs(V);
            else if (A1 >= 0 && A2 < 0 || A1 > 0 && A2 <= 0)
                return Math.Abs(V * A2 * A2 / Math.Pow(Math.Abs(A1) + Math.Abs(A2), 2));
            else if (A1 <= 0 && A2 > 0 || A1 < 0 && A2 >= 0)
                return Math.Abs(V * A1 * A1 / Math.Pow(Math.Abs(A1) + Math.Abs(A2), 2));
            else return 0;
        }
    }

}
