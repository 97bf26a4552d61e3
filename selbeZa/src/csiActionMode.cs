namespace selbeZa
{
    /// <summary>
    /// modi delle richieste (csiActionCommand.mode)
    /// </summary>
    public enum csiActionMode
    {
        Tab = 0
    }
}
