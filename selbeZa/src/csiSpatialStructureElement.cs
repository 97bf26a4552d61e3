/*
 * Spatial structure element between csiSpatialElement and csiFacility or
 * csiFacilityPart; constructors and resets pass straight through, so each init call walks the
 * whole base chain.
 */
namespace selbeZa
{
    public class csiSpatialStructureElement : csiSpatialElement
    {
        public csiSpatialStructureElement(csiComponent component) : base(component,0)
        {
        }

        public csiSpatialStructureElement(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Init runs once, after the base constructor, when bInit is true.
        /// </summary>
        public csiSpatialStructureElement(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Because this override only calls base, a subclass override that calls base.init still
        /// reaches every ancestor.
        /// </summary>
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
