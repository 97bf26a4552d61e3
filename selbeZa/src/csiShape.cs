/*
 * Names of the shape properties shared by the drawn elements (the second end point X2/Y2 of the
 * linear elements), used by the elements that show or hide them in the property grid.
 */
namespace selbeZa
{
    public class csiShape
    {
        public const string __PROP_X2 = "X2";
        public const string __PROP_Y2 = "Y2";
    }
}
