using System;

namespace selbeZa
{
    public interface IZenlelixPolyline : IZenlelixObject
    {
        void setFirstPointVertex(zenlelixDrawMode mode, int index);
        void moveVertex(zenlelixDrawMode mode, int index, double dx, double dy);
        void removeVertex(int index);
        point3D getVertex(int index);
        void insertVertex(zenlelixDrawMode mode, int index, double x, double y);
        void insertVertexRelative(zenlelixDrawMode mode, int index, double dx, double dy);
        void invertVertex();
        int getNearestVertex(zenlelixDrawMode mode, point3D[] coords, double x, double y, bool bLocal);
        string checkOperation(zenlelixDrawMode mode, zenlelixPolylineOperation op);
        double getLunghezza(bool b3D);
        point3D[] loadCoords(int drawmode);
        bool setLocation(zenlelixDrawMode mode, Double[] X, Double[] Y, Double[] Z, ref zenlelixObject.zenlelixNewObjectRequest req, int index);
        double getProg(int v, bool b3D);
    }
}
