/*
 * Base of drawable model objects: a type code and id, a refresh, and a redraw onto a view.
 */
namespace selbeZa
{
    public interface ICsiObject
    {
        int csiType();
        int getID();
        void refresh();
        void redraw(IEdsCADView view);
    }
}
