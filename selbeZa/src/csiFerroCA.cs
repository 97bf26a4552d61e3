/*
 * Models a bar element with a diameter, a count, a polyline shape and anchorage tails, keeping
 * every property as a named variable through the inherited getVar/setVar store. draw picks the
 * output by draw mode: a flat block polyline, one extruded solid per segment, or a schedule view.
 * In the schedule view makeCoordsFerro rebuilds the points from the "ro;teta" strings in Len0,
 * Ancoraggio1 and Ancoraggio2, and drawFerro then plots and labels them. getCommands publishes
 * editing commands keyed by title, and ExecuteAction maps an action number back to its title to
 * apply the edit. The static lists, factors and the last schedule origin are shared by every
 * instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa {
	public class csiFerroCA:csiElement {

		/// <summary>
		/// Index of the segment's start point read by getShape3D, which uses coords[curPoint] and
		/// coords[curPoint + 1]; draw sets it before each call in 3D mode, so it must stay below
		/// coords.Length - 1.
		/// </summary>
		public int curPoint = 0;

		#region frazione

		#region public static
		/// <summary>
		/// Choices the converter offers for Tipo; the Tipo getter falls back to element [0], so the
		/// array must not be empty. draw also handles "diritto verticale", which only exists here
		/// once setTipoFerri supplies it.
		/// </summary>
		public static string[] _ListofTipo = new string[] { "diritto orizzontale" };
		/// <summary>
		/// While null or empty, the Posizione getter returns the stored text without checking it
		/// against a list.
		/// </summary>
		public static string[] _ListofPosizioni=null;
		/// <summary>
		/// Value setDefault writes into Link for each new element.
		/// </summary>
		public static string _DefaultLink = "";
		/// <summary>
		/// Prefix setDefault passes to getNextName when it builds a default name.
		/// </summary>
		public static string _RadixName = "Pos";
		/// <summary>
		/// Text height for segment lengths and labels; drawFerro also uses it as the width of one
		/// character when centring a length.
		/// </summary>
		public static double _hCar = 7.5;
		/// <summary>
		/// Anchorage factor: the diameter commands set Lanc = _dAnc * Diametro / 10, so a 16 mm bar
		/// gets 15 * 16 / 10 = 24.
		/// </summary>
		public static double _dAnc = 15.0;
		/// <summary>
		/// Shared by every instance: drawFerro stores its last origin here and draw's schedule
		/// branch reuses it, so before any drawFerro call it is null and no dimensions are drawn.
		/// </summary>
		public static point3D _orgDistinta=null;
		#endregion
		#endregion

		#region costructors
		public csiFerroCA(csiComponent component)
			: base(component, 0) {
		}
		public csiFerroCA(csiComponent component, int index)
			: base(component, index) {
		}
		/// <summary>
		/// With bInit false the caller is left to call init itself.
		/// </summary>
		public csiFerroCA(csiComponent component, int index, bool bInit)
			: base(component, index) {
			if (bInit == true) init();
		}
		#endregion

		#region object inherited
		public override void init() {
			base.init();

		}
		#endregion
		#region base inherited
		/// <summary>
		/// Defaults come from the component's template object for this type; the zero checks below
		/// only fill values the template left at 0.
		/// </summary>
		public override void setDefault() {
			base.setDefault();

			//alimento l'oggetto con i valori di base nel componente
			copyFrom(component.getObject(csiType()));
			
			// valori di default ausiliari
			if (Qta == 0) Qta = 1;
			if (Diametro == 0) Diametro = 16;

			// il numero deferro lo prelevo dal nome
			string nom = component.getNextName(csiType(), _RadixName);
			// An empty generated name leaves whatever name the template copy gave.
			if (nom.Equals("") == false) Nome = nom;

			Link = _DefaultLink;
		}
		#endregion
		#region virtual methods
		public override string objectName() {
			return "FerroCA";
		}
		public override string objectListName() {
			return "Ferri";
		}
		public override int csiType() {
			return csiObject.otFerroCA;
		}
		public override int getIcon(int mode) {
			return 1042;
		}
		/// <summary>
		/// The cast throws InvalidCastException when csiObj is not a csiFerroCA. Only Tipo, Link,
		/// Posizione, Diametro and Qta are copied here; Len0, Lanc, the anchorages and Xo/Yo are
		/// not.
		/// </summary>
		public override void copyFrom(csiObject csiObj) {
			base.copyFrom(csiObj);
			csiFerroCA oldObj = (csiFerroCA)csiObj;
			
			Tipo = oldObj.Tipo;
			Link = oldObj.Link;
			Posizione = oldObj.Posizione;
			Diametro = oldObj.Diametro;
			Qta = oldObj.Qta;
		}
		/// <summary>
		/// Drops everything up to the first dot of the name, so "A.Pos3" with 2 bars of 16 gives
		/// "Ferro Pos3(2f16)" and a second line such as "L=350 cm".
		/// </summary>
		public override string getTooltip(csiDrawMode mode) {
			string nom = Nome;
			int index = nom.IndexOf('.');
			if (index >= 0) nom = nom.Substring(index + 1);

			string retString = "Ferro " + nom + "(" + Qta.ToString() + "f" + Diametro.ToString() + ")";
			retString += "\r\nL=" + getLunghezza(mode.drawmode).ToString("0.##") + " cm";
			return retString;
		}
		/// <summary>
		/// Adds the coordinate and offset properties to the base list of properties kept out of the
		/// property display.
		/// </summary>
		public override string[] getHideProperties() {
			List<string> retObj = new List<string>(base.getHideProperties());
			retObj.AddRange(new string[] { "X", "Y", "Z", "Xo", "Yo", "rotZ" });
			return retObj.ToArray();
		}
		#endregion

		#region static methods
		/// <summary>
		/// Replaces the list for every instance at once, since the field is static.
		/// </summary>
		public static void setPosizioni(string[] _list) {
			_ListofPosizioni = _list;
		}
		public static void setTipoFerri(string[] _list) {
			_ListofTipo = _list;
		}
		/// <summary>
		/// The row is created, then defaults are applied, then the arguments overwrite the
		/// defaults. An empty Nome takes a new name from radixName rather than _RadixName. sagoma
		/// is stored as-is in Len0 in the "ro;teta" format, and Lanc is not recomputed for the new
		/// diameter.
		/// </summary>
		public static csiFerroCA add(csiComponent component, string link, string Nome, string Posizione, string Tipo, int Qta, int diametro,
			string sagoma, string radixName) {
			csiFerroCA newObj = new csiFerroCA(component);
			newObj.createDataRow();
			newObj.setDefault();
			newObj.Link= link;
			if (Nome.Equals("")) newObj.Nome = component.getNextName(newObj.csiType(), radixName); else newObj.Nome = Nome;
			newObj.Posizione = Posizione;
			newObj.Tipo = Tipo;
			newObj.Qta = Qta;
			newObj.Diametro = diametro;
			newObj.Len0 = sagoma;
			component.addNewObject(newObj);
			return newObj;
		}
		/// <summary>
		/// Questo metodo serve per informare l'utente che è stato verificato un comando
		/// nel caso lo elaborò e lo restituisco aggiornato
		/// </summary>
		public override csiActionCommand checkActionCommand(csiActionCommand ac) {
			// Only edit and create-from-toolbox commands in mode 0 get the grid column list; every
			// other command is returned untouched.
			if (ac.cmd == (int)csiActionCommand._ENUMLibraryAction.objEdit
				|| ac.cmd == (int)csiActionCommand._ENUMLibraryAction.createFromTool) { //ObjectEdit,creatyeFromToolbox
				if (ac.mode == 0) //datagridedit mode
					ac.columns = "Nome;Tipo;Posizione;Diametro;Qta";

			}
			return ac;
		}
		#endregion

		#region miei virtual metods
		/// <summary>
		/// Builds eight commands. Each cmd is the dictionary count plus one, so the numbers follow
		/// the base commands. Titles are the keys, so ExecuteAction can find the title again from
		/// the number, and Dictionary.Add throws if the base already uses one of these titles.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands() {
			Dictionary<string, csiActionCommand> listOfCommands = base.getCommands();
			// The base may return null; a fresh dictionary keeps the Add calls below valid.
			if (Object.Equals(listOfCommands,null)) listOfCommands = new Dictionary<string, csiActionCommand>();

			csiActionCommand ac;
			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			ac.cmd = listOfCommands.Count + 1;
			ac.bRefreshView = false;
			ac.bCADView = true;
			ac.bDataEditView = true;
			ac.bDataListView = true;
			ac.icon = 1073;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Aumenta diametro";
			listOfCommands.Add(ac.title, ac);

			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			ac.cmd = listOfCommands.Count + 1;
			ac.bRefreshView = false;
			ac.bCADView = true;
			ac.bDataEditView = true;
			ac.bDataListView = true;
			ac.icon = 1072;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Diminuisci diametro";
			listOfCommands.Add(ac.title, ac);

			// The four move commands set only the CAD view flag, while the diameter commands also
			// enable the data edit and list views.
			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			ac.cmd = listOfCommands.Count + 1;
			ac.bRefreshView = false;
			ac.bCADView = true;
			ac.icon = 169;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Sposta su";
			listOfCommands.Add(ac.title, ac);

			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			ac.cmd = listOfCommands.Count + 1;
			ac.bRefreshView = false;
			ac.bCADView = true;
			ac.icon = 170;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Sposta giù";
			listOfCommands.Add(ac.title, ac);

			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			ac.cmd = listOfCommands.Count + 1;
			ac.bRefreshView = false;
			ac.bCADView = true;
			ac.icon = 138;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Sposta a destra";
			listOfCommands.Add(ac.title, ac);

			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			ac.cmd = listOfCommands.Count + 1;
			ac.bRefreshView = false;
			ac.bCADView = true;
			ac.icon = 137;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Sposta a sinistra";
			listOfCommands.Add(ac.title, ac);

			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			ac.cmd = listOfCommands.Count + 1;
			ac.bRefreshView = false;
			ac.bCADView = true;
			ac.icon = 1092;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Aumenta lunghezza";
			listOfCommands.Add(ac.title, ac);

			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			ac.cmd = listOfCommands.Count + 1;
			ac.bRefreshView = false;
			ac.bCADView = true;
			ac.icon = 1093;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Diminuisci lunghezza";
			listOfCommands.Add(ac.title, ac);

			return listOfCommands;
		}
		/// <summary>
		/// The base gets first chance. Titles are then matched by substring in a fixed order, so
		/// the "su" test sees every title not caught by the diameter tests. For example "Sposta su"
		/// matches it, while "Sposta giù" falls through to "giù".
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
			if (base.ExecuteAction(sender, action, param1, param2, param3) == true) return true;

			string txt = component.getCommandKey(getCommands(), action);
			if (txt.Contains("Aumenta diametro") == true) {
				// Steps up by 2 only while at most 32, so the largest value is 34; Lanc then
				// follows, e.g. 15 * 34 / 10 = 51.
				if (Diametro <= 32) {
					Diametro = Diametro + 2;
					Lanc = _dAnc * Diametro / 10;
				}
				// The owner named by Link is notified even when the diameter was already at its
				// limit and did not change.
				csiObjectLink.sendUpdateCmd(this, component, Link);
				// Redraw happens only when the sender's runtime type name is exactly "edsCADView";
				// other senders get no redraw.
				if (sender.GetType().Name.Equals("edsCADView") == true)
					redraw(((IEdsCADView)sender).getCsiDrawMode());
				return true;
			} else if (txt.Contains("Diminuisci diametro") == true) {
				// Steps down by 2 only while at least 10, so the smallest value reached is 8.
				if (Diametro >= 10) {
					Diametro = Diametro - 2;
					Lanc = _dAnc * Diametro / 10;
				}
				csiObjectLink.sendUpdateCmd(this, component, Link);
				if (sender.GetType().Name.Equals("edsCADView") == true)
					redraw(((IEdsCADView)sender).getCsiDrawMode());
				return true;
			} else if (txt.Contains("su") == true) {
				// Moves the offset from the owner by 10 units; the move commands do not notify the
				// owner.
				Yo += 10.0;
				if (sender.GetType().Name.Equals("edsCADView") == true)
					redraw(((IEdsCADView)sender).getCsiDrawMode());
				return true;
			} else if (txt.Contains("giù") == true) {
				Yo -= 10.0;
				if (sender.GetType().Name.Equals("edsCADView") == true)
					redraw(((IEdsCADView)sender).getCsiDrawMode());
				return true;
			} else if (txt.Contains("destra") == true) {
				Xo +=10.0;
				if (sender.GetType().Name.Equals("edsCADView") == true)
					redraw(((IEdsCADView)sender).getCsiDrawMode());
				return true;
			} else if (txt.Contains("sinistra") == true) {
				Xo -= 10.0;
				if (sender.GetType().Name.Equals("edsCADView") == true)
					redraw(((IEdsCADView)sender).getCsiDrawMode());
				return true;
			} else if (txt.Contains("Aumenta lunghezza") == true) {
				// Lengthens the first segment that stays positive; see updateLen0.
				updateLen0(+10);
				if (sender.GetType().Name.Equals("edsCADView") == true)
					redraw(((IEdsCADView)sender).getCsiDrawMode());
				return true;
			} else if (txt.Contains("Diminuisci lunghezza") == true) {
				updateLen0(-10);
				if (sender.GetType().Name.Equals("edsCADView") == true)
					redraw(((IEdsCADView)sender).getCsiDrawMode());
				return true;
			}

			// Edit opens the owner named in Link, which must be two integers joined by a dot, e.g.
			// "3.12". Convert.ToInt16 throws on non-numeric text or values over 32767. Any other
			// Link format still returns true without opening anything.
			switch (action) {
				case (int)csiActionCommand._ENUMLibraryAction.objEdit:
					string[] agg=Link.Split('.');
					if (agg.Length==2) {
						csiActionCommand ac = new csiActionCommand(component, this);
						ac.EditObject(Convert.ToInt16(agg[0]),Convert.ToInt16(agg[1]),"", false);
					}
					return true;
			}
			return false;
		}

		/// <summary>
		/// Stores points relative to the reference from getRif by subtracting its offset. The point
		/// count comes from X, so Y, and Z when given, must be at least as long; a null Z puts
		/// every point at z 0.
		/// </summary>
		public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index) {
			//verifico se ho il riferimento
			csiRifInfo rif = getRif();

			coords = new point3D[X.Length];
			if (Z==null) {
				for (int i = 1; i <= X.Length; i++)
					coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0);
			} else {
				for (int i = 1; i <= X.Length; i++)
					coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, Z[i - 1] - rif.z);
			}
			saveCoords(mode.drawmode, coords);
			return true;
		}
		/// <summary>
		/// Both points are stored at z 0, with x and y taken relative to the reference.
		/// </summary>
		public override bool setLocation(csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2) {
			//verifico se ho il riferimento
			csiRifInfo rif = getRif();

			coords = new point3D[2];
			coords[0] = new point3D(X1 - rif.x, Y1 - rif.y, 0);
			coords[1] = new point3D(X2 - rif.x, Y2 - rif.y, 0);
			saveCoords(mode.drawmode, coords);
			return true;
		}
		#endregion


		#region shape generators
		/// <summary>
		/// Returns null without a tipologia. The block is drawn with the first point moved to the
		/// origin, using the tipologia's diameter in cm as the width, and is then shifted to rif
		/// plus X, Y.
		/// </summary>
		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif) {
			csiTipologia tip = getTipologia();
			if (Object.Equals(tip,null)) return null;
			//genero l'oggetto
			string fName = "ferroCA.dwg";
			csiShape2D retObj = new csiShape2D();
			retObj.setTooltip(getTooltip(mode));
			retObj.setLink(csiType(), ID);
			retObj.color = csiColor.black;

			// utilizzo il metodo setPolyBlock per disegnare la linea media del
			// ferro multiplo come se fosse un ferro singolo
			// * coords[0] punto di aggancio
			// * coords[1] secondo punto del ferro
			point3D[] pts = new point3D[coords.Length];
			for (int k = 1; k <= pts.Length; k++)
				pts[k - 1] = new point3D(coords[k - 1].x, coords[k - 1].y, coords[k - 1].z);
			//gestione posizione
			foreach (point3D pt in pts.Reverse()) {
				pt.x -= pts[0].x;
				pt.y -= pts[0].y;
			}
			if (fName.Equals("(non assegnato)"))
				retObj.setPolyline("SOLIDO", csiColor.black, pts, false, tip.Forma2D.getDiametro(uSdM_L.cm),"");
			else retObj.setPolyBlock(component.getBlocksPath() + fName, pts, tip.Forma2D.getDiametro(uSdM_L.cm), false);
			if (!Object.Equals(rif,null)) retObj.translate(rif.x + X, rif.y + Y);
			return retObj;
		}
		/// <summary>
		/// Builds one straight extrusion for the segment from coords[curPoint] to coords[curPoint +
		/// 1]. Length and angle use x and y only. For example (0,0) to (30,40) gives len 50 and
		/// rot_z 53.13, then rotations of 90 about X (rot_y is 0) and 143.13 about Z.
		/// </summary>
		public override csiShape3D getShape3D(csiDrawMode drawmode, csiRifInfo rif) {
			double rot_y = 0;
			double dz = 3;

			if (Object.Equals(getTipologia(),null)) return null;
			//creo la forma 3d del ferro
			csiTipologia t3d = (csiTipologia)getTipologia().clone();
			t3d.setVar("Forma3D", getTipologia().getVarS("Forma3D")); // il clone non porta i dati della tipologia

			double rot_z = Math.Atan2(coords[curPoint + 1].y - coords[curPoint].y, coords[curPoint + 1].x - coords[curPoint].x)
				* 180.0 / Math.PI;
			double rot_x = Math.Atan(rot_y / 100) * 180.0 / Math.PI;
			double len = Math.Sqrt(Math.Pow(coords[curPoint + 1].y - coords[curPoint].y, 2) +
				Math.Pow(coords[curPoint + 1].x - coords[curPoint].x, 2));
			t3d.Lunghezza_estrusione = len;
			// A null rif builds the solid at the local origin; the placement is applied by the
			// translate below.
			csiShape3D retObj = t3d.getShape3D(drawmode, null);

			retObj.setTooltip(getTooltip(drawmode));
			retObj.setLink(csiType(), ID);
			//finalizzo l'estrusione ed aggiungo le trasformazioni locali
			retObj.rotateX(90 + rot_x);
			retObj.rotateZ(90 + rot_z);
			// Without a rif the solid stays at the origin instead of at the segment start.
			if (!Object.Equals(rif,null)) retObj.translate(rif.x + coords[curPoint].x, rif.y + coords[curPoint].y, rif.z + coords[curPoint].z);
			return retObj;
		}
		/// <summary>
		/// Rotation is set only around this text and reset to 0 afterwards, so it does not affect
		/// later drawing; an angle of 0 leaves the current rotation as it is.
		/// </summary>
		public void drawText(csiDrawMode mode, double x, double y, string text, double angle) {
			if (angle != 0) mode.cadView.setRotation(angle);
			mode.cadView.addText(x, y, text, _hCar);
			if (angle != 0) mode.cadView.setRotation(0);
		}
		/// <summary>
		/// Builds the path starting at pto. Anchorage 1 is walked outward up to a total of Lanc,
		/// then the list is reversed so the path runs from the anchorage tip to pto. The Len0
		/// segments follow, then anchorage 2 up to Lanc. The points go to saveCoords under mode 0.
		/// </summary>
		public void makeCoordsFerro(point3D pto) {
			rpoint2D[] len0 = getLen0();
			rpoint2D[] anc1 = getAncoraggio1();
			rpoint2D[] anc2 = getAncoraggio2();

			List<point3D> lstImpalcato = new List<point3D>();
			lstImpalcato.Add(new point3D(pto.x, pto.y, 0));

			//ancoraggio1
			if (Lanc > 0) {
				double delta = Lanc;
				for (int i = 1; i <= anc1.Length; i++) {
					double ltemp = delta;
					// Each anchorage segment is clipped to the budget left. For example Lanc 24
					// with "20;90;30;0" adds 20 at 90° and then 4 at 0°; zero-length pieces are
					// skipped.
					if (anc1[i - 1].ro < ltemp) ltemp = anc1[i - 1].ro;
					if (ltemp > 0.0) lstImpalcato.Add(new point3D(lstImpalcato[lstImpalcato.Count - 1].x + ltemp * Math.Cos(anc1[i - 1].teta * Math.PI / 180.0),
						lstImpalcato[lstImpalcato.Count - 1].y + ltemp * Math.Sin(anc1[i - 1].teta * Math.PI / 180.0), 0));
					delta -= ltemp;
					if (delta <= 0) break;
				}
			}

			// After the reverse the last point is pto again, so Len0 continues from the bar's
			// attachment point.
			lstImpalcato.Reverse();

			// Each pair is a polar step from the previous point: ro in cm, teta in degrees. For
			// example "300;0" adds the point (pto.x + 300, pto.y).
			for (int i = 1; i <= len0.Length; i++)
				lstImpalcato.Add(new point3D(lstImpalcato[lstImpalcato.Count - 1].x + len0[i - 1].ro * Math.Cos(len0[i - 1].teta * Math.PI / 180.0),
					lstImpalcato[lstImpalcato.Count - 1].y + len0[i - 1].ro * Math.Sin(len0[i - 1].teta * Math.PI / 180.0), 0));

			//ancoraggio2
			if (Lanc > 0) {
				double delta = Lanc;
				for (int i = 1; i <= anc2.Length; i++) {
					double ltemp = delta;
					if (anc2[i - 1].ro < ltemp) ltemp = anc2[i - 1].ro;
					if (ltemp > 0.0) lstImpalcato.Add(new point3D(lstImpalcato[lstImpalcato.Count - 1].x + ltemp * Math.Cos(anc2[i - 1].teta * Math.PI / 180.0),
						lstImpalcato[lstImpalcato.Count - 1].y + ltemp * Math.Sin(anc2[i - 1].teta * Math.PI / 180.0), 0));
					delta -= ltemp;
					if (delta <= 0) break;
				}
			}
			saveCoords(0, lstImpalcato.ToArray());
		}
		/// <summary>
		/// Plots coords shifted by the origin. Only when an origin is given does it also write each
		/// segment's length and a label on the longest segment. It also overwrites the shared
		/// _orgDistinta.
		/// </summary>
		public void drawFerro(csiDrawMode mode, point3D orgDistinta) {
			_orgDistinta = orgDistinta;
			double rx = 0; double ry = 0;
			if (!Object.Equals(orgDistinta,null)) {
				rx = orgDistinta.x;
				ry = orgDistinta.y;
			}
			mode.cadView.polylineStart(csiColor.black, "VUOTO", coords.Length);
			foreach (point3D pto in coords)
				mode.cadView.polylineAdd(rx + pto.x, ry + pto.y);
			mode.cadView.polylineEnd(false);
			// se il disegno è relativo alla distinta faccio anche le quote
			if (!Object.Equals(orgDistinta,null)) {
				int imax = 0;
				double lmax = 0;
				// Lengths of 3 or less get no text. Integer division of the character count shifts
				// the text back: "245" has 3 characters, 3 / 2 = 1, so it moves back one _hCar
				// along the segment.
				for (int i = 1; i < coords.Length; i++) {
					double len = geometry.getDist(coords[i - 1], coords[i], true);
					if (len > lmax) {
						imax = i;
						lmax = len;
					}
					double rotz = geometry.calcAngle(coords[i - 1].x, coords[i - 1].y, coords[i].x, coords[i].y) * 180.0 / Math.PI;
					string txt = len.ToString("#");
					int nCar = txt.Length;
					double x = (coords[i].x + coords[i - 1].x) / 2 - (nCar / 2) * _hCar * Math.Cos(rotz * Math.PI / 180.0);
					double y = (coords[i].y + coords[i - 1].y) / 2;
					// Negative angles are drawn as their positive value, e.g. -90° becomes 90°.
					rotz = Math.Abs(rotz);
					if (len>3) drawText(mode, rx + x, ry+ y, txt, rotz);
				}
				// imax stays 0 when there are fewer than two points or every segment has length 0,
				// because the comparison is strict; then no label is drawn.
				if (imax > 0) {
					double angleZ = geometry.calcAngle(coords[imax - 1].x, coords[imax - 1].y, coords[imax].x, coords[imax].y);
					double rotz = angleZ * 180.0 / Math.PI;
					double x = (coords[imax].x + coords[imax - 1].x) / 2;
					double y = (coords[imax].y + coords[imax - 1].y) / 2;
					
					// Switches to the "Symbol" style and restores the style returned here
					// afterwards. The label, e.g. "2f16(350)", sits 20 units past the midpoint of
					// the longest segment, along its direction.
					string fName = mode.cadView.setTextStyle("Symbol");
					mode.cadView.setRotation(rotz);
					mode.cadView.addText(rx + x + 20 * Math.Cos(angleZ), ry + y + 20 * Math.Sin(angleZ),
						Qta.ToString() + "f" + Diametro.ToString() + "(" + getLunghezza(mode.drawmode).ToString("0") + ")", _hCar);
					mode.cadView.setRotation(0.0);
					mode.cadView.setTextStyle(fName);
				}
			}
		}
		/// <summary>
		/// coords are loaded only while null, so once set they are reused whatever drawmode later
		/// calls pass.
		/// </summary>
		public override void draw(csiDrawMode mode) {
			if (Disabilitato) return;
			csiObject drawobj = component.getDrawObject(mode.cadView);
			if (Object.Equals(coords,null)) coords = loadCoords(mode.drawmode);

			if (mode.drawmode == (int)csiDrawMode._ENUMDrawMode.dmUniBim) {
				csiShape2D shp = getShape2D(mode, getRif(drawobj));
				if (!Object.Equals(shp,null)) shp.draw(mode.cadView);
			} else if (mode.drawmode == (int)csiDrawMode._ENUMDrawMode.dm3D) {
				// One solid per segment, with curPoint set before each call because getShape3D
				// reads it; fewer than two points draws nothing.
				for (int i = 1; i < coords.Length; i++) {
					this.curPoint = i - 1;
					csiShape3D shp = getShape3D(mode, getRif(drawobj));
					if (!Object.Equals(shp,null)) shp.drawSolid(mode.cadView);
				}
			} else if (mode.drawmode == (int)csiDrawMode._ENUMDrawMode.dmDistinta) {
				IEdsCADView cad = mode.cadView;
				csiObject parent = csiObjectLink.getCsiObject(component, Link);
				cad.setTooltip(getTooltip(mode));
				cad.setLink(csiType(), ID);
				// devo disegnare in corrispondenza del Y del rif per cui prendo il punto iniziale dell'armatura facendo l'offset
				// per cui faccio traslare il ferro allineandolo con l'oggetto proprietario
				point3D pto = parent.getGlobalCoords(mode, this, new point3D(0, 0, 0));
				if (Object.Equals(pto,null)) return;
				pto.x += Xo;
				pto.y += Yo;
				// Both types run the same two steps; any other Tipo sets only the tooltip and
				// link.
				if (Tipo.Equals("diritto orizzontale")) {
					makeCoordsFerro(pto);
					drawFerro(mode, _orgDistinta);
				} else if (Tipo.Equals("diritto verticale")) {
					makeCoordsFerro(pto);
					drawFerro(mode, _orgDistinta);
				}
			}
		}
		/// <summary>
		/// Same steps as the schedule branch of draw, but the given origin is used both to place
		/// the bar and to decide whether dimensions are drawn.
		/// </summary>
		public void drawDistinta(csiDrawMode mode, point3D orgDistinta) {
			if (Disabilitato) return;
			csiObject drawobj = component.getDrawObject(mode.cadView);
			if (Object.Equals(coords,null)) coords = loadCoords(mode.drawmode);

			IEdsCADView cad = mode.cadView;
			csiObject parent = csiObjectLink.getCsiObject(component, Link);
			cad.setTooltip(getTooltip(mode));
			cad.setLink(csiType(), ID);
			// devo disegnare in corrispondenza del Y del rif per cui prendo il punto iniziale dell'armatura facendo l'offset
			// per cui faccio traslare il ferro allineandolo con l'oggetto proprietario
			point3D pto = parent.getGlobalCoords(mode, this, orgDistinta);
			if (Object.Equals(pto, null)) return;
			pto.x += Xo;
			pto.y += Yo;
			if (Tipo.Equals("diritto orizzontale")) {
				makeCoordsFerro(pto);
				drawFerro(mode, orgDistinta);
			} else if (Tipo.Equals("diritto verticale")) {
				makeCoordsFerro(pto);
				drawFerro(mode, orgDistinta);
			}
		}
		#endregion

		#region get set

		/// <summary>
		/// Diameter in mm is divided by 10 to get cm, giving total area in cm²; 2 bars of 16 give 2
		/// * π * 1.6² / 4 ≈ 4.02.
		/// </summary>
		public double getArea() {
			return Qta * Math.PI * Math.Pow(Diametro / 10.0, 2) / 4;
		}

		/// <summary>
		/// Split keeps empty entries, so "" gives one entry and a count of 0, "300;0" gives 1, and
		/// "300;0;50;90;" gives 5 entries and a count of 2.
		/// </summary>
		public int getNumLen() {
			string[] agg = Len0.Split(';');
			if (Object.Equals(agg, null) || agg.Length == 0) return 0;
			else return agg.Length / 2;
		}
		public rpoint2D[] getLen0() {
			string[] agg = Len0.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			if (Object.Equals(agg, null) || agg.Length == 0) return new rpoint2D[] { new rpoint2D(0, 0) };
			else if (agg.Length == 1) return new rpoint2D[] { new rpoint2D(Convert.ToDouble(agg[0]), 0) };
			else {
				rpoint2D[] ret = new rpoint2D[agg.Length / 2];
				for (int i = 1; i <= ret.Length; i++) {
					ret[i - 1] = new rpoint2D(0, 0);
					ret[i - 1].ro = Convert.ToDouble(agg[2 * i - 2]);
					ret[i - 1].teta = Convert.ToDouble(agg[2 * i - 1]);
				}
				return ret;
			}
		}

		/// <summary>
		/// Values are rounded to whole numbers, so 12.6 is stored as "13"; a null list gives "".
		/// </summary>
		public void setLen0(rpoint2D[] _list) {
			string agg = "";
			if (!Object.Equals(_list,null)) {
				for (int i = 1; i <= _list.Length; i++) {
					agg = agg + _list[i - 1].ro.ToString("0") + ";" + _list[i - 1].teta.ToString("0");
					if (i < _list.Length) agg += ";";
				}
			}
			Len0 = agg;
		}
		public int getNumAncoraggio1() {
			string[] agg = Ancoraggio1.Split(';');
			if (Object.Equals(agg, null) || agg.Length == 0) return 0;
			else return agg.Length / 2;
		}
		/// <summary>
		/// Unlike getLen0, an empty string yields a zero-length array, so makeCoordsFerro adds no
		/// anchorage at that end.
		/// </summary>
		public rpoint2D[] getAncoraggio1() {
			string[] agg = Ancoraggio1.Split(';');
			if (Object.Equals(agg, null) || agg.Length == 0) return new rpoint2D[] { new rpoint2D(0, 0) };
			else {
				rpoint2D[] ret = new rpoint2D[agg.Length / 2];
				for (int i = 1; i <= ret.Length; i++) {
					ret[i - 1] = new rpoint2D(0, 0);
					ret[i - 1].ro = Convert.ToDouble(agg[2 * i - 2]);
					ret[i - 1].teta = Convert.ToDouble(agg[2 * i - 1]);
				}
				return ret;
			}
		}

		public int getNumAncoraggio2() {
			string[] agg = Ancoraggio2.Split(';');
			if (Object.Equals(agg, null) || agg.Length == 0) return 0;
			else return agg.Length / 2;
		}
		public rpoint2D[] getAncoraggio2() {
			string[] agg = Ancoraggio2.Split(';');
			if (Object.Equals(agg, null) || agg.Length == 0) return new rpoint2D[] { new rpoint2D(0, 0) };
			else {
				rpoint2D[] ret = new rpoint2D[agg.Length / 2];
				for (int i = 1; i <= ret.Length; i++) {
					ret[i - 1] = new rpoint2D(0, 0);
					ret[i - 1].ro = Convert.ToDouble(agg[2 * i - 2]);
					ret[i - 1].teta = Convert.ToDouble(agg[2 * i - 1]);
				}
				return ret;
			}
		}
		/// <summary>
		/// Appends a segment to a "ro;teta" list. If its angle matches the last segment, the
		/// lengths are merged instead: "100;0" plus (50,0) gives "150;0", and plus (50,90) gives
		/// "100;0;50;90". Empty input gives "50;90". A lone number has no full pair and is returned
		/// unchanged.
		/// </summary>
		public string updateVertici(string ListaVertici, double ro, double teta) {
			rpoint2D[] lstNuovi = null;
			string ret = ListaVertici;
			string[] agg = ret.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			if (Object.Equals(agg, null) || agg.Length == 0) return ro.ToString("0") + ";" + teta.ToString("0");
			else {
				rpoint2D[] lstVecchi = new rpoint2D[agg.Length / 2];
				for (int i = 1; i <= lstVecchi.Length; i++) {
					lstVecchi[i - 1] = new rpoint2D(0, 0);
					lstVecchi[i - 1].ro = Convert.ToDouble(agg[2 * i - 2]);
					lstVecchi[i - 1].teta = Convert.ToDouble(agg[2 * i - 1]);
					// se sono all'ultimo valore controllo se l'angolo è lo stesso
					if (i == lstVecchi.Length) {
						if (lstVecchi[i - 1].teta == teta) {
							// se l'inclinazione dell'estremo è uguale agg
							// sommo la lunghezza dell'ultimo
							lstVecchi[i - 1].ro += ro;
							lstNuovi = new rpoint2D[lstVecchi.Length];
							for (int j = 1; j <= lstVecchi.Length; j++) lstNuovi[j - 1] = lstVecchi[j - 1];
						} else {
							// se l'inclinazione è diversa aggiungo nuova estremità
							lstNuovi = new rpoint2D[lstVecchi.Length + 1];
							for (int j = 1; j <= lstVecchi.Length; j++) lstNuovi[j - 1] = lstVecchi[j - 1];
							lstNuovi[lstVecchi.Length] = new rpoint2D(ro, teta);
						}
					}
				}
				if (!Object.Equals(lstNuovi,null)) {
					ret = "";
					for (int i = 1; i <= lstNuovi.Length; i++) {
						ret = ret + lstNuovi[i - 1].ro.ToString("0") + ";" + lstNuovi[i - 1].teta.ToString("0");
						if (i < lstNuovi.Length) ret += ";";
					}
				}
				return ret;
			}
		}
		/// <summary>
		/// Adds value to the first segment that stays positive. "5;0;100;90" with -10 skips the
		/// first and gives "5;0;90;90"; an empty Len0 becomes "10;0" or "0;0".
		/// </summary>
		public void updateLen0(double value) {
			rpoint2D[] lst = getLen0();
			if (!Object.Equals(lst,null)) {
				for (int i = 1; i <= lst.Length; i++) {
					if (lst[i - 1].ro + value > 0) {
						lst[i - 1].ro += value;
						break;
					}
				}
			}
			setLen0(lst);
		}
		#endregion


		#region Proprietà
		[DescriptionAttribute("Tipo")]
		[Category("A) Generale")]

		[TypeConverter(typeof(objStringConverter))]
		public string Tipo {
			// getCheckString is given the first listed type as the fallback value.
			get {
				return getCheckString("Tipo", _ListofTipo[0]);
			}
			set { setVar("Tipo", value); }
		}

		[DescriptionAttribute("Elemento proprietario")]
		[Category("B) Posizione")]
		[Browsable(false)]
		public string Link {
			get { return getVarS("Link"); }
			set { setVar("Link", value); }
		}

		[DescriptionAttribute("Posizione")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(objStringConverter))]
		public string Posizione {
			// The stored value is checked against the list only while a non-empty list is set.
			get {
				if (!Object.Equals(_ListofPosizioni, null) && _ListofPosizioni.Length>0)
					return getCheckString("Posizione", _ListofPosizioni[0]);
				return getVarS("Posizione");
			}
			set { setVar("Posizione", value); }
		}
		[selbeZa.SdM(uSdM.cm, uSdM.inch)]
		[DescriptionAttribute("Scostamento lungo x")]
		[Category("B) Posizione")]
		public double Xo {
			get { return getVarD("Xo"); }
			set { setVar("Xo", value); }
		}

		[selbeZa.SdM(uSdM.cm, uSdM.inch)]
		[DescriptionAttribute("Scostamento lungo y")]
		[Category("B) Posizione")]
		public double Yo {
			get { return getVarD("Yo"); }
			set { setVar("Yo", value); }
		}

		[selbeZa.SdM(uSdM.mm, uSdM.inch)]
		[DescriptionAttribute("Diametro")]
		[Category("A) Generale")]
		public int Diametro{
			get { return getVarI("Diametro"); }
			set { setVar("Diametro", value); }
		}
		[selbeZa.SdM(uSdM.cm, uSdM.inch)]
		[DescriptionAttribute("Lunghezza totale")]
		[Category("A) Generale")]
		public double Lunghezza {
			// The getter computes the length in dmUniBim mode, stores it with setVarD and returns
			// it, so reading it also updates the stored value.
			get { return setVarD("Lunghezza", getLunghezza((int)csiDrawMode._ENUMDrawMode.dmUniBim)); }
		}

		[selbeZa.SdM(uSdM.cm, uSdM.inch)]
		[DisplayName("Ferro utile")]
		[DescriptionAttribute("Sagoma del tratto principale nel formato:\r\nLISTA di di[cm];ai[gradi]")]
		[Category("A) Generale")]
		public string Len0 {
			// Pairs of length in cm and angle in degrees, separated by ';', e.g. "300;0;50;90".
			get { return getVarS("Len0"); }
			set { setVar("Len0", value); }
		}

		[selbeZa.SdM(uSdM.cm, uSdM.inch)]
		[DisplayName("Lunghezza di ancoraggio")]
		[DescriptionAttribute("Lunghezza dei tratti di ancoraggio")]
		[Category("A) Generale")]
		public double Lanc {
			get { return getVarD("Lanc"); }
			set { setVar("Lanc", value); }
		}

		[selbeZa.SdM(uSdM.cm, uSdM.inch)]
		[DescriptionAttribute("Profilo del cassero per definire l'ancoraggio al 1° estremo")]
		[Category("A) Generale")]
		public string Ancoraggio1 {
			get { return getVarS("Ancoraggio1"); }
			set { setVar("Ancoraggio1", value); }
		}
		[selbeZa.SdM(uSdM.cm, uSdM.inch)]
		[DescriptionAttribute("Profilo del cassero per definire l'ancoraggio al 1° estremo")]
		[Category("A) Generale")]
		public string Ancoraggio2 {
			get { return getVarS("Ancoraggio2"); }
			set { setVar("Ancoraggio2", value); }
		}
		[DescriptionAttribute("Quantità: numero o passo")]
		[Category("A) Generale")]
		public int Qta {
			get { return getVarI("Qta"); }
			set { setVar("Qta", value); }
		}
		[selbeZa.SdM(uSdM.cmq, uSdM.cmq)]
		[DescriptionAttribute("Area dei ferri")]
		[Category("A) Generale")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Area {
			// Like Lunghezza, reading recomputes the value and writes it back to the store.
			get { return setVarD("Area", getArea()); }
		}
		#endregion
		#region converters
		/// <summary>
		/// Values are exclusive, so the grid offers only listed entries; the list is chosen by
		/// property name, and other properties get null.
		/// </summary>
		public class objStringConverter : StringConverter {
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
				return true;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
				return true;
			}
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
				if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(_ListofTipo);
				else if (context.PropertyDescriptor.Name.Equals("Posizione")) return new StandardValuesCollection(_ListofPosizioni);
				else return null;
			}

		}

		#endregion

	}
}
