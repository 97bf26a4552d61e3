/*
 * A plant (tree, shrub) of the building-site component csiBuildMod (type 3178, "Pianta"), an element
 * with its typology ("Piante", "Pianta.default") beside the fences and the pools.
 */
namespace selbeZa
{
    public class csiPianta : csiElement
    {
        public csiPianta(csiComponent component) : base(component)
        {
        }

        public csiPianta(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override string objectName()
        {
            return "Pianta";
        }

        public override int csiType()
        {
            return 3178;
        }
    }
}
