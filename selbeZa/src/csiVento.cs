/*
 * Vento del modello: archive record of which the component keeps one (checkOnLoad creates it
 * with checkSingleObj and makes it the current one with setCurrentObject).
 */
namespace selbeZa
{
    public class csiVento : csiObject
    {
        public csiVento(csiComponent component) : base(component, 0)
        {
        }

        public csiVento(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "Vento";
        }

        public override string objectListName()
        {
            return "Venti";
        }

        public override int csiType()
        {
            return (int)ot_cost.ot_vento;
        }
    }
}
