/*
 * Two record types, each tied to a parent station object (type 5012) by matching their own
 * "Stazione" value against the station's "Nome", expose read-only rainfall values pulled from the
 * object's variable store through getVarI, getVarD and getVarS. In each class, init fills a
 * static, class-wide list of station names from the component. The nested converter then offers
 * that list as the closed set of choices for the Stazione property in a property grid. setDefault
 * pre-fills Stazione from whichever station the component reports as current, so new records start
 * attached to the selected station.
 */
using System;

namespace selbeZa
{
    # region csiProbabilitaPioggia

    public class csiProbabilitaPioggia : csiObject
    {

        /// <summary>
        /// The letter prefixes keep the three groups in A, B, C order when a property grid sorts
        /// categories by name.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catMassimiGiornalieri = "B) Massimi giornalieri";
        private const string catMassimiOrari = "C) Massimi orari";

        /// <summary>
        /// This constructor skips init, so the shared station list is not refreshed; the index
        /// overload always refreshes it, and the bool overload lets the caller choose.
        /// </summary>
        public csiProbabilitaPioggia(csiComponent component)
            : base(component, 0) { }
        public csiProbabilitaPioggia(csiComponent component, int index)
            : base(component, index) { init(); }
        public csiProbabilitaPioggia(csiComponent component, int index, bool bInit)
            : base(component, index)
        { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
            // Asks the component for its current object of the parent type; when none is current,
            // Stazione keeps whatever the base defaults set.
            csiObject obj = component.getCurrentObject2(csiParent());
            if (!object.Equals(obj, null))
                setVar("Stazione", obj.getVarS("Nome"));
        }
        public override void init()
        {
            base.init();
            // The result is stored in a static field, so every instance of this class shares one
            // list, and each init replaces it for all of them.
            _ListofStazioni = component.fillStringList(_ListofStazioni, csiParent(), "Nome", false);
        }

        public override string objectName() { return "ProbabilitaPioggia"; }
        public override int csiType() { return 5034; }

        public override int getIcon(int mode) { return 1143; }

        // parents
        public override int csiParent() { return 5012; }
        /// <summary>
        /// The first name is this object's linking variable and the second is the parent's key
        /// variable, the same pair setDefault copies between.
        /// </summary>
        public override string[] csiParentRelation() { return new string[] { "Stazione", "Nome" }; }
        public static string[] _ListofStazioni;

        /// <summary>
        /// Returns getTrue for every mode, so this type adds no checks of its own.
        /// </summary>
        public override csiCheck getCheck(checkMode mode) { return csiCheck.getTrue(); }

        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override Boolean GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) { return true; }
            /// <summary>
            /// Exclusive standard values make the grid offer a fixed drop-down rather than free
            /// text, so Stazione can only be set to a name already in the list.
            /// </summary>
            public override Boolean GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) { return true; }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Only the Stazione property gets choices; any other property using this converter
                // gets null, meaning no list.
                if (context.PropertyDescriptor.Name.Equals("Stazione"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofStazioni);
                else
                    return null;
            }
        }

        // properties
        [System.ComponentModel.Description("Stazione"), System.ComponentModel.Category(catGenerale),
         System.ComponentModel.TypeConverter(typeof(csiProbabilitaPioggia.objStringConverter)),
         RefKey(2, "Stazione.Nome")]
        public String Stazione { get { return getCheckString("Stazione", _ListofStazioni[0]); } }

        /// <summary>
        /// The return period is stored as an integer, so fractional periods cannot be held.
        /// </summary>
        [System.ComponentModel.DisplayName("Periodo di ritorno (T)"), System.ComponentModel.Description("Tempo di ritorno"), System.ComponentModel.Category(catGenerale)]
        public int T { get { return getVarI("T"); } }

        #region Massimi giornalieri

        /// <summary>
        /// This group covers the daily-maxima parameters; Kt_min, a_min and n_min below reuse the
        /// same display names and differ only by category, so the grid relies on the category
        /// heading to tell them apart.
        /// </summary>
        [System.ComponentModel.DisplayName("Coefficiente di crescita (Kt)"), System.ComponentModel.Description("Coefficiente di crescita"), System.ComponentModel.Category(catMassimiGiornalieri),
         System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public Double Kt { get { return getVarD("Kt"); } }

        [System.ComponentModel.DisplayName("Coefficiente a"), System.ComponentModel.Description("Parametro a"), System.ComponentModel.Category(catMassimiGiornalieri),
         System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public Double a { get { return getVarD("a"); } }

        [System.ComponentModel.DisplayName("Coefficiente n"), System.ComponentModel.Description("Parametro n"), System.ComponentModel.Category(catMassimiGiornalieri),
         System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public Double n { get { return getVarD("n"); } }

        #endregion

        #region Massimi orari

        /// <summary>
        /// Stored under the "_min" variable names, which keeps the hourly-maxima values separate
        /// from the daily ones with the same labels.
        /// </summary>
        [System.ComponentModel.DisplayName("Coefficiente di crescita (Kt)"), System.ComponentModel.Description("Coefficiente di crescita"), System.ComponentModel.Category(catMassimiOrari),
         System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public Double Kt_min { get { return getVarD("Kt_min"); } }

        [System.ComponentModel.DisplayName("Coefficiente a"), System.ComponentModel.Description("Parametro a"), System.ComponentModel.Category(catMassimiOrari),
         System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public Double a_min { get { return getVarD("a_min"); } }

        [System.ComponentModel.DisplayName("Coefficiente n"), System.ComponentModel.Description("Parametro n"), System.ComponentModel.Category(catMassimiOrari),
         System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public Double n_min { get { return getVarD("n_min"); } }

        #endregion

    }

    #endregion

    #region csiStatisticaPioggia

    /// <summary>
    /// Shares the station link, list filling and converter pattern of csiProbabilitaPioggia but has
    /// its own static station list, its own type code 5018, and it holds summary statistics instead
    /// of growth coefficients.
    /// </summary>
    public class csiStatisticaPioggia : csiObject
    {

        private const string catGenerale = "A) Generale";
        private const string catMassimiGiornalieri = "B) Massimi giornalieri";
        private const string catMassimiOrari = "C) Massimi orari";

        public csiStatisticaPioggia(csiComponent component)
            : base(component, 0) { }
        public csiStatisticaPioggia(csiComponent component, int index)
            : base(component, index) { init(); }
        public csiStatisticaPioggia(csiComponent component, int index, bool bInit)
            : base(component, index)
        { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
            csiObject obj = component.getCurrentObject2(csiParent());
            if (!object.Equals(obj, null))
                setVar("Stazione", obj.getVarS("Nome"));
        }
        public override void init()
        {
            base.init();
            // Replaces the station list shared by all csiStatisticaPioggia instances; the list in
            // csiProbabilitaPioggia is a separate field and is not touched.
            _ListofStazioni = component.fillStringList(_ListofStazioni, csiParent(), "Nome", false);
        }

        public override string objectName() { return "StatisticaPioggia"; }
        public override int csiType() { return 5018; }

        public override int getIcon(int mode) { return 1142; }

        // parents
        public override int csiParent() { return 5012; }
        public override string[] csiParentRelation() { return new string[] { "Stazione", "Nome" }; }
        public static string[] _ListofStazioni;

        public override csiCheck getCheck(checkMode mode) { return csiCheck.getTrue(); }

        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override Boolean GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) { return true; }
            public override Boolean GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) { return true; }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Returns the current contents of the static list when the grid asks, so an init
                // on any instance changes the choices shown for all of them.
                if (context.PropertyDescriptor.Name.Equals("Stazione"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofStazioni);
                else
                    return null;
            }
        }

        // properties

        [System.ComponentModel.Description("Stazione"), System.ComponentModel.Category(catGenerale),
         System.ComponentModel.TypeConverter(typeof(csiStatisticaPioggia.objStringConverter)),
         RefKey(2, "Stazione.Nome")]
        public String Stazione { get { return getCheckString("Stazione", _ListofStazioni[0]); } }

        /// <summary>
        /// Unlike the numeric fields, the rain duration is kept as free text and gets no converter.
        /// </summary>
        [System.ComponentModel.Description("Durata di pioggia"), System.ComponentModel.Category(catGenerale)]
        public String Durata { get { return getVarS("Durata"); } }

        #region Massimi giornalieri

        /// <summary>
        /// Uses the same double converter as the other numeric fields, so hm, scarto and Cv share
        /// one display format.
        /// </summary>
        [System.ComponentModel.Description("Altezza media di pioggia"), System.ComponentModel.Category(catMassimiGiornalieri),
         System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public Double hm { get { return getVarD("hm"); } }

        [System.ComponentModel.Description("Scarto quadratico medio"), System.ComponentModel.Category(catMassimiGiornalieri),
         System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public Double scarto { get { return getVarD("scarto"); } }

        /// <summary>
        /// The coefficient of variation is read back as stored; this class does not compute it from
        /// hm and scarto.
        /// </summary>
        [System.ComponentModel.Description("Coefficiente di variazione"), System.ComponentModel.Category(catMassimiGiornalieri),
       System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public Double Cv { get { return getVarD("Cv"); } }

        #endregion

    }
    #endregion
}
