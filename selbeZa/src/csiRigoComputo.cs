/*
 * Defines an estimate row of type 103 that belongs to an estimate entry through the link copied
 * from it, and holds a description plus four dimensions. The quantity is derived by multiplying
 * whichever dimensions are non-zero. It is exposed as a read-only property that recomputes it on
 * every read. The validation check never rejects a row.
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiRigoComputo : csiObject
    {
        public csiRigoComputo(csiComponent component) : base(component, 0) { }

        public csiRigoComputo(csiComponent component, int index) : base(component, index) { }

        public csiRigoComputo(csiComponent component, int index, bool bInit) : base(component, index) { }

        public override string objectName()
        {
            return "RigoComputo";
        }
        public override string objectListName()
        {
            return "Righi Computo";
        }
        public override int csiType()
        {
            return 103;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override int getIcon(int mode)
        {
            return 264;
        }
        /// <summary>
        /// Always creates a new row with no lookup, so identical calls give separate rows. The link
        /// is taken from voce before the object is added.
        /// </summary>
        public static csiRigoComputo add(csiComponent component, csiVoceComputo voce, string Descrizione, double nps, double lung, double larg, double alt)
        {
            csiRigoComputo csiObj = new csiRigoComputo(component);
            csiObj.createDataRow();
            csiObj.setDefault();
            csiObj.Link = voce.getLink();
            csiObj.Descrizione = Descrizione;
            csiObj.NPS = nps;
            csiObj.Lung = lung;
            csiObj.Larg = larg;
            csiObj.Alt = alt;
            component.addNewObject(csiObj);
            return csiObj;
        }
        /// <summary>
        /// A zero dimension is treated as absent rather than zeroing the product. For example,
        /// NPS=2, Lung=3, Larg=0 and Alt=0.5 give 1*2*3*0.5 = 3.
        /// </summary>
        public double getQta()
        {
            double Qta = 1;
            if (NPS != 0)
                Qta *= NPS;
            if (Lung != 0)
                Qta *= Lung;
            if (Larg != 0)
                Qta *= Larg;
            if (Alt != 0)
                Qta *= Alt;
            // Without this step, a row with all four values at zero would keep the starting value
            // 1.
            if (NPS == 0 && Lung == 0 && Larg == 0 && Alt == 0)
                Qta = 0;
            return Qta;
        }
        #region Proprieta'
        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        [Description("Numero di parti simili"), Category("A) Generale")]
        public double NPS { get { return getVarD("NPS"); } set { setVar("NPS", value); } }
        [Description("Lunghezza"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lung { get { return getVarD("Lung"); } set { setVar("Lung", value); } }
        [Description("Lunghezza"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Larg { get { return getVarD("Larg"); } set { setVar("Larg", value); } }
        [Description("Altezza/Peso"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Alt { get { return getVarD("Alt"); } set { setVar("Alt", value); } }
        [DisplayName("Quantità"), Description("Quantità"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qta 
        { 
            // Each read recomputes getQta, stores it under "Qta" through setVarD, and returns what
            // that call returns.
            get { 
                return setVarD("Qta", getQta()); 
            } 
        }
        #endregion
    }
}
