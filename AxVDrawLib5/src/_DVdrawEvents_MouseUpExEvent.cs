/*
 * Has the same layout as the plain mouse-up carrier: two shorts, two doubles and no cancel, each
 * field set once by the constructor.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_MouseUpExEvent
    {
        public short button;
        public short shift;
        public double x;
        public double y;

        public _DVdrawEvents_MouseUpExEvent(short button, short shift, double x, double y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
}
