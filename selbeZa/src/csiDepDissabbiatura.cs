/*
 * Models a grit-removal chamber whose inputs and results are all kept as named variables through
 * getVarD, setVar, setVarD and setVarS. Input properties read and write those variables directly,
 * while each derived property recomputes its value on every read and stores the result. Reading a
 * check pulls values through a chain: tmin comes from Vol and Q, Cis_eff from Q and the plan area,
 * and wspec_vasca from W_vasca, which uses e_liquame and Qaria. recalc first takes Q from the
 * plant's total flow, and its "@default" key resets the aeration inputs from the current volume.
 * init supplies nonzero inputs, which matters because several derived values divide by Q, Cis or
 * Vol.
 */
using System.ComponentModel;
using System;
using System.Collections.Generic;

namespace selbeZa
{
	public class csiDepDissabbiatura : csiElementoDep
	{

        public csiDepDissabbiatura(csiComponent component) : base(component) { }
        public csiDepDissabbiatura(csiComponent component, int index) : base(component, index) { }
		/// <summary>
		/// Only this constructor can run init, and only when bInit is true; the other two leave the
		/// stored values as the base constructor sets them.
		/// </summary>
		public csiDepDissabbiatura(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

		public override void setDefault()
		{
			base.setDefault();
			// After the base defaults, values are copied from the component's object for this
			// element type, so the result depends on what the component holds for it.
			copyFrom(component.getObject(csiType()));
		}

        public override void init()
		{
			base.init();

			// Zero counts as unset, so each input gets its default only while it reads 0, and a
			// value the user set to 0 comes back as the default. With these defaults the plan is 6
			// × 3 = 18 m² and the volume is 36 m³.
			if (D == 0) D = 600;
            if (Pendenza == 0) Pendenza = 1;
		    if (Alt == 0) Alt = 2;
		    if (Lung == 0) Lung = 6;
		    if (Larg == 0) Larg = 3;
		    if (Cis == 0) Cis = 20;
		    if (Q == 0) setVar("Q", 20);

			dimensionaAdduzione();
            dimensionaVasca();
        }

		public override string objectName()
		{
			return "DepDissabbiatura";
		}

		public override int csiType()
		{
			return eEntityType.CSI_DEP_DISSAB;
		}

		public override int getIcon(int mode)
		{
			return (int)eIcons.ICON_DEP_DISSAB;
		}

		public override string[] getHideProperties()
		{
			List<string> lst = new List<string>(base.getHideProperties());

			return lst.ToArray();
		}

		public override string getTooltip(csiDrawMode mode)
		{
			// Building the tooltip reads the three checks, which recompute and store their results
			// as a side effect.
			string s = "Dissabbiatura (" + Tipo + ")";
            s += "\nTempo di detenzione: " + Verifica2;
            s += "\nCarico idrico superficiale: " + Verifica3;
            s += "\nPotenza specifica in vasca: " + Verifica4;
			return s;
		}

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string op = component.getCommandKey(getCommands(), action);

            // Only the recalc action is handled here, with param3 carrying the key passed to
            // recalc; every other action goes to the base class.
            if (action == csiAction.CSI_ACTION_RECALC)
            {
                recalc(param3);
                refresh();
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

		public override bool recalc(string name)
		{
            // Q is overwritten with the plant total on every call, including the "Nome" case, so a
            // Q entered by hand lasts only until the next recalc.
            Q = getImpianto().Qtot;
            
            if (name.Equals("Nome"))
            {
                return true;
            }
            if (name.Equals("@default"))
            {
                // The diffuser depth is reset to 2.5 m and the air flow is set in proportion to
                // the current volume, so the default 36 m³ gives 1.725 × 36 = 62.1.
                Hdiff = 2.5;					    
                Qaria = 1.725 * Vol;
                return recalc("@calc");
            }
            if (name.Equals("@calc"))
            {
                return true;
            }
            
            return true;
        }

        private void dimensionaAdduzione()
        {
        }

        private void dimensionaVasca()
        {
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Diametro"), Description("Diametro dell'adduzione"), Category("E) Adduzione")]
        public double D
        {
            get { return getVarD("D"); }
            set { setVar("D", value); }
        }

        [DisplayName("Pendenza"), Description("Pendenza della tubazione %"), Category("E) Adduzione")]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
            set { setVar("Pendenza", value); }
        }

        /// <summary>
        /// The first entry is the default type, and objStringConverter offers this array as an
        /// exclusive drop-down list.
        /// </summary>
        public static String[] _ListofTipo = new String[] { "A canale", "Aerato" };
        [Description("Tipo di dissabbiatore"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get
            {
                // The first list entry is passed as the default value for Tipo.
                return getCheckString("Tipo", _ListofTipo[0]);
            }
            set { setVar("Tipo", value); }
        }
        class objStringConverter : StringConverter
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
                // The converter supplies standard values only for Tipo and returns null for any
                // other property.
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(_ListofTipo);
                return null;
            }
        }

        [DisplayName("Carico idrico superficiale"), Description("Carico idrico superficiale mc/mq x h"), Category("A) Generale")]
        public double Cis
        {
            get { return getVarD("Cis"); }
            set { setVar("Cis", value); }
        }

        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata di progetto"), Description("Portata di progetto"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }

        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie minima"), Description("Superficie minima di progetto"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Smin
        {
            // With the defaults this is 20 / 20 = 1 m². Because the arithmetic is double, a Cis of
            // 0 yields infinity rather than an exception.
            get { return setVarD("Smin", Q/Cis); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza"), Description("Lunghezza della vasca"), Category("F) Vasca")]
        public double Lung
        {
            get { return getVarD("Lung"); }
            set { setVar("Lung", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza"), Description("Larghezza della vasca"), Category("F) Vasca")]
        public double Larg
        {
            get { return getVarD("Larg"); }
            set { setVar("Larg", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Altezza"), Description("Altezza della vasca"), Category("F) Vasca")]
        public double Alt
        {
            get { return getVarD("Alt"); }
            set { setVar("Alt", value); }
        }

        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie"), Description("Superficie effettiva di progetto"), Category("F) Vasca"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Sup
        {
            // Recomputed and stored on every read, so the stored value always reflects the current
            // dimensions.
            get { return setVarD("Sup", Lung * Larg); }
        }

        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Volume"), Description("Volume effettivo di progetto"), Category("F) Vasca"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vol
        {
            // Vol feeds tmin, the default air flow in recalc and wspec_vasca.
            get { return setVarD("Vol", Lung * Larg * Alt); }
        }

        [SdM(uSdM.ore, uSdM.ore)]
        [DisplayName("Tempo di detenzione"), Description("Tempo di detenzione minimo"), Category("F) Vasca"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double tmin
        {
            // Q is a flow per hour, so the result is in hours: the defaults give 36 / 20 = 1.8 h.
            get { return setVarD("tmin", Vol/Q); }
        }

        [DisplayName("Carico idrico superficiale effettivo"), Description("Carico idrico superficiale effettivo mc/mq x h"), Category("F) Vasca"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Cis_eff
        {
            // Recomputes Lung × Larg itself instead of reading Sup, which yields the same area:
            // with the defaults, 20 / 18 ≈ 1.11.
            get { return setVarD("Cis_eff", Q/(Lung*Larg)); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Profondità diffusori"), Description("Profondità diffusori"), Category("S) Sistema di aereazione")]
        public double Hdiff
        {
            get { return getVarD("Hdiff"); }
            set { setVar("Hdiff", value); }
        }

        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Qaria"), Description("Portata di aria\r\nProcedure Imhoff 1.5mc aria/mc Vasca"), Category("S) Sistema di aereazione"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qaria
        {
            get { return getVarD("Qaria"); }
            set { setVar("Qaria", value); }
        }

        [DisplayName("Energia liquame"), Description("Energia specifica fornita al liquame"), Category("S) Sistema di aereazione"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double e_liquame
        {
            get { 
                double eta = 1.0; // rendimento
                // Uses an efficiency of 1, so with Hdiff = 2.5 this is 28.21 × ln(1.25) ≈ 6.29.
                return setVarD("e_liquame", 28.21/eta * Math.Log(1.0 + Hdiff/10)); 
            }
        }

        [SdM(uSdM.W, uSdM.W)]
        [DisplayName("Potenza"), Description("Potenza immessa in vasca"), Category("S) Sistema di aereazione"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double W_vasca
        {
            // With the default figures, 6.29 × 62.1 ≈ 391.
            get { return setVarD("W_vasca", e_liquame*Qaria); }
        }

        [SdM(uSdM.W_mq, uSdM.W_mq)]
        [DisplayName("Potenza specifica"), Description("Potenza specifica immessa in vasca"), Category("S) Sistema di aereazione"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double wspec_vasca
        {
            // The defaults give 391 / 36 ≈ 10.9, which falls inside the band that Verifica4
            // accepts.
            get { return setVarD("wspec_vasca", W_vasca/Vol); }
        }

        [DisplayName("Tempo di detenzione"), Description("Verifica tempo di detenzione idraulica (in tempo di pioggia)"), Category("V) Verifiche")]
        public string Verifica2
        {
            get {
                // tmin × 60 converts hours to minutes, and the check requires at least 3 minutes,
                // so the default 108 minutes passes.
                return setVarS("Verifica2", tmin * 60 >= 3 ? "Verificato" : "Non verificato");
            }
        }
        
        [DisplayName("Carico idrico superficiale"), Description("Verifica carico idrico superficiale"), Category("V) Verifiche")]
        public string Verifica3
        {
            get
            {
                // Passes when the effective loading does not exceed the design value, so 1.11
                // against 20 passes with the defaults.
                return setVarS("Verifica3", Cis_eff <= Cis ? "Verificato" : "Non verificato");
            }
        }

        [DisplayName("Potenza specifica in vasca"), Description("Potenza specifica in vasca"), Category("V) Verifiche")]
        public string Verifica4
        {
            get
            {
                // Both ends of the 10 to 20 band are inclusive.
                return setVarS("Verifica4", (wspec_vasca >= 10 && wspec_vasca <= 20) ? "Verificato" : "Non verificato");
            }
        }
	}


}
