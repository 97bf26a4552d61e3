/*
 * Specialises the node as type 1007, so getShape2D draws it as a triangle. It has fixed object and
 * list names, icon 1240 and a tooltip prefixed with "Outfall.". add creates a new instance, fills
 * it and registers it with the component.
 */
using System.ComponentModel;
using System.Drawing.Design;


using selneNor.core;
using static selneNor.core.csiLib;

namespace selneNor
{
    public class csiSwmmOutfall : csiSwmmNode
    {
        
        public csiSwmmOutfall(csiComponent component) :base(component)
        {
        }
        
        public csiSwmmOutfall(csiComponent component,int index) : base(component, index)
        {
            // As in the base class, only this constructor calls init, which loads the map needed
            // by getRif.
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

        public override string objectName()
        {
            return "SwmmOutfall";
        }

        public override string objectListName()
        {
            return "SwmmOutfalls";
        }

        public override int csiType()
        {
            return 1007;
        }

        public override int getIcon(int mode)
        {
            return 1240;
        }

        /// <summary>
        /// Follows the same order as newGraphObject: data row, then defaults, then the given
        /// values, then registration. A Name that fails the primary-key check leaves the default
        /// name in place.
        /// </summary>
        public static csiSwmmOutfall add(csiComponent component,string Name, double X, double Y, string Description, string Tag)
        {
            csiSwmmOutfall e = new csiSwmmOutfall(component);
            e.createDataRow();
            e.setDefault();
            e.Name = Name;
            e.X = X;
            e.Y = Y;
            e.Description = Description;
            e.Tag = Tag;
            component.addNewObject(e);
            return e;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // The prefix marks the object kind; an empty Name yields just "Outfall.".
            string tooltip = "Outfall." + Name;
            return tooltip;
        }

    }
}
