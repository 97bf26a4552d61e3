/*
 * Defines the pump link type for the drainage model. It inherits its data handling and editing
 * from csiSwmmLink and overrides only its identity values, tooltip text, copying and command
 * handling. The static add method builds a pump in a fixed order: create its data row, apply
 * defaults, set the name and end nodes, store the route points, then register it with the
 * component.
 */
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// SWMM pump link class
    /// Pumps are directional links that move water from one node to another
    /// </summary>
    public class csiSwmmPump : csiSwmmLink, ICsiPolyline, ICsiObject
    {
        public csiSwmmPump(csiComponent component) : base(component) { }
        public csiSwmmPump(csiComponent component, int index) : base(component, index) { }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName() { return "SwmmPump"; }
        public override string objectListName() { return "SwmmPumps"; }
        public override int csiType() { return 1010; }
        public override int getIcon(int mode) { return 1244; }

        /// <summary>
        /// Static method to create and add a new pump.
        /// </summary>
        public static csiSwmmPump add(csiComponent component, string Name, string Inlet, string Outlet, List<point3D> vertices)
        {
            csiSwmmPump pump = new csiSwmmPump(component);
            pump.createDataRow();
            pump.setDefault();
            pump.Name = Name;
            pump.Inlet = Inlet;
            pump.Outlet = Outlet;
            // A null vertices list throws at ToArray before addNewObject runs, so no half-built
            // pump is registered.
            pump.saveCoords(0, inpLine(vertices));
            // Registration comes last, so the component only ever receives a pump whose name, end
            // nodes and coordinates are already set.
            component.addNewObject(pump);
            return pump;
        }

        /// <summary>
        /// Returns a string that is displayed whenever the mouse is brought to a stop
        /// over top of a spatial object in a design plan view.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            // For a pump named P1 this gives "Pump.P1". A null name concatenates as empty, which
            // gives "Pump.".
            string tip = "Pump." + this.Name;
            return tip;
        }

        /// <summary>
        /// Copies the values of a csiSwmmPump object into this object
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiSwmmPump p = (csiSwmmPump)csiObj;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }
}
