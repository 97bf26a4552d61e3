/*
 * Describes a two-zone channel section: a trapezoidal main channel of bottom width BaseSav and
 * depth AltSav, a berm of width Banchina on each side, and outer banks rising to AltezzaTotale.
 * Zone 0 is the main channel, and zone 1 is the two berms plus the banks above them. chi and sigma
 * split wetted perimeter and area between these zones by depth h, while getCorda gives the total
 * top width. The berm slope PendBanchina, in percent, is set to 0 by the full constructor, so the
 * sloped-berm branches only run if a caller changes the public field afterwards.
 */
using selneNor.core;

namespace selviRen
{
    public class sezBanc : sezIdr
    {
        public double BaseSav, AltSav, ScarpaSav;
        public double Banchina, PendBanchina, ScarpaBanc;
        public double AltezzaTotale;


        public sezBanc()
        {
            code = 7; tipo = tiposez.banc;
            nZone = 2;
        }

        /// <summary>
        /// Ksav goes to the base constructor and Kbanc is written to S[1], the zone 1 slot, so S
        /// must already hold at least two entries when the base constructor returns.
        /// </summary>
        public sezBanc(string Name, double Bs, double Hs, double ScarpaSav, double Ht, double Banc, double ScarpaBanc, TipoFormulaPL formula_pl, double Ksav, double Kbanc)
            : base(Name, formula_pl, Ksav)
        {
            code = 7; tipo = tiposez.banc;
            this.BaseSav = Bs;
            this.AltSav = Hs;
            this.ScarpaSav = ScarpaSav;
            this.Banchina = Banc;
            this.ScarpaBanc = ScarpaBanc;
            PendBanchina = 0;
            this.AltezzaTotale = Ht;
            S[1] = Kbanc;
            nZone = 2;
        }
        public override point2D[] getPoints()
        {
            // Nine points, traced left to right: the top of the left bank, the outer and inner
            // berm edges, the main channel's bottom corners with the centre (0,0) between them,
            // then the mirror image on the right. Each slope's horizontal run is its height times
            // its side slope. For example, BaseSav 4, AltSav 1 and ScarpaSav 1.5 put the inner
            // berm edge at x = -2 - 1.5 = -3.5.
            return new point2D[] {
                new point2D( -BaseSav/2 - AltSav*ScarpaSav - Banchina - (AltezzaTotale-AltSav)*ScarpaBanc, AltezzaTotale),
                new point2D( -BaseSav/2 - AltSav*ScarpaSav - Banchina, AltSav),

                new point2D( -BaseSav/2 - AltSav*ScarpaSav, AltSav),

                new point2D(-BaseSav/2, 0),
                new point2D( 0, 0),
                new point2D(BaseSav/2, 0),

                new point2D( BaseSav/2 + AltSav*ScarpaSav, AltSav),

                new point2D( BaseSav/2 + AltSav*ScarpaSav + Banchina, AltSav),
                new point2D( BaseSav/2 + AltSav*ScarpaSav + Banchina + (AltezzaTotale-AltSav)*ScarpaBanc, AltezzaTotale)
            };
        }

        public override double getHTot()
        {
            return AltezzaTotale;
        }

        /// <summary>
        /// Inside the main channel the width grows by ScarpaSav per unit height on each side. Above
        /// it, the berms add 2*Banchina, and the upper banks then widen by ScarpaBanc per side.
        /// With PendBanchina 0, h2 equals h1, so the middle branch is skipped and the full berm
        /// width appears as soon as h passes AltSav.
        /// </summary>
        public override double getCorda(double h)
        {
            double h1 = AltSav;
            double h2 = AltSav + Banchina * PendBanchina / 100;
            if (h <= AltSav) return BaseSav + 2 * (h * ScarpaSav);
            else
                if (h <= h2 && h2 != h1) return BaseSav + 2 * (h1 * ScarpaSav) + 2 * (h - h1) * Banchina / (h2 - h1);

            return 2 * Banchina + BaseSav + 2 * (h1 * ScarpaSav) + 2 * (h - h2) * ScarpaBanc;
        }

        public override double chi(double h, int i)
        {
            double hSav = AltSav;
            switch (i)
            {
                case 0:
                    // The zone 0 perimeter is the bottom plus both sloped sides, each hypot(h,
                    // h*ScarpaSav). Above AltSav it stays at the full-side value, because the
                    // berms are counted in zone 1.
                    if (h <= hSav) return BaseSav + 2 * ExtMath.hypot(h, h * ScarpaSav);
                    return BaseSav + 2 * ExtMath.hypot(hSav, hSav * ScarpaSav);
                case 1:
                    double h2 = hSav + Banchina * PendBanchina / 100;
                    // With flat berms, zone 1 is dry up to AltSav and then wets both berm widths
                    // at once, plus both bank lengths above them.
                    if (PendBanchina == 0)
                    {
                        if (h <= hSav) return 0;
                        return 2 * (Banchina + ExtMath.hypot(h - hSav, (h - hSav) * ScarpaBanc));
                    }
                    if (h <= hSav) return 0;
                    // With sloped berms, the perimeter up to h2 is the partial berm diagonal on
                    // each side. Beyond h2, c is the pair of full berm diagonals and b is the two
                    // bank lengths above h2.
                    if (h <= h2) return 2 * ExtMath.hypot(Banchina * (h - hSav) / (h2 - hSav), h - hSav);
                    double c = 2 * ExtMath.hypot(h2 - hSav, Banchina);
                    double b = 2 * ExtMath.hypot(h - h2, (h - h2) * ScarpaBanc);

                    return c + b;
            }

            return 0;
        }

        public override double sigma(double h, int i)
        {
            double hSav = AltSav;
            switch (i)
            {
                case 0:
                    // The zone 0 area is the trapezoid up to min(h, AltSav), plus a vertical
                    // column over the full channel top width for any depth above AltSav. For
                    // example, BaseSav 4, ScarpaSav 1, AltSav 1 and h 2 give 5 + 6 = 11.
                    if (h <= hSav) return BaseSav * h + h * h * ScarpaSav;
                    double s1 = BaseSav * hSav + hSav * hSav * ScarpaSav;
                    double s2 = (h - hSav) * ((BaseSav + 2 * hSav * ScarpaSav));
                    return s1 + s2;
                case 1:
                    double h2 = hSav + Banchina * PendBanchina / 100;
                    if (PendBanchina == 0)
                    {
                        if (h <= hSav) return 0;
                        // With flat berms, the area is the two berm strips, 2*Banchina*(h-hSav),
                        // plus the two bank triangles, which together come to
                        // (h-hSav)^2*ScarpaBanc.
                        return 2 * Banchina * (h - hSav) + (h - hSav) * (h - hSav) * ScarpaBanc;
                    }
                    if (h <= hSav) return 0;
                    if (h <= h2) return (Banchina * (h - hSav) / (h2 - hSav) * (h - hSav));
                    double s3 = (h2 - hSav) * Banchina;
                    double s4 = 2 * (Banchina * (h - h2)) + (h - h2) * (h - h2) * ScarpaBanc;
                    return s3 + s4;
            }
            return 0;
        }

        public override double getZita(double h)
        {
            return base.getZita(h);
        }
    }
}
