/*
 * Polyline shape whose vertices, addressed by index, can be inserted at absolute or relative
 * positions, moved, removed or reversed, and whose length and progressive distances can be
 * measured in 2D or 3D.
 */
using System;

namespace selbeZa
{
    public interface ICsiPolyline : ICsiObject
    {
        void setFirstPointVertex(csiDrawMode mode, int index);
        void moveVertex(csiDrawMode mode, int index, double dx, double dy);
        void removeVertex(int index);
        point3D getVertex(int index);
        void insertVertex(csiDrawMode mode, int index, double x, double y);
        void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy);
        void invertVertex();
        /// <summary>
        /// Searches the given coords array for the vertex nearest to x, y and returns its index.
        /// </summary>
        int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal);
        string checkOperation(csiDrawMode mode, csiPolylineOperation op);
        double getLunghezza(bool b3D);
        point3D[] loadCoords(int drawmode);
        /// <summary>
        /// Takes coordinates as parallel X, Y and Z arrays; req is passed by ref, so the call can
        /// change it.
        /// </summary>
        bool setLocation(csiDrawMode mode, Double[] X, Double[] Y, Double[] Z, ref csiObject.csiNewObjectRequest req, int index);
        /// <summary>
        /// Progressive distance at vertex v, in 3D when b3D is true.
        /// </summary>
        double getProg(int v, bool b3D);
    }
}
