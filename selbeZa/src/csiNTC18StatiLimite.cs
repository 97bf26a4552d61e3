/*
 * Holds one set of limit-state settings per component, since isSingle returns true. Each property
 * reads and writes a named field through the base getVar/setVar helpers. setDefault seeds the two
 * resistance factors at 1.5 and 1.15. The two SLF_ strings are limited to the NTC18 lists by the
 * nested converter, which the property grid consults through the TypeConverter attribute.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiNTC18StatiLimite : csiObject
    {
        // categorie
        const string catResistenza = "F1) Fattori di resistenza di calcolo Gamma";
        const string catFessurazione = "F2) Verifica a Fessurazione";

        // costruttori
        public csiNTC18StatiLimite(csiComponent component) : base(component, 0) { }
        public csiNTC18StatiLimite(csiComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// Passing bInit false skips init, so the object is built without any setup step.
        /// </summary>
        public csiNTC18StatiLimite(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
            SLU_fcd = 1.5;
            SLU_fsd = 1.15;
        }

        public override string objectName() { return "NTC18StatiLimite"; }
        public override int csiType() { return 3152; }
        public override bool isSingle() { return true; }

        [Description("Verifica armatura longitudinale per SLU di taglio")]
        [Category("A) Generale")]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool SLU_VerArmTaglio
        {
            get
            {
                string vs = getVarS("SLU_VerArmTaglio");
                // An empty or "0" field reads as false. Any other text goes to getVarB, where only
                // text that Boolean.TryParse accepts yields true.
                if (vs.Equals("0") || vs.Equals("")) return false; else return getVarB("SLU_VerArmTaglio");
            }
            set { setVar("SLU_VerArmTaglio", value); }
        }

        [DisplayName("SLU per cls")]
        [Description("SLU per cls")]
        [Category(catResistenza)]
        public double SLU_fcd
        {
            get { return getVarD("SLU_fcd"); }
            set { setVar("SLU_fcd", value); }
        }

        [DisplayName("SLU per acciaio")]
        [Description("SLU per acciaio")]
        [Category(catResistenza)]
        public double SLU_fsd
        {
            get { return getVarD("SLU_fsd"); }
            set { setVar("SLU_fsd", value); }
        }

        [Description("Condizioni ambiente per SL fessurazione")]
        [Category(catFessurazione)]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public string SLF_ambiente
        {
            // Reading can write: if the field is empty or "0", getCheckString stores the first
            // list entry, with table synchronization suspended around the write.
            get { return getCheckString("SLF_ambiente", NTC18._ListofTipoAmbiente[0]); }
            set { setVar("SLF_ambiente", value); }
        }

        [Description("Tipo di armatura per SL fessurazione")]
        [Category(catFessurazione)]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public string SLF_armatura
        {
            get { return getCheckString("SLF_armatura", NTC18._ListofTipoArmatura[0]); }
            set { setVar("SLF_armatura", value); }
        }

        /// <summary>
        /// Exclusive standard values make the grid offer a closed drop-down instead of free text.
        /// </summary>
        public class objStringConverter : StringConverter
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
                // The list is chosen by property name, so renaming either property makes this
                // return null.
                if (context.PropertyDescriptor.Name.Equals("SLF_ambiente")) return new StandardValuesCollection(NTC18._ListofTipoAmbiente);
                else if (context.PropertyDescriptor.Name.Equals("SLF_armatura")) return new StandardValuesCollection(NTC18._ListofTipoArmatura);
                else return null;
            }
        }

    }
}
