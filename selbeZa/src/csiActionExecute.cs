namespace selbeZa
{
    /// <summary>
    /// azioni eseguite dal component o inviate all'applicazione ospite dalle configurazioni
    /// </summary>
    public enum csiActionExecute
    {
        /// <summary>grafico dei dati dell'oggetto (csiChartData)</summary>
        cae_graphUpdate = 12,
        /// <summary>ricalcolo della rete (act_Calculate del component)</summary>
        cae_RecalcNetwork = csiComponent.act_Calculate
    }
}
