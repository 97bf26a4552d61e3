/*
 * Holds a building's seismic inputs and results as named variables of the base object and shows
 * them in a property grid, grouped by category. Site and soil choices, ag, Fo and Tc* are copied into
 * Sisma, whose calc() yields the spectrum periods Tb, Tc and Td. recalc then derives the first
 * period, behaviour factor, spectral value and horizontal force from height and weight. Reference
 * life and return period are recomputed on every read from use class, nominal life and limit
 * state. String choices come from Sisma's lists through a nested converter.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;


using selneNor.Geometry;
using selneNor.Classification;
using selneNor.Properties;
using selneNor.Topology;
using selneNor.core;
using selneNor.TH;
using selneNor.EC;
using selneNor.EC7;
using selneNor.IBC;
using selneNor.NTC;
using selneNor.NTC14;
using selneNor.Controlli.NTC;
using selneNor.Controlli.EC;
using selneNor.Controlli.IBC;
using selneNor.Controlli.RM;

using selviRen.NTC18;

namespace selneNor
{
	public class selviRenAzioniSisma : zenlelixObject
	{
		// categorie per la localizzazioen delle proprietà nel grid
		private const string catSismici = "A) Parametri sismici";
		/// <summary>
		/// The letter prefixes on these category names set the group order in the grid, because the
		/// grid sorts categories alphabetically.
		/// </summary>
		private const string catCostruzione = "B) Costruzione";
		private const string catSuolo = "C) Caratteristiche suolo";
		private const string catSpettro = "D) Spettro di risposta elastico";
		private const string catEdificio = "E) Edificio";

		/// <summary>
		/// Without an explicit index the object is created with index 0.
		/// </summary>
		public selviRenAzioniSisma(zenlelixComponent component) : base(component, 0)
		{ }

		public selviRenAzioniSisma(zenlelixComponent component, int index) : base(component, index)
		{ }

		public override void init()
		{
			base.init();
		}

		public override void setDefault()
		{
			base.setDefault();
			
			// Only ag gets a starting value here, 0.15 in the m/s² unit its SdM attribute
			// declares.
			this.ag = 0.15;
		}

		public override string objectName()
		{
			return "CalcAzioniSisma";
		}

		//restituisce il tipo di oggetto
		public override int zenlelixType()
		{
			return 3275;
		}

		// restituisce l'icona dell'oggetto
		public override int getIcon(int mode)
		{
			return 1146;
		}

		//restituisce il true se e' unico
		public override bool isSingle()
		{
			return true;
		}

		// gestisce i comandi provenienti dal menu popup (deve restituire TRUE se i comandi sono stati gestiti
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string cmd = component.getCommandKey(getCommands(), action);

			// Action 99 recalculates using param3 as the variable name and reports the action as
			// handled. Every other action is passed to the base class.
			if (action == 99)
			{
				recalc(param3);
				return true;
			}

			//caso non gestito indietro
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		//ricalcolo delle variabili
		public override bool recalc(string name)
		{
			// The name "@create" returns false before anything is computed. Any other name runs
			// the whole recalculation, whichever variable it names.
			if (name.Equals("@create")) return false;
			// All of Sisma's inputs are assigned before calc(), and Tb, Tc and Td are read from it
			// only after that call.
			Sisma.suolo = this.Suolo;
			Sisma.topografia = this.Topografia;
			Sisma.ag = ag;
			Sisma.Tc_star = this.Tc_star;
			Sisma.Fo = this.Fo;
			Sisma.calc();
			// The periods are stored rounded to two decimals, so the Tb, Tc and Td getters return
			// the rounded values.
			setVar("Tb", Math.Round(Sisma.Tb, 2));
			setVar("Tc", Math.Round(Sisma.Tc, 2));
			setVar("Td", Math.Round(Sisma.Td, 2));
			
			//Edificio
			double C1 = 0.075;   
			// With a height of 16 m, 16^0.75 = 8 and T1 = 0.075 × 8 = 0.6 s. A height of 0 gives
			// T1 = 0.
			this.T1 = C1 * Math.Pow(this.Altezza, 0.75);
			double _ap = 0.80;
			double _au1au2 = 1.05;
			double _Kr = 3*_au1au2;
			// q = 3 × 1.05 × 0.80 = 2.52 on every run.
			q = _Kr*_ap;
			// eta becomes 1/2.52 ≈ 0.397. It is assigned after calc() and before Se(T1), so only
			// the Se call can see this value.
			Sisma.eta = 1 / q;
			//1° periodo di vibrazione
			this.SdT1 = Sisma.Se(T1);
			//Forza del piano
			double lamda = 0.75;
			// SdT1 is in m/s², so dividing by 9.81 turns it into a fraction of g, and the result
			// takes W's kN unit. For example, 2.0 m/s² × 1000 kN × 0.75 / 9.81 ≈ 152.9 kN.
			Fh = this.SdT1 * W * lamda / 9.81;

			return true;
		}


		#region " Dichiarazione delle variabili"
		// A) Parametri sismici
		[Description("Comune\nmodificare dal nodo sito"),
		 Category(catSismici)]
		public string Comune
		{
			// The value is read from the site on every access and stored through setVarS. There is
			// no setter, so the grid shows it read-only.
			get { return setVarS("Comune", component.getSito().Comune); }
		}

		[Description("Valore dell'accellerazione sismica al suolo"),
		 SdM(uSdM.m_s2, uSdM.m_s2),
		 Category(catSismici)]
		public double ag
		{
			get { return getVarD("ag"); }
			set { setVar("ag", value); }
		}

		[DisplayName("Tc*"),
		 Description("Valore di Tc*"),
		 SdM(uSdM.sec, uSdM.sec),
		 Category(catSismici)]
		public double Tc_star
		{
			get { return getVarD("Tc_star"); }
			set { setVar("Tc_star", value); }
		}


		[Description("Coefficiente di amplificazione Fo"),
		 Category(catSismici)]
		public double Fo
		{
			get
			{
				// A stored value below 2.2 is raised to 2.2 and written back, so reading Fo can
				// change the stored variable. For example, 1.9 becomes 2.2.
				double v = getVarD("Fo");
				if (v < 2.2)
				{
					v = 2.2;
					setVar("Fo", v);
				}
				return v;
			}
			set { setVar("Fo", value); }
		}

		//Tipo di costruzione
		[Description("Tipo di costruzione"),
			TypeConverter(typeof(objStringConverter)),
			Category(catCostruzione)]
		public string Costruzione
		{
			get
			{
				// If no valid choice is stored, getCheckString falls back to the first entry of
				// the matching Sisma list. ClasseUso, StatoLimite, Suolo, Topografia and Struttura
				// use the same pattern.
				string val = getCheckString("Costruzione", Sisma._ListofTipoCostruzione[0]);
				return val;
			}
			set { setVar("Costruzione", value); }
		}

		// classe d'uso
		[DisplayName("Classe d'uso"),
		 Description("Classe d'uso"),
		 TypeConverter(typeof(objStringConverter)),
		 Category(catCostruzione)]
		public string ClasseUso
		{
			get
			{
				string val = getCheckString("ClasseUso", Sisma._ListofClasseUso[0]); return val;
			}
			set { setVar("ClasseUso", value); }
		}

		//Stato limite
		[DisplayName("Stato limite"), 
		 Description("Stato limiti"),
		 TypeConverter(typeof(objStringConverter)),
		 Category(catCostruzione)]
		public string StatoLimite
		{
			get
			{
				string val = getCheckString("StatoLimite", Sisma._ListofStatiLimite[0]); return val;
			}
			set { setVar("StatoLimite", value); }
		}

		// vita nominale
		[DisplayName("Vita nominale"),
		 Description("Vita nominale"),
		 Category(catCostruzione)]
		public int VN
		{
			get { return getVarI("VN"); }
			set { setVar("VN", value); }
		}
		// vita di riferimento

		[DisplayName("Vita di riferimento"),
		 Description("Vita di riferimento VR"),
		 Category(catCostruzione)]
		public double VR
		{
			get
			{
				// VR is rebuilt on each read from the use-class coefficient and VN. For example, a
				// coefficient of 1.5 with VN = 50 gives VR = 75. The value is rounded to two
				// decimals and returned through setVarD.
				double cu = Sisma.getCu(ClasseUso);
				double _VR = cu * VN;
				return setVarD("VR", Math.Round(_VR, 2));
			}
		}

		// tempo di ritorno
		[DisplayName("Tempo di ritorno"),
		 Description("Tempo di ritorno TR"),
		 Category(catCostruzione)]
		public double TR
		{
			get
			{
				// TR reads the VR getter, so a change to ClasseUso, VN or StatoLimite shows up the
				// next time TR is read, without a recalc.
				double vPr = Sisma.getVPr(StatoLimite);
				double _Tr = Sisma.getTr(VR, vPr);
				return setVarD("TR", Math.Round(_Tr, 2));
			}
		}

		//Categoria del suolo
		[DisplayName("Categoria del suolo"),
		 Description("Categoria suolo"),
		 TypeConverter(typeof(objStringConverter)),
		 Category(catSuolo)]
		public string Suolo
		{
			get
			{
				string val = getCheckString("Suolo", Sisma._ListofCatSuolo[0]); return val;
			}
			set { setVar("Suolo", value); }
		}
		[Description("Topografia"),
		 TypeConverter(typeof(objStringConverter)),
		 Category(catSuolo)]
		public string Topografia
		{
			get
			{
				string val = getCheckString("Topografia", Sisma._ListofTopografia[0]); return val;
			}
			set { setVar("Topografia", value); }
		}

		// Spettro Tb,Tc,Td
		[Description("Valore di Tb"),
		SdM(uSdM.sec, uSdM.sec),
		 Category(catSpettro)]
		public double Tb
		{
			// These three values change only when recalc writes them. They have no setter, so they
			// cannot be edited in the grid.
			get { return getVarD("Tb"); }
		}
		[Description("Valore di Tc"),
		SdM(uSdM.sec, uSdM.sec),
		 Category(catSpettro)]
		public double Tc
		{
			get { return getVarD("Tc"); }
		}
		[Description("Valore di Td"),
		SdM(uSdM.sec, uSdM.sec),
		 Category(catSpettro)]
		public double Td
		{
			get { return getVarD("Td"); }
		}

		//Edificio
		[Description("Altezza del fabbricato dal piano di fondazione"),
			SdM(uSdM.m, uSdM.m),
			Category(catEdificio)]
		public double Altezza
		{
			// Altezza feeds T1 only inside recalc, so editing it leaves T1, SdT1 and Fh unchanged
			// until a recalc runs.
			get { return getVarD("Altezza"); }
			set { setVar("Altezza", value); }
		}

		[DisplayName("Tipo di struttura"),
		 Description("Tipo di struttura"),
			TypeConverter(typeof(objStringConverter)),
			Category(catEdificio)]
		public string Struttura
		{
			get
			{
				string val = getCheckString("Struttura", Sisma._ListofTipoStruttura[0]);
				return val;
			}
			set { setVar("Struttura", value); }
		}



		[DisplayName("1° Periodo di vibrazione"),
		 Description("Primo periodo di vibrazione"),
		 SdM(uSdM.sec, uSdM.sec),
			TypeConverter(typeof(selneNorDoubleConverter)),
			Category(catEdificio)]
		public double T1
		{
			// A value entered here is overwritten on the next recalc, which recomputes T1 from
			// Altezza.
			get { return getVarD("T1"); }
			set { setVar("T1", value); }
		}

		[DisplayName("Fattore di struttura"),
		 Description("Fattore di struttura"),
			TypeConverter(typeof(selneNorDoubleConverter)),
			Category(catEdificio)]
		public double q
		{
			// Any edit is overwritten by the fixed product computed in recalc.
			get { return getVarD("q"); }
			set { setVar("q", value); }
		}

		[DisplayName("Sd(T1)"),
		 Description("Spettro elastico del primo periodo di vibrazione"),
		 SdM(uSdM.m_s2, uSdM.m_s2),
			TypeConverter(typeof(selneNorDoubleConverter)),
			Category(catEdificio)]
		public double SdT1
		{
			// recalc writes this value from Sisma.Se(T1), after eta has been set.
			get { return getVarD("SdT1"); }
			set { setVar("SdT1", value); }
		}
		[Description("Peso della costruzione"),
		SdM(uSdM.kN, uSdM.kN),
		 Category(catEdificio)]
		public double W
		{
			// Fh scales linearly with W, so doubling W doubles Fh.
			get { return getVarD("W"); }
			set { setVar("W", value); }
		}
		[Description("Forza statica equivalente da ripartire ad ogni impalcato con la formula:\r\nFi=Fh ziWi/Sum(zjWj)"),
		 SdM(uSdM.kN, uSdM.kN),
		 Category(catEdificio),
		 TypeConverter(typeof(selneNorDoubleConverter))]
		public double Fh
		{
			// This holds only the total base force from recalc. The per-floor split given in the
			// description is not computed by this class.
			get { return getVarD("Fh"); }
			set { setVar("Fh", value); }
		}


		#endregion

		#region " objStringConverter"

		// dichiarazione del converter per l'elenco dei parametri
		private class objStringConverter : StringConverter
		{

			// Storedvaluespresent
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				//true means show a combobox
				return true;
			}

			// StoredValuesCanBeChanged
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				//true will limit to list. False will show the list, but allow free-form entry
				return true;
			}

			//FillingTheList
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// seleziona la lista in base alla proprietà di quello che chiama
				if (context.PropertyDescriptor.Name == "Suolo") return new StandardValuesCollection(Sisma._ListofCatSuolo);
				else if (context.PropertyDescriptor.Name == "Topografia") return new StandardValuesCollection(Sisma._ListofTopografia);
				else if (context.PropertyDescriptor.Name == "Costruzione") return new StandardValuesCollection(Sisma._ListofTipoCostruzione);
				else if (context.PropertyDescriptor.Name == "ClasseUso") return new StandardValuesCollection(Sisma._ListofClasseUso);
				else if (context.PropertyDescriptor.Name == "StatoLimite") return new StandardValuesCollection(Sisma._ListofStatiLimite);
				else if (context.PropertyDescriptor.Name == "Struttura") return new StandardValuesCollection(Sisma._ListofTipoStruttura);
				else return null;
			}

		}

		#endregion
	}
}
