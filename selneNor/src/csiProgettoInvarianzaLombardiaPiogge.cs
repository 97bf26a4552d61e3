/*
 * Rain-law layer shared by the Lombardy rain-based invariance classes. It keeps the rain-law
 * choice TipoLP, the plain coefficient a, the GEV growth-curve inputs (a1, alfa, K, eps and return
 * period Tr) and the exponent n, all as named variables through getVarD and setVar. wT and aT are
 * read-only here and are written by the subclasses' recalc. getHideProperties switches which group
 * the property grid shows: when TipoLP contains "Lombardia" the GEV group is shown and a is
 * hidden, otherwise the reverse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.Design;
using selneNor;
using selneNor.core;

namespace selneNor
{
    public class csiProgettoInvarianzaLombardiaPiogge : csiProgettoInvarianzaLombardia
    {

        /// <summary>
        /// These are the choices for TipoLP: the converter offers exactly this array, and its first
        /// entry is the getter's default. An entry without "Lombardia" would make the grid show a
        /// and hide the GEV group, and would make the sole-rain method use a instead of aT.
        /// </summary>
        public static string[] _ListofTipoLP = new string[] { "Arpa Lombardia" };

        [System.ComponentModel.DisplayName("Legge di pioggia")]
        [System.ComponentModel.Description("Legge di pioggia adottata")]
        [System.ComponentModel.Category(catLeggePioggia)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [Refresh(true,false,false)]
        public string TipoLP
        {
            get
            {
                // The first list entry is passed to getCheckString as the default.
                return getCheckString("TipoLP", _ListofTipoLP[0]);
            }
            set
            {
                setVar("TipoLP", value);
            }
        }

        /// <summary>
        /// Turns TipoLP into a closed drop-down: standard values are supported and exclusive, so
        /// free text is not offered.
        /// </summary>
        class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Only TipoLP gets the list, and any other property name gets no values.
                if (context.PropertyDescriptor.Name.Equals("TipoLP"))
                    return new StandardValuesCollection(_ListofTipoLP);
                else
                    return null;
            }
        }

        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [System.ComponentModel.DisplayName("Coefficiente pluviometrico orario")]
        [System.ComponentModel.Description("Coefficiente pluviometrico orario a1")]
        [System.ComponentModel.Category(catLeggePioggia)]
        public double a1
        {
            get
            {
                return getVarD("a1");
            }
            set
            {
                setVar("a1", value);
            }
        }

        [System.ComponentModel.DisplayName("GEV alfa")]
        [System.ComponentModel.Description("Coefficiente GEV alfa")]
        [System.ComponentModel.Category(catLeggePioggia)]
        public double GEV_alfa
        {
            get
            {
                return getVarD("GEV_alfa");
            }
            set
            {
                setVar("GEV_alfa", value);
            }
        }

        /// <summary>
        /// Subclasses skip the GEV step when K is 0, because the growth formula divides by K.
        /// </summary>
        [System.ComponentModel.DisplayName("GEV K")]
        [System.ComponentModel.Description("Coefficiente GEV K")]
        [System.ComponentModel.Category(catLeggePioggia)]
        public double GEV_K
        {
            get
            {
                return getVarD("GEV_K");
            }
            set
            {
                setVar("GEV_K", value);
            }
        }

        [System.ComponentModel.DisplayName("GEV eps")]
        [System.ComponentModel.Description("Coefficiente GEV eps")]
        [System.ComponentModel.Category(catLeggePioggia)]
        public double GEV_eps
        {
            get
            {
                return getVarD("GEV_eps");
            }
            set
            {
                setVar("GEV_eps", value);
            }
        }


        /// <summary>
        /// Subclasses compute ln(Tr / (Tr - 1)), which is finite and defined only for Tr above 1. A
        /// value of 0 makes them skip the GEV step.
        /// </summary>
        [SdM(uSdM.anno, uSdM.anno)]
        [System.ComponentModel.DisplayName("Tempo di ritorno adottato")]
        [System.ComponentModel.Description("Tempo di ritorno adottato")]
        [System.ComponentModel.Category(catLeggePioggia)]
        public double Tr
        {
            get
            {
                return getVarD("Tr");
            }
            set
            {
                setVar("Tr", value);
            }
        }

        /// <summary>
        /// Set by subclasses to eps + alfa / K * (1 - ln(Tr / (Tr - 1))^K); there is no setter
        /// here.
        /// </summary>
        [System.ComponentModel.DisplayName("Coefficiente di crescita")]
        [System.ComponentModel.Description("Coefficiente di crescita con Tr")]
        [System.ComponentModel.Category(catLeggePioggia)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double wT
        {
            get
            {
                return getVarD("wT");
            }
        }

        /// <summary>
        /// This is the exponent of the rain law. The sole-rain method raises to 1/(n-1), so it
        /// needs n different from 1.
        /// </summary>
        [System.ComponentModel.DisplayName("Coefficiente di scala n")]
        [System.ComponentModel.Description("Coefficiente di scala n")]
        [System.ComponentModel.Category(catLeggePioggia)]
        public double n
        {
            get
            {
                return getVarD("n");
            }
            set
            {
                setVar("n", value);
            }
        }

        /// <summary>
        /// Holds wT * a1 once a subclass computes it. It shares its display name with a, and
        /// getHideProperties shows only one of the two.
        /// </summary>
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [System.ComponentModel.DisplayName("Coefficiente pluviometrico a")]
        [System.ComponentModel.Description("Coefficiente pluviometrico a")]
        [System.ComponentModel.Category(catLeggePioggia)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double aT
        {
            get
            {
                return getVarD("aT");
            }
        }

        /// <summary>
        /// Used directly as the rain coefficient when TipoLP lacks "Lombardia", and hidden
        /// otherwise.
        /// </summary>
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [System.ComponentModel.DisplayName("Coefficiente pluviometrico a")]
        [System.ComponentModel.Description("Coefficiente pluviometrico a")]
        [System.ComponentModel.Category(catLeggePioggia)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double a
        {
            get
            {
                return getVarD("a");
            }
            set
            {
                setVar("a", value);
            }
        }
       
        #region CONSTRUCTORS
        /// <summary>
        /// Unlike the indexed constructor, this one does not call init().
        /// </summary>
        public csiProgettoInvarianzaLombardiaPiogge(csiComponent component)
            : base(component, 0)
        {
        }

        public csiProgettoInvarianzaLombardiaPiogge(csiComponent component, int index)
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

        #endregion

        public override string[] getHideProperties()
        {
            List<string> res = new List<string>();
            // Starting from the base list keeps the properties the base class hides hidden here
            // too.
            res.AddRange(base.getHideProperties());
            // The test is a case-sensitive substring match, so "Arpa Lombardia" counts as
            // Lombardy.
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
            else
                res.Add("a");
            return res.ToArray();
        }




    }
}
