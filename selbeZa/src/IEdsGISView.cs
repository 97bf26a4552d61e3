/*
 * Extends IEdsView with drawing, layer, selection and link calls for a GIS view. Geometry goes in
 * as x/y doubles or point2D arrays. Results come back as point3D arrays, as double arrays for
 * points, rectangles and bounding boxes, and as csiObjectLink values for picked objects. Most
 * object-level calls name an object by an ot_type integer plus an objID.
 */
using System;

namespace selbeZa
{
    public interface IEdsGISView : IEdsView
    {
        Object getObjectDraw();
        void eraseLayers(string[] names);
        string[] getLayers(string filename);
        void addPoint(double x, double y);
        void addLine(point2D[] points);
        void addPolygon(point2D[] points);
        double[] getBoundingBox(bool bRel);
        void setLinkModel(int model);
        /// <summary>
        /// setLink has two overloads: one takes a type and an ID, the other a link string.
        /// removeLink has only the type-and-ID form.
        /// </summary>
        void setLink(int ot_type, int objID);
        void setLink(string link);
        void removeLink(int ot_type, int objID);
        void addLayer(string Name, csiColor color, int style, bool bOn);
        string changeLayer(string Name);
        bool onLayer(string Name, bool bOn);
        bool isFrozenLayer(string Name);
        bool isOnLayer(string Name);
        csiObjectLink getLastObject();
        point3D[] getObjectPolyline(string title);
        point3D[] selectObjectPolyline(string title, bool bDelete);
        csiObjectLink[] selectLinkObjects(string title);
        csiObjectLink selectLinkObject(string title);
        void editPolyline(int ot_type, int objID);
        int getGisMode();
        string getCsiObject();
        void setCsiObject(string parameters);
        void prompt(string description);
        void redraw();
        void regen();
        double[] movePoint(double[] pt);
        double[] getPoint(string label);
        double[] getRectangle(string label);
        double[] getRelativePoint(string label);
        void setViewMode(int ot_type, int mode);
        int getViewMode(int ot_type);
        bool selectObject(int ot_type, int objID);
        bool getShowBackgroundObjects();
        void zoomAll();
        csiGisMode getCsiGisMode();
    }
}
