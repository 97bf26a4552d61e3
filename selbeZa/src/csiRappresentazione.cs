/*
 * Holds the drawable geometry of one object as a list of 3D points, kept as a semicolon string in
 * the object's variables and cached in coords. Draw mode 4 uses the logical set "CoordinateLog"
 * and other modes use "Coordinate"; coordsLogic records which set the cache holds. The location
 * and rotation hooks are mostly empty defaults for subclasses.
 */
using System;

namespace selbeZa
{
    public class csiRappresentazione
    {
        public point3D[] coords;
        /// <summary>
        /// True when coords came from CoordinateLog. A null mode reuses this flag in both
        /// loadCoords and saveCoords.
        /// </summary>
        private bool coordsLogic = false;
        protected csiObject elem = null;


        public csiRappresentazione(csiObject elem)
        {
            this.elem = elem;
        }

        public virtual double getDx(csiDrawMode mode)
        {
            return 0.0;
        }

        public virtual double getDy(csiDrawMode mode)
        {
            return 0.0;
        }

        public virtual bool setLocation(csiDrawMode mode, double X, double Y, double Z)
        {
            return true;
        }

        public virtual bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            return true;
        }

        public virtual void moveLocation(csiDrawMode mode, double dx, double dy)
        {
        }

        public virtual void rotate(csiDrawMode mode, double angle)
        {
            elem.setVar("rotZ", angle);
        }

        public virtual point3D getBasePoint()
        {
            return new point3D(elem.getVarD("X"), elem.getVarD("Y"), elem.getVarD("Z"));
        }

        public virtual void changePuntoBase(point3D pto)
        {
        }

        //unico per tutti
        public point3D getPoint()
        {
            return getBasePoint();
        }

        public virtual point3D[] loadCoords(csiDrawMode mode)
        {
            // The cache is reused when the mode is null or asks for the same set; otherwise the
            // string is parsed again.
            if (coords != null && (Equals(mode, null) || coordsLogic == (mode.drawmode == 4))) return coords;
            coords = null;
            coordsLogic = mode.drawmode == 4;
            string pts = "";
            if (mode.drawmode == 4)
                pts = elem.getVarS("CoordinateLog");
            else
                pts = elem.getVarS("Coordinate");

            if (Equals(pts, null)) return coords;
            if (pts.Equals("")) return coords;

            string[] ss = pts.Split(';');
            // Fewer than six parts, that is fewer than two points, gives null. Parts left over
            // beyond a multiple of three are ignored.
            if (ss.Length < 6) return null;
            coords = new point3D[ss.Length / 3];

            for (int i = 1, j = 1; j <= coords.Length; i = i + 3, j++)
            {
                double x = ExtConvert.ToDouble(ss[i - 1]);
                double y = ExtConvert.ToDouble(ss[(i)]);
                double z = ExtConvert.ToDouble(ss[i + 1]);
                // Parts come as x;y;z triples: "0;0;0;1;2;3" yields (0,0,0) and (1,2,3), each
                // rounded to six decimals.
                coords[j - 1] = new point3D(Math.Round(x, 6), Math.Round(y, 6), Math.Round(z, 6));
            }

            return coords;
        }

        public virtual void saveCoords(csiDrawMode mode, point3D[] coords)
        {
            string pts = "";
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) pts += ";";
                pts += ExtConvert.ToString(coords[i - 1].x) + ";" + ExtConvert.ToString(coords[i - 1].y) + ";" + ExtConvert.ToString(coords[i - 1].z);
            }
            if (!Equals(mode, null)) coordsLogic = mode.drawmode == 4;
            elem.setVar(coordsLogic ? "CoordinateLog" : "Coordinate", pts);
            // The caller's array becomes the cache itself, so later changes to it show in
            // loadCoords.
            this.coords = coords;            
        }
    }
}
