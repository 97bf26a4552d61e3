using System;

namespace selbeZa
{
    /// <summary>
    /// Calcoli elettrici: caduta di tensione delle linee monofase e diametro minimo dei tubi
    /// corrugati per cavi unipolari in rame.
    /// </summary>
    public class libf_Electr
    {
        private const double rhoCu = 0.0225;        // resistività del rame a 80°C, ohm mmq/m

        /// <summary>
        /// Diametro esterno di un cavo unipolare in rame isolato in PVC
        /// </summary>
        /// <param name="Sezione">mmq</param>
        /// <returns>mm</returns>
        private static double getDiamCavo(double Sezione)
        {
            double t = Sezione <= 2.5 ? 0.7 : (Sezione <= 16 ? 0.8 : 1.0);   // spessore isolante
            return 1.15 * 2.0 * Math.Sqrt(Sezione / Math.PI) + 2.0 * t;        // 1.15 = fattore di cordatura
        }

        /// <summary>
        /// Caduta di tensione di una linea monofase: DV = 2 * I * L * (R cosfi + X sinfi)
        /// </summary>
        /// <param name="Potenza">W</param>
        /// <param name="Vn">V</param>
        /// <param name="Sezione">mmq</param>
        /// <param name="Lunghezza">m</param>
        /// <param name="freq">Hz</param>
        /// <param name="cosfi"></param>
        /// <returns>V</returns>
        public static double calcDV(double Potenza, double Vn, double Sezione, double Lunghezza, double freq, double cosfi)
        {
            if (Vn == 0 || cosfi == 0 || Sezione <= 0) return 0;
            double I = Potenza / (Vn * cosfi);
            double sinfi = Math.Sqrt(Math.Max(0, 1 - cosfi * cosfi));
            double R = rhoCu / Sezione;                                   // ohm/m
            // induttanza per conduttore di due cavi affiancati: 2e-7 (1/4 + ln(d/r)) H/m
            double r = Math.Sqrt(Sezione / Math.PI);
            double d = getDiamCavo(Sezione);
            double X = 2.0 * Math.PI * freq * 2e-7 * (0.25 + Math.Log(d / r)); // ohm/m
            return 2.0 * I * Lunghezza * (R * cosfi + X * sinfi);
        }

        // diametro del cerchio circoscritto a n cerchi uguali di diametro 1
        private static readonly double[] _Fascio = { 1, 2, 2.155, 2.414, 2.701, 3, 3, 3.304, 3.613, 3.813, 3.923, 4.029 };

        /// <summary>
        /// Diametro interno minimo del tubo corrugato: 1.3 volte il diametro del cerchio circoscritto
        /// al fascio di cavi (1.5 volte con maggiorazione per curve o lunghezze oltre 10 m)
        /// </summary>
        /// <param name="NumCavi">Numero di cavi unipolari</param>
        /// <param name="Sezione">mmq</param>
        /// <param name="Maggiorazione">curve e/o lunghezza oltre 10 m</param>
        /// <returns>mm</returns>
        public static double DiamMinCorrugato(int NumCavi, double Sezione, bool Maggiorazione)
        {
            if (NumCavi <= 0 || Sezione <= 0) return 0;
            double d = getDiamCavo(Sezione);
            double k = NumCavi <= _Fascio.Length ? _Fascio[NumCavi - 1] : Math.Sqrt(NumCavi / 0.7);
            return d * k * (Maggiorazione ? 1.5 : 1.3);
        }
    }
}
