/*
 * Names of the variables and archives used by the slab classes (sections, strips, spans, trusses).
 */
namespace selbeZa
{
    public static class cnt
    {
        public const string Sezione = "Sezione";
        public const string Posizione = "Posizione";
        public const string Appoggio = "Appoggio";
        public const string Nome = "Nome";
        public const string L = "L";
        public const string b = "b";
        public const string Luce = "Luce";
        public const string Q = "Q";
        public const string M1 = "M1";
        public const string M12 = "M12";
        public const string M2 = "M2";
        public const string T1 = "T1";
        public const string T2 = "T2";
        public const string Traliccio = "Traliccio";
        public const string tipologie = "tipologie";
    }
}
