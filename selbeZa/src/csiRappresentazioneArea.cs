/*
 * Treats an object's point list as a polyline or polygon: building it, editing vertices, measuring
 * it and drawing it as a filled 2D shape. Static members act on a csiProduct through its own
 * loadCoords and saveCoords with an integer mode, mostly 0. Instance members use the inherited
 * coords cache and the owning elem. Points are stored local to the object's reference from getRif,
 * so methods that take absolute positions subtract rif.x and rif.y first. Vertex indices are
 * 1-based, and the progressiva of a point is its distance along the polyline from the first
 * vertex.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// RappresentazioneArea - classe che gestisce l'area come feature
    /// </summary>
    public class csiRappresentazioneArea : csiRappresentazione
    {
        /// <summary>
        /// costruttore della classe
        /// </summary> 
        /// <param name="elem">elemento al quale la rappresentazione è afferente</param>
        public csiRappresentazioneArea(csiObject elem) : base(elem) { }

        #region static functions

        /// <summary>
        /// Stores a B by H rectangle with corners counterclockwise from the local origin and z 0:
        /// B=3, H=2 gives (0,0), (3,0), (3,2), (0,2).
        /// </summary>
        public static void createRectangle(csiProduct elem, double B, double H)
        {
            elem.coords = new point3D[4] { new point3D(0, 0, 0), new point3D(B, 0, 0), new point3D(B, H, 0), new point3D(0, H, 0) };
            elem.saveCoords(0, elem.coords);
        }

        /// <summary>
        /// Same rectangle with its first corner moved to (X,Y).
        /// </summary>
        public static void createRectangle(csiProduct elem, double X, double Y, double B, double H)
        {
            elem.coords = new point3D[4] { new point3D(X + 0, Y + 0, 0), new point3D(X + B, Y + 0, 0), new point3D(X + B, Y + H, 0), new point3D(X + 0, Y + H, 0) };
            elem.saveCoords(0, elem.coords);
        }
        /// <summary>
        /// Crea il nuovo oggetto grafico a partire da quello CPI
        /// </summary>
        /// <param name="elem">elemento relativo</param>
        /// <param name="req">richiesta</param>
        /// <returns>true se tutto ok</returns>
        public static bool newGraphObject(csiProduct elem, csiObject.csiNewObjectRequest req)
        {
            // Two fixed queries hand over to framework commands 120 and 134, and any other query
            // creates a new object of this type. In every branch a null result from handleCommand
            // means success.
            if ((req != null) && (req.query.Equals("Crea da polilinee")))
            {
                csiActionCommand ac = new csiActionCommand();
                ac.cmd = 120;
                ac.target = req.cadview;
                ac.ot_type = elem.csiType();
                ac.component = elem.component;
                ac.ot_type = elem.csiType();
                ac.req = req;
                if ((ac != null) && (ac.csiObj != null))
                    ac.csiObj.onBeforeGraphCreate(req);

                if (!object.Equals(elem.component.handleCommand(ac), null))
                    return false;

                return true;
            }
            else if ((req != null) && (req.query.Equals("Crea da entità")))
            {
                csiActionCommand ac = new csiActionCommand();
                ac.cmd = 34 + 100;
                ac.target = req.cadview;
                ac.ot_type = elem.csiType();
                ac.component = elem.component;
                ac.ot_type = elem.csiType();
                ac.req = req;
                if ((ac != null) && (ac.csiObj != null))
                    ac.csiObj.onBeforeGraphCreate(req);
                if (!object.Equals(elem.component.handleCommand(ac), null))
                    return false;

                return true;
            }
            else
            {
                // Takes a fresh object of the same type, gives it a data row and defaults, then
                // lets it adjust the request before the command runs.
                req.ac = new csiActionCommand();
                req.ac.cmd = 24;
                req.ac.target = req.cadview;
                req.ac.csiObj = elem.component.getObject(elem.csiType(), 0);
                req.ac.csiObj.createDataRow();
                req.ac.csiObj.setDefault();
                req.ac.ot_type = elem.csiType();
                req.ac.req = req;
                req.ac.component = elem.component;
                if ((req.ac != null) && (req.ac.csiObj != null))
                    req.ac.csiObj.onBeforeGraphCreate(req);
                bool bok = object.Equals(elem.component.handleCommand(req.ac), null);
                // onAfterGraphCreate runs only when the create command succeeded.
                if (bok)
                {
                    req.ac.csiObj.onAfterGraphCreate(req);
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Overridden to do nothing, so moving the location has no effect on an area.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {            
        }

        /// <summary>
        /// imposta la posizione locale
        /// deve essere sovrascritta per cambiare il tipo di punti utilizzati nella disegnazione
        /// </summary>
        /// <param name="mode">modo</param>
        /// <param name="X">punti X</param>
        /// <param name="Y">punti Y</param>
        /// <param name="Z">punti Z</param>
        /// <param name="bRif">vero se rispetto al riferimento di disegnazione</param>
        /// <returns>vero se successo</returns>
        public static bool setLocation(csiProduct elem, csiDrawMode mode, double[] X, double[] Y, double[] Z, bool bRif)
        {
            // Y, and Z when given, need at least X.Length entries. With bRif the absolute input is
            // made local by subtracting the reference, and a null Z gives z 0.
            point3D[] points = new point3D[X.Length];
            if (bRif)
            {
                csiRifInfo rif = elem.getRif();
                if (!object.Equals(Z, null))
                {
                    for (int i = 1; i <= X.Length; i++)
                        points[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, Z[i - 1]);
                }
                else
                {
                    for (int i = 1; i <= X.Length; i++)
                        points[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0);
                }
            }
            else
            {
                if (!object.Equals(Z, null))
                {
                    for (int i = 1; i <= X.Length; i++)
                        points[i - 1] = new point3D(X[i - 1], Y[i - 1], Z[i - 1]);
                }
                else
                {
                    for (int i = 1; i <= X.Length; i++)
                        points[i - 1] = new point3D(X[i - 1], Y[i - 1], 0);
                }
            }
            elem.saveCoords(mode.drawmode, points);
            return true;
        }

        /// <summary>
        /// ritorna una forma bidimensionale per questo oggetto
        /// </summary>
        /// <param name="elem">elemento grafico</param>
        /// <returns></returns>
        public static csiShape2D getShape2D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {
            // Style colours and hatch apply only when the style named by the object's Stile is
            // defined for this object's type; otherwise the outline is foreground with fill type
            // VUOTO.
            csiStile s = elem.component.getStile(elem.getVarS("Stile"));
            csiShape2D sshape = new csiShape2D(elem);
            sshape.setTooltip(elem.getTooltip(mode));
            sshape.setLink(elem.csiType(), elem.ID);
            csiColor color = csiColor.foreground;
            csiColor fillcolor = csiColor.foreground;
            string filltype = "VUOTO";
            string fillpath = "";
            double fillscalefactor = 1;
            double filloffset = 0;
            if (s != null && s.Elemento.Equals(elem.objectName()))
            {
                color = s.ColoreBordoPianta;
                fillcolor = s.ColoreRiempimentoPianta;
                filltype = s.RiempimentoPianta;
                fillpath = s.RiempimentoUtentePianta;
                fillscalefactor = s.ScalaRiempimentoPianta;
                filloffset = s.OrientamentoRiempimentoPianta;
            }

            point3D[] points = elem.loadCoords(mode.drawmode);
            sshape.color = color;
            sshape.setHatch(fillpath, fillscalefactor, filloffset);
            // The points are copied because the loop below changes them, and points may be the
            // object's cached array.
            point3D[] tpoints = new point3D[points.Length];
            for (int i = 1; i <= tpoints.Length; i++)
                tpoints[i - 1] = new point3D(points[i - 1].x, points[i - 1].y, points[i - 1].z);
            // Shifts each point relative to the first. The loop runs backwards so that tpoints[0]
            // is changed last; run forwards, it would become (0,0) first and the rest would not
            // move. (5,5), (8,5), (8,7) become (0,0), (3,0), (3,2).
            foreach (point3D p in tpoints.Reverse())
            {
                p.x = p.x - tpoints[0].x;
                p.y = p.y - tpoints[0].y;
            }
            sshape.setPolyline(filltype, fillcolor, tpoints, true, 0, "");
            // The shape is then moved back to the first point, plus the reference when one is
            // given, so its outline lands where the stored points are.
            if (!object.Equals(rif, null))
                sshape.translate(rif.x + points[0].x, rif.y + points[0].y);
            else
                sshape.translate(points[0].x, points[0].y);
            return sshape;
        }

        /// <summary>
        /// muove un punto del poligono
        /// </summary>
        /// <param name="mode">modalità</param>
        /// <param name="index">indice del punto</param>
        /// <param name="dx">delta x</param>
        /// <param name="dy">delta y</param>
        public static void moveVertex(csiProduct elem, csiDrawMode mode, int index, double dx, double dy)
        {
            point3D[] points = elem.loadCoords(mode.drawmode);
            if (object.Equals(points, null))
                return;
            // index is 1-based. The point is changed in place and then stored.
            points[index - 1].x += dx;
            points[index - 1].y += dy;
            elem.saveCoords(mode.drawmode, points);
        }
        /// <summary>
        /// aggiunge le azioni utilizzabili per questo elemento 
        /// </summary>
        public static void getCommands(csiProduct elem, Dictionary<string, csiActionCommand> commands)
        {
            // Adds four commands keyed by title; Dictionary.Add throws ArgumentException if a
            // title is already present. action is set to the count before the add plus one, which
            // is the position the new entry takes.
            csiActionCommand ac;
            ac = new csiActionCommand(elem.component, elem);
            ac.cmd = 17;
            ac.cmd_cad = 2;
            ac.ot_type = elem.csiType();
            ac.objID = elem.ID;
            ac.icon = 264;
            ac.title = "Edita";
            ac.menu_group = "Geometria";
            commands.Add(ac.title, ac);

            ac = new csiActionCommand(elem.component, elem);
            ac.cmd = 17;
            ac.cmd_cad = 1;
            ac.action = commands.Count + 1;
            ac.ot_type = elem.csiType();
            ac.objID = elem.ID;
            ac.title = "Ricrea";
            ac.bRefreshView = false;
            ac.menu_group = "Geometria";
            commands.Add(ac.title, ac);

            ac = new csiActionCommand(elem.component, elem);
            ac.cmd = 17;
            ac.cmd_cad = 7;
            ac.action = commands.Count + 1;
            ac.ot_type = elem.csiType();
            ac.objID = elem.ID;
            ac.title = "Ridefinisci da entità";
            ac.bRefreshView = false;
            ac.menu_group = "Geometria";
            commands.Add(ac.title, ac);

            ac = new csiActionCommand(elem.component, elem);
            ac.cmd = 26;
            ac.ot_type = elem.csiType();
            ac.objID = elem.ID;
            ac.icon = 264;
            ac.title = "Modifica forma da coordinate";
            ac.menu_group = "Geometria";
            ac.text = "metri";
            ac.bMultipleAction = false;
            commands.Add(ac.title, ac);
        }

        /// <summary>
        /// esegue l'azione indicata
        /// </summary>
        /// <param name="key">chiave dell'azione</param>
        /// <param name="sender">mittente</param>
        /// <param name="param1">param1</param>
        /// <param name="param2">param2</param>
        /// <param name="param3">param3</param>
        /// <returns></returns>
        public static bool ExecuteAction(csiProduct elem, string key, object sender, int param1, int param2, string param3)
        {
            // This key only redraws; the points are not changed here.
            if (key.Equals("Infittisci i vertici"))
            {
                elem.redraw();
                return true;
            }
            else
            if (key.Equals("Ricrea"))
            {
                // Ricrea and Ridefinisci da entità both replace the Coordinate string with param3
                // and redraw. An empty param3 changes nothing but still reports the key as
                // handled, and unknown keys return false.
                if (!param3.Equals(""))
                {
                    elem.setVar("Coordinate", param3);
                    elem.redraw();
                }
                return true;
            }
            else
            if (key.Equals("Ridefinisci da entità"))
            {
                if (!param3.Equals(""))
                {
                    elem.setVar("Coordinate", param3);
                    elem.redraw();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// procedura di disegno
        /// </summary>  
        public static void draw(csiProduct elem, csiDrawMode mode, bool bRif)
        {
            // Nothing is drawn when the object has no stored points.
            point3D[] points = elem.loadCoords(mode.drawmode);
            if (object.Equals(points, null))
                return;
            csiObject target = elem.component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(elem.getLayerName(mode), csiColor.foreground, 0, true);
            // The old layer is kept so it can be restored at the end; without that, later drawing
            // would go on this object's layer.
            string oldlayer = mode.cadView.changeLayer(elem.getLayerName(mode));
            // Only draw mode 0 produces output, and mode 1 or any other mode only switches layers.
            // When bRif is set, the reference is taken relative to the view's draw object.
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = null;
                if (bRif)
                    rif = elem.getRif(target);
                csiShape2D shape = elem.getShape2D(mode, rif);
                if (!object.Equals(shape, null))
                    shape.draw(mode.cadView);
            }
            else
            if (mode.drawmode == 1)
            {
            }
            mode.cadView.changeLayer(oldlayer);
        }

        #endregion

        #region virtual functions

        /// <summary>
        /// disegna i vertici
        /// </summary>
        /// <param name="mode">modo grafico</param>
        /// <param name="bOnlyInternal">disegna solo i vertici interni</param>
        public virtual void drawVertex(csiDrawMode mode, bool bOnlyInternal)
        {
            // Takes the count the component gives for the vertex type and draws those objects by
            // position 1 to c; fewer than two draws nothing. bOnlyInternal drops the first and
            // last, so c=5 draws 2 to 4.
            int c = elem.component.getDataCount(getTypeVertex());
            if (c <= 1)
                return;
            int b = 1;
            int e = c;
            if (bOnlyInternal)
            {
                b = 2;
                e = c - 1;
            }
            for (int i = b; i <= e; i++)
            {
                // Each object of that type has to be a csiVertice, or the cast throws.
                csiVertice o = (csiVertice)elem.component.getObject(getTypeVertex(), i);
                o.draw(mode);
            }
        }

        /// <summary>
        /// Ritorna la superficie del poligono
        /// </summary>
        /// <param name="points">punti</param>
        /// <returns>superficie</returns>
        public static double getSuperficie(point3D[] points)
        {
            // Null gives 0. Only x and y reach the area calculation, so z is ignored.
            if (object.Equals(points, null))
                return 0;
            double[] x = new double[points.Length];
            double[] y = new double[points.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                x[i - 1] = points[i - 1].x;
                y[i - 1] = points[i - 1].y;
            }
            double area = geometry.calcArea(x, y);
            return area;
        }

        /// <summary>
        /// Ritorna il perimetro del poligono
        /// </summary>
        /// <param name="points">punti</param>
        /// <returns>perimetro</returns>
        public static double getPerimetro(point3D[] points)
        {
            // Null gives 0, and as in getSuperficie z is ignored.
            if (object.Equals(points, null))
                return 0;
            double[] x = new double[points.Length];
            double[] y = new double[points.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                x[i - 1] = points[i - 1].x;
                y[i - 1] = points[i - 1].y;
            }
            double perimetro = geometry.calcPerimetro(x, y);
            return perimetro;
        }

        /// <summary>
        /// Ottiene la lunghezza dell'entità
        /// </summary>
        /// <returns>lunghezza dell'entità</returns>
        public virtual double getLunghezza()
        {
            // 3D length with a null mode, so an already cached coords is used whichever set it
            // holds.
            return getLunghezza(null, true);
        }

        /// <summary>
        /// Ottiene la lunghezza dell'entità
        /// </summary>
        /// <param name="mode">modo grafico</param>
        /// <param name="b3D">true dist 3d</param>
        /// <returns>lunghezza dell'entità</returns>
        public virtual double getLunghezza(csiDrawMode mode, bool b3D)
        {
            // Sums the segments between consecutive points, with no closing segment added. A
            // cached coords is used without looking at mode. (0,0,0), (3,4,0), (3,4,12) gives 5 +
            // 12 = 17 in 3D and 5 in 2D.
            double l = 0.0;
            if (object.Equals(coords, null))
                coords = loadCoords(mode);
            if (object.Equals(coords, null))
                return l;
            for (int i = 1; i < coords.Length; i++)
            {
                if (b3D)
                    l = l + Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2) + Math.Pow(coords[i].z - coords[i - 1].z, 2));
                else
                    l = l + Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2));
            }
            return l;
        }

        /// <summary>
        /// calcola geometria linea del poligono
        /// </summary>
        /// <param name="points">punti</param>
        /// <returns>geometria double[13]</returns>
        public double[] calcGeometry(point3D[] points)
        {
            // Null gives null, and z is dropped before the polyline calculation.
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
        /// ritorna la progressiva puntuale per il punto giacente su quella entità
        /// </summary>
        /// <param name="x">coordinata x</param>
        /// <param name="y">coordinata y</param>
        /// <returns>progressiva</returns>
        public double getProgByPoint(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            // -100 is returned when no foot point is found on the chosen segment.
            double prog = -100;
            if (coords == null)
                coords = loadCoords(mode);
            // Absolute input is made local so it can be compared with the stored points.
            if (!bLocal)
            {
                csiRifInfo rif = elem.getRif();
                x -= rif.x;
                y -= rif.y;
                bLocal = true;
            }
            // getProg and getNumVertex below read the cached coords, so the coords passed in need
            // to be the same set.
            int v = getNearestVertex(mode, coords, x, y, bLocal);
            if (v == 0)
                return prog;
            double ndist = geometry.getDist(x, y, coords[v - 1].x, coords[v - 1].y);
            // At the first vertex the point is projected onto the first segment, and the distance
            // from the vertex to the foot is added to that vertex's progressiva, which is 0.
            if (v == 1)
            {
                retta v1 = new retta(coords[v - 1].x, coords[v - 1].y, coords[v].x, coords[v].y, true);
                retta r = new retta(false);
                r.rettaPerp(x, y, v1);
                point3D td = r.interseca2(v1);
                if (td != null)
                {
                    ndist = geometry.getDist(td.x, td.y, coords[v - 1].x, coords[v - 1].y);
                    prog = getProg(v, false) + ndist;
                }
            }
            else if (v == getNumVertex())
            {
                // At the last vertex the distance to the foot on the last segment is subtracted
                // from that vertex's progressiva, the full length.
                retta v1 = new retta(coords[v - 2].x, coords[v - 2].y, coords[v - 1].x, coords[v - 1].y, true);
                retta r = new retta(false);
                r.rettaPerp(x, y, v1);
                point3D td = r.interseca2(v1);
                if (td != null)
                {
                    ndist = geometry.getDist(td.x, td.y, coords[v - 1].x, coords[v - 1].y);
                    prog = getProg(v, false) - ndist;
                }
            }
            else
            {
                retta v1 = new retta(coords[v - 1].x, coords[v - 1].y, coords[v - 2].x, coords[v - 2].y, true);
                retta v2 = new retta(coords[v - 1].x, coords[v - 1].y, coords[v].x, coords[v].y, true);
                // At an inner vertex the segment whose line lies nearer the point decides. The
                // outgoing segment adds the foot distance, and the incoming one subtracts it.
                double v1dist = v1.getDistPunto(x, y);
                double v2dist = v2.getDistPunto(x, y);
                if (Math.Abs(v2dist) < Math.Abs(v1dist))
                {
                    retta r = new retta(false);
                    r.rettaPerp(x, y, v2);
                    point3D td = r.interseca2(v2);
                    if (td != null)
                    {
                        ndist = geometry.getDist(td.x, td.y, coords[v - 1].x, coords[v - 1].y);
                        prog = getProg(v, false) + ndist;
                    }
                }
                else
                {
                    retta r = new retta(false);
                    r.rettaPerp(x, y, v1);
                    point3D td = r.interseca2(v1);
                    if (td != null)
                    {
                        ndist = geometry.getDist(td.x, td.y, coords[v - 1].x, coords[v - 1].y);
                        prog = getProg(v, false) - ndist;
                    }
                }
            }
            return prog;
        }

        /// <summary>
        /// rimuove il vertice indicato
        /// </summary>
        /// <param name="index">indice del vertice</param>
        public static void removeVertex(csiProduct elem, int index)
        {
            point3D[] points = elem.loadCoords(0);
            if (object.Equals(points, null))
                return;
            // The points are normalized by Polygon.trasform2Standard after the removal, and both
            // read and write use mode 0.
            points = Polygon.removeVertex(points, index);
            points = Polygon.trasform2Standard(points);
            elem.saveCoords(0, points);
        }

        /// <summary>
        /// inserisce un vertice n.i con coordianate assolute x,y
        /// </summary>
        /// <param name="index">posizione indice da 1</param>
        /// <param name="x">coordiante x assoluta</param>
        /// <param name="y">coordinate y assoluta</param>
        public virtual void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            coords = loadCoords(mode);
            if (object.Equals(coords, null))
                return;            
            // x and y are absolute and become local by subtracting the reference before insertion.
            csiRifInfo rif = elem.getRif();
            coords = Polygon.insertVertex(coords, index, x-rif.x, y-rif.y);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(mode, coords);
        }

        /// <summary>
        /// inserisce un vertice rispetto al vertice n.i con spostamento relativo dx,dy
        /// </summary>
        /// <param name="index">indice relativo da 1 a n</param>
        /// <param name="dx">delta x</param>
        /// <param name="dy">delta y</param>
        public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode);
            if (object.Equals(coords, null))
                return;
            // index has to be 1 to the number of points, otherwise nothing happens. The new point
            // is the vertex at index moved by dx and dy, and unlike insertVertex no
            // trasform2Standard step follows.
            if (index < 1 || index > coords.Length)
                return;
            double x = coords[index - 1].x + dx;
            double y = coords[index - 1].y + dy;
            coords = Polygon.insertVertex(coords, index, x, y);
            saveCoords(mode, coords);
        }

        /// <summary>
        /// inverte il verso della polilinea
        /// </summary>
        public virtual void invertVertex(csiDrawMode mode)
        {
            coords = loadCoords(mode);
            if (coords == null) return;
            // Reverses the cached array in place, then stores it.
            System.Array.Reverse(coords);
            saveCoords(mode, coords);
        }

        /// <summary>
        /// ottiene l'indice dal vertice di partenza di quel vertice a seconda delle coordinate x,y e una tolleranza eps
        /// </summary>
        /// <param name="x">coordinata x</param>
        /// <param name="y">coordinata y</param>
        /// <param name="eps">tolleranza</param>
        /// <returns>indice o 0 se non trovato</returns>
        public int getIndexVertex(double x, double y, double eps)
        {
            // Compares absolute x and y with each vertex plus the reference, within eps on each
            // axis, so the test area is a square, and the first match wins. With eps 5, rif
            // (100,100) and a vertex at local (10,0), the point (104,97) returns that vertex.
            csiRifInfo rif = elem.getRif();
            coords = loadCoords(null);
            if (object.Equals(coords, null) || coords.Length == 0)
                return 0;
            for (int i = 1; i <= coords.Length; i++)
            {
                double cx = rif.x + coords[i - 1].x;
                double cy = rif.y + coords[i - 1].y;
                double dx = Math.Abs(cx - x);
                double dy = Math.Abs(cy - y);
                if (dx <= eps && dy <= eps)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// ottiene il vertice più vicino dato i normali punti di local position
        /// </summary>
        /// <param name="points">points</param>
        /// <param name="xlocal">x locale</param>
        /// <param name="ylocal">y locale</param>
        /// <returns>vertice più vicino</returns>
        public int getNearestVertex(point3D[] coords, double xlocal, double ylocal)
        {
            if (coords == null)
                coords = loadCoords(null);
            point3D pt1 = new point3D(xlocal, ylocal, 0);
            // At least one point is needed. Distances are taken in the xy plane, and ties keep the
            // lower index because the test is strict, so the result is 1 to n.
            point3D pt2 = new point3D(coords[0].x, coords[0].y, 0);
            int nc = 1;
            double ndist = geometry.getDist(pt1, pt2, true);
            for (int i = 2; i <= coords.Length; i++)
            {
                pt2 = new point3D(coords[i - 1].x, coords[i - 1].y, 0);
                double dist = geometry.getDist(pt1, pt2, true);
                if (dist < ndist)
                {
                    ndist = dist;
                    nc = i;
                }
            }
            return nc;
        }

        /// <summary>
        /// ottiene il vertice più vicino dato i punti anche del cadview di posizione e della modalità
        /// </summary>
        /// <param name="mode">modo</param>
        /// <param name="coords">punti</param>
        /// <param name="x">coordinata x</param>
        /// <param name="y">coordinata y</param>
        /// <param name="bLocal">tipo di ref</param>
        /// <returns>vertice più vicino</returns>
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            if (bLocal)
                return getNearestVertex(coords, x, y);
            // Absolute input is made local before the search.
            csiRifInfo rif = elem.getRif();
            return getNearestVertex(coords, x - rif.x, y - rif.y);
        }

        /// <summary>
        /// Imposta un vertice come primo facendo slittare gli altri in modo circolare
        /// </summary>
        /// <param name="mode">modo</param>
        /// <param name="index">vertice n.</param>
        public static void setFirstPointVertex(csiProduct elem, csiDrawMode mode, int index)
        {
            point3D[] coords = elem.loadCoords(mode.drawmode);
            if (object.Equals(coords, null))
                return;
            // Rotates the order to start at index: with five points and index 3 the result is 3,
            // 4, 5, 1, 2. Each point is copied, and index 1 keeps the order.
            List<point3D> pts = new List<point3D>();
            for (int i = index; i <= coords.Length; i++)
                pts.Add(new point3D(coords[i - 1]));
            for (int i = 1; i < index; i++)
                pts.Add(new point3D(coords[i - 1]));
            elem.saveCoords(mode.drawmode, pts.ToArray());
        }

        /// <summary>
        /// dividi la polilinea dal vertice indicato creng i due segmenti:
        /// 
        /// 1° da StartPoint a vertice indicato compreso
        /// 2° dal vertice indicato escluso a  End Point     
        /// </summary>
        /// <param name="mode">modo grafico</param>
        /// <param name="i">vertice indicato</param>
        /// <returns>primo o nulo</returns>
        public csiProduct splitByVertex(csiDrawMode mode, int i)
        {
            // The clone takes defaults and then elem's data before it gets its own points.
            csiProduct g = (csiProduct)elem.clone();
            if (!object.Equals(g, null))
            {
                g.setDefault();
                g.copyFrom(elem);
                coords = loadCoords(mode);
                List<point3D> pts = new List<point3D>();
                // Vertex i goes into both pieces, so they meet there: with five points and i=3 the
                // new object gets 3, 4, 5 and this one keeps 1, 2, 3. The returned object is the
                // new one holding the tail.
                for (int j = i; j <= coords.Length; j++)
                    pts.Add(new point3D(coords[j - 1]));
                g.saveCoords(mode.drawmode, pts.ToArray());
                // The clone is added to the component before this object is shortened.
                elem.component.addNewObject(g);
                pts.Clear();
                for (int j = 1; j <= i; j++)
                    pts.Add(new point3D(coords[j - 1]));
                // This object's head is stored with mode, while the clone's tail was stored with
                // mode.drawmode.
                this.saveCoords(mode, pts.ToArray());      
                return g;
            }
            return null;
        }

        /// <summary>
        /// il punto dato è StartVertex ?
        /// </summary>
        /// <param name="x">x locale</param>
        /// <param name="y">y locale</param>
        /// <returns>true se è startVertex</returns>
        public bool isStartVertex(double x, double y)
        {
            // Matches the first vertex in local coordinates within 0.01 on each axis, and no
            // points gives false.
            double eps = 0.01;
            coords = loadCoords(null);
            if (object.Equals(coords, null) || coords.Length == 0)
                return false;
            if (Math.Abs(coords[0].x - x) > eps || Math.Abs(coords[0].y - y) > eps)
                return false;
            return true;
        }

        /// <summary>
        /// il punto dato è EndFertex ?
        /// </summary>
        /// <param name="x">x locale</param>
        /// <param name="y">y locale</param>
        /// <returns>true se è endVertex</returns>
        public bool isEndVertex(double x, double y)
        {
            // Same test against the last vertex.
            double eps = 0.01;
            coords = loadCoords(null);
            if (object.Equals(coords, null) || coords.Length == 0)
                return false;
            if (Math.Abs(coords[coords.Length - 1].x - x) > eps || Math.Abs(coords[coords.Length - 1].y - y) > eps)
                return false;
            return true;
        }

        /// <summary>
        /// ottiene la rotazione Z per quel vertice
        /// </summary>
        /// <param name="i">vertice</param>
        /// <param name="pos">posizione 0=somma 1=incoming 2=outgoing 3=delta DegreeGiro</param>
        /// <returns>rotazione z</returns>
        public double getRotZVertex(int i, int pos)
        {
            double a = 0.0;
            double b = 0.0;
            if (object.Equals(coords, null))
                coords = loadCoords(null);
            // a is the direction in degrees of the segment arriving at vertex i and b that of the
            // segment leaving it; each stays 0 where that segment does not exist.
            if (i > 1 && coords.Length >= i)
                a = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x) * 180 / Math.PI;
            if (i < coords.Length)
                b = Math.Atan2(coords[i].y - coords[i - 1].y, coords[i].x - coords[i - 1].x) * 180 / Math.PI;
            if (pos == 0)
            {
                // An exact 0 counts as missing, so a segment pointing along +x falls through. With
                // (0,0), (1,0), (1,1) and i=2, a is 0 and b is 90, so pos 0 and pos 3 both return
                // 90. b - a is not wrapped and lies between -360 and 360.
                if (a != 0.0) return a;
                else if (b != 0.0) return b;
                else return 0.0;
            }
            else if (pos == 1)
                return a;
            else if (pos == 2)
                return b;
            else if (pos == 3)
                return b - a;
            return 0;
        }

        /// <summary>
        /// ritorna il punto di start vertex in coordinate locali
        /// </summary>
        /// <returns>punto start</returns>
        public point3D getFirstVertex()
        {
            // Local first point, or null when no points are stored.
            if (object.Equals(coords, null))
                coords = loadCoords(null);
            if (object.Equals(coords, null))
                return null;
            // The point returned is the cached one, so changing it changes coords.
            return coords[0];
        }

        /// <summary>
        /// ritorna il punto di end vertex in coordinate locali
        /// </summary>
        /// <returns>punto end</returns>
        public point3D getLastVertex()
        {
            if (object.Equals(coords, null))
                coords = loadCoords(null);
            if (object.Equals(coords, null))
                return null;
            return coords[coords.Length - 1];
        }

        public static point3D getVertex(csiProduct elem, int i)
        {
            point3D[] points = elem.loadCoords(0);
            if (object.Equals(points, null))
                return null;
            // i is 1-based and read from the mode 0 points.
            return points[i - 1];
        }

        /// <summary>
        /// ritorna il numero di vertici
        /// </summary>
        /// <returns>numero vertici</returns>
        public int getNumVertex()
        {
            // 0 when no points are stored.
            if (object.Equals(coords, null))
                coords = loadCoords(null);
            if (object.Equals(coords, null))
                return 0;
            return coords.Length;
        }

        /// <summary>
        /// aggiunge un vertice intermedio all'interno di ogni spezzata
        /// </summary>
        public void expandVertex()
        {
            List<point3D> points = new List<point3D>();
            coords = loadCoords(null);
            int l = coords.Length;
            // Puts the midpoint after each point except the last, so n points become 2n - 1:
            // (0,0,0), (2,0,0), (2,4,0) gain (1,0,0) and (2,2,0).
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i < coords.Length)
                {
                    point3D p1 = coords[i - 1];
                    point3D p2 = coords[i];
                    point3D pm = new point3D((p1.x + p2.x) / 2, (p1.y + p2.y) / 2, (p1.z + p2.z) / 2);
                    points.Add(p1);
                    points.Add(pm);
                }
                else
                    points.Add(coords[i - 1]);
            }
            // A null mode stores to whichever set coordsLogic last named.
            this.saveCoords(null, points.ToArray());
        }

        /// <summary>
        /// dati 2 vertici dell'entità, restituisce l'angolo che li congiunge
        /// </summary>
        /// <param name="elem">elemento grafico</param>
        /// <param name="v1">vertice 1 partendo da 1</param>
        /// <param name="v2">vertice 2 partendo da 1</param>
        /// <returns></returns>
        public static double getAlfaR(csiProduct elem, int v1, int v2)
        {
            // Unlike getRotZVertex this returns radians, for the direction from v1 to v2. An index
            // of 0 gives 0.
            if (v1 == 0 || v2 == 0)
                return 0;
            point3D[] coords = elem.loadCoords(0);
            if (object.Equals(coords, null))
                coords = elem.loadCoords(0);
            double rad = Math.Atan2(coords[v2 - 1].y - coords[v1 - 1].y, coords[v2 - 1].x - coords[v1 - 1].x);
            return rad;
        }

        /// <summary>
        /// tipologia dei vertici
        /// </summary>
        /// <returns>tipologia in questione</returns>
        public virtual int getTypeVertex()
        {
            // Type code of the vertex objects used by drawVertex, makeVertex and showVertex;
            // subclasses override it.
            return 154;
        }

        /// <summary>
        /// crea tutti i vertici associati a questo componente
        /// </summary>
        public virtual void makeVertex()
        {
            csiRifInfo rif = elem.getRif();
            coords = loadCoords(null);
            // Adds one new csiVertice per point, linked to elem, with its 1-based position as
            // LinkPos and a name made of elem's name, "." and the position. X and Y are absolute
            // and divided by 100: rif (1000,0) and a local point (250,0) give X 12.5.
            for (int i = 1; i <= coords.Length; i++)
            {
                csiVertice v = new csiVertice(elem.component);
                v.createDataRow();
                v.setDefault();
                v.Tipologia = elem.component.getDefaultTipologia(v.csiType()).Nome;
                v.Link = elem.getLink();
                v.LinkPos = i.ToString();
                v.Nome = elem.getName() + "." + i.ToString();
                v.X = (rif.x + coords[i - 1].x) / 100;
                v.Y = (rif.y + coords[i - 1].y) / 100;
                elem.component.addNewObject(v);
            }
        }

        /// <summary>
        /// finestra di ricerca
        /// </summary>
        public virtual void showVertex()
        {
            // Opens the list, command 1, of vertex type objects with a title naming this element.
            csiActionCommand ac = new csiActionCommand(elem.component, this);
            ac.cmd = 1;
            ac.ot_type = getTypeVertex();
            ac.title = "Vertici di " + elem.objectName() + "." + elem.getName();
            elem.component.handleCommand(ac);
        }

        /// <summary>
        /// spezza la polilinea in due parti sulla progressiva indicata
        /// </summary>
        /// <param name="mode">modo</param>
        /// <param name="prog">progressiva da cui spezzare</param>
        /// <returns>primo elemnto o nulla</returns>
        public virtual csiProduct splitByProg(csiDrawMode mode, double prog, double PREC)
        {
            // Nothing is split within PREC of either end. An existing vertex within PREC of prog
            // is used as it is; otherwise a new vertex is inserted and the split happens there.
            // addVertexByProg returns the new vertex's index, so v - 1 after adding one is that
            // index, and a return of 0 leaves v at 1 and gives null.
            if (prog < PREC || prog > getLunghezza() - PREC)
                return null;
            int v = getVertexByProg(prog, true, PREC);
            if (v == 0)
            {
                v = addVertexByProg(mode, prog, true);
                v = v + 1;
                if (v > 1)
                    return splitByVertex(mode, v - 1);
                else
                    return null;
            }
            else
                return splitByVertex(mode, v);
        }

        /// <summary>
        /// aggiunge punto a progressiva indicata
        /// </summary>
        /// <param name="prog"></param>
        /// <returns>indice del vertice prima dell'aggiunta</returns>
        public int addVertexByProg(csiDrawMode mode, double prog, bool b3D)
        {
            List<point3D> pts = new List<point3D>();
            int newv = 0;
            bool bSet = false;
            double dist = 0.0;
            if (coords == null)
                coords = loadCoords(mode);
            // Needs at least one cached point. Walks the segments and inserts a point on the first
            // one whose end lies beyond prog, at prog minus the length so far from its start. With
            // (0,0), (10,0), (10,10) and prog 15, the second segment is split 5 from its start and
            // the new point becomes vertex 3, which is returned.
            point3D p0 = coords[0];
            pts.Add(p0);
            for (int i = 2; i <= coords.Length; i++)
            {
                point3D p = coords[i - 1];
                double pdist = geometry.getDist(p0, p, b3D);
                if (!bSet && (dist + pdist) > prog)
                {
                    double ldist = prog - dist;
                    point3D np = new point3D(p0.x + (p.x - p0.x) * ldist / pdist, p0.y + (p.y - p0.y) * ldist / pdist, p0.z + (p.z - p0.z) * ldist / pdist);
                    np.toScale(100);
                    pts.Add(np);
                    // bSet keeps the insertion to a single point, on the first segment that
                    // crosses prog.
                    bSet = true;
                    newv = i;
                }
                dist += pdist;
                pts.Add(p);
                p0 = p;
            }
            // Points are stored only when one was inserted. A prog at or beyond the total length
            // inserts none and returns 0.
            if (pts.Count == (coords.Length + 1))
            {
                saveCoords(mode, pts.ToArray());
                return newv;
            }
            return 0;
        }

        /// <summary>
        /// ottiene la progressiva al vertice indicato
        /// </summary>
        /// <param name="v">vertice</param>
        /// <param name="b3D">se 3d</param>
        /// <returns>progressiva</returns>
        public double getProg(int v, bool b3D)
        {
            // Progressiva of vertex v: 0 for v=1, the sum of the segments before it otherwise, and
            // the full length for a v beyond the count. With (0,0), (10,0), (10,10), vertex 3 is
            // at 20.
            double d = 0.0;
            if (object.Equals(coords, null))
                coords = loadCoords(null);
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    d += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (i == v)
                    break;
            }
            return d;
        }

        /// <summary>
        /// ritorna il vertice partendo dalla progressiva indicata con una certa precisione
        /// </summary>
        /// <param name="prog">progressiva</param>
        /// <returns>vertice</returns>
        public int getVertexByProg(double prog, bool b3D, double PREC)
        {
            // Reads coords without loading it, so the cache has to be filled already, as
            // getLunghezza does in splitByProg. Returns the first vertex within PREC of prog, or
            // 0.
            double dist = 0.0;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    dist += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (Math.Abs(prog - dist) <= PREC)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// ottiene la tangente alla progressiva indicata
        /// </summary>
        /// <param name="prog">progressiva</param>
        /// <returns>retta tangente</returns>
        public retta getTangenteByProg(double prog, bool b3D)
        {
            // Needs at least two cached points. Segment ends count as inside, so a prog exactly at
            // an inner vertex gets the earlier segment, and a prog beyond the length gives null.
            double d = 0.0;
            double d2 = geometry.getDist(coords[0], coords[1], b3D);
            for (int i = 2; i <= coords.Length; i++)
            {
                if (prog >= d && prog <= d2)
                    return new retta(coords[i - 2], coords[i - 1], b3D);
                if (i == coords.Length)
                    break;
                d = d2;
                d2 += geometry.getDist(coords[i - 1], coords[i], b3D);
            }
            return null;
        }

        /// <summary>
        /// ottiene coordinate locali a seconda della progressiva indicata
        /// </summary>
        /// <param name="prog">progressiva</param>
        /// <returns>punto relativo</returns>
        public point3D getPointByProg(double prog, bool b3D)
        {
            double d = 0.0;
            if (coords == null)
                coords = loadCoords(null);
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    d += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                // Stops at the first segment whose end reaches prog and moves from its start by
                // the remaining distance along the segment's xy direction, keeping the start's z.
                // With (0,0), (10,0), (10,10) and prog 15 this gives (10,5). A prog beyond the
                // length returns the first vertex with z 0.
                if (i > 1 && d - prog >= 0)
                {
                    double ldist = prog - getProg(i - 1, b3D);
                    point3D pr = new point3D(0, 0);
                    double rad = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x);
                    pr.x = coords[i - 2].x + ldist * Math.Cos(rad);
                    pr.y = coords[i - 2].y + ldist * Math.Sin(rad);
                    pr.z = coords[i - 2].z;
                    return pr;
                }
            }
            return new point3D(coords[0].x, coords[0].y, 0);
        }

        /// <summary>
        /// calcola la geometria del poligono formato dai vertici
        /// </summary>
        /// <param name="points">punti</param>
        /// <returns>geometria del poligono</returns>
        public static double[] getGeometria(point3D[] points)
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
            // z is dropped before the polygon calculation.
            double[] g = geometry.calcGeometriaPoligono(x, y);
            return g;
        }

        /// <summary>
        /// ritorna il baricentro dei punti
        /// </summary>
        /// <param name="points">punti</param>
        /// <returns>baricentro</returns>
        public static point3D getBaricentro(point3D[] points)
        {
            if (object.Equals(points, null))
                return null;
            double[] g = getGeometria(points);
            if (object.Equals(g, null))
                return null;
            // Elements 1 and 2 of the polygon geometry are used as the centroid's x and y.
            return new point3D(g[1], g[2], 0);
        }

        /// <summary>
        /// esegue un controllo su una polilinea in relazione ad un operazione
        /// </summary>
        /// <param name="mode">modo</param>
        /// <param name="op">operazione</param>
        /// <returns>messaggio</returns>
        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            // An empty string means no message; subclasses override this to check an operation.
            return "";
        }

        /// <summary>
        /// ritorna una label da sovrapporre nel canale
        /// </summary>
        /// <param name="mode">modo</param>
        /// <param name="x">x assoluta</param>
        /// <param name="y">y assoluta</param>
        /// <returns>label</returns>
        public virtual string getLabelCoordsExtra(csiDrawMode mode, double x, double y)
        {            
            csiObject ocad = elem.component.getDrawObject(mode.cadView);
            csiRifInfo rif = elem.getRif(ocad);
            // Labels a point with the vertex index when it lies within 5 on each axis of a vertex,
            // and returns empty otherwise.
            int v = getIndexVertex(x, y, 5);
            if (v > 0)
                return v.ToString();
            return "";
        }

        /// <summary>
        /// ottiene gli elementi convergenti non me stesso
        /// </summary>
        public static string[] getConvergentElements(csiObject[] elements, point3D pt, double prec, string excludeName)
        {
            List<string> rc = new List<string>();
            if (!object.Equals(elements, null))
            {
                for (int i = 1; i <= elements.Length; i++)
                {
                    // Each element has to be a csiElement. Its start is tested before its end,
                    // within prec in 2D, giving "I." or "E." before its name, so an element
                    // touching at both ends is reported once as "I.".
                    csiElement elem = (csiElement)elements[i - 1];
                    if (elem.Nome.Equals(excludeName))
                        continue;
                    // Sets each element's own cached coords from mode 0.
                    elem.coords = elem.loadCoords(0);
                    if (elem.coords[0].Equal2D(pt, prec))
                        rc.Add("I." + elem.getName());
                    else if (elem.coords[elem.coords.Length - 1].Equal2D(pt, prec))
                        rc.Add("E." + elem.getName());
                }
            }
            return rc.ToArray();
        }

        /// <summary>
        /// ottengo i limiti
        /// </summary>
        /// <param name="points">points</param>
        /// <returns>limiti</returns>
        public static double[] getBounds(point3D[] points)
        {
            // Returns min x, min y, max x, max y. For an empty array the start values of plus or
            // minus 1e10 come back unchanged.
            double[] rc = new double[4] { 1e10, 1e10, -1e10, -1e10 };
            foreach (point3D pt in points)
            {
                if (pt.x < rc[0])
                    rc[0] = pt.x;
                if (pt.x > rc[2])
                    rc[2] = pt.x;
                if (pt.y < rc[1])
                    rc[1] = pt.y;
                if (pt.y > rc[3])
                    rc[3] = pt.y;
            }
            return rc;
        }

        #endregion
    }
}
