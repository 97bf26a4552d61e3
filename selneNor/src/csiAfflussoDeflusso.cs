/*
 * Stores one time step of a simulation result as a set of named variables, and charts all such
 * steps held by a component. The static add overloads build each step: they create the data row,
 * apply defaults, write the values and register the object with the component. getChartList and
 * getChartData both branch on the three static flags, so the 1-based chart mode picked from the
 * list matches the page that getChartData draws. Every chart gathers all type-612 objects from the
 * component and plots them in the order returned. The properties are read-only getters over
 * getVarD.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms.Design;

using selneNor.core;

namespace selneNor
{
	//==================================================================================================
	public class csiAfflussoDeflusso : csiObject
	{

		// dichiarazione per visualizzazioni dei dati nel grafico dei risultati
		public static bool bPioggia = true;
		// dichiarazione per linee di invaso nel grafico dei risultati
		public static bool bTirante = false;
		/// <summary>
		/// These flags are static, so they are shared by every instance. If bVolume or bTirante is
		/// true, a fourth "Invaso" page is added. On that page bVolume plots W and bTirante plots
		/// h, so with both true the page shows two series.
		/// </summary>
		public static bool bVolume = false;
		//-----------------------
		// costruttori
		//-----------------------

		public csiAfflussoDeflusso(csiComponent component) : base(component, 0) { 
		}

		/// <summary>
		/// Only this constructor calls init(). The one-argument constructor passes index 0 and
		/// skips init, and that is the one the add overloads use; they call setDefault themselves.
		/// </summary>
		public csiAfflussoDeflusso(csiComponent component, int index) : base(component, index) { 
			init();	
		}

		// metodi di oggetto

		public override void setDefault() {
			base.setDefault();
		}

		public override void init() {
			base.init();
		}

		public override string objectName() {
			return "AfflussoDeflusso";
		}

		/// <summary>
		/// getChartData passes this same code to getObjects, so a chart collects every object of
		/// this class in the component.
		/// </summary>
		public override int csiType() {
			return 612;
		}

		public override int getIcon(int mode) {
			return 1037;
		}

		public override csiCheck getCheck(checkMode mode) {
			return csiCheck.getTrue();
		}

		public override string[] getHideProperties() {
			// The check is a case-sensitive substring test. A model extension containing "inv"
			// hides h, Htot and W; any other extension hides nothing, and the result is an empty
			// array.
			string modelExt = this.component.getModelExt();
			List<string> p = new List<string>();

			if (modelExt.Contains("inv"))
				p.AddRange(new string[] { "h", "Htot", "W" });

			return p.ToArray();
		}

		//------------------------------
		// metodi statici
		//------------------------------

		public static csiAfflussoDeflusso add(csiComponent component, double t, double it, double it_netta, double h, double Qin, double Qout, double Vin, double Vout, double SumVin, double SumVout) {
			
			// The data row is created first, then defaults are applied, then values are written,
			// so each value set here overrides its default. tm and th are derived from the time in
			// seconds: t = 1800 gives tm = 30 and th = 0.5. SumVin and SumVout are stored exactly
			// as given by the caller; nothing here sums them.
			csiAfflussoDeflusso o = new csiAfflussoDeflusso(component);
			o.createDataRow();
			o.setDefault();
			o.setVar("t", t);
			o.setVar("tm", t / 60);
			o.setVar("th", t / 3600);
			o.setVar("it", it);
			o.setVar("it_netta", it_netta);
			o.setVar("h", h);
			o.setVar("Qin", Qin);
			o.setVar("Qout", Qout);
			o.setVar("Vin", Vin);
			o.setVar("Vout", Vout);
			o.setVar("SumVin", SumVin);
			o.setVar("SumVout", SumVout);

			component.addNewObject(o);
			return o;
		}

		/// <summary>
		/// This overload does not set it or it_netta, so those keep whatever setDefault leaves. As
		/// a result, the "Ietogrammi" page shows the default values for steps created this way.
		/// </summary>
		public static csiAfflussoDeflusso add(csiComponent component, double t, double h, double Qin, double Qout, double Vin, double Vout, double SumVin, double SumVout)
		{

			csiAfflussoDeflusso o = new csiAfflussoDeflusso(component);
			o.createDataRow();
			o.setDefault();
			o.setVar("t", t);
			o.setVar("tm", t / 60);
			o.setVar("th", t / 3600);
			o.setVar("h", h);
			o.setVar("Qin", Qin);
			o.setVar("Qout", Qout);
			o.setVar("Vin", Vin);
			o.setVar("Vout", Vout);
			o.setVar("SumVin", SumVin);
			o.setVar("SumVout", SumVout);

			component.addNewObject(o);
			return o;
		}

		//==========================
		// comandi
		//==========================

		public override Dictionary<string, csiActionCommand> getCommands() {
			// One command, "Grafici", is returned, keyed by its title. Dictionary.Add throws on a
			// duplicate key, so any further command needs a different title.
			Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();

			csiActionCommand ca = null;
			// mostra grafico di riepilogo sopra oggetti selezionati
			ca = new csiActionCommand(this.component, this);
			ca.cmd = 12;
			ca.ot_type = this.csiType();
			ca.objID = this.ID;
			ca.title = "Grafici";
			ca.icon = 250; 
			ca.bDataListView = true;
			ca.bNoObjAction = true;
			ca.bListAction = true;
			cmds.Add(ca.title, ca);

			return cmds;
		}
		//==========================
		// grafici
		//==========================

		public override string[] getChartList() {
			// The array position plus one equals the mode.mode value that getChartData expects.
			// For example, with bPioggia false and bTirante true the list is {"Q","V","W"}, and
			// mode 3 maps to the Invaso page.
			if (bVolume || bTirante)
			{
				if (bPioggia)
					return new string[] { "i", "Q", "V", "W" };
				else
					return new string[] { "Q", "V", "W" };
			}
			else
			{
				if (bPioggia)
					return new string[] { "i", "Q", "V" };
				else
					return new string[] { "Q", "V" };
			}
		}

		public override csiChartData getChartData(csiChartMode mode)
		{
			csiChartData D = new csiChartData();
			csiSeriesDataChart S = null;
			csiObject[] vo = this.component.getObjects(612);

			// modeProgr normalises the mode: 1 is the i series, 2 is Q, 3 is V and 4 is the
			// storage page. If no branch matches, it stays 0, and the chart is returned with no
			// title and no series.
			int modeProgr = 0;

			if (bVolume || bTirante)
			{
				if (bPioggia)
				{
					if (mode.mode == 1)
					{
						D.Title = "Ietogrammi";
						modeProgr = 1;
					}
					else if (mode.mode == 2)
					{
						D.Title = "Portate";
						modeProgr = 2;
					}
					else if (mode.mode == 3)
					{
						D.Title = "Volumi";
						modeProgr = 3;
					}
					else if (mode.mode == 4)
					{
						D.Title = "Invaso";
						modeProgr = 4;
					}
				}
				else
				{
					// With bPioggia false the i page is dropped, so each mode value shifts down by
					// one: mode 1 here maps to Portate, which is modeProgr 2.
					if (mode.mode == 1)
					{
						D.Title = "Portate";
						modeProgr = 2;
					}
					else if (mode.mode == 2)
					{
						D.Title = "Volumi";
						modeProgr = 3;
					}
					else if (mode.mode == 3)
					{
						D.Title = "Invaso";
						modeProgr = 4;
					}
				}
			}
			else
			{
				if (bPioggia)
				{
					if (mode.mode == 1)
					{
						D.Title = "Ietogrammi";
						modeProgr = 1;
					}
					else if (mode.mode == 2)
					{
						D.Title = "Portate";
						modeProgr = 2;
					}
					else if (mode.mode == 3)
					{
						D.Title = "Volumi";
						modeProgr = 3;
					}
				}
				else
				{
					if (mode.mode == 1)
					{
						D.Title = "Portate";
						modeProgr = 2;
					}
					else if (mode.mode == 2)
					{
						D.Title = "Volumi";
						modeProgr = 3;
					}
				}
			}

			// If getObjects returns null, the title may still be set but no series is added.
			if (vo != null) {

				if (modeProgr == 1)
				{
					// X is the 1-based position in vo, not the stored t value. The axis therefore
					// advances one unit per stored step in the order getObjects returns. Both
					// series share the same axes, with gross intensity drawn as bars and net
					// intensity as a line.
					S = new csiSeriesDataChart("1", "t[min]", "i/i netta[mm/h]", csiChartType.Bar);
					for (int i = 1; i <= vo.Length; i++)
						S.addPoint(i, vo[i - 1].getVarD("it"));
					D.addSeries(S);

					S = new csiSeriesDataChart("2", "t[min]", "i/i netta[mm/h]", csiChartType.FastLine);
					for (int i = 1; i <= vo.Length; i++)
						S.addPoint(i, vo[i - 1].getVarD("it_netta"));
					D.addSeries(S);

				}
				else if (modeProgr == 2)
				{

					// Both series plot the i-th object, so Qin and Qout line up point by point for
					// the same step.
					S = new csiSeriesDataChart("1", "t[min]", "Qin/Qout[mc/s]", csiChartType.Line);
					for (int i = 1; i <= vo.Length; i++)
						S.addPoint(i, vo[i - 1].getVarD("Qin"));
					D.addSeries(S);

					S = new csiSeriesDataChart("2", "t[min]", "Qin/out[mc/s]", csiChartType.Line);
					for (int i = 1; i <= vo.Length; i++)
						S.addPoint(i, vo[i - 1].getVarD("Qout"));
					D.addSeries(S);

				}
				else if (modeProgr == 3)
				{
					// The series use the Vin and Vout variables, the per-step volumes, not the
					// cumulative SumVin and SumVout.
					S = new csiSeriesDataChart("1", "t[min]", "Vin/Vout[mc/s]", csiChartType.Bar);
					for (int i = 1; i <= vo.Length; i++)
						S.addPoint(i, vo[i - 1].getVarD("Vin"));
					D.addSeries(S);

					S = new csiSeriesDataChart("2", "t[min]", "Vin/Vout[mc/s]", csiChartType.FastLine);
					for (int i = 1; i <= vo.Length; i++)
						S.addPoint(i, vo[i - 1].getVarD("Vout"));
					D.addSeries(S);

				}
				else if (modeProgr == 4)
				{
					// This branch is reached only when bVolume or bTirante is true, because only
					// those branches assign 4. W is read here even though neither add overload
					// writes it.
					if (bVolume)
					{
						S = new csiSeriesDataChart("1", "t[min]", "W[mc]", csiChartType.FastLine);
						for (int i = 1; i <= vo.Length; i++)
							S.addPoint(i, vo[i - 1].getVarD("W"));
						D.addSeries(S);
					}

					if (bTirante)
					{
						S = new csiSeriesDataChart("2", "t[min]", "h[m]", csiChartType.FastLine);
						for (int i = 1; i <= vo.Length; i++)
							S.addPoint(i, vo[i - 1].getVarD("h"));
						D.addSeries(S);
					}
				}
			}

			return D;
		}
		//======================================================================
		#region ProprietaOggetto

		[SdM(uSdM.sec, uSdM.sec)]
		[DisplayName("t(sec)")]
		[Description("passo temporale")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double t
		{
			// The properties have getters only. t, tm, th, it, it_netta, h, Qin, Qout, Vin, Vout,
			// SumVin and SumVout are written through setVar in add. Htot and W are not written
			// there, so their values come from setDefault or other setVar calls.
			get { return getVarD("t"); }
		}

		[SdM(uSdM.sec, uSdM.sec)]
		[DisplayName("t(min)")]
		[Description("passo temporale")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double tm
		{
			get { return getVarD("tm"); }
		}

		[SdM(uSdM.sec, uSdM.sec)]
		[DisplayName("t(ore)")]
		[Description("passo temporale")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double th
		{
			get { return getVarD("th"); }
		}

		[SdM(uSdM.mm_h, uSdM.mm_h)]
		[DisplayName("i")]
		[Description("ietogramma")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double it
		{
			get { return getVarD("it"); }
		}

		[SdM(uSdM.mm_h, uSdM.mm_h)]
		[DisplayName("i netta")]
		[Description("ietogramma netto")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double it_netta
		{
			get { return getVarD("it_netta"); }
		}

		[DisplayName("h")]
		[Description("carico")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Decimal(6)]
		public double h
		{
			get { return getVarD("h");}
		}

		/// <summary>
		/// Htot is one of the properties hidden by getHideProperties when the model extension
		/// contains "inv", along with h and W.
		/// </summary>
		[DisplayName("H")]
		[Description("Altezza totale invaso")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Decimal(6)]
		public double Htot
		{
			get { return getVarD("Htot"); }
		}

		[SdM(uSdM.mc, uSdM.mc)]
		[DisplayName("W")]
		[Description("volume invasato")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Decimal(3)]
		public double W
		{
			get { return getVarD("W"); }
		}

		[SdM(uSdM.mc_sec, uSdM.mc_sec)]
		[DisplayName("Qin")]
		[Description("portata entrante")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Decimal(3)]
		public double Qin
		{
			get { return getVarD("Qin"); }
		}

		[SdM(uSdM.mc_sec, uSdM.mc_sec)]
		[DisplayName("Qout")]
		[Description("portata uscente")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Decimal(3)]
		public double Qout
		{
			get { return getVarD("Qout"); }
		}

		[SdM(uSdM.mc, uSdM.mc)]
		[DisplayName("Volume in entrata")]
		[Description("Volume in entrata nell'intervallo dt")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Vin
		{
			get { return getVarD("Vin"); }
		}

		[SdM(uSdM.mc, uSdM.mc)]
		[DisplayName("Volume in uscita")]
		[Description("Volume in uscita nell'intervallo dt")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Vout
		{
			get { return getVarD("Vout"); }
		}

		[SdM(uSdM.mc, uSdM.mc)]
		[DisplayName("Volume entrato")]
		[Description("Volume totale entrato")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double SumVin
		{
			get { return getVarD("SumVin"); }
		}

		[SdM(uSdM.mc, uSdM.mc)]
		[DisplayName("Volume uscito")]
		[Description("Volume totale uscito")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double SumVout
		{
			get { return getVarD("SumVout"); }
		}
		#endregion
	}
}
