namespace selbeZa
{
    /// <summary>
    /// livelli dei messaggi di log del component (addLog scrive se component.loglevel >= livello)
    /// </summary>
    public static class csiLogMode
    {
        public const int L_ERROR = 0;
    }
}
