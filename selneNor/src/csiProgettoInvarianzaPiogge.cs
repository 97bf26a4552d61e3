/*
 * Extends the invariance project with the parameters of a rainfall law, each kept in the shared
 * variable store through getVarD and setVar. TipoLP selects the law. A private StringConverter
 * offers its allowed values as a closed drop-down in a property grid. getHideProperties reads the
 * same TipoLP to decide which parameters are hidden. The coefficient "a" and the exponent n feed
 * the depth–duration formula that derived methods such as the rain–outflow balance use.
 */
using System;
using System.ComponentModel.Design;
using System.Design;
using System.ComponentModel;
using selviRen;
using System.Xml.XPath;
using Microsoft.Win32;
using selneNor.tables;
using selneNor.Files;
using System.Collections.Generic;
using System.Linq;
using selneNor.core;
using selneNor.utility;
using System.Net.NetworkInformation;
using csiLicenziamento.Config;

namespace selneNor
{
    /// <summary>
    /// Progetto di invaso con parametri generici di pioggia
    /// </summary>
    public class csiProgettoInvarianzaPiogge : csiProgettoInvarianza
    {
        /// <summary>
        /// Passes index 0 and skips init, unlike the indexed constructor, which calls init after
        /// the base constructor has run.
        /// </summary>
        public csiProgettoInvarianzaPiogge(csiComponent component)
            : base(component, 0)
        {
        }

        public csiProgettoInvarianzaPiogge(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        /// <summary>
        /// Starts from the base list and adds to it. The check is a case-sensitive substring match
        /// on TipoLP. Without "Lombardia", all six regional parameters (a1, the three GEV
        /// coefficients, Tr, wT) and aT are hidden, leaving the generic "a". With "Lombardia", only
        /// "a" is hidden. While _ListofTipoLP holds only "Generica", the second branch is reached
        /// only if TipoLP gets another value through setVar.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> res = new List<string> ();
            res.AddRange(base.getHideProperties());
            if (!TipoLP.Contains("Lombardia"))
            {
                res.Add("a1");
                res.Add("GEV_alfa");
                res.Add("GEV_K");
                res.Add("GEV_eps");
                res.Add("Tr");
                res.Add("wT");
                res.Add("aT");
            }
            else res.Add("a");
            return res.ToArray();
        }

        /// <summary>
        /// lista delle tipologie di legge di pioggia
        /// </summary>
        public static String[] _ListofTipoLP = { "Generica" };

        #region proprietà generali


        [DisplayName("Legge di pioggia")]
        [Description("Legge di pioggia adottata")]
        [Category("B) Legge di pioggia")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string TipoLP
        {
            // The first list entry, "Generica", is passed as the second argument to
            // getCheckString.
            get { return getCheckString("TipoLP", _ListofTipoLP[0]); }
            set { setVar("TipoLP", value); }
        }


        [SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Coefficiente pluviometrico orario")]
        [Description("Coefficiente pluviometrico orario a1")]
        [Category("B) Legge di pioggia")]
        public double a1
        {
            get { return getVarD("a1"); }
            set { setVar("a1", value); ; }
        }

        /// <summary>
        /// classe di conversione per la gestione di oggetti Stringa
        /// </summary>
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Returning true here and from GetStandardValuesExclusive makes a property grid show a
            /// drop-down that accepts only listed values.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the TipoLP property gets the list. Any other property using this converter
                // gets null, so it has no standard values.
                if (context.PropertyDescriptor.Name.Equals("TipoLP"))
                    return new StandardValuesCollection(_ListofTipoLP);
                else
                    return null;
            }
        }

        [DisplayName("GEV alfa")]
        [Description("Coefficiente GEV alfa")]
        [Category("B) Legge di pioggia")]
        public double GEV_alfa
        {
            get { return getVarD("GEV_alfa"); }
            set { setVar("GEV_alfa", value); ; }
        }

        [DisplayName("GEV K")]
        [Description("Coefficiente GEV K")]
        [Category("B) Legge di pioggia")]
        public double GEV_K
        {
            get { return getVarD("GEV_K"); }
            set { setVar("GEV_K", value); ; }
        }

        [DisplayName("GEV eps")]
        [Description("Coefficiente GEV eps")]
        [Category("B) Legge di pioggia")]
        public double GEV_eps
        {
            get { return getVarD("GEV_eps"); }
            set { setVar("GEV_eps", value); ; }
        }

        [SdMAttribute(uSdM.anno, uSdM.anno)]
        [DisplayName("Tempo di ritorno adottato")]
        [Description("Tempo di ritorno adottato")]
        [Category("B) Legge di pioggia")]
        public double Tr
        {
            get { return getVarD("Tr"); }
            set { setVar("Tr", value); ; }
        }

        [DisplayName("Coefficiente di crescita")]
        [Description("Coefficiente di crescita con Tr")]
        [Category("B) Legge di pioggia")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double wT
        {
            // wT has a getter only, so its value comes from whatever code writes "wT" into the
            // store.
            get { return getVarD("wT"); }
        }

        [DisplayName("Coefficiente di scala n")]
        [Description("Coefficiente di scala n")]
        [Category("B) Legge di pioggia")]
        public double n
        {
            // n is the exponent of the rain law, so it shapes the critical duration the derived
            // method computes.
            get { return getVarD("n"); }
            set { setVar("n", value); ; }
        }

        [SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Coefficiente pluviometrico a")]
        [Description("Coefficiente pluviometrico a")]
        [Category("B) Legge di pioggia")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double aT
        {
            // aT is hidden unless TipoLP contains "Lombardia", and this class never writes it.
            get { return getVarD("aT"); }
        }


        [SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Coefficiente pluviometrico a")]
        [Description("Coefficiente pluviometrico a")]
        [Category("B) Legge di pioggia")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double a
        {
            // "a" is the generic coefficient read by derived classes, and it is hidden when TipoLP
            // contains "Lombardia".
            get { return getVarD("a"); }
            set { setVar("a", value); ; }
        }


        #endregion proprietà generali
    }
}
