/*
 * Represents an outlet link in the drainage model on top of the shared link base. The static add
 * method builds the element, sets its name, end-node labels and path, and then registers it with
 * the component. The other members return fixed identifiers and a tooltip, and leave defaults,
 * setup, copying and command handling to the base.
 */
using System.Collections.Generic;

namespace selbeZa
{
    public class csiSwmmOutlet : csiSwmmLink, ICsiPolyline
    {
        public csiSwmmOutlet(csiComponent component) : base(component)
        {
        }

        public csiSwmmOutlet(csiComponent component, int index) : base(component, index)
        {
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
            return "SwmmOutlet";
        }

        public override string objectListName()
        {
            return "SwmmOutlet";
        }

        public override int csiType()
        {
            return 1013;
        }

        public override int getIcon(int mode)
        {
            return 1247;
        }

        /// <summary>
        /// Adds new SWMM Outlet Link element to the model.
        /// </summary>
        /// <param name="component">Parent object.</param>
        /// <param name="Name">Element name and Inp file label.</param>
        /// <param name="Inlet">Starting node label in Inp file.</param>
        /// <param name="Outlet">Ending node label in Inp file.</param>
        /// <param name="vertices">List of vertex coordinates.</param>
        /// <returns>New Outlet element.</returns>
        public static csiSwmmOutlet add(csiComponent component, string Name, string Inlet, string Outlet,
            List<point3D> vertices)
        {
            // Order matters here: setDefault runs before Name, Inlet and Outlet are assigned, so
            // the caller's values survive. addNewObject comes last, so the component only receives
            // a completed element.
            csiSwmmOutlet obj = new csiSwmmOutlet(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Name = Name;
            obj.Inlet = Inlet;
            obj.Outlet = Outlet;
            // The vertex list is copied by ToArray, so the stored path does not follow later
            // changes to the caller's list.
            obj.saveCoords(0, inpLine(vertices));
            component.addNewObject(obj);
            return obj;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // A Name of OL1 yields Outlet.OL1, and a null Name yields Outlet.
            return "Outlet." + Name;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // Copying from a non-null object of another type fails at this cast with
            // InvalidCastException.
            csiSwmmOutlet obj = (csiSwmmOutlet)csiObj;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // No action is handled here; all of them go to the base link.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }
}
