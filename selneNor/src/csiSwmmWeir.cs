/*
 * Defines a weir as a polyline link between two named nodes, using the base link for storage,
 * defaults and command handling. The static add builds a weir from a name, endpoints and vertices,
 * then registers it with the component.
 */
using System.Collections.Generic;
using static selneNor.core;

namespace selneNor
{
    public class csiSwmmWeir : csiSwmmLink, ICsiPolyline, ICsiObject
    {
        public csiSwmmWeir(csiComponent component) : base(component)
        {
        }

        public csiSwmmWeir(csiComponent component, int index) : base(component, index)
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

        public override string objectName() { return "SwmmWeir"; }
        public override string objectListName() { return "SwmmWeir"; }
        public override int csiType() { return 1012; }
        public override int getIcon(int mode) { return 1246; }


        /// <summary>
        /// Defaults are applied before the name, inlet and outlet are assigned, so the caller's
        /// values are not overwritten. A null vertex list throws before anything is registered.
        /// </summary>
        public static csiSwmmWeir add(csiComponent component, string Name, string Inlet, string Outlet, List<point3D> vertices)
        {
            var dataObj = new csiSwmmWeir(component);
            dataObj.createDataRow();
            dataObj.setDefault();
            dataObj.Name = Name;
            dataObj.Inlet = Inlet;
            dataObj.Outlet = Outlet;
            dataObj.saveCoords(vertices.ToArray());

            // The weir reaches the component only after it is fully populated.
            component.addNewObject(dataObj);
            return dataObj;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // A null Name yields just "Weir.".
            var rs = "Weir." + Name;
            return rs;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // The cast throws when the source is not a weir, after the base copy has already run.
            var sourceObj = (csiSwmmWeir)csiObj;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            var checkkey = component.getCommandKey(getCommands(), action);


            // Every action is decided by the base link handling.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }
}
