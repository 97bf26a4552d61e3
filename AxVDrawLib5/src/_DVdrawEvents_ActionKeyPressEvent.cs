/*
 * Carries a typed character for a named action as the short keyAscii, with a short cancel that a
 * handler may overwrite.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_ActionKeyPressEvent
    {
        public string jobName;
        public short keyAscii;
        public short cancel;

        public _DVdrawEvents_ActionKeyPressEvent(string jobName, short keyAscii, short cancel)
        {
            this.jobName = jobName;
            this.keyAscii = keyAscii;
            this.cancel = cancel;
        }
    }
}
