/*
 * Models a reinforced section whose outline is a full-width band of depth s_ala over a stem of
 * width s_nerv centred at Larg/2. sezTCA replaces the sezRettCA geometry and checks with T-shaped
 * versions, and sezTravettoCA reuses it unchanged. Depth x is measured from the band edge. When x
 * lies within the band, getSigmaSLU, fNu and fMu defer to the base versions. getDomainPoint chains
 * getSigmaSLU, fNu and fMu for one depth. SLU finds depths through BisezioneSLU and fSLU, fills
 * the inherited arrays Ks, Nu, Mu and xcl, and writes static sezStructCA fields, so the last
 * section analysed overwrites those shared values.
 */
using selneNor.core;
using selneNor.util.math;
using System;

namespace selviRen
{
    [Serializable]
    public class sezTCA : sezRettCA
    {
        public double s_ala, s_nerv;

        /// <summary>
        /// Builds the eight-point outline: up one side of the stem, across the band edge, and down
        /// the other side. With Larg = 100, Alt = 50, s_ala = 10 and s_nerv = 20, the stem runs
        /// from x = 40 to x = 60 and the band spans y = 40..50.
        /// </summary>
        public sezTCA(string Nome, double Larg, double Alt, double s_ala, double s_nerv) : base(Nome, Larg, Alt)
        {
            this.s_ala = s_ala;
            this.s_nerv = s_nerv;

            // vertici
            Vertici.vertici.Add(new point3D(Larg / 2 - s_nerv / 2, 0));
            Vertici.vertici.Add(new point3D(Larg / 2 + s_nerv / 2, 0));
            Vertici.vertici.Add(new point3D(Larg / 2 + s_nerv / 2, Alt - s_ala));
            Vertici.vertici.Add(new point3D(Larg, Alt - s_ala));
            Vertici.vertici.Add(new point3D(Larg, Alt));
            Vertici.vertici.Add(new point3D(0, Alt));
            Vertici.vertici.Add(new point3D(0, Alt - s_ala));
            Vertici.vertici.Add(new point3D(Larg / 2 - s_nerv / 2, Alt - s_ala));
        }

        /// <summary>
        /// Copies the two T dimensions after the base copy. Every member using s_ala or s_nerv
        /// depends on them.
        /// </summary>
        public sezTCA(sezTCA sez) : base(sez)
        {
            s_ala = sez.s_ala;
            s_nerv = sez.s_nerv;
        }

        /// <summary>
        /// minima dimensione
        /// </summary>
        /// <returns></returns>
        public override double GetBmin()
        {
            // The stem width is reported as the minimum dimension, so SetBmin changes the stem and
            // not Larg.
            return s_nerv;
        }

        /// <summary>
        /// minima dimensione
        /// </summary>
        public override void SetBmin(double value)
        {
            s_nerv = value;
        }

        /// <summary>
        /// Returns true only when both sums are below 5. Both conditions must hold.
        /// </summary>
        private bool IsSmallEccentricita()
        {
            if ((Xgo + ex) < 5 && (Ygo + ey) < 5)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Stem below the band plus the full band. With the sample dimensions: 20·40 + 10·100 =
        /// 1800.
        /// </summary>
        public override double GetAreaTot()
        {
            // A=s_nerv * (Alt - s_ala) + largezza * s_ala
            return s_nerv * (Alt - s_ala) + s_ala * Larg;
        }

        /// <summary>
        /// Area ridotta
        /// </summary>
        /// <returns></returns>
        public override double GetAi()
        {
            // Af = Ferro teso + Ferro compresso
            // Area_ridotta = A + coeff_n*Af come se fosse calcestruzzo
            return GetAreaTot() + coeff_n * (Aft + Afc);
        }

        /// <summary>
        /// First moment of the homogenised section about an axis at depth x, with compression
        /// positive and Aft at the Geth() depth negative. The concrete terms are the whole band
        /// plus the stem strip from s_ala to x, so the expression matches the section only for x ≥
        /// s_ala. A zero of this function gives the elastic neutral axis.
        /// </summary>
        public override double GetSx(double x)
        {
            double altezzautile = Geth();

            double a =
                Larg * s_ala * (x - s_ala / 2)
                +
                s_nerv / 2 * (x - s_ala) * (x - s_ala)
                +
                coeff_n * Afc * (x - copriferro2)
                -
                coeff_n * Aft * (altezzautile - x);

            return a;
        }

        /// <summary>
        /// Second moment about the axis at depth x: a full-width block of depth x, minus the
        /// overhang part below s_ala, plus both homogenised steels squared by their distance from
        /// x.
        /// </summary>
        public override double GetJx(double x)
        {
            double altezzautile = Geth();

            double a = Larg * x * x * x / 3 - (Larg - s_nerv) * Math.Pow(x - s_ala, 3) / 3
                + coeff_n * Afc * (x - copriferro2) * (x - copriferro2)
                +
                coeff_n * Aft * (altezzautile - x) * (altezzautile - x);

            return a;
        }

        /// <summary>
        /// Compressed concrete area above depth x. Example: x = 5 gives 100·5 = 500, and x = 20
        /// gives 1000 + 20·10 = 1200.
        /// </summary>
        public override double GetAx(double x)
        {
            return x <= s_ala ? Larg * x : Larg * s_ala + s_nerv * (x - s_ala);
        }

        /// <summary>
        /// First moment about the band edge. The stem is taken over the full Alt, and the two
        /// overhangs, each (Larg - s_nerv)/2 wide, are centred at s_ala/2. Steel terms are added at
        /// their depths from that edge.
        /// </summary>
        public override double GetSsup()
        {
            double altezzautile = Geth();
            double a = s_nerv * Alt * Alt / 2
                    +
                    2 * (Larg - s_nerv) / 2 * s_ala * s_ala / 2
                    +
                    coeff_n * Aft * altezzautile
                    +
                    coeff_n * Afc * copriferro2;
            return a;
        }

        /// <summary>
        /// Second moment about an axis at depth y. It uses the same stem-plus-two-overhangs split,
        /// with each part's own inertia shifted by the parallel-axis term.
        /// </summary>
        public override double GetJy(double y)
        {
            double a, b;

            double altezzautile = Geth();

            a = s_nerv * Alt * Alt * Alt / 12
                    +
                    s_nerv * Alt * Math.Pow(Alt / 2 - y, 2);

            b = (Larg - s_nerv) / 2 * s_ala * s_ala * s_ala / 12
                    +
                    (Larg - s_nerv) / 2 * s_ala * Math.Pow(y - s_ala / 2, 2);

            // The factor 2 adds the second overhang, since b holds only one.
            double c = a + 2 * b +
                    coeff_n * Afc * (y - copriferro2) * (y - copriferro2)
                    +
                    coeff_n * Aft * (altezzautile - y) * (altezzautile - y);

            return c;
        }

        /// <summary>
        /// Centroid depth from the band edge of concrete only, treating the section as a
        /// full-height stem plus overhangs of total width b1. Sample: (80·100/2 + 20·2500/2)/(800 +
        /// 1000) = 29000/1800 ≈ 16.11.
        /// </summary>
        public override double GetYgo()
        {
            // figura TCA.xlsx
            double b1 = Larg - s_nerv;
            // h1 holds the stem width here, not a height.
            double h1 = s_nerv;
            double H = Alt;
            double s1 = s_ala;

            double num = b1 * s1 * s1 / 2 + h1 * H * H / 2;
            double den = b1 * s1 + h1 * H;
            return num / den;
        }

        public override double GetJgo()
        {
            double b1 = Larg - s_nerv;
            double h1 = s_nerv;
            double H = Alt;
            double s1 = s_ala;

            double ygo = GetYgo();
            // Integrates y² over each part between its edges relative to ygo. For the overhangs
            // the limits are -ygo and s1 - ygo; for the stem they are -ygo and H - ygo. No steel
            // is included.
            double res = b1 * (ygo * ygo * ygo / 3 - Math.Pow(ygo - s1, 3) / 3) + h1 * (ygo * ygo * ygo / 3 + Math.Pow(H - ygo, 3) / 3);

            return res;
        }

        /// <summary>
        /// Verifica a SLU:nel caso di prima categoria e si parla di asse neutro ordinata x rispetto al lembo superiore.
        /// la risoluzione non è analitica ma bensì bisetione numerica.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="sigma_a1"></param>
        /// <param name="sigma_a2"></param>
        /// <param name="sigmab_primo"></param>
        public void getSigmaSLU(double x, out double sigma_a1, out double sigma_a2, out double sigmab_primo)
        {
            // effe is the neutral-axis depth as a fraction of Geth(). The branch bounds below
            // compare it with fixed ratios, with csi_lim and with H/h.
            double f_yd = Ra_star;
            double h = Geth();
            double b = Larg;
            double H = Alt;
            double effe = x / h;

            // x diventa > della base?
            if (x <= s_ala)
            {
                // The axis lies within the band, so the sezRettCA version supplies all three
                // stresses.
                base.getSigmaSLU(x, out sigma_a1, out sigma_a2, out sigmab_primo);
            }
            else
            {
                // Stored in the inherited field, so it stays visible after the call. With Ea =
                // 200000 and Ra_star = 400: 700/(400 + 700) ≈ 0.636.
                csi_lim = 0.0035d * Ea / (Ra_star + 0.0035d * Ea);

                // Defaults used by any branch that does not override them. The empty 5-6-7 branch
                // keeps all three.
                sigma_a1 = f_yd;
                sigma_a2 = f_yd;
                sigmab_primo = Rb_primo;

                // effe < 0
                if (effe < 0)
                {
                    // calcolo d', copriferro 
                    double xl = (f_yd * h - 0.01d * Ea * copriferro2) / (0.01d * Ea - f_yd);
                    if (Math.Abs(x) <= xl)
                        sigma_a2 = 0.01d * Ea * (Math.Abs(x) + copriferro2) / (Math.Abs(x) + h);
                    else
                        sigma_a2 = f_yd;
                }
                // 4-5
                else if (effe >= 0 && effe <= 0.1667)
                {
                    // Concrete stress grows with x. The clamp further down caps it at Rb_primo.
                    sigmab_primo = 10 * Rb_primo / Math.Pow(h - x, 2) * (x * h - 3.5d * x * x);
                    // Compressed steel stress from a linear strain line through 0.01 at depth h.
                    // With h = 45, x = 6, copriferro2 = 3 and Ea = 200000: 2000·3/39 ≈ 153.8.
                    sigma_a2 = 0.01d * Ea * (x - copriferro2) / (h - x);
                }
                // 5
                else if (effe > 0.1667 && effe <= 0.2593)
                {
                    // xl is the depth above which the compressed steel reaches f_yd. Bars at
                    // copriferro2 ≤ xl take f_yd.
                    double xl = x - f_yd / (0.01d * Ea) * (h - x);
                    if (copriferro2 <= xl)
                        sigma_a2 = f_yd;
                    else
                        sigma_a2 = 0.01d * Ea * (x - copriferro2) / (h - x);
                }
                // 5-6-7
                else if (effe > 0.2593 && effe <= csi_lim)
                {
                }
                // 7-8-9
                else if (effe > csi_lim && effe <= 1)
                {
                    // Tension steel stress from 0.0035·Ea at the top edge, scaled by (h - x)/x.
                    // Deeper axes lower it.
                    sigma_a1 = 0.0035d * Ea * (h - x) / x;
                }
                // 9-10
                else if (effe > 1 && effe <= H / h)
                {
                    // With x beyond h, the lower steel is also compressed, and its stress grows
                    // with (x - h)/x.
                    sigma_a1 = 0.0035d * Ea * (x - h) / x;
                }
                // 10
                else if (effe > H / h)
                {
                    // The 7d literal makes the division floating-point, about 0.4286. Integer 3/7
                    // would be 0 here.
                    sigma_a1 = 0.002d * Ea * (x - h) / (x - 3 / 7d * H);
                }

                // Final clamps keep every branch within the design strengths.
                if (sigma_a1 > f_yd) sigma_a1 = f_yd;
                if (sigma_a2 > f_yd) sigma_a2 = f_yd;
                if (sigmab_primo > Rb_primo) sigmab_primo = Rb_primo;

            }
        }

        /// <summary>
        /// Equilibrio alla traslazione 
        /// </summary>
        /// <param name="x"></param>
        /// <param name="sigma_a1"></param>
        /// <param name="sigma_a2"></param>
        /// <param name="sigmab_primo"></param>
        /// <returns></returns>
        private double fNu(double x, double sigma_a1, double sigma_a2, double sigmab_primo)
        {
            // Axial resistance for axis depth x. The x ≤ s_ala test returns before any local value
            // is used.
            double b = Larg;
            double h;

            h = Geth();
            double H = Alt;
            double s_ala = this.s_ala;
            double s_nerv = this.s_nerv;
            double b1 = b - s_nerv;
            double effe = x / h;
            double psi1 = 0;
            // Concrete area in compression: a stem block of depth 0.8x plus the full overhangs.
            // With s_nerv = 20, x = 20, b1 = 80 and s_ala = 10: 320 + 800 = 1120.
            double irriggidimento_ala = 0.8d * s_nerv * x + b1 * s_ala;

            if (x <= s_ala)
                return base.fNu(x, sigma_a1, sigma_a2, sigmab_primo);

            // Below h the tension steel subtracts. Between h and 5/4·H/h both steels add, through
            // two branches with the same expression. Beyond that the whole concrete area is
            // compressed.
            if (effe < 0)
                psi1 = -Aft * sigma_a1 - Afc * sigma_a2;
            else if (effe <= 1)
                psi1 = irriggidimento_ala * sigmab_primo +
                Afc * sigma_a2 - Aft * sigma_a1;
            else if (effe <= H / h)
                psi1 = irriggidimento_ala * sigmab_primo +
                Afc * sigma_a2 + Aft * sigma_a1;
            else if (effe <= (5d / 4) * H / h)
                psi1 = irriggidimento_ala * sigmab_primo +
                Afc * sigma_a2 + Aft * sigma_a1;
            else
                psi1 = (s_nerv * H + b1 * s_ala) * sigmab_primo
                + Afc * sigma_a2 + Aft * sigma_a1;
            return psi1;
        }

        /// <summary>
        /// Moment resistance for axis depth x. Concrete and compressed-steel forces are first taken
        /// about depth h as psi2.
        /// </summary>
        private double fMu(double x, double sigma_a1, double sigma_a2, double sigmab_primo)
        {
            double b = Larg;
            double h = Geth();
            double H = Alt;
            double s_ala = this.s_ala;
            double s_nerv = this.s_nerv;
            double b1 = b - s_nerv;
            double psi1 = 0;
            double effe = x / h;
            double psi2 = 0;

            // When the branches run, only the effe < 0 branch writes psi1 directly, with steel
            // arms measured from H/2. The others fill psi2.
            if (x <= s_ala)
                return base.fMu(x, sigma_a1, sigma_a2, sigmab_primo);

            if (effe < 0)
                psi1 = Aft * sigma_a1 * (h - H / 2) + Afc * sigma_a2 * (copriferro2 - H / 2);
            else if (effe <= 1)
                psi2 = (0.8d * s_nerv * x * (h - 0.4d * x) + b1 * s_ala * (h - s_ala / 2)) * sigmab_primo
                + Afc * sigma_a2 * (h - copriferro2);
            else if (effe <= H / h)
                psi2 = (0.8d * s_nerv * x * (h - 0.4d * x) + b1 * s_ala * (h - s_ala / 2)) * sigmab_primo
                   + Afc * sigma_a2 * (h - copriferro2);
            else if (effe <= (5d / 4) * H / h)
                psi2 = (b1 * s_ala * (h - s_ala / 2) + 0.8d * s_nerv * x * (h - 0.4d * x)) * sigmab_primo
                + Afc * sigma_a2 * (h - copriferro2);
            else
            {
                // Whole section compressed: the stem acts over its full height H at arm h - H/2.
                psi2 = (b1 * s_ala * (h - s_ala / 2) +
                s_nerv * H * (h - H / 2)) * sigmab_primo
                + Afc * sigma_a2 * (h - copriferro2);
            }

            if (effe >= 0)
            {
                double Nu = fNu(x, sigma_a1, sigma_a2, sigmab_primo);
                // Recomputes Nu through fNu and moves the moment reference by Nu·(H/2 -
                // copriferro). This replaces psi1 for every effe ≥ 0.
                psi1 = psi2 - Nu * (H / 2 - copriferro);
            }
            return psi1;
        }

        /// <summary>
        /// Da un certo x calcolato ricava i diagrammi 
        /// e punti N,Mx per la rappresentazione nel dominio ultimo
        /// </summary>
        /// <param name="xco"></param>
        /// <param name="pNu"></param>
        /// <param name="pMx"></param>
        /// <param name="pMy"></param>
        public void getDomainPoint(double xco, out double pNu, out double pMx, out double pMy)
        {
            // Stresses must come from getSigmaSLU before fNu and fMu use them, so the three calls
            // run in this order for the same xco.
            double sigma_a1, sigma_a2, sigmab_primo;
            getSigmaSLU(xco, out sigma_a1, out sigma_a2, out sigmab_primo);
            pNu = fNu(xco, sigma_a1, sigma_a2, sigmab_primo);
            pMy = fMu(xco, sigma_a1, sigma_a2, sigmab_primo);
            // The moment is returned as pMy, and pMx is always 0.
            pMx = 0;
        }

        private double getNun()
        {
            // f_yd here is Rb_primo/1.25. The concrete area expression equals GetAreaTot. Sample:
            // 1800·(15/1.25) = 21600, plus the steel term.
            double f_yd = Rb_primo / 1.25d;
            double num = (s_nerv * Alt + (Larg - s_nerv) * s_ala) * f_yd + (Aft + Afc) * Ra_star;
            return num;
        }

        /// <summary>
        /// Runs up to three checks: pure flexure, pure axial, and combined. Each writes its slot in
        /// Ks, Nu, Mu and xcl. A check whose bisection fails leaves its slot at the reset 0.
        /// </summary>
        public override void SLU(double N, double Mx, double My)
        {
            double xlim;
            double Nun = getNun();

            // These fields are reached through the type name, so they are static and shared by
            // every section.
            sezStructCA.SN = N;
            sezStructCA.Mx = Mx;
            sezStructCA.My = My;

            // questa variabile vale 0 se la verifica della sezione è stata fatta con il calcolo esatto
            // se invece la verifica è stata fatta con il calcolo semplificato vale 1. 
            ver_coeffmin = 0;

            // Coefficenti di sicurezza
            Ks[0] = Ks[1] = Ks[2] = 0;
            // Clearing the arrays keeps stale results of a previous SLU call out of skipped cases.
            Nu[0] = Nu[1] = Nu[2] = 0;
            Mu[0] = Mu[1] = Mu[2] = 0;
            xcl[0] = 0; xcl[1] = 0; xcl[2] = 0;

            // caso Mx, My = 0
            if (Mx == 0 && My == 0)
            {
                // Compression (N > 0) adds the full concrete area at Rb_primo. Tension counts
                // steel only.
                Nu[0] = (N > 0 ? GetAreaTot() * Rb_primo : 0) + (Afc + Aft) * Ra_star;
                if (N > 0)
                {
                    // ±10000 marks a neutral axis at infinity on the compressed or tensile side.
                    xcl[0] = 10000;
                    sigmab_primo = Rb_primo;
                    sigmaa = Ra_star;
                    sigmaa_primo = Ra_star;
                }
                else
                {
                    xcl[0] = -10000;
                    sigmab_primo = 0;
                    sigmaa = Ra_star;
                    sigmaa_primo = Ra_star;
                }

                // With N also 0, the double division gives infinity, or NaN when there is no
                // steel, rather than throwing.
                Ks[0] = Math.Abs(Nu[0] / N);
            }
            else
            {
                double xs = 0;
                // The bisection searches axis depths from 0 to twice Alt.
                double xg = 2 * Alt;

                // Writes the inputs of the flexural search to the shared sezStruct log, closed by
                // the "}" line.
                sezStruct.AddLog("{SezT: B=" + Larg + " H=" + Alt + " ala=" + s_ala + " nerv=" + s_nerv);
                sezStruct.AddLog("My=" + My);
                sezStruct.AddLog("Ra_star=" + Ra_star + " Rb_primo=" + Rb_primo + " Ea=" + Ea);
                sezStruct.AddLog("Aft=" + Aft + " Afc=" + Afc);
                sezStruct.AddLog("copr=" + copriferro + " copr2=" + copriferro2);

                //caso asse neutro in c.a.
                // flessione semplice per ottenre xc posizione asse neutro c.a.
                if (BisezioneSLU(1, xs, xg, out xlim))
                {
                    sezStruct.AddLog("x=" + xlim);
                    fSLU(1, xlim);
                    sezStruct.AddLog("Mu=" + Mu[0]);
                    // Only My enters the flexural ratio, and Mx is used only in the zero test
                    // above.
                    Ks[0] = Math.Abs(Mu[0] / My);
                    xcl[0] = xlim;
                }
                sezStruct.AddLog("}");

                // With N = 0 only the flexural check runs, so Ks[1] and Ks[2] stay 0.
                if (N != 0)
                {
                    // sforzo normale semplice per ottenere Nu asse neutro a meta o inizio dell'ala superiore
                    if (BisezioneSLU(2, xs, xg, out xlim))
                    {
                        fSLU(2, xlim);
                        // When dominio[1] is 4 or more, Nu is capped at getNun.
                        if (sezStructCA.dominio[1] >= 4 && Nu[1] > Nun)
                            Nu[1] = Nun;
                        Ks[1] = Math.Abs(Nu[1] / N);
                        xcl[1] = xlim;
                    }

                    // sforzo normale e flessione:obiettivo ottenere Nu e xcl asse neutro interno all'ala
                    // si applica il dominio x<2h max 
                    // x/d=coeff*x considero fino a 5d/4 foglio "Coeffecienti di sicurezza.xlsx"
                    if (BisezioneSLU(3, xs, xg, out xlim))
                    {
                        fSLU(3, xlim);
                        if (sezStructCA.dominio[2] >= 4 && Nu[2] > Nun)
                            Nu[2] = Nun;

                        // Ratio of vector lengths in the (N, My) plane. Nu = 300 and Mu = 400
                        // against N = 60 and My = 80 gives 500/100 = 5.
                        Ks[2] = Math.Abs(Math.Sqrt(Nu[2] * Nu[2] + Mu[2] * Mu[2]) / Math.Sqrt(N * N + My * My));
                        xcl[2] = xlim;
                    }
                }
            }

            // In the flexural branch these stress fields are not set here, so they are copied as
            // left in the instance.
            sezStructCA.sigmacmax = sezStructCA.sigmac = sigmab_primo;
            sezStructCA.sigmaftmax = sezStructCA.sigmaf = sigmaa;
            sezStructCA.sigmafcmax = sigmaa_primo;
            // Runs after all Ks slots are filled.
            CalcKsMin();
        }

        public void TA(double N, double Mx, double My)
        {
            // Elastic check only for pure My. Any other load combination leaves sc, sa1, sa2 and
            // xc untouched.
            if (N == 0 && Mx == 0 && My != 0)
            {
                double a, c;
                double larg = Larg;
                double h = Geth();
                double snerv = s_nerv;
                double sala = s_ala;
                // nella normativa francese c'è una b/2 ma è uguale
                double b2 = snerv / 2;
                // Linear coefficient of the quadratic b2·a² + num1·a - num2 = 0. That equation is
                // the zero of the static-moment balance GetSx uses for a ≥ s_ala.
                double num1 = sala * (larg - snerv) + coeff_n * (Aft + Afc);
                // Constant term: the overhang and homogenised steel moments about the band edge.
                double num2 = ((larg - snerv) / 2) * sala * sala + coeff_n * (Aft * h + Afc * copriferro2);

                // x omogeneizzata linea neutra=numeratore / denominatore
                a = (-num1 + Math.Sqrt(num1 * num1 + 4 * b2 * num2)) / (2 * b2);
                // c is the GetJx expression evaluated at a.
                c = larg * a * a * a / 3 - (larg - snerv) * (a - sala) * (a - sala) * (a - sala) / 3 + coeff_n *
                    (Aft * (h - a) * (h - a)
                    + Afc * (a - copriferro2) * (a - copriferro2));

                // Concrete edge stress at distance a from the neutral axis.
                sc = My * a / c;
                sa1 = coeff_n * My / c * (h - a);
                // Sign follows copriferro2 - a, so it is negative when the compressed bars lie
                // above the axis.
                sa2 = coeff_n * My / c * (copriferro2 - a);
                xc = a;
            }
        }

        public override double GetFlsRXc()
        {
            // Ratio of first moment to area for the full-width band plus homogenised steel, both
            // measured from the band edge.
            var s1 = (Larg * s_ala * s_ala / 2 + coeff_n * (Aft * Geth() + Afc * copriferro2));
            var s2 = (Larg * s_ala + coeff_n * (Aft + Afc));
            return s1 / s2;
        }

        /// <summary>
        /// Taglio secondo tipologia di sezione
        /// </summary>
        /// <param name="T"></param>
        /// <returns></returns>
        public override double GetTauMax(double T)
        {
            // Shear over the stem width times the arm Alt - copriferro - xc/3. With T = 1000,
            // s_nerv = 20, Alt = 50, copriferro = 3 and xc = 9: 1000/880 ≈ 1.14.
            return T / (s_nerv * (Alt - copriferro - (GetFlsRXc() / 3)));
        }

        /// <summary>
        /// nome è la variabile da stampare nel word
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public override double getVar(string name)
        {
            // The keys are case-sensitive. "b" yields the stem width rather than Larg, and other
            // keys fall back to the base.
            if (name.Equals("b"))
                return this.s_nerv;
            else if (name.Equals("s"))
                return this.s_ala;
            else
                return base.getVar(name);
        }
    }

    /// <summary>
    /// Adds no members. Every calculation is the sezTCA one.
    /// </summary>
    [Serializable]
    public class sezTravettoCA : sezTCA
    {
        public sezTravettoCA(string Nome, double Larg, double Alt, double s_ala, double s_nerv) : base(Nome, Larg, Alt, s_ala, s_nerv)
        {
        }

        public sezTravettoCA(sezTravettoCA sez) : base(sez)
        {
        }
    }
}
