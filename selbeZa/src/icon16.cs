namespace selbeZa
{
    /// <summary>
    /// icone dei dispositivi di laminazione (numeri delle copie gemelle)
    /// </summary>
    public enum icon16
    {
        laminazione = 1166,
        pozzo_perdente = 1075,
        trincea_infiltrante = 1166
    }
}
