using Newtonsoft.Json;

namespace selbeZa
{
    public class csiVerificaSezioneCA : csiVerifica
    {
        public csiVerificaSezioneCA(string status, bool bResult) : base(status, bResult) { }//costruttori per zenlelixVerifica
        public csiVerificaSezioneCA() : base("", false) { }
    }
}
