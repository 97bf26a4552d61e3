namespace selbeZa
{
    public interface IGroup
    {
        zenlelixObjectInSelection[] getElements();
        void setElements(string selection);
        void saveElements(zenlelixObjectInSelection[] list);
        bool remove(int c);
        bool up(int c);
        bool down(int c);
    }
}
