/*
 * Holds a drawing reference made of an origin, a horizontal and a vertical scale and a rotation.
 * Every shorter constructor chains into the six-argument one, which alone assigns the fields.
 */
using System;

namespace selbeZa.core
{
    /// <summary>
    /// riferimento di disegno: origine (x, y, z), scale orizzontale (sc) e verticale (sc2), rotazione alfa [rad]
    /// </summary>
    public class csiRifInfo
    {
        public double x;
        public double y;
        public double z;
        public double sc = 1;
        public double sc2 = 1;
        public double alfa;

        /// <summary>
        /// With no scale given, both scales are 1 and alfa is 0. A single sc is copied into sc2 as
        /// well.
        /// </summary>
        public csiRifInfo(double x, double y, double z) : this(x, y, z, 1, 1, 0)
        {
        }
        public csiRifInfo(double x, double y, double z, double sc) : this(x, y, z, sc, sc, 0)
        {
        }
        public csiRifInfo(double x, double y, double z, double sc, double alfa) : this(x, y, z, sc, sc, alfa)
        {
        }
        public csiRifInfo(double x, double y, double z, double sc, double sc2, double alfa)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.sc = sc;
            this.sc2 = sc2;
            this.alfa = alfa;
        }
    }
}
