/*
 * An element of a profile's title block (type 466, "ElementoCartiglio"), registered with the profile's
 * objects (profile, stakes, reaches, annotations).
 */
namespace selbeZa
{
    public class csiElementoCartiglio : csiObject
    {
        public csiElementoCartiglio(csiComponent component) : base(component, 0)
        {
        }

        public csiElementoCartiglio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override string objectName()
        {
            return "ElementoCartiglio";
        }

        public override string objectListName()
        {
            return "ElementiCartiglio";
        }

        public override int csiType()
        {
            return 466;
        }
    }
}
