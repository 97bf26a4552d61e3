/*
 * Holds a keyCode and shift pair as shorts and has no cancel field, so it only reports.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_KeyDownEvent
    {
        public short keyCode;
        public short shift;

        public _DVdrawEvents_KeyDownEvent(short keyCode, short shift)
        {
            this.keyCode = keyCode;
            this.shift = shift;
        }
    }
}
