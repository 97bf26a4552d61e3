namespace selbeZa
{
    /// <summary>
    /// modo della vista lista richiesta (csiActionCommand.mode): 0 = vista di default
    /// </summary>
    public enum csiFilterMode
    {
        Default = 0
    }
}
