/*
 * Converter whose Export passes the component, itself and the object type to
 * csiActionCommand.exportExcel, then always returns true.
 */
using System.Windows.Forms;
using System.Drawing.Design;

namespace selneNor
{
    public class csiConvertXls : csiConvert
    {
        public csiConvertXls(csiComponent component) : base(component) { }

        public override bool Export(int ot_type, string filename)
        {
            csiActionCommand.exportExcel(component, this, ot_type);
            return true;
        }
    }
}
