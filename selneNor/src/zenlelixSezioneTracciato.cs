/*
 * Represents a transverse section placed on a linked element at a given Progressiva. It samples
 * terrain heights on a line perpendicular to that element, stores them as its coords, and draws
 * either a plan polyline or a scaled section sheet. add creates it, taking the perpendicular
 * either at a vertex (LinkPos) or at a Progressiva, and getModelloTerreno fills 2N+1 points from
 * the terrain object. Drawing starts in draw, which resolves the element and terrain. drawSezione
 * then runs drawTerreno first, because it sets the shared pTerreno that the title block width and
 * drawProgetto both read. Fields r and s are set by the vertex-based sampler and read by
 * getModelPoint, and the static profilo drives navigation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using selneNor.core;

namespace selneNor
{
	/// <summary>
	/// Section object of type code 484. elem, territorio and _sezScavo are cached per instance,
	/// while _data and profilo are static and shared by every instance.
	/// </summary>
	public class zenlelixSezioneTracciato : zenlelixAnnotation
	{
		/// <summary>
		/// Set by draw: pto is the axis point at Progressiva, and qto is the same plan position at
		/// terrain height.
		/// </summary>
		public point3D qto;
		public point3D pto;

		/// <summary>
		/// Table last opened by the Tabella command; being static, all instances share it.
		/// </summary>
		static public DataTable _data = null;
		/// <summary>
		/// When set, getFirst, getPrevious, getNext and getLast move along its pics instead of the
		/// base object order.
		/// </summary>
		static public zenlelixProfilo profilo = null;
		/// <summary>
		/// Excavation section of the nearest vertex, looked up once in drawSezioneScavo and reused
		/// afterwards.
		/// </summary>
		private zenlelixSezioneScavo _sezScavo;
		private zenlelixObject elem = null;
		/// <summary>
		/// Vertex index, taken from LinkPos in draw or set to the nearest vertex in
		/// drawSezioneScavo.
		/// </summary>
		private int v = 0;
		/// <summary>
		/// Points sampled on each side of the axis. With N = 2 a profile has 5 points, and 1-based
		/// index N + 1 is the axis point that drawTerreno skips for its vertical lines.
		/// </summary>
		private int N = 2;
		private point3D[] mTerreno = null;
		private point2D[] pTerreno = null;
		/// <summary>
		/// r is the reference segment and s its perpendicular. getModelPoint reads both, so
		/// getModelloTerreno(int, ...) must run before it.
		/// </summary>
		private retta r = null;
		private retta s = null;
		private retta t = null;
		/// <summary>
		/// Title block layout in section drawing units: LIniCrt is the side margin holding row
		/// labels, hCrt the height of each row, HCrt the full height (four rows of 1.5) and hCar
		/// the text height.
		/// </summary>
		private double LIniCrt = 5;
		private double hCrt = 1.5;
		private double HCrt = 6;
		private double hCar = 0.25;
		private zenlelixTerritorio territorio = null;

		/// <summary>
		/// Does not call init; add uses this constructor and then calls createDataRow and
		/// setDefault itself.
		/// </summary>
		public zenlelixSezioneTracciato(zenlelixComponent component) : base(component) { }
		public zenlelixSezioneTracciato(zenlelixComponent component, int index) : base(component, index)
		{
			init();
		}
		public zenlelixSezioneTracciato(zenlelixComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}
		/// <summary>
		/// A new section gets scale 200, Fondamentale 0 and a band 20 wide, so it spans 10 on
		/// either side of the axis.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			this.Scala = 200;
			this.Fondamentale = 0;
			this.Larghezza = 20;
		}
		public override void init()
		{
			base.init();
		}
		/// <summary>
		/// Fetches the terrain object only while none is cached; later calls keep the first one.
		/// </summary>
		public void checkTerritorio()
		{
			if (territorio != null) return;
			territorio = (zenlelixTerritorio)component.getObject(113, 1);
		}

		#region methods

		public override string objectName() { return "SezioneTracciato"; }
		public override string objectListName() { return "SezioniTracciato"; }
		public override int zenlelixType() { return 484; }
		public override int getIcon(int mode) { return 287; }
		public override string getGeometryType() { return "lineare"; }

		public override zenlelixCheck getCheck(checkMode mode)
		{
			return zenlelixCheck.getTrue();
		}

		public override string getTooltip(zenlelixDrawMode drawmode)
		{
			return "Sezione " + this.Nome + "(" + ExtConvert.ToString(this.Progressiva) + ")";
		}

		public override string[] getHideProperties()
		{
			return new string[] { "Tipologia", "Lunghezza", "Stile", "SezioneTipo" };
		}
		/// <summary>
		/// Only in section mode (drawmode 3) is the cursor mapped back to model values: with Scala
		/// 200 and Fondamentale 100, x 5 and y 2.5 read as [10,105].
		/// </summary>
		public override string getLabelCoords(zenlelixDrawMode mode, double x, double y)
		{
			if (mode.drawmode == 3)
			{
				double xx = invSezX(x);
				double yy = invSezY(y);
				return " [" + xx.ToString("0.##") + "," + yy.ToString("0.##") + "]";
			}
			return "";
		}
		/// <summary>
		/// Gives the drawing origin for child objects: x at SezX(0) = 0 and a factor of 100 / Scala
		/// (0.5 at scale 200). For the four listed element types, y moves to the design height at
		/// Progressiva; otherwise it stays 0.
		/// </summary>
		public override zenlelixRifInfo getChildRif()
		{
			// Scala's getter already turns a stored 0 into 200, so the factor below does not
			// divide by zero.
			if (Scala == 0) Scala = 200;
			zenlelixRifInfo rInfo = new zenlelixRifInfo(SezX(0), 0, 0, (1 / Scala) * 100, 0);
			checkTerritorio();
			elem = getElemento();
			// Link must resolve to an element here, since elem is used without a null test.
			if ((elem.zenlelixType() == 192) || (elem.zenlelixType() == 127)
				|| (elem.zenlelixType() == 124) || (elem.zenlelixType() == 115)) {
				zenlelixEMTrasporto em = (zenlelixEMTrasporto)elem;
				double q = em.getQuotaProgetto(Progressiva);
				rInfo.y = SezY(q);
			}
			return rInfo;
		}
		/// <summary>
		/// Creates a section at vertex LinkPos of the element named by Link; LinkET mirrors Link.
		/// LinkPos must parse as an integer, because Convert throws otherwise. Progressiva is the
		/// element's progressive at that vertex divided by 100. coords are sampled N points either
		/// side over half of Larghezza, and the object is registered even when sampling returned
		/// null.
		/// </summary>
		static public zenlelixSezioneTracciato add(zenlelixComponent component, string Nome, 
			string Link, string LinkPos, double Larghezza, int N, string SezioneTipo)
		{

			zenlelixSezioneTracciato st = new zenlelixSezioneTracciato(component);
			st.createDataRow();
			st.setDefault();
			// getNextName gives a unique name for type 484 from the prefix plus a dot.
			st.Nome = component.getNextName(484, Nome + ".");
			st.Link = Link;
			st.LinkPos = LinkPos;
			st.LinkET = Link;
			st.Larghezza = Larghezza;
			st.SezioneTipo = SezioneTipo;
			zenlelixEMTrasporto em = (zenlelixEMTrasporto)zenlelixObjectLink.getZenlelixObject(component, Link);
			if (em != null) st.Progressiva = zenlelixRappresentazioneMultiLinea.getProg(em, Convert.ToInt16(LinkPos), true) / 100;
			st.coords = st.getModelloTerreno(Convert.ToInt32(LinkPos), N, Larghezza / 2);
			st.saveCoords(st.coords);
			component.addNewObject(st);
			return st;
		}

		/// <summary>
		/// Creates a section at a given Progressiva. LinkPos is left empty, so draw keeps v
		/// unchanged. Returns null and registers nothing when getModelloTerreno(double, ...) yields
		/// null, for example when the element's class is not one of the three it accepts.
		/// </summary>
		static public zenlelixSezioneTracciato add(zenlelixComponent component, string Nome, string Link, double prog, double Larghezza, int N,
			string SezioneTipo, string LinkET)
		{

			zenlelixSezioneTracciato st = new zenlelixSezioneTracciato(component);
			st.createDataRow();
			st.setDefault();
			st.Nome = component.getNextName(484, Nome + ".");
			st.Link = Link;
			st.LinkPos = "";
			st.LinkET = LinkET;
			st.Larghezza = Larghezza;
			st.Progressiva = prog;
			st.SezioneTipo = SezioneTipo;
			st.coords = st.getModelloTerreno(prog, N, Larghezza / 2);
			if (st.coords != null)
			{
				st.saveCoords(st.coords);
				component.addNewObject(st);
				return st;
			}
			else return null;
		}

		/// <summary>
		/// Adds this class's commands to the base set, keyed by title. Dictionary.Add throws on a
		/// repeated title, so titles must not clash with base ones. Numbers built from cmds.Count +
		/// 1 depend on how many commands came before, which is why ExecuteAction rebuilds the list
		/// to map an action number back to its title.
		/// </summary>
		public override Dictionary<string, zenlelixActionCommand> getCommands()
		{
			Dictionary<string, zenlelixActionCommand> cmds = base.getCommands();
			if (object.Equals(cmds, null)) cmds = new Dictionary<string, zenlelixActionCommand>();
			zenlelixActionCommand cmd = null;
			cmd = new zenlelixActionCommand(component, this);
			cmd.cmd = 5;
			cmd.ot_type = zenlelixType();
			cmd.objID = ID;
			cmd.title = "Disegna Sezione";
			cmd.icon = 287;
			cmd.drawmode = 3;
			cmd.bMultipleAction = false;
			cmd.bCADView = true;
			cmd.bDataEditView = true;
			cmd.bDataListView = true;
			cmds.Add(cmd.title, cmd);

			cmd = new zenlelixActionCommand(component, this);
			cmd.cmd = cmds.Count + 1;
			cmd.bDataEditView = true;
			cmd.bSend2obj = true;
			cmd.ot_type = zenlelixType();
			cmd.objID = ID;
			cmd.icon = 345;
			cmd.title = "Tabella dati";
			cmds.Add(cmd.title, cmd);

			cmd = new zenlelixActionCommand(component, this);
			cmd.cmd = cmds.Count + 1;
			cmd.bDataEditView = true;
			cmd.bSend2obj = true;
			cmd.ot_type = zenlelixType();
			cmd.objID = ID;
			cmd.icon = 1078;
			cmd.title = "Aggiorna altimetria";
			cmd.bDataListView = true;
			cmds.Add(cmd.title, cmd);

			// The excavation parameters command appears only for elements of type 192 that have a
			// TipologiaScavo. It targets that tipologia (type 208), not this section.
			elem = getElemento();
			if (elem != null && elem.zenlelixType() == 192)
			{
				zenlelixEMTrasporto em = (zenlelixEMTrasporto)elem;
				if (!object.Equals(em, null))
				{
					if (!object.Equals(em.getTipologiaScavo(), null))
					{
						cmd = new zenlelixActionCommand(component, this);
						cmd.cmd = 30; //Parametri sezioni
						cmd.ot_type = 208;
						cmd.objID = em.getTipologiaScavo().ID;
						cmd.icon = 1110;
						cmd.bDataEditView = true;
						cmd.bCADView = true;
						cmd.title = "Parametri sezione tipo scavo";
						cmd.bMultipleAction = false;
						cmds.Add(cmd.title, cmd);
					}
				}
			}

			cmd = new zenlelixActionCommand(component, this);
			cmd.cmd = cmds.Count + 1;
			cmd.bSend2obj = true;
			cmd.ot_type = zenlelixType();
			cmd.objID = ID;
			cmd.title = "Ricalcola aree";
			cmds.Add(cmd.title, cmd);

			return cmds;
		}
		/// <summary>
		/// In section view (drawmode 3) the three listed titles are disabled; every other title,
		/// and every title in other modes, stays enabled.
		/// </summary>
		public override bool isEnabledCommand(string title, zenlelixDrawMode mode)
		{
			if (mode.drawmode == 3)
			{
				if (title.Equals("Dividi")) return false;
				if (title.Equals("Tipologia")) return false;
				if (title.Equals("Disegna Sezione")) return false;
			}
			return true;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The action number is turned back into a title. Tabella matches by prefix and
			// Ricalcola aree matches exactly; anything else goes to the base class.
			string cmd = component.getCommandKey(getCommands(), action);
			if (cmd.StartsWith("Tabella"))
			{
				// Fills a fresh table and writes it back only when the sheet returns true.
				_data = createData();
				loadData(_data);
				if (zenlelixActionCommand.ShowDataSheet(component, this, "Dati sezione", _data, (string[])null))
					saveData(_data);
				return true;
			}
			else if (cmd.Equals("Ricalcola aree"))
			{
				calcolaAree();
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		#endregion

		#region finders

		/// <summary>
		/// Returns the first type 484 object whose Progressiva equals prog after rounding both to
		/// two decimals (12.3449 matches 12.34) and whose Link string equals linkElemento exactly.
		/// Objects with an empty Link are skipped, and the result is null when none match.
		/// </summary>
		static public zenlelixSezioneTracciato find(zenlelixComponent component, string linkElemento, double prog)
		{
			zenlelixObject[] objs = component.getObjects(484);
			foreach (zenlelixObject obj in objs)
			{
				double p2 = Math.Round(prog, 2);
				if (Math.Round(obj.getVarD("Progressiva"), 2) == p2 && !obj.Link.Equals(""))
				{
					zenlelixObject o1 = zenlelixObjectLink.getZenlelixObject(component, linkElemento);
					zenlelixObject o2 = zenlelixObjectLink.getZenlelixObject(component, obj.Link);
					if (linkElemento.Equals(obj.Link)) return (zenlelixSezioneTracciato)obj;
				}
			}
			return null;
		}
		/// <summary>
		/// Uses the same matching as the single find but collects every section whose rounded
		/// Progressiva lies in [progIni, progEnd], both ends included. Returns an empty array when
		/// none match.
		/// </summary>
		static public zenlelixObject[] find(zenlelixComponent component, string linkElemento, double progIni, double progEnd)
		{
			List<zenlelixObject> lis = new List<zenlelixObject>();
			zenlelixObject[] objs = component.getObjects(484);
			foreach (zenlelixObject obj in objs)
			{
				double p1 = Math.Round(obj.getVarD("Progressiva"), 2);
				if (p1 >= Math.Round(progIni, 2) && p1 <= Math.Round(progEnd, 2) && !obj.Link.Equals(""))
				{
					zenlelixObject o1 = zenlelixObjectLink.getZenlelixObject(component, linkElemento);
					zenlelixObject o2 = zenlelixObjectLink.getZenlelixObject(component, obj.Link);
					if (linkElemento.Equals(obj.Link)) lis.Add(obj);
				}
			}
			return lis.ToArray();
		}
		public override string find(object sender, string varname, string value)
		{
			return value;
		}
		#endregion
		/// <summary>
		/// Model distance to section units: divides by Scala and multiplies by 100, so 10 at scale
		/// 200 gives 5. invSezX applies the inverse.
		/// </summary>
		public double SezX(double xm)
		{
			double xx = xm / Scala * 100;
			xx += 0;
			return xx;
		}
		public double invSezX(double xcm)
		{
			double xx = xcm;
			xx /= 100 / Scala;
			return xx;
		}
		/// <summary>
		/// Heights are measured from Fondamentale, so that level sits at section y 0. For example,
		/// 105 with Fondamentale 100 and Scala 200 gives 2.5, and invSezY maps 2.5 back to 105.
		/// </summary>
		public double SezY(double ym)
		{
			double yy = (ym - Fondamentale) / Scala * 100;
			yy += 0;
			return yy;
		}
		public double invSezY(double ycm)
		{
			double yy = ycm;
			yy *= Scala / 100;
			yy += Fondamentale;
			return yy;
		}
		/// <summary>
		/// Point at signed offset x from segment r, found where the parallel to r crosses the
		/// perpendicular s. Callers test the result for null.
		/// </summary>
		public point3D getModelPoint(double x)
		{
			retta t = new retta(false);
			t.rettaParall(r, x);
			point3D p = t.interseca2(s);
			return p;
		}
		/// <summary>
		/// Columns are created without a type, so DataColumn defaults them to string; saveData
		/// relies on this when it casts each cell.
		/// </summary>
		public static DataTable createData()
		{
			DataTable dt = new DataTable();
			dt.TableName = "Sezione";
			dt.Columns.Clear();
			dt.Columns.Add(new DataColumn("Prog"));
			dt.Columns.Add(new DataColumn("Qt"));
			return dt;
		}
		/// <summary>
		/// Lists stored points as (distance from the axis point, z). The 1-based index of the point
		/// at distance 0 becomes offset, and earlier points get negative distances: with five
		/// points and the axis third, rows read -10, -5, 0, 5, 10. If no point lies exactly on the
		/// axis, offset stays 0 and every distance stays positive.
		/// </summary>
		public void loadData(DataTable dt)
		{
			int offset = 0;
			string[] rr = new string[2];
			List<point2D> pTerreno = new List<point2D>();
			point3D A = getPuntoAsse();
			coords = loadCoords();
			if (coords != null)
			{
				for (int i = 1; i <= coords.Length; i++)
				{
					// Rounding to two decimals lets a point sampled on the axis compare equal to
					// 0.
					double d = Math.Round(geometry.calcDist(coords[i - 1], A), 2);
					if (d == 0) offset = i;
					pTerreno.Add(new point2D(d, coords[i - 1].z));
				}
			}

			for (int i = 1; i <= pTerreno.Count; i++)
			{
				if (i < offset) rr[0] = ExtConvert.ToString(-pTerreno[i - 1].x);
				else rr[0] = ExtConvert.ToString(pTerreno[i - 1].x);
				rr[1] = ExtConvert.ToString(pTerreno[i - 1].y);
				dt.Rows.Add(rr);
			}
		}
		/// <summary>
		/// Only the Qt column is written back. Each row's height replaces the z of the matching
		/// stored point, and only when the row count equals the stored point count. The Prog column
		/// is read but never moves a point.
		/// </summary>
		public void saveData(DataTable dt)
		{
			point3D O = getPuntoAsse();
			List<point2D> pTerreno = new List<point2D>();
			coords = loadCoords();
			for (int i = 1; i <= dt.Rows.Count; i++)
			{
				string x = (string)dt.Rows[i - 1][0];
				string y = (string)dt.Rows[i - 1][1];
				point2D p = new point2D(ExtConvert.ToDouble(x), ExtConvert.ToDouble(y));
				pTerreno.Add(p);
			}
			if (coords != null && coords.Length == pTerreno.Count)
			{
				for (int i = 1; i <= pTerreno.Count; i++) coords[i - 1].z = pTerreno[i - 1].y;
			}
			saveCoords(coords);
		}
		/// <summary>
		/// Resolves Link once and caches the result in elem. A later Link change is not seen until
		/// elem is reassigned, as draw does.
		/// </summary>
		public zenlelixObject getElemento()
		{
			if (elem == null) elem = zenlelixObjectLink.getZenlelixObject(component, Link);
			return elem;
		}
		public void setLink(string Link, string LinkPos)
		{
			this.Link = Link;
			this.LinkPos = LinkPos;

		}
		/// <summary>
		/// Axis point at Progressiva for three element types. Returns null for an unresolved link
		/// or any other type.
		/// </summary>
		public point3D getPuntoAsse()
		{
			zenlelixObject o = getElemento();
			if (o == null) return null;
			else if ((o.zenlelixType() == 192) || (o.zenlelixType() == 127) || (o.zenlelixType() == 115))
			{
				zenlelixEMTrasporto em = (zenlelixEMTrasporto)o;
				point3D P = zenlelixRappresentazioneMultiLinea.getPointByProg(em, Progressiva, true);
				return P;
			}
			return null;
		}
		/// <summary>
		/// Samples 2N+1 terrain points on the perpendicular through 1-based vertex v. The reference
		/// segment runs from vertex v to v+1, or from v-1 to v when v is the last vertex, so v must
		/// be at least 1, and at least 2 when it is the last. Offsets step by delta = Lm / N: N = 2
		/// and Lm = 10 give -10, -5, 0, 5, 10. Also sets fields r and s for getModelPoint.
		/// </summary>
		public point3D[] getModelloTerreno(int v, int N, double Lm)
		{
			if (territorio == null) territorio = component.getTerritorio();
			double dx = 0, dy = 0;
			point3D[] mTerreno = new point3D[2 * N + 1];
			double delta = Lm / N;
			elem = getElemento();
			point3D[] pp = elem.loadCoords();
			if (pp == null) return null;
			foreach (point3D p in pp) { p.x += dx; p.y += dy; }
			if (v < pp.Length)
			{
				r = new retta(pp[v - 1], pp[v], true);
				s = new retta(false);
				s.rettaPerp(r.x1, r.y1, r);
			}
			else
			{
				r = new retta(pp[v - 2], pp[v - 1], true);
				s = new retta(false);
				s.rettaPerp(r.x2, r.y2, r);
			}
			for (int i = 1; i <= 2 * N + 1; i++)
			{
				// This local s holds the offset; getModelPoint still reads the field s, the
				// perpendicular set above.
				double s = 0;
				if (i <= N) s = -delta * (N - (i - 1));
				else if (i > N + 1) s = delta * (i - (N + 1));
				point3D p = getModelPoint(s);
				// Points without an intersection stay null in the array.
				if (p != null) mTerreno[i - 1] = new point3D(p.x, p.y, territorio.getZ(p.x, p.y, uSdM.m, false));
			}
			return mTerreno;
		}

		/// <summary>
		/// Samples 2N+1 terrain points on the perpendicular to the element's tangent at prog. Only
		/// elements whose runtime class is zenlelixStrada, zenlelixCanale or
		/// zenlelixCollettoreScarico are handled. For others, or when no tangent is found, returns
		/// null. Sets the field s but not r.
		/// </summary>
		public point3D[] getModelloTerreno(double prog, int N, double Lm)
		{
			if (territorio == null) territorio = component.getTerritorio();
			point3D[] mTerreno = null;
			double delta = Lm / N;
			elem = getElemento();
			if (elem.GetType().Name.Equals("zenlelixStrada") || elem.GetType().Name.Equals("zenlelixCanale") || elem.GetType().Name.Equals("zenlelixCollettoreScarico"))
			{
				zenlelixEMTrasporto em = (zenlelixEMTrasporto)elem;
				em.coords = em.loadCoords();
				retta t = zenlelixRappresentazioneMultiLinea.getTangenteByProg(em, prog, true);
				if (t != null)
				{
					mTerreno = new point3D[2 * N + 1];
					point3D P = zenlelixRappresentazioneMultiLinea.getPointByProg(em, prog, true);
					s = new retta(false);
					s.rettaPerp(P.x, P.y, t);
					for (int i = 1; i <= 2 * N + 1; i++)
					{
						double s = 0;
						if (i <= N) s = -delta * (N - (i - 1));
						else if (i > N + 1) s = delta * (i - (N + 1));
						retta r = new retta(false);
						r.rettaParall(t, s);
						// this.s is named explicitly because the loop's local s holds the offset.
						point3D p = r.interseca2(this.s);
						if (p != null) mTerreno[i - 1] = new point3D(p.x, p.y, territorio.getZ(p.x, p.y, uSdM.m, false));
					}
				}
			}
			return mTerreno;
		}

		/// <summary>
		/// Returns the ground line as (signed offset, height), multiplying by 100 on each axis
		/// requested in cm, and keeps it in the field pTerreno. With fewer than two stored points
		/// it samples the terrain afresh at Progressiva and uses the nominal offsets. Otherwise it
		/// keeps the stored plan positions but reads each height from the terrain again, not from
		/// the stored z.
		/// </summary>
		public point2D[] getProfiloTerreno(uSdM_L ux, uSdM_L uz)
		{
			double fx = 1;
			double fz = 1;
			if (ux == uSdM_L.cm) fx = 100;
			if (uz == uSdM_L.cm) fz = 100;
			coords = loadCoords();
			if (coords == null || coords.Length == 1)
			{
				mTerreno = getModelloTerreno(Progressiva, N, Larghezza / 2);
				if (Object.Equals(mTerreno, null)) return null;
				pTerreno = new point2D[mTerreno.Length];
				// Same spacing as delta in getModelloTerreno, so each x matches its sampled point:
				// Larghezza 20 and N 2 give steps of 5.
				double d = Larghezza / (2 * N);
				for (int i = 1; i <= pTerreno.Length; i++)
				{
					double x = 0;
					if (i <= N) x = -d * (N - (i - 1));
					else if (i > N + 1) x = d * (i - (N + 1));
					pTerreno[i - 1] = new point2D(x * fx, mTerreno[i - 1].z * fz);
				}
			}
			else
			{
				checkTerritorio();
				int offset = 0;
				if (ux == uSdM_L.cm)
				{
					// Scales the loaded points in place so distances come out in cm; the stored
					// coords are not saved here.
					foreach (point3D p in coords) { p.x *= 100; p.y *= 100; }
				}
				// The middle stored point is taken as the axis: index 2 of five points. The point
				// at distance 0 sets offset, and every point before it is made negative.
				point3D O = coords[coords.Length / 2];
				pTerreno = new point2D[coords.Length];
				uSdM U = uSdM.m;
				if (ux == uSdM_L.cm) U = uSdM.cm;
				for (int i = 1; i <= coords.Length; i++)
				{
					double d = Math.Round(geometry.calcDist(O, coords[i - 1]), 2);
					if (d == 0) offset = i;
					double z = territorio.getZ(coords[i - 1].x, coords[i - 1].y, U, false);
					if (uz == uSdM_L.cm) z *= 100;
					pTerreno[i - 1] = new point2D(d, z);
				}
				if (offset > 0)
				{
					for (int i = 1; i < offset; i++) pTerreno[i - 1].x *= -1;
				}
			}
			return pTerreno;
		}

		/// <summary>
		/// When profilo is set and component.getDataCount for this type is at most 1, navigation
		/// reuses the first section and moves its Progressiva to the next pic rather than switching
		/// objects. Otherwise the base order applies. getPrevious, getFirst and getLast follow the
		/// same pattern.
		/// </summary>
		public override zenlelixObject getNext()
		{
			if (profilo != null)
			{
				if (component.getDataCount(zenlelixType()) <= 1)
				{
					zenlelixProfilo.dataPic pic = profilo.getNextPic(Progressiva);
					if (pic != null)
					{
						zenlelixSezioneTracciato st = (zenlelixSezioneTracciato)component.getObject(484, 1);
						if (!Object.Equals(st, null))
						{
							// This writes the stored Progressiva of that object, not of a copy.
							st.Progressiva = pic.Progressiva;
							return st;
						}
					}
				}
			}
			return base.getNext();
		}
		public override zenlelixObject getPrevious()
		{
			if (profilo != null)
			{
				if (component.getDataCount(zenlelixType()) <= 1)
				{
					zenlelixProfilo.dataPic pic = profilo.getPreviousPic(Progressiva);
					if (pic != null)
					{
						zenlelixSezioneTracciato st = (zenlelixSezioneTracciato)component.getObject(484, 1);
						if (!Object.Equals(st, null))
						{
							st.Progressiva = pic.Progressiva;
							return st;
						}
					}
				}
			}
			return base.getPrevious();
		}
		public override zenlelixObject getFirst()
		{
			if (profilo != null)
			{
				if (component.getDataCount(zenlelixType()) <= 1)
				{
					zenlelixProfilo.dataPic pic = profilo.getFirstPic(Progressiva);
					if (pic != null)
					{
						zenlelixSezioneTracciato st = (zenlelixSezioneTracciato)component.getObject(484, 1);
						if (!Object.Equals(st, null))
						{
							st.Progressiva = pic.Progressiva;
							return st;
						}
					}
				}
			}
			return base.getFirst();
		}
		public override zenlelixObject getLast()
		{
			if (profilo != null)
			{
				if (component.getDataCount(zenlelixType()) <= 1)
				{
					zenlelixProfilo.dataPic pic = profilo.getLastPic(Progressiva);
					if (pic != null)
					{
						zenlelixSezioneTracciato st = (zenlelixSezioneTracciato)component.getObject(484, 1);
						if (!Object.Equals(st, null))
						{
							st.Progressiva = pic.Progressiva;
							return st;
						}
					}
				}
			}
			return base.getLast();
		}
		public void calcolaAree()
		{
		}
		#region properties

		[Browsable(false)]
		public string LinkProfilo
		{
			get
			{
				return getVarS("LinkProfilo");
			}
		}
		[Browsable(false)]
		public string LinkPos
		{
			get
			{
				return getVarS("LinkPos");
			}
			set
			{
				setVar("LinkPos", value);
			}
		}
		[Browsable(false)]
		public string LinkET
		{
			get
			{
				return getVarS("LinkET");
			}
			set
			{
				setVar("LinkET", value);
			}
		}
		[DescriptionAttribute("Progressiva rispetto al tracciato")]
		[CategoryAttribute("A) Generale"), TypeConverterAttribute(typeof(selneNorDoubleConverter))]
		public double Progressiva
		{
			get
			{
				return getVarD("Progressiva");
			}
			set
			{
				setVar("Progressiva", value);
			}
		}
		[DisplayName("Quota terreno"), DescriptionAttribute("Quota del terreno in asse")]
		[CategoryAttribute("A) Generale"), TypeConverterAttribute(typeof(selneNorDoubleConverter))]
		public double QuotaTer
		{
			get
			{
				return getVarD("QuotaTer");
			}
		}
		[DisplayName("Quota progetto"), DescriptionAttribute("Quota del progetto in asse")]
		[CategoryAttribute("A) Generale"), TypeConverterAttribute(typeof(selneNorDoubleConverter))]
		public double QuotaPrg
		{
			get
			{
				return getVarD("QuotaPrg");
			}
		}
		[DisplayName("Sezione tipo"), DescriptionAttribute("Sezione tipo")]
		[CategoryAttribute("A) Generale")]
		[EditorAttribute(typeof(pellelixFindObjectEditor), typeof(UITypeEditor))]
		public string SezioneTipo
		{
			get
			{
				return getVarS("SezioneTipo");
			}
			set
			{
				setVar("SezioneTipo", value);
			}
		}
		[DescriptionAttribute("Scala distanze")]
		[CategoryAttribute("A) Generale")]
		public double Scala
		{
			// A stored 0 is replaced by 200 and written back, so reading the scale can save the
			// default.
			get
			{
				double sl = getVarD("Scala");
				if (sl == 0) setVar("Scala", 200);
				return getVarD("Scala");
			}
			set
			{
				setVar("Scala", value);
			}
		}
		[DescriptionAttribute("Fondamentale")]
		[CategoryAttribute("A) Generale")]
		public double Fondamentale
		{
			get
			{
				return getVarD("Fondamentale");
			}
			set
			{
				setVar("Fondamentale", value);
			}
		}
		[DescriptionAttribute("Larghezza della fascia trasversale")]
		[CategoryAttribute("A) Generale")]
		public double Larghezza
		{
			get
			{
				return getVarD("Larghezza");
			}
			set
			{
				setVar("Larghezza", value);
			}
		}
		[SdMAttribute(uSdM.mc, uSdM.mc)]
		[DescriptionAttribute("Area di scavo")]
		[CategoryAttribute("A) Generale")]
		[TypeConverterAttribute(typeof(selneNorDoubleConverter))]
		public double AreaScavo
		{
			get
			{
				return getVarD("AreaScavo");
			}
		}
		[SdMAttribute(uSdM.mc, uSdM.mc)]
		[DescriptionAttribute("Area di riporto")]
		[CategoryAttribute("A) Generale")]
		[TypeConverterAttribute(typeof(selneNorDoubleConverter))]
		public double AreaRiporto
		{
			get
			{
				return getVarD("AreaRiporto");
			}
		}

		#endregion

		#region drawings

		/// <summary>
		/// Draws on its own layer and restores the previous layer on both exits. Reloads the
		/// terrain object and re-resolves elem from Link on every call. It then draws only for
		/// Progressiva &gt;= 0 and the four element types: plan in drawmode 0, section in drawmode
		/// 3.
		/// </summary>
		public override void draw(zenlelixDrawMode mode)
		{
			zenlelixObject o = component.getDrawObject(mode.cadView);
			string lay = this.getLayerName(mode);
			mode.cadView.addLayer(lay, zenlelixColor.foreground, 0, true);
			string curLayer = mode.cadView.changeLayer(lay);
			
			territorio = (zenlelixTerritorio)component.getObject(113, 1);
			double sx = 0, sy = 0;
			elem = zenlelixObjectLink.getZenlelixObject(component, Link);
			if (elem == null) { mode.cadView.changeLayer(curLayer); return; }
			if (Progressiva >= 0 && ((elem.zenlelixType() == 192) || (elem.zenlelixType() == 127)
				|| (elem.zenlelixType() == 124) || (elem.zenlelixType() == 115)))
			{ 
				// A non-empty LinkPos overrides v and must parse as an integer.
				if (!string.IsNullOrEmpty(LinkPos)) v = Convert.ToInt16(LinkPos);
				zenlelixEMTrasporto em = (zenlelixEMTrasporto)elem;
				em.coords = elem.loadCoords();
				pto = zenlelixRappresentazioneMultiLinea.getPointByProg(em, Progressiva, false);
				qto = new point3D(pto.x, pto.y, territorio.getZ(pto.x, pto.y, uSdM.m, false));
				// pto.z becomes the terrain height minus the value getZByProg returns at
				// Progressiva.
				pto.z = qto.z - zenlelixRappresentazioneMultiLinea.getZByProg(em, Progressiva, false);
				if (mode.drawmode == 0) drawPianta(mode);
				else if (mode.drawmode == 3) drawSezione(mode);
			}
            mode.cadView.changeLayer(curLayer);
        }
		/// <summary>
		/// Plan view: a polyline through the stored points in the style's plan colour (foreground
		/// without a style), with the name at the first point. Draws nothing when no coords are
		/// stored.
		/// </summary>
		private void drawPianta(zenlelixDrawMode mode)
		{
			zenlelixColor col = zenlelixColor.foreground;
			zenlelixStile p = component.getStile(this.Stile);
			double h = 1;
			if (p != null)
			{
				col = p.ColoreLineaPianta;
			}
			coords = loadCoords();
			if (!object.Equals(coords, null))
			{
				mode.cadView.setColor(col);
				mode.cadView.setTooltip(getTooltip(mode));
				mode.cadView.setLink(getLink());
				mode.cadView.polyline3DStart(col, "", coords.Length);
				foreach (point3D p1 in coords) mode.cadView.polyline3DAdd(p1.x, p1.y, p1.z);
				mode.cadView.polyline3DEnd(false);
				mode.cadView.addText(coords[0].x, coords[0].y, Nome, h);
				mode.cadView.setColor(zenlelixColor.foreground);
			}
		}
		/// <summary>
		/// Order matters. drawTerreno sets pTerreno, whose span sizes the title block (-10 to 10
		/// gives 20) and which drawProgetto passes on. The span falls back to 20 when no profile
		/// exists, and a zero Larghezza is replaced by 20 and saved.
		/// </summary>
		private void drawSezione(zenlelixDrawMode mode)
		{
			if (Larghezza == 0) Larghezza = 20;
			drawTerreno(mode);
			double SezL = 20;
			if (pTerreno != null) SezL = pTerreno[pTerreno.Length - 1].x - pTerreno[0].x;
			drawCartiglio(mode, SezL);
			drawProgetto(mode);
			drawSezioneScavo(mode);
		}
		/// <summary>
		/// Draws the ground line and a vertical from section y 0 (Fondamentale) to each point
		/// except index N + 1, which assumes the 2N+1 sampled layout. It then fills the title
		/// block: offsets in row 1 and heights in row 3, rotated 90 degrees, and the gap between
		/// neighbours in row 2 at their midpoint, such as 5.00 between -10 and -5.
		/// </summary>
		public void drawTerreno(zenlelixDrawMode mode)
		{
			pTerreno = getProfiloTerreno(uSdM_L.m, uSdM_L.m);
			if (pTerreno == null) return;
			IPellelixCADView view = mode.cadView;
			view.setColor(zenlelixColor.green);
			view.setLink(zenlelixType(), 1);
			view.polyline3DStart(zenlelixColor.green, "VUOTO", pTerreno.Length);
			for (int i = 1; i <= pTerreno.Length; i++) view.polyline3DAdd(SezX(pTerreno[i - 1].x), SezY(pTerreno[i - 1].y), 0);
			view.polyline3DEnd(false);
			view.setColor(zenlelixColor.foreground);
			for (int i = 1; i <= pTerreno.Length; i++)
				if (i != N + 1) view.addLine(SezX(pTerreno[i - 1].x), 0, SezX(pTerreno[i - 1].x), SezY(pTerreno[i - 1].y));
			view.setRotation(90);
			for (int i = 1; i <= pTerreno.Length; i++)
			{
				view.addText(SezX(pTerreno[i - 1].x), -hCrt * 1 + hCar, pTerreno[i - 1].x.ToString("0.00"), hCar);
				view.addText(SezX(pTerreno[i - 1].x), -hCrt * 3 + hCar, pTerreno[i - 1].y.ToString("0.00"), hCar);
				if (i < pTerreno.Length)
				{
					view.addLine(SezX(pTerreno[i - 1].x), -hCrt * 2, SezX(pTerreno[i - 1].x), -hCrt * 1);
					view.addLine(SezX(pTerreno[i].x), -hCrt * 2, SezX(pTerreno[i].x), -hCrt * 1);
				}
			}
			view.setRotation(0);
			for (int i = 1; i <= pTerreno.Length; i++)
				if (i < pTerreno.Length) view.addText(SezX((pTerreno[i - 1].x + pTerreno[i].x) / 2), -hCrt * 1.5 - hCar, (pTerreno[i].x - pTerreno[i - 1].x).ToString("0.00"), hCar);
		}
		/// <summary>
		/// The title block spans the section width plus LIniCrt on each side: SezL 20 at scale 200
		/// gives SezX(10) = 5, so x runs from -10 to 10 and y from -HCrt to 0, split into four rows
		/// of hCrt. Row labels sit in the left margin. Header lines above y 0 stack at odd
		/// multiples of hCar, and the two areas are right-aligned at the right edge.
		/// </summary>
		public void drawCartiglio(zenlelixDrawMode mode, double SezL)
		{
			IPellelixCADView view = mode.cadView;
			view.setLink(zenlelixType(), 1);
			view.addRectangle(zenlelixColor.foreground, "VUOTO", -SezX(SezL / 2) - LIniCrt, -HCrt, 2 * LIniCrt + SezX(SezL), HCrt);
			view.addLine(-SezX(SezL / 2) - LIniCrt, -hCrt * 1, SezX(SezL / 2) + LIniCrt, -hCrt * 1);
			view.addLine(-SezX(SezL / 2) - LIniCrt, -hCrt * 2, SezX(SezL / 2) + LIniCrt, -hCrt * 2);
			view.addLine(-SezX(SezL / 2) - LIniCrt, -hCrt * 3, SezX(SezL / 2) + LIniCrt, -hCrt * 3);

			view.addText(-SezX(SezL / 2) - LIniCrt, -hCrt * 1 + hCar, "PROGRESSIVE", hCar);
			view.addText(-SezX(SezL / 2) - LIniCrt, -hCrt * 2 + hCar, "DISTANZE", hCar);
			view.addText(-SezX(SezL / 2) - LIniCrt, -hCrt * 3 + hCar, "QUOTE TERRENO", hCar);
			view.addText(-SezX(SezL / 2) - LIniCrt, -hCrt * 4 + hCar, "QUOTE PROGETTO", hCar);
			string s = "";
			view.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
			s = "FONDAMENTALE " + Fondamentale.ToString("0.00");
			view.addText(-SezX(SezL / 2) - LIniCrt, hCar * 1, s, hCar);

			s = "SCALA 1/" + Scala.ToString("#.##");
			view.addText(-SezX(SezL / 2) - LIniCrt, hCar * 3, s, hCar);
			view.addText(-SezX(SezL / 2) - LIniCrt, hCar * 5, "PROGRESSIVA: " + ExtConvert.ToString(Progressiva), hCar);
			view.addText(-SezX(SezL / 2) - LIniCrt, hCar * 7, "SEZIONE: " + Nome, hCar);
			view.setTextJustify(HTextJustifyStyle.right, VTextJustifyStyle.def);
			view.addText(SezX(SezL / 2) + LIniCrt, hCar * 3 + hCar, "AREA SCAVO: " + ExtConvert.ToString(AreaScavo), hCar);
			view.addText(SezX(SezL / 2) + LIniCrt, hCar * 1 + hCar, "AREA RIPORTO: " + ExtConvert.ToString(AreaRiporto), hCar);
			view.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
		}
		/// <summary>
		/// Needs elem already set, as draw does. For the four element types, this section is set on
		/// the element, which then draws its own design section at the getChildRif origin and
		/// design height. The element returns points whose heights are written in row 4.
		/// </summary>
		public void drawProgetto(zenlelixDrawMode mode)
		{
			point3D[] a = null;
			if ((elem.zenlelixType() == 192) || 
				(elem.zenlelixType() == 127)
				|| (elem.zenlelixType() == 124) || 
				(elem.zenlelixType() == 115))
			{
				zenlelixEMTrasporto em = (zenlelixEMTrasporto)elem;
				zenlelixRifInfo ri = getChildRif();	
				em.sezioneTracciato = this;
				a = em.drawSezione(mode, ri, Progressiva, em.getQuotaProgetto(Progressiva), pTerreno);
			}
			if (a != null)
			{
				IPellelixCADView view = mode.cadView;
				view.setRotation(90);
				for (int i = 1; i <= a.Length; i++) view.addText(SezX(a[i - 1].x), -hCrt * 4 + hCar, a[i - 1].y.ToString("0.00"), hCar);
				view.setRotation(0);
			}
		}
		/// <summary>
		/// elem must be a zenlelixEMTIInterrato or null, since the explicit cast throws otherwise.
		/// </summary>
		public void drawSezioneScavo(zenlelixDrawMode mode)
		{
			zenlelixEMTIInterrato em = (zenlelixEMTIInterrato)elem;
			if (_sezScavo == null && em != null)
			{
				// Picks the vertex nearest Progressiva: with the previous vertex at 100 and the
				// next at 150, Progressiva 120 picks the previous one. This runs only while
				// _sezScavo is unset, so a later move of Progressiva keeps the first result.
				int i = zenlelixRappresentazioneMultiLinea.getPreviousVertexByProg(em, Progressiva, false);
				if (i > 0 && i < zenlelixRappresentazioneMultiLinea.getNumVertex(em))
				{
					int j = i + 1;
					double p1 = zenlelixRappresentazioneMultiLinea.getProg(em, i, false);
					double p2 = zenlelixRappresentazioneMultiLinea.getProg(em, j, false);
					if (Math.Abs(Progressiva - p1) < Math.Abs(Progressiva - p2)) v = i;
					else v = j;
					_sezScavo = em.getSezioneScavo(v);
				}
			}
			if (_sezScavo != null)
			{
				if (object.Equals(em.TipologiaScavo, null)) return;
				zenlelixTipologia t = em.getTipologia();
				double hTer = em.getQuotaTerreno(Progressiva);
				double hPrj = em.getQuotaProgetto(Progressiva);
				double Hs = t.Forma2D.getAltezza(uSdM_L.m);
				double Es = t.Forma2D.getSpessore(uSdM_L.m);
				double Hp = 0;
				// Hp comes from Forma2D. It is the height alone for Circolare or Ovoidale, the
				// height plus twice the thickness for Scatolare, and the height plus one thickness
				// for Rettangolare or Trapezia; any other Tipo leaves 0.
				if (t.Forma2D.Tipo.StartsWith("Circolare") || t.Forma2D.Tipo.StartsWith("Ovoidale")) Hp = Hs;		
				else if (t.Forma2D.Tipo.StartsWith("Scatolare")) Hp = Hs + 2 * Es;
				else if (t.Forma2D.Tipo.StartsWith("Rettangolare")) Hp = Hs + Es;
				else if (em.getTipologia().Forma2D.Tipo.StartsWith("Trapezia")) Hp = Hs + Es;
				double Eb = 0;
				double hs = 0;
				double Hf = hPrj;

				// Depth of the ground above the design height, times 100. Nothing is drawn when
				// the design height exceeds the ground by more than 0.5 of these units.
				double qIni = (hTer - Hf) * 100;
				if (qIni < -0.5) return;
				zenlelixTipo tt = component.getTipo("Sezioni scavo", em.TipologiaScavo);
				if (tt == null) return;
				double Bo = tt.getParameter("Bo");
				double beta = tt.getParameter("beta");
				double sp_usura = tt.getParameter("sp_usura");
				double sp_binder = tt.getParameter("sp_binder");
				double sp_base = tt.getParameter("sp_base");
				double sp_misto = tt.getParameter("sp_misto");
				double sp_fondazione = tt.getParameter("sp_fondazione");
				double sp_ricoprimento = tt.getParameter("sp_ricoprimento");
				double sp_posa = tt.getParameter("sp_posa");
				// Layer thicknesses are in the units of qIni; each is divided by 100 when added to
				// yy. Hr is the depth left after the layers above it, and Hi is the full trench
				// height. For example, depth 200, layers 50, sp_posa 10 and Hp 0.5 give Hr 150 and
				// Hi = 10 + 50 + 150 + 50 = 260.
				double Hpav = sp_ricoprimento + sp_fondazione + sp_misto + sp_base + sp_binder + sp_usura;
				double Hr = (hTer - Hf) * 100 - Hpav;
				double Hi = sp_posa + Hp * 100 + Hr + Hpav;
				// Ei is the horizontal run of each side wall over height Hi at angle beta in
				// degrees; beta 45 gives Ei = Hi.
				double Ei = Hi * Math.Tan(beta * Math.PI / 180);
				double E = 0;
				double yy = 0;
				double Bt = Bo + 2 * Ei;
				// The bottom sits sp_posa / 100 below 0, since Eb is 0. Bo and Ei are then divided
				// by 100 to match.
				double yy0 = Eb - sp_posa / 100;
				double sx = 0, sy = 0;
				double d = 100 / Scala;
				double y = yy0;
				yy = y;
				Bo /= 100;
				Ei /= 100;
				// Each layer raises yy by its thickness / 100 and draws a horizontal line widened
				// on each side by E = (yy - y) tan beta. At beta 45, 0.5 above the bottom and Bo
				// 0.8, the line spans -0.9 to 0.9. Layers of zero thickness, and a non-positive
				// Hr, are skipped.
				if (sp_posa > 0)
				{
					yy += (sp_posa / 100);
					E = (yy - y) * Math.Tan(beta * Math.PI / 180);
					mode.cadView.setTooltip("Strato di posa " + sp_posa.ToString("#") + "cm");
					mode.cadView.addLine(SezX(-Bo / 2 - E), SezY(yy), SezX(-Bo / 2 + Bo + E), SezY(yy));
				}
				yy += Hp;
				E = (yy - y) * Math.Tan(beta * Math.PI / 180);
				mode.cadView.setTooltip("Filo superiore progetto");
				mode.cadView.addLine(SezX(-Bo / 2 - E), SezY(yy), SezX(-Bo / 2 + Bo + E), SezY(yy));
				if (sp_ricoprimento > 0)
				{
					yy += (sp_ricoprimento / 100);
					E = (yy - y) * Math.Tan(beta * Math.PI / 180);
					mode.cadView.setTooltip("Strato di ricoprimento " + sp_ricoprimento.ToString("#") + "cm");
					mode.cadView.addLine(SezX(-Bo / 2 - E), SezY(yy), SezX(-Bo / 2 + Bo + E), SezY(yy));
				}
				if (Hr > 0)
				{
					yy += Hr / 100;
					E = (yy - y) * Math.Tan(beta * Math.PI / 180);
					mode.cadView.setTooltip("Strato di rinterro " + Hr.ToString("#") + "cm");
					mode.cadView.addLine(SezX(-Bo / 2 - E), SezY(yy), SezX(-Bo / 2 + Bo + E), SezY(yy));
				}
				if (sp_fondazione > 0)
				{
					yy += (sp_fondazione / 100);
					E = (yy - y) * Math.Tan(beta * Math.PI / 180);
					mode.cadView.setTooltip("Strato di fondazione " + sp_fondazione.ToString("#") + "cm");
					mode.cadView.addLine(SezX(-Bo / 2 - E), SezY(yy), SezX(-Bo / 2 + Bo + E), SezY(yy));
				}
				if (sp_misto > 0)
				{
					yy += (sp_misto / 100);
					E = (yy - y) * Math.Tan(beta * Math.PI / 180);
					mode.cadView.setTooltip("Strato di misto " + sp_misto.ToString("#") + "cm");
					mode.cadView.addLine(SezX(-Bo / 2 - E), SezY(yy), SezX(-Bo / 2 + Bo + E), SezY(yy));
				}
				if (sp_base > 0)
				{
					yy += (sp_base / 100);
					E = (yy - y) * Math.Tan(beta * Math.PI / 180);
					mode.cadView.setTooltip("Strato di base " + sp_base.ToString("#") + "cm");
					mode.cadView.addLine(SezX(-Bo / 2 - E), SezY(yy), SezX(-Bo / 2 + Bo + E), SezY(yy));
				}
				if (sp_binder > 0)
				{
					yy += (sp_binder / 100);
					E = (yy - y) * Math.Tan(beta * Math.PI / 180);
					mode.cadView.setTooltip("Strato di binder " + sp_binder.ToString("#") + "cm");
					mode.cadView.addLine(SezX(-Bo / 2 - E), SezY(yy), SezX(-Bo / 2 + Bo + E), SezY(yy));
				}
				if (sp_usura > 0)
				{
					yy += (sp_usura / 100);
					E = (yy - y) * Math.Tan(beta * Math.PI / 180);
					mode.cadView.setTooltip("Strato di usura " + sp_usura.ToString("#") + "cm");
					mode.cadView.addLine(SezX(-Bo / 2 - E), SezY(yy), SezX(-Bo / 2 + Bo + E), SezY(yy));
				}


				// Draws the bottom line of width Bo at y, then two walls that rise Hi / 100 and
				// spread Ei outwards from each bottom corner.
				sx = -Bo / 2;
				sy = y;
				mode.cadView.setLink(em.zenlelixType(), em.ID);
				mode.cadView.setTooltip("Fondo scavo a quota: " + sy.ToString("#.00"));
				mode.cadView.addLine(SezX(sx), SezY(sy), SezX(sx + Bo), SezY(sy));

				mode.cadView.setLink(em.zenlelixType(), em.ID);
				mode.cadView.setTooltip("Tipo scavo: " + em.TipologiaScavo);
				mode.cadView.addLine(SezX(sx), SezY(sy), SezX(sx - Ei), SezY(sy + Hi / 100));
				mode.cadView.setLink(em.zenlelixType(), em.ID);
				mode.cadView.setTooltip("Tipo scavo: " + em.TipologiaScavo);
				mode.cadView.addLine(SezX(sx + Bo), SezY(sy), SezX(sx + Bo + Ei), SezY(sy + Hi / 100));

			}
		}
		#endregion
	}
}
