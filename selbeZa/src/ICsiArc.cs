/*
 * Arc shape: a circle whose start and end angles can be set.
 */
namespace selbeZa
{
    public interface ICsiArc : ICsiCircle, ICsiPoint, ICsiObject
    {
        void setStartAngle(double angle);
        void setEndAngle(double angle);
    }
}
