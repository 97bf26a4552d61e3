/*
 * Holds a mouse press reported during a named action: the action's jobName, button and shift as
 * shorts, x and y as doubles, and a short cancel that a handler may overwrite.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_ActionMouseDownEvent
    {
        public string jobName;
        public short button;
        public short shift;
        public double x;
        public double y;
        public short cancel;

        public _DVdrawEvents_ActionMouseDownEvent(string jobName, short button, short shift, double x, double y, short cancel)
        {
            this.jobName = jobName;
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
            this.cancel = cancel;
        }
    }
}
