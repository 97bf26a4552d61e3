/*
 * Spatial element on csiProduct that is the shared base of csiSpatialStructureElement and,
 * through it, of facilities and facility parts; it adds no state.
 */
namespace selbeZa
{
    public class csiSpatialElement : csiProduct
    {
        public csiSpatialElement(csiComponent component) : base(component,0)
        {
        }

        public csiSpatialElement(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Only this constructor can run init; the other two leave the object for the caller to
        /// initialise.
        /// </summary>
        public csiSpatialElement(csiComponent component, int index, bool bInit) : base(component, index)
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
