/*
 * Stile di rendering del modello: archive record of which the component keeps one (checkOnLoad creates it
 * with checkSingleObj and makes it the current one with setCurrentObject).
 */
namespace selbeZa
{
    public class csiStileRendering : csiObject
    {
        public csiStileRendering(csiComponent component) : base(component, 0)
        {
        }

        public csiStileRendering(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "StileRendering";
        }

        public override string objectListName()
        {
            return "Stili di rendering";
        }

        public override int csiType()
        {
            return (int)ot_cost.ot_stile_rendering;
        }
    }
}
