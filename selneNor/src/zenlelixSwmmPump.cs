/*
 * Defines a pump link in the drainage network. It behaves like the other link types and differs
 * only in the constants it reports and its tooltip prefix. Callers create pumps through add, which
 * sets up a data row, fills in the name, end nodes and vertices, and registers the pump with the
 * component.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using selneNor.core;
using selneNor.componentInterfaces;
using selneNor.renderData;

namespace selneNor
{
    public class zenlelixSwmmPump: zenlelixSwmmLink, IZenlelixPolyline, IZenlelixObject
    {
        #region Constructros
        public zenlelixSwmmPump(zenlelixComponent component) : base(component) { }
        public zenlelixSwmmPump(zenlelixComponent component, int index) : base(component, index) { }
        public override void setDefault() {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        #endregion

        #region Get properties
        // component types;
        public override string objectName() { return zenlelixObjectName.SwmmPump.ToString(); }
        public override string objectListName() { return zenlelixObjectListName.SwmmPumps.ToString(); }
        public override int zenlelixType() { return (int)zenlelixObjectType.ObjectModel_SwmmPump; }
        /// <summary>
        /// The mode is not consulted, so the pump always reports the same icon.
        /// </summary>
        public override int getIcon(int mode) { return (int)zenlelixIcon.SwmmPump; }
        #endregion

        #region Add Data
        /// <summary>
        /// The row must exist before setDefault and the property setters run. Registering the pump
        /// last means the component never receives a half-filled pump.
        /// </summary>
        public static zenlelixSwmmPump add(zenlelixComponent component, string Name, string Inlet, string Outlet, List<point3D> vertices)
        {
            zenlelixSwmmPump obj = new zenlelixSwmmPump(component);
            // create new data;
            obj.createDataRow();
            obj.setDefault();
            // add data;
            obj.Name = Name;
            obj.Inlet = Inlet;
            obj.Outlet = Outlet;
            
            // Passing a null list throws at this point, leaving the pump unregistered.
            obj.saveCoords(vertices.ToArray());
            component.addNewObject(obj);
            return obj;
        }
        #endregion

        #region Others
        public override string getTooltip(zenlelixDrawMode mode) {
            // A pump named P1 gets the tooltip Pump.P1, using the Pump name rather than the
            // SwmmPump name that objectName returns.
            string tooltip = zenlelixObjectName.Pump.ToString() + "." + Name;
            return tooltip;
        }
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixSwmmPump obj = (zenlelixSwmmPump)zenlelixObj;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // execute custom action;
            string commandKey = component.getCommandKey(getCommands(), action);
            // The pump adds no action handling of its own; the base class decides the outcome.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
    }
}
