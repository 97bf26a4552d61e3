using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class zenlelixEpanetNode : zenlelixObject {

        public const string catGeneral = "A) General";
        public const string catResults = "B) Results";
        public zenlelixTerritorio map = null;

        public zenlelixEpanetNode(zenlelixComponent component) : base(component) { }

        public zenlelixEpanetNode(zenlelixComponent component, int index) : base(component, index) { init(); }

        public zenlelixEpanetNode(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault() {
            base.setDefault();
            HasCoords = true;
            if (!zenlelixComponent.bLoading) Name = component.getNextName(new int[] { 1101, 1104, 1105 }, "Name", "");
            Stile = objectName();
        }

        public override void init() {
            base.init();
            map = (zenlelixTerritorio)component.getObject(113, 1);
            _ListofStili = component.fillStringList(_ListofStili, 258, "Nome", "Elemento", objectName(), true);
            if (Stile.Equals("") || Stile.Equals("(non assegnato)"))
                setVar("Stile", objectName());
        }

        public override int zenlelixParent() {
            return 113;
        }

        public override string[] zenlelixParentRelation() {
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

        public override zenlelixRifInfo getRif() {
            return map.getChildRif();
        }

        public override zenlelixRifInfo getRif(double x, double y) {
            return map.getChildRif(x, y);
        }

        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode) {
            if (mode == zenlelixObject.checkMode.insert && component.getDataCount(zenlelixType(), "Name", Name) > 0)
                return zenlelixCheck.getFalse("Name already present");
            else if (Name.Equals(""))
                return zenlelixCheck.getFalse("Name missing");
            else
                return zenlelixCheck.getTrue();
        }

        public static zenlelixEpanetNode find(zenlelixComponent component, int ot_type, point3D pt, double prec) {
            zenlelixObject[] lista = component.getObjects(ot_type);
            if (!Object.Equals(lista, null)) {
                for (int i = 1; i <= lista.Length; i++) {
                    zenlelixEpanetNode event1 = (zenlelixEpanetNode)lista[i - 1];
                    double d = Math.Sqrt(Math.Pow(event1.X - pt.x, 2.0) + Math.Pow(event1.Y - pt.y, 2.0));
                    if (d < prec)
                        return event1;
                }
            }
            return null;
        }

        public static zenlelixEpanetNode find(zenlelixComponent component, string Name) {
            zenlelixObject obj = component.getObject(1101, "Name", Name);
            if (obj != null)
                return (zenlelixEpanetNode)obj;
            else {
                obj = component.getObject(1104, "Name", Name);
                if (obj != null)
                    return (zenlelixEpanetNode)obj;
                else {
                    obj = component.getObject(1105, "Name", Name);
                    return (zenlelixEpanetNode)obj;
                }
            }
        }

        public virtual void setZ(double z) { }

        public virtual double getZ() { return 0; }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif) {
            zenlelixStile stile = component.getStile(Stile);
            string blocco = "EpanetNode.dwg";
            double scala = 1;
            if (stile != null) {
                if (stile.VistaPianta.Equals("Blocco")) {
                    blocco = stile.BloccoPianta;
                    scala = stile.ScalaBloccoPianta;
                }
            }
            zenlelixShape2D shape = new zenlelixShape2D(this);
            if (blocco.Equals("") || blocco.Equals("(non assegnato)"))
                return null;
            else {
                if (mode.drawmode == 0) {
                    string path = component.getBlocksPath() + blocco;
                    if (System.IO.Path.GetExtension(blocco).Equals(""))
                        path = component.getBlocksPath() + blocco + @"\" + blocco + ".xy.dwg";
                    if (!System.IO.File.Exists(path))
                        return null;
                    shape.setBlock(path, scala, scala, 0, "");
                    shape.setTooltip(getTooltip(mode));
                    shape.setLink(zenlelixType(), ID);
                    shape.translate(X, Y);
                }
                return shape;
            }
        }

        public override void draw(zenlelixDrawMode mode) {
            zenlelixObject obj = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), zenlelixColor.foreground, zenlelixLayerStatus.Active, true);
            string cur_layer = mode.cadView.changeLayer(getLayerName(mode));
            component.drawReferences(mode, getLink());
            if (mode.drawmode == 0) {
                zenlelixRifInfo rif = getRif(obj);
                zenlelixShape2D shape = getShape2D(mode, rif);
                if (!Object.Equals(shape, null))
                    shape.draw(mode.cadView);
            }
            mode.cadView.changeLayer(cur_layer);
        }

        public override void moveLocation(zenlelixDrawMode mode, double dx, double dy) {
            X += dx;
            Y += dy;
            updateLink(mode);
        }

        public override bool newGraphObject(zenlelixNewObjectRequest req) {
            req.ac = new zenlelixActionCommand();
            req.ac.cmd = 8;
            req.ac.target = req.cadview;
            req.ac.zenlelixObj = component.getObject(zenlelixType(), 0);
            req.ac.zenlelixObj.createDataRow();
            req.ac.zenlelixObj.setDefault();
            req.ac.ot_type = zenlelixType();
            req.ac.req = req;
            req.ac.component = component;
            if (req.ac != null && req.ac.zenlelixObj != null)
                req.ac.zenlelixObj.onBeforeGraphCreate(req);
            if (!Object.Equals(component.handleCommand.Invoke(req.ac), null)) {
                if (req.ac != null && req.ac.zenlelixObj != null)
                    req.ac.zenlelixObj.onAfterGraphCreate(req);
                return false;
            }
            return true;
        }

        public override bool setLocation(zenlelixDrawMode mode, double X, double Y, double Z, ref zenlelixNewObjectRequest req, int index) {
            zenlelixTerritorio map = (zenlelixTerritorio)component.getTerritorio();
            zenlelixObject obj = component.getDrawObject(mode.cadView);
            zenlelixRifInfo rif = null;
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
                string val = zenlelixActionCommand.getInputNumber(component, this, "Quota[m.s.l.m.]", "", ExtConvert.ToString(this.getZ()), 100);
                if (!val.Equals(""))
                    setZ(ExtConvert.ToDouble(val));
            }
            return true;
        }

        //Update the pipes connection
        public void updateLink(zenlelixDrawMode mode) {
            string node = Name;
            string filterNode = (node ?? "").Replace("'", "''");
            int[] ot_types = new int[] { 1106, 1107, 1108 };
            for (int i = 1; i <= ot_types.Length; i++) {
                zenlelixObject[] list = component.getObjectsFS(ot_types[i - 1], "StartNode='" + filterNode + "' OR EndNode='" + filterNode + "'", "");
                if (list != null) {
                    foreach (zenlelixObject obj in list) {
                        if (obj.getVarS("StartNode").Equals(node)) {
                            point3D[] p = obj.loadCoords(mode.drawmode);
                            if (p != null && p.Length >= 2) {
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

        public override Dictionary<string, zenlelixActionCommand> getCommands() {
            Dictionary<string, zenlelixActionCommand> list = base.getCommands();
            if (Object.Equals(list, null))
                list = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = zenlelixType();
            cmd.objID = ID;
            cmd.title = "Properties";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            list.Add(cmd.title, cmd);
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
            list.Add(cmd.title, cmd);
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 17;
            cmd.cmd_cad = 15;
            cmd.ot_type = zenlelixType();
            cmd.objID = ID;
            cmd.title = "Localize";
            cmd.icon = 10;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            list.Add(cmd.title, cmd);
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 12;
            cmd.ot_type = zenlelixType();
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
            set {
                if (checkPrimaryKey("Name", value))
                    setVar("Name", value);
                else
                    showPrimaryKey("Name");
            }
        }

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
            get {
                if (_ListofStili != null)
                    return getCheckString("Stile", _ListofStili[0]);
                else
                    return "(non assegnato)";
            }
            set {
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
