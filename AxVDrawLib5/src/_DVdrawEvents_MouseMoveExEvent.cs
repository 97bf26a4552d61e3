/*
 * Stores button, shift, x and y like the plain mouse-move carrier, as a distinct class with no
 * cancel field.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_MouseMoveExEvent
    {
        public short button;
        public short shift;
        public double x;
        public double y;

        public _DVdrawEvents_MouseMoveExEvent(short button, short shift, double x, double y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
}
