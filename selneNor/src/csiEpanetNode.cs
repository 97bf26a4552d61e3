/*
 * Defines a map-placed network node whose name, style, coordinates, description, tag and read-only
 * results (pressure, quality) are kept in the base object's variable store. The indexed
 * constructor runs init, which links the node to its parent map object and loads the style list.
 * getRif delegates to that map object. Drawing resolves a block file from the node's style and
 * places it at X,Y on a layer of its own; the node also offers four action commands and a
 * nearest-point search. The style list is a static field shared by every node and is read by both
 * the Stile property and the dropdown converter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

using selneNor.core;

namespace selneNor
{
    public class csiEpanetNode : csiObject
    {
        public const string catGeneral = "A) General";
        public const string catResults = "B) Results";

        /// <summary>
        /// Filled only by init; getRif and getRif(x, y) call into it, so they need init to have run
        /// first.
        /// </summary>
        public csiTerritorio map = null;

        #region init
        /// <summary>
        /// Unlike the indexed constructor, this one does not call init, so map and the style list
        /// stay unloaded.
        /// </summary>
        public csiEpanetNode(csiComponent component) : base(component)
        {
        }
        public csiEpanetNode(csiComponent component, int index) : base(component, index)
        {
            init();
        }
		public override void setDefault()
		{
			base.setDefault();
			HasCoords = true;
			// Asks the component for the next free value of the Name field, so a new node starts
			// with a name that is not already taken.
			Name = component.getNextName(new int[] { 1101, 1104 }, "Name", "");
		}
		public override void init()
		{
			base.init();
			// Fetches the object of the same type that csiParent reports (113), at index 1.
			map = (csiTerritorio)component.getObject(113,1);
			// The list is static, so every init reloads it for all nodes.
			_ListofStili = component.fillStringList(_ListofStili, 258, "Nome", "Elemento", objectName(),true);
			// A blank style, or the placeholder that Stile returns when no list is loaded, falls
			// back to the object's own name.
			if (Stile.Equals("") || Stile.Equals("(non assegnato)")) setVar("Stile", objectName());
		}
        public override int csiParent() { return 113; }
        public override string[] csiParentRelation() { return new string[] { "$ID", "1" }; }
        public override string language() { return "US-en"; }
		public override string getName()
        {
            return Name;
        }
        public override string getPropKeyName() { return "Name"; }
		public override selneNor.core.csiRifInfo getRif()
		{
			return map.getChildRif();
		}
		public override selneNor.core.csiRifInfo getRif(double x, double y)
		{
			return map.getChildRif(x, y);
		}
		public override csiCheck getCheck(checkMode mode)
		{
			// The duplicate check runs only on insert, so editing an existing node keeps its name
			// without matching itself; the empty-name check applies in every mode.
			if ((mode == checkMode.insert) && (component.getDataCount(csiType(),"Name",Name)>0)) return csiCheck.getFalse("Name already present");
			if (Name.Equals("")) return csiCheck.getFalse("Name missing");
			return csiCheck.getTrue();
		}
		#endregion

		#region find
        /// <summary>
        /// Linear scan that returns the first object of ot_type whose plan distance to pt is
        /// strictly less than prec. For example, a node at (3,4) and pt (0,0) give dist 5, so prec
        /// 5 misses and prec 5.1 matches. Every object of that type is cast to csiEpanetNode, and a
        /// null list yields null.
        /// </summary>
        public static csiEpanetNode find(csiComponent component, int ot_type, selneNor.core.point3D pt, double prec)
        {
            csiObject[] list = component.getObjects(ot_type);
            if (!object.Equals(list, null))
            {
                // The loop counts from 1 and indexes with i - 1, so it still visits every element
                // from 0 to Length - 1.
                for (int i = 1; i <= list.Length; i++)
                {
                    csiEpanetNode obj = (csiEpanetNode)list[i - 1];
                    double dist = Math.Sqrt(Math.Pow(obj.X - pt.x, 2) + Math.Pow(obj.Y - pt.y, 2));
                    if (dist < prec) return obj;
                }
            }
            return null;
        }
		#endregion

		#region draw
        public override csiShape2D getShape2D(csiDrawMode mode, selneNor.core.csiRifInfo rif)
		{
			// The default block and a scale of 1 hold unless the node's style exists and its plan
			// view is set to "Blocco".
			csiStile stile = component.getStile(Stile);
			string blocco = "EpanetNode.dwg";
			double scala = 1;
			if (stile != null)
			{
				if (stile.VistaPianta.Equals("Blocco"))
				{
					blocco = stile.BloccoPianta;
					scala = stile.ScalaBloccoPianta;
				}
			}
            csiShape2D obj = new csiShape2D(this);
            // An empty or unassigned block name yields no shape at all, so draw skips the node.
            if (blocco.Equals("") || blocco.Equals("(non assegnato)")) return null;

            // Only drawmode 0 attaches the block, tooltip and link; other modes return the shape
            // without them.
            if (mode.drawmode == 0) 
            {                
                string path = component.getBlocksPath() + blocco;
                // A block name with no extension is treated as a folder, so "Valve" resolves to
                // blocksPath + "Valve\Valve.xy.dwg".
                if (System.IO.Path.GetExtension(blocco).Equals(""))
                    path = component.getBlocksPath() + blocco + "\\" + blocco + ".xy.dwg";

                // If the block file is missing, the result is null rather than an empty shape.
                if (!System.IO.File.Exists(path)) return null;
                obj.setBlock(path, scala, scala, 0, "");
                obj.setTooltip(getTooltip(mode));
                obj.setLink(csiType(), ID);
                // The block is added first and then translated to the node's coordinates.
                obj.translate(X, Y);
            }
            return obj;
		}
        public override void draw(csiDrawMode mode)
        {
            csiObject map = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), selneNor.core.csiColor.foreground, 0, true);
            // The previous layer is kept so that it can be restored at the end; otherwise later
            // drawing would land on this node's layer.
            string oldlayer = mode.cadView.changeLayer(getLayerName(mode));
            
            // References are drawn before the node itself, on the node's layer.
            component.drawReferences(mode, getLink());
        
            if (mode.drawmode == 0)
            {
                selneNor.core.csiRifInfo rif = getRif(map);
                csiShape2D obj = getShape2D(mode, rif);
                if (!object.Equals(obj, null)) obj.draw(mode.cadView);
            }
            
            mode.cadView.changeLayer(oldlayer);
        }
        #endregion

        #region actions
        /// <summary>
        /// Takes the template object at index 0, gives it a fresh data row and defaults, and hands
        /// it to the component as command 8. The method returns true only when handleCommand
        /// returns null.
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            csiActionCommand cmd = new csiActionCommand();
            cmd.cmd = 8;
            cmd.target = req.cadview;
            cmd.csiObj = component.getObject(csiType(),0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.ot_type = csiType();
            cmd.component = component;
            if (!object.Equals(component.handleCommand(cmd), null)) return false;

            return true;
        }
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            csiObject map = component.getDrawObject(mode.cadView);
            selneNor.core.csiRifInfo rif = null;
            // In drawmode 2 the stored coordinates stay unchanged; every other mode overwrites X
            // and Y with the given point. The method returns true in all cases.
            if (mode.drawmode != 2)
            {
                this.X = X;
                this.Y = Y;
                if (rif != null)
                {
                    this.X -= rif.x;
                    this.Y -= rif.y;
                }
            }
            return true;
        }
        /// <summary>
        /// Adds four commands keyed by title to whatever the base class returns. Because
        /// Dictionary.Add throws on a duplicate key, the base dictionary must not already contain
        /// "Properties", "Update", "Localize" or "Graph".
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (object.Equals(cmds, null)) cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Properties";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            // Update and Localize both use cmd 17 and differ only in their cmd_cad value (6 and
            // 15).
            cmd.cmd = 17;
            cmd.cmd_cad = 6;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Update";
            cmd.icon = 0x43F;
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.drawmode = 1;
            cmds.Add(cmd.title, cmd);

 
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 17;
            cmd.cmd_cad = 15;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Localize";
            cmd.icon = 10;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);
            
            
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 12;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Graph";
            cmd.icon = 0xFA;
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);
            return cmds;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
			// The action itself is executed by the base implementation.
			return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion

        #region tables
        public static string[] _ListofStili = null;
        /// <summary>
        /// Because the values are exclusive, the property grid offers only a fixed dropdown; values
        /// come from the shared style list for the Stile property and from nothing for any other
        /// property.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Stile"))
                {
                    return new StandardValuesCollection(csiEpanetNode._ListofStili);
                }
                return null;
            }
        }


        #endregion


        #region properties

        // General
        [Description("Name")]
        [Category(catGeneral)]
        [Position(1,1,1)]
        public string Name
        {
            set
            {
                // A value that fails the primary-key check is not stored, and the existing name
                // stays.
                if (checkPrimaryKey("Name",value)) setVar("Name", value);
                else
                    showPrimaryKey("Name");
            }
            get
            {
                return getVarS("Name");
            }
        }

        [Description("Stile")]
        [Category(catGeneral)]
		[TypeConverter(typeof(objStringConverter))]
		public string Stile
		{
            set
            {
                setVar("Stile", value);
                // A style change redraws the node at once, since the style decides which block and
                // scale getShape2D uses.
                redraw();
            }
            get
            {
                // When the list is loaded, the first entry is passed to getCheckString along with
                // the stored value. Before loading, the getter returns the placeholder, which init
                // treats as unset.
                if (_ListofStili!=null)
                    return this.getCheckString("Stile",_ListofStili[0]);
                else
                    return "(non assegnato)";
            }
		}
        [DisplayName("Has coords")]
        [Description("Has coords")]
        [Category(catGeneral)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Extended(true)]
        public bool HasCoords
        {
            set
            {
                setVar("HasCoords", value);
            }
            get
            {
                return getVarB("HasCoords");
            }
        }
        [SdM(uSdM.m,uSdM.ft)]
        [DisplayName("X-Coordinate")]
        [Description("X-Coordinate")]
        [Category(catGeneral)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double X
        {
            set
            {
                setVar("X", value);
            }
            get
            {
                return getVarD("X");
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Y-Coordinate")]
        [Description("Y - Coordinate")]
        [Category(catGeneral)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Y
        {
            set
            {
                setVar("Y", value);
            }
            get
            {
                return getVarD("Y");
            }
        }
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Description")]
        [Category(catGeneral)]
        public string Description
        {
            set
            {
                setVar("Description", value);
            }
            get
            {
                return getVarS("Description");
            }
        }
        [Description("Tag")]
        [Category(catGeneral)]
        public string Tag
        {
            set
            {
                setVar("Tag", value);
            }
            get
            {
                return getVarS("Tag");
            }
        }


        // Results
        [DisplayName("Pressure")]
        [Description("Pressure")]
        [Category(catResults)]
        public double Pressure
        {
            get
            {
                return getVarD("Pressure");
            }
        }
        [DisplayName("Quality")]
        [Description("Quality")]
        [Category(catResults)]
        public double Quality
        {
            get
            {
                return getVarD("Quality");
            }
        }


        #endregion

    }
}
