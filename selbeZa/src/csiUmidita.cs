/*
 * Umidita relativa (unico RH del modello): archive record of which the component keeps one (checkOnLoad creates it
 * with checkSingleObj and makes it the current one with setCurrentObject).
 */
namespace selbeZa
{
    public class csiUmidita : csiObject
    {
        public csiUmidita(csiComponent component) : base(component, 0)
        {
        }

        public csiUmidita(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "Umidita";
        }

        public override string objectListName()
        {
            return "Umidita";
        }

        public override int csiType()
        {
            return (int)ot_cost.ot_umidita;
        }
    }
}
