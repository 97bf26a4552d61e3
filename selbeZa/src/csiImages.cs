namespace selbeZa
{
    /// <summary>
    /// icone del calorifero e dei suoi comandi
    /// </summary>
    public static class csiImages
    {
        public const int IMG_Calorifero = 1130;
        public const int IMG_CaricoTermico = 1133;
    }
}
