/*
 * Two stored object types for rainfall analysis are defined here, both keeping their values as
 * named variables through getVarD, getVarS and setVar rather than in fields. csiLeggePioggia holds
 * the parameters of one rainfall law, chosen by Descrizione, along with station, K and simulation
 * settings; its "Calcola" command gathers every csiMassimiAnnualiPioggia whose Stazione matches,
 * passes them to LegPio.Stazione, stores the resulting Kt1..Kt5 and, when a csiProbabilitaPioggia
 * exists for T, copies its a and n. csiMassimiAnnualiPioggia holds one year of maximum rainfall
 * depths for a station, and can import or export them as delimited text. Both classes share static
 * string lists that init refills and that the nested converters offer as drop-down choices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;

namespace selbeZa
{
	/// <summary>
	/// Property names here double as variable keys, so the names used in getHideProperties,
	/// loadExternalData, invalidateCalc and the converter must stay identical to the property
	/// names.
	/// </summary>
	public class csiLeggePioggia:csiObject
	{

		//category
        private const string catPro="P) Legge di probabilità pluviometrica";
        /// <summary>
        /// The four I.x categories group the parameters of the four law types; getHideProperties
        /// shows only the group that matches Descrizione.
        /// </summary>
        private const string catParamIdrologici = "I) Parametri idrologici";
		private const string catITratto = "I.1) Legge monomia ad un tratto h=a*t^n";
		private const string catIITratto = "I.2) Legge monomia a due tratti t<=to e t>to";		
		private const string cat3P = "I.3) Legge a tre parametri i=a/(b+t)^m";		
		private const string catVAPI = "I.4) Regionalizzazione VAPI";
		
		
		private const string catOpzioni = "O) Opzioni";
		private const string catSimul="S) Simulazione";


		//liste statiche
		public static string[] _ListofStazioni = null;
		/// <summary>
		/// Static and shared by all instances and the converter; init may replace it with the
		/// longer Plus list, and the change then holds for every instance. Element 0 is the default
		/// Descrizione and is also the type that invalidateCalc checks.
		/// </summary>
		public static string[] _ListofTipoLeggePioggia = LegPio._ListofTipoLeggePioggia;
        /// <summary>
        /// Element 0, "uniforme", is the default value of formap.
        /// </summary>
        public static string[] _ListofTipoFormaPioggia = new string[] { "uniforme", "triangolare", "chicago" };

        /// <summary>
        /// Marking the values as exclusive limits the grid to the listed choices; the list is
        /// picked by property name, and any other property gets null and so no list.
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
				
				// The match is on the property's exact name, so renaming Descrizione, Stazione,
				// Compartimento or formap without changing it here removes that property's
				// drop-down.
				if (context.PropertyDescriptor.Name.Equals("Descrizione"))
					return new StandardValuesCollection(csiLeggePioggia._ListofTipoLeggePioggia);
				else if (context.PropertyDescriptor.Name.Equals("Stazione"))
					return new StandardValuesCollection(csiLeggePioggia._ListofStazioni);
				else if (context.PropertyDescriptor.Name.Equals("Compartimento"))
					return new StandardValuesCollection(LegPio._ListofCompartimenti);
				else if (context.PropertyDescriptor.Name.Equals("formap"))
					return new StandardValuesCollection(csiLeggePioggia._ListofTipoFormaPioggia);
                else
					return null;
			}

        }
		/// <summary>
		/// Uses index 0 and skips init, so the static lists and the simulation defaults are not
		/// refreshed.
		/// </summary>
		public csiLeggePioggia(csiComponent component):base(component,0)
		{
		}

        public csiLeggePioggia(csiComponent component,int index) : base(component,index)
        {
            init();
        }

        /// <summary>
        /// bInit lets the caller build the object without running init.
        /// </summary>
        public csiLeggePioggia(csiComponent component, int  index, bool bInit): base(component, index)
        {
			if (bInit)
				init();
        }

        public override void init()
        {
            //creazione liste statiche
            base.init();
            // Refills the shared station list from the names of the station objects; other
            // instances and the converter see the same array.
            _ListofStazioni = component.fillStringList(_ListofStazioni, ListCsi.csiStazionePluviometrica,"Nome", true);
			// In either of these modes the law list switches to LegPio's Plus list; it is never
			// switched back here.
			if ((csiTaskManager.isEI())||(getExt().Equals("legpio")))
				_ListofTipoLeggePioggia = LegPio._ListofTipoLeggePioggiaPlus;

			// In simulation mode, tp and dp must be in hh:mm form, so an empty value or one with a
			// dot is reset; for example tp "1.5" becomes "2:00" and dp "0.1" becomes "0:05".
			if ((csiTaskManager.isEI())&&(getApp().getFlag("Simulazione")))
			{
				if ((tp.Equals(""))||(tp.Contains(".")))
					tp = "2:00";

				if ((dp.Equals(""))||(dp.Contains(".")))
					dp = "0:05";
			}
				
        }
        /// <summary>
        /// The defaults give a one-part monomial law; with the category formula h=a*t^n and t=4, h
        /// = 62*4^0.5 = 124.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

			// Both values sit inside the property ranges, [0;300] for a and [0;1] for n.
			a = 62.0;
			n = 0.5;
        }

        public override string objectName()
        {
            return "LeggePioggia";
        }

        public override int csiType()
        {
            return ListCsi.csiLeggePioggia;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return 1180;
        }
       
		/// <summary>
		/// Builds the list of properties the grid should hide: three fixed names, then the
		/// parameters of every law type other than the current Descrizione. For example, with
		/// "vapi" it hides a, n, _a, _n, a1, n1, to, __a, b and m, and keeps Compartimento,
		/// ParametriVAPI and ValoriVAPI visible.
		/// </summary>
		public override string[] getHideProperties()
		{
			string modext = component.getModelExt();

			List<string> lstout=new List<string>();
			
			lstout.Add("rotX");
			lstout.Add("rotY");
			lstout.Add("ribalta");

			// These comparisons use exact literals, so each must equal the matching text in the
			// law type list, or that type's parameters stay hidden.
			if (!Descrizione.Equals("monomia ad un tratto"))
			{
				lstout.Add("a");
				lstout.Add("n");
			}

			if (!Descrizione.Equals("monomia a due tratti"))
			{
				lstout.Add("_a");
				lstout.Add("_n");
				lstout.Add("a1");
				lstout.Add("n1");
				lstout.Add("to");
			}

			if (!Descrizione.Equals("a tre parametri"))
			{
				lstout.Add("__a");
				lstout.Add("b");
				lstout.Add("m");
			}

			if (!Descrizione.Equals("vapi"))
			{
				lstout.Add("Compartimento");
				lstout.Add("ParametriVAPI");
				lstout.Add("ValoriVAPI");
			}

			// This test uses the component's model extension and a substring check, while the
			// Puppini/Fantoli test below uses getExt through ExtStrings.existsString.
			if (!modext.Contains("legpio"))
			{
				// The station, return period, K and Kt properties, and the simulation settings,
				// are visible only for model extensions containing "legpio".
				lstout.AddRange(new string[] { "Stazione", "T", "K1", "K2", "K3", "K4", "K5", "Kt1","Kt2","Kt3","Kt4","Kt5" });
				lstout.AddRange(new string[] { "formap", "tp", "dp" });
			}

			if (!ExtStrings.existsString(getExt(), "fgn;def;legpio"))
				lstout.AddRange(new string[] { "Puppini", "Fantoli" });

			return lstout.ToArray();
		
		}	

		/// <summary>
		/// Adds a single "Calcola" command to whatever the base class returns, but only for the
		/// "legpio" extension or for "fgn" with the "legge di pioggia" flag set.
		/// </summary>
		public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = base.getCommands();

			// The base class may return null, and in that case a new dictionary is started.
			if (object.Equals(commands,null))
				commands=new Dictionary<string,csiActionCommand>();

			if (
				(getExt().Equals("legpio"))||
				(getExt().Equals("fgn")&&(getApp().getFlag("legge di pioggia")))
				)
			{
				csiActionCommand cmdCalcola = new csiActionCommand(component,this);
				cmdCalcola.bSend2obj = true;
				// The command number follows the base commands; for example, with two base
				// commands Calcola gets 3.
				cmdCalcola.cmd = commands.Count + 1;
                cmdCalcola.bDataEditView = true;
                cmdCalcola.icon = 1055;
                cmdCalcola.ot_type = ListCsi.csiLeggePioggia;
                cmdCalcola.objID = ID;
				cmdCalcola.title = "Calcola";
				// The command is keyed by its title, and ExecuteAction finds it by that same key.
				commands.Add(cmdCalcola.title, cmdCalcola);
			}
			
			return commands;
		}

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}

        /// <summary>
        /// Rebuilds the command set to map the action number back to a key, so getCommands has to
        /// produce the same set on each call for the number to resolve to "Calcola". Any other
        /// action returns false.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
			string cmdKey = component.getCommandKey(getCommands(), action);
			if (cmdKey.Equals("Calcola"))
			{
				calcola();
				return true;
			}else
			
				return false;
        }


		/// <summary>
		/// Reads name=value lines and assigns each recognised name through its property setter.
		/// Names it does not recognise are ignored, and the method returns true whenever the file
		/// exists.
		/// </summary>
		public override bool loadExternalData(string filename)
		{
			if (!File.Exists(filename))
				return false;
			
			FileInfo fi = new FileInfo(filename);
			long totsize = fi.Length;
			
			StreamReader sr = new StreamReader(filename);
			try
			{
			string line = sr.ReadLine();
			int i = 0;
			while (!object.Equals(line,null))
			{
				// Blank lines and lines starting with '#' are skipped.
				if (line.Equals("") || line[0]=='#')
				{
					line=sr.ReadLine();
					continue;
				}
				
				// Empty parts are dropped, so "a=" gives one part and "a=1=2" gives three, and
				// both lines are skipped; nothing is trimmed, so in "a = 3" the name "a " matches
				// no key.
				string[] p = line.Split(new char[]{'='},StringSplitOptions.RemoveEmptyEntries);
				if (p.Length != 2)
				{
					line=sr.ReadLine();
					continue;
				}
				string nomevar = p[0];
				string valore = p[1];
				if(nomevar.Equals("Descrizione"))
					Descrizione=valore;
				else if(nomevar.Equals("a"))
					a=Convert.ToDouble(valore);
				else if (nomevar.Equals("n"))
					n = Convert.ToDouble(valore);
				else if(nomevar.Equals("_a"))
					_a=Convert.ToDouble(valore);
				else if (nomevar.Equals("_n"))
					_n = Convert.ToDouble(valore);
				else if (nomevar.Equals("to"))
					to = Convert.ToDouble(valore);
				else if (nomevar.Equals("a1"))
					a1 = Convert.ToDouble(valore);
				else if (nomevar.Equals("n1"))
					n1 = Convert.ToDouble(valore);
				else if(nomevar.Equals("Puppini"))
					Puppini=Convert.ToBoolean(valore);
				else if(nomevar.Equals("Fantoli"))
					Fantoli=Convert.ToBoolean(valore);
				else if(nomevar.Equals("__a"))
					__a=Convert.ToDouble(valore);
				else if(nomevar.Equals("b"))
					b = Convert.ToDouble(valore);
				else if (nomevar.Equals("m"))
					m = Convert.ToDouble(valore);
				else if (nomevar.Equals("Compartimento"))
					Compartimento = valore;
				else if (nomevar.Equals("ValoriVAPI"))
					ValoriVAPI = valore;

				i++;
				line= sr.ReadLine();
			}
			}
			finally
			{
				sr.Close();
			}
			return true;	

		}

		/// <summary>
		/// Writes a and n into LegPio's static fields, which every caller of LegPio shares.
		/// </summary>
		public void setLegPio()
		{
			LegPio.a = this.a;
			LegPio.n = this.n;
		}



		/// <summary>
		/// Only a and n are copied before LegPio.getI runs, whatever Descrizione is set to.
		/// </summary>
		public double getIp(double t)
		{
			setLegPio();
			return LegPio.getI(t);
		}

		/// <summary>
		/// Tells recalc whether changing the named property makes the last calculation stale: a
		/// change to Descrizione always does, and a change to a or n does only while the first law
		/// type is selected.
		/// </summary>
		public override bool invalidateCalc(string name)
		{
			//ogni modifica ai parametri deve invalidare anche il calcolo
			if (ExtStrings.existsString(name,"Descrizione"))
				return true;

			if(Descrizione.Equals(_ListofTipoLeggePioggia[0]) && ExtStrings.existsString(name,"a;n"))
				return true;

			return false;
		}
		/// <summary>
		/// Clears the component's calculated flag when the change invalidates it; the method
		/// returns true in every case.
		/// </summary>
		public override bool recalc(string name)
		{
			if(component.bCalculate && invalidateCalc(name))
				component.bCalculate = false;

			return true;
		}
		
		///
		/// Esegue calcolo curva di pioggia
		///
		public void calcola()
		{
			
			// Returns without changing anything if the station named by Stazione is missing, or if
			// it has no annual maxima records.
			csiObject csiStaz = component.getObject(ListCsi.csiStazionePluviometrica, "Nome",Stazione);
			if (object.Equals(csiStaz,null))
				return;

			csiObject[] osservazioni = component.getObjects(ListCsi.csiMassimiAnnualiPioggia, "Stazione",Stazione);
			if(object.Equals(osservazioni,null))
				return;
			
			if(osservazioni.Length==0)
				return;

			// The station's "quota" value goes into the LegPio station, and then one year is added
			// for each matching record, in the order getObjects returns them.
			LegPio.Stazione legpiostaz = new LegPio.Stazione(Stazione,csiStaz.getVarD("quota"));
			for(int i=1;i<=osservazioni.Length;i++)
			{
				csiObject obj = osservazioni[i-1];
				legpiostaz.addAnno(obj.getVarI("anno"),
													obj.getVarD("h1"),
													obj.getVarD("h3"),
													obj.getVarD("h6"),
													obj.getVarD("h12"),
													obj.getVarD("h24"),
													obj.getVarD("h15m"),
													obj.getVarD("h30m"),
													obj.getVarD("h45m"),
													obj.getVarD("h60m"));
			}

			// The five K values are passed in order as one array to both calculations, which run
			// one after the other on the same station data.
			double[] k = new double[5];
			k[0] = K1;
			k[1] = K2;
			k[2] = K3;
			k[3] = K4;
			k[4] = K5;
			legpiostaz.Calculate(k);
			legpiostaz.Calculate_min(k);
			// Kt1..Kt5 have no setters, so the results are written straight to their variables;
			// Kt[0] goes to Kt1, and so on.
			setVar("Kt1",legpiostaz.Kt[0]);
			setVar("Kt2",legpiostaz.Kt[1]);
			setVar("Kt3",legpiostaz.Kt[2]);
			setVar("Kt4",legpiostaz.Kt[3]);
			setVar("Kt5",legpiostaz.Kt[4]);
			
			// The probability object is looked up by its "T" variable against T as text; for
			// example, T=20 looks for "20". If none is found, a and n are left as they were.
			csiProbabilitaPioggia csiProb = (csiProbabilitaPioggia)component.getObject(ListCsi.csiProbabilitaPioggia,"T", T.ToString());
			if (!object.Equals(csiProb,null))
			{
				// Rounded to two decimals; for example, 61.987 is stored as 61.99.
				setVar("a", Math.Round(csiProb.a,2));
				setVar("n", Math.Round(csiProb.n,2));
			}

		}


		public override string[] getChartList()
		{
			return new string[]{"t","h"};
		}
		
		public override csiChartData getChartData(csiChartMode mode)
		{
			csiChartData cd = new csiChartData();
			cd.Title = "Curva di probabilità pluviometrica";
			return cd;
		}
		

		//--> property

		[Description("Legge di pioggia")]
        [Category(catParamIdrologici)]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true)]
        public string Descrizione
        {
            get
            {
                // Falls back to the first law type in the list.
                return getCheckString("Descrizione", _ListofTipoLeggePioggia[0]);
            }
            set
            {
                setVar("Descrizione", value);
            }
        }

        //I.1 Legge monomia ad un tratto
		[Description("Parametro a")]
        [Category(catITratto)]
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [Range("[0;300]")]
        public double a
        {
            get
            {
                return getVarD("a");
            }
            set
            {
                setVarRange("a", value);
            }
        }

		[Description("Parametro n")]
        [Category(catITratto)]
        [Range("[0;1]")]
        public double n
        {
			get
			{
				return getVarD("n");
			}
			set
			{
				setVarRange("n",value);
			}
		}
		//csiLegPioDue
        [DisplayName("a")]//visto che il parametro a è già utilizzato per il banale display
		[Description("Parametro a t>to")]
        [Category(catIITratto)]
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [Range("[0;300]")]
        public double _a
        {
            get
            {
                return getVarD("_a");
            }
            set
            {
                setVarRange("_a", value);
            }
        }

        [DisplayName("n")]
		[Description("Parametro n t>to")]
        [Category(catIITratto)]
        [Range("[0;1]")]
        public double _n
        {
			get
			{
				return getVarD("_n");
			}
			set
			{
				setVarRange("_n",value);
			}
		}

		/// <summary>
		/// Limited to [0;60] and given in minutes; this is the point where the two-part law
		/// switches from one pair of parameters to the other.
		/// </summary>
		[DisplayName("To")]
		[Description("Parametro to")]
        [Category(catIITratto)]
        [SdM(uSdM.min, uSdM.min)]
        [Range("[0;60]")]
        public double to
        {
			get
			{ 
				return getVarD("to");
			}
			set
			{
				setVarRange("to",value);
			}
		}

		[Description("Parametro a' t>to")]
        [Category(catIITratto)]
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [Range("[0;300]")]
        public double a1
        {
            get
            {
                return getVarD("a1");
            }
            set
            {
                setVarRange("a1", value);
            }
        }

		[Description("Parametro n' t>to")]
        [Category(catIITratto)]
        [Range("[0;1]")]
        public double n1
        {
			get
			{
				return getVarD("n1");
			}
			set
			{
				setVarRange("n1",value);
			}
		}
		//csiLegPioTre
        [DisplayName("a")]//visto che il parametro a è già utilizzato per il banale display
		[Description("Parametro a")]
        [Category(cat3P)]
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [Range("[0;300]")]
        public double __a
        {
            get
            {
                return getVarD("__a");
            }
            set
            {
                setVar("__a", value);
            }
        }

		[Description("Parametro b")]
        [Category(cat3P)]
        public double b
        {
			get
			{
				return getVarD("b");
			}
			set
			{
				setVar("b",value);
			}
		}

		[Description("Parametro m")]
        [Category(cat3P)]
        public double m
        {
			get
			{
				return getVarD("m");
			}
			set
			{
				setVar("m",value);
			}
		}
		//csiLegPioVapi
		[Description("Compartimento")]
        [Category(catVAPI)]
		[TypeConverter(typeof(objStringConverter))]
        public string Compartimento
        {
            get
            {
                return getCheckString("Compartimento", LegPio._ListofCompartimenti[0]);
            }
            set
            {
                // ValoriVAPI is reset to LegPio's defaults only when the compartment actually
                // changes, so setting the same value again keeps values the user has edited.
                string oldStringa=getVarS("Compartimento");
				setVar("Compartimento", value);
				if (!value.Equals(oldStringa))
					setVar("ValoriVAPI",LegPio.getVAPIDefaultValues(value));
            }
        }

		[DisplayName("Parametri")]
		[Description("Parametri")]
        [Category(catVAPI)]
        public string ParametriVAPI
        {
            get
            {
				// Has no setter; each read recomputes the text from the current Compartimento,
				// stores it with setVarS and returns what setVarS returns.
				return setVarS("ParametriVAPI", LegPio.getParametriVAPI(Compartimento));
				
            }
        }

		[DisplayName("Valori")]
		[Description("Valori dei parametri separati da ';'. Cfr.help")]
        [Category(catVAPI)]
        public string ValoriVAPI
        {
            get
            {
                return getVarS("ValoriVAPI");
            }
            set
            {
                setVar("ValoriVAPI", value);
            }
        }


		//Opzioni
		[Description("Considera l'effetto della riduzione dell'area proposta da Puppini su a,n")]
        [Category(catOpzioni)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Puppini
        {
            get
            {
                return getVarB("Puppini");
            }
            set
            {
                setVar("Puppini", value);
            }
        }

		[Description("Considera la variazione di n proposta da Fantoli no=4/3n")]
        [Category(catOpzioni)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Fantoli
        {
            get
            {
                return getVarB("Fantoli");
            }
            set
            {
                setVar("Fantoli", value);
            }
        }
		//Probabilità di pioggia
		[Description("Stazione di calcolo")]
        [Category(catPro)]
		[TypeConverter(typeof(objStringConverter))]
        public string Stazione
        {
            get
            {
                // Falls back to the first name in the shared station list, so init has to have
                // filled that list first.
                return getCheckString("Stazione", _ListofStazioni[0]);
            }
            set
            {
                setVar("Stazione", value);
            }
        }

		[Description("Periodo di ritorno di progetto")]
        [Category(catPro)]
        public int T
        {
			get
			{
				// Defaults to 20; calcola uses it to find the csiProbabilitaPioggia with the same
				// T.
				return getCheckInt("T", 20);
			}
			set
			{
				setVarRange("T",value);
			}
		}
		[Description("Fattore di crescita n°1")]
        [Category(catPro)]
		public int K1
		{
			get
			{
				// The K defaults are 1, 20, 30, 50 and 100, and calcola passes them to LegPio as
				// k[0]..k[4].
				return getCheckInt("K1",1);
			}
			set
			{
				setVarRange("K1",value);
			}
		}
		
		[Description("Fattore di crescita n°2")]
        [Category(catPro)]
        public int K2
        {
			get
			{
				return getCheckInt("K2",20);
			}
			set
			{
				setVarRange("K2",value);
			}
		}

		[Description("Fattore di crescita n°3")]
        [Category(catPro)]
        public int K3
        {
			get
			{
				return getCheckInt("K3",30);
			}
			set
			{
				setVarRange("K3",value);
			}
		}

		[Description("Fattore di crescita n°4")]
        [Category(catPro)]
        public int K4
        {
			get
			{
				return getCheckInt("K4",50);
			}
			set
			{
				setVarRange("K4",value);
			}
		}

		[Description("Fattore di crescita n°5")]
        [Category(catPro)]
        public int K5
        {
			get
			{
				return getCheckInt("K5",100);
			}
			set
			{
				setVarRange("K5",value);
			}
		}

		[Description("Fattore di crescita n°1")]
        [Category(catPro)]
        public double Kt1
        {
			// Kt1..Kt5 are read-only and are written only by calcola.
			get
			{
				return getVarD("Kt1");
			}
		}

		[Description("Fattore di crescita n°2")]
        [Category(catPro)]
        public double Kt2
        {
			get
			{
				return getVarD("Kt2");
			}
		}

		[Description("Fattore di crescita n°3")]
        [Category(catPro)]
        public double Kt3
        {
			get
			{
				return getVarD("Kt3");
			}
		}

		[Description("Fattore di crescita n°4")]
        [Category(catPro)]
        public double Kt4
        {
			get
			{
				return getVarD("Kt4");
			}
		}

		[Description("Fattore di crescita n°5")]
        [Category(catPro)]
        public double Kt5
        {
			get
			{
				return getVarD("Kt5");
			}
		}
        //simulazione
        [DisplayName("Forma della pioggia")]
        [Description("Forma della pioggia")]
        [Category(catSimul)]
		[TypeConverter(typeof(objStringConverter))]
        public string formap
        {
            get
            {
                // Defaults to "uniforme", the first shape in the list.
                return getCheckString("formap", _ListofTipoFormaPioggia[0]);
            }
            set
            {
                setVar("formap", value);
            }
		}

        [DisplayName("Durata della pioggia")]
        [Description("Durata della pioggia del formato hh:mm")]
        [Category(catSimul)]
		public string tp
        {
            get
            {
                // An hh:mm text such as "2:00"; init replaces empty or dotted values in simulation
                // mode.
                return getVarS("tp");
            }
            set
            {
                setVar("tp", value);
            }
		}

        [DisplayName("Passo della pioggia")]
        [Description("Passo della pioggia del formato hh:mm")]
        [Category(catSimul)]
        public string dp
        {
            get
            {
                return getVarS("dp");
            }
            set
            {
                setVar("dp", value);
            }
		}

	}

	/// <summary>
	/// One record holds one observation year for a station; csiParent and csiParentRelation link
	/// its Stazione to the Nome of a csiStazionePluviometrica.
	/// </summary>
	public class csiMassimiAnnualiPioggia:csiObject
	{
		
		//category
		private const string catGenerale = "A) Generale";
		private const string catDatiPioggia = "D) Dati pioggia";
		private const string catDatiPioggiaBreve = "E) Dati pioggia breve";
		private const string catDatiPioggiaLunga = "F) Dati pioggia lunga";
		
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

				if (context.PropertyDescriptor.Name.Equals("Stazione"))
					return new StandardValuesCollection(csiMassimiAnnualiPioggia._ListofStazioni);
				return null;
			}
			
		}
		
		/// <summary>
		/// Shared with the converter and refilled by init; the Stazione getter reads element 0.
		/// </summary>
		public static string[] _ListofStazioni;
		
		public csiMassimiAnnualiPioggia(csiComponent component):base(component,0)
		{
		}

        public csiMassimiAnnualiPioggia(csiComponent component,int index) : base(component,index)
        {
            init();
        }

        public csiMassimiAnnualiPioggia(csiComponent component, int  index, bool bInit): base(component, index)
        {
			if (bInit)
				init();
        }

        public override void setDefault()
        {
            base.setDefault();
			// A new record takes the name of the current station object, when there is one.
			csiObject stazione = component.getCurrentObject2(ListCsi.csiStazionePluviometrica);
			if (!object.Equals(stazione,null))
				setVar("Stazione", stazione.getVarS("Nome"));
			
        }

        public override void init()
        {
            base.init();
            
            // Passes false as the last argument, where csiLeggePioggia.init passes true.
            csiMassimiAnnualiPioggia._ListofStazioni= component.fillStringList(csiMassimiAnnualiPioggia._ListofStazioni, ListCsi.csiStazionePluviometrica,"Nome", false);
        }

        public override string objectName()
        {
            return "MassimiAnnualiPioggia";
        }

        public override int csiType()
        {
            return ListCsi.csiMassimiAnnualiPioggia;
        }

        public override int getIcon(int mode)
        {
            return 85;
        }

        public override int csiParent()
        {
			return ListCsi.csiStazionePluviometrica;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "Stazione", "Nome" };
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

		public override bool canLoadExternalData(int mode)
		{
			return true;
		}

		public override string getFilterImportData(int mode)
		{
			return "Massimi annuali ([Anno;h1;h3;h6;h12;h24;h15m;h30m;h45m;h60m)|*.csv;*.dat;*.txt";
		}
		/// <summary>
		/// Builds one record from the values given and registers it. setDefault runs before the
		/// explicit Stazione is set, so the given station replaces the one taken from the current
		/// station object.
		/// </summary>
		public static csiMassimiAnnualiPioggia add(csiComponent component,string Stazione,int anno, double h1,double h3,double h6,double h12,double h24,double h15m,double h30m,double h45m,double h60m)
		{
			// The object at index 0 is used as the starting point; a fresh data row is created in
			// it before any values are set.
			csiMassimiAnnualiPioggia mass = (csiMassimiAnnualiPioggia)component.getObject(ListCsi.csiMassimiAnnualiPioggia,0);
			mass.createDataRow();
			mass.setDefault();
			mass.setVar("Stazione",Stazione);
			mass.Anno = anno;
			mass.h1 = h1;
			mass.h3 = h3;
			mass.h6 = h6;
			mass.h12 = h12;
			mass.h24 = h24;
			mass.h15m = h15m;
			mass.h30m = h30m;
			mass.h45m = h45m;
			mass.h60m = h60m;
			component.addNewObject(mass);
			return mass;
		}

        /// <summary>
        /// Imports one record per data line into the station named by this object's Stazione. The
        /// first line is always skipped as a header, and the component's culture is forced for the
        /// whole read and restored in the finally block.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
			if (!System.IO.File.Exists(filename))
				return false;

			FileInfo fI=new FileInfo(filename);
			Int64 totsize=fI.Length;
			Int64 numBytes=0;
			
			StreamReader sr= new StreamReader(filename);
			component.forceCulture(true);
			try
			{
			string line=sr.ReadLine();
			if (!object.Equals(line,null))
				numBytes+=line.Length+2;
			line = sr.ReadLine();
			int i=0;
			while(!object.Equals(line,null))
			{
				numBytes+=line.Length+2;
				// Fields can be separated by commas or semicolons. Lines with fewer than six
				// fields are skipped, and fields 6 to 9 are optional; for example,
				// "1990;30;45;60;80;100" leaves h15m to h60m at their defaults.
				string[] parties=line.Split(new char[]{',',';'});
				if(parties.Length<6)
				{
					line=sr.ReadLine();
					continue;
				}
				csiMassimiAnnualiPioggia mass=(csiMassimiAnnualiPioggia)component.getObject(ListCsi.csiMassimiAnnualiPioggia,0);
				mass.createDataRow();
				mass.setDefault();
				mass.setVar("Stazione",Stazione);
				// Convert.ToInt16 throws for years outside the short range, and the exception
				// passes through the finally block.
				mass.Anno = Convert.ToInt16(parties[0]);
				mass.h1=Convert.ToDouble(parties[1]);
				mass.h3=Convert.ToDouble(parties[2]);
				mass.h6=Convert.ToDouble(parties[3]);
				mass.h12=Convert.ToDouble(parties[4]);
				mass.h24=Convert.ToDouble(parties[5]);
				if(parties.Length>6)
					mass.h15m=Convert.ToDouble(parties[6]);
				if(parties.Length>7)
					mass.h30m=Convert.ToDouble(parties[7]);
				if(parties.Length>8)
					mass.h45m=Convert.ToDouble(parties[8]);
				if(parties.Length>9)
					mass.h60m=Convert.ToDouble(parties[9]);
				component.addNewObject(mass);
				
				// The bytes read so far as a percentage of the file size; for example, 500 of 2000
				// gives 25. It is capped at 100 because counting two bytes per line break can go
				// past the real size.
				int ip=(int)(numBytes/(double)totsize*100.0);
				if(ip>100)
					ip=100;
				component.executeProcess = ip;
				// The label shows how many records have been imported, counting from 1.
				component.executeProcessLabel = (i+1).ToString();
				i++;
				line=sr.ReadLine();
			}
			}
			finally
			{
				sr.Close();
				component.forceCulture(false);
			}
			return true;	
        }

		public override bool canSaveExternalData(int mode)
		{
			return true;
		}

		public override string getFilterExportData(int mode)
		{
			return "Massimi annuali ([Anno;h1;h3;h6;h12;h24;15m;30m;45m;60m)|*.csv;*.dat;*.txt";
		}

		/// <summary>
		/// Writes every annual maxima record of the component, whatever its station, after a header
		/// line. Depths use invariant culture with up to two decimals, so 12.345 becomes "12.35"
		/// and 12.0 becomes "12".
		/// </summary>
		public override bool saveExternalData(string filename,string filter)
		{
			StreamWriter sw = new StreamWriter(filename);
			sw.WriteLine("Massimi annuali: Anno;h1;h3;h6;h12;h24;h15m;h30m;h45m;h60m");
			csiObject[] mass = component.getObjects(ListCsi.csiMassimiAnnualiPioggia);
			if(!object.Equals(mass,null))
			{
				for(int i=1;i<=mass.Length;i++)
				{
					csiMassimiAnnualiPioggia obj=(csiMassimiAnnualiPioggia)mass[i-1];
					// Each line ends with ';', which leaves an empty eleventh field; the loader
					// skips the header line and reads only fields 0 to 9, so the file can be read
					// back in.
					sw.WriteLine(
						obj.Anno.ToString() + ";" + 
						obj.h1.ToString("0.##", CultureInfo.InvariantCulture)+ ";" + 
						obj.h3.ToString("0.##", CultureInfo.InvariantCulture)+ ";" + 
						obj.h6.ToString("0.##", CultureInfo.InvariantCulture)+ ";" + 
						obj.h12.ToString("0.##", CultureInfo.InvariantCulture)+ ";" + 
						obj.h24.ToString("0.##", CultureInfo.InvariantCulture)+ ";" + 
						obj.h15m.ToString("0.##", CultureInfo.InvariantCulture)+ ";" + 
						obj.h30m.ToString("0.##", CultureInfo.InvariantCulture)+ ";" + 
						obj.h45m.ToString("0.##", CultureInfo.InvariantCulture)+ ";" + 
						obj.h60m.ToString("0.##", CultureInfo.InvariantCulture)+ ";");
				}
			}
			sw.Close();
			return true;
		}


		//--> property
		[Description("Stazione")]
        [Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		[RefKey(2,"Stazione.Nome")]
        public string Stazione
        {
			// Has no setter; the station is set only through setVar, in setDefault, add and
			// loadExternalData.
			get
			{
				return getCheckString("Stazione",_ListofStazioni[0]);
			}
		}

		[Description("Anno di osservazione")]
        [Category(catGenerale)]
		public int Anno
		{
			get
			{
				// Written by add and loadExternalData, and also set through this property.
				return getVarI("Anno");
			}
			set
			{
				setVar("Anno",value);
			}
		}

		[Description("Altezza di pioggia ad un'ora")]
        [Category(catDatiPioggia)]
        public double h1
        {
            get
            {
                return getVarD("h1");
            }
            set
            {
				setVar("h1",value);
            }
        }

        [Description("Altezza di pioggia a tre ore")]
        [Category(catDatiPioggia)]
        public double h3
        {
            get
            {
                return getVarD("h3");
            }
            set
            {
				setVar("h3",value);
            }
        }

        [Description("Altezza di pioggia a sei ore")]
        [Category(catDatiPioggia)]
        public double h6
        {
            get
            {
                return getVarD("h6");
            }
            set
            {
				setVar("h6",value);
            }
        }

        [Description("Altezza di pioggia a 12 ore")]
        [Category(catDatiPioggia)]
        public double h12
        {
            get
            {
                return getVarD("h12");
            }
            set
            {
				setVar("h12",value);
            }
        }

        [Description("Altezza di pioggia a 24 ore")]
        [Category(catDatiPioggia)]
        public double h24
        {
            get
            {
                return getVarD("h24");
            }
            set
            {
				setVar("h24",value);
            }
        }

        [Description("Altezza di pioggia a 15 minuti")]
        [Category(catDatiPioggiaBreve)]
        public double h15m
        {
            get
            {
                return getVarD("h15m");
            }
            set
            {
				setVar("h15m",value);
            }
        }

        [Description("Altezza di pioggia a 30 minuti")]
        [Category(catDatiPioggiaBreve)]
        public double h30m
        {
            get
            {
                return getVarD("h30m");
            }
            set
            {
				setVar("h30m",value);
            }
        }

        [Description("Altezza di pioggia a 45 minuti")]
        [Category(catDatiPioggiaBreve)]
        public double h45m
        {
            get
            {
                return getVarD("h45m");
            }
            set
            {
				setVar("h45m",value);
            }
        }

        [Description("Altezza di pioggia a 60 minuti")]
        [Category(catDatiPioggiaBreve)]
        public double h60m
        {
            get
            {
                return getVarD("h60m");
            }
            set
            {
				setVar("h60m",value);
            }
        }
    }
}
