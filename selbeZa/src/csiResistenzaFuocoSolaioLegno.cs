/*
 * Derives the charring thickness and the effective charring depth of a timber floor from
 * parameters read and written by name through getVarD and setVar. getTmin turns the REI string
 * into minutes, which feeds dchar (charring rate times minutes) and def (dchar plus a time-scaled
 * share of the altered-zone depth). Because def reads dchar, both are recomputed on every read and
 * passed through setVarD. init fills in unset numeric parameters, and the nested converter limits
 * REI and Esposizione to the static option lists.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiResistenzaFuocoSolaioLegno : csiObject
    {
        public const int ot_Type = 3246;
        #region Categorie
        public const string catParametri = "A) Parametri";
        public const string catCalcolo = "D) Calcolo resistenza";
        #endregion Categorie

        public csiResistenzaFuocoSolaioLegno(csiComponent component) : base(component, 0) { }
        public csiResistenzaFuocoSolaioLegno(csiComponent component, int index) : base(component, index) { }
        public csiResistenzaFuocoSolaioLegno(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        #region Proprietà
        [Description("Classe di resistenza REI"), Category(catParametri), TypeConverter(typeof(objStringConverter))]
        public string REI
        {
            // The first list entry, "10 min", is passed as the fallback value.
            get { return getCheckString("REI", _ListofTipoREI[0]); }
            set { setVar("REI", value); }
        }
        /// <summary>
        /// Each entry must match a string tested in getTmin exactly, or the time becomes 0 and both
        /// computed depths collapse to 0.
        /// </summary>
        public static string[] _ListofTipoREI = new string[] { "10 min", "30 min", "60 min", "120 min" };

        [Description("Zona alterata"), DisplayName("Zona alterata"), Category(catParametri)]
        public double d0 { get { return getVarD("d0"); } set { setVar("d0", value); } }

        [Description("Coefficiente frattile di resistenza"), DisplayName("Coefficiente frattile resistenza"), Category(catParametri)]
        public double kfi { get { return getVarD("kfi"); } set { setVar("kfi", value); } }

        [Description("Velocità di carbonizzazione"), DisplayName("Velocità carbonizzazione"), Category(catParametri)]
        public double beta0 { get { return getVarD("beta0"); } set { setVar("beta0", value); } }

        [Description("Tipo di esposizione"), Category(catParametri), TypeConverter(typeof(objStringConverter))]
        public string Esposizione
        {
            get { return getCheckString("Esposizione", _ListofTipoEsposizione[0]); }
            set { setVar("Esposizione", value); }
        }
        public static string[] _ListofTipoEsposizione = new string[] { "3 lati", "4 lati" };

        [SdM(uSdM.mm, uSdM.mm), Description("Spessore di carbonizzazione"), DisplayName("Spessore di carbonizzazione"), Category(catCalcolo)]
        public double dchar
        {
            get
            {
                double t = getTmin(REI);
                // For example, beta0 0.8 and "60 min" give 0.8 × 60 = 48 mm.
                double v = beta0 * t;
                return setVarD("dchar", v);
            }
        }

        [SdM(uSdM.mm, uSdM.mm), Description("Profondità di carbonizzazione"), DisplayName("Profondità di carbonizzazione"), Category(catCalcolo)]
        public double def
        {
            get
            {
                double t = getTmin(REI);
                // For example, "60 min" gives 48 + 1.0 × 7 = 55 mm, and "10 min" gives 8 + 0.5 × 7
                // = 11.5 mm.
                double v = dchar + getKo(t) * d0;
                return setVarD("def", v);
            }
        }
        #endregion Proprietà

        #region Metodi
        public override void init()
        {
            base.init();
            // Zero counts as unset, so only missing values get defaults and values already set
            // survive a second init.
            if (d0 == 0) d0 = 7.0;
            if (kfi == 0) kfi = 1.25;
            if (beta0 == 0) beta0 = 0.8;
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName() { return "ResistenzaFuocoSolaioLegno"; }
        public override int csiType() { return 3246; }
        public override bool isSingle() { return true; }
        public override int getIcon(int mode)
        {
            return 189;
        }
        public double getKo(double t)
        {
            // Scales the altered-zone contribution linearly below 20 minutes and caps it at 1, so
            // t = 0 gives 0 and t = 10 gives 0.5.
            if (t >= 20) return 1.0;
            else return t / 20.0;
        }
        public double getTmin(string REI)
        {
            // Uses exact, case-sensitive matches, and any other text yields 0.
            if (REI.Equals("10 min")) return 10;
            else if (REI.Equals("30 min")) return 30;
            else if (REI.Equals("60 min")) return 60;
            else if (REI.Equals("120 min")) return 120;
            else return 0;
        }
        #endregion Metodi

        #region Converter
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            /// <summary>
            /// Exclusive standard values make the grid offer a closed dropdown instead of free
            /// text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is chosen by property name, so a property renamed without updating this
                // test gets null and shows no dropdown.
                if (context.PropertyDescriptor.Name.Equals("REI")) return new TypeConverter.StandardValuesCollection(_ListofTipoREI);
                else if (context.PropertyDescriptor.Name.Equals("Esposizione")) return new TypeConverter.StandardValuesCollection(_ListofTipoEsposizione);
                else return null;
            }
        }
        #endregion Converter

    }
}
