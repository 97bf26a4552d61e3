/*
 * Carries only xpos and ypos as doubles, with no button, shift or cancel field.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_CoordMouseMoveEvent
    {
        public double xpos;
        public double ypos;

        public _DVdrawEvents_CoordMouseMoveEvent(double xpos, double ypos)
        {
            this.xpos = xpos;
            this.ypos = ypos;
        }
    }
}
