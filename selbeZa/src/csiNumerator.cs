namespace selbeZa
{
    /// <summary>
    /// numerazione alfabetica (A, B, ... Z, AA, AB ...) dei partecipanti nelle tabelle di confronto
    /// </summary>
    public static class csiNumerator
    {
        public static string getAAA(int n)
        {
            string s = "";
            while (n > 0)
            {
                n--;
                s = (char)('A' + n % 26) + s;
                n /= 26;
            }
            return s;
        }
    }
}
