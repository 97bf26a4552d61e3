/*
 * Defines a point node whose Name, X, Y, Description and Tag are kept in the object's variable
 * store through getVarS, getVarD and setVar. init looks up the parent map object (type 113, index
 * 1), and getRif then asks that map for reference offsets. draw switches to the node's layer, has
 * getShape2D build a symbol chosen by csiType, then restores the previous layer. setLocation does
 * the reverse mapping: it turns a drawing point back into stored coordinates by removing the
 * offset and dividing by 100.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    public class csiSwmmNode : csiObject
    {
        public const string catGeneral = "A) General";

        /// <summary>
        /// Set only by init; getRif(), getRif(x, y) and getCheck-independent drawing all depend on
        /// it, so an instance made with the single-argument constructor needs init called before
        /// those.
        /// </summary>
        private csiTerritorio map = null;

        public csiSwmmNode(csiComponent component) :base(component)
        {
        }
        
        public csiSwmmNode(csiComponent component,int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // The default Name comes from the component's next free name for this type, so new
            // nodes start with a distinct name.
            Name = component.getNextName(csiType(),"Name","");
        }

        public override void init()
        {
            base.init();
            map = (csiTerritorio) component.getObject(113, 1);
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

        public static csiSwmmNode find(csiComponent component,int ot_type, selneNor.core.point3D pt, double prec)
        {
            csiObject[] list = component.getObjects(ot_type);
            // A null list means no objects of that type, and the method falls through to return
            // null.
            if (!object.Equals(list, null))
            {
                // Returns the first node in list order whose plane distance is strictly below
                // prec; Z is ignored. Example: node at (3, 4), pt at (0, 0) gives 5, which does
                // not match when prec is 5.
                for (int i = 1; i <= list.Length; i++)
                {
                    csiSwmmNode po = (csiSwmmNode)list[i - 1];
                    double dist = System.Math.Sqrt(System.Math.Pow(po.X - pt.x, 2) + System.Math.Pow(po.Y - pt.y, 2));
                    if (dist < prec) return po;
                }
            }
            return null;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D shape = new csiShape2D(this);
            string tooltip = getTooltip(mode);
            shape.setLink(this.csiType(), ID);
            shape.setTooltip(tooltip);

            // Drawing units are stored coordinates times 100, and R sets the symbol size in
            // drawing units. Types other than the three handled below get a shape with link and
            // tooltip but no geometry.
            double R = 2000;
            if (this.csiType() == 1001)
            {
                // Type 1001 is a circle of radius 2000 centred on the scaled point.
                shape.addCircle(X * 100, Y * 100, R, PenStyle.solid, tooltip, csiColor.fucsia);
            }
            else if ((this.csiType() == 1007))
            {
                // Type 1007 is a triangle: its base runs at Y*100+1000 from X*100-1000 to
                // X*100+1000, and its apex sits at (X*100, Y*100-1000). For example, X=3 gives a
                // base from -700 to 1300.
                shape.addLine(X * 100 - R / 2, Y * 100 + R / 2, X * 100 + R / 2, Y * 100 + R / 2, PenStyle.solid, tooltip, "");
                shape.addLine(X * 100 - R / 2, Y * 100 + R / 2, X * 100, Y * 100 - R / 2, PenStyle.solid, tooltip, "");
                shape.addLine(X * 100 + R / 2, Y * 100 + R / 2, X * 100, Y * 100 - R / 2, PenStyle.solid, tooltip, "");
            }
            else if ((this.csiType() == 1009))
            {
                // Type 1009 uses width L0=3000 and depth D0=2000: two horizontal lines at Y*100
                // and Y*100+1000, and two verticals at X*100±1500 running from Y*100 to
                // Y*100+2000.
                double L0 = 1.5 * R;
                double D0 = 1.0 * R;
                shape.addLine(X * 100 - L0 / 2, Y * 100, X * 100 + L0 / 2, Y * 100, PenStyle.solid, tooltip, "");
                shape.addLine(X * 100 - L0 / 2, Y * 100 + (D0 / 2), X * 100 + L0 / 2, Y * 100 + D0 / 2, PenStyle.solid, tooltip, "");
                shape.addLine(X * 100 - L0 / 2, Y * 100, X * 100 - L0 / 2, Y * 100 + (D0), PenStyle.solid, tooltip, "");
                shape.addLine(X * 100 + L0 / 2, Y * 100, X * 100 + L0 / 2, Y * 100 + (D0), PenStyle.solid, tooltip, "");
            }

            return shape;
        }

        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            csiActionCommand cmd = new csiActionCommand();
            cmd.cmd = 8;
            cmd.target = req.cadview;
            cmd.csiObj = component.getObject(csiType(),0);
            // The data row must exist before setDefault, because defaults such as Name are written
            // into it.
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.ot_type = csiType();
            cmd.component = component;

            object o = component.handleCommand(cmd);
            // A non-null result from handleCommand is reported as failure (false); only a null
            // result counts as success.
            if (!object.Equals(o, null))return false;

            return true;
        }

        public override csiRifInfo getRif()
        {
            return map.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            return map.getChildRif(x, y);
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // A duplicate Name is rejected only when inserting; an edit that keeps the current
            // name is not counted against itself.
            if (mode == checkMode.insert && this.component.getDataCount(csiType(),"Name",Name) > 0) return csiCheck.getFalse("Name already present");
            if (Name.Equals("")) return csiCheck.getFalse("Name missing");
            return csiCheck.getTrue();
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            // Base may return null, so an empty dictionary is started instead.
            if (object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd;

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = csiType(); cmd.objID = ID;
            cmd.title = "Properties"; cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            // Commands are keyed by title, and Dictionary.Add throws if base already returned a
            // command with the same title.
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 17;
            cmd.cmd_cad = 6;
            cmd.ot_type = csiType(); cmd.objID = ID;
            cmd.title = "Update";
            cmd.icon = 1087;
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.drawmode = 1;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 17;
            cmd.cmd_cad = 15;
            cmd.ot_type = csiType(); cmd.objID = ID;
            cmd.title = "Localize"; cmd.icon = 10;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            commands.Add(cmd.title, cmd);

            return commands;
        }

        public bool setLocation(csiDrawMode mode, double X, double Y, double Z)
        {
            csiObject cadObj = this.component.getDrawObject(mode.cadView);
            csiRifInfo rif = null;
            // With drawmode 2, or when no reference info is found, the coordinates are left
            // unchanged; the method still returns true. Example: X=25000 with rif.x=5000 stores
            // (25000-5000)/100 = 200.
            if (mode.drawmode != 2)
            {
                rif = this.getRif(cadObj);
                if (rif != null)
                {
                    this.X = (X - rif.x) / 100.0;
                    this.Y = (Y - rif.y) / 100.0;
                }
            }

            return true;
        }

        [Description("Name"), Category(catGeneral)]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Name
        {
            get { return getVarS("Name"); }
            set
            {
                // When the primary-key check fails, the value is not stored and the existing Name
                // is kept.
                if (checkPrimaryKey("Name", value)) setVar("Name", value);
                else showPrimaryKey("Name");
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("X-Coordinate")]
        [Description("X-Coordinate"), Category(catGeneral)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Y-Coordinate")]
        [Description("Y - Coordinate"), Category(catGeneral)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Description"), Category(catGeneral)]
        public string Description
        {
            get { return getVarS("Description"); }
            set { setVar("Description", value); }
        }

        [Description("Tag"), Category(catGeneral)]
        public string Tag
        {
            get { return getVarS("Tag"); }
            set { setVar("Tag", value); }
        }

        private class objStringConverter : StringConverter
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
                return null;
            }
        }
        public override void draw(csiDrawMode mode)
        {
            csiObject cadObjMap = this.component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            // The previous layer is saved so it can be restored at the end, which keeps later
            // drawing on the caller's layer.
            string curr_layer = mode.cadView.changeLayer(getLayerName(mode));

            component.drawReferences(mode, getLink());

            // Only drawmode 0 draws the symbol; references are drawn in every mode.
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(cadObjMap);

                csiShape2D shape = getShape2D(mode, rif);
                if (!object.Equals(shape, null)) shape.draw(mode.cadView);
            }

            mode.cadView.changeLayer(curr_layer);
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }
}
