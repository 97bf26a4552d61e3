namespace selbeZa
{
    /// <summary>
    /// icone dei calcolatori stradali (numero della copia gemella)
    /// </summary>
    public enum IconList
    {
        IDX_CalcDeflussoStradale = 1223
    }
}
