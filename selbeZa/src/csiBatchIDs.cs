namespace selbeZa
{
    /// <summary>
    /// tipi dell'edificio e del piano usati dagli elementi di colonna
    /// </summary>
    public enum csiBatchIDs
    {
        Piano = 400,
        Edificio = 408
    }
}
