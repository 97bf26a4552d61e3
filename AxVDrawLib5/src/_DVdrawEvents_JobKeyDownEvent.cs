/*
 * Carries jobName, keyCode and shift with a short cancel, the same shape as the action key-down
 * carrier, so handlers can share code.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_JobKeyDownEvent
    {
        public string jobName;
        public short keyCode;
        public short shift;
        public short cancel;

        public _DVdrawEvents_JobKeyDownEvent(string jobName, short keyCode, short shift, short cancel)
        {
            this.jobName = jobName;
            this.keyCode = keyCode;
            this.shift = shift;
            this.cancel = cancel;
        }
    }
}
