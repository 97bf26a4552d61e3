namespace selbeZa
{
    /// <summary>
    /// modi di disegno (csiDrawMode.drawmode) usati dalla georeferenziazione
    /// </summary>
    public static class FD_Mode
    {
        /// <summary>pianta su mappa (vista di progetto 2D)</summary>
        public const int MAPPA_PIANTA = csiDrawModeType.drawmode_design;
    }
}
