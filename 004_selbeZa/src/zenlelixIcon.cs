namespace selbeZa
{
    public enum zenlelixIcon
    {
        draw = 1058,
        calc = 1055
    }
}
