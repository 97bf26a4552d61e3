/*
 * Defines an outlet link in the drainage network, built on the same link base as orifices and
 * pumps. The add method builds a complete outlet in one call and registers it with the component.
 * Type name, list name, type code and icon identify it to the engine, while initialisation,
 * copying and actions pass straight to the base class.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using selneNor.core;
using selneNor.componentInterfaces;
using selneNor.renderData;

namespace selneNor
{
    public class zenlelixSwmmOutlet : zenlelixSwmmLink, IZenlelixPolyline, IZenlelixObject
    {
        #region Constructros
        public zenlelixSwmmOutlet(zenlelixComponent component) : base(component) { }
        public zenlelixSwmmOutlet(zenlelixComponent component, int index) : base(component, index) { }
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
        public override string objectName() { return zenlelixObjectName.SwmmOutlet.ToString(); }
        public override string objectListName() { return zenlelixObjectListName.SwmmOutlet.ToString(); }
        public override int zenlelixType() { return (int)zenlelixObjectType.ObjectModel_SwmmOutlet; }
        /// <summary>
        /// The same outlet icon is returned whatever mode is requested.
        /// </summary>
        public override int getIcon(int mode) { return (int)zenlelixIcon.SwmmOutlet; }
        #endregion

        #region Add Data
        /// <summary>
        /// Defaults are applied before Name, Inlet and Outlet are assigned, so the caller's values
        /// are the ones that remain. The object reaches the component only after its coordinates
        /// are saved.
        /// </summary>
        public static zenlelixSwmmOutlet add(zenlelixComponent component, string Name, string Inlet, string Outlet, List<point3D> vertices)
        {
            zenlelixSwmmOutlet obj = new zenlelixSwmmOutlet(component);
            // create new data;
            obj.createDataRow();
            obj.setDefault();
            // add data;
            obj.Name = Name;
            obj.Inlet = Inlet;
            obj.Outlet = Outlet;

            // The vertex list is copied into an array in its given order, inlet end first if
            // callers follow that convention.
            obj.saveCoords(vertices.ToArray());
            component.addNewObject(obj);
            return obj;
        }
        #endregion

        #region Others
        public override string getTooltip(zenlelixDrawMode mode) {
            // The tooltip uses the Outlet name rather than SwmmOutlet, so a link named OUT1 shows
            // as Outlet.OUT1.
            string tooltip = zenlelixObjectName.Outlet.ToString() + "." + Name;
            return tooltip;
        }
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixSwmmOutlet obj = (zenlelixSwmmOutlet)zenlelixObj;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // execute custom action;
            string commandKey = component.getCommandKey(getCommands(), action);
            // Every action goes to the base class unchanged, and its result is returned as is.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
    }
}
