/*
 * An earthworks record (type 492, "MovimentoTerra"), registered with the territory and profile objects
 * without a default typology.
 */
namespace selbeZa
{
    public class csiMovimentoTerra : csiObject
    {
        public csiMovimentoTerra(csiComponent component) : base(component, 0)
        {
        }

        public csiMovimentoTerra(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override string objectName()
        {
            return "MovimentoTerra";
        }

        public override string objectListName()
        {
            return "MovimentiTerra";
        }

        public override int csiType()
        {
            return 492;
        }
    }
}
