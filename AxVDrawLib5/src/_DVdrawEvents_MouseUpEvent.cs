/*
 * Carries button, shift, x and y exactly as given; like the other plain mouse carriers, it lets a
 * handler read but not cancel.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_MouseUpEvent
    {
        public short button;
        public short shift;
        public double x;
        public double y;

        public _DVdrawEvents_MouseUpEvent(short button, short shift, double x, double y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
}
