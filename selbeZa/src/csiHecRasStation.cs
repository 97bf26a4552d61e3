/*
 * Models a station polyline that belongs to a reach. Its vertices are stored as a
 * semicolon-separated "Coordinate" variable and cached in the public coords array. Most geometry
 * methods follow a load, modify, save order: loadCoords returns the cache if it is set and
 * otherwise parses the string, and saveCoords writes the string back and replaces the cache. The
 * X, Y and Z properties read the first vertex, and setting one of them shifts every vertex, so the
 * first vertex acts as the base point. getCommands builds the command menu that ExecuteAction
 * dispatches on, and draw renders the shape from getShape2D on the object's own layer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiHecRasStation : csiObject, ICsiPolyline
    {
        /// <summary>
        /// Same text as the CategoryAttribute given to Name, Reach and Length below.
        /// </summary>
        public const string catGeneral = "A) General";

        /// <summary>
        /// Vertex cache, where null means not loaded yet. loadCoords returns this array whenever it
        /// is non-null, so any code that writes the "Coordinate" variable directly must reset it to
        /// null, as the action -1 branch of ExecuteAction does.
        /// </summary>
        public point3D[] coords;


        public csiHecRasStation(csiComponent component) : base(component)
        {
        }

        public csiHecRasStation(csiComponent component, int index) : base(component, index)
        {
        }

        public csiHecRasStation(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            // The default name comes from the component's generator for this object type, keyed on
            // the "Name" field.
            Name = component.getNextName(csiType(), "Name", "");
        }

        /// <summary>
        /// Parent territory object. Both getRif overloads dereference it, so init must run before
        /// any local/absolute conversion that goes through getRif.
        /// </summary>
        public csiTerritorio map = null;

        public override void init()
        {
            base.init();
            // Takes the territory object at index 1 of its type as the source of the coordinate
            // reference.
            map = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE, 1);
        }

        public override string language()
        {
            return "US-en";
        }

        public override string objectName()
        {
            return "HECRASStation";
        }

        public override int csiType()
        {
            return 1206;
        }

        public override int csiParent()
        {
            return 113;

        }

        public override string[] csiParentRelation()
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

        /// <summary>
        /// Factory that creates the data row, applies defaults, assigns Name and Reach, and stores
        /// section as the vertex list. The row must exist before saveCoords runs, because
        /// saveCoords does nothing when row is null.
        /// </summary>
        public static csiHecRasStation add(csiComponent component, string Name, string Reach, point2D[] section, point2D[] points)
        {
            csiHecRasStation csiObj = new csiHecRasStation(component);
            csiObj.createDataRow();
            csiObj.setDefault();
            /* Assegna i parametri di input */
            csiObj.Name = Name;
            csiObj.Reach = Reach;
            /* salva le coordinate della sezione */
            csiObj.saveCoords(0, point3D.getList3D(section));

            // Registers the object with the component only after its name, reach and geometry are
            // set.
            component.addNewObject(csiObj);

            return csiObj;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // For example, Name "S1" and Reach "R2" give the tooltip "S1 of R2".
            return Name + " of " + Reach;
        }

        /// <summary>
        /// Replaces the whole vertex list with a two-vertex segment built from new point3D objects
        /// and persists it under drawmode 0.
        /// </summary>
        public void setLine(point3D pt1, point3D pt2)
        {
            coords = new point3D[2];
            coords[0] = new point3D(pt1);
            coords[1] = new point3D(pt2);
            saveCoords(0, coords);
        }

        /** 
		* Changing the base point of an object
		*/
        public virtual void changePuntoBase(point3D pto)
        {
            // Each assignment goes through a property setter that shifts every vertex and saves,
            // so the polyline is translated by pto in three separate saves, one per axis.
            X += pto.x;
            Y += pto.y;
            Z += pto.z;
        }

        /** 
		* Moving the location of an object
		*/
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            /* leave the drawing buffer */
            syncronize(false);
            /* set new location */
            X += dx;
            // Like X above, this goes through the setter, which moves every vertex by dy rather
            // than just a stored base point.
            Y += dy;
            /* return the drawing buffer */
            syncronize(true);
        }

        /// <summary>
        /// index is 1-based, so index 1 moves coords[0]. Only x and y change, and z keeps its
        /// value.
        /// </summary>
        public virtual void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode.drawmode);
            if (coords == null)
                return;
            coords[index - 1].x += dx;
            coords[index - 1].y += dy;
            saveCoords(mode.drawmode, coords);
        }


        /// <summary>
        /// Always works on the drawmode 0 geometry. The list is normalised through
        /// Polygon.trasform2Standard before it is saved.
        /// </summary>
        public virtual void removeVertex(int index)
        {
            coords = loadCoords(0);
            if (coords == null)
                return;
            coords = Polygon.removeVertex(coords, index);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }

        /// <summary>
        /// x and y arrive in absolute coordinates. Subtracting the getRif reference converts them
        /// to the stored local frame: with reference (1000,500), a click at (1012,507) inserts
        /// (12,7).
        /// </summary>
        public virtual void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            coords = loadCoords(mode.drawmode);
            if (coords == null)
                return;

            csiRifInfo rif = getRif();
            coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(mode.drawmode, coords);
        }

        /// <summary>
        /// Inserts a point offset by (dx,dy) from 1-based vertex index. Indexes outside 1..Length
        /// are ignored. Unlike insertVertex, the result is not passed through trasform2Standard.
        /// </summary>
        public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode.drawmode);
            if (coords == null)
                return;
            if (index < 1 || index > coords.Length)
                return;
            double x = coords[index - 1].x + dx;
            double y = coords[index - 1].y + dy;
            coords = Polygon.insertVertex(coords, index, x, y);
            saveCoords(mode.drawmode, coords);
        }

        /// <summary>
        /// Reverses the vertex order, so the former last vertex becomes the base point read by X, Y
        /// and Z, and progressive distances are then measured from that end.
        /// </summary>
        public virtual void invertVertex()
        {
            coords = loadCoords(0);
            Array.Reverse(coords);
            saveCoords(0, coords);
        }

        /// <summary>
        /// Rotates the list so that vertex index comes first. For example, A,B,C,D with index 3
        /// become C,D,A,B, and index 1 leaves the order unchanged.
        /// </summary>
        public virtual void setFirstPointVertex(csiDrawMode mode, int index)
        {
            coords = loadCoords(mode.drawmode);
            if (coords == null)
                return;
            List<point3D> list = new List<point3D>();
            for (int i = index; i <= coords.Length; i++)
                list.Add(new point3D(coords[i - 1]));
            for (int i = 1; i < index; i++)
                list.Add(new point3D(coords[i - 1]));
            saveCoords(mode.drawmode, list.ToArray());
        }

        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            // Returns an empty string for every operation.
            return "";
        }

        /// <summary>
        /// Builds the 2D shape from the vertices of the requested draw mode. The shape is linked to
        /// this type and ID and carries the tooltip text.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D pol = new csiShape2D(this);
            pol.setLink(csiType(), ID);
            pol.setTooltip(getTooltip(mode));
            pol.color = csiColor.green;
            pol.setPolyline("", csiColor.foreground, loadCoords(mode.drawmode), false, 0, "");
            return pol;
        }

        /// <summary>
        /// Sends the command with the index-0 object of this type as a defaulted template. A
        /// non-null result from handleCommand makes this return false, and a null result makes it
        /// return true.
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            csiActionCommand cmdnew = new csiActionCommand();
            cmdnew.cmd = 16;
            cmdnew.target = req.cadview;
            cmdnew.csiObj = component.getObject(csiType(), 0);
            cmdnew.csiObj.createDataRow();
            cmdnew.csiObj.setDefault();
            cmdnew.ot_type = csiType();
            cmdnew.component = component;
            if (component.handleCommand(cmdnew) != null)
                return false;
            return true;
        }

        /// <summary>
        /// Rebuilds the vertices from parallel arrays. Only X and Y are read, and Y must be at
        /// least as long as X. The reference is fixed at the origin, so the values are stored
        /// unchanged.
        /// </summary>
        public bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            double scalaDato = 1;
            csiRifInfo rif = new csiRifInfo(0, 0, 0, scalaDato, 0);
            coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
                coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y);
            saveCoords(mode.drawmode, coords);
            return true;
        }

        /// <summary>
        /// Returns the cache regardless of drawmode; the string is parsed only when the cache is
        /// null. A null or empty string returns the still-null cache. "0;0;0;1000;1000;0" parses to
        /// two points, (0,0,0) and (1000,1000,0).
        /// </summary>
        public override point3D[] loadCoords(int drawmode)
        {
            if (coords != null)
                return coords;

            {
                string coordStr = getVarS("Coordinate");
                if (coordStr == null)
                    return coords;
                if (coordStr.Equals(""))
                    return coords;

                string[] coordArray = coordStr.Split(new char[] { ';' });
                // Fewer than six fields means fewer than two vertices, so null is returned and
                // nothing is cached.
                if (coordArray.Length < 6)
                    return null;
                coords = new point3D[coordArray.Length / 3];
                // i runs 1, 4, 7, … and reads fields i-1, i and i+1 into slot (i-1)/3. For
                // example, i=4 reads fields 3, 4 and 5 into coords[1]. Parsing uses
                // component.csiCulture, matching the separator that saveCoords writes, and each
                // value is rounded to 6 decimals.
                for (int i = 1; i <= coordArray.Length; i += 3)
                {
                    double x = Convert.ToDouble(coordArray[i - 1], component.csiCulture);
                    double y = Convert.ToDouble(coordArray[i - 0], component.csiCulture);
                    double z = Convert.ToDouble(coordArray[i + 1], component.csiCulture);
                    coords[(i - 1) / 3] = new point3D(Math.Round(x, 6), Math.Round(y, 6), Math.Round(z, 6));
                }
                return coords;
            }

        }

        public override void saveCoords(int drawmode, point3D[] coords)
        {
            // Without a data row, neither the variable nor the cache is updated.
            if (row == null)
                return;
            // Writes x;y;z triples joined by ';'. For example, (0,0,0) and (1.5,2,0) become
            // "0;0;0;1.5;2;0", which is the layout loadCoords parses.
            string coordStr = "";
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    coordStr += ";";
                coordStr += coords[i - 1].x.ToString(component.csiCulture) + ";" + coords[i - 1].y.ToString(component.csiCulture) + ";" + coords[i - 1].z.ToString(component.csiCulture);
            }
            setVar("Coordinate", coordStr);
            // The caller's array becomes the cache, so later changes to its points are visible
            // through X, Y and Z and through loadCoords.
            this.coords = coords;
        }

        /* copy from clone */
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiHecRasStation f = (csiHecRasStation)csiObj;

            // These setters shift this object's current vertices. The lines below then replace the
            // geometry with the source's vertices.
            setVar("X", f.X);
            setVar("Y", f.Y);
            setVar("Z", f.Z);

            // If the source has no vertices, a default segment from (0,0,0) to (1000,1000,0) is
            // written straight into the variable. coords is null in that branch, so the following
            // loadCoords parses that string.
            coords = f.loadCoords(0);
            if (coords != null)
                saveCoords(0, coords);
            else
            {
                syncronize(false);
                setVar("Coordinate", "0;0;0;1000;1000;0");
                coords = loadCoords(0);
                syncronize(true);
            }
        }

        /** 
        * ritorna l'indice del vertice vicino al punto
        */
        public override string getLabelCoordsExtra(csiDrawMode mode, double x, double y)
        {
            // Converts the view point into the local frame using the cadview's reference. It
            // returns the 1-based index of a vertex lying within 5 units on both axes, or an empty
            // string.
            csiObject cadview = component.getDrawObject(mode.cadView);
            csiRifInfo rif = getRif(cadview);
            int index = getIndexVertex(coords, x - rif.x, y - rif.y, 5);
            if (index > 0)
                return index.ToString();
            return "";
        }

        /** 
        * ritorna il riferimento
        */
        public override csiRifInfo getRif()
        {
            // Delegates to the territory fetched in init, so map must already be set.
            return map.getChildRif();
        }

        /** 
        * ritorna il riferimento
        */
        public override csiRifInfo getRif(double x, double y)
        {
            return map.getChildRif(x, y);
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Titles are the dictionary keys and must be unique across the base commands and the
            // ones added here, because Dictionary.Add throws on a duplicate key.
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (cmds == null)
                cmds = new Dictionary<string, csiActionCommand>();

            /* Maschera dati */
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Properties";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);

            /* Update */
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 17;
            cmd.cmd_cad = 6;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Update";
            cmd.icon = 1087;
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.drawmode = 1;
            cmds.Add(cmd.title, cmd);

            /* Sposta oggetto su mappa */
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 17;
            cmd.cmd_cad = 15;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Localize";
            cmd.icon = 10;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);

            /* modifiche da grafico */
            if (csiConfig.getValue("View2D.Disable", false) == false)
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = 17;
                cmd.cmd_cad = 7;
                // Action -1 matches the ExecuteAction branch that stores param3 as the new
                // coordinate string.
                cmd.action = -1;
                cmd.bMultipleAction = false;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Modify shape from polyline";
                cmds.Add(cmd.title, cmd);


                /* Grow */
                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                // -2 is the value ExecuteAction handles by calling expandVertex; -3 below is the
                // value it handles by calling invertVertex.
                cmd.cmd = -2;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Grow verticies";
                cmd.bRefreshView = false;
                cmds.Add(cmd.title, cmd);

                /* Inverti direzione */
                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = -3;
                cmd.bRefreshView = false;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Invert Direction";
                cmd.bRefreshView = false;
                cmds.Add(cmd.title, cmd);

                /* split da pc */
                cmd = new csiActionCommand(component, this);
                cmd.cmd = 17;
                cmd.cmd_cad = 5;
                // The action number is this entry's position once it is added, counting from 1.
                cmd.action = cmds.Count + 1;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Divide";
                cmds.Add(cmd.title, cmd);
            }

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 26;
            cmd.ot_type = csiType();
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

        public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            // The command title is resolved before any numeric code is checked, so "Divide" is
            // handled before the action codes below.
            string cmdKey = component.getCommandKey(getCommands(), action);
            if (cmdKey.Equals("Divide"))
            {
                // An element with fewer than three vertices gets a message and no split.
                if (getNumVertex() < 3)
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile dividere elemento con meno di tre vertici");
                    return true;
                }
                if (param3.Equals("") == false)
                {
                    // param3 is expected as "x;y". The nearest vertex to that point becomes the
                    // split vertex. Any other shape of input returns true without splitting.
                    string[] splitted = param3.Split(new char[] { ';' });
                    if (splitted.Length == 2)
                    {
                        int index = getNearestVertex(coords, Convert.ToDouble(splitted[0]), Convert.ToDouble(splitted[1]));
                        if (index < 1)
                            return true;
                        splitByVertex(((IEdsCADView)sender).getCsiDrawMode(), index);
                        return true;
                    }
                    return true;
                }
                return base.ExecuteAction(sender, action, param1, param2, param3);
            }
            if (action == 99)
            {
                return false;
            }
            if (action == -1)
            {
                // Stores the raw string and clears the cache so that the next loadCoords parses
                // the new value.
                setVar("Coordinate", param3);
                coords = null;
                return true;
            }
            if (action == -2)
            {
                expandVertex();
                csiActionCommand.Redraw(component, sender, csiType(), ID, false);
                return true;
            }
            if (action == -3)
            {
                invertVertex();
                csiActionCommand.Redraw(component, sender, csiType(), ID, false);
                return true;
            }
            if (action == -4)
            {
                // Clears all data of the vertex type, creates one vertex object per vertex, then
                // opens the list of vertex objects.
                component.clearData(getTypeVertex());
                makeVertex();
                showVertex();
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public virtual double getLunghezza()
        {
            return getLunghezza(true);
        }

        /// <summary>
        /// Sums the segment lengths. For example, (0,0,0),(3,4,0),(3,4,12) gives 5+12=17 in 3D and
        /// 5+0=5 in plan. The result is 0 when there are no vertices.
        /// </summary>
        public virtual double getLunghezza(bool b3D)
        {
            double lung = 0;
            if (coords == null)
                coords = loadCoords(0);
            if (coords == null)
                return lung;
            for (int i = 1; i < coords.Length; i++)
            {
                if (b3D)
                    lung += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2) + Math.Pow(coords[i].z - coords[i - 1].z, 2));
                else
                    lung += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2));
            }
            return lung;
        }


        /// <summary>
        /// Splits the points into separate x and y arrays and hands them to
        /// geometry.calcGeometriaPolilinea. The result is null when points is null.
        /// </summary>
        public double[] calcGeometry(point3D[] points)
        {
            if (points == null)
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
        /// Searches the drawmode 0 vertices loaded here, not the array passed in. The match area is
        /// a square of half-side eps around the point, and the first matching 1-based index is
        /// returned, or 0 if none matches.
        /// </summary>
        public int getIndexVertex(point3D[] coords, double x, double y, double eps)
        {
            coords = loadCoords(0);
            if (coords == null)
                return 0;
            if (coords.Length == 0)
                return 0;
            for (int i = 1; i <= coords.Length; i++)
            {
                double dx = Math.Abs(coords[i - 1].x - x);
                double dy = Math.Abs(coords[i - 1].y - y);
                if ((dx <= eps) && (dy <= eps))
                    return i;
            }
            return 0;
        }


        /// <summary>
        /// Scans linearly from the first vertex. On a tie the earlier vertex is kept, because only
        /// a strictly smaller distance replaces the current best. It returns 0 only when there are
        /// no vertices.
        /// </summary>
        public int getNearestVertex(point3D[] coords, double x, double y)
        {
            coords = loadCoords(0);
            if (coords == null)
                return 0;
            if (coords.Length == 0)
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
        /// When bLocal is false, x and y are treated as view coordinates and are shifted by the
        /// cadview reference first.
        /// </summary>
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            if (bLocal)
                return getNearestVertex(coords, x, y);
            csiObject cadview = component.getDrawObject(mode.cadView);
            csiRifInfo rif = getRif(cadview);
            return getNearestVertex(coords, x - rif.x, y - rif.y);
        }

        /// <summary>
        /// Estimates the distance along the polyline for a point by projecting it onto a segment
        /// next to its nearest vertex. It returns 0 when no vertex exists.
        /// </summary>
        public double getProgByPoint(csiDrawMode mode, double x, double y, bool bLocal)
        {
            double prog = 0;
            int index = getNearestVertex(mode, loadCoords(mode.drawmode), x, y, bLocal);
            if (index == 0)
                return prog;
            if (!bLocal)
            {
                csiRifInfo rif = getRif(component.getDrawObject(mode.cadView));
                x -= rif.x;
                y -= rif.y;
            }
            // calcola la progressiva del vertice
            double dist = geometry.getDist(x, y, coords[index - 1].x, coords[index - 1].y);
            double alfa = 0;
            // dist*cos(angP-alfa) is the point's offset projected onto the chosen segment's
            // direction, provided calcAngle gives the direction from its first point to its
            // second. For example, with (0,0),(10,0),(10,10) and the point (4,1), the nearest
            // vertex is 1 and prog is 0+4=4.
            double angP = geometry.calcAngle(coords[index - 1].x, coords[index - 1].y, x, y);
            if (index == 1)
            {
                // analizza il tratto successivo
                alfa = geometry.calcAngle(coords[index - 1].x, coords[index - 1].y, coords[index - 0].x, coords[index - 0].y);
                // At the first vertex only the following segment exists, so the projection is
                // added to that vertex's progressive distance.
                prog = getProg(index, false) + dist * Math.Cos(angP - alfa);
            }
            else if (index == getNumVertex())
            {
                // analizza il tratto precedente
                alfa = geometry.calcAngle(coords[index - 1].x,
                             coords[index - 1].y,
                             coords[index - 2].x,
                             coords[index - 2].y);
                // At the last vertex alfa points back toward the previous vertex, so the
                // projection is subtracted.
                prog = getProg(index, false) - dist * Math.Cos(angP - alfa);
            }
            else
            {
                // analizza entrambi
                double dist1 = geometry.getDist(x, y, coords[index - 2].x, coords[index - 2].y);
                double dist2 = geometry.getDist(x, y, coords[index - 0].x, coords[index - 0].y);
                // At an inner vertex the segment toward the nearer neighbour is used. The sign is
                // + when that neighbour is the next vertex and - when it is the previous one.
                if (dist2 < dist1)
                    alfa = geometry.calcAngle(coords[index - 1].x, coords[index - 1].y, coords[index - 0].x, coords[index - 0].y);
                else
                    alfa = geometry.calcAngle(coords[index - 1].x, coords[index - 1].y, coords[index - 2].x, coords[index - 2].y);
                prog = getProg(index, false) + (dist2 < dist1 ? 1 : -1) * dist * Math.Cos(angP - alfa);
            }
            return prog;
        }

        /// <summary>
        /// Splits at 1-based vertex i, and both pieces keep vertex i. For example, with 5 vertices
        /// and i=3, the clone gets 3,4,5 and this object keeps 1,2,3.
        /// </summary>
        public void splitByVertex(csiDrawMode mode, int i)
        {
            csiHecRasStation newElement = (csiHecRasStation)clone();
            if (newElement != null)
            {
                newElement.setDefault();
                newElement.copyFrom(this);
                // The clone first refers to this object's vertex array; saveCoords then gives it a
                // new array holding only the tail.
                newElement.coords = loadCoords(mode.drawmode);
                List<point3D> list = new List<point3D>();
                for (int j = i; j <= newElement.coords.Length; j++)
                    list.Add(new point3D(newElement.coords[j - 1]));
                newElement.saveCoords(mode.drawmode, list.ToArray());

                component.addNewObject(newElement);

                list.Clear();
                for (int j = 1; j <= i; j++)
                    list.Add(new point3D(coords[j - 1]));
                // coords was refreshed by the loadCoords call above, so the head is taken from the
                // same geometry as the tail.
                saveCoords(mode.drawmode, list.ToArray());
            }
        }

        public bool isStartVertex(double x, double y)
        {
            // A match needs the start vertex within 0.01 on both x and y; isEndVertex uses the
            // same test on the last vertex.
            double dist = 0.01;
            coords = loadCoords(0);
            if (coords == null)
                return false;
            if (coords.Length == 0)
                return false;

            double dx = Math.Abs(coords[0].x - x);
            double dy = Math.Abs(coords[0].y - y);
            if ((dx > dist) || (dy > dist))
                return false;
            return true;
        }

        public bool isEndVertex(double x, double y)
        {
            double dist = 0.01;
            coords = loadCoords(0);
            if (coords == null)
                return false;
            if (coords.Length == 0)
                return false;

            double dx = Math.Abs(coords[coords.Length - 1].x - x);
            double dy = Math.Abs(coords[coords.Length - 1].y - y);
            if ((dx > dist) || (dy > dist))
                return false;
            return true;
        }

        /// <summary>
        /// angle1 is the direction in degrees of the segment arriving at 1-based vertex i, and
        /// angle2 is the direction of the segment leaving it. pos 1 and pos 2 return these
        /// directly, and pos 3 returns the turn. pos 0 returns angle1 when it is non-zero, else
        /// angle2. For example, at the middle of (0,0),(1,0),(1,1), pos 0 gives 90 because angle1
        /// is 0.
        /// </summary>
        public double getRotZVertex(int i, int pos)
        {
            double angle1 = 0;
            double angle2 = 0;
            if (coords == null)
                coords = loadCoords(0);
            if ((i > 1) && (coords.Length >= i))
                angle1 = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x) * 180 / Math.PI;
            if (i < coords.Length)
                angle2 = Math.Atan2(coords[i - 0].y - coords[i - 1].y, coords[i - 0].x - coords[i - 1].x) * 180 / Math.PI;

            if (pos == 0)
            {
                if (angle1 != 0)
                    return angle1;
                if (angle2 != 0)
                    return angle2;
                return 0;
            }
            else if (pos == 1)
                return angle1;
            else if (pos == 2)
                return angle2;
            else if (pos == 3)
                return angle2 - angle1;
            return 0;
        }

        public point3D getFirstVertex()
        {
            if (coords == null)
                coords = loadCoords(0);
            if (coords == null)
                return null;
            // Returns the cached point object itself, so changing it changes the geometry in
            // memory without saving it.
            return coords[0];
        }

        public point3D getLastVertex()
        {
            if (coords == null)
                coords = loadCoords(0);
            if (coords == null)
                return null;
            return coords[coords.Length - 1];
        }

        public point3D getVertex(int i)
        {
            if (coords == null)
                coords = loadCoords(0);
            if (coords == null)
                return null;
            // i is 1-based.
            return coords[i - 1];
        }

        public int getNumVertex()
        {
            if (coords == null)
                coords = loadCoords(0);
            if (coords == null)
                return 0;
            return coords.Length;
        }

        /// <summary>
        /// Hook called after expansion with the vertex count from before it; it does nothing here.
        /// </summary>
        public virtual void onExpandVertex(int numVertexBefore)
        {
        }

        /// <summary>
        /// Inserts the midpoint of each consecutive pair, so n vertices become 2n-1. For example,
        /// (0,0,0),(2,4,6) gain (1,2,3) between them. The original point objects are reused in the
        /// new list.
        /// </summary>
        public void expandVertex()
        {
            List<point3D> list = new List<point3D>();
            coords = loadCoords(0);
            int n = coords.Length;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i < coords.Length)
                {
                    point3D p1 = coords[i - 1];
                    point3D p2 = coords[i - 0];
                    point3D p3 = new point3D((p1.x + p2.x) / 2, (p1.y + p2.y) / 2, (p1.z + p2.z) / 2);
                    list.Add(p1);
                    list.Add(p3);
                }
                else
                {
                    list.Add(coords[i - 1]);
                    break;
                }
            }
            saveCoords(0, list.ToArray());
            onExpandVertex(n);
        }

        /// <summary>
        /// Cumulative distance up to 1-based vertex v. v=1 gives 0, and a v past the last vertex
        /// gives the total length. For example, (0,0),(3,4),(6,8) with v=3 gives 10.
        /// </summary>
        public double getProg(int v, bool b3D)
        {
            double prog = 0;
            if (coords == null)
                coords = loadCoords(0);
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    prog += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (i == v)
                    break;
            }
            return prog;
        }

        /// <summary>
        /// Returns the first vertex whose cumulative distance equals prog within geometry.PREC, or
        /// 0 if none does. It reads coords directly, so the cache must already be loaded.
        /// </summary>
        public int getVertexByProg(double prog, bool b3D)
        {
            double progNow = 0;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    progNow += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (Math.Abs(prog - progNow) < geometry.PREC)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// Finds the first vertex whose cumulative distance exceeds prog and walks rho along the
        /// segment ending there. For example, with (0,0),(10,0),(10,10) and prog 15, i=3, rho=5 and
        /// theta=90°, giving (10,5).
        /// </summary>
        public point3D getPointByProg(double prog, bool b3D)
        {
            double progNow = 0;
            double progLast = 0;
            double rho = 0;
            double theta = 0;
            point3D vt;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    progNow += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if ((progNow - prog) > 0)
                {
                    rho = prog - getProg(i - 1, b3D);
                    vt = new point3D(0, 0);
                    theta = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x);
                    vt.x = coords[i - 2].x + rho * Math.Cos(theta);
                    vt.y = coords[i - 2].y + rho * Math.Sin(theta);
                    return vt;
                }
            }
            // A prog at or beyond the total length gives the last vertex's x and y, with z 0.
            return new point3D(coords[coords.Length - 1].x, coords[coords.Length - 1].y, 0);
        }

        /// <summary>
        /// For each element except the one named excludeName, records "I.name" when its first
        /// vertex matches pt in plan within prec, or "E.name" when its last vertex does; a
        /// first-vertex match takes precedence. Every element must be a csiElement.
        /// </summary>
        static public string[] getConvergentElements(csiObject[] elements, point3D pt, double prec, string excludeName)
        {
            List<string> existedElements = new List<string>();
            if (elements != null)
            {
                for (int i = 1; i <= elements.Length; i++)
                {
                    csiElement elem = (csiElement)elements[i - 1];
                    if (elem.Nome.Equals(excludeName))
                        continue;
                    elem.coords = elem.loadCoords(0);
                    if (elem.coords[0].Equal2D(pt, prec))
                        existedElements.Add("I." + elem.getName());
                    else if (elem.coords[elem.coords.Length - 1].Equal2D(pt, prec))
                        existedElements.Add("E." + elem.getName());
                }
            }
            return existedElements.ToArray();
        }

        /// <summary>
        /// Type code of the vertex objects that makeVertex, showVertex, drawVertex and the action
        /// -4 branch of ExecuteAction work with.
        /// </summary>
        public virtual int getTypeVertex()
        {
            return 154;
        }

        /// <summary>
        /// Creates one csiVertice per vertex, named Name.i, linked to this object, with LinkPos i.
        /// Its position is the absolute coordinate divided by 100: a reference x of 1000 and a
        /// local x of 250 give 12.5.
        /// </summary>
        public virtual void makeVertex()
        {
            csiRifInfo rif = getRif();
            coords = loadCoords(0);
            for (int i = 1; i <= coords.Length; i++)
            {
                csiVertice gr = new csiVertice(component);
                gr.createDataRow();
                gr.setDefault();
                gr.Tipologia = component.getDefaultTipologia(gr.csiType()).Nome;
                gr.Link = getLink();
                gr.LinkPos = i.ToString();
                gr.Nome = Name + "." + i.ToString();
                gr.X = (rif.x + coords[i - 1].x) / 100;
                gr.Y = (rif.y + coords[i - 1].y) / 100;
                component.addNewObject(gr);
            }
        }

        public virtual void showVertex()
        {
            // Asks the component to list the objects of the vertex type, with a title built from
            // the object name and Name.
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = getTypeVertex();
            cmd.title = "Vertici di " + objectName() + "." + Name;
            component.handleCommand(cmd);
        }

        public virtual void drawVertex(csiDrawMode mode, bool bOnlyInternal)
        {
            // Draws the vertex objects by index from the count held by the component. With a count
            // of 5 and bOnlyInternal set, it draws 2, 3 and 4. It draws nothing when the count is
            // 1 or less.
            int iCount = component.getDataCount(getTypeVertex());
            if (iCount <= 1)
                return;
            int s = 1;
            int e = iCount;
            if (bOnlyInternal)
            {
                s = 2;
                e = iCount - 1;
            }
            for (int i = s; i <= e; i++)
                ((csiVertice)component.getObject(getTypeVertex(), i)).draw(mode);
        }
        /** 
        * ritorna il punto base
        */
        public override point3D getBasePoint()
        {
            return new point3D(X, Y, Z);
        }

        /* Chiamata ad ogni cambio di Punto Base */
        public virtual void OnChangeBasePoint()
        {
            // Only flags the object for redraw. The X, Y and Z setters call this after every
            // change.
            UpdateDraw = true;
        }

        /// <summary>
        /// Returns [minX, minY, maxX, maxY], seeded with ±1e10. For example, (2,5) and (-1,3) give
        /// [-1,3,2,5].
        /// </summary>
        public double[] getBounds()
        {
            double[] bounds = { 1e10, 1e10, -1e10, -1e10 };
            coords = loadCoords(0);
            foreach (point3D p in coords)
            {
                if (p.x < bounds[0]) bounds[0] = p.x;
                if (p.x > bounds[2]) bounds[2] = p.x;
                if (p.y < bounds[1]) bounds[1] = p.y;
                if (p.y > bounds[3]) bounds[3] = p.y;
            }
            return bounds;
        }

        /* Chiamata ad ogni cambio di Punto Base */
        public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            UpdateDraw = true;
        }

        #region Proprietà della classe ************************************************************/
        [DescriptionAttribute("Name")]
        [CategoryAttribute("A) General")]
        [PositionAttribute(1, 1, 1)]
        [JsonAttribute(true)]
        public String Name
        {
            // Stored in the "Name" variable; setDefault fills it from the component's name
            // generator.
            get { return getVarS("Name"); }
            set { setVar("Name", value); }
        }

        [DescriptionAttribute("Reach")]
        [CategoryAttribute("A) General")]
        public String Reach
        {
            get { return getVarS("Reach"); }
            set { setVar("Reach", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Length")]
        [DescriptionAttribute("Length of the pipe")]
        [CategoryAttribute("A) General")]
        public Double Length
        {
            // A stored value that is read and written as is; it is not computed from the vertices
            // here.
            get { return getVarD("Length"); }
            set { setVar("Length", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DecimalAttribute(2)]
        [TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        [DescriptionAttribute("Coordinata relativa X del punto base")]
        [CategoryAttribute("B) Posizione")]
        [PositionAttribute(0, -1, 0)]
        [ExtendedAttribute(true)]
        public Double X
        {
            get
            {
                // The base point is the first vertex. The getter returns 0 when there are no
                // vertices.
                if (coords == null)
                    coords = loadCoords(0);
                if (coords == null)
                    return 0;
                if (coords.Length == 0)
                    return 0;
                return coords[0].x;
            }
            set
            {
                if (coords == null)
                    coords = loadCoords(0);
                if (coords == null)
                    return;
                if (coords.Length == 0)
                    return;
                // All vertices move by the same delta, so the shape is kept. For example, x values
                // of 2 and 5 with X set to 10 give d=8, and the vertices move to 10 and 13.
                double d = (double)value - coords[0].x;
                foreach (point3D p in coords)
                    p.x += d;
                saveCoords(0, coords);

                OnChangeBasePoint();
            }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DecimalAttribute(2)]
        [TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        [DescriptionAttribute("Coordinata relativa Y del punto base")]
        [CategoryAttribute("B) Posizione")]
        [PositionAttribute(0, -1, 0)]
        [ExtendedAttribute(true)]
        public Double Y
        {
            get
            {
                if (coords == null)
                    coords = loadCoords(0);
                if (coords == null)
                    return 0;
                if (coords.Length == 0)
                    return 0;
                // Same rules as X, applied to the y axis.
                return coords[0].y;
            }
            set
            {
                if (coords == null)
                    coords = loadCoords(0);
                if (coords == null)
                    return;
                if (coords.Length == 0)
                    return;
                // The shift is saved and then OnChangeBasePoint flags a redraw, as in the X
                // setter.
                double d = (double)value - coords[0].y;
                foreach (point3D p in coords)
                    p.y += d;
                saveCoords(0, coords);

                OnChangeBasePoint();
            }
        }

        [DescriptionAttribute("Coordinata relativa Z del punto base")]
        [CategoryAttribute("B) Posizione")]
        [PositionAttribute(0, -1, 0)]
        [ExtendedAttribute(true)]
        public Double Z
        {
            get
            {
                if (coords == null)
                    coords = loadCoords(0);
                if (coords == null)
                    return 0;
                if (coords.Length == 0)
                    return 0;
                // Same rules as X, applied to the z axis.
                return coords[0].z;
            }
            set
            {
                if (coords == null)
                    coords = loadCoords(0);
                if (coords == null)
                    return;
                if (coords.Length == 0)
                    return;
                double d = (double)value - coords[0].z;
                foreach (point3D p in coords)
                    p.z += d;
                saveCoords(0, coords);
                OnChangeBasePoint();
            }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DescriptionAttribute("Coordinate assolute del punto base")]
        [CategoryAttribute("B) Posizione")]
        [PositionAttribute(0, -1, 0)]
        [ExtendedAttribute(true)]
        [System.ComponentModel.BrowsableAttribute(false)]
        public String PuntoBase
        {
            get
            {
                // Adds the local base point to a second reference taken at its absolute plan
                // position. The result is formatted with two decimals in the current culture, for
                // example "(1250.00,300.50,0.00)".
                csiRifInfo rif = getRif();
                csiRifInfo rifP = getRif(rif.x + X, rif.y + Y);
                double x = rifP.x + this.X;
                double y = rifP.y + this.Y;
                double z = rifP.z + this.Z;
                return "(" + x.ToString("0.00") + "," + y.ToString("0.00") + "," + z.ToString("0.00") + ")";
            }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DescriptionAttribute("Coordinate")]
        [CategoryAttribute("C) Geometria")]
        [PositionAttribute(0, 1, 0)]
        [ExtendedAttribute(true)]
        [JsonAttribute(true)]
        public point3D[] Coordinate
        {
            // Read-only view of the drawmode 0 vertices; it returns the cache itself when one is
            // loaded.
            get { return loadCoords(0); }

        }
        #endregion


        public override void draw(csiDrawMode mode)
        {
            csiObject cadview = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            // Switches to this object's layer, creating it first, and remembers the previous layer
            // so it can be restored after drawing.
            string oldLayer = mode.cadView.changeLayer(getLayerName(mode));

            /* collegamenti agli altri oggetti */
            component.drawReferences(mode, getLink());

            // Only drawmode 0 draws the 2D polyline; other modes draw only the references.
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(cadview);
                csiShape2D shpObj = getShape2D(mode, rif);
                /* disegna oggetti grafici 2D su cadview */
                if (shpObj != null)
                    shpObj.draw(mode.cadView);
            }

            // Restores the previous layer so that drawing that follows does not land on this
            // object's layer.
            mode.cadView.changeLayer(oldLayer);
        }
    }
}
