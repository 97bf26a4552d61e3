/*
 * Passes a status string and a boolean result unchanged to the base constructor.
 */
namespace selneNor
{
    public class zenlelixVerificaSezioneCA : zenlelixVerifica
    {
        public zenlelixVerificaSezioneCA(string status, bool bResult)
            : base(status, bResult)
        {
        }

        /// <summary>
        /// Defaults to an empty status and a false result.
        /// </summary>
        public zenlelixVerificaSezioneCA()
            : base("", false)
        {
        }
    }
}
