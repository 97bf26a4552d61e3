/*
 * Carries the vdRender, the vdFigure being drawn and a short cancel; the arguments are stored in
 * constructor order with no null checks.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_EntityDrawEvent
    {
        public VDrawI5.vdRender render;
        public VDrawI5.vdFigure vdEntityObject;
        public short cancel;

        public _DVdrawEvents_EntityDrawEvent(VDrawI5.vdRender render, VDrawI5.vdFigure vdEntityObject, short cancel)
        {
            this.render = render;
            this.vdEntityObject = vdEntityObject;
            this.cancel = cancel;
        }
    }
}
