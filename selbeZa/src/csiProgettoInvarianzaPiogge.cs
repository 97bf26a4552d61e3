/*
 * Exposes the rainfall-law inputs of an invariance project as property-grid properties, each
 * stored through the inherited getVarD/setVar variable store. The value of TipoLP decides, through
 * getHideProperties, which parameter set the grid shows. A TipoLP containing "Lombardia" shows a1,
 * the GEV coefficients, Tr, wT and aT and hides a; any other value does the reverse. TipoLP itself
 * is picked from a closed dropdown that the nested converter builds from _ListofTipoLP.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace selbeZa
{
    public class csiProgettoInvarianzaPiogge : csiProgettoInvarianza
    {

        /// <summary>
        /// Unlike the other two constructors, this one passes index 0 and never calls init, so
        /// initialisation is left to the caller.
        /// </summary>
        public csiProgettoInvarianzaPiogge(csiComponent component) : base(component, 0) { }
        public csiProgettoInvarianzaPiogge(csiComponent component, int index) : base(component, index) { init(); }
        public csiProgettoInvarianzaPiogge(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        /// <summary>
        /// Starts from the base list so names hidden by the base class stay hidden, then adds names
        /// according to TipoLP. The test is a case-sensitive substring match, so any value
        /// containing "Lombardia" selects that set. Example: with TipoLP "Generica" the result is
        /// the base names plus a1, GEV_alfa, GEV_K, GEV_eps, Tr, wT and aT, leaving a and n
        /// visible.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hp = new List<string>();
            hp.AddRange(base.getHideProperties());
            if (!TipoLP.Contains("Lombardia"))
            {
                hp.Add("a1");
                hp.Add("GEV_alfa");
                hp.Add("GEV_K");
                hp.Add("GEV_eps");
                hp.Add("Tr");
                hp.Add("wT");
                hp.Add("aT");
            }
            else
                hp.Add("a");
            return hp.ToArray();
        }

        #region variabili output


        /// <summary>
        /// Static, so every instance and the converter share it; each entry becomes one dropdown
        /// choice, and the first entry is what TipoLP hands to getCheckString.
        /// </summary>
        public static string[] _ListofTipoLP = new string[] { "Generica" };
        /// <summary>
        /// Returning true from both GetStandardValuesSupported and GetStandardValuesExclusive makes
        /// the property grid show a dropdown that accepts only the listed values, not free text.
        /// </summary>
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

            /// <summary>
            /// Only the property named "TipoLP" gets a list; for any other property null is
            /// returned, which means no standard values.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("TipoLP"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoLP);
                return null;
            }
        }

        /// <summary>
        /// Tipologia di LP
        /// </summary>
        [DisplayName("Legge di pioggia")]
        [Description("Legge di pioggia adottata")]
        [Category("B) Legge di pioggia")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string TipoLP
        {
            // The getter passes the first list entry as the second argument to getCheckString. The
            // setter stores any string it receives; only the grid's exclusive dropdown limits
            // entries to the list.
            get { return getCheckString("TipoLP", _ListofTipoLP[0]); }
            set { setVar("TipoLP", value); }
        }

        [selbeZa.SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Coefficiente pluviometrico orario")]
        [Description("Coefficiente pluviometrico orario a1")]
        [Category("B) Legge di pioggia")]
        public double a1 { get { return getVarD("a1"); } set { setVar("a1", value); } }

        [DisplayName("GEV alfa")]
        [Description("Coefficiente GEV alfa")]
        [Category("B) Legge di pioggia")]
        public double GEV_alfa { get { return getVarD("GEV_alfa"); } set { setVar("GEV_alfa", value); } }

        [DisplayName("GEV K")]
        [Description("Coefficiente GEV K")]
        [Category("B) Legge di pioggia")]
        public double GEV_K { get { return getVarD("GEV_K"); } set { setVar("GEV_K", value); } }
        [DisplayName("GEV eps")]
        [Description("Coefficiente GEV eps")]
        [Category("B) Legge di pioggia")]
        public double GEV_eps { get { return getVarD("GEV_eps"); } set { setVar("GEV_eps", value); } }
        [selbeZa.SdMAttribute(uSdM.anno, uSdM.anno)]
        [DisplayName("Tempo di ritorno adottato")]
        [Description("Tempo di ritorno adottato")]
        [Category("B) Legge di pioggia")]
        public double Tr { get { return getVarD("Tr"); } set { setVar("Tr", value); } }
        /// <summary>
        /// wT has only a getter, as does aT below, so both show as read-only in the grid; anything
        /// that changes them has to write through setVar under the same name.
        /// </summary>
        [DisplayName("Coefficiente di crescita")]
        [Description("Coefficiente di crescita con Tr")]
        [Category("B) Legge di pioggia")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double wT { get { return getVarD("wT"); } }
        [DisplayName("Coefficiente di scala n")]
        [Description("Coefficiente di scala n")]
        [Category("B) Legge di pioggia")]
        public double n { get { return getVarD("n"); } set { setVar("n", value); } }
        [selbeZa.SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Coefficiente pluviometrico a")]
        [Description("Coefficiente pluviometrico a")]
        [Category("B) Legge di pioggia")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double aT { get { return getVarD("aT"); } }
        /// <summary>
        /// a shares its display name with aT, and getHideProperties hides exactly one of the two
        /// for any TipoLP, so at most one row with that label is shown.
        /// </summary>
        [selbeZa.SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Coefficiente pluviometrico a")]
        [Description("Coefficiente pluviometrico a")]
        [Category("B) Legge di pioggia")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double a { get { return getVarD("a"); } set { setVar("a", value); } }

        #endregion variabili output
    }
}
