/*
 * Defines a stormwater conduit link that stores its cross-section shape in the object's variable
 * store and limits it to a shared list of shapes. It extends the base link with defaults, a fixed
 * type and icon, and a tooltip. The static add builds a conduit step by step: it creates a data
 * row, applies defaults, sets the name and end nodes, saves the vertex coordinates and registers
 * the conduit with the component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using DocumentFormat.OpenXml.Drawing.Diagrams;

using selneNor;
using selneNor.editorUI;
using selneNor.core;
using selneNor.blockModels;
using selneNor.component_objs;

namespace selneNor
{
    public class zenlelixSwmmConduit : zenlelixSwmmLink, IZenlelixPolyline
    {
        public zenlelixSwmmConduit(zenlelixComponent component) : base(component)
        {
        }

        public zenlelixSwmmConduit(zenlelixComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// The shape is read and written under the "Shape" key, and the converter below turns this
        /// property into a drop-down of allowed shapes.
        /// </summary>
        [Description("Name of the shape of conduit")]
        [Category("A) General")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public String Shape
        {
            get
            {
                return getVarS("Shape");
            }
            set
            {
                setVar("Shape", value);
            }
        }

        public override void setDefault()
        {
            base.setDefault();
            // The default shape is the first entry of the shared list, so the list must not be
            // empty when defaults are applied.
            Shape = selviRen.SWMM._ListofShapes[0];
        }

        public override void init()
        {
            base.init();
        }

        public override String objectName()
        {
            return "SwmmConduit";
        }
        public override String objectListName()
        {
            return "SwmmConduits";
        }

        public override int zenlelixType()
        {
            return 1002;
        }

        public override int getIcon(int mode)
        {
            return 1243;
        }

        /// <summary>
        /// Both flags return true, so the property grid shows a closed drop-down list and won't
        /// accept typed text outside it.
        /// </summary>
        private class objStringConverter : StringConverter
        {

            override public bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the Shape property gets the shape list. Any other property that uses this
                // converter gets null, which means no standard values.
                if (context.PropertyDescriptor.Name.Equals("Shape"))
                    return new StandardValuesCollection(selviRen.SWMM._ListofShapes);
                else
                    return null;
            }
        }

        /// <summary>
        /// `new` hides the base link's add. The defaults are applied first, so the name, inlet,
        /// outlet and vertices set afterwards override them, and the conduit is handed to the
        /// component only once it is filled in.
        /// </summary>
        public new static zenlelixSwmmConduit add(zenlelixComponent component, string Name, string Inlet, string Outlet, List<point3D> vertices)
        {
            zenlelixSwmmConduit L = new zenlelixSwmmConduit(component);            
            L.createDataRow();
            L.setDefault();
            L.Name = Name;
            L.Inlet = Inlet;
            L.Outlet = Outlet;
            L.saveCoords(vertices.ToArray());
            component.addNewObject(L);
            return L;
        }

        public override string getTooltip(zenlelixDrawMode mode)
        {
            string Info = "Conduit." + this.Name;
            // The "0.##" format keeps at most two decimals, so 12.345 shows as 12.35 and 12.5
            // shows as 12.5.
            Info += "\nLenght:" + this.Length.ToString("0.##");
            Info += "\nShape:" +this.Shape;
            return Info;
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixSwmmConduit L = (zenlelixSwmmConduit)zenlelixObj;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmdKey = component.getCommandKey(getCommands(), action);

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }
}
