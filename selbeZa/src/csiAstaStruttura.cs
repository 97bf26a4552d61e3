/*
 * Models a structural beam that joins two named nodes and may carry one named distributed load,
 * with end forces and moments read back from stored variables. Node and load names are resolved on
 * demand through the component's object lookup, so the beam's plan coordinates follow its nodes
 * each time it is drawn or snapped. The tooltip and the plan colour both use the sign of N1 under
 * the axial view. Commands expose a typology editor and three ultimate-limit-state checks. Beams
 * can be imported line by line from comma- or semicolon-separated text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace selbeZa {
  /// <summary>
  /// Position, rotation and type properties are hidden because the plan geometry is taken from the
  /// two nodes rather than edited directly.
  /// </summary>
  public class csiAstaStruttura : csiElement {
    private const string catGenerale = "A) Generale";
    private const string catGeometria = "G) Geometria";
    private const string catSollecitazioni = "S) Sollecitazioni";
    private const string catVerifiche = "V) verifiche";
    public static string[] _ListofVincoli;
    [
      Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Nodo iniziale"),
      Category("B) Posizione"), Position(-1, -1, 0)
    ]
    public string Nodo1 {
      get { return getVarS("Nodo1"); }
      set { setVar("Nodo1", value); }
    }

    [
      Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Nodo finale"),
      Category("B) Posizione"), Position(-1, -1, 0)
    ]
    public string Nodo2 {
      get { return getVarS("Nodo2"); }
      set { setVar("Nodo2", value); }
    }

    [Description("Classe del profilato"), Category(catGenerale)]
    public int Classe {
      get { return getVarI("Classe"); }
      set { setVar("Classe", value); }
    }

    [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), DisplayName("Carichi"), Description("Tipo di carico nodale"), Category(catGenerale)]
    public string TipoCarico {
      get { return getVarS("TipoCarico"); }
      set { setVar("TipoCarico", value); }
    }

    [SdMAttribute(uSdM.m, uSdM.ft)]
    [DisplayName("Lunghezza")]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Category(catGeometria)]
    public double lunghezza_calc {
      get { return setVarD("lunghezza_calc", getLunghezza(0)); }
    }

    [DisplayName("M1"), Description("Momento alla prima estremità dell'asta"), Category(catSollecitazioni)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [DecimalAttribute(100)]
    [Browsable(false)]
    public double M1 {
      get { return getVarD("M1"); }
    }

    [DisplayName("T1"), Description("Taglio alla prima estremità dell'asta"), Category(catSollecitazioni)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [DecimalAttribute(100)]
    [Browsable(false)]
    public double T1 {
      get { return getVarD("T1"); }
    }

    [DisplayName("N1"), Description("Sforzo normale alla prima estremità dell'asta"), Category(catSollecitazioni)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [DecimalAttribute(100)]
    [Browsable(false)]
    public double N1 {
      get { return getVarD("N1"); }
    }

    [DisplayName("M2"), Description("Momento alla seconda estremità dell'asta"), Category(catSollecitazioni)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [DecimalAttribute(100)]
    [Browsable(false)]
    public double M2 {
      get { return getVarD("M2"); }
    }

    [DisplayName("T2"), Description("Taglio alla seconda estremità dell'asta"), Category(catSollecitazioni)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [DecimalAttribute(100)]
    [Browsable(false)]
    public double T2 {
      get { return getVarD("T2"); }
    }

    [DisplayName("N2"), Description("Sforzo normale alla seconda estremità dell'asta"), Category(catSollecitazioni)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [DecimalAttribute(100)]
    [Browsable(false)]
    public double N2 {
      get { return getVarD("N2"); }
    }

    public csiAstaStruttura(csiComponent component)
      : base(component, 0) {
    }

    public csiAstaStruttura(csiComponent component, int index)
      : base(component, index) {
    }

    public csiAstaStruttura(csiComponent component, int index, bool bInit)
      : base(component, index) {
      if (bInit)
        init();
    }

    /// <summary>
    /// A class of 0 is treated as unset and replaced with 1, so an initialised beam always has a
    /// non-zero class.
    /// </summary>
    public override void init() {
      base.init();

      if (Classe == 0)
        Classe = 1;
    }

    public override void setDefault() {
      base.setDefault();

      // Assigns the next free name for this object type; importers call this first and then
      // overwrite Nome.
      Nome = component.getNextName(csiType(), "");
    }

    public override string objectName() {
      return "AstaStruttura";
    }

    public override int csiType() {
      return 3235;
    }

    public override int getIcon(int mode) {
      return 431;
    }

    public override int csiParent() {
      return 3236;
    }

    public override string[] csiParentRelation() {
      return new string[] { "$ID", "1" };
    }

    /// <summary>
    /// Builds a multi-line text from the name, typology, length and load, then adds one force line
    /// chosen by the view-mode name. For example, with N1 = -12.5 under "Sollecitazioni N", the
    /// line reads "N=12.5 kN puntone". The magnitude is always shown as an absolute value and the
    /// label carries the sign.
    /// </summary>
    public override string getTooltip(csiDrawMode mode) {
      csiCaricoAstaStruttura kCarico = getTipoCarico();
      csiTipologia kT = getTipologia();
      string s = "Asta." + Nome;

      if (kT != null && !kT.Nome.Equals(""))
        s += "\n" + kT.Nome;
      else
        s += "\nTipologia non assegnata";

      // Uses the requested draw mode, so the length can differ from lunghezza_calc, which always
      // uses mode 0.
      s += "\nL=" + getLunghezza(mode.drawmode).ToString("0.##") + " m";

      // The load line is omitted when there is no load or when Qy is exactly zero.
      if (kCarico != null && kCarico.Qy != 0)
        s += "\nQy=" + kCarico.Qy.ToString("0.##") + " kN/m";

      if (mode.viewmodeName.Equals("Sollecitazioni N")) {
        s += "\nN=" + Math.Abs(N1).ToString("0.##") + " kN";
        if (N1 > 0)
          s += " tirante";
        else if (N1 < 0)
          s += " puntone";
        else
          s += " scarico";
      } else if (mode.viewmodeName.Equals("Sollecitazioni M"))
        s += "\nM=" + M1.ToString("0.##") + " kNm";
      else if (mode.viewmodeName.Equals("Sollecitazioni T"))
        s += "\nT=" + T1.ToString("0.##") + " kN";

      return s;
    }

    public override string[] getHideProperties() {
      List<string> kList = new List<string>(base.getHideProperties());
      kList.AddRange(new string[] { "rotX", "rotY", "Tipo", "X", "Y", "Z", "rotZ", "ribalta" });
      return kList.ToArray();
    }

    public override csiCheck getCheck(csiObject.checkMode mode) {
      return csiCheck.getTrue();
    }

    /// <summary>
    /// For properties whose names start with "Nodo" or "TipoCarico", opens a selection list and
    /// returns the chosen object's name. Returns an empty string if nothing is chosen; all other
    /// properties fall through to the base lookup.
    /// </summary>
    public override string find(object sender, string varname, string value) {
      if (varname.StartsWith("Nodo")) {
        csiNodoStruttura kP = (csiNodoStruttura)csiActionCommand.SelectByListEditor(component, this, "Seleziona nodo", 3234, "", true);
        if (!object.Equals(kP, null))
          return kP.Nome;
        else
          return "";
      } else if (varname.StartsWith("TipoCarico")) {
        csiCaricoAstaStruttura kC = (csiCaricoAstaStruttura)csiActionCommand.SelectByListEditor(component, this, "Seleziona carico", 3247, "", true);
        if (!object.Equals(kC, null))
          return kC.Nome;
        else
          return "";
      }
      return base.find(sender, varname, value);
    }

    public override string getGeometryType(string viewtype) {
      if (viewtype.Equals("pianta"))
        return "lineare";
      return "";
    }

    public override bool isMultiline() {
      return false;
    }

    /// <summary>
    /// Returns the plan distance between the two end points stored on this object for the given
    /// draw mode, not between the current node positions, so it is only current once getShape2D or
    /// onUpdateXY has copied the node coordinates.
    /// </summary>
    public override double getLunghezza(int drawmode) {
      double retValue = 0;
      point3D p1 = new point3D(getX(drawmode), getY(drawmode));
      point3D p2 = new point3D(getX2(drawmode), getY2(drawmode));
      if (p1 != null && p2 != null)
        retValue = geometry.getDist(p1, p2, true);
      return retValue;
    }

    /// <summary>
    /// For the list command in mode 0, sets the columns shown for beams.
    /// </summary>
    public override csiActionCommand checkActionCommand(csiActionCommand ac) {
      if (ac.cmd == 1) {
        if (ac.mode == 0)
          ac.columns = "Nome;Nodo1;Nodo2;Tipologia;lunghezza_calc;Carichi";
      }
      return ac;
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so each title must be unique, including against
    /// any titles the base class already returned.
    /// </summary>
    public override Dictionary<string,csiActionCommand> getCommands() {
      Dictionary<string, csiActionCommand> dict = base.getCommands();
      if (object.Equals(dict, null))
        dict = new Dictionary<string, csiActionCommand>();
      csiActionCommand kAc;

      //editor parametri tipologia
      csiTipologia kT = getTipologia();
      // The typology editor is offered only when a typology resolves.
      if (!object.Equals(kT, null)) {
        kAc = new csiActionCommand(kT.component, this) {
          cmd = 30,
          ot_type = 208,
          objID = kT.ID,
          icon = 1057,
          bDataEditView = true,
          title = "Parametri tipologia",
          bMultipleAction = false
        };
        dict.Add(kAc.title, kAc);
      }

      //Lancia verifiche SLU:Trazione/compressione
      kAc = new csiActionCommand(component, this) {
        cmd = 1,
        ot_type = 3248,
        mode = 1,
        icon = 1253,
        bDataListView = true,
        bListAction = true,
        bNoObjAction = true,
        title = "Verifica SLU a trazione/compressione"
      };
      dict.Add(kAc.title, kAc);

      //Lancia verifiche SLU:Instabilita'
      kAc = new csiActionCommand(component, this) {
        cmd = 1,
        ot_type = 3248,
        mode = 2,
        icon = 1254,
        bDataListView = true,
        bListAction = true,
        bNoObjAction = true,
        title = "Verifica SLU instabilità a compressione",
        filter = "Ned<0"
      };
      dict.Add(kAc.title, kAc);

      //Lancia verifiche SLU:Flessione
      kAc = new csiActionCommand(component, this) {
        cmd = 1,
        ot_type = 3248,
        mode = 3,
        icon = 1255,
        bDataListView = true,
        bListAction = true,
        bNoObjAction = true,
        title = "Verifica SLU locale a presso/tenso flessione e taglio",
        filter = "q<>0"
      };
      dict.Add(kAc.title, kAc);

      return dict;
    }

    /// <summary>
    /// Returns 0 if either node is missing. Otherwise converts calcAngle's radian result to
    /// degrees, so π/2 becomes 90.
    /// </summary>
    public override double getRotZ() {
      csiNodoStruttura n1 = getNodo1();
      csiNodoStruttura n2 = getNodo2();
      if (n1 != null && n2 != null) {
        double a = geometry.calcAngle(n1.X, n1.Y, n2.X, n2.Y);
        return a * 180.0 / Math.PI;
      }
      return 0;
    }

    public csiNodoStruttura getNodo1() {
      return (csiNodoStruttura)component.getObject(3234, "Nome", Nodo1);
    }

    public csiNodoStruttura getNodo2() {
      return (csiNodoStruttura)component.getObject(3234, "Nome", Nodo2);
    }

    /// <summary>
    /// Returns 0 when no load is assigned or when the load name does not resolve.
    /// </summary>
    public double getQy() {
      csiCaricoAstaStruttura kC;
      kC = getTipoCarico();
      if (kC != null)
        return kC.Qy;
      return 0;
    }

    public csiCaricoAstaStruttura getTipoCarico() {
      if (TipoCarico.Equals(""))
        return null;
      return (csiCaricoAstaStruttura)component.getObject(3247, "Nome", TipoCarico);
    }

    public double getAreaCmq() {
      double A = 0;

      csiTipologia kT = getTipologia();
      if (kT != null)
        A = kT.Forma2D.getLunghezza(uSdM_L.cm) * kT.Forma2D.getLarghezza(uSdM_L.cm);

      return A;
    }

    /// <summary>
    /// After the base class stores the end points, each end is snapped to a node found within 0.1
    /// of it in plan, with Z ignored. If no node is found, the previous node name is kept.
    /// </summary>
    public override bool setLocation(csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2) {
      base.setLocation(mode, X1, Y1, Z1, X2, Y2, Z2);
      csiObject o = csiNodoStruttura.find(component, new point3D(X1, Y1), 0.1);
      if (o != null)
        Nodo1 = o.getVarS("Nome");

      o = csiNodoStruttura.find(component, new point3D(X2, Y2), 0.1);
      if (o != null)
        Nodo2 = o.getVarS("Nome");

      return true;
    }

    public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req) {
      req.cadview.setColor(csiColor.foreground);
      setVar("Stile", "AstaStruttura");
      Tipologia = "IPE100";
    }

    /// <summary>
    /// Besides building the shape, this writes X, Y, X2 and Y2 from the nodes as a side effect,
    /// which keeps getLunghezza in step. Nothing geometric is added when either node fails to
    /// resolve.
    /// </summary>
    public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif) {
      csiShape2D retValue = new csiShape2D();
      retValue.setTooltip(getTooltip(mode));
      retValue.setLink(csiType(), ID);

      //Color
      csiColor clr = csiColor.foreground;
      csiStile s = component.getStile(Stile);
      if (s != null) {
        clr = s.ColoreLineaPianta;
      }
      retValue.color = clr;
      // Under the axial view the style colour is replaced by a colour chosen from the sign of N1,
      // matching the tooltip wording.
      if (mode.viewmodeName.Equals("Sollecitazioni N")) {
        if (N1 > 0)
          retValue.color = csiColor.red;
        else if (N1 < 0)
          retValue.color = csiColor.blue;
        else
          retValue.color = csiColor.grey;
      }

      _curLayer = getSubLayer("");
      csiNodoStruttura n1 = getNodo1();
      csiNodoStruttura n2 = getNodo2();
      if (n1 != null && n2 != null) {
        point3D[] pts = new point3D[2];

        pts[0] = new point3D(n1.X, n1.Y);
        pts[1] = new point3D(n2.X, n2.Y);

        X = n1.X;
        Y = n1.Y;
        setX2(mode.drawmode, n2.X);
        setY2(mode.drawmode, n2.Y);
        retValue.setPolyline("", csiColor.byLayer, pts, false, 0, _curLayer);

        if (!TipoCarico.Equals("")) {
          //draw load
          double fsize = 0.05;
          double qq = 0.1;
          double dx = Math.Abs(getX2(mode.drawmode) - X);
          double dy = Math.Abs(getY2(mode.drawmode) - Y);
          double midx = dx / 2;
          double midy = dy / 2;

          // midx and midy take the sign of the direction from the start node to the end node. For
          // example, X = 4 and X2 = 0 give dx = 4 and midx = -2.
          if (X > getX2(mode.drawmode))
            midx = -dx / 2;

          if (Y > getY2(mode.drawmode))
            midy = -dy / 2;

          csiCaricoAstaStruttura c = (csiCaricoAstaStruttura)component.getObject(3247, "Nome", TipoCarico);
          if (c != null) {
            if (c.Qy != 0) {
              // The value text is raised by a quarter of the band depth above midy.
              retValue.addText(midx, midy + qq / 4, c.Qy.ToString("0.##"), fsize, 0, _curLayer);
              retValue.addRect(0, midy, c.Qy.ToString("0.##") + " kN/m", dx, qq, 0, _curLayer);

              //tick
              for (int i = 1; i <= 4; i++)
                retValue.addLine(dx * i * 0.2, midy, dx * i * 0.2, midy + qq, PenStyle.solid, "", _curLayer);
            }
          }
        }
      }

      return retValue;
    }

    /// <summary>
    /// A disabled beam draws nothing.
    /// </summary>
    public override void draw(csiDrawMode mode) {
      if (Disabilitato)
        return;

      // Caches the typology before any drawing.
      _tipologia = getTipologia();

      // Layers are created before the modified-only check, so they exist even when the redraw is
      // skipped.
      component.makeLayers(mode.cadView, this);

      if (mode.bOnlyModified && !UpdateDraw)
        return;

      // Removes the beam's existing graphics before a partial redraw so they are not duplicated.
      if (mode.bOnlyModified && UpdateDraw)
        mode.cadView.removeLink(csiType(), ID);

      csiObject o = component.getDrawObject(mode.cadView);

      // Draw mode 0 draws the 2D plan shape and mode 1 the solid; any other mode draws nothing.
      if (mode.drawmode == 0) {
        csiRifInfo rif = getRif(o);
        csiShape2D kNew = getShape2D(mode, rif);
        if (!object.Equals(kNew, null))
          kNew.draw(mode.cadView);
      } else if (mode.drawmode == 1) {
        csiShape3D kNew = getShape3D(mode, getRif(o));
        if (!object.Equals(kNew, null))
          kNew.drawSolid(mode.cadView);
      }
    }

    public override bool canLoadExternalData(int mode) {
      return true;
    }

    public override string getFilterImportData(int mode) {
      return "Aste (Nome;Nodo1;Nodo2;Tipologia)|*.csv;*.dat;*.txt";
    }

    /// <summary>
    /// Returns false only when the file is missing; otherwise returns true even if no beam was
    /// created.
    /// </summary>
    public override bool loadExternalData(string filename) {
      if (!System.IO.File.Exists(filename))
        return false;
      System.IO.StreamReader sr = new System.IO.StreamReader(filename);
      string s = sr.ReadLine();
      int i = 0;
      while (!object.Equals(s, null)) {
        // Blank lines and lines starting with '#' are skipped.
        if (s.Equals("") || s[0] == '#') {
          s = sr.ReadLine();
          continue;
        }

        // Example: "A1;N1;N2;IPE200" gives name A1, nodes N1 and N2, and typology IPE200. "A2,N3"
        // has fewer than three fields and is ignored. Fields after the fourth are ignored.
        string[] ss = s.Split(new char[] { ',', ';' });
        string nome = "";
        string nodo1 = "";
        string nodo2 = "";
        string tipologia = "";
        if (ss.Length >= 3) {
          nome = ss[0];
          nodo1 = ss[1];
          nodo2 = ss[2];
        }
        if (ss.Length >= 4)
          tipologia = ss[3];

        if (ss.Length >= 3) {
          csiAstaStruttura kI = (csiAstaStruttura)component.getObject(3235, 0);
          // A data row is created and defaults are set before the file values are assigned, so the
          // default name is replaced and other defaults remain.
          kI.createDataRow();
          kI.setDefault();

          kI.Nome = nome;
          kI.Nodo1 = nodo1;
          kI.Nodo2 = nodo2;
          // An empty or missing fourth field leaves the default typology in place.
          if (!tipologia.Equals(""))
            kI.setVar("Tipologia", tipologia);

          component.addNewObject(kI);
          // i counts only beams actually created, so the progress label shows 1, 2, 3 and so on
          // across those beams.
          component.executeProcessLabel = (i + 1).ToString();
          i++;
        }
        s = sr.ReadLine();
      }
      sr.Close();

      return true;
    }

    /// <summary>
    /// Copies the coordinates of node 1 into X and Y, or of node 2 into X2 and Y2. Any other value,
    /// or a node that does not resolve, changes nothing.
    /// </summary>
    public void onUpdateXY(int nodo) {
      csiNodoStruttura n = null;
      if (nodo == 1) {
        n = getNodo1();
        if (n != null) {
          setVar("X", n.X);
          setVar("Y", n.Y);
        }
      } else if (nodo == 2) {
        n = getNodo2();
        if (n != null) {
          setVar("X2", n.X);
          setVar("Y2", n.Y);
        }
      }
    }
  }
}
