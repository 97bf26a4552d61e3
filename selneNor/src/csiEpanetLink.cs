/*
 * Models a network link as a polyline whose vertices are cached in the coords field and stored in
 * the "Coordinate" variable as a flat semicolon list of x;y;z triples. loadCoords parses that
 * string once and then keeps returning the cache, and saveCoords writes the string and the cache
 * together, so the editing methods (move, insert, remove, reverse, expand, rotate, split) all
 * follow a load, modify, save pattern. Vertices are held relative to the reference returned by
 * getRif, and world positions are shifted by that reference on the way in and out. The setLocation
 * overloads also fill StartNode and EndNode from node objects found at the line's ends.
 * getCommands builds the menu entries, and ExecuteAction handles them by resolved title or by
 * action code.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
  public class csiEpanetLink : csiObject, ICsiPolyline
  {
    public const string catGeneral = "A) General";
    public const string catResults = "B) Results";

    /// <summary>
    /// Site object loaded by init. Both getRif overloads dereference it, so init must run before
    /// any reference lookup.
    /// </summary>
    public csiTerritorio map = null;
    /// <summary>
    /// Cached vertices in local coordinates (world minus the getRif offset), where null means not
    /// parsed yet. loadCoords returns this array as it is when it is non-null, so code that writes
    /// "Coordinate" directly must reset it to null, as the -1 action in ExecuteAction does.
    /// </summary>
    public point3D[] coords = null;

    /// <summary>
    /// Does not call init, so map and the style list stay unset until init is called separately.
    /// </summary>
    public csiEpanetLink(csiComponent component)
      : base(component)
    {
    }

    /// <summary>
    /// Unlike the one-argument constructor, runs init at once, so map and the style list are ready
    /// after construction.
    /// </summary>
    public csiEpanetLink(csiComponent component, int index)
      : base(component, index)
    {
      init();
    }

    public override void setDefault()
    {
      base.setDefault();
      // Takes the next free name for this object type from the component, so a new link does not
      // start with a duplicate key.
      Name = component.getNextName(csiType(), "Name", "");
    }

    public override void init()
    {
      base.init();

      // Takes site object number 1. The cast throws InvalidCastException if that object is not a
      // csiTerritorio.
      map = (csiTerritorio)component.getObject((int)csiOt.site, 1);
      // _ListofStili is static, so each init refills the one list shared by all links and read by
      // the Stile converter.
      _ListofStili = component.fillStringList(_ListofStili, 258,
        "Nome", "Elemento", objectName(), true);
      // The placeholder is exactly what the Stile getter returns while _ListofStili is null, so
      // this also covers a list that has not been filled.
      if (Stile.Equals("") || Stile.Equals("(non assegnato)"))
        setVar("Stile", objectName());
    }

    public override string language()
    {
      return "US-en";
    }

    public override int csiParent()
    {
      return (int)csiOt.site;
    }

    public override string[] csiParentRelation()
    {
      return new string[] { "$ID", "1" };
    }

    public override string getName()
    {
      return Name;
    }

    public override string getPropKeyName()
    {
      return "Name";
    }

    public override void copyFrom(csiObject csiObj)
    {
      base.copyFrom(csiObj);
      // Throws InvalidCastException when the source is not a csiEpanetLink.
      csiEpanetLink obj = (csiEpanetLink)csiObj;
      setVar("X", obj.X);
      setVar("Y", obj.Y);
      setVar("Z", obj.Z);
      // This is the source's own cached array, so the deep copy below is what keeps edits to this
      // link from moving the source's vertices.
      point3D[] src = obj.loadCoords();
      coords = Equals(src, null) ? null :
        src.Select(p => new point3D(p)).ToArray();
      // A source with no coordinates leaves coords null. In that case a default two-vertex line
      // (0,0,0)-(1000,1000,0) is written instead.
      if (!Equals(coords, null))
        saveCoords(coords);
      else {
        // The raw "Coordinate" write is bracketed by syncronize(false)/(true), the same way
        // moveLocation brackets its coordinate changes.
        syncronize(false);
        setVar("Coordinate", "0;0;0;1000;1000;0");
				// needed to load values
        coords = loadCoords();
        syncronize(true);
      }
    }

    public bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
    {
      // Search tolerance for nodes at the line's ends. The same value is used for both ends and
      // both node types.
      double tol = 1.0;

      csiRifInfo rifMap = new csiRifInfo(0, 0, 0, 1, 0);
      coords = new point3D[X.Length];
      // Z is ignored: points are built from X and Y only, each shifted by rifMap's x and y.
      for (int i = 1; i <= X.Length; i++)
        coords[i - 1] = new point3D(X[i - 1] - rifMap.x, Y[i - 1] - rifMap.y);
      saveCoords(coords);

			// trova i nodi iniziale e finale
      if (!Equals(coords, null) && coords.Length >= 2) {
        csiObject objn = null;
				// cerca nodo iniziale
        objn = csiEpanetNode.find(component, (int)csiOt.epanetCircleNode,
          coords[0].toScale(0.01, 1), tol);
        if (!Equals(objn, null))
          StartNode = objn.getVarS("Name");
        else {
          objn = csiEpanetNode.find(component,
            (int)csiOt.epanetLinearNode, coords[0].toScale(0.01, 1), tol);
          if (!Equals(objn, null))
            StartNode = objn.getVarS("Name");
        }
				// cerca nodo finale
        objn = csiEpanetNode.find(component, (int)csiOt.epanetCircleNode,
          coords[X.Length - 1].toScale(0.01, 1), tol);
        if (!Equals(objn, null))
          EndNode = objn.getVarS("Name");
        else {
          objn = csiEpanetNode.find(component, (int)csiOt.epanetLinearNode,
            coords[X.Length - 1].toScale(0.01, 1), tol);
          if (!Equals(objn, null))
            EndNode = objn.getVarS("Name");
        }
      }

      // Returns true on every path, including when no node was matched.
      return true;
    }

    /// <summary>
    /// Returns the cache when present. Otherwise it parses "Coordinate" in the component's culture.
    /// Example: "0;0;0;1000;1000;0" gives six fields, so two points (0,0,0) and (1000,1000,0).
    /// </summary>
    public override point3D[] loadCoords()
    {
      if (!Equals(coords, null)) return coords;
      string[] elem;
      string strc = getVarS("Coordinate");
      // With an unset or empty string the cache is still null here, so these early returns give
      // null.
      if (Equals(strc, null)) return coords;
      if (strc.Equals("")) return coords;
      elem = strc.Split(new char[] { ';' });
      // Fewer than six fields cannot make two points, so the method returns null without caching
      // anything.
      if (elem.Length < 6) return null;
      coords = new point3D[elem.Length / 3];
      // i walks the 1-based start of each triple (1, 4, 7, ...), and c counts points, so
      // elem[i-1], elem[i] and elem[i+1] are x, y and z.
      for (int i = 1, c = 1; i <= elem.Length; i += 3, c++) {
        double x = Convert.ToDouble(elem[i - 1], component.csiCulture);
        double y = Convert.ToDouble(elem[i], component.csiCulture);
        double z = Convert.ToDouble(elem[i + 1], component.csiCulture);
        // Values are rounded to six decimals, so a save and load round trip can change values
        // beyond that precision.
        coords[c - 1] = new point3D(Math.Round(x, 6), Math.Round(y, 6),
          Math.Round(z, 6));
      }

      return coords;
    }

    public override void saveCoords(point3D[] coords)
    {
      // With no data row nothing happens, and the cache is not updated either.
      if (Equals(row, null)) return;
      string strc = "";
      // Builds x;y;z per point, with ";" between points. Example: (1,2,0),(3,4,0) gives
      // "1;2;0;3;4;0".
      for (int i = 1; i <= coords.Length; i++) {
        if (i > 1) strc += ";";
        strc += coords[i - 1].x.ToString(component.csiCulture) + ";" +
          coords[i - 1].y.ToString(component.csiCulture) + ";" +
          coords[i - 1].z.ToString(component.csiCulture);
      }
      setVar("Coordinate", strc);
      // Keeps the caller's array itself as the cache, not a copy, so later changes to that array
      // change this link's vertices.
      this.coords = coords;
    }

    public override string getLabelCoordsExtra(csiDrawMode mode,
      double x, double y)
    {
      csiObject obj = component.getDrawObject(mode.cadView);
      csiRifInfo rif = getRif(obj);
      // Converts the cursor to local coordinates and looks for a vertex within 5 units on both
      // axes. It reads the cache directly, so an unloaded cache gives index 0 and an empty label.
      int ptIndex = getIndexVertex(coords, x - rif.x, y - rif.y, 5);
      if (ptIndex > 0)
        return ptIndex.ToString();
      else
        return "";
    }

    public override csiRifInfo getRif()
    {
      return map.getChildRif();
    }

    public override csiRifInfo getRif(double x, double y)
    {
      return map.getChildRif(x, y);
    }

    public override csiCheck getCheck(checkMode mode)
    {
      // Duplicate names are rejected only on insert. An empty name is rejected in every mode.
      if (mode == checkMode.insert &&
        component.getDataCount(csiType(), "Name", Name) > 0)
        return csiCheck.getFalse("Name already present");

      if (Name.Equals(""))
        return csiCheck.getFalse("Name missing");
      else
        return csiCheck.getTrue();
    }

    public override string getGeometryType()
    {
      return "lineare";
    }

    public override string find(object sender, string varname, string value)
    {
      // Any property ending in "Node" (StartNode, EndNode) opens a picker of circle nodes. It
      // returns the picked name, or an empty string if nothing is picked.
      if (varname.EndsWith("Node")) {
        csiObject o = csiActionCommand.SelectByListEditor(component,
          this, "Seleziona nodo", (int)csiOt.epanetCircleNode, "", true);
        if (o != null) return o.getVarS("Name");
        return "";
      }

      return base.find(sender, varname, value);
    }

    public override bool setLocation(csiDrawMode mode,
      double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req,
      int index)
    {
      csiRifInfo rif = getRif();
      // Only draw mode 0 changes anything. Other modes return true and leave the geometry
      // untouched.
      if (mode.drawmode == 0) {
        coords = new point3D[X.Length];
        for (int i = 1; i <= X.Length; i++)
          coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0);
        saveCoords(coords);
        // Node lookups use the raw input points, not the shifted coords, with tolerance 0.1 and
        // circle nodes only.
        csiEpanetNode objs = csiEpanetNode.find(component,
          (int)csiOt.epanetCircleNode, new point3D(X[0], Y[0]), 0.1);
        csiEpanetNode obje = csiEpanetNode.find(component,
          (int)csiOt.epanetCircleNode, new point3D(X[X.Length - 1],
          Y[X.Length - 1]), 0.1);
        // The nodes are assigned only when both ends match. A single match leaves both StartNode
        // and EndNode unchanged.
        if (objs != null && obje != null) {
          StartNode = objs.Name;
          EndNode = obje.Name;
        }
      }
      return true;
    }

    public override bool newGraphObject(csiNewObjectRequest req)
    {
      csiActionCommand cmd = new csiActionCommand();
      cmd.cmd = (int)csiAction.COMPONENT_INSERT;
      cmd.target = req.cadview;
      // Object index 0 of this type serves as the template. It gets a fresh data row and defaults
      // before being sent as an insert command.
      cmd.csiObj = component.getObject(csiType(), 0);
      cmd.csiObj.createDataRow();
      cmd.csiObj.setDefault();
      cmd.ot_type = csiType();
      cmd.component = component;
      // A non-null result from handleCommand is treated as failure.
      if (component.handleCommand(cmd) != null) return false;
      return true;
    }

    public void setLine(point3D pt1, point3D pt2)
    {
      coords = new point3D[2];
      // Copies both points, so later changes to pt1 and pt2 do not move this line.
      coords[0] = new point3D(pt1);
      coords[1] = new point3D(pt2);
      saveCoords(coords);
    }

    public virtual void changePuntoBase(point3D pto)
    {
      // Each of X, Y and Z shifts the whole polyline and saves it, so this performs three separate
      // saves.
      X += pto.x;
      Y += pto.y;
      Z += pto.z;
    }

    public override void moveLocation(csiDrawMode mode, double dx, double dy)
    {
      syncronize(false);
      // The X and Y setters translate every vertex, so the whole line moves by (dx, dy) and keeps
      // its shape.
      X += dx;
      Y += dy;
      syncronize(true);
    }

    public virtual void moveVertex(csiDrawMode mode, int index,
      double dx, double dy)
    {
      // index is 1-based and must be between 1 and the vertex count. Outside that range the array
      // access throws IndexOutOfRangeException.
      coords = loadCoords();
      if (Equals(coords, null)) return;
      coords[index - 1].x += dx;
      coords[index - 1].y += dy;
      saveCoords(coords);
    }

    public virtual void removeVertex(int index)
    {
      coords = loadCoords();
      if (Equals(coords, null)) return;
      coords = Polygon.removeVertex(coords, index);
      coords = Polygon.trasform2Standard(coords);
      saveCoords(coords);
    }

    public virtual void insertVertex(csiDrawMode mode, int index,
      double x, double y)
    {
      coords = loadCoords();
      if (Equals(coords, null)) return;
      csiRifInfo rif = getRif();
      // x and y arrive in world coordinates and are made local before insertion.
      coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
      coords = Polygon.trasform2Standard(coords);
      saveCoords(coords);
    }

    public virtual void insertVertexRelative(csiDrawMode mode, int index,
      double dx, double dy)
    {
      coords = loadCoords();
      if (Equals(coords, null)) return;
      // Out-of-range indices are ignored. Unlike insertVertex, the result is not passed through
      // trasform2Standard.
      if (index < 1 || index > coords.Length) return;
      double x = coords[index - 1].x + dx;
      double y = coords[index - 1].y + dy;
      coords = Polygon.insertVertex(coords, index, x, y);
      saveCoords(coords);
    }

    public virtual void invertVertex()
    {
      coords = loadCoords();
      if (Equals(coords, null)) return;
      // Reverses the cached points in place. StartNode and EndNode are left unchanged.
      Array.Reverse(coords);
      saveCoords(coords);
    }

    public virtual void setFirstPointVertex(csiDrawMode mode, int index)
    {
      coords = loadCoords();
      if (Equals(coords, null)) return;
      System.Collections.Generic.List<point3D> pts = new
        System.Collections.Generic.List<point3D>();
      // Rotates the order so vertex index comes first. Example: four vertices with index 3 give 3,
      // 4, 1, 2. Index 1 keeps the order unchanged.
      for (int i = index; i <= coords.Length; i++)
        pts.Add(new point3D(coords[i - 1]));
      for (int i = 1; i < index; i++)
        pts.Add(new point3D(coords[i - 1]));
      saveCoords(pts.ToArray());
    }

    public virtual string checkOperation(csiDrawMode mode,
      csiPolylineOperation op)
    {
      return "";
    }

    public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
    {
      // Uses the layer color unless the link's style is defined for this element type, in which
      // case it uses that style's plan line color.
      csiColor color = csiColor.byLayer;
      csiShape2D shape = new csiShape2D(this);
      shape.setTooltip(getTooltip(mode));
      shape.setLink(csiType(), ID);
      csiStile s = component.getStile(this.Stile);
      if (s != null && s.Elemento != null &&
        s.Elemento.Equals(objectName()))
        color = s.ColoreLineaPianta;
      shape.color = color;
      point3D[] linecoords = loadCoords();
      if (linecoords == null || linecoords.Length == 0) return shape;
      int numpt = linecoords.Length;
      point3D[] act_pnts = new point3D[numpt];
      // Copies the points first so that the recentring below does not alter the stored vertices.
      for (int i = 1; i <= act_pnts.Length; i++)
        act_pnts[i - 1] = new point3D(linecoords[i - 1].x,
          linecoords[i - 1].y, linecoords[i - 1].z);
      // ricentra il poligono
      point3D pt = act_pnts[0];
      // pt is the same object as act_pnts[0]. Walking backwards zeroes that point last, so every
      // other point is shifted by its original value. Example: (10,5),(13,9) becomes (0,0),(3,4).
      foreach (point3D pn in act_pnts.Reverse()) {
        pn.x -= pt.x; pn.y -= pt.y;
      }
      shape.setPolyline("VUOTO", csiColor.black, act_pnts, false, 0, "");
      // The translation moves the shape back to the first vertex plus the reference. In the
      // example that is (rif.x+10, rif.y+5).
      if (!Equals(rif, null))
        shape.translate(rif.x + linecoords[0].x, rif.y + linecoords[0].y);
      else
        shape.translate(linecoords[0].x, linecoords[0].y);
      return shape;
    }

    public override void draw(csiDrawMode mode)
    {
      csiObject cdraw = component.getDrawObject(mode.cadView);
      mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
      // Draws on a layer named after the element type and restores the previous layer afterwards.
      string oldlayer = mode.cadView.changeLayer(objectName());
      component.drawReferences(mode, getLink());
      // References are drawn in every mode, but the shape itself only in draw mode 0.
      if (mode.drawmode == 0) {
        csiRifInfo rif = getRif(cdraw);
        csiShape2D shape = getShape2D(mode, rif);
        if (shape != null)
          shape.draw(mode.cadView);
      }
      mode.cadView.changeLayer(oldlayer);
    }

    public override Dictionary<string, csiActionCommand> getCommands()
    {
      // Titles are the dictionary keys, and ExecuteAction resolves actions back to titles, so
      // titles must be unique. Dictionary.Add throws ArgumentException if the base dictionary
      // already holds one of them.
      Dictionary<string, csiActionCommand> dict = base.getCommands();
      if (Equals(dict, null))
        dict = new Dictionary<string, csiActionCommand>();
      csiActionCommand cmd = new csiActionCommand(component, this);
      cmd.cmd = (int)csiAction.VAR_SHOW;
      cmd.ot_type = csiType();
      cmd.objID = ID;
      cmd.title = "Properties";
      cmd.icon = RibbonButton.ellipse;
      cmd.bDataListView = true;
      cmd.bCADView = true;
      dict.Add(cmd.title, cmd);
			// aggiorna
      cmd = new csiActionCommand(component, this);
      cmd.cmd = (int)csiAction.EVENT;
      cmd.cmd_cad = (int)csiDrawAction.POLYLINE;
      cmd.ot_type = csiType();
      cmd.objID = ID;
      cmd.title = "Update";
      cmd.icon = RibbonButton.plot_polypt;
      cmd.bCADView = true;
      cmd.bDataEditView = true;
      cmd.drawmode = 1;
      dict.Add(cmd.title, cmd);
			// vai a location
      cmd = new csiActionCommand(component, this);
      cmd.cmd = (int)csiAction.EVENT;
      cmd.cmd_cad = (int)csiDrawAction.GOTOOD;
      cmd.ot_type = csiType();
      cmd.objID = ID;
      cmd.title = "Localize";
      cmd.icon = RibbonButton.global;
      cmd.bDataEditView = true;
      cmd.bDataListView = true;
      dict.Add(cmd.title, cmd);
      cmd = new csiActionCommand(component, this);
      cmd.cmd = (int)csiAction.GRAPH;
      cmd.ot_type = csiType();
      cmd.objID = ID;
      cmd.title = "Graph";
      cmd.icon = RibbonButton.system_monitor_o;
      cmd.bDataEditView = true;
      cmd.bCADView = true;
      cmd.bDataListView = true;
      dict.Add(cmd.title, cmd);
			// modifica
      if (!csiConfig.getValue("View2D.Disable", false)) {
        cmd = new csiActionCommand(component, this);
        cmd.cmd = (int)csiAction.EVENT;
        cmd.cmd_cad = (int)csiDrawAction.CHANGE;
        // Action -1 matches the ExecuteAction branch that replaces "Coordinate" with param3.
        cmd.action = -1;
        cmd.bMultipleAction = false;
        cmd.ot_type = csiType();
        cmd.objID = ID;
        cmd.title = "Modify shape from polyline";
        dict.Add(cmd.title, cmd);
				// espandi
        cmd = new csiActionCommand(component, this);
        cmd.bSend2obj = true;
        // The values -2 here and -3 below match the ExecuteAction branches that call expandVertex
        // and invertVertex.
        cmd.cmd = -2;
        cmd.ot_type = csiType();
        cmd.objID = ID;
        cmd.title = "Grow verticies";
        cmd.bRefreshView = false;
        dict.Add(cmd.title, cmd);
				// inverti direzione
        cmd = new csiActionCommand(component, this);
        cmd.bSend2obj = true;
        cmd.cmd = -3;
        cmd.bRefreshView = false;
        cmd.ot_type = csiType();
        cmd.objID = ID;
        cmd.title = "Invert Direction";
        cmd.bRefreshView = false;
        dict.Add(cmd.title, cmd);
				// dividi polilinea
        cmd = new csiActionCommand(component, this);
        cmd.cmd = (int)csiAction.EVENT;
        cmd.cmd_cad = (int)csiDrawAction.SPLIT;
        // Records this entry's position in the dictionary as its action number.
        cmd.action = dict.Count + 1;
        cmd.ot_type = csiType();
        cmd.objID = ID;
        cmd.title = "Divide";
        dict.Add(cmd.title, cmd);
      }
      cmd = new csiActionCommand(component, this);
      cmd.cmd = 26;
      cmd.ot_type = csiType();
      cmd.objID = ID;
      cmd.icon = RibbonButton.navigate_plus;
      cmd.title = "Modify shape from table";
      cmd.scala = 100.0;
      cmd.scala2 = 1.0;
      cmd.text = "metri";
      cmd.bMultipleAction = false;
      dict.Add(cmd.title, cmd);

      return dict;
    }

    public override bool ExecuteAction(object sender, int action,
      int param1, int param2, string param3)
    {
      // Rebuilds the command list to turn the action number back into a title. "Divide" is matched
      // by title, and the other cases by raw action code.
      string title = component.getCommandKey(getCommands(), action);
      if (title.Equals("Divide")) {
        // getNumVertex also loads coords, which getNearestVertex reads below.
        if (getNumVertex() < 3) {
          csiActionCommand.ShowMessage(component, this,
            "Impossibile dividere elemento con meno di " + "tre vertici");
          return true;
        }
				// se e' un punto dividi polilinea -> divide by vertex
        if (!param3.Equals("")) {
          // param3 is expected as "x;y". These values are parsed in the current culture, not
          // csiCulture, and compared with local vertex positions without any reference shift.
          string[] vals = param3.Split(new char[] { ';' });
          if (vals.Length == 2) {
            int posv = getNearestVertex(coords, Convert.ToDouble(vals[0]),
              Convert.ToDouble(vals[1]));
            if (posv >= 1) {
              // sender must be an IEdsCADView, otherwise the cast throws.
              splitByVertex(((IEdsCADView)sender).getCsiDrawMode(), posv);
              return true;
            }
          }
          // A Divide with a malformed point or no nearest vertex is still reported as handled.
          // Only an empty param3 falls through to the base class.
          return true;
        }
      } else {
        if (action == 99) {
          // Action 99 returns false without reaching the base class.
          return false;
        } else if (action == -1) {
          setVar("Coordinate", param3);
          // Clearing the cache makes the next loadCoords parse the new string.
          coords = null;
          return true;
        } else if (action == -2) {
          expandVertex();
          csiActionCommand.Redraw(component, sender, csiType(), ID, false);
          return true;
        } else if (action == -3) {
          invertVertex();
          csiActionCommand.Redraw(component, sender, csiType(), ID, false);
          return true;
        } else if (action == -4) {
          // Deletes all existing vertex objects of the vertex type before rebuilding them from the
          // current coordinates.
          component.clearData(getTypeVertex());
          makeVertex();
          showVertex();
          return true;
        }
      }

      return base.ExecuteAction(sender, action, param1, param2, param3);
    }

    public virtual double getLunghezza()
    {
      return getLunghezza(true);
    }

    /// <summary>
    /// Sums segment lengths, in 3D or in plan. Example: (0,0,0),(3,4,0),(3,4,12) gives 5+12=17 in
    /// 3D and 5+0=5 in plan. It does not read or update the Length property.
    /// </summary>
    public virtual double getLunghezza(bool b3D)
    {
      double lung = 0;
      if (Equals(coords, null)) coords = loadCoords();
      if (Equals(coords, null)) return lung;
      for (int i = 1; i < coords.Length; i++) {
        if (b3D)
          lung += Math.Sqrt(Math.Pow(coords[i].y -
            coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2) +
            Math.Pow(coords[i].z - coords[i - 1].z, 2));
        else
          lung += Math.Sqrt(Math.Pow(coords[i].y -
            coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2));
      }
      return lung;
    }

    public double[] calcGeometry(point3D[] points)
    {
      // z is dropped, and only the x and y arrays reach the geometry routine.
      if (Equals(points, null)) return null;
      double[] x = new double[points.Length];
      double[] y = new double[points.Length];
      for (int i = 1; i <= points.Length; i++) {
        x[i - 1] = points[i - 1].x;
        y[i - 1] = points[i - 1].y;
      }
      return geometry.calcGeometriaPolilinea(x, y);
    }

    public int getIndexVertex(point3D[] coords, double x, double y,
      double eps)
    {
      // Returns the 1-based index of the first vertex inside a square of half-side eps around (x,
      // y), or 0 if there is none.
      if (Equals(coords, null) || coords.Length == 0) return 0;
      for (int i = 1; i <= coords.Length; i++) {
        double a = Math.Abs(coords[i - 1].x - x);
        double b = Math.Abs(coords[i - 1].y - y);
        if (a <= eps && b <= eps) return i;
      }
      return 0;
    }

    public int getNearestVertex(point3D[] coords, double x, double y)
    {
      if (Equals(coords, null) || coords.Length == 0) return 0;
      point3D ptin = new point3D(x, y, 0);
      int index = 1;
      // true is the same flag that getProg passes as b3D, and the query point has z 0. A strict
      // "<" makes the earliest vertex win ties.
      double geomin = geometry.getDist(ptin, coords[0], true);
      for (int i = 2; i <= coords.Length; i++) {
        double geo = geometry.getDist(ptin, coords[i - 1], true);
        if (geo < geomin) {
          geomin = geo;
          index = i;
        }
      }
      return index;
    }

    public int getNearestVertex(csiDrawMode mode, point3D[] coords,
      double x, double y, bool bLocal)
    {
      // With bLocal false, x and y are world coordinates and are shifted by the draw object's
      // reference before comparing.
      if (bLocal) return getNearestVertex(coords, x, y);
      csiObject obj = component.getDrawObject(mode.cadView);
      csiRifInfo rif = getRif(obj);
      return getNearestVertex(coords, x - rif.x, y - rif.y);
    }

    /// <summary>
    /// Estimates the distance along the line to (x, y). It takes the plan distance to the nearest
    /// vertex and adds lenPt times the cosine of the angle that calcAngle returns for an adjacent
    /// segment.
    /// </summary>
    public double getProgByPoint(csiDrawMode mode, double x, double y,
      bool bLocal)
    {
      double prog = 0;
      // coordinate del punto iniziale
      int numPt = getNearestVertex(mode, loadCoords(), x, y, bLocal);
      // No coordinates yield 0.
      if (numPt == 0) return prog;
      if (!bLocal) {
        csiRifInfo rif = getRif(component.getDrawObject(mode.cadView));
        x -= rif.x;
        y -= rif.y;
      }
      // Lunghezza del segmento di retta tra il punto selezionato e questo
      double lenPt = geometry.getDist(x, y, coords[numPt - 1].x,
        coords[numPt - 1].y);
      double ang = 0;
      if (numPt == 1) {
        ang = geometry.calcAngle(coords[numPt - 1].x,
          coords[numPt - 1].y, coords[numPt].x, coords[numPt].y);
        prog = getProg(numPt, false) + (lenPt * (Math.Cos(ang)));
      } else if (numPt == getNumVertex()) {
        ang = geometry.calcAngle(coords[numPt - 1].x,
          coords[numPt - 1].y, coords[numPt - 2].x, coords[numPt - 2].y);
        prog = getProg(numPt, false) + (lenPt * (Math.Cos(ang)));
      } else {
        // capisco se conveniva scegliera punto precedente o successivo al
        // vertice selezionato
        double lenA = geometry.getDist(x, y, coords[numPt - 2].x,
          coords[numPt - 2].y);
        double lenP = geometry.getDist(x, y, coords[numPt].x, coords[numPt].y);
        // For interior vertices, the segment on the side of whichever neighbour is closer to the
        // point is used.
        if (lenP < lenA)
          ang = geometry.calcAngle(coords[numPt - 1].x,
            coords[numPt - 1].y, coords[numPt].x, coords[numPt].y);
        else
          ang = geometry.calcAngle(coords[numPt - 1].x,
            coords[numPt - 1].y, coords[numPt - 2].x, coords[numPt - 2].y);
        prog = getProg(numPt, false) + (lenPt * (Math.Cos(ang)));
      }
      return prog;
    }

    public void splitByVertex(csiDrawMode mode, int i)
    {
      // The clone gets defaults and then copyFrom, so it takes this link's style, nodes and a deep
      // copy of its points before its vertices are trimmed.
      csiElement newpoly = (csiElement)clone();
      if (!Equals(newpoly, null)) {
        newpoly.setDefault();
        newpoly.copyFrom(this);
        newpoly.coords = loadCoords();
        System.Collections.Generic.List<point3D> ptis = new
          System.Collections.Generic.List<point3D>();
        // The new link keeps vertices i to the end, and this link keeps 1 to i. Vertex i belongs
        // to both. Example: five vertices with i=3 give 3,4,5 and 1,2,3.
        for (int n = i; n <= newpoly.coords.Length; n++)
          ptis.Add(new point3D(newpoly.coords[n - 1]));
        newpoly.saveCoords(ptis.ToArray());
        component.addNewObject(newpoly);
        ptis.Clear();
        for (int n = 1; n <= i; n++)
          ptis.Add(new point3D(coords[n - 1]));
        saveCoords(ptis.ToArray());
      }
    }

    public bool isStartVertex(double x, double y)
    {
      // A match needs both axes within 0.01 in local coordinates. No coordinates give false.
      double tol = 0.01;
      coords = loadCoords();
      if (Equals(coords, null) || coords.Length == 0) return false;
      if (Math.Abs(coords[0].x - x) > tol || Math.Abs(coords[0].y - y) > tol)
        return false;
      return true;
    }

    public bool isEndVertex(double x, double y)
    {
      double tol = 0.01;
      coords = loadCoords();
      if (Equals(coords, null) || coords.Length == 0) return false;
      if (Math.Abs(coords[coords.Length - 1].x - x) > tol ||
        Math.Abs(coords[coords.Length - 1].y - y) > tol)
        return false;
      return true;
    }

    /// <summary>
    /// rot1 is the incoming and rot2 the outgoing segment direction at 1-based vertex i, in
    /// degrees, and each stays 0 where no such segment exists. Example: (0,0),(1,0),(1,1) at i=2
    /// gives rot1=0 and rot2=90. pos 0 then returns 90, because a zero incoming angle falls back to
    /// the outgoing one. pos 3 returns the turn, 90. Unknown pos values return 0.
    /// </summary>
    public double getRotZVertex(int i, int pos)
    {
      double rot1 = 0;
      double rot2 = 0;
      if (Equals(coords, null)) coords = loadCoords();
      if (i > 1 && coords.Length >= i)
        rot1 = Math.Atan2(coords[i - 1].y - coords[i - 2].y,
          coords[i - 1].x - coords[i - 2].x) * 180 / Math.PI;
      if (i < coords.Length)
        rot2 = Math.Atan2(coords[i].y - coords[i - 1].y,
          coords[i].x - coords[i - 1].x) * 180 / Math.PI;
      if (pos == 0) {
        if (rot1 != 0)
          return rot1;
        else if (rot2 != 0)
          return rot2;
        return 0;
      } else if (pos == 1) {
        return rot1;
      } else if (pos == 2) {
        return rot2;
      } else if (pos == 3) {
        return rot2 - rot1;
      }
      return 0;
    }

    public point3D getFirstVertex()
    {
      if (Equals(coords, null)) coords = loadCoords();
      if (Equals(coords, null)) return null;
      return coords[0];
    }

    public point3D getLastVertex()
    {
      if (Equals(coords, null)) coords = loadCoords();
      if (Equals(coords, null)) return null;
      return coords[coords.Length - 1];
    }

    public point3D getVertex(int i)
    {
      if (Equals(coords, null)) coords = loadCoords();
      if (Equals(coords, null)) return null;
      // i is 1-based.
      return coords[i - 1];
    }

    public int getNumVertex()
    {
      if (Equals(coords, null)) coords = loadCoords();
      // Missing coordinates count as zero vertices rather than throwing.
      if (Equals(coords, null)) return 0;
      return coords.Length;
    }

    /// <summary>
    /// Called after expandVertex with the vertex count from before expansion.
    /// </summary>
    public virtual void onExpandVertex(int numVertexBefore)
    {
		// per le estensioni
    }

    public void expandVertex()
    {
      System.Collections.Generic.List<point3D> pts = new
        System.Collections.Generic.List<point3D>();
      coords = loadCoords();
      int lenold = coords.Length;
      // Adds the midpoint after each vertex except the last, so n vertices become 2n-1. Example:
      // (0,0,0),(2,4,6) gets (1,2,3) between them. The original point objects are reused, not
      // copied.
      for (int i = 1; i <= coords.Length; i++) {
        if (i < coords.Length) {
          point3D pt1 = coords[i - 1];
          point3D pt2 = coords[i];
          point3D pt3 = new point3D((pt1.x + pt2.x) / 2, (pt1.y + pt2.y) / 2,
            (pt1.z + pt2.z) / 2);
          pts.Add(pt1); pts.Add(pt3);
        } else
          pts.Add(coords[i - 1]);
      }
      saveCoords(pts.ToArray());
      onExpandVertex(lenold);
    }

    /// <summary>
    /// Cumulative distance from the first vertex to 1-based vertex v. Example: (0,0),(3,4),(6,8)
    /// gives 0 for v=1, 5 for v=2 and 10 for v=3. A v past the end gives the full length.
    /// </summary>
    public double getProg(int v, bool b3D)
    {
      double l = 0;
      if (Equals(coords, null)) coords = loadCoords();
      for (int i = 1; i <= coords.Length; i++) {
        if (i > 1)
          l += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
        if (i == v) break;
      }
      return l;
    }

    /// <summary>
    /// Returns the 1-based vertex whose cumulative distance is within geometry.PREC of prog, or 0.
    /// It reads the cache without loading it.
    /// </summary>
    public int getVertexByProg(double prog, bool b3D)
    {
      double progAccum = 0;
      for (int i = 1; i <= coords.Length; i++) {
        if (i > 1)
          progAccum += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
        if (Math.Abs(prog - progAccum) < geometry.PREC)
          return i;
      }
      return 0;
    }

    /// <summary>
    /// Finds the first segment whose end lies past prog and steps along it from its start. Example:
    /// (0,0),(3,4),(6,8) with prog 7 gives 7-5=2 along the second segment, so (4.2,5.6). A prog of
    /// 0 gives the first vertex, and a prog past the end gives the last vertex. z is always 0.
    /// </summary>
    public point3D getPointByProg(double prog, bool b3D)
    {
      double progAccum = 0;
      for (int i = 1; i <= coords.Length; i++) {
        if (i > 1)
          progAccum += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
        if ((progAccum - prog) > 0) {
          double len = prog - getProg(i - 1, b3D);
          point3D pt = new point3D(0, 0);
          double ang = Math.Atan2(coords[i - 1].y - coords[i - 2].y,
            coords[i - 1].x - coords[i - 2].x);
          pt.x = coords[i - 2].x + (len * Math.Cos(ang));
          pt.y = coords[i - 2].y + (len * Math.Sin(ang));
          return pt;
        }
      }

      return new point3D(coords[coords.Length - 1].x, coords[coords.Length - 1].y, 0);
    }

    /// <summary>
    /// Lists elements other than excludeName whose first vertex ("I.") or last vertex ("E.") lies
    /// within prec of pt in plan. An element matching at both ends is listed once, as "I.".
    /// </summary>
    public static string[] getConvergentElements(csiObject[] elements, point3D pt,
      double prec, string excludeName)
    {
      System.Collections.Generic.List<string> res = new
        System.Collections.Generic.List<string>();
      if (!Equals(elements, null))
        for (int i = 1; i <= elements.Length; i++) {
          csiElement lele = (csiElement)elements[i - 1];
          if (lele.Nome.Equals(excludeName)) continue;
          lele.coords = lele.loadCoords();
          if (lele.coords[0].Equal2D(pt, prec))
            res.Add("I." + lele.getName());
          else if (lele.coords[lele.coords.Length - 1].Equal2D(pt, prec))
            res.Add("E." + lele.getName());
        }
      return res.ToArray();
    }

    #region function for vertex
    /// <summary>
    /// Virtual so a derived link can choose which object type makeVertex, showVertex, drawVertex
    /// and the -4 action work on.
    /// </summary>
    public virtual int getTypeVertex()
    {
      return (int)csiOt.epanetVertex;
    }

    /// <summary>
    /// Creates one vertex object per point, named Name.i and linked by position i. Its X and Y are
    /// the world position divided by 100. Example: rif.x 0 and x 250 give X 2.5.
    /// </summary>
    public virtual void makeVertex()
    {
      csiRifInfo rif = getRif();
      coords = loadCoords();
      for (int i = 1; i <= coords.Length; i++) {
        csiVertice v = new csiVertice(component);
        v.createDataRow();
        v.setDefault();
        v.Tipologia = component.getDefaultTipologia(v.csiType()).Nome;
        v.Link = getLink();
        v.LinkPos = i.ToString();
        v.Nome = Name + "." + i.ToString();
        v.X = ((rif.x + coords[i - 1].x) / 100);
        v.Y = ((rif.y + coords[i - 1].y) / 100);
        component.addNewObject(v);
      }
    }

    public virtual void showVertex()
    {
      csiActionCommand cmd = new csiActionCommand(component, this);
      cmd.cmd = (int)csiAction.QUERY;
      cmd.ot_type = getTypeVertex();
      cmd.title = "Vertici di " + objectName() + "." + Name;
      component.handleCommand(cmd);
    }

    public virtual void drawVertex(csiDrawMode mode, bool bOnlyInternal)
    {
      // Counts every object of the vertex type in the component, not only this link's. With one or
      // none, nothing is drawn.
      int numObj = component.getDataCount(getTypeVertex());
      if (numObj <= 1) return;
      int i = 1;
      int t = numObj;
      // bOnlyInternal skips the first and last vertex objects.
      if (bOnlyInternal) {
        i = 2;
        t = numObj - 1;
      }
      for (; i <= t; i++) {
        csiVertice pt = (csiVertice)component.getObject(getTypeVertex(), i);
        pt.draw(mode);
      }
    }
    #endregion function for vertex

    public override point3D getBasePoint()
    {
      // Built from the X, Y and Z getters, which is the first vertex in local coordinates.
      return new point3D(X, Y, Z);
    }

    public virtual void OnChangeBasePoint()
    {
      UpdateDraw = true;
    }

    public double[] getBounds()
    {
      // Bounds are minX, minY, maxX, maxY in local coordinates. An empty vertex array returns the
      // ±1e10 starting values.
      double[] bounds = new double[] { 1e10, 1e10, -1e10, -1e10 };
      coords = loadCoords();
      foreach (point3D pt in coords) {
        if (pt.x < bounds[0]) bounds[0] = pt.x;
        if (pt.x > bounds[2]) bounds[2] = pt.x;
        if (pt.y < bounds[1]) bounds[1] = pt.y;
        if (pt.y > bounds[3]) bounds[3] = pt.y;
      }
      return bounds;
    }

    public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt,
      point3D toPt)
    {
      UpdateDraw = true;
    }

    #region attributi da interfaccia
    /// <summary>
    /// The setter writes only a name that passes the primary key check. Otherwise it shows the key
    /// conflict and keeps the old name.
    /// </summary>
    [Category("A) General"), DescriptionAttribute("Name"),
      Position(1, 1, 1), Json(true)]
    public string Name
    {
      get { return getVarS("Name"); }
      set {
        if (checkPrimaryKey("Name", value)) setVar("Name", value);
        else showPrimaryKey("Name");
      }
    }

    /// <summary>
    /// Static and shared by all links. It is filled by init and read by the Stile getter and its
    /// converter.
    /// </summary>
    public static string[] _ListofStili = null;
    /// <summary>
    /// Offers _ListofStili as a closed drop-down for the Stile property only. Any other property
    /// gets null.
    /// </summary>
    class objStringConverter : StringConverter
    {
      public override bool GetStandardValuesSupported(
        ITypeDescriptorContext context)
      {
        return true;
      }

      public override bool GetStandardValuesExclusive(
        ITypeDescriptorContext context)
      {
        return true;
      }

      public override TypeConverter.StandardValuesCollection GetStandardValues(
        ITypeDescriptorContext context)
      {
        if (context.PropertyDescriptor.Name.Equals("Stile"))
          return new TypeConverter.StandardValuesCollection(_ListofStili);
        return null;
      }
    }

    [Category("A) General"), DescriptionAttribute("Stile"),
      TypeConverter(typeof(objStringConverter))]
    public string Stile
    {
      get {
        // Passes the first listed style as the second argument. It falls back to the placeholder
        // while the list is not filled.
        if (_ListofStili != null)
          return getCheckString("Stile", _ListofStili[0]);
        return "(non assegnato)";
      }

      set {
        setVar("Stile", value);
        // Every assignment triggers a redraw, including the one made by init.
        redraw();
      }
    }

    [Category("A) General"), DisplayName("Start Node"),
      Description("Name of the start node of the link"),
      Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
    public string StartNode
    {
      get { return getVarS("StartNode"); }
      set { setVar("StartNode", value); }
    }

    [Category("A) General"), DisplayName("End Node"),
      Description("Name of the end node of the link"),
      Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
    public string EndNode
    {
      get { return getVarS("EndNode"); }
      set { setVar("EndNode", value); }
    }

    /// <summary>
    /// A stored value that is separate from getLunghezza. Nothing in this class recomputes it from
    /// the coordinates.
    /// </summary>
    [Category("A) General"), DisplayName("Length"),
      Description("Length of the pipe"),
			TypeConverter(typeof(selneNorDoubleConverter)),
      SdM(uSdM.m, uSdM.ft)]
    public double Length
    {
      get { return getVarD("Length"); }
      set { setVar("Length", value); }
    }

    [Category("B) Posizione"), Extended(true), Position(0, -1, 0),
      TypeConverter(typeof(selneNorDoubleConverter)),
      Decimal(2), Description("Coordinata relativa X del punto base"), SdM(uSdM.cm, uSdM.inch)]
    public double X
    {
      // X is the first vertex's local x, or 0 without coordinates.
      get {
        if (Equals(coords, null)) coords = loadCoords();
        if (Equals(coords, null)) return 0;
        if (coords.Length == 0) return 0;
        return coords[0].x;
      }
      // Shifts every vertex by the change so the shape is kept. Example: X going from 10 to 15
      // adds 5 to each x.
      set {
        if (Equals(coords, null)) coords = loadCoords();
        if (Equals(coords, null)) return;
        if (coords.Length == 0) return;
        double deltax = value - coords[0].x;
        foreach (point3D pt in coords)
          pt.x += deltax;
        saveCoords(coords);
        OnChangeBasePoint();
      }
    }

    [Category("B) Posizione"), Extended(true), Position(0, -1, 0),
      TypeConverter(typeof(selneNorDoubleConverter)),
      Decimal(2), Description("Coordinata relativa Y del punto base"), SdM(uSdM.cm, uSdM.inch)]
    public double Y
    {
      get {
        if (Equals(coords, null)) coords = loadCoords();
        if (Equals(coords, null)) return 0;
        if (coords.Length == 0) return 0;
        return coords[0].y;
      }
      // Same rule as X: the whole polyline moves in y, and an empty or missing vertex list makes
      // it a no-op.
      set {
        if (Equals(coords, null)) coords = loadCoords();
        if (Equals(coords, null)) return;
        if (coords.Length == 0) return;
        double deltay = value - coords[0].y;
        foreach (point3D pt in coords)
          pt.y += deltay;
        saveCoords(coords);
        OnChangeBasePoint();
      }
    }

    [Category("B) Posizione"), Extended(true), Position(0, -1, 0),
      Description("Coordinata relativa Z del punto base")]
    public double Z
    {
      get {
        if (Equals(coords, null)) coords = loadCoords();
        if (Equals(coords, null)) return 0;
        if (coords.Length == 0) return 0;
        return coords[0].z;
      }
      // Moves every vertex's z by the change, then saves and marks the drawing for update.
      set {
        if (Equals(coords, null)) coords = loadCoords();
        if (Equals(coords, null)) return;
        if (coords.Length == 0) return;
        double deltaz = value - coords[0].z;
        foreach (point3D pt in coords)
          pt.z += deltaz;
        saveCoords(coords);
        OnChangeBasePoint();
      }
    }

    [Category("B) Posizione"), Extended(true),
      Position(0, -1, 0), DescriptionAttribute("Coordinate assolute del punto base"),
      SdM(uSdM.cm, uSdM.inch), Browsable(false)]
    public string PuntoBase
    {
      // First finds the reference at the first vertex's absolute position, then adds it to the
      // local X, Y and Z. Formatting uses the current culture, for example "(12.50,3.00,0.00)".
      get {
        csiRifInfo rif1 = getRif();
        csiRifInfo rif = getRif(rif1.x + X, rif1.y + Y);
        double x = rif.x + X;
        double y = rif.y + Y;
        double z = rif.z + Z;
        string strbase = "(" + x.ToString("0.00") + "," + y.ToString("0.00") +
          "," + z.ToString("0.00") + ")";
        return strbase;
      }
    }

    [Category("C) Geometria"), Extended(true),
      Position(0, 1, 0), Json(true),
      DescriptionAttribute("Coordinate"), SdM(uSdM.cm, uSdM.inch)]
    public point3D[] Coordinate
    {
      // Read-only, but it returns the cached array itself, so changing its points changes the link
      // without a save.
      get { return loadCoords(); }
    }
    #endregion attributi di interfaccia

    #region attributi di output
    /// <summary>
    /// Read-only results read from stored variables. Nothing in this class writes Flow, Headloss,
    /// Quality or Status.
    /// </summary>
    [Category("B) Results"), DisplayName("Flow"),
      DescriptionAttribute("Flow")]
    public double Flow
    {
      get { return getVarD("Flow"); }
    }

    [Category("B) Results"), DisplayName("Headloss"),
      DescriptionAttribute("Headloss")]
    public double Headloss
    {
      get { return getVarD("Headloss"); }
    }

    [Category("B) Results"), DisplayName("Quality"),
      DescriptionAttribute("Quality")]
    public double Quality
    {
      get { return getVarD("Quality"); }
    }

    [Category("B) Results"), DisplayName("Status"),
      DescriptionAttribute("Status")]
    public string Status
    {
      get { return getVarS("Status"); }
    }
    #endregion output
  }
}
