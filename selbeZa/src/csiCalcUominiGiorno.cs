/*
 * Estimates the labour days and duration of a job from its gross amount, and works back from a
 * duration to an amount. ImportoLordo is divided by the profit and overhead factors to give
 * ImportoNetto. PercManodopera of that is CostoManodopera, which is divided by one worker's 8-hour
 * day (CostoOperaio × 8) to give UG, and then by NumOperai to give Durata in days. calcDurata and
 * calcCosto run the same chain for any amount, without rounding, and each undoes the other.
 * setDefault supplies the rates every step reads.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;


namespace selbeZa
{
    /// <summary>
    /// Calcolo uomini-giorno e durata lavori
    /// </summary>
    public class csiCalcUominiGiorno : csiCalcObject
    {

        public csiCalcUominiGiorno(csiComponent component) : base(component, 0) { }

        public csiCalcUominiGiorno(csiComponent component, int index) : base(component, index) 
        { 
          init();
        }

        public csiCalcUominiGiorno(csiComponent component, int index, bool bInit) : base(component, index) 
        {
          if (bInit)
            init();
        }
        
        /// <summary>
        /// ImportoLordo gets no default, so ImportoNetto, CostoManodopera, UG and Durata all read
        /// from whatever amount is stored, while the five rates start at 14%, 10%, 40%, 25 €/h and
        /// 2 workers.
        /// </summary>
        public override void setDefault()
        {
          base.setDefault();
          SpeseGenerali = 14.0;
          Utile = 10.0;
          PercManodopera = 40.0;
          CostoOperaio = 25.0;
          NumOperai = 2;
        }

        public override void init()
        {
        }

        public override string objectName() { return "CalcUominiGiorno"; }

        public override int csiType() { return 3185; }
        public override int getIcon(int mode) { return 452; }


        /// <summary>
        /// Nothing is rounded here. With the defaults and costo = 100000: 100000 / (1.10 × 1.14 =
        /// 1.254) ≈ 79744.8, × 0.40 ≈ 31897.9, / 200 ≈ 159.49 man-days, / 2 ≈ 79.74 days.
        /// </summary>
        public double calcDurata(double costo)
        {
          double d = costo;
          d = d / ((1 + Utile / 100) * (1 + SpeseGenerali / 100));
          d = d * (PercManodopera / 100);
          double n = d / (CostoOperaio * 8);
          n = n / NumOperai;
          return n;
        }

        /// <summary>
        /// The steps of calcDurata are reversed here. With the defaults, 79.74 days × 2 = 159.49, ×
        /// 200 ≈ 31897.9, / 0.40 ≈ 79744.8, × 1.254 ≈ 100000. A PercManodopera of 0 makes the
        /// division infinite.
        /// </summary>
        public double calcCosto(double durata)
        {
          double d = durata;
          d = d * NumOperai;
          double costo = d * (CostoOperaio * 8);
          costo = costo / (PercManodopera / 100);
          costo = costo * ((1 + Utile / 100) * (1 + SpeseGenerali / 100));
          return costo;
        }

        [DisplayName("Importo lordo")]
        [Description("Importo lordo lavori [€]")]
        [Category(catGenerale)]
        public Double ImportoLordo
        {
          get { return getVarD("ImportoLordo"); }
          set { setVar("ImportoLordo", value); }
        }

        [DisplayName("Spese generali")]
        [Description("Spese generali [%]")]
        [Category(catGenerale)]
        public Double SpeseGenerali
        {
          get { return getVarD("SpeseGenerali"); }
          set { setVar("SpeseGenerali", value); }
        }

        [DisplayName("Utile")]
        [Description("Utile d'impresa [%]")]
        [Category(catGenerale)]
        public Double Utile
        {
          get { return getVarD("Utile"); }
          set { setVar("Utile", value); }
        }

        [DisplayName("Importo netto")]
        [Description("Importo netto lavori [€]")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public Double ImportoNetto
        {
          get
          {
            double d = ImportoLordo;
            double u = 1 + Utile / 100;
            double sg = 1 + SpeseGenerali / 100;
            d = d / (u * sg);
            return d;
          }
        }

        [DisplayName("% Manodopera")]
        [Description("Manodopera [%]")]
        [Category(catGenerale)]
        public Double PercManodopera
        {
          get { return getVarD("PercManodopera"); }
          set { setVar("PercManodopera", value); }
        }

        [DisplayName("Costo manodopera")]
        [Description("Costo manodopera [€]")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public Double CostoManodopera
        {
          get { return ImportoNetto * PercManodopera / 100; }
        }

        [DisplayName("Costo operaio")]
        [Description("Costo medio operaio [€/h]")]
        [Category(catGenerale)]
        public Double CostoOperaio
        {
          get { return getVarD("CostoOperaio"); }
          set { setVar("CostoOperaio", value); }
        }

        [DisplayName("Uomini-giorno")]
        [Description("Uomini giorno")]
        [Category(catGenerale)]
        public int UG
        {
          get 
          {
            // Math.Round with no mode rounds halves to the even integer. With ImportoLordo =
            // 100000 and the defaults, d ≈ 159.49, so UG = 159.
            double d = CostoManodopera / (CostoOperaio * 8);
            return (int)Math.Round(d);
          }
        }

        [DisplayName("Numero medio operai")]
        [Description("Numero medio di operai presenti in cantiere")]
        [Category(catGenerale)]
        public int NumOperai
        {
          get { return getVarI("NumOperai"); }
          set { setVar("NumOperai", value); }
        }

        [DisplayName("Durata lavori")]
        [Description("Durata presunta dei lavori")]
        [Category(catGenerale)]
        public int Durata
        {
          get 
          {
            // The division uses the already rounded UG, so it can differ from calcDurata. 159 / 2
            // = 79.5 rounds to even and gives 80 days, whereas calcDurata(100000) gives about
            // 79.74.
            double d = (double)UG / NumOperai;
            return (int)Math.Round(d);
          }
        }

    }
}
