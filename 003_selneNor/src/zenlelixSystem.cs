/*
 * System grouping built on zenlelixGroup; its constructors, init and setDefault all forward to the
 * group base, so any reset logic lives there.
 */
namespace selneNor
{
    public class zenlelixSystem : zenlelixGroup
    {
        public zenlelixSystem(zenlelixComponent component) : base(component, 0)
        {
        }

        public zenlelixSystem(zenlelixComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// bInit alone decides whether init runs, because the base constructor called here does not
        /// run it.
        /// </summary>
        public zenlelixSystem(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
