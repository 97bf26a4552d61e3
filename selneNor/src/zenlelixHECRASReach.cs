/*
 * Models a named polyline tied to a river name, whose vertices live in a semicolon-separated x;y;z
 * string variable and are cached in the coords array. loadCoords parses that string only while the
 * cache is empty, and saveCoords writes the string back and replaces the cache, so editing methods
 * follow a load, change, save sequence. Vertex indices in the public methods are 1-based, and the
 * X, Y and Z properties read and shift the whole line through its first vertex. Coordinates are
 * local to the reference given by the map object that init fetches, so init must run before
 * getRif, insertVertex or makeVertex. Commands built in getCommands come back through
 * ExecuteAction, which matches them by title or by negative action codes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selneNor.Utility;
using selneNor;

#pragma warning disable 1591
namespace selneNor
{
  public class zenlelixHECRASReach : zenlelixObject, IZenlelixPolyline, IZenlelixObject
  {
    public const string catGeneral = "A) General";

    /// <summary>
    /// Parent map object fetched in init; both getRif overloads read it, so they cannot work until
    /// init has run.
    /// </summary>
    public zenlelixTerritorio map = null;
    /// <summary>
    /// Cache of parsed vertices shared by every method; null means the Coordinate variable has not
    /// been parsed yet, and saveCoords stores here the very array it is given.
    /// </summary>
    public core.point3D[] coords;

    public zenlelixHECRASReach(zenlelixComponent component) : base(component) { }
    public zenlelixHECRASReach(zenlelixComponent component, int index) : base(component, index) { }

    public override void setDefault()
    {
      base.setDefault();
      Name = component.getNextName(zenlelixType(), "Name", "");
    }
    public override void init()
    {
      base.init();
      // Object 113 at index 1 is of the same type as zenlelixParent and becomes the source of the
      // coordinate reference.
      map = (zenlelixTerritorio)component.getObject(113, 1);
    }
    public override string language()
    {
      return "US-en";
    }

    public override string objectName()
    {
      return "HECRASReach";
    }

    public override int zenlelixType()
    {
      return 1205;
    }

    public override int zenlelixParent()
    {
      return 113;
    }
    public override string[] zenlelixParentRelation()
    {
      return new string[] { "$ID", "1" };
    }
    public override int getIcon(int mode)
    {
      return 1020;
    }
    public override string getName()
    {
      return Name;
    }
    public override string getPropKeyName()
    {
      return "Name";
    }
    public static zenlelixHECRASReach add(zenlelixComponent component, string Name, string River, core.point2D[] points)
    {
      zenlelixHECRASReach elem = new zenlelixHECRASReach(component);
      // createDataRow must come before saveCoords, because saveCoords returns without storing
      // anything while row is null; the 2D points are lifted to 3D before saving.
      elem.createDataRow();
      elem.setDefault();
      elem.Name = Name;
      elem.River = River;
      elem.saveCoords(core.point3D.getList3D(points));
      component.addNewObject(elem);
      return elem;
    }
    public override string getTooltip(zenlelixDrawMode mode)
    {
      string tooltip = Name + " of " + River;
      return tooltip;
    }
    public void setLine(core.point3D pt1, core.point3D pt2)
    {
      // Replaces any existing geometry with exactly two vertices built from pt1 and pt2, then
      // saves them.
      coords = new core.point3D[2];
      coords[0] = new core.point3D(pt1);
      coords[1] = new core.point3D(pt2);
      saveCoords(coords);
    }
    public virtual void changePuntoBase(core.point3D pto)
    {
      // Each assignment goes through a property setter that shifts every vertex by the same
      // amount, so the whole line is translated, not just vertex 1.
      X += pto.x;
      Y += pto.y;
      Z += pto.z;
    }
    public override void moveLocation(zenlelixDrawMode mode, double dx, double dy)
    {
      // The X and Y setters each translate the whole line and save it; both saves run between
      // syncronize(false) and syncronize(true).
      syncronize(false);
      X += dx;
      Y += dy;
      syncronize(true);
    }
    public virtual void moveVertex(zenlelixDrawMode mode, int index, double dx, double dy)
    {
      coords = loadCoords();
      if (coords == null) return;
      // index is 1-based, so index 1 moves coords[0]; dx and dy are local offsets.
      coords[index - 1].x += dx;
      coords[index - 1].y += dy;
      saveCoords(coords);

    }

    public virtual void removeVertex(int index)
    {
      coords = loadCoords();
      if (coords == null) return;
      coords = core.Polygon.removeVertex(coords, index);
      coords = core.Polygon.trasform2Standard(coords);
      saveCoords(coords);
    }
    public virtual void insertVertex(zenlelixDrawMode mode, int index, double x, double y)
    {

      coords = loadCoords();
      if (coords == null) return;

      core.zenlelixRifInfo rif = getRif();
      // x and y arrive in absolute drawing coordinates and are made local by subtracting the map
      // reference before insertion.
      coords = core.Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
      coords = core.Polygon.trasform2Standard(coords);

      saveCoords(coords);
    }
    public virtual void insertVertexRelative(zenlelixDrawMode mode, int index, double dx, double dy)
    {

      coords = loadCoords();
      if (coords == null) return;

      // Rejects indices outside 1..Length; the new vertex is placed at vertex index plus (dx, dy),
      // e.g. vertex (10,5) with dx=2, dy=0 gives (12,5), and unlike insertVertex the result is not
      // passed through trasform2Standard.
      if (index < 1 || index > coords.Length) return;
      double x, y;
      x = coords[index - 1].x;
      y = coords[index - 1].y;
      x += dx;
      y += dy;
      coords = core.Polygon.insertVertex(coords, index, x, y);

      saveCoords(coords);
    }
    public virtual void invertVertex()
    {
      coords = loadCoords();
      // Reverses the cached array in place, so start and end swap and progressive distances then
      // run from the old end.
      Array.Reverse(coords);
      saveCoords(coords);
    }
    public virtual void setFirstPointVertex(zenlelixDrawMode mode, int index)
    {

      coords = loadCoords();
      if (coords == null) return;

      List<core.point3D> pts = new List<core.point3D>();
      // Rotates the vertex order so vertex index becomes first: with 4 vertices and index 3 the
      // new order is 3, 4, 1, 2, with no vertex dropped or repeated.
      for (int i = index; i <= coords.Length; i++)
        pts.Add(new core.point3D(coords[i - 1]));
      for (int i = 1; i < index; i++)
        pts.Add(new core.point3D(coords[i - 1]));

      saveCoords(pts.ToArray());
    }

    public virtual string checkOperation(zenlelixDrawMode mode, zenlelixPolylineOperation op)
    {

      return "";
    }

    #region   IcsiShapes membri di
    public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, core.zenlelixRifInfo rif)
    {
      zenlelixShape2D shape = new zenlelixShape2D(this);
      // The link carries type and ID so a picked shape leads back to this object; the rif argument
      // is not used and the polyline is drawn from local coordinates.
      shape.setLink(zenlelixType(), ID);
      shape.setTooltip(getTooltip(mode));

      shape.color = core.zenlelixColor.acqua;
      shape.setPolyline("", core.zenlelixColor.foreground, loadCoords(), false, 0, "");

      return shape;
    }
    #endregion

    #region zenlelixIObjects membri di


    public override bool newGraphObject(zenlelixNewObjectRequest req)
    {
      zenlelixActionCommand act = new zenlelixActionCommand();
      // Command 16 is sent with a fresh default object of this type taken from component index 0;
      // a non-null reply from handleCommand is reported as false.
      act.cmd = 16;
      act.target = req.cadview;
      act.zenlelixObj = component.getObject(zenlelixType(), 0);
      act.zenlelixObj.createDataRow();
      act.zenlelixObj.setDefault();
      act.ot_type = zenlelixType();
      act.component = component;

      if (component.handleCommand(act) != null) return false;
      return true;
    }

    public bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z)
    {

      double sx = 1;
      // The reference is all zeros, so the X and Y values are stored unchanged; Z is not read.
      core.zenlelixRifInfo rif = new core.zenlelixRifInfo(0, 0, 0, 1, 0);

      coords = new core.point3D[X.Length];
      for (int i = 1; i <= X.Length; i++)
        coords[i - 1] = new core.point3D((X[i - 1] - rif.x), (Y[i - 1] - rif.y));

      saveCoords(coords);
      return true;
    }

    #endregion
    public override core.point3D[] loadCoords()
    {

      // Cache hit: the stored string is parsed only while coords is null, so code that writes the
      // Coordinate variable directly must also set coords to null, as ExecuteAction action -1
      // does.
      if (coords != null) return coords;

      string varCoord = getVarS("Coordinate");
      if (varCoord == null) return coords;
      if (varCoord.Equals("")) return coords;

      var parts = varCoord.Split(';');
      // Fewer than six fields means fewer than two points, which gives null rather than a partial
      // line.
      if (parts.Length < 6) return null;

      // Values come in x;y;z triples, e.g. "0;0;0;1000;1000;0" gives two points, (0,0,0) and
      // (1000,1000,0), each rounded to 6 decimals; the component culture is used here and in
      // saveCoords so the text round-trips.
      coords = new core.point3D[parts.Length / (3)];
      int i = 1, j = 1;
      while (i <= parts.Length)
      {
        double x = Convert.ToDouble(parts[i - 1], component.zenlelixCulture);
        double y = Convert.ToDouble(parts[i], component.zenlelixCulture);
        double z = Convert.ToDouble(parts[i + 1], component.zenlelixCulture);

        coords[j - 1] = new core.point3D(Math.Round(x, 6), Math.Round(y, 6), Math.Round(z, 6));
        i += 3;
        j++;
      }

      return coords;
    }

    public override void saveCoords(core.point3D[] coords)
    {
      // Without a data row nothing is written and the cache is not updated either.
      if (row == null) return;

      string varCoord = "";
      for (int i = 1; i <= coords.Length; i++)
      {
        // Builds x;y;z per vertex joined by ';', the same layout loadCoords reads.
        if (i > 1) varCoord += ";";
        varCoord += coords[i - 1].x.ToString(component.zenlelixCulture) + ";" + coords[i - 1].y.ToString(component.zenlelixCulture) + ";" + coords[i - 1].z.ToString(component.zenlelixCulture);
      }
      setVar("Coordinate", varCoord);
      // The cache now holds the caller's array itself, so later changes to that array change this
      // object's cached vertices.
      this.coords = coords;
    }

    public override void copyFrom(zenlelixObject zenlelixObj)
    {
      base.copyFrom(zenlelixObj);

      zenlelixHECRASReach el = (zenlelixHECRASReach)zenlelixObj;
      // The X, Y and Z read from the source come from its first vertex.
      setVar("X", el.X);
      setVar("Y", el.Y);
      setVar("Z", el.Z);

      coords = el.loadCoords();
      // Each point is rebuilt through ConvertAll so the two objects do not hold the same point
      // instances.
      if (coords != null) saveCoords(Array.ConvertAll(coords, p => new core.point3D(p)));
      else
      {
        // With no source geometry a default two-point line from (0,0,0) to (1000,1000,0) is
        // written as raw text; coords is still null here, so loadCoords parses it.
        syncronize(false);
        setVar("Coordinate", "0;0;0;1000;1000;0");
        coords = loadCoords();
        syncronize(true);
      }
    }

    #region IZenlelixPolyline membri di

    public override string getLabelCoordsExtra(zenlelixDrawMode mode, double x, double y)
    {
      zenlelixObject map = component.getDrawObject(mode.cadView);
      core.zenlelixRifInfo rif = getRif(map);
      // The cursor is made local with the draw object's reference and matched within 5 units per
      // axis; a hit returns the 1-based vertex number as the label text.
      int v = getIndexVertex(coords, x - rif.x, y - rif.y, 5);
      if (v > 0) return v.ToString();
      return "";
    }
    #endregion

    #region IZenlelixPolyline membri di


    public override core.zenlelixRifInfo getRif()
    {
      return map.getChildRif();
    }

    public override core.zenlelixRifInfo getRif(double x, double y)
    {
      return (map as zenlelixTerritorio).getChildRif(x, y);
    }

    public override zenlelixCheck getCheck(checkMode mode)
    {
      return zenlelixCheck.getTrue();
    }

    public override Dictionary<string, zenlelixActionCommand> getCommands()
    {
      // Base commands are kept and these are added under their titles; Dictionary.Add throws on a
      // title already present, so these titles must differ from the base ones.
      Dictionary<string, zenlelixActionCommand> cmds = base.getCommands();
      if (cmds == null) cmds = new Dictionary<string, zenlelixActionCommand>();

      zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
      cmd.cmd = 6;
      cmd.ot_type = zenlelixType();
      cmd.objID = ID;
      cmd.title = "Properties";
      cmd.icon = 14;
      cmd.bCADView = true;
      cmd.bDataListView = true;
      cmds.Add(cmd.title, cmd);

      cmd = new zenlelixActionCommand(component, this);
      cmd.cmd = 17;
      cmd.cmd_cad = 6;
      cmd.ot_type = zenlelixType();
      cmd.objID = ID;
      cmd.title = "Update";
      cmd.icon = 1087;
      cmd.bCADView = true;
      cmd.bDataEditView = true;
      cmd.drawmode = 1;
      cmds.Add(cmd.title, cmd);

      cmd = new zenlelixActionCommand(component, this);
      cmd.cmd = 17;
      cmd.cmd_cad = 15;
      cmd.ot_type = zenlelixType();
      cmd.objID = ID;
      cmd.title = "Localize";
      cmd.icon = 10;
      cmd.bDataEditView = true;
      cmd.bDataListView = true;
      cmds.Add(cmd.title, cmd);

      // When the View2D.Disable setting is true, the four shape-editing commands below are not
      // offered.
      if (!zenlelixConfig.getValue("View2D.Disable", false))
      {

        cmd = new zenlelixActionCommand(component, this);
        cmd.cmd = 17;
        cmd.cmd_cad = 7;
        cmd.action = -1;
        cmd.bMultipleAction = false;
        cmd.ot_type = zenlelixType();
        cmd.objID = ID;
        cmd.title = "Modify shape from polyline";
        cmds.Add(cmd.title, cmd);

        cmd = new zenlelixActionCommand(component, this);
        cmd.bSend2obj = true;
        // These cmd values, -2 and -3, equal the action codes for which ExecuteAction calls
        // expandVertex and invertVertex.
        cmd.cmd = -2;
        cmd.ot_type = zenlelixType();
        cmd.objID = ID;
        cmd.title = "Grow verticies";
        cmd.bRefreshView = false;
        cmds.Add(cmd.title, cmd);

        cmd = new zenlelixActionCommand(component, this);
        cmd.bSend2obj = true;
        cmd.cmd = -3;
        cmd.bRefreshView = false;
        cmd.ot_type = zenlelixType();
        cmd.objID = ID;
        cmd.title = "Invert Direction";
        cmd.bRefreshView = false;
        cmds.Add(cmd.title, cmd);

        cmd = new zenlelixActionCommand(component, this);
        cmd.cmd = 17;
        cmd.cmd_cad = 5;
        // action is the dictionary count plus one at this point, so its value depends on how many
        // commands were added before it.
        cmd.action = cmds.Count + 1;
        cmd.ot_type = zenlelixType();
        cmd.objID = ID;
        cmd.title = "Divide";
        cmds.Add(cmd.title, cmd);

      }

      cmd = new zenlelixActionCommand(component, this);
      cmd.cmd = 26;
      cmd.ot_type = zenlelixType();
      cmd.objID = ID;
      cmd.icon = 264;
      cmd.title = "Modify shape from table";
      cmd.scala = 100;
      cmd.scala2 = 1;
      cmd.text = "metri";
      cmd.bMultipleAction = false;
      cmds.Add(cmd.title, cmd);

      return cmds;
    }

    public virtual double getLunghezza()
    {
      return getLunghezza(true);
    }
    /// <summary>
    /// Sums segment lengths in vertex order, ignoring the z difference when b3D is false. Example:
    /// (0,0,0) to (3,4,12) gives 13 in 3D and 5 in 2D; a single vertex gives 0.
    /// </summary>
    public virtual double getLunghezza(bool b3D)
    {
      double l = 0;

      if (coords == null) coords = loadCoords();
      if (coords == null) return l;

      for (int i = 1; i < coords.Length; i++)
      {
        if (b3D)
          l += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2) + Math.Pow(coords[i].z - coords[i - 1].z, 2));
        else l += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2));
      }
      return l;
    }

    public double[] calcGeometry(core.point3D[] points)
    {
      if (points == null) return null;
      double[] x = new double[points.Length];
      double[] y = new double[points.Length];

      // Only x and y are passed on; z is dropped.
      for (int i = 1; i <= points.Length; i++)
      {
        x[i - 1] = points[i - 1].x;
        y[i - 1] = points[i - 1].y;
      }

      return core.geometry.calcGeometriaPolilinea(x, y);
    }

    public int getIndexVertex(core.point3D[] coords, double x, double y, double eps)
    {
      // The coords argument is replaced by loadCoords, so the match is against this object's
      // vertices; the first vertex within eps on both axes wins, and 0 means none.
      coords = loadCoords();
      if ((coords == null) || coords.Length == 0) return 0;

      for (int i = 1; i <= coords.Length; i++)
      {
        double x1 = Math.Abs(coords[i - 1].x - x);
        double y1 = Math.Abs(coords[i - 1].y - y);
        if ((x1 <= eps) && (y1 <= eps)) return i;
      }
      return 0;
    }

    public int getNearestVertex(core.point3D[] coords, double x, double y)
    {
      coords = loadCoords();
      if ((coords == null) || coords.Length == 0) return 0;

      core.point3D ptCsr = new core.point3D(x, y, 0);
      int nv = 1;
      // Linear scan from vertex 1; the strict < keeps the earlier vertex on ties, and 0 is
      // returned only when there are no vertices.
      double d = core.geometry.getDist(ptCsr, coords[0], true);
      for (int i = 2; i <= coords.Length; i++)
      {
        double d2 = core.geometry.getDist(ptCsr, coords[i - 1], true);
        if (d2 < d)
        {
          d = d2;
          nv = i;
        }
      }
      return nv;
    }
    public int getNearestVertex(zenlelixDrawMode mode, core.point3D[] coords, double x, double y, bool bLocal)
    {
      // With bLocal false, x and y are absolute and are shifted by the draw object's reference
      // before the search.
      if (bLocal) return getNearestVertex(coords, x, y);
      zenlelixObject co = component.getDrawObject(mode.cadView);
      core.zenlelixRifInfo rif = getRif(co);
      return getNearestVertex(coords, x - rif.x, y - rif.y);
    }
    public double getProgByPoint(zenlelixDrawMode mode, double x, double y, bool bLocal)
    {
      double d = 0;
      int v = getNearestVertex(mode, loadCoords(), x, y, bLocal);
      // 0 from the search means there are no vertices, and the progressive distance stays 0.
      if (v == 0) return d;
      if (!bLocal)
      {
        core.zenlelixRifInfo rif = getRif(component.getDrawObject(mode.cadView));
        x -= rif.x;
        y -= rif.y;
      }

      // The offset from the nearest vertex is scaled by the cosine of one adjacent segment's
      // direction angle and added to that vertex's progressive distance: the first vertex uses the
      // segment to vertex 2, the last the segment back to the previous vertex, an inner vertex the
      // side whose neighbour is nearer the point.
      double distVrx = core.geometry.getDist(x, y, coords[v - 1].x, coords[v - 1].y);
      double a = 0;
      if (v == 1)
      {
        a = core.geometry.calcAngle(coords[v - 1].x, coords[v - 1].y, coords[v].x, coords[v].y);
        d = getProg(v, false) + distVrx * Math.Cos(a);
      }
      else if (v == getNumVertex())
      {
        a = core.geometry.calcAngle(coords[v - 1].x, coords[v - 1].y, coords[v - 2].x, coords[v - 2].y);
        d = this.getProg(v, false) + distVrx * Math.Cos(a);
      }
      else
      {
        double distVrxB = core.geometry.getDist(x, y, coords[v - 2].x, coords[v - 2].y);
        double distVrxA = core.geometry.getDist(x, y, coords[v].x, coords[v].y);

        if (distVrxA < distVrxB)
          a = core.geometry.calcAngle(coords[v - 1].x, coords[v - 1].y, coords[v].x, coords[v].y);
        else a = core.geometry.calcAngle(coords[v - 1].x, coords[v - 1].y, coords[v - 2].x, coords[v - 2].y);
        d = getProg(v, false) + distVrx * Math.Cos(a);
      }
      return d;
    }

    public void splitByVertex(zenlelixDrawMode mode, int i)
    {
      zenlelixHECRASReach el = (zenlelixHECRASReach)clone();
      if (el != null)
      {
        el.setDefault();
        el.copyFrom(this);
        el.coords = loadCoords();
        List<core.point3D> pts = new List<core.point3D>();
        // The copy keeps vertices i..n and this object keeps 1..i, so vertex i ends both parts:
        // with 5 vertices and i=3 the copy gets 3, 4, 5 and this keeps 1, 2, 3. The copy is saved
        // and added before this object is trimmed.
        for (int k = i; k <= el.coords.Length; k++) pts.Add(new core.point3D(el.coords[k - 1]));
        el.saveCoords(pts.ToArray());
        component.addNewObject(el);

        pts.Clear();
        for (int k = 1; k <= i; k++) pts.Add(new core.point3D(coords[k - 1]));
        saveCoords(pts.ToArray());
      }
    }


    public bool isStartVertex(double x, double y)
    {
      double VRTX_PREC = 0.01;
      coords = loadCoords();
      if ((coords == null) || coords.Length == 0) return false;
      // The first vertex matches when both axes are within 0.01 in local coordinates.
      if (Math.Abs(coords[0].x - x) > VRTX_PREC || Math.Abs(coords[0].y - y) > VRTX_PREC) return false;
      return true;
    }

    public bool isEndVertex(double x, double y)
    {
      double VRTX_PREC = 0.01;
      coords = loadCoords();
      if ((coords == null) || (coords.Length == 0)) return false;
      if (Math.Abs(coords[coords.Length - 1].x - x) > VRTX_PREC || Math.Abs(coords[coords.Length - 1].y - y) > VRTX_PREC) return false;
      return true;
    }

    public double getRotZVertex(int i, int pos)
    {
      double a = 0, b = 0;
      if (coords == null) coords = loadCoords();
      // a is the incoming and b the outgoing segment direction in degrees. pos 0 gives a unless it
      // is zero, then b; 1 gives a, 2 gives b, 3 the turn b - a. At vertex 2 of
      // (0,0),(10,0),(10,10): a=0, b=90, so pos 0 and pos 3 both return 90.
      if (i > 1 && coords.Length >= i)
        a = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x) * 180 / Math.PI;
      if (i < coords.Length)
        b = Math.Atan2(coords[i].y - coords[i - 1].y, coords[i].x - coords[i - 1].x) * 180 / Math.PI;
      if (pos == 0)
      {
        if (a != 0) return a;
        if (b != 0) return b;
        return 0;
      }
      if (pos == 1) return a;
      if (pos == 2) return b;
      if (pos == 3) return b - a;

      return 0;
    }

    public core.point3D getFirstVertex()
    {
      if (coords == null) coords = loadCoords();
      if (coords == null) return null;
      return coords[0];
    }
    public core.point3D getLastVertex()
    {
      if (coords == null) coords = loadCoords();
      if (coords == null) return null;
      return coords[coords.Length - 1];
    }
    public core.point3D getVertex(int i)
    {
      if (coords == null) coords = loadCoords();
      if (coords == null) return null;
      // i is 1-based.
      return coords[i - 1];
    }
    public int getNumVertex()
    {
      if (coords == null) coords = loadCoords();
      if (coords == null) return 0;
      return coords.Length;
    }
    /// <summary>
    /// Hook that expandVertex calls after saving, with the vertex count from before the expansion;
    /// it does nothing here.
    /// </summary>
    public virtual void onExpandVertex(int numVertexBefore)
    { 
    }

    public void expandVertex()
    {
      List<core.point3D> pts = new List<core.point3D>();
      coords = loadCoords();
      int numVertexBefore = coords.Length;
      // A segment midpoint is inserted after each vertex but the last, so n vertices become 2n-1:
      // (0,0,0),(10,0,0) becomes (0,0,0),(5,0,0),(10,0,0).
      for (int i = 1; i <= coords.Length; i++)
      {
        if (i < coords.Length)
        {
          core.point3D p1 = coords[i - 1];
          core.point3D p2 = coords[i];
          core.point3D p3 = new core.point3D((p1.x + p2.x) / 2, (p1.y + p2.y) / 2, (p1.z + p2.z) / 2);
          pts.Add(p1);
          pts.Add(p3);
        }
        else pts.Add(coords[i - 1]);
      }

      saveCoords(pts.ToArray());
      onExpandVertex(numVertexBefore);
    }

    public double getProg(int v, bool b3D)
    {
      double d = 0;
      if (coords == null) coords = loadCoords();
      for (int i = 1; i <= coords.Length; i++)
      {
        // Cumulative distance from vertex 1 to vertex v: for segments of 3 and 4, v=1 gives 0, v=2
        // gives 3, v=3 gives 7; a v past the last vertex yields the full length.
        if (i > 1) d += core.geometry.getDist(coords[i - 1], coords[i - 2], b3D);
        if (i == v) break;
      }
      return d;
    }

    public int getVertexByProg(double prog, bool b3D)
    {
      double d = 0;
      // Returns the first vertex whose cumulative distance equals prog within core.geometry.PREC,
      // else 0; it reads the coords cache without loading it.
      for (int i = 1; i <= coords.Length; i++)
      {
        if (i > 1) d += core.geometry.getDist(coords[i - 1], coords[i - 2], b3D);
        if (Math.Abs(prog - d) < core.geometry.PREC) return i;
      }
      return 0;
    }

    public core.point3D getPointByProg(double prog, bool b3D)
    {
      double d = 0;
      // Finds the first vertex whose cumulative distance passes prog and steps from the previous
      // vertex along that segment by the remainder. For (0,0),(10,0),(10,10) and prog 15: at i=3
      // d=20, remainder 15-10=5, angle 90 degrees, result (10,5). The result has z 0, and prog at
      // or beyond the total length gives the last vertex.
      for (int i = 1; i <= coords.Length; i++)
      {
        if (i > 1) d += core.geometry.getDist(coords[i - 1], coords[i - 2], b3D);
        if (d - prog > 0)
        {
          double del = prog - getProg(i - 1, b3D);
          core.point3D pt = new core.point3D(0, 0);
          double a = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x);
          pt.x = coords[i - 2].x + (del * Math.Cos(a));
          pt.y = coords[i - 2].y + (del * Math.Sin(a));

          return pt;
        }
      }
      return new core.point3D(coords[coords.Length - 1].x, coords[coords.Length - 1].y, 0);
    }

    public static string[] getConvergentElements(zenlelixObject[] elements, core.point3D pt, double prec, string excludeName)
    {
      List<string> elems = new List<string>();

      if (elements != null)
      {
        for (int i = 1; i <= elements.Length; i++)
        {
          zenlelixElement el = (zenlelixElement)elements[i - 1];
          // Elements named excludeName are skipped; a start match on pt adds "I." plus the name,
          // otherwise an end match adds "E." plus the name, so an element touching pt at both ends
          // is listed once, with "I.".
          if (el.Nome.Equals(excludeName)) continue;

          el.coords = el.loadCoords();

          if (el.coords[0].Equal2D(pt, prec)) elems.Add("I." + el.getName());
          else if (el.coords[(el.coords.Length - 1)].Equal2D(pt, prec)) elems.Add("E." + el.getName());
        }
      }
      return elems.ToArray();
    }

    public virtual int getTypeVertex()
    {
      return 154;
    }

    public virtual void makeVertex()
    {
      core.zenlelixRifInfo rif = getRif();
      coords = loadCoords();

      for (int i = 1; i <= coords.Length; i++)
      {
        zenlelixVertice vr = new zenlelixVertice(component);
        vr.createDataRow();
        vr.setDefault();
        // One vertex object per coordinate, linked to this object with its 1-based position and
        // named Name.position; positions are made absolute with the map reference and divided by
        // 100, e.g. rif.x 500 and x 250 give 7.5.
        vr.Tipologia = component.getDefaultTipologia(vr.zenlelixType()).Nome;
        vr.Link = getLink();
        vr.LinkPos = i.ToString();
        vr.Nome = Name + "." + i.ToString();
        vr.X = (rif.x + coords[i - 1].x) / 100;
        vr.Y = (rif.y + coords[i - 1].y) / 100;
        component.addNewObject(vr);
      }
    }
    public virtual void showVertex()
    {
      zenlelixActionCommand act = new zenlelixActionCommand(component, this);
      act.cmd = 1;
      act.ot_type = getTypeVertex();
      act.title = "Vertici di " + this.objectName() + "." + this.Name;
      component.handleCommand(act);
    }

    public virtual void drawVertex(zenlelixDrawMode mode, bool bOnlyInternal)
    {
      // Draws vertex objects of the getTypeVertex type by index; nothing is drawn for one or none,
      // and bOnlyInternal skips the first and last, e.g. 5 objects draw indices 2 to 4.
      int count = component.getDataCount(getTypeVertex());
      if (count <= 1) return;
      int ind = 1, lastInd = count;
      if (bOnlyInternal)
      {
        ind = 2;
        lastInd = count - 1;
      }
      for (int i = ind; i <= lastInd; i++) ((zenlelixVertice)component.getObject(getTypeVertex(), i)).draw(mode);
      return;
    }

    #endregion

    #region basepoint
    public override core.point3D getBasePoint()
    {
      return new core.point3D(X, Y, Z);
    }
    public virtual void OnChangeBasePoint()
    {
      UpdateDraw = true;
    }


    public double[] getBounds()
    {
      // The result is {minX, minY, maxX, maxY} in local coordinates; the ±1e10 starting values
      // come back unchanged when there are no vertices.
      double[] b = new double[] { 1e+10, 1e+10, -1e+10, -1e+10 };
      coords = loadCoords();
      foreach (core.point3D p in coords)
      {
        if (p.x < b[0]) b[0] = p.x;
        if (p.x > b[2]) b[2] = p.x;
        if (p.y < b[1]) b[1] = p.y;
        if (p.y > b[3]) b[3] = p.y;
      }
      return b;
    }

    public virtual void OnChangeBasePoint(zenlelixDrawMode mode, core.point3D fromPt, core.point3D toPt)
    {
      UpdateDraw = true;
    }
    #endregion

    [Description("Name"), Category(catGeneral), Position(1, 1, 1)]
    [Json(true)]
    public string Name
    {
      get { return getVarS("Name"); }
      set { setVar("Name", value); }
    }


    [Description("River"), Category(catGeneral)]
    public string River
    {
      get { return getVarS("River"); }
      set { setVar("River", value); }

    }

    [SdM(core.uSdM.m, core.uSdM.ft)]
    [DisplayName("Length")]
    [Description("Length of the pipe"), Category(catGeneral)]
    public double Length
    {
      // A stored value, not computed from the vertices as getLunghezza does.
      get { return getVarD("Length"); }
      set { setVar("Length", value); }

    }

    #region basepoint
    // ** uSdM.cm
    [SdM(core.uSdM.cm, core.uSdM.inch)]
    [DecimalAttribute(2), TypeConverter(typeof(selneNorDoubleConverter))]
    [Description("Coordinata relativa X del punto base"), Category("B) Posizione"), Position(0, -1, 0), Extended(true)]
    public double X
    {
      get
      {
        if (coords == null) coords = loadCoords();
        if (coords == null) return 0;
        if (coords.Length == 0) return 0;
        return coords[0].x;
      }
      set
      {
        if (coords == null) coords = loadCoords();
        if (coords == null) return;
        if (coords.Length == 0) return;
        // Setting X translates every vertex by its difference from vertex 1: x values 10 and 30
        // with X set to 15 become 15 and 35.
        double d = (double)value - coords[0].x;
        for (int i = 0; i < coords.Length; i++)
          coords[i].x += d;
        this.saveCoords(coords);
        OnChangeBasePoint();
      }
    }

    // ** uSdM.cm
    [SdM(core.uSdM.cm, core.uSdM.inch)]
    [DecimalAttribute(2), TypeConverter(typeof(selneNorDoubleConverter))]
    [Description("Coordinata relativa Y del punto base"), Category("B) Posizione"), Position(0, -1, 0), Extended(true)]
    public double Y
    {
      get
      {
        if (coords == null) coords = loadCoords();
        if (coords == null) return 0;
        if (coords.Length == 0) return 0;
        return coords[0].y;
      }
      set
      {
        if (coords == null) coords = loadCoords();
        if (coords == null) return;
        if (coords.Length == 0) return;
        double d = (double)value - coords[0].y;
        for (int i = 0; i < coords.Length; i++)
          coords[i].y += d;
        this.saveCoords(coords);
        OnChangeBasePoint();
      }
    }
    [Description("Coordinata relativa Z del punto base"), Category("B) Posizione"), Position(0, -1, 0), Extended(true)]
    public double Z
    {
      get
      {
        if (coords == null) coords = loadCoords();
        if (coords == null) return 0;
        if (coords.Length == 0) return 0;
        return coords[0].z;
      }
      set
      {
        if (coords == null) coords = loadCoords();
        if (coords == null) return;
        if (coords.Length == 0) return;
        double d = (double)value - coords[0].z;
        for (int i = 0; i < coords.Length; i++)
          coords[i].z += d;
        this.saveCoords(coords);
        OnChangeBasePoint();
      }
    }
    [SdM(core.uSdM.cm, core.uSdM.inch)]
    [Description("Coordinate assolute del punto base"), Category("B) Posizione"), Position(0, -1, 0), Extended(true), Browsable(false)]
    public string PuntoBase
    {
      get
      {

        core.zenlelixRifInfo prm = getRif();
        // The local base point is offset by the map reference to look up the reference at that
        // position, and that reference is added to the local coordinates; each value is shown with
        // two decimals.
        core.zenlelixRifInfo crif = getRif((prm.x + X), (prm.y + Y));
        double x1 = crif.x + X;
        double y1 = crif.y + Y;
        double z1 = crif.z + Z;
        string loc = "(" + x1.ToString("0.00") + "," + y1.ToString("0.00") +
            "," + z1.ToString("0.00") + ")";
        return loc;
      }
    }
    #endregion

    #region piste

    [SdM(core.uSdM.cm, core.uSdM.inch)]
    [Description("Coordinate"), Category("C) Geometria"), Position(0, 1, 0), Extended(true)]
    [Json(true)]
    public core.point3D[] Coordinate
    {
      get
      {
        return loadCoords();
      }
    }
    #endregion


    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {

      // The action number is turned back into a command title through getCommands, so the number
      // for Divide depends on the command order there.
      string cmdName = component.getCommandKey(getCommands(), action);
      if (cmdName.Equals("Divide"))
      {
        if (getNumVertex() < 3)
        {
          zenlelixActionCommand.ShowMessage(component, this, "Impossibile dividere elemento con meno di tre vertici");
          return true;
        }
        // param3 holds the pick as "x;y", parsed with the current thread culture, and the nearest
        // vertex becomes the split point; an empty param3 falls through to the base handler.
        if (!param3.Equals(""))
        {
          var parts = param3.Split(';');
          if (parts.Length == 2)
          {
            int n = getNearestVertex(coords, Convert.ToDouble(parts[0]), Convert.ToDouble(parts[1]));
            if (n >= 1)
            {
              splitByVertex(((IPellelixCADView)sender).getZenlelixDrawMode(), n);

              return true;
            }
          }
          return true;
        }
      }
      else
      {
        if (action == 99)
        {
          return false;
        }
        else if (action == -1)
        {
          // Raw coordinate text replaces the stored string, and the cache is cleared so the next
          // loadCoords parses it.
          setVar("Coordinate", param3);
          coords = null;
          return true;
        }
        else if (action == -2)
        {
          expandVertex();
          zenlelixActionCommand.Redraw(component, sender, zenlelixType(), ID, false);
          return true;
        }
        else if (action == -3)
        {
          invertVertex();
          zenlelixActionCommand.Redraw(component, sender, zenlelixType(), ID, false);
          return true;
        }
        else if (action == -4)
        {
          // Vertex objects are rebuilt in the order clear, create, then list.
          component.clearData(getTypeVertex());
          makeVertex();
          showVertex();
          return true;
        }
      }
      return base.ExecuteAction(sender, action, param1, param2, param3);
    }
    public override void draw(zenlelixDrawMode mode)
    {
      zenlelixObject map = component.getDrawObject(mode.cadView);
      mode.cadView.addLayer(getLayerName(mode), core.zenlelixColor.foreground, 0, true);
      // The previous layer name is kept and restored at the end, so later drawing does not stay on
      // this object's layer.
      string old = mode.cadView.changeLayer(getLayerName(mode));
      component.drawReferences(mode, getLink());
      // References are drawn in every mode, but the 2D shape only in draw mode 0.
      if (mode.drawmode == 0)
      {
        core.zenlelixRifInfo rif = getRif(map);
        zenlelixShape2D shape = getShape2D(mode, rif);
        if (shape != null) shape.draw(mode.cadView);
      }
      mode.cadView.changeLayer(old);
    }

  }

}
