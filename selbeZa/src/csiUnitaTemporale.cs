/*
 * Unita temporale del modello: archive record of which the component keeps one (checkOnLoad creates it
 * with checkSingleObj and makes it the current one with setCurrentObject).
 */
namespace selbeZa
{
    public class csiUnitaTemporale : csiObject
    {
        public csiUnitaTemporale(csiComponent component) : base(component, 0)
        {
        }

        public csiUnitaTemporale(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "UnitaTemporale";
        }

        public override string objectListName()
        {
            return "Unita temporali";
        }

        public override int csiType()
        {
            return (int)ot_cost.ot_unita_temporale;
        }
    }
}
