/*
 * Stores one time step of an inflow/outflow record for a component and presents a component's
 * whole series as grid columns and charts. The static add overloads build each row: they create
 * the data row, apply defaults, write the given values plus minutes and hours derived from
 * seconds, and register the row with the component. The static flags are shared by every instance
 * and are read at call time, so they must be set before properties, columns or charts are
 * requested. They decide which properties are hidden, which grid columns are listed and which
 * charts and series are produced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	//csiObject per gestione degli affluissi/deflussi nelle vasche in genere
	/// <summary>
	/// morfologia Afflusso/Deflusso - ognuna con il proprio set di elementi
	/// t - tempo totale
	/// tm - tempo totale in minuti
	/// th - tempo totale in ore
	/// it - ietogramma utilizzato
	/// it_netta - intensità effettiva nell'intervallo dt (solo quella utilizzata x il calcolo del coeff.di deflusso)
	/// --------
	/// h - altezza d'acqua (solo s-inv)
	/// Htot - altezza totale di invaso (vasca) da fondo (solo s-inv)
	/// W - volume invasato nell'intervallo dt corrente
	/// Qin - portata entrante
	/// ---
	/// Vin - volume entrante nell'intervallo dt corrente
	/// Vinf - volume infiltrato in uscita dall'intervallo dt corrente
	/// Vout - volume defluito in uscita dall'intervallo dt corrente
	/// SumVin -volume entrato in totale da tempo=0
	/// SumVinf -volume infiltrato in totale da tempo=0
	/// SumVout - volume defluito in totale da tempo=0
	/// </summary>
	public class csiAfflussoDeflusso : csiObject
	{
		/// <summary>
		/// Shared by all rows: when false, it and it_netta are hidden, left out of the column list,
		/// and the "i" chart is not offered.
		/// </summary>
		static public bool bPioggia = true;
		static public string parent = "";
		static public string data = "";
		/// <summary>
		/// When true, h and Htot are listed as columns and the "W" chart adds an h series.
		/// </summary>
		static public bool bTirante = false;//Htotale e htirante in form e grid
		/// <summary>
		/// Also decides whether the "W" chart is offered at all by getChartList.
		/// </summary>
		static public bool bVolume = false;//volume in form e grid
		/// <summary>
		/// Adds Qinf, Vinf and SumVinf to the columns and a third series to the "Q" and "V" charts.
		/// </summary>
		static public bool bInfiltrazione = false;//visualizzare info in form, grid e charts
		/// <summary>
		/// Only consulted by getHideProperties; Qout, Vout and SumVout are always listed in the
		/// columns and drawn in the charts.
		/// </summary>
		static public bool bUscita = false;//visualizzare info in form, grid e charts

		/// <summary>
		/// Skips init and uses index 0; the add overloads rely on this and call createDataRow and
		/// setDefault themselves.
		/// </summary>
		public csiAfflussoDeflusso(csiComponent component) : base(component,0)
		{
		}
		public csiAfflussoDeflusso(csiComponent component, int index) : base(component,index)
		{
			init();
		}
		/// <summary>
		/// Lets the caller choose whether init runs, unlike the two constructors above.
		/// </summary>
		public csiAfflussoDeflusso(csiComponent component, int index, bool bInit) : base(component,index)
		{
			if (bInit) init();
		}

		#region Events (Override)
		public override void setDefault()
		{
			base.setDefault();
		}

		public override void init()
		{
			base.init();
		}

		/// <summary>
		/// name of the object
		/// </summary>
		/// <returns></returns>
		public override string objectName()
		{
			return "AfflussoDeflusso";
		}

		/// <summary>
		/// getChartData passes this code to component.getObjects to collect the rows of this kind,
		/// and getCommands stamps it on the chart command.
		/// </summary>
		public override int csiType()
		{
			return 612;
		}

		public override int getIcon(int mode)
		{
			return 1037;
		}

		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}

		/// <summary>
		/// Starts from an empty list and adds each group whose flag is off, so a name can appear
		/// twice. For example, with bTirante false and an extension containing "inv", h and Htot
		/// are added by both tests. An extension containing "inv" or "lamina" hides h, Htot and W
		/// whatever bTirante and bVolume say.
		/// </summary>
		public override string[] getHideProperties()
		{
			List<string> al = new List<string> { };
			if (!bUscita) al.AddRange(new string[] { "Qout", "Vout", "SumVout" });
			if (!bInfiltrazione) al.AddRange(new string[] { "Qinf", "Vinf", "SumVinf" });
			if (!bPioggia) al.AddRange(new string[] { "it", "it_netta" });
			if (!bTirante) al.AddRange(new string[] { "h", "Htot" });
			if (!bVolume) al.AddRange(new string[] { "W" });
			if (getExt().Contains("inv"))al.AddRange(new string[] { "h", "Htot", "W" });
			else if (getExt().Contains("lamina"))al.AddRange(new string[] { "h", "Htot", "W" });
			return al.ToArray();
		}

		#region Statico

		/// <summary>
		/// Variant with rainfall and no infiltration; Qinf, Vinf, SumVinf, Htot and W keep their
		/// setDefault values. The row is created and defaulted before any value is written, and the
		/// object is handed to the component only after it is filled. The minutes and hours are
		/// derived from t, e.g. t = 1800 s gives tm = 30 and th = 0.5.
		/// </summary>
		public static csiAfflussoDeflusso add(csiComponent component, double t, double it, double it_netta, double h, double Qin, double Qout, double Vin, double Vout, double SumVin, double SumVout)
		{
			csiAfflussoDeflusso e = new csiAfflussoDeflusso(component);
			e.createDataRow();
			e.setDefault();
			e.setVar("t", t);
			e.setVar("tm", t / 60.0);
			e.setVar("th", t / 3600.0);
			e.setVar("it", it);
			e.setVar("it_netta", it_netta);
			e.setVar("h", h);
			e.setVar("Qin", Qin);
			e.setVar("Qout", Qout);
			e.setVar("Vin", Vin);
			e.setVar("Vout", Vout);
			e.setVar("SumVin", SumVin);
			e.setVar("SumVout", SumVout);
			component.addNewObject(e);
			return e;
		}
		/// <summary>
		/// Variant with rainfall and infiltration; only Htot and W are left at their defaults.
		/// </summary>
		public static csiAfflussoDeflusso add(csiComponent component, double t, double it, double it_netta, double h, double Qin, double Qinf, double Qout, double Vin, double Vinf, double Vout, double SumVin, double SumVinf, double SumVout)
		{
			csiAfflussoDeflusso e = new csiAfflussoDeflusso(component);
			e.createDataRow();
			e.setDefault();
			e.setVar("t", t);
			e.setVar("tm", t / 60.0);
			e.setVar("th", t / 3600.0);
			e.setVar("it", it);
			e.setVar("it_netta", it_netta);
			e.setVar("h", h);
			e.setVar("Qin", Qin);
			e.setVar("Qinf", Qinf);
			e.setVar("Qout", Qout);
			e.setVar("Vin", Vin);
			e.setVar("Vinf", Vinf);
			e.setVar("Vout", Vout);
			e.setVar("SumVin", SumVin);
			e.setVar("SumVinf", SumVinf);
			e.setVar("SumVout", SumVout);
			component.addNewObject(e);
			return e;
		}
		/// <summary>
		/// invasi e V.lamina - no volume
		/// </summary>
		/// <returns></returns>
		public static csiAfflussoDeflusso add(csiComponent component, double t, double h, double Qin, double Qout, double Vin, double Vout, double SumVin, double SumVout)
		{
			// Variant for storage and sheet flow without rainfall: it and it_netta are not written
			// and keep their defaults, as do the infiltration values.
			csiAfflussoDeflusso e = new csiAfflussoDeflusso(component);
			e.createDataRow();
			e.setDefault();
			e.setVar("t", t);
			e.setVar("tm", t / 60.0);
			e.setVar("th", t / 3600.0);
			e.setVar("h", h);
			e.setVar("Qin", Qin);
			e.setVar("Qout", Qout);
			e.setVar("Vin", Vin);
			e.setVar("Vout", Vout);
			e.setVar("SumVin", SumVin);
			e.setVar("SumVout", SumVout);
			component.addNewObject(e);
			return e;
		}
		/// <summary>
		/// Same as the previous variant but also records infiltration flow, volume and its running
		/// total.
		/// </summary>
		public static csiAfflussoDeflusso add(csiComponent component, double t, double h, double Qin, double Qinf, double Qout, double Vin, double Vinf, double Vout, double SumVin, double SumVinf, double SumVout)
		{
			csiAfflussoDeflusso e = new csiAfflussoDeflusso(component);
			e.createDataRow();
			e.setDefault();
			e.setVar("t", t);
			e.setVar("tm", t / 60.0);
			e.setVar("th", t / 3600.0);
			e.setVar("h", h);
			e.setVar("Qin", Qin);
			e.setVar("Qinf", Qinf);
			e.setVar("Qout", Qout);
			e.setVar("Vin", Vin);
			e.setVar("Vinf", Vinf);
			e.setVar("Vout", Vout);
			e.setVar("SumVin", SumVin);
			e.setVar("SumVinf", SumVinf);
			e.setVar("SumVout", SumVout);
			component.addNewObject(e);
			return e;
		}

		#endregion

		/// <summary>
		/// Only command 1 in mode 0 gets a column list; every other command is returned unchanged.
		/// </summary>
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1)
				if (ac.mode == 0)
				{
					// Columns are semicolon-separated in display order, and the last one has no
					// trailing separator. With only bPioggia on the result is
					// "t;tm;th;it;it_netta;Qin;Qout;Vin;Vout;SumVin;SumVout".
					string least = "t;tm;th;";
					if (bPioggia) least += "it;it_netta;";
					if (bTirante) least += "h;Htot;";
					if (bVolume) least += "W;";
					least += "Qin;";
					if (bInfiltrazione) least += "Qinf;";
					least += "Qout;";
					least += "Vin;";
					if (bInfiltrazione) least += "Vinf;";
					least += "Vout;";
					least += "SumVin;";
					if (bInfiltrazione) least += "SumVinf;";
					least += "SumVout";
					ac.columns = least;
				}
			return ac;
		}
		#endregion

		#region Commands

		/// <summary>
		/// specific commands to add to the treeview
		/// </summary>
		/// <returns></returns>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Returns a single entry keyed by its title, "Grafici", which opens the chart view on
			// the list of rows (command 12).
			Dictionary<string, csiActionCommand> dic = new Dictionary<string, csiActionCommand> { };
			csiActionCommand ac = null;
				//GRAFICI
				ac = new csiActionCommand(component, this);
				ac.cmd = 12;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Grafici";
				ac.icon = 250;
				ac.bDataListView = true;
				ac.bNoObjAction = true;
				ac.bListAction = true;
				dic.Add(ac.title, ac);
				return dic;
		}

		/// <summary>
		/// The order of this list fixes the chart numbering used by getChartData. With bPioggia on
		/// and bVolume off it is i, Q, V, so chart 1 is "i".
		/// </summary>
		public override string[] getChartList()
		{
			List<string> al = new List<string> { };
			if (bPioggia) al.Add("i");
			al.Add("Q");
			al.Add("V");
			if (bVolume) al.Add("W");
			return al.ToArray();
		}
		public override csiChartData getChartData(csiChartMode mode)
		{
			csiChartData cd = new csiChartData();
			csiSeriesDataChart sdc = null;
			csiObject[] props = component.getObjects(csiType());
			string modeName = "";
			string[] list = getChartList();
			// mode.mode is 1-based against the list, and a number past the end yields an empty
			// chart. Example: list i, Q, V with mode 2 selects "Q".
			if (list == null || list.Length == 0 || mode.mode > list.Length) return cd;
			else
				modeName = list[mode.mode - 1];
			if (modeName.Equals("i")) cd.Title = "Ietogrammi";
			else if (modeName.Equals("Q")) cd.Title = "Portate";
			else if (modeName.Equals("V")) cd.Title = "Volumi";
			else if (modeName.Equals("W")) cd.Title = "Invaso";
			else return cd;
			// With no rows the chart keeps its title but has no series.
			if (props == null) return cd;
			if (modeName.Equals("i"))
			{
				//ietogramma - ietogramma netto
				sdc = new csiSeriesDataChart("1", "t[min]", "i/i netta[mm/h]", csiChartType.Column);
				// The x value is the row's 1-based position in the order returned by getObjects,
				// not its stored time t.
				for (int i = 1; i <= props.Length; i++) sdc.addPoint(i, props[i - 1].getVarD("it"));
				cd.addSeries(sdc);
				sdc = new csiSeriesDataChart("2", "t[min]", "i/i netta[mm/h]", csiChartType.Column);
				for (int i = 1; i <= props.Length; i++) sdc.addPoint(i, props[i - 1].getVarD("it_netta"));
				cd.addSeries(sdc);
			}
			else if (modeName.Equals("Q"))
			{
				//Qin - Qout
				sdc = new csiSeriesDataChart("1", "t[min]", "Qin[mc/s]", csiChartType.Line);
				for (int i = 1; i <= props.Length; i++) sdc.addPoint(i, props[i - 1].getVarD("Qin"));
				cd.addSeries(sdc);
				sdc = new csiSeriesDataChart("2", "t[min]", "Qout[mc/s]", csiChartType.Line);
				for (int i = 1; i <= props.Length; i++) sdc.addPoint(i, props[i - 1].getVarD("Qout"));
				cd.addSeries(sdc);
				// Infiltration adds a third series only when its flag is on; Qin and Qout are
				// always drawn.
				if (bInfiltrazione)
				{
					sdc = new csiSeriesDataChart("3", "t[min]", "Qinf[mc/s]", csiChartType.Line);
					for (int i = 1; i <= props.Length; i++) sdc.addPoint(i, props[i - 1].getVarD("Qinf"));
					cd.addSeries(sdc);
				}
			}
			else if (modeName.Equals("V"))
			{
				//Vin - Vout
				sdc = new csiSeriesDataChart("1", "t[min]", "Vin[mc/s]", csiChartType.FastLine);
				for (int i = 1; i <= props.Length; i++) sdc.addPoint(i, props[i - 1].getVarD("Vin"));
				cd.addSeries(sdc);
				sdc = new csiSeriesDataChart("2", "t[min]", "Vout[mc/s]", csiChartType.FastLine);
				for (int i = 1; i <= props.Length; i++) sdc.addPoint(i, props[i - 1].getVarD("Vout"));
				cd.addSeries(sdc);
				// Same pattern for volumes: Vinf is plotted only with infiltration enabled.
				if (bInfiltrazione)
				{
					sdc = new csiSeriesDataChart("3", "t[min]", "Vinf[mc/s]", csiChartType.FastLine);
					for (int i = 1; i <= props.Length; i++) sdc.addPoint(i, props[i - 1].getVarD("Vinf"));
					cd.addSeries(sdc);
				}
			}
			else if (modeName.Equals("W"))
			{
				//tirante e volume
				if (bVolume)
				{
					sdc = new csiSeriesDataChart("1", "t[min]", "W[mc]", csiChartType.FastLine);
					for (int i = 1; i <= props.Length; i++) sdc.addPoint(i, props[i - 1].getVarD("W"));
					cd.addSeries(sdc);
				}
				if (bTirante)
				{
					sdc = new csiSeriesDataChart("2", "t[min]", "h[m]", csiChartType.FastLine);
					for (int i = 1; i <= props.Length; i++) sdc.addPoint(i, props[i - 1].getVarD("h"));
					cd.addSeries(sdc);
				}
			}
			return cd;
		}
		#endregion

		#region Properties

		#region Dinamiche
		[SdM(uSdM.sec, uSdM.sec)]
		[DisplayName("t(sec)")]
		[Description("passo temporale")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double t
		{
			// All properties are read-only views of values stored on the row; nothing here
			// recalculates them.
			get { return getVarD("t"); }
		}
		[SdM(uSdM.sec, uSdM.sec)]
		[DisplayName("t(min)")]
		[Description("passo temporale")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double tm
		{
			// Stored once as t / 60 when the row is added, so it is not updated if t changes
			// later.
			get { return getVarD("tm"); }
		}
		[SdM(uSdM.sec, uSdM.sec)]
		[DisplayName("t(ore)")]
		[Description("passo temporale")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double th
		{
			// Stored once as t / 3600 when the row is added.
			get { return getVarD("th"); }
		}
		[SdM(uSdM.mm_h, uSdM.mm_h)]
		[Decimal(6)]
		[DisplayName("i")]
		[Description("ietogramma")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double it
		{
			get { return getVarD("it"); }
		}
		[SdM(uSdM.mm_h, uSdM.mm_h)]
		[Decimal(6)]
		[DisplayName("i netta")]
		[Description("ietogramma netto")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double it_netta
		{
			get { return getVarD("it_netta"); }
		}
		[Decimal(6)]
		[DisplayName("h")]
		[Description("carico")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double h
		{
			get { return getVarD("h"); }
		}
		[Decimal(6)]
		[DisplayName("H")]
		[Description("Altezza totale invaso")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Htot
		{
			// No add overload writes this value, so rows keep whatever setDefault gave it.
			get { return getVarD("Htot"); }
		}
		[SdM(uSdM.mc, uSdM.mc)]
		[Decimal(6)]
		[DisplayName("W")]
		[Description("volume invasato")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double W
		{
			// Also never written by the add overloads; it stays at its default unless set
			// elsewhere.
			get { return getVarD("W"); }
		}
		[SdM(uSdM.mc_sec, uSdM.mc_sec)]
		[Decimal(6)]
		[DisplayName("Qin")]
		[Description("portata entrante")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qin
		{
			get { return getVarD("Qin"); }
		}
		[SdM(uSdM.mc_sec, uSdM.mc_sec)]
		[Decimal(6)]
		[DisplayName("Qinf")]
		[Description("portata infiltrata")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qinf
		{
			// Holds its default for rows created by the overloads that take no infiltration
			// arguments.
			get { return getVarD("Qinf"); }
		}
		[SdM(uSdM.mc_sec, uSdM.mc_sec)]
		[Decimal(6)]
		[DisplayName("Qout")]
		[Description("portata uscente")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qout
		{
			get { return getVarD("Qout"); }
		}
		[SdM(uSdM.mc, uSdM.mc)]
		[Decimal(6)]
		[DisplayName("Volume in entrata")]
		[Description("Volume in entrata nell'intervallo dt")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Vin
		{
			get { return getVarD("Vin"); }
		}
		[SdM(uSdM.mc, uSdM.mc)]
		[Decimal(6)]
		[DisplayName("Volume infiltrato")]
		[Description("Volume infiltrato nell'intervallo dt")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Vinf
		{
			get { return getVarD("Vinf"); }
		}
		[SdM(uSdM.mc, uSdM.mc)]
		[Decimal(6)]
		[DisplayName("Volume in uscita")]
		[Description("Volume in uscita nell'intervallo dt")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Vout
		{
			get { return getVarD("Vout"); }
		}
		[SdM(uSdM.mc, uSdM.mc)]
		[Decimal(6)]
		[DisplayName("Volume entrato")]
		[Description("Volume totale entrato")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double SumVin
		{
			// Running total supplied by the caller of add; this class does not accumulate Vin
			// itself.
			get { return getVarD("SumVin"); }
		}
		[SdM(uSdM.mc, uSdM.mc)]
		[Decimal(6)]
		[DisplayName("Volume totale infiltrato")]
		[Description("Volume totale infiltrato")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double SumVinf
		{
			// Caller-supplied running total of Vinf, left at its default by the overloads without
			// infiltration.
			get { return getVarD("SumVinf"); }
		}
		[SdM(uSdM.mc, uSdM.mc)]
		[Decimal(6)]
		[DisplayName("Volume uscito")]
		[Description("Volume totale uscito")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double SumVout
		{
			// Caller-supplied running total of Vout, written by every add overload.
			get { return getVarD("SumVout"); }
		}
		#endregion
		#endregion

	}
}
