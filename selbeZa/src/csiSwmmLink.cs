/*
 * Represents a link drawn as a polyline whose first and last points come from the inlet and outlet
 * nodes found by name, while only the vertices between them are stored, as semicolon-separated
 * x;y;z text in the Coordinate variable. loadCoords rebuilds the point array by multiplying stored
 * values and node positions by 100, and saveCoords writes back every point except the two ends,
 * divided by 100. The public coords field caches the last array loaded or saved, and the editing,
 * length and vertex methods either reuse it or reload it before changing and resaving. init must
 * run before getRif and the methods that call it, because it caches the map object those use and
 * fills the shared style list.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// INP.conduits
    /// </summary>
    public class csiSwmmLink : csiObject, ICsiPolyline
    {
        public const string catGeneral = "A) General";
        /// <summary>
        /// Cache of the last point array loaded or saved, in drawing units (stored values times
        /// 100). It stays null until a method loads it, and the editing methods reload it before
        /// changing it.
        /// </summary>
        public point3D[] coords;
        /// <summary>
        /// Style names shared by every link instance. Each init refills the list, and both Stile
        /// and objStringConverter read it. While it is null, Stile reads as "(non assegnato)".
        /// </summary>
        public static string[] _ListofStili = null;

        //variabili cache
        private csiTerritorio map = null;
      
        //new object
        public csiSwmmLink(csiComponent component) : base(component)
        {
           
        }
        /// <summary>
        /// This constructor always calls init. An object built with the single-argument constructor
        /// has no cached map until init is called.
        /// </summary>
        public csiSwmmLink(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiSwmmLink(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Gives the link a name generated by getNextName for this type and a stored Length of 100.
        /// Length is a plain stored value and is not derived from the vertices.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Name = component.getNextName(csiType(), "Name", "");
            Length = 100;
        }
        public override void init()
        {
            base.init();
            // getRif and its overload read this cached map, so it must be set before either is
            // called.
            map = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE, 1);
            // The list is static, so every init of any link refills it for all instances.
            _ListofStili = component.fillStringList(_ListofStili, 258, "Nome", "Elemento", objectName(), true);
            // An empty or unassigned style is replaced by the object name. getShape2D compares
            // that name with the style's Elemento to choose the line colour.
            if (Stile.Equals("")||Stile.Equals("(non assegnato)"))
                setVar("Stile", objectName());
        }
        public override string language()
        {
            return "US-en";
        }
        public override int csiParent()
        {
            return 113;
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

        /// <summary>
        /// Builds the array as inlet point, then stored vertices, then outlet point, all multiplied
        /// by 100. It returns null when either node is missing or the Coordinate text has fewer
        /// than three fields. An empty Coordinate gives just the two node points.
        /// </summary>
        public override point3D[] loadCoords(int drawmode)
        {
            List<point3D> lstPoint = new List<point3D>();

            // From Location
            csiObject from = getNode1();
            csiObject to = getNode2();
            if (object.Equals(from, null) || object.Equals(to, null))
                return null;
            // Only the node's X and Y are used for the end points.
            lstPoint.Add(new point3D(from.getVarD("X") * 100, from.getVarD("Y") * 100));
            string vert = getVarS("Coordinate");
            if (!object.Equals(vert, null) && !vert.Equals(""))
            {
                // Fields are read as x;y;z triples, so "1;2;0.5" becomes the point (100, 200, 50).
                string[] ss = vert.Split(';');
                if (ss.Length < 3)
                    return null;
                else
                {
                    // i walks the fields three at a time and is 1-based, so ss[i - 1], ss[i] and
                    // ss[i + 1] are the x, y and z of one vertex.
                    int i = 1;
                    int j = 1;
                    while (i <= ss.Length)
                    {
                        double x = ExtConvert.ToDouble(ss[i - 1]) * 100;
                        double y = ExtConvert.ToDouble(ss[i]) * 100;
                        double z = ExtConvert.ToDouble(ss[i + 1]) * 100;
                        // Rounding to six decimals brings a product such as 100.00000000000001
                        // back to 100 after the division in saveCoords.
                        lstPoint.Add(new point3D(Math.Round(x,6), Math.Round(y,6), Math.Round(z,6)));
                        i += 3;
                        j++;
                    }
                }
            }
            // To Location
            lstPoint.Add(new point3D(to.getVarD("X") * 100, to.getVarD("Y") * 100));

            return lstPoint.ToArray();
        }
        /// <summary>
        /// Writes only points 2 to Length - 1, each divided by 100, because loadCoords rebuilds the
        /// end points from the nodes. When there is no data row, nothing is written and the cache
        /// is left unchanged.
        /// </summary>
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            if (object.Equals(row, null))
                return;
            string str = "";
            // With four points, the loop writes coords[1] and coords[2] as "x1;y1;z1;x2;y2;z2".
            // With two points it writes an empty string.
            for (int i = 2; i < coords.Length; i++)
            {
                if (i > 2)
                    str += ";";
                str += (coords[i - 1].x / 100).ToString() + ";" + (coords[i - 1].y / 100).ToString() + ";" + (coords[i - 1].z / 100).ToString();
            }
            setVar("Coordinate", str);
            // The cache keeps the full array it was given, ends included, until the next load
            // replaces it.
            this.coords = coords;
        }
        /// <summary>
        /// the polyline that saveCoords takes (node ends, vertices in drawing units) for the vertices of an .inp file
        /// </summary>
        public static point3D[] inpLine(List<point3D> vertices)
        {
            // The two placeholder ends added here are exactly the points saveCoords skips, so only
            // the scaled vertices reach the Coordinate text. Two vertices give a four-point line.
            List<point3D> line = new List<point3D>(point3D.toScale(vertices.ToArray(), 100));
            line.Insert(0, new point3D(0, 0));
            line.Add(new point3D(0, 0));
            return line.ToArray();
        }
        
        /// <summary>
        /// Copies X, Y and Z as named variables, then takes the source's loaded geometry and saves
        /// it here. When the source cannot load any geometry, a default Coordinate text of two
        /// vertex triples is written instead, with syncronize switched off around the write.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiSwmmLink st = (csiSwmmLink)csiObj;
            setVar("X", st.X);
            setVar("Y", st.Y);
            setVar("Z", st.Z);

            coords = st.loadCoords(0);
            if (!object.Equals(coords, null))
                saveCoords(0, this.coords);
            else
            {
                syncronize(false);
                setVar("Coordinate", "0;0;0;1000;1000;0");
                coords = loadCoords(0);
                syncronize(true);
            }
        }

        /// <summary>
        /// Returns, as text, the 1-based index of the first cached vertex within 5 units of the
        /// point after the reference offset is removed. It returns an empty string when no vertex
        /// matches.
        /// </summary>
        public override string getLabelCoordsExtra(csiDrawMode mode, double x, double y)
        {
            csiObject csiObj = component.getDrawObject(mode.cadView);
            csiRifInfo rif = getRif(csiObj);
            int idx = getIndexVertex(coords, x - rif.x, y - rif.y, 5);
            if (idx > 0)
                return idx.ToString();
            else
                return "";
        }
        public override string getGeometryType(string viewtype)
        {
            return "lineare";
        }
        /// <summary>
        /// Both getRif overloads delegate to the map cached by init.
        /// </summary>
        public override csiRifInfo getRif()
        {
            return map.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y)
        {
            return map.getChildRif(x, y);
        }
        /// <summary>
        /// A duplicate name is rejected only on insert, while an empty name is rejected in every
        /// mode. The duplicate test runs first, so an empty name that is also a duplicate on insert
        /// reports "Name already present".
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Name", Name) > 0)
                return csiCheck.getFalse("Name already present");
            else if (Name.Equals(""))
                return csiCheck.getFalse("Name missing");
            else
                return csiCheck.getTrue();
        }
        /// <summary>
        /// For Inlet and Outlet, the user is asked first for a node type and then for a node of
        /// that type, and that node's Name is returned. Cancelling either step returns the current
        /// value unchanged. Any other variable goes to the base search.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Inlet") || varname.Equals("Outlet"))
            {
                // Request list nodes type
                int TypeNode = 1001;
                string cmd = csiActionCommand.getInputList(this.component,this, "Seleziona il tipo di nodo", 
                    new string[] { "Junction", "Outfall", "Divider", "Storage" }, "Junction", 300);
                if (cmd.Equals(""))
                    return value;
                // The chosen label picks the type code to list; "Junction" keeps the starting
                // value 1001.
                if (cmd.Equals("Outfall"))
                    TypeNode = 1007;
                else if (cmd.Equals("Divider"))
                    TypeNode = 1008;
                else if (cmd.Equals("Storage"))
                    TypeNode = 1009;
                csiObject dd = csiActionCommand.SelectByListEditor(component, this, "Seleziona nodo",
                    TypeNode, "", true);
                if (dd != null)
                    return dd.getVarS("Name");
                else
                    return value;
            }
            else
                return base.find(sender, varname, value);
        }
        /// <summary>
        /// With only two points, saveCoords writes an empty Coordinate, so on the next load the
        /// link becomes a straight line between its nodes.
        /// </summary>
        public void setLine(point3D pt1, point3D pt2)
        {
            coords = new point3D[2];
            coords[0] = new point3D(pt1);
            coords[1] = new point3D(pt2);
            saveCoords(0, coords);
        }
        /// <summary>
        /// Each assignment goes through the X, Y or Z setter, which shifts every cached point by
        /// the same amount and saves.
        /// </summary>
        public virtual void changePuntoBase(point3D pto)
        {
            X += pto.x;
            Y += pto.y;
            Z += pto.z;
        }
        /// <summary>
        /// X += dx reads the first point's x and sets it back plus dx, so the whole polyline is
        /// translated. syncronize is off during the two saves and on again afterwards.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            syncronize(false);
            X += dx;
            Y += dy;
            syncronize(true);
        }
        /// <summary>
        /// index is 1-based. Moving point 1 or the last point changes only the cached array,
        /// because saveCoords stores interior vertices alone and loadCoords takes the ends from the
        /// nodes again.
        /// </summary>
        public virtual void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode.drawmode);
            if (object.Equals(coords, null)) return;
            coords[index - 1].x += dx;
            coords[index - 1].y += dy;

            saveCoords(mode.drawmode, coords);
        }
        /// <summary>
        /// Reloads the points, removes the vertex at index through Polygon, normalises the array
        /// with trasform2Standard and saves. It does nothing when the geometry cannot be loaded.
        /// </summary>
        public virtual void removeVertex(int index)
        {
            coords = loadCoords(0);
            if (object.Equals(coords, null)) 
                return;

            coords = Polygon.removeVertex(coords, index);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }
        /// <summary>
        /// x and y are absolute, so the offset from getRif is subtracted before the vertex is
        /// inserted at index.
        /// </summary>
        public virtual void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            coords = loadCoords(mode.drawmode);
            if (object.Equals(coords, null)) 
                return;
            csiRifInfo rif = getRif();
            coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(mode.drawmode, coords);
        }
        /// <summary>
        /// Inserts a vertex offset by dx and dy from existing vertex index, which is 1-based. An
        /// index outside 1 to Length is ignored, and unlike insertVertex no trasform2Standard step
        /// follows.
        /// </summary>
        public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode.drawmode);
            if (object.Equals(coords, null))
                return;
            if (index < 1 || index > coords.Length)
                return;

            double xx = coords[index - 1].x + dx;
            double yy = coords[index - 1].y + dy;
            coords = Polygon.insertVertex(coords, index, xx, yy);
            saveCoords(mode.drawmode, coords);            
        }
        /// <summary>
        /// The ends come back from the nodes on the next load, so the lasting effect is that the
        /// interior vertices are stored in reverse order.
        /// </summary>
        public virtual void invertVertex()
        {
            coords = loadCoords(0);
            if (object.Equals(coords, null))
                return;
            System.Array.Reverse(coords);
            saveCoords(0, coords);
        }
        /// <summary>
        /// Rotates the array so that vertex index comes first. With four points and index 3, the
        /// order becomes 3, 4, 1, 2.
        /// </summary>
        public virtual void setFirstPointVertex(csiDrawMode mode, int index)
        {
            coords = loadCoords(mode.drawmode);
            if (object.Equals(coords, null)) return;
            List<point3D> ll = new List<point3D>();
            for (int i = index; i <= coords.Length; i++)
                ll.Add(new point3D(coords[i - 1]));
            for (int i = 1; i < index; i++)
                ll.Add(new point3D(coords[i - 1]));
            saveCoords(mode.drawmode, ll.ToArray());
        }
        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            return "";
        }

        //Link
        public csiObject getNode1()
        {
            // Looks up the inlet by name in four node types in turn and returns the first match,
            // or null if none matches. Type 1009 is the code find offers as "Storage".
            csiObject node = component.getObject(csiCodeOT.OT_SWMM_JUNCTION, "Name", Inlet);
            if (object.Equals(node, null))
                node = component.getObject(csiConstant.OT_SWMM_OUTFALL, "Name", Inlet);
            if (object.Equals(node, null))
                node = component.getObject(1009, "Name", Inlet);
            if (object.Equals(node, null))
                node = component.getObject(csiCodeOT.OT_SWMM_DIVIDER, "Name", Inlet);
            return node;
        }
        public csiObject getNode2()
        {
            // Uses the same search order as getNode1, applied to Outlet.
            csiObject node = component.getObject(csiCodeOT.OT_SWMM_JUNCTION, "Name", Outlet);
            if (object.Equals(node, null))
                node = component.getObject(csiConstant.OT_SWMM_OUTFALL, "Name", Outlet);
            if (object.Equals(node, null))
                node = component.getObject(1009, "Name", Outlet);
            if (object.Equals(node, null))
                node = component.getObject(csiCodeOT.OT_SWMM_DIVIDER, "Name", Outlet);
            return node;
        }
        //draw
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // The colour stays byLayer unless the style exists and its Elemento equals this
            // object's name.
            csiColor color = csiColor.byLayer;

            csiShape2D sh = new csiShape2D(this);
            sh.setLink(csiType(), ID);
            sh.setTooltip(getTooltip(mode));

            csiStile st = component.getStile(Stile);
            if (!object.Equals(st, null) && !object.Equals(st.Elemento, null) && st.Elemento.Equals(objectName()))
                color = st.ColoreLineaPianta;
            sh.color = color;
            // When the geometry cannot be loaded, the method returns null and draw skips the
            // shape.
            coords = loadCoords(mode.drawmode);
            if (!object.Equals(coords, null))
            {
                sh.setPolyline("", csiColor.foreground, coords, false, 0, "");

                if (csiType() == 1010) //ORIFICE
                {
                    double razioCircleSize = 2000;
                    // The circle sits at half the 3D length along the line, and getPointByProg
                    // locates that point in 2D.
                    point3D pp = getPointByProg(getLunghezza() / 2, false);
                    if (pp != null)
                        sh.addCircle(pp.x, pp.y, razioCircleSize, PenStyle.solid, "", csiColor.blue);
                }
            }
            else
                return null;

            return sh;
        }
        /// <summary>
        /// Returns false when handleCommand gives back any object and true when it returns null.
        /// </summary>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            csiActionCommand action = new csiActionCommand();
            action.cmd = 16;
            action.target = req.cadview;
            action.csiObj = component.getObject(csiType(), 0);
            action.csiObj.createDataRow();
            action.csiObj.setDefault();
            action.ot_type = csiType();
            action.component = component;

            if (!object.Equals(component.handleCommand(action), null))
                return false;
            else
                return true;
        }
        /// <summary>
        /// The reference has zero offset and scale is 1, so the given X and Y become the points
        /// unchanged, and they are saved before the ends are matched. Only junctions are searched
        /// at the first and last points, scaled by 0.01. Inlet or Outlet keeps its old name when no
        /// junction is found there. The method always returns true.
        /// </summary>
        public bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            double scala = 1;
            csiRifInfo rif = new csiRifInfo(0, 0, 0, 1, 0);

            coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
                coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y);
            saveCoords(mode.drawmode, coords);

            if (!object.Equals(coords, null) && coords.Length >= 2)
            {
                csiObject node = null;
                node = csiSwmmNode.find(component, csiCodeOT.OT_SWMM_JUNCTION, coords[0].toScale(0.01, scala), scala);

                if (!object.Equals(node, null))
                    Inlet = node.getVarS("Name");

                node = csiSwmmNode.find(component, csiCodeOT.OT_SWMM_JUNCTION, coords[X.Length - 1].toScale(0.01, scala), scala);
                if (!object.Equals(node, null))
                    Outlet = node.getVarS("Name");
            }
            return true;
        }
        /// <summary>
        /// Switches to this object's layer and draws references. It draws the 2D shape only in draw
        /// mode 0, then restores the previous layer in every mode.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject csiObj = component.getDrawObject(mode.cadView);
            //add Layer
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string old_layer = mode.cadView.changeLayer(getLayerName(mode));

            //draw additional
            component.drawReferences(mode, getLink());

            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(csiObj);

                csiShape2D shape2d = getShape2D(mode, rif);
                if (!object.Equals(shape2d, null))
                    shape2d.draw(mode.cadView);

                
            }

            mode.cadView.changeLayer(old_layer);
        }

        /**********************
         * UI
         **********************/
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Commands are keyed by title, and Dictionary.Add throws if the base list already
            // holds the same title.
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (object.Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand action = new csiActionCommand(component, this);
            action.cmd = 6;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Properties";
            action.icon = 14;
            action.bCADView = true;
            action.bDataListView = true;
            commands.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = 17;
            action.cmd_cad = 6;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Update";
            action.icon = 1087;
            action.bCADView = true;
            action.bDataEditView = true;
            action.drawmode = 1;
            commands.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = 17;
            action.cmd_cad = 15;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Localize";
            action.icon = 10;
            action.bDataEditView = true;
            action.bDataListView = true;
            commands.Add(action.title, action);

            // The polyline editing commands are added only when View2D.Disable is not set in the
            // configuration.
            if (!csiConfig.getValue("View2D.Disable", false))
            {

                action = new csiActionCommand(component, this);
                action.cmd = 17;
                action.cmd_cad = 7;
                // ExecuteAction handles action -1 by storing param3 directly as the Coordinate
                // text.
                action.action = -1;
                action.bMultipleAction = false;
                action.ot_type = csiType();
                action.objID = ID;
                action.title = "Modify shape from polyline";
                commands.Add(action.title, action);

                action = new csiActionCommand(component, this);
                action.bSend2obj = true;
                // ExecuteAction has branches for -2, -3 and -4 that expand, invert and list the
                // vertices.
                action.cmd = -2;
                action.ot_type = csiType();
                action.objID = ID;
                action.title = "Grow vertices";
                action.bRefreshView = false;
                commands.Add(action.title, action);

                action = new csiActionCommand(component, this);
                action.bSend2obj = true;
                action.cmd = -3;
                action.bRefreshView = false;
                action.ot_type = csiType();
                action.objID = ID;
                action.title = "Invert direction";
                action.bRefreshView = false;
                commands.Add(action.title, action);

                action = new csiActionCommand(component, this);
                action.cmd = 17;
                action.cmd_cad = 5;
                // The action number is the count of commands already added at this point, plus
                // one.
                action.action = commands.Count + 1;
                action.ot_type = csiType();
                action.objID = ID;
                action.title = "Divide";
                commands.Add(action.title, action);

            }

            action = new csiActionCommand(component, this);
            action.cmd = 26;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Modify from coordinates";
            action.icon = 264;

            action.scala = 100;
            action.scala2 = 1;
            action.text = "metri";
            action.bMultipleAction = false;
            commands.Add(action.title, action);


            action = new csiActionCommand(component, this);
            action.bSend2obj = true;
            action.cmd = -4;
            action.icon = 264;
            action.bMultipleAction = false;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Viewer coordinates";
            action.bRefreshView = false;
            commands.Add(action.title, action);




            return commands;
        }
        /// <summary>
        /// The base class gets the first chance, and only when it returns false is the command key
        /// looked up by action number.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;

            
            string act = component.getCommandKey(getCommands(), action);
            if (act.Equals("Divide"))
            {
                // With fewer than three vertices, a message is shown and the action counts as
                // handled.
                if (getNumVertex() < 3)
                {
                    csiActionCommand.ShowMessage(this.component, this, "Impossibile dividere elemento con meno di tre vertici");
                    return true;
                }

                // param3 is read as "x;y", and the nearest cached vertex becomes the split point.
                // Any non-empty param3 returns true even when no split happens, while an empty one
                // falls through to return false.
                if (!param3.Equals(""))
                {
                    string[] ss = param3.Split(';');
                    if (ss.Length == 2)
                    {
                        int idx = getNearestVertex(coords, Convert.ToDouble(ss[0]), Convert.ToDouble(ss[1]));
                        if (idx >= 1)
                        {
                            splitByVertex(((IEdsCADView)sender).getCsiDrawMode(), idx);
                            return true;
                        }
                    }
                    return true;
                }
            }
            else
            {
                // Action 99 is reported as not handled.
                if (action == 99)
                {
                    return false;
                }
                else if (action == -1)
                {
                    // The text is stored as given, with no parsing or check.
                    setVar("Coordinate", param3);
                    return true;
                }
                else if (action == -2)
                {
                    expandVertex();
                    csiActionCommand.Redraw(this.component, sender, csiType(), ID, false);
                    return true;
                }

                else if (action == -3)
                {
                    invertVertex();
                    csiActionCommand.Redraw(this.component, sender, csiType(), ID, false);
                    return true;
                }
                else if (action == -4)
                {
                    // Vertex objects of type getTypeVertex are cleared, rebuilt from the current
                    // geometry and then listed.
                    component.clearData(getTypeVertex());
                    makeVertex();

                    showVertex();
                    return true;
                }
            }
            return false;
        }

        //function custom
        public virtual double getLunghezza()
        {
            return getLunghezza(true);
        }
        /// <summary>
        /// Sums the segment lengths of the cached, or freshly loaded, points in 3D or in the XY
        /// plane, and returns 0 when there is no geometry. Example: (0,0,0), (3,4,0), (3,4,12)
        /// gives 17 in 3D and 5 in 2D.
        /// </summary>
        public virtual double getLunghezza(bool b3D)
        {
            double ss = 0;
            if (object.Equals(coords, null))
                coords = loadCoords(0);
            if (object.Equals(coords, null))
                return ss;

            for (int i = 1; i < coords.Length; i++)
            {
                if (b3D)
                    ss = ss + Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2) + Math.Pow(coords[i].z - coords[i - 1].z, 2));
                else
                    ss = ss + Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2));
            }
            return ss;
        }
        /// <summary>
        /// Splits the points into X and Y arrays for geometry.calcGeometriaPolilinea. Z is dropped,
        /// and null input gives null.
        /// </summary>
        public double[] calcGeometry(point3D[] points)
        {
            if (object.Equals(points, null))
                return null;

            double[] X = new double[points.Length];
            double[] Y = new double[points.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                X[i - 1] = points[i - 1].x;
                Y[i - 1] = points[i - 1].y;
            }
            return geometry.calcGeometriaPolilinea(X, Y);
        }
        /// <summary>
        /// Returns the 1-based index of the first point inside a square of half-side eps around (x,
        /// y), or 0 when none is inside, so 0 never names a vertex.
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
        /// Returns the 1-based index of the closest point. On a tie the earlier index is kept, and
        /// null or empty input gives 0.
        /// </summary>
        public int getNearestVertex(point3D[] coords, double x, double y)
        {
            if (object.Equals(coords, null) || coords.Length == 0)
                return 0;

            point3D tmp = new point3D(x, y, 0);
            int index = 1;
            double nearest = geometry.getDist(tmp, coords[0], true);
            for (int i = 2; i <= coords.Length; i++)
            {
                double d1 = geometry.getDist(tmp, coords[i - 1], true);
                if (d1 < nearest)
                {
                    nearest = d1;
                    index = i;
                }
            }
            return index;
        }
        /// <summary>
        /// When bLocal is false, (x, y) is absolute, and the drawing object's reference offset is
        /// removed first.
        /// </summary>
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y,bool bLocal)
        {
            if(bLocal)
                return getNearestVertex(coords, x, y);
            else
            {
                csiObject csiObj = component.getDrawObject(mode.cadView);
                csiRifInfo rif = getRif(csiObj);
                return getNearestVertex(coords, x - rif.x, y - rif.y);
            }
        }

        /// <summary>
        /// Estimates the distance along the line for a point from the nearest vertex's progressive
        /// plus the point's offset measured along a neighbouring segment. At the first vertex it
        /// measures forward and at the last backward. In between it measures toward whichever
        /// neighbour is nearer the point, subtracting when that neighbour is the previous vertex.
        /// </summary>
        public double getProgByPoint(csiDrawMode mode, double x, double y, bool bLocal)
        {
            double ris = 0;
            coords = loadCoords(mode.drawmode);
            int index = getNearestVertex(mode, coords, x, y,bLocal);
            if (index == 0)
                return ris;
            // x and y are converted here as well, so the distances and angles below use the same
            // local units as coords.
            if (!bLocal)
            {
                csiRifInfo rif = getRif(component.getDrawObject(mode.cadView));
                x -= rif.x;
                y -= rif.y;
            }
            double dist = geometry.getDist(x, y, coords[index - 1].x, coords[index - 1].y);
            double a = 0;
            double angP = geometry.calcAngle(coords[index - 1].x, coords[index - 1].y, x, y);
            if (index == 1)
            {
                a = geometry.calcAngle(coords[index - 1].x, coords[index - 1].y, coords[index].x, coords[index].y);
                ris = getProg(index, false) + dist * Math.Cos(angP - a);
            }
            else if (index == getNumVertex())
            {
                a = geometry.calcAngle(coords[index - 1].x, coords[index - 1].y, coords[index - 2].x, coords[index - 2].y);
                ris = getProg(index, false) - dist * Math.Cos(angP - a);
            }
            else
            {
                double dist1 = geometry.getDist(x, y, coords[index - 2].x, coords[index - 2].y);
                double dist2 = geometry.getDist(x, y, coords[index].x, coords[index].y);
                if (dist2 < dist1)
                    a = geometry.calcAngle(coords[index - 1].x, coords[index - 1].y, coords[index].x, coords[index].y);
                else
                    a = geometry.calcAngle(coords[index - 1].x, coords[index - 1].y, coords[index - 2].x, coords[index - 2].y);

                ris = getProg(index, false) + (dist2 < dist1 ? 1 : -1) * dist * Math.Cos(angP - a);
            }
            return ris;
        }
        /// <summary>
        /// Clones this link, gives the clone defaults and then this link's data, and keeps vertices
        /// i to the end on the clone and 1 to i on this link, so vertex i is in both. Example: five
        /// vertices split at 3 give the clone 3, 4, 5 and leave this link 1, 2, 3. The clone is
        /// registered before this link is shortened.
        /// </summary>
        public void splitByVertex(csiDrawMode mode, int i)
        {
            //copia
            csiSwmmLink ele = (csiSwmmLink)clone();
            if (!object.Equals(ele, null))
            {
                ele.setDefault();
                ele.copyFrom(this);
                ele.coords = loadCoords(mode.drawmode);

                List<point3D> ll = new List<point3D>();
                for (int j = i; j <= ele.coords.Length; j++)
                    ll.Add(new point3D(ele.coords[j - 1]));
                ele.saveCoords(mode.drawmode, ll.ToArray());
                component.addNewObject(ele);

                ll.Clear();
                for (int j = 1; j <= i; j++)
                    ll.Add(new point3D(coords[j - 1]));
                saveCoords(mode.drawmode, ll.ToArray());
            }
        }
        /// <summary>
        /// Returns true when the first loaded point is within 0.01 of (x, y) in both X and Y, and
        /// false when no geometry loads.
        /// </summary>
        public bool isStartVertex(double x, double y)
        {
            double eps = 0.010;
            coords = loadCoords(0);
            if (object.Equals(coords, null) || coords.Length == 0)
                return false;
            else if (Math.Abs(coords[0].x - x) > eps || Math.Abs(coords[0].y - y) > eps)
                return false;
            else
                return true;
        }
        public bool isEndVertex(double x, double y)
        {
            double eps = 0.010;
            coords = loadCoords(0);
            if (object.Equals(coords, null) || coords.Length == 0)
                return false;
            else if (Math.Abs(coords[coords.Length - 1].x - x) > eps || Math.Abs(coords[coords.Length - 1].y - y) > eps)
                return false;
            else
                return true;
        }
        /// <summary>
        /// Computes in degrees az1, the segment entering vertex i, and az2, the segment leaving it,
        /// each 0 when that segment is absent. pos 0 returns az1 unless it is 0, then az2. pos 1
        /// and 2 return them directly, pos 3 returns the turn az2 - az1, and any other pos gives 0.
        /// Example: (0,0), (1,0), (1,1) at i = 2 gives az1 0 and az2 90, so pos 0 returns 90.
        /// </summary>
        public double getRotZVertex(int i, int pos)
        {
            double az1 = 0;
            double az2 = 0;
            if (object.Equals(coords, null))
                coords = loadCoords(0);
            if (i > 1 && coords.Length >= i)
                az1 = (Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x) * 180 / Math.PI);
            if (i < coords.Length)
                az2 = (Math.Atan2(coords[i].y - coords[i - 1].y, coords[i].x - coords[i - 1].x) * 180 / Math.PI);
            if (pos == 0)
            {
                if (az1 != 0)
                    return az1;
                else if (az2 != 0)
                    return az2;
                else
                    return 0;
            }
            else if (pos == 1)
                return az1;
            else if (pos == 2)
                return az2;
            else if (pos == 3)
                return az2 - az1;
            else
                return 0;
        }
        /// <summary>
        /// These accessors reuse the cached points and load them only when the cache is null. They
        /// return null, or 0 for the count, when nothing loads, and getVertex is 1-based.
        /// </summary>
        public point3D getFirstVertex()
        {
            if (object.Equals(coords, null))
                coords = loadCoords(0);
            if (object.Equals(coords, null))
                return null;
            return coords[0];
        }
        public point3D getLastVertex()
        {
            if (object.Equals(coords, null))
                coords = loadCoords(0);
            if (object.Equals(coords, null))
                return null;
            return coords[coords.Length - 1];
        }
        public point3D getVertex(int i)
        {
            if (object.Equals(coords, null))
                coords = loadCoords(0);
            if (object.Equals(coords, null))
                return null;
            return coords[i - 1];
        }
        public int getNumVertex()
        {
            if (object.Equals(coords, null))
                coords = loadCoords(0);
            if (object.Equals(coords, null))
                return 0;
            return coords.Length;
        }
        /// <summary>
        /// Hook called by expandVertex with the vertex count from before the expansion; it is empty
        /// here.
        /// </summary>
        public virtual void onExpandVertex(int numVertexBefore)
        {
        }
        /// <summary>
        /// Inserts the midpoint of each segment, so n points become 2n - 1: (0,0,0) and (10,0,0)
        /// become (0,0,0), (5,0,0), (10,0,0). saveCoords drops the ends, so the saved text holds 2n
        /// - 3 vertices.
        /// </summary>
        public void expandVertex()
        {
            List<point3D> ll = new List<point3D>();
            coords = loadCoords(0);
            if (object.Equals(coords, null))
                return;
            int numVertexBefore = coords.Length;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i < coords.Length)
                {
                    point3D p1 = coords[i - 1];
                    point3D p2 = coords[i];
                    point3D p = new point3D((p1.x + p2.x) / 2, (p1.y + p2.y) / 2, (p1.z + p2.z) / 2);
                    ll.Add(p1);
                    ll.Add(p);
                }
                else
                    ll.Add(coords[i - 1]);
            }
            saveCoords(0, ll.ToArray());

            onExpandVertex(numVertexBefore);
        }
        /// <summary>
        /// Returns the distance along the line from the first point to vertex v, which is 1-based.
        /// It gives 0 for v = 1 and the full length when v is past the last point, and it loads the
        /// points when the cache is null.
        /// </summary>
        public double getProg(int v, bool b3D)
        {
            double prog = 0;
            if (object.Equals(coords, null))
                coords = loadCoords(0);
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    prog = prog + geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (i == v)
                    break;
            }
            return prog;
        }
        /// <summary>
        /// Reads the cache as is, without loading. It returns the 1-based vertex whose progressive
        /// is within geometry.PREC of prog, or 0, so a prog of 0 matches vertex 1.
        /// </summary>
        public int getVertexByProg(double prog, bool b3D)
        {
            double p1 = 0;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    p1 = p1 + geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (Math.Abs(prog - p1) < geometry.PREC)
                    return i;
            }
            return 0;
        }
        /// <summary>
        /// Reads the cache without loading. It finds the first vertex whose progressive exceeds
        /// prog and interpolates along the segment leading to it. Example: (0,0), (10,0), (10,10)
        /// with prog 15 stops at vertex 3 (progressive 20), goes 5 along the 90 degree segment and
        /// returns (10, 5). A prog at or beyond the full length returns the last point's X and Y
        /// with Z 0.
        /// </summary>
        public point3D getPointByProg(double prog, bool b3D)
        {
            double p1 = 0;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    p1 = p1 + geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (p1 - prog > 0)
                {
                    double p2 = prog - getProg(i - 1, b3D);
                    point3D pp = new point3D(0, 0);

                    double angle = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x);

                    pp.x = coords[i - 2].x + p2 * Math.Cos(angle);
                    pp.y = coords[i - 2].y + p2 * Math.Sin(angle);
                    return pp;
                }
            }
            return new point3D(coords[coords.Length - 1].x, coords[coords.Length - 1].y,0);
        }

        /// <summary>
        /// Returns the names of elements whose loaded first point, prefixed "I.", or last point,
        /// prefixed "E.", lies within prec of pt in 2D, skipping the element named excludeName. The
        /// start is tested first, so an element that starts and ends at pt is listed only with
        /// "I.".
        /// </summary>
        public static string[] getConvergentElements(csiObject[] elements, point3D pt, double prec, string excludeName)
        {
            List<string> vv = new List<string>();
            if (!object.Equals(elements, null))
            {
                for (int i = 1; i <= elements.Length; i++)
                {
                    csiElement el = (csiElement)elements[i - 1];
                    if (el.Nome.Equals(excludeName))
                    {
                        continue;
                    }
                    el.coords = el.loadCoords(0);
                    if (el.coords[0].Equal2D(pt, prec))
                        vv.Add("I." + el.getName());
                    else if (el.coords[el.coords.Length - 1].Equal2D(pt, prec))
                        vv.Add("E." + el.getName());
                }
            }

            return vv.ToArray();
        }

        //object vertex
        public virtual int getTypeVertex()
        {
            // Type code shared by makeVertex, showVertex, drawVertex and action -4 for the vertex
            // objects.
            return 154;
        }
        /// <summary>
        /// Creates one vertex object per loaded point, named Name.i, with LinkPos i, placed at
        /// (reference + point) / 100 in X and Y. Example: a point at x 250 with reference x 0 gives
        /// X 2.5.
        /// </summary>
        public virtual void makeVertex()
        {
            csiRifInfo rif = getRif();
            coords = loadCoords(0);
            if (object.Equals(coords, null))
                return;
            for (int i = 1; i <= coords.Length; i++)
            {
                csiVertice new_vertex = new csiVertice(component);
                new_vertex.createDataRow();
                new_vertex.setDefault();
                new_vertex.Tipologia = component.getDefaultTipologia(new_vertex.csiType()).Nome;
                new_vertex.Link = getLink();
                new_vertex.LinkPos = i.ToString();
                new_vertex.Nome = Name + "." + i.ToString();
                new_vertex.X = (rif.x + coords[i - 1].x)/100;
                new_vertex.Y = (rif.y + coords[i - 1].y) / 100;
                component.addNewObject(new_vertex);
            }
        }
        /// <summary>
        /// Opens the list view of vertex-type objects, titled with this link's object name and
        /// Name.
        /// </summary>
        public virtual void showVertex()
        {
            csiActionCommand action = new csiActionCommand(component, this);
            action.cmd = 1;
            action.ot_type = getTypeVertex();
            action.title = "Vertici di " + objectName() + "." + Name;
            component.handleCommand(action);
        }
        /// <summary>
        /// Counts every object of the vertex type in the component, not only this link's, and draws
        /// nothing unless there are at least two. With bOnlyInternal the first and last are
        /// skipped, so three objects draw only the second.
        /// </summary>
        public virtual void drawVertex(csiDrawMode mode, bool bOnlyInternal)
        {
            int cnt = component.getDataCount(getTypeVertex());
            if (!(cnt > 1))
                return;

            int start = 1;
            int end = cnt;
            if (bOnlyInternal)
            {
                start = 2;
                end = cnt - 1;
            }
            for (int i = start; i <= end; i++)
                ((csiVertice)component.getObject(getTypeVertex(), i)).draw(mode);
        }


        /// <summary>
        /// The base point is the first loaded point, which loadCoords takes from the inlet node.
        /// </summary>
        public override point3D getBasePoint()
        {
            return new point3D(X, Y, Z);
        }


        /// <summary>
        /// Both OnChangeBasePoint overloads only flag a redraw, and the X, Y and Z setters call
        /// this one after saving.
        /// </summary>
        public virtual void OnChangeBasePoint()
        {
            UpdateDraw = true;
        }

        /// <summary>
        /// Returns {minX, minY, maxX, maxY} of freshly loaded points. The ±1E10 starting values
        /// come back unchanged when the array is empty.
        /// </summary>
        public double[] getBounds()
        {
            double[] bounds = { 1E10, 1E10, -1E10, -1E10 };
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
        public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            UpdateDraw = true;
        }

        /*********
         * UI
         ********/

        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Only the Stile property gets the shared style list, and because the values are
            /// exclusive the editor accepts nothing else for it.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Stile"))
                {
                    return new StandardValuesCollection(_ListofStili);
                }


                return null;
            }
        }
        [Description("Name")]
        [Category(catGeneral)]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Name
        {
            get { return getVarS("Name"); }
            // The value is stored only when checkPrimaryKey accepts it. Otherwise showPrimaryKey
            // is called and the old name stays.
            set
            {
                if (checkPrimaryKey("Name", value)) setVar("Name", value); else showPrimaryKey("Name");
            }
        }
        [Description("Stile")]
        [Category(catGeneral)]
        [TypeConverter(typeof(objStringConverter))]
        public string Stile
        {
            // Until init fills the style list, Stile reads "(non assegnato)". After that, the
            // first list entry is passed to getCheckString as the fallback. Setting Stile also
            // redraws.
            get { if (_ListofStili != null) return getCheckString("Stile", _ListofStili[0]); else return "(non assegnato)"; }
            set { setVar("Stile", value); redraw(); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Name of the node on the inlet end of conduit")]
        [Category(catGeneral)]
        public string Inlet
        {
            // Inlet and Outlet hold only node names, which getNode1 and getNode2 resolve.
            // loadCoords returns null while either name matches no node.
            get { return getVarS("Inlet"); }
            set
            {
                setVar("Inlet", value);
            }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Name of the node on the outlet end of conduit")]
        [Category(catGeneral)]
        public string Outlet
        {
            get { return getVarS("Outlet"); }
            set
            {
                setVar("Outlet", value);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Length")]
        [Description("Length of the conduit")]
        [Category(catGeneral)]
        public double Length
        {
            // Length is stored on its own, and none of the geometry edits here update it.
            // getLunghezza gives the length measured from the points.
            get { return getVarD("Length"); }
            set
            {
                setVar("Length", value);
            }
        }


        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Decimal(2)]
        [Description("Coordinata relativa X del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double X
        {
            // X is the first point's x, which after a load is the inlet node's X times 100.
            get
            {
                if (object.Equals(coords, null))
                    coords = loadCoords(0);
                if (object.Equals(coords, null))
                    return 0;
                if (coords.Length == 0)
                    return 0;
                return coords[0].x;
            }
            set
            {
                if (object.Equals(coords, null))
                    coords = loadCoords(0);
                if (object.Equals(coords, null))
                    return;
                if (coords.Length == 0)
                    return;

                // Every cached point moves by the difference: with a first x of 500, setting X to
                // 700 adds 200 to each x, then the points are saved and a redraw is flagged.
                double a = (double)value - coords[0].x;
                foreach (point3D p in coords)
                    p.x += a;
                saveCoords(0, coords);
                OnChangeBasePoint();
            }
        }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Decimal(2)]
        [Description("Coordinata relativa Y del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Y
        {
            // Works as X does, on the y values.
            get
            {
                if (object.Equals(coords, null))
                    coords = loadCoords(0);
                if (object.Equals(coords, null))
                    return 0;
                if (coords.Length == 0)
                    return 0;
                return coords[0].y;
            }
            set
            {
                if (object.Equals(coords, null))
                    coords = loadCoords(0);
                if (object.Equals(coords, null))
                    return;
                if (coords.Length == 0)
                    return;

                double a = (double)value - coords[0].y;
                foreach (point3D p in coords)
                    p.y += a;
                saveCoords(0, coords);
                OnChangeBasePoint();
            }
        }
        [Description("Coordinata relativa Z del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        public double Z
        {
            // Works as X does, on the z values.
            get
            {
                if (object.Equals(coords, null))
                    coords = loadCoords(0);
                if (object.Equals(coords, null))
                    return 0;
                if (coords.Length == 0)
                    return 0;
                return coords[0].z;
            }
            set
            {
                if (object.Equals(coords, null))
                    coords = loadCoords(0);
                if (object.Equals(coords, null))
                    return;
                if (coords.Length == 0)
                    return;

                double a = (double)value - coords[0].z;
                foreach (point3D p in coords)
                    p.z += a;
                saveCoords(0, coords);
                OnChangeBasePoint();
            }
        }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Coordinate assolute del punto base")]
        [Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        [Browsable(false)]
        public string PuntoBase
        {
            // The reference is looked up at the map offset plus X and Y, then X, Y and Z are added
            // to it, and each result is shown with two decimals.
            get
            {
                csiRifInfo rifold = getRif();
                csiRifInfo rif = getRif(rifold.x + X, rifold.y + Y);
                double xx = rif.x + X;
                double yy = rif.y + Y;
                double zz = rif.z + Z;
                return "(" + xx.ToString("0.00") + "," + yy.ToString("0.00") + "," + zz.ToString("0.00") + ")";
            }
        }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Coordinate")]
        [Category("C) Geometria")]
        [Position(0, 1, 0)]
        [Extended(true)]
        [Json(true)]
        public point3D[] Coordinate
        {
            // Each read loads the points anew, without reading or updating the coords cache.
            get { return loadCoords(0); }
        }

    }



}
