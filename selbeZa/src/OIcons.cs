namespace selbeZa
{
    /// <summary>
    /// icone degli oggetti topografici e delle sezioni stradali
    /// </summary>
    public enum OIcons
    {
        POLIGONALE_TOPOGRAFICA = 454,
        STRATO_SEZIONESTRADALE = 264,
        SQUADRO = 1058,
        ALLINEAMENTO = 1059,
        OSSERVAZIONE_CELERIMETRICA = 1060,
        STAZIONE_CELERIMETRICA = 1061
    }
}
