/*
 * Keeps only the vdDataObject; unlike the enter, over and drop carriers, it has no position,
 * effect or cancel field.
 */
namespace AxVDrawLib5
{
    /// <summary>
    /// Occurs when a drag-and-drop operation leaves the control
    /// </summary>
    public class _DVdrawEvents_VDDragLeaveExEvent
    {
        public VDrawI5.vdDataObject dataObject;

        public _DVdrawEvents_VDDragLeaveExEvent(VDrawI5.vdDataObject dataObject)
        {
            this.dataObject = dataObject;
        }
    }
}
