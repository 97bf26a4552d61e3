/*
 * Line shape whose points are read by index and moved by dx, dy offsets.
 */
namespace selbeZa
{
    public interface ICsiLine : ICsiObject
    {
        void moveVertex(csiDrawMode mode, int index, double dx, double dy);
        point3D getPoint(int index);
    }
}
