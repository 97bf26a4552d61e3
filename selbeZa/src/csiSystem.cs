/*
 * System grouping built on csiGroup; its constructors, init and setDefault all forward to the
 * group base, so any reset logic lives there.
 */
namespace selbeZa
{
    public class csiSystem : csiGroup
    {
        public csiSystem(csiComponent component) : base(component, 0)
        {
        }

        public csiSystem(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// bInit alone decides whether init runs, because the base constructor called here does not
        /// run it.
        /// </summary>
        public csiSystem(csiComponent component, int index, bool bInit) : base(component, index)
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
