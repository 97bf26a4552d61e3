/*
 * Ellipse shape with a movable, settable center and two axis lengths that are set separately.
 */
using System;
namespace selbeZa
{
    public interface ICsiEllipse : ICsiObject
    {
        void moveCenter(csiDrawMode mode, Double x, Double y);
        point3D getCenter();
        void setCenter(point3D center);
        void setAxis1(Double value);
        void setAxis2(Double value);
    }
}
