/*
 * Holds a vdRender plus a short cancel, the same two fields as the draw and background carriers.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_DrawOverAllEvent
    {
        public VDrawI5.vdRender render;
        public short cancel;

        public _DVdrawEvents_DrawOverAllEvent(VDrawI5.vdRender render, short cancel)
        {
            this.render = render;
            this.cancel = cancel;
        }
    }
}
