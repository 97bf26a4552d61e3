namespace selbeZa
{
    /// <summary>
    /// icone dell'impianto idrico (numeri delle copie gemelle)
    /// </summary>
    public enum e_ci_icon
    {
        i_columnUp = 1024,
        i_toggle = 1218,
        i_normal_Tfitting = 1217
    }
}
