namespace selbeZa
{
    /// <summary>
    /// kind of view (IEdsView.getTypeView): the CAD drawing and the list explorer of one object type
    /// </summary>
    public enum csiWindowType
    {
        cw_cad = 1,
        cw_explorer = 2
    }
}
