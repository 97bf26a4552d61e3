    using System;

namespace selbeZa
{
    #region zenlelixConvertXls
    //===========================================
    // zenlelixConvertXls
    //===========================================
    public class zenlelixConvertXls : zenlelixConvert
    {
        public zenlelixConvertXls(zenlelixComponent component) :
            base(component)
        { }

        //-----------------------------------------------------------------------
        public override Boolean Export(int ot_type, String filename)
        {
            zenlelixActionCommand.exportExcel(component, this, ot_type);
            return true;
        }
    } // endregion
    #endregion zenlelixConvertXls
}
