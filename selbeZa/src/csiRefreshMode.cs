/*
 * What a property change must refresh in the views: the extension data, the 2D and the 3D drawings
 * (component.UpdateViews reads the three flags).
 */
namespace selbeZa
{
    public class csiRefreshMode
    {
        public bool bExtension;
        public bool bDraw2D;
        public bool bDraw3D;

        public csiRefreshMode(bool bExtension, bool bDraw2D, bool bDraw3D)
        {
            this.bExtension = bExtension;
            this.bDraw2D = bDraw2D;
            this.bDraw3D = bDraw3D;
        }
    }
}
