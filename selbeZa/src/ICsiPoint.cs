/*
 * Point shape that moves by dx, dy offsets and reports its location.
 */
using System;
namespace selbeZa
{
    public interface ICsiPoint : ICsiObject
    {
        void moveLocation(csiDrawMode mode, Double dx, Double dy);
        point3D getPoint();
    }
}
