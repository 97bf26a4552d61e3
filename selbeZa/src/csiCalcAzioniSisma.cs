/*
 * Computes the seismic actions on one building, keeping every input and result in the object's
 * variable store through getVar and setVar. recalc runs when ExecuteAction receives action 99. It
 * copies soil, topography, ag, Fo and Tc* into the shared static NTC18.Sisma, runs its calc and stores
 * the rounded Tb, Tc and Td. It then derives T1, q, Sd(T1) and Fh from the building's height and
 * weight. The properties show all of this in a property grid, and the read-only ones recompute and
 * write back their value on each read. objStringConverter limits the string properties to the
 * lists held by NTC18.Sisma.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
	/// <summary>
	/// Descrizione di riepilogo per csiCalcAzioniSisma.
	/// </summary>
	public class csiCalcAzioniSisma: csiObject
	{
		public const int ot_Type = 3275;
		/// <summary>
		/// The A) to E) prefixes make the property grid, which sorts categories alphabetically,
		/// show the groups in this order.
		/// </summary>
		private const string catSismici = "A) Parametri sismici";
		private const string catCostruzione = "B) Costruzione";
		private const string catSuolo = "C) Caratteristiche suolo";
		private const string catSpettro = "D) Spettro di risposta elastico";
		private const string catEdificio = "E) Edificio";

		#region <Costruttori>
		public csiCalcAzioniSisma(csiComponent component):base(component,0){}
		public csiCalcAzioniSisma(csiComponent component,int index):base(component,index){}
		/// <summary>
		/// bInit is not passed to the base, so this overload behaves like the two-argument one.
		/// </summary>
		public csiCalcAzioniSisma(csiComponent component,int index,bool bInit):base(component,index){}
		#endregion

		#region <overrides>
		public override void init()
		{
			base.init();
		}

		public override void setDefault()
		{
			base.setDefault();
			// Only ag gets a default here, applied after the base defaults.
			this.ag=0.15;
		}

		public override string objectName()
		{
			return "CalcAzioniSisma";
		}

		public override int csiType()
		{
			return 3275;
		}

		public override int getIcon(int mode)
		{
			return 1146;
		}

		public override bool isSingle()
		{
			return true;
		}

		public override bool ExecuteAction(object sender,int action,int param1,int param2,string param3)
		{
			string cmd=component.getCommandKey(getCommands(),action);
			// Action 99 recalculates, using param3 as the recalc name; every other action goes to
			// the base handler.
			if(action==99)
			{
				recalc(param3);
				return true;
			}
			return base.ExecuteAction(sender,action,param1,param2,param3);
		}

		public override bool recalc(string name)
		{
			// A recalc named "@create" computes nothing and returns false, so the results stay
			// empty until a later recalc.
			if(name.Equals("@create")) return false;
			// NTC18.Sisma is static and shared, so its inputs must be set before calc reads them;
			// soil, topography, ag, Fo and Tc* are passed from this object.
			NTC18.Sisma.suolo=Suolo;
			NTC18.Sisma.topografia=Topografia;
			NTC18.Sisma.ag=ag;
			NTC18.Sisma.Tc_star=Tc_star;
			NTC18.Sisma.Fo=Fo;
			NTC18.Sisma.calc();
			// The spectral periods are stored rounded to two decimals, and the read-only Tb, Tc
			// and Td properties only show these stored values.
			setVar("Tb",Math.Round(NTC18.Sisma.Tb,2));
			setVar("Tc",Math.Round(NTC18.Sisma.Tc,2));
			setVar("Td",Math.Round(NTC18.Sisma.Td,2));
			//Fabbricato in c.a. inferiore a 10 piani (NTC2018): T1 = 0.075 H^0.75
			double c1=0.075;
			// For example, Altezza = 10 m gives 10^0.75 ≈ 5.623 and T1 ≈ 0.075 × 5.623 ≈ 0.42 s;
			// any value typed into T1 is overwritten here.
			T1=c1*Math.Pow(Altezza,0.75);
			//Coeff.
			double R0=0.8; // muro di calcestruzzo (NTC2018 7.4.3.1 O.P.C.M. 3431)
			double ku=1.05; // edificio esistente (NTC2018 7.4.3.1 O.P.C.M. 3431)
			// fattore di comportamento edifici esistenti
			double ai_au=3.0*ku;
			// fattore di struttura
			q=ai_au*R0;
			// With ku = 1.05, ai_au = 3.15 and q = 3.15 × 0.8 = 2.52, so eta ≈ 0.397; eta must be
			// set before Se so the spectrum at T1 is reduced by q.
			NTC18.Sisma.eta=1.0/q;
			SdT1=NTC18.Sisma.Se(T1);
			// Edificio semplice in c.a. --> analisi statica
			double lambda=0.75;
			// Dividing by 9.81 turns W into a mass. For example, SdT1 = 1.5 m/s² and W = 1000 kN
			// give 1.5 × 1000 × 0.75 / 9.81 ≈ 114.7 kN.
			Fh=SdT1*W*lambda/9.81;
			return true;
		}

		#endregion

		#region <Proprietà>
		[System.ComponentModel.Description("Comune\nmodificare dal nodo sito")]
		[System.ComponentModel.Category(catSismici)]
		public string Comune
		{
			// The value is read from the site on every get and stored here as well; the property
			// has no setter.
			get{return setVarS("Comune",component.getSito().getVarS("Comune"));}
		}

		[SdMAttribute(uSdM.m_s2,uSdM.m_s2)]
		[System.ComponentModel.Description("Valore dell'accellerazione sismica al suolo")]
		[System.ComponentModel.Category(catSismici)]
		public double ag
		{
			get{return getVarD("ag");}
			set{ setVar("ag",value); }
		}

		[SdMAttribute(uSdM.sec,uSdM.sec)]
		[System.ComponentModel.DisplayName("Tc*")]
		[System.ComponentModel.Description("Valore di Tc*")]
		[System.ComponentModel.Category(catSismici)]
		public double Tc_star
		{
			get { return getVarD("Tc_star"); }
			set { setVar("Tc_star",value); }
		}

		[System.ComponentModel.Description("Coefficiente di amplificazione Fo")]
		[System.ComponentModel.Category(catSismici)]
		public double Fo
		{
			get
			{
				double f=getVarD("Fo");
				// Reading the property raises a stored value below 2.2 to 2.2 and saves it, so a
				// stored 2.0 reads and persists as 2.2.
				if(f<2.2) // per sicurezza un controllo di compatibilità
				{
					f=2.2;
					setVar("Fo",f);
				}
				return f;
			}
			set{ setVar("Fo",value); }
		}

		[System.ComponentModel.Description("Tipo di costruzione")]
		[System.ComponentModel.Category(catCostruzione)]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Costruzione
		{
			// The first entry of the list in NTC18.Sisma is passed to getCheckString as the
			// fallback value.
			get{return getCheckString("Costruzione",NTC18.Sisma._ListofTipoCostruzione[0]);}
			set{ setVar("Costruzione",value); }
		}

		[System.ComponentModel.DisplayName("Classe d'uso")]
		[System.ComponentModel.Description("Classe d'uso")]
		[System.ComponentModel.Category(catCostruzione)]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string ClasseUso
		{
			get{return getCheckString("ClasseUso",NTC18.Sisma._ListofClasseUso[0]);}
			set{ setVar("ClasseUso",value); }
		}

		[System.ComponentModel.DisplayName("Stato limite")]
		[System.ComponentModel.Description("Stato limiti")]
		[System.ComponentModel.Category(catCostruzione)]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string StatoLimite
		{
			get{return getCheckString("StatoLimite",NTC18.Sisma._ListofStatiLimite[0]);}
			set{ setVar("StatoLimite",value); }
		}


		[System.ComponentModel.DisplayName("Vita nominale")]
		[System.ComponentModel.Description("Vita nominale")]
		[System.ComponentModel.Category(catCostruzione)]
		public int VN
		{
			get{return getVarI("VN");}
			set{ setVar("VN",value); }
		}

		[System.ComponentModel.DisplayName("Vita di riferimento")]
		[System.ComponentModel.Description("Vita di riferimento VR")]
		[System.ComponentModel.Category(catCostruzione)]
		public double VR
		{
			get{
				// VR is computed on every read as cu × VN and written back; for example, cu = 1.0
				// and VN = 50 give 50.
				double cu=NTC18.Sisma.getCu(this.ClasseUso);
				double vr=cu*VN;
				return setVarD("VR",Math.Round(vr,2));
			}
		}

		[System.ComponentModel.DisplayName("Tempo di ritorno")]
		[System.ComponentModel.Description("Tempo di ritorno TR")]
		[System.ComponentModel.Category(catCostruzione)]
		public double TR
		{
			get{
				double vpr=NTC18.Sisma.getVPr(this.StatoLimite);
				// TR depends on VR and on the probability for the chosen limit state, so changing
				// ClasseUso, VN or StatoLimite changes it on the next read.
				double tr=NTC18.Sisma.getTr(VR,vpr);
				return setVarD("TR",Math.Round(tr,2));
			}
		}


		[System.ComponentModel.DisplayName("Categoria del suolo")]
		[System.ComponentModel.Description("Categoria suolo")]
		[System.ComponentModel.Category(catSuolo)]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Suolo
		{
			get{return getCheckString("Suolo",NTC18.Sisma._ListofCatSuolo[0]);}
			set{ setVar("Suolo",value); }
		}

		[System.ComponentModel.Description("Topografia")]
		[System.ComponentModel.Category(catSuolo)]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Topografia
		{
			get{return getCheckString("Topografia",NTC18.Sisma._ListofTopografia[0]);}
			set{ setVar("Topografia",value); }
		}


		[SdMAttribute(uSdM.sec,uSdM.sec)]
		[System.ComponentModel.Description("Valore di Tb")]
		[System.ComponentModel.Category(catSpettro)]
		public double Tb
		{
			// No setter; the value changes only when recalc stores it.
			get{return getVarD("Tb");}
		}

		[SdMAttribute(uSdM.sec,uSdM.sec)]
		[System.ComponentModel.Description("Valore di Tc")]
		[System.ComponentModel.Category(catSpettro)]
		public double Tc
		{
			get{return getVarD("Tc");}
		}

		[SdMAttribute(uSdM.sec,uSdM.sec)]
		[System.ComponentModel.Description("Valore di Td")]
		[System.ComponentModel.Category(catSpettro)]
		public double Td
		{
			get{return getVarD("Td");}
		}

		[SdMAttribute(uSdM.m,uSdM.m)]
		[System.ComponentModel.Description("Altezza del fabbricato dal piano di fondazione")]
		[System.ComponentModel.Category(catEdificio)]
		public double Altezza
		{
			get{return getVarD("Altezza");}
			set{ setVar("Altezza",value); }
		}

		[System.ComponentModel.DisplayName("Tipo di struttura")]
		[System.ComponentModel.Description("Tipo di struttura")]
		[System.ComponentModel.Category(catEdificio)]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Struttura
		{
			get{return getCheckString("Struttura",NTC18.Sisma._ListofTipoStruttura[0]);}
			set{ setVar("Struttura",value); }
		}

		[SdMAttribute(uSdM.sec,uSdM.sec)]
		[System.ComponentModel.DisplayName("1° Periodo di vibrazione")]
		[System.ComponentModel.Description("Primo periodo di vibrazione")]
		[System.ComponentModel.Category(catEdificio)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double T1
		{
			get{return getVarD("T1");}
			// The setter only changes the value until the next recalc, which recomputes T1 from
			// Altezza.
			set{ setVar("T1",value); }
		}

		[System.ComponentModel.DisplayName("Fattore di struttura")]
		[System.ComponentModel.Description("Fattore di struttura")]
		[System.ComponentModel.Category(catEdificio)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double q
		{
			// recalc overwrites q with the fixed product ai_au × R0, so an edited value lasts only
			// until then.
			get{return getVarD("q");}
			set{ setVar("q",value); }
		}

		[SdMAttribute(uSdM.m_s2,uSdM.m_s2)]
		[System.ComponentModel.DisplayName("Sd(T1)")]
		[System.ComponentModel.Description("Spettro elastico del primo periodo di vibrazione")]
		[System.ComponentModel.Category(catEdificio)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double SdT1
		{
			// Stored by recalc from Se(T1) after eta has been set to 1/q.
			get{return getVarD("SdT1");}
			set{ setVar("SdT1",value); }
		}

		[SdMAttribute(uSdM.kN,uSdM.kN)]
		[System.ComponentModel.Description("Peso della costruzione")]
		[System.ComponentModel.Category(catEdificio)]
		public double W
		{
			get{return getVarD("W");}
			set{ setVar("W",value); }
		}

		[SdMAttribute(uSdM.kN,uSdM.kN)]
		[System.ComponentModel.Description("Forza statica equivalente da ripartire ad ogni impalcato con la formula:" + 
			"\r\nFi=Fh ziWi/Sum(zjWj)")]
		[System.ComponentModel.Category(catEdificio)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Fh
		{
			// recalc sets this from SdT1 and W, so it is only current after W and the spectrum
			// inputs have been set and recalc has run.
			get{return getVarD("Fh");}
			set{ setVar("Fh",value); }
		}
		#endregion

		/// <summary>
		/// Standard values are supported and exclusive, so the grid offers a drop-down limited to
		/// the list entries and accepts no free text.
		/// </summary>
		private class objStringConverter:StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// The list is chosen by the grid property's name, so each name must match a
				// property above exactly; other properties get null and no list.
				if(context.PropertyDescriptor.Name=="Suolo")        return new StandardValuesCollection(NTC18.Sisma._ListofCatSuolo);
				if(context.PropertyDescriptor.Name=="Topografia")        return new StandardValuesCollection(NTC18.Sisma._ListofTopografia);
				if(context.PropertyDescriptor.Name=="Costruzione")    return new StandardValuesCollection(NTC18.Sisma._ListofTipoCostruzione);
				if(context.PropertyDescriptor.Name=="ClasseUso")        return new StandardValuesCollection(NTC18.Sisma._ListofClasseUso);
				if(context.PropertyDescriptor.Name=="StatoLimite")    return new StandardValuesCollection(NTC18.Sisma._ListofStatiLimite);
				if(context.PropertyDescriptor.Name=="Struttura")        return new StandardValuesCollection(NTC18.Sisma._ListofTipoStruttura);
				return null;
			}
		}
	}
}
