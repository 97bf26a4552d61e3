/*
 * Carries the dragged vdDataObject, xpos, ypos and zPos, a VdDropEffect and a short cancel. The
 * fields match the enter and drop carriers one for one, so handlers for all three can share logic
 * that reads or rewrites dropEffect and cancel.
 */
namespace AxVDrawLib5
{
    /// <summary>
    /// Occurs when a drag-and-drop operation moves over the control
    /// </summary>
    public class _DVdrawEvents_VDDragOverExEvent
    {
        public VDrawI5.vdDataObject dataObject;
        public double xpos;
        public double ypos;
        public double zPos;
        public VDrawI5.VdDropEffect dropEffect;
        public short cancel;

        public _DVdrawEvents_VDDragOverExEvent(VDrawI5.vdDataObject dataObject, double xpos, double ypos, double zPos, VDrawI5.VdDropEffect dropEffect, short cancel)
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
