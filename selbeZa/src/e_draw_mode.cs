namespace selbeZa
{
    /// <summary>
    /// modi di disegno delle colonne e diramazioni idriche: pianta (coordinate con quota) e schema verticale
    /// </summary>
    public enum e_draw_mode
    {
        csi3DMesh = csiDrawModeType.drawmode_design,
        csiCad2DVertical = csiDrawModeType.drawmode_schema
    }
}
