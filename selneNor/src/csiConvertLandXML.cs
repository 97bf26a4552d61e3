/*
 * Converter that only overrides Import: a missing input file returns false, and an existing file
 * returns false as well.
 */
using System.IO;
using System.Windows.Forms;
using System.Drawing.Design;

namespace selneNor
{
    public class csiConvertLandXML : csiConvert
    {
        public csiConvertLandXML(csiComponent component) : base(component) { }

        public override bool Import(int ot_type, string filename)
        {
            //file di input
            if (!File.Exists(filename))
                return false;

            return false;
        }
    }
}
