/*
 * Holds two calculation options for slab beams: a reduction coefficient for accidental loads,
 * limited to a fixed list of strings, and a vertical seismic increment in percent. Both values are
 * stored in the inherited named-variable store through setVar, keyed by property name. The nested
 * converter turns coeff_S into a drop-down in a property grid that accepts only the listed values.
 */
using System.Security.Cryptography;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Gestione opzioni di calcolo per le travi rigide dei solai
    /// </summary>
    public class csiOpzioniTASolaio : csiObject
    {
        #region "Costruttori"

        /// <summary>
        /// Passes index 0 to the base and, unlike the overload below, does not call init here.
        /// </summary>
        public csiOpzioniTASolaio(csiComponent component) : base(component, 0)
        {
        }
        public csiOpzioniTASolaio(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        #endregion

        #region "Inherited methods"
        /// <summary>
        /// Inizializza l'oggetto
        /// </summary>
        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Definisce i valori di default
        /// </summary>
        public override void setDefault()
        {
            // Sets no class-specific values; coeff_S still reads as a listed value through the
            // fallback passed in its getter.
            base.setDefault();

        }

        public override string objectName()
        {
            return "OpzioniTASolaio";
        }

        public override int csiType()
        {
            // Type code for this class, different from the 3119 returned by
            // csiOpzioniStampaSolaio.
            return 3104;
        }

        public override bool isSingle()
        {
            return true;
        }

        #endregion

        #region "Proprietà specifiche dell'oggetto"

        /// <summary>
        /// Allowed values for coeff_S, kept as strings so the drop-down shows them exactly as
        /// written; the first entry, "0.33", is also the getter's fallback.
        /// </summary>
        public static string[] _ListofRidSovrac = new string[] { "0.33", "0.50", "1.00" };
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Exclusive standard values mean the grid offers only the listed entries and accepts
            /// no free text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Matches by property name, so the list applies only to coeff_S; any other
                // property given this converter receives null and no standard values.
                if (context.PropertyDescriptor.Name == "coeff_S")
                    return new StandardValuesCollection(_ListofRidSovrac);
                else
                    return null;
            }
        }

        [Description("Coefficiente di riduzione dei sovraccarichi accidentali"), System.ComponentModel.Category("D) Calcolo")]
        [TypeConverter(typeof(objStringConverter))]
        public string coeff_S
        {
            get
            {
                // Passes "0.33", the first allowed value, as the fallback argument to
                // getCheckString.
                return getCheckString("coeff_S", _ListofRidSovrac[0]);
            }
            set { setVar("coeff_S", value); }
        }

        [Description("Incremento sismico verticale [%]"), System.ComponentModel.Category("D) Calcolo")]
        public double Kv
        {
            get { return getVarD("Kv"); }
            set
            {
                // No range check: any double, including negatives, is stored as given; the
                // description states the unit as percent.
                setVar("Kv", value);
            }
        }

        #endregion
    }
}
