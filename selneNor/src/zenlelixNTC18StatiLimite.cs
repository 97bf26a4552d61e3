/*
 * Stores a project's limit-state settings: whether longitudinal reinforcement is checked for SLU
 * shear, the concrete and steel resistance factors, and the environment and reinforcement type for
 * the cracking check. The last two are limited to lists held by selviRen.NTC18 through a nested
 * drop-down converter.
 */
using System;
using System.ComponentModel;

namespace selneNor
{
    public class zenlelixNTC18StatiLimite : zenlelixObject
    {

        private const string catResistenza = "F1) Fattori di resistenza di calcolo Gamma";
        private const string catFessurazione = "F2) Verifica a Fessurazione";

        #region COSTRUTTORI

        /// <summary>
        /// Does not call init(); only the indexed constructor does.
        /// </summary>
        public zenlelixNTC18StatiLimite(zenlelixComponent component)
            : base(component, 0)
        {
        }

        public zenlelixNTC18StatiLimite(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }

        #endregion

        #region UPDATERS

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Besides the base defaults, sets the concrete factor to 1.5 and the steel factor to
            // 1.15.
            SLU_fcd = 1.5;
            SLU_fsd = 1.15;
        }

        #endregion

        public override string objectName()
        {
            return "NTC18StatiLimite";
        }

        public override int zenlelixType()
        {
            return 3152;
        }

        public override bool isSingle()
        {
            return true;
        }

        [Description("Verifica armatura longitudinale per SLU di taglio"),
         Category("A) Generale"),
         TypeConverter(typeof(pellelixBooleanConverter))]
        public bool SLU_VerArmTaglio
        {
            get
            {
                // Reads the raw string first: an empty value or 0 gives false without going
                // through getVarB, and getVarB converts any other value.
                string val = getVarS("SLU_VerArmTaglio");
                if (val.Equals("0") || val.Equals("")) return false;
                else return getVarB("SLU_VerArmTaglio");
            }
            set
            {
                setVar("SLU_VerArmTaglio", value);
            }
        }
        
        [Description("SLU per cls"),
         DisplayName("SLU per cls"),
        Category(catResistenza)]
        public double SLU_fcd
        {
            get
            {
                return getVarD("SLU_fcd");
            }
            set
            {

                setVar("SLU_fcd", value);
            }
        }

        [Description("SLU per acciaio"),
         DisplayName("SLU per acciaio"),
        Category(catResistenza)]
        public double SLU_fsd
        {
            get
            {
                return getVarD("SLU_fsd");
            }
            set
            {

                setVar("SLU_fsd", value);

            }
        }
                                   
        [Description("Condizioni ambiente per SL fessurazione"),
        Category(catFessurazione),
        TypeConverter(typeof(objStringConverter))]
        public string SLF_ambiente
        {
            get
            {
                // Uses the first environment in the NTC18 list as the default.
                return getCheckString("SLF_ambiente", selviRen.NTC18._ListofTipoAmbiente[0]);
            }
            set
            {
                setVar("SLF_ambiente", value);
            }
        }

        [Description("Tipo di armatura per SL fessurazione"),
       Category(catFessurazione),
       TypeConverter(typeof(objStringConverter))]
        public string SLF_armatura
        {
            get
            {
                // Uses the first reinforcement type in the NTC18 list as the default.
                return getCheckString("SLF_armatura", selviRen.NTC18._ListofTipoArmatura[0]);
            }
            set
            {
                setVar("SLF_armatura", value);
            }
        }

        /// <summary>
        /// Makes SLF_ambiente and SLF_armatura closed drop-downs fed by the NTC18 lists, chosen by
        /// property name; any other name returns null.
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

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("SLF_ambiente")) return new TypeConverter.StandardValuesCollection(selviRen.NTC18._ListofTipoAmbiente);
                else if (context.PropertyDescriptor.Name.Equals("SLF_armatura")) return new TypeConverter.StandardValuesCollection(selviRen.NTC18._ListofTipoArmatura);
                else return null;
            }
        }
    }
}
