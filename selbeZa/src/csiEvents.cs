namespace selbeZa
{
    /// <summary>
    /// azioni dei documenti (il comando "Apri" ha codice 1, csiActionCommand.Commands.OpenFile)
    /// </summary>
    public static class csiEvents
    {
        public const int OpenObj = (int)csiActionCommand.Commands.OpenFile;
    }

    /// <summary>
    /// modo di caricamento dei dati esterni (canLoadExternalData): 0 = apertura/importazione di un file
    /// </summary>
    public static class dataMode
    {
        public const int Open = 0;
    }
}
