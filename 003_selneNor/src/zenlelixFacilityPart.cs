/*
 * Facility part as a spatial structure element; constructors default the index to 0, and init and
 * setDefault run the chain up through zenlelixSpatialElement and zenlelixProduct.
 */
namespace selneNor
{
    public class zenlelixFacilityPart : zenlelixSpatialStructureElement
    {
        public zenlelixFacilityPart(zenlelixComponent component) : base(component,0)
        {
        }

        public zenlelixFacilityPart(zenlelixComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// With bInit false, init does not run here, so it is left to the caller.
        /// </summary>
        public zenlelixFacilityPart(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
