using System;

namespace selbeZa
{
    /// <summary>
    /// Calcoli per gli scarichi delle acque reflue (UNI EN 12056-2): unità di scarico degli apparecchi,
    /// portata di progetto, capacità idraulica di diramazioni e colonne.
    /// Sistema: 1..4 = Sistema I..IV della norma.
    /// </summary>
    public class libf_QNere
    {
        /// <summary>
        /// Unità di scarico DU dell'apparecchio (l/s)
        /// </summary>
        /// <param name="Tipo">Tipo di apparecchio ("WC 6lt", "Lavabo", "Doccia", ...)</param>
        /// <param name="sistema">1..4</param>
        /// <returns>l/s; 0 se l'apparecchio non è ammesso nel sistema</returns>
        public static double getDU(string Tipo, int sistema)
        {
            double[] du;
            //                                    I     II    III   IV
            if (Tipo.Equals("Lavabo") || Tipo.Equals("Bidet")) du = new double[] { 0.5, 0.3, 0.3, 0.3 };
            else if (Tipo.Equals("Doccia")) du = new double[] { 0.6, 0.4, 0.4, 0.4 };
            else if (Tipo.Equals("Vasca")) du = new double[] { 0.8, 0.6, 1.3, 0.5 };
            else if (Tipo.Equals("Lavello")) du = new double[] { 0.8, 0.6, 1.3, 0.5 };
            else if (Tipo.Equals("Lavastoviglie")) du = new double[] { 0.8, 0.6, 0.2, 0.5 };
            else if (Tipo.Equals("Lavatrice 6kg")) du = new double[] { 0.8, 0.6, 0.6, 0.5 };
            else if (Tipo.Equals("Lavatrice 12kg")) du = new double[] { 1.5, 1.2, 1.2, 1.0 };
            else if (Tipo.Equals("WC 4lt")) du = new double[] { 0, 1.8, 0, 0 };        // ammesso solo nel sistema II
            else if (Tipo.Equals("WC 6lt")) du = new double[] { 2.0, 1.8, 1.7, 2.0 };
            else if (Tipo.Equals("WC 7.5lt")) du = new double[] { 2.0, 1.8, 1.8, 2.0 };
            else if (Tipo.Equals("WC 9lt")) du = new double[] { 2.5, 2.0, 2.0, 2.5 };
            else return 0;
            return du[getIndex(sistema)];
        }

        /// <summary>
        /// Portata di acque reflue Qww = K * radq(somma DU)
        /// </summary>
        /// <param name="K">Coefficiente di frequenza (0.5 abitazioni, 0.7 uso frequente, 1.0 uso pubblico, 1.2 speciale)</param>
        /// <param name="DU">Somma delle unità di scarico</param>
        /// <returns>l/s</returns>
        public static double getQww(double K, double DU)
        {
            return K * Math.Sqrt(DU);
        }

        // diramazioni: diametri nominali e capacità idrauliche (l/s), sistemi I, II e IV (il III come il II)
        private static readonly double[] _DNdiramazione = { 30, 40, 50, 60, 70, 80, 90, 100 };
        private static readonly double[] _QnonVentilateI = { 0, 0.50, 0.80, 1.00, 1.50, 2.00, 2.25, 2.50 };
        private static readonly double[] _QnonVentilateII = { 0.40, 0.50, 1.00, 1.50, 2.00, 2.25, 2.25, 2.50 };
        private static readonly double[] _QventilateI = { 0, 0, 0.75, 1.50, 2.25, 3.00, 3.40, 3.75 };
        private static readonly double[] _QventilateII = { 0.60, 0.75, 1.50, 2.25, 3.00, 3.40, 3.40, 3.75 };

        private static double[] getTabDiramazione(int sistema, bool ventilazione)
        {
            if (getIndex(sistema) == 0) return ventilazione ? _QventilateI : _QnonVentilateI;
            return ventilazione ? _QventilateII : _QnonVentilateII;
        }

        /// <summary>
        /// Capacità idraulica Qmax di una diramazione di scarico (si usa il diametro nominale
        /// della tabella non superiore a D)
        /// </summary>
        /// <param name="D">Diametro mm</param>
        /// <param name="sistema">1..4</param>
        /// <param name="ventilazione">diramazione ventilata</param>
        /// <returns>l/s</returns>
        public static double calcQmaxDiramazioneSV(double D, int sistema, bool ventilazione)
        {
            double[] q = getTabDiramazione(sistema, ventilazione);
            double Qmax = 0;
            for (int i = 0; i < _DNdiramazione.Length; i++)
                if (_DNdiramazione[i] <= D) Qmax = q[i];
            return Qmax;
        }

        /// <summary>
        /// Diametro minimo ammesso per la diramazione
        /// </summary>
        public static double getDminDiramazione(int sistema, bool ventilazione)
        {
            double[] q = getTabDiramazione(sistema, ventilazione);
            for (int i = 0; i < q.Length; i++)
                if (q[i] > 0) return _DNdiramazione[i];
            return _DNdiramazione[_DNdiramazione.Length - 1];
        }

        /// <summary>
        /// Diametro massimo della diramazione
        /// </summary>
        public static double getDmaxDiramazione(int sistema, bool ventilazione)
        {
            return _DNdiramazione[_DNdiramazione.Length - 1];
        }

        // colonne: diametri nominali e capacità idrauliche (l/s) con braga a squadra / braga ad angolo
        private static readonly double[] _DNcolonna = { 60, 70, 80, 90, 100, 125, 150, 200 };
        private static readonly double[] _QprimariaSquadra = { 0.5, 1.5, 2.0, 2.7, 4.0, 5.8, 9.5, 16.0 };
        private static readonly double[] _QprimariaAngolo = { 0.7, 2.0, 2.6, 3.5, 5.2, 7.6, 12.4, 21.0 };
        private static readonly double[] _QsecondariaSquadra = { 0.7, 2.0, 2.6, 3.5, 5.6, 7.6, 12.4, 21.0 };
        private static readonly double[] _QsecondariaAngolo = { 0.9, 2.6, 3.4, 4.6, 7.3, 10.0, 18.3, 27.3 };

        /// <summary>
        /// Capacità idraulica Qmax di una colonna di scarico
        /// </summary>
        /// <param name="DN">Diametro nominale mm</param>
        /// <param name="braga">0 = braga a squadra, 1 = braga ad angolo</param>
        /// <param name="ventilazione">0 = ventilazione primaria, 1 = ventilazione secondaria</param>
        /// <returns>l/s</returns>
        public static double calcQmaxColonnaScarico(double DN, int braga, int ventilazione)
        {
            double[] q;
            if (ventilazione == 1) q = braga == 1 ? _QsecondariaAngolo : _QsecondariaSquadra;
            else q = braga == 1 ? _QprimariaAngolo : _QprimariaSquadra;
            double Qmax = 0;
            for (int i = 0; i < _DNcolonna.Length; i++)
                if (_DNcolonna[i] <= DN) Qmax = q[i];
            return Qmax;
        }

        private static int getIndex(int sistema)
        {
            if (sistema < 1) return 0;
            if (sistema > 4) return 3;
            return sistema - 1;
        }
    }
}
