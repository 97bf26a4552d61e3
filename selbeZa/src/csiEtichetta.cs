/*
 * Places a text label tied to another product object through Link and to one drawing view through
 * LinkView, then draws it as a leader with an arrow or as text aligned along a line. add works out
 * an anchor from the target's geometry type and stores two points: the anchor, and the anchor
 * shifted by the style's offsets. The Genera command uses the object named by _DefaultLink to pick
 * an object type, then adds labels in the static cadView for each object of that type that has
 * none yet. Each time getShape2D runs, it rebuilds Descrizione by parsing the style's template
 * against the linked object. Every polyline vertex operation throws NotSupportedException.
 */
using System;
using selbeZa;

namespace selbeZa
{
    public class csiEtichetta : csiProduct, ICsiPolyline, ICsiObject
    {
        /// <summary>
        /// setDefault copies _DefaultLink into Link, and ExecuteAction uses it to choose which
        /// object type Genera labels.
        /// </summary>
        public static string _DefaultLink = "";
        public static string _DefaultLinkView = "";
        /// <summary>
        /// generate searches for objects only while this view is set; when it is null, Genera
        /// creates nothing.
        /// </summary>
        public static IEdsCADView cadView = null;
        /// <summary>
        /// Does not call init; add uses this constructor.
        /// </summary>
        public csiEtichetta(csiComponent component) : base(component)
        {
        }
        public csiEtichetta(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public override void setDefault()
        {
            base.setDefault();
            Link = _DefaultLink;
            // New labels start with an arrow size of 5; add then overwrites it with its dimFreccia
            // argument.
            setVar("DimFreccia", 5);

        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "Etichetta";
        }
        public override string objectListName()
        {
            return "Etichette";
        }
        public override int csiType()
        {
            return 260;
        }
        public override int getIcon(int mode)
        {
            return 1062;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override string[] getHideProperties()
        {
            System.Collections.Generic.List<string> lista = new System.Collections.Generic.List<string>(base.getHideProperties());
            lista.AddRange(new string[] { "Nome", "Tipologia", "XLog", "YLog", "ZLog" });
            return lista.ToArray();
        }
        public override bool canNew()
        {
            // Returns false; labels are created through add, which the Genera command calls.
            return false;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            return Descrizione;
        }
        public override string getLayerName(csiDrawMode mode)
        {
            // Mettre il nome diverso perche' potrebbe dare problemi poiche' e' collegato ad un layer particolare
            csiProduct obj = getElemento();
            // With a linked object, the target's type name is included, e.g. prefix +
            // "EpanetValve.Etichetta." + view mode name, so labels of different target types land
            // on differently named layers.
            if (obj != null)
                return component.getPrefixLayer() + obj.objectName() + "." + objectName() + "." + mode.viewmodeName;
            else
                return component.getPrefixLayer() + objectName() + "." + mode.viewmodeName;
        }
        public csiProduct getElemento()
        {
            csiProduct obj = null;
            // A null or empty Link gives null. Any exception from the lookup or from the cast to
            // csiProduct is swallowed and also gives null, so every caller must handle null.
            if (Link != null && (!Link.Equals("")))
            {
                try
                {
                    obj = (csiProduct)csiObjectLink.getCsiObject(component, Link);
                }
                catch
                {
                }
            }
            return obj;
        }
        public override string[] getStili()
        {
            return component.fillStringList(csiProduct._ListofStili, 259, "Nome", "Elemento", TipoElemento, true);
        }
        public int getDrawMode()
        {
            // LinkView starts with the draw mode number, optionally followed by a dot and more
            // text: "4.x" gives 4 and "0" gives 0. An empty or non-numeric prefix makes
            // Convert.ToInt16 throw FormatException.
            int ix = LinkView.IndexOf('.');
            if (ix == -1)
                return Convert.ToInt16(LinkView);
            else
                return Convert.ToInt16(LinkView.Substring(0, ix));
        }
        public static csiEtichetta add(csiComponent component, csiProduct elem, csiStileEtichetta stile, string LinkView, double dimFreccia, double dimText)
        {
            csiEtichetta obj = new csiEtichetta(component);
            obj.createDataRow();
            obj.setDefault();
            // Style and the first Descrizione come from the style; getShape2D later replaces
            // Descrizione with the parsed template.
            obj.setVar("Stile", stile.Nome);
            obj.Descrizione = stile.Descrizione;
            obj.Link = elem.getLink();   // elemento al quale si attacca l'etichetta
            obj.setVar("LinkView", LinkView);  // Vista nella quale si attacca l'etichetta
            // LinkView must be stored before this call, because getDrawMode parses it.
            int drawmode = obj.getDrawMode();

            obj.setVar("TipoElemento", elem.objectName());
            obj.setVar("Posizione", elem.getLinkName());
            // The label's own X, Y and Z copy the target's position in the same draw mode.
            obj.setX(drawmode, elem.getX(drawmode));
            obj.setY(drawmode, elem.getY(drawmode));
            obj.setZ(drawmode, elem.getZ(drawmode));

            obj.setVar("DimFreccia", dimFreccia);
            obj.setVar("ScalaTesto", dimText);

            // Calcolo la posizione dell'etichetta
            point3D coord = new point3D();
            string type = csiObject.getGraphType(Convert.ToInt16(drawmode));
            // Point targets use their X and Y, line targets use elements 1 and 2 of calcGeometry's
            // result, and area targets use getBaricentro. Any other geometry kind leaves coord at
            // a default-constructed point3D.
            if (elem.getGeometryType(type).Equals("puntuale"))
            {
                coord.x = elem.getX(drawmode);
                coord.y = elem.getY(drawmode);
            }
            else if (elem.getGeometryType(type).Equals("lineare"))
            {
                double[] geom = csiRappresentazioneMultiLinea.calcGeometry(elem.loadCoords(drawmode));
                coord.x = geom[1];
                coord.y = geom[2];
            }
            else if (elem.getGeometryType(type).Equals("areale"))
                coord = csiRappresentazioneArea.getBaricentro(elem.loadCoords(drawmode));
            // Anchor (10, 20) with style offsets DistanzaX 2 and DistanzaY 3 stores the points
            // (10, 20) and (12, 23).
            point3D[] coords = { new point3D(coord.x, coord.y), new point3D(coord.x + stile.DistanzaX, coord.y + stile.DistanzaY) };

            obj.saveCoords(drawmode, coords);
            component.addNewObject(obj);
            return obj;
        }
        /// <summary>
        /// Empty, so a move request leaves the stored coordinates unchanged.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {

        }
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            // Each input point is stored relative to getRif: X 15 with rif.x 5 stores 10. Without
            // Z, every point gets z 0. Y, and Z when given, must hold at least as many values as
            // X. Returns true in both branches, and req and index are not used.
            csiRifInfo rif = getRif();
            coords = new point3D[X.Length];
            if (!object.Equals(Z, null))
            {
                for (int i = 1; i <= X.Length; ++i)
                {
                    coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, Z[i - 1] - rif.z);
                }
                saveCoords(mode.drawmode, coords);
            }
            else
            {
                for (int i = 1; i <= X.Length; ++i)
                {
                    coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0);
                }
                saveCoords(mode.drawmode, coords);
            }
            return true;
        }
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            System.Collections.Generic.Dictionary<string, csiActionCommand> dic = base.getCommands();
            if (object.Equals(dic, null))
                dic = new System.Collections.Generic.Dictionary<string, csiActionCommand>();

            csiActionCommand action = new csiActionCommand(component, this);
            // The command number comes one after the base commands. ExecuteAction maps the action
            // number back to this title through getCommandKey.
            action.cmd = dic.Count + 1;
            action.bSend2obj = true;
            action.icon = 1056;
            action.title = "Genera";
            action.bDataListView = true;
            action.bDataTreeView = false;
            action.bListAction = true;
            action.bNoObjAction = true;
            dic.Add(action.title, action);
            return dic;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(this.getCommands(), action);
            if (key.Equals("Genera"))
            {
                // The object named by _DefaultLink, not this label, sets the type to label. If no
                // such object is found, nothing is generated, yet true is still returned.
                csiObject obj = csiObjectLink.getCsiObject(component, _DefaultLink);
                if (obj != null)
                {
                    string[] list = null;
                    list = component.fillStringList(list, 259, "Nome", "Elemento", obj.objectName(), false);
                    // The user picks one of the styles for that type, with the first one
                    // preselected. An empty answer generates nothing, and when no styles exist a
                    // message is shown instead.
                    if (list.Length > 0)
                    {
                        string stile = csiActionCommand.getInputList(component, this, "Seleziona Stile", list, list[0], 300);
                        if (!stile.Equals(""))
                            generate(obj.csiType(), component.getStileEtichetta(stile));
                    }
                    else
                        csiActionCommand.ShowMessage(component, this, "Non esistono stili etichetta per i " + obj.objectListName());
                }
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 in mode 0 gets the Descrizione and Posizione columns; any other
            // command is returned unchanged.
            if (ac.cmd == 1) //comando aggiungi
            {
                if (ac.mode == 0) // Open dialog
                {
                    ac.columns = "Descrizione;Posizione";
                }
            }
            return ac;
        }
        private void generate(int ot_type, csiStileEtichetta stile)
        {
            if (cadView != null)    // cerco gli elementi solo all'interno della vista corrente
            {
                csiDrawMode mode = cadView.getCsiDrawMode();
                csiObject[] objs = component.getObjects(ot_type);
                if (objs != null)
                {
                    foreach (csiObject obj in objs)
                    {
                        // Single quotes are doubled so the link and view text can sit inside the
                        // quoted filter. An object that already has a label with the same Link and
                        // LinkView is skipped, so running Genera again adds no duplicates.
                        string linkFilter = (obj.getLink() ?? "").Replace("'", "''");
                        string viewFilter = (mode.getLinkView() ?? "").Replace("'", "''");
                        csiObject label = component.getObjectF(260, "Link='" + linkFilter + "' AND LinkView='" + viewFilter + "'");
                        if (label == null)
                        {
                            // The cast throws if an object of that type is not a csiProduct. New
                            // labels get an arrow size of 0.1 and the style's text scale, and each
                            // one is redrawn right away.
                            csiEtichetta etichetta = add(component, (csiProduct)obj, stile, mode.getLinkView(), 0.1, stile.ScalaTesto);
                            etichetta.redraw();
                        }
                    }
                }
            }
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // Descrizione is cleared first, so it stays empty when the style is missing or when
            // the method returns early for missing coords or a broken link.
            Descrizione = "";
            csiShape2D shape = new csiShape2D();
            csiStileEtichetta stile = component.getStileEtichetta(Stile);
            csiColor colore = csiColor.foreground;

            coords = loadCoords(mode.drawmode);
            if (coords == null)
                return null;
            if (stile != null)
            {
                colore = stile.Colore;
            }
            string localLayer = getLayerName(mode);
            csiProduct parent = getElemento();
            if (parent == null)
                return null;

            // The style's Descrizione is a template parsed against the linked object, and the
            // result is stored in this label's Descrizione.
            csiParser parser = new csiParser(parent);
            if (stile != null)
                Descrizione = parser.parse_text(stile.Descrizione);

            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), ID);
            // Puntuale styles draw a leader from the stored points with DimFreccia and ScalaTesto.
            // Lineare styles ignore the stored points and use the parent's line. Any other or
            // missing style returns a shape holding only the tooltip and link.
            if (stile != null && stile.Tipo.Equals("Puntuale"))
            {
                csiShape2D.leader2D leader = shape.addLeader(point2D.getList2D(coords, 1, 1), Descrizione, DimFreccia, ScalaTesto);
                leader.color = colore;
            }
            else if (stile != null && stile.Tipo.Equals("Lineare"))
            {
                parent.coords = parent.loadCoords(mode.drawmode);
                double[] geom = csiRappresentazioneMultiLinea.calcGeometry(parent.coords);
                if (geom != null)
                {
                    // Element 3 is used as an angle in degrees and is kept within -90 to 90 by
                    // turning it half a circle: 120 becomes -60 and -135 becomes 45.
                    if (Math.Abs(geom[3]) > 90)
                    {
                        if (geom[3] > 0)
                            geom[3] -= 180;
                        else
                            geom[3] += 180;
                    }

                    // The text sits DistanzaX along that angle from geom[1], geom[2]; DistanzaY is
                    // not used here. With angle 0 and DistanzaX 2, the text starts 2 units to the
                    // right.
                    csiShape2D.text2D testo = shape.addText(geom[1] + stile.DistanzaX * Math.Cos(geom[3] * Math.PI / 180), geom[2] + stile.DistanzaX * Math.Sin(geom[3] * Math.PI / 180), Descrizione, ScalaTesto, geom[3], "");
                }
            }
            return shape;
        }
        public override void draw(csiDrawMode mode)
        {   // La vista di mode deve coincidere con quella salvata per l'etichetta
            if (!mode.getLinkView().Equals(LinkView))
                return;
            csiObject parent = component.getDrawObject(mode.cadView);
            string localLayer = getLayerName(mode);
            mode.cadView.addLayer(localLayer, csiColor.foreground, 0, true);
            // The earlier layer is saved here and restored at the end, so later drawing does not
            // stay on this label's layer.
            string oldLayer = mode.cadView.changeLayer(localLayer);
            // Only draw modes 0 and 4 build and draw a shape. For any other mode the layer is only
            // added, switched to and switched back.
            if (mode.drawmode == 0 || mode.drawmode == 4)
            {
                csiRifInfo rif = getRif(parent);
                csiShape2D shape = getShape2D(mode, rif);
                if (!object.Equals(shape, null))
                    shape.draw(mode.cadView);
            }
            mode.cadView.changeLayer(oldLayer);
        }

        #region IpolyLine

        // Vertici
        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
            // This and every other vertex operation of the polyline interface throws, so callers
            // must not edit a label through ICsiPolyline.
            throw new NotSupportedException();
        }

        public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            throw new NotSupportedException();
        }

        public void removeVertex(int index)
        {
            throw new NotSupportedException();
        }

        public point3D getVertex(int index)
        {
            throw new NotSupportedException();
        }

        public void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            throw new NotSupportedException();
        }

        public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            throw new NotSupportedException();
        }

        public void invertVertex()
        {
            throw new NotSupportedException();
        }

        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            throw new NotSupportedException();
        }

        public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            throw new NotSupportedException();
        }

        public double getLunghezza(bool b3D)
        {
            throw new NotSupportedException();
        }

        public double getProg(int v, bool b3D)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Properties
        [System.ComponentModel.Browsable(false)]
        public string LinkView
        {
            // Read-only here; add writes it through setVar when the label is created.
            get { return getVarS("LinkView"); }
        }
        [System.ComponentModel.DisplayName("Scala testo")]
        [System.ComponentModel.Description("Scala testo 0=default")]
        [System.ComponentModel.Category("A) Generale")]
        public double ScalaTesto
        {
            get { return getVarD("ScalaTesto"); }
            // Setting ScalaTesto, and likewise DimFreccia, redraws the label at once.
            set
            {
                setVar("ScalaTesto", value);
                redraw();
            }
        }
        [System.ComponentModel.DisplayName("Dimensioni freccia")]
        [System.ComponentModel.Description("Dimensioni freccia 0=nessuna freccia")]
        [System.ComponentModel.Category("A) Generale")]
        public double DimFreccia
        {
            get { return getVarD("DimFreccia"); }
            set
            {
                setVar("DimFreccia", value);
                redraw();
            }
        }
        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [System.ComponentModel.Description("Posizione")]
        [System.ComponentModel.Category("A) Generale")]
        public string Posizione
        {
            get
            {
                // Each read refreshes the stored value with the linked object's link name, or "-"
                // when the link resolves to nothing, and returns what setVarS returns.
                csiProduct obj = getElemento();
                if (obj != null)
                    return setVarS("Posizione", obj.getLinkName());
                else
                    return setVarS("Posizione", "-");
            }
        }
        #endregion
    }
}
