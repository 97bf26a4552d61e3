namespace selbeZa
{
    /// <summary>
    /// icone dei risolutori di geometria piana
    /// </summary>
    public enum csiIconName
    {
        /// <summary>figura piana (come il triangolo)</summary>
        ico_tnew = 1155
    }
}
