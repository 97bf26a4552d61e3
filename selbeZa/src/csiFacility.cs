/*
 * Facility as a spatial structure element, parallel to csiFacilityPart; it defines no members,
 * and every call reaches csiSpatialStructureElement unchanged.
 */
namespace selbeZa
{
    public class csiFacility : csiSpatialStructureElement
    {
        public csiFacility(csiComponent component) : base(component,0)
        {
        }

        public csiFacility(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Chaining to the two-argument base constructor keeps init from running twice when bInit
        /// is true.
        /// </summary>
        public csiFacility(csiComponent component, int index, bool bInit) : base(component, index)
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
