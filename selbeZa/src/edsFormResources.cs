namespace selbeZa
{
    /// <summary>
    /// icons of the host's image list by number (I19 is icon 19), as the objects give them for getIcon and their commands
    /// </summary>
    public static class edsFormResources
    {
        public enum IconType
        {
            I19 = 19,
            I67 = 67
        }
    }
}
