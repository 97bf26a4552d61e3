namespace selbeZa
{
    /// <summary>
    /// dati comuni dei prezzi (elenco prezzi, analisi, prezzi elementari)
    /// </summary>
    public static class Prezzi
    {
        /// <summary>
        /// unità di misura proposte per le voci di prezzo; la prima è quella di default
        /// </summary>
        public static string[] _UnMisura = new string[] { "cad", "m", "ml", "mq", "mc", "kg", "q", "t", "l", "h", "giorno", "km", "a corpo", "%" };
    }
}
