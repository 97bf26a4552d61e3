/*
 * Geometry and editing for elements drawn as a chain of vertices. Static helpers take a csiProduct
 * and go through its loadCoords and saveCoords, while instance methods use the inherited coords
 * cache and the wrapped elem. Vertices are numbered from 1 and stored relative to the element's
 * reference point from getRif, which is subtracted from incoming global positions and added back
 * for drawing and hit tests. Progressive distances (getProg, getVertexByProg, getPointByProg,
 * addVertexByProg, splitByProg) run along the open chain of segments with no closing edge. Edits
 * end by saving the new array so the stored string and the cache agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using selneNor.core;

namespace selneNor
{
    public class csiRappresentazioneArea : csiRappresentazione
    {
        #region costruttore
        public csiRappresentazioneArea(csiObject elem) : base(elem) { }
        #endregion

        #region statici
        /// <summary>
        /// Corners run counter-clockwise from the origin: B=200, H=100 gives (0,0), (200,0),
        /// (200,100), (0,100).
        /// </summary>
        public static void createRectangle(csiProduct elem, double B, double H)
        {
            elem.coords = new point3D[4];
            elem.coords[0] = new point3D(0, 0, 0);
            elem.coords[1] = new point3D(B, 0, 0);
            elem.coords[2] = new point3D(B, H, 0);
            elem.coords[3] = new point3D(0, H, 0);
            elem.saveCoords(elem.coords);
        }

        /// <summary>
        /// Same rectangle as the two-size overload, shifted so its first corner is at (X,Y).
        /// </summary>
        public static void createRectangle(csiProduct elem, double X, double Y, double B, double H)
        {
            elem.coords = new point3D[4];
            elem.coords[0] = new point3D(X + 0, Y + 0, 0);
            elem.coords[1] = new point3D(X + B, Y + 0, 0);
            elem.coords[2] = new point3D(X + B, Y + H, 0);
            elem.coords[3] = new point3D(X + 0, Y + H, 0);
            elem.saveCoords(elem.coords);
        }

        /// <summary>
        /// Picks the creation command from the request query: 120 builds from polylines, 134 from
        /// entities, and anything else (including a null request) starts a plain new object. Each
        /// branch returns false when handleCommand returns a non-null result and true when it
        /// returns null.
        /// </summary>
        public static bool newGraphObject(csiProduct elem, csiObject.csiNewObjectRequest req)
        {
            //spline da polilinee
            if (req != null && req.query.Equals("Crea da polilinee"))
            {
                csiActionCommand cmd = new csiActionCommand();
                cmd.cmd = 120;
                cmd.target = req.cadview;
                cmd.ot_type = elem.csiType();
                cmd.component = elem.component;
                cmd.ot_type = elem.csiType();
                cmd.req = req;
                if (!(elem.component.handleCommand(cmd) is null))
                    return false;
                return true;
            }
            //spline da entita
            if (req != null && req.query.Equals("Crea da entità"))
            {
                csiActionCommand cmd = new csiActionCommand();
                cmd.cmd = 134;
                cmd.target = req.cadview;
                cmd.ot_type = elem.csiType();
                cmd.component = elem.component;
                cmd.ot_type = elem.csiType();
                cmd.req = req;
                if (!(elem.component.handleCommand(cmd) is null))
                    return false;
                return true;
            }
            //nuovo normale
            else
            {
                csiActionCommand cmd = new csiActionCommand();
                cmd.cmd = 24;
                cmd.target = req?.cadview;
                // Prepares a fresh object of this type with a data row and defaults, named after
                // its own ID, and hands it to the command to place.
                cmd.csiObj = elem.component.getObject(elem.csiType(), 0);
                cmd.csiObj.createDataRow();
                cmd.csiObj.setDefault();
                cmd.csiObj.setVar("Nome", cmd.csiObj.getVarI("ID"));
                cmd.ot_type = elem.csiType();
                cmd.component = elem.component;
                cmd.req = req;
                if (!(elem.component.handleCommand(cmd) is null))
                    return false;
                return true;
            }
        }

        #endregion

        #region startsTo
        /// <summary>
        /// Does nothing for areas: moving goes through setLocation or moveVertex instead.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
        }
        #endregion

        #region handleLocation
        /// <summary>
        /// Builds one point per X entry, so Y, and Z when given, must be at least as long as X; a
        /// null Z gives z=0. With bRif the reference point is subtracted from x and y, turning
        /// global positions into stored local ones. Always returns true.
        /// </summary>
        public static bool setLocation(csiProduct elem, csiDrawMode mode, double[] X, double[] Y, double[] Z, bool bRif)
        {
            point3D[] coords = new point3D[X.Length];
            ///sottrae Xo,Yo al valore di X,Y passato in cm... gestisce anche coordinate 3D se passate in Z
            if (bRif)
            {
                csiRifInfo rif = elem.getRif();
                if (!(Z is null))
                {
                    for (int k = 1; k <= X.Length; k++)
                        coords[k - 1] = new point3D((X[k - 1] - rif.x), (Y[k - 1] - rif.y), Z[k - 1]);
                }
                else
                {
                    for (int k = 1; k <= X.Length; k++)
                        coords[k - 1] = new point3D((X[k - 1] - rif.x), (Y[k - 1] - rif.y), 0);
                }

            }
            else
            {
                if (!(Z is null))
                {
                    for (int k = 1; k <= X.Length; k++)
                        coords[k - 1] = new point3D(X[k - 1], Y[k - 1], Z[k - 1]);
                }
                else
                {
                    for (int k = 1; k <= X.Length; k++)
                        coords[k - 1] = new point3D(X[k - 1], Y[k - 1], 0);
                }
            }
            elem.saveCoords(coords);
            return true;
        }
        #endregion

        #region write
        public static csiShape2D getShape2D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {
            // The style only applies when its Elemento matches this object's name; otherwise the
            // border is foreground with an empty ("VUOTO") fill.
            csiStile stile = elem.component.getStile(elem.getVarS("Stile"));
            csiShape2D shp = new csiShape2D((csiObject)elem);
            shp.setTooltip(elem.getTooltip(mode));
            shp.setLink(elem.csiType(), elem.ID);
            csiColor color = csiColor.foreground;
            csiColor bkColor = csiColor.foreground;
            string hatchStile = "VUOTO";
            string hatchName = "";
            double hatchScale = 1;
            double hatchOrient = 0;
            if (!(stile is null) && stile.Elemento.Equals(elem.objectName()))
            {
                color = stile.ColoreBordoPianta;
                bkColor = stile.ColoreRiempimentoPianta;
                hatchStile = stile.RiempimentoPianta;
                hatchName = stile.RiempimentoUtentePianta;
                hatchScale = stile.ScalaRiempimentoPianta;
                hatchOrient = stile.OrientamentoRiempimentoPianta;
            }
            point3D[] pts = elem.loadCoords();
            shp.color = color;
            shp.setHatch(hatchName, hatchScale, hatchOrient);
            //casta array punti a nouvi punti
            point3D[] pts1 = new point3D[pts.Length];
            // Works on copies so that shifting them below leaves the element's stored points
            // unchanged.
            for (int i = 1; i <= pts1.Length; i++)
                pts1[i - 1] = new point3D(pts[i - 1].x, pts[i - 1].y, pts[i - 1].z);
            //inverte e sottrae primo
            foreach (point3D pt1 in pts1.Reverse())
            {
                pt1.x -= pts1[0].x;
                pt1.y -= pts1[0].y;
            }
            shp.setPolyline(hatchStile, bkColor, pts1, true, 0, "");
            // Moves the shape back to the first vertex, plus the reference point when one is
            // given, undoing the shift above.
            if (!(rif is null))
                shp.translate(rif.x + pts[0].x, rif.y + pts[0].y);
            else
                shp.translate(pts[0].x, pts[0].y);
            return shp;
        }

        /// <summary>
        /// index is 1-based; dx and dy are added to the stored local coordinates.
        /// </summary>
        public static void moveVertex(csiProduct elem, csiDrawMode mode, int index, double dx, double dy)
        {
            point3D[] pts = elem.loadCoords();
            if (pts is null) return;
            pts[index - 1].x += dx;
            pts[index - 1].y += dy;
            elem.saveCoords(pts);
        }
        //disegna ad ogni ricalcolo della grafica
        public static void draw(csiProduct elem, csiDrawMode mode, bool bRif)
        {
            // Nothing is drawn when the element has no coordinates.
            point3D[] pts = elem.loadCoords();
            if (pts is null) return;
            csiObject dObj = elem.component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(elem.getLayerName(mode), csiColor.foreground, 0, true);
            // Switches to the element's own layer (created if needed) and restores the previous
            // layer at the end, so later drawing is unaffected.
            string layOld = mode.cadView.changeLayer(elem.getLayerName(mode));
            if (mode.drawmode == 0)
            {
                csiRifInfo rifLocal = null;
                if (bRif)
                    rifLocal = elem.getRif(dObj);
                csiShape2D shp = elem.getShape2D(mode, rifLocal);
                if (!(shp is null))
                    shp.draw(mode.cadView);
            }
            else if (mode.drawmode == 1)
            { //disegno nodi

            }
            mode.cadView.changeLayer(layOld);
        }

        public virtual void drawVertex(csiDrawMode mode, bool bOnlyInternal)
        {
            // Counts vertex objects of getTypeVertex in the component rather than this element's
            // coordinates, and needs at least two.
            int num = this.elem.component.getDataCount(getTypeVertex());
            if (num <= 1)
                return;
            int start = 1;
            int end = num;
            // Skips the first and last vertex: with five vertices, only 2 to 4 are drawn.
            if (bOnlyInternal)
            {
                start = 2;
                end = num - 1;
            }
            for (int i = start; i <= end; i++)
            {
                csiVertice nodo = (csiVertice)this.elem.component.getObject(getTypeVertex(), i);
                nodo.draw(mode);
            }
        }
        #endregion

        #region geometria
        /// <summary>
        /// Null input gives 0; only x and y are passed on, so z is ignored.
        /// </summary>
        public static double getSuperficie(point3D[] points)
        {
            if (points is null) return 0;
            double[] ptX = new double[points.Length];
            double[] ptY = new double[points.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                ptX[i - 1] = points[i - 1].x;
                ptY[i - 1] = points[i - 1].y;
            }
            double area = selneNor.core.geometry.calcArea(ptX, ptY);
            return area;
        }

        /// <summary>
        /// Like getSuperficie, this projects onto XY; null input gives 0.
        /// </summary>
        public static double getPerimetro(point3D[] points)
        {
            if (points is null) return 0;
            double[] ptX = new double[points.Length];
            double[] ptY = new double[points.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                ptX[i - 1] = points[i - 1].x;
                ptY[i - 1] = points[i - 1].y;
            }
            double area = selneNor.core.geometry.calcPerimetro(ptX, ptY);
            return area;
        }

        public virtual double getLunghezza()
        {
            return getLunghezza(null, true);
        }

        /// <summary>
        /// Sums segment lengths along the open chain, with no closing edge back to the first
        /// vertex. (0,0,0),(300,0,0),(300,400,0) gives 300+400=700. b3D adds the z difference. The
        /// cache is reused when already loaded, so mode only matters on the first load.
        /// </summary>
        public virtual double getLunghezza(csiDrawMode mode, bool b3D)
        {
            double area = 0;
            if (this.coords is null)
                this.coords = this.loadCoords(mode);
            if (this.coords is null) return area;
            for (int i = 1; i < this.coords.Length; i++)
            {
                if (b3D)
                    area += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2) + Math.Pow(coords[i].z - coords[i - 1].z, 2));
                else
                    area += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2));
            }
            return area;
        }

        /// <summary>
        /// Same XY projection as getGeometria, but passed to the polyline routine instead of the
        /// polygon one.
        /// </summary>
        public double[] calcGeometry(point3D[] points)
        {
            if (points is null) return null;
            double[] ptX = new double[points.Length];
            double[] ptY = new double[points.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                ptX[i - 1] = points[i - 1].x;
                ptY[i - 1] = points[i - 1].y;
            }
            return geometry.calcGeometriaPolilinea(ptX, ptY);
        }

        /// <summary>
        /// Returns the progressive distance of the foot of the perpendicular from (x,y) onto the
        /// segment next to the nearest vertex, or -100 when no foot is found. Global input is first
        /// made local by subtracting the reference point.
        /// </summary>
        public double getProgByPoint(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal /*vero sse x,y sono espressi in coordinate locali della polilinea */)
        {
            double prog = -100;
            if (coords == null) coords = loadCoords(mode);
            if (!bLocal)
            {
                csiRifInfo rif = elem.getRif();
                x -= rif.x;
                y -= rif.y;
                bLocal = true;
            }
            // With v known, the foot's distance from vertex v is added when the foot lies on the
            // following segment and subtracted when it lies on the preceding one.
            int v = getNearestVertex(mode, coords, x, y, bLocal);
            if (v == 0) return prog;
            double dist = geometry.getDist(x, y, coords[v - 1].x, coords[v - 1].y);
            //primo estremo
            if (v == 1)
            {
                // The first vertex only has a following segment, so the distance is added to its
                // progressive value, which is 0.
                retta r1 = new retta(coords[v - 1].x, coords[v - 1].y, coords[v].x, coords[v].y, true);
                retta r2 = new retta(false);
                r2.rettaPerp(x, y, r1);
                point3D pt = r2.interseca2(r1);
                if (pt != null)
                {
                    dist = geometry.getDist(pt.x, pt.y, coords[v - 1].x, coords[v - 1].y);
                    prog = (this.getProg(v, false) + dist);
                }
            }
            //secondo estremo
            else if (v == this.getNumVertex())
            {
                // The last vertex only has a preceding segment, so the distance is subtracted from
                // the total length.
                retta r1 = new retta(coords[v - 2].x, coords[v - 2].y, coords[v - 1].x, coords[v - 1].y, true);
                retta r2 = new retta(false);
                r2.rettaPerp(x, y, r1);
                point3D pt = r2.interseca2(r1);
                if (pt != null)
                {
                    dist = geometry.getDist(pt.x, pt.y, coords[v - 1].x, coords[v - 1].y);
                    prog = (this.getProg(v, false) - dist);
                }
            }
            //vertice internmedio
            else
            {
                // An inner vertex has two segments; the one whose line lies closer to the point
                // decides the sign. A point 40 along the following segment from a vertex at
                // progressive 100 gives 140.
                retta r1 = new retta(coords[v - 1].x, coords[v - 1].y, coords[v - 2].x, coords[v - 2].y, true);
                retta r2 = new retta(coords[v - 1].x, coords[v - 1].y, coords[v].x, coords[v].y, true);
                //prendo la retta meno distante dal punto
                double d1 = r1.getDistPunto(x, y);
                double d2 = r2.getDistPunto(x, y);
                if (Math.Abs(d2) < Math.Abs(d1))
                {
                    retta r3 = new retta(false);
                    r3.rettaPerp(x, y, r2);
                    point3D pt = r3.interseca2(r2);
                    if (pt != null)
                    {
                        dist = geometry.getDist(pt.x, pt.y, coords[v - 1].x, coords[v - 1].y);
                        prog = (this.getProg(v, false) + dist);
                    }
                }
                else
                {
                    retta r3 = new retta(false);
                    r3.rettaPerp(x, y, r1);
                    point3D pt = r3.interseca2(r1);
                    if (pt != null)
                    {
                        dist = geometry.getDist(pt.x, pt.y, coords[v - 1].x, coords[v - 1].y);
                        prog = (this.getProg(v, false) - dist);
                    }
                }
            }
            return prog;
        }
        #endregion

        #region gestione vertici
        /// <summary>
        /// Removes the 1-based vertex, then passes the array through Polygon.trasform2Standard
        /// before saving.
        /// </summary>
        public static void removeVertex(csiProduct elem, int index)
        {
            point3D[] coords = elem.loadCoords();
            if (coords is null) return;
            coords = Polygon.removeVertex(coords, index);
            coords = Polygon.trasform2Standard(coords);
            elem.saveCoords(coords);
        }

        /// <summary>
        /// x and y are global; they are made local by subtracting the reference point before
        /// insertion.
        /// </summary>
        public virtual void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            this.coords = loadCoords(mode);
            if (this.coords is null)
                return;
            csiRifInfo rif = elem.getRif();
            this.coords = Polygon.insertVertex(this.coords, index, x - rif.x, y - rif.y);
            this.coords = Polygon.trasform2Standard(this.coords);
            saveCoords(mode, this.coords);
        }

        /// <summary>
        /// Positions out of range are ignored. The new point is vertex index offset by (dx,dy) in
        /// local coordinates, and unlike insertVertex it is saved without trasform2Standard.
        /// </summary>
        public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            this.coords = loadCoords(mode);
            if (this.coords is null)
                return;
            if (index < 1 || index > coords.Length)
                return;

            //inserisce un vertice a relative al precedente di index
            double newx = this.coords[index - 1].x + dx;
            double newy = this.coords[index - 1].y + dy;
            this.coords = Polygon.insertVertex(this.coords, index, newx, newy);
            saveCoords(mode, this.coords);
        }

        public virtual void invertVertex(csiDrawMode mode)
        {
            this.coords = loadCoords(mode);
            if (this.coords is null)
                return;
            // Reverses the vertex order in place and saves it, so the first vertex becomes the
            // last.
            Array.Reverse(this.coords);
            saveCoords(mode, this.coords);
        }

        /// <summary>
        /// Compares in global coordinates with a square tolerance: each axis must be within eps.
        /// Returns the first matching 1-based index, or 0.
        /// </summary>
        public int getIndexVertex(double x, double y, double eps)
        {
            csiRifInfo rif = elem.getRif();
            this.coords = loadCoords(null);
            if (this.coords is null || this.coords.Length == 0)
                return 0;
            for (int i = 1; i <= this.coords.Length; i++)
            {
                double ptX = rif.x + this.coords[i - 1].x;
                double ptY = rif.y + this.coords[i - 1].y;
                double dx = Math.Abs(ptX - x);
                double dy = Math.Abs(ptY - y);
                if (dx <= eps && dy <= eps)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// Input is local and compared in XY only. Ties keep the lower index, so for a non-empty
        /// array the result is at least 1.
        /// </summary>
        public int getNearestVertex(point3D[] coords, double xlocal, double ylocal)
        {
            if (coords == null) coords = loadCoords(null);
            point3D p1 = new point3D(xlocal, ylocal, 0);
            point3D p2 = new point3D(coords[0].x, coords[0].y, 0);
            int nearestVertex=1;
            double dist = geometry.getDist(p1, p2, true);
            for (int i = 2; i <= coords.Length; i++)
            {
                p2 = new point3D(coords[i - 1].x, coords[i - 1].y, 0);
                double d = geometry.getDist(p1, p2, true);
                if (d < dist)
                {
                    dist = d;
                    nearestVertex = i;
                }
            }
            return nearestVertex;
        }

        /// <summary>
        /// Global input is made local by subtracting the reference point before the search.
        /// </summary>
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            if (bLocal)//x,y sono espressi in coordinate relative
                return (getNearestVertex(coords, x, y));
            else
            {
                csiRifInfo rif = elem.getRif();
                return (getNearestVertex(coords, x - rif.x, y - rif.y));
            }
        }

        /// <summary>
        /// Rotates the vertex list so vertex index comes first. With four vertices and index 3 the
        /// order becomes 3,4,1,2. Points are copied, not shared.
        /// </summary>
        public static void setFirstPointVertex(csiProduct elem, csiDrawMode mode, int index)
        {
            point3D[] coords = elem.loadCoords();
            if (coords is null) return;
            List<point3D> pts = new List<point3D>();
            for (int i = index; i <= coords.Length; i++)
                pts.Add(new point3D(coords[i - 1]));
            for (int i = 1; i < index; i++)
                pts.Add(new point3D(coords[i - 1]));
            elem.saveCoords(pts.ToArray());
        }

        /// <summary>
        /// Cuts at vertex i, which ends up in both pieces. The clone, after copyFrom, keeps
        /// vertices i to the end and is added to the component. This element keeps 1 to i. Returns
        /// the clone, or null when cloning fails.
        /// </summary>
        public csiProduct splitByVertex(csiDrawMode mode, int i)
        {
            csiProduct item = (csiProduct)this.elem.clone();
            if (!(item is null))
            {
                item.setDefault();
                item.copyFrom(this.elem);
                this.coords = loadCoords(mode);
                //salva primo frammento
                List<point3D> pts = new List<point3D>();
                for (int j = i; j <= coords.Length; j++)
                    pts.Add(new point3D(this.coords[j - 1]));
                item.saveCoords(pts.ToArray());
                //aggiunge nuova area
                this.elem.component.addNewObject((csiObject)item);
                //salva secondo frammento
                pts.Clear();
                for (int j = 1; j <= i; j++)
                    pts.Add(new point3D(this.coords[j - 1]));
                saveCoords(mode, pts.ToArray());
                return item;
            }
            return null;
        }

        /// <summary>
        /// Compares against local coordinates, with no reference point added, and a fixed 0.01
        /// tolerance on each axis.
        /// </summary>
        public bool isStartVertex(double x, double y)
        {
            double eps = 0.01;
            this.coords = loadCoords(null);
            if (this.coords is null || this.coords.Length == 0)
                return false;
            if ((Math.Abs(this.coords[0].x - x) > eps) || (Math.Abs(this.coords[0].y - y) > eps))
                return false;
            return true;
        }

        public bool isEndVertex(double x, double y)
        {
            double eps = 0.01;
            this.coords = loadCoords(null);
            if (this.coords is null || this.coords.Length == 0)
                return false;
            if ((Math.Abs(this.coords[this.coords.Length - 1].x - x) > eps) || (Math.Abs(this.coords[this.coords.Length - 1].y - y) > eps))
                return false;
            return true;
        }

        /// <summary>
        /// alfa1 is the direction in degrees of the segment entering vertex i, alfa2 that of the
        /// segment leaving it. Either is 0 when that segment is missing. pos 0 prefers alfa1 and
        /// falls back to alfa2 when it is 0. pos 1 and 2 return each one, pos 3 their difference,
        /// and any other pos 0. For (0,0),(100,0),(100,100) at i=2: alfa1=0, alfa2=90, so pos 0 and
        /// pos 3 both give 90.
        /// </summary>
        public double getRotZVertex(int i, int pos)
        {
            double alfa1 = 0;
            double alfa2 = 0;
            if (this.coords is null) this.coords = this.loadCoords(null);
            if (i > 1 && this.coords.Length >= i)
                alfa1 = Math.Atan2(this.coords[i - 1].y - this.coords[i - 2].y, this.coords[i - 1].x - this.coords[i - 2].x) * 180 / Math.PI;
            if (i < this.coords.Length)
                alfa2 = Math.Atan2(this.coords[i].y - this.coords[i - 1].y, this.coords[i].x - this.coords[i - 1].x) * 180 / Math.PI;
            if (pos == 0)
            {
                if (alfa1 != 0) return alfa1;
                else if (alfa2 != 0) return alfa2;
                else return 0;
            }
            else if (pos == 1)
                return alfa1;
            else if (pos == 2)
                return alfa2;
            else if (pos == 3)
                return (alfa2 - alfa1);
            return 0;
        }

        public point3D getFirstVertex()
        {
            if (this.coords is null) this.coords = this.loadCoords(null);
            if (this.coords is null) return null;
            // Returns the cached point object itself, so changing it changes the cache.
            return coords[0];
        }

        public point3D getLastVertex()
        {
            if (this.coords is null) this.coords = this.loadCoords(null);
            if (this.coords is null)
                return null;
            return this.coords[coords.Length - 1];
        }

        public static point3D getVertex(csiProduct elem, int i)
        {
            point3D[] pts = elem.loadCoords();
            if (pts is null) return null;
            // i is 1-based.
            return pts[i - 1];
        }

        public int getNumVertex()
        {
            // Loads the cache on first use; 0 when there are no coordinates.
            if (this.coords is null) this.coords = this.loadCoords(null);
            if (this.coords is null) return 0;
            return this.coords.Length;
        }

        /// <summary>
        /// Inserts the midpoint of every segment, so n vertices become 2n-1; (0,0),(100,0) becomes
        /// (0,0),(50,0),(100,0). There is no midpoint between the last and first vertex.
        /// </summary>
        public void expandVertex()
        {
            // di fatto aggiunge dei vertici a ogni mezzeria
            List<point3D> pts = new List<point3D>();
            this.coords = this.loadCoords(null);
            int num = this.coords.Length;
            for (int i = 1; i <= this.coords.Length; i++)
            {
                if (i < this.coords.Length)
                {
                    point3D pt1 = this.coords[i - 1];
                    point3D pt2 = this.coords[i];
                    point3D pt3 = new point3D((pt1.x + pt2.x) / 2, (pt1.y + pt2.y) / 2, (pt1.z + pt2.z) / 2);
                    pts.Add(pt1);
                    pts.Add(pt3);
                }
                else
                    pts.Add(this.coords[i - 1]);
            }
            saveCoords(null, pts.ToArray());
        }

        /// <summary>
        /// Direction from vertex v1 to v2 in radians (1-based); 0 when either index is 0.
        /// </summary>
        public static double getAlfaR(csiProduct elem, int v1, int v2)
        {
            if (v1 == 0 || v2 == 0) return 0;
            point3D[] coords = elem.loadCoords();
            if (coords == null) coords = elem.loadCoords();
            double teta = Math.Atan2(coords[v2 - 1].y - coords[v1 - 1].y, coords[v2 - 1].x - coords[v1 - 1].x);
            return teta;
        }

        /// <summary>
        /// Type code of the vertex objects counted by drawVertex and listed by showVertex;
        /// subclasses can change it.
        /// </summary>
        public virtual int getTypeVertex()
        {
            return 154;
        }


        /// <summary>
        /// Creates one vertex object per coordinate, linked to this element. Each takes its 1-based
        /// position as LinkPos and the name "element.i". Its X and Y are the global position
        /// (reference point plus local) divided by 100.
        /// </summary>
        public virtual void makeVertex()
        {
            csiRifInfo rif = elem.getRif();
            this.coords = loadCoords(null);
            for (int i = 1; i <= this.coords.Length; i++)
            {
                csiVertice nodo = new csiVertice(elem.component);
                nodo.createDataRow();
                nodo.setDefault();
                nodo.Tipologia = elem.component.getDefaultTipologia(nodo.csiType()).Nome;
                nodo.Link = elem.getLink();
                nodo.LinkPos = i.ToString();
                nodo.Nome = elem.getName() + "." + i.ToString();
                nodo.X = (rif.x + this.coords[i - 1].x) / 100;
                nodo.Y = (rif.y + this.coords[i - 1].y) / 100;
                elem.component.addNewObject((csiObject)nodo);
            }
        }


        /// <summary>
        /// Command 1 opens the vertex list of this element's vertex type under a title built from
        /// the object and element names.
        /// </summary>
        public virtual void showVertex()
        {
            csiActionCommand cmd = new csiActionCommand(this.elem.component, this);
            cmd.cmd = 1;
            cmd.ot_type = this.getTypeVertex();
            cmd.title = "Vertici di " + this.elem.objectName() + "." + this.elem.getName();
            this.elem.component.handleCommand(cmd);
        }
        #endregion

        #region splitters
        /// <summary>
        /// Returns null when prog lies within PREC of either end. If a vertex already sits at prog
        /// the split happens there. Otherwise one is inserted first, and a failed insertion
        /// (position 0) also gives null.
        /// </summary>
        public virtual csiProduct splitByProg(csiDrawMode mode, double prog, double PREC)
        {
            //verifica le condizioni limite
            if (prog < PREC || prog > this.getLunghezza() - PREC) return null;
            int v = getVertexByProg(prog, true, PREC);
            //devo creare un vertice
            if (v == 0)
            {
                // addVertexByProg returns the 1-based index of the new vertex, so adding 1 and
                // splitting at v-1 cuts exactly at the inserted point.
                v = addVertexByProg(mode, prog, true) + 1;
                if (v > 1) return this.splitByVertex(mode, v - 1);
                else return null;
            }
            //esegue spezzamento
            return this.splitByVertex(mode, v);
        }

        /// <summary>
        /// Finds the segment where the running length first passes prog and inserts a point rprog
        /// along it from its start, computed in XY. pos is the original index of that segment's end
        /// vertex, which is also the new point's index.
        /// </summary>
        public int addVertexByProg(csiDrawMode mode, double prog, bool b3D)
        {
            List<point3D> vertex = new List<point3D>();
            int pos = 0;
            bool bInsert = false;
            double dist = 0;
            if (this.coords == null) this.coords = this.loadCoords(mode);
            //cerca il vertice di inserimento
            point3D pt2;
            point3D pt1 = this.coords[0];
            vertex.Add(pt1);
            for (int i = 2; i <= this.coords.Length; i++)
            {
                pt2 = this.coords[i - 1];
                double dprog = geometry.getDist(pt1, pt2, !b3D);
                if (!bInsert && (dist + dprog) > prog)
                {
                    //trova il punto
                    double rprog = prog - dist;
                    double teta = geometry.calcAngle(pt1.x, pt1.y, pt2.x, pt2.y);
                    point3D pt3 = new point3D(pt1.x + rprog * Math.Cos(teta), pt1.y + rprog * Math.Sin(teta));
                    pt3.toScale(100);
                    vertex.Add(pt3);
                    bInsert = true;
                    pos = i;
                }
                //accumula la distanza 
                dist += dprog;
                vertex.Add(pt2);
                pt1 = pt2;
            }
            // Saves only when exactly one point was added; a prog at or beyond the total length
            // leaves the shape unchanged and returns 0.
            if (vertex.Count == this.coords.Length + 1)
            {
                //salva la nuova configurazione
                this.saveCoords(mode, vertex.ToArray());
                return pos;
            }
            return 0;
        }

        /// <summary>
        /// Running length from vertex 1 to vertex v: 0 for v=1, and the full length when v is past
        /// the last vertex.
        /// </summary>
        public double getProg(int v, bool b3D)
        {
            double prog = 0;
            if (this.coords is null) this.coords = this.loadCoords(null);
            for (int i = 1; i <= this.coords.Length; i++)
            {
                if (i > 1)
                    prog += geometry.getDist(this.coords[i - 1], this.coords[i - 2], b3D);
                if (i == v)
                    break;
            }
            return prog;
        }

        /// <summary>
        /// Expects this.coords to be loaded already. Returns the first 1-based vertex whose
        /// progressive value is within PREC of prog, or 0.
        /// </summary>
        public int getVertexByProg(double prog, bool b3D, double PREC)
        {
            double progCur = 0;
            for (int i = 1; i <= this.coords.Length; i++)
            {
                if (i > 1)
                    progCur += geometry.getDist(this.coords[i - 1], this.coords[i - 2], b3D);
                if (Math.Abs(prog - progCur) <= PREC) return i;
            }
            return 0;
        }

        /// <summary>
        /// Needs at least two vertices. Bounds are inclusive, so a prog exactly at an inner vertex
        /// picks the earlier segment; a prog past the end returns null.
        /// </summary>
        public retta getTangenteByProg(double prog, bool b3D)
        {
            double n1 = 0;
            double n2 = geometry.getDist(this.coords[0], this.coords[1], b3D);
            for (int i = 2; i <= this.coords.Length; i++)
            {
                if (prog >= n1 && prog <= n2)
                    return new retta(this.coords[i - 2], this.coords[i - 1], b3D);
                if (i == this.coords.Length)
                    break;
                n1 = n2;
                n2 += geometry.getDist(this.coords[i - 1], this.coords[i], b3D);
            }
            return null;
        }

        /// <summary>
        /// Interpolates in XY along the segment where the running length first exceeds prog, taking
        /// z from that segment's start. For (0,0),(100,0),(100,100) and prog 150: the second
        /// segment, rprog=50, giving (100,50). A prog at or past the total length returns the first
        /// vertex with z 0.
        /// </summary>
        public point3D getPointByProg(double prog, bool b3D)
        {
            double lung = 0;
            if (this.coords == null) this.coords = this.loadCoords(null);
            for (int i = 1; i <= this.coords.Length; i++)
            {
                if (i > 1)
                    lung += geometry.getDist(this.coords[i - 1], this.coords[i - 2], b3D);
                if ((lung - prog) > 0)
                {
                    double rprog = prog - this.getProg(i - 1, b3D);
                    point3D pt = new point3D(0, 0);
                    double teta = Math.Atan2(this.coords[i - 1].y - this.coords[i - 2].y, this.coords[i - 1].x - this.coords[i - 2].x);
                    pt.x = this.coords[i - 2].x + rprog * Math.Cos(teta);
                    pt.y = this.coords[i - 2].y + rprog * Math.Sin(teta);
                    pt.z = this.coords[i - 2].z;
                    return pt;
                }
            }
            return new point3D(this.coords[0].x, this.coords[0].y, 0);
        }
        #endregion

        #region statici
        public static double[] getGeometria(point3D[] points)
        {
            if (points is null) return null;
            double[] ptX = new double[points.Length];
            double[] ptY = new double[points.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                ptX[i - 1] = points[i - 1].x;
                ptY[i - 1] = points[i - 1].y;
            }
            double[] geom = geometry.calcGeometriaPoligono(ptX, ptY);
            return geom;
        }

        /// <summary>
        /// Builds the point from the second and third values that calcGeometriaPoligono returns;
        /// null when there are no points.
        /// </summary>
        public static point3D getBaricentro(point3D[] points)
        {
            if (points is null) return null;
            double[] geom = getGeometria(points);
            if (geom is null) return null;
            return new point3D(geom[1], geom[2], 0);
        }

        #endregion

        /// <summary>
        /// Returning an empty string lets every polyline operation proceed; subclasses can return
        /// text to report a problem.
        /// </summary>
        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            return "";
        }

        public virtual string getLabelCoordsExtra(csiDrawMode mode, double x, double y)
        {
            csiObject dObj = elem.component.getDrawObject(mode.cadView);
            csiRifInfo rif = elem.getRif(dObj);
            // Labels the pointer position with a vertex number when it lies within 5 units of a
            // vertex on both axes, otherwise with nothing.
            int v = this.getIndexVertex(x, y, 5);
            if (v > 0)
                return v.ToString();
            return "";
        }

        /// <summary>
        /// Lists each element, except the one named excludeName, whose first vertex ("I." prefix)
        /// or else last vertex ("E." prefix) matches pt in 2D within prec. Every element is cast to
        /// csiElement and its coordinates reloaded.
        /// </summary>
        public static string[] getConvergentElements(csiObject[] elements, point3D pt, double prec, string excludeName)
        {
            List<string> names = new List<string>();
            if (!(elements is null))
            {
                for (int i = 1; i <= elements.Length; i++)
                {
                    csiElement elem=(csiElement)elements[i-1];
                    if (elem.Nome.Equals(excludeName)) continue;
                    elem.coords = elem.loadCoords();
                    if (elem.coords[0].Equal2D(pt, prec))
                        names.Add("I." + elem.getName());
                    else if (elem.coords[elem.coords.Length - 1].Equal2D(pt, prec))
                        names.Add("E." + elem.getName());
                }
            }
            return names.ToArray();
        }

        public static double[] getBounds(point3D[] points)
        {
            // Result order is minX, minY, maxX, maxY; the ±1e10 starting values are returned
            // unchanged for an empty array.
            double[] bounds={1e10,1e10,-1e10,-1e10};
            foreach (point3D pt in points)
            {
                if (pt.x < bounds[0]) bounds[0] = pt.x;
                if (pt.x > bounds[2]) bounds[2] = pt.x;
                if (pt.y < bounds[1]) bounds[1] = pt.y;
                if (pt.y > bounds[3]) bounds[3] = pt.y;
            }
            return bounds;
        }
    }
}
