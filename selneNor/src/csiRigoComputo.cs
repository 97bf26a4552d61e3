/*
 * Holds one measurement row of an estimate line, with a description, a count of similar parts and
 * up to three dimensions. The row stays tied to its line through Link, which add copies from the
 * csiVoceComputo passed in. Its quantity is never entered directly: getQta multiplies whichever of
 * the four values are nonzero, and the Qta property recomputes that product and stores it on each
 * read.
 */
using System;

namespace selneNor
{
    public class csiRigoComputo : csiObject
    {
        public csiRigoComputo(csiComponent component) :
            base(component, 0)
        {
        }
        public csiRigoComputo(csiComponent component, int index) :
            base(component, index)
        {
        }
        public override string objectName() { return "RigoComputo"; }
        public override string objectListName() { return "Righi Computo"; }
        public override int csiType() { return (int)objectTypes.otComputoRigo; }

        /// <summary>
        /// Every row passes the check in every mode.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override int getIcon(int mode) { return 264; }
        /// <summary>
        /// The row is created and defaulted before its fields are set, and it is registered with
        /// the component last. Qta is not set here; it is computed when read.
        /// </summary>
        public static csiRigoComputo add(csiComponent component, csiVoceComputo voce, string Descrizione, 
                double nps, double lung, double larg, double alt)
        {
            csiRigoComputo ob = new csiRigoComputo(component);
            ob.createDataRow();
            ob.setDefault();
            ob.Link = voce.getLink();
            ob.Descrizione = Descrizione;
            ob.NPS = nps;
            ob.Lung = lung;
            ob.Larg = larg;
            ob.Alt = alt;
            component.addNewObject(ob);
            return ob;
        }
        /// <summary>
        /// Zero factors are skipped rather than multiplied in. For example, NPS 2, Lung 3, Larg 0
        /// and Alt 0.5 give 2 × 3 × 0.5 = 3. Only when all four values are zero is the result 0
        /// instead of the starting 1. Negative values are multiplied in as they are.
        /// </summary>
        public double getQta()
        {
            double qta = 1.0F;
            if (NPS != 0) qta *= NPS;
            if (Lung != 0) qta *= Lung;
            if (Larg != 0) qta *= Larg;
            if (Alt != 0) qta *= Alt;
            if (NPS == 0 && Lung == 0 && Larg == 0 && Alt == 0) qta = 0;
            return qta;
        }
        [System.ComponentModel.Description("Descrizione"),
        System.ComponentModel.Category(csiPannelloComputo.catGenerale)]
        public String Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        [System.ComponentModel.Description("Numero di parti simili"),
        System.ComponentModel.Category(csiPannelloComputo.catGenerale)]
        public double NPS { get { return getVarD("NPS"); } set { setVar("NPS", value); } }
        [System.ComponentModel.Description("Lunghezza"),
        System.ComponentModel.Category(csiPannelloComputo.catGenerale),
        System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lung { get { return getVarD("Lung"); } set { setVar("Lung", value); } }
        [System.ComponentModel.Description("Lunghezza"),
        System.ComponentModel.Category(csiPannelloComputo.catGenerale),
        System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Larg { get { return getVarD("Larg"); } set { setVar("Larg", value); } }
        [System.ComponentModel.Description("Altezza/Peso"),
        System.ComponentModel.Category(csiPannelloComputo.catGenerale),
        System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Alt { get { return getVarD("Alt"); } set { setVar("Alt", value); } }
        /// <summary>
        /// The property is read-only. Each read writes getQta's current product to the Qta field
        /// through setVarD and returns what that call returns, so the stored value follows the last
        /// read.
        /// </summary>
        [System.ComponentModel.DisplayName("Quantità"),
        System.ComponentModel.Description("Quantità"),
        System.ComponentModel.Category(csiPannelloComputo.catGenerale),
        System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qta { get { return setVarD("Qta", getQta()); } }
    }
}
