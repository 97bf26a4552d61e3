/*
 * Provides the cost-estimate panel for the water supply network. It adds only its object name and
 * type number to the base panel, and both constructors pass straight to the base, with the
 * one-argument form using index 0.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using System.Drawing.Drawing2D;
using System.Data.SqlClient;


namespace selbeZa
{
    public class csiComputoReteAcquedotto : csiPannelloComputo
    {
       
        public csiComputoReteAcquedotto(csiComponent component) : base(component, 0)
        {
        }

        public csiComputoReteAcquedotto(csiComponent component, int index) : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName() { return "ComputoReteAcquedotto"; }
        public override int csiType() { return 3172; }
    }


}
