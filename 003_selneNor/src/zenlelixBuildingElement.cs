/*
 * Building element on zenlelixElement, like zenlelixDistributionElement but without getNomePiano;
 * the constructors and both reset methods just forward to the base.
 */
namespace selneNor
{
    public class zenlelixBuildingElement : zenlelixElement
    {
        public zenlelixBuildingElement(zenlelixComponent component) : base(component,0)
        {
        }

        public zenlelixBuildingElement(zenlelixComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// init runs at most once, and only when bInit is true, through this class's override.
        /// </summary>
        public zenlelixBuildingElement(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
    }
}
