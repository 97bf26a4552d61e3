// Stand-in for SoftKey, the licence key library (hardware/software key) that encrypts the program's status and usage block
// (csiApp.getStatus/setStatus). The key cannot be had here: the stand-in has no key, so every call is refused.
using System;

namespace selbeZa
{
    public static class SoftKey
    {
        public static byte[] getCryptBlock(byte[] block, bool mode)
        {
            throw new NotSupportedException("SoftKey: chiave di licenza non presente");
        }

        public static byte[] getDecryptBlock(byte[] block, bool mode)
        {
            throw new NotSupportedException("SoftKey: chiave di licenza non presente");
        }
    }
}
