namespace selbeZa
{
    /// <summary>
    /// modo di scambio dati esterni di una lista (canLoadExternalData / saveExternalData)
    /// </summary>
    public enum csiDataCheckMode
    {
        Import = 0,
        Export = 1
    }
}
