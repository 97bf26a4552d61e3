namespace selbeZa
{
    /// <summary>
    /// nomi delle variabili (setVar/getVar) usati dagli oggetti
    /// </summary>
    public static class csiCost
    {
        public const string str_Stile = "Stile";
        public const string str_Tipologia = "Tipologia";
    }
}
