/*
 * Delivers the dropped vdDataObject with xpos, ypos and zPos, the proposed VdDropEffect and a
 * short cancel. All of these are public, so a handler can change the effect or cancel in place,
 * and the caller holding this instance sees the change.
 */
namespace AxVDrawLib5
{
    /// <summary>
    /// Occurs when a  drag-and-drop operation is completed  and the drop target is a VDrawControl
    /// </summary>
    public class _DVdrawEvents_VDDragDropExEvent
    {
        public VDrawI5.vdDataObject dataObject;
        public double xpos;
        public double ypos;
        public double zPos;
        public VDrawI5.VdDropEffect dropEffect;
        public short cancel;

        public _DVdrawEvents_VDDragDropExEvent(VDrawI5.vdDataObject dataObject, double xpos, double ypos, double zPos, VDrawI5.VdDropEffect dropEffect, short cancel)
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
