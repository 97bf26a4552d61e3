/*
 * Carries the dx and dy doubles of a scroll and a short cancel that a handler may overwrite.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_ScrollViewEvent
    {
        public double dx;
        public double dy;
        public short cancel;

        public _DVdrawEvents_ScrollViewEvent(double dx, double dy, short cancel)
        {
            this.dx = dx;
            this.dy = dy;
            this.cancel = cancel;
        }
    }
}
