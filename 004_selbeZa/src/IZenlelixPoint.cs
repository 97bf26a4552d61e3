using System;
namespace selbeZa
{
    public interface IZenlelixPoint : IZenlelixObject
    {
        void moveLocation(zenlelixDrawMode mode, Double dx, Double dy);
        point3D getPoint();
    }
}
