namespace selbeZa
{
    /// <summary>
    /// icone di raccordi e caminetti (numeri delle copie gemelle)
    /// </summary>
    public enum csiClon
    {
        _ICO_Diramazione = 1217,
        _ICO_Caminetto = 1089,
        // icona dei parametri tipologia del caminetto nelle icone del modello (1024 + 33 = 1057)
        _ICO_CAMINETTO = 33
    }
}
