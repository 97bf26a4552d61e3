/*
 * Hands a vdRender to a handler along with a short cancel that it may overwrite.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_DrawEvent
    {
        public VDrawI5.vdRender render;
        public short cancel;

        public _DVdrawEvents_DrawEvent( VDrawI5.vdRender render, short cancel)
        {
            this.render = render;
            this.cancel = cancel;
        }
    }
}
