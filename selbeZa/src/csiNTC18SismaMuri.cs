/*
 * Derives the seismic coefficients for retaining walls from the two peak accelerations and the
 * beta factors chosen for SLV and SLD. update writes soil and topography into the shared
 * NTC18.Sisma calculator, then runs it four times: for SLV, stability, overturning and SLD. Before
 * each calc it sets ag and beta, and afterwards it stores the rounded Kh and Kv the calculator
 * leaves. The stability and overturning betas are derived from the SLV inputs and stored before
 * they are read back. Changing either beta reruns update, and getParameters publishes the ag and K
 * values as the "Sisma" list.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace selbeZa
{
    public class csiNTC18SismaMuri : csiNTC18Sisma
    {
        /// <summary>
        /// Choices offered by objStringConverter for Beta_SLV; the getter uses the first entry as
        /// its default. The strings are parsed with the invariant culture, so they must use a dot
        /// as decimal separator.
        /// </summary>
        public static string[] _ListofBetaSLV = new string[] { "0.38", "1" };
        public static string[] _ListofBetaSLD = new string[] { "0.47", "1" };
        // costruttori
        public csiNTC18SismaMuri(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Runs init, which ends with update, so the derived coefficients exist as soon as the
        /// object is built. The one-argument constructor skips this.
        /// </summary>
        public csiNTC18SismaMuri(csiComponent component, int index) : base(component, index) { init(); }
        public csiNTC18SismaMuri(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
           
        }

        /// <summary>
        /// update comes after base.init, so it reads whatever base.init has set.
        /// </summary>
        public override void init()
        {
            base.init();
            update();
        }

        public override string objectName() { return "NTC18SismaMuri"; }
        public override int csiType() { return 3253; }

        /// <summary>
        /// Picks the stability beta from agg, which update passes as ag_SLV / 9.81. Up to 0.1 it
        /// returns 0.2. Over 0.1 up to 0.2 it returns 0.27 for soil "A" and 0.24 otherwise. Over
        /// 0.2 up to 0.4 it returns 0.3 for "A" and 0.28 otherwise. Above 0.4 no branch applies and
        /// 0 is returned. Example: agg 0.15 on soil "C" returns 0.24.
        /// </summary>
        public double getBetaStab(double agg)
        {
            double a = 0;
            if (agg > 0.2 && agg <= 0.4)
            {
                if (Suolo.Equals("A")) a = 0.3; else a = 0.28;
            }
            if (agg > 0.1 && agg <= 0.2)
            {
                if (Suolo.Equals("A")) a = 0.27; else a = 0.24;
            }
            if (agg <= 0.1) a = 0.2;
            return a;
        }

        public override void update()
        {
            NTC18.Sisma.topografia = Topografia;
            NTC18.Sisma.suolo = Suolo;

            //calcoli per SLV
            double Bslv = Convert.ToDouble(Beta_SLV, CultureInfo.InvariantCulture);
            // A chosen 0.38 gives Beta_Rib = 1.5 × 0.38 = 0.57, while a chosen 1 stays 1. The
            // exact comparison works because "1" parses to exactly 1.0.
            if (Bslv == 1.0) setVar("Beta_Rib", Math.Round(Bslv, 4)); else setVar("Beta_Rib", Math.Round(1.5 * Bslv, 4));
            // Example: ag_SLV 1.47 gives 1.47 / 9.81 ≈ 0.15, so Beta_Stab is 0.27 on soil "A" and
            // 0.24 otherwise.
            setVar("Beta_Stab", Math.Round(getBetaStab(ag_SLV / 9.81), 4));

            // per condizioni di SLV
            NTC18.Sisma.ag = ag_SLV;
            NTC18.Sisma.beta = Convert.ToDouble(Beta_SLV, CultureInfo.InvariantCulture);
            // Kh and Kv are read right after each calc, before the next beta changes the shared
            // calculator's input.
            NTC18.Sisma.calc();
            setVar("Kh_SLV", Math.Round(NTC18.Sisma.Kh, 4));
            setVar("Kv_SLV", Math.Round(NTC18.Sisma.Kv, 4));
            // per condizioni di stabilità
            NTC18.Sisma.beta = Beta_Stab; // beta_stab
            NTC18.Sisma.calc();
            setVar("Kh_Stab", Math.Round(NTC18.Sisma.Kh, 4));
            setVar("Kv_Stab", Math.Round(NTC18.Sisma.Kv, 4));
            // per condizioni di ribaltamento
            NTC18.Sisma.beta = Beta_Rib;
            NTC18.Sisma.calc();
            setVar("Kh_Rib", Math.Round(NTC18.Sisma.Kh, 4));
            setVar("Kv_Rib", Math.Round(NTC18.Sisma.Kv, 4));

            // Calcoli per SLD
            NTC18.Sisma.ag = ag_SLD;
            // SLD runs last with ag_SLD, so the shared calculator is left holding SLD inputs when
            // update returns.
            NTC18.Sisma.beta = Convert.ToDouble(Beta_SLD, CultureInfo.InvariantCulture);
            NTC18.Sisma.calc();
            setVar("Kh_SLD", Math.Round(NTC18.Sisma.Kh, 4));
            setVar("Kv_SLD", Math.Round(NTC18.Sisma.Kv, 4));
        }

        /// <summary>
        /// Only ag and the stored K values are published; the beta values are not in the list.
        /// </summary>
        public override csiParameter.ParametersList getParameters()
        {
            csiParameter.ParametersList p = new csiParameter.ParametersList("Sisma");
            p.set("ag_SLV", ag_SLV);
            p.set("Kh_SLV", Kh_SLV);
            p.set("Kv_SLV", Kv_SLV);
            p.set("Kh_Rib", Kh_Rib);
            p.set("Kv_Rib", Kv_Rib);
            p.set("Kh_Stab", Kh_Stab);
            p.set("Kv_Stab", Kv_Stab);
            p.set("ag_SLD", ag_SLD);
            p.set("Kh_SLD", Kh_SLD);
            p.set("Kv_SLD", Kv_SLD);
            return p;
        }

        [Position(-1, 3, -1)]
        [DisplayName("Beta")]
        [Description("Coefficiente Beta")]
        [Category("B) SLV")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public string Beta_SLV
        {
            // The default passed to getCheckString is the first list entry, "0.38".
            get { return getCheckString("Beta_SLV", csiNTC18SismaMuri._ListofBetaSLV[0]); }
            // Each assignment reruns the whole update, recomputing every derived value, not only
            // the SLV ones.
            set { setVar("Beta_SLV", value); update(); }
        }

        [DisplayName("Kh")]
        [Description("Valore di Kh")]
        [Category("B) SLV")]
        public double Kh_SLV
        {
            // Read-only: this value is written only by update through setVar.
            get { return getVarD("Kh_SLV"); }
        }

        [DisplayName("Kv")]
        [Description("Valore di Kv")]
        [Category("B) SLV")]
        public double Kv_SLV
        {
            get { return getVarD("Kv_SLV"); }
        }

        //RIBALTAMENTO
        [DisplayName("Beta")]
        [Description("Coefficiente Beta")]
        [Category("B.1) Ribaltamento")]
        public double Beta_Rib
        {
            // Derived from Beta_SLV in update; there is no setter.
            get { return getVarD("Beta_Rib"); }
        }

        [DisplayName("Kh")]
        [Description("Valore di Kh")]
        [Category("B.1) Ribaltamento")]
        public double Kh_Rib
        {
            get { return getVarD("Kh_Rib"); }
        }

        [DisplayName("Kv")]
        [Description("Valore di Kv")]
        [Category("B.1) Ribaltamento")]
        public double Kv_Rib
        {
            get { return getVarD("Kv_Rib"); }
        }

        //STABILITA'
        [DisplayName("Beta")]
        [Description("Coefficiente Beta")]
        [Category("B.2) Stabilità")]
        public double Beta_Stab
        {
            // Stored by update from getBetaStab; there is no setter.
            get {return getVarD("Beta_Stab"); }
        }

        [DisplayName("Kh")]
        [Description("Valore di Kh")]
        [Category("B.2) Stabilità")]
        public double Kh_Stab
        {
            get { return getVarD("Kh_Stab"); }
        }

        [DisplayName("Kv")]
        [Description("Valore di Kv")]
        [Category("B.2) Stabilità")]
        public double Kv_Stab
        {
            get { return getVarD("Kv_Stab"); }
        }

        [Position(-1, 3, -1)]
        [DisplayName("Beta")]
        [Description("Coefficiente Beta")]
        [Category("C) SLD")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public string Beta_SLD
        {
            get { return getCheckString("Beta_SLD", csiNTC18SismaMuri._ListofBetaSLD[0]); }
            // As with Beta_SLV, storing the value is followed at once by a full update.
            set { setVar("Beta_SLD", value); update(); }
        }

        [DisplayName("Kh")]
        [Description("Valore di Kh")]
        [Category("C) SLD")]
        public double Kh_SLD
        {
            get { return getVarD("Kh_SLD"); }
        }

        [DisplayName("Kv")]
        [Description("Valore di Kv")]
        [Category("C) SLD")]
        public double Kv_SLD
        {
            get { return getVarD("Kv_SLD"); }
        }


        /// <summary>
        /// Both flags return true, so the grid shows a closed drop-down limited to the listed
        /// strings. The list is chosen by the property's name.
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
                // Any other property that uses this converter gets null instead of a list.
                if (context.PropertyDescriptor.Name.Equals("Beta_SLV")) return new StandardValuesCollection(csiNTC18SismaMuri._ListofBetaSLV);
                else if (context.PropertyDescriptor.Name.Equals("Beta_SLD")) return new StandardValuesCollection(csiNTC18SismaMuri._ListofBetaSLD);
                else return null;
            }
        }
    }
}
