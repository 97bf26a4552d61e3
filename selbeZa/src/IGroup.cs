/*
 * An implementer exposes csiObjectInSelection elements, loads them from a selection string, saves
 * a list, and removes or moves one by index.
 */
namespace selbeZa
{
    public interface IGroup
    {
        csiObjectInSelection[] getElements();
        void setElements(string selection);
        void saveElements(csiObjectInSelection[] list);
        bool remove(int c);
        bool up(int c);
        bool down(int c);
    }
}
