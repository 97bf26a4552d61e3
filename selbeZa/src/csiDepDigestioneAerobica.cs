/*
 * Describes a "Digestione Aerobica" element as a set of named values kept by the base element.
 * Each property reads or writes its own variable through getVarD, getVarI, getVarS, getCheckString
 * or setVar, and the lettered categories group them in a property grid. Inputs such as aeration
 * type, loading factor, sludge concentration, tank count, dimensions and aeration figures are
 * settable. The minimum time and volumes, tank volume, power, energy and both checks only read
 * what is stored, since this class never writes them. setDefault copies the component's object for
 * this type number over the base defaults.
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiDepDigestioneAerobica : csiElementoDep
    {
        /// <summary>
        /// Unlike the two constructors below, this one never calls init, so the element keeps only
        /// what the base constructor sets.
        /// </summary>
        public csiDepDigestioneAerobica(csiComponent component) : base(component) { }
        public csiDepDigestioneAerobica(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// With bInit false, init is skipped and the element stays as the base constructor left it
        /// until init is called.
        /// </summary>
        public csiDepDigestioneAerobica(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // The copy runs after base.setDefault, so the values the component holds for this type
            // number override the base defaults; csiType supplies that key.
            copyFrom(component.getObject(csiType()));
        }
        public override void init()
        {
            // Adds nothing to base.init, so this element fills in no input defaults of its own.
            base.init();
        }
        public override string objectName()
        {
            return "DepDigestioneAerobica";
        }
        public override int csiType()
        {
            // setDefault passes this number to component.getObject, so changing it changes which
            // stored defaults the element copies.
            return 278;
        }
        public override int getIcon(int mode)
        {
            // The mode argument is ignored, so every draw mode gets the same icon.
            return 1309;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            // Fixed text that ignores mode and shows no stored values or check results.
            string tip = "Digestione Aerobica";
            return tip;
        }

        #region Input
        /// <summary>
        /// Public and static so the nested converter can offer it as the list; the first entry is
        /// the fallback that TipoAerazione passes to getCheckString.
        /// </summary>
        public static string[] _ListofTipoAerazione = new string[] { "areatore superficiale", "aria insufflata" };
        [DisplayName("Aerazione")]
        [Description("Tipo di aerazione")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoAerazione
        {
            get { return getCheckString("TipoAerazione", _ListofTipoAerazione[0]); }
            set { setVar("TipoAerazione", value); }
        }

        [DisplayName("Fattore di carico")]
        [Description("Fattore di carico organico kg BOD5 / kg SST x d")]
        [Category("C) Ingressi")]
        public double Fc { get { return getVarD("Fc"); } set { setVar("Fc", value); } }

        [DisplayName("Concentrazione media del fango")]
        [Description("Concentrazione media del fango nella miscela aerata kg SST / mc")]
        [Category("C) Ingressi")]
        public double Ca { get { return getVarD("Ca"); } set { setVar("Ca", value); } }

        #endregion
        #region Vasca
        /// <summary>
        /// Getter only: the value is read from the variable "tmin", which this class never computes
        /// or sets, so it shows whatever the base or the copied defaults stored.
        /// </summary>
        [SdM(uSdM.ore, uSdM.ore)]
        [DisplayName("Tempo di detenzione minimo")]
        [Description("Tempo di detenzione minimo")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double tmin { get { return getVarD("tmin"); } }

        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume minimo")]
        [Description("Volume minimo")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmin { get { return getVarD("Vmin"); } }

        /// <summary>
        /// nVasche, NumTurbine and NumCompressori are whole counts read through getVarI, unlike the
        /// double-valued properties around them.
        /// </summary>
        [DisplayName("Numero di vasche")]
        [Description("Numero vasche in parallelo")]
        [Category("F) Vasca")]
        public int nVasche { get { return getVarI("nVasche"); } set { setVar("nVasche", value); } }

        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume minimo vasca")]
        [Description("Volume minimo della singola vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmin1 { get { return getVarD("Vmin1"); } }

        #region Dimensioni
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza vasca")]
        [Description("Lunghezza vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lunghezza { get { return getVarD("Lunghezza"); } set { setVar("Lunghezza", value); } }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza vasca")]
        [Description("Larghezza vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Larghezza { get { return getVarD("Larghezza"); } set { setVar("Larghezza", value); } }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Altezza vasca")]
        [Description("Altezza vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Altezza { get { return getVarD("Altezza"); } set { setVar("Altezza", value); } }

        /// <summary>
        /// Read-only, unlike Lunghezza, Larghezza and Altezza: changing the three dimensions does
        /// not update this stored value anywhere in this class.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume vasca")]
        [Description("Volume della vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Volume { get { return getVarD("Volume"); } }

        #endregion
        #region sistema areazione
        /// <summary>
        /// NumTurbine and NumCompressori are both shown whatever TipoAerazione holds, because this
        /// class hides neither one for the other aeration type.
        /// </summary>
        [DisplayName("Numero di turbine")]
        [Description("Numero di aeratori a turbina per vasca")]
        [Category("S) Sistema di aereazione")]
        public int NumTurbine { get { return getVarI("NumTurbine"); } set { setVar("NumTurbine", value); } }

        [DisplayName("Numero di compressori")]
        [Description("Numero di compressori per vasca")]
        [Category("S) Sistema di aereazione")]
        public int NumCompressori { get { return getVarI("NumCompressori"); } set { setVar("NumCompressori", value); } }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Profondità diffusori")]
        [Description("Profondità diffusori")]
        [Category("S) Sistema di aereazione")]
        public double Hdiff { get { return getVarD("Hdiff"); } set { setVar("Hdiff", value); } }

        [DisplayName("Fattore richiesta O2 alla punta")]
        [Description("Fattore richiesta O2 alla punta kgO2/kgBOD5")]
        [Category("S) Sistema di aereazione")]
        public double Fomax { get { return getVarD("Fomax"); } set { setVar("Fomax", value); } }

        [DisplayName("Fattore richiesta O2 medio")]
        [Description("Fattore richiesta O2 medio kgO2/kgBOD5")]
        [Category("S) Sistema di aereazione")]
        public double Fomedio { get { return getVarD("Fomedio"); } set { setVar("Fomedio", value); } }

        [DisplayName("Capacità specifica di ossigenazione")]
        [Description("Capacità specifica di ossigenazione kgO2/kWh")]
        [Category("S) Sistema di aereazione")]
        public double CsO2 { get { return getVarD("CsO2"); } set { setVar("CsO2", value); } }

        /// <summary>
        /// OCmax and OCmedio are settable inputs here even though they sit beside the computed
        /// power figures; their unit appears only in the description, with no SdM attribute.
        /// </summary>
        [DisplayName("Capacità di ossigenazione alla punta")]
        [Description("Capacità di ossigenazione alla punta kgO2/h")]
        [Category("S) Sistema di aereazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double OCmax { get { return getVarD("OCmax"); } set { setVar("OCmax", value); } }

        [DisplayName("Capacità di ossigenazione medio")]
        [Description("Capacità di ossigenazione medio kgO2/h")]
        [Category("S) Sistema di aereazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double OCmedio { get { return getVarD("OCmedio"); } set { setVar("OCmedio", value); } }

        /// <summary>
        /// PminT and PmaxT are per turbine according to their descriptions, while Pmax is the
        /// total; all three only read stored values.
        /// </summary>
        [SdM(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza minima")]
        [Description("Potenza minima per turbina")]
        [Category("S) Sistema di aereazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double PminT { get { return getVarD("PminT"); } }

        [SdM(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza massima")]
        [Description("Potenza massima per turbina")]
        [Category("S) Sistema di aereazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double PmaxT { get { return getVarD("PmaxT"); } }

        [SdM(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza totale")]
        [Description("Potenza massima totale")]
        [Category("S) Sistema di aereazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pmax { get { return getVarD("Pmax"); } }

        [SdM(uSdM.kWh, uSdM.kWh)]
        [DisplayName("Energia totale")]
        [Description("Energia totale media annuale")]
        [Category("S) Sistema di aereazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Etot { get { return getVarD("Etot"); } }

        /// <summary>
        /// Has no SdM attribute, so its per-inhabitant, per-year unit appears only in the
        /// description text.
        /// </summary>
        [DisplayName("Consumo specifico")]
        [Description("Consumo specifico kWh/ab/anno")]
        [Category("S) Sistema di aereazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Espec { get { return getVarD("Espec"); } }

        #endregion
        #endregion
        #region verifiche
        /// <summary>
        /// Both checks return the stored string as is, so their text depends entirely on what was
        /// last stored under Verifica1 and Verifica2.
        /// </summary>
        [DisplayName("Volume vasca")]
        [Description("Volume vasca")]
        [Category("V) Verifiche")]
        public string Verifica1
        {
            get { return getVarS("Verifica1"); }
        }

        [DisplayName("Fattore di carico volumetrico")]
        [Description("Fattore di carico volumetrico Fc x Ca")]
        [Category("V) Verifiche")]
        public string Verifica2
        {
            get { return getVarS("Verifica2"); }
        }
        #endregion
        /// <summary>
        /// Private and nested, so only attributes inside this class can name it, and only
        /// TipoAerazione does.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // Returning true makes the list exclusive, so the grid accepts only entries from
                // _ListofTipoAerazione and no free text.
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Matches the property by its name string, so renaming TipoAerazione without
                // changing this literal makes the converter return null and leaves the property
                // with no standard values.
                if (context.PropertyDescriptor.Name.Equals("TipoAerazione"))
                    return new StandardValuesCollection(csiDepDigestioneAerobica._ListofTipoAerazione);
                return null;
            }
        }
    }

}
