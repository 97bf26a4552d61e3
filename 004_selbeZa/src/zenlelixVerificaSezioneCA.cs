using Newtonsoft.Json;

namespace selbeZa
{
    public class zenlelixVerificaSezioneCA : zenlelixVerifica
    {
        public zenlelixVerificaSezioneCA(string status, bool bResult) : base(status, bResult) { }//costruttori per zenlelixVerifica
        public zenlelixVerificaSezioneCA() : base("", false) { }
    }
}
