/*
 * Models a survey traverse: an ordered list of topographic point names held in Punti, plus a
 * closed flag. Coordinates are never stored; each time they are needed, each name is looked up
 * among csiPuntoTopografico records. Placement and the reference origin come from the first
 * Territorio record, which init() caches; the reference methods rely on that field. setLocation
 * and add turn picked coordinates into point names by snapping to existing points, and draw
 * renders the resolved points as one polyline, closed when Chiusa is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
  public class csiPoligonaleTopografica : csiElement
  {
    public csiPoligonaleTopografica(csiComponent component) : base(component, 0) { }
    public csiPoligonaleTopografica(csiComponent component, int index) : base(component, index) { init(); }
    public csiPoligonaleTopografica(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

    /// <summary>
    /// Set only by init(). Until then getRif and getRif(x, y) have no territory to ask.
    /// </summary>
    private csiTerritorio territorio = null;

    // assegnazione nome ok
    public override void setDefault()
    {
      base.setDefault();
      // Copies from the object the component returns for this type, then replaces the name with
      // the next free one.
      copyFrom(component.getObject(csiType()));
      this.Nome = component.getNextName(csiType(), "");
    }

    // metodo che viene chiamato dopo la creazione o incapsulamento dell'oggetto
    public override void init()
    {
      base.init();
      // Always takes Territorio record 1 as the source of reference coordinates.
      territorio = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE, 1);
    }

    // metodi obbligatori di overloading delle varie proprieta' dell'oggetto
    public override string objectName() { return "PoligonaleTopografica"; }
    public override string objectListName() { return "Poligonale"; }
    public override int csiType() { return OTypes.POLIGONALE_TOPOGRAFICA; }
    public override int csiParent() { return OTypes.TERRITORIO; }
    public override int getIcon(int mode) 
    { 
        return (int)OIcons.POLIGONALE_TOPOGRAFICA; 
    }
    public override csiRifInfo getRif()
    {
      return territorio.getChildRif();
    }

        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }
        public override string[] getHideProperties()
    {
      return new string[] { "Tipologia" };
    }

    public override string getGeometryType(string viewtype)
    { 
        return "lineare"; 
    }
    public override csiCheck getCheck(csiObject.checkMode mode) { return csiCheck.getTrue(); }

    public override string getTooltip(csiDrawMode mode)
    {
      if (Nome.Equals(ID.ToString())) return "Poligonale " + Nome;
      else return Nome;
    }

    public override point3D[] loadCoords(int drawmode)
    {

      List<point3D> pts = new List<point3D>();
      // Names may be separated by spaces, semicolons or commas. Empty tokens and names with no
      // matching point are skipped, so the result can have fewer points than tokens.
      string[] st = Punti.Split(new char[] { ' ',';',',' });
      if(!object.Equals(st,null))
      {
        for(int i = 1; i<=st.Length; i++)
        {
          csiPuntoTopografico csiPT = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", st[i-1]);
          if (!object.Equals(csiPT,null))
          {
            pts.Add(new point3D(csiPT.X, csiPT.Y, csiPT.Z));
          }
        }
      }
      return pts.ToArray();
    }

    public override bool newGraphObject(csiObject.csiNewObjectRequest req)
    {
      return csiRappresentazioneMultiLinea.newGraphObject(this, req);
    }

    public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
    {
      string punti1 = "";
      string punti2 = "";
      // At least two picks are needed to define a traverse.
      if(X.Length<2)
      {
        csiActionCommand.ShowMessage(component, this, "Impossibile creare l'elemento:\r\nselezionare almeno due punti topografici con OSnap attivo");
        return false;
      }
      else
      {
          csiRifInfo rifcoords = this.getRif();
            for (int i = 1; i<= X.Length; i++)
        {
          // Picked coordinates are made relative to the territory origin before snapping. Only X
          // and Y are used, and each pick must lie within 1 of an existing point or creation
          // stops.
          point3D pt = new point3D(X[i-1]-rifcoords.x, Y[i-1]-rifcoords.y);
          csiPuntoTopografico ptsnap = csiPuntoTopografico.find(component, pt, 1);
          if(ptsnap==null)
          {
            csiActionCommand.ShowMessage(component, this, "Impossibile creare l'elemento:\r\nselezionare almeno due punti topografici con OSnap attivo");
            return false;
          }
          // The first point starts the list. If the last pick repeats the first, the traverse is
          // marked closed and the repeat is not stored. Example: picks A, B, C, A give Punti "A B
          // C" and Chiusa true; picks A, B give "A B" and false.
          if(i==1)
          {
            punti1 = ptsnap.Nome;
            punti2 = punti1;
          }
          else if(i==X.Length) 
          {
            if (ptsnap.Nome.Equals(punti1)) this.Chiusa = true;
            else { this.Chiusa = false; punti2 = punti2 + " " + ptsnap.Nome; }
          }
          else punti2 = punti2 + " " + ptsnap.Nome;
        }
        this.Punti = punti2;
        return true;
      }
    }

    public static csiPoligonaleTopografica add(csiComponent component, point3D[] points)
    {
      csiPoligonaleTopografica csiPT = new csiPoligonaleTopografica(component);
      csiPT.createDataRow();
      csiPT.setDefault();
      csiPT.Punti = "";
      for (int i = 1; i <= points.Length; i++)
      {
      // Points are matched within geometry.PREC. Unmatched points are silently dropped, and Chiusa
      // is left at its default.
      csiPuntoTopografico PT = csiPuntoTopografico.find(component, points[i-1], geometry.PREC);
      if (!object.Equals(PT, null))
        {
          if (csiPT.Punti.Equals("")) csiPT.Punti += PT.Nome;
          else csiPT.Punti = csiPT.Punti + " " + PT.Nome;
        }
      }
      component.addNewObject(csiPT);
      return csiPT;
    }

    // comandi disponibili nel sistema per l'oggetto (ereditati dai superiori)
    public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();

      // AZIONE: PROPRIETA'
      csiActionCommand action = new csiActionCommand(this.component, this);
      // Commands are keyed by title, so each title must be unique or Dictionary.Add throws.
      action.cmd = csiActionCommand.PROPERTY; action.ot_type = this.csiType(); action.objID = this.ID;
      action.title = "Proprietà"; action.icon = 14; action.bCADView = true;
      action.bDataListView = true;
      commands.Add(action.title, action);

      // AZIONE: DISEGNA
      if (!csiConfig.getValue("View2D.Disable", false))
      {
        action = new csiActionCommand(this.component, this);
        action.cmd = csiActionCommand.DRAW; action.ot_type = this.csiType(); action.objID = this.ID;
        action.title = "Disegna"; action.icon = 1058;
        commands.Add(action.title, action);

        // AZIONE: MODIFICA CON OS
        action = new csiActionCommand(this.component, this);
        action.cmd = csiActionCommand.EXEC_METHOD; action.cmd_cad = (int)csiMethodType.UPDATE_GEOM; action.ot_type = this.csiType(); action.objID = this.ID;
        action.title = "Aggiorna"; action.icon = 1087; action.bCADView = true; 
        action.bDataEditView = true; action.drawmode = csiDrawModeType.MODEL_SPACE | csiDrawModeType.SAVE_GEOMETRY;
        commands.Add(action.title, action);

        // AZIONE: LOCALIZZA
        action = new csiActionCommand(this.component, this);
        action.cmd = csiActionCommand.EXEC_METHOD; action.cmd_cad = (int)csiMethodType.FOCUS_ON_OBJECT; action.ot_type = this.csiType(); action.objID = this.ID;
        action.title = "Localizza"; action.icon = 10;
        action.bDataEditView = true; 
        action.bDataListView = true;
        commands.Add(action.title, action);
      }
      return commands;
    }

    // punto interno o esterno all'area
    public bool isPointInternal(point3D pt)
    {
      // Tests in plan (x, y only) against the resolved points, treated as a polygon whether or not
      // Chiusa is set.
      return geometry.isPointInArea(this.loadCoords(0), pt.x, pt.y);
    }

    #region DEFINIZIONE PROPRIETA'
    
    [CategoryAttribute("A) Generale")]
    public string Nome
    {
      get { return getVarS("Nome"); }
      set { setVar("Nome", value); }
    }

    [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(edsMultilineStringConverter))]
    [DisplayName("Punti")]
    [Description("Punti topografici")]
    [CategoryAttribute("A) Generale")]
    public string Punti
    {
      get { return getVarS("Punti"); }
      set { setVar("Punti", value); }
    }

    [Description("Indica se la poligonale è chiusa")]
    [CategoryAttribute("A) Generale")]
    [TypeConverter(typeof(edsBooleanConverter))]
    public bool Chiusa
    {
      get { return getVarB("Chiusa"); }
      set { setVar("Chiusa", value); }
    }

    #endregion

    // metodo di disegno
    public override void draw(csiDrawMode mode)
    {

      csiObject layer = component.getDrawObject(mode.cadView);
      mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
      string oldlayer = mode.cadView.changeLayer(getLayerName(mode));
      // Only model-space drawing produces output. In every case the previous layer is restored
      // afterwards.
      if (mode.drawmode == csiDrawModeType.MODEL_SPACE)
      {

        coords = loadCoords(mode.drawmode);
        if (coords.Length > 0)
        {
          csiColor color = csiColor.foreground;
          csiStile tps = component.getStile(this.Stile);
          // The style's plan line colour overrides the default foreground colour when the style
          // exists.
          if (tps != null) color = tps.ColoreLineaPianta;
          mode.cadView.setColor(color);
          mode.cadView.setTooltip(getTooltip(mode));
          mode.cadView.setLink(getLink());
          mode.cadView.polylineStart(color, "VUOTO", coords.Length);
          foreach (point3D pt in coords) mode.cadView.polylineAdd(pt.x, pt.y);
          // The polyline is closed according to Chiusa, not by repeating the first point.
          mode.cadView.polylineEnd(this.Chiusa);
        }
      }
      mode.cadView.changeLayer(oldlayer);
    }
  }
}
