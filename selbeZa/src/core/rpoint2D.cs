using System;

namespace selbeZa.core
{
    /// <summary>
    /// punto in coordinate polari (raggio ro, angolo teta)
    /// </summary>
    public class rpoint2D
    {
        public double ro, teta;

        public rpoint2D(double ro, double teta) { this.ro = ro; this.teta = teta; }
    }
}
