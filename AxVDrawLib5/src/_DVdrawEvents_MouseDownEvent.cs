/*
 * Reports button and shift as shorts and x and y as doubles; there is no cancel or result field.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_MouseDownEvent
    {
        public short button;
        public short shift;
        public double x;
        public double y;

        public _DVdrawEvents_MouseDownEvent(short button, short shift, double x, double y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
}
