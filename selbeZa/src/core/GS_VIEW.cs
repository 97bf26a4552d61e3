namespace selbeZa.core
{
    /// <summary>
    /// kinds of view (IEdsView.getTypeView): CAD the drawing, CAD2 the thematic list of one object type bound to a drawing
    /// </summary>
    public enum GS_VIEW
    {
        CAD = 1,
        CAD2 = 2
    }
}
