/*
 * Models a conduit link between an inlet node and an outlet node, with each field stored through
 * the base class's named variables (getVarS, getVarD, setVar). The static add method builds a
 * conduit in a fixed order: it creates the data row, applies defaults, sets the name and end
 * nodes, saves the vertices, and only then registers the conduit with the component. In the
 * property editor, Shape is a dropdown limited to SWMM._ListofShapes.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiSwmmConduit : csiSwmmLink, ICsiPolyline
    {
        public csiSwmmConduit(csiComponent component) : base(component) { }
        public csiSwmmConduit(csiComponent component, int index) : base(component, index) { }

        /// <summary>
        /// Only this constructor can run init, and only when bInit is true.
        /// </summary>
        public csiSwmmConduit(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // The default shape is the first entry of SWMM._ListofShapes, so that list must hold
            // at least one item.
            Shape = SWMM._ListofShapes[0];
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName() { return "SwmmConduit"; }
        public override string objectListName() { return "SwmmConduits"; }

        public override int csiType() { return 1002; }
        public override int getIcon(int mode) { return 1243; }

        public override string getTooltip(csiDrawMode mode)
        {
            string tooltip = "Conduit." + Name + " (" + Inlet + "-" + Outlet + ")";
            // The "0.##" format keeps at most two decimals and drops trailing zeros, so 12.345
            // shows as 12.35 and 12.0 as 12.
            tooltip += "\nLenght:" + Length.ToString("0.##");
            tooltip += "\nShape:" + Shape;
            return tooltip;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiSwmmConduit obj = (csiSwmmConduit)csiObj;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmdKey = component.getCommandKey(getCommands(), action);

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public static csiSwmmConduit add(csiComponent component, string Name, string Inlet, string Outlet, List<point3D> vertices)
        {
            csiSwmmConduit conduit = new csiSwmmConduit(component);
            conduit.createDataRow();
            // Defaults are applied before the caller's values, so the name, nodes and coordinates
            // set below replace them.
            conduit.setDefault();

            conduit.Name = Name;
            conduit.Inlet = Inlet;
            conduit.Outlet = Outlet;
            // A null vertices list throws here, before the conduit is registered.
            conduit.saveCoords(0, inpLine(vertices));

            component.addNewObject(conduit);
            return conduit;
        }

        [Description("Name of the shape of conduit"),
        Category("A) General"),
        TypeConverter(typeof(objStringConverter))]
        public string Shape
        {
            get { return getVarS("Shape"); }
            set { setVar("Shape", value); }
        }

        [Description("Manning's roughness coefficient"),
        Category("A) General"),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Roughness
        {
            get { return getVarD("Roughness"); }
            set { setVar("Roughness", value); }
        }

        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Returning true makes the editor reject typed text that is not in the list.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only a property named Shape gets the list. For any other property, null means
                // there are no standard values.
                if (context.PropertyDescriptor.Name.Equals("Shape"))
                    return new StandardValuesCollection(SWMM._ListofShapes);

                return null;
            }
        }
    }
}
