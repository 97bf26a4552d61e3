namespace selbeZa
{
    public enum csiIcon
    {
        draw = 1058,
        calc = 1055,
        // base delle icone del modello (4 * 256, le icone 1024..1279)
        _ICO_MODELLO = 4 * 256
    }
}
