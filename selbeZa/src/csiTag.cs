namespace selbeZa
{
    /// <summary>
    /// nomi delle variabili del tratto e dei parametri della tipologia del solaio (travetto: It interasse, Lt larghezza, Ht altezza, Hc soletta)
    /// </summary>
    public static class csiTag
    {
        public const string H = "H";
        public const string Hc = "Hc";
        public const string Ht = "Ht";
        public const string It = "It";
        public const string Lt = "Lt";
        public const string Luce = "Luce";
        public const string LuceNetta = "LuceNetta";
    }
}
