/*
 * Carries the drawingName, a password string that a handler can fill in place, and a short cancel.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_GetPasswordEvent
    {
        public string drawingName;
        public string password;
        public short cancel;

        public _DVdrawEvents_GetPasswordEvent(string drawingName, string password, short cancel)
        {
            this.drawingName = drawingName;
            this.password = password;
            this.cancel = cancel;
        }
    }
}
