/*
 * Time pattern of the simulation environment (type 182): a named list of multipliers, as csiPattern,
 * that the SWMM export writes into [PATTERNS].
 */
namespace selbeZa
{
    public class csiTimePattern : csiPattern
    {
        public csiTimePattern(csiComponent component) : base(component)
        {
        }

        public csiTimePattern(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "TimePattern";
        }

        public override string objectListName()
        {
            return "TimePattern";
        }

        public override int csiType()
        {
            return csiDataStore.ObjTypes.csiTimePattern;
        }
    }
}
