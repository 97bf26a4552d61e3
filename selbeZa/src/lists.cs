namespace selbeZa
{
    /// <summary>
    /// Liste di valori comuni alle proprietà degli elementi lineari (muri, travi).
    /// </summary>
    public static class lists
    {
        // allineamento dell'asse dell'elemento rispetto alla linea di riferimento (RefKey "centro;destra/inferiore;sinistra/superiore")
        public static string[] _ListofTipoAllineamentoLinea = new string[] { "centro", "destra/inferiore", "sinistra/superiore" };
    }
}
