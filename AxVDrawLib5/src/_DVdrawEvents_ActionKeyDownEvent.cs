/*
 * Holds a key press reported during a named action: jobName, with keyCode and shift as shorts, and
 * a short cancel that a handler can overwrite in place.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_ActionKeyDownEvent
    {
        public string jobName;
        public short keyCode;
        public short shift;
        public short cancel;

        public _DVdrawEvents_ActionKeyDownEvent(string jobName, short keyCode, short shift, short cancel)
        {
            this.jobName = jobName;
            this.keyCode = keyCode;
            this.shift = shift;
            this.cancel = cancel;
        }
    }
}
