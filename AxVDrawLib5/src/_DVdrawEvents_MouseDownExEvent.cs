/*
 * Matches the plain mouse-down carrier field for field but is a separate type, so a handler for
 * one cannot take the other without conversion.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_MouseDownExEvent
    {
        public short button;
        public short shift;
        public double x;
        public double y;

        public _DVdrawEvents_MouseDownExEvent(short button, short shift, double x, double y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
}
