/*
 * Builds a 3D polyline shape for a product from its loaded coordinates, colouring it from the
 * element's style. The points are copied and shifted so the first lies at the origin, and the
 * shape is built from those relative points. It is then moved back to the first point plus any
 * reference offset.
 */
using System;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Classe che contiene i metodi relativi alla rappresentazione di tipo volume dove per volume si intende
    /// una forma tridimensionale non solida (cioè considerata come se fosse vuota al suo interno)
    /// </summary>
    public class csiRappresentazioneVolume : csiRappresentazioneArea
    {
        public csiRappresentazioneVolume(csiObject elem) : base(elem)
        {
        }

        public static csiShape3D getShape3D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {
            point3D[] points = elem.loadCoords(mode.drawmode);
            if (points == null)
                return null;

            point3D[] points2 = new point3D[points.Length];

            for (int i = 1; i <= points2.Length; i++)
                points2[i - 1] = new point3D(points[i - 1].x, points[i - 1].y, points[i - 1].z);

            // Walking backwards leaves points2[0] unchanged until last, so every point subtracts
            // the original first point: (5,1,0),(7,3,0) becomes (0,0,0),(2,2,0). A forward walk
            // would zero points2[0] first and leave the rest unshifted.
            foreach (point3D p in points2.Reverse())
            {
                p.x = p.x - points2[0].x;
                p.y = p.y - points2[0].y;
                p.z = p.z - points2[0].z;
            }


            csiShape3D shp = new csiShape3D();
            shp.color = csiColor.foreground;
            csiStile stile = elem.component.getStile(elem.Stile);
            if (stile != null && stile.Colore3D != null)
                shp.color = stile.Colore3D;
            shp.setLink(elem.csiType(), elem.ID);

            shp.makePolylineXY(points2, 3, true, true, true);
            // The shift uses points, not the shifted copies, so the shape returns to the original
            // first point, plus the reference offset when one is given.
            if (!object.Equals(rif,null)) shp.translate(rif.x + points[0].x, rif.y + points[0].y, rif.z + points[0].z);
            else shp.translate(points[0].x, points[0].y, points[0].z);
            shp.setTooltip(elem.getTooltip(mode));
            shp.setLink(elem.csiType(), elem.ID);
            return shp;
        }


        public static double getVolume(point3D[] points)
        {
            if (points == null) return 0;

            return 0;
        }
    }
}
