/*
 * Unita di misura del modello: archive record of which the component keeps one (checkOnLoad creates it
 * with checkSingleObj and makes it the current one with setCurrentObject).
 */
namespace selbeZa
{
    public class csiUnitaMisura : csiObject
    {
        public csiUnitaMisura(csiComponent component) : base(component, 0)
        {
        }

        public csiUnitaMisura(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "UnitaMisura";
        }

        public override string objectListName()
        {
            return "Unita di misura";
        }

        public override int csiType()
        {
            return (int)ot_cost.ot_unit;
        }
    }
}
