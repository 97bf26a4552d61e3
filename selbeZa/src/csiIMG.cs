namespace selbeZa
{
    /// <summary>
    /// icone delle librerie di sezioni (stradali, di scavo) e dei loro comandi
    /// </summary>
    public enum csiIMG
    {
        database_table = 264,
        view = 1058,
        islibrary = 1037
    }
}
