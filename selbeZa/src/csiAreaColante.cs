/*
 * Models a catchment area drawn as a polygon, with fields for peak-flow estimates (Phi, Wp,
 * Abitanti, Tc), simulation inputs and simulation results. Geometry work such as surface,
 * perimeter, vertices and drawing goes to csiRappresentazioneArea, using the coordinates stored
 * under index 0. Reference frames come from the territory object, which is fetched lazily. Two
 * static lists, candidate receiving pipes and rain stations, are shared by every instance:
 * checkRecapiti refills the first on each Recapito read, and init builds the second, and
 * objStringConverter offers them as grid choices. getSimulData pulls result totals from simulation
 * records, and loadExternalData creates areas in bulk from text files.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Globalization;
using selbeZa;

namespace selbeZa
{
	public class csiAreaColante : csiAnnotation, ICsiPolyline
	{
		/// <summary>
		/// Only tested against null, in ExecuteAction for action 99; while it is null the receiving
		/// object is not recalculated.
		/// </summary>
		public static getListS getRecapiti;

		private const string catMaxQRete = "P) Stima massime portate rete";
		private const string catDatiSimul = "S.1) Dati Simulazione";
		private const string catRisultatiSimul = "S.2) Risultati Simulazione";
		private const string catBilancioSimul = "S.3) Bilancio Simulazione";
		/// <summary>
		/// Static and shared, so the most recent checkRecapiti call, from whichever area, decides
		/// what every Recapito list shows.
		/// </summary>
		public static string[] _ListofRecapiti = null;
		/// <summary>
		/// Built in init only for EI with the inv extension, with "LeggePioggia" forced to position
		/// 0, the fallback StazionePioggia uses.
		/// </summary>
		public static string[] _ListofStazioniPioggia = null;
		/// <summary>
		/// Together with getRecapiti, enables the action-99 recalculation of the receiving object.
		/// </summary>
		public static bool bUpdateAut = true;

		/// <summary>
		/// Null until checkTerritorio first fills it; getRif and loadExternalData read the cached
		/// value.
		/// </summary>
		private csiTerritorio territorio = null;
		public csiAreaColante(csiComponent component)
			: base(component, 0)
		{
		}
		public csiAreaColante(csiComponent component, int index)
			: base(component, index)
		{
		}
		public csiAreaColante(csiComponent component, int index,bool bInit)
			: base(component, index)
		{
			// Fields are initialised only when bInit is true.
			if (bInit)
				init();
		}
		public override void setDefault()
		{
			base.setDefault();
			// After the base defaults, Phi and Wp are copied from the object getObject returns for
			// this type, then the next free name with prefix "A" is assigned.
			copyFrom(component.getObject(csiType()));
			Nome = component.getNextName(csiType(),"A");
		}
		public override void init()
		{
			base.init();

			checkTerritorio();
			checkRecapiti();
			if (csiTaskManager.isEI() && getExt().Equals("inv"))
			{
				string[] strings = component.fillStringList(_ListofStazioniPioggia, 5012, "Nome", false);

				// fillStringList may return null, which is treated as an empty list before the
				// fixed first entry is inserted.
				List<string> temp = null;
				if (strings != null)
					temp = new List<string>(strings);
				else
					temp = new List<string>();
				temp.Insert(0, "LeggePioggia");
				_ListofStazioniPioggia = temp.ToArray();

				if (csiTaskManager.app.getFlag("FGN.9"))
				{
					// Each default is applied only when its field is empty, so values already
					// entered are kept; the '#'-separated order follows the descriptions on
					// infiltration and subareas.
					if (infiltration.Equals(""))
						infiltration = "10#1#6.5#7#0";
					if (subareas.Equals(""))
						subareas = "0.001#0.2#0.06#0.03#25";
				}
			}
		}
		#region metodi virtuali abstract
		public override string objectName()
		{
			return "AreaColante";
		}
		public override string objectListName()
		{
			return "AreaColante";
		}

		public override int csiType()
		{
			return eiEntityName.core_RcAreaColante;
		}

		public override int csiParent()
		{
			return eiEntityName.core_Territorio;
		}

		public override string[] csiParentRelation()
		{
			return new string[] { "$ID", "1" };
		}

		public override int getIcon(int mode)
		{
			return 1207;
		}
		public override csiRifInfo getRif()
		{
			// The territory must be fetched first because the cached field starts null.
			checkTerritorio();
			return territorio.getChildRif();
		}
		public override csiRifInfo getRif(double x, double y)
		{
			checkTerritorio();
			return territorio.getChildRif(x,y);
		}

		public override string[] getNewObjectList()
		{
			return new string[] { "Crea da polilinee"};
		}

		public override Boolean HasEtichette()
		{
			return true;
		}
		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}
		public override string getGeometryType(string viewtype)
		{
			// Only the "pianta" view treats the object as an area; other views get an empty
			// geometry type.
			if (viewtype.Equals("pianta"))
				return "areale";
			else
				return "";
		}
		public override string[] getHideProperties()
		{
			List<string> temp = new List<string>(base.getHideProperties());
			temp.AddRange(new string[] { "Tipologia", "Costo", "Tags", "TipoElemento","Disabilitato","rotZ","Piano" });
			// The tests are independent and a name may be added twice. Outside simulation, inputs
			// and results are hidden; FGN.9 keeps results hidden inside it; inside it Phi, Wp and
			// Abitanti are hidden; inv hides more fields, other extensions hide Tipo.
			if (!csiComponent.bAmbienteSimulazione)
			{
				temp.AddRange(new string[] { "StazionePioggia","imperv","slope","width","subareas","infiltration","area"});
			}
			if (getApp().getFlag("FGN.9") || !csiComponent.bAmbienteSimulazione)
			{
				temp.AddRange(new string[] { "rainfall", "evap", "infil", "runoff", "rainfall_tot", "evap_tot", "infil_tot", "runoff_tot" });
			}
			if (csiComponent.bAmbienteSimulazione)
			{
				temp.AddRange(new string[] { "Phi", "Wp", "Abitanti" });
			}
			if (getExt().Equals("inv"))
				temp.AddRange(new string[] { "Stile", "X", "Y", "Z","Wp","Abitanti","Recapito"});
			else
				temp.AddRange(new string[] { "Tipo" });
			return temp.ToArray();
		}

		public override string getTooltip(csiDrawMode mode)
		{
			string result = "";
			// Draw mode 0 in the Simulazione view shows the latest results; otherwise the text
			// depends on whether the simulation environment is active.
			if (mode.drawmode == 0 && mode.viewmodeName.Equals("Simulazione"))
			{
				result = Nome;
				result += "\nrainfall=" + ExtConvert.ToString(rainfall) + " mm";
				result += "\nevap=" + ExtConvert.ToString(evap);
				result += "\ninfil=" + ExtConvert.ToString(infil);
				result += "\nrunoff=" + ExtConvert.ToString(runoff) + " l/s";
			}
			else
			{
				if (!component.IsActiveAmbienteSimulazione())
				{
					double S = getSuperficie();

					// "0" rounds to whole square metres, e.g. 1234.6 gives "S=1235 mq"; the
					// receiving pipe is added on a new line only when Recapito is not empty.
					result = Nome + " (S=" + S.ToString("0") + " mq";
					result += " Phi=" + Phi.ToString("0.##");
					result += " Wp=" + Wp.ToString("0.##") + ")";
					if (!Recapito.Equals(""))
						result += "\r\n->" + Recapito;
				}
				else
				{
					result = Nome;
					// Area is rounded to whole hectares while the percentages keep up to two
					// decimals through "0.##".
					result += "\nArea=" + area.ToString("0") + " ha (imp " + imperv.ToString("0.##") + "%)";
					result += "\nWidth=" + width.ToString("0.##") + " m";
					result += "\nSlope=" + slope.ToString("0.##") + " %";
				}
			}
			return result;
		}

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast requires the source to be a csiAreaColante; the base copy runs first, then
			// Phi and Wp are copied explicitly.
			csiAreaColante pl = (csiAreaColante)csiObj;
			Phi = pl.Phi;
			Wp = pl.Wp;
		}
		public override string find(object sender, string varname, string value)
		{
			// Only Tipo has a lookup: the user picks a row from cmpTipiBase limited to category
			// Zone.Territorio and its Nome is returned, or an empty string when nothing is chosen;
			// other variables keep their value.
			if (varname.Equals("Tipo"))
			{
                csiTipo dbrow = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this,
					"Seleziona", 262, "Categoria='Zone.Territorio'", true);
				if (dbrow != null)
					return dbrow.getVarS("Nome");
				else
					return "";
			}
			return value;
		}

		public override double calc(object sender, string varname, double value)
		{
			if (varname.Contains("Abitanti"))
			{
				double dens = 0;
				return dens;
			}
			return value;
		}
		public override string[] getTemaProperties()
		{
			return new string[] { "(non assegnato)","ID","Superficie" };
		}
		#endregion

		#region metodi locali
		private void checkTerritorio()
		{
			if (territorio == null)
				territorio = component.getTerritorio();
		}
		private void checkRecapiti()
		{
			// Reassigns the shared static list on every call, so each Recapito read queries the
			// component again.
			_ListofRecapiti = component.getList(csiType(), "recapiti", this);
		}
		#endregion


		#region metodi operazioni
		public static csiAreaColante add(csiComponent component, string Name, point3D[] coords)
		{
			csiAreaColante areac = new csiAreaColante(component);
			areac.createDataRow();
			areac.setDefault();

			// The requested name is used only when no object of this type already has it;
			// otherwise the generated name from setDefault stays.
			if (Equals(component.getObject(areac.csiType(), "Nome", Name), null))
				areac.Nome = Name;
			// Index 0 is the coordinate slot every geometry method in this class reads.
			areac.saveCoords(0, coords);
			component.addNewObject(areac);
			return areac;
		}
		#endregion

		public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
		{
			return csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
		}
		public override bool newGraphObject(csiNewObjectRequest req)
		{
			return csiRappresentazioneArea.newGraphObject(this,req);
		}
		public override double getSuperficie()
		{
			return csiRappresentazioneArea.getSuperficie(loadCoords(0));
		}
		public static void getSimulData(csiComponent component)
		{
			// For each area, all simulation records linked by name are summed into four totals
			// keyed by Var; other Var names are ignored and an area with no records gets zeros,
			// e.g. rainfall values 2.5 and 1.5 give rainfall_tot 4.
			csiObject[] before = component.getObjects(eiEntityName.core_RcAreaColante);
			if (before != null)
			{
				foreach (csiObject obj in before)
				{
					double runoff = 0;
					double rainfall = 0;
					double evap = 0;
					double infil = 0;

					csiObject[] simul = component.getSimulRec(obj.getLinkName(), "");
					if (simul != null)
					{
						foreach (csiObject obj2 in simul)
						{
							string var = obj2.getVarS("Var");
							double value = obj2.getVarD("Value");
							if (var.Equals("rainfall"))
								rainfall += value;
							else if (var.Equals("runoff"))
								runoff += value;
							else if (var.Equals("evap"))
								evap += value;
							else if (var.Equals("infil"))
								infil += value;
						}
					}
					obj.setVar("rainfall_tot", rainfall);
					obj.setVar("runoff_tot", runoff);
					obj.setVar("evap_tot", evap);
					obj.setVar("infil_tot", infil);
				}
			}
		}

		[DescriptionAttribute("Recapito")]
		[CategoryAttribute("A) Generale")]
		[Position(-1, 1, 0)]
		[TypeConverter(typeof(objStringConverter))]
		public string Recapito
		{
			get
			{
				checkRecapiti();
				// The first candidate is the fallback; with no candidates the fixed text "(non
				// assegnato)" is returned and the stored value is left alone.
				if (_ListofRecapiti != null && _ListofRecapiti.Length > 0)
					return getCheckString("Recapito", _ListofRecapiti[0]);
				else
					return "(non assegnato)";
			}
			set 
			{
				setVar("Recapito", value);
			}
		}

		[SdMAttribute(uSdM.mq, uSdM.ftsq)]
		[DescriptionAttribute("Superficie")]
		[CategoryAttribute("C) Geometria" )]
		[Position(-1,1)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Superficie
		{
			get
			{
				// Outside inv the stored surface is overwritten from the polygon on every read, so
				// a value set through the setter lasts only under inv.
				if (!getExt().Equals("inv"))
					setVarD("Superficie", csiRappresentazioneArea.getSuperficie(loadCoords(0)));
				return getVarD("Superficie");
			}
			set { setVar("Superficie", value); }
		}
		[Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor))]
		[DescriptionAttribute("Tipo di area")]
		[CategoryAttribute("A) Generale")]
		[Position(-1,1,0)]
		public string Tipo
		{
			get
			{
				return getVarS("Tipo");
			}
			set { setVar("Tipo", value); }
		}
		[SdMAttribute(uSdM.m,uSdM.ft)]
		[DescriptionAttribute("Perimetro")]
		[CategoryAttribute("C) Geometria" )]
		[Position(0, 1)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Extended(true)]
		public double Perimetro
		{
			get 
			{
				// Read-only; each read recomputes the perimeter from the vertices and stores it.
				return setVarD("Perimetro", csiRappresentazioneArea.getPerimetro(loadCoords(0)));
			}
		}
		
		[DescriptionAttribute("Coeff. di afflusso/% di area impermeabile")]
		[CategoryAttribute(catMaxQRete)]
		[FilterColor(true)]
		public double Phi
		{
			get { return getVarD("Phi"); }
			set { setVar("Phi", value); }
		}
		[Range("[0;100]")]
		[SdMAttribute(uSdM.mc_ha,uSdM.mc_ha)]
		[DescriptionAttribute("Volume piccoli invasi")]
		[CategoryAttribute(catMaxQRete)]
		[Position(-1, -1, 0)]
		[FilterColor(true)]
		public double Wp
		{
			get { return getVarD("Wp"); }
			set
			{
				// Written through setVarRange rather than setVar, next to the [0;100] Range
				// attribute above.
				setVarRange("Wp", value);
			}
		}

		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		[FilterColor(true)]
		[DescriptionAttribute("Abitanti")]
		[CategoryAttribute(catMaxQRete)]
		public int Abitanti
		{
			get
			{
				return getVarI("Abitanti");
			}
			set
			{
				setVar("Abitanti", value);
			}
		}
		[SdMAttribute(uSdM.min,uSdM.min)]
		[DescriptionAttribute("Tempo di corrivazione")]
		[CategoryAttribute(catMaxQRete)]
		public double Tc
		{
			get { return getVarD("Tc"); }
			set
			{
				setVarRange("Tc", value);
			}
		}

		[DisplayName("Dati di pioggia")]
		[DescriptionAttribute("Stazione di pioggia")]
		[CategoryAttribute(catDatiSimul)]
		[TypeConverter(typeof(objStringConverter))]
		public string StazionePioggia
		{
			get
			{
				// The fallback is the first station, which init sets to "LeggePioggia".
				return getCheckString("StazionePioggia", _ListofStazioniPioggia[0]);
			}
			set { setVar("StazionePioggia", value); }
		}
		[SdMAttribute(uSdM.ha,uSdM.ha)]
		[DisplayName("Area")]
		[DescriptionAttribute("Area")]
		[CategoryAttribute(catDatiSimul)]
		public double area
		{
			get { return getVarD("area"); }
			set { setVar("area", value); }
		}
		[DisplayName("Area impermeabile(%)")]
		[DescriptionAttribute("% di area impermeabile")]
		[CategoryAttribute(catDatiSimul)]
		public double imperv
		{
			get { return getVarD("imperv"); }
			set { setVar("imperv", value); }
		}
		[DisplayName("Pendenza(%)")]
		[DescriptionAttribute("Pendenza in %")]
		[CategoryAttribute(catDatiSimul)]
		public double slope
		{
			get { return getVarD("slope"); }
			set { setVar("slope", value); }
		}
		[SdMAttribute(uSdM.m,uSdM.m)]
		[DisplayName("Larghezza")]
		[DescriptionAttribute("Larghezza equivalente")]
		[CategoryAttribute(catDatiSimul)]
		public double width
		{
			get { return getVarD("width"); }
			set { setVar("width", value); }
		}
		[DisplayName("Parametri subarea")]
		[DescriptionAttribute("Parametri subarea:\nN-Imperv#N-Perv#nS-Imperv#nS-Perv#nPctZero")]
		[CategoryAttribute(catDatiSimul)]
		public string subareas
		{
			get
			{
				return getVarS("subareas");
			}
			set { setVar("subareas", value); }
		}
		[DisplayName("Parametri di infiltrazione")]
		[DescriptionAttribute("Parametri di infiltrazione in base al metodo utilizzato:\nHorton=>MaxRate#MinRate#Decay#DryTime#MaxInfil")]
		[CategoryAttribute(catDatiSimul)]
		public string infiltration
		{
			get
			{
				return getVarS("infiltration");
			}
			set { setVar("infiltration", value); }
		}
		[SdMAttribute(uSdM.mm_h,uSdM.mm_h)]
		[DisplayName("Pioggia caduta")]
		[DescriptionAttribute("Pioggia caduta sull'area")]
		[CategoryAttribute(catRisultatiSimul)]
		public double rainfall
		{
			// No code in this class writes this field, unlike the _tot totals below that
			// getSimulData fills.
			get { return getVarD("rainfall"); }
		}
		[DisplayName("Evaporazione")]
		[DescriptionAttribute("Rainfall")]
		[CategoryAttribute(catRisultatiSimul)]
		public double evap
		{
			get { return getVarD("evap"); }
		}
		[DisplayName("Infiltrazione")]
		[DescriptionAttribute("Infiltrazione")]
		[CategoryAttribute(catRisultatiSimul)]
		public double infil
		{
			get { return getVarD("infil"); }
		}
		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[DisplayName("Deflusso superficiale")]
		[DescriptionAttribute("Deflusso superficiale sull'area")]
		[CategoryAttribute(catRisultatiSimul)]
		public double runoff
		{
			get { return getVarD("runoff"); }
		}
		[SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
		[DisplayName("Pioggia caduta")]
		[DescriptionAttribute("Pioggia caduta sull'area")]
		[CategoryAttribute(catBilancioSimul)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double rainfall_tot
		{
			get { return getVarD("rainfall_tot"); }
		}
		[DisplayName("Evaporazione")]
		[DescriptionAttribute("Rainfall")]
		[CategoryAttribute(catBilancioSimul)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double evap_tot
		{
			get { return getVarD("evap_tot"); }
		}
		[DisplayName("Infiltrazione")]
		[DescriptionAttribute("Infiltrazione")]
		[CategoryAttribute(catBilancioSimul)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double infil_tot
		{
			get { return getVarD("infil_tot"); }
		}
		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[DisplayName("Deflusso superficiale")]
		[DescriptionAttribute("Deflusso superficiale sull'area")]
		[CategoryAttribute(catBilancioSimul)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double runoff_tot
		{
			get { return getVarD("runoff_tot"); }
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
			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// One converter serves both lists, chosen by property name; any other property
				// gets null and so no list.
				if (context.PropertyDescriptor.Name.Equals("Recapito"))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofRecapiti);
				else
				if (context.PropertyDescriptor.Name.Equals("StazionePioggia"))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofStazioniPioggia);
				else
					return null;
			}
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// The column sets depend on extension and mode: inv defines mode 0 only, fgn defines
			// modes 0 to 3, and modes 1 to 3 match the simulation commands built in getCommands.
			if (ac.cmd == 1)
			{
				if (getExt().Equals("inv"))
				{
					if (ac.mode == 0)
						ac.columns = "Nome;Tipo;Phi;Superficie;Tc";
				}
				else if (getExt().Equals("fgn"))
				{
					if (ac.mode == 0)
						ac.columns = "Nome;Recapito;Superficie;Phi;Wp;Abitanti";
					else
						if (ac.mode == 1)
							ac.columns = "Nome;StazionePioggia;Area;slope;width;Recapito";
						else
						if (ac.mode == 2)
							ac.columns = "Nome;rainfall;evap;infil;runoff";
						else
						if (ac.mode == 3)
							ac.columns = "Nome;rainfall_tot;evap_tot;infil_tot;runoff_tot";
				}
			}
			return ac;
		}
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = base.getCommands();
			if (Equals(commands, null))
				commands = new Dictionary<string, csiActionCommand>();
			// Under inv the base command "Localizza" is removed.
			if (getExt().Equals("inv"))
				commands.Remove("Localizza");
			// Simulation commands are added only under EI, with flag FLAG.9 and an active
			// simulation environment.
			if (csiTaskManager.isEI() && getApp().getFlag("FLAG.9") && component.IsActiveAmbienteSimulazione())
			{
				csiActionCommand cmd = new csiActionCommand(component, this);
				cmd.cmd = 12;
				cmd.ot_type = csiType();
				cmd.objID = ID;
				cmd.title = "Grafici";
				cmd.icon = 250;
				cmd.bDataEditView = true;
				cmd.bCADView = true;
				cmd.bDataListView = true;
				commands.Add(cmd.title, cmd);

				cmd = new csiActionCommand(component, this);
				cmd.cmd = 1;
				cmd.bRO = true;
				cmd.ot_type = csiType();
				cmd.objID = ID;
				cmd.mode = 1;
				cmd.title = "Dati simulazione";
				cmd.menu_group = "Simulazione";
				cmd.icon = 264;
				cmd.bDataListView = true;
				commands.Add(cmd.title, cmd);

				cmd = new csiActionCommand(component, this);
				cmd.cmd = 1;
				cmd.bRO = true;
				cmd.ot_type = csiType();
				cmd.objID = ID;
				cmd.mode = 2;
				cmd.title = "Risultati simulazione";
				cmd.menu_group = "Simulazione";
				cmd.icon = 1285;
				cmd.bDataListView = true;
				commands.Add(cmd.title, cmd);

				cmd = new csiActionCommand(component, this);
				cmd.cmd = commands.Count + 1;
				cmd.bRO = true;
				cmd.bSend2obj = true;
				cmd.ot_type = csiType();
				cmd.objID = ID;
				cmd.mode = 3;
				// ExecuteAction matches this title and refreshes the totals before opening the
				// mode-3 list.
				cmd.title = "Bilancio simulazione";
				cmd.menu_group = "Simulazione";
				cmd.icon = 1286;
				cmd.bDataListView = true;
				commands.Add(cmd.title, cmd);
			}
			return commands;
		}
		public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The action number is mapped back to a title through a fresh getCommands call, so the
			// conditions that added the command must still hold here.
			string key = component.getCommandKey(getCommands(), action);
			if (key.Equals("Bilancio simulazione"))
			{
				// Totals are refreshed for every area in the component, not just this one, before
				// the read-only list opens.
				getSimulData(component);
				csiActionCommand cmd = new csiActionCommand(component, this);
				cmd.cmd = 1;
				cmd.bRO = true;
				cmd.ot_type = csiType();
				cmd.objID = ID;
				cmd.mode = 3;
				cmd.title = key;
				component.handleCommand(cmd);
				return true;
			}
			else
			if (action == 99)
			{
				// Recalculates the object named by Recapito with "@Ac" only when automatic update
				// is on and getRecapiti is set; action 99 returns true either way.
				if (bUpdateAut && !Equals(getRecapiti, null))
				{
					csiObject recapito = csiObjectLink.getCsiObjectByKeyName(component, Recapito);
					if (!Equals(recapito, null))
					{
						recapito.calc(this, "@Ac", 0);
					}
				}
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		public override string[] getChartList()
		{
			return new string[] { "Simul.rainfall", "Simul.evap", "Simul.infil", "Simul.runoff" };
		}
		public override csiChartData getChartData(csiChartMode mode)
		{
			csiChartData data = null;
			// Modes 1 to 4 follow the order of getChartList; any other mode leaves data null.
			if (mode.mode == 1)
				data = component.getSimulChartData(mode, this, "rainfall");
			else if (mode.mode == 2)
				data = component.getSimulChartData(mode, this, "evap");
			else if (mode.mode == 3)
				data = component.getSimulChartData(mode, this, "infil");
			else if (mode.mode == 4)
				data = component.getSimulChartData(mode, this, "runoff");
			return data;
		}

		public string getRecapito()
		{
			// Chooses the candidate pipe whose midpoint is nearest the polygon's centroid, with -1
			// meaning nothing measured yet; it falls back to the first entry when there are no
			// coordinates or no candidate is a Tratto.
			double mindst = -1;
			string reccalc = _ListofRecapiti[0];
			point3D[] area = loadCoords(0);
			if (area == null)
				return reccalc;
			point3D bar = csiRappresentazioneArea.getBaricentro(area);
			for (int i = 1; i <= _ListofRecapiti.Length; i++)
			{
				csiObject recap = component.getElementByLinkName(eiEntityName.core_Tratto, _ListofRecapiti[i - 1]);
				if (!Equals(recap, null))
				{
					if (recap.csiType() == eiEntityName.core_Tratto)
					{
						csiEMTrasporto trat = (csiEMTrasporto)recap;
						// Half the length times 100 is the progressive of the midpoint, e.g.
						// Lunghezza 40 gives progressive 2000.
						point3D p = csiRappresentazioneMultiLinea.getPointByProg(trat, trat.Lunghezza * 100 / 2, false);
						double dist = geometry.calcDist(bar, p);
						if (mindst == -1 || dist < mindst)
						{
							mindst = dist;
							reccalc = _ListofRecapiti[i - 1];
						}
					}
				}
			}
			return reccalc;
		}

		#region gestione vertici
		public void setFirstPointVertex(csiDrawMode mode, int index)
		{
			csiRappresentazioneArea.setFirstPointVertex(this, mode, index);
		}
		public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
		{
			csiRappresentazioneArea.moveVertex(this, mode, index, dx, dy);
		}
		public void removeVertex(int index)
		{
			csiRappresentazioneArea.removeVertex(this, index);
		}
		public point3D getVertex(int index)
		{
			return csiRappresentazioneArea.getVertex(this, index);
		}
		public void insertVertex(csiDrawMode mode, int index, double x, double y)
		{
			// Insertions build a fresh representation per call, without the coordinates preloaded
			// by getRappresentazione.
			new csiRappresentazioneArea(this).insertVertex(mode, index, x, y);
		}
		public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
		{
			new csiRappresentazioneArea(this).insertVertexRelative(mode, index, dx, dy);
		}
		public void invertVertex()
		{
			getRappresentazione().invertVertex(null);
		}
		public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
		{
			return getRappresentazione().getNearestVertex(mode, coords, x, y, bLocal);
		}
		public double getProg(int v, bool b3D)
		{
			return getRappresentazione().getProg(v, b3D);
		}
		public double getLunghezza(bool b3D)
		{
			return getRappresentazione().getLunghezza(null, b3D);
		}
		public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
		{
			return getRappresentazione().checkOperation(mode, op);
		}
		csiRappresentazioneArea getRappresentazione()
		{
			csiRappresentazioneArea area = new csiRappresentazioneArea(this);
			// A new wrapper around freshly loaded coordinates on each call, so no vertex state is
			// kept between calls.
			area.coords = loadCoords(0);
			return area;
		}
		#endregion

		#region ottenimento forma 2d
		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			return csiRappresentazioneArea.getShape2D(this, mode, rif);
		}
		public override void draw(csiDrawMode mode)
		{
			csiRappresentazioneArea.draw(this, mode,false);
		}
		#endregion
		#region load
		public override bool canLoadExternalData(int mode)
		{
			return true;
		}
		public override string getFilterImportData(int mode)
		{
			return "File di testo|*.csv;*.dat;*.txt";
		}
		public override bool loadExternalData(string filename)
		{
			int nr = 0;
			// Reads a header line, then records split on ';': name, comma-separated x,y pairs,
			// receiving pipe or "?", Phi and Wp.
			StreamReader sr = new StreamReader(filename);
			try
			{
			string s = sr.ReadLine();
			// The first line is discarded as a header before the loop starts.
			s = sr.ReadLine();
			while (!Equals(s, null))
			{
				nr++;
				// Blank lines and lines starting with '#' are skipped.
				if (s.Equals("") || s.Trim().Equals("") || s[0] == '#')
				{
					s = sr.ReadLine();
					continue;
				}
				string[] vals = s.Split(';');
				// Lines with fewer than five fields are ignored.
				if (vals.Length >= 5)
				{
					csiAreaColante obj = (csiAreaColante)component.getObject(eiEntityName.core_RcAreaColante, 0);
					obj.createDataRow();
					obj.setDefault();

					obj.Nome = vals[0];
					string[] str_coords = vals[1].Split(',');
					// At least two points and an even count are required; "0,0,10,0,10,10" gives
					// three points, while five numbers skip the row.
					if (str_coords.Length < 4 || str_coords.Length % 2 != 0)
					{
						s = sr.ReadLine();
						continue;
					}
					point3D[] coords = new point3D[str_coords.Length / 2];
					int n = 0;
					for (int i = 1; i <= str_coords.Length; i += 2)
					{
						// Parsed with the invariant culture and scaled by 100, then shifted by the
						// territory origin when cached: x 12.5 with territory X 1000 gives 1250 −
						// 1000 = 250.
						coords[n] = new point3D(Convert.ToDouble(str_coords[i - 1], CultureInfo.InvariantCulture) * 100, Convert.ToDouble(str_coords[i], CultureInfo.InvariantCulture) * 100);
						if (territorio != null)
						{
							coords[n].x -= territorio.getX();
							coords[n].y -= territorio.getY();
						}
						n++;
					}
					obj.saveCoords(0, coords);
					if (!vals[2].Equals("?"))
						obj.Recapito = vals[2];
					else
					{
						// "?" picks the nearest candidate, which works only because the
						// coordinates were saved just above.
						obj.Recapito = obj.getRecapito();
					}
					obj.Phi = Convert.ToDouble(vals[3]);
					obj.Wp = Convert.ToDouble(vals[4]);


					component.addNewObject(obj);
				}
				s = sr.ReadLine();
			}
			}
			finally
			{
				// The reader is closed even if parsing throws; when the loop completes the method
				// returns true.
				sr.Close();
			}
			return true;
		} 
		#endregion
	}
}
