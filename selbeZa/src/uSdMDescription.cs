namespace selbeZa
{
    /// <summary>
    /// modo dei valori in descrizione (verifica idraulica, lunghezza): 0, come la copia gemella getVerificaIdraulica(0)
    /// </summary>
    public enum uSdMDescription
    {
        Descrizione = 0
    }
}
