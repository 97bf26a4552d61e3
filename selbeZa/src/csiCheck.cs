/*
 * Carries a validation outcome: a message in status, pass or fail in bResult, and whether an
 * update query is needed in bQuery. The static factories build new results, while setFalse and
 * setQuery turn an existing one into a failure.
 */
namespace selbeZa
{
    //controllo da utilizzare su richieste dall'orchestratore /framework per esempi verifiche aggiuntive da eseguire prima di controlloare il singolo oggetto
    public class csiCheck
    {
        public string status;
        public bool bResult = false;
        public bool bQuery = false; //necessario esecuzione di update query
        public csiCheck(string status, bool bResult)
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
        public static csiCheck getFalse(string status)
        {
            return new csiCheck(status, false);
        }
        public static csiCheck getTrue(string status)
        {
            return new csiCheck(status, true);
        }
        public static csiCheck getTrue()
        {
            return new csiCheck("", true);
        }
    }
}
