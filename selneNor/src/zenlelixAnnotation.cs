/*
 * Annotation product on zenlelixProduct with no members of its own; every constructor forwards the
 * component and index, and init and setDefault defer to the base.
 */
namespace selneNor
{
    public class zenlelixAnnotation : zenlelixProduct
    {
        public zenlelixAnnotation(zenlelixComponent component) : base(component,0)
        {
        }

        public zenlelixAnnotation(zenlelixComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Calls the virtual init only when bInit is true, after the base constructor finishes.
        /// </summary>
        public zenlelixAnnotation(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
