/*
 * Carries a vdFigure, the vdRender and a short cancel; the figure comes first here, while the
 * entity-draw carrier takes the render first.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_DrawGripsExEvent
    {
        public VDrawI5.vdFigure vdEntityObject;
        public VDrawI5.vdRender render;
        public short cancel;

        public _DVdrawEvents_DrawGripsExEvent(VDrawI5.vdFigure vdEntityObject, VDrawI5.vdRender render, short cancel)
        {
            this.vdEntityObject = vdEntityObject;
            this.render = render;
            this.cancel = cancel;
        }
    }
}
