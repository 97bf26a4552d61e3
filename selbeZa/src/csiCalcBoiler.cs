/*
 * Sizes a hot-water storage system. From daily demand, use, cold and storage temperatures and the
 * peak and preheat periods, it derives the hourly heat, the storage volume and the coil surface.
 * Inputs and results are named variables on the base calculation object: inputs have range-checked
 * setters and results have read-only properties. init fills zero inputs with defaults, and recalc
 * reads the inputs and writes Qh, Volume and S under the keys those read-only properties read
 * back.
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcBoiler : csiCalcObject
    {
        #region METODI DI CLASSE
        /// <summary>
        /// The letter prefixes keep the property grid, which sorts categories alphabetically,
        /// listing these groups after A) Generale and in this sequence.
        /// </summary>
        public const string catBoiler = "B) Boiler";
        public const string catSerpentina = "C) Serpentina";
        public const string catCaldaia = "D) Caldaia";

        public csiCalcBoiler(csiComponent component)
            : base(component, 0)
        {
            init();
        }
        public csiCalcBoiler(csiComponent component,int index)
            : base(component,index)
        {
            init();
        }
        /// <summary>
        /// Passing false for bInit skips init, so zero inputs keep their zero instead of getting
        /// the defaults.
        /// </summary>
        public csiCalcBoiler(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// base.init runs before the defaults. Each default is written only when the stored value
        /// is zero, so a value already set survives. Each default lies inside its property's range,
        /// so checkRange accepts it. tms has no default, so S stays 0 until tms is given.
        /// </summary>
        public override void init()
        {
            base.init();
            if (Consumo == 0) Consumo = 300;
            if (tu == 0) tu = 40;
            if (tf == 0) tf = 15;
            if (tpu == 0) tpu = 1.5;
            if (ta == 0) ta = 60;
            if (tpr == 0) tpr = 2;
            if (K == 0) K = 520;

        }
        public override string objectName()
        {
            return "CalcBoiler";
        }
        public override int csiType()
        {
            return 3278;
        }
        public override int getIcon(int mode)
        {
            return 76;
        }
        /// <summary>
        /// When tpr + tpu or ta - tf is zero, it returns true without writing anything, so earlier
        /// results stay. With the defaults, Qc = 300 * (40 - 15) = 7500. The hourly heat is 7500 /
        /// (2 + 1.5) ≈ 2142.9, the heat over the preheat period is 2142.9 * 2 ≈ 4285.7, and the
        /// volume is 4285.7 / (60 - 15) ≈ 95.2. With tms = 70, tm is 37.5 and S = 2142.9 / (520 *
        /// (70 - 37.5)) ≈ 0.127.
        /// </summary>
        public override bool recalc(string name)
        {
            if ((tpr + tpu) == 0 || (ta - tf) == 0) return true;
            double Qc = Consumo * (tu - tf);
            double portac = Qc / (tpr + tpu);
            double Volac = portac * tpr;
            double volume = Volac / (ta - tf);
            double tm = (ta + tf) / 2d;
            double S = 0;
            // S stays 0 unless both tms and K are positive.
            if (tms > 0 && K > 0) S = portac / (K * (tms - tm));
            setVar("Qh", portac);
            setVar("Volume", volume);
            setVar("S", S);
            return true;
        }
        #endregion
        #region PROPRIETA'
        #region Generale
        /// <summary>
        /// A value outside the RangeAttribute bounds is not stored: the setter calls showRange
        /// instead and the previous value stays. The other range-checked inputs follow the same
        /// pattern.
        /// </summary>
        [SdMAttribute(uSdM.litri, uSdM.litri)]
        [RangeAttribute("[0;200000]")]
        [DisplayName("Fabbisogno A.C.S.")]
        [Description("Fabbisogno A.C.S. in funzione degli alloggi")]
        [Category("A) Generale")]
        public double Consumo
        {
            get { return getVarD("Consumo"); }
            set { if (checkRange("Consumo", value)) setVar("Consumo", value); else showRange("Consumo"); }
        }
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [RangeAttribute("[30;80]")]
        [DisplayName("Temperatura utilizzo")]
        [Description("Temperatura di utilizzo. Tipicamente 40°")]
        [Category("A) Generale")]
        public double tu
        {
            get { return getVarD("tu"); }
            set { if (checkRange("tu", value)) setVar("tu", value); else showRange("tu"); }
        }
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [RangeAttribute("[5;20]")]
        [DisplayName("Temperatura fredda")]
        [Description("Temperatura di acqua fredda 8°-15°")]
        [Category("A) Generale")]
        public double tf
        {
            get { return getVarD("tf"); }
            set { if (checkRange("tf", value)) setVar("tf", value); else showRange("tf"); }
        }
        [SdMAttribute(uSdM.ore, uSdM.ore)]
        [RangeAttribute("[1;3]")]
        [DisplayName("Intervallo di punta")]
        [Description("Periodo di punta. Tipicamente 1.5ore")]
        [Category("A) Generale")]
        public double tpu
        {
            get { return getVarD("tpu"); }
            set { if (checkRange("tpu", value)) setVar("tpu", value); else showRange("tpu"); }
        }
        #endregion
        #region Boiler
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [RangeAttribute("[50;70]")]
        [DisplayName("Temperatura accumulo")]
        [Description("temperatura di accumulo")]
        [Category(csiCalcBoiler.catBoiler)]
        public double ta
        {
            get { return getVarD("ta"); }
            set { if (checkRange("ta", value)) setVar("ta", value); else showRange("ta"); }
        }
        [SdMAttribute(uSdM.ore, uSdM.ore)]
        [RangeAttribute("[1;3]")]
        [DisplayName("Periodo di preriscaldamento")]
        [Description("periodo di preriscaldamento. Tipicamente 2h")]
        [Category(csiCalcBoiler.catBoiler)]
        public double tpr
        {
            get { return getVarD("tpr"); }
            set { if (checkRange("tpr", value)) setVar("tpr", value); else showRange("tpr"); }
        }
        /// <summary>
        /// Read-only: only recalc writes Volume, S and Qh, so they keep the last computed values
        /// until recalc runs again.
        /// </summary>
        [SdMAttribute(uSdM.litri, uSdM.litri)]
        [DisplayName("Volume boiler")]
        [Description("Volume del boiler")]
        [Category(csiCalcBoiler.catBoiler)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Volume
        {
            get { return getVarD("Volume"); }
        }
        #endregion
        #region Serpentina
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [RangeAttribute("[50;80]")]
        [DisplayName("Temperatura media")]
        [Description("temperatura media del fluido scaldante (media tra entrata e uscita)")]
        [Category(csiCalcBoiler.catSerpentina)]
        public double tms
        {
            get { return getVarD("tms"); }
            set { if (checkRange("tms", value)) setVar("tms", value); else showRange("tms"); }
        }
        [RangeAttribute("[400;600]")]
        [DisplayName("Coeff.di scambio termico")]
        [Description("Coefficiente di scambio termico (500=tubi in ferro,520=tubi in rame) [kcal/h/mq/°C]")]
        [Category(csiCalcBoiler.catSerpentina)]
        public double K
        {
            get { return getVarD("K"); }
            set { if (checkRange("K", value)) setVar("K", value); else showRange("K"); }
        }
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie")]
        [Description("Superficie")]
        [Category(csiCalcBoiler.catSerpentina)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double S
        {
            get { return getVarD("S"); }
        }
        #endregion
        #region Caldaia
        [SdMAttribute(uSdM.kcal_h, uSdM.kcal_h)]
        [DisplayName("Calore orario")]
        [Description("Calore orario")]
        [Category(csiCalcBoiler.catCaldaia)]
        public double Qh
        {
            get { return getVarD("Qh"); }
        }
        #endregion
        #endregion
    }
}
