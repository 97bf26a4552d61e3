/*
 * A rain-water manhole (type __OT_POZZETTIPLUVIALI, "PozzettoPluviale"): one of the outlets a
 * rainwater downpipe (ScaricoPluviale) can discharge into, beside the sewer manholes.
 */
namespace selbeZa
{
    public class csiPozzettoPluviale : csiPozzetto
    {
        public const int __OT_POZZETTIPLUVIALI = csiElement.__OT_POZZETTIPLUVIALI;

        public csiPozzettoPluviale(csiComponent component) : base(component) { }
        public csiPozzettoPluviale(csiComponent component, int index) : base(component, index) { }

        public override string objectName()
        {
            return "PozzettoPluviale";
        }

        public override string objectListName()
        {
            return "PozzettiPluviali";
        }

        public override int csiType()
        {
            return __OT_POZZETTIPLUVIALI;
        }
    }
}
