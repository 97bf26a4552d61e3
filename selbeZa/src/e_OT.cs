namespace selbeZa
{
    /// <summary>
    /// numeri di tipo degli elementi tecnici: o_none e' il tipo non trovato di getCsiTypeByName (0)
    /// </summary>
    public enum e_OT
    {
        o_none = 0,
        o_csiElementoTecnico = 473
    }
}
