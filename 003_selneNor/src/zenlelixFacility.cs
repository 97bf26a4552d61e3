/*
 * Facility as a spatial structure element, parallel to zenlelixFacilityPart; it defines no members,
 * and every call reaches zenlelixSpatialStructureElement unchanged.
 */
namespace selneNor
{
    public class zenlelixFacility : zenlelixSpatialStructureElement
    {
        public zenlelixFacility(zenlelixComponent component) : base(component,0)
        {
        }

        public zenlelixFacility(zenlelixComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Chaining to the two-argument base constructor keeps init from running twice when bInit
        /// is true.
        /// </summary>
        public zenlelixFacility(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
