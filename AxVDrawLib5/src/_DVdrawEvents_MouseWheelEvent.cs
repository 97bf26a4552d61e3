/*
 * Reports a wheel turn as flags and delta shorts plus xpos and ypos doubles, and adds a short
 * cancel that a handler can overwrite on this same instance.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_MouseWheelEvent
    {
        public short flags;
        public short delta;
        public double xpos;
        public double ypos;
        public short cancel;

        public _DVdrawEvents_MouseWheelEvent(short flags, short delta, double xpos, double ypos, short cancel)
        {
            this.flags = flags;
            this.delta = delta;
            this.xpos = xpos;
            this.ypos = ypos;
            this.cancel = cancel;
        }
    }
}
