using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixSwmmDivider : zenlelixSwmmNode
    {

        public zenlelixSwmmDivider(zenlelixComponent component)
            : base(component)
        {
        }

        public zenlelixSwmmDivider(zenlelixComponent component, int index)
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

        public override int zenlelixType()
        {
            return zenlelixCodeOT.OT_SWMM_DIVIDER;
        }

        public override int getIcon(int mode)
        {
            if (mode == 1)
                return zenlelixResources.ICON_SWM_DIVIDER_NODE;
            else
                return zenlelixResources.ICON_SWM_DIVIDER_NODE;
        }

        public static zenlelixSwmmDivider add(zenlelixComponent component, string Name, double X, double Y, string Description, string Tag)
        {
            zenlelixSwmmDivider d = new zenlelixSwmmDivider(component);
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

        public override string getTooltip(zenlelixDrawMode mode)
        {
            string ret = "Divider." + Name;
            return ret;
        }

    }

}
