namespace selbeZa
{
    /// <summary>
    /// icone del progetto EPANET e dei suoi comandi (numeri della copia gemella e della simulazione)
    /// </summary>
    public static class ico
    {
        public const int epanet = 35;
        public const int open = 1193;
        public const int save = 2;
        public const int run = 1055;
        public const int csvimp = 264;
        public const int player = 304;
    }
}
