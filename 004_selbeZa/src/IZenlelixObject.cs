namespace selbeZa
{
    public interface IZenlelixObject
    {
        int zenlelixType();
        int getID();
        void refresh();
        void redraw(IEdsCADView view);
    }
}
