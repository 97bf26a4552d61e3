/*
 * Sizes a set of parallel tanks from the plant's BOD5 load and a volumetric load factor, then
 * checks the chosen size. Every value lives in the object's variable store through getVar and
 * setVar, so the properties below are views on that store and recalc fills the read-only ones.
 * recalc("@default") seeds the inputs, proposes a circular diameter and then hands over to
 * recalc("@calc"). That branch rederives area, volume and surface load from whatever the user has
 * set and writes the two pass/fail strings. The shape Forma drives both the area formula and which
 * dimensions getHideProperties hides, and objStringConverter limits it to the two listed shapes.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiDepFiltroPercolatore : csiElementoDep
    {
        /// <summary>
        /// Builds without calling init, unlike the overloads below, which run it always or only
        /// when bInit is true.
        /// </summary>
        public csiDepFiltroPercolatore(csiComponent component) : base(component) { }
        public csiDepFiltroPercolatore(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiDepFiltroPercolatore(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Overwrites the base defaults with the values of the object the component returns for
            // this type code, so new instances start from that object's settings.
            copyFrom(component.getObject(csiType()));
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "DepFiltroPercolatore";
        }
        public override int csiType()
        {
            return 289;
        }
        public override int getIcon(int mode)
        {
            return 292;
        }

        public override string[] getHideProperties() //nasconde le proprietà non valorizzate in quel momento
        {
            List<string> hideProperties = new List<string>(base.getHideProperties());

            // Compares with the first list entry, which Forma also passes as its fallback, so a
            // circular tank hides Lunghezza and Larghezza and any other shape hides Diametro.
            // recalc tests the literal "circolare" instead, so the two agree only while that stays
            // the first entry of _ListofForma.
            if (Forma.Equals(_ListofForma[0]))
                hideProperties.AddRange(new string[] { "Lunghezza", "Larghezza" });
            else
                hideProperties.AddRange(new string[] { "Diametro" });
            return hideProperties.ToArray();
        }
        public override bool recalc(string name) //ricalcola gli aggregati
        {
            // A rename changes no sizing input, so it returns without recalculating; any name not
            // matched below falls through to the full "@calc" pass.
            if (name.Equals("Nome")) return true;
            else if (name.Equals("@default"))
            {
                setVar("Qn", impianto.Qn);
                setVar("Qmax", impianto.Qtot);
                QBOD5 = impianto.CcBOD5 * 0.7;
                Fcv = 0.4;
                nVasche = 2;
                Altezza = 3;

                // Worked example: CcBOD5 = 100 gives QBOD5 = 70 and Vm = 70 / 0.4 = 175, so Vmin1
                // = 87.5 per tank and the area needed per tank is 87.5 / 3 ≈ 29.17.
                double Vm = QBOD5 / Fcv; //Volume minimo
                setVar("Vmin", Vm);
                if (nVasche > 0)
                    setVar("Vmin1", Vm / nVasche);
                // Area each tank needs so that its volume reaches Vmin1 at the height Altezza.
                double Vmx = Vm / nVasche / Altezza; //Superficie minima
                Forma = "circolare";
                // Diameter of a circle of area Vmx, rounded to one decimal, plus 0.1. Rounding
                // loses at most 0.05, so the result is never below the exact diameter and Volume
                // meets Vmin1. In the example sqrt(4 × 29.17 / π) ≈ 6.09 rounds to 6.1 and becomes
                // 6.2, giving about 30.19 m² and 90.6 m³ against 87.5.
                Diametro = System.Math.Round(System.Math.Sqrt(4 * Vmx / System.Math.PI), 1) + 0.1;
                setVar("Superficie", System.Math.PI * System.Math.Pow(Diametro, 2) / 4);
                // Superficie is read back from the store, so it must be written on the line above
                // before Volume and Cis use it.
                setVar("Volume", Superficie * Altezza);
                setVar("Cis", Qmax / (nVasche * Superficie));
                // "@calc" repeats the derivation with the values just seeded and is the only
                // branch that writes Verifica1 and Verifica2.
                return recalc("@calc");
            }
            else if (name.Equals("@calc"))
            {
                // Unlike "@default", this branch keeps the user's Fcv, nVasche, Altezza, Forma and
                // dimensions and only refreshes the flows and QBOD5 from the plant.
                setVar("Qn", impianto.Qn);
                setVar("Qmax", impianto.Qtot);
                QBOD5 = impianto.CcBOD5 * 0.7;

                double Vm = QBOD5 / Fcv; //Volume minimo
                setVar("Vmin", Vm);
                if (nVasche > 0)
                    setVar("Vmin1", Vm / nVasche);
                double Vmx = Vm / nVasche / Altezza; //Superficie minima
                // The area follows the selected shape: π·D²/4 for a circular tank, otherwise
                // Lunghezza × Larghezza, for example 10 × 3 = 30 m².
                if (Forma.Equals("circolare"))
                    setVar("Superficie", System.Math.PI * System.Math.Pow(Diametro, 2) / 4);
                else
                    setVar("Superficie", Lunghezza * Larghezza);
                setVar("Volume", Superficie * Altezza);
                // Surface load on the maximum flow: Qmax = 200 over 2 tanks of 30.19 m² gives
                // about 3.31.
                setVar("Cis", Qmax / (nVasche * Superficie));

                // Passes when one tank's volume is at least the per-tank minimum Vmin1.
                bool b = (Volume >= Vmin1);
                if (b)
                    setVar("Verifica1", "Verificato");
                else
                    setVar("Verifica1", "Non verificato");
                // Passes only when the surface load is strictly above 2, so exactly 2 reads as
                // "Non verificato".
                b = (Cis > 2);
                if (b)
                    setVar("Verifica2", "Verificato");
                else
                    setVar("Verifica2", "Non verificato");

                return true;
            }
            return recalc("@calc");
        }

        #region Ingressi

        /// <summary>
        /// Qn and Qmax have no setter; their values come only from recalc copying the plant's
        /// flows.
        /// </summary>
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata media")]
        [Description("Portata media")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qn { get { return getVarD("Qn"); } }

        [Range("[1;10]")]
        [DisplayName("Massima portata")]
        [Description("Massima portata all'impianto")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qmax { get { return getVarD("Qmax"); } }
        #endregion

        #region dataset

        [DisplayName("Concentrazione BOD5")]
        [Description("Concentrazione BDO5 dalla sedimentazione primaria Kg BOD5/d")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double BOD5 { get { return getVarD("BOD5"); } set { setVar("BOD5", value); } }

        /// <summary>
        /// Has a setter, but each recalc branch that sizes the tank overwrites it with 0.7 times
        /// the plant's CcBOD5.
        /// </summary>
        [DisplayName("Portata BOD5")]
        [Description("Portata BDO5 dalla sedimentazione primaria Kg BOD5/d")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double QBOD5 { get { return getVarD("QBOD5"); } set { setVar("QBOD5", value); } }

        [DisplayName("Fattore di carico volumetrico")]
        [Description("Fattore di carico volumetrico")]
        [Category("C) Ingressi")]
        public double Fcv { get { return getVarD("Fcv"); } set { setVar("Fcv", value); } }
        #endregion

        #region Vasca
        /// <summary>
        /// Vmin, Vmin1, Superficie, Volume and Cis are read-only outputs written by recalc, so they
        /// keep their last values until the next recalc.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume minimo")]
        [Description("Volume minimo")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmin { get { return getVarD("Vmin"); } }

        /// <summary>
        /// The order matters: entry 0 is the default shape and the one getHideProperties treats as
        /// circular.
        /// </summary>
        public static string[] _ListofForma = new string[] { "circolare", "rettangolare" };
        [Description("Forma")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(objStringConverter))]
        public string Forma
        {
            // Passes the first list entry to getCheckString as the fallback value.
            get { return getCheckString("Forma", _ListofForma[0]); }
            set { setVar("Forma", value); }
        }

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
        [DisplayName("Diametro vasca")]
        [Description("Lunghezza vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Diametro { get { return getVarD("Diametro"); } set { setVar("Diametro", value); } }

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

        #endregion
        #region calcoli di potenza
        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie")]
        [Description("Superficie effettiva di progetto")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Superficie { get { return getVarD("Superficie"); } }

        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume vasca")]
        [Description("Volume della vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Volume { get { return getVarD("Volume"); } }

        [DisplayName("Carico idrico superficiale")]
        [Description("Carico idrico superficiale")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Cis { get { return getVarD("Cis"); } }

        #endregion

        #endregion

        #region verifiche
        [DisplayName("Volume vasca")]
        [Description("Volume vasca")]
        [Category("V) Verifiche")]
        public string Verifica1
        {
            get { return getVarS("Verifica1"); }
        }

        [DisplayName("Carico idraulico superficiale")]
        [Description("Carico idraulico superficiale")]
        [Category("V) Verifiche")]
        public string Verifica2
        {
            get { return getVarS("Verifica2"); }
        }
        #endregion

        /// <summary>
        /// Makes Forma a closed drop-down: exclusive standard values stop free text, and only the
        /// Forma property gets the list.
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
                if (context.PropertyDescriptor.Name.Equals("Forma"))
                    return new StandardValuesCollection(csiDepFiltroPercolatore._ListofForma);
                // Any other property using this converter gets no standard values.
                return null;
            }
        }

    }

}
