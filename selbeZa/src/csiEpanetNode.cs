/*
 * Represents a network node as a data row of its component, with name, style, coordinates,
 * description, tag and read-only pressure and quality values shown as property-grid entries.
 * Constructing with an index runs init, which finds the territory object and refills the style
 * list shared by every node. Placement goes through newGraphObject, which prepares an action
 * command for the component's handler, and then setLocation, which stores the point and picks an
 * elevation. Moving a node rewrites the matching end vertex of connected link objects of types
 * 1106, 1107 and 1108 so their geometry follows. Drawing resolves a block file from the node's
 * style and places it at X, Y on the node's own layer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiEpanetNode : csiObject {

        /// <summary>
        /// Category names group the properties in the property grid; catResults holds the two
        /// read-only result values at the end of the class.
        /// </summary>
        public const string catGeneral = "A) General";
        public const string catResults = "B) Results";
        /// <summary>
        /// Set by init to the territory object at index 1; getRif and both getRif overloads
        /// dereference it, so it stays null when only the one-argument constructor was used.
        /// </summary>
        public csiTerritorio map = null;

        /// <summary>
        /// Skips init, so map and the shared style list are not filled by this constructor.
        /// </summary>
        public csiEpanetNode(csiComponent component) : base(component) { }

        public csiEpanetNode(csiComponent component, int index) : base(component, index) { init(); }

        /// <summary>
        /// Passing false lets the caller run init later, after the row is ready.
        /// </summary>
        public csiEpanetNode(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault() {
            base.setDefault();
            HasCoords = true;
            // A name is generated only outside loading, so names read from storage are kept; the
            // types passed are the same three node types that find(component, Name) searches.
            if (!csiComponent.bLoading) Name = component.getNextName(new int[] { 1101, 1104, 1105 }, "Name", "");
            Stile = objectName();
        }

        public override void init() {
            base.init();
            map = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE, 1);
            // Refills the static list shared by all instances, which the Stile getter and
            // objStringConverter both read, so the last node to run init decides the choices.
            _ListofStili = component.fillStringList(_ListofStili, 258, "Nome", "Elemento", objectName(), true);
            // An empty or unassigned style falls back to the object's own name; setVar is called
            // directly, so the Stile setter's redraw is not triggered.
            if (Stile.Equals("") || Stile.Equals("(non assegnato)"))
                setVar("Stile", objectName());
        }

        public override int csiParent() {
            return 113;
        }

        public override string[] csiParentRelation() {
            return new string[] { "$ID", "1" };
        }

        public override string language() {
            return ("US-en");
        }

        public override string getName() {
            return Name;
        }

        public override string getPropKeyName() {
            return "Name";
        }

        public override csiRifInfo getRif() {
            return map.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y) {
            return map.getChildRif(x, y);
        }

        /// <summary>
        /// The duplicate-name count applies only in insert mode, and on insert it is checked before
        /// the empty-name case; the empty-name check applies in every mode.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode) {
            if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Name", Name) > 0)
                return csiCheck.getFalse("Name already present");
            else if (Name.Equals(""))
                return csiCheck.getFalse("Name missing");
            else
                return csiCheck.getTrue();
        }

        /// <summary>
        /// Linear scan returning the first node whose planar distance is strictly below prec; Z is
        /// ignored. Example: node at (10,10), pt at (13,14) gives d = 5, so prec 5 finds nothing
        /// while prec 5.01 returns the node. Every object of ot_type is cast to csiEpanetNode, and
        /// a null list gives null.
        /// </summary>
        public static csiEpanetNode find(csiComponent component, int ot_type, point3D pt, double prec) {
            csiObject[] lista = component.getObjects(ot_type);
            if (!Object.Equals(lista, null)) {
                for (int i = 1; i <= lista.Length; i++) {
                    csiEpanetNode event1 = (csiEpanetNode)lista[i - 1];
                    double d = Math.Sqrt(Math.Pow(event1.X - pt.x, 2.0) + Math.Pow(event1.Y - pt.y, 2.0));
                    if (d < prec)
                        return event1;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches types 1101, 1104 and 1105 in that order and returns the first match; when none
        /// has the name, the last lookup's null is cast and returned.
        /// </summary>
        public static csiEpanetNode find(csiComponent component, string Name) {
            csiObject obj = component.getObject(1101, "Name", Name);
            if (obj != null)
                return (csiEpanetNode)obj;
            else {
                obj = component.getObject(1104, "Name", Name);
                if (obj != null)
                    return (csiEpanetNode)obj;
                else {
                    obj = component.getObject(1105, "Name", Name);
                    return (csiEpanetNode)obj;
                }
            }
        }

        /// <summary>
        /// In this class setZ discards the value and getZ returns 0, so the elevation chosen in
        /// setLocation only matters where these are overridden.
        /// </summary>
        public virtual void setZ(double z) { }

        public virtual double getZ() { return 0; }

        /// <summary>
        /// Starts from the block EpanetNode.dwg at scale 1, replaced by the style's plan block and
        /// scale when its plan view is "Blocco". An empty or unassigned block, or a missing file,
        /// gives null; for any drawmode other than 0 the shape is returned without block, tooltip,
        /// link or translation.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif) {
            csiStile stile = component.getStile(Stile);
            string blocco = "EpanetNode.dwg";
            double scala = 1;
            if (stile != null) {
                if (stile.VistaPianta.Equals("Blocco")) {
                    blocco = stile.BloccoPianta;
                    scala = stile.ScalaBloccoPianta;
                }
            }
            csiShape2D shape = new csiShape2D(this);
            if (blocco.Equals("") || blocco.Equals("(non assegnato)"))
                return null;
            else {
                if (mode.drawmode == 0) {
                    string path = component.getBlocksPath() + blocco;
                    // A block name without extension is treated as a folder: "Valve" resolves to
                    // the blocks path plus Valve\Valve.xy.dwg.
                    if (System.IO.Path.GetExtension(blocco).Equals(""))
                        path = component.getBlocksPath() + blocco + @"\" + blocco + ".xy.dwg";
                    if (!System.IO.File.Exists(path))
                        return null;
                    shape.setBlock(path, scala, scala, 0, "");
                    shape.setTooltip(getTooltip(mode));
                    shape.setLink(csiType(), ID);
                    shape.translate(X, Y);
                }
                return shape;
            }
        }

        /// <summary>
        /// The node's layer is created, made current, and the previous layer restored at the end,
        /// so drawing leaves the view's current layer unchanged; the block itself is drawn only in
        /// drawmode 0.
        /// </summary>
        public override void draw(csiDrawMode mode) {
            csiObject obj = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string cur_layer = mode.cadView.changeLayer(getLayerName(mode));
            component.drawReferences(mode, getLink());
            if (mode.drawmode == 0) {
                csiRifInfo rif = getRif(obj);
                csiShape2D shape = getShape2D(mode, rif);
                if (!Object.Equals(shape, null))
                    shape.draw(mode.cadView);
            }
            mode.cadView.changeLayer(cur_layer);
        }

        /// <summary>
        /// After shifting X and Y, updateLink moves the ends of connected links to the new
        /// position.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy) {
            X += dx;
            Y += dy;
            updateLink(mode);
        }

        /// <summary>
        /// Uses the object at index 0 of this type as the new object, gives it a data row and
        /// defaults, then hands the command to the component's handler. A non-null handler result
        /// runs onAfterGraphCreate and returns false; a null result returns true.
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req) {
            req.ac = new csiActionCommand();
            req.ac.cmd = 8;
            req.ac.target = req.cadview;
            req.ac.csiObj = component.getObject(csiType(), 0);
            req.ac.csiObj.createDataRow();
            req.ac.csiObj.setDefault();
            req.ac.ot_type = csiType();
            req.ac.req = req;
            req.ac.component = component;
            if (req.ac != null && req.ac.csiObj != null)
                req.ac.csiObj.onBeforeGraphCreate(req);
            if (!Object.Equals(component.handleCommand.Invoke(req.ac), null)) {
                if (req.ac != null && req.ac.csiObj != null)
                    req.ac.csiObj.onAfterGraphCreate(req);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Outside drawmode 2 the given point is stored as X, Y. The elevation then comes from the
        /// passed Z for the queries "Crea da entità" and "Crea da layer", otherwise from the map at
        /// X, Y rounded to two decimals (123.456 becomes 123.46); "Crea con quota" then prompts
        /// with the current Z, and an empty answer keeps it.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index) {
            csiTerritorio map = component.getTerritorio();
            csiObject obj = component.getDrawObject(mode.cadView);
            csiRifInfo rif = null;
            if (mode.drawmode != 2) {
                this.X = X;
                this.Y = Y;
                if (rif != null) {
                    this.X = this.X - rif.x;
                    this.Y = this.Y - rif.y;
                }
                double quota = map.quotaDefault;
                quota = Math.Round(map.getZ(this.X, this.Y, uSdM.m, false), 2);
                setZ(quota);
            }
            if (req != null && req.bQuery && (req.query.Equals("Crea da entità") || req.query.Equals("Crea da layer")))
                setZ(Z);
            else {
                double quota = map.quotaDefault;
                quota = Math.Round(map.getZ(this.X, this.Y, uSdM.m, false), 2);
                setZ(quota);
            }
            if (req != null && req.bQuery && req.query.Equals("Crea con quota")) {
                string val = csiActionCommand.getInputNumber(component, this, "Quota[m.s.l.m.]", "", ExtConvert.ToString(this.getZ()), 100);
                if (!val.Equals(""))
                    setZ(ExtConvert.ToDouble(val));
            }
            return true;
        }

        //Update the pipes connection
        public void updateLink(csiDrawMode mode) {
            // Single quotes in the name are doubled for the filter string, so a name such as A'1
            // is matched as A''1.
            string node = Name;
            string filterNode = (node ?? "").Replace("'", "''");
            int[] ot_types = new int[] { 1106, 1107, 1108 };
            for (int i = 1; i <= ot_types.Length; i++) {
                csiObject[] list = component.getObjectsFS(ot_types[i - 1], "StartNode='" + filterNode + "' OR EndNode='" + filterNode + "'", "");
                if (list != null) {
                    foreach (csiObject obj in list) {
                        // StartNode is tested first, so a link whose both ends name this node only
                        // has its first vertex moved.
                        if (obj.getVarS("StartNode").Equals(node)) {
                            point3D[] p = obj.loadCoords(mode.drawmode);
                            // At least two vertices are required, so the first and last points are
                            // distinct entries.
                            if (p != null && p.Length >= 2) {
                                // The new end point comes from getX and getY for the current
                                // drawmode, not from X and Y directly.
                                p[0] = new point3D(getX(mode.drawmode), getY(mode.drawmode));
                                obj.saveCoords(mode.drawmode, p);
                                obj.redraw();
                            }
                        }
                        else if (obj.getVarS("EndNode").Equals(node)) {
                            point3D[] p = obj.loadCoords(mode.drawmode);
                            if (p != null && p.Length >= 2) {
                                p[p.Length - 1] = new point3D(getX(mode.drawmode), getY(mode.drawmode));
                                obj.saveCoords(mode.drawmode, p);
                                obj.redraw();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds four commands keyed by title; Dictionary.Add throws if the base list already holds
        /// one of these titles.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands() {
            Dictionary<string, csiActionCommand> list = base.getCommands();
            if (Object.Equals(list, null))
                list = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Properties";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            list.Add(cmd.title, cmd);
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
            list.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 17;
            cmd.cmd_cad = 15;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Localize";
            cmd.icon = 10;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            list.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 12;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Graph";
            cmd.icon = 250;
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            list.Add(cmd.title, cmd);
            return list;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            string key = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        [Description("Name")]
        [Category(catGeneral)]
        [Position(1, 1, 1)]
        public string Name {
            get { return getVarS("Name"); }
            // A value rejected by checkPrimaryKey is not stored; showPrimaryKey is called instead
            // and the old name stays.
            set {
                if (checkPrimaryKey("Name", value))
                    setVar("Name", value);
                else
                    showPrimaryKey("Name");
            }
        }

        /// <summary>
        /// Restricts the Stile entry to a drop-down of the shared style list, because the values
        /// are both supported and exclusive; any other property gets null.
        /// </summary>
        private class objStringConverter : StringConverter {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                if (context.PropertyDescriptor.Name.Equals("Stile")) {
                    return new StandardValuesCollection(_ListofStili);
                }
                return null;
            }
        }

        public static string[] _ListofStili;

        [TypeConverter(typeof(objStringConverter))]
        [Description("Stile")]
        [Category(catGeneral)]
        public string Stile {
            // Without a style list the getter reports "(non assegnato)"; otherwise the stored
            // value is checked by getCheckString with the first list entry as fallback.
            get {
                if (_ListofStili != null)
                    return getCheckString("Stile", _ListofStili[0]);
                else
                    return "(non assegnato)";
            }
            set {
                // Each change of style redraws the node so the block from the new style appears.
                setVar("Stile", value);
                redraw();
            }
        }

        [DisplayName("Has coords")]
        [Description("Has coords")]
        [Category(catGeneral)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Extended(true)]
        public bool HasCoords {
            get { return getVarB("HasCoords"); }
            set { setVar("HasCoords", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("X-Coordinate")]
        [Description("X-Coordinate")]
        [Category(catGeneral)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double X {
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Y-Coordinate")]
        [Description("Y - Coordinate")]
        [Category(catGeneral)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Y {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Description")]
        [Category(catGeneral)]
        public string Description {
            get { return getVarS("Description"); }
            set { setVar("Description", value); }
        }

        [Description("Tag")]
        [Category(catGeneral)]
        public string Tag {
            get { return getVarS("Tag"); }
            set { setVar("Tag", value); }
        }

        /// <summary>
        /// Pressure and Quality have no setter, so the property grid shows them read-only; they are
        /// only read from the data row.
        /// </summary>
        [DisplayName("Pressure")]
        [Description("Pressure")]
        [Category(catResults)]
        public double Pressure {
            get { return getVarD("Pressure"); }
        }

        [DisplayName("Quality")]
        [Description("Quality")]
        [Category(catResults)]
        public double Quality {
            get { return getVarD("Quality"); }
        }
    }
}
