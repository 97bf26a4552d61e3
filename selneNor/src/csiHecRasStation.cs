/*
 * Models a HEC-RAS station as a polyline that belongs to the territory object of type 113. Its
 * vertices are stored in the "Coordinate" variable as flat semicolon-separated x;y;z triples. The
 * public coords field caches the parsed array: loadCoords returns it when it is set and parses the
 * stored string only when it is null, and saveCoords writes both the string and the cache, so
 * editing methods follow a load, modify, save sequence. Vertex editing, splitting, chainage
 * queries and the X/Y/Z base-point properties all work on that cache. Commands built in
 * getCommands come back through ExecuteAction by title or by negative action code, and drawing
 * offsets the relative vertices with reference info from the parent map.
 */
using selneNor.core;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selneNor
{
    //HECRASStation: elemento csi su componente di tipo territorio
    public class csiHecRasStation : csiObject, ICsiPolyline
    {
        /// <summary>
        /// Cached vertex array; null means "parse the stored string on next load", which is why
        /// ExecuteAction sets it to null after writing a raw coordinate string.
        /// </summary>
        public point3D[] coords;
        public const string catGeneral = "A) General";
        /// <summary>
        /// Assigned in init; getRif and every method that relies on it dereference this, so init
        /// must have run first.
        /// </summary>
        public csiTerritorio map = null;

        public csiHecRasStation(csiComponent component) : base(component) { }
        public csiHecRasStation(csiComponent component, int index) : base(component, index) { }
        public override void setDefault()
        {
            base.setDefault();
            // Picks the component's next free value for the "Name" field of this type.
            Name = component.getNextName(csiType(), "Name", "");
        }
        public override void init()
        {
            base.init();
            map = (csiTerritorio)this.component.getObject(113, 1);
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
        /// Only the section points become the stored geometry, converted to 3D before saving.
        /// </summary>
        public static csiHecRasStation add(csiComponent component, string Name, string Reach, point2D[] section, point2D[] points)
        {
            //aggiunta in lista
            csiHecRasStation ele = new csiHecRasStation(component);
            ele.createDataRow();
            ele.setDefault();
            ele.Name = Name;
            ele.Reach = Reach;

            ele.saveCoords(point3D.getList3D(section));

            component.addNewObject(ele);

            return ele;
        }

       

        public override string getTooltip(csiDrawMode mode)
        {
            // E.g. Name "S1" and Reach "Main" give "S1 of Main".
            string tt = Name + " of " + Reach;
            return tt;
        }


        //csiPolyline
        public void setLine(point3D pt1, point3D pt2)
        {
            // Replaces the whole geometry with a two-vertex line built from copies of the given
            // points.
            coords = new point3D[2];
            coords[0] = new point3D(pt1);
            coords[1] = new point3D(pt2);
            saveCoords(coords);
        }

        /// <summary>
        /// Variazione posizione del punto base
        /// </summary>
        /// <param name="pto"></param>
        public virtual void changePuntoBase(point3D pto)
        {
            // Each assignment goes through the X/Y/Z setters, which translate every vertex and
            // save, so the shape moves rigidly.
            this.X += pto.x;
            this.Y += pto.y;
            this.Z += pto.z;
        }


        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            // The shift happens between syncronize(false) and syncronize(true); the inline
            // comments describe these as exploding and then reassociating and recalculating.
            syncronize(false); //esplode
            X += dx;
            Y += dy;
            syncronize(true);  //riassocia e ricalcola
        }
        /// <summary>
        /// index is 1-based and is not range-checked, so it must lie between 1 and the vertex
        /// count.
        /// </summary>
        public virtual void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords();
            if (Object.Equals(coords, null)) return;
            coords[index - 1].x += dx;
            coords[index - 1].y += dy;
            saveCoords(coords);
        }
        public virtual void removeVertex(int index)
        {
            coords = loadCoords();
            if (Object.Equals(coords, null)) return;
            // The result is normalised with trasform2Standard before saving, as insertVertex also
            // does.
            coords = Polygon.removeVertex(coords, index);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(coords);
        }
        public virtual void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            coords = loadCoords();
            if (Object.Equals(coords, null)) return;
            csiRifInfo rif = getRif();
            // Incoming coordinates are absolute, so the map reference offset is subtracted to
            // store relative ones.
            coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(coords);
        }
        public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords();
            if (Object.Equals(coords, null)) return;
            // Out-of-range indexes are ignored. The new vertex is offset from vertex index; e.g.
            // vertex 2 at (10,5) with dx=3, dy=-1 inserts (13,4). Unlike insertVertex, the result
            // is not normalised.
            if (index < 1 || index > coords.Length) return;

            double x = coords[index - 1].x + dx;
            double y = coords[index - 1].y + dy;

            coords = Polygon.insertVertex(coords, index, x, y);
            saveCoords(coords);
        }
        public virtual void invertVertex()
        {
            coords = loadCoords();
            if (Object.Equals(coords, null)) return;
            // Reverses the cached array in place, then persists it.
            Array.Reverse(coords);
            saveCoords(coords);
        }
        public virtual void setFirstPointVertex(csiDrawMode mode, int index)
        {
            coords = loadCoords();
            if (Object.Equals(coords, null)) return;
            List<point3D> ltemp = new List<point3D>();
            // Rotates the order so vertex index comes first; e.g. four vertices with index 3
            // become 3,4,1,2. Copies of the points are stored.
            for (int j = index; j <= coords.Length; j++)
                ltemp.Add(new point3D(coords[j - 1]));

            for (int j = 1; j < index; j++)
                ltemp.Add(new point3D(coords[j - 1]));

            saveCoords(ltemp.ToArray());
        }
        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            string msg = "";
            return msg;
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D sh = new csiShape2D(this);
            sh.setLink(csiType(), ID);
            sh.setTooltip(getTooltip(mode));
            sh.color = csiColor.green;
            // The shape draws whatever loadCoords returns, so an unsaved change to the cache would
            // also be drawn.
            sh.setPolyline("", csiColor.foreground, loadCoords(), false, 0, "");
            return sh;
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            csiActionCommand cmd = new csiActionCommand();
            // Same pattern as other insertable objects: a template object with defaults is sent
            // with command 16, and a non-null reply means failure.
            cmd.cmd = 16;
            cmd.target = req.cadview;
            cmd.csiObj = this.component.getObject(csiType(), 0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.ot_type = csiType();
            cmd.component = component;
            if (!Object.Equals(component.handleCommand(cmd), null)) return false;
            return true;
        }

        public bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            double scale = 1;
            // The reference has zero offsets, so the X and Y values are stored as given.
            csiRifInfo rif = new csiRifInfo(0, 0, 0, 1, 0);

            coords = new point3D[X.Length];
            for (int j = 1; j <= X.Length; j++)
                coords[j - 1] = new point3D(X[j - 1] - rif.x, Y[j - 1] - rif.y);

            saveCoords(coords);
            return true;
        }



        public override point3D[] loadCoords()
        {
            // A non-null cache always wins over the stored string; a null or empty string leaves
            // the cache null.
            if (!Object.Equals(coords, null)) return coords;

            string[] Alist;
            string Vars = getVarS("Coordinate");
            if (Object.Equals(Vars, null)) return coords;
            if (Vars.Equals("")) return coords;

            Alist = Vars.Split(';');
            // Fewer than six tokens means fewer than two vertices, and null is returned, so a
            // single stored vertex is never loaded.
            if (Alist.Length < 6) return null;

            // Token count divided by three gives the vertex count; e.g. "0;0;0;1000;1000;0" yields
            // (0,0,0) and (1000,1000,0).
            coords = new point3D[Alist.Length / 3];
            for (int j = 1, n = 1; j <= Alist.Length; j += 3, n++)
            {
                // Parsing uses the component culture, the same one saveCoords writes with, and
                // each value is rounded to 6 decimals.
                double x = Convert.ToDouble(Alist[j - 1], this.component.csiCulture);
                double y = Convert.ToDouble(Alist[j], this.component.csiCulture);
                double z = Convert.ToDouble(Alist[j + 1], this.component.csiCulture);
                coords[n - 1] = new point3D(Math.Round(x, 6), Math.Round(y, 6), Math.Round(z, 6));
            }
            return coords;
        }
        public override void saveCoords(point3D[] coords)
        {
            // Without a data row nothing is stored, and the cache is not updated either.
            if (Object.Equals(this.row, null)) return; //fantasma
            string Val = "";
            for (int j = 1; j <= coords.Length; j++)
            {
                if (j > 1) Val += ";";
                // E.g. two vertices give "x1;y1;z1;x2;y2;z2", with no trailing separator.
                Val += coords[j - 1].x.ToString(this.component.csiCulture) + ";" + coords[j - 1].y.ToString(this.component.csiCulture) + ";" + coords[j - 1].z.ToString(this.component.csiCulture);
            }
            setVar("Coordinate", Val);
            // The caller's array becomes the cache by reference, so later in-place changes to it
            // also change this object's cached geometry.
            this.coords = coords;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiHecRasStation obj = (csiHecRasStation)csiObj;
            // Writes the source's X, Y, Z values (its first-vertex coordinates) into this object's
            // variables before its geometry is copied.
            setVar("X", obj.X);
            setVar("Y", obj.Y);
            setVar("Z", obj.Z);

            // The source's cached array is shared by reference and then saved to this object's
            // string.
            this.coords = obj.loadCoords();
            if (!Object.Equals(this.coords, null))
                saveCoords(coords);
            else
            {
                // A source with no geometry gives this object a default two-point diagonal line,
                // written between the same syncronize calls that moveLocation uses.
                syncronize(false);
                setVar("Coordinate", "0;0;0;1000;1000;0");
                coords = loadCoords();
                syncronize(true);
            }
        }
        //ritorna l'indice del vertice affiancato al mouse
        public override string getLabelCoordsExtra(csiDrawMode mode, double x, double y)
        {
            // Returns the 1-based index of a vertex within 5 units of the cursor, after the draw
            // reference offset is removed, or an empty label.
            csiObject cad = component.getDrawObject(mode.cadView);
            csiRifInfo rif = getRif(cad);
            int index = getIndexVertex(coords, x - rif.x, y - rif.y, 5);
            if (index > 0) return index.ToString();
            else return "";
        }

        public override csiRifInfo getRif()
        {
            // Both overloads delegate to the parent territory map.
            return map.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y)
        {
            return map.getChildRif(x, y);
        }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            //base
            Dictionary<string, csiActionCommand> Nlist0 = base.getCommands();
            // The base list may be null, in which case the commands are built on an empty
            // dictionary.
            if (Object.Equals(Nlist0, null)) Nlist0 = new Dictionary<string, csiActionCommand>();
            csiActionCommand cm = null;

            cm = new csiActionCommand(component, this);
            cm.cmd = 6;
            cm.ot_type = csiType();
            cm.objID = ID;
            cm.title = "Properties";
            cm.icon = 14;
            cm.bCADView = true;
            cm.bDataListView = true;
            // Dictionary.Add throws on a duplicate key, so each title must differ from those the
            // base already added.
            Nlist0.Add(cm.title, cm);

            cm = new csiActionCommand(component, this);
            cm.cmd = 17;
            cm.cmd_cad = 6;
            cm.ot_type = csiType();
            cm.objID = ID;
            cm.title = "Update";
            cm.icon = 1087;
            cm.bCADView = true;
            cm.bDataEditView = true;
            cm.drawmode = 1;
            Nlist0.Add(cm.title, cm);

            cm = new csiActionCommand(component, this);
            cm.cmd = 17;
            cm.cmd_cad = 15;
            cm.ot_type = csiType();
            cm.objID = ID;
            cm.title = "Localize";
            cm.icon = 10;
            cm.bDataEditView = true;
            cm.bDataListView = true;
            Nlist0.Add(cm.title, cm);

            if (!csiConfig.getValue("View2D.Disable", false))
            {
                cm = new csiActionCommand(component, this);
                cm.cmd = 17;
                cm.cmd_cad = 7;
                // Action -1 is handled in ExecuteAction by storing param3 directly as the
                // coordinate string.
                cm.action = -1;
                cm.bMultipleAction = false;
                cm.ot_type = csiType();
                cm.objID = ID;
                cm.title = "Modify shape from polyline";
                Nlist0.Add(cm.title, cm);

                cm = new csiActionCommand(component, this);
                cm.bSend2obj = true;
                // Codes -2 and -3 are handled in ExecuteAction as expandVertex and invertVertex,
                // followed by a redraw of this object.
                cm.cmd = -2;
                cm.ot_type = csiType();
                cm.objID = ID;
                cm.title = "Grow verticies";
                cm.bRefreshView = false;
                Nlist0.Add(cm.title, cm);

                cm = new csiActionCommand(component, this);
                cm.bSend2obj = true;
                cm.cmd = -3;
                cm.bRefreshView = false;
                cm.ot_type = csiType();
                cm.objID = ID;
                cm.title = "Invert Direction";
                cm.bRefreshView = false;
                Nlist0.Add(cm.title, cm);

                cm = new csiActionCommand(component, this);
                cm.cmd = 17;
                cm.cmd_cad = 5;
                // The action number equals this command's position once it is added; e.g. an empty
                // base list plus the six commands above gives Divide action 7.
                cm.action = Nlist0.Count + 1; //azione corrente
                cm.ot_type = csiType();
                cm.objID = ID;
                cm.title = "Divide";
                Nlist0.Add(cm.title, cm);
            }

            cm = new csiActionCommand(component, this);
            cm.cmd = 26;
            cm.ot_type = csiType();
            cm.objID = ID;
            cm.icon = 264;
            cm.title = "Modify shape from table";
            cm.scala = 100;
            cm.scala2 = 1;
            cm.text = "metri";
            cm.bMultipleAction = false;

            Nlist0.Add(cm.title, cm);

            return Nlist0;
        }

        /// <summary>
        /// lunghezza complessiva tubazione
        /// </summary>
        /// <returns></returns>
        public virtual double getLunghezza()
        {
            // Defaults to the 3D length.
            return getLunghezza(true);
        }
        public virtual double getLunghezza(bool b3D)
        {
            double Lunghezza = 0;
            if (Object.Equals(coords, null)) coords = loadCoords();
            if (Object.Equals(coords, null)) return Lunghezza;
            for (int j = 1; j < coords.Length; j++)
            {
                // Sums the segment lengths; e.g. (0,0,0),(3,4,0),(3,4,12) gives 5+12=17 in 3D and
                // 5 in 2D.
                if (b3D) Lunghezza += Math.Sqrt(Math.Pow(coords[j].y - coords[j - 1].y, 2) + Math.Pow(coords[j].x - coords[j - 1].x, 2) + Math.Pow(coords[j].z - coords[j - 1].z, 2));
                else Lunghezza += Math.Sqrt(Math.Pow(coords[j].y - coords[j - 1].y, 2) + Math.Pow(coords[j].x - coords[j - 1].x, 2));
            }
            return Lunghezza;
        }

        //calcolo geometria tubi
        public double[] calcGeometry(point3D[] points)
        {
            if (Object.Equals(points, null)) return null;
            // Splits the points into x and y arrays for geometry.calcGeometriaPolilinea; z is not
            // passed on.
            double[] px = new double[points.Length];
            double[] py = new double[points.Length];
            for (int j = 1; j <= points.Length; j++)
            {
                px[j - 1] = points[j - 1].x;
                py[j - 1] = points[j - 1].y;
            }
            return geometry.calcGeometriaPolilinea(px, py);
        }

        public int getIndexVertex(point3D[] coords, double x, double y, double eps)
        {
            // The coords argument is replaced by this object's own loaded vertices. The first
            // vertex in order whose x and y both lie within eps is returned as a 1-based index, or
            // 0 when none does.
            coords = loadCoords();
            if (Object.Equals(coords, null) || coords.Length == 0) return 0;
            for (int j = 1; j <= coords.Length; j++)
            {
                double dx = Math.Abs(coords[j - 1].x - x);
                double dy = Math.Abs(coords[j - 1].y - y);
                if (dx <= eps && dy <= eps) return j;
            }
            return 0;
        }
        public int getNearestVertex(point3D[] coords, double x, double y)
        {
            coords = loadCoords();
            if (Object.Equals(coords, null) || coords.Length == 0) return 0;
            point3D pt = new point3D(x, y, 0);
            int index = 1;
            // Strict less-than keeps the earlier vertex on ties; the result is a 1-based index, or
            // 0 when there are no vertices.
            double dist = geometry.getDist(pt, coords[0], true);
            for (int j = 2; j <= coords.Length; j++)
            {
                double dist2 = geometry.getDist(pt, coords[j - 1], true);
                if (dist2 < dist)
                {
                    dist = dist2;
                    index = j;
                }
            }
            return index;
        }
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            // When bLocal is set the point is already relative; otherwise the draw reference
            // offset is removed first.
            if (bLocal) return getNearestVertex(coords, x, y);

            csiObject cad = component.getDrawObject(mode.cadView);
            csiRifInfo rif = getRif(cad);
            return getNearestVertex(coords, x - rif.x, y - rif.y);
        }

        //ritorna la progressiva in base al punto di riferimento (relativo) e al nodo piu' vicino
        public double getProgByPoint(csiDrawMode mode,double x, double y, bool bLocal)
        {
            double prog = 0;
            // The chainage is getProg at the nearest vertex plus the point's distance from that
            // vertex times the cosine of the angle that geometry.calcAngle gives for the adjacent
            // segment.
            int index = getNearestVertex(mode, loadCoords(), x, y, bLocal);
            if (index == 0) return prog;
            if (!bLocal)
            {
                csiRifInfo rif = getRif(component.getDrawObject(mode.cadView));
                // The nearest-vertex search converts the point internally, so x and y are
                // converted here too before distances are measured.
                x -= rif.x;
                y -= rif.y;
            }

            //calcolo la prog di fianco al nodo
            double dist = geometry.getDist(x, y, coords[index - 1].x, coords[index - 1].y);
            double ang = 0;
            if (index == 1)
            {
                ang = geometry.calcAngle(coords[index - 1].x, coords[index - 1].y, coords[index].x, coords[index].y);
                prog = getProg(index, false) + dist * Math.Cos(ang);
            }
            else if (index == getNumVertex())
            {
                // At the last vertex the angle runs back toward the previous vertex.
                ang = geometry.calcAngle(coords[index - 1].x, coords[index - 1].y, coords[index - 2].x, coords[index - 2].y);
                prog = getProg(index, false) + dist * Math.Cos(ang);
            }
            else
            {
                //compreso tra due segmenti
                double dist1 = geometry.getDist(x, y, coords[index - 2].x, coords[index - 2].y);
                double dist2 = geometry.getDist(x, y, coords[index].x, coords[index].y);
                // For an inner vertex the segment toward whichever neighbour is closer to the
                // point gives the angle.
                if (dist2 < dist1)
                    ang = geometry.calcAngle(coords[index - 1].x, coords[index - 1].y, coords[index].x, coords[index].y);
                else
                    ang = geometry.calcAngle(coords[index - 1].x, coords[index - 1].y, coords[index - 2].x, coords[index - 2].y);
                prog = getProg(index, false) + dist * Math.Cos(ang);
            }
            return prog;
        }

        public void splitByVertex(csiDrawMode mode, int i)
        {
            // Splits at vertex i: the clone keeps vertices i to the end and this object keeps 1 to
            // i, so vertex i appears in both; e.g. five vertices with i=3 give 3,4,5 and 1,2,3.
            csiHecRasStation newone = (csiHecRasStation)this.clone();
            if (!Object.Equals(newone, null))
            {
                newone.setDefault();
                newone.copyFrom(this);

                // The clone starts from this object's vertex array, but a fresh list of copied
                // points is saved to it.
                newone.coords = loadCoords();
                List<point3D> ltemp = new List<point3D>();
                for (int j = i; j <= newone.coords.Length; j++)
                    ltemp.Add(new point3D(newone.coords[j - 1]));
                newone.saveCoords(ltemp.ToArray());
                component.addNewObject(newone);

                ltemp.Clear();
                for (int j = 1; j <= i; j++)
                    ltemp.Add(new point3D(coords[j - 1]));
                saveCoords(ltemp.ToArray());
            }
        }
        public bool isStartVertex(double x, double y)
        {
            // Start and end tests compare x and y separately within 0.01.
            double eps = 0.01;
            coords = loadCoords();
            if (Object.Equals(coords, null) || coords.Length == 0) return false;
            if (Math.Abs(coords[0].x - x) > eps || Math.Abs(coords[0].y - y) > eps)
                return false;
            return true; ;
        }
        public bool isEndVertex(double x, double y)
        {
            double eps = 0.01;
            coords = loadCoords();
            if (Object.Equals(coords, null) || coords.Length == 0) return false;
            if (Math.Abs(coords[coords.Length - 1].x - x) > eps || Math.Abs(coords[coords.Length - 1].y - y) > eps)
                return false;
            return true; ;
        }
        /// <summary>
        /// Rotazione tra il vertice i-simo e il precedente
        /// </summary>
        /// <returns></returns>
        public double getRotZVertex(int i, int pos)
        {
            double rot1 = 0;
            double rot2 = 0;
            if (Object.Equals(coords, null)) coords = loadCoords();
            
            // rot1 is the direction of the incoming segment (i-1 to i) and rot2 of the outgoing
            // one, both in degrees. E.g. (0,0),(1,0),(1,1) with i=2 gives rot1=0 and rot2=90. pos
            // 0 returns rot1 unless it is zero, then rot2 (here 90); pos 3 returns rot2-rot1 (here
            // 90).
            if (i > 1 && coords.Length >= i)
                rot1 = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x) * 180 / Math.PI;
                        
            // i is 1-based; the outgoing direction exists only before the last vertex.
            if (i < coords.Length)
                rot2 = Math.Atan2(coords[i].y - coords[i - 1].y, coords[i].x - coords[i - 1].x) * 180 / Math.PI;

            if (pos == 0)
            {
                if (rot1 != 0) return rot1;
                if (rot2 != 0) return rot2;
                return 0;
            }
            else if (pos == 1)
                return rot1;
            else if (pos == 2)
                return rot2;
            else if (pos == 3)
                return rot2 - rot1;
            return 0;
        }

        //ritorna primo vertice
        public point3D getFirstVertex()
        {
            if (Object.Equals(coords, null)) coords = loadCoords();
            if (Object.Equals(coords, null)) return null;
            // Needs at least one vertex.
            return coords[0];
        }
        //ritorna ultimo vertice
        public point3D getLastVertex()
        {
            if (Object.Equals(coords, null)) coords = loadCoords();
            if (Object.Equals(coords, null)) return null;
            return coords[coords.Length - 1];
        }
        //ritorna vertice i-simo
        public point3D getVertex(int i)
        {
            if (Object.Equals(coords, null)) coords = loadCoords();
            if (Object.Equals(coords, null)) return null;
            return coords[i - 1];
        }

        public int getNumVertex()
        {
            if (Object.Equals(coords, null)) coords = loadCoords();
            if (Object.Equals(coords, null)) return 0;
            return coords.Length;
        }

        /// <summary>
        /// Hook for subclasses, called after expansion with the vertex count from before it.
        /// </summary>
        public virtual void onExpandVertex(int numVertexBefore)
        {
        }
        public void expandVertex()
        {
            List<point3D> vertex = new List<point3D>();
            coords = loadCoords();
            // Inserts the midpoint of each segment, so n vertices become 2n-1; e.g.
            // (0,0,0),(10,0,2) gains (5,0,1). Existing point objects are reused rather than
            // copied.
            int numVertexBefore = coords.Length;
            for (int j = 1; j <= coords.Length; j++)
            {
                //aggiungo
                if (j < coords.Length)
                {
                    point3D ptPrev = coords[j - 1];
                    point3D ptNext = coords[j];
                    point3D pt = new point3D((ptPrev.x + ptNext.x) / 2, (ptPrev.y + ptNext.y) / 2, (ptPrev.z + ptNext.z) / 2);
                    vertex.Add(ptPrev);
                    vertex.Add(pt);
                }
                else
                    vertex.Add(coords[j - 1]); //per inserire ultimo
            }
            saveCoords(vertex.ToArray());

            onExpandVertex(numVertexBefore);
        }

        //calcola la progressiva dal primo vertice al vertice i-mo
        public double getProg(int v, bool b3D)
        {
            // Cumulative distance from the first vertex to vertex v; v=1 gives 0, and a v beyond
            // the count gives the full length.
            double prog = 0;
            if (Object.Equals(coords, null)) coords = loadCoords();
            for (int j = 1; j <= coords.Length; j++)
            {
                if (j > 1) prog += geometry.getDist(coords[j - 1], coords[j - 2], b3D);
                if (j == v)
                {
                    break; //esco
                }
            }
            return prog;
        }
        //calcola l'indice del vertice piu' vicino data una prog di riferimento
        public int getVertexByProg(double prog, bool b3D)
        {
            double val = 0;
            // Reads the cache directly without loading it, so coords must already be loaded.
            // Returns the vertex whose chainage matches prog within geometry.PREC, else 0.
            for (int j = 1; j <= coords.Length; j++)
            {
                if (j > 1) val += geometry.getDist(coords[j - 1], coords[j - 2], b3D);
                if (Math.Abs(prog - val) < geometry.PREC) return j;
            }
            return 0;
        }
        //calcola il punto sulla polilinea, data una progressiva
        public point3D getPointByProg(double prog, bool b3D)
        {
            // Finds the first vertex whose chainage exceeds prog and walks the remaining distance
            // from the previous vertex along that segment. E.g. (0,0),(10,0),(10,10) with prog=15
            // gives 5 along the vertical segment, i.e. (10,5). prog must be non-negative, and the
            // result always has z=0.
            double val = 0, delta;
            for (int j = 1; j <= coords.Length; j++)
            {
                if (j > 1) val += geometry.getDist(coords[j - 1], coords[j - 2], b3D);
                delta = val - prog;
                if (delta > 0)
                {
                    double proginiz = prog - getProg(j - 1, b3D);
                    point3D pt = new point3D(0, 0);
                    double ang = Math.Atan2(coords[j - 1].y - coords[j - 2].y, coords[j - 1].x - coords[j - 2].x);
                    pt.x = coords[j - 2].x + proginiz * Math.Cos(ang);
                    pt.y = coords[j - 2].y + proginiz * Math.Sin(ang);
                    return pt;
                }
            }
            // A prog at or beyond the total length returns the last vertex with z set to 0.
            return new point3D(coords[coords.Length - 1].x, coords[coords.Length - 1].y, 0);
        }

        public static string[] getConvergentElements(csiObject[] elements, point3D pt, double prec, string excludeName)
        {
            List<string> list = new List<string>();
            if (!Object.Equals(elements, null))
                for (int j = 1; j <= elements.Length; j++)
                {
                    // The elements are cast to csiElement and matched on Nome, so the array must
                    // hold that type.
                    csiElement ele = (csiElement)elements[j - 1];
                    if (ele.Nome.Equals(excludeName))
                        continue; //escludo 
                    ele.coords = ele.loadCoords();
                    // A match at the first vertex gives the prefix "I." and a match at the last
                    // gives "E."; when both ends match only "I." is added.
                    if (ele.coords[0].Equal2D(pt, prec))
                        list.Add("I." + ele.getName());
                    else if (ele.coords[ele.coords.Length - 1].Equal2D(pt, prec))
                        list.Add("E." + ele.getName());
                }
            return list.ToArray();
        }

        public virtual int getTypeVertex()
        {
            return 154;
        }
        public virtual void makeVertex()
        {
            // Creates one vertex object per polyline vertex, with absolute coordinates (map
            // reference plus relative) divided by 100; e.g. rif.x=500 and x=1500 give X=20.
            csiRifInfo rif = getRif();
            coords = loadCoords();
            for (int j = 1; j <= coords.Length; j++)
            {
                csiVertice vertex = new csiVertice(this.component);
                vertex.createDataRow();
                vertex.setDefault();
                vertex.Tipologia = component.getDefaultTipologia(vertex.csiType()).Nome;
                vertex.Link = getLink();
                // LinkPos records the 1-based order, which drawVertex and similar ordered access
                // depend on.
                vertex.LinkPos = j.ToString(); //posizione del vertice e'importante!!!
                vertex.Nome = Name + "." + j.ToString();
                vertex.X = (rif.x + coords[j - 1].x) / 100;
                vertex.Y = (rif.y + coords[j - 1].y) / 100;
                component.addNewObject(vertex);
            }
        }
        public virtual void showVertex()
        {
            csiActionCommand cm = new csiActionCommand(component, this);
            cm.cmd = 1;
            cm.ot_type = getTypeVertex();
            cm.title = "Vertici di " + objectName() + "." + Name;
            this.component.handleCommand(cm);
        }
        public virtual void drawVertex(csiDrawMode mode, bool bOnlyInternal)
        {
            // Draws the vertex objects by position in the component's list of that type, not by
            // link; with bOnlyInternal the first and last are skipped. Fewer than two objects
            // draws nothing.
            int count = this.component.getDataCount(getTypeVertex());
            if (count <= 1) return;
            int i1 = 1, i2 = count;
            if (bOnlyInternal)
            {
                i1 = 2;
                i2 = count - 1;
            }
            for (int j = i1; j <= i2; j++)
            {
                csiVertice vertex = (csiVertice)component.getObject(getTypeVertex(), j);
                vertex.draw(mode);
            }
        }
        public override point3D getBasePoint()
        {
            return new point3D(X, Y, Z);
        }
        public virtual void OnChangeBasePoint()
        {
            this.UpdateDraw = true;
        }
        public double[] getBounds()
        {
            // Returns {minX, minY, maxX, maxY}, starting from ±1e10 so that an empty array leaves
            // those sentinels in place.
            double[] bounds = { 1e10, 1e10, -1e10, -1e10 };
            coords = loadCoords();
            foreach (point3D pts in coords)
            {
                if (pts.x < bounds[0]) bounds[0] = pts.x;
                if (pts.x > bounds[2]) bounds[2] = pts.x;
                if (pts.y < bounds[1]) bounds[1] = pts.y;
                if (pts.y > bounds[3]) bounds[3] = pts.y;
            }
            return bounds;
        }
        public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            this.UpdateDraw = true;
        }

        [Description("Name")]
        [Category(catGeneral)]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Name
        {
            get { return getVarS("Name"); }
            set { setVar("Name", (String)value); }
        }

        [Description("Reach")]
        [Category(catGeneral)]
        public string Reach
        {
            get { return getVarS("Reach"); }
            set { setVar("Reach", (String)value); }
        }

        

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Length")]
        [Description("Length of the pipe")]
        [Category(catGeneral)]
        public double Length
        {
            get { return getVarD("Length"); }
            set { setVar("Length", (double)value); }
        }


        [SdM(uSdM.cm, uSdM.inch)]
        [Decimal(2)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Coordinata relativa X del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        public double X
        {
            // The base point is the first vertex. Setting it translates every vertex by the same
            // delta; e.g. first x=2 set to 5 shifts all x by 3, then saves and flags a redraw.
            get { if (Object.Equals(coords, null)) coords = loadCoords(); if (Object.Equals(coords, null)) return 0; if (coords.Length == 0) return 0; return coords[0].x; }
            set
            {
                if (Object.Equals(coords, null)) coords = loadCoords();
                if (Object.Equals(coords, null)) return;
                if (coords.Length == 0) return;
                double delta = (double)value - coords[0].x;
                // Points are changed in place, so any array sharing these point objects changes
                // too.
                foreach (point3D punto in coords)
                    punto.x += delta;
                saveCoords(coords);
                OnChangeBasePoint();
            }
        }
        
        [SdM(uSdM.cm, uSdM.inch)]
        [Decimal(2)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Coordinata relativa Y del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        public double Y
        {
            // Same rules as X, applied to the y axis.
            get { if (Object.Equals(coords, null)) coords = loadCoords(); if (Object.Equals(coords, null)) return 0; if (coords.Length == 0) return 0; return coords[0].y; }
            set
            {
                if (Object.Equals(coords, null)) coords = loadCoords();
                if (Object.Equals(coords, null)) return;
                if (coords.Length == 0) return;
                double delta = (double)value - coords[0].y;
                foreach (point3D punto in coords)
                    punto.y = punto.y + delta;
                saveCoords(coords);
                OnChangeBasePoint();
            }
        }

        [Description("Coordinata relativa Z del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        public double Z
        {
            // Same rules as X, applied to the z axis.
            get { if (Object.Equals(coords, null)) coords = loadCoords(); if (Object.Equals(coords, null)) return 0; if (coords.Length == 0) return 0; return coords[0].z; }
            set
            {
                if (Object.Equals(coords, null)) coords = loadCoords();
                if (Object.Equals(coords, null)) return;
                if (coords.Length == 0) return;
                double delta = (double)value - coords[0].z;
                foreach (point3D punto in coords)
                    punto.z = punto.z + delta;
                saveCoords(coords);
                OnChangeBasePoint();
            }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Coordinate assolute del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        [Browsable(false)]
        public string PuntoBase
        {
            get
            {
                // Adds to the relative base point the reference offset that the map gives at that
                // point's position, formatted with two decimals in the current culture.
                csiRifInfo rif1 = getRif();
                csiRifInfo rif2 = getRif(rif1.x + this.X, rif1.y + this.Y);
                double x = rif2.x + this.X;
                double y = rif2.y + this.Y;
                double z = rif2.z + this.Z;
                string ss = "(" + x.ToString("0.00") + "," + y.ToString("0.00") + "," + z.ToString("0.00") + ")";
                return ss;
            }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Coordinate")]
        [Category("C) Geometria")]
        [Position(0, 1, 0)]
        [Extended(true)]
        [Json(true)]
        public point3D[] Coordinate
        {
            // Returns the cache array itself, not a copy.
            get { return loadCoords(); }
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, String param3)
        {
            // Maps the action number back to a command title using the same list getCommands
            // builds.
            string sKey = component.getCommandKey(getCommands(), action);

            if (sKey.Equals("Divide"))
            {
                // Fewer than three vertices shows a message and the action still counts as
                // handled.
                if (getNumVertex() < 3)
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile dividere elemento con meno di tre vertici");
                    return true;
                }
                if (!param3.Equals(""))
                {
                    // param3 must be "x;y", parsed in the current culture and treated as local
                    // coordinates. Any other non-empty form returns true without changes, while an
                    // empty param3 falls through to the base.
                    string[] stemp = param3.Split(';');
                    if (stemp.Length == 2)
                    {
                        int index = getNearestVertex(coords, Convert.ToDouble(stemp[0]), Convert.ToDouble(stemp[1]));
                        if (index >= 1)
                        {
                            splitByVertex(((IEdsCADView)sender).getCsiDrawMode(), index);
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
                    return false; //azione non implementata
                }
                else if (action == -1)
                {
                    // Stores the raw coordinate string and clears the cache so the next loadCoords
                    // parses it.
                    setVar("Coordinate", param3);
                    coords = null;
                    return true;
                }
                else if (action == -2)
                {
                    expandVertex();
                    csiActionCommand.Redraw(component, sender, csiType(), ID, false);
                    return true;
                }
                else if (action == -3)
                {
                    invertVertex();
                    csiActionCommand.Redraw(component, sender, csiType(), ID, false);
                    return true;
                }
                else if (action == -4)
                {
                    // Rebuilds the vertex objects from scratch: clears that type, recreates one
                    // per vertex, then opens their list.
                    component.clearData(getTypeVertex());
                    makeVertex();
                    showVertex();
                    return true;
                }
            }
            // Any other title or action code is passed to the base.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override void draw(csiDrawMode mode)
        {
            csiObject cad = component.getDrawObject(mode.cadView);
            
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string ss = mode.cadView.changeLayer(getLayerName(mode));

            // References linked to this object are drawn in every mode, before the shape.
            component.drawReferences(mode, getLink());

            // Only draw mode 0 draws the polyline; the previous layer is restored in all cases.
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(cad);
                csiShape2D shp = getShape2D(mode, rif);
                if (!Object.Equals(shp, null)) shp.draw(mode.cadView);
            }

            mode.cadView.changeLayer(ss);
        }
    }
}
