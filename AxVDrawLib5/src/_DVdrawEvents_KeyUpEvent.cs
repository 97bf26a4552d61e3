/*
 * Mirrors the key-down carrier, with keyCode and shift shorts and no cancel field.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_KeyUpEvent
    {
        public short keyCode;
        public short shift;

        public _DVdrawEvents_KeyUpEvent(short keyCode, short shift)
        {
            this.keyCode = keyCode;
            this.shift = shift;
        }
    }
}
