    /*
     * Exports data to Excel by passing the owning component, this converter and the requested
     * object type to csiActionCommand.exportExcel. Export then returns true, so callers always see
     * success.
     */
    using System;

namespace selbeZa
{
    #region csiConvertXls
    //===========================================
    // csiConvertXls
    //===========================================
    public class csiConvertXls : csiConvert
    {
        public csiConvertXls(csiComponent component) :
            base(component)
        { }

        //-----------------------------------------------------------------------
        public override Boolean Export(int ot_type, String filename)
        {
            csiActionCommand.exportExcel(component, this, ot_type);
            return true;
        }
    } // endregion
    #endregion csiConvertXls
}
