/*
 * Holds a floor's fire-resistance inputs as named variables on a csiObject and derives two
 * read-only results from them. REI and Esposizione offer fixed dropdown choices through the nested
 * string converter, while d0, kfi and beta0 are numeric inputs that init seeds when they are zero.
 * dchar multiplies beta0 by the minutes read from REI, and def adds d0, scaled by getKo of those
 * minutes, to dchar. Both results are recomputed and passed through setVarD on every read, so they
 * follow the current inputs.
 */
using System;
using System.ComponentModel;


namespace selbeZa
{
    public class csiResistenzaFuocoSolaioAcciaio : csiObject
    {
        #region Catetories

        public const string catParametri = "A) Parametri";
        public const string catCalcolo = "D) Calcolo resistenza";

        #endregion

        #region Constructors

        public csiResistenzaFuocoSolaioAcciaio(csiComponent component) : base(component, 0)
        { }

        public csiResistenzaFuocoSolaioAcciaio(csiComponent component, int index) : base(component, index)
        { }

        public csiResistenzaFuocoSolaioAcciaio(csiComponent component, int index, bool bInit) : base(component, index)
        { if (bInit) init(); }

        #endregion

        #region init & set default

        public override void init()
        {
            base.init();
            // Only zero values are replaced, so inputs already stored survive a later init, but a
            // zero entered on purpose is overwritten by the default.
            if (d0 == 0) d0 = 7;
            if (kfi == 0) kfi = 1.25;
            if (beta0 == 0) beta0 = 0.8;
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        #endregion

        #region override

        public override string objectName()
        {
            return "ResistenzaFuocoSolaioAcciaio";
        }

        public override int csiType()
        {
            return 3251;
        }


        public override bool isSingle()
        {
            return true;
        }
        public override int getIcon(int mode)
        {
            return 189;
        }

        #endregion

        #region functions

        /// <summary>
        /// Ramps linearly up to 20 minutes and then stays at 1: t = 10 gives 0.5, while t = 30 or
        /// more gives 1.
        /// </summary>
        public double getKo(double t)
        {
            if (t >= 20) return 1;
            else
                return t / 20;
        }

        /// <summary>
        /// Compares exactly, case included, against the dropdown strings, so they must match
        /// _ListofTipoREI. Any other text gives 0, which makes dchar 0 and getKo 0, so def is also
        /// 0.
        /// </summary>
        public double getTmin(string REI)
        {
            if (REI.Equals("10 min")) return 10;

            else if (REI.Equals("30 min")) return 30;

            else if (REI.Equals("60 min")) return 60;

            else if (REI.Equals("120 min")) return 120;

            else return 0;
        }
        #endregion

        #region Attributes

        /// <summary>
        /// Element 0 of each list is the fallback that getCheckString receives when the property is
        /// read.
        /// </summary>
        public static string[] _ListofTipoREI = { "10 min", "30 min", "60 min", "120 min" };
        public static string[] _ListofTipoEsposizione = { "3 lati", "4 lati" };

        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            //this fills the droplist choices with string values

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {

                // Picks the list by the property's name, so the REI and Esposizione properties
                // must keep those exact names for their dropdowns to fill.
                if (context.PropertyDescriptor.Name.Equals("REI"))
                    return new StandardValuesCollection(
                        _ListofTipoREI);
                else if (context.PropertyDescriptor.Name.Equals("Esposizione"))
                    return new StandardValuesCollection(
                        _ListofTipoEsposizione);
                else return null;

            }
        }

        [Description("Classe di resistenza REI")]
        [Category(catParametri)]
        [TypeConverter(typeof(objStringConverter))]
        public string REI
        { get { return getCheckString("REI", _ListofTipoREI[0]); } set { setVar("REI", value); } }


        [DisplayName("Zona alterata")]
        [Description("Zona alterata")]
        [Category(catParametri)]
        public double d0
        { get { return getVarD("d0"); } set { setVar("d0", value); } }


        [DisplayName("Coefficiente frattile resistenza")]
        [Description("Coefficiente frattile di resistenza")]
        [Category(catParametri)]
        public double kfi
        { get { return getVarD("kfi"); } set { setVar("kfi", value); } }


        [DisplayName("Velocità carbonizzazione")]
        [Description("Velocità di carbonizzazione")]
        [Category(catParametri)]
        public double beta0
        { get { return getVarD("beta0"); } set { setVar("beta0", value); } }

        

        [Description("Tipo di esposizione")]
        [Category(catParametri)]
        [TypeConverter(typeof(objStringConverter))]
        public string Esposizione { get { return getCheckString("Esposizione", _ListofTipoEsposizione[0]); } set { setVar("Esposizione", value); } }

        

        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [DisplayName("Spessore di carbonizzazione")]
        [Description("Spessore di carbonizzazione")]
        [Category(catCalcolo)]
        public double dchar
        {
            get
            {
                double t = getTmin(REI);
                // For example, REI "60 min" with beta0 0.8 gives 0.8 × 60 = 48.
                double r = beta0 * t;

                // The value is handed to setVarD under the property's own name, and the getter
                // returns what setVarD gives back.
                return setVarD("dchar", r);
            }
        }


        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [DisplayName("Profondità di carbonizzazione")]
        [Description("Profondità di carbonizzazione")]
        [Category(catCalcolo)]
        public double def
        {
            get
            {
                double t = getTmin(REI);
                // Reading dchar here recomputes and stores it as well. With "10 min", beta0 0.8
                // and d0 7: dchar = 8, getKo(10) = 0.5, so def = 8 + 0.5 × 7 = 11.5.
                double r = dchar + getKo(t) * d0;

                return setVarD("def", r);
            }
        }

        #endregion
    }
}
