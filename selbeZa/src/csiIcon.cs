namespace selbeZa
{
    public static class csiIcon
    {
        public const int draw = 1058;
        public const int calc = 1055;
        // base delle icone del modello (4 * 256, le icone 1024..1279)
        public const int _ICO_MODELLO = 4 * 256;

        // icone dei comandi del progetto di solaio in legno (valori del gemello in selneNor)
        public enum Icon
        {
            obj_PROGETTO_SOLAIO_LEGNO = 1037,
            toolTABELLA = 1037,
            toolEDIT = 1291
        }
    }
}
