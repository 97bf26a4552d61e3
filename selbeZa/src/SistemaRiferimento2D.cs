/*
 * Converts points between a local frame and a global one, where the local frame sits at (xo, yo)
 * and is turned by alfa degrees, with an optional sign flip of the global y. Local2Global rotates,
 * translates and flips in place. Global2Local undoes this by loading the rotation and the offset
 * into three scratch matrices made in the constructor.
 */
using System;

namespace selbeZa
{
    public class SistemaRiferimento2D
    {
        public double xo;
        public double yo;
        public double alfa;

        /// <summary>
        /// Scratch matrices reused by every Global2Local call; the indices passed to set and get
        /// start at 1.
        /// </summary>
        public Matrix matA;
        public Matrix matB;
        public Matrix matX;

        public bool bInvertY;

        public SistemaRiferimento2D(double xo, double yo, double alfa, bool bInvertY)
        {
            set(xo, yo, alfa);
            matA = new Matrix(2, 2);
            matB = new Matrix(2, 1);
            matX = new Matrix(2, 1);
            this.bInvertY = bInvertY;
        }

        public void set(double xo, double yo, double alfa)
        {
            this.xo = xo;
            this.yo = yo;
            this.alfa = alfa;
        }

        public void Local2Global(point2D p)
        {
            double x, y;
            // alfa is in degrees: 90 gives theta = π/2, so local (1, 0) maps to (xo, yo + 1)
            // before any flip.
            double theta = alfa * Math.PI / 180;
            x = xo + p.x * Math.Cos(theta) - p.y * Math.Sin(theta);
            y = yo + p.x * Math.Sin(theta) + p.y * Math.Cos(theta);
            p.x = x;
            p.y = y;
            if (bInvertY) p.y = -p.y;
        }

        public void Local2Global(point3D p)
        {
            double x, y;
            double theta = alfa * Math.PI / 180;
            x = xo + p.x * Math.Cos(theta) - p.y * Math.Sin(theta);
            y = yo + p.x * Math.Sin(theta) + p.y * Math.Cos(theta);
            p.x = x;//Global
            p.y = y;//Global
            if (bInvertY) p.y = -p.y;
        }

        public void Global2Local(point2D p)
        {
            double x, y;
            double theta = alfa * Math.PI / 180;
            x = theta;
            // The flip comes first here because Local2Global applies it last; p.y is overwritten
            // before the solve.
            if (bInvertY) p.y = -p.y;
            matA.set(1, 1, Math.Cos(theta));
            matA.set(1, 2, -Math.Sin(theta));
            matA.set(2, 1, Math.Sin(theta));
            matA.set(2, 2, Math.Cos(theta));
            matB.set(1, 1, p.x - xo);
            matB.set(2, 1, p.y - yo);
            matX.gauss(matA, matB);
            p.x = matX.get(1, 1);
            p.y = matX.get(2, 1);
        }
    }
}
