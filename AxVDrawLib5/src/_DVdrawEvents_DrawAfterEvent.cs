/*
 * Hands over only the vdRender, with no cancel field.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_DrawAfterEvent
    {
        public VDrawI5.vdRender render;

        public _DVdrawEvents_DrawAfterEvent( VDrawI5.vdRender render)
        {
            this.render = render;
        }
    }
}
