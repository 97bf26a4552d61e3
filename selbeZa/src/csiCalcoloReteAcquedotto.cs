/*
 * Opzioni di calcolo della rete di acquedotto ("CalcoloReteAcquedotto", tipo 3132): formula di resistenza
 * delle condotte, dotazione idrica e coefficiente di punta. csiAcqNet.calculate, i pozzetti (portate
 * erogate) e la relazione di calcolo le leggono per nome tramite csiParser; il comando "Calcolo" della
 * rete apre questo oggetto.
 */
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// oggetto csiCalcoloReteAcquedotto (Calcolo rete di acquedotto)
    /// </summary>
    public class csiCalcoloReteAcquedotto : csiObject
    {
        /// <summary>
        /// The letter prefixes keep General ahead of Method in the property grid, which sorts
        /// categories alphabetically.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catMetodo = "B) Metodo di calcolo";

        public csiCalcoloReteAcquedotto(csiComponent component)
            : base(component, 0)
        {
        }
        public csiCalcoloReteAcquedotto(csiComponent component, int index)
            : base(component, index)
        {
        }

        /// <summary>
        /// The base defaults are applied first. Nome then comes from component.getNextName, called
        /// with this object's csiType and an empty string.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }
        public override string objectName()
        {
            return "CalcoloReteAcquedotto";
        }
        public override int csiType()
        {
            return 3132;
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
        /// Because both Supported and Exclusive return true, the grid shows a drop-down and accepts
        /// only the listed strings, not free text.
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
                // The property is matched by its name, so only Formula gets a list; any other
                // property that uses this converter gets null. Renaming Formula would cut it off
                // from AcqNet._ListofFormulaEx.
                if (context.PropertyDescriptor.Name.Equals("Formula"))
                    return new StandardValuesCollection(AcqNet._ListofFormulaEx);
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

        [DisplayName("Formula di resistenza")]
        [Description("Formula delle perdite di carico delle condotte (la scabrezza si legge dalla tipologia)")]
        [Category(catMetodo)]
        [TypeConverter(typeof(objStringConverter))]
        public string Formula
        {
            // The first entry of AcqNet._ListofFormulaEx is given to getCheckString as the
            // fallback, so the default formula depends on the order of that list.
            get { return getCheckString("Formula", AcqNet._ListofFormulaEx[0]); }
            set { setVar("Formula", value); }
        }

        [DisplayName("Dotazione")]
        [Description("Dotazione idrica per abitante (l/ab giorno)")]
        [Category(catMetodo)]
        public double Dotazione
        {
            get { return getVarD("Dotazione"); }
            set { setVar("Dotazione", value); }
        }

        [DisplayName("Coefficiente di punta")]
        [Description("Coefficiente di punta della portata erogata")]
        [Category(catMetodo)]
        public double Kp
        {
            get { return getVarD("Kp"); }
            set { setVar("Kp", value); }
        }
    }
}
