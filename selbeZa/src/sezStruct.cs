/*
 * Models structural cross-sections and their reinforcing bars. sezStruct holds a name and an
 * outline polygon, and declares area, section moduli and inertias that return zero until a
 * subclass overrides them. The rectangle computes those from B and H, and the profile passes them
 * through to its Profilato. sezStructCA describes a reinforced-concrete section whose geometry
 * methods are zero stubs; on them it builds neutral-axis search, stresses under bending with axial
 * force, strain domains and shear strength. Material constants, several results and dominio are
 * static, so all sezStructCA instances share them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using selbeZa.core;

namespace selbeZa {
    public class ferroCA : point2D {
        public static double psFe = 7850.0;
        public double d = 16.0;
        public ferroCA(double x, double y, double d) {
            this.x = x;
            this.y = y;
            this.d = d;
        }
        /// <summary>
        /// Bar area πd²/4 in the square of d's unit; d = 16 gives 201.06.
        /// </summary>
        public double getAf() { return (Math.PI * d * d) / 4.0; }
        /// <summary>
        /// Diameter of one bar with area Af, the inverse of getAf; 201.06 returns 16.
        /// </summary>
        public static double getDeq(double Af) { return Math.Sqrt(4.0 * Af / Math.PI); }
        /// <summary>
        /// d / 1000 turns millimetres into metres, so d = 16 and L = 1 give π·0.016²/4·1·7850 ≈
        /// 1.58.
        /// </summary>
        public static double getPeso(int d, double L) { return Math.PI * Math.Pow(d / 1000.0, 2.0) / 4.0 * L * psFe; }
        /// <summary>
        /// Total area of n bars of diameter d.
        /// </summary>
        public static double getAf(int n, double d) { return n * Math.PI * d * d / 4.0; }
}
    public class sezStruct {
        public string Nome;
        public Polygon Vertici;
        /// <summary>
        /// Shared by all sections; AddLog drops messages while it is null, so a caller must assign
        /// a list to collect them.
        /// </summary>
        public static List<string> log = null;
        public sezStruct(string Nome) {
            this.Nome = Nome;
            this.Vertici = new Polygon();
        }
        public sezStruct(sezStruct sez) {
            this.Nome = sez.Nome;
            this.Vertici = new Polygon(sez.Vertici.vertici);
        }        
        public virtual double getA() { return 0.0; }
        public virtual double getWy() { return 0.0; }
        public virtual double getWz() { return 0.0; }
        public virtual double getIy() { return 0.0; }
        public virtual double getIz() { return 0.0; }
        public static void AddLog(string msg) {
            if (log != null) log.Add(msg);
        }
        public void addVertice(double x, double y) {
            Vertici.vertici.Add(new point3D(x, y, 0.0));
        }
    }
    public class sezStructRett:sezStruct {
        public double B, H;
        public sezStructRett(string Nome, double B, double H): base(Nome) {
            this.B = B; this.H = H;
            makeVertex();
        }
        /// <summary>
        /// The base copy builds vertices from the source; they are cleared and rebuilt from B and
        /// H, so the outline matches the copied sizes.
        /// </summary>
        public sezStructRett(sezStructRett sez):base(sez) {
            this.B = sez.B; this.H = sez.H;
            this.Vertici.vertici.Clear();
            makeVertex();
        }
        /// <summary>
        /// Rectangle with one corner at the origin, listed counter-clockwise; each call appends
        /// four vertices, so it runs only on an empty or cleared list.
        /// </summary>
        public void makeVertex() {
            this.Vertici.vertici.Add(new point3D(0.0, 0.0, 0.0));
            this.Vertici.vertici.Add(new point3D(B, 0.0, 0.0));
            this.Vertici.vertici.Add(new point3D(B, H, 0.0));
            this.Vertici.vertici.Add(new point3D(0.0, H, 0.0));
        }
        public override double getA() { return B * H; }
        /// <summary>
        /// W = bh²/6 and I = bh³/12 about each axis; B = 30 and H = 50 give A = 1500, Wy = 12500
        /// and Iy = 312500.
        /// </summary>
        public override double getWy() { return B * Math.Pow(H, 2.0) / 6.0; }
        public override double getWz() { return H * Math.Pow(B, 2.0) / 6.0; }
        public override double getIy() { return B * Math.Pow(H, 3.0) / 12.0; }
        public override double getIz() { return H * Math.Pow(B, 3.0) / 12.0; }
        /// <summary>
        /// Peak bending stress My·10⁶ / (Wy·10³); My = 10 and Wy = 12500 give 10⁷ / 1.25·10⁷ = 0.8.
        /// </summary>
        public double getSigmaMax(double My) {
            double me = My * 1000 * 1000;
            double wy = getWy() * 1000;
            return me / wy;
        }
        /// <summary>
        /// Peak shear of a rectangle, 1.5 times the mean, on a width reduced by Kcr. Example: B =
        /// 30, Kcr = 0.67 and H = 50 give A_cm2 = 100500, and T = 10 gives 30000 / 201000 ≈ 0.149.
        /// </summary>
        public double getTauMax(double T, double Kcr) {
            double s = B * Kcr; double A = s * H; double A_cm2 = A * 100;
            double Taglio = T * 1000;
            return 3 * Taglio / (2 * A_cm2);
        }
    }

    public class sezStructProfilato:sezStruct {
        public Profilato profilato;
        public sezStructProfilato(string Nome, Profilato profilato): base(Nome) {
            this.profilato = profilato;
        }
        public sezStructProfilato(sezStructProfilato sez):base(sez) {
            this.profilato = sez.profilato;
        }
        public override double getA() { return profilato.getArea(); }
        public override double getWy() { return profilato.getWy(); }
        public override double getWz() { return profilato.getWz(); }
        public override double getIy() { return profilato.getIy(); }
        public override double getIz() { return profilato.getIz(); }
        public double getSigmaMax(double My) {
            double me = My * 1000 * 1000;
            double wy = getWy() * 1000;
            return me / wy;
        }
        /// <summary>
        /// Same 1.5·T/A peak shear, using the full profile area.
        /// </summary>
        public double getTauMax(double T) {
            double A_cm2 = getA() * 100;
            double Taglio = T * 1000;
            return 3 * Taglio / (2 * A_cm2);
        }
    }
    public class sezStructCA:sezStruct {
        public List<ferroCA> Ferri;
        public Polygon VerticiR;
        /// <summary>
        /// Parameter lists stored by AssegnaMateriali and shared by every instance.
        /// </summary>
        public static csiParameter.ParametersList Cls, Acciaio;
        /// <summary>
        /// Each AssegnaMateriali call restores these values; Ea and Ra_star fix csi_lim, and
        /// coeff_n multiplies the steel stresses below.
        /// </summary>
        public static double Ea = 2.1e+06;
        public static double Ra_star = 3826.0;
        public static double Rb_primo = 110.0;
        public static double sluKs = 1.5;
        public static double coeff_n = 15.0, coeff_n1 = 0.5;
        public static double copriferro = 3.0, copriferro2 = 3.0, interferro = 5.0; // in cm'
        public static double fck = 0.0, fcd = 0.0, fctm = 0.0;
        public static double fyk = 0.0, fyd = 0.0;
        /// <summary>
        /// Three-slot results; CalcKsMin scans Ks, and getFlsAfmin reads Ks[0].
        /// </summary>
        public double[] Mu = new double[3];
        public double[] Nu = new double[3];
        public double[] Ks = new double[3];
        /// <summary>
        /// Static, so domain codes are shared by all instances; GetStrDominio reads them with a
        /// 1-based index.
        /// </summary>
        public static int[] dominio = new int[3];
        public double[] xcl = new double[3];
        public double sigmaa_primo;
        public double sigmaa;
        public double sigmab_primo;
        public double epsa_primo;
        public double epsa;
        public double epsb_primo;
        public static double sigmaf, sigmaftmax, sigmafcmax;
        /// <summary>
        /// Tension and compression steel areas, read by the stress and shear formulas; getFlsAfmin
        /// overwrites Aft.
        /// </summary>
        public double Aft = 0, Afc = 0, Afs = 0;
        public double csi, csi_lim;
        public int ver_coeffmin;
        /// <summary>
        /// Static stress limits and results shared by all sections; GetMResC and GetMResF read
        /// sigmacmax, sigmaftmax and xc from here.
        /// </summary>
        public static double sigmac, sigmacmin, sigmacmax;
        public static double Mx, My;
        public static double Tx, Ty;
        public static double SN;
        public static double sa1, sa2, sc, xc, Mn, ex, ey;
        public static double scartoEq;
        public double Xgo, Ygo;
        public sezStructCA(string Nome): base(Nome) {
            this.Ferri = new List<ferroCA>();
        }

        /// <summary>
        /// Copies only the name, plus a new list holding the same ferroCA objects; the outline,
        /// VerticiR and result arrays start fresh.
        /// </summary>
        public sezStructCA(sezStructCA sez):base(sez.Nome) {
            this.Ferri = sez.Ferri.ToList<ferroCA>();
        }

        /// <summary>
        /// Stores both lists and resets the numeric constants to their defaults, undoing any
        /// earlier change to them.
        /// </summary>
        public static void AssegnaMateriali(csiParameter.ParametersList Cls, csiParameter.ParametersList Acciaio) {
            sezStructCA.Cls = Cls; sezStructCA.Acciaio = Acciaio;
            sezStructCA.Ea = 2.1e+06; sezStructCA.Ra_star = 3826.0;
            sezStructCA.Rb_primo = 110.0; sezStructCA.sluKs = 1.5;
            sezStructCA.coeff_n = 15.0; sezStructCA.coeff_n1 = 0.5;
        }
        /// <summary>
        /// Stores in ver_coeffmin the index of the smallest non-zero Ks, treating zeros as not
        /// computed. Ks = {0, 1.3, 1.1} gives 2; if all three are zero, ver_coeffmin keeps its old
        /// value.
        /// </summary>
        public void CalcKsMin() {
            double KsMin = 1e9;
            for (int d = 0; d <= 2; d++) {
                if (Ks[d] != 0.0 && Ks[d] < KsMin) {
                    ver_coeffmin = d;
                    KsMin = Ks[d];
                }
            }
}
        public void addFerro(double x, double y, int d) {
            Ferri.Add(new ferroCA(x, y, d));
        }

        public virtual void setAfCompressa(double Af) { }
        public virtual void setAfTesa(double Af) { }
        public virtual double GetHTot() { return 0.0; }
        public virtual double Geth() { return GetHTot() - copriferro; } // H utile senza coprif
        public virtual double GetBmin() { return 0.0; }
        public virtual void SetBmin(double value) { }
        public virtual double GetB() { return 0.0; }
        /// <summary>
        /// Label for verification d, counted from 1; codes -1..5 are those getDominio produces, and
        /// -2 or any unlisted code reads ERR.
        /// </summary>
        public string GetStrDominio(int d) {
            switch (dominio[d - 1]) {
                case -2: return "ERR";
                case -1: return "1";
                case 0: return "2a";
                case 1: return "2b";
                case 2: return "3";
                case 3: return "4";
                case 4: return "5";
                case 5: return "6a";
                case 6: return "6b";
                default: return "ERR";
            }
        }

        /// <summary>
        /// With the defaults, 0.0035·2.1e6 = 7350, so the result is 7350 / (3826 + 7350) ≈ 0.658.
        /// </summary>
        public double getCsilim() {
            return 0.0035 * Ea / (Ra_star + 0.0035 * Ea);
        }

        /// <summary>
        /// Classifies depth x by its ratio to Geth(): below 0, up to 0.1667, up to 0.2593, up to
        /// csi_lim, up to 1, up to GetHTot()/Geth(), or beyond. Example: x = 10 and h = 47 give
        /// 0.213, code 1, label 2b. Also stores csi_lim on the instance.
        /// </summary>
        public int getDominio(double x) {
            int dm = -1;

            double h = Geth(); double ht = GetHTot();
            double pro = x / h;
            csi_lim = 0.0035 * Ea / (Ra_star + 0.0035 * Ea);
            // A ratio that meets no condition, such as NaN, keeps the initial -1.
            if (pro < 0.0) dm = -1;
            else if (pro >= 0.0 && pro <= 0.1667) dm = 0;
            else if (pro > 0.1667 && pro <= 0.2593) dm = 1;
            else if (pro > 0.2593 && pro <= csi_lim) dm = 2;
            else if (pro > csi_lim && pro <= 1.0) dm = 3;
            else if (pro > 1.0 && pro <= (ht / h)) dm = 4;
            else if (pro > ht / h) dm = 5;
            return dm;
        }
        public virtual double fNu(double x, double sigma_a1, double sigma_a2, double sigmab_primo) {
            return 0.0;
        }
        public virtual double fMu(double x, double sigma_a1, double sigma_a2, double sigmab_primo) {
            return 0.0;
        }
        public virtual double fSLU(int ver, double x) { return 0.0; }
        /// <summary>
        /// Bisection on fSLU(ver, x): it returns false with x = 0 when both ends have the same
        /// sign. Otherwise it halves for at most 1001 passes, stopping when |f| &lt; 1e-8, when the
        /// sign product is exactly zero, or when the midpoint moves less than 1e-8 percent.
        /// </summary>
        public bool BisezioneSLU(int ver, double xl, double xu, out double x) {
            x = 0; double sxl = fSLU(ver, xl), sxu = fSLU(ver, xu);
            if (sxl * sxu > 0.0) return false;
            double xr = 0.0, xro = (xl + xu) / 2.0; double sxr, s2xrs1x;
            for (int i = 0; i <= 1000; i++) {
                sxr = fSLU(ver, xro);
                if (Math.Abs(sxr) < 1e-8) { xr = xro; break; }
                // sxl is never re-evaluated: xl only moves to points whose sign matches it, so
                // that sign stays valid for the test.
                s2xrs1x = sxl * sxr;
                if (s2xrs1x == 0.0) { break; }
                else if (s2xrs1x < 0.0) xu = xro;
                else if (s2xrs1x > 0.0) xl = xro;
                xr = (xl + xu) / 2;
                double err;
                if (!xr.Equals(0.0))
                    err = Math.Abs((xr - xro) / xr) * 100;
                else
                    err = Math.Abs((xr - xro) / (xr + 1e-3)) * 100;
                if (err < 1e-8) { break; };
                xro = xr;
            }
            x = xro;
            return true;
        }
        public virtual double GetSx(double x) { return 0.0; }
        public virtual double GetJx(double x) { return 0.0; }
        public virtual double GetAx(double x) { return 0.0; }
        public virtual double GetAi() { return 0.0; }
        public virtual double GetSsup() { return 0.0; }
        public virtual double GetJy(double y) { return 0.0; }
        public virtual double GetAreaTot() { return 0.0; }
        public virtual double GetYgo() { return 0.0; }
        public virtual double GetJgo() { return 0.0; }
        /// <summary>
        /// Eccentricity M/N shifted from mid-height (h + copriferro)/2 to depth x, used in the
        /// neutral-axis equation.
        /// </summary>
        private double GetZ(double M, double N, double x) {
            double z;
            double h = Geth();
            z = (M / N) - ((h + copriferro) / 2) + x;
            return z;
        }
        /// <summary>
        /// Neutral-axis depth under M and N, as the root of Jx(x) − Sx(x)·z(x). If the function has
        /// the same sign at the top and bottom of the section, it returns 10000, a depth outside
        /// the section.
        /// </summary>
        public double GetPFlsRXc(double M, double N) {
            double h = Geth();

            double y1, y2, y;
            y = GetJx(0) - GetSx(0) * GetZ(M, N, 0);

            y1 = GetJx((h + copriferro)) - GetSx(h + copriferro) * GetZ(M, N, (h + copriferro));
            // The search stays between 2% and 98% of the full height and narrows by the sign of
            // f(xc1)·f(xc), for up to 201 passes or until the relative change is below 1e-6
            // percent.
            double xc1 = 0.02 * (h + copriferro);
            double xc2 = 0.98 * (h + copriferro);
            if (y * y1 < 0) { //discordi escludo estremi se concordi restituisce coordinata fuori dalla sezione!
                double xc = (xc1 + xc2) / 2;
                for (int i = 0; i <= 200; i++) {
                    y = (GetJx(xc1) - GetSx(xc1) * GetZ(M, N, xc1)) * (GetJx(xc) - GetSx(xc) * GetZ(M, N, xc));
                    if (y == 0) {
                        break;
                    }
                    else if (y < 0) xc2 = xc;
                    else if (y > 0) xc1 = xc;
                    double xcn = (xc1 + xc2) / 2;
                    if (xcn == 0) {
                        break;
                    }
                    y2 = Math.Abs((xcn - xc) / xcn) * 100;
                    if (y2 < 0.000001) {
                        break;
                    }
                    xc = xcn;
                }
                return (xc1 + xc2) / 2;
            }
            else
                return 10000;
        }
        /// <summary>
        /// Concrete stress at depth x. With the neutral axis inside the section, the stress is
        /// linear from zero at xc: N/Sx(xc)·(xc − x). Otherwise, for N &gt; 0, the uncracked
        /// section gives N/Ai plus M/Ji times the distance from its centroid xGi = Ssup/Ai. For N ≤
        /// 0 the result is 0.
        /// </summary>
        public double GetPFlsRSigmaC(double M, double N, double xc, double x) {
            double h = Geth();
            double sigmaainf;
            double xinf = 0, xsup = (h + copriferro);
            double y1 = GetJx(xinf) - GetSx(xinf) * GetZ(M, N, xinf);
            double y2 = GetJx(xsup) - GetSx(xsup) * GetZ(M, N, xsup);
            if (y1 * y2 < 0) {//discordi
                sigmaainf = N / GetSx(xc) * (xc - x);
                return sigmaainf;
            }
            if (N > 0) {
                double Ssupi = GetSsup();
                double Ai = GetAi();
                double xGi = Ssupi / Ai;
                double Ji = GetJy(xGi);
                sigmaainf = (N / Ai) + M / Ji * (Math.Abs(xGi - x));
                return sigmaainf;
            }
            return 0.0;
        }
        public double GetPFlsRSigmaF(double M, double N, double xc, double x) {
            double h = Geth();
            double sigmaasc;
            double xinf = 0, xsup = (h + copriferro);
            double y1 = GetJx(xinf) - GetSx(xinf) * GetZ(M, N, xinf);
            double y2 = GetJx(xsup) - GetSx(xsup) * GetZ(M, N, xsup);
            if (y1 * y2 < 0) {//discordi        
                // (h − xc) + (x − h) reduces to x − xc, so this is coeff_n times the linear law of
                // GetPFlsRSigmaC with the opposite sign.
                sigmaasc = coeff_n * N / GetSx(xc) * ((h - xc) + (x - h));
                return sigmaasc;
            }
            if (N > 0) {
                double Ai = GetAi();
                double Ssupi = GetSsup();
                double xGi = Ssupi / Ai;
                double Ji = GetJy(xGi);
                // Moment about the uncracked centroid: M plus N times the centroid's offset from
                // mid-height.
                double Nst = M + N * (xGi - ((h + copriferro) / 2));
                sigmaasc = -coeff_n * ((N / Ai) + Nst / Ji * (xGi - copriferro2 + (copriferro2 - x)));
                return sigmaasc;
            }
            else {
                // With N ≤ 0 the concrete is ignored. The bottom steel stress comes from moment
                // equilibrium over h − copriferro2, and the top steel stress from axial
                // equilibrium, which is zero when Afc is 0. The stress at x is interpolated
                // linearly between the two bar levels.
                double sigmaftinf = -N * (((h + copriferro) / 2) - copriferro2 - M / N) / (Aft * (h - copriferro2));
                double sigmaftsup;
                if (Afc > 0) sigmaftsup = (-N - Aft * sigmaftinf) / Afc; else sigmaftsup = 0;
                double sigmax = sigmaftsup + (sigmaftinf - sigmaftsup) / (h - copriferro2) * (x - copriferro2);
                return sigmax;
            }
        }
        public double GetNSigmaC(double N) {
            double A = GetAreaTot();
            return N / A;
        }
        public double GetNSigmaF(double N) {
            // Divisor is the steel area scaled by coeff_n; Aft = 10, Afc = 5 and coeff_n = 15 give
            // 225.
            double n = (Aft + Afc) * coeff_n;
            return N / n;
        }
        /// <summary>
        /// Pure bending about the neutral axis from GetFlsRXc(): concrete edge stress M/J·x, or 0
        /// when J is 0. The next two methods give the tension and compression steel stress,
        /// coeff_n·M/J times each bar level's distance from the axis.
        /// </summary>
        public double GetFlsRSigmaC(double M) {
            double xlim = GetFlsRXc();
            double J = GetJx(xlim);
            double x = 0.0;
            if (J != 0) x = M / J * xlim;
            return x;
        }
        public double GetFlsRSigmaFt(double M) {
            double h = Geth();
            double xlim = GetFlsRXc();
            double J = GetJx(xlim);
            double x = 0.0;
            if (J != 0) x = coeff_n * M / J * (h - xlim);
            return x;
        }
        public double GetFlsRSigmaFc(double M) {
            double xlim = GetFlsRXc();
            double J = GetJx(xlim);
            double x = 0.0;
            if (J != 0) x = coeff_n * M / J * (xlim - copriferro2);
            return x;
        }
        /// <summary>
        /// Resisting moments, the inverses of the stress formulas: the moment that brings concrete
        /// to sigmacmax or tension steel to sigmaftmax. J is taken at the static xc, which must
        /// already hold the neutral-axis depth.
        /// </summary>
        public double GetMResC() {
            return sigmacmax * GetJx(xc) / GetFlsRXc();
        }
        public double GetMResF() {
            return sigmaftmax * GetJx(xc) / (coeff_n * (Geth() - GetFlsRXc()));
        }

        public virtual double GetFlsRXc() { return 0.0; }
        public virtual double getXct() { return 0.0; }
        public virtual double getIct() { return 0.0; }
        public virtual double calcWk(double fi, double sf, double sct, ref double sm, ref double epsm) { return 0.0; }
        public virtual double calcM1f(double sigmactmax) { return 0.0; }

        /// <summary>
        /// Partial factors recovered as characteristic over design strength; the helpers below
        /// scale lengths by 10 and the area by 1/100 before the shear formulas.
        /// </summary>
        public double _gammaa() { return fyk / fyd; }
        public double _gammac() { return fck / fcd; }
        public double _d() { return (Geth() * 10.0); }
        public double _bw() { return GetBmin() * 10.0; }
        public double _ai() { return GetAreaTot() / 100.0; }
        public virtual double GetTauMax(double T) { return 0.0; }
        /// <summary>
        /// Shear strength without shear reinforcement. sigmacp = N/area is capped at 0.2·fcd, k = 1
        /// + sqrt(200/d) is capped at 2, and the reinforcement ratio Aft·100/(bw·d) is capped at
        /// 0.02. The result is the larger of the ratio-based value and Vrdmin, which is also
        /// returned. Example: d = 450 gives sqrt(0.444) = 0.667, so k = 1.667.
        /// </summary>
        public virtual double calcTlim(double FN, out double Vrdmin) {
            double sigmacp = FN / _ai();
            if (sigmacp > 0.2 * fcd) sigmacp = 0.2 * fcd;
            double k = 1.0 + Math.Pow(200 / _d(), 0.5); if (k > 2.0) k = 2.0;
            double vmin = 0.035 * Math.Pow(k, 1.5) * Math.Pow(fck, 0.5);
            Vrdmin = (vmin + 0.15 * sigmacp) * (_bw() * _d());
            double rol = Aft * 100 / (_bw() * _d()); if (rol > 0.02) rol = 0.02;
            double Vrdme = (0.18 * k * Math.Pow(100 * rol * fck, 1.0 / 3.0) / _gammac() + 0.15 * sigmacp) * _bw() * _d();
            double Vrd = Vrdme;
            if (Vrd < Vrdmin) Vrd = Vrdmin;
            return Vrd;
        }
        /// <summary>
        /// Shear strength with stirrups at 90° and a 45° strut: cot 90° is about 0 and cot 45° is
        /// 1, so b3 ≈ 1 and b4 = 0.5. Vrsd is the stirrup term and Vrcd the strut term; both are
        /// passed out, and the smaller is returned.
        /// </summary>
        public virtual double calcTlim(double FN, double AfSt, double passoSt, out double Vrsd, out double Vrcd) {
            double a = Math.PI / 2.0, b = Math.PI / 4.0;
            double cota = 1.0 / Math.Tan(a);
            double cotb = 1.0 / Math.Tan(b);
            double sina = Math.Sin(a);
            double b3 = (cota + cotb) * sina;
            double b4 = (cota + cotb) / (1.0 + Math.Pow(cotb, 2.0));

            Vrsd = 0.9 * _d() * (AfSt * 100 / (passoSt * 10)) * fyd * b3;

            double sigmacp = FN / _ai();
            if (sigmacp > 0.2 * fcd) sigmacp = 0.2 * fcd;
            // Because sigmacp is capped at 0.2·fcd above, a positive value gives v = 1 +
            // sigmacp/fcd; for example, 0.1·fcd gives 1.1.
            double v = 1.0;
            if (sigmacp > 0.0 && sigmacp < 0.25 * fcd) v = 1.0 + sigmacp / fcd;
            else if (sigmacp > 0.25 * fcd && sigmacp < 0.5 * fcd) v = 1.25;
            else if (sigmacp > 0.5 * fcd && sigmacp < fcd) v = 2.5 * (1 - sigmacp / fcd);
            double fed = 0.5 * fcd;
            Vrcd = 0.9 * _d() * _bw() * v * fed * b4;
            double Vrd = Math.Min(Vrsd, Vrcd);
            return Vrd;
        }
        public virtual void SLU(double N, double Mx, double My) { }
        public virtual double getVar(string name) { return 0.0; }
        /// <summary>
        /// Smallest tension steel area, in steps of 0.1 starting at 0.1, for which SLU(0, 0, M)
        /// leaves Ks[0] at least 1; returns Afmax if no step qualifies. Aft keeps the last value
        /// tried. The base SLU does nothing, so only a subclass override updates Ks.
        /// </summary>
        public double getFlsAfmin(double M, double Afmax) {
            Aft = 0.1;
            for (; Aft <= Afmax; Aft += 0.1) {
                SLU(0.0, 0.0, M);
                if (Ks[0] >= 1.0) {
                    return Aft;
                }
            }
            return Afmax;
        }
    }
}
