namespace selbeZa
{
    /// <summary>
    /// tipi di impianto di depurazione: posizione nella lista ImpDep._ListofTipoImpianto
    /// </summary>
    public enum enum_TipoImpianto
    {
        FANGHIATTIVI = 0,
        FANGHIATTIVI_AP = 2,
        CONTATTOSTABILIZZAZIONE = 3,
        FILTRIPERCOLATORI = 4,
        NITRODENITRO = 5,
        DENITRONITRO = 6,
        DENITRONITRO_APOST = 7
    }

    /// <summary>
    /// modo di disegno in cui si posizionano i comparti dell'impianto (coordinate reali di pianta)
    /// </summary>
    public enum enum_HeadLevel
    {
        INIZIO = csiDrawModeType.drawmode_design
    }
}
