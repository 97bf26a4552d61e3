/*
 * Defines two option objects, csiOpzioniTASolaio and csiOpzioniSLSolaio, both single by isSingle.
 * Both store each value through the inherited getVar/setVar accessors under the property's own
 * name. String options are tied to fixed lists: each class has a private converter that the
 * property grid consults by property name, and each getter falls back to the first entry of that
 * same list. csiOpzioniSLSolaio also seeds its two SLU factors in setDefault.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using selneNor.core;
using selneNor.Forms.Controls.DynamicForm;

namespace selneNor
{
    #region Opzioni TA Solaio
    /// <summary>
    /// Only the indexed constructor runs init. setDefault adds no values of its own, so Kv keeps
    /// whatever the base leaves.
    /// </summary>
    [Serializable()]
    [IOCAttribute(TipoOggetto.csiOpzioniTASolaio, 3104, Nome = "OpzioniTASolaio", Icon = icon.geometry)]
    [iconAttribute(icon.modelloCampo)]
    public class csiOpzioniTASolaio : csiObject
    {
        #region Costruttori
        public csiOpzioniTASolaio(csiComponent component) : base(component, 0) { }
        public csiOpzioniTASolaio(csiComponent component, int index) : base(component, index) { init(); }

        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Imposta i campi con i valori di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "OpzioniTASolaio";
        }
        public override int csiType()
        {
            return (int)TipoOggetto.csiOpzioniTASolaio;
        }

        /// <summary>
        /// Shared by the coeff_S getter, which falls back to entry 0, and by the converter, which
        /// offers all three entries as the only choices.
        /// </summary>
        public static string[] _ListofRidSovrac = { "0.33", "0.50", "1.00" };

        public override bool isSingle()
        {
            return true;
        }

        #endregion

        #region Proprietà
        /// <summary>
        /// coeff_S is stored as one of the list's strings, not as a number.
        /// </summary>
        [Description("Coefficiente di riduzione dei sovraccarichi accidentali"), Category("D) Calcolo"), TypeConverter(typeof(objStringConverter))]
        public string coeff_S { get { return getCheckString("coeff_S", _ListofRidSovrac[0]); } set { setVar("coeff_S", value); } }
        [Description("Incremento sismico verticale [%]"), Category("D) Calcolo")]
        public double Kv { get { return getVarD("Kv"); } set { setVar("Kv", value); } }
        #endregion

        #region Sottoclassi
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Matches on the property's name string, so renaming coeff_S without changing this
                // string would leave the grid with no list for it. Every other property gets null.
                if (context.PropertyDescriptor.Name == "coeff_S")
                    return new TypeConverter.StandardValuesCollection(_ListofRidSovrac);
                else
                    return null;
            }
        }
        #endregion
    }
    #endregion

    #region Opzioni SL Solaio
    /// <summary>
    /// setDefault seeds the two SLU factors, and recalc returns false. The two wlim values have
    /// getters only, so they can be read but not set through this class.
    /// </summary>
    [Serializable()]
    [IOCAttribute(TipoOggetto.csiOpzioniSLSolaio, 3105, Nome = "OpzioniSLSolaio", Icon = icon.geometry)]
    [iconAttribute(icon.modelloCampo)]
    public class csiOpzioniSLSolaio : csiObject
    {
        #region Costruttori
        public csiOpzioniSLSolaio(csiComponent component) : base(component, 0) { }
        public csiOpzioniSLSolaio(csiComponent component, int index) : base(component, index) { init(); }

        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Imposta i campi con i valori di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // These are set after base.setDefault, so they replace anything it wrote under the
            // same keys: 1.50 for SLU_fcd and 1.15 for SLU_fsd.
            SLU_fcd = 1.50;
            SLU_fsd = 1.15;
        }

        public override string objectName()
        {
            return "OpzioniSLSolaio";
        }
        public override int csiType()
        {
            return (int)TipoOggetto.csiOpzioniSLSolaio;
        }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Returns false for every name, without consulting the base class.
        /// </summary>
        public override bool recalc(string name)
        {
            return false;
        }

        #endregion

        #region Proprietà
        /// <summary>
        /// Coefficiente di sicurezza del calcestruzzo
        /// </summary>
        [DisplayName("SLU per cls"), Description("SLU per cls"), Category("F1) Fattori di resistenza di calcolo Gamma")]
        public double SLU_fcd { get { return getVarD("SLU_fcd"); } set { setVar("SLU_fcd", value); } }
        /// <summary>
        /// Coefficiente di sicurezza dell' acciaio
        /// </summary>
        [DisplayName("SLU per acciaio"), Description("SLU per acciaio"), Category("F1) Fattori di resistenza di calcolo Gamma")]
        public double SLU_fsd { get { return getVarD("SLU_fsd"); } set { setVar("SLU_fsd", value); } }

        private const string catResistenza = "F1) Fattori di resistenza di calcolo Gamma";
        /// <summary>
        /// Shared category for the four properties below, so they group together in the grid.
        /// </summary>
        private const string catFessurazione = "F2) Verifica a Fessurazione";
        /// <summary>
        /// The fallback is entry 0 of selviRen.Solaio._ListofTipoAmbiente, the same list the
        /// converter offers. SLF_armatura does the same with selviRen.SolaioLC._ListofTipoArmatura.
        /// </summary>
        [Description("Condizioni ambiente per SL fessurazione"), Category(catFessurazione), TypeConverter(typeof(objStringConverter))]
        public string SLF_ambiente { get { return getCheckString("SLF_ambiente", selviRen.Solaio._ListofTipoAmbiente[0]); } set { setVar("SLF_ambiente", value); } }
        [Description("Tipo di armatura per SL fessurazione"), Category(catFessurazione), TypeConverter(typeof(objStringConverter))]
        public string SLF_armatura { get { return getCheckString("SLF_armatura", selviRen.SolaioLC._ListofTipoArmatura[0]); } set { setVar("SLF_armatura", value); } }

        /// <summary>
        /// Apertura limite per combinazione quasi permanente
        /// </summary>
        [DisplayName("wlim quasi permanente"), Description("Apertura fessure limite in condizione quasi permanente"), Category(catFessurazione)]
        public double wlim_qp { get { return getVarD("wlim_qp"); } }
        /// <summary>
        /// Apertura limite per combinazione frequente
        /// </summary>
        [DisplayName("wlim frequente"), Description("Apertura fessure limite  in condizione frequente"), Category(catFessurazione)]
        public double wlim_freq { get { return getVarD("wlim_freq"); } }

        #endregion

        #region Sottoclassi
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Dispatches on the property name with Equals, so these strings must match the
                // property names exactly. Any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("SLF_ambiente"))
                    return new TypeConverter.StandardValuesCollection(selviRen.Solaio._ListofTipoAmbiente);
                else if (context.PropertyDescriptor.Name.Equals("SLF_armatura"))
                    return new TypeConverter.StandardValuesCollection(selviRen.SolaioLC._ListofTipoArmatura);
                else
                    return null;
            }
        }
        #endregion
    }
    #endregion
}
