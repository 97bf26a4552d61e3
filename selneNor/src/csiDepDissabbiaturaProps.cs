/*
 * Declares the tank's input and derived quantities as property-grid properties, each backed by a
 * named variable read with getVarD and written with setVar. The inputs are the pipe, tank size,
 * surface loading and air data. Derived getters recompute on every read and pass their result to
 * setVarD or setVarS under their own name. The checks at the end read those derived values, so
 * reading a check recomputes the whole chain beneath it.
 */
using System;
using System.ComponentModel;
using selneNor.Project.Sundial;
using selneNor.core;

namespace selneNor
{
    /// <summary>
    /// DEPURATORE
    /// </summary>
    public partial class csiDepDissabbiatura : csiElementoDep, ICsiInsert
    {

        #region B_in

        /// <summary>
        /// Held in millimetres; init sets 600 when it is 0.
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [DisplayName("Diametro")]
        [Description("Diametro dell'adduzione")]
        [Category("E) Adduzione")]
        public double D
        {
            get { return getVarD("D"); }
            set { setVar("D", value); }
        }

        [DisplayName("Pendenza")]
        [Description("Pendenza della tubazione %")]
        [Category("E) Adduzione")]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
            set { setVar("Pendenza", value); }
        }

        /// <summary>
        /// Index 0 is the default Tipo, and the trailing numbers mark each entry's index, so keep
        /// the order stable.
        /// </summary>
        public static string[] _ListofTipo = new string[] {
				"A canale",			// 0
				"Aerato",			// 1
		};

        [Description("Tipo di dissabbiatore")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // Falls back to the first entry, "A canale", through getCheckString.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        /// <summary>
        /// Gives the property grid a fixed drop-down of tank types. Because the values are
        /// exclusive, free text cannot be typed in.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is tied to Tipo by name, so renaming that property would leave the
                // drop-down empty.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                {
                    return new StandardValuesCollection(_ListofTipo);
                }
                // Any other property gets no list.
                return null;
            }
        }

        [DisplayName("Carico idrico superficiale")]
        [Description("Carico idrico superficiale mc/mq x h")]
        [Category("A) Generale")]
        public double Cis
        {
            get { return getVarD("Cis"); }
            set { setVar("Cis", value); }
        }

        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata di progetto")]
        [Description("Portata di progetto")]
        [Category("A) Generale")]
        public double Q
        {
            get
            {
                double res = 0.0;
                return setVarD("Q", res);
            }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie minima")]
        [Description("Superficie minima di progetto")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Smin
        {
            // Minimum area is design flow over allowed surface loading: with Q 20 m³/h and Cis 20
            // it is 1 m².
            get { return setVarD("Smin", Q / Cis); }
        }
        #endregion


        #region C_vasca


        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza della vasca")]
        [Category("F) Vasca")]
        public double Lung
        {
            get { return getVarD("Lung"); }
            set { setVar("Lung", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza")]
        [Description("Larghezza della vasca")]
        [Category("F) Vasca")]
        public double Larg
        {
            get { return getVarD("Larg"); }
            set { setVar("Larg", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Altezza")]
        [Description("Altezza della vasca")]
        [Category("F) Vasca")]
        public double Alt
        {
            get { return getVarD("Alt"); }
            set { setVar("Alt", value); }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie")]
        [Description("Superficie effettiva di progetto")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Sup
        {
            // With the default 6 m by 3 m tank, Sup is 18 m².
            get { return setVarD("Sup", Lung * Larg); }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Volume")]
        [Description("Volume effettivo di progetto")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vol
        {
            // The defaults give 6 × 3 × 2 = 36 m³. Both tmin and wspec_vasca use this value.
            get { return setVarD("Vol", Lung * Larg * Alt); }
        }

        [SdMAttribute(uSdM.ore, uSdM.ore)]
        [DisplayName("Tempo di detenzione")]
        [Description("Tempo di detenzione minimo")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double tmin
        {
            // Volume divided by flow: the default 36 m³ over a Q of 20 gives 1.8, which
            // Verifica2 multiplies by 60.
            get { return setVarD("tmin", Vol / Q); }
        }

        [DisplayName("Carico idrico superficiale effettivo")]
        [Description("Carico idrico superficiale effettivo mc/mq x h")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Cis_eff
        {
            // Same ratio as Q / Sup but taken from Lung and Larg directly. For Q 20 on 18 m² it is
            // about 1.11, and Verifica3 compares it with Cis.
            get { return setVarD("Cis_eff", Q / (Lung * Larg)); }
        }

        #endregion


        #region I_insufflazione aria

        /// <summary>
        /// init gives Hdiff no default, so e_liquame and the power values depend on it being
        /// entered.
        /// </summary>
        [DisplayName("Profondità diffusori")]
        [SdMAttribute(uSdM.m, uSdM.m)]
        [Description("Profondità diffusori")]
        [Category("I) Sistema di insufflazione aria ")]

        public double Hdiff
        {
            get { return getVarD("Hdiff"); }
            set { setVar("Hdiff", value); }
        }


        [DisplayName("Qaria")]
        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [Description("Portata di aria\r\nProcedure Imhoff 1.5mc aria/mc Vasca")]
        [Category("I) Sistema di insufflazione aria ")]
        public double Qaria
        {
            get { return getVarD("Qaria"); }
            set { setVar("Qaria", value); }
        }

        [DisplayName("Energia liquame")]
        [Description("Energia specifica fornita al liquame")]
        [Category("I) Sistema di insufflazione aria ")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double e_liquame
        {
            get
            {
                // Rises with diffuser depth through the natural log: Hdiff 4 m gives 28.21 × ln
                // 1.4 ≈ 9.49. Hdiff 0 gives 0, and W_vasca and wspec_vasca are then zero as well.
                double Wst_7 = 28.21 * Math.Log(1 + Hdiff / 10) / 1.0;
                return setVarD("e_liquame", Wst_7);
            }
        }

        [DisplayName("Potenza")]
        [Description("Potenza immessa in vasca")]
        [Category("I) Sistema di insufflazione aria ")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double W_vasca
        {
            // Specific energy times air flow, so a Qaria of 0 leaves the power at zero.
            get { return setVarD("W_vasca", e_liquame * Qaria); }
        }

        [DisplayName("Potenza specifica")]
        [Description("Potenza specifica immessa in vasca")]
        [Category("I) Sistema di insufflazione aria ")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double wspec_vasca
        {
            // Power per unit of tank volume: for example, W_vasca 360 in the default 36 m³ tank
            // gives 10.
            get { return setVarD("wspec_vasca", W_vasca / Vol); }
        }


        #endregion


        #region H_out

        [DisplayName("Tempo di detenzione")]
        [Description("Verifica tempo di detenzione idraulica (in tempo di pioggia)")]
        [Category("V) Verifiche")]
        public string Verifica2
        {
            // Passes when tmin × 60 is at least 3. With the 1.8 above it gives 108, which
            // passes.
            get { return setVarS("Verifica2", tmin * 60 >= 3 ? "Verificato" : "Non verificato"); }
        }
        [DisplayName("Carico idrico superficiale")]
        [Description("Verifica carico idrico superficiale")]
        [Category("V) Verifiche")]
        public string Verifica3
        {
            // Passes while the actual surface loading does not exceed the design value Cis, and
            // equality counts as passing.
            get { return setVarS("Verifica3", Cis_eff <= Cis ? "Verificato" : "Non verificato"); }
        }
        [DisplayName("Potenza specifica in vasca")]
        [Description("Potenza specifica in vasca")]
        [Category("V) Verifiche")]
        public string Verifica4
        {
            // Both bounds are inclusive, so 10 and 20 pass while 9.99 or 20.01 fail.
            get { return setVarS("Verifica4", wspec_vasca >= 10 && wspec_vasca <= 20 ? "Verificato" : "Non verificato"); }
        }
        #endregion

    }
}
