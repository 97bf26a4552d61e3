/*
 * Defines an orifice link in the drainage network. It shares all of its link behaviour with the
 * other link types and differs only in its type constants and tooltip prefix. New orifices come
 * from add, which fills a fresh data row and registers the object with the component; every other
 * member defers to the base class.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using selneNor.core;
using selneNor.componentInterfaces;
using selneNor.renderData;

namespace selneNor
{
    public class zenlelixSwmmOrifice : zenlelixSwmmLink, IZenlelixPolyline, IZenlelixObject
    {
        #region Constructros
        public zenlelixSwmmOrifice(zenlelixComponent component) : base(component) { }
        public zenlelixSwmmOrifice(zenlelixComponent component, int index) : base(component, index) { }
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
        public override string objectName() { return zenlelixObjectName.SwmmOrifice.ToString(); }
        public override string objectListName() { return zenlelixObjectListName.SwmmOrifices.ToString(); }
        public override int zenlelixType() { return (int)zenlelixObjectType.ObjectModel_SwmmOrifice; }
        /// <summary>
        /// The mode argument is ignored, so the same orifice icon is returned in every draw mode.
        /// </summary>
        public override int getIcon(int mode) { return (int)zenlelixIcon.SwmmOrifice; }
        #endregion

        #region Add Data
        /// <summary>
        /// The steps run in a fixed order: the row is created, then defaults are applied. After
        /// that the caller's name, end nodes and coordinates are written over those defaults. Only
        /// then is the finished object handed to the component.
        /// </summary>
        public static zenlelixSwmmOrifice add(zenlelixComponent component, string Name, string Inlet, string Outlet, List<point3D> vertices)
        {
            zenlelixSwmmOrifice obj = new zenlelixSwmmOrifice(component);
            // create new data;
            obj.createDataRow();
            obj.setDefault();
            // add data;
            obj.Name = Name;
            obj.Inlet = Inlet;
            obj.Outlet = Outlet;

            // If vertices is null, a NullReferenceException is thrown here, after the row exists
            // but before the object is registered.
            obj.saveCoords(vertices.ToArray());
            component.addNewObject(obj);
            return obj;
        }
        #endregion

        #region Others
        public override string getTooltip(zenlelixDrawMode mode) {
            // For a Name of O1 this gives Orifice.O1. A null Name leaves only Orifice followed by
            // the dot.
            string tooltip = zenlelixObjectName.Orifice.ToString() + "." + Name;
            return tooltip;
        }
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixSwmmOrifice obj = (zenlelixSwmmOrifice)zenlelixObj;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // execute custom action;
            string commandKey = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
    }
}
