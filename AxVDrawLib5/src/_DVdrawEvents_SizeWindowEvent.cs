/*
 * Carries the cx and cy shorts of a resize and a short cancel that a handler may overwrite.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_SizeWindowEvent
    {
        public short cx;
        public short cy;
        public short cancel;

        public _DVdrawEvents_SizeWindowEvent(short cx, short cy, short cancel)
        {
            this.cx = cx;
            this.cy = cy;
            this.cancel = cancel;
        }
    }
}
