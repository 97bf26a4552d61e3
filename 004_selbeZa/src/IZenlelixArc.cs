namespace selbeZa
{
    public interface IZenlelixArc : IZenlelixCircle, IZenlelixPoint, IZenlelixObject
    {
        void setStartAngle(double angle);
        void setEndAngle(double angle);
    }
}
