/*
 * Carries x, y and z doubles in public fields, so a handler can overwrite them in place.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_FilterPointEvent
    {
        public double x;
        public double y;
        public double z;

        public _DVdrawEvents_FilterPointEvent(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
