using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;

namespace selbeZa
{
	/// <summary>
	/// Service type: a base service, a group and an opera from the fixed lists below, plus yes/no
	/// flags for the partial services covered.
	/// </summary>
	public class csiTipoPrestazione : csiObject
	{
		public static string[] _ListofPrestazioneBase = { "Progettazione Pianificazione", "Coord. Sicurezza",
			"Direzione Lavori", "Struttura Supporto al R.U.P", "Progettazione architettonica",
			"Collaudo tec./specialistico funzionale",
			"Progettazione impiantistica imp. tecnici a rete - imp. termoelettrici - centrali",
			"Progettazione speciale infrastrutture acque/gas - fognature urbane",
			"Progettazione speciale ponti",
			"Progettazione impiantistica opere idrauliche e di bonifica",
			"Progettazione speciale opere portuali e di navigazione",
			"Progettazione speciale strade",
			"Progettazione speciale ferrovie",
			"Progettazione speciale gallerie",
			"Progettazione speciale dighe",
			"Progettazione impiantistica macchinari di produz. e macchine isolate",
			"Progettazione impiantistica impianti industriali",
			"Progettazione impianti idrici",
			"Progettazione impianti termici-condizionamento",
			"Progettazione Impianti sollevamento-trasporto",
			"Progettazione impianti meccanici",
			"Progettazione impianti elettrici",
			"Progettazione strutturale semplice",
			"Progettazione strutturale complessa - strutture speciali",
			"Progettazione strutturale restauro",
			"Valutazione Impatto Ambientale",
			"Valutazione Ambientale Strategica (VAS)",
			"Acustica tecnica",
			"Sicurezza e igiene nei luoghi di lavoro",
			"Collaudo tecnico amministrativo",
			"Prevenzione incendi",
			"Servizi di assistenza tecnica" };
		/// <summary>
		/// Groups in the order initOpere tests them: the group at index i selects
		/// _ListofOpere(i+1).
		/// </summary>
		public static string[] _ListofGruppi = { "Pianificazione", "Opere puntuali",
			"Opere estese", "Infrastrutture", "Impianti", "Strutture", "Ambiente",
			"Acustica", "Sicurezza", "Altro" };
		/// <summary>
		/// Static list shared by every instance; initOpere repoints it at one of the ten group
		/// lists, and Opera takes its first entry as the default.
		/// </summary>
		public static string[] _ListofOpere = null;
		public static string[] _ListofOpere1 = { "Pianificazione urbanistica",
			"Ingegneria ambientale interventi territoriali" };
		public static string[] _ListofOpere2 = { "Edilizia semplice", "Edilizia commerciale/residenziale",
			"Edifici produttivi/industriali", "Edifici sportivi", "Scuole", "Ospedali", "Musei",
			"Edifici pubblici monumentali",
			"Recupero di edifici vincolati", "Complessi tecnologici"
		};
		public static string[] _ListofOpere3 = { "Impianti tecnici a rete - Impianti termoeletrici - centrali",
			" Infrastrutture approvv./trasporto/depurazione acque/gas - fognature urbane" };
		public static string[] _ListofOpere4 = { "Ponti",
			"Opere idrauliche e di bonifica", "Opere portuali e di navigazione", "Strade",
			"Ferrovie", "Gallerie", "Dighe"
		};
		public static string[] _ListofOpere5 = { "Macchinari di produzione - Macchine isolate",
			"Impianti industriali", "Impianti meccanici", "Impianti elettrici"
		};
		public static string[] _ListofOpere6 = { "Opere Strutturali" };
		public static string[] _ListofOpere7 = { "Impatto ambientale" };
		public static string[] _ListofOpere8 = { "Opere di protezione dal rumore - Acustica tecnica" };
		public static string[] _ListofOpere9 = { "Sicurezza" };
		public static string[] _ListofOpere10 = { "Altro (Collaudo tecnico amministrativo)",
			"Altro (Prevenzione incendi)",
			"Altro (Servizi di assistenza tecnica)" };

		/// <summary>
		/// Uses index 0 and does not call init, so _ListofOpere keeps whatever an earlier instance
		/// set.
		/// </summary>
		public csiTipoPrestazione(csiComponent component) : base(component, 0)
		{
		}
		public csiTipoPrestazione(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiTipoPrestazione(csiComponent component, int index,
			bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}
		/// <summary>
		/// Runs the base defaults first, then sets Codice to the text of ID.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			Codice = ID.ToString();
		}
		public override void init()
		{
			initOpere();
		}

		/// <summary>
		/// Selects the opera list for the current Gruppo: for example, "Impianti" (index 4) selects
		/// _ListofOpere5, whose first entry is "Macchinari di produzione - Macchine isolate". If
		/// Gruppo matches no group, the previous list stays in place.
		/// </summary>
		public void initOpere()
		{
			if (Gruppo.Equals(_ListofGruppi[0]))
				_ListofOpere = _ListofOpere1;
			else if (Gruppo.Equals(_ListofGruppi[1]))
				_ListofOpere = _ListofOpere2;
			else if (Gruppo.Equals(_ListofGruppi[2]))
				_ListofOpere = _ListofOpere3;
			else if (Gruppo.Equals(_ListofGruppi[3]))
				_ListofOpere = _ListofOpere4;
			else if (Gruppo.Equals(_ListofGruppi[4]))
				_ListofOpere = _ListofOpere5;
			else if (Gruppo.Equals(_ListofGruppi[5]))
				_ListofOpere = _ListofOpere6;
			else if (Gruppo.Equals(_ListofGruppi[6]))
				_ListofOpere = _ListofOpere7;
			else if (Gruppo.Equals(_ListofGruppi[7]))
				_ListofOpere = _ListofOpere8;
			else if (Gruppo.Equals(_ListofGruppi[8]))
				_ListofOpere = _ListofOpere9;
			else if (Gruppo.Equals(_ListofGruppi[9]))
				_ListofOpere = _ListofOpere10;
		}

		public override string objectName()
		{
			return "TipoPrestazione";
		}

		public override int csiType()
		{
			return csiTypeCompProc.TipoPrestazione;
		}

		public override int getIcon(int mode)
		{
			return 264;
		}

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}

		/// <summary>
		/// Because GetStandardValuesSupported and GetStandardValuesExclusive return true, the grid
		/// offers a drop-down and accepts only the listed values.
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
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// The check compares the component type's simple name as text, so only properties
				// declared on csiTipoPrestazione get lists.
				if (context.PropertyDescriptor.ComponentType.Name == "csiTipoPrestazione")
				{
					if (context.PropertyDescriptor.Name == "Gruppo")
						return new TypeConverter.StandardValuesCollection(_ListofGruppi);
					else if (context.PropertyDescriptor.Name == "Opera")
					{
						// Recomputes the opera list from the instance being edited, so the
						// drop-down follows that instance's Gruppo instead of whatever another
						// instance left in the shared field.
						csiTipoPrestazione obj = context.Instance as csiTipoPrestazione;
						if (obj != null)
							obj.initOpere();
						return new TypeConverter.StandardValuesCollection(_ListofOpere);
					}
					else if (context.PropertyDescriptor.Name == "PrestazioneBase")
						return new TypeConverter.StandardValuesCollection(_ListofPrestazioneBase);
				}
				// Any other property or type gets no standard values.
				return null;
			}
		}

		[Description("Codice")]
		[Category("A) Generale")]
		public string Codice
		{
			get { return getVarS("Codice"); }
			set { setVar("Codice", (value)); }
		}

		[TypeConverter(typeof(objStringConverter))]
		[Description("Prestazione di base")]
		[Category("A) Generale")]
		public string PrestazioneBase
		{
			// Passes the first base service as the fallback value to getCheckString.
			get { return getCheckString("PrestazioneBase", _ListofPrestazioneBase[0]); }
			set { setVar("PrestazioneBase", (value)); }
		}

		[TypeConverter(typeof(objStringConverter))]
		[Description("Gruppo")]
		[Category("A) Generale")]
		public string Gruppo
		{
			get { return getCheckString("Gruppo", _ListofGruppi[0]); }
			set { setVar("Gruppo", (value)); }
		}

		[TypeConverter(typeof(objStringConverter))]
		[Description("Opera/Tipo Lavoro/Specializzazione")]
		[Category("A) Generale")]
		public string Opera
		{
			// The fallback is the first opera of the list initOpere selected most recently.
			get { return getCheckString("Opera", _ListofOpere[0]); }
			set { setVar("Opera", (value)); }
		}

		[TypeConverter(typeof(edsBooleanConverter))]
		[Description("Fattibilità")]
		[Category("B.1) Prestazioni parziali - Fattibilità")]
		public bool Fattibilità
		{
			get { return getVarB("Fattibilità"); }
			set { setVar("Fattibilità", (value)); }
		}

		[TypeConverter(typeof(edsBooleanConverter))]
		[Description("Project Management")]
		[Category("B.1) Prestazioni parziali - Fattibilità")]
		public bool ProjectManagement
		{
			get { return getVarB("ProjectManagement"); }
			set { setVar("ProjectManagement", (value)); }
		}

		[TypeConverter(typeof(edsBooleanConverter))]
		[Description("Progetto preliminare")]
		[Category("B.2) Prestazioni parziali - Progettazione")]
		public bool Preliminare
		{
			get { return getVarB("Preliminare"); }
			set { setVar("Preliminare", (value)); }
		}

		[TypeConverter(typeof(edsBooleanConverter))]
		[Description("Progetto definitivo")]
		[Category("B.2) Prestazioni parziali - Progettazione")]
		public bool Definitivo
		{
			get { return getVarB("Definitivo"); }
			set { setVar("Definitivo", (value)); }
		}

		[TypeConverter(typeof(edsBooleanConverter))]
		[Description("Progetto esecutivo")]
		[Category("B.2) Prestazioni parziali - Progettazione")]
		public bool Esecutivo
		{
			get { return getVarB("Esecutivo"); }
			set { setVar("Esecutivo", (value)); }
		}

		[TypeConverter(typeof(edsBooleanConverter))]
		[Description("Coordinamento della sicurezza in fase di progettazione")]
		[Category("B.2) Prestazioni parziali - Progettazione")]
		public bool SicurProg
		{
			get { return getVarB("SicurProg"); }
			set { setVar("SicurProg", (value)); }
		}

		[TypeConverter(typeof(edsBooleanConverter))]
		[Description("Coordinamento di progetto")]
		[Category("B.2) Prestazioni parziali - Progettazione")]
		public bool Coordinamento
		{
			get { return getVarB("Coordinamento"); }
			set { setVar("Coordinamento", (value)); }
		}

		[TypeConverter(typeof(edsBooleanConverter))]
		[Description("Verifica progetto")]
		[Category("B.2) Prestazioni parziali - Progettazione")]
		public bool Verifica
		{
			get { return getVarB("Verifica"); }
			set { setVar("Verifica", (value)); }
		}

		[TypeConverter(typeof(edsBooleanConverter))]
		[Description("Direziaone Lavori")]
		[Category("B.3) Prestazioni parziali - Esecuzione")]
		public bool DirezioneLavori
		{
			get { return getVarB("DirezioneLavori"); }
			set { setVar("DirezioneLavori", (value)); }
		}

		[TypeConverter(typeof(edsBooleanConverter))]
		[Description("Coordinamento della sicurezza in fase di esecuzione")]
		[Category("B.3) Prestazioni parziali - Esecuzione")]
		public bool SicurEsec
		{
			get { return getVarB("SicurEsec"); }
			set { setVar("SicurEsec", (value)); }
		}

		[TypeConverter(typeof(edsBooleanConverter))]
		[Description("Verifica progetto")]
		[Category("B.4) Collaudo")]
		public bool Collaudo
		{
			get { return getVarB("Collaudo"); }
			set { setVar("Collaudo", (value)); }
		}

		/// <summary>
		/// Action 99 with param3 "Gruppo" rebuilds the opera list after the group changes, so the
		/// next Opera drop-down matches the new group. Every call returns true.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			if (action == 99 && param3.Equals("Gruppo"))
				initOpere();
			return true;
		}
	}//End Class

	/// <summary>
	/// Skill: a service type chosen from the text built in init, plus a level from "0" to "3".
	/// </summary>
	public class csiSkill : csiObject
	{
		/// <summary>
		/// Static list shared by all skills; init fills it with one entry for each row of the
		/// TipoPrestazione table.
		/// </summary>
		public static string[] _ListofTipoPrestazione = null;
		public static string[] _ListofLivello = { "0", "1", "2", "3" };

		public csiSkill(csiComponent component) : base(component, 0)
		{
		}

		public csiSkill(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiSkill(csiComponent component, int index,
			bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}
		public override void setDefault()
		{
			base.setDefault();
		}

		/// <summary>
		/// Each entry is "PrestazioneBase di Opera": a row with "Direzione Lavori" and "Strade"
		/// gives "Direzione Lavori di Strade". Entries keep the row order.
		/// </summary>
		public override void init()
		{
			DataTable dt = component.getDataTable(csiTypeCompProc.TipoPrestazione);
			// With no table, the list built by an earlier init stays in place.
			if (!Equals(dt, null))
			{
				_ListofTipoPrestazione = new string[dt.Rows.Count];
				// The loop counts id from 1, so row id-1 goes into slot id-1 and the array holds
				// exactly dt.Rows.Count entries.
				for(int id =1;id<=dt.Rows.Count;id++)
					_ListofTipoPrestazione[id-1] = (string)dt.Rows[id-1]["PrestazioneBase"]+" di "+ (string)dt.Rows[id-1]["Opera"];
			}
				
		}

		public override string objectName()
		{
			return "Skill";
		}

		public override int csiType()
		{
			return csiTypeCompProc.Skill;
		}

		public override int getIcon(int mode)
		{
			return 264;
		}

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}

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
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Livello offers the four fixed levels, and TipoPrestazione offers the list built
				// by the last init.
				if (context.PropertyDescriptor.ComponentType.Name == "csiSkill")
				{
					if (context.PropertyDescriptor.Name == "Livello")
						return new TypeConverter.StandardValuesCollection(_ListofLivello);
					else if (context.PropertyDescriptor.Name == "TipoPrestazione")
						return new TypeConverter.StandardValuesCollection(_ListofTipoPrestazione);
				}
				return null;
			}
		}

		[TypeConverter(typeof(objStringConverter))]
		[Description("Tipo di prestazione")]
		[Category("A) Generale")]
		public string TipoPrestazione
		{
			get { return getVarS("TipoPrestazione"); }
			set { setVar("TipoPrestazione", (value)); }
		}

		[TypeConverter(typeof(objStringConverter))]
		[Description("Livello: 0=nessuna competenza 1=principiante 2=livello medio 3=esperto")]
		[Category("A) Generale")]
		public string Livello
		{
			// The fallback level passed to getCheckString is "2".
			get { return getCheckString("Livello", _ListofLivello[2]); }
			set { setVar("Livello", (value)); }
		}
	}//Endclass

	/// <summary>
	/// Curriculum record: a name chosen from csiComponent._ListofAnagrafica, a date and a free-text
	/// subject.
	/// </summary>
	public class csiCurriculum : csiObject
	{
		public csiCurriculum(csiComponent component) : base(component, 0)
		{
		}
		public csiCurriculum(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiCurriculum(csiComponent component, int index,
			bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}
		public override void setDefault()
		{
			base.setDefault();
		}

		/// <summary>
		/// Calls component.updateAnagrafica with "Nominativo" and false; construction with an index
		/// always runs this step, and the bInit constructor runs it only when bInit is true.
		/// </summary>
		public override void init()
		{
			component.updateAnagrafica("Nominativo", false);
		}

		public override string objectName()
		{
			return "Curriculum";
		}

		public override int csiType()
		{
			return csiTypeCompProc.Curriculum;
		}

		public override int getIcon(int mode)
		{
			return 264;
		}

		public override bool isSingle()
		{
			return true;
		}

		/// <summary>
		/// Returns a new empty dictionary, so this object offers no commands.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			return new Dictionary<string, csiActionCommand>();
		}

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
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.ComponentType.Name == "csiCurriculum")
				{
					// Only Nominativo on csiCurriculum gets a list; every other case returns null.
					if (context.PropertyDescriptor.Name == "Nominativo")
						return new TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
				}
				return null;
			}
		}

		[TypeConverter(typeof(objStringConverter))]
		[Description("Nominativo")]
		[Category("A) Generale")]
		[RefKey(2, "Anagrafica.Nominativo")]
		public string Nominativo
		{
			get { return getVarS("Nominativo"); }
			set { setVar("Nominativo", (value)); }
		}

		[Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
		[Description("Data")]
		[Category("A) Generale")]
		public DateTime Data
		{
			get { return getVarDateTime("Data"); }
			set { setVar("Data", (value)); }
		}

		[Editor(typeof(edsTextEditor), typeof(UITypeEditor)),TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Oggetto: riferimento all'uso del curriculum")]
		[Category("A) Generale")]
		public string Oggetto
		{
			get { return getVarS("Oggetto"); }
			set { setVar("Oggetto", (value)); }
		}

	}//End Class

	/// <summary>
	/// Gantt chart: a text column of width Lt and a chart area of width Lg below a three-band
	/// header of height Ht, with Hg of height for the activity rows.
	/// </summary>
	public class csiGantt : csiObject
	{
		/// <summary>
		/// Drawing origin, the top-left corner of the chart; both start at 0.
		/// </summary>
		public double Xo = 0.0;
		public double Yo = 0.0;
		/// <summary>
		/// Static text height and row height, shared by all Gantt instances. draw overwrites them:
		/// the header uses the hCar value left by the previous draw, or 0.24 on the first draw.
		/// </summary>
		public static double hCar = 0.24;
		public static double hriga = 0.0;
		/// <summary>
		/// Number of Wbs objects found by the last draw; getChildRif divides Hg by it.
		/// </summary>
		public static int numActivities = 0;
		public csiGantt(csiComponent component) : base(component, 0)
		{
		}

		public csiGantt(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public override void setDefault()
		{
			base.setDefault();
		}

		public override void init()
		{
			base.init();
		}

		public override string objectName()
		{
			return "Gantt";
		}

		public override int csiType()
		{
			return csiTypeCompProc.Gantt;
		}

		public override int getIcon(int mode)
		{
			return 250;
		}

		public override bool isSingle()
		{
			return true;
		}

		/// <summary>
		/// Places a child that must be a csiWp: x starts at the chart area's left edge plus the
		/// days from the Gantt start to the child's start times the day scale, and y moves down one
		/// hriga per child index. This uses the hriga and numActivities left by the last draw.
		/// </summary>
		public override csiRifInfo getChildRif(csiObject elem)
		{
			// The x scale is Lg / Durata units per day (for example, 60 / 30 = 2). Hg /
			// numActivities is integer division: Hg 10 over 4 activities gives 2.
			csiRifInfo rif = new csiRifInfo(Xo + Lt, Yo - Ht, 0, (double)Lg / Durata, Hg / numActivities, 0);
			DateTime d = ((csiWp)elem).DataInizio;
			// Only whole days count: with scale 2, a child starting 5 days after DataInizio moves
			// 10 units right.
			TimeSpan t = d - DataInizio;
			rif.x += t.Days*rif.sc;
			rif.y -= elem.index * hriga;
			return rif;
		}

		/// <summary>
		/// Builds two commands keyed by their titles "Wbs" and "Gantt". Add throws on a duplicate
		/// key, so the titles must stay distinct.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> res = new Dictionary<string, csiActionCommand>();
			csiActionCommand act = null;
			act = new csiActionCommand(component, this);
			act.cmd = 1;
			// Targets Wbs objects ordered by Pos, with both the data-edit and CAD views enabled.
			act.ot_type = csiTypeCompProc.Wbs;
			act.order = "Pos";
			act.title = "Wbs";
			act.bDataEditView = true;
			act.bCADView = true;
			act.icon = 390;
			res.Add(act.title, act);
			act = new csiActionCommand(component, this);
			act.cmd = 5;
			act.title = "Gantt";
			act.ot_type = csiTypeCompProc.Gantt;
			act.objID = 1;
			act.bDataEditView = true;
			act.icon = 250;
			res.Add(act.title, act);
			return res;
		}

		[Description("Data")]
		[Category("A) Generale")]
		[Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
		[DisplayName("Data iniziale")]
		public DateTime DataInizio
		{
			get { return getVarDateTime("DataInizio"); }
			// Stores the value as ToShortDateString text, so the time of day is dropped and the
			// format follows the current culture.
			set { setVar("DataInizio", (value).ToShortDateString()); }
		}

		[Description("Lunghezza area di testo")]
		[Category("A) Generale")]
		public int Lt
		{
			get { return getVarI("Lt"); }
			set { setVar("Lt", (value)); }
		}

		[Description("Lunghezza area grafico")]
		[Category("A) Generale")]
		public int Lg
		{
			get { return getVarI("Lg"); }
			set { setVar("Lg", (value)); }
		}

		[Description("Altezza area di testo")]
		[Category("A) Generale")]
		public int Ht
		{
			get { return getVarI("Ht"); }
			set { setVar("Ht", (value)); }
		}

		[Description("Altezza area grafico")]
		[Category("A) Generale")]
		public int Hg
		{
			get { return getVarI("Hg"); }
			set { setVar("Hg", (value)); }
		}

		[Description("Durata in giorni")]
		[Category("A) Generale")]
		public int Durata
		{
			get { return getVarI("Durata"); }
			set { setVar("Durata", (value)); }
		}

		/// <summary>
		/// Draws the outer frame and the two dividers, then three header bands, then one text line
		/// per Wbs object, each followed by that object's own draw.
		/// </summary>
		public override void draw(csiDrawMode mode)
		{
			IEdsCADView view = mode.cadView;
			// The frame spans from (Xo, Yo-Ht-Hg) with width Lt+Lg and height Ht+Hg.
			view.addRectangle(csiColor.byLayer, "VUOTO", Xo, Yo - Ht - Hg, Lt + Lg, Ht + Hg, 0);
			// The horizontal divider lies at Yo-Ht, under the header, and the vertical divider at
			// Xo+Lt, beside the text column.
			view.addLine(Xo, Yo - Ht, Xo + Lt + Lg, Yo - Ht);
			view.addLine(Xo + Lt, Yo, Xo + Lt, Yo - Ht - Hg);
			view.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
			int i;
			int divN1 = Durata;
			// The first band has one cell per day. A scale of 0 when Durata is 0 leaves the loop
			// with nothing to draw.
			double sc = divN1 > 0 ? (double)Lg / divN1 : 0;
			// Ht is an int, so Ht/3 truncates: with Ht 10, the band edges fall at Yo-3, Yo-6 and
			// Yo-10.
			double y1 = Yo - Ht / 3;
			double y0 = Yo;
			view.addLine(Xo + Lt, y1, Xo + Lt + Lg, y1);
			for (i = 1; i <= divN1; i++)
			{
				// Each label is centred in its cell, and a tick marks the cell's left edge. Day
				// labels use a sixth of hCar, and week and month labels use half.
				view.addText(Xo + Lt + ((i - 1) * sc + (i) * sc) / 2, (y1 + y0) / 2, i.ToString(), hCar / 6);
				view.addLine(Xo + Lt + (i - 1) * sc, y0, Xo + Lt + (i - 1) * sc, y1);
			}
			// Weeks are Durata/7 truncated, and that count fills the whole width Lg: with Durata
			// 45 there are 6 week cells, each as wide as 7.5 days.
			int divN2 = (int)Math.Truncate((double)Durata / 7);
			sc = divN2 > 0 ? (double)Lg / divN2 : 0;
			y1 = Yo - 2 * Ht / 3;
			y0 = Yo - Ht / 3;
			view.addLine(Xo + Lt, y1, Xo + Lt + Lg, y1);
			for (i = 1; i <= divN2; i++)
			{
				view.addText(Xo + Lt + ((i - 1) * sc + (i) * sc) / 2, (y1 + y0) / 2, i.ToString(), hCar / 2);
				view.addLine(Xo + Lt + (i - 1) * sc, y0, Xo + Lt + (i - 1) * sc, y1);
			}
			// Months are Durata/30 truncated, so Durata 45 gives one cell spanning all of Lg, and
			// under 30 days draws no month cells.
			int divN3 = (int)Math.Truncate((double)Durata / 30);
			sc = divN3 > 0 ? (double)Lg / divN3 : 0;
			y1 = Yo - 3 * Ht / 3;
			y0 = Yo - 2 * Ht / 3;
			view.addLine(Xo + Lt, y1, Xo + Lt + Lg, y1);
			for (i = 1; i <= divN3; i++)
			{
				view.addText(Xo + Lt + ((i - 1) * sc + (i) * sc) / 2, (y1 + y0) / 2, i.ToString(), hCar / 2);
				view.addLine(Xo + Lt + (i - 1) * sc, y0, Xo + Lt + (i - 1) * sc, y1);
			}
			view.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
			// Gets the Wbs objects ordered by Pos; their count and row height feed the static
			// fields that getChildRif reads.
			csiObject[] list = component.getObjectsFS(csiTypeCompProc.Wbs, "", "Pos");
			if (!Equals(list, null))
			{
				numActivities = list.GetLength(0);
				// Integer division of Hg by the count, so the row height is a whole number; text
				// height is then set to 80% of the row.
				hriga = Hg / numActivities;
				hCar = hriga * 0.8;
				foreach (csiObject elem in list)
				{
					// Writes "Codice Titolo" at the left edge, one row lower per element index,
					// then lets the element draw itself.
					view.addText(Xo, Yo - Ht - hriga * elem.index, elem.getVarS("Codice") + " " + elem.getVarS("Titolo"), hCar);
					elem.draw(mode);
				}
			}
		}
	}//End class
}
