/*
 * Facility part as a spatial structure element; constructors default the index to 0, and init and
 * setDefault run the chain up through csiSpatialElement and csiProduct.
 */
namespace selbeZa
{
    public class csiFacilityPart : csiSpatialStructureElement
    {
        public csiFacilityPart(csiComponent component) : base(component,0)
        {
        }

        public csiFacilityPart(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// With bInit false, init does not run here, so it is left to the caller.
        /// </summary>
        public csiFacilityPart(csiComponent component, int index, bool bInit) : base(component, index)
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
