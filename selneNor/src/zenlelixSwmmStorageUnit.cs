/*
 * Defines a storage unit as a further kind of zenlelixSwmmNode, with its own type number 1009,
 * list names, tree icon and a tooltip of the form Storage.<Name>. setDefault and init only pass
 * control to the base class, so defaults and setup are those of zenlelixSwmmNode. The add factory
 * creates a data row, applies defaults, sets name, position, description and tag, and only then
 * registers the object with the component.
 */
using System.Drawing.Design;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    public class zenlelixSwmmStorageUnit : zenlelixSwmmNode
    {
        #region Methods

        public zenlelixSwmmStorageUnit(zenlelixComponent component) : base(component)
        {
        }

        /// <summary>
        /// Binds to an existing record by index and runs init; the single-argument constructor used
        /// by add does not.
        /// </summary>
        public zenlelixSwmmStorageUnit(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        #endregion

        #region Overrides

        #region Static data

        public override string objectName() { return "SwmmStorageUnit"; }
        public override string objectListName() { return "SwmmStorageUnits"; }
        public override int zenlelixType() { return 1009; }

        #endregion

        #region Treeview

        public override int getIcon(int mode) { return 1242; }

        #endregion

        #region Create new object from code

        /// <summary>
        /// The row must exist before setDefault and the property setters write into it.
        /// </summary>
        public static zenlelixSwmmStorageUnit add(zenlelixComponent component, string Name, double X, double Y, string Description, string Tag)
        {
            zenlelixSwmmStorageUnit obj = new zenlelixSwmmStorageUnit(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Name = Name;
            obj.X = X;
            obj.Y = Y;
            obj.Description = Description;
            obj.Tag = Tag;
            component.addNewObject(obj);
            return obj;
        }

        #endregion

        #region Graphics

        public override string getTooltip(zenlelixDrawMode mode)
        {
            // For a unit named S1 this gives Storage.S1.
            string t = "Storage." + Name;
            return t;
        }

        #endregion

        #endregion
    }
}
