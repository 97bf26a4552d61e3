/*
 * Represents an orifice link in the drainage model on top of the shared link base. The static add
 * method creates the element, fills it in and registers it with the parent component. The other
 * overrides return fixed identifiers and a tooltip, and leave defaults, setup, copying and
 * commands to the base.
 */
using System.Collections.Generic;

namespace selbeZa
{
    public class csiSwmmOrifice : csiSwmmLink, ICsiPolyline
    {
        public csiSwmmOrifice(csiComponent component) : base(component)
        {
        }

        public csiSwmmOrifice(csiComponent component, int index) : base(component, index)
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
            return "SwmmOrifice";
        }

        public override string objectListName()
        {
            return "SwmmOrifices";
        }

        public override int csiType()
        {
            return 1011;
        }

        public override int getIcon(int mode)
        {
            return 1245;
        }

        /// <summary>
        /// Adds new SWMM Orifice Link element to the model.
        /// </summary>
        /// <param name="component">Parent object.</param>
        /// <param name="Name">Element name and Inp file label.</param>
        /// <param name="Inlet">Starting node label in Inp file.</param>
        /// <param name="Outlet">Ending node label in Inp file.</param>
        /// <param name="vertices">List of vertex coordinates.</param>
        /// <returns>New Orifice element.</returns>
        public static csiSwmmOrifice add(csiComponent component, string Name, string Inlet, string Outlet,
            List<point3D> vertices)
        {
            // Defaults are applied before the caller's name and node labels, so they don't
            // overwrite those values. The element is handed to the component only after it is
            // fully filled.
            csiSwmmOrifice obj = new csiSwmmOrifice(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Name = Name;
            obj.Inlet = Inlet;
            obj.Outlet = Outlet;
            // ToArray copies the list, so later edits to the caller's list don't reach the
            // element. A null list throws NullReferenceException before anything is registered.
            obj.saveCoords(0, inpLine(vertices));
            component.addNewObject(obj);
            return obj;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // A Name of O1 gives Orifice.O1, and a null Name gives just Orifice.
            return "Orifice." + Name;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The explicit cast throws InvalidCastException when a non-null source is not an
            // orifice.
            csiSwmmOrifice obj = (csiSwmmOrifice)csiObj;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // Every action, whatever its key, is handled by the base link.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }
}
