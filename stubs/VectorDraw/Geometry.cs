// Stand-in for the outside CAD engine (not the engine itself): the geometry types of VectorDraw.Geometry
// that OpenVDF calls (points, vectors, a 4x4 matrix), doing plain arithmetic.
using System;
using System.Collections.Generic;

namespace VectorDraw.Geometry
{
    public class gPoint : ICloneable
    {
        public double x;
        public double y;
        public double z;

        public gPoint() { }
        public gPoint(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public gPoint(gPoint p) : this(p.x, p.y, p.z) { }

        public void CopyFrom(gPoint p) { x = p.x; y = p.y; z = p.z; }
        public object Clone() { return new gPoint(this); }

        /// <summary>Angle in radians (0..2PI) of the direction from this point to p, in the XY plane.</summary>
        public double GetAngle(gPoint p)
        {
            double a = Math.Atan2(p.y - y, p.x - x);
            return a < 0.0 ? a + 2.0 * Math.PI : a;
        }
    }

    public class gPoints : List<gPoint>
    {
        public void Add(double x, double y, double z) { Add(new gPoint(x, y, z)); }
    }

    public class Vector
    {
        public double x;
        public double y;
        public double z;

        public Vector(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public double Length { get { return Math.Sqrt(x * x + y * y + z * z); } }
    }

    /// <summary>4x4 matrix acting on column vectors: x' = A00*x + A01*y + A02*z + A03.
    /// a * b means "a, then b"; ScaleMatrix/TranslateMatrix add an operation after the current ones.</summary>
    public class Matrix
    {
        public double A00 = 1, A01, A02, A03;
        public double A10, A11 = 1, A12, A13;
        public double A20, A21, A22 = 1, A23;
        public double A30, A31, A32, A33 = 1;

        public Vector Xdir { get { return new Vector(A00, A10, A20); } }
        public Vector Ydir { get { return new Vector(A01, A11, A21); } }

        private double[,] Get()
        {
            return new double[,] { { A00, A01, A02, A03 }, { A10, A11, A12, A13 }, { A20, A21, A22, A23 }, { A30, A31, A32, A33 } };
        }

        private void Set(double[,] m)
        {
            A00 = m[0, 0]; A01 = m[0, 1]; A02 = m[0, 2]; A03 = m[0, 3];
            A10 = m[1, 0]; A11 = m[1, 1]; A12 = m[1, 2]; A13 = m[1, 3];
            A20 = m[2, 0]; A21 = m[2, 1]; A22 = m[2, 2]; A23 = m[2, 3];
            A30 = m[3, 0]; A31 = m[3, 1]; A32 = m[3, 2]; A33 = m[3, 3];
        }

        private static double[,] Mul(double[,] l, double[,] r)
        {
            double[,] m = new double[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        m[i, j] += l[i, k] * r[k, j];
            return m;
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            Matrix m = new Matrix();
            m.Set(Mul(b.Get(), a.Get()));
            return m;
        }

        public void ScaleMatrix(double sx, double sy, double sz)
        {
            Set(Mul(new double[,] { { sx, 0, 0, 0 }, { 0, sy, 0, 0 }, { 0, 0, sz, 0 }, { 0, 0, 0, 1 } }, Get()));
        }

        public void TranslateMatrix(double dx, double dy, double dz)
        {
            Set(Mul(new double[,] { { 1, 0, 0, dx }, { 0, 1, 0, dy }, { 0, 0, 1, dz }, { 0, 0, 0, 1 } }, Get()));
        }

        public gPoint Transform(gPoint p)
        {
            return new gPoint(A00 * p.x + A01 * p.y + A02 * p.z + A03,
                              A10 * p.x + A11 * p.y + A12 * p.z + A13,
                              A20 * p.x + A21 * p.y + A22 * p.z + A23);
        }
    }

    public static class Globals
    {
        public static bool AreEqual(double a, double b, double equality) { return Math.Abs(a - b) <= equality; }
    }

    public static class GpcWrapper
    {
        /// <summary>How a boundary loop combines with the loops before it.</summary>
        public enum ClippingOperation { Difference, Intersection, Xor, Union }
    }
}
