/*
 * Has the same fields as the drop and drag-over carriers: the vdDataObject, the xpos, ypos and
 * zPos doubles, a VdDropEffect and a short cancel, each copied as passed. A handler can rewrite
 * dropEffect or cancel on this instance.
 */
namespace AxVDrawLib5
{
    /// <summary>
    /// Occurs when a drag-and-drop operation hovers over the VDrawControl
    /// </summary>
    public class _DVdrawEvents_VDDragEnterExEvent
    {
        public VDrawI5.vdDataObject dataObject;
        public double xpos;
        public double ypos;
        public double zPos;
        public VDrawI5.VdDropEffect dropEffect;
        public short cancel;

        public _DVdrawEvents_VDDragEnterExEvent(VDrawI5.vdDataObject dataObject, double xpos, double ypos, double zPos, VDrawI5.VdDropEffect dropEffect, short cancel)
        {
            this.dataObject = dataObject;
            this.xpos = xpos;
            this.ypos = ypos;
            this.zPos = zPos;
            this.dropEffect = dropEffect;
            this.cancel = cancel;
        }
    }
}
