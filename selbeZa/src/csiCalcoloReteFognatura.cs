/*
 * Opzioni di calcolo della rete di fognatura ("CalcoloReteFognatura", tipo 3134): metodo di calcolo delle
 * portate, Cotecchia (invaso-Iannelli), formula del coefficiente K, formula di resistenza e precisione
 * delle iterazioni. Le leggono i comandi della rete e l'esportazione in Excel (Xls di pririZo).
 */
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// oggetto csiCalcoloReteFognatura (Calcolo rete di fognatura)
    /// </summary>
    public class csiCalcoloReteFognatura : csiObject
    {
        /// <summary>
        /// Choices the property grid offers for Formula; the first entry is also the value Formula
        /// falls back to, so reordering the array changes the default resistance formula.
        /// </summary>
        public static string[] _ListofFormula = new string[] { "Gauckler-Strickler", "Colebrook-White", "Monomia" };

        /// <summary>
        /// The letter prefixes fix the order of the categories, since the property grid sorts
        /// category names alphabetically, so general data comes before the calculation method.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catMetodo = "B) Metodo di calcolo";

        public csiCalcoloReteFognatura(csiComponent component)
            : base(component, 0)
        {
        }
        public csiCalcoloReteFognatura(csiComponent component, int index)
            : base(component, index)
        {
        }

        /// <summary>
        /// Base defaults run first, then the component supplies a name for this object's type with
        /// an empty prefix, so the base reset cannot overwrite the generated Nome.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }
        public override string objectName()
        {
            return "CalcoloReteFognatura";
        }
        public override int csiType()
        {
            return 3134;
        }
        public override int getIcon(int mode)
        {
            return 1192;
        }
        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Turns Metodo and Formula into closed drop-down lists: supported true makes the grid ask
        /// for standard values, and exclusive true rejects typed text that is not in the list.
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
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is chosen by property name: Metodo reads DefNet._ListofMetodo, Formula
                // reads _ListofFormula, and any other property gets null, meaning no list.
                if (context.PropertyDescriptor.Name.Equals("Metodo"))
                    return new StandardValuesCollection(DefNet._ListofMetodo);
                else if (context.PropertyDescriptor.Name.Equals("Formula"))
                    return new StandardValuesCollection(_ListofFormula);
                else
                    return null;
            }
        }

        [DisplayName("Nome")]
        [Description("Nome")]
        [Category(catGenerale)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [DisplayName("Metodo")]
        [Description("Metodo di calcolo delle portate (corrivazione, invaso, invaso-Iannelli, razionale)")]
        [Category(catMetodo)]
        [TypeConverter(typeof(objStringConverter))]
        public string Metodo
        {
            // Passes "Razionale" to getCheckString as the fallback method.
            get { return getCheckString("Metodo", "Razionale"); }
            set { setVar("Metodo", value); }
        }

        [DisplayName("Cotecchia")]
        [Description("Metodo invaso-Iannelli: volume proprio della rete calcolato sull'intera sezione (Cotecchia)")]
        [Category(catMetodo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Cotecchia
        {
            // Stored through the boolean accessors and shown in the grid through
            // edsBooleanConverter.
            get { return getVarB("Cotecchia"); }
            set { setVarB("Cotecchia", value); }
        }

        [DisplayName("Formula K")]
        [Description("Formula del coefficiente K")]
        [Category(catMetodo)]
        public string FormulaK
        {
            // With no type converter attached, FormulaK is typed as free text rather than picked
            // from a list.
            get { return getVarS("FormulaK"); }
            set { setVar("FormulaK", value); }
        }

        [DisplayName("Formula di resistenza")]
        [Description("Formula di moto uniforme dei collettori")]
        [Category(catMetodo)]
        [TypeConverter(typeof(objStringConverter))]
        public string Formula
        {
            get { return getCheckString("Formula", _ListofFormula[0]); }
            set { setVar("Formula", value); }
        }

        [DisplayName("Precisione")]
        [Description("Precisione delle iterazioni di calcolo")]
        [Category(catMetodo)]
        public double Precisione
        {
            get
            {
                // Any stored value that is not positive, zero included, is replaced by 0.001; for
                // example a stored -0.5 reads as 0.001, while 0.0001 is returned unchanged.
                double d = getVarD("Precisione");
                return d > 0 ? d : 0.001;
            }
            set { setVar("Precisione", value); }
        }
    }
}
