namespace selbeZa
{
    public enum csiIcon
    {
        draw = 1058,
        calc = 1055
    }
}
