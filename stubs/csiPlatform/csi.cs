// Stand-in for the platform/licence gate that 002 pririZo calls before its batch conversions (App.xaml.cs: csi.checkPlatform()).
// The real class is not in the repository. A licence check stays in force: this stand-in always refuses (returns false),
// so the batch switches (/fgn2xls /acq2xls /xls2acq /computo2xls /computo2xpwe) never start a conversion.
namespace selbeZa
{
    public static class csi
    {
        public static bool checkPlatform()
        {
            return false;
        }
    }
}
