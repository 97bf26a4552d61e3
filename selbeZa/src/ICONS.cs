namespace selbeZa
{
    /// <summary>
    /// icone dell'impianto antincendio (numeri delle copie gemelle)
    /// </summary>
    public enum ICONS
    {
        IN_MONTANTE = 1024,
        IN_IDRANTE_ANTINCENDIO = 1234
    }
}
