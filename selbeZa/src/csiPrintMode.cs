namespace selbeZa
{
    /// <summary>
    /// modo di stampa: 0 pdf (Document.ViewFormat), altrimenti il formato modificabile (Document.EditFormat)
    /// </summary>
    public enum csiPrintMode
    {
        pdf = 0
    }
}
