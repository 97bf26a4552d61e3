namespace selbeZa
{
    /// <summary>
    /// icone dei comparti di depurazione (numero degli altri comparti)
    /// </summary>
    public enum eIcons
    {
        ICON_DEP_DISSAB = 292
    }
}
