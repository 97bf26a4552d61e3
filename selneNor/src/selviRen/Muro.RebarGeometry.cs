/*
 * Builds the polylines of reinforcement bars for a wall cross-section whose outline is held in
 * Vertici, with column 0 as x and column 1 as y. Each bar is stored in a Ferro through
 * setGeometria. Each routine derives a cover and an anchorage length, then finds the bar corners
 * either as direct offsets from vertices or as crossings of offset lines through IntersecaRette.
 * It picks the bar shape by testing whether the anchorage fits within the clear thickness at each
 * end. The coefficient variables are reused from step to step, so many crossings depend on values
 * left by an earlier step.
 */
namespace selviRen
{
    using System;
    using selneNor.core;

    public partial class Muro
    {
        /// <summary>
        /// Three analysis case names: one static case and two seismic cases told apart by sign.
        /// </summary>
        public static string[] _ListofAnalisi = new string[] { "statica", "sismica+", "sismica-" };
        /// <summary>
        /// Nine verification labels. The first three also make up _ListofVerificaRid.
        /// </summary>
        public static string[] _ListofVerifica = new string[] { "scorrimento", "ribaltamento", "portanza", "stabilità globale", "SLU strutturale", "fessurazione QPERM", "fessurazione FREQ", "tensioni QPERM", "tensioni RARA" };
        /// <summary>
        /// The same first three entries as _ListofVerifica, in the same order.
        /// </summary>
        public static string[] _ListofVerificaRid = new string[] { "scorrimento", "ribaltamento", "portanza" };

        /// <summary>
        /// Lower foundation bar. The outer test checks whether Lg exceeds the clear depth Hestv −
        /// 2·copr by more than 0.001. If so, the first two points lie on a line sloped like edge
        /// 1→2; otherwise the bar starts with a straight leg of Lg on x = copr. The inner end is
        /// tested the same way against Hestm. Each IntersecaRette call passes two lines as triples
        /// built as a·x + b·y + c = 0, so (1, 0, −copr) is the vertical x = copr, and gets the
        /// crossing back through the ref pair.
        /// </summary>
        private void CalcolaGeometriaFerriFondazioneInferiore(Ferro ferro)
        {
            double Xsper = 0;
            double copr = FCopr / 100.0;
            double ang = 0;
            double ang1;
            double M, Q, N, P, R, T, U;
            double xt1 = 0, yt1 = 0, xt2 = 0, yt2 = 0, xt3 = 0, yt3 = 0, xt4 = 0, yt4 = 0, xt5 = 0, yt5 = 0;
            double xt6 = 0, yt6 = 0;
            double Hsg = System.Math.Max(System.Math.Max(this.Hestm, this.Hintm), System.Math.Max(this.Hestv, this.Hintv));

            if (this.FPosSper > 0)
                Xsper = System.Math.Min(this.Vertici[0, 1], this.Vertici[7, 1]) - (this.FHsper + 1) - Hsg;
            else
                Xsper = System.Math.Min(this.Vertici[0, 1], this.Vertici[7, 1]) - 1.5 - Hsg;

            // Anchorage length is FLancor times the bar's d, divided by 1000: FLancor 40 and d 16
            // give 0.64. The copr above is FCopr/100, so 4 gives 0.04.
            double Lg = this.FLancor * ferro.d / 1000;

            // With Lg 0.64, Hestv 0.5 and copr 0.04, the clear depth is 0.42 and the excess 0.22,
            // so this branch is taken. The 0.001 tolerance sends an exact fit to the else side.
            if ((Lg - (Hestv - 2 * copr)) > 0.001)
            {
                //angolo esterno verticale

                ang1 = 0;
                // M = −1 makes the first line ang1·x − y + N = 0, that is y = ang1·x + N. Just
                // below, ang1 takes the slope of edge 1→2, or stays 0 when that edge is vertical.
                M = -1;
                N = Vertici[1, 1] - ang1 * Vertici[1, 0] - copr;
                P = 1;
                Q = 0;
                R = 0 - copr;
                if ((Vertici[2, 0] - Vertici[1, 0]) != 0)
                    ang1 = (Vertici[2, 1] - Vertici[1, 1]) /
                        (Vertici[2, 0] - Vertici[1, 0]);
                IntersecaRette(
                    ang1,
                    M,
                    N,
                    P,
                    Q,
                    R,
                    ref xt2,
                    ref yt2
                    );

                P = 1;
                Q = 0;
                if (((Vertici[2, 0] - Vertici[1, 0]) != 0)
                    && ((Vertici[2, 1] - Vertici[1, 1]) != 0))
                    ang = System.Math.Atan2(
                        Vertici[2, 0] - Vertici[1, 0],
                        Vertici[2, 1] - Vertici[1, 1]);
                else
                    ang = 0;

                // Both branches give x = xt2 + excess·|cos(ang)|, because the second flips sign
                // when cos(ang) ≤ 0. Here ang = Atan2(dx, dy) of edge 1→2; it is 0 when either
                // difference is zero, which gives the full excess.
                if ((System.Math.Cos(ang) > 0))
                    R = -xt2 - (Lg - (Hestv - 2 * copr)) *
                        System.Math.Cos(ang);
                else
                    R = -xt2 + (Lg - (Hestv - 2 * copr)) *
                        System.Math.Cos(ang);

                // Point 1 is where the shifted vertical meets the same sloped line, so the first
                // leg runs along it from point 2.
                IntersecaRette(
                    ang1,
                    M,
                    N,
                    P,
                    Q,
                    R,
                    ref xt1,
                    ref yt1
                    );


                //angolo esterno obliquo

                P = 1;
                Q = 0;
                N = 0 - copr;
                // The base cover line is tan(FAlfa°)·x + y − copr = 0, that is y = copr −
                // x·tan(FAlfa°), with FAlfa in degrees. With FAlfa = 0 it is simply y = copr.
                M = System.Math.Tan(FAlfa * System.Math.PI / 180);

                R = 0 - copr;

                // Point 3, the outer bottom corner, is where the base line meets x = copr. With
                // FAlfa = 0 it is (copr, copr).
                IntersecaRette(
                    P,
                    Q,
                    N,
                    M,
                    1,
                    R,
                    ref xt3,
                    ref yt3
                    );

                //Angolo interno obliquo

                P = 1;
                Q = 0;
                // The same base line now meets x = Lfond − copr, which gives the inner bottom
                // corner, point 4.
                N = -Lfond + copr;

                IntersecaRette(
                    P,
                    Q,
                    N,
                    M,
                    1,
                    R,
                    ref xt4,
                    ref yt4
                    );

                // The same anchorage test for the inner end, against Hestm. In every branch the
                // first argument of setGeometria equals the number of points that branch computed.
                if ((Lg - (Hestm - 2 * copr)) > 0.001)
                {
                    //Angolo interno verticale
                    P = 1;
                    Q = 0;
                    N = -Lfond + copr;
                    // Slope of edge 6→5, forced to 0 when the edge is vertical so there is no zero
                    // division.
                    if ((Vertici[5, 0] - Vertici[6, 0]) != 0)
                        M = (Vertici[5, 1] - Vertici[6, 1]) /
                            (Vertici[5, 0] - Vertici[6, 0]);
                    else
                        M = 0;

                    Q = 0;
                    R = Vertici[5, 1] - M * Vertici[5, 0] - copr;

                    IntersecaRette(
                        P,
                        Q,
                        N,
                        M,
                        0,
                        R,
                        ref xt5,
                        ref yt5
                        );

                    if (((Vertici[5, 0] - Vertici[6, 0]) != 0)
                        && ((Vertici[5, 1] - Vertici[6, 1]) != 0))
                        ang = System.Math.Atan2(
                            Vertici[5, 0] - Vertici[6, 0],
                            Vertici[5, 1] - Vertici[6, 1]);
                    else
                        ang = 0;

                    // Mirror of the outer shift: x = xt5 − excess·|cos(ang)|, moving toward
                    // smaller x.
                    if ((System.Math.Cos(ang) > 0))
                        N = -xt5 + (Lg - (Hestm - 2 * copr)) *
                            System.Math.Cos(ang);
                    else
                        N = -xt5 - (Lg - (Hestm - 2 * copr)) *
                            System.Math.Cos(ang);

                    P = 1;
                    Q = 0;

                    IntersecaRette(
                        P,
                        Q,
                        N,
                        M,
                        0,
                        R,
                        ref xt6,
                        ref yt6
                        );

                    ferro.setGeometria(6, 3, 4, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6);
                }
                else
                {
                    P = 1;
                    Q = 0;
                    N = -Lfond + copr;
                    M = 0;
                    // With M = 0 and coefficient 1, the second line reads y = yt4 + Lg. Point 5 is
                    // therefore Lg above point 4 on x = Lfond − copr.
                    R = -yt4 - Lg;

                    IntersecaRette(
                        P,
                        Q,
                        N,
                        M,
                        1,
                        R,
                        ref xt5,
                        ref yt5
                        );

                    ferro.setGeometria(5, 3, 4, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6);
                }
            }
            else
            {

                //angolo esterno obliquo
                P = 1;
                Q = 0;
                N = 0 - copr;
                M = System.Math.Tan(FAlfa * System.Math.PI / 180);
                T = 1;
                U = 0 - copr;

                // Outer anchorage fits, so there is no sloped leg. Point 2 is the outer bottom
                // corner: x = copr on the base line.
                IntersecaRette(
                    P,
                    Q,
                    N,
                    M,
                    T,
                    U,
                    ref xt2,
                    ref yt2
                    );


                M = 0;
                T = 1;

                // P, Q and N still describe x = copr, and M = 0, so point 1 is (xt2, yt2 + Lg).
                R = -yt2 - Lg;

                IntersecaRette(
                    P,
                    Q,
                    N,
                    M,
                    T,
                    R,
                    ref xt1,
                    ref yt1
                    );


                //Angolo interno obliquo
                P = 1;
                Q = 0;
                // Point 3 is the inner bottom corner: x = Lfond − copr on the base line.
                N = -Lfond + copr;
                M = System.Math.Tan(FAlfa * System.Math.PI / 180);
                T = 1;
                U = 0 - copr;

                IntersecaRette(
                    P,
                    Q,
                    N,
                    M,
                    T,
                    U,
                    ref xt3,
                    ref yt3
                    );

                if ((Lg - (Hestm - 2 * copr)) > 0.001)
                {
                    // Cover line under edge 5→6: with T = −1 it reads y = M·x + Vertici[5,1] −
                    // M·Vertici[5,0] − copr. Here the slope is divided directly, so Vertici[5,0]
                    // and Vertici[6,0] must differ or M becomes infinite or NaN.
                    M = (this.Vertici[5, 1] - this.Vertici[6, 1]) /
                        (this.Vertici[5, 0] - this.Vertici[6, 0]);


                    T = -1;
                    U = this.Vertici[5, 1] - M * this.Vertici[5, 0] - copr;

                    IntersecaRette(
                        P,
                        Q,
                        N,
                        M,
                        T,
                        U,
                        ref xt4,
                        ref yt4
                        );


                    ang = System.Math.Atan2(
                        Vertici[5, 0] - Vertici[6, 0],
                        Vertici[5, 1] - Vertici[6, 1]);

                    // Gives x = xt4 − excess·|cos(ang)|. Point 5 is where that vertical meets the
                    // same cover line, so the inner leg follows edge 5→6 toward smaller x.
                    if ((System.Math.Cos(ang) > 0))
                        N = -xt4 + (Lg - (Hestm - 2 * copr)) *
                            System.Math.Cos(ang);
                    else
                        N = -xt4 - (Lg - (Hestm - 2 * copr)) *
                            System.Math.Cos(ang);

                    P = 1;
                    Q = 0;

                    IntersecaRette(
                        P,
                        Q,
                        N,
                        M,
                        T,
                        U,
                        ref xt5,
                        ref yt5
                        );



                    ferro.setGeometria(5, 2, 3, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6);
                }
                else
                {
                    P = 1;
                    Q = 0;
                    N = -Lfond + copr;
                    M = 0;
                    // T is still 1 from the inner-corner step, so the second line is y = yt3 + Lg.
                    // Point 4 is Lg above point 3.
                    R = -yt3 - Lg;

                    IntersecaRette(
                        P,
                        Q,
                        N,
                        M,
                        T,
                        R,
                        ref xt4,
                        ref yt4
                        );

                    // Only four pairs are passed, matching the count of 4.
                    ferro.setGeometria(4, 2, 3, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4);

                }

            }

        }
        /// <summary>
        /// Variant that takes the anchorage length La and the cover c as arguments instead of
        /// deriving them from FLancor and FCopr. When both end thicknesses agree within 0.001, it
        /// builds point3D values offset straight from Vertici[0], Vertici[1] and Vertici[6]. This
        /// is the same layout the parameterless overload computes in its equal-thickness branch.
        /// </summary>
        private void CalcolaGeometriaFerriFondazioneSuperiore(Ferro ferro, double La, double c)
        {
            //--------------------------------------------------
            //linee poligonali muri
            //--------------------------------------------------
            retta SP1 = new retta(
            Vertici[0, 0], Vertici[0, 1] + c,
            Vertici[7, 0], Vertici[7, 1] + c, false);
            retta SP2 = new retta(
            Vertici[0, 0] + c, Vertici[0, 1],
            Vertici[1, 0] + c, Vertici[1, 1], false);
            retta SP3 = new retta(
            Vertici[6, 0] - c, Vertici[6, 1],
            Vertici[7, 0] - c, Vertici[7, 1], false);
            // SP4 and SP5 are the top edges 1→2 and 5→6 lowered by c. Their crossing is taken when
            // the thicknesses differ.
            retta SP4 = new retta(
            Vertici[1, 0], Vertici[1, 1] - c,
            Vertici[2, 0], Vertici[2, 1] - c, false);
            retta SP5 = new retta(
            Vertici[5, 0], Vertici[5, 1] - c,
            Vertici[6, 0], Vertici[6, 1] - c, false);

            //linea parallela a lato esterno
            retta SP7 = new retta(
                Vertici[0, 0], Vertici[0, 1] + La,
                Vertici[7, 0], Vertici[7, 1] + La, false);

            if ((Math.Abs(Hintv - Hestv) < 0.001) && (Math.Abs(Hintm - Hestm) < 0.001))
            {

                // With La 0.64, Hestv 0.5 and c 0.04, the excess is 0.22. X1 then lies 0.22 beyond
                // X2 along y = Vertici[0,1] + c.
                if ((La - (Hestv - 2 * c)) > 0.001)
                {
                    point3D X1 = new point3D(Vertici[0, 0] + c + (La - (Hestv - 2 * c)), Vertici[0, 1] + c);
                    point3D X2 = new point3D(Vertici[0, 0] + c, X1.y);
                    // X2 to X3 runs along x = Vertici[0,0] + c up to the cover below vertex 1.
                    point3D X3 = new point3D(X2.x, Vertici[1, 1] - c);
                    // X4 is vertex 6 inset by c in both x and y.
                    point3D X4 = new point3D(Vertici[6, 0] - c, Vertici[6, 1] - c);
                    if ((La - (Hestm - 2 * c) > 0.001))
                    {
                        // X5 sits the clear depth Hestm − 2c below X4, and X6 turns back toward
                        // smaller x by the excess. In the else case X5 is only La below X4, and
                        // the sixth pair is passed as zeros.
                        point3D X5 = new point3D(X4.x, X4.y - (Hestm - 2 * c));
                        point3D X6 = new point3D(X5.x - (La - (Hestm - 2 * c)), X5.y);
                        ferro.setGeometria(6, 3, 4, X1.x, X1.y, X2.x, X2.y, X3.x, X3.y, X4.x, X4.y, X5.x, X5.y, X6.x, X6.y);
                    }
                    else
                    {
                        point3D X5 = new point3D(X4.x, X4.y - (La));
                        ferro.setGeometria(5, 3, 4, X1.x, X1.y, X2.x, X2.y, X3.x, X3.y, X4.x, X4.y, X5.x, X5.y, 0, 0);
                    }
                }
                else
                {
                    // Outer anchorage fits: X1 is La below X2 on x = Vertici[1,0] + c, so the bar
                    // begins with a straight leg.
                    point3D X1 = new point3D(Vertici[1, 0] + c, Vertici[1, 1] - c - (La));
                    point3D X2 = new point3D(X1.x, Vertici[1, 1] - c);
                    point3D X3 = new point3D(Vertici[6, 0] - c, Vertici[6, 1] - c);
                    if (((La - (Hestm - 2 * c)) > 0.001))
                    {
                        point3D X4 = new point3D(X3.x, X3.y - (Hestm - 2 * c));
                        point3D X5 = new point3D(X4.x - (La - (Hestm - 2 * c)), X4.y);
                        ferro.setGeometria(5, 2, 3, X1.x, X1.y, X2.x, X2.y, X3.x, X3.y, X4.x, X4.y, X5.x, X5.y, 0, 0);
                    }
                    else
                    {
                        // Inner anchorage fits: the bar ends La below X3.
                        point3D X4 = new point3D(X3.x, X3.y - (La));
                        ferro.setGeometria(4, 2, 3, X1.x, X1.y, X2.x, X2.y, X3.x, X3.y, X4.x, X4.y);
                    }
                }
            }
            else
            {
                // If interseca2 returns null, the method returns without calling setGeometria.
                point3D XX = SP4.interseca2(SP5);

                if (object.Equals(XX, null)) return;

                double YMax = Math.Max(Math.Max(Vertici[1, 1], Vertici[2, 1]), Math.Max(Vertici[5, 1], Vertici[6, 1]));

                if (((XX.x - Lfond) > 0.001) || (XX.x < 0) || ((YMax - XX.y) > 0.001))
                {
                    if ((La - (Hestv - 2 * c)) > 0.001)
                    {

                    }
                    else
                    {

                    }
                    if (((La - (Hestm - 2 * c) > 0.001)) == true)
                    {

                    }
                    else
                    {

                    }

                }
                else if ((XX.x >= 0) && (XX.x <= Lfond) && (XX.y > YMax))
                {
                    if ((La - (Hestv - 2 * c)) > 0.001)
                    {
                        if (((La - (Hestm - 2 * c) > 0.001)) == true)
                        {

                        }
                        else
                        {
                        }
                    }
                    else
                    {
                        if (((La - (Hestm - 2 * c) > 0.001)) == true)
                        {

                        }
                        else
                        {
                        }
                    }

                }
                else
                {
                    if ((La - (Hestv - 2 * c)) > 0.001)
                    {
                        if (((La - (Hestm - 2 * c) > 0.001)) == true)
                        {
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                        if (((La - (Hestm - 2 * c) > 0.001)) == true)
                        {
                        }
                        else
                        {
                        }
                    }
                }

            }

        }
        /// <summary>
        /// Upper foundation bar, computed from FLancor and FCopr. With equal end thicknesses, the
        /// points are direct offsets, matching the overload above with La = Lg and c = copr.
        /// Otherwise the cover lines under edges 1→2 and 6→5 are crossed at (xi, yi), and one of
        /// three layouts is chosen from where that crossing lies. In each layout, the outer and
        /// inner ends are sized by comparing Lg with Hestv − 2·copr and with Hestm − 2·copr.
        /// </summary>
        private void CalcolaGeometriaFerriFondazioneSuperiore(Ferro ferro)
        {
            double M = 0, Q = 0, N = 0, P = 0, R = 0, S = 0;
            double copr = FCopr / 100.0;
            double xi = 0, yi = 0;
            double xt1 = 0, yt1 = 0, xt2 = 0, yt2 = 0, xt3 = 0, yt3 = 0, xt4 = 0, yt4 = 0;
            double xt5 = 0, yt5 = 0, xt6 = 0, yt6 = 0, xt7 = 0, yt7 = 0, xt8 = 0, yt8 = 0;

            double Lg = FLancor * ferro.d / 1000;

            if ((Math.Abs(Hintv - Hestv) < 0.001) && (Math.Abs(Hintm - Hestm) < 0.001))
            {
                // Example: Lg 0.64, Hestv 0.5, copr 0.04 give xt1 = Vertici[0,0] + 0.04 + 0.22 and
                // yt1 = Vertici[0,1] + 0.04. The bar then follows x = Vertici[0,0] + copr to yt3
                // and crosses to vertex 6 inset by copr.
                if ((Lg - (Hestv - 2 * copr)) > 0.001)
                {
                    xt1 = Vertici[0, 0] + copr + (Lg - (Hestv - 2 * copr));
                    yt1 = Vertici[0, 1] + copr;
                    xt2 = Vertici[0, 0] + copr;
                    yt2 = yt1;
                    xt3 = xt2;

                    yt3 = Vertici[1, 1] - copr;

                    xt4 = Vertici[6, 0] - copr;
                    yt4 = Vertici[6, 1] - copr;

                    // Inner end too long: point 5 drops the clear depth Hestm − 2·copr, and point
                    // 6 returns the excess toward smaller x. Otherwise point 5 is only Lg below
                    // point 4.
                    if (((Lg - (Hestm - 2 * copr)) > 0.001))
                    {
                        xt5 = xt4;
                        yt5 = yt4 - (Hestm - 2 * copr);
                        xt6 = xt5 - (Lg - (Hestm - 2 * copr));
                        yt6 = yt5;

                        ferro.setGeometria(6, 3, 4, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6);

                    }
                    else
                    {
                        xt5 = xt4;
                        yt5 = yt4 - (Lg);

                        ferro.setGeometria(5, 3, 4, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6);

                    }

                }
                else
                {
                    // Outer anchorage fits: point 1 is Lg below point 2, both on x = Vertici[1,0]
                    // + copr.
                    xt1 = Vertici[1, 0] + copr;
                    yt1 = Vertici[1, 1] - copr - (Lg);
                    xt2 = xt1;
                    yt2 = Vertici[1, 1] - copr;
                    xt3 = Vertici[6, 0] - copr;
                    yt3 = Vertici[6, 1] - copr;
                    if (((Lg - (Hestm - 2 * copr)) > 0.001))
                    {
                        xt4 = xt3;
                        yt4 = yt3 - (Hestm - 2 * copr);
                        xt5 = xt4 - (Lg - (Hestm - 2 * copr));
                        yt5 = yt4;

                        ferro.setGeometria(5, 2, 3, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6);
                    }
                    else
                    {
                        xt4 = xt3;
                        yt4 = yt3 - (Lg);

                        ferro.setGeometria(4, 2, 3, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6);
                    }

                }
            }
            else
            {
                // M is the slope of edge 1→2. With P = −1 the line is y = M·x + Vertici[1,1] −
                // M·Vertici[1,0] − copr, which is the edge lowered by copr. Q, S and R do the same
                // for edge 6→5. Both slopes divide by the x difference, so neither edge may be
                // vertical.
                M = (this.Vertici[2, 1] - this.Vertici[1, 1]) /
                        (this.Vertici[2, 0] - this.Vertici[1, 0]);

                P = -1;
                N = Vertici[1, 1] - M * Vertici[1, 0] - copr;

                Q = (Vertici[5, 1] - Vertici[6, 1]) /
                    (Vertici[5, 0] - Vertici[6, 0]);
                S = -1;
                R = Vertici[5, 1] - Q * Vertici[5, 0] - copr;

                IntersecaRette(
                    M,
                    P,
                    N,
                    Q,
                    S,
                    R,
                    ref xi,
                    ref yi
                    );

                // Highest y among vertices 1, 2, 5 and 6, used to judge whether the crossing rises
                // above the top edges.
                double YMax = Math.Max(Math.Max(Vertici[1, 1], Vertici[2, 1]),
                    Math.Max(Vertici[5, 1], Vertici[6, 1]));

                // This branch is taken when the crossing falls outside 0 ≤ xi ≤ Lfond (with 0.001
                // slack on the right) or more than 0.001 below YMax. Each end then gets its own
                // point set, and setGeometria is called once for the outer end and again for the
                // inner end. Example: Lfond 3 and xi 3.5 land here.
                if (((xi - Lfond) > 0.001) || (xi < 0) || ((YMax - yi) > 0.001))
                {
                    if ((Lg - (Hestv - 2 * copr)) > 0.001)
                    {
                        // Point 2 is the outer bottom corner: x = copr on the base line y = copr −
                        // x·tan(FAlfa°).
                        M = 1;
                        N = 0;
                        P = 0 - copr;
                        Q = System.Math.Tan(FAlfa * System.Math.PI / 180);
                        S = 1;
                        R = 0 - copr;
                        IntersecaRette(
                            M,
                            N,
                            P,
                            Q,
                            S,
                            R,
                            ref xt2,
                            ref yt2
                            );
                        // Point 1 moves from point 2 by the excess along (cos α, −sin α), the
                        // direction of the base line, so it stays on that line. With FAlfa = 0 and
                        // an excess of 0.22, it is 0.22 further in x at the same y.
                        xt1 = xt2 + (Lg - (Hestv - 2 * copr)) *
                            System.Math.Cos(FAlfa * System.Math.PI / 180);
                        yt1 = yt2 - (Lg - (Hestv - 2 * copr)) *
                            System.Math.Sin(FAlfa * System.Math.PI / 180);

                        // M, N and P still hold x = copr, so point 3 is where that vertical meets
                        // a line with the slope of edge 1→2.
                        Q = (this.Vertici[2, 1] - this.Vertici[1, 1]) /
                        (this.Vertici[2, 0] - this.Vertici[1, 0]);
                        S = -1;
                        R = Vertici[1, 1] - M * Vertici[1, 0] - copr;

                        IntersecaRette(
                        M,
                        N,
                        P,
                        Q,
                        S,
                        R,
                        ref xt3,
                        ref yt3
                        );

                        M = 1;
                        N = 0;
                        // Point 4 lies on the same sloped line, Lv + 3·copr further in x than
                        // point 3.
                        P = -xt3 - (Lv + 3 * copr);

                        IntersecaRette(
                        M,
                        N,
                        P,
                        Q,
                        S,
                        R,
                        ref xt4,
                        ref yt4
                        );

                        ferro.setGeometria(4, 4, 4, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6);

                    }
                    else
                    {

                        // Outer anchorage fits: point 2 is x = copr on the line sloped like edge
                        // 1→2. Point 1 follows from Q = 0 and S = 1, which make R = −yt2 + Lg into
                        // y = yt2 − Lg, so point 1 is Lg below point 2.
                        M = 1;
                        N = 0;
                        P = 0 - copr;
                        Q = (this.Vertici[2, 1] - this.Vertici[1, 1]) /
                        (this.Vertici[2, 0] - this.Vertici[1, 0]);
                        S = -1;
                        R = Vertici[1, 1] - M * Vertici[1, 0] - copr;



                        IntersecaRette(
                        M,
                        N,
                        P,
                        Q,
                        S,
                        R,
                        ref xt2,
                        ref yt2
                        );
                        Q = 0;
                        S = 1;
                        R = -yt2 + Lg;

                        IntersecaRette(
                        M,
                        N,
                        P,
                        Q,
                        S,
                        R,
                        ref xt1,
                        ref yt1
                        );

                        M = 1;
                        N = 0;
                        // Point 3 lies Lv + 5·copr further in x along the cover line under edge
                        // 1→2.
                        P = -xt2 - (Lv + 5 * copr);
                        Q = (this.Vertici[2, 1] - this.Vertici[1, 1]) /
                        (this.Vertici[2, 0] - this.Vertici[1, 0]);
                        S = -1;
                        R = Vertici[1, 1] - Q * Vertici[1, 0] - copr;



                        IntersecaRette(
                        M,
                        N,
                        P,
                        Q,
                        S,
                        R,
                        ref xt3,
                        ref yt3
                        );

                        ferro.setGeometria(3, 2, 3, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6);

                    }
                    // Inner end, written by a second setGeometria call after the outer one above.
                    if ((Lg - (Hestm - 2 * copr)) > 0.001)
                    {

                        M = 1;
                        N = 0;
                        // Point 2 is the inner bottom corner: x = Lfond − copr on the base line.
                        P = -Lfond + copr;
                        Q = System.Math.Tan(FAlfa * System.Math.PI / 180);
                        S = 1;
                        R = 0 - copr;
                        IntersecaRette(
                        M,
                        N,
                        P,
                        Q,
                        S,
                        R,
                        ref xt2,
                        ref yt2
                        );
                        M = 1;
                        N = 0;
                        // Gives x = xt2 − excess·cos α. Crossing it with the base line places
                        // point 1 inward along the base.
                        P = -xt2 + (Lg - (Hestm - 2 * copr)) *
                            System.Math.Cos(FAlfa * System.Math.PI / 180);

                        IntersecaRette(
                        M,
                        N,
                        P,
                        Q,
                        S,
                        R,
                        ref xt1,
                        ref yt1
                        );

                        // Point 3 is x = Lfond − copr on the cover line under edge 5→6.
                        M = 1;
                        N = 0;
                        P = -Lfond + copr;
                        Q = (this.Vertici[5, 1] - this.Vertici[6, 1]) /
                        (this.Vertici[5, 0] - this.Vertici[6, 0]);
                        S = -1;
                        R = Vertici[5, 1] - Q * Vertici[5, 0] - copr;

                        IntersecaRette(
                        M,
                        N,
                        P,
                        Q,
                        S,
                        R,
                        ref xt3,
                        ref yt3
                        );

                        M = 1;
                        N = 0;
                        // Point 4 is Lm + 5·copr further toward smaller x along that cover line.
                        P = -xt3 + Lm + 5 * copr;

                        IntersecaRette(
                        M,
                        N,
                        P,
                        Q,
                        S,
                        R,
                        ref xt4,
                        ref yt4
                        );

                        ferro.setGeometria(4, 3, 4, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6);


                    }
                    else
                    {
                        // Inner anchorage fits: point 2 lies on the cover line under 5→6 at x =
                        // Lfond − copr. Point 1 is Lg below it, and point 3 is Lm + 5·copr inward
                        // along the line.
                        M = 1;
                        N = 0;
                        P = -Lfond + copr;
                        Q = (this.Vertici[5, 1] - this.Vertici[6, 1]) /
                        (this.Vertici[5, 0] - this.Vertici[6, 0]);
                        S = -1;
                        R = Vertici[5, 1] - Q * Vertici[5, 0] - copr;

                        IntersecaRette(
                        M,
                        N,
                        P,
                        Q,
                        S,
                        R,
                        ref xt2,
                        ref yt2
                        );

                        Q = 0;
                        S = 1;
                        R = -yt2 + Lg;

                        IntersecaRette(
                        M,
                        N,
                        P,
                        Q,
                        S,
                        R,
                        ref xt1,
                        ref yt1
                        );

                        M = 1;
                        N = 0;
                        P = -xt2 + Lm + 5 * copr;
                        Q = (this.Vertici[5, 1] - this.Vertici[6, 1]) /
                        (this.Vertici[5, 0] - this.Vertici[6, 0]);
                        S = -1;
                        R = Vertici[5, 1] - Q * Vertici[5, 0] - copr;

                        IntersecaRette(
                        M,
                        N,
                        P,
                        Q,
                        S,
                        R,
                        ref xt3,
                        ref yt3
                        );

                        ferro.setGeometria(3, 2, 3, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6);

                    }
                }
                else
                {
                    // Crossing within the footprint and above YMax: a single bar runs over the
                    // top. It bends at x = Vertici[2,0] and x = Vertici[5,0] on the two cover
                    // lines, not at (xi, yi).
                    if ((xi >= 0) && (xi <= Lfond) && (yi > YMax))
                    {
                        // Outer anchorage too long: points 1 and 2 lie on the base at the outer
                        // end, and point 3 is at x = copr under edge 1→2. Points 4 and 5 sit at
                        // the two vertex x values, and point 6 is at x = Lfond − copr under edge
                        // 5→6. Points 7–8, or point 7 alone, close the inner end.
                        if ((Lg - (Hestv - 2 * copr)) > 0.001)
                        {

                            M = 1;
                            N = 0;
                            P = -Vertici[2, 0];
                            Q = (this.Vertici[2, 1] - this.Vertici[1, 1]) /
                            (this.Vertici[2, 0] - this.Vertici[1, 0]);
                            S = -1;
                            R = Vertici[1, 1] - Q * Vertici[1, 0] - copr;

                            IntersecaRette(
                            M,
                            N,
                            P,
                            Q,
                            S,
                            R,
                            ref xt4,
                            ref yt4
                            );

                            M = 1;
                            N = 0;
                            P = -Vertici[5, 0];
                            Q = (this.Vertici[5, 1] - this.Vertici[6, 1]) /
                            (this.Vertici[5, 0] - this.Vertici[6, 0]);
                            S = -1;
                            R = Vertici[5, 1] - Q * Vertici[5, 0] - copr;

                            IntersecaRette(
                            M,
                            N,
                            P,
                            Q,
                            S,
                            R,
                            ref xt5,
                            ref yt5
                            );

                            M = 1;
                            N = 0;
                            P = 0 - copr;
                            Q = System.Math.Tan(FAlfa * System.Math.PI / 180);
                            S = 1;
                            R = 0 - copr;

                            IntersecaRette(
                            M,
                            N,
                            P,
                            Q,
                            S,
                            R,
                            ref xt2,
                            ref yt2
                            );
                            // Same base-line step as in the separate-bar case: point 1 is the
                            // excess beyond point 2 along the base.
                            xt1 = xt2 + (Lg - (Hestv - 2 * copr)) *
                                System.Math.Cos(FAlfa * System.Math.PI / 180);
                            yt1 = yt2 - (Lg - (Hestv - 2 * copr)) *
                                System.Math.Sin(FAlfa * System.Math.PI / 180);

                            M = 1;
                            N = 0;
                            P = -copr;
                            Q = (this.Vertici[2, 1] - this.Vertici[1, 1]) /
                            (this.Vertici[2, 0] - this.Vertici[1, 0]);
                            S = -1;
                            R = Vertici[1, 1] - Q * Vertici[1, 0] - copr;

                            IntersecaRette(
                            M,
                            N,
                            P,
                            Q,
                            S,
                            R,
                            ref xt3,
                            ref yt3
                            );

                            M = 1;
                            N = 0;
                            P = -Lfond + copr;
                            Q = (this.Vertici[5, 1] - this.Vertici[6, 1]) /
                            (this.Vertici[5, 0] - this.Vertici[6, 0]);
                            S = -1;
                            R = Vertici[5, 1] - Q * Vertici[5, 0] - copr;

                            IntersecaRette(
                            M,
                            N,
                            P,
                            Q,
                            S,
                            R,
                            ref xt6,
                            ref yt6
                            );

                            if (((Lg - (Hestm - 2 * copr)) > 0.001))
                            {
                                // M, N and P still hold x = Lfond − copr from point 6, so point 7
                                // is the inner bottom corner on the base line.
                                Q = System.Math.Tan(FAlfa * System.Math.PI / 180);
                                S = 1;
                                R = 0 - copr;

                                IntersecaRette(
                                M,
                                N,
                                P,
                                Q,
                                S,
                                R,
                                ref xt7,
                                ref yt7
                                );
                                M = 1;
                                N = 0;
                                // Point 8 comes from x = xt6 − excess·cos α crossed with the base
                                // line.
                                P = -xt6 + (Lg - (Hestm - 2 * copr)) *
                                    System.Math.Cos(FAlfa * System.Math.PI / 180);

                                IntersecaRette(
                                M,
                                N,
                                P,
                                Q,
                                S,
                                R,
                                ref xt8,
                                ref yt8
                                );

                                // Eight points. A short inner end gives seven instead.
                                ferro.setGeometria(8, 3, 6, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6, xt7, yt7, xt8, yt8);

                            }
                            else
                            {
                                M = 1;
                                N = 0;
                                P = -Lfond + copr;
                                Q = 0;
                                S = 1;
                                R = -yt5 + Lg;

                                IntersecaRette(
                                M,
                                N,
                                P,
                                Q,
                                S,
                                R,
                                ref xt7,
                                ref yt7
                                );


                                ferro.setGeometria(7, 3, 6, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6, xt7, yt7, xt8, yt8);

                            }

                        }
                        else
                        {
                            // Outer anchorage fits: the same top points are used, but the bar
                            // starts with a leg of Lg down x = copr. As a result the top points
                            // sit one index lower.
                            M = 1;
                            N = 0;
                            P = -Vertici[2, 0];
                            Q = (this.Vertici[2, 1] - this.Vertici[1, 1]) /
                            (this.Vertici[2, 0] - this.Vertici[1, 0]);
                            S = -1;
                            R = Vertici[1, 1] - Q * Vertici[1, 0] - copr;

                            IntersecaRette(
                            M,
                            N,
                            P,
                            Q,
                            S,
                            R,
                            ref xt3,
                            ref yt3
                            );

                            M = 1;
                            N = 0;
                            P = -Vertici[5, 0];
                            Q = (this.Vertici[5, 1] - this.Vertici[6, 1]) /
                            (this.Vertici[5, 0] - this.Vertici[6, 0]);
                            S = -1;
                            R = Vertici[5, 1] - Q * Vertici[5, 0] - copr;

                            IntersecaRette(
                            M,
                            N,
                            P,
                            Q,
                            S,
                            R,
                            ref xt4,
                            ref yt4
                            );

                            M = 1;
                            N = 0;
                            P = 0 - copr;
                            Q = (this.Vertici[2, 1] - this.Vertici[1, 1]) /
                            (this.Vertici[2, 0] - this.Vertici[1, 0]);
                            S = -1;
                            R = Vertici[1, 1] - Q * Vertici[1, 0] - copr;

                            IntersecaRette(
                            M,
                            N,
                            P,
                            Q,
                            S,
                            R,
                            ref xt2,
                            ref yt2
                            );
                            // Point 1 is (xt2, yt2 − Lg).
                            Q = 0;
                            S = 1;
                            R = -yt2 + Lg;

                            IntersecaRette(
                            M,
                            N,
                            P,
                            Q,
                            S,
                            R,
                            ref xt1,
                            ref yt1
                            );

                            M = 1;
                            N = 0;
                            P = -Lfond + copr;
                            Q = (this.Vertici[5, 1] - this.Vertici[6, 1]) /
                            (this.Vertici[5, 0] - this.Vertici[6, 0]);
                            S = -1;
                            R = Vertici[5, 1] - Q * Vertici[5, 0] - copr;

                            IntersecaRette(
                            M,
                            N,
                            P,
                            Q,
                            S,
                            R,
                            ref xt5,
                            ref yt5
                            );

                            // Inner end too long: point 6 drops the clear depth Hestm − 2·copr
                            // below point 5. Point 7 then goes the excess along (−cos α, +sin α),
                            // toward smaller x and parallel to the base.
                            if (((Lg - (Hestm - 2 * copr)) > 0.001))
                            {
                                xt6 = xt5;
                                yt6 = yt5 - (Hestm - 2 * copr);
                                xt7 = xt6 - (Lg - (Hestm - 2 * copr)) *
                                    System.Math.Cos(FAlfa * System.Math.PI / 180);
                                yt7 = yt6 + (Lg - (Hestm - 2 * copr)) *
                                    System.Math.Sin(FAlfa * System.Math.PI / 180);

                                ferro.setGeometria(7, 2, 5, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6, xt7, yt7, xt8, yt8);

                            }
                            else
                            {
                                // Inner anchorage fits: point 6 is Lg below point 5.
                                xt6 = xt5;
                                yt6 = yt5 - (Lg);

                                ferro.setGeometria(6, 2, 5, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6);

                            }

                        }

                    }
                    else
                    {

                        // Crossing inside the footprint but not above YMax: (xi, yi) itself
                        // becomes a bar corner. It is point 4 here, or point 3 when the outer
                        // anchorage fits.
                        if ((Lg - (Hestv - 2 * copr)) > 0.001)
                        {

                            xt4 = xi;
                            yt4 = yi;
                            M = 1;
                            N = 0;
                            P = 0 - copr;
                            Q = System.Math.Tan(FAlfa * System.Math.PI / 180);
                            S = 1;
                            R = 0 - copr;

                            IntersecaRette(
                            M,
                            N,
                            P,
                            Q,
                            S,
                            R,
                            ref xt2,
                            ref yt2
                            );

                            // Point 1 is the excess beyond point 2 along the base direction.
                            xt1 = xt2 + (Lg - (Hestv - 2 * copr)) *
                                System.Math.Cos(FAlfa * System.Math.PI / 180);
                            yt1 = yt2 - (Lg - (Hestv - 2 * copr)) *
                                System.Math.Sin(FAlfa * System.Math.PI / 180);

                            M = 1;
                            N = 0;
                            P = -copr;
                            Q = (this.Vertici[2, 1] - this.Vertici[1, 1]) /
                            (this.Vertici[2, 0] - this.Vertici[1, 0]);
                            S = -1;
                            R = Vertici[1, 1] - Q * Vertici[1, 0] - copr;

                            IntersecaRette(
                            M,
                            N,
                            P,
                            Q,
                            S,
                            R,
                            ref xt3,
                            ref yt3
                            );

                            M = 1;
                            N = 0;
                            P = -Lfond + copr;
                            Q = (this.Vertici[5, 1] - this.Vertici[6, 1]) /
                            (this.Vertici[5, 0] - this.Vertici[6, 0]);
                            S = -1;
                            R = Vertici[5, 1] - Q * Vertici[5, 0] - copr;

                            IntersecaRette(
                            M,
                            N,
                            P,
                            Q,
                            S,
                            R,
                            ref xt5,
                            ref yt5
                            );

                            if (((Lg - (Hestm - 2 * copr)) > 0.001))
                            {
                                // Reuses x = Lfond − copr from point 5 with the base line to get
                                // point 6.
                                Q = System.Math.Tan(FAlfa * System.Math.PI / 180);
                                S = 1;
                                R = 0 - copr;

                                IntersecaRette(
                                M,
                                N,
                                P,
                                Q,
                                S,
                                R,
                                ref xt6,
                                ref yt6
                                );
                                M = 1;
                                N = 0;
                                // Point 7 is x = xt6 − excess·cos α on the base line.
                                P = -xt6 + (Lg - (Hestm - 2 * copr)) *
                                    System.Math.Cos(FAlfa * System.Math.PI / 180);

                                IntersecaRette(
                                M,
                                N,
                                P,
                                Q,
                                S,
                                R,
                                ref xt7,
                                ref yt7
                                );

                                // Seven points, with (xi, yi) as the fourth.
                                ferro.setGeometria(7, 3, 5, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6, xt7, yt7, xt8, yt8);


                            }
                            else
                            {
                                // Inner anchorage fits: point 6 is at y = yt5 − Lg on x = Lfond −
                                // copr.
                                M = 1;
                                N = 0;
                                P = -Lfond + copr;
                                Q = 0;
                                S = 1;
                                R = -yt5 + Lg;

                                IntersecaRette(
                                M,
                                N,
                                P,
                                Q,
                                S,
                                R,
                                ref xt6,
                                ref yt6
                                );

                                ferro.setGeometria(6, 3, 5, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6);
                            }

                        }
                        else
                        {

                            // Outer anchorage fits: the crossing is point 3. It is preceded by the
                            // outer top point 2 and by point 1, Lg below it.
                            xt3 = xi;
                            yt3 = yi;
                            M = 1;
                            N = 0;
                            P = 0 - copr;
                            Q = (this.Vertici[2, 1] - this.Vertici[1, 1]) /
                            (this.Vertici[2, 0] - this.Vertici[1, 0]);
                            S = -1;
                            R = Vertici[1, 1] - Q * Vertici[1, 0] - copr;

                            IntersecaRette(
                            M,
                            N,
                            P,
                            Q,
                            S,
                            R,
                            ref xt2,
                            ref yt2
                            );

                            Q = 0;
                            S = 1;
                            R = -yt2 + Lg;

                            IntersecaRette(
                            M,
                            N,
                            P,
                            Q,
                            S,
                            R,
                            ref xt1,
                            ref yt1
                            );

                            M = 1;
                            N = 0;
                            P = -Lfond + copr;
                            Q = (this.Vertici[5, 1] - this.Vertici[6, 1]) /
                            (this.Vertici[5, 0] - this.Vertici[6, 0]);
                            S = -1;
                            R = Vertici[5, 1] - Q * Vertici[5, 0] - copr;

                            IntersecaRette(
                            M,
                            N,
                            P,
                            Q,
                            S,
                            R,
                            ref xt4,
                            ref yt4
                            );

                            if (((Lg - (Hestm - 2 * copr)) > 0.001))
                            {
                                xt5 = xt4;
                                yt5 = yt4 - (Hestm - 2 * copr);
                                // Point 6 goes the excess from point 5 along (−cos α, +sin α).
                                xt6 = xt5 - (Lg - (Hestm - 2 * copr)) *
                                    System.Math.Cos(FAlfa * System.Math.PI / 180);
                                yt6 = yt5 + (Lg - (Hestm - 2 * copr)) *
                                    System.Math.Sin(FAlfa * System.Math.PI / 180);
                                ferro.setGeometria(6, 2, 4, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6);

                            }
                            else
                            {

                                // Inner anchorage fits: point 5 is Lg below point 4.
                                xt5 = xt4;
                                yt5 = yt4 - (Lg);

                                ferro.setGeometria(5, 2, 4, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6);

                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds a loop of width Bsper − 2·copr hanging below the cover line under edge 5→6.
        /// Points 2 and 5 lie on that line, and points 3 and 4 lie at depth Vertici[6,1] − Hestm −
        /// Hsper + copr. Points 1 and 6 are short tails running back along the cover line toward
        /// each other.
        /// </summary>
        private void CalcolaGeometriaFerriSperone(Ferro ferro)
        {
            double xt1 = 0, yt1 = 0, xt2 = 0, yt2 = 0, xt3 = 0, yt3 = 0, xt4 = 0, yt4 = 0;
            double xt5 = 0, yt5 = 0, xt6 = 0, yt6 = 0, xt7 = 0, yt7 = 0, xt8 = 0, yt8 = 0;
            double M = 0, N = 0, P = 0, Q = 0, R = 0, S = 0;
            double copr = FCopr / 100.0;

            // Length of each tail. With Bsper 0.5 and copr 0.04, the width is 0.42 and zsper is
            // (0.42 − 0.03)/2 = 0.195. The two tail ends then stop 0.03 apart.
            double zsper = (Bsper - 2 * copr - 0.03) / 2;
            double Ysper = -(FHsper + 1);
            //---------------------------------------
            //punto di intersezione retta verticale e obliqua
            //---------------------------------------
            M = 1;
            N = 0;
            // This gives x = Vertici[6,0] − copr, since Vertici[7−1, 1−1] is Vertici[6,0]. Point 2
            // is where that vertical meets the cover line under edge 5→6.
            P = -Vertici[7 - 1, 1 - 1] + copr;
            Q = (this.Vertici[5, 1] - this.Vertici[6, 1]) /
                    (this.Vertici[5, 0] - this.Vertici[6, 0]);
            S = -1;
            R = Vertici[5, 1] - Q * Vertici[5, 0] - copr;

            IntersecaRette(
                M,
                N,
                P,
                Q,
                S,
                R,
                ref xt2,
                ref yt2
                );

            M = 1;
            N = 0;
            // Point 1 lies zsper toward smaller x along the same cover line.
            P = -xt2 + zsper;

            IntersecaRette(
                M,
                N,
                P,
                Q,
                S,
                R,
                ref xt1,
                ref yt1
                );

            M = 1;
            N = 0;
            P = -xt2;
            Q = 0;
            S = 1;
            // Point 3 lies straight below point 2, at y = Vertici[6,1] − Hestm − Hsper + copr.
            R = -Vertici[6, 1] + Hestm + Hsper - copr;

            IntersecaRette(
                M,
                N,
                P,
                Q,
                S,
                R,
                ref xt3,
                ref yt3
                );

            M = 1;
            N = 0;
            // Point 4 lies the width Bsper − 2·copr toward smaller x, at the same depth as point
            // 3.
            P = -xt3 + (Bsper - 2 * copr);
            Q = 0;
            S = 1;
            R = -yt3;

            IntersecaRette(
                M,
                N,
                P,
                Q,
                S,
                R,
                ref xt4,
                ref yt4
                );

            M = 1;
            N = 0;
            // Point 5 is back on the cover line at x = xt4.
            P = -xt4;
            Q = (this.Vertici[5, 1] - this.Vertici[6, 1]) /
                    (this.Vertici[5, 0] - this.Vertici[6, 0]);
            S = -1;
            R = Vertici[5, 1] - Q * Vertici[5, 0] - copr;

            IntersecaRette(
                M,
                N,
                P,
                Q,
                S,
                R,
                ref xt5,
                ref yt5
                );

            M = 1;
            N = 0;
            // Point 6 lies zsper toward larger x from point 5, heading toward point 1.
            P = -xt5 - zsper;
            Q = (this.Vertici[5, 1] - this.Vertici[6, 1]) /
                    (this.Vertici[5, 0] - this.Vertici[6, 0]);
            S = -1;
            R = Vertici[5, 1] - Q * Vertici[5, 0] - copr;

            IntersecaRette(
                M,
                N,
                P,
                Q,
                S,
                R,
                ref xt6,
                ref yt6
                );

            ferro.setGeometria(6, 2, 5, xt1, yt1, xt2, yt2, xt3, yt3, xt4, yt4, xt5, yt5, xt6, yt6);
        }

        public partial class Spinta
        {
            /// <summary>
            /// Value holder in which gammaAH and gammaAV default to 1, and alfa, x and y default to
            /// 0.
            /// </summary>
            public double R;
            public double H;
            public double V;
            public double gammaAH = 1;
            public double gammaAV = 1;
            public double alfa = 0;
            public double x = 0;
            public double y = 0;

            public Spinta()
            {
            }

            /// <summary>
            /// Passes the four values to set.
            /// </summary>
            public Spinta(double R, double H, double V, double y)
            {
                set(R, H, V, y);
            }

            /// <summary>
            /// Copies the eight fields declared here. All are doubles, so the copy shares no state
            /// with S through them.
            /// </summary>
            public Spinta(Spinta S)
            {
                R = S.R;
                H = S.H;
                V = S.V;
                gammaAH = S.gammaAH;
                gammaAV = S.gammaAV;
                alfa = S.alfa;
                x = S.x;
                y = S.y;
            }
        }

    }
}
