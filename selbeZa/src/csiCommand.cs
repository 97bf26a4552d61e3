namespace selbeZa
{
    /// <summary>
    /// richiesta di inserimento nella lista (csiActionCommand.cmd) e suo modo normale (csiActionCommand.mode)
    /// </summary>
    public enum csiCommand
    {
        adding = csiActionCommand.CSI_LIST_EDIT,
        cmd_Output = 0
    }

    public enum csiAddingCommand
    {
        normal = 0
    }

    public enum commands
    {
        INSERT = csiActionCommand.CSI_LIST_EDIT
    }
}
