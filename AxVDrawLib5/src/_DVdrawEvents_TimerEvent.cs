/*
 * Identifies the timer by its int timerid and carries a writable short cancel.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_TimerEvent
    {
        public int timerid;
        public short cancel;

        public _DVdrawEvents_TimerEvent(int timerid, short cancel)
        {
            this.timerid = timerid;
            this.cancel = cancel;
        }
    }
}
