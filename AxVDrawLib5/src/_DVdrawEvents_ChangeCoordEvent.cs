/*
 * Carries a short stype, x, y and z doubles, and a newString; because every field is public, a
 * handler can replace newString in place.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_ChangeCoordEvent
    {
        public short stype;
        public double x;
        public double y;
        public double z;
        public string newString;

        public _DVdrawEvents_ChangeCoordEvent(short stype, double x, double y, double z, string newString)
        {
            this.stype = stype;
            this.x = x;
            this.y = y;
            this.z = z;
            this.newString = newString;
        }
    }
}
