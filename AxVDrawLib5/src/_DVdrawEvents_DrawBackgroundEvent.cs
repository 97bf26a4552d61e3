/*
 * Has the same shape as the draw carrier: a vdRender and a short cancel that a handler may
 * overwrite.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_DrawBackgroundEvent
    {
        public VDrawI5.vdRender render;
        public short cancel;

        public _DVdrawEvents_DrawBackgroundEvent(VDrawI5.vdRender render, short cancel)
        {
            this.render = render;
            this.cancel = cancel;
        }
    }
}
