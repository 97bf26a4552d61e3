/*
 * Supplies a vdRender, an actionType string, the referencePoint and currentPoint as vdxyz, and a
 * short cancel that a handler may overwrite in place. Nothing here checks the points for null.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_CommandActionDrawEvent
    {
        public VDrawI5.vdRender render;
        public string actionType;
        public VDrawI5.vdxyz referencePoint;
        public VDrawI5.vdxyz currentPoint;
        public short cancel;

        public _DVdrawEvents_CommandActionDrawEvent(VDrawI5.vdRender render, string actionType, VDrawI5.vdxyz referencePoint, VDrawI5.vdxyz currentPoint, short cancel)
        {
            this.render = render;
            this.actionType = actionType;
            this.referencePoint = referencePoint;
            this.currentPoint = currentPoint;
            this.cancel = cancel;
        }
    }
}
