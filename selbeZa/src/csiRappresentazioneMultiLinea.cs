/*
 * Models a product drawn as a polyline: its vertices are loaded per draw mode with loadCoords and
 * written back with saveCoords after each edit. Static helpers take the product explicitly and
 * move, insert, remove, reverse, reorder, densify or split its vertex array, while getShape2D,
 * getShape3D and draw turn the same vertices into CAD shapes using the product's style and type.
 * Chainage helpers add up segment lengths so a distance along the line can be turned into a vertex
 * index, a point, a tangent or a height, and back. Several helpers reuse elem.coords when it is
 * already set and load mode 0 only when it is null, so the cached array must match the geometry
 * being measured. Vertex indices passed in and returned count from 1, and ExecuteAction dispatches
 * on the titles that getCommands registers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Besides the constructor, the instance members are setLine and the virtual vertex, bounds and
    /// base point methods; everything else is static and reads the product it is given.
    /// </summary>
    public class csiRappresentazioneMultiLinea : csiRappresentazione
    {
        public csiRappresentazioneMultiLinea(csiObject elem) : base(elem)
        {
        }
        /// <summary>
        /// Sposta l'elemento linea in una diversa posizione
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="mode"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        public static void moveLocation(csiProduct elem, csiDrawMode mode, double dx, double dy)
        {
            // The vertices for this mode are reloaded into elem.coords, replacing any cached
            // array, so the shift starts from the stored geometry; a mode with no geometry leaves
            // the product untouched.
            elem.coords = elem.loadCoords(Convert.ToInt32(mode.drawmode));
            if (elem.coords == null)
                return;
            // Every vertex is shifted by the same dx, dy while z is left as loaded, so the shape
            // is translated without deformation: (1,2) with dx 3 and dy -1 becomes (4,1).
            for (int i = 1; i <= elem.coords.Length; i++)
            {
                elem.coords[i - 1].x = elem.coords[i - 1].x + dx;
                elem.coords[i - 1].y = elem.coords[i - 1].y + dy;
            }
            // Saved under mode.drawmode, the same mode the vertices came from, and the shifted
            // array also stays in elem.coords.
            elem.saveCoords(mode.drawmode,elem.coords);
        }
        /// <summary>
        /// Imposta la geometria di polilinea conoscendo i vertici
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="mode"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        /// <param name="bRif"></param>
        /// <returns></returns>
        public static bool setLocation(csiProduct elem, csiDrawMode mode, double[] X, double[] Y, double[] Z, bool bRif)
        {
            // Every coordinate is divided by pow; at 1 the values pass through unchanged.
            double pow = 1;
            csiObject cad = elem.component.getDrawObject(mode.cadView);
            // The reference point comes from the product's draw object in this view and is read
            // only when bRif is set, turning absolute input into coordinates relative to it: X 10
            // with rif.x 4 is stored as 6.
            csiRifInfo rif = elem.getRif(cad);
            // One point is built per X entry, so Y must hold at least as many values as X.
            point3D[] pts = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
            {
                double x = X[i - 1] / pow;
                double y = Y[i - 1] / pow;
                if (bRif)
                {
                    // When Z is shorter than X, points past its end take Z[0]: with Z {5} and
                    // three X values every point gets z 5. A null Z builds 2D points instead.
                    if (Z != null)
                        pts[i - 1] = new point3D(x - rif.x / pow, y - rif.y / pow, Z.Length >= i ? Z[i - 1] : Z[0]);
                    else
                        pts[i - 1] = new point3D(x - rif.x / pow, y - rif.y / pow);
                }
                else
                {
                    if (Z != null)
                        pts[i - 1] = new point3D(x, y, Z.Length >= i ? Z[i - 1] : Z[0]);
                    else
                        pts[i - 1] = new point3D(x, y);
                }
            }
            // The new array replaces the whole geometry for this mode; nothing is merged with the
            // old vertices, and the method reports true once saved.
            elem.saveCoords(mode.drawmode,pts);

            return true;
        }
        public static bool newGraphObject(csiProduct elem,csiObject.csiNewObjectRequest req)
        {

            // The "Crea da polilinee" query builds a profile from polylines through
            // edit_Profilo_by_polilinee; any other query takes the generic creation path below. In
            // both paths the boolean result is true exactly when component.handleCommand returns
            // null.
            if (req != null && req.query.Equals("Crea da polilinee"))
            {
                csiActionCommand ac = new csiActionCommand();
                ac.cmd = (int)csiCommands.edit_Profilo_by_polilinee;
                ac.target = req.cadview;
                ac.ot_type = elem.csiType();
                ac.component = elem.component;
                ac.ot_type = elem.csiType();
                ac.req = req;
                if (ac != null && ac.csiObj != null)
                    ac.csiObj.onBeforeGraphCreate(req);
                if (elem.component.handleCommand(ac) != null)
                    return false;
                else
                    return true;
            }
            else
            {
                csiActionCommand ac = new csiActionCommand();
                ac.cmd = (int)csiCommands.new_object;
                //aggiornato il 29/08/2019: il comando target va posto prima della richiesta (req) altrimenti da errori
                ac.target = req.cadview;
                // A fresh object of the product's type is fetched with index 0 and given a new
                // data row and default values before the command carries it to handleCommand.
                ac.csiObj = elem.component.getObject(elem.csiType(), 0);
                ac.csiObj.createDataRow();
                ac.csiObj.setDefault();
                ac.ot_type = elem.csiType();
                ac.component = elem.component;
                ac.req = req;
                // The request and the command point to each other, so the before and after create
                // hooks can reach the command through req.
                req.ac = ac;
                if (ac != null && ac.csiObj != null)
                    ac.csiObj.onBeforeGraphCreate(req);
                //aggiornato il 23/08/2019: determino il layer da assegnare pria della creazione
                csiStile stl = elem.component.getStile(elem.Stile);
                if (stl != null)
                {
                    // Drawing mode 0 with the style's plan view set to "Traccia" swaps the command
                    // for new_objectextruded_byline; any other mode or style keeps new_object.
                    if (req.cadview.getDrawMode() == 0)//pianta
                    {
                        if (stl.VistaPianta.Equals("Traccia"))
                            ac.cmd = (int)csiCommands.new_objectextruded_byline;
                    }
                }
                //verifico se il layer dell'elemento è differente da quello corrente e se necessario lo modifico
                req.cadview.changeLayer(elem.getLayerName(req.cadview.getCsiDrawMode()));
                //creo l'elemento
                if (elem.component.handleCommand(ac) != null)
                {
                    if (ac != null && ac.csiObj != null)
                        ac.csiObj.onAfterGraphCreate(req);
                    return false;
                }
                else
                {
                    if (ac != null && ac.csiObj != null)
                        ac.csiObj.onAfterGraphCreate(req);
                    return true;
                }
            }
        }
        public static void getCommands(csiProduct elem, Dictionary<string, csiActionCommand> commands)
        {
            // Nothing is added when the View2D.Disable setting is true. Entries are keyed by title
            // through Dictionary.Add, which throws ArgumentException if the dictionary already
            // holds one of these titles.
            if (!csiConfig.getValue("View2D.Disable", false))
            {
                csiActionCommand ACTav = new csiActionCommand(elem.component, elem);
                ACTav.cmd = (int)csiCommands.setAttributes;
                ACTav.cmd_cad = (int)csiCadCommands.edit;
                ACTav.ot_type = elem.csiType();
                ACTav.objID = elem.ID;
                ACTav.icon = 264;
                ACTav.title = "Edita";
                ACTav.menu_group = "Geometria";
                commands.Add(ACTav.title, ACTav);

                // Expand vertex
                ACTav = new csiActionCommand(elem.component, elem);
                ACTav.bSend2obj = true;
                // The number is taken from the dictionary size at this point: starting from an
                // empty dictionary, "Edita" makes the count 1, so this entry gets 2 and "Inverti
                // verso" gets 3.
                ACTav.cmd = commands.Count + 1;
                ACTav.ot_type = elem.csiType();
                ACTav.objID = elem.ID;
                ACTav.title = "Infittisci i vertici";
                ACTav.bRefreshView = false;
                ACTav.menu_group = "Geometria";
                commands.Add(ACTav.title, ACTav);

                ACTav = new csiActionCommand(elem.component, elem);
                ACTav.bSend2obj = true;
                ACTav.cmd = commands.Count + 1;
                ACTav.bRefreshView = false;
                ACTav.ot_type = elem.csiType();
                ACTav.objID = elem.ID;
                ACTav.title = "Inverti verso";
                ACTav.bRefreshView = false;
                ACTav.menu_group = "Geometria";
                commands.Add(ACTav.title, ACTav);


                ACTav = new csiActionCommand(elem.component, elem);
                ACTav.cmd = (int)csiCommands.setAttributes;
                ACTav.cmd_cad = (int)csiCadCommands.split;
                // Here the running number goes into action while cmd stays setAttributes with the
                // split CAD command; from an empty dictionary it is 4.
                ACTav.action = commands.Count + 1;
                ACTav.ot_type = elem.csiType();
                ACTav.objID = elem.ID;
                ACTav.title = "Dividi";
                ACTav.icon = 443;
                ACTav.menu_group = "Geometria";
                commands.Add(ACTav.title, ACTav);

                ACTav = new csiActionCommand(elem.component, elem);
                ACTav.cmd = (int)csiCommands.none;
                ACTav.ot_type = elem.csiType();
                ACTav.objID = elem.ID;
                ACTav.icon = 264;
                ACTav.title = "Modifica forma da coordinate";
                ACTav.menu_group = "Geometria";
                ACTav.text = "metri";
                ACTav.bMultipleAction = false;
                commands.Add(ACTav.title, ACTav);
            }
        }
        public static bool ExecuteAction(csiProduct elem,string key, object sender, int param1, int param2, string param3)
        {
            // The keys are the titles given by getCommands. Every recognised key returns true even
            // when nothing changed; an unknown key returns false.
            if (key.Equals("Dividi"))
            {
                //
                // Verifico se l'oggetto contenitore è temporaneo, in questo caso non posso dividere per non creare incoerenze nel DB
                // es. linea di progetto nello steps
                //
                IEdsCADView cadView = sender as IEdsCADView;
                // The sender is taken as the CAD view, and its drawn object is the container in
                // which the split is requested.
                csiObject cnt = (csiObject)cadView.getObjectDraw();
                // A profile whose name starts with '_' is treated as temporary: the user gets a
                // message and no split happens.
                if (cnt.csiType() == csiType.profilo && cnt.getName()[0] == '_')//se l'oggetto e temporaneo non posso dividere
                {
                    csiActionCommand.ShowMessage(elem.component, elem, "Il comando non può essere utilizzato in un profilo temporaneo");
                    return true;
                }
                if (!param3.Equals(""))
                {
                    string[] coords = param3.Split(';');
                    if (coords.Length == 2)
                    {
                        //determino mode per ottenere le coordinate corrette
                        csiDrawMode mode = ((IEdsCADView)sender).getCsiDrawMode();
                        double prog = -1;
                        point2D pt = new point2D(Convert.ToDouble(coords[0]), Convert.ToDouble(coords[1]));
                        // Inside a profile the point is turned into the profile's chainage and
                        // then into one along this product by subtracting where the product
                        // starts: invPrfX giving 25 and getProgElem giving 10 yield 15. Elsewhere
                        // the nearest-vertex projection in getProgByPoint supplies it.
                        if (cnt.csiType() == csiType.profilo)
                        {
                            csiProfilo prf = cnt as csiProfilo;
                            prog = prf.invPrfX(pt.x);
                            double rotz = prf.getProgElem(elem);
                            prog = prog - rotz;
                        }
                        else
                            prog = getProgByPoint(elem, mode, pt.x, pt.y, true);
                        if (prog > 0 && prog < getLunghezza(elem))
                        {
                            csiProduct prod = splitByProg(elem, mode, prog, 1.0);
                            if (prod != null)
                            {
                                // updateDivide receives the new tail piece before any redraw.
                                elem.updateDivide(prod);
                                if (cnt.csiType() != csiType.profilo)
                                {
                                    elem.redraw();
                                    prod.redraw();
                                }
                                else
                                {
                                    //se la divisione proviene da un profilo devo modificare anche quest'ultimo
                                    csiProfilo prf = cnt as csiProfilo;
                                    // The new piece is inserted right after the original in the
                                    // profile's element list, identified by name and link; only a
                                    // position above 0 triggers the insertion.
                                    int pos = prf.getPos(elem);
                                    if (pos > 0)//non dovrebbe succedere mai
                                    {
                                        csiObjectInSelection objLink = new csiObjectInSelection(prod.Nome, prod.getLink(), prf.getLunghezza(0));
                                        prf.insertElement(pos + 1, objLink);
                                        prf.redraw();
                                    }
                                }
                            }
                            return true;
                        }
                    }
                }
                return true;
            }
            else if (key.Equals("Infittisci i vertici"))
            {
                // Densifying and reversing both work on the mode 0 vertices and redraw the product
                // at once.
                expandVertex(elem);
                elem.redraw();
                return true;
            }
            else if (key.Equals("Inverti verso"))
            {
                invertVertex(elem);
                elem.redraw();
                return true;
            }
            else if (key.Equals("Inserisci vertice da progressiva"))
            {
                // The prompt starts at "0"; an empty reply leaves the geometry as it is.
                string v = "0";
                 v = csiActionCommand.getInputNumber(elem.component,elem,"Progressiva[m]","", v,200);
                if (!v.Equals(""))
                {
                    double prog = ExtConvert.ToDouble(v);
                    // Inserts on the plan length in the view's draw mode; a returned index of 0
                    // means no vertex was added, so the product is redrawn only on success.
                    int index = addVertexByProg(elem, ((IEdsCADView)sender).getCsiDrawMode(), prog, false);
                    if (index > 0)
                    {
                        elem.redraw();
                    }
                }
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Prepara la geometria in 2D per la linea
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="mode"></param>
        /// <param name="rif">Se non è null specifica il punto di riferimento lungo il quale dev'essere tracciato l'oggetto</param>
        /// <returns></returns>
        public static csiShape2D getShape2D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {
            double pow = 1;
            csiColor clr = csiColor.byLayer;
            double arr_length = 0;
            bool bArr = false;
            bool bFill = false;
            double graph_width = 0.1;
            // Colour, arrow settings and fill come from the style, and the vertices are drawn
            // relative to their first point, then moved back into place. Defaults are a by-layer
            // colour, no arrows, an unfilled polyline and a width of 0.1 for the filled case.
            csiShape2D shape = new csiShape2D(elem);

            shape.setTooltip(elem.getTooltip(mode));
            shape.setLink(elem.csiType(), elem.ID);
            csiStile stl = elem.component.getStile(elem.Stile);
            csiTipologia tipo = null;
            // The type is looked up only when Tipologia is not empty.
            if (!elem.Tipologia.Equals("") && !elem.Tipologia.Equals(""))
                tipo = elem.component.getTipologia(elem.Tipologia, false);
            // Style values apply only if the style is defined for this object's name; otherwise
            // the defaults stand.
            if (stl != null && stl.Elemento.Equals(elem.objectName()))
            {
                // Mode 0 uses the plan colour and arrow settings, modes 3 and 4 use the schema
                // ones, and any other mode keeps the defaults.
                if (mode.drawmode == 0)//pianta
                {
                    clr = stl.ColoreLineaPianta;
                    bArr = stl.FrecciaPianta;
                    arr_length = stl.ScalaFrecciaPianta;
                    // "Traccia" switches to a filled multiline with Ly set to 0.2; the width that
                    // reaches the shape is the one returned by getGeometryWidth for this mode's
                    // graph type.
                    if (stl.VistaPianta.Equals("Traccia"))
                    {
                        bFill = true;
                        shape.Ly = 0.2;
                        if (tipo != null && tipo.Forma3D != null)
                            graph_width = tipo.Forma3D.getLarghezza(uSdM_L.m);
                        //aggiornato il 14/01/2020
                        graph_width = elem.getGeometryWidth(csiObject.getGraphType(mode.drawmode));
                    }  
                }
                else if (mode.drawmode == 3)//schema
                {
                    clr = stl.ColoreLineaSchema;
                    bArr = stl.FrecciaSchema;
                    arr_length = stl.ScalaFrecciaSchema;
                }
                else if (mode.drawmode == 4)//piano di posa
                {
                    clr = stl.ColoreLineaSchema;
                    bArr = stl.FrecciaSchema;
                    arr_length = stl.ScalaFrecciaSchema;
                }
            }
            shape.color = clr;
            point3D[] coord = elem.loadCoords(Convert.ToInt32(mode.drawmode));
            // In schema mode each vertex becomes (horizontal distance from the origin, z), so a
            // point (3,4,7) is drawn at (5,7). These changes are made on the loaded point objects
            // themselves.
            if (mode.drawmode == 3)//schema
            {
                foreach (point3D p in coord)
                {
                    p.x = Math.Sqrt(p.x * p.x + p.y * p.y);
                    p.y = p.z;
                }
            }
            // The copy keeps coord intact, since coord[0] is needed afterwards to put the shape
            // back at its true position.
            point3D[] newcoord = new point3D[coord.Length];
            for (int p = 1; p <= newcoord.Length; p++)
            {
                newcoord[p - 1] = new point3D(coord[p - 1].x, coord[p - 1].y, coord[p - 1].z);
            }
            // Walking backwards subtracts newcoord[0] from every point before newcoord[0] itself
            // is zeroed; walking forwards, it would become (0,0) first and the rest would not
            // move. With (2,3),(5,7) the result is (0,0),(3,4).
            foreach (point3D p in newcoord.Reverse())
            {
                p.x -= newcoord[0].x;
                p.y -= newcoord[0].y;
            }
            // Unfilled lines become a polyline with no width; "Traccia" lines become a multiline
            // of graph_width.
            if (!bFill)
                shape.setPolyline("VUOTO", csiColor.black, newcoord, false, 0.0, "");
            else
                shape.setMultiline("VUOTO", csiColor.black, newcoord, false, graph_width, "");
            // The shape returns to the first vertex, shifted by rif when one is given: rif
            // (100,50) and a first vertex (2,3) place it at (102,53).
            if (rif != null)
                shape.translate(rif.x + coord[0].x, rif.y + coord[0].y);
            else
                shape.translate(coord[0].x, coord[0].y);
            //aggiunge le freccie della linea
            if (bArr && arr_length > 0)
            {
                // Arrows are added only when enabled with a positive size: entries 1 to 3 of
                // calcGeometry on the shifted vertices go to addAuxiliaryBlock together with the
                // arrow size for both dimensions, and the block takes the line's colour.
                double[] res = calcGeometry(newcoord);
                csiShape2D arr = shape.addAuxiliaryBlock(res[1], res[2], "VDDIM_DEFAULT", arr_length, arr_length, res[3], elem.getLayerName(mode));
                if (arr != null)
                    arr.color = clr;
            }
            return shape;
        }
        /// <summary>
        /// Disegna l'oggetto in 3D
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="mode"></param>
        /// <param name="rif"></param>
        /// <returns></returns>
        public static csiShape3D getShape3D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {
            //trova il layer corrispondente all'oggetto
            csiColor clr = csiColor.byLayer;
            // Fewer than two vertices, no type, or the "(non assegnato)" type give null, so
            // nothing is drawn in 3D.
            elem.coords = elem.loadCoords(Convert.ToInt32(mode.drawmode));
            if (elem.coords == null || elem.coords.Length < 2)
                return null;
            csiTipologia tipologia = elem.getTipologia();
            if (object.Equals(tipologia, null))
                return null;
            if (tipologia.Nome.Equals("(non assegnato)"))
                return null;
            csiStile stl = elem.component.getStile(elem.Stile);
            // Colour follows the mode: plan colour in 0, 3D colour in 1, schema colour in 4, by
            // layer otherwise, and only when the style is defined for this object's name.
            if (stl != null && stl.Elemento.Equals(elem.objectName()))
            {
                if (mode.drawmode == 0)//pianta
                    clr = stl.ColoreLineaPianta;
                else if (mode.drawmode == 1)//3D
                    clr = stl.Colore3D;
                else if (mode.drawmode == 4)//piano di posa
                    clr = stl.ColoreLineaSchema;
            }
            csiShape3D shape = new csiShape3D(elem);
            shape.color = clr;
            shape.setTooltip(elem.getTooltip(mode));
            shape.setLink(elem.csiType(), elem.ID);
            // The section kind is picked by the prefix of Forma2D.Tipo. "Rettangolare" makes a box
            // from the section's length and height in metres and does not read the vertices;
            // "Circolare" sweeps a pipe of the section radius along them.
            if (tipologia.Forma2D.Tipo.StartsWith("Rettangolare"))
            {
                shape.makeBoxXY(tipologia.Forma2D.getLunghezza(uSdM_L.m), tipologia.Forma2D.getAltezza(uSdM_L.m), 0);
            }
            else if (tipologia.Forma2D.Tipo.StartsWith("Circolare"))
            {
                elem.coords = elem.loadCoords(Convert.ToInt32(mode.drawmode));
                if (elem.coords != null)
                {
                    shape.makePipeXY(elem.coords, tipologia.Forma2D.getRaggio(uSdM_L.m), elem.getLayerName(mode));
                }
            }
            else//sezioni generiche
            {
                // Any other section is extruded along the vertices from its outline points in
                // metres, but only when the outline has at least two points; otherwise the shape
                // comes back with just colour, tooltip and link.
                point2D[] pts = tipologia.Forma2D.getPoints(uSdM_L.m);
                if (pts != null && pts.Length >= 2)
                    shape.makeSolidoEstruso(elem.coords, pts, elem.getLayerName(mode));
            }
            return shape;
        }

        /// <summary>
        /// Disegna l'oggetto con il modo opportuno
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="mode"></param>
        /// <param name="bRif"></param>
        public static void draw(csiProduct elem, csiDrawMode mode,bool bRif)
        {
            //aggiornato: 23/08/2019
            point3D[] coord = elem.loadCoords(Convert.ToInt32(mode.drawmode));
            // Nothing is drawn, and no layer is touched, when this mode has no vertices.
            if (object.Equals(coord, null))
                return;
            csiObject cad = elem.component.getDrawObject(mode.cadView);
            //crea il layer corrispondente
            string layerName = elem.getLayerName(mode);
            // The product's layer is added to the view and made current; changeLayer returns the
            // previous layer, which is restored at the end so later drawing lands where it was.
            mode.cadView.addLayer(layerName, csiColor.foreground,0,true);
            string backLayer = mode.cadView.changeLayer(layerName);
            // Only plan mode 0 draws here, through the product's getShape2D; in other modes the
            // method just switches the layer and back.
            if (mode.drawmode == 0)//pianta
            {
                csiRifInfo rifI = null;
                // The reference point is passed only when bRif is set, so otherwise the shape is
                // drawn at its stored coordinates.
                if (bRif)
                    rifI = elem.getRif(cad);
                csiShape2D sh = elem.getShape2D(mode, rifI);
                if (!object.Equals(sh, null))
                    sh.draw(mode.cadView);
            }
            //
            // Ritorna al layer precedente
            //
            mode.cadView.changeLayer(backLayer);
        }
        #region Gestione vertici
        public static void moveVertex(csiProduct elem, csiDrawMode mode, int index, double dx, double dy)
        {
            point3D[] vertex = elem.loadCoords(Convert.ToInt32(mode.drawmode));
            if (object.Equals(vertex, null))
                return;
            // index counts from 1 and only x and y move: index 2 with dx 1 shifts coords[1].x by
            // 1.
            vertex[index - 1].x += dx;
            vertex[index - 1].y += dy;
            //aggiorno il database
            elem.saveCoords(mode.drawmode, vertex);
        }
        public static void removeVertex(csiProduct elem, int index)
        {
            // Vertex removal works on mode 0 only, and the array goes through
            // Polygon.trasform2Standard after Polygon.removeVertex before it is saved.
            point3D[] vertex = elem.loadCoords(0);
            if (object.Equals(vertex, null))
                return;
            vertex = Polygon.removeVertex(vertex, index);
            vertex = Polygon.trasform2Standard(vertex);
            //aggiorna geometria in 2d
            elem.saveCoords(0, vertex);
        }

        public virtual void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            coords = loadCoords(mode);
            if (object.Equals(coords, null))
                return;
            // x and y arrive in absolute coordinates and are made local by subtracting the
            // reference point: with rif (100,50) a click at (103,52) inserts (3,2). The array then
            // goes through Polygon.trasform2Standard, as in removeVertex.
            csiRifInfo rif = elem.getRif();
            coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
            coords = Polygon.trasform2Standard(coords);
            //aggiorna geometria in 2d
            saveCoords(mode, coords);
        }

        public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode);
            if (object.Equals(coords, null))
                return;
            // An index outside 1..Length leaves the geometry unchanged.
            if (index < 1 || index > coords.Length)
                return;
            // The new point is the vertex at index offset by dx, dy; where it lands in the array
            // is left to Polygon.insertVertex.
            double x = coords[index - 1].x + dx;
            double y = coords[index - 1].y + dy;
            coords = Polygon.insertVertex(coords, index, x, y);
            saveCoords(mode, coords);
        }
        public static void invertVertex(csiProduct elem)
        {
            elem.coords = elem.loadCoords(0);
            // Reversing swaps start and end, so chainage is then measured from the old last vertex
            // and the first and last vertex queries trade results.
            Array.Reverse(elem.coords);
            elem.saveCoords(0, elem.coords);
        }

        /// <summary>
        /// Imposta il vertice come primo in modo che il ciclo rimanga chiuso e con ordine corretto
        /// es. lista vertici era 1,2,3,4 imposto punto 3
        /// il risultato è 3,4,1,2
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="index"></param>
        public static void setFirstPointVertex(csiProduct elem,csiDrawMode mode, int index)
        {
            // Unlike most vertex edits here, this one follows the given mode. Points from index to
            // the end are copied first, then those from 1 up to index - 1, so the order wraps
            // round; index 1 keeps the order as it is.
            point3D[] vertex = elem.loadCoords(mode.drawmode);
            if (object.Equals(vertex, null))
                return;
            List<point3D> lst = new List<point3D>();
            for (int i = index; i <= vertex.Length; i++)
                lst.Add(new point3D(vertex[i - 1]));
            for (int i=1; i<index;i++)
                lst.Add(new point3D(vertex[i-1]));
            elem.saveCoords(mode.drawmode, lst.ToArray());

        }
        #endregion

        #region Proprietà e funzioni

        /// <summary>
        /// Ritorna la lunghezza complessiva della polilinea 2D
        /// NB: non considera le rotazioni
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        public static double getLunghezza(csiProduct elem)
        {
            // Measured in plan, ignoring z.
            return getLunghezza(elem, false);
        }
        public static double getLunghezza(csiProduct elem, bool b3D)
        {
            double Lun = 0;
            // A cached elem.coords is used as it is; mode 0 is loaded only when there is none, and
            // no geometry gives 0.
            if (object.Equals(elem.coords, null))
                elem.coords = elem.loadCoords(0);
            if (object.Equals(elem.coords, null))
                return Lun;
            // Sums the lengths of consecutive segments: (0,0),(3,4),(3,10) gives 5 + 6 = 11. With
            // b3D the z difference counts too, so (0,0,0),(3,4,12) gives 13. A single vertex gives
            // 0.
            for (int i = 1; i < elem.coords.Length; i++)
            {
                if (b3D)
                    Lun += Math.Sqrt(Math.Pow(elem.coords[i].y - elem.coords[i - 1].y, 2) + Math.Pow(elem.coords[i].x - elem.coords[i - 1].x,2)+ Math.Pow(elem.coords[i].z - elem.coords[i - 1].z, 2));
                else
                    Lun += Math.Sqrt(Math.Pow(elem.coords[i].y - elem.coords[i - 1].y, 2) + Math.Pow(elem.coords[i].x - elem.coords[i - 1].x, 2));
            }
            return Lun;
        }

        public static int getIndexVertex(csiProduct elem, double x, double y, double eps)
        {
            // Vertices are stored relative to the reference point, so each is made absolute before
            // comparing with x, y. The test is a square of half-side eps rather than a circle:
            // with eps 5, offsets of 4 and 4 match though the distance is about 5.66. The first
            // vertex that matches wins; 0 means none.
            csiRifInfo rif = elem.getRif();
            elem.coords = elem.loadCoords(0);
            if (object.Equals(elem.coords,null) || elem.coords.Length==0)
                return 0;
            for (int i = 1; i <= elem.coords.Length; i++)
            {
                double xabs = rif.x + elem.coords[i-1].x;
                double yabs = rif.y + elem.coords[i - 1].y;
                double dx = Math.Abs(xabs - x);
                double dy = Math.Abs(yabs - y);
                if (dx <= eps && dy <= eps)
                    return i;
            }
            return 0;
        }
        /// <summary>
        /// Trova l'indice del vertice più vicino alla coordinata
        /// NB: Le coordinate si riferiscono al sistema locale dell'oggetto
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="xlocal"></param>
        /// <param name="ylocal"></param>
        /// <returns></returns>
        public static int getNearestVertex(csiProduct elem,double xlocal,double ylocal)
        {
            // The vertex array must hold at least one point. Z is set to 0 on both sides, so only
            // plan distance counts.
            point3D[] vrt = elem.loadCoords(0);
            point3D pt = new point3D(xlocal, ylocal, 0);
            point3D pt_v = new point3D(vrt[0].x, vrt[0].y, 0);
            int i_min = 1;
            double min_d = geometry.getDist(pt, pt_v, true);
            for (int i = 2; i <= vrt.Length; i++)
            {
                pt_v = new point3D(vrt[i - 1].x, vrt[i - 1].y, 0);
                double d = geometry.getDist(pt, pt_v, true);
                // The strict less-than keeps the lower index when two vertices are equally close.
                if (d < min_d)
                {
                    min_d = d;
                    i_min = i;
                }
            }
            return i_min;
        }
        /// <summary>
        /// Trova il vertice più vicino a x,y
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="mode">Ambiente del CAD per determinare la geometria</param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="bLocal"></param>
        /// <returns></returns>
        public static int getNearestVertex(csiProduct elem,csiDrawMode mode,double x,double y,bool bLocal)
        {
            // mode and bLocal do not change the lookup; x and y are passed on as local coordinates
            // in both branches.
            if (bLocal)
                return getNearestVertex(elem, x, y);//global per funzionare sulla pianta
            else
            {
                return getNearestVertex(elem, x, y);
            }
        }
        /// <summary>
        /// Aggiunge un vertice partendo dalla progressiva prog sulla linea
        /// La funzione duplica il punto in modo da non cambiare le caratteristiche di geometria della polilinea
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="mode"></param>
        /// <param name="prog"></param>
        /// <param name="b3D"></param>
        /// <returns>0 se il vertice non trovato altrimenti restituisce l'indice (partendo da 1) dell'inserimento vertici</returns>
        public static int addVertexByProg(csiProduct elem, csiDrawMode mode, double prog, bool b3D)
        {
            List<point3D> newPt = new List<point3D>();
            int index = 0;
            bool bInsert = false;
            double dprog = 0;
            // Uses the cached elem.coords when set and loads this mode only when it is null.
            if (elem.coords == null)
                elem.coords = elem.loadCoords(mode.drawmode);
            point3D ptstart = elem.coords[0];
            newPt.Add(ptstart);
            // Walks the segments adding their lengths, with distances from geometry.getDist under
            // the flag !b3D. On the first segment whose end passes prog, a point is interpolated
            // at fraction (prog - dprog) / d of that segment, z included, and placed before the
            // segment's end.
            for (int i = 2; i <= elem.coords.Length; i++)
            {
                point3D pt = elem.coords[i - 1];
                double d = geometry.getDist(ptstart, pt,!b3D);
                if (!bInsert && dprog + d > prog)
                {
                    //nel caso in cui la progressiva indicata non coincida esattamente con il nodo della polilinea
                    //allora ricalcolo le coordinate e trovo quelle corrette in modo da inserire il nodo intermedio
                    double pp = prog - dprog;
                    // Example: (0,0),(10,0),(20,0) with prog 15: the first segment ends at 10, the
                    // second at 20 > 15, so pp is 5, the point (15,0) is inserted and index is 3,
                    // its position in the new array. A prog of exactly 10 also falls in the second
                    // segment, with pp 0, adding a second point at (10,0).
                    point3D newVt = new point3D(ptstart.x + (pt.x - ptstart.x) * pp / d, ptstart.y + (pt.y - ptstart.y) * pp / d, ptstart.z + (pt.z - ptstart.z) * pp / d);
                    newPt.Add(newVt);//aggiungo nuovo vertice
                    bInsert = true;
                    index = i;
                }
                dprog += d;
                //aggiorna precedente
                newPt.Add(pt);
                ptstart = pt;
            }
            // Exactly one extra point means an insertion happened; a prog at or beyond the total
            // length adds nothing, saves nothing and returns 0.
            if (newPt.Count == elem.coords.Length + 1)
            {
                elem.saveCoords(mode.drawmode,newPt.ToArray());
                return index;
            }
            else
                return 0;
        }
        /// <summary>
        /// <para>Restituisce la progressiva di un punto.</para>
        /// <para>In caso di insuccesso restituisce -100.</para>
        /// <para>Si basa sul punto più vicino tuttavia verifica se sia più vicina la linea precedente o successiva</para>
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="mode"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="bLocal"></param>
        /// <returns></returns>
        public static double getProgByPoint(csiProduct elem, csiDrawMode mode, double x, double y, bool bLocal)
        {
            // -100 marks failure: no product, or no nearest vertex.
            double prog = -100;
            
            if (elem == null)
                return prog;
            // The cache is reloaded for this mode when it is missing or holds fewer than two
            // points.
            if (elem.coords == null || elem.coords.Length<2)
                elem.coords = elem.loadCoords(mode.drawmode);
            int i_closer = getNearestVertex(elem, mode, x, y, bLocal);
            if (i_closer == 0)
                return prog;
            double xv = elem.coords[i_closer - 1].x;
            double yv = elem.coords[i_closer - 1].y;
            double delta = geometry.getDist(x, y, xv, yv);
            // The point is projected onto a segment next to the nearest vertex, and its chainage
            // is that vertex's chainage plus or minus the distance from the vertex to the foot of
            // the perpendicular. The first vertex can only look forward and the last only back.
            if (i_closer == 1)
            {
                retta r = new retta(elem.coords[i_closer - 1].x,elem.coords[i_closer - 1].y,elem.coords[i_closer].x,elem.coords[i_closer].y,true);
                retta r_perp = new retta(false);
                r_perp.rettaPerp(x, y, r);
                point3D pt = r_perp.interseca2(r);
                if (pt != null)
                {
                    double d = geometry.getDist(pt.x, pt.y, xv, yv);
                    prog = getProg(elem, i_closer, false) + d;
                }
            }
            else if (i_closer == getNumVertex(elem))
            {
                retta r = new retta(elem.coords[i_closer - 2].x, elem.coords[i_closer - 2].y, elem.coords[i_closer - 1].x, elem.coords[i_closer - 1].y,true);
                retta r_perp = new retta(false);
                r_perp.rettaPerp(x, y, r);
                point3D pt = r_perp.interseca2(r);
                if (pt != null)
                {
                    double d = geometry.getDist(pt.x, pt.y, xv, yv);
                    prog = getProg(elem, i_closer, false) - d;
                }
            }
            else
            {
                // An interior vertex has two candidate segments, toward the previous and the next
                // vertex, and the one whose line lies closer to the point is used.
                retta r1 = new retta(elem.coords[i_closer - 1].x, elem.coords[i_closer - 1].y, elem.coords[i_closer - 2].x, elem.coords[i_closer - 2].y, true);
                retta r2 = new retta(elem.coords[i_closer - 1].x, elem.coords[i_closer - 1].y, elem.coords[i_closer].x, elem.coords[i_closer].y,true);
                double d1 = r1.getDistPunto(x, y);
                double d2 = r2.getDistPunto(x, y);
                // Example: (0,0),(10,0),(10,10) and point (11,4): vertex 2 is nearest; its line
                // toward vertex 1 is 4 away and toward vertex 3 is 1 away, so the foot (10,4) on
                // the next segment is 4 from the vertex and the result is 10 + 4 = 14.
                if (Math.Abs(d2) < Math.Abs(d1))//punto appartiene alla retta successiva (mi avvicino alla linea che parte dal vertice successivo)
                {
                    retta r4 = new retta(false);
                    r4.rettaPerp(x, y, r2);
                    point3D pt = r4.interseca2(r2);
                    if (pt != null)
                    {
                        double d = geometry.getDist(pt.x, pt.y, xv, yv);
                        prog = getProg(elem, i_closer, false) + d;
                    }
                }
                else//se d2>d1 allora mi avvicino al vertice precedente di conseguenza la progessiva è minore
                {
                    retta r3 = new retta(false);
                    r3.rettaPerp(x, y, r1);
                    point3D pt = r3.interseca2(r1);
                    if (pt != null)
                    {
                        double d = geometry.getDist(pt.x, pt.y, xv, yv);
                        prog = getProg(elem, i_closer, false) - d;
                    }
                }
            }
            // getProg rounds vertex chainages to two decimals, so the result carries that
            // rounding.
            return prog;

        }
        /// <summary>
        /// Divide la geometria della linea nel vertice i
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static csiProduct splitByVertex(csiProduct elem, csiDrawMode mode, int i)
        {
            // The copy is reset to defaults and then takes the original's data, gets vertices i..n
            // and is registered in the component before the original is cut down to 1..i. Vertex i
            // ends up in both, so the pieces meet: with five vertices and i = 3 the new piece
            // holds 3,4,5 and the original 1,2,3.
            csiProduct newLine = (csiProduct)elem.clone();
            if (!object.Equals(newLine, null))
            {
                newLine.setDefault();
                newLine.copyFrom(elem);
                elem.coords = elem.loadCoords(mode.drawmode);
                //costruisce la nuova linea con vertici nuovi
                List<point3D> newPt = new List<point3D>();
                for (int j = i; j <= elem.coords.Length; j++)
                {
                    newPt.Add(new point3D(elem.coords[j - 1]));
                }
                newLine.saveCoords(mode.drawmode, newPt.ToArray());
                elem.component.addNewObject(newLine);
                //Elimina i vertici duplicati
                newPt.Clear();
                for (int j = 1; j <= i; j++)
                {
                    newPt.Add(new point3D(elem.coords[j - 1]));
                }
                elem.saveCoords(mode.drawmode, newPt.ToArray());
                return newLine;
            }
            return null;

        }
        /// <summary>
        /// Divide una polilinea nel punto specificato
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="prog"></param>
        /// <param name="PREC"></param>
        /// <returns></returns>
        public static csiProduct splitByProg(csiProduct elem, csiDrawMode mode, double prog, double PREC)
        {
            // Positions within PREC of either end are rejected, so no piece shorter than PREC is
            // cut off at an end.
            if (prog < PREC || prog > elem.getLunghezza(mode.drawmode)-PREC)
                return null;
            // A vertex within PREC of prog, counted with 3D lengths on the cached elem.coords,
            // becomes the split point as it is: with vertices at 0, 10 and 20 and PREC 1, a prog
            // of 10.4 splits at vertex 2, not at 10.4.
            int iVertex = getVertexByProg(elem,prog,true, PREC);
            //aggiornata il 22/08/2019
            //se non ho trovato nessun vertice è perche il cilindro non ha un vertice in corrispondenza della progressiva prog
            //devo dunque aggiungere un vertice e procedere in questo caso la nuova funzione modificata (non aggiunge vertici ridondanti)
            //restituisce come vertice di spezzatura il punto con i-1 dove i è il punto di aggiunta
            if (iVertex == 0)
            {
                // Otherwise a vertex is inserted at prog and the line is split there: for prog 15
                // on the same line, addVertexByProg returns 3, iVertex becomes 4 and the split
                // uses 3, giving pieces 0 to 15 and 15 to 20. A return of 0 gives iVertex 1 and a
                // null product. recalcQuote runs between the insertion and the split.
                iVertex = addVertexByProg(elem, mode, prog, true) + 1;
                if (iVertex > 1)//la funzione precedente ritorna l'indice del punto aggiunto - 1 quindi incrementiamo di 1
                {
                    elem.recalcQuote();
                    return splitByVertex(elem, mode, iVertex - 1);
                }
                else//se restituisce zero allora il nodo non è stato aggiunto ritorno nullo
                    return null;                
            }
            return splitByVertex(elem,mode, iVertex);
        }
        /// <summary>
        /// Verifica se il punto di coordinate x,y appartenga al primo vertice e ne ritorna il risultato
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool isStartVertex(csiProduct elem,double x, double y)
        {
            // The start point matches when both x and y lie within 0.01 of it; the check uses the
            // mode 0 vertices with no reference point added.
            double eps = 0.01;
            elem.coords = elem.loadCoords(0);
            if (object.Equals(elem.coords, null) || elem.coords.Length==0)
                return false;
            if (Math.Abs(elem.coords[0].x - x) > eps || Math.Abs(elem.coords[0].y - y) > eps)
                return false;
            return true;
        }
        /// <summary>
        /// Verifica se il punto di coordinate x,y appartenga all'ultimo vertice e ne ritorna il risultato
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool isEndVertex(csiProduct elem, double x, double y)
        {
            double eps = 0.01;
            elem.coords = elem.loadCoords(0);
            if (object.Equals(elem.coords, null) || elem.coords.Length == 0)
                return false;
            // Same test as isStartVertex, applied to the last vertex.
            if (Math.Abs(elem.coords[elem.coords.Length-1].x - x) > eps || Math.Abs(elem.coords[elem.coords.Length - 1].y - y) > eps)
                return false;
            return true;
        }

        /// <summary>
        /// Restituisce la rotazione attorno ad z del vertice i.
        /// Se il parametro pos=0
        /// </summary>
        /// <param name="i"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static double getRotZVertex(csiProduct elem, int i, int pos)
        {
            // rotzP is the heading of the segment entering vertex i and rotzS that of the segment
            // leaving it, in degrees from atan2.
            double rotzP = 0;
            double rotzS = 0;
            if (object.Equals(elem.coords, null))
                elem.coords = elem.loadCoords(0);
            // At the first vertex there is no incoming segment and at the last no outgoing one, so
            // the matching heading stays 0.
            if (i > 1 && elem.coords.Length >= i)
                rotzP = Math.Atan2(elem.coords[i - 1].y - elem.coords[i - 2].y, elem.coords[i - 1].x - elem.coords[i - 2].x) * 180 / Math.PI;
            if (i < elem.coords.Length)
                rotzS = Math.Atan2(elem.coords[i].y - elem.coords[i - 1].y, elem.coords[i].x - elem.coords[i - 1].x) * 180 / Math.PI;
            // pos 0 returns the incoming heading, or the outgoing one when the incoming is 0; 1
            // and 2 return each side; 3 returns the change of direction; any other value returns
            // 0. With (0,0),(10,0),(10,10) and i = 2, rotzP is 0 and rotzS 90, so pos 0 and pos 3
            // both give 90. The difference is not wrapped: 170 in and -170 out give -340.
            if (pos == 0)
            {
                if (rotzP != 0)
                    return rotzP;
                else if (rotzS != 0)
                    return rotzS;
                return 0;
            }
            else if (pos == 1)
                return rotzP;
            else if (pos == 2)
                return rotzS;
            else if (pos == 3)
                return rotzS - rotzP;
            else
                return 0;
        }
        /// <summary>
        /// Uses the cached array, loading mode 0 only when none is held, and returns null when
        /// there is no geometry.
        /// </summary>
        public static point3D getFirstVertex(csiProduct elem)
        {
            if (object.Equals(elem.coords, null))
                elem.coords = elem.loadCoords(0);
            if (object.Equals(elem.coords, null))
                return null;
            return elem.coords[0];
        }
        /// <summary>
        /// Same loading rule as getFirstVertex, returning the final element.
        /// </summary>
        public static point3D getLastVertex(csiProduct elem)
        {
            if (object.Equals(elem.coords, null))
                elem.coords = elem.loadCoords(0);
            if (object.Equals(elem.coords, null))
                return null;
            return elem.coords[elem.coords.Length-1];
        }
        /// <summary>
        /// Reads mode 0 fresh on every call without touching elem.coords, and takes a 1-based
        /// index.
        /// </summary>
        public static point3D getVertex(csiProduct elem, int i)
        {
            point3D[] pts = elem.loadCoords(0);
            if (object.Equals(pts, null))
                return null;
            return pts[i - 1];
        }
        /// <summary>
        /// A cached array is counted as it is; no geometry gives 0.
        /// </summary>
        public static int getNumVertex(csiProduct elem)
        {
            if (object.Equals(elem.coords, null))
                elem.coords = elem.loadCoords(0);
            if (object.Equals(elem.coords, null))
                return 0;
            return elem.coords.Length;
        }

        #endregion

        #region Funzioni particolari

        public static void expandVertex(csiProduct elem)
        {
            // Densifying puts the midpoint of each segment, z included, between its two vertices,
            // so n vertices become 2n - 1: (0,0,0),(4,2,6) become (0,0,0),(2,1,3),(4,2,6). The
            // last vertex is added on its own.
            List<point3D> lst = new List<point3D>();
            elem.coords = elem.loadCoords(0);
            int ic_prec = elem.coords.Length;
            for (int i = 1; i <= elem.coords.Length; i++)
            {
                if (i < elem.coords.Length)
                {
                    point3D pt1 = elem.coords[i - 1];
                    point3D pt2 = elem.coords[i];
                    point3D pt = new point3D((pt1.x + pt2.x) / 2, (pt1.y + pt2.y) / 2, (pt1.z + pt2.z) / 2);
                    lst.Add(pt1);
                    lst.Add(pt);
                }
                else
                    lst.Add(elem.coords[i - 1]);
            }
            // Saved to mode 0, the same mode the vertices came from.
            elem.saveCoords(0, lst.ToArray());
        }

        /// <summary>
        /// Restituisce la lunghezza in linea del vertice
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static double getProg(csiProduct elem,int v, bool b3D)
        {
            // Chainage of vertex v: segment lengths summed from the start up to v, rounded to two
            // decimals. With (0,0),(3,4),(3,10), v 1 gives 0, v 2 gives 5 and v 3 gives 11; a v
            // past the end gives the full length.
            double L = 0;
            if (object.Equals(elem.coords, null))
                elem.coords = elem.loadCoords(0);
            for (int i = 1; i <= elem.coords.Length; i++)
            {
                if (i > 1)
                   L +=geometry.getDist(elem.coords[i-1], elem.coords[i - 2],!b3D);
                if (i == v)
                {
                    break;
                }
            }
            return Math.Round(L, 2);
        }

        public static int getVertexByProg(csiProduct elem,double prog,bool b3D,double PREC)
        {
            double L = 0;
            // Relies on elem.coords already being loaded. Returns the first vertex whose chainage
            // is within PREC of prog: with chainages 0, 5 and 11, prog 5.4 and PREC 1 give 2.
            for (int i = 1; i <= elem.coords.Length; i++)
            {
                if (i > 1)
                    L += geometry.getDist(elem.coords[i - 1], elem.coords[i - 2], !b3D);
                //scambiato l'ordine di confronto in modo che la funzione possa restituire 0 per indicare che il vertice non è stato trovato!
                if (Math.Abs(prog - L) <= PREC)
                    return i;
            }
            return 0;
        }
        public static int getPreviousVertexByProg(csiProduct elem, double prog, bool b3D)
        {
            int rt = 0;
            double L = 0;
            // Returns the vertex that starts the segment holding prog, one less than the first
            // vertex whose chainage exceeds it. With chainages 0, 5 and 11, prog 7 and prog 5 both
            // give 2; a negative prog or one at or past the total length gives 0.
            for (int i = 1; i <= elem.coords.Length; i++)
            {
                if (i > 1)
                    L += geometry.getDist(elem.coords[i - 1], elem.coords[i - 2], !b3D);
                if (prog < L)
                {
                    return i - 1;
                }
            }
            return rt;
        }
        public static retta getTangenteByProg(csiProduct elem,double prog, bool b3D)
        {

            double prg_start = 0;
            // The walk starts on the first segment, so at least two vertices are needed. Both ends
            // of a range count, so a prog landing on an interior vertex returns the earlier
            // segment; a prog past the total length gives null.
            double prg_end = geometry.getDist(elem.coords[0], elem.coords[1],!b3D);
            for (int i = 2; i <= elem.coords.Length; i++)
            {
                if (prog >= prg_start && prog <= prg_end)
                {
                    return new retta(elem.coords[i-2],elem.coords[i-1],!b3D);
                }
                if (i == elem.coords.Length)
                {
                    break;
                }
                prg_start = prg_end;
                prg_end += geometry.getDist(elem.coords[i - 1],elem.coords[i],!b3D);
            }
            return null;
        }
        public static point3D getPointByProg(csiProduct elem,double prog,bool b3D)
        {
            double prog_def = 0;
            if (object.Equals(elem.coords, null))
                elem.coords = elem.loadCoords(0);
            // Finds the first vertex whose chainage exceeds prog and steps from the previous
            // vertex along that segment's plan direction by the remaining distance. Z is copied
            // from the previous vertex rather than interpolated; getZByProg gives an interpolated
            // height.
            for (int i = 1; i <= elem.coords.Length; i++)
            {
                if (i > 1)
                    prog_def += geometry.getDist(elem.coords[i-1],elem.coords[i-2],!b3D);
                if (prog_def - prog > 0)
                {
                    double ro = prog - getProg(elem, i - 1, b3D);
                    point3D pt = new point3D(0, 0);
                    // Example: (0,0,0),(10,0,2),(10,10,4) and prog 14: vertex 3 is the first past
                    // 14, ro = 14 - 10 = 4 and the heading is 90 degrees, so the point is
                    // (10,4,2).
                    double rot3d = Math.Atan2(elem.coords[i-1].y - elem.coords[i-2].y, elem.coords[i-1].x - elem.coords[i-2].x);
                    pt.x = elem.coords[i-2].x + ro * Math.Cos(rot3d);
                    pt.y = elem.coords[i-2].y + ro * Math.Sin(rot3d);
                    pt.z = elem.coords[i-2].z;
                    return pt;
                }
            }
            // A prog at or past the total length returns a copy of the last vertex.
            return new point3D(elem.coords[elem.coords.Length - 1].x, elem.coords[elem.coords.Length - 1].y, elem.coords[elem.coords.Length - 1].z);
        }

        public static double getZByProg(csiProduct elem, double prog, bool b3D)
        {
            double Z = 0;
            // The vertex count and the segment search run on the cached array; the reload that
            // follows comes after both.
            int nVertici = getNumVertex(elem);
            int iPrecedente = getPreviousVertexByProg(elem, prog, b3D);
            int iUltimo = 0;
            // A previous index of 0, for a prog before the start or at or past the end, leaves the
            // height at 0.
            if (iPrecedente != 0)
            {
                
                elem.coords = elem.loadCoords(0);
                if (iPrecedente == nVertici)
                {
                    iUltimo = iPrecedente;
                    iPrecedente = iUltimo - 1;
                }
                else
                    iUltimo = iPrecedente + 1;
                // The height is interpolated linearly along the segment: from z 0 to z 5 over a
                // length of 10, a prog 4 past the previous vertex gives 2. If the previous index
                // is the last vertex, the last segment is used instead.
                double lun = geometry.calcDist(elem.coords[iPrecedente - 1], elem.coords[iUltimo - 1]);
                double deltaZ = elem.coords[iUltimo - 1].z - elem.coords[iPrecedente - 1].z;
                double p_pr = getProg(elem, iPrecedente, b3D);
                double prog_i = prog - p_pr;
                if (prog_i >= 0)
                    Z = elem.coords[iPrecedente - 1].z + (deltaZ / lun) * prog_i;
            }
            return Z;
        }

        #endregion

        /// <summary>
        /// Replaces the geometry for the mode with exactly two copies of pt1 and pt2; obj is not
        /// read.
        /// </summary>
        public void setLine(csiDrawMode mode, csiObject obj,point3D pt1, point3D pt2)
        {
            coords = new point3D[2];
            coords[0] = new point3D(pt1);
            coords[1] = new point3D(pt2);
            saveCoords(mode,coords);
        }

        /// <summary>
        /// Empty override, so a base point change leaves the vertices where they are.
        /// </summary>
        public override void changePuntoBase(point3D pto)
        {

        }

        /// <summary>
        /// Reports an empty string for every operation; derived classes may override it.
        /// </summary>
        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            return "";
        }
        /// <summary>
        /// Restituisce l'indice-> vertice della polilinea più vicino ai punti inseriti dall'utente
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static string getLabelCoordsExtra(csiProduct elem,csiDrawMode mode, double x,double y)
        {
            // Uses a tolerance of 5 on each axis in absolute coordinates and returns the 1-based
            // index as text, or an empty string when no vertex is close enough.
            int i = getIndexVertex(elem, x, y, 5);
            if (i > 0)
                return Convert.ToString(i);
            return "";
        }

        /// <summary>
        /// 0 - Lunghezza
        /// 1 - Rotazione iniziale
        /// 2-  Rotazione finale
        /// 3 - RotZ se esiste altrimenti è nullo
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public static double[] calcGeometry(point3D[] points)
        {
            // Only x and y are handed to geometry.calcGeometriaPolilinea, so z is dropped; a null
            // array gives null.
            if (object.Equals(points, null))
                return null;
            double[] pointsX = new double[points.Length];
            double[] pointsY = new double[points.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                pointsX[i - 1] = points[i - 1].x;
                pointsY[i - 1] = points[i - 1].y;
            }
            return geometry.calcGeometriaPolilinea(pointsX, pointsY);
        }
        /// <summary>
        /// Ritorna la lista delle linee che convergono verso il punto pt ignorando l'elemento di nome "excludeName"
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="pt"></param>
        /// <param name="prec"></param>
        /// <param name="excludeName"></param>
        /// <returns></returns>
        public static string[] getConvergentElements(csiObject[] elements,point3D pt, double prec, string excludeName)
        {
            List<string> lst = new List<string>();
            if (!object.Equals(elements,null))
            {
                for (int i = 1; i <= elements.Length; i++)
                {
                    // Each element is cast to csiProduct, so any other type throws
                    // InvalidCastException. Exclusion compares Nome, while the label uses getName.
                    csiProduct line = (csiProduct)elements[i - 1];
                    if (line.Nome.Equals(excludeName))
                        continue;
                    line.coords = line.loadCoords(0);
                    // A line whose first vertex is within prec of pt is tagged "I." and one whose
                    // last vertex is, "E."; the start is checked first, so a line meeting pt at
                    // both ends is listed once, as "I.". Vertices are read from mode 0.
                    if (line.coords[0].Equal2D(pt, prec))
                        lst.Add("I." + line.getName());
                    else if (line.coords[line.coords.Length-1].Equal2D(pt, prec))
                        lst.Add("E." + line.getName());
                }
            }
            return lst.ToArray();
        }
        public virtual double[] getBounds(csiDrawMode mode)
        {
            // The result is {minX, minY, maxX, maxY}, started from ±1e10 so any real point
            // replaces them: (1,5),(4,2) give {1,2,4,5}. With no points the start values come back
            // unchanged.
            double[] ret = new double[] { 1e10,1e10,-1e10,-1e10};
            coords = loadCoords(mode);

            foreach (point3D pt in coords)
            {
                if (pt.x < ret[0])
                    ret[0] = pt.x;
                if (pt.x > ret[2])
                    ret[2] = pt.x;
                if (pt.y < ret[1])
                    ret[1] = pt.y;
                if (pt.y > ret[3])
                    ret[3] = pt.y;
            }
            return ret;
        }
        /// <summary>
        /// Both base point hooks are empty, so no vertex moves when they are called.
        /// </summary>
        public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt,point3D toPt)
        {

        }
        public virtual void OnChangeBasePoint()
        {

        }
    } 
}
