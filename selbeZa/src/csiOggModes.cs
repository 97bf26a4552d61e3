namespace selbeZa
{
    /// <summary>
    /// archive modes of an object (csiObject.getArchivioMode): [0 tutti] [1 attivi] [2 non attivi]
    /// </summary>
    public enum csiOggModes
    {
        coAll = 0
    }
}
