/*
 * Sizes a chlorination stage from the plant's design flow. It works out the hypochlorite storage,
 * a square mixing tank and a channelled contact tank, and then runs three pass/fail checks. A
 * second element for contact-stabilisation supplies only its identity, icon and tooltip. Every
 * input and result sits in the base object's named variable store, reached through getVarD,
 * getVarI, getVarS and setVar, so the properties are thin views onto that store. recalc("@calc")
 * reads the inputs, puts defaults in place of those that are not positive, and writes the results
 * back through setVar. Constructors that take an index run init unless bInit is false.
 */
using System;
using System.ComponentModel;
using System.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.CodeDom;
using System.ServiceProcess;
using Microsoft.CSharp;
using Microsoft.VisualBasic;

using selbeZa;

namespace selbeZa
{
	// CLORAZIONE
	// Stoccaggio ipoclorito
	// Miscelazione
	// Contatto

	public class csiDepClorazione : csiElementoDep
	{
		/// <summary>
		/// These category titles group the input and result properties below under storage, mixing
		/// and contact in the property grid.
		/// </summary>
		public const string catStoccaggio="F.1) Stoccaggio Ipoclorito";
		public const string catMiscelazione="F.2) Miscelazione";
		public const string catContatto="F.3) Contatto";

		/// <summary>
		/// Unlike the indexed constructors, this one never calls init.
		/// </summary>
		public csiDepClorazione(csiComponent component) : base(component) { }
		public csiDepClorazione(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}

		public csiDepClorazione(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit)
				init();
		}

		public override void setDefault()
		{
			base.setDefault();
			// After the base defaults, this copies settings from the object the component returns
			// for this element's type code, so csiType must match that lookup.
			copyFrom(component.getObject(csiType()));
		}
		public override void init()
		{
			base.init();
		}

		public override string objectName() { return "DepClorazione"; }
		public override int csiType() { return 273; }
		public override int getIcon(int mode) {return 1308;}

		public override string getTooltip(csiDrawMode mode)
		{
			return "Clorazione";
		}
		public override bool recalc(string name)
		{
            if (name.Equals("Nome"))
                return true;

			// Only these four inputs are reset here; the mixing and contact inputs keep their
			// values and are defaulted inside @calc only when they are not positive.
			if (name.Equals("@default"))
			{
				//parametri di default
				dosaggio=3.0;
				concentrazione=12.0;
				diluizione=3.0;
				Tstoc=15;
				return recalc("@calc");
			}

			if (name.Equals("@calc"))
			{
				//verifiche sui parametri
				if (dosaggio<=0.0)
					dosaggio=3.0;
				if (concentrazione<=0.0)
					concentrazione=12.0;
				if (Tstoc==0)
					Tstoc=15;

				//portata nominale
				double k=getImpianto().k;
				double Qn=getImpianto().Qn;
				Q=k*Qn;

				//stoccaggio ipoclorito
				double Qc=Q*dosaggio/1000.0;
				double Qs=(1.0/(concentrazione/100.0))*Qc;
				double Qsd=Qs*concentrazione/diluizione;
				// Vs covers Tstoc days of solution at 24 hours a day, and the division by 1000
				// turns litres into cubic metres.
				double Vs=Qs*24.0*Tstoc/1000.0;

				//miscelazione
				if (Tcontatto<=0)
					Tcontatto=30;                                    // >30s
				if (Hmisc<=0.0)
					Hmisc=1.5;                                       // 1,5 m
				if (Etamisc<=0.0)
					Etamisc=0.85;                                    // 0,85
				if (Pspec<=0.0)
					Pspec=140.0;                                     // Pa * delta p
				// Q/3600 turns m3/h into m3/s, so Tcontatto in seconds gives a volume. With Q=1000
				// and the defaults, Vm=8.33 m3, Sm=5.56 m2, Pa=8.33*140/1000=1.17 kW and
				// Pm=1.17/0.85=1.37 kW.
				double Vm=(Q/3600.0)*Tcontatto;
				double Sm=Vm/Hmisc;
				double Pa=Vm*Pspec/1000.0;
				double Pm=Pa/Etamisc;

                //contatto
                if (Tdetenzione <= 0)
                    Tdetenzione = 20;
                if (Hcont <= 0.0)
                    Hcont = 1.8;
				// Tdetenzione is in minutes, so Q/60 gives m3 per minute. With Q=1000 and 20
				// minutes, Vc=333.3 m3 and Sc=333.3/1.8=185.2 m2.
				double Vc=(Q/60.0)*Tdetenzione;
				double Sc=Vc/Hcont;
				// This is the velocity through one channel section of width Bcanale and height
				// Hcont, in metres per hour. A zero width yields an infinity or NaN rather than an
				// exception, and b3 below requires a positive width before judging it.
				double vfc=Q/(Bcanale*Hcont);

				//risultati
				setVar("Qsol", Qs);
				setVar("Qsold", Qsd);
				setVar("VStoc_min", Vs);
				// The installed storage volume adds a 1.2 margin over the minimum, and the
				// installed mixer power adds a 1.5 margin over the absorbed power (Pass), e.g.
				// 1.37 becomes 2.06 kW.
				setVar("VStoc", Vs*1.2);
				setVar("Vmisc_min", Vm);
				setVar("Smisc_min", Sm);
				setVar("Scont_min", Sc);
				setVar("Vcont_min", Vc);
				setVar("Pass", Pm);
				setVar("Pinst", Pm*1.5);
				// Each check compares an assigned geometry with a computed minimum. The square
				// mixing tank's side squared must reach Sm, so a side left at zero fails whenever
				// flow is positive.
				bool b1=Latomisc*Latomisc>=Sm;
				// This check reads Vcont_min from the store, so it must stay after the setVar that
				// writes it; a zero NumCanali makes it fail.
				bool b2=Lcanale*Bcanale*NumCanali>=(Vcont_min/Hcont);
				// The velocity must be at least 5.0 m/h, and it counts only when the channel width
				// is positive.
				bool b3=Bcanale>0.0 && vfc>=5.0;
				if (b1)
					setVar("Verifica1", "Verificato");
				else
					setVar("Verifica1", "Non verificato");
				if (b2)
					setVar("Verifica2", "Verificato");
				else
					setVar("Verifica2", "Non verificato");
				if (b3)
					setVar("Verifica3", "Verificato");
				else
					setVar("Verifica3", "Non verificato");
				return true;
			}
			return recalc("@calc");
		}

		//-----------------------------Campi-------------------------------- 
		[CategoryAttribute("A) Generale"),
		DisplayNameAttribute("Portata di progetto"),
		DescriptionAttribute("Portata di progetto")
		]
		[SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Q { get { return getVarD("Q"); } set { setVar("Q", value); } }
		[CategoryAttribute("A) Generale"),
		DisplayNameAttribute("Dosaggio"),
		DescriptionAttribute("Dosaggio di ipocloruro di sodio in mg/l")
		]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double dosaggio { get { return getVarD("dosaggio"); } set { setVar("dosaggio", value); } }
		[CategoryAttribute("A) Generale"),
		DisplayNameAttribute("Concentrazione"),
		DescriptionAttribute("Concentrazione della soluzione di ipocloruro di sodio in %")
		]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double concentrazione { get { return getVarD("concentrazione"); } set { setVar("concentrazione", value); } }
		[CategoryAttribute("A) Generale"),
		DisplayNameAttribute("Diluizione"),
		DescriptionAttribute("Diluizione della soluzione al %")
		]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double diluizione { get { return getVarD("diluizione"); } set { setVar("diluizione", value); } }
		/// <summary>
		/// Read-only results like this have no setter; only recalc fills them through setVar.
		/// </summary>
		[CategoryAttribute(catStoccaggio),
		DisplayNameAttribute("Portata soluzione"),
		DescriptionAttribute("Portata della soluzione litri/h")
		]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qsol { get { return getVarD("Qsol"); } }
		[CategoryAttribute(catStoccaggio),
		DisplayNameAttribute("Portata soluzione diluita"),
		DescriptionAttribute("Portata della soluzione diluita litri/h")
		]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qsold { get { return getVarD("Qsold"); } }
		[CategoryAttribute(catStoccaggio),
		DisplayNameAttribute("Periodo stoccaggio"),
		DescriptionAttribute("Periodo di stoccaggio")
		]
		[SdMAttribute(uSdM.gg, uSdM.gg)]
		public int Tstoc { get { return getVarI("Tstoc"); } set { setVar("Tstoc", value); } }
		[CategoryAttribute(catStoccaggio),
		DisplayNameAttribute("Volume minimo"),
		DescriptionAttribute("Volume minimo di stoccaggio")
		]
		[SdMAttribute(uSdM.mc, uSdM.mc)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double VStoc_min { get { return getVarD("VStoc_min"); } }
		[CategoryAttribute(catStoccaggio),
		DisplayNameAttribute("Volume stoccaggio"),
		DescriptionAttribute("Volume di stoccaggio")
		]
		[SdMAttribute(uSdM.mc, uSdM.mc)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double VStoc { get { return getVarD("VStoc"); } set { setVar("VStoc", value); } }
		/// <summary>
		/// Tcontatto is an integer in seconds and is replaced by 30 when it is not positive.
		/// </summary>
		[CategoryAttribute(catMiscelazione),
		DisplayNameAttribute("Tempo contatto"),
		DescriptionAttribute("Tempo di contatto")
		]
		[SdMAttribute(uSdM.sec, uSdM.sec)]
		public int Tcontatto { get { return getVarI("Tcontatto"); } set { setVar("Tcontatto", value); } }
		[CategoryAttribute(catMiscelazione),
		DisplayNameAttribute("Volume utile"),
		DescriptionAttribute("Volume utile della vaschetta di miscelazione")
		]
		[SdMAttribute(uSdM.mc, uSdM.mc)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Vmisc_min { get { return getVarD("Vmisc_min"); } }
		[CategoryAttribute(catMiscelazione),
		DisplayNameAttribute("Altezza vasca"),
		DescriptionAttribute("Altezza assegnata alla vaschetta di miscelazione")
		]
		[SdMAttribute(uSdM.m, uSdM.m)]
		public double Hmisc { get { return getVarD("Hmisc"); } set { setVar("Hmisc", value); } }
		[CategoryAttribute(catMiscelazione),
		DisplayNameAttribute("Superficie minima"),
		DescriptionAttribute("Superficie minima della vaschetta di miscelazione")
		]
		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Smisc_min { get { return getVarD("Smisc_min"); } }
		[CategoryAttribute(catMiscelazione),
		DisplayNameAttribute("Lato vasca"),
		DescriptionAttribute("Lato della vaschetta quadrata di miscelazione assegnato")
		]
		[SdMAttribute(uSdM.m, uSdM.m)]
		public double Latomisc { get { return getVarD("Latomisc"); } set { setVar("Latomisc", value); } }
		[CategoryAttribute(catMiscelazione),
		DisplayNameAttribute("Potenza specifica"),
		DescriptionAttribute("Potenza specifica del dispositivo di miscelazione")
		]
		[SdMAttribute(uSdM.W_mc, uSdM.W_mc)]
		public double Pspec { get { return getVarD("Pspec"); } set { setVar("Pspec", value); } }
		[CategoryAttribute(catMiscelazione),
		DisplayNameAttribute("Rendimento gruppo"),
		DescriptionAttribute("Rendimento del gruppo miscelatore-motore")
		]
		public double Etamisc { get { return getVarD("Etamisc"); } set { setVar("Etamisc", value); } }
		[CategoryAttribute(catMiscelazione),
		DisplayNameAttribute("Potenza assorbita"),
		DescriptionAttribute("Potenza assorbita del dispositivo di miscelazione")
		]
		[SdMAttribute(uSdM.kW, uSdM.kW)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Pass { get { return getVarD("Pass"); } }
		/// <summary>
		/// Pinst is writable, but recalc sets it to 1.5 times Pass on every pass.
		/// </summary>
		[CategoryAttribute(catMiscelazione),
		DisplayNameAttribute("Potenza installata"),
		DescriptionAttribute("Potenza installata del dispositivo di miscelazione")
		]
		[SdMAttribute(uSdM.kW, uSdM.kW)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Pinst { get { return getVarD("Pinst"); } set { setVar("Pinst", value); } }
		/// <summary>
		/// Tdetenzione is an integer in minutes and is replaced by 20 when it is not positive.
		/// </summary>
		[CategoryAttribute(catContatto),
		DisplayNameAttribute("Tempo detenzione"),
		DescriptionAttribute("Tempo di detenzone")
		]
		[SdMAttribute(uSdM.min, uSdM.min)]
		public int Tdetenzione { get { return getVarI("Tdetenzione"); } set { setVar("Tdetenzione", value); } }
		[CategoryAttribute(catContatto),
		DisplayNameAttribute("Volume utile"),
		DescriptionAttribute("Volume utile della vasca di contatto")
		]
		[SdMAttribute(uSdM.mc, uSdM.mc)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Vcont_min { get { return getVarD("Vcont_min"); } }
		[CategoryAttribute(catContatto),
		DisplayNameAttribute("Altezza massima"),
		DescriptionAttribute("Altezza massima della vasca")
		]
		[SdMAttribute(uSdM.m, uSdM.m)]
		public double Hcont { get { return getVarD("Hcont"); } set { setVar("Hcont", value); } }
		[CategoryAttribute(catContatto),
		DisplayNameAttribute("Superficie minima"),
		DescriptionAttribute("Superficie minima della vaschetta di miscelazione")
		]
		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Scont_min { get { return getVarD("Scont_min"); } }
		[CategoryAttribute(catContatto),
		DisplayNameAttribute("Numero canali"),
		DescriptionAttribute("Numero di canali della vasca con funzionamento a pistone")
		]
		[SdMAttribute(uSdM.min, uSdM.min)]
		public int NumCanali { get { return getVarI("NumCanali"); } set { setVar("NumCanali", value); } }
		/// <summary>
		/// Lcanale times Bcanale times NumCanali is the plan area that check 2 compares with
		/// Vcont_min/Hcont.
		/// </summary>
		[CategoryAttribute(catContatto),
		DisplayNameAttribute("Lunghezza canale"),
		DescriptionAttribute("Lunghezza del canale L/B=18")
		]
		[SdMAttribute(uSdM.m, uSdM.m)]
		public double Lcanale { get { return getVarD("Lcanale"); } set { setVar("Lcanale", value); } }
		[CategoryAttribute(catContatto),
		DisplayNameAttribute("Larghezza canale"),
		DescriptionAttribute("Larghezza del canale L/B=18")
		]
		public double Bcanale { get { return getVarD("Bcanale"); } set { setVar("Bcanale", value); } }
		/// <summary>
		/// After recalc, each verification string holds either "Verificato" or "Non verificato".
		/// </summary>
		[CategoryAttribute("V) Verifiche"),
		DisplayNameAttribute("Vaschetta miscelazione"),
		DescriptionAttribute("Verifica superficie della vaschetta di miscelazione")
		]
		public string Verifica1 { get { return getVarS("Verifica1"); } }
		[CategoryAttribute("V) Verifiche"),
		DisplayNameAttribute("Vasca di contatto"),
		DescriptionAttribute("Verifica superficie della vasca di contatto")
		]
		public string Verifica2 { get { return getVarS("Verifica2"); } }
		[CategoryAttribute("V) Verifiche"),
		DisplayNameAttribute("Verifica flusso"),
		DescriptionAttribute("Verifica della velocità del flusso in tempo di pioggia della vasca di contatto")
		]
		public string Verifica3 { get { return getVarS("Verifica3"); } }


	}

	// CONTATTO-STABILIZZAZIONE

	public class csiDepContattoStabilizzazione : csiElementoDep
	{
		/// <summary>
		/// This element has no recalc override and no properties of its own; apart from its
		/// identity, icon and tooltip it relies entirely on csiElementoDep.
		/// </summary>
		public csiDepContattoStabilizzazione(csiComponent component) : base(component) { }
		public csiDepContattoStabilizzazione(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}

		public csiDepContattoStabilizzazione(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit)
				init();
		}

		public override void setDefault()
		{
			base.setDefault();
			// As above, defaults are copied from the component's object for this element's own
			// type code.
			copyFrom(component.getObject(csiType()));
		}
		public override void init()
		{
			base.init();
		}

		public override string objectName() { return "DepContattoStabilizzazione"; }
		public override int csiType() { return 281; }
		public override int getIcon(int mode) {return 292;}

		public override string getTooltip(csiDrawMode mode)
		{
			return "Contatto e stabilizzazione";
		}
	}

}
