namespace selbeZa
{
    /// <summary>
    /// nomi delle variabili delle sezioni, fasce e tratti del solaio e dell'archivio delle tipologie
    /// </summary>
    public static class cnt
    {
        public const string Nome = "Nome";
        public const string Sezione = "Sezione";
        public const string Posizione = "Posizione";
        public const string Appoggio = "Appoggio";
        public const string Traliccio = "Traliccio";
        public const string L = "L";
        public const string b = "b";
        public const string Luce = "Luce";
        public const string Q = "Q";
        public const string M1 = "M1";
        public const string M12 = "M12";
        public const string M2 = "M2";
        public const string T1 = "T1";
        public const string T2 = "T2";
        public const string tipologie = "tipologie";
    }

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
