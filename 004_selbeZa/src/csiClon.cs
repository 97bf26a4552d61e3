namespace selbeZa
{
    /// <summary>
    /// icone di raccordi e caminetti (numeri delle copie gemelle)
    /// </summary>
    public enum csiClon
    {
        _ICO_Diramazione = 1217,
        _ICO_Caminetto = 1089
    }
}
