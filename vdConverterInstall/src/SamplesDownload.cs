/*
 * The samples dialog that OnAfterInstall shows modally at the end of a developer install. It was
 * missing from the sources; written from its only caller (new, then ShowDialog with the setup
 * window as owner) as a plain form with its caption.
 */
using System.Windows.Forms;

namespace vdConverterInstall
{
    public class SamplesDownload : Form
    {
        public SamplesDownload()
        {
            this.Text = "MiviTro Samples Download";
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
