/*
 * Carries a fileName and a short retvalue; retvalue is the slot a handler fills in on this shared
 * instance.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_NoFileFindEvent
    {
        public string fileName;
        public short retvalue;

        public _DVdrawEvents_NoFileFindEvent(string fileName, short retvalue)
        {
            this.fileName = fileName;
            this.retvalue = retvalue;
        }
    }
}
