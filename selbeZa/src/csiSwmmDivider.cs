/*
 * Defines a divider node type with its own name, list name, type code, icon and tooltip; the rest
 * comes from csiSwmmNode. The static add creates the data row and applies defaults first. It then
 * sets the name, position, description and tag, so the caller's values replace the defaults, and
 * registers the divider last.
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiSwmmDivider : csiSwmmNode
    {

        public csiSwmmDivider(csiComponent component)
            : base(component)
        {
        }

        /// <summary>
        /// The index constructor always runs init. The single-argument constructor used by add
        /// never does.
        /// </summary>
        public csiSwmmDivider(csiComponent component, int index)
            : base(component, index)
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

        public override string objectName()
        {
            return "SwmmDivider";
        }

        public override string objectListName()
        {
            return "SwmmDividers";
        }

        public override int csiType()
        {
            return csiCodeOT.OT_SWMM_DIVIDER;
        }

        public override int getIcon(int mode)
        {
            if (mode == 1)
                return csiResources.ICON_SWM_DIVIDER_NODE;
            else
                return csiResources.ICON_SWM_DIVIDER_NODE;
        }

        public static csiSwmmDivider add(csiComponent component, string Name, double X, double Y, string Description, string Tag)
        {
            csiSwmmDivider d = new csiSwmmDivider(component);
            d.createDataRow();
            d.setDefault();
            d.Name = Name;
            d.X = X;
            d.Y = Y;
            d.Description = Description;
            d.Tag = Tag;
            component.addNewObject(d);
            return d;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            return "Divider." + Name;
        }

    }

}
