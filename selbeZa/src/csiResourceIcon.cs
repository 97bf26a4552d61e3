namespace selbeZa
{
    /// <summary>
    /// icone dei comandi delle configurazioni
    /// </summary>
    public enum csiResourceIcon
    {
        gpi_collections_folder_green = 264,
        gpi_table_delete = 478,
        gpi_collections_accept = 1087,
        gpc_financial_graph = 1166
    }
}
