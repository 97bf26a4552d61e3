namespace selbeZa
{
    /// <summary>
    /// codici comando per nome
    /// </summary>
    public static class edsConst
    {
        public const int osyn_tools = 0x45;     // Player della simulazione
    }
}
