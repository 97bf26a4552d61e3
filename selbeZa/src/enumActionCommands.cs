namespace selbeZa
{
    /// <summary>
    /// codici dei comandi, delle icone, dei modi di disegno e di vista usati nei comandi degli oggetti
    /// </summary>
    public static class enumActionCommands
    {
        public static class CONST_CMD
        {
            public const int SET_DRAWMODE = csiActionCommand.DRAW;
            public const int VIEW_DATA = csiActionCommand.CSI_ACTION_EDIT_OBJECT;
            public const int SHOW_CHILDREN = 39;
        }

        public static class CONST_ICONS
        {
            public const int PROPERTIES = 14;
            public const int DRAW = 1058;
        }

        // csiDrawMode.drawmode: pianta, 3D, prospetto
        public static class CONST_DRAW
        {
            public const int DRAW_PLAN = csiDrawModeType.drawmode_design;
            public const int DRAW_PROSPECTIVE = csiDrawModeType.drawmode_3d;
            public const int DRAW_ELEVATION = csiDrawModeType.drawmode_prf;
        }

        // csiDrawMode.viewmode
        public static class CONST_VIEW
        {
            public const int VIEWFLOOR = 1;
        }
    }
}
