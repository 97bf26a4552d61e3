namespace selbeZa
{
    /// <summary>
    /// metodo della vista CAD eseguito da un comando EXEC_METHOD (csiActionCommand.cmd_cad)
    /// </summary>
    public enum csiMethodType
    {
        UPDATE_GEOM = 2,
        FOCUS_ON_OBJECT = 3
    }
}
