namespace selbeZa
{
    /// <summary>
    /// tipi degli oggetti di base del modello che il component controlla al caricamento (csiType() delle classi);
    /// unità, condizioni ambientali, valute e stili di rendering non hanno una classe registrata: numeri liberi
    /// </summary>
    public enum ot_cost
    {
        ot_anagrafica = 100,
        ot_categoria_elemento = 105,
        ot_tipologia = 208,
        ot_parametro = 225,
        ot_categoria_tipologia = 226,
        ot_tipo = 262,
        ot_forma2D = 264,
        ot_forma3D = 265,
        ot_unit = 6500,
        ot_umidita = 6501,
        ot_temperatura = 6502,
        ot_vento = 6503,
        ot_unita_temporale = 6504,
        ot_currency = 6505,
        ot_stile_rendering = 6506
    }
}
