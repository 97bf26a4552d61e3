namespace selbeZa
{
    /// <summary>
    /// codici comando delle verifiche idrauliche
    /// </summary>
    public static class iCommands
    {
        public const int Calc = 1;
    }
}
