/*
 * Extends the rectangular section with a variant chosen by tiposcat. Type 0 is the parent's
 * rectangle with a V bottom. Types 1 and 2 cut a half-circle channel of radius Fondello below a
 * sloped bottom: type 1 puts it against the right wall with one slope across the remaining width,
 * and type 2 centres it with a slope down from each wall. Zone 0 is the circular channel and zone
 * 1 is the water above and beside it. Every hydraulic method first caps h at getHTot.
 */
using selneNor.core;
using System;

namespace selviRen
{
    public class sezScat : sezRett
    {

        public double Fondello;
        int tiposcat;

        public sezScat()
        {
            code = 8; tipo = tiposez.scat;
        }

        public sezScat(string Name, int tiposcat, double Base, double Altezza, double PendFondo, double Fondello, TipoFormulaPL formula_pl, double S1, double S2)
            : base(Name, Base, Altezza, PendFondo, formula_pl, S1)
        {
            code = 8; tipo = tiposez.scat;
            this.tiposcat = tiposcat;
            this.Fondello = Fondello;
            // The second coefficient S2 goes to S[1], the zone 1 slot.
            S[1] = S2;
        }

        /// <summary>
        /// This is the drop of the sloped bottom toward the channel: across Base-2R for type 1,
        /// across half of that for type 2, and across Base/2 for the plain V. For example, Base 3,
        /// Fondello 0.5 and PendFondo 2 give 0.04 for type 1 and 0.02 for type 2.
        /// </summary>
        public double getHPend()
        {
            double R = Fondello;
            if (tiposcat == 1) return PendFondo / 100 * (Base - 2 * R);
            else if (tiposcat == 2) return PendFondo / 100 * (Base - 2 * R) / 2;
            else return PendFondo / 100 * Base / 2;
        }

        /// <summary>
        /// The total height is the wall height plus the bottom drop, plus the channel radius for
        /// types 1 and 2. Any unknown tiposcat gives 0.
        /// </summary>
        public override double getHTot()
        {
            double R = Fondello;
            switch (tiposcat)
            {
                case 0:
                    return Altezza + PendFondo / 100 * Base / 2;
                case 1:
                    return Altezza + PendFondo / 100 * (Base - 2 * R) + R;
                case 2:
                    return Altezza + PendFondo / 100 * (Base - 2 * R) / 2 + R;
                default:
                    return 0;
            }
        }
        public override double getCorda(double h)
        {
            double R = Fondello;
            if (h > getHTot()) h = getHTot();
            double h1;
            switch (tiposcat)
            {
                case 0: return base.getCorda(h);
                case 1:
                    // h1 is the height of the wall foot, measured from the channel bottom: the
                    // radius R plus the full drop across Base-2R.
                    h1 = R + (Base - 2 * R) * PendFondo / 100;

                    // Inside the channel, the width is the chord of the radius-R circle at depth
                    // h, 2R*sin(acos(1 - h/R)); for example, R 0.5 at h 0.25 gives about 0.866.
                    // Between R and h1, the width grows linearly from 2R to Base, and the h1 != R
                    // test skips that step for a flat bottom.
                    if (h <= R) return 2 * R * Math.Sin(Math.Acos(1 - h / R));
                    else if (h <= h1 && h1 != R) return 2 * R + ((h - R) / (h1 - R) * (Base - 2 * R));
                    else if (h <= getHTot()) return Base;
                    else break;
                case 2:
                    // For type 2, h1 uses only half the remaining width, because each slope spans
                    // (Base-2R)/2.
                    h1 = R + (Base - 2 * R) / 2 * PendFondo / 100;

                    if (h <= R) return 2 * R * Math.Sin(Math.Acos(1 - h / R));
                    else if (h <= h1 && h1 != R) return 2 * R + (h - R) / (h1 - R) * (Base - 2 * R);
                    else if (h <= getHTot()) return Base;
                    else break;
            }
            // An unknown tiposcat leaves the switch and returns 0.
            return 0;
        }

        public override double chi(double h, int i)
        {
            double R = Fondello;
            if (h > getHTot()) h = getHTot();
            double h1;
            switch (tiposcat)
            {
                case 0: return base.chi(h, i);
                case 1:
                    switch (i)
                    {
                        case 0:

                            // For type 1, zone 0 wets the arc 2R*acos(1 - h/R) up to R. Above that
                            // it wets the full half circle, PI*R, plus the rise h-R along the
                            // right wall, which stands on the channel's edge.
                            if (h <= R) return 2 * R * Math.Acos(1 - h / R);
                            else return Math.PI * R + (h - R);

                        case 1:

                            // Zone 1 starts at R with the wetted length of the single sloped
                            // bottom. Above h1 it is that full length plus the left wall height.
                            h1 = R + (Base - 2 * R) * PendFondo / 100;

                            if (h <= R) return 0;
                            else if (h <= h1 && h1 != R) return ExtMath.hypot(h - R, (Base - 2 * R) / (h1 - R) * (h - R));
                            else return ExtMath.hypot(h1 - R, Base - 2 * R) + (h - h1);

                    }
                    break;
                case 2:
                    switch (i)
                    {
                        case 0:
                            // For type 2, zone 0 stops growing at the half circle PI*R once h
                            // passes R, because both walls are counted in zone 1.
                            if (h <= R) return 2 * R * Math.Acos(1 - h / R);
                            else return Math.PI * R;
                        case 1:
                            h1 = R + (Base - 2 * R) / 2 * PendFondo / 100;
                            if (h <= R) return 0;
                            else if (h <= h1 && h1 != R) return 2 * ExtMath.hypot(h - R, (h - R) / (h1 - R) * (Base - 2 * R) / 2);
                            else return 2 * ExtMath.hypot(h1 - R, (Base - 2 * R) / 2) + (h - h1) * 2d;
                    }
                    break;
            }
            return 0;
        }

        public override double sigma(double h, int i)
        {
            double R = Fondello;
            if (h > getHTot()) h = getHTot();
            double h1;
            switch (tiposcat)
            {
                case 0: return base.sigma(h, i);
                case 1:
                    switch (i)
                    {
                        case 0:
                            // The area is the circular segment R^2/2*(2θ - sin 2θ) with θ = acos(1
                            // - h/R). Above R it is the half disc plus the 2R-wide column over the
                            // channel; for example, R 0.5 and h 1 give 0.393 + 0.5 = 0.893.
                            if (h <= R)
                                return R * R / 2 * (2 * Math.Acos(1 - h / R) - Math.Sin(2 * Math.Acos(1 - h / R)));
                            else return Math.PI * R * R / 2 + 2 * R * (h - R);
                        case 1:
                            h1 = R + (Base - 2 * R) * PendFondo / 100;

                            // The zone 1 area is the triangle over the sloped bottom,
                            // (Base-2R)/2*(h-R)^2/(h1-R). Above h1 it is the full triangle plus
                            // the rectangle (Base-2R)*(h-h1).
                            if (h <= R) return 0;
                            else if (h <= h1 && h1 != R) return (Base - 2 * R) / 2 * (h - R) * (h - R) / (h1 - R);
                            else return (Base - 2 * R) / 2 * (h1 - R) + (Base - 2 * R) * (h - h1);
                    }
                    break;
                case 2:
                    switch (i)
                    {
                        case 0:
                            if (h <= R)
                                return R * R / 2 * (2 * Math.Acos(1 - h / R) - Math.Sin(2 * Math.Acos(1 - h / R)));
                            else return Math.PI * R * R / 2 + 2 * R * (h - R);
                        case 1:
                            h1 = R + (Base - 2 * R) / 2 * PendFondo / 100;
                            if (h <= R) return 0;
                            else if (h <= h1 && h1 != R) return (Base - 2 * R) / 2 * (h - R) / (h1 - R) * (h - R);
                            else return (Base - 2 * R) / 2 * (h1 - R) + (Base - 2 * R) * (h - h1);
                    }
                    break;
            }
            return 0;
        }

        public override double getZita(double h)
        {
            return base.getZita(h);
        }

        public override point2D[] getPoints()
        {
            // The arc is drawn with nSup interior samples between its ends. Each offset x from the
            // channel's left edge gives a depth below the bottom line of R*sin(acos((R - x)/R)).
            // The outline runs from the left wall top at x 0, through the wall foot at (0,0),
            // along the bottom and the arc, to the right wall top.
            int nSup = 20;
            double R = Fondello;
            double deltaX = 2 * R;
            double hpend = getHPend();

            if (tiposcat == 1) // Scat a fondo normale
            {
                point2D[] ris = new point2D[3 + nSup + 2];
                ris[0] = new point2D(0, Altezza);
                ris[1] = new point2D(0, 0);
                ris[2] = new point2D(Base - deltaX, -hpend);
                for (int i = 1; i <= nSup; i++)
                {
                    double x = i * deltaX / (nSup + 1);
                    double theta = Math.Acos((R - x) / R);
                    double y = R * Math.Sin(theta);
                    ris[2 + i] = new point2D(Base - deltaX + x, -hpend - y);
                }
                // Type 1 goes from the last arc sample straight to (Base, 0), so the right wall
                // drops directly to the channel.
                ris[2 + nSup + 1] = new point2D(Base, 0);
                ris[2 + nSup + 2] = new point2D(Base, Altezza);
                return ris;
            }
            else if (tiposcat == 2) // Scat rialzata
            {
                point2D[] ris = new point2D[3 + nSup + 3];
                ris[0] = new point2D(0, Altezza);
                ris[1] = new point2D(0, 0);
                ris[2] = new point2D((Base - deltaX) / 2, -hpend);
                for (int i = 1; i <= nSup; i++)
                {
                    double x = i * deltaX / (nSup + 1);
                    double theta = Math.Acos((R - x) / R);
                    double y = R * Math.Sin(theta);
                    ris[2 + i] = new point2D((Base - deltaX) / 2 + x, -hpend - y);
                }
                // Type 2 adds the arc's right end on the bottom line, then the rising half-slope
                // to (Base, 0).
                ris[2 + nSup + 1] = new point2D((Base - deltaX) / 2 + deltaX, -hpend);
                ris[2 + nSup + 2] = new point2D(Base, 0);
                ris[2 + nSup + 3] = new point2D(Base, Altezza);
                return ris;
            }
            else return base.getPoints();
        }
    }
}
