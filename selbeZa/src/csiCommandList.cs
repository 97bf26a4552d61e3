namespace selbeZa
{
    /// <summary>
    /// codici comando dei calcolatori (colonne della tabella, ricalcolo per dati modificati)
    /// </summary>
    public enum csiCommandList
    {
        GetTableColumns = 1,
        OnFormulaRecalc = 99
    }
}
