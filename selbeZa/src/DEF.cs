namespace selbeZa
{
    /// <summary>
    /// icone dei comandi del calcolo delle tabelle millesimali
    /// </summary>
    public static class DEF
    {
        public const int ICO32_MILLESIMI = 264;
        public const int ICO32_MILLESIMI_DEFTAB = 264;
        public const int ICO32_TAB_MIL_UI = 264;
        public const int ICO32_TAB_MIL_VANO = 264;
        public const int ICO32_CHECK = 1087;
        public const int ICO32_CALCOLA = 1055;
    }
}
