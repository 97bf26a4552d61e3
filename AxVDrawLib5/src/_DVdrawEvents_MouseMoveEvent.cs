/*
 * Has the same four fields as the mouse-down and mouse-up carriers, copied as passed, with no
 * field for a handler to answer through.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_MouseMoveEvent
    {
        public short button;
        public short shift;
        public double x;
        public double y;

        public _DVdrawEvents_MouseMoveEvent(short button, short shift, double x, double y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
}
