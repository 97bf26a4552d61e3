/*
 * Defines a map-placed node object and an outfall subtype. Name, coordinates, description and tag
 * are kept as named variables through the base object's getVar/setVar calls. init fetches the
 * territory object, and the getRif overloads pass through to it, so drawing and relocation depend
 * on init having run. Coordinates are stored unscaled, multiplied by 100 when drawn and divided by
 * 100 when set from a CAD point. getShape2D chooses a symbol by csiType, and the outfall subtype
 * supplies its type, names, icon, tooltip and a static creation helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiSwmmNode : csiObject
    {
        public const string catGeneral = "A) General";

        /// <summary>
        /// Territory object at index 1, assigned only in init; both getRif overloads call it, so
        /// they need init to have run first.
        /// </summary>
        csiTerritorio map = null;

        /// <summary>
        /// Does not call init, so map stays null until init is called separately.
        /// </summary>
        public csiSwmmNode(csiComponent component)
            : base(component)
        {
        }

        public csiSwmmNode(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// bInit lets the caller build the object with or without running init.
        /// </summary>
        public csiSwmmNode(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) this.init();
        }

        public override void setDefault()
        {
            base.setDefault();

            // Gives a new node the next name the component proposes for this type's Name column.
            Name = component.getNextName(csiType(), "Name", "");
        }

        public override void init()
        {
            base.init();

            map = (csiTerritorio)component.getObject(csiConstant.OT_TERRITORIO, 1);
        }

        public override string language()
        {
            return "US-en";
        }

        public override int csiParent()
        {
            return csiConstant.OT_TERRITORIO;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }

        [Description("Name")]
        [Category(catGeneral)]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Name
        {
            get { return getVarS("Name"); }
            set
            {
                // The value is stored only if checkPrimaryKey accepts it; otherwise showPrimaryKey
                // runs and the previous name stays.
                if (checkPrimaryKey("Name", value)) setVar("Name", value);
                else showPrimaryKey("Name");
            }
        }

        /// <summary>
        /// Stored unscaled; getShape2D multiplies it by 100 for drawing and setLocation divides CAD
        /// values by 100 before storing.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("X-Coordinate")]
        [Description("X-Coordinate")]
        [Category(catGeneral)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Y-Coordinate")]
        [Description("Y - Coordinate")]
        [Category(catGeneral)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Description")]
        [Category(catGeneral)]
        public string Description
        {
            get { return getVarS("Description"); }
            set { setVar("Description", value); }
        }

        [Description("Tag")]
        [Category(catGeneral)]
        public string Tag
        {
            get { return getVarS("Tag"); }
            set { setVar("Tag", value); }
        }


        /// <summary>
        /// Linear scan over the component's objects of ot_type that returns the first node whose
        /// planar distance to pt is strictly below prec; Z is ignored, and null comes back when
        /// nothing matches or getObjects returns null. Example: a node at (3,4) and pt (0,0) give
        /// dist 5, a match only when prec &gt; 5. Each object is cast to csiSwmmNode, so a type
        /// whose objects are not nodes makes the cast throw.
        /// </summary>
        public static csiSwmmNode find(csiComponent component, int ot_type, point3D pt, double prec)
        {
            csiObject[] objs = component.getObjects(ot_type);
            if (!Object.Equals(objs, null))
            {
                for (int i = 1; i <= objs.Length; ++i)
                {
                    csiSwmmNode node = (csiSwmmNode)objs[i - 1];
                    double dist = Math.Sqrt(Math.Pow(node.X - pt.x, 2) + Math.Pow(node.Y - pt.y, 2));
                    if (dist < prec) return node;
                }
            }
            return null;
        }

        public override csiRifInfo getRif()
        {
            return this.map.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            return this.map.getChildRif(x, y);
        }

        //CHECKS
        public override csiCheck getCheck(checkMode mode)
        {
            // In insert mode, any existing row with the same Name fails the check; other modes
            // only reject an empty name.
            if(mode== checkMode.insert && component.getDataCount(csiType(), "Name", Name) > 0) return csiCheck.getFalse("Name already present");
            else if (this.Name.Equals("")) return csiCheck.getFalse("Name missing");
            else return csiCheck.getTrue();
        }

        //GEOMETRY
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D s = new csiShape2D(this);
            string tooltip = getTooltip(mode);
            s.setLink(this.csiType(), this.ID);
            s.setTooltip(tooltip);
            // Symbol size in drawing units, which is 20 stored units after the scale of 100.
            double dist = 20.0 * 100.0;

            // Junction: a circle centred on the scaled point.
            if (this.csiType()==csiConstant.OT_SWMM_JUNCTION)
                s.addCircle(this.X * 100, this.Y * 100, dist, PenStyle.solid, tooltip, csiColor.fucsia);
            else if (this.csiType() == csiConstant.OT_SWMM_OUTFALL)
            {
                // Outfall: a triangle with its base at Y+dist/2 and its apex at Y-dist/2. Example:
                // at X=1, Y=1 the base runs from (-900,1100) to (1100,1100) and the apex is at
                // (100,-900).
                s.addLine(this.X * 100 - dist / 2, this.Y * 100 + dist / 2, this.X * 100 + dist / 2, this.Y * 100 + dist / 2, PenStyle.solid, tooltip, "");
                s.addLine(this.X * 100 - dist / 2, this.Y * 100 + dist / 2, this.X * 100, this.Y * 100 - dist / 2, PenStyle.solid, tooltip, "");
                s.addLine(this.X * 100 + dist / 2, this.Y * 100 + dist / 2, this.X * 100, this.Y * 100 - dist / 2, PenStyle.solid, tooltip, "");
            }

            else if (this.csiType() == csiConstant.OT_SWMM_STORAGE)
            {
                // Storage: an open box 1.5 times as wide as dist (w=3000, h=2000), with horizontal
                // lines at Y and Y+h/2 and sides running from Y to Y+h. Any other type gets a
                // shape carrying only the link and tooltip.
                double w = 1.5 * dist, h = dist;
                s.addLine(this.X * 100 - w / 2, this.Y * 100, this.X * 100 + w / 2, this.Y * 100, PenStyle.solid, tooltip, "");
                s.addLine(this.X * 100 - w / 2, this.Y * 100 + h / 2, this.X * 100 + w / 2, this.Y * 100 + h / 2, PenStyle.solid, tooltip, "");
                s.addLine(this.X * 100 - w / 2, this.Y * 100, this.X * 100 - w / 2, this.Y * 100 + h, PenStyle.solid, tooltip, "");
                s.addLine(this.X * 100 + w / 2, this.Y * 100, this.X * 100 + w / 2, this.Y * 100 + h, PenStyle.solid, tooltip, "");
            }

            return s;
        }

        public override void draw(csiDrawMode mode)
        {
            // Ensures the node's layer exists and switches to it, and the previous layer is
            // restored at the end. References are drawn in every mode, but the node's own shape
            // only in territory mode.
            csiObject drawObj = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string oldlayer = mode.cadView.changeLayer(getLayerName(mode));
            component.drawReferences(mode, getLink());
            if (mode.drawmode == csiDrawMode.modeTerritorio)
            {
                csiRifInfo rif = this.getRif(drawObj);
                csiShape2D s = getShape2D(mode, rif);
                if (s != null) s.draw(mode.cadView);
            }

            // Restores the caller's layer so later drawing does not land on this node's layer.
            mode.cadView.changeLayer(oldlayer);
        }

        /// <summary>
        /// Offsets are added directly in stored units, with no division by 100, unlike setLocation.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            this.X = this.X + dx;
            this.Y = this.Y + dy;
        }
        /// <summary>
        /// Converts a CAD point to stored coordinates by subtracting the reference origin and
        /// dividing by 100. Example: X=1500 with rif.x=500 stores 10. Z is ignored, nothing changes
        /// in object mode or when rif is null, and the result is always true.
        /// </summary>
        public bool setLocation(csiDrawMode mode, double X, double Y, double Z)
        {
            csiObject drawObj = component.getDrawObject(mode.cadView);
            csiRifInfo rif = null;
            if (mode.drawmode != csiDrawMode.modeObject)
            {
                rif = this.getRif(drawObj);
                if (rif != null)
                {
                    this.X = (X - rif.x) / 100.0;
                    this.Y = (Y - rif.y) / 100.0;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a new-object command around the type's template object at index 0, which gets a
        /// fresh data row and defaults first. Returns false when handleCommand returns anything
        /// non-null, and true only for null.
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            csiActionCommand action = new csiActionCommand();
            action.cmd = csiConstant.CMD_OBJECT_NEW;
            action.target = req.cadview;
            action.csiObj = component.getObject(csiType(), 0);
            action.csiObj.createDataRow();
            action.csiObj.setDefault();
            action.ot_type = this.csiType();
            action.component = this.component;
            if (!Object.Equals(component.handleCommand(action), null)) return false;
            return true;
        }

        /// <summary>
        /// Adds Properties, Update and Localize commands keyed by title to the base set.
        /// Dictionary.Add throws if the base set already holds one of these titles.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand a;

            //Proprietà
            a = new csiActionCommand(this.component, this);
            a.cmd = csiConstant.CMD_MODIFY_OBJECT;
            a.ot_type = this.csiType();
            a.objID = this.ID;
            a.title = "Properties";
            a.icon = 14;
            a.bCADView = true;
            a.bDataListView = true;
            commands.Add(a.title, a);

            //Aggiorna
            a = new csiActionCommand(this.component, this);
            a.cmd = csiConstant.CMD_EXE_ACTION;
            a.cmd_cad = csiConstant.CMD_CAD_UPDATE_OBJECT;
            a.ot_type = this.csiType();
            a.objID = this.ID;
            a.title = "Update";
            a.icon = 783 + 304;
            a.bCADView = true;
            a.bDataEditView = true;
            a.drawmode = csiDrawMode.modeLocalization;
            commands.Add(a.title, a);

            //Localizza
            a = new csiActionCommand(this.component, this);
            a.cmd = csiConstant.CMD_EXE_ACTION;
            a.cmd_cad = csiConstant.CMD_CAD_LOCALIZE_OBJECT;
            a.ot_type = this.csiType();
            a.objID = this.ID;
            a.title = "Localize";
            a.icon = 10;
            a.bDataEditView = true;
            a.bDataListView = true;
            commands.Add(a.title, a);

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

    }


    /// <summary>
    /// Outfall node: fixes the type constant, names and icon that the base class uses for symbol
    /// choice, name checks and lookups.
    /// </summary>
    public class csiSwmmOutfall : csiSwmmNode
    {
        public csiSwmmOutfall(csiComponent component)
            : base(component)
        {
        }

        public csiSwmmOutfall(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();

        }

        public override void init()
        {
            base.init();
        }


        public override string objectName()
        {
            return "SwmmOutfall";
        }

        public override string objectListName()
        {
            return "SwmmOutfalls";
        }

        public override int csiType()
        {
            return csiConstant.OT_SWMM_OUTFALL;
        }

        public override int getIcon(int mode)
        {
            return csiConstant.ICO_OBJECT_SWMMOUTFALL;
        }

        /// <summary>
        /// Follows the same order as newGraphObject: create the data row, apply defaults, then
        /// overwrite the fields before registering with the component. A Name rejected by the
        /// primary-key check leaves the default name in place.
        /// </summary>
        public static csiSwmmOutfall add(csiComponent component, string Name, double X, double Y, string Description, string Tag)
        {
            csiSwmmOutfall obj = new csiSwmmOutfall(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Name = Name;
            obj.X = X;
            obj.Y = Y;
            obj.Description = Description;
            obj.Tag = Tag;
            component.addNewObject(obj);
            return obj;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // Tooltip is the literal prefix followed by the node name, also used by getShape2D for
            // every line of the symbol.
            string tooltip = "Outfall." + this.Name;
            return tooltip;
        }
    }

}
