using System;
namespace selbeZa
{
    public interface IZenlelixCircle : IZenlelixPoint, IZenlelixObject
    {
        void moveCenter(zenlelixDrawMode mode, Double x, Double y);
        point3D getCenter();
        void setCenter(point3D center);
        void setRadius(Double radius);
    }
}
