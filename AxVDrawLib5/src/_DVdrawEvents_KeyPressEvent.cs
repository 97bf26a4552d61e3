/*
 * Holds one typed character as the short keyAscii, with no field to return anything.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_KeyPressEvent
    {
        public short keyAscii;

        public _DVdrawEvents_KeyPressEvent(short keyAscii)
        {
            this.keyAscii = keyAscii;
        }
    }
}
