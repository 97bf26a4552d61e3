/*
 * Extends point3D so that its x and y values are read and written through E and N method pairs.
 */
namespace selbeZa
{
    public class tPoint : point3D
    {
        public tPoint(double E, double N) : base(E, N) { }
        public tPoint(double E, double N, double quota) : base(E, N, quota) { }

        public double E() { return x; }
        public double N() { return y; }

        /// <summary>
        /// The setters overload the getter names, so E(value) writes x in place and N(value) writes
        /// y.
        /// </summary>
        public void E(double value) { x = value; }
        public void N(double value) { y = value; }
    }
}
