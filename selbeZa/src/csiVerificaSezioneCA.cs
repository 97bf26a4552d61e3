/*
 * Check result for this section kind, built from a status text and result flag, or empty and
 * false.
 */
using Newtonsoft.Json;

namespace selbeZa
{
    public class csiVerificaSezioneCA : csiVerifica
    {
        public csiVerificaSezioneCA(string status, bool bResult) : base(status, bResult) { }//costruttori per csiVerifica
        public csiVerificaSezioneCA() : base("", false) { }
    }
}
