namespace selbeZa
{
    public interface IZenlelixLine : IZenlelixObject
    {
        void moveVertex(zenlelixDrawMode mode, int index, double dx, double dy);
        point3D getPoint(int index);
    }
}
