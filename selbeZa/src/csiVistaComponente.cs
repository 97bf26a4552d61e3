namespace selbeZa
{
    /// <summary>
    /// viste del componente in cui si disegnano gli elementi (csiDrawMode.drawmode)
    /// </summary>
    public enum csiVistaComponente
    {
        Pianta = csiDrawModeType.drawmode_design,
        Schema = csiDrawModeType.drawmode_schema
    }
}
