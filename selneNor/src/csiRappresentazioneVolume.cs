/*
 * Builds a 3D shape for a product from its stored coordinates. The points are copied and moved so
 * the first lies at the origin. makePolylineXY turns them into a shape, which is then translated
 * back by the first point plus the optional reference offset.
 */
using System;
using System.Linq;
using selneNor.core;

namespace selneNor
{
	public class csiRappresentazioneVolume : csiRappresentazioneArea
	{

		public csiRappresentazioneVolume(csiObject elem) : base(elem)
		{
		}


		public static csiShape3D getShape3D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
		{
            point3D[] coords = elem.loadCoords();
            if (coords == null)
                return null;


            point3D[] pointsRif = new point3D[coords.Length];
            for (int i = 1; i <= pointsRif.Length; i++)
                pointsRif[i-1] = new point3D(coords[i-1].x, coords[i-1].y, coords[i-1].z);
                // Reverse order makes the first point the last one changed, so every other point
                // subtracts its original coordinates. With (10,5,0) and (12,5,0), the result is
                // (0,0,0) and (2,0,0).
                foreach (var l in pointsRif.Reverse())
            {
                l.x -= pointsRif[0].x;
                l.y -= pointsRif[0].y;
                l.z -= pointsRif[0].z;
            }

            csiShape3D vol = new csiShape3D();
            vol.color = csiColor.foreground;
            csiStile stile = elem.component.getStile(elem.Stile);
            if(stile != null && stile.Colore3D != null)
                vol.color = stile.Colore3D;
            vol.setLink((int)elem.csiType(), elem.ID);
            vol.makePolylineXY(pointsRif, 3, true, true, true);
            // With a null rif the shape is not translated and stays relative to the first point.
            if (!object.Equals(rif, null))
                vol.translate(rif.x + coords[0].x, rif.y + coords[0].y, rif.z + coords[0].z);
            vol.setTooltip(elem.getTooltip(mode));
            vol.setLink((int)elem.csiType(), elem.ID);
            return vol;
        }

        public static  double getVolume(point3D[] points)
        {
            if (points == null)
                return 0;
            return 0;
        }
	}
}
