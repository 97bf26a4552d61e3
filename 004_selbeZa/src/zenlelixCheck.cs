/*
 * Carries a validation outcome: a message in status, pass or fail in bResult, and whether an
 * update query is needed in bQuery. The static factories build new results, while setFalse and
 * setQuery turn an existing one into a failure.
 */
namespace selbeZa
{
    //controllo da utilizzare su richieste dall'orchestratore /framework per esempi verifiche aggiuntive da eseguire prima di controlloare il singolo oggetto
    public class zenlelixCheck
    {
        public string status;
        public bool bResult = false;
        public bool bQuery = false; //necessario esecuzione di update query
        public zenlelixCheck(string status, bool bResult)
        {
            this.status = status;
            this.bResult = bResult;
        }
        public void setFalse(string status)
        {
            this.status = status;
            this.bResult = false;
        }
        public void setQuery(string status)
        {
            this.status = status;
            this.bQuery = true;
            // Asking for a query also fails the check, so a caller that reads only bResult treats
            // it as not passed.
            this.bResult = false;
        }
        public static zenlelixCheck getFalse(string status)
        {
            return new zenlelixCheck(status, false);
        }
        public static zenlelixCheck getTrue(string status)
        {
            return new zenlelixCheck(status, true);
        }
        public static zenlelixCheck getTrue()
        {
            return new zenlelixCheck("", true);
        }
    }
}
