/*
 * Turns competenze and spese plus three percentage rates into the derived amounts of a bill. The
 * constructor goes through set, which stores the inputs and runs calc, so the result fields are
 * filled as soon as an object exists.
 */
namespace selbeZa
{
    public class FatturaProfessionista
    {
        public double competenze;
        public double spese;
        public double cassa;
        public double iva;
        public double imponibileIVA;
        public double totale;
        public double ritenuta;
        public double netto;
        /// <summary>
        /// Rates are percentages, so 2.0 means 2%. These starting values are always replaced, since
        /// the only constructor passes its own rates to set.
        /// </summary>
        public double aliquota_cassa = 2.0;
        public double aliquota_iva = 21;
        public double aliquota_ritenuta = 20;
        public FatturaProfessionista(double competenze, double spese, double aliquota_cassa, double aliquota_iva, double aliquota_ritenuta)
        {
            set(competenze, spese, aliquota_cassa, aliquota_iva, aliquota_ritenuta);
        }

        public void set(double competenze, double spese, double aliquota_cassa, double aliquota_iva, double aliquota_ritenuta)
        {
            this.competenze = competenze;
            this.spese = spese;
            this.aliquota_cassa = aliquota_cassa;
            this.aliquota_iva = aliquota_iva;
            this.aliquota_ritenuta = aliquota_ritenuta;
            calc();
        }

        /// <summary>
        /// After changing an input field directly, call calc again. Example: competenze 1000, spese
        /// 100 and rates 2, 21, 20 give cassa 20, imponibileIVA 1120, iva 235.2, totale 1355.2,
        /// ritenuta 200 (taken on competenze only) and netto 1155.2.
        /// </summary>
        public void calc()
        {
            cassa = competenze * aliquota_cassa / 100.0;
            imponibileIVA = competenze + spese + cassa;
            iva = imponibileIVA * aliquota_iva / 100.0;
            totale = imponibileIVA + iva;
            ritenuta = competenze * aliquota_ritenuta / 100.0;
            netto = totale - ritenuta;
        }

    }
}
