/*
 * Models a network link as a polyline whose vertices live in the data row's "Coordinate" string
 * and are cached in the coords field. Data flows one way for reads and back for writes: loadCoords
 * parses the string once into the cache, and each edit loads, changes the points, and calls
 * saveCoords to rebuild the string and replace the cache. Vertices are stored relative to the
 * territory reference from getRif, so setLocation turns drawn absolute points into local ones,
 * links the end vertices to nearby nodes by name, and moves a linked node when an end vertex is
 * dragged. getCommands builds the menu that ExecuteAction turns back into splitting, midpoint,
 * reversal and profile actions, while lengths and progressive distances are computed from the same
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class csiEpanetLink : csiObject, ICsiPolyline
    {
        /// <summary>
        /// Territory object fetched at index 1 in init. Both getRif overloads read their reference
        /// from it, so they depend on init having run on this instance.
        /// </summary>
        public csiTerritorio map = null;

        /// <summary>
        /// Vertex cache in local coordinates. Once it is non-null, loadCoords hands back this same
        /// array without reparsing, and saveCoords replaces it. Because point3D members are changed
        /// in place elsewhere (foreach loops modify their fields), edits to these points are only
        /// persisted once saveCoords writes the string again.
        /// </summary>
        public point3D[] coords;

        /// <summary>
        /// This constructor does not call init itself, so map and the shared style list are not
        /// filled by it.
        /// </summary>
        public csiEpanetLink(csiComponent component)
            : base(component)
        {

        }

        public csiEpanetLink(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Passing bInit false leaves map unset, so getRif calls fail until init is run.
        /// </summary>
        public csiEpanetLink(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// A fresh name is drawn from the names already used by object types 1106, 1108 and 1107,
        /// so links share one name sequence with those types. While csiComponent.bLoading is set,
        /// the name from the loaded row is kept instead.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            if (!csiComponent.bLoading)
                this.Name = component.getNextName(new int[] { 1106, 1108, 1107 }, "Name", "");
        }

        /// <summary>
        /// Order matters: the style list has to be filled before Stile is read, because the Stile
        /// getter falls back to "(non assegnato)" while the shared list is still null.
        /// </summary>
        public override void init()
        {
            base.init();

            map = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE, 1);

            _ListofStili = component.fillStringList(_ListofStili, 258, "Nome", "Elemento", objectName(), true);

            // An empty or unassigned style is replaced by a style named after objectName,
            // "EpanetLink" being the object name from the base class for this type.
            if (Stile.Equals("") || Stile.Equals("(non assegnato)"))
                this.setVar("Stile", objectName());
        }

        public override string language()
        {
            return "US-en";
        }
        #region parentRelation
        public override int csiParent()
        {
            return 113;
        }

        public override string[] csiParentRelation()
        {
            return new string[2] { "$ID", "1" };
        }

        #endregion
        #region group

        public override string getName()
        {
            return Name;
        }

        public override string getPropKeyName()
        {
            return "Name";
        }

        /// <summary>
        /// After the base copy, the point data is copied separately, so the two links end up with
        /// distinct point3D instances and moving one does not drag the other.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiEpanetLink obj = (csiEpanetLink)csiObj;
            setVar("X", obj.X);
            setVar("Y", obj.Y);
            setVar("Z", obj.Z);
            point3D[] src = obj.loadCoords(0);
            // Each source point is rebuilt with new point3D(p). A plain array copy would leave
            // both links pointing at the same mutable points.
            coords = object.Equals(src, null) ? null : src.Select(p => new point3D(p)).ToArray();
            if (!object.Equals(coords, null))
                saveCoords(0, coords);                
            else
            {
                // With no source geometry, a default two-vertex line is written between
                // syncronize(false) and syncronize(true). Because coords is null at this point,
                // loadCoords really parses the string, giving (0,0,0) and (1000,1000,0).
                syncronize(false);
                this.setVar("Coordinate", "0;0;0;1000;1000;0");
                coords = loadCoords(0);
                syncronize(true);
            }
            
        }
        /// <summary>
        /// Returns the cache when present. Otherwise it parses "x;y;z;x;y;z;..." using the
        /// component's culture. A null or empty string returns the still-null cache, and fewer than
        /// six values (less than two points) returns null.
        /// </summary>
        public override point3D[] loadCoords(int drawmode)
        {
            if (!object.Equals(coords, null)) return coords;

            string[] vls;
            string svls = getVarS("Coordinate");            
            if (object.Equals(svls, null)) return coords;
            if (svls.Equals("")) return coords;

            vls = svls.Split(';');
            if (vls.Length < 6) return null;
                        
            coords = new point3D[vls.Length / 3];
            // i points at each triple's first value (1-based) and i3 counts points. For
            // "1;2;3;4;5;6" the pass with i=1 reads values 0..2, the pass with i=4 reads 3..5, and
            // i=7 ends the loop, giving two points.
            for (int i = 1, i3 = 1; i <= vls.Length; i += 3, i3++)
            {
                double x = Convert.ToDouble(vls[i - 1], component.csiCulture);
                double y = Convert.ToDouble(vls[i], component.csiCulture);
                double z = Convert.ToDouble(vls[i + 1], component.csiCulture);

                // Rounding to six decimals keeps text-parsed values stable, so comparisons such as
                // the end-vertex checks in setLocation are not thrown off by tiny parse
                // differences.
                coords[i3 - 1] = new point3D(Math.Round(x, 6), Math.Round(y, 6), Math.Round(z, 6));                
            }

            return coords;
        }

        /// <summary>
        /// Without a data row, nothing is written and the cache is left as it was. Otherwise the
        /// points are joined as "x;y;z" triples with the component culture, and the passed array
        /// becomes the cache, which is why callers may pass this.coords itself.
        /// </summary>
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            if (object.Equals(row, null)) return;
            string svl = "";
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) svl += ";";
                svl += coords[i - 1].x.ToString(component.csiCulture) + ";" + coords[i - 1].y.ToString(component.csiCulture) + ";" + coords[i - 1].z.ToString(component.csiCulture);                
            }
            setVar("Coordinate", svl);
            this.coords = coords;
        }

        /// <summary>
        /// Looks up the vertex within 5 units, on each axis, of the point after moving it into
        /// local coordinates, and returns its 1-based number as a label. It reads the coords field
        /// directly, so with nothing cached getIndexVertex returns 0 and the label is "".
        /// </summary>
        public override string getLabelCoordsExtra(csiDrawMode mode, double x, double y)
        {
            csiObject drw = component.getDrawObject(mode.cadView);
            csiRifInfo rif = getRif(drw);

            int i = getIndexVertex(coords, x-rif.x, y-rif.y, 5);
            if (i > 0)
                return i.ToString();
            return "";
        }
        #endregion
        #region rif

        public override csiRifInfo getRif()
        {
            return map.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            return map.getChildRif(x, y);
        }

        #endregion
        #region csicheck
        /// <summary>
        /// The duplicate-name test runs only when inserting, since an existing link already counts
        /// itself. An empty name fails in every mode.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                if (component.getDataCount(csiType(), "Name", this.Name) > 0)
                    return csiCheck.getFalse("Name already present");                
            }
            if (this.Name.Equals("")) return csiCheck.getFalse("Name missing");
            return csiCheck.getTrue();
        }
        #endregion
        #region geometry
        public override string getGeometryType(string viewtype)
        {
            return "lineare";
        }

        /// <summary>
        /// For any property ending in "Node" (StartNode, EndNode), the user first picks a node kind
        /// and then an object of that kind. The picked object's Name is returned. Cancelling either
        /// step keeps the old value.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.EndsWith("Node"))
            {
                int iType = 1101;

                string svls = csiActionCommand.getInputList(component, this, "Seleziona il tipo di nodo", new string[] { "Junction","Reservoir", "Tank" }, "Junction",300);
                if (svls.Equals("")) return value;

                // Junction keeps the default type 1101, Reservoir maps to 1104 and Tank to 1105.
                // These are the same type numbers setLocation searches when linking ends.
                if (svls.Equals("Reservoir")) iType = 1104;
                else if (svls.Equals("Tank")) iType = 1105;
                
                csiObject obj = csiActionCommand.SelectByListEditor(component, this, "Seleziona nodo", iType, "", true);
                if (!object.Equals(obj,null)) return obj.getVarS("Name");
                return value;
            }
            else
                return base.find(sender, varname, value);
        }

        /// <summary>
        /// Any property whose name contains "Length" is recomputed from the polyline through
        /// geometry.calcLenPolilinea. Other properties keep the value passed in.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Contains("Length"))
            {
                return geometry.calcLenPolilinea(loadCoords(0));
            }
            return value;
        }

        /// <summary>
        /// Sets the geometry from drawn points with an identity reference, so X and Y are taken as
        /// they stand. Z is ignored: each point is built from x and y only.
        /// </summary>
        public bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            double eps = 1;
            // Subtracting this zero-offset reference leaves the coordinates unchanged.
            csiRifInfo rif = new csiRifInfo(0, 0, 0, 1, 0);

            coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
                coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y);
            saveCoords(mode.drawmode, coords);

            //StartNode e EndNode
            if (coords != null)
            {
                if (coords.Length >= 2)
                {
                    // Each end is linked first to a junction (1101) and, if none is found, to a
                    // reservoir (1104). The search point is first scaled by toScale(0.01, 1d),
                    // with tolerance 1. An end that finds no node keeps its previous StartNode or
                    // EndNode.
                    csiObject obj = null;

                    //1
                    obj = csiEpanetNode.find(component, 1101, coords[0].toScale(0.01, 1d), eps);
                    if (!object.Equals(obj,null))
                        this.StartNode = obj.getVarS("Name");
                    else
                    {
                        obj = csiEpanetNode.find(component, 1104, coords[0].toScale(0.01, 1d), eps);
                        if (!object.Equals(obj, null))
                            this.StartNode = obj.getVarS("Name");
                    }
                    
                    //2
                    obj = csiEpanetNode.find(component, 1101, coords[X.Length - 1].toScale(0.01, 1d), eps);
                    if (!object.Equals(obj, null))
                        this.EndNode = obj.getVarS("Name");
                    else
                    {
                        obj = csiEpanetNode.find(component, 1104, coords[X.Length - 1].toScale(0.01, 1d), eps);
                        if (!object.Equals(obj, null))
                            this.EndNode = obj.getVarS("Name");
                    }
                    
                }
            }

            // The length is rewritten only when the project object exists and has LungCalcAutom
            // set, so a length entered by hand survives otherwise.
            csiEpanetProject p = (csiEpanetProject)component.getObject(comp.csiEpanet, 1);
            if (p != null && p.LungCalcAutom)
                this.Length = geometry.calcLenPolilinea(loadCoords(0));

            return true;
        }

        /// <summary>
        /// Handles edits in draw mode 0 only; any other mode changes nothing and still returns
        /// true. Incoming points are absolute and are made local by subtracting the territory
        /// reference.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiRifInfo rif = getRif();

            if (mode.drawmode == 0)
            {
                // The old geometry has to be read before coords is reassigned. loadCoords returns
                // the cached array, and coords2 keeps that old array after the new one replaces
                // it, so the two can be compared afterwards.
                point3D[] coords2 = loadCoords(0);                

                coords = new point3D[X.Length];
                for (int i = 1; i <= X.Length; i++)
                    coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0);
                saveCoords(mode.drawmode, coords);

                //check del vertice iniziale modificato
                if (coords2 != null && X.Length == coords2.Length && (X[0] != coords2[0].x + rif.x || Y[0] != coords2[0].y + rif.y))
                {                    
                    // Reached only when the vertex count is unchanged and the first vertex's
                    // absolute position differs from the old one. The node named in StartNode is
                    // then moved to the new point, redrawn, and its other links are updated to
                    // follow.
                    csiEpanetNode obj = csiEpanetNode.find(component, this.StartNode);
                    if (obj != null)
                    {
                        obj.X = X[0];
                        obj.Y = Y[0];
                        obj.redraw();
                        obj.updateLink(mode);
                    }
                    
                }
                //check del vertice finale modificato
                if (coords2 != null && X.Length == coords2.Length && (X[X.Length - 1] != coords2[X.Length - 1].x + rif.x || Y[X.Length - 1] != coords2[X.Length - 1].y + rif.y))
                {
                    // Same as for the start, for the last vertex and the node named in EndNode.
                    csiEpanetNode obj = csiEpanetNode.find(component, this.EndNode);
                    if (obj != null)
                    {
                        obj.X = X[X.Length - 1];
                        obj.Y = Y[X.Length - 1];
                        obj.redraw();
                        obj.updateLink(mode);
                    }
                    
                }

                // No earlier geometry means the link is new. Its ends are then linked to junctions
                // within 0.1, searched at the raw absolute points without scaling. Reservoirs are
                // not searched on this path.
                if (coords2 == null)
                {
                    //1
                    csiEpanetNode obj = csiEpanetNode.find(component, 1101, new point3D(X[0], Y[0]), 0.1);
                    if (obj != null) this.StartNode = obj.Name;
                    //2
                    obj = csiEpanetNode.find(component, 1101, new point3D(X[X.Length - 1], Y[X.Length - 1]), 0.1);
                    if (obj != null) this.EndNode = obj.Name;
                }

                csiEpanetProject p = (csiEpanetProject)component.getObject(comp.csiEpanet, 1);
                if (p != null && p.LungCalcAutom)
                    this.Length = geometry.calcLenPolilinea(loadCoords(0));
            }
            
            return true;
        }

        /// <summary>
        /// Sends command 16 with the type's template object at index 0, after giving it a fresh
        /// data row and defaults. A null result from the handler is read as success and returns
        /// true; any other result returns false.
        /// </summary>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            csiActionCommand cmd = new csiActionCommand();
            cmd.cmd = 16;
            cmd.target = req.cadview;
            cmd.csiObj = component.getObject(csiType(), 0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.ot_type = csiType();
            cmd.component = component;
            object res = component.handleCommand.Invoke(cmd);
            if (!object.Equals(res,null))            
                return false;
            else 
                return true;                    
        }

        #endregion
        #region line
        /// <summary>
        /// Copies both points, so later changes to pt1 or pt2 by the caller do not reach the stored
        /// line.
        /// </summary>
        public void setLine(point3D pt1, point3D pt2)
        {
            this.coords = new point3D[2];
            this.coords[0] = new point3D(pt1);
            this.coords[1] = new point3D(pt2);
            saveCoords(0, this.coords);
        }


        #endregion
        
        #region Posizione


        /// <summary>
        /// Each of X, Y and Z has a setter that shifts every vertex, so this moves the whole
        /// polyline by pto. It takes three separate saves, one per axis.
        /// </summary>
        public virtual void changePuntoBase(point3D pto)
        {
            this.X += pto.x;
            this.Y += pto.y;
            this.Z += pto.z;
        }

        /// <summary>
        /// Moves the whole polyline through the X and Y setters. Z is left unchanged. The two saves
        /// are bracketed by syncronize(false) and syncronize(true).
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            syncronize(false);
            this.X += dx;
            this.Y += dy;
            syncronize(true);
        }

        /// <summary>
        /// index is 1-based. Only that vertex moves; dx and dy are added to its local coordinates.
        /// </summary>
        public virtual void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            this.coords = loadCoords(mode.drawmode);
            if (object.Equals(this.coords, null)) return;
            coords[index - 1].x += dx;
            coords[index - 1].y += dy;
            saveCoords(mode.drawmode, this.coords);            
        }

        /// <summary>
        /// After the vertex is removed, Polygon.trasform2Standard reshapes the array before it is
        /// saved.
        /// </summary>
        public virtual void removeVertex(int index)
        {
            this.coords = loadCoords(0);
            if (object.Equals(this.coords, null)) return;
            coords = Polygon.removeVertex(coords, index);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }

        /// <summary>
        /// x and y are absolute and are made local with the territory reference before insertion.
        /// Then trasform2Standard is applied, as in removeVertex.
        /// </summary>
        public virtual void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            this.coords = loadCoords(mode.drawmode);
            if (object.Equals(this.coords, null)) return;
            csiRifInfo rifInfo = getRif();
            coords = Polygon.insertVertex(coords, index, x - rifInfo.x, y - rifInfo.y);
            coords = Polygon.trasform2Standard(coords);

            saveCoords(mode.drawmode, this.coords);
        }

        /// <summary>
        /// The new point is offset by dx, dy from vertex index (1-based). An index outside
        /// 1..Length does nothing. Unlike insertVertex, no trasform2Standard pass follows.
        /// </summary>
        public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            this.coords = loadCoords(mode.drawmode);
            if (object.Equals(this.coords, null)) return;
            if (index < 1 || index > this.coords.Length) return;
            double x = coords[index - 1].x + dx;
            double y = coords[index - 1].y + dy;
            coords = Polygon.insertVertex(coords, index, x, y);
            saveCoords(mode.drawmode, this.coords);
        }

        /// <summary>
        /// Reverses the vertex order in place, so the first and last vertices trade places.
        /// StartNode and EndNode are not touched here.
        /// </summary>
        public virtual void invertVertex()
        {
            this.coords = loadCoords(0);
            if (object.Equals(this.coords, null)) return;
            Array.Reverse(this.coords);
            saveCoords(0, this.coords);
        }

        /// <summary>
        /// Rotates the list so that vertex index comes first, using copies of the points. For four
        /// vertices and index 3 the new order is 3, 4, 1, 2.
        /// </summary>
        public virtual void setFirstPointVertex(csiDrawMode mode, int index)
        {
            this.coords = loadCoords(mode.drawmode);
            if (object.Equals(this.coords, null)) return;
            List<point3D> lstPoint = new List<point3D>();
            for (int i = index; i <= coords.Length; i++)
                lstPoint.Add(new point3D(coords[i - 1]));
            for (int i = 1; i < index; i++)
                lstPoint.Add(new point3D(coords[i - 1]));
            saveCoords(mode.drawmode, lstPoint.ToArray());
        }

        /// <summary>
        /// Always returns an empty string, whatever the operation.
        /// </summary>
        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            return "";
        }
        #endregion

        /// <summary>
        /// Returns null when there is no geometry. Otherwise the shape uses the style's plan line
        /// color, but only when the style's Elemento is this object's name; any other case keeps
        /// the layer color.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiColor color = csiColor.byLayer;
            csiShape2D shp = new csiShape2D(this);
            shp.setTooltip(getTooltip(mode));            
            shp.setLink(csiType(), ID);

            csiStile s = component.getStile(this.Stile);
            if (!object.Equals(s, null))
            {
                if (!object.Equals(s.Elemento, null))
                    if (s.Elemento.Equals(objectName()))
                        color = s.ColoreLineaPianta;
            }
            shp.color = color;

            point3D[] app = loadCoords(mode.drawmode);
            if (object.Equals(app, null)) return null;            

            point3D[] coords = new point3D[app.Length];

            for (int i = 1; i <= coords.Length; i ++)            
                coords[i - 1] = new point3D(app[i-1].x, app[i-1].y, app[i - 1].z);

            // The copied points are shifted so the first vertex sits at the origin. Walking them
            // in reverse moves coords[0] last, so every earlier point is shifted by the first
            // vertex's unmodified position. Example: (5,5),(8,9) becomes (0,0),(3,4).
            foreach (point3D p in coords.Reverse())
            {
                p.x -= coords[0].x;
                p.y -= coords[0].y;                
            }
            shp.setPolyline("VUOTO", csiColor.black, coords, false, 0, "");                

            // The shape built at the origin is moved back to the first vertex, plus the draw
            // reference when one is given.
            if (!object.Equals(rif, null))
                shp.translate(rif.x + app[0].x, rif.y + app[0].y);
            else
                shp.translate(app[0].x, app[0].y);
            return shp;
        }

        /// <summary>
        /// Makes sure the link's layer exists and makes it current, draws references, and builds a
        /// shape only in draw mode 0. The previous layer is restored at the end in every case.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject drw = component.getDrawObject(mode.cadView);

            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string oldlayer = mode.cadView.changeLayer(getLayerName(mode));

            component.drawReferences(mode, getLink());

            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(drw);
                csiShape2D shp = getShape2D(mode, rif);
                if (!object.Equals(shp, null))
                    shp.draw(mode.cadView);
            }

            mode.cadView.changeLayer(oldlayer);
        }

        /// <summary>
        /// Commands are keyed by title, so each title has to be unique: Dictionary.Add throws on a
        /// repeated key, including one already returned by base.getCommands.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (object.Equals(cmds, null)) cmds = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.title = "Properties";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 17;
            cmd.cmd_cad = 6;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.title = "Update";
            cmd.icon = 1087;
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.drawmode = 1;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 17;
            cmd.cmd_cad = 15;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.title = "Localize";
            cmd.icon = 10;            
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);
            
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 12;
            cmd.ot_type = csiType();
            cmd.objID = this.ID;            
            cmd.title = "Graph";
            cmd.icon = 250;
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // The command number is the dictionary size at this point. It therefore depends on how
            // many commands the base class returned.
            cmd.cmd = cmds.Count + 1;            
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 328;            
            cmd.ot_type = csiType();
            cmd.objID = this.ID;
            cmd.title = "Disegna profilo";
            cmd.bMultipleAction = false;
            cmds.Add(cmd.title, cmd);

            // Setting View2D.Disable hides the four polyline-editing commands. That also changes
            // the count used below for Divide's action number.
            if (!csiConfig.getValue("View2D.Disable", false))
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = 17;
                cmd.cmd_cad = 7;
                cmd.action = -1;
                cmd.bMultipleAction = false;
                cmd.ot_type = this.csiType();
                cmd.objID = this.ID;
                cmd.title = "Modify shape from polyline";
                cmds.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);                
                cmd.bSend2obj = true;
                // The negative command numbers -2 and -3, together with -1 and -4, are the same
                // codes ExecuteAction recognises directly.
                cmd.cmd = -2;
                cmd.ot_type = this.csiType();
                cmd.objID = this.ID;
                cmd.title = "Grow verticies";
                cmd.bRefreshView = false;
                cmds.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);                
                cmd.bSend2obj = true;
                cmd.cmd = -3;
                cmd.bRefreshView = false;
                cmd.ot_type = this.csiType();
                cmd.objID = this.ID;
                cmd.title = "Invert Direction";
                cmd.bRefreshView = false;
                cmds.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.cmd = 17;
                cmd.cmd_cad = 5;
                // Divide's action is also derived from the current count, so it shifts when the
                // base commands or the View2D setting change. ExecuteAction matches it by title
                // rather than by number.
                cmd.action = cmds.Count + 1;        //  DIVIDI_POLILINEA
                cmd.ot_type = this.csiType();
                cmd.objID = this.ID;
                cmd.title = "Divide";
                cmds.Add(cmd.title, cmd);
                
            }

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 26;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.icon = 264;
            cmd.title = "Modify shape from table";
            cmd.scala = 100;
            cmd.scala2 = 1;
            cmd.text = "metri";
            cmd.bMultipleAction = false;
            cmds.Add(cmd.title, cmd);

            return cmds;
        }

        /// <summary>
        /// Rebuilds the command dictionary to turn action back into a title. Divide is handled
        /// first, then the fixed codes 99, -1, -2, -3 and -4, then the profile command. Anything
        /// left goes to the base class, including a Divide request that carries an empty param3.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string title = component.getCommandKey(this.getCommands(), action);
            
            //Divide
            if (title.Equals("Divide"))
            {
                // A line with fewer than three vertices cannot be split at an inner vertex. The
                // message is shown and the action still counts as handled.
                if (this.getNumVertex() < 3)
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile dividere elemento con meno di tre vertici");
                    return true;
                }                    
                else
                {

                    if (!param3.Equals(""))
                    {
                        string[] vls = param3.Split(';');
                        if (vls.Length == 2)
                        {
                            // param3 carries "x;y". It is parsed with the current culture, not
                            // csiCulture. The nearest vertex is looked up in the cached coords,
                            // and the split happens there. A param3 that is not two values is
                            // handled without splitting.
                            int vtx = getNearestVertex(coords, Convert.ToDouble(vls[0]), Convert.ToDouble(vls[1]));
                            if (vtx >= 1)
                            {
                                this.splitByVertex(((IEdsCADView)sender).getCsiDrawMode(), vtx);
                                return true;
                            }                            
                        }
                        return true;
                   }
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
                    // Replaces the raw coordinate string and drops the cache, so the next
                    // loadCoords parses the new text.
                    setVar("Coordinate", param3);
                    coords = null;
                    return true;
                }
                else if (action == -2)
                {
                    this.expandVertex();
                    csiActionCommand.Redraw(component, sender, this.csiType(), ID, false);
                    return true;
                }
                else if (action == -3)
                {
                    this.invertVertex();
                    csiActionCommand.Redraw(component, sender, this.csiType(), ID, false);
                    return true;
                }
                else if (action == -4)
                {
                    // Clears every object of the vertex type, rebuilds one object per current
                    // vertex, and opens their list.
                    component.clearData(getTypeVertex());
                    this.makeVertex();
                    this.showVertex();
                    return true;
                }
            }

            if (title.Equals("Disegna profilo"))
            {
                // The profile name is "_" followed by the object name and the link's Name. An
                // existing profile is reused only when its first element is this link; otherwise
                // it is deleted and created again.
                string svl = "_" + objectName() + this.Name;
                csiProfilo profilo = (csiProfilo)component.getObject(5026, "Nome", svl);
                if (profilo != null)
                {
                    if (profilo.Elementi == null || profilo.Elementi[0] == null || profilo.Elementi[0].objID != ID)
                    {                        
                        component.removeObject(5026, profilo.ID);
                        profilo = null;
                    }

                }
                // Creazione
                if (profilo == null)
                {
                    profilo = new csiProfilo(component);
                    profilo.createDataRow();
                    profilo.setDefault();
                    profilo.Nome = svl;
                    profilo.Tipo = 0;
                    profilo.setElements(getLink());                    
                    profilo.Descrizione = "Profilo " + profilo.Nome;
                    component.addNewObject(profilo);
                }

                // Opens the profile with command 5 in draw mode 2, whether the profile was found
                // or just created.
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.cmd = 5;
                cmd.ot_type = profilo.csiType();
                cmd.objID = profilo.ID;
                cmd.drawmode = 2;
                component.handleCommand.Invoke(cmd);

                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);

        }

        public virtual double getLunghezza()
        {
            return getLunghezza(true);
        }

        /// <summary>
        /// Sums straight segment lengths, with or without the z difference. For (0,0,0), (3,4,0),
        /// (3,4,12) the 2D length is 5 and the 3D length is 5+12=17. With no geometry the result is
        /// 0.
        /// </summary>
        public virtual double getLunghezza(bool b3D)
        {
            double lun = 0d;

            if (object.Equals(coords, null))
                coords = loadCoords(0);
            if (object.Equals(coords, null))
                return lun;
            
            for (int i = 1; i < coords.Length; i++)
            {
                if (b3D)
                    lun += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2) + Math.Pow(coords[i].z - coords[i - 1].z, 2));
                else
                    lun += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2));
            }
                
            return lun;
        }

        /// <summary>
        /// Drops z and passes separate x and y arrays to geometry.calcGeometriaPolilinea. A null
        /// input returns null.
        /// </summary>
        public double[] calcGeometry(point3D[] points)
        {
            if (object.Equals(points, null))
                return null;

            double[] x = new double[points.Length];
            double[] y = new double[points.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                x[i - 1] = points[i - 1].x;
                y[i - 1] = points[i - 1].y;
            }

            return geometry.calcGeometriaPolilinea(x, y);
        }

        /// <summary>
        /// Returns the 1-based number of the first vertex whose x and y each lie within eps of the
        /// point, which is a square window rather than a circle. Returns 0 when none does or the
        /// array is empty.
        /// </summary>
        public int getIndexVertex(point3D[] coords, double x, double y, double eps)
        {
            if (object.Equals(coords, null) || coords.Length == 0)
                return 0;

            for (int i = 1; i <= coords.Length; i++)
            {
                double dx = Math.Abs(coords[i - 1].x - x);
                double dy = Math.Abs(coords[i - 1].y - y);

                if (dx <= eps && dy <= eps)
                    return i;
            }

            return 0;
        }

        /// <summary>
        /// Linear scan for the closest vertex, 1-based. The strict comparison keeps the earliest
        /// vertex on a tie. An empty or null array returns 0.
        /// </summary>
        public int getNearestVertex(point3D[] coords, double x, double y)
        {
            if (object.Equals(coords, null) || coords.Length == 0)
                return 0;
            point3D pt = new point3D(x, y, 0);
            int index = 1;
            double dist = geometry.getDist(pt, coords[0], true);
            for (int i = 2; i <= coords.Length; i++)
            {
                double dist1 = geometry.getDist(pt, coords[i - 1], true);
                if (dist1 < dist)
                {
                    dist = dist1;
                    index = i;
                }
            }

            return index;
        }

        /// <summary>
        /// When bLocal is false, x and y are taken in drawing coordinates and moved into local ones
        /// with the draw object's reference before the search.
        /// </summary>
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            if (bLocal)
                return getNearestVertex(coords, x, y);
            else
            {
                csiObject drw = component.getDrawObject(mode.cadView);
                csiRifInfo rif = getRif(drw);
                return getNearestVertex(coords, x-rif.x, y-rif.y);
            }
        }

        /// <summary>
        /// Progressive distance of a point along the line. It starts from the progress at the
        /// nearest vertex and adds or subtracts the part of the vertex-to-point offset lying along
        /// the chosen segment (dist·cos of the angle difference). Example: vertices
        /// (0,0),(10,0),(20,0) and point (12,3) give nearest vertex 2, forward direction, and
        /// 10+2=12.
        /// </summary>
        public double getProgByPoint(csiDrawMode mode, double x, double y, bool bLocal)
        {
            double lun = 0d;

            int ind = this.getNearestVertex(mode, this.loadCoords(mode.drawmode), x, y, bLocal);
            if (ind == 0) return lun;
            if (!bLocal)
            {
                csiRifInfo rif = getRif(component.getDrawObject(mode.cadView));
                x -= rif.x;
                y -= rif.y;
            }

            double dist = geometry.getDist(x, y, coords[ind - 1].x, coords[ind - 1].y);
            double angl = 0d;
            double angP = geometry.calcAngle(coords[ind - 1].x, coords[ind - 1].y, x, y);
            // At the first vertex only the outgoing segment exists, and at the last only the
            // incoming one. For inner vertices the segment is toward whichever neighbour is nearer
            // the point, and the sign follows that direction.
            if (ind == 1)
            {
                angl = geometry.calcAngle(coords[ind - 1].x, coords[ind - 1].y, coords[ind].x, coords[ind].y);
                lun = this.getProg(ind, false) + dist * Math.Cos(angP - angl);
            }
            else if (ind == this.getNumVertex())
            {
                angl = geometry.calcAngle(coords[ind - 1].x, coords[ind - 1].y, coords[ind - 2].x, coords[ind - 2].y);
                lun = this.getProg(ind, false) - dist * Math.Cos(angP - angl);
            }
            else
            {
                double dist1 = geometry.getDist(x, y, coords[ind - 2].x, coords[ind - 2].y);
                double dist2 = geometry.getDist(x, y, coords[ind].x, coords[ind].y);
                if (dist2 < dist1)
                    angl = geometry.calcAngle(coords[ind - 1].x, coords[ind - 1].y, coords[ind].x, coords[ind].y);
                else
                    angl = geometry.calcAngle(coords[ind - 1].x, coords[ind - 1].y, coords[ind - 2].x, coords[ind - 2].y);
                lun = this.getProg(ind, false) + (dist2 < dist1 ? 1 : -1) * dist * Math.Cos(angP - angl);
            }

            return lun;
        }

        #region splitPolyline

        /// <summary>
        /// Splits at 1-based vertex i. The copy keeps vertices i..end and is added as a new object;
        /// this link keeps 1..i. Vertex i ends up in both. Example: five vertices and i=3 give a
        /// new link 3,4,5 and leave 1,2,3 here.
        /// </summary>
        public void splitByVertex(csiDrawMode mode, int i)
        {
            csiEpanetLink ele = (csiEpanetLink)clone();
            if (!object.Equals(ele,null))
            {
                ele.setDefault();
                ele.copyFrom(this);

                //Creo nuova polilinea tagliata
                ele.coords = loadCoords(mode.drawmode);
                List<point3D> lstpts = new List<point3D>();
                for (int k = i; k <= ele.coords.Length; k++)
                    lstpts.Add(new point3D(ele.coords[k - 1]));
                ele.saveCoords(mode.drawmode, lstpts.ToArray());
                // The copy is registered before this link is trimmed, so it receives the full tail
                // read from the original geometry.
                component.addNewObject(ele);  //new polylinea

                //Vecchia polilinea tagliata
                lstpts.Clear();
                for (int k = 1; k <= i; k++)
                    lstpts.Add(new point3D(coords[k - 1]));
                saveCoords(mode.drawmode, lstpts.ToArray());
            }            
            
        }

        #endregion


        #region Vertice


        /// <summary>
        /// Checks the first vertex against local x, y, allowing 0.01 on each axis. Empty or missing
        /// geometry returns false.
        /// </summary>
        public bool isStartVertex(double x, double y)
        {
            double eps = 0.01;
            this.coords = loadCoords(0);
            if (object.Equals(this.coords, null)) return false;
            if (this.coords.Length == 0) return false;
            if (Math.Abs(coords[0].x - x) > eps || Math.Abs(coords[0].y - y) > eps)
                return false;
            return true;
        }

        /// <summary>
        /// Same test as isStartVertex, applied to the last vertex.
        /// </summary>
        public bool isEndVertex(double x, double y)
        {
            double eps = 0.01;
            this.coords = loadCoords(0);
            if (object.Equals(this.coords, null)) return false;
            if (this.coords.Length == 0) return false;
            if (Math.Abs(coords[coords.Length - 1].x - x) > eps || Math.Abs(coords[coords.Length - 1].y - y) > eps)
                return false;
            return true;
        }


        #endregion
        #region Vertex

        /// <summary>
        /// Angles in degrees of the segment into and out of 1-based vertex i. pos 0 prefers the
        /// incoming angle and falls back to the outgoing one, pos 3 gives the turn. For
        /// (0,0),(1,0),(1,1) and i=2 the angles are 0 and 90, so pos 0 returns 90, because a
        /// segment along +x reads as 0 and counts as absent.
        /// </summary>
        public double getRotZVertex(int i, int pos)
        {
            double angleBefore = 0;
            double angleAfter = 0;
            if (object.Equals(this.coords, null))
                this.coords = loadCoords(0);

            //Angle before
            if (i > 1 && coords.Length >= i)
                angleBefore = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x) * 180 / Math.PI;

            if (i < this.coords.Length)
                angleAfter = Math.Atan2(coords[i].y - coords[i - 1].y, coords[i].x - coords[i - 1].x) * 180 / Math.PI;

            if (pos == 0)
            {
                if (angleBefore != 0) return angleBefore;
                if (angleAfter != 0) return angleAfter;
                return 0;
            }
            else if (pos == 1)
                return angleBefore;
            else if (pos == 2)
                return angleAfter;
            else if (pos == 3)
                return angleAfter - angleBefore;
            else
                return 0;
        }

        public point3D getFirstVertex()
        {
            if (object.Equals(this.coords, null))
                this.coords = loadCoords(0);
            if (object.Equals(this.coords, null)) return null;
            return this.coords[0];
        }

        public point3D getLastVertex()
        {
            if (object.Equals(this.coords, null))
                this.coords = loadCoords(0);
            if (object.Equals(this.coords, null)) return null;
            return this.coords[this.coords.Length - 1];
        }

        /// <summary>
        /// Loads the cache if needed. The index is 1-based, and null is returned when there is no
        /// geometry.
        /// </summary>
        public point3D getVertex(int i)
        {
            if (object.Equals(this.coords, null))
                this.coords = loadCoords(0);
            if (object.Equals(this.coords, null)) return null;
            return this.coords[i - 1];
        }

        /// <summary>
        /// Returns 0 when the geometry cannot be loaded, which is the case Divide and drawVertex
        /// rely on.
        /// </summary>
        public int getNumVertex()
        {
            if (object.Equals(this.coords, null))
                this.coords = loadCoords(0);
            if (object.Equals(this.coords, null)) return 0;
            return this.coords.Length;
        }


        /// <summary>
        /// Hook called after expandVertex, receiving the vertex count from before the expansion. It
        /// does nothing here.
        /// </summary>
        public virtual void onExpandVertex(int numVertexBefore)
        {
            
        }

        /// <summary>
        /// Inserts a midpoint, including z, between each pair of neighbours, so n vertices become
        /// 2n−1. Three vertices become five. The original points are kept by reference; only the
        /// midpoints are new.
        /// </summary>
        public void expandVertex()
        {
            List<point3D> lstPoint = new List<point3D>();

            this.coords = loadCoords(0);
            int tot = this.coords.Length;
            for (int i = 1; i <= this.coords.Length; i++)
            {
                if (i < this.coords.Length)
                {
                    point3D pt1 = this.coords[i - 1];
                    point3D pt2 = this.coords[i];
                    point3D pt = new point3D((pt1.x + pt2.x) / 2, (pt1.y + pt2.y) / 2, (pt1.z + pt2.z) / 2);
                    lstPoint.Add(pt1);
                    lstPoint.Add(pt);
                }
                else 
                    lstPoint.Add(this.coords[i - 1]);
            }
            saveCoords(0, lstPoint.ToArray());
            onExpandVertex(tot);
        }

        /// <summary>
        /// Cumulative length up to 1-based vertex v. It is 0 for v=1 and the total length when v is
        /// past the end.
        /// </summary>
        public double getProg(int v, bool b3D)
        {
            double prg = 0d;

            if (object.Equals(this.coords, null))
                this.coords = loadCoords(0);

            for (int i = 1; i <= this.coords.Length; i++)
            {
                if (i > 1)
                    prg += geometry.getDist(this.coords[i - 1], this.coords[i - 2], b3D);

                if (i == v) break;
            }
            return prg;
        }

        /// <summary>
        /// Ritorna indice di vertice su progressiva distanza esatta
        /// </summary>
        public int getVertexByProg(double prog, bool b3D)
        {
            // Reads the coords field without loading it, so the cache must already be filled. It
            // returns the first vertex whose cumulative length matches prog within geometry.PREC,
            // or 0.
            double prg = 0d;

            for (int i = 1; i <= this.coords.Length; i++)
            {
                if (i > 1)
                    prg += geometry.getDist(this.coords[i - 1], this.coords[i - 2], b3D);

                if (Math.Abs(prog - prg) < geometry.PREC)
                    return i;
            }
            
            return 0;
        }

        /// <summary>
        /// Ritorna il punto su progressiva distanza esatta
        /// </summary>
        public point3D getPointByProg(double prog, bool b3D)
        {
            // Also reads coords without loading it. It finds the first vertex whose cumulative
            // length passes prog and steps back along that segment. For (0,0),(10,0),(10,10) and
            // prog 15 it gets 5 along the 90° segment, which is (10,5). Past the end it returns
            // the last vertex with z set to 0.
            double prg = 0d;

            for (int i = 1; i <= this.coords.Length; i++)
            {
                if (i > 1)
                    prg += geometry.getDist(this.coords[i - 1], this.coords[i - 2], b3D);

                if (prg - prog > 0)
                {

                    double rprg = prog - getProg(i - 1, b3D);

                    point3D pt = new point3D(0, 0);

                    double angl = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x);

                    pt.x = coords[i - 2].x + rprg * Math.Cos(angl);
                    pt.y = coords[i - 2].y + rprg * Math.Sin(angl);                    

                    return pt;
                }
            }

            return new point3D(coords[coords.Length - 1].x, coords[coords.Length - 1].y, 0);
        }

        #endregion
        #region Link

        /// <summary>
        /// For each element except excludeName, tags it "I." when its first vertex matches pt
        /// within prec in 2D, or "E." when its last vertex does. The start is tested first, so a
        /// closed element gets only "I.". It also fills each element's coords cache.
        /// </summary>
        public static string[] getConvergentElements(csiObject[] elements, point3D pt, double prec, string excludeName)
        {
            List<string> lst = new List<string>();

            if (!object.Equals(elements, null))
            {
                int i = 1;
                while (i <= elements.Length)
                {
                    csiElement ele = (csiElement)elements[i - 1];
                    if (ele.Nome.Equals(excludeName))
                    {
                        i++;
                        continue;
                    }
                    
                    ele.coords = ele.loadCoords(0);
                    if (ele.coords[0].Equal2D(pt, prec))
                        lst.Add("I." + ele.getName());
                    else if (ele.coords[ele.coords.Length - 1].Equal2D(pt, prec))
                        lst.Add("E." + ele.getName());

                    i++;
                }
            }

            return lst.ToArray();
        }

        #endregion
        #region VertexObject

        /// <summary>
        /// Type number of the vertex helper objects. Subclasses can override it, and makeVertex,
        /// showVertex, drawVertex and action -4 all use it.
        /// </summary>
        public virtual int getTypeVertex()
        {
            return 154;
        }

        /// <summary>
        /// Creates one vertex object per point, named Name.i with LinkPos i. Its X and Y are the
        /// absolute position divided by 100: local x 250 with reference x 1000 gives 12.5.
        /// </summary>
        public virtual void makeVertex()
        {
            csiRifInfo rifInfo = getRif();
            this.coords = loadCoords(0);
            for (int i = 1; i <= this.coords.Length; i++)
            {
                csiVertice vtx = new csiVertice(component);
                vtx.createDataRow();
                vtx.setDefault();
                vtx.Tipologia = component.getDefaultTipologia(vtx.csiType()).Nome;
                vtx.Link = this.getLink();
                vtx.LinkPos = i.ToString();          
                vtx.Nome = this.Name + "." + i.ToString();
                vtx.X = (rifInfo.x + coords[i - 1].x) / 100d;
                vtx.Y = (rifInfo.y + coords[i - 1].y) / 100d;
                component.addNewObject(vtx);                
            }
        }

        /// <summary>
        /// Opens the list of objects of the vertex type with command 1, titled after this link.
        /// </summary>
        public virtual void showVertex()
        {
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = getTypeVertex();
            cmd.title = "Vertici di " + objectName() + "." + Name;
            component.handleCommand.Invoke(cmd);
        }

        /// <summary>
        /// getDataCount is called with the type only, so the index range covers every object of
        /// that type in the component. Nothing is drawn when there is at most one. bOnlyInternal
        /// skips the first and last index.
        /// </summary>
        public virtual void drawVertex(csiDrawMode mode, bool bOnlyInternal)
        {
            int tot = component.getDataCount(this.getTypeVertex());
            if (tot <= 1) return;

            int i1 = 1;
            int i2 = tot;
            if (bOnlyInternal)
            {
                i1 = 2;
                i2 = tot - 1;
            }
            for (int i3 = i1; i3 <= i2; i3++)               
                ((csiVertice)component.getObject(this.getTypeVertex(), i3)).draw(mode);
        }

        #endregion

        /// <summary>
        /// The base point is the first vertex, read through the X, Y and Z getters, so (0,0,0) when
        /// there is no geometry.
        /// </summary>
        public override point3D getBasePoint()
        {
            return new point3D(X, Y, Z);
        }

        public virtual void OnChangeBasePoint()
        {
            this.UpdateDraw = true;
        }

        /// <summary>
        /// Returns {minX, minY, maxX, maxY} in local coordinates. With an empty array the ±1e10
        /// starting values come back, so min is greater than max.
        /// </summary>
        public double[] getBounds()
        {
            double[] rect = new double[] { 1e10, 1e10, -1e10, -1e10 };

            this.coords = this.loadCoords(0);
            foreach (point3D pt in this.coords)
            {
                if (pt.x < rect[0]) rect[0] = pt.x;
                if (pt.x > rect[2]) rect[2] = pt.x;
                if (pt.y < rect[1]) rect[1] = pt.y;
                if (pt.y > rect[3]) rect[3] = pt.y;
            }

            return rect;
        }

        public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            this.UpdateDraw = true;
        }

        #region Property

        /// <summary>
        /// A value is written only when checkPrimaryKey accepts it. Otherwise showPrimaryKey is
        /// called and the old name stays.
        /// </summary>
        [System.ComponentModel.Description("Name"), System.ComponentModel.Category("A) General"), Position(1, 01, 1), Json(true)]
        public string Name
        {
            get {
                return getVarS("Name");
            }
            set {
                if (this.checkPrimaryKey("Name", value)) this.setVar("Name", value); else showPrimaryKey("Name");
            }
        }

        /// <summary>
        /// Static, so every link instance shares one style list. Each init refills it, and the
        /// converter reads it for the Stile drop-down.
        /// </summary>
        public static string[] _ListofStili = null;

        /// <summary>
        /// The getter reports "(non assegnato)" until the shared list exists. Setting a value
        /// stores it and redraws the link right away.
        /// </summary>
        [System.ComponentModel.Description("Stile"), System.ComponentModel.Category("A) General")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Stile
        {
            get
            {
                if (_ListofStili != null) return getCheckString("Stile", _ListofStili[0]); else return "(non assegnato)";
            }
            set
            {
                setVar("Stile", value);
                this.redraw();
            }
        }

        public const string catGeneral = "A) General";
        public const string catResults = "B) Results";

        /// <summary>
        /// Holds a node's Name, not an ID. It is set by find's picker or by setLocation, and when
        /// the first vertex moves, csiEpanetNode.find(component, StartNode) looks the node up by
        /// this name.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Start Node"), System.ComponentModel.Description("Name of the start node of the link"), System.ComponentModel.Category("A) General")]
        public string StartNode
        {
            get { return getVarS("StartNode"); }
            set { setVar("StartNode", value); }
        }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("End Node"), System.ComponentModel.Description("Name of the end node of the link"), System.ComponentModel.Category("A) General")]
        public string EndNode
        {
            get { return getVarS("EndNode"); }
            set { setVar("EndNode", value); }
        }

        /// <summary>
        /// calc returns the polyline length for any property whose name contains "Length", and
        /// setLocation writes it here when the project's LungCalcAutom is set.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [FilterColor(true)]
        [System.ComponentModel.DisplayName("Length"), System.ComponentModel.Description("Length of the pipe"), System.ComponentModel.Category("A) General")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Length
        {
            get { return getVarD("Length"); }
            set { setVar("Length", value); }
        }

        [SdM(uSdM.mm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Diameter"), System.ComponentModel.Description("Diameter of the pipe"), System.ComponentModel.Category("A) General")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Diameter
        {
            get { return getVarD("Diameter"); }
            set { setVar("Diameter", value); }
        }

        /// <summary>
        /// The getter gives the first vertex's local x, or 0 with no geometry. The setter shifts
        /// every vertex by the same amount so the first lands on the value: (2,0),(5,1) set to X=10
        /// becomes (10,0),(13,1).
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch), Decimal(2), System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        [System.ComponentModel.Description("Coordinata relativa X del punto base"), System.ComponentModel.Category("B) Posizione")]
        [Position(0, -1, 0), Extended(true)]
        public double X
        {
            get
            {
                if (object.Equals(coords, null))
                    coords = loadCoords(0);

                if (object.Equals(coords, null)) return 0;
                if (coords.Length == 0) return 0;

                return coords[0].x;
            }
            set
            {
                if (object.Equals(coords, null))
                    coords = loadCoords(0);

                if (object.Equals(coords, null)) return;
                if (coords.Length == 0) return;
                double dif = value - coords[0].x;

                foreach (point3D pt in coords)
                    pt.x += dif;
                this.saveCoords(0, this.coords);

                this.OnChangeBasePoint();
            }
        }

        /// <summary>
        /// Same translate-all behaviour as X, on the y axis.
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch), Decimal(2), System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        [System.ComponentModel.Description("Coordinata relativa Y del punto base"), System.ComponentModel.Category("B) Posizione")]
        [Position(0, -1, 0), Extended(true)]
        public double Y
        {
            get
            {
                if (object.Equals(coords, null))
                    coords = loadCoords(0);
                if (object.Equals(coords, null)) return 0;
                if (coords.Length == 0) return 0;
                return coords[0].y;
            }
            set
            {
                if (object.Equals(coords, null))
                    coords = loadCoords(0);

                if (object.Equals(coords, null)) return;
                if (coords.Length == 0) return;

                double dif = value - coords[0].y;

                foreach (point3D pt in coords)
                    pt.y += dif;
                this.saveCoords(0, this.coords);

                this.OnChangeBasePoint();
            }
        }

        /// <summary>
        /// Same translate-all behaviour as X, on z.
        /// </summary>
        [System.ComponentModel.Description("Coordinata relativa Z del punto base"), System.ComponentModel.Category("B) Posizione")]
        [Position(0, -1, 0), Extended(true)]
        public double Z
        {
            get
            {
                if (object.Equals(coords, null))
                    coords = loadCoords(0);
                if (object.Equals(coords, null)) return 0;
                if (coords.Length == 0) return 0;
                return coords[0].z;
            }
            set
            {
                if (object.Equals(coords, null))
                    coords = loadCoords(0);

                if (object.Equals(coords, null)) return;
                if (coords.Length == 0) return;

                double dif = value - coords[0].z;

                foreach (point3D pt in coords)
                    pt.z += dif;
                this.saveCoords(0, this.coords);
                this.OnChangeBasePoint();
            }
        }

        /// <summary>
        /// Absolute base point. It takes the territory reference, asks for the reference at the
        /// first vertex's position, adds the local X, Y and Z, and formats the result with two
        /// decimals in the current culture.
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.Description("Coordinate assolute del punto base"), System.ComponentModel.Category("B) Posizione")]
        [Position(0, -1, 0), Extended(true), System.ComponentModel.Browsable(false)]
        public string PuntoBase
        {
            get
            {
                csiRifInfo rif = getRif();
                csiRifInfo rif1 = getRif(rif.x + X, rif.y + Y);

                double x = rif1.x + this.X;
                double y = rif1.y + this.Y;
                double z = rif1.z + this.Z;

                string svl = "(" + x.ToString("0.00") + "," + y.ToString("0.00") + "," + z.ToString("0.00") + ")";
                return svl;
            }
        }



        /// <summary>
        /// Read-only view through loadCoords, so it returns the cached array itself rather than a
        /// copy.
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.Description("Coordinate"), System.ComponentModel.Category("C) Geometria")]
        [Position(0, 1, 0), Extended(true), Json(true)]
        public point3D[] Coordinate
        {
            get
            {
                return loadCoords(0);
            }
        }


        /// <summary>
        /// Result values are read-only and come straight from the data row.
        /// </summary>
        [System.ComponentModel.DisplayName("Flow"), System.ComponentModel.Description("Flow"), System.ComponentModel.Category(catResults)]        
        public double Flow
        {
            get
            {
                return getVarD("Flow");
            }            
        }

        [System.ComponentModel.DisplayName("Headloss"), System.ComponentModel.Description("Headloss"), System.ComponentModel.Category(catResults)]        
        public double Headloss
        {
            get
            {
                return getVarD("Headloss");
            }
        }

        [System.ComponentModel.DisplayName("Quality"), System.ComponentModel.Description("Quality"), System.ComponentModel.Category(catResults)]
        public double Quality
        {
            get
            {
                return getVarD("Quality");
            }
        }


        [System.ComponentModel.DisplayName("Status"), System.ComponentModel.Description("Status"), System.ComponentModel.Category(catResults)]
        public string Status
        {
            get
            {
                return getVarS("Status");
            }
        }

        #endregion

        #region Converter

        /// <summary>
        /// Makes Stile a closed drop-down filled from the shared style list. Any other property
        /// gets null from GetStandardValues.
        /// </summary>
        class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Stile"))
                {
                    //Lista stili associati 
                    return new StandardValuesCollection(_ListofStili);
                }
                
                return null;
            }
        }

        #endregion
    }
}
