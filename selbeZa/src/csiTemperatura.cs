/*
 * Temperatura del modello: archive record of which the component keeps one (checkOnLoad creates it
 * with checkSingleObj and makes it the current one with setCurrentObject).
 */
namespace selbeZa
{
    public class csiTemperatura : csiObject
    {
        public csiTemperatura(csiComponent component) : base(component, 0)
        {
        }

        public csiTemperatura(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "Temperatura";
        }

        public override string objectListName()
        {
            return "Temperature";
        }

        public override int csiType()
        {
            return (int)ot_cost.ot_temperatura;
        }
    }
}
