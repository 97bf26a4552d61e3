/*
 * Works out the polyline points of foundation reinforcing bars for a Muro cross-section and passes
 * each point list to Ferro.setGeometria. Corner coordinates come from Vertici (x in column 0, y in
 * column 1). Bar lines are offset inward by the cover, and their corners come from IntersecaRette
 * or, for level top faces, from direct offsets. An extra return leg is added wherever the
 * anchorage length exceeds an end height less two covers. None of the geometry methods uses
 * another's output. The file also holds name lists for analyses and checks, and Spinta, a thrust
 * record that Sum merges into a resultant.
 */
using System;
using System.Linq;
using System.Data.OleDb;

namespace selbeZa
{
    public partial class Muro
    {


        /// <summary>
        /// Names of the three analysis cases, one static and two seismic of opposite sign.
        /// </summary>
        public static string[] _ListofAnalisi = new string[] { "statica", "sismica+", "sismica-" };
        public static string[] _ListofVerifica = new string[] { "scorrimento", "ribaltamento", "portanza", "stabilità globale", "SLU strutturale", "fessurazione QPERM", "fessurazione FREQ", "tensioni QPERM", "tensioni RARA" };
        /// <summary>
        /// Repeats the first three entries of _ListofVerifica in the same order, so an index below
        /// 3 names the same check in both arrays.
        /// </summary>
        public static string[] _ListofVerificaRid = new string[] {  "scorrimento", "ribaltamento", "portanza"};

        /// <summary>
        /// Traces the bottom bar at cover copr, from x = copr to x = Lfond - copr along the line
        /// tilted by FAlfa. At the Hestv end and at the Hestm end, the bar either rises by Lt or,
        /// when Lt exceeds that end's height less two covers, rises to the top line and turns along
        /// it for the remainder. Four to six points result, and the first setGeometria argument
        /// equals the number of points filled.
        /// </summary>
        private void CalcolaGeometriaFerriFondazioneInferiore(Ferro ferro)
        {
            double Lvals = 0;
            // FCopr is scaled by 1/100; for example, FCopr = 4 gives copr = 0.04.
            double copr = FCopr / 100;
            double alfav = 0;
            double alfam = 0;
            double Xt; double Yt;
            double m1; double m2; double q1; double q2;
            double x1 = 0; double y1 = 0; double x2 = 0; double y2 = 0; double x3 = 0; double y3 = 0; double x4 = 0; double y4 = 0; double x5 = 0; double y5 = 0; double x6 = 0; double y6 = 0;
            double HH = Math.Max(Math.Max(Hestm, Hintm), Math.Max(Hestv, Hintv));
            if (FPosSper > 0)
                Lvals = Math.Min(Vertici[ 0, 1], Vertici[7, 1]) - (FHsper + 1) -  HH;
            else
                Lvals = Math.Min(Vertici[0, 1], Vertici[7, 1]) - 1.5 -  HH;
            // Anchorage length: FLancor times the bar's d, scaled by 1/1000. For example, FLancor
            // = 40 and d = 16 give Lt = 0.64.
            double Lt = FLancor * ferro.d / 1000;
            // A straight end leg can use at most Hestv - 2*copr; the 0.001 tolerance sends
            // near-equal values to the simpler branch. Example: Hestv = 0.5 and copr = 0.04 leave
            // 0.42, so Lt = 0.64 exceeds it by 0.22, and that excess becomes a return leg along
            // the top line.
            if (Lt - (Hestv - 2 * copr) > 0.001)
            {
                // The triples passed to IntersecaRette fit the line form a*x + b*y + c = 0: (m,
                // -1, q) is y = m*x + q, and (1, 0, -k) or (0, 1, -k) fix x or y. Here x2 is where
                // the top line starting at vertex 1 meets x = copr.
                m1 = 0; m2 = -1; q1 = Vertici[1, 1] - m1 * Vertici[1, 0] - copr; q2 = 1; Xt = 0; Yt = 0 - copr;
                // Slope of the edge from vertex 1 to vertex 2. A vertical edge, where both x
                // values are equal, keeps m1 = 0 instead of dividing by zero.
                if (Vertici[2, 0] - Vertici[1, 0] != 0) m1 = (Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]);
                IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x2, ref y2);
                q2 = 1; Xt = 0;
                // Atan2 gets the x difference first, so alfav is measured from the y axis. A zero
                // difference forces alfav = 0 and Cos = 1, so a level edge keeps the full excess,
                // where Atan2 alone would give ±π/2 and a zero cosine.
                if (Vertici[2, 0] - Vertici[1, 0] != 0 && Vertici[2, 1] - Vertici[1, 1] != 0)
                    alfav = Math.Atan2(Vertici[2, 0] - Vertici[1, 0], Vertici[2, 1] - Vertici[1, 1]);
                else alfav = 0;
                // Both branches give Yt = -x2 - excess*|Cos(alfav)|, so x1 lies at x = x2 +
                // excess*|Cos(alfav)| whatever the sign of the angle.
                if (Math.Cos(alfav) > 0) Yt = -x2 - (Lt - (Hestv - 2 * copr)) * Math.Cos(alfav);
                else Yt = -x2 + (Lt - (Hestv - 2 * copr)) * Math.Cos(alfav);
                IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x1, ref y1);
                // x3 is the bottom corner at the Hestv end. The vertical x = copr meets (tan
                // FAlfa, 1, -copr), which is the line y = copr - tan(FAlfa)*x.
                m1 = 1; m2 = 0; q1 = 0 - copr; q2 = Math.Tan(FAlfa * Math.PI / 180);
                Xt = 1; Yt = 0 - copr;
                IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x3, ref y3);
                // Same bottom line cut by x = Lfond - copr, giving the bottom corner x4 at the
                // Hestm end.
                m1 = 1; m2 = 0; q1 = -Lfond + copr;
                IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x4, ref y4);
                // The same excess test against Hestm chooses between turning along the Hestm-side
                // top line (six points) and a straight rise of Lt (five points).
                if (Lt - (Hestm - 2 * copr) > 0.001) //caso in cui la lunghezza di ancoraggio supera la fine
                {
                    m1 = 1; m2 = 0; q1 = -Lfond + copr;
                    // Slope of the edge from vertex 6 to vertex 5, falling back to 0 when the edge
                    // is vertical.
                    if (Vertici[5, 0] - Vertici[6, 0] != 0) q2 = (Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]);
                    else q2 = 0;
                    Xt = 0; Yt = Vertici[5, 1] - q2 * Vertici[5, 0] - copr;
                    IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x5, ref y5);
                    if (Vertici[5, 0] - Vertici[6, 0] != 0 && Vertici[5, 1] - Vertici[6, 1] != 0)
                        alfam = Math.Atan2(Vertici[5, 0] - Vertici[6, 0], Vertici[5, 1] - Vertici[6, 1]);
                    else alfam = 0;
                    // Both branches reduce to q1 = -x5 + excess*|Cos(alfam)|, which puts x6 at x =
                    // x5 - excess*|Cos(alfam)|, back toward lower x.
                    if (Math.Cos(alfam) > 0) q1 = -x5 + (Lt - (Hestm - 2 * copr)) * Math.Cos(alfam);
                    else q1 = -x5 - (Lt - (Hestm - 2 * copr)) * Math.Cos(alfam);
                    m1 = 1; m2 = 0;
                    IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x6, ref y6);
                    ferro.setGeometria(6, 3, 4, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                }
                else
                {
                    // x5 lies straight above x4 by Lt, since (0, 1, -y4 - Lt) is the line y = y4 +
                    // Lt.
                    m1 = 1; m2 = 0; q1 = -Lfond + copr; q2 = 0; Xt = 1; Yt = -y4 - Lt;
                    IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x5, ref y5);
                    ferro.setGeometria(5, 3, 4, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                }
            }
            else
            {
                // The Hestv end fits Lt: x2 is the bottom corner at x = copr, and x1 lies Lt above
                // it on the same vertical.
                m1 = 1; m2 = 0; q1 = 0 - copr; q2 = Math.Tan(FAlfa * Math.PI / 180); Xt = 1; Yt = 0 - copr;
                IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x2, ref y2);
                q2 = 0; Xt = 1; Yt = -y2 - Lt;
                IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x1, ref y1);
                // x3 is the bottom corner on x = Lfond - copr.
                m1 = 1; m2 = 0; q1 = -Lfond + copr; q2 = Math.Tan(FAlfa * Math.PI / 180); Xt = 1; Yt = 0 - copr;
                IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x3, ref y3);
                if (Lt - (Hestm - 2 * copr) > 0.001) //caso in cui la lunghezza di ancoraggio supera la fine
                {
                    if (Vertici[5, 0] - Vertici[6, 0] != 0) q2 = (Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]);
                    else q2 = 0;
                    // With Xt = -1 this is y = q2*x + Vertici[5,1] - q2*Vertici[5,0] - copr, the
                    // line through vertex 5 with the edge's slope, lowered by copr. m1, m2 and q1
                    // still fix x = Lfond - copr.
                    Xt = -1; Yt = Vertici[5, 1] - q2 * Vertici[5, 0] - copr;
                    IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x4, ref y4);
                    alfam = Math.Atan2(Vertici[5, 0] - Vertici[6, 0], Vertici[5, 1] - Vertici[6, 1]);
                    // As above, both branches give q1 = -x4 + excess*|Cos(alfam)|, so x5 sits
                    // excess*|Cos(alfam)| toward lower x on that top line.
                    if (Math.Cos(alfam) > 0) q1 = -x4 + (Lt - (Hestm - 2 * copr)) * Math.Cos(alfam);
                    else q1 = -x4 - (Lt - (Hestm - 2 * copr)) * Math.Cos(alfam);
                    m1 = 1; m2 = 0;
                    IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x5, ref y5);
                    ferro.setGeometria(5, 2, 3, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                }
                else
                {
                    // Straight leg at the Hestm end: x4 lies Lt above x3.
                    m1 = 1; m2 = 0; q1 = -Lfond + copr; q2 = 0; Xt = 1; Yt = -y3 - Lt;
                    IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x4, ref y4);
                    ferro.setGeometria(4, 2, 3, x1, y1, x2, y2, x3, y3, x4, y4);
                }
            }
        }
        /// <summary>
        /// For level top faces (Hintv equal to Hestv and Hintm equal to Hestm within 0.001), builds
        /// the same top-bar shape as the parameterless overload below. It uses an explicit
        /// anchorage length La and cover c instead of Lt and copr, and produces four to six points
        /// as axis-aligned offsets from vertices 0, 1 and 6.
        /// </summary>
        private void CalcolaGeometriaFerriFondazioneSuperiore(Ferro ferro, double La, double c)
        {
            retta s1 = new retta(Vertici[0, 0], Vertici[0, 1] + c, Vertici[7, 0], Vertici[7, 1] + c, false);
            retta s2 = new retta(Vertici[0, 0] + c, Vertici[0, 1], Vertici[1, 0] + c, Vertici[1, 1], false);
            retta s3 = new retta(Vertici[6, 0] - c, Vertici[6, 1], Vertici[7, 0] - c, Vertici[7, 1], false);
            retta s4 = new retta(Vertici[1, 0], Vertici[1, 1] - c, Vertici[2, 0], Vertici[2, 1] - c, false);
            retta s5 = new retta(Vertici[5, 0], Vertici[5, 1] - c, Vertici[6, 0], Vertici[6, 1] - c, false);
            retta s6 = new retta(Vertici[0, 0], Vertici[0, 1] + La, Vertici[7, 0], Vertici[7, 1] + La, false);
            // verifica se la spalletta è perfettamente verticale
            double delX = Hintv - Hestv;
            double delXm = Hintm - Hestm;
            if (Math.Abs(delX) < 0.001 && Math.Abs(delXm) < 0.001)
            {
                if (La - (Hestv - 2 * c) > 0.001)
                {
                    // Excess at the Hestv end. q1 starts the return on the bottom, c above vertex
                    // 0 and La - (Hestv - 2c) in from x = Vertici[0,0] + c. q2 and q3 are the
                    // bottom and top of the end leg.
                    point3D q1 = new point3D(Vertici[0, 0] + c + (La - (Hestv - 2 * c)), Vertici[0, 1] + c);
                    point3D q2 = new point3D(Vertici[0, 0] + c, q1.y);
                    point3D q3 = new point3D(q2.x, Vertici[1, 1] - c);
                    // q4 is the top corner at the Hestm end, c inside vertex 6 in both x and y.
                    point3D q4 = new point3D(Vertici[6, 0] - c, Vertici[6, 1] - c);
                    if (La - (Hestm - 2 * c) > 0.001)
                    {
                        // The leg drops the full Hestm - 2c to q6, then q7 carries the remaining
                        // excess toward lower x along the bottom.
                        point3D q6 = new point3D(q4.x, q4.y - (Hestm - 2 * c)); //intersezione tra s3 e rettam del bordo inferiore della mensola di monte
                        point3D q7 = new point3D(q6.x - (La - (Hestm - 2 * c)), q6.y);
                        ferro.setGeometria(6, 3, 4, q1.x, q1.y, q2.x, q2.y, q3.x, q3.y, q4.x, q4.y, q6.x, q6.y, q7.x, q7.y);
                    }
                    else
                    {
                        // The Hestm end fits La: a straight leg of La below q4.
                        point3D q6 = new point3D(q4.x, q4.y - La);
                        ferro.setGeometria(5, 3, 4, q1.x, q1.y, q2.x, q2.y, q3.x, q3.y, q4.x, q4.y, q6.x, q6.y, 0, 0);
                    }
                }
                else
                {
                    // The Hestv end fits La: the bar starts La below the top corner at vertex 1,
                    // on x = Vertici[1,0] + c.
                    point3D q2 = new point3D(Vertici[1, 0] + c, Vertici[1, 1] - c - La);
                    point3D q3 = new point3D(q2.x, Vertici[1, 1] - c);
                    point3D q4 = new point3D(Vertici[6, 0] - c, Vertici[6, 1] - c);
                    if (La - (Hestm - 2 * c) > 0.001)
                    {
                        point3D q5 = new point3D(q4.x, q4.y - (Hestm - 2 * c));//intersezione tra vertice 6 e bordo superiore mensola
                        point3D q6 = new point3D(q5.x - (La - (Hestm - 2 * c)), q5.y);
                        ferro.setGeometria(5, 2, 3, q2.x, q2.y, q3.x, q3.y, q4.x, q4.y, q5.x, q5.y, q6.x, q6.y, 0, 0);
                    }
                    else
                    {
                        point3D q5 = new point3D(q4.x, q4.y - La);
                        ferro.setGeometria(4, 2, 3, q2.x, q2.y, q3.x, q3.y, q4.x, q4.y, q5.x, q5.y);
                    }
                }
            }
            else // la spalletta è inclinata
            {
                point3D q1 = s4.interseca2(s5);
                if (object.Equals(q1, null)) return;
                double yl = Math.Max(Math.Max(Vertici[1, 1], Vertici[2, 1]), Math.Max(Vertici[5, 1], Vertici[6, 1]));
                if ((q1.x - Lfond > 0.001) | (q1.x < 0) | (yl - q1.y > 0.001)) // intersezione dei due segmenti fuori della fondazione
                {
                    if (La - (Hestv - 2 * c) > 0.001)
                    {
                    }
                    else
                    {
                    }
                    if (La - (Hestm - 2 * c) > 0.001)
                    {
                    }
                    else
                    {
                    }
                }
                else if ((q1.x >= 0 & q1.x <= Lfond) & (q1.y > yl))
                {
                    if (La - (Hestv - 2 * c) > 0.001)
                    {
                        if (La - (Hestm - 2 * c) > 0.001)
                        {
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                        if (La - (Hestm - 2 * c) > 0.001)
                        {
                        }
                        else
                        {
                        }
                    }
                }
                else // intersezione dei due segmenti interna alla fondazione
                {
                    if (La - (Hestv - 2 * c) > 0.001)
                    {
                        if (La - (Hestm - 2 * c) > 0.001)
                        {
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                        if (La - (Hestm - 2 * c) > 0.001)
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
        /// Traces the top bar at cover copr, with end legs down the Hestv and Hestm ends. Level top
        /// faces give direct vertex offsets. Otherwise the two top lines (through vertices 1-2 and
        /// 6-5, each lowered by copr) are intersected, and the crossing selects one of three
        /// layouts. Each setGeometria call receives three to eight points.
        /// </summary>
        private void CalcolaGeometriaFerriFondazioneSuperiore(Ferro ferro)
        {
            double m1, m2, q1, q2, Xt, Yt;
            double copr = FCopr / 100;
            double x1 = 0; double y1 = 0; double x2 = 0; double y2 = 0; double x3 = 0; double y3 = 0; double x4 = 0; double y4 = 0;
            double x5 = 0; double y5 = 0; double x6 = 0; double y6 = 0; double x7 = 0; double y7 = 0; double x8 = 0; double y8 = 0;
            double Lt = FLancor * ferro.d / 1000;

            // verifica se la spalletta è perfettamente verticale
            double delX = Hintv - Hestv;
            double delXm = Hintm - Hestm;
            // Within 0.001, both end heights equal the inner heights, so every point is a plain
            // offset from a vertex.
            if (Math.Abs(delX) < 0.001 && Math.Abs(delXm) < 0.001)
            {
                if (Lt - (Hestv - 2 * copr) > 0.001)
                {
                    // Worked example with Vertici[1,1] - Vertici[0,1] = Hestv = 0.5, copr = 0.04
                    // and Lt = 0.64: the end leg from y2 to y3 is 0.42 and x1 sits 0.22 further
                    // in, so leg plus return equal Lt.
                    x1 = Vertici[0, 0] + copr + (Lt - (Hestv - 2 * copr)); y1 = Vertici[0, 1] + copr;
                    x2 = Vertici[0, 0] + copr; y2 = y1;
                    x3 = x2; y3 = Vertici[1, 1] - copr;
                    x4 = Vertici[6, 0] - copr; y4 = Vertici[6, 1] - copr;

                    if (Lt - (Hestm - 2 * copr) > 0.001) //caso in cui la lunghezza di ancoraggio supera la fine
                    {
                        // x5 is the bottom corner Hestm - 2*copr below x4, and x6 carries the
                        // remaining excess toward lower x.
                        x5 = x4; y5 = y4 - (Hestm - 2 * copr);
                        x6 = x5 - (Lt - (Hestm - 2 * copr)); y6 = y5;
                        ferro.setGeometria(6, 3, 4, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                    }
                    else
                    {
                        x5 = x4; y5 = y4 - Lt;
                        ferro.setGeometria(5, 3, 4, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                    }
                }
                else
                {
                    // The Hestv end fits Lt: the bar starts Lt below the top corner at vertex 1.
                    x1 = Vertici[1, 0] + copr; y1 = Vertici[1, 1] - copr - Lt;
                    x2 = x1; y2 = Vertici[1, 1] - copr;
                    x3 = Vertici[6, 0] - copr; y3 = Vertici[6, 1] - copr;

                    if (Lt - (Hestm - 2 * copr) > 0.001) //caso in cui la lunghezza di ancoraggio supera la fine
                    {
                        x4 = x3; y4 = y3 - (Hestm - 2 * copr);
                        x5 = x4 - (Lt - (Hestm - 2 * copr)); y5 = y4;
                        ferro.setGeometria(5, 2, 3, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                    }
                    else
                    {
                        x4 = x3; y4 = y3 - Lt;
                        ferro.setGeometria(4, 2, 3, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                    }
                }

            }
            else
            {
                // mm1 and mmm1 are the slopes of the edges 1-2 and 6-5. qq1 and qqq1 are the
                // intercepts of the lines through vertices 1 and 5 with those slopes, lowered by
                // copr. (Xintr, Yintr) is where the two lowered top lines cross.
                double mm1 = (Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]);
                double mm2 = -1;
                double qq1 = Vertici[1, 1] - mm1 * Vertici[1, 0] - copr;
                double mmm1 = (Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]);
                double mmm2 = -1;
                double qqq1 = Vertici[5, 1] - mmm1 * Vertici[5, 0] - copr;
                double Xintr = 0; double Yintr = 0;
                IntersecaRette(mm1, mm2, qq1, mmm1, mmm2, qqq1, ref Xintr, ref Yintr);
                // YYint is the highest y among vertices 1, 2, 5 and 6. The first branch takes an x
                // outside [0, Lfond] or a y more than 0.001 below YYint. The second takes an x
                // inside and a y above YYint. The remainder, mainly x in [0, Lfond] with y from
                // YYint - 0.001 up to YYint, goes to the last branch.
                double YYint = Math.Max(Math.Max(Vertici[1, 1], Vertici[2, 1]), Math.Max(Vertici[5, 1], Vertici[6, 1]));
                if ((Xintr - Lfond > 0.001) | (Xintr < 0) | (YYint - Yintr > 0.001)) // intersezione dei due segmenti fuori della fondazione
                {
                    // The crossing lies off the slab, so each end gets its own point list and
                    // setGeometria call. With excess, x2 is the bottom corner at x = copr, and x1
                    // runs the excess along (cos FAlfa, -sin FAlfa), following y = copr -
                    // tan(FAlfa)*x.
                    if (Lt - (Hestv - 2 * copr) > 0.001)    //caso test varo 83
                    {
                        m1 = 1; m2 = 0; q1 = 0 - copr; q2 = Math.Tan(FAlfa * Math.PI / 180); Xt = 1; Yt = 0 - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x2, ref y2);
                        x1 = x2 + (Lt - (Hestv - 2 * copr)) * Math.Cos(FAlfa * Math.PI / 180);
                        y1 = y2 - (Lt - (Hestv - 2 * copr)) * Math.Sin(FAlfa * Math.PI / 180);
                        // x3 is on the lowered 1-2 top line at x = copr. x4 is on the same line at
                        // x = x3 + Lv + 3*copr, because q1 = -x3 - (Lv + 3*copr) fixes that
                        // vertical.
                        q2 = (Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]); Xt = -1; Yt = Vertici[1, 1] - q2 * Vertici[1, 0] - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x3, ref y3);
                        m1 = 1; m2 = 0; q1 = -x3 - (Lv + 3 * copr);
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x4, ref y4);
                        ferro.setGeometria(4, 4, 4, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                    }
                    else
                    {
                        // The Hestv end fits Lt. x2 is on the lowered 1-2 line at x = copr, x1 is
                        // Lt straight below it, and x3 lies on the same line at x = x2 + Lv +
                        // 5*copr.
                        m1 = 1; m2 = 0; q1 = 0 - copr; q2 = (Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]); Xt = -1; Yt = Vertici[1, 1] - q2 * Vertici[1, 0] - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x2, ref y2);
                        q2 = 0; Xt = 1; Yt = -y2 + Lt;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x1, ref y1);
                        m1 = 1; m2 = 0; q1 = -x2 - (Lv + 5 * copr); q2 = (Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]); Xt = -1; Yt = Vertici[1, 1] - q2 * Vertici[1, 0] - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x3, ref y3);
                        ferro.setGeometria(3, 2, 3, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                    }
                    if (Lt - (Hestm - 2 * copr) > 0.001) //caso in cui la lunghezza di ancoraggio supera la fine
                    {
                        // Excess at the Hestm end. x2 is the bottom corner at x = Lfond - copr,
                        // and x1 is excess*cos(FAlfa) toward lower x on the bottom line. x3 is on
                        // the lowered 6-5 line at the same x, and x4 is at x = x3 - Lm - 5*copr.
                        m1 = 1; m2 = 0; q1 = -Lfond + copr; q2 = Math.Tan(FAlfa * Math.PI / 180); Xt = 1; Yt = 0 - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x2, ref y2);
                        m1 = 1; m2 = 0; q1 = -x2 + (Lt - (Hestm - 2 * copr)) * Math.Cos(FAlfa * Math.PI / 180);
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x1, ref y1);
                        m1 = 1; m2 = 0; q1 = -Lfond + copr; q2 = (Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]); Xt = -1; Yt = Vertici[5, 1] - q2 * Vertici[5, 0] - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x3, ref y3);
                        m1 = 1; m2 = 0; q1 = -x3 + Lm + 5 * copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x4, ref y4);
                        ferro.setGeometria(4, 3, 4, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                    }
                    else
                    {
                        // The Hestm end fits Lt. x2 is on the 6-5 line at x = Lfond - copr, x1 is
                        // Lt below it, and x3 is at x = x2 - Lm - 5*copr on that line.
                        m1 = 1; m2 = 0; q1 = -Lfond + copr; q2 = (Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]); Xt = -1; Yt = Vertici[5, 1] - q2 * Vertici[5, 0] - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x2, ref y2);
                        q2 = 0; Xt = 1; Yt = -y2 + Lt;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x1, ref y1);
                        m1 = 1; m2 = 0; q1 = -x2 + Lm + 5 * copr; q2 = (Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]); Xt = -1; Yt = Vertici[5, 1] - q2 * Vertici[5, 0] - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x3, ref y3);
                        ferro.setGeometria(3, 2, 3, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                    }
                }
                else if ((Xintr >= 0 & Xintr <= Lfond) & (Yintr > YYint))
                {
                    // The crossing lies above the top vertices, so one bar covers the whole
                    // length. It runs up the Hestv end and along the 1-2 line to x = Vertici[2,0]
                    // (x4). It then moves to the 6-5 line at x = Vertici[5,0] (x5) and continues
                    // to x6 at x = Lfond - copr. Here x1 and x2 give the bottom return as in the
                    // first layout.
                    if (Lt - (Hestv - 2 * copr) > 0.001)    //caso test G18
                    {
                        m1 = 1; m2 = 0; q1 = -Vertici[2, 0]; q2 = (Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]); Xt = -1; Yt = Vertici[1, 1] - q2 * Vertici[1, 0] - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x4, ref y4);
                        m1 = 1; m2 = 0; q1 = -Vertici[5, 0]; q2 = (Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]); Xt = -1; Yt = Vertici[5, 1] - q2 * Vertici[5, 0] - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x5, ref y5);
                        m1 = 1; m2 = 0; q1 = 0 - copr; q2 = Math.Tan(FAlfa * Math.PI / 180); Xt = 1; Yt = 0 - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x2, ref y2);
                        x1 = x2 + (Lt - (Hestv - 2 * copr)) * Math.Cos(FAlfa * Math.PI / 180);
                        y1 = y2 - (Lt - (Hestv - 2 * copr)) * Math.Sin(FAlfa * Math.PI / 180);
                        m1 = 1; m2 = 0; q1 = -copr; q2 = (Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]); Xt = -1; Yt = Vertici[1, 1] - q2 * Vertici[1, 0] - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x3, ref y3);
                        m1 = 1; m2 = 0; q1 = -Lfond + copr; q2 = (Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]); Xt = -1; Yt = Vertici[5, 1] - q2 * Vertici[5, 0] - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x6, ref y6);
                        if (Lt - (Hestm - 2 * copr) > 0.001) //caso in cui la lunghezza di ancoraggio supera la fine
                        {
                            // m1, m2 and q1 still fix x = Lfond - copr, so x7 is the bottom corner
                            // and x8 lies excess*cos(FAlfa) toward lower x, for eight points.
                            q2 = Math.Tan(FAlfa * Math.PI / 180); Xt = 1; Yt = 0 - copr;
                            IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x7, ref y7);
                            m1 = 1; m2 = 0; q1 = -x6 + (Lt - (Hestm - 2 * copr)) * Math.Cos(FAlfa * Math.PI / 180);
                            IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x8, ref y8);
                            ferro.setGeometria(8, 3, 6, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6, x7, y7, x8, y8);
                        }
                        else
                        {
                            // The Hestm end fits Lt: x7 is Lt below x6 on the same vertical, for
                            // seven points.
                            m1 = 1; m2 = 0; q1 = -Lfond + copr; q2 = 0; Xt = 1; Yt = -y6 + Lt;
                            IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x7, ref y7);
                            ferro.setGeometria(7, 3, 6, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6, x7, y7, x8, y8);
                        }
                    }
                    else
                    {
                        // Same route without the bottom return at the Hestv end. x3 and x4 are the
                        // top points at x = Vertici[2,0] and Vertici[5,0], x2 is at x = copr, x1
                        // is Lt below it, and x5 is at x = Lfond - copr.
                        m1 = 1; m2 = 0; q1 = -Vertici[2, 0]; q2 = (Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]); Xt = -1; Yt = Vertici[1, 1] - q2 * Vertici[1, 0] - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x3, ref y3);
                        m1 = 1; m2 = 0; q1 = -Vertici[5, 0]; q2 = (Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]); Xt = -1; Yt = Vertici[5, 1] - q2 * Vertici[5, 0] - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x4, ref y4);
                        m1 = 1; m2 = 0; q1 = 0 - copr; q2 = (Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]); Xt = -1; Yt = Vertici[1, 1] - q2 * Vertici[1, 0] - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x2, ref y2);
                        q2 = 0; Xt = 1; Yt = -y2 + Lt;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x1, ref y1);
                        m1 = 1; m2 = 0; q1 = -Lfond + copr; q2 = (Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]); Xt = -1; Yt = Vertici[5, 1] - q2 * Vertici[5, 0] - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x5, ref y5);
                        if (Lt - (Hestm - 2 * copr) > 0.001) //caso in cui la lunghezza di ancoraggio supera la fine
                        {
                            // x6 is Hestm - 2*copr straight below x5. x7 moves the remaining
                            // excess along (-cos FAlfa, sin FAlfa), back along the bottom slope.
                            x6 = x5; y6 = y5 - (Hestm - 2 * copr);
                            x7 = x6 - (Lt - (Hestm - 2 * copr)) * Math.Cos(FAlfa * Math.PI / 180);
                            y7 = y6 + (Lt - (Hestm - 2 * copr)) * Math.Sin(FAlfa * Math.PI / 180);
                            ferro.setGeometria(7, 2, 5, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6, x7, y7, x8, y8);
                        }
                        else
                        {
                            x6 = x5; y6 = y5 - Lt;
                            ferro.setGeometria(6, 2, 5, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                        }
                    }
                }
                else // intersezione dei due segmenti interna alla fondazione
                {
                    // The crossing sits at about the height of the top vertices. (Xintr, Yintr)
                    // itself becomes the apex x4 between the top points x3 and x5, replacing the
                    // two points at Vertici[2,0] and Vertici[5,0] used in the previous layout.
                    if (Lt - (Hestv - 2 * copr) > 0.001)     //caso test G16
                    {
                        x4 = Xintr; y4 = Yintr;
                        m1 = 1; m2 = 0; q1 = 0 - copr; q2 = Math.Tan(FAlfa * Math.PI / 180); Xt = 1; Yt = 0 - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x2, ref y2);
                        x1 = x2 + (Lt - (Hestv - 2 * copr)) * Math.Cos(FAlfa * Math.PI / 180);
                        y1 = y2 - (Lt - (Hestv - 2 * copr)) * Math.Sin(FAlfa * Math.PI / 180);
                        m1 = 1; m2 = 0; q1 = -copr; q2 = (Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]); Xt = -1; Yt = Vertici[1, 1] - q2 * Vertici[1, 0] - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x3, ref y3);
                        m1 = 1; m2 = 0; q1 = -Lfond + copr; q2 = (Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]); Xt = -1; Yt = Vertici[5, 1] - q2 * Vertici[5, 0] - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x5, ref y5);
                        if (Lt - (Hestm - 2 * copr) > 0.001) //caso in cui la lunghezza di ancoraggio supera la fine
                        {
                            // m1, m2 and q1 still fix x = Lfond - copr, so x6 is the bottom corner
                            // and x7 lies excess*cos(FAlfa) toward lower x.
                            q2 = Math.Tan(FAlfa * Math.PI / 180); Xt = 1; Yt = 0 - copr;
                            IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x6, ref y6);
                            m1 = 1; m2 = 0; q1 = -x6 + (Lt - (Hestm - 2 * copr)) * Math.Cos(FAlfa * Math.PI / 180);
                            IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x7, ref y7);
                            ferro.setGeometria(7, 3, 5, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6, x7, y7, x8, y8);
                        }
                        else
                        {
                            // The Hestm end fits Lt: x6 is Lt below x5.
                            m1 = 1; m2 = 0; q1 = -Lfond + copr; q2 = 0; Xt = 1; Yt = -y5 + Lt;
                            IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x6, ref y6);
                            ferro.setGeometria(6, 3, 5, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                        }
                    }
                    else
                    {
                        // The Hestv end fits Lt: the crossing is the apex x3, x1 is Lt below x2,
                        // and x4 is the top point at x = Lfond - copr.
                        x3 = Xintr; y3 = Yintr;
                        m1 = 1; m2 = 0; q1 = 0 - copr; q2 = (Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]); Xt = -1; Yt = Vertici[1, 1] - q2 * Vertici[1, 0] - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x2, ref y2);
                        q2 = 0; Xt = 1; Yt = -y2 + Lt;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x1, ref y1);
                        m1 = 1; m2 = 0; q1 = -Lfond + copr; q2 = (Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]); Xt = -1; Yt = Vertici[5, 1] - q2 * Vertici[5, 0] - copr;
                        IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x4, ref y4);
                        if (Lt - (Hestm - 2 * copr) > 0.001) //caso in cui la lunghezza di ancoraggio supera la fine
                        {
                            // x5 is Hestm - 2*copr below x4, and x6 returns the remaining excess
                            // along the bottom slope.
                            x5 = x4; y5 = y4 - (Hestm - 2 * copr);
                            x6 = x5 - (Lt - (Hestm - 2 * copr)) * Math.Cos(FAlfa * Math.PI / 180);
                            y6 = y5 + (Lt - (Hestm - 2 * copr)) * Math.Sin(FAlfa * Math.PI / 180);
                            ferro.setGeometria(6, 2, 4, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                        }
                        else
                        {
                            x5 = x4; y5 = y4 - Lt;
                            ferro.setGeometria(5, 2, 4, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Traces a six-point bar that hangs below the Hestm end. It drops from the lowered 6-5 top
        /// line at x = Vertici[6,0] - copr to Hestm + Hsper below vertex 6 (plus copr), crosses
        /// Bsper - 2*copr toward lower x, then climbs back to the top line. Both top legs turn
        /// inward by delX.
        /// </summary>
        private void CalcolaGeometriaFerriSperone(Ferro ferro)
        {
            double m1, m2, q1, q2, Xt, Yt;
            double copr = FCopr / 100;
            double x1 = 0; double y1 = 0; double x2 = 0; double y2 = 0; double x3 = 0; double y3 = 0; double x4 = 0; double y4 = 0;
            double x5 = 0; double y5 = 0; double x6 = 0; double y6 = 0; double x7 = 0; double y7 = 0; double x8 = 0; double y8 = 0;
            // Example: Bsper = 0.5 and copr = 0.04 give delX = 0.195 and a bottom span of 0.42.
            // Then x1 = x2 - 0.195 and x8 = x2 - 0.225, so the two inward legs end 0.03 apart.
            double delX = (Bsper - 2 * copr - 0.03) / 2;
            double delZ = -(FHsper + 1);

            // x2 is on the lowered 6-5 line at x = Vertici[6,0] - copr, and x1 is delX toward
            // lower x on the same line.
            m1 = 1; m2 = 0; q1 = -Vertici[6, 0] + copr; q2 = (Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]); Xt = -1; Yt = Vertici[5, 1] - q2 * Vertici[5, 0] - copr;
            IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x2, ref y2);
            m1 = 1; m2 = 0; q1 = -x2 + delX;
            IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x1, ref y1);
            // x3 is straight below x2 at y = Vertici[6,1] - Hestm - Hsper + copr. x6 lies Bsper -
            // 2*copr toward lower x at that height.
            m1 = 1; m2 = 0; q1 = -x2; q2 = 0; Xt = 1; Yt = -Vertici[6, 1] + Hestm + Hsper - copr;
            IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x3, ref y3);
            m1 = 1; m2 = 0; q1 = -x3 + (Bsper - 2 * copr); q2 = 0; Xt = 1; Yt = -y3;
            IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x6, ref y6);
            // x7 climbs back to the top line above x6, and x8 sits delX toward higher x on it. The
            // points go out as x1, x2, x3, x6, x7, x8.
            m1 = 1; m2 = 0; q1 = -x6; q2 = (Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]); Xt = -1; Yt = Vertici[5, 1] - q2 * Vertici[5, 0] - copr;
            IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x7, ref y7);
            m1 = 1; m2 = 0; q1 = -x7 - delX; q2 = (Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]); Xt = -1; Yt = Vertici[5, 1] - q2 * Vertici[5, 0] - copr;
            IntersecaRette(m1, m2, q1, q2, Xt, Yt, ref x8, ref y8);
            ferro.setGeometria(6, 2, 5, x1, y1, x2, y2, x3, y3, x6, y6, x7, y7, x8, y8);
        }




        public partial class Spinta
        {
            /// <summary>
            /// R weights y when instances are merged in Sum. Sum takes H and V through _H() and
            /// _V() instead of reading these fields directly.
            /// </summary>
            public double R;
            public double H;
            public double V;
            /// <summary>
            /// gammaAH and gammaAV start at 1, and alfa, x and y at 0. A result built by Sum keeps
            /// these defaults for everything except y.
            /// </summary>
            public double gammaAH = 1;
            public double gammaAV = 1;
            public double alfa = 0;
            public double x = 0;
            public double y = 0;
            public Spinta()
            {
            }
            /// <summary>
            /// Fills the fields through set. gammaAH, gammaAV, alfa and x keep their initializer
            /// values unless set changes them.
            /// </summary>
            public Spinta(double R, double H, double V, double y)
            {
                set(R, H, V, y);
            }
            /// <summary>
            /// Copies the eight fields declared here. They are all doubles, so changing the copy
            /// leaves S unchanged.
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
            /// <summary>
            /// Adds the three R values and takes y as the R-weighted mean. H and V are the sums of
            /// each input's _H() and _V(). Example: R = 10 at y = 2, R = 30 at y = 4 and a third R
            /// = 0 give R = 40 and y = (20 + 120) / 40 = 3.5. A zero total R, including equal and
            /// opposite values, sets y = 0 instead of dividing.
            /// </summary>
            public static Spinta Sum(Spinta S1, Spinta S2, Spinta S3)
            {
                Spinta S = new Spinta();
                S.R = S1.R + S2.R + S3.R;
                if (S.R != 0) S.y = (S1.R * S1.y + S2.R * S2.y + S3.R * S3.y) / S.R;
                else S.y = 0;
                S.H = S1._H() + S2._H() + S3._H();
                S.V = S1._V() + S2._V() + S3._V();
                return S;
            }
            /// <summary>
            /// Two-input form of the same rule. For example, R = 10 and R = -10 total 0, so y = 0.
            /// </summary>
            public static Spinta Sum(Spinta S1, Spinta S2)
            {
                Spinta S = new Spinta();
                S.R = S1.R + S2.R;
                if (S.R != 0) S.y = (S1.R * S1.y + S2.R * S2.y) / S.R;
                else S.y = 0;
                S.H = S1._H() + S2._H();
                S.V = S1._V() + S2._V();
                return S;
            }
        }
    }
}
