namespace selbeZa
{
    /// <summary>
    /// icone delle linee del rischio fulminazione: la linea entrante ha l'icona degli impianti interni che alimenta (1124)
    /// </summary>
    public enum csiBitmap
    {
        bmpLinea_RF = 1124
    }
}
