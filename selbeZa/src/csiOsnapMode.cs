namespace selbeZa
{
    /// <summary>
    /// object snap modes an object allows in a CAD view (csiObject.osnapmode): osall sets every mode bit
    /// </summary>
    public enum csiOsnapMode
    {
        osall = -1
    }
}
