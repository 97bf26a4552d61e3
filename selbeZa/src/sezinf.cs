/*
 * Computes the geometry of channel and conduit cross sections as a function of water depth h. Each
 * class overrides the same depth-based methods of sezCirc or sezIdr: getCorda gives the
 * free-surface width, chi the wetted perimeter and sigma the wetted area. chi and sigma take a
 * zone index i for sections split into parts, and each part has its own entry in S. getHTot gives
 * the section height and getPoints an outline. Curved sections split the depth into bands of
 * circular arcs with closed formulas for each band. sezGen sums straight polyline segments through
 * fields shared by calcValues and the Ymin set by getHTot, getQu or gethu.
 */
using System;
using static System.Math;

namespace selbeZa
{
    /// <summary>
    /// Three stacked bands with R = D/2: a bottom arc of radius 2R up to depth h2, a middle band up
    /// to R bounded by arcs of radius 2R whose centres sit R from the axis, and a top half circle
    /// of radius R centred at depth R.
    /// </summary>
    public class sezSwiss : sezCirc
    {

        public sezSwiss() : base()
        {
            // The default constructor sets only the section kind, as both the integer code and the
            // tiposez value.
            code = (int)tiposez.swiss;
            tipo = tiposez.swiss;
        }
        public sezSwiss(string Name,
                          double D,
                          TipoFormulaPL formula_pl,
                          double S1)
            : base(Name, D, formula_pl, S1)
        {
            base.code = (int)tiposez.swiss;
            tipo = tiposez.swiss;
            // D is assigned again after the base constructor has run with the same value.
            base.D = D;
        }
        public override double getCorda(double h)
        {
            // The width is zero exactly at the bottom and at the height getHTot returns; any other
            // depth is sorted into a band below.
            if (h == 0 || h == getHTot())
                return 0;
            else
            {
                double R = D / 2;
                // h1 is an angle in radians, not a depth: the half-angle of the bottom arc where
                // it meets the middle band.
                double h1 = 0.5 * Math.Asin(0.75);
                // h2 is the depth where the bottom arc ends; h3 and h4 close the middle band and
                // the top. TOLLERANZA widens each test so a depth that lies on a boundary up to
                // rounding stays in the lower band.
                double h2 = 2 * R * (1 - Math.Cos(h1));
                double h3 = R;
                double h4 = 2 * R;
                if (h < h2 + TOLLERANZA)
                {
                    // The argument is clamped to [-1, 1] so Acos or Asin never yields NaN when
                    // rounding pushes it just outside; the same clamp precedes each trigonometric
                    // call in sezSwiss and sezRibas.
                    double x = (2 * R - h) / (2 * R);
                    if (x > 1)
                        x = 1;
                    else if (x < -1)
                        x = -1;
                    double alpha = Math.Acos(x);
                    // Chord of a circle of radius 2R at half-angle alpha from its lowest point.
                    return 4 * R * Math.Sin(alpha);
                }
                else if (h < h3 + TOLLERANZA)
                {
                    // alpha measures height below R on the side arcs: it equals alpha1 at h2 and
                    // zero at h = R.
                    double x = (R - h) / (2 * R);
                    if (x > 1)
                        x = 1;
                    else if (x < -1)
                        x = -1;
                    double alpha = Math.Asin(x);
                    // Each half-width is 2R·cos(alpha) less the offset R of the arc centre,
                    // doubled for both sides; at h = R this gives 2R, matching the top band.
                    return (2 * R * Math.Cos(alpha) - R) * 2;
                }
                else if (h < h4 + TOLLERANZA)
                {
                    // Top half circle, for example D = 2 (R = 1) and h = 1.5 give x = 0.5, alpha =
                    // pi/6 and width 2·cos(pi/6) ≈ 1.732.
                    double x = (h - R) / R;
                    if (x > 1)
                        x = 1;
                    else if (x < -1)
                        x = -1;
                    double alpha = Math.Asin(x);
                    return 2 * R * Math.Cos(alpha);
                }
                else
                {
                    // Depths beyond 2R plus tolerance are flagged as an internal error and give
                    // zero width.
                    SetError(Err.Internal);
                    return 0;
                }
            }
        }
        /// <summary>
        /// The perimeter accumulates band by band: the whole bottom arc p1 and the whole middle
        /// band p2 are constants added to the partial length in the band holding h. The zone index
        /// i is not used here.
        /// </summary>
        public override double chi(double h, int i)
        {
            double R = D / 2;
            double h1 = 0.5 * Math.Asin(0.75);
            double h2 = 2 * R * (1 - Math.Cos(0.5 * Math.Asin(0.75)));
            // alpha1 is the side-arc angle at depth h2, so the full middle-band length is
            // 4R·alpha1.
            double alpha1 = Math.Asin((R - h2) / (2 * R));
            double h3 = R;
            double h4 = 2 * R;
            if (h < h2 + TOLLERANZA)
            {
                double x = (1 - h / (2 * R));
                if (x > 1)
                    x = 1;
                else if (x < -1)
                    x = -1;
                double alpha1p = Math.Acos(x);
                // Both sides of the arc of radius 2R, 2 × 2R × alpha1p. At h = h2 alpha1p equals
                // h1, giving exactly the p1 used in the next band.
                double p1p = 2 * R * 2 * alpha1p;
                return (p1p);
            }
            else if (h < h3 + TOLLERANZA)
            {
                double x = (R - h) / (2 * R);
                if (x > 1)
                    x = 1;
                else if (x < -1)
                    x = -1;

                double alpha = Math.Asin(x);
                double p1 = 2 * R * 2 * h1;
                double p2 = 4 * R * alpha1;
                // As h rises from h2 to R, alpha falls from alpha1 to zero, so the middle band
                // adds 4R·(alpha1 − alpha), from zero up to p2; the result at h2 is therefore p1.
                return (p1 + p2 - 4 * R * alpha);
            }
            else if (h < h4 + TOLLERANZA)
            {

                double x = (h - R) / R;
                if (x > 1)
                    x = 1;
                else if (x < -1)
                    x = -1;

                double alpha = Math.Asin(x);
                double p1 = 2 * R * 2 * h1;
                double p2 = 4 * R * alpha1;
                // Adds the two top arcs of radius R, each R·alpha long.
                return (p1 + p2 + 2 * R * alpha);
            }
            else
            {
                SetError(Err.Internal);
                return 0;
            }
        }
        /// <summary>
        /// The area uses the same bands as chi: a circular segment below h2, then the full bottom
        /// area plus the full middle band minus its part above h, then both lower bands plus the
        /// slice of the top half circle between R and h.
        /// </summary>
        public override double sigma(double h, int i)
        {
            double R = D / 2;
            double h1 = 0.5 * Math.Asin(0.75);
            double h2 = 2 * R * (1 - Math.Cos(0.5 * Math.Asin(0.75)));
            double alpha1 = Math.Asin((R - h2) / (2 * R));
            double h3 = R;
            double h4 = 2 * R;
            if (h < h2 + TOLLERANZA)
            {
                double x = (1 - h / (2 * R));
                if (x > 1)
                    x = 1;
                else if (x < -1)
                    x = -1;

                double alpha1p = Math.Acos(x);
                // Area of a circular segment of radius 2R with half-angle alpha1p: radius² × (2α −
                // sin 2α) / 2.
                double p1p = Math.Pow(2 * R, 2) * (2 * alpha1p - Math.Sin(2 * alpha1p)) / 2;
                return (p1p);
            }
            else if (h < h3 + TOLLERANZA)
            {
                double x = (R - h) / (2 * R);
                if (x > 1)
                    x = 1;
                else if (x < -1)
                    x = -1;

                double alpha = Math.Asin(x);
                double p1 = Math.Pow(2 * R, 2) * (2 * h1 - Math.Sin(2 * h1)) / 2;
                // p2, the whole middle-band area, is the term subtracted below evaluated at h2,
                // with the band width at h2 written as the bottom chord 4R·sin(h1), which equals
                // 2·(2R·cos(alpha1) − R) there.
                double p2 = Math.Pow(2 * R, 2) * alpha1 - (R - h2) * 2 * R * Math.Cos(alpha1) + 4 * R * Math.Sin(h1) * (R - h2);
                // The subtracted term is the middle-band area lying above h: it equals p2 at h =
                // h2, so the result is p1, and it is zero at h = R.
                return (p1 + p2 - (Math.Pow(2 * R, 2) * alpha - (R - h) * 2 * R * Math.Cos(alpha) + (2 * R * Math.Cos(alpha) - R) * 2 * (R - h)));
            }
            else if (h < h4 + TOLLERANZA)
            {
                double x = (h - R) / R;
                if (x > 1)
                    x = 1;
                else if (x < -1)
                    x = -1;

                double alpha = Math.Asin(x);
                double p1 = Math.Pow(2 * R, 2) * (2 * h1 - Math.Sin(2 * h1)) / 2;
                double p2 = Math.Pow(2 * R, 2) * alpha1 - (R - h2) * 2 * R * Math.Cos(alpha1) + 4 * R * Math.Sin(h1) * (R - h2);
                // alpha·R² + R·cos(alpha)·(h − R) is the integral of the top width 2R·cos over the
                // height from R to h.
                return (p1 + p2 + alpha * R * R + R * Math.Cos(alpha) * (h - R));
            }
            else
            {
                SetError(Err.Internal);
                return 0;
            }
        }
    }

    /// <summary>
    /// Same three-band scheme scaled from DBase = 2D/3, so the height 3·DBase/2 equals D: a bottom
    /// arc of radius 2·DBase, a middle band bounded by arcs of radius 0.375·DBase, and a top circle
    /// of radius DBase centred at depth DBase/2.
    /// </summary>
    public class sezRibas : sezCirc
    {
       
        public sezRibas() : base()
        {
            code = (int)tiposez.ribas;
            tipo = tiposez.ribas;
        }
        public sezRibas(string Name,
                         double D,
                         TipoFormulaPL formula_pl,
                         double S1)
              : base(Name, D, formula_pl, S1)
        {
            base.code = (int)tiposez.ribas;
            tipo = tiposez.ribas;
            base.D = D;
        }
        public override double getCorda(double h)
        {
            // R here holds the section height from getHTot, not a radius; the width is zero
            // exactly at the bottom and at that height.
            double R = getHTot();
            if (h == 0 || h==R)
                return 0;
            else
            {
                double DBase = 2 /(double)3*D;
                // The tangent of beta2 reduces to 0.625/1.5 = 5/12, so cos(beta2) = 12/13,
                // sin(beta2) = 5/13 and h2 = 2·DBase/13 for any D.
                double beta2 = Math.Atan((DBase - 0.375 * DBase) / (2 * DBase - DBase / 2));
                double h2 = 2 * DBase - 2 * DBase * Math.Cos(beta2);
                // In this method h1 = DBase/2 ends the middle band and h3 is the top; chi and
                // sigma give the same limits other names.
                double h1 = DBase / 2;
                double h3 = 3 * DBase / 2;
                if (h < h2 + TOLLERANZA)
                {
                    double x = (1 - h / (2 * DBase));
                    if (x > 1)
                        x = 1;
                    else if (x < -1)
                        x = -1;
                    double alpha = Math.Acos(x);
                    return 4 * DBase * Math.Sin(alpha);
                }
                else if (h < h1 + TOLLERANZA)
                {
                    double x = (DBase / 2 - h) / (0.375 * DBase);
                    if (x > 1)
                        x = 1;
                    else if (x < -1)
                        x = -1;

                    double alpha = Math.Asin(x);
                    // Width 1.25·DBase + 0.75·DBase·cos(alpha). At h2, x = 12/13 and cos(alpha) =
                    // 5/13, giving 20/13·DBase, the same as the bottom chord 4·DBase·5/13; at
                    // DBase/2 alpha is zero and the width is 2·DBase.
                    return (DBase) / 4 * (5 + 3 * Math.Cos(alpha));
                }
                else if (h < h3 + TOLLERANZA)
                {
                    double x = (h - DBase / 2) / DBase;
                    if (x > 1)
                        x = 1;
                    else if (x < -1)
                        x = -1;

                    double alpha = Math.Asin(x);
                    // Top circle of radius DBase centred at DBase/2. h is not clamped in this
                    // method, so depths above h3 plus tolerance reach the error branch.
                    return 2 * DBase * Math.Cos(alpha);
                }
                else
                {
                    SetError(Err.Internal);
                    return 0;
                }
            }
        }
        public override double chi(double h, int i)
        {
            double DBase = 2 /(double)3*D;
            double beta2 = Math.Atan((DBase - 0.375 * DBase) / (2 * DBase - DBase / 2));
            // beta1 = pi/2 − beta2 is the middle-band angle at its lower edge, since sin(beta1) =
            // cos(beta2) = 12/13.
            double beta1 = PI/2 - beta2;
            double h1 = 2 * DBase - 2 * DBase * Math.Cos(beta2);
            double h2 = DBase / 2;
            double h3 = 3 * DBase / 2;
            // Depths above the top are clamped to h3, so the perimeter stays at its full value
            // instead of reaching the error branch.
            if (h > h3)
                h = h3;
            if (h < h1+ TOLLERANZA)
            {
                double x = (1 - h / (2 * DBase));
                if (x > 1)
                    x = 1;
                else if (x < -1)
                    x = -1;
                double alpha = Math.Acos(x);
                // Both sides of the bottom arc of radius 2·DBase: 2 × 2·DBase × alpha.
                return (4 * DBase * alpha);
            }
            else if (h < h2+ TOLLERANZA)
            {
                double x = (DBase / 2 - h) / (0.375 * DBase);
                if (x > 1)
                    x = 1;
                else if (x < -1)
                    x = -1;

                double alpha = Math.Asin(x);
                double p1 = 4 * DBase * beta2;
                double p2 = 0.75 * DBase * beta1;
                // 0.75·DBase covers two arcs of radius 0.375·DBase; alpha falls from beta1 at the
                // lower edge to zero at DBase/2, so the band adds 0.75·DBase·(beta1 − alpha) to
                // the full bottom arc p1.
                return (p1 + p2 - 0.75 * DBase * alpha);
            }
            else if (h < h3 + TOLLERANZA)
            {
                double x = (h - DBase / 2) / DBase;
                if (x > 1)
                    x = 1;
                else if (x < -1)
                    x = -1;

                double alpha = Math.Asin(x);
                double p1 = 4 * DBase * beta2;
                double p2 = 0.75 * DBase * beta1;
                // Adds both top arcs of radius DBase, each DBase·alpha long.
                return (p1 + p2 + 2 * DBase * alpha);
            }
            else
            {
                SetError(Err.Internal);
                return 0;
            }
        }
        public override double sigma(double h, int i)
        {
            double DBase = 2 /(double)3*D;
            // gamma is the same angle as beta2 in chi; clamping and band limits match chi.
            double gamma = Math.Atan((DBase - 0.375 * DBase) / (2 * DBase - DBase / 2));
            double beta1 = PI/2 - gamma;
            double h2 = 2 * DBase - 2 * DBase * Math.Cos(gamma);
            double h1 = DBase / 2;
            double h3 = 3 * DBase / 2;
            if (h > h3)
                h = h3;
            if (h < h2 + TOLLERANZA)
            {
                double x = (1 - h / (2 * DBase));
                if (x > 1)
                    x = 1;
                else if (x < -1)
                    x = -1;
                double alpha = Math.Acos(x);
                // Circular segment of radius 2·DBase with half-angle alpha.
                return (Math.Pow(2 * DBase, 2) * (2 * alpha - Math.Sin(2 * alpha)) / 2);
            }
            else if (h < h1 + TOLLERANZA)
            {
                double x = (DBase / 2 - h) / (0.375 * DBase);
                if (x > 1)
                    x = 1;
                else if (x < -1)
                    x = -1;

                double alpha = Math.Asin(x);
                double p1 = Math.Pow(2 * DBase, 2) * ((2 * gamma) - Math.Sin(2 * gamma)) / 2;
                // p2, the full middle-band area, equals the term subtracted below at alpha =
                // beta1, because 4·sin(gamma) + 5/4 and 5/2 + 0.75·cos(beta1) are both 145/52.
                double p2 = Math.Pow(3 * DBase / 8, 2) * (beta1) +
                         (4 * DBase * Math.Sin(gamma) + 5 * DBase / 4) * 3 * DBase / 8 * Math.Sin(beta1) / 2;
                // Subtracts the middle-band area above h; at h = DBase/2 alpha is zero and nothing
                // is subtracted.
                return (p1 + p2 -
                         (Math.Pow(3 * DBase / 8, 2) * alpha +
                           (5 * DBase / 2 + 0.75 * DBase * Math.Cos(alpha)) * 3 * DBase / 8 * Math.Sin(alpha) / 2));

            }
            else if (h < h3 + TOLLERANZA)
            {
                double x = (h - DBase / 2) / DBase;
                if (x > 1)
                    x = 1;
                else if (x < -1)
                    x = -1;

                double alpha = Math.Asin(x);
                double p1 = Math.Pow(2 * DBase, 2) * ((2 * gamma) - Math.Sin(2 * gamma)) / 2;
                double p2 = Math.Pow(3 * DBase / 8, 2) * (beta1) +
                         (4 * DBase * Math.Sin(gamma) + 5 * DBase / 4) * 3 * DBase / 8 * Math.Sin(beta1) / 2;
                // Adds the slice of the top circle between its centre depth DBase/2 and h:
                // alpha·DBase² + DBase·cos(alpha)·(h − DBase/2).
                return (p1 + p2 + alpha * DBase * DBase + DBase * Math.Cos(alpha) * (h - DBase / 2));
            }
            else
            {
                SetError(Err.Internal);
                return 0;
            }
        }
    }

    /// <summary>
    /// Rectangular channel whose bottom is a V rising from the centre to each wall by
    /// Base/2·PendFondo/100, PendFondo being a percentage, with walls of height Altezza above that
    /// rise.
    /// </summary>
    public class sezRett : sezIdr
    {

        public double Base;
        public double Altezza;
        public double PendFondo;

        public sezRett() : base()
        {
            code = (int)tiposez.rett;
            tipo = tiposez.rett;
        }
        public sezRett(string Name,
                      double Base,
                      double Altezza,
                      double PendFondo,
                      TipoFormulaPL formula_pl,
                      double S1)
            : base(Name, formula_pl, S1)
        {
            base.code = (int)tiposez.rett;
            tipo = tiposez.rett;
            this.Base = Base;
            this.Altezza = Altezza;
            this.PendFondo = PendFondo;
        }
        public override double getHTot()
        {
            // For example Base = 2 and PendFondo = 10 give a rise of 0.1, so Altezza = 1 yields a
            // height of 1.1.
            return (Altezza + Base / 2 * PendFondo / 100);
        }
        public override double getCordaMax()
        {
            return Base;
        }
        public override double getCorda(double h)
        {

            double H;
            // H is the bottom rise. Below it the width grows linearly: with H = 0.1 and Base = 2,
            // h = 0.05 gives 1. With a flat bottom H is zero, the test fails for non-negative h
            // and the full Base is returned.
            H = Base / 2 * PendFondo / 100;
            if (h < H)
                return (Base * h / H);
            else
                return (Base);
        }
        public override double chi(double h, int i)
        {
            double H;
            H = Base / 2 * PendFondo / 100;
            // A flat bottom is tested first so the V formulas never divide by H = 0. Flat gives
            // the bottom plus two wet walls; within the V, two sloped sides; above it, the full
            // sides plus two walls of height h − H.
            if (H == 0)
                return (Base + 2 * h);
            else if (h <= H)
                return (2 * ExtMath.hypot((Base * h / 2 / H), h));
            else
                return (2 * ExtMath.hypot(Base / 2, H) + 2 * (h - H));

        }
        public override double sigma(double h, int i)
        {
            double H;
            H = Base / 2 * PendFondo / 100;
            // Flat gives a rectangle; within the V the area is the triangle Base·h²/(2H); above it
            // the full triangle Base·H/2 plus a column of width Base.
            if (H == 0)
                return (Base * h);
            else if (h <= H)
                return (Base * h / 2 / H * h);
            else
                return (Base / 2 * H + Base * (h - H));
        }
        public override double getZita(double h)
        {
            // Only the flat bottom gets the closed value h/2; a sloped bottom defers to the base
            // class.
            if (PendFondo == 0)
                return h / 2;
            else
                return base.getZita(h);
        }
        public override double getQuMax(double IPend)
        {
            // Stores the full height in the inherited field h before calling getQu with it, so h
            // is left at getHTot afterwards.
            h = getHTot();
            return getQu(h, IPend);
        }
        public override point2D[] getPoints()
        {
            double hpend = Base / 2 * PendFondo / 100;
            // Five points with the bottom vertex at the origin: left top, left foot, vertex, right
            // foot, right top.
            return new point2D[] { new point2D(-Base / 2, hpend + Altezza), new point2D(-Base / 2, hpend), new point2D(0, 0), new point2D(Base / 2, hpend), new point2D(Base / 2, hpend + Altezza) };
        }
    }

    /// <summary>
    /// Trapezoid with bottom width Base and side slope Scarpa, the horizontal run per unit rise.
    /// The constructor passes PendFondo = 0, so the flat-bottom branches apply unless the public
    /// field is changed later.
    /// </summary>
    public class sezTrap : sezRett
    {

        public double Scarpa;
        public sezTrap() : base()
        {
            code = (int)tiposez.trap;
            tipo = tiposez.trap;
        }
        public sezTrap(string Name,
                      double Base,
                      double Altezza,
                      double Scarpa,
                      TipoFormulaPL formula_pl,
                      double S1)
            : base(Name, Base, Altezza, 0, formula_pl, S1)
        {
            base.code = (int)tiposez.trap;
            tipo = tiposez.trap;
            this.Base = Base;
            this.Altezza = Altezza;
            this.Scarpa = Scarpa;
        }
        public override double getCordaMax()
        {
            // Top width, taken at depth Altezza.
            return (getCorda(Altezza));
        }
        public override double getCorda(double h)
        {

            double H;
            // With H = 0 the width is Base + 2·h·Scarpa: Base = 2, Scarpa = 1.5 and h = 1 give 5.
            H = Base / 2 * PendFondo / 100;
            if (h < H)
                return (Base * h / H);
            else
                return (Base + 2 * ((h - H) * Scarpa));
        }
        public override double chi(double h, int i)
        {
            double H;
            H = Base / 2 * PendFondo / 100;
            // Flat bottom: Base plus two sides of length hypot(h, h·Scarpa); the values above give
            // 2 + 2·1.803 ≈ 5.61. A sloped bottom follows sezRett with sloped walls above H.
            if (H == 0)
                return (Base + 2 * ExtMath.hypot(h, h * Scarpa));
            else if (h <= H)
                return (2 * ExtMath.hypot((Base * h / 2 / H), h));
            else
                return (2 * ExtMath.hypot(Base / 2, H) + 2 * ExtMath.hypot(h - H, (h - H) * Scarpa));

        }
        public override double sigma(double h, int i)
        {
            double H;
            H = Base / 2 * PendFondo / 100;
            // Flat-bottom area Base·h + Scarpa·h², 3.5 for the values above.
            if (H == 0)
                return (Base * h + h * Scarpa * h);
            else if (h <= H)
                return (Base * h / 2 / H * h);
            else
                return (Base / 2 * H + Base * (h - H) + (h - H) * (h - H) * Scarpa);
        }
        public override double getZita(double h)
        {
            // Always h/3, whatever the base or slope.
            return h / 3;
        }
        public override point2D[] getPoints()
        {
            // The outline ignores PendFondo: the bottom corners sit at depth 0 and the tops are
            // offset outward by Altezza·Scarpa.
            return new point2D[] { new point2D(-Altezza * Scarpa - Base / 2, Altezza), new point2D(-Base / 2, 0), new point2D(0, 0), new point2D(Base / 2, 0), new point2D(Base / 2 + Altezza * Scarpa, Altezza) };
        }
    }

    /// <summary>
    /// Compound channel: a trapezoidal main channel (BaseSav, AltSav, ScarpaSav) flanked on each
    /// side by a berm of width Banchina at depth AltSav, then outer slopes ScarpaBanc up to
    /// AltezzaTotale. Zone 0 is the main channel and zone 1 the two berms.
    /// </summary>
    public class sezBanc : sezIdr
    {
        public double BaseSav;
        public double AltSav;
        public double ScarpaSav;
        public double Banchina;
        public double PendBanchina;
        public double ScarpaBanc;
        public double AltezzaTotale;
       
        public sezBanc() : base()
        {
            code = (int)tiposez.banc;
            tipo = tiposez.banc;
            // Two zones, matching the two cases in chi and sigma.
            nZone = 2;
        }
        public sezBanc(string Name,
                         double Bs,
                         double Hs,
                         double ScarpaSav,
                         double Ht,
                         double Banc,
                         double ScarpaBanc,
                         TipoFormulaPL formula_pl,
                         double Ksav,
                         double Kbanc)
            : base(Name, formula_pl, Ksav)
        {
            base.code = (int)tiposez.banc;
            tipo = tiposez.banc;
            BaseSav = Bs;
            AltSav = Hs;
           
            this.ScarpaSav = ScarpaSav;
            Banchina = Banc;
            this.ScarpaBanc = ScarpaBanc;
            // PendBanchina starts at zero, so the berms are level unless the public field is
            // changed; the base constructor gets the main-channel coefficient and S[1] the berm
            // one.
            PendBanchina = 0;
            AltezzaTotale = Ht;
            S[1] = Kbanc;
            nZone = 2;
        }
        public override point2D[] getPoints()
        {
            // Nine points from the left top over the left berm, main channel and right berm to the
            // right top, with the main-channel bottom at depth 0.
            return new point2D[] { new point2D(-BaseSav / 2 - AltSav * ScarpaSav - Banchina - (AltezzaTotale - AltSav) * ScarpaBanc, AltezzaTotale), new point2D(-BaseSav / 2 - AltSav * ScarpaSav - Banchina, AltSav), new point2D(-BaseSav / 2 - AltSav * ScarpaSav, AltSav), new point2D(-BaseSav / 2, 0), new point2D(0, 0), new point2D(BaseSav / 2, 0), new point2D(BaseSav / 2 + AltSav * ScarpaSav, AltSav), new point2D(BaseSav / 2 + AltSav * ScarpaSav + Banchina, AltSav), new point2D(BaseSav / 2 + AltSav * ScarpaSav + Banchina + (AltezzaTotale - AltSav) * ScarpaBanc, AltezzaTotale) };
        }
        public override double getHTot()
        {
            return AltezzaTotale;
        }
        public override double getCorda(double h)
        {
            //chiamati i bordi: 
            //Bs: base Savane, 
            //Hs: altezza Savana, 
            //Banc: base banchina, 
            //Pb: pendenza banchina; 
            //Hb: altezza banchina=(quota di fine banchina-quota inizio savana), 
            //Ht: altezza totale sezione

            double H1 = AltSav;
            // H is the depth at the outer edge of the berms; with PendBanchina at zero it equals
            // AltSav.
            double H = AltSav + Banchina * PendBanchina / 100;

            // The sloped-berm branch is taken only when the berms rise, so its division by that
            // rise is never by zero. Worked: BaseSav = 4, AltSav = 1, ScarpaSav = 1, Banchina = 3,
            // ScarpaBanc = 2, level berms, h = 2 give 6 + 4 + 2 + 4 = 16.
            if (h <= AltSav)
                return (BaseSav + 2 * (h * ScarpaSav));
            else if ((h <= (H1 + Banchina * PendBanchina / 100)) && (H1 + Banchina * PendBanchina / 100) != (AltSav))
                return (BaseSav + 2 * (H1 * ScarpaSav) + 2 * (h - H1) * (Banchina) / ((H1 + Banchina * PendBanchina / 100) - (AltSav)));
            else
                return (2 * Banchina + BaseSav + 2 * (H1 * ScarpaSav) + 2 * (h - H) * (ScarpaBanc));
        }
        public override double chi(double h, int i)
        {
            double H1 = AltSav;
            double H = 0;
            H = H1 + Banchina * PendBanchina / 100;

            // Any zone index other than 0 or 1 falls through to zero.
            switch (i)
            {
                case 0:
                    // The main-channel perimeter stops growing at AltSav, since the line between
                    // zones above it is not counted. The example at h = 2 gives 4 + 2·hypot(1, 1)
                    // ≈ 6.83.
                    if (h <= AltSav)
                        return (BaseSav + 2 * ExtMath.hypot(h, h * ScarpaSav));
                    else
                        return (BaseSav + 2 * ExtMath.hypot(H1, H1 * ScarpaSav));

                case 1:
                    // Level berms: zero up to AltSav, then both berm widths plus both outer
                    // slopes, 2·(3 + hypot(1, 2)) ≈ 10.47 in the example.
                    if (PendBanchina == 0)
                    {
                        if (h <= AltSav)
                            return (0);
                        else
                            return (2 * (Banchina + ExtMath.hypot((h - H1), (h - H1) * ScarpaBanc)));
                    }
                    else
                    {
                        // Sloped berms: below their outer edge only the part of each berm under
                        // water counts; above it the full berm lengths plus the outer slopes.
                        if (h <= AltSav)
                            return (0);
                        else if (h <= (H1 + Banchina * PendBanchina / 100))
                            return (2 * ExtMath.hypot(Banchina * (h - H1) / (H - H1), h - H1));
                        else
                        {
                            double H2 = 2 * ExtMath.hypot((H - H1), Banchina);
                            double H4 = 2 * ExtMath.hypot((h - H), (h - H) * ScarpaBanc);
                            return (H2 + H4);
                        }
                    }
            }
            return (0);
        }
        public override double sigma(double h, int i)
        {
            double H1 = AltSav;
            double H;

            switch (i)
            {
                case 0:
                    // Main channel: a trapezoid up to AltSav, then a column of its top width
                    // BaseSav + 2·AltSav·ScarpaSav; the example gives 5 + 6 = 11 at h = 2.
                    if (h <= AltSav)
                        return (BaseSav * h + h * h * ScarpaSav);
                    else
                        {
                            double H2 = BaseSav * H1 + H1 * H1 * ScarpaSav;
                            double H3 = (h - H1) * (BaseSav + 2 * H1 * ScarpaSav);
                            return(H2+H3);
                           
                        }

                case 1:
                    // Level berms give 2·Banchina·(h − AltSav) + ScarpaBanc·(h − AltSav)², 8 in
                    // the example; sloped berms use two triangles below H, then their full area
                    // plus a column over both berms and the outer slopes.
                    H = H1 + Banchina * PendBanchina / 100;
                    if (PendBanchina == 0)
                    {
                        if (h <= AltSav)
                            return (0);
                        else
                            return (2 * Banchina * (h - H1) + (h - H1) * (h - H1) * ScarpaBanc);
                    }
                    else
                    {
                        if (h <= AltSav)
                            return (0);
                        else if (h <= (H))
                            return (Banchina * (h - H1) / (H - H1) * (h - H1));
                        else
                        {
                            double H2 = (H - H1) * Banchina;
                            double H4 =  2 * (Banchina * (h - H)) + (h - H) * (h - H) * ScarpaBanc;
                            return (H2+H4);
                           
                        }
                    }
            }
            return (0);

        }
        public override double getZita(double h)
        {
            // Defers to the base class.
            return base.getZita(h);
        }
    }

    /// <summary>
    /// Section with a rounded channel of radius Fondello in its bottom, selected by tiposcat: 0
    /// behaves as sezRett, 1 puts the rounded channel at the right wall with one slope across the
    /// rest, 2 centres it with a slope on each side. Zone 0 is the rounded channel and zone 1 the
    /// sloped bottom.
    /// </summary>
    public class sezScat : sezRett
    {
        public double Fondello;
        private int tiposcat;
       
        public sezScat():base()
        {
            code = (int)tiposez.scat;
            tipo = tiposez.scat;
        }
        public sezScat(string Name,
                  int tiposcat,
                  double Base,
                  double Altezza,
                  double PendFondo,
                  double Fondello,
                  TipoFormulaPL formula_pl,
                  double S1,
                  double S2)
            : base(Name, Base, Altezza, PendFondo, formula_pl, S1)
        {
            base.code = (int)tiposez.scat;
            tipo = tiposez.scat;
            this.tiposcat = tiposcat;
            this.Fondello = Fondello;
            // The second zone takes its own coefficient S2.
            S[1] = S2;
           
        }
        /// <summary>
        /// Rise of the slope above the top of the rounded channel: over Base − 2r for type 1, half
        /// of that for type 2, Base/2 for any other value. Base = 2, r = 0.2, PendFondo = 10 give
        /// 0.16 and 0.08.
        /// </summary>
        public double getHPend()
        {
            double r = Fondello;
            if (tiposcat == 1)
                return PendFondo / 100 * (Base - 2 * r);
            else if (tiposcat == 2)
                return PendFondo / 100 * (Base - 2 * r) / 2;
            else
                return PendFondo / 100 * Base / 2;
        }
        /// <summary>
        /// Types 1 and 2 add Altezza, the slope rise and r; type 0 matches sezRett; any other
        /// tiposcat yields zero.
        /// </summary>
        public override double getHTot()
        {
            double r = Fondello;
            switch (tiposcat)
            {
                case 0:
                    return Altezza + PendFondo / 100 * (Base) / 2;
                case 1:
                    return Altezza + PendFondo / 100 * (Base - 2 * r) + r;
                case 2:
                    return Altezza + PendFondo / 100 * (Base - 2 * r) / 2 + r;
                default:
                    return 0;
            }
        }
        public override double getCorda(double h)
        {
            double r = Fondello;
            // Depths above the top are clamped so the last band applies there.
            if (h > getHTot())
                h = getHTot();
            double H;
            switch (tiposcat)
            {
                case 0:
                    return base.getCorda(h);
                case 1:
                    // H is the depth at the top of the slope. Up to r the width is the chord of
                    // the circle, e.g. r = 0.2 and h = 0.1 give 0.4·sin(acos(0.5)) ≈ 0.346; from r
                    // to H it grows linearly from 2r to Base, the H != r test avoiding a zero
                    // division when the bottom is flat; above, Base.
                    H = r + (Base - 2 * r) * PendFondo / 100;
                    if (h <= r)
                        return 2 * r * Math.Sin(Math.Acos(1 - h / r));
                    else if ((h <= H) && H != r)
                        return (2 * r + (h - r) / (H - r) * (Base - 2 * r));
                    else if (h <= getHTot())
                        return (Base);
                    break;

                case 2:
                    // Type 2 spreads the slope over half the remaining width on each side, so its
                    // H uses (Base − 2r)/2.
                    H = r + (Base - 2 * r) / 2 * PendFondo / 100;
                    if (h <= r)
                        return 2 * r * Math.Sin(Math.Acos(1 - h / r));
                    else if ((h <= H) && H != r)
                        return (2 * r + (h - r) / (H - r) * (Base - 2 * r));
                    else if (h <= getHTot())
                        return (Base);
                    break;
            }
            // Unknown tiposcat values, and depths that match no band, give zero width.
            return (0);

        }
        public override double chi(double h, int i)
        {
            double r = Fondello;
            if (h > getHTot())
                h = getHTot();
            double H;
            switch (tiposcat)
            {
                case 0:
                    return (base.chi(h, i));
                case 1:
                    switch (i)
                    {
                        case 0:
                            // Type 1 zone 0: the arc of radius r up to its top, then half the
                            // circumference plus the wall that rises beside it, h − r.
                            if (h <= r)
                                return (2 * r * Math.Acos(1 - h / r));
                            else
                                return (PI * r + (h - r));

                        case 1:
                            // Type 1 zone 1: the single slope, then the opposite wall above H.
                            H = r + (Base - 2 * r) * PendFondo / 100;
                            if (h <= r)
                                return (0);
                            else if ((h <= H) && H != r)
                                return (ExtMath.hypot(h - r, (Base - 2 * r) / (H - r) * (h - r)));
                            else
                                return (ExtMath.hypot(H - r, Base - 2 * r) + (h - H));
                    }
                    break;
                case 2:
                    switch (i)
                    {
                        case 0:
                            // Type 2 zone 0 stops at half the circumference above r, as no wall
                            // adjoins the centred channel.
                            if (h <= r)
                                return (2 * r * Math.Acos(1 - h / r));
                            else
                                return (PI * r);

                        case 1:
                            // Type 2 zone 1: both slopes, then both walls above H.
                            H = r + (Base - 2 * r) / 2 * PendFondo / 100;
                            if (h <= r)
                                return (0);
                            else if ((h <= H) && H != r)
                                return (2 * ExtMath.hypot((h - r), (h - r) / (H - r) * (Base - 2 * r) / 2));
                            else
                                return (2 * ExtMath.hypot((H - r), (Base - 2 * r) / 2) + (h - H) * 2);
                    }
                    break;
            }
            return (0);

        }
        public override double sigma(double h, int i)
        {
            double r = Fondello;
            if (h > getHTot())
                h = getHTot();
            double H;
            switch (tiposcat)
            {
                case 0:
                    return (base.sigma(h, i));
                case 1:
                    switch (i)
                    {
                        case 0:
                            // Circular segment below the centre, then half the circle's area plus
                            // a column of width 2r; r = 0.2 and h = 0.3 give 0.0628 + 0.04 ≈
                            // 0.103.
                            if (h <= r)
                                return (r * r / 2 * (2 * Math.Acos(1 - h / r) - Math.Sin(2 * (Math.Acos(1 - h / r)))));
                            else
                                return (PI * r * r / 2 + 2 * r * (h - r));

                        case 1:
                            // A triangle over the slope up to H, then that full triangle plus a
                            // column of width Base − 2r.
                            H = r + (Base - 2 * r) * PendFondo / 100;
                            if (h <= r)
                                return (0);
                            else if ((h <= H) && H != r)
                                return ((Base - 2 * r) / 2 * (h - r) * (h - r) / (H - r));
                            else
                                return ((Base - 2 * r) / 2 * (H - r) + (Base - 2 * r) * (h - H));
                    }
                    break;
                case 2:
                    switch (i)
                    {
                        case 0:
                            if (h <= r)
                                return (r * r / 2 * (2 * Math.Acos(1 - h / r) - Math.Sin(2 * (Math.Acos(1 - h / r)))));
                            else
                                return (PI * r * r / 2 + 2 * r * (h - r));

                        case 1:
                            // Same areas as type 1; only H differs.
                            H = r + (Base - 2 * r) / 2 * PendFondo / 100;
                            if (h <= r)
                                return (0);
                            else if ((h <= H) && H != r)
                                return ((Base - 2 * r) / 2 * (h - r) / (H - r) * (h - r));
                            else
                                return ((Base - 2 * r) / 2 * (H - r) + (Base - 2 * r) * (h - H));
                    }
                    break;
            }
            return (0);
        }
        public override double getZita(double h)
        {
            return (base.getZita(h));
        }
        public override point2D[] getPoints()
        {
            // Twenty intermediate points trace the arc; x steps by d/21 so the arc ends are not
            // repeated. Here y = 0 is the top of the slope beside each wall and the bottom lies at
            // negative y.
            int ndiv = 20;
            double r = Fondello;
            double d = 2 * r;
            double h = getHPend();
            if (tiposcat == 1)
            {
                // Type 1 holds 25 points: two on the left wall, the slope foot, 20 arc points,
                // then the right wall foot and top.
                point2D[] ps = new point2D[3 + ndiv + 2];
                ps[0] = new point2D(0, Altezza);
                ps[1] = new point2D(0, 0);
                ps[2] = new point2D(Base - d, -h);
                for (int j = 1; j <= ndiv; j++)
                {
                    double x = j * d / (ndiv + 1);
                    // At horizontal offset x from the slope foot, the arc lies r·sin(alpha) below
                    // it.
                    double alpha = Math.Acos((r - x) / r);
                    double y = r * Math.Sin(alpha);
                    ps[2 + j] = new point2D(Base - d + x, -h - y);
                }
                ps[2 + ndiv + 1] = new point2D(Base, 0);
                ps[2 + ndiv + 2] = new point2D(Base, Altezza);
                return ps;
            }
            else if (tiposcat == 2)
            {
                // Type 2 adds the point at the far end of the arc before the right slope, 26
                // points in all.
                point2D[] ps = new point2D[3 + ndiv + 3];
                ps[0] = new point2D(0, Altezza);
                ps[1] = new point2D(0, 0);
                ps[2] = new point2D((Base - d) / 2, -h);
                for (int j = 1; j <= ndiv; j++)
                {
                    double x = j * d / (ndiv + 1);
                    double alpha = Math.Acos((r - x) / r);
                    double y = r * Math.Sin(alpha);
                    ps[2 + j] = new point2D((Base - d) / 2 + x, -h - y);
                }
                ps[2 + ndiv + 1] = new point2D((Base - d) / 2 + d, -h);
                ps[2 + ndiv + 2] = new point2D(Base, 0);
                ps[2 + ndiv + 3] = new point2D(Base, Altezza);
                return ps;
            }
            else
                return base.getPoints();

        }

    }

 
    /// <summary>
    /// General section given as a polyline; each segment between consecutive points is its own zone
    /// with an entry in S, and depths are measured from Ymin, the lowest y of the points.
    /// </summary>
    public class sezGen : sezIdr
    {
        /// <summary>
        /// ymin, ymax, xmin, xmax and scarpa describe the segment last passed to calcValues,
        /// relative to Ymin, and are overwritten on every call.
        /// </summary>
        private double ymin;
        private double ymax;
        private double xmin;
        private double xmax;
        private double scarpa;
        private point3D[] points = null;
        /// <summary>
        /// Refreshed by getHTot, getQu and gethu; it stays 0 until one of them runs.
        /// </summary>
        private double Ymin = 0;
        /// <summary>
        /// First and last vertex of the main zone; zero means none was set.
        /// </summary>
        private int mainV1 = 0;
        private int mainV2 = 0;
        public sezGen():base()
        {
            code = (int)tiposez.gen;
            tipo = tiposez.gen;

        }
        public sezGen(
                  string Name,
                  TipoFormulaPL formula_pl,
                  double S1) : base(Name, formula_pl, S1)
             
        {
            code = (int)tiposez.gen;
            tipo = tiposez.gen;
        }
        public override point2D[] getPoints()
        {
            return point2D.getList2D(points, 1, 1);
        }
        public void setCoords(point3D[] coords, double scale)
        {
            if (coords == null)
                return;
            // A new array receives the coordinates, then x and y are multiplied by scale when it
            // is not 1.
            points = new point3D[coords.Length];
            Array.Copy(coords, points, coords.Length);

            if (scale != 1)
            {
                foreach (point3D p in points)
                {
                    p.x *= scale;
                    p.y *= scale;
                }
            }
            // S is rebuilt with one entry per point, all equal to the previous S[0], so earlier
            // setK values are lost; setCoords comes before setMainZone and setK.
            double multiZoneS0 = S[0];
            S = new double[coords.Length];
            for (int i = 1; i <= coords.Length; i++)
                S[i - 1] = multiZoneS0;
        }
        public void setMainZone(int v1, int v2)
        {
            if (points == null)
                return;
            // Accepted only when 1 < v1 < v2 < points.Length; otherwise the call is ignored and
            // earlier values remain.
            if (v1 > 1 && v1 < points.Length && v2 > v1 && v2 < points.Length)
            {
                mainV1 = v1;
                mainV2 = v2;
            };

        }

        public void setK(double Kleft, double KMain, double KRight)
        {
            // Does nothing until a main zone is set. With 6 points, mainV1 = 2 and mainV2 = 4, S
            // becomes Kleft, KMain, KMain, KRight, KRight, KRight.
            if (mainV1 == 0 || mainV2 == 0)
                return;
            for (int i = 1; i <= S.Length; i++)
                if (i < mainV1)
                    S[i - 1] = Kleft;
                else if (i >= mainV1 && i < mainV2)
                    S[i - 1] = KMain;
                else if (i >= mainV2)
                    S[i - 1] = KRight;

        }

        public override int getNZone()
        {
            // One zone per segment, one fewer than the points; zero before setCoords.
            if (!Object.Equals(points, null))
                return points.Length - 1;
            else
                return 0;
        }
       
        public override double getS(int i)
        {
            // Without a main zone every zone reads S[0].
            if (mainV1 == 0 || mainV2 == 0)
                return (S[0]);
            else
                return (S[i]);
        }

     

        private void calcValues(int i)
        {
            // An out-of-range index returns early and leaves the previous segment's values in
            // place.
            if (i >= points.Length - 1)
                return;
            // x and y bounds are sorted separately, so segment direction does not matter; y values
            // are shifted by Ymin.
            if (points[i + 1].x > points[i].x)
            {
                xmin = points[i].x;
                xmax = points[i + 1].x;
            }
            else
            {
                xmin = points[i + 1].x;
                xmax = points[i].x;
            }
            if (points[i + 1].y > points[i].y)
            {
                ymin = points[i].y - Ymin;
                ymax = points[i + 1].y - Ymin;

            }
            else
            {
                ymin = points[i + 1].y - Ymin;
                ymax = points[i].y - Ymin;

            }
            // scarpa is horizontal run per unit rise; a horizontal segment gets zero and is caught
            // by the callers' flat test.
            if ((ymax - ymin) != 0)
                scarpa = (xmax - xmin) / (ymax - ymin);
            else
                scarpa = 0;
        }
        private double getCordaTratto(double h, int i)
        {
            double corda = 0;
            calcValues(i);
            // Nothing below the segment, its full horizontal extent above it or when it is
            // horizontal, otherwise the run up to h. Segment (0, 0) to (2, 1) with Ymin = 0 gives
            // 1 at h = 0.5 and 2 at h = 2.
            if (h < ymin)
                corda += 0;
            else if ((h > ymax) || ((ymax - ymin) == 0))
                corda += xmax - xmin;
            else
                corda += (h - ymin) * scarpa;
            return corda;

        }
        private double getChiTratto(double h, int i)
        {
            calcValues(i);
            // For the example segment, hypot(0.5, 1) ≈ 1.118 at h = 0.5 and hypot(2, 1) ≈ 2.236
            // once h is above it.
            if (h < ymin)
                return 0;
            else if ((h > ymax) || ((ymax - ymin) == 0))
                return ExtMath.hypot(xmax - xmin, ymax - ymin);
            else
                return ExtMath.hypot(h - ymin, (h - ymin) * scarpa);

        }
        private double getSigmaTratto(double h, int i)
        {
            calcValues(i);
            // A triangle while h lies within the segment, otherwise a trapezoid of width xmax −
            // xmin with depths h − ymax and h − ymin: 0.25 at h = 0.5 and (1 + 2)·2/2 = 3 at h = 2
            // for the example.
            if (h < ymin)
                return 0;
            else if ((h > ymax) || ((ymax - ymin) == 0))
                return (h - ymax + (h - ymin)) * (xmax - xmin) / 2;
            else return (h - ymin) * (h - ymin) * scarpa / 2;

        }
        public override double getHTot()
        {
            if (Object.Equals(points, null))
                return 0;
            else
            {
                // The code treats bounds[1] as the lowest y and bounds[3] as the highest, and
                // stores Ymin for the per-segment methods as well as returning the height.
                double[] bounds = geometry.getBounds(points);
                Ymin = bounds[1];
                if (!Object.Equals(bounds, null))
                    return bounds[3] - bounds[1];
                else
                    return 0;
            }
        }
        public override double getCorda(double h)
        {
            double corda = 0;
            // Total width sums every segment at the same depth.
            for (int i = 0; i < getNZone(); i++)
                corda += getCordaTratto(h, i);
            return corda;
        }
        public override double chi(double h, int z)
        {
            double chi = 0;
            // Zone z is segment z alone; nothing is summed here.
            chi = getChiTratto(h, z);
            return chi;
        }

        public override double sigma(double h, int z)
        {
            double sig = 0;
            sig = getSigmaTratto(h, z);
            return sig;
        }

        public override double getQu(double h, double IPend)
        {
            // Refreshes Ymin from the current points before delegating; zero when no bounds are
            // available.
            double[] bounds = geometry.getBounds(points);
            if (!Object.Equals(bounds, null))
            {
                Ymin = bounds[1];
                return base.getQu(h, IPend);
            }
            else
                return 0;
        }
        public override double gethu(double Q, double Ipend)
        {
            double[] bounds = geometry.getBounds(points);
            if (!Object.Equals(bounds, null))
            {
                Ymin = bounds[1];
                return base.gethu(Q, Ipend);
            }
            else
                return 0;
        }
    }

    /// <summary>
    /// Triangular gutter with one vertical side of height Altezza and top width Base.
    /// </summary>
    public class sezCunettaT : sezIdr
    {
        public double Base;
        public double Altezza;

        public sezCunettaT() : base()
        {
            code = (int)tiposez.cunettaT;
            tipo = tiposez.cunettaT;
        }
        public sezCunettaT(string Name,
                    double Base,
                    double Altezza,
                    TipoFormulaPL formula_pl,
                    double S1)
            : base(Name, formula_pl, S1)
        {
            base.code = (int)tiposez.cunettaT;
            tipo = tiposez.cunettaT;
            this.Base = Base;
            this.Altezza = Altezza;
        }
        public override double getHTot()
        {
            return (Altezza);
        }
        public override double getCordaMax()
        {
            return (Base);
        }
        public override double getCorda(double h)
        {

            // Width is proportional to depth and is not clamped, so depths above Altezza give
            // widths beyond Base.
            return (h * Base / Altezza);
        }
        public override double chi(double h, int i)
        {
            double L;
            double C = getCorda(h);
            // Vertical side plus sloped side. Base = 0.6, Altezza = 0.15 and h = 0.1 give C = 0.4,
            // perimeter 0.1 + sqrt(0.17) ≈ 0.512 and area 0.02.
            L = h + Math.Sqrt(h * h + C * C);
            return (L);

        }
        public override double sigma(double h, int i)
        {
            double C = getCorda(h);
            return (h * C / 2);
        }

    }


    /// <summary>
    /// Gutter with a vertical side split at depth H = Altezza − h1: zone 0 is the part of width b1
    /// next to the vertical side, zone 1 the part beyond b1, wet only above H.
    /// </summary>
    public class sezCunettaT2 : sezIdr
    {
        public double Base;
        public double Altezza;
        public double b1;
        public double h1;


        public sezCunettaT2() : base()
        {
            code = (int)tiposez.cunettaT2;
            tipo = tiposez.cunettaT2;
            nZone = 2;
        }
        public sezCunettaT2(string Name,
                    double Base,
                    double Altezza,
                    double b1,
                    double h1,
                    TipoFormulaPL formula_pl,
                    double S1)
            : base(Name, formula_pl, S1)
        {
            base.code = (int)tiposez.cunettaT2;
            tipo = tiposez.cunettaT2;
            this.Base = Base;
            this.Altezza = Altezza;
            this.b1 = b1;
            this.h1 = h1;
            nZone = 2;
        }
        public override double getHTot()
        {
            return (Altezza);
        }
        public override double getCordaMax()
        {
            return (Base);
        }
        public override double getCorda(double h)
        {
            double C = 0;
            // Above H the width follows the ratio Base/Altezza; up to H it follows b1/(Altezza −
            // h1).
            if (h > Altezza - h1)
                C += h * Base / Altezza;
            else
                C += h * b1 / (Altezza - h1);

            return (C);
        }
        public override double chi(double h, int i)
        {
            double L = 0;
            // Zone 0 above H: the vertical side h plus the fixed lower slope sqrt(H² + b1²); below
            // H: the vertical side plus the slope up to the width at h.
            double H = Altezza - h1;
            if (i == 0)
            {
                if (h > H)
                    L = h + Math.Sqrt(H * H + b1 * b1);
                else
                {
                    double C = getCorda(h);
                    L = h + Math.Sqrt(h * h + C * C);
                }
            }
            else
            {
                // Zone 1 is zero up to H and above it grows as (h − H)·(Base − b1)/h1.
                if (h > Altezza - h1)
                    L = (h - H) * (Base - b1) / h1;
                else
                    L = 0;
            }
            return (L);

        }
        public override double sigma(double h, int i)
        {
            double S = 0;
            double C = getCorda(h);
            double H = Altezza - h1;
            if (i == 0)
            {
                // Zone 0: a triangle below H, then the full triangle H·b1/2 plus a column of width
                // b1.
                if (h < H)
                    S += h * C / 2;
                else
                {

                    S += H * b1 / 2 + (h - H) * b1;
                 }

            }
            else
            {
                // Zone 1 above H: a triangle of height h − H over the width beyond b1, C − b1.
                if (h > H)
                    S = (h - H) * (C - b1) / 2;
                else
                    S = 0;
            }
            return (S);
        }

    }


}
