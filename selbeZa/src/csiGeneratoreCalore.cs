/*
 * Models a heat generator whose shown data, tooltip and checks depend on the discipline extension
 * from getExt(). The extensions "thermo", "idrosan", "camini" and "gasflux" each decide which
 * properties are visible and which values are validated. Most values live in the variable store
 * through getVarD and setVar, while fuel and flue values are read from the assigned tipology.
 * Downstream objects point to this generator by storing getLinkName() in their Origine field.
 * getImpiantoProperty and getImpiantoNext find those objects to sum values or step along the
 * network, and OnChangeBasePoint moves the ends of connected segments when the generator moves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace selbeZa
{
	public class csiGeneratoreCalore : csiEnergyConversionDevice, ICsiElementoImpianto
	{
		/// <summary>
		/// The letter prefixes make the property grid, which sorts categories alphabetically by
		/// default, list the groups in A, C, E, F, G, R order.
		/// </summary>
		private const string catGenerale = "A) Generale";
		private const string catACS = "C) ACS";
		private const string catElettrico = "E) Alimentazione";
		private const string catScaricoFumi = "F) Scarico fumi";
		private const string catGAS = "G) Gas";
		private const string catCalcoloRiscaldamento = "R) Calcolo riscaldamento";

		public csiGeneratoreCalore(csiComponent component) : base(component)
		{
		}

		public csiGeneratoreCalore(csiComponent component, int index) : base(component, index) { }

		/// <summary>
		/// Only this constructor can run init, and only when bInit is true; the other two leave
		/// initialisation to the caller.
		/// </summary>
		public csiGeneratoreCalore(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		public override void init()
        {
			base.init();
        }

		public override void setDefault()
		{
			base.setDefault();
			// The template object of the same type supplies the default values, and the name is
			// assigned afterwards so the template's copied name is overwritten with the next free
			// one.
			copyFrom(component.getObject(csiType()));
			Nome = component.getNextName(csiType(), "");
		}

		//----------------------------------------------------------------------
		public override string objectName()
		{
			return "GeneratoreCalore";
		}

		//----------------------------------------------------------------------
		public override string objectListName()
		{
			return "GeneratoriCalore";
		}

		//----------------------------------------------------------------------
		public override int csiType()
		{
			return 542;
		}

		//----------------------------------------------------------------------
		public override string getLinkName()
		{
			// Connected objects find this generator by matching their Origine field against this
			// exact string, so changing the prefix or renaming the generator breaks the lookups in
			// getImpiantoProperty, getImpiantoNext and OnChangeBasePoint.
			return "Generatore." + Nome;
		}

		//----------------------------------------------------------------------
		public override int getIcon(int mode)
		{
			return 1089;
		}

		//----------------------------------------------------------------------
		public override string getTooltip(csiDrawMode mode)
		{
			string ext = getExt();
			string toolTip = objectName() + "." + Nome;
			// Only draw mode 2 adds the elevation; for a Z of 120.5 the first line reads
			// "GeneratoreCalore.<Nome> (Z=120.5 cm)".
			if (mode.drawmode == 2)
				toolTip += " (Z=" + getZ(mode.drawmode).ToString("0.##") + " cm)";
			csiTipologia t = getTipologia();
			if (t != null)
				toolTip += "\r\n" + t.Nome + " (" + t.Descrizione + ")";

			// Any extension other than "camini" or "gasflux" falls through to the
			// heating-calculation values, so an unknown extension still gets the flow, head and
			// temperature lines.
			if (ext.Equals("camini"))
			{
				toolTip += "\r\nQmax/Qmin=" + Qfmax.ToString("0.##") + "/" + Qfmin.ToString("0.##") + " kW";
				toolTip += "\r\nTmax/Tmin=" + Twmax.ToString("0.##") + "/" + Twmin.ToString("0.##") + " °C";
			}
			else if (ext.Equals("gasflux"))
			{
				toolTip += "\r\nQn=" + Qn.ToString("0.##") + " kW";
			}
			else
			{
				toolTip += "\r\nG=" + G.ToString("0.##") + "l/h H=" + H.ToString("0.##") + " kPa";
				toolTip += "\r\nTm/Tr=" + Tm.ToString("0.##") + "/" + Tr.ToString("0.##") + " °C";
			}

			return toolTip;
		}

		//----------------------------------------------------------------------
		public override string[] getHideProperties()
		{
			bool bThermo = false;
			bool bIdrosan = false;
			bool bCamini = false;
			bool bGasFlux = false;
			if (getExt().Equals("thermo")) bThermo = true;
			if (getExt().Equals("idrosan")) bIdrosan = true;
			if (getExt().Equals("camini")) bCamini = true;
			if (getExt().Equals("gasflux")) bGasFlux = true;

			// The base hidden list is extended rather than replaced, Tipo and Q are always hidden,
			// and XLog and YLog are taken out of it so they are always shown.
			List<string> l = new List<string>(base.getHideProperties());
			l.AddRange(new string[] { "Tipo" });
			l.Remove("XLog"); l.Remove("YLog");
			l.Add("Q");
			// Each block is hidden unless its own extension is active; with "thermo", for example,
			// G, H, Tm and Tr stay visible while the hot-water, flue and gas groups are all
			// hidden.
			if (!bThermo) l.AddRange(new string[] { "G", "H", "Tm", "Tr" });
			if (!bIdrosan) l.AddRange(new string[] { "Pacs", "UC", "Qo" });
			if (!bCamini) l.AddRange(new string[] { "Qfmax", "Qfmin", "Twmax", "Twmin" });
			if (!bGasFlux) l.AddRange(new string[] { "Qn", "Pr" });
			return l.ToArray();
		}

		//----------------------------------------------------------------------
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast throws if the source is not a generator, so callers must pass an object of
			// this type; beyond the base fields only Pacs, Qo and Qn are copied.
			csiGeneratoreCalore csi = (csiGeneratoreCalore)csiObj;
			Pacs = csi.Pacs;
			Qo = csi.Qo;
			Qn = csi.Qn;
		}

		//----------------------------------------------------------------------
		public override csiCheck getCheck(checkMode mode)
		{
			if (mode == checkMode.verify)
			{
				// Verify mode checks only the values of the active extension, for example both
				// flue powers and both flue temperatures under "camini", and then defers to the
				// base check.
				if (getExt().Equals("camini"))
				{
					if (Qfmax == 0 || Qfmin == 0)
						return csiCheck.getFalse("Potenza al focolare minima o massima nulla");

					if (Twmax == 0 || Twmin == 0)
						return csiCheck.getFalse("Temperatura uscita fumi minima o massima nulla");
				}
				else if (getExt().Equals("gasflux"))
				{
					if (Qn == 0)
                        return csiCheck.getFalse("Potenza nominale nulla");
				}

				return base.getCheck(mode);
			}
			// Outside verify mode a duplicate name is rejected only on insert, while an empty name
			// is rejected in every remaining mode.
			if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
				return csiCheck.getFalse("Nome già utilizzato");
			else if (Nome.Equals(""))
				return csiCheck.getFalse("Nome non assegnato");
			return csiCheck.getTrue();
		}

		//-------------------------------------------------------------------------------
		public override string getGeometryType(string viewtype)
		{
			// Only plan, schema and 3D views draw the generator, as a single point; any other view
			// gets an empty geometry type.
			if (viewtype == "pianta" || viewtype == "schema" || viewtype == "3D")
				return "puntuale";
			else
				return "";
		}

		//-------------------------------------------------------------------------------
		public override bool isRotation(string viewtype)
		{
			if (viewtype.Equals("pianta")) return true;
			return false;
		}

		//-------------------------------------------------------------------------------
		public override void onBeforeGraphCreate(csiNewObjectRequest req)
		{
			if (req.ac.csiObj != null)
			{
				// The new object gets a fixed style and tipology before its graphics are created,
				// so every newly drawn generator starts as the same wall-boiler kind.
				req.ac.csiObj.setVar("Stile", "CaldaiaMurale");
				req.ac.csiObj.setVar("Tipologia", "CaldaiaMurale");
			}
		}

		//-------------------------------------------------------------------------------
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1)
			{
				// Command 1 in mode 0 gets a fixed column list; every other command is returned
				// unchanged.
				if (ac.mode == 0)
					ac.columns = "Nome;Pacs;UC;Piano;Stile";
			}

			return ac;
		}

		//-------------------------------------------------------------------------------
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> list = base.getCommands();
			// The base class may return null, so a fresh dictionary is created to keep the later
			// Add call valid.
			if (Object.Equals(list, null))
				list = new Dictionary<string, csiActionCommand>();

			csiActionCommand ac;

			csiTipologia t = getTipologia();
			// The command is offered only when a tipology is assigned. It is keyed by its title,
			// so Add throws if the base list already holds a command with that title.
			if (!Object.Equals(t, null))
			{
				ac = new csiActionCommand(t.component, this);
				ac.cmd = 30;
				ac.ot_type = 208;
				ac.objID = t.ID;
				ac.icon = 1057;
				ac.bDataEditView = true;
				ac.bCADView = true;
				ac.title = "Parametri tipologia";
				ac.bMultipleAction = false;
				list.Add(ac.title, ac);
			}
			return list;
		}

		//-------------------------------------------------------------------------------
		public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
		{
			double val = 0;
			csiObject[] objects = null;
			if (Name.Equals("UCf"))
			{
				// The total is the sum of "UCc" over every object of type 479 whose Origine is
				// this generator. With no such objects the total stays 0, and every match is cast
				// to csiDiramazioneIdrico.
				objects = component.getObjects(479, "Origine", getLinkName(), true);
				if (!Object.Equals(objects, null))
				{
					foreach (csiObject csi in objects)
						val += ((csiDiramazioneIdrico)csi).getImpiantoProperty("UCc", dir, end);
				}
			}
			else if (Name.Equals("Hct") && dir > 0)
			{
				// This sum is made only for a positive dir; a zero or negative dir, like any
				// unknown Name, leaves the result at 0.
				objects = component.getObjects(549, "Origine", getLinkName(), true);
				if (!Object.Equals(objects, null))
				{
					foreach (csiObject csi in objects)
						val += ((csiDiramazioneIdrico)csi).getImpiantoProperty(Name, dir, end);
				}
			}
			else if (Name.Equals("Qn"))
			{
				val = Qn;
			}
			else if (Name.Equals("Qv"))
			{
				double ml = 38162;
				// Qn is scaled by 3600 and divided by the constant; for Qn = 10 the result is
				// 36000 / 38162 ≈ 0.943.
				val = Qn * 3600 / ml;
			}
			return val;
		}

		//-------------------------------------------------------------------------------
		public point3D getImpiantoPoint(int drawmode)
		{
			return getBasePoint();
		}

		//-------------------------------------------------------------------------------
		//Ritorna l'elemento di impianto successivo a questo
		public virtual ICsiElementoImpianto getImpiantoNext()
		{
			// The next element is the type 549 object whose Origine matches this generator's link
			// name. getImpiantoPrevious always returns null, so the generator acts as the start of
			// its chain.
			return (ICsiElementoImpianto)component.getObject(549, "Origine", getLinkName());
		}

		//-------------------------------------------------------------------------------
		//Ritorna l'elemento di impianto precedente questo
		public virtual ICsiElementoImpianto getImpiantoPrevious()
		{
			return null;
		}

		[Description("Combustibile")]
		[Category(catGenerale)]
		public string Combustibile
		{
			get
			{
				// The fuel always follows the tipology's "Combustibile" parameter through setVarS,
				// so it cannot be edited here, and "(non assegnato)" is shown when no tipology is
				// assigned.
				csiTipologia t = getTipologia();

				if (t != null)
					return setVarS("Combustibile", t.getParameterS("Combustibile"));
				else
					return "(non assegnato)";
			}
		}

		[SdM(uSdM.mca, uSdM.mca), Description("Pressione in uscita dell'acqua calda sanitaria"), Category(catACS)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Pacs
		{
			get { return getVarD("Pacs"); }
			set { setVar("Pacs", value); }
		}

		[SdM(uSdM.litri_sec, uSdM.litri_sec), Description("Unità di carico totali"), Category(catACS)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double UC
		{
			get { return getVarD("UC"); }
			set { setVar("UC", value); }
		}

		[SdM(uSdM.litri_sec, uSdM.litri_sec), Description("ACS richiesta"), Category(catACS)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qo
		{
			get { return getVarD("Qo"); }
			set { setVar("Qo", value); }
		}

		[SdM(uSdM.kW, uSdM.kW), DisplayName("Potenza massima"), Description("Potenza massima al focolare"), Category(catScaricoFumi)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qfmax
		{
			// The flue values have no setter. Each one reads index 1 (maximum) or 2 (minimum) of
			// the tipology parameter, passes it through setVarD and returns that result, so the
			// tipology must be assigned before they are read.
			get { return setVarD("Qfmax", getTipologia().getParameterD("Qf", 1)); }
		}

		[SdM(uSdM.kW, uSdM.kW), DisplayName("Potenza minima"), Description("Potenza minima al focolare"), Category(catScaricoFumi)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qfmin
		{
			get { return setVarD("Qfmin", getTipologia().getParameterD("Qf", 2)); }
		}

		[SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura massima"), Description("Temperatura massima di uscita dei fumi"), Category(catScaricoFumi)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Twmax
		{
			get { return setVarD("Twmax", getTipologia().getParameterD("Tw", 1)); }
		}

		[SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura minima"), Description("Temperatura minima di uscita dei fumi"), Category(catScaricoFumi)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Twmin
		{
			get { return setVarD("Twmin", getTipologia().getParameterD("Tw", 2)); }
		}

		[SdM(uSdM.kW, uSdM.kW), DisplayName("Potenza termica"), Description("Potenza termica nominale"), Category(catGAS)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qn
		{
			get { return getVarD("Qn"); }
			set { setVar("Qn", value); }
		}

		[SdM(uSdM.mbar, uSdM.mbar), DisplayName("Pressione residua"), Description("Pressione residua"), Category(catGAS)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Pr
		{
			// Pr and the heating-calculation values below are read-only here, so they are only
			// read from the variable store and never set by this class.
			get { return getVarD("Pr"); }
		}

		[SdM(uSdM.litri_h, uSdM.litri_h), Description("Portata totale"), Category(catCalcoloRiscaldamento)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double G
		{
			get { return getVarD("G"); }
		}

		[SdM(uSdM.kcal_h, uSdM.kcal_h), Description("Potenza termica servita"), Category(catCalcoloRiscaldamento)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Q
		{
			get { return getVarD("Q"); }
		}

		[SdM(uSdM.kPa, uSdM.kPa), Description("Perdita di carico totale"), Category(catCalcoloRiscaldamento)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double H
		{
			get { return getVarD("H"); }
		}

		[SdM(uSdM.grado_c, uSdM.grado_c), DisplayName("Temperatura di mandata"), Description("Temperatura di mandata al circuito di riscaldamento"), Category(catCalcoloRiscaldamento)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Tm
		{
			get { return getVarD("Tm"); }
		}

		[SdM(uSdM.grado_c, uSdM.grado_c), DisplayName("Temperatura di ritorno"), Description("Temperatura di ritorno dal circuito di riscaldamento"), Category(catCalcoloRiscaldamento)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Tr
		{
			get { return getVarD("Tr"); }
		}

		//--------------------------------------------------------------------------------
		public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
		{
			// Segments of type 479 whose ends sit at the old point are moved to the new one, and
			// the views are refreshed only when updateEstremi reports a change.
			if (csiFlowSegment.updateEstremi(component, mode, 479, this, fromPt, toPt))
				component.UpdateViews(this, new csiRefreshMode(true, true, true), false);
		}

		public static string _current = "";
	}
}
