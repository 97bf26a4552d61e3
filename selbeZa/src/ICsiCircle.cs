/*
 * Circle shape: an object with a movable center and a settable radius, given as Double values.
 */
using System;
namespace selbeZa
{
    public interface ICsiCircle : ICsiPoint, ICsiObject
    {
        void moveCenter(csiDrawMode mode, Double x, Double y);
        point3D getCenter();
        void setCenter(point3D center);
        void setRadius(Double radius);
    }
}
