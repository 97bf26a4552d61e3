namespace selbeZa
{
    /// <summary>
    /// azioni che l'impianto di scarico delle acque meteoriche invia ai suoi elementi prima di leggerne
    /// il controllo (getCheck) o la verifica (getVerifica); codici fuori da quelli dei comandi degli oggetti
    /// </summary>
    public enum uAction
    {
        ACTION_SYSTEMCHECK = 1002,
        ACTION_SYSTEMCHECKCALC = 1003
    }
}
