/*
 * Carries the uRLname string as received and a short cancel that a handler may overwrite.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_OpenURLEvent
    {
        public string uRLname;
        public short cancel;

        public _DVdrawEvents_OpenURLEvent(string uRLname, short cancel)
        {
            this.uRLname = uRLname;
            this.cancel = cancel;
        }
    }
}
