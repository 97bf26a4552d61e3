namespace selbeZa
{
    /// <summary>
    /// Nomi delle proprietà persistenti usati nelle ricerche per nome (getObject/getObjects/fillStringList).
    /// </summary>
    public static class Proprieta
    {
        public static class CSI
        {
            public const string Nome = "Nome";
            public const string Sondaggio = "Sondaggio";
        }
    }
}
