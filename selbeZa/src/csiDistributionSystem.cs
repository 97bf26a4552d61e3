/*
 * Distribution system that adds no state: constructors pass the component and index (0 when
 * omitted) to csiSystem, and init and setDefault run only the inherited chain.
 */
namespace selbeZa
{
    public class csiDistributionSystem : csiSystem
    {
        public csiDistributionSystem(csiComponent component) : base(component,0)
        {
        }

        public csiDistributionSystem(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// The base two-argument constructor runs no init, so init runs once, after base
        /// construction, and only when bInit is true.
        /// </summary>
        public csiDistributionSystem(csiComponent component, int index, bool bInit) : base(component, index)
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
