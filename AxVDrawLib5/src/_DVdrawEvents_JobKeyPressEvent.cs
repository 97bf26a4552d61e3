/*
 * Carries jobName and the short keyAscii with a short cancel, matching the action key-press
 * carrier.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_JobKeyPressEvent
    {
        public string jobName;
        public short keyAscii;
        public short cancel;

        public _DVdrawEvents_JobKeyPressEvent(string jobName, short keyAscii, short cancel)
        {
            this.jobName = jobName;
            this.keyAscii = keyAscii;
            this.cancel = cancel;
        }
    }
}
