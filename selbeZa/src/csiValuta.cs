/*
 * Valuta del modello: archive record of which the component keeps one (checkOnLoad creates it
 * with checkSingleObj and makes it the current one with setCurrentObject).
 */
namespace selbeZa
{
    public class csiValuta : csiObject
    {
        public csiValuta(csiComponent component) : base(component, 0)
        {
        }

        public csiValuta(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "Valuta";
        }

        public override string objectListName()
        {
            return "Valute";
        }

        public override int csiType()
        {
            return (int)ot_cost.ot_currency;
        }
    }
}
