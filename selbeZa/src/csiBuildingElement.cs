/*
 * Building element on csiElement, like csiDistributionElement but without getNomePiano;
 * the constructors and both reset methods just forward to the base.
 */
namespace selbeZa
{
    public class csiBuildingElement : csiElement
    {
        public csiBuildingElement(csiComponent component) : base(component,0)
        {
        }

        public csiBuildingElement(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// init runs at most once, and only when bInit is true, through this class's override.
        /// </summary>
        public csiBuildingElement(csiComponent component, int index, bool bInit) : base(component, index)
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
