/*
 * Models a rectangular section whose outline is the four corners (0,0), (Larg,0), (Larg,Alt) and
 * (0,Alt), with one tension steel area Aft and one compression steel area Afc. SLU first stores
 * the actions in SN, Mx and My, then runs up to three root searches over the depth x. After each
 * search it calls fSLU again at the found x, which rebuilds the stresses from getSigmaSLU and the
 * forces from fNu and fMu. SLUProgetto goes the other way and sizes Afc and Aft for a fixed depth.
 * TA, the GetS/GetJ family, getXct/getIct, calcWk and calcM1f compute section properties and
 * stresses with coeff_n and coeff_n1 weighting the steel and the concrete below the axis.
 */
using selbeZa;
using System;
using System.Linq;

namespace selbeZa
{
    public class sezRettCA :sezStructCA
    {
        /// <summary>
        /// Larg is the x extent of the outline, and it is the width factor in every area,
        /// stress-block and inertia formula below; Alt is the y extent.
        /// </summary>
        public double Larg;
        public double Alt;
        /// <summary>
        /// The vertices go round the rectangle starting at the origin; Afc and Aft keep their
        /// defaults until setAfCompressa or setAfTesa is called.
        /// </summary>
        public sezRettCA(string Nome, double Larg, double Alt) : base(Nome)
        {
            this.Larg = Larg;
            this.Alt = Alt;
            Vertici.vertici.Add(new point3D(0, 0, 0));
            Vertici.vertici.Add(new point3D(Larg, 0, 0));
            Vertici.vertici.Add(new point3D(Larg, Alt, 0));
            Vertici.vertici.Add(new point3D(0, Alt, 0));

        }

        public sezRettCA(sezRettCA sez) : base(sez)
        {
            Larg = sez.Larg;
            Alt = sez.Alt;
            Afc = sez.Afc;
            Aft = sez.Aft;
        }

        /// <summary>
        /// Each call stores Af in Afc and appends a bar at mid-width, at y = Alt - copriferro2,
        /// sized by ferroCA.getDeq(Af).
        /// </summary>
        public  override void setAfCompressa(double Af)
        {
            Afc = Af;
            Ferri.Add(new ferroCA(Larg/2,Alt-copriferro2,ferroCA.getDeq(Af)));
        }

        /// <summary>
        /// Same as setAfCompressa, but it sets Aft and puts the bar at y = copriferro.
        /// </summary>
        public  override void setAfTesa(double Af)
        {
            Aft = Af;
            Ferri.Add(new ferroCA(Larg / 2, copriferro, ferroCA.getDeq(Af)));
        }

        public override double GetHTot()
        {
            return Alt;
        }
        public override double GetBmin()
        {
            return Larg;
        }
        public override double GetAreaTot()
        {
            return Alt* Larg;
        }
        public override double GetB()
        {
            return Larg;
        }

        public override double GetAi()
        {
            double h = Geth();
            double n = coeff_n;
            return Larg * (h + copriferro) + n * (Aft + Afc);
        }

        /// <summary>
        /// Fills slot ver-1 of Nu, Mu and dominio for depth x and returns a residual that is zero
        /// when the section matches the stored actions. For ver 1 that means Nu = SN, for ver 2 Mu
        /// = My, and for ver 3 Mu/Nu = My/SN, so the point lies on the ray through (SN, My). For
        /// ver 3 SN must be non-zero, and any other ver returns 0.
        /// </summary>
        public override double fSLU(int ver, double x)
        {
            getSigmaSLU(x, out sigmaa, out sigmaa_primo, out sigmab_primo);
            Nu[ver - 1] = fNu(x, sigmaa, sigmaa_primo, sigmab_primo);
            Mu[ver - 1] = fMu(x, sigmaa, sigmaa_primo, sigmab_primo);
            dominio[ver - 1] = getDominio(x);
            if (ver == 1)
                return Nu[ver - 1] - SN;
            else if (ver == 2)
                return Mu[ver - 1] - My; 
            else if (ver == 3)
                return Mu[ver - 1] - My / SN * Nu[ver - 1];
            else 
                return 0;
        }

        /// <summary>
        /// Every stress starts at its cap (Ra_star, Ra_star, Rb_primo) and is then overridden
        /// according to the band that csi = x/h falls in. The field csi_lim is set here; the csi
        /// &lt; 0 branch uses a local csi_lim compared with |x|. Between 0.2593 and csi_lim nothing
        /// changes, so all three stay at their caps. Example: if csi = 0.2, then sigma_a2 =
        /// 0.01*Ea*(x - copriferro2)/(h - x), and it is then clamped to Ra_star.
        /// </summary>
        public void getSigmaSLU(double x, out double sigma_a1, out double sigma_a2, out double sigmab_primo)
        {
            double eb = 0.01;
            double h = Geth();
            double l = Larg;
            double D = Alt;
            double csi = x / h;
            csi_lim = 0.0035 * Ea / (Ra_star + 0.0035 * Ea);
            sigma_a1 = Ra_star;
            sigma_a2 = Ra_star;
            sigmab_primo = Rb_primo;
            if (csi < 0)
            {
                double csi_lim = (Ra_star*h- eb * Ea * copriferro2)/(eb*Ea-Ra_star);
                if (Math.Abs(x) <= csi_lim)
                    sigma_a2 = eb* Ea* (Math.Abs(x) + copriferro2) / (Math.Abs(x) + h);
                else
                    sigma_a2 = Ra_star;
            }
            else if (csi >= 0 && csi <= 0.1667)
            {
                // This grows from 0 at x = 0; the cap below clamps it to Rb_primo.
                sigmab_primo = 10.0 * Rb_primo / Math.Pow(h - x, 2) * (x * h - 3.5 * x * x);
                sigma_a2 = eb * Ea * (x - copriferro2) / (h - x);
            }
            else if (csi > 0.1667 && csi <= 0.2593)
                sigma_a2 = eb * Ea * (x - copriferro2) / (h - x);
            else if (csi > 0.2593 && csi <= csi_lim)
                ;
            else if (csi > csi_lim && csi <= 1)
                sigma_a1 = 0.0035 * Ea * (h - x) / x;
            else if (csi >1 && csi <= D/h)
                sigma_a1 = 0.0035 * Ea * (x - h) / x;
            else if (csi >D / h)
                sigma_a1 = 0.002 * Ea * (x - h) / (x - 3.0 * D / 7.0);
            // Only upper bounds are applied, so a negative value passes through, for example
            // sigma_a2 when x < copriferro2.
            if (sigma_a1 > Ra_star)
                sigma_a1 = Ra_star;
            if (sigma_a2 > Ra_star)
                sigma_a2 = Ra_star;
            if (sigmab_primo > Rb_primo)
                sigmab_primo = Rb_primo;
        }
        /// <summary>
        /// Resultant axial force at depth x, with compression positive. The concrete term is
        /// 0.8*x*Larg, or 0.625*x*Larg once x &lt;= copriferro2. For csi &lt; 0 only the two steels
        /// act, both negative. Up to csi = 1 the tension steel subtracts. Beyond csi = 1 both
        /// steels add. Past 1.25*D/h the concrete term is the full area Larg*D.
        /// </summary>
        public override double fNu(double x, double sigma_a1, double sigma_a2, double sigmab_primo)
        {
            double l = Larg;
            double nu;
            double h = Geth();
            double D = Alt;
            double csi = x / h;
            double bx = 0.8 * x * l;
            double Ast = Aft;
            double Asc = Afc;
            if (x <= copriferro2)
                bx = 0.625 * x * l;
            if (csi < 0)
                nu = -Ast * sigma_a1 - Asc * sigma_a2;
            else if (csi <= 1)
                nu = bx * sigmab_primo + Asc * sigma_a2 - Ast * sigma_a1;
            else if (csi <= D / h)
                nu = bx * sigmab_primo + Asc * sigma_a2 + Ast * sigma_a1;
            else if (csi <= 1.25 * D / h)
                nu = bx * sigmab_primo + Asc * sigma_a2 + Ast * sigma_a1;
            else 
                nu = l * D * sigmab_primo + Asc * sigma_a2 + Ast * sigma_a1;
            return nu;
        }
        /// <summary>
        /// Moment about mid-height D/2, with each force times its lever arm from D/2. The concrete
        /// block acts at 0.4*x from the top. In the last band (csi &gt; 1.25*D/h) only the steel
        /// terms remain.
        /// </summary>
        public override double fMu(double x, double sigma_a1, double sigma_a2, double sigmab_primo)
        {
            double l = Larg;
            double h = Geth();
            double D = Alt;
            double mu;
            double csi = x / h;
            double bx = 0.8 * x * l;
            double Ast = Aft;
            double Asc = Afc;
            if (csi < 0)
                mu = Ast * sigma_a1 * (h - D / 2) + Asc * sigma_a2 * (copriferro2 - D / 2);
            else if (csi <= 1)
                mu = bx * sigmab_primo * (D / 2 - 0.4 * x) + Asc * sigma_a2 * (D / 2 - copriferro2) + Ast * sigma_a1 * (D / 2 - copriferro);
            else if (csi <= D / h)
                mu = bx * sigmab_primo * (D / 2 - 0.4 * x) + Asc * sigma_a2 * (D / 2 - copriferro2) - Ast * sigma_a1 * (D / 2 - copriferro);
            else if (csi <=1.25*D/h)
                mu = 0.8 * l * sigmab_primo * (0.5 * x * D - 0.4 * x * x) + Asc * sigma_a2 * (D / 2 - copriferro2) - Ast * sigma_a1 * (D / 2 - copriferro);
            else
                mu = Asc * sigma_a2 * (D / 2 - copriferro2) - Ast * sigma_a1 * (D / 2 - copriferro);
            return mu;
        }

        /// <summary>
        /// Axial capacity with Rb_primo reduced by 1.25. SLU uses it to cap Nu for checks 2 and 3
        /// when dominio is 4 or more.
        /// </summary>
        public double getNun()
        {
            double rid_bz = Rb_primo/1.25;
            double Ast = Aft;
            double Asc = Afc;
            double nun = Larg * Alt * rid_bz + (Ast + Asc) * Ra_star;
            return nun;

        }
        /// <summary>
        /// Gives one (N, M) point for depth xco without touching Nu, Mu or the sigma fields; pMx is
        /// always 0.
        /// </summary>
        public void getDomainPoint(double xco, out double pNu, out double pMx, out double pMy)
        {
            pMx = 0;
            double sigma_a1, sigma_a2, sigmab_primo;
            getSigmaSLU(xco, out sigma_a1, out sigma_a2, out sigmab_primo);
            pNu = fNu(xco, sigma_a1, sigma_a2, sigmab_primo);
            pMy = fMu(xco, sigma_a1, sigma_a2, sigmab_primo);

        }

        /// <summary>
        /// Resets the Ks, Nu, Mu and xcl slots and stores the actions, because fSLU reads SN and My
        /// during the searches. Slot k holds check k+1.
        /// </summary>
        public  override void SLU (double N, double Mx, double My)
        {
            double xbmin, xbmax,xb;
            double nun = getNun();
            double Ast = Aft;
            double Asc = Afc;
            SN = N;
            sezStructCA.Mx = Mx;
            sezStructCA.My = My;
            this.ver_coeffmin = 0;
            Ks[2] = Ks[1] = Ks[0] = 0;
            Nu[2] = Nu[1] = Nu[0] = 0;
            Mu[2] = Mu[1] = Mu[0] = 0;
            xcl[0] = 0;
            xcl[1] = 0;
            xcl[2] = 0;

            // Pure axial case, with no search. Nu[0] counts the concrete only when N > 0, and
            // xcl[0] = ±10000 marks the depth.
            if (Mx == 0 && My == 0)
            {
                Nu[0] = (N > 0 ? Larg * Alt * Rb_primo : 0) + (Asc + Ast) * Ra_star;
                if (N > 0)
                {
                    xcl[0] = 10000.0; // cambio di segno
                    sigmab_primo = Rb_primo;
                    sigmaa = Ra_star;
                    sigmaa_primo = Ra_star;
                }
                else
                {
                    xcl[0] = -10000.0; // cambio di segno
                    sigmab_primo = 0;
                    sigmaa = Ra_star;
                    sigmaa_primo = Ra_star;
                }
                Ks[0] = Math.Abs(Nu[0] / N);
            }
            else
            {
                // The search for x is bracketed in [0, 2*Alt].
                xbmin = 0;
                xbmax = Alt * 2;
                AddLog("{Rett: B=" + Larg.ToString() + " H=" + Alt.ToString());
                AddLog("Ra_star=" + Ra_star.ToString() + " Rb_primo=" + Rb_primo.ToString() + " Ea=" + Ea.ToString());
                AddLog("Aft=" + Aft.ToString() + " Afc=" + Afc.ToString());
                AddLog("copr=" + copriferro.ToString() + " copr2=" + copriferro2.ToString());
                if(BisezioneSLU(1, xbmin, xbmax, out xb))
                {
                    fSLU(1,  xb);
                    AddLog("x=" + xb.ToString());
                    // Check 1 keeps N fixed and compares the resisting moment with My.
                    Ks[0] = Math.Abs(Mu[0] / My);
                    AddLog("Mu=" + Mu[0].ToString());
                    xcl[0] = xb;
                }
                AddLog("}");
                // When N is 0, checks 2 and 3 are skipped, which also keeps the ver 3 residual
                // from dividing by SN.
                if (N == 0)
                    goto prova_pressoflessione;
                
                if (BisezioneSLU(2, xbmin, xbmax, out xb))
                {
                   
                    fSLU(2, xb);
                    // Nu[1] is capped at getNun when dominio[1] >= 4.
                    if (dominio[1] >= 4 && Nu[1] > nun)
                        Nu[1] = nun;
                    Ks[1] = Math.Abs(Nu[1] / N);
                    xcl[1] = xb;
                }
                if (BisezioneSLU(3, xbmin, xbmax, out xb))
                {
                    
                    fSLU(3, xb);
                    if (dominio[2] >= 4 && Nu[2] > nun)
                        Nu[2] = nun;
                    // Ratio of the lengths of the resisting and acting vectors. Example: N=100,
                    // My=50, Nu=300, Mu=150 gives sqrt(112500)/sqrt(12500) = 3.
                    Ks[2] = Math.Abs(Math.Sqrt(Nu[2] * Nu[2] + Mu[2] * Mu[2]) / Math.Sqrt(N * N + My * My));
                    xcl[2] = xb;
                }
            prova_pressoflessione:;
            }
            // The stresses come from the last fSLU call that ran, or from the pure-axial branch.
            sigmacmax = sigmac = sigmab_primo;
            sigmaftmax = sigmaf = sigmaa;
            sigmafcmax = sigmaa_primo;
            CalcKsMin();
        }

        /// <summary>
        /// The neutral axis is fixed at xu = 0.25931*h, and Afc (As1) and Aft (As2) are solved from
        /// equilibrium. With N == 0, As1 covers the part of Mz that the concrete block can't take,
        /// and As2 balances the forces. Example: if num1 &lt;= 0, then As2 =
        /// 0.8*xu*Larg*Rb_primo/Ra_star.
        /// </summary>
        public void SLUProgetto(double N, double Mx, double My)
        {
            double B = Larg;
            double H = Alt;
            double h = Geth();
            double xu, delta;
            double Mz = My * sluKs;
            double As1, As2;
            As1 = As2 = 0;
            if (N == 0)
            {
                delta = 0.25931; // eb/(eb+ea) eb=3.5, ea=10
                xu = delta * h;
                sigmaa_primo = Ra_star;
                sigmaa = Ra_star;
                sigmab_primo = Rb_primo;
                double num = sigmaa_primo * (h - 0.8 * xu + copriferro2);
                double num1 = Mz - 0.8 * xu * Larg* sigmab_primo * (h - 0.32 * xu);
                // bilancio momenti sigmaa_primo
                As2 = 0;
                if (num1 > 0)
                    As1 =num1/ num;
                else
                    As1 = 0;
                As2 = (0.8 * xu * Larg * sigmab_primo + As1 * sigmaa_primo) / sigmaa;

            }
            else
            {
                double p1, p2, p3, p4, As1n;
                double e0 = My/N; // eccentricità
                double KsEC = sluKs;
                delta = 0.25931; // eb/(eb+ea) eb=3.5, ea=10
                xu = delta * h;
                p3 = 0.8 * xu * Larg * Rb_primo * (h - 0.4 * xu);
                // p2 is the moment of the scaled N about the tension steel, and p3 is what the
                // concrete block resists about that level.
                p2 = KsEC*N *(e0 + H / 2 - copriferro);
                As2 = (0.8 * xu * Larg * Rb_primo - KsEC * N) / Ra_star;
                if (p3 < p2)
                    As1 = (p2 - p3) / (Ra_star * (h - copriferro2));
                else
                    As1 = 0;
                // This repeats the p2 step with N unscaled to get As1n. If the moment condition p1
                // needs more tension steel, it replaces As2 and As1 switches to As1n.
                p4 = N * (e0 + H / 2 - copriferro);
                if (p3 < p4)
                    As1n = (p4 - p3) / (Ra_star * (h - copriferro2));
                else
                    As1n = 0;
                p1 = (KsEC * My - (0.8 * xu * Larg * Rb_primo + As1n * Ra_star) * (H / 2 - 0.4 * xu) - As1n * Ra_star * (0.4 * xu - copriferro2)) / (Ra_star * (h - H / 2));
                if ( p1 > As2)
                {
                    As2 = p1;
                    As1 = As1n;
                }
            }
            Afc = As1;
            Aft = As2;
        }
        /// <summary>
        /// Working stresses. xc, sa1 and sa2 are reset to 0 (sc is not), so any case other than the
        /// two handled, for example Mx ≠ 0, returns zeros.
        /// </summary>
        public void TA(double N, double Mx, double My)
        {
            xc = sa1 = sa2 = 0;

            if (N == 0 && Mx == 0 && My != 0)
            {
                double ci, hi, x, Ji;
                double b = Larg;
                double h = Geth();
                double a1 = Aft, a2 = Afc; 
                // Without tension steel it returns right away, leaving zeros.
                if (a1 < 0.000001)
                    return;
                ci = coeff_n * (a1 + a2) / b;
                hi = (a1 * h + a2 * copriferro2) / (a1 + a2);
                // This is the positive root of b*x²/2 + n*a2*(x - copriferro2) - n*a1*(h - x) = 0,
                // that is GetSx(x) = 0. Ji then equals GetJx(x).
                x = ci * (-1 + Math.Sqrt(1 + 2 * hi / ci));
                Ji = b * x * x * x / 3 + coeff_n * a1 * (h - x) * (h - x) + coeff_n * a2 * (x - copriferro2) * (x - copriferro2);
                sc = My * x / Ji;
                sa1 = coeff_n * My * (h - x) / Ji;
                // The compression steel takes the negative sign, scaled from sc by its distance to
                // the axis.
                sa2 = -coeff_n * sc * (x - copriferro2) / x;
                xc = x;
            }
            else if (N != 0 && Mx == 0 && My != 0)
            {
                // The N plus My case is handed to the base routines, with fibres at ±Alt/2 from
                // mid-height.
                xc = GetPFlsRXc(My, N);
                sc = GetPFlsRSigmaC(My, N, xc, Alt / 2);
                sa1 = GetPFlsRSigmaF(My, N, xc, Alt / 2);
                sa2 = GetPFlsRSigmaF(My, N, xc, -Alt / 2);
            }
        }
            /// <summary>
            /// Static moment about an axis at depth x, counting only the concrete above x. It is
            /// zero at the neutral axis that GetFlsRXc returns.
            /// </summary>
            public override double GetSx(double x)
        {
            double h = Geth();
            return Larg * x * x/ 2 + coeff_n * Afc * (x  - copriferro2) - coeff_n * Aft * (h - x);
        }

        public override double GetJx(double x)
        {
            double h = Geth();
            double x3 = Larg * x * x * x / 3 + coeff_n * Afc * (x - copriferro2) * (x-copriferro2) + coeff_n * Aft * (h -x) * (h-x) ;
            return x3;
        }
        public override double GetAx(double x)
        {
          return Larg * x;
        }

        /// <summary>
        /// Static moment about the top edge, taking h + copriferro as the full depth and putting
        /// the steels at copriferro2 and h.
        /// </summary>
        public override double GetSsup()
        {
            double h = Geth();
            return Larg * (h + copriferro) * (h + copriferro) / 2 + coeff_n * Afc * copriferro2 + coeff_n * Aft * h;
        }
        /// <summary>
        /// Inertia about depth y, counting the concrete on both sides, so nothing is treated as
        /// cracked.
        /// </summary>
        public override double GetJy(double y)
        {
            double h = Geth();
            return Larg * y * y * y / 3 + Larg * (h + copriferro- y) * (h + copriferro - y) * (h + copriferro - y) / 3 + coeff_n * Afc * (y - copriferro2) * (y - copriferro2) + coeff_n * Aft * (h - y) * (h - y);
        }
        public override double GetYgo()
        {
            return Alt / 2;
        }
        /// <summary>
        /// Inertia of the gross concrete about mid-height; steel is not counted.
        /// </summary>
        public override double GetJgo()
        {
            return Larg*Alt*Alt*Alt/12;
        }

        /// <summary>
        /// The same root as in TA. When Aft + Afc is 0, hi is 0/0 and the result is NaN.
        /// </summary>
        public override double GetFlsRXc()
        {
            double ci = coeff_n * (Aft + Afc) / Larg;
            double hi = (Aft * Geth() + Afc * copriferro2) / (Aft + Afc);
            double x = ci * (-1 + Math.Sqrt(1 + 2  * hi/ ci));
            return x;
        }
        public override double GetTauMax(double T)
        {
            // The lever arm is h - x/3, with x from GetFlsRXc.
            return T / (Larg * (Geth() - (GetFlsRXc() / 3)));
        }

        /// <summary>
        /// With sigma = 0 and B = Larg, the sigma terms cancel, and so does the coeff_n1*B*sigma
        /// part. It returns the '+' root of b2*hi² + b1*hi + b0 = 0. Here the steels sit at
        /// copriferro and Alt - copriferro. If coeff_n1 = 1, b2 is 0 and the division is by zero.
        /// </summary>
        public override double getXct()
        {
            double hi;
            double B = Larg;
            double H = Alt;
            double sigma = 0;

            double b2 = Larg - coeff_n1 * Larg;
            double b1 = (2.0 * (coeff_n1 * Larg * sigma - coeff_n1 * B * sigma + coeff_n * Afc + coeff_n * Aft + coeff_n1 * B * H));
            double b0 = (coeff_n1 * B * sigma * sigma - coeff_n1 * Larg * sigma * sigma - 2.0 * coeff_n * Afc * copriferro - 2.0 * coeff_n * Aft * (Alt - copriferro) - coeff_n1 * B * H * H);
            hi = (-b1 + Math.Pow(Math.Pow(b1, 2) - 4.0 * b2 * b0, 0.5)) / (2 * b2);
            return hi;
        }
        /// <summary>
        /// Recomputes getXct's hi, then sums the concrete above hi at full weight, the concrete
        /// below at coeff_n1 and the n-weighted steel. The (Larg - B) term is zero.
        /// </summary>
        public override double getIct()
        {
            double hi;
            double B = Larg;
            double H = Alt;

            double sigma = 0;

            double b2 = Larg - coeff_n1 * Larg;
            double b1 = (2.0 * (coeff_n1 * Larg * sigma - coeff_n1 * B * sigma + coeff_n * Afc + coeff_n * Aft + coeff_n1 * B * H));
            double b0 = (coeff_n1 * B * sigma * sigma - coeff_n1 * Larg * sigma * sigma - 2.0 * coeff_n * Afc * copriferro - 2.0 * coeff_n * Aft * (Alt - copriferro) - coeff_n1 * B * H * H);
            hi = (-b1 + Math.Pow(Math.Pow(b1, 2) - 4.0 * b2 * b0, 0.5)) / (2 * b2);
            double Ji = Larg * Math.Pow(hi, 3) / 3 + coeff_n1 * B * Math.Pow(H - hi, 3) / 3 + coeff_n1 * (Larg - B) * Math.Pow(sigma - hi, 3) / 3 + coeff_n * Aft * Math.Pow(Alt - copriferro - hi, 2) + coeff_n * Afc * Math.Pow(hi - copriferro, 2);
            return Ji;
        }

        /// <summary>
        /// Lengths are scaled by 10, areas by 100 and inertia by 10000 before use; x stays unscaled
        /// for GetFlsRXc and x1 is its scaled copy. sm is returned by ref, and epsm is returned by
        /// ref after the floor.
        /// </summary>
        public override double calcWk(double fi, double sigmaft, double fctm,ref double sm,ref double epsm)
        {
            sigmaft = Math.Abs(sigmaft);
            fctm = fctm / 1.2; //  rapporto tra fcfm k9NTC e fctm taratura
            double copriferro = sezStructCA.copriferro * 10.0;
            double interferro = sezStructCA.interferro * 10.0;
            double h = GetHTot() * 10.0;
            double b = Larg * 10;
            double Aft = this.Aft * 100;
            double Jx = getIct() * 10000;
            double xc = getXct() * 10;
            double x = GetFlsRXc();

            // This equals calcM1f with the values scaled; sigma3 then applies it to the cracked
            // inertia Jx1.
            double sigma1 = fctm * Jx / (coeff_n1 * (h - xc));
            double Jx1 = GetJx(x) * 10000;
            double x1 = x * 10.0;
            double ep13 = Ea / 10.0;
            double sigma3 = coeff_n * sigma1 / Jx1 * (h - x1 - copriferro); // tensione calcestruzzo a quota sl_ft
            double k1 = 1; // per barre ad aderenza migliorata
            double k2 = 1;
            // When sigmaft is near 0, epsm keeps the caller's value before the floor. Example: if
            // sigma3/sigmaft = 0.5, then epsm = 0.75*sigmaft/ep13. Above a ratio of about 0.775
            // the 0.4 floor takes over.
            if (sigmaft > 0.000001)
                epsm = sigmaft / ep13 * (1 - k1 * k2 * Math.Pow(sigma3 / sigmaft, 2));
            if (epsm < 0.4 * sigmaft / ep13)
                epsm = 0.4 * sigmaft / ep13;
            // The effective height is the smaller of copriferro + 7.5*fi and half the depth below
            // the axis, and it sets the area that ro is taken over.
            double hcef1 = copriferro + 7.5 * fi;
            double hcef2 = (h - x1) / 2;
            double hcef = Math.Min(hcef1, hcef2);
            double AcefTesa = b * hcef;
            double k3 = 0.4;
            double k4 = 0.125;// nel D.M. 14-01-2008 questo parametro viene preso dal prospetto C4.1.IV;
            // il valore 0,125 si riferisce al caso di barre ad aderenza migliorata (fi < = 32 mm).
            double ro = Aft / AcefTesa;
            sm = 2 * (copriferro + interferro / 10.0) + k3 * k4 * fi / ro;

            double wk = 1.7 * epsm * sm;
            return wk;
        }
     
        /// <summary>
        /// sigmactmax times getIct, divided by coeff_n1*(Alt - getXct).
        /// </summary>
        public override double calcM1f(double sigmactmax)
        {
            double M1f=0;
            double hi = getIct();
            double xc = getXct();
            M1f = sigmactmax * hi / (coeff_n1 * (Alt - xc));
            return M1f;
        }
        /// <summary>
        /// Matching is case-sensitive: "B" and "H" are answered here and other names go to the
        /// base. A null name throws on Equals.
        /// </summary>
        public override double getVar(string name)
        {
            if (name.Equals("B"))
                return Larg;
            if (name.Equals("H"))
                return Alt;
            return base.getVar(name);
        }
    }
}
