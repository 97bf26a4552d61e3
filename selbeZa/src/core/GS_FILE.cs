namespace selbeZa.core
{
    /// <summary>
    /// modes of csiComponent.getActiveFileName: FILENAME1 the file name with its extension, without the folder
    /// </summary>
    public enum GS_FILE
    {
        FILENAME1 = 1
    }
}
