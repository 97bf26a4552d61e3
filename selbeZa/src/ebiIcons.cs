namespace selbeZa
{
    /// <summary>
    /// icone degli elementi del rischio fulminazione: la zona interna ha l'icona di zona della zona esterna (1063)
    /// </summary>
    public static class ebiIcons
    {
        public enum bitmapIndex
        {
            ie_ZonaInterna = 1063
        }
    }
}
