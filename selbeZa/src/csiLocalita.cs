/*
 * The locality of the model (type 110, "Localita"; one per model): town, altitude and position,
 * read by the calculations that depend on the site (e.g. the altitude of the flue systems).
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiLocalita : csiObject
    {
        public csiLocalita(csiComponent component) : base(component, 0) { }
        public csiLocalita(csiComponent component, int index) : base(component, index) { }

        public override string objectName()
        {
            return "Localita";
        }

        public override string objectListName()
        {
            return "Localita";
        }

        public override int csiType()
        {
            return 110;
        }

        public override bool isSingle()
        {
            return true;
        }

        [Category("A) Generale"), Description("Comune")]
        public string Comune
        {
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }

        [Category("A) Generale"), Description("Altitudine s.l.m.")]
        public double Altitudine
        {
            get { return getVarD("Altitudine"); }
            set { setVar("Altitudine", value); }
        }
    }
}
