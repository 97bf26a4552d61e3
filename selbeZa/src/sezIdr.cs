/*
 * Computes hydraulic quantities of a channel or conduit cross-section: wetted area and perimeter,
 * hydraulic radius, uniform-flow and critical discharges and depths, friction slope, specific
 * energy, thrust and flow regime. The base class holds roughness, formula choice and zone count,
 * and returns zero or null for geometry (chi, sigma, getCorda, getHTot, getPoints), which concrete
 * shapes override. Every flow routine is built from those geometry methods, summed over getNZone()
 * zones. Depths for a given discharge come from bisezione, which inverts getQu or getQc between
 * TOLLERANZA and getHTot(). Error conditions go through SetError, which always throws, so code
 * after a SetError call does not run.
 */
using System;

using std = global::System.Math;

namespace selbeZa
{
    public class sezIdr
    {
        /// <summary>
        /// Serves as the lowest depth and the relative stopping width in the bisection searches,
        /// and as the step fraction (0.1% of full height) in getQuMax and getVuMax.
        /// </summary>
        public const double TOLLERANZA = 1e-3;
        /// <summary>
        /// Selects which function bisezione inverts: uniform-flow discharge getQu or critical
        /// discharge getQc.
        /// </summary>
        public enum fnz { GetQu = 0, GetQc = 1 };
        public enum tiposez
        {
            circ = 1,
            ovoid = 2,
            swiss = 3,
            ribas = 4,
            rett = 5,
            trap = 6,
            banc = 7,
            scat = 8,
            gen = 9,
            cunettaT = 10,
            cunettaT2 = 11
        }
        /// <summary>
        /// Passed to SetError; only DivideByZero, Altezza and D get their own exception types, and
        /// every other code ends in a plain Exception.
        /// </summary>
        public enum Err
        {
            None = 0,
            Internal = 1,
            DivideByZero = 2,
            Formula = 3,             // Formula non ammessa per il calcolo
            Scabrezza = 4,           // Coefficiente di scabrezza non corretto
            D = 5,                   // Diametro non corretto
            MaxIteQuMax = 6,         // il ciclo di calcolo della conduttura cosiderandola troppo verso la pressione atmosferica
            Bisezione = 7,           // Errore funzione bisezione
            Altezza = 8,             // Altezza non corretta
            PendFondo = 9,           // Pendenza fondello non corretta
            Scarpa = 10,             // Scarpa non corretta
            TipoScatolare = 11,      // Tipo scatolare non corretto
            Base = 12,               // Base non corretta
            Fondello = 13,           // Dimensioni fondello non corrette
            Banchina = 14,           // Base banchina non corretta
            PendBanchina = 15,       // Pendenza banchina non corretta
            HSavanella = 16,         // Altezza savanella non corretta
            NumPunti = 17,           // Numero punti sezione non corretto
            XPunti = 18,             // Punto da disegnare non corretto
            PassoXPunti = 19,        // Passo asse x sezione non corretto
            PassoYPunti = 20,        // Passo asse y sezione non corretto
            XDecrescente = 21,       // Coordinate asse x della sezione decrescenti
            PuntiCoincidenti = 22,   // Punti coincidenti nella sezione
            MaxAltezzaSezione = 23,  // Altezza sezione non corretta rispetto all'altezza di Fondo sezione
            AltezzaSezione = 24      // Verifica Altezza sezione
        }
        public enum TipoFormulaPL
        {
            GS = 0,
            CW = 1,
            CB = 2,
            CK = 3,
            MS = 4
        }

        public enum TipoFormulaPR
        {
            GS = 0,
            CW = 1,
            MON = 2,
            HW = 3
        }

        /// <summary>
        /// Open-channel uniform-flow formula; getKs, getKm and getQu switch on it.
        /// </summary>
        public TipoFormulaPL formula_pl;
        public TipoFormulaPR formula_pr;
        /// <summary>
        /// Compared with (int)tiposez.gen in getQu and getJ to decide whether the equivalent Ks is
        /// written back into S[0].
        /// </summary>
        public int code;          // tipo sezione
        public int nZone;         // numero zone sezione composta
        public tiposez tipo;       // tipo sezione

        /// <summary>
        /// One roughness per zone, read through getS; with three slots, a zone index above 2 throws
        /// IndexOutOfRangeException unless getS is overridden.
        /// </summary>
        public double[] S = new double[3];              // scabrezza
        public double[] coeff_formula = new double[3];  // coefficienti della formula
        public double Alpha;      // grado di eterogenità alveo (Bazin) compreso tra 0 e 1
        /// <summary>
        /// In the code shown, only getQuMax and getVuMax assign this field, leaving it two steps
        /// below the depth of maximum discharge.
        /// </summary>
        public double h;          // calcolato all'interno di gethu ed usato anche in geth
        public string Name;       // nome del tipo di sezione

        public int subformula_pr;    // Coefficiente a scelta di Bazin per la formula di Bazin di perdita di carico per attrito
        public double scabrezza_pr;  // coefficiente di scabrezza per perdita di carico per attrito

        public sezIdr()
        {
            // Chained assignment: nZone gets the int 1 and Alpha the double 1.0, so a plain
            // section is a single zone.
            Alpha = nZone = 1;
        }

        public sezIdr(string Name, TipoFormulaPL formula_pl, double S1)
        {
            code = 0;
            this.Name = Name;
            tipo = 0;
            this.formula_pl = formula_pl;
            Alpha = nZone = 1;
            // The first and second zones get the same roughness, while S[2] stays 0.
            S[0] = S1;
            S[1] = S1;
        }

        public sezIdr(string Name, TipoFormulaPR formula_pr, double scabrezza_pr)
        {
            code = 0;
            this.Name = Name;
            tipo = 0;
            Alpha = nZone = 1;
            this.formula_pr = formula_pr;
            this.scabrezza_pr = scabrezza_pr;
        }
        public sezIdr(string Name, TipoFormulaPR formula_pr, double coeff_a, double coeff_b, double coeff_c)
        {
            code = 0;
            this.Name = Name;
            tipo = 0;
            Alpha = nZone = 1;
            this.formula_pr = formula_pr;
            coeff_formula[0] = coeff_a;
            coeff_formula[1] = coeff_b;
            coeff_formula[2] = coeff_c;
            // The third coefficient also serves as the friction roughness.
            scabrezza_pr = coeff_c;
        }

        /// <summary>
        /// Maps a full or abbreviated name to TipoFormulaPL by exact, case-sensitive comparison;
        /// any unmatched name falls back to GS, so "Manning" yields GS while "MS" yields MS.
        /// </summary>
        public static TipoFormulaPL getFormulaPL(string Nome)
        {
            if (Nome.Equals("Gauckler-Strickler") || Nome.Equals("GS"))
                return TipoFormulaPL.GS;
            else if (Nome.Equals("Manning-Strickler") || Nome.Equals("MS"))
                return TipoFormulaPL.MS;
            else if (Nome.Equals("Chezy-Bazin") || Nome.Equals("CB"))
                return TipoFormulaPL.CB;
            else if (Nome.Equals("Chezy-Kutter") || Nome.Equals("CK"))
                return TipoFormulaPL.CK;
            else if (Nome.Equals("Colebrook-White") || Nome.Equals("CW"))
                return TipoFormulaPL.CW;
            else
                return TipoFormulaPL.GS;
        }

        /// <summary>
        /// Same lookup for pressure formulas; only the full name "Monomia" selects MON, and
        /// unmatched names, including "HW", give GS.
        /// </summary>
        public static TipoFormulaPR getFormulaPR(string Nome)
        {
            if (Nome.Equals("Gauckler-Strickler") || Nome.Equals("GS"))
                return TipoFormulaPR.GS;
            else if (Nome.Equals("Colebrook-White") || Nome.Equals("CW"))
                return TipoFormulaPR.CW;
            else if (Nome.Equals("Monomia"))
                return TipoFormulaPR.MON;
            else
                return TipoFormulaPR.GS;
        }

        /// <summary>
        /// Linear in Alpha: Alpha 0 gives 1445.3333 and Alpha 1 gives 2167.9999; getC below
        /// computes the same value.
        /// </summary>
        public double GetC()
        {
            return 722.6666 * Alpha + 1445.3333;
        }

        /// <summary>
        /// Never returns: each code becomes a thrown exception, which is why the break statements
        /// after SetError calls are not reached.
        /// </summary>
        public void SetError(Err errno)
        {
            switch (errno)
            {
                case Err.DivideByZero:
                    throw new DivideByZeroException("Sezioni Idrauliche");
                case Err.Altezza:
                    throw new IndexOutOfRangeException("Sezioni Idrauliche: Altezza non corretta");
                case Err.D:
                    throw new IndexOutOfRangeException("Sezioni Idrauliche: Diametro non corretto");
                default:
                    throw new Exception("Sezioni Idrauliche");
            }
        }

        public virtual point2D[] getPoints()
        {
            return null;
        }

        /// <summary>
        /// Returns the two points where the horizontal line at height h crosses the outline from
        /// getPoints; returns null when there is no outline or when the line crosses it any number
        /// of times other than two.
        /// </summary>
        public virtual point2D[] getCordaPoints(double h)
        {
            if (Equals(getPoints(), null))
                return null;

            point3D[] po, ret;

            po = point3D.getList3D(getPoints());

            // The line extends one unit beyond the x of the first and last outline points.
            retta assex = new retta(new point2D(po[0].x - 1, h), new point2D(po[po.Length - 1].x + 1, h), true);
            ret = geometry.intersecaPoly(po, assex);

            if (!Equals(ret, null) && ret.Length == 2)
            {
                return new point2D[] { new point2D(ret[0].x, ret[0].y), new point2D(ret[1].x, ret[1].y) };
            }
            else
                return null;
        }

        public virtual double getHTot()
        {
            return 0;
        }

        public double getC()
        {
            return 722.6666 * Alpha + 1445.3333;
        }

        // restituisce la scabrezza del tamponamento
        public virtual double getKs(double h, int i)
        {
            double ret;
            // Returns a Strickler-type Ks for zone i at depth h. GS uses the stored roughness, and
            // MS inverts Manning's n. CB and CK first build a Chezy coefficient from the zone's
            // hydraulic radius R = sigma/chi, then divide by R^(1/6). Example, CB with S = 0.16
            // and R = 1: 87/1.16 = 75.0, R^(1/6) = 1, so Ks = 75.0.
            switch (formula_pl)
            {
                case (TipoFormulaPL.GS):
                    return getS(i);
                case (TipoFormulaPL.CB):
                    // A zone with zero wet area would give R = 0; this throws through SetError
                    // before any division.
                    if (sigma(h, i) == 0)
                    {
                        SetError(Err.Internal);
                        break;
                    }

                    ret = 87 / (1 + getS(i) / std.Sqrt(sigma(h, i) / chi(h, i)));
                    return ret / std.Pow(sigma(h, i) / chi(h, i), 1.0 / 6);
                case (TipoFormulaPL.CK):
                    if (sigma(h, i) == 0)
                    {
                        SetError(Err.Internal);
                        break;
                    }
                    ret = 100.0 / (1 + getS(i) / std.Sqrt(sigma(h, i) / chi(h, i)));
                    return ret / std.Pow(sigma(h, i) / chi(h, i), 1.0 / 6);
                case (TipoFormulaPL.MS):
                    // Example: n = 0.0125 gives Ks = 80.
                    return (1 / getS(i));
                default:
                    // Any other formula, CW included, throws here.
                    SetError(Err.Formula);
                    break;
            }

            return 0;
        }

        // Funzione utilizzata per definire la scabrezza equivalente per corrente in moto simultaneo sul golenale
        public virtual double getKm(int i)
        {
            // Same conversions as getKs, but always evaluated at the full height getHTot(), giving
            // one fixed coefficient per zone.
            double ret = 0;
            double h = getHTot();
            switch (formula_pl)
            {
                case (TipoFormulaPL.GS):
                    return getS(i);
                case (TipoFormulaPL.CB):
                    if (sigma(h, i) == 0)
                    {
                        SetError(Err.Internal);
                        break;
                    }
                    ret = 87 / (1 + getS(i) / std.Sqrt(sigma(h, i) / chi(h, i)));
                    return ret / std.Pow(sigma(h, i) / chi(h, i), 1.0 / 6);
                case (TipoFormulaPL.CK):
                    if (sigma(h, i) == 0)
                    {
                        SetError(Err.Internal);
                        break;
                    }
                    ret = 100.0 / (1 + getS(i) / Math.Sqrt(sigma(h, i) / chi(h, i)));
                    return ret / std.Pow(sigma(h, i) / chi(h, i), 1.0 / 6);
                case (TipoFormulaPL.MS):
                    return (1 / getS(i));
                default:
                    SetError(Err.Formula);
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Finds x in [x1, x2] where the chosen discharge function equals r, assuming the function
        /// grows with x. A non-negative residual at the midpoint moves the upper bound down, and a
        /// negative one moves the lower bound up. p2 is passed on to getQu only, as the slope.
        /// </summary>
        private double bisezione(fnz f, double r, double p2, double x1, double x2, double eps)
        {
            int Cont = 0;
            double xm;
            double fm = 0;

            // This first evaluation only checks that f is a known selector; its residual is
            // overwritten inside the loop.
            switch (f)
            {
                case (fnz.GetQu):
                    fm = getQu(x1, p2) - r;
                    break;
                case (fnz.GetQc):
                    fm = getQc(x1) - r;
                    break;
                default:
                    SetError(Err.Bisezione);
                    break;
            }

            // Stops when the interval is no wider than 2*eps relative to the lower bound; with x1
            // = 0.001, x2 = 2 and eps = 0.001, the first test compares 1999 with 0.002.
            while (Math.Abs(x2 - x1) / x1 > 2 * eps)
            {
                // More than 1000 halvings throws through SetError.
                if (Cont > 1000)
                    SetError(Err.Bisezione);

                xm = (x1 + x2) / 2;
                switch (f)
                {
                    case (fnz.GetQu):
                        fm = getQu(xm, p2) - r;
                        break;
                    case (fnz.GetQc):
                        fm = getQc(xm) - r;
                        break;
                }
                if (fm >= 0)
                    x2 = xm;
                else
                    x1 = xm;
                Cont++;
            }

            return (x1 + x2) / 2;
        }

        public double geth()
        {
            return h;
        }

        public virtual int getNZone()
        {          // numero zone sezione composta
            return nZone;
        }

        public virtual double chi(double h, int i)
        {    // perimetro zona bagnata
            return 0;
        }

        public virtual double sigma(double h, int i)
        { // area zona bagnata
            return 0;
        }

        public virtual double getCorda(double h)
        {         // corda per battente h
            return 0;
        }

        public virtual int getNumPunti()
        {            // ricava il numero di punti di ogni sezione
            return 0;
        }

        public virtual double getChi(double h)
        {    // ricava la somma dei bagnati della sezione
            double ret = 0;
            int nz = getNZone();
            {
                for (int i = 0; i < nz; i++)
                    ret += chi(h, i);
                return ret;
            }
        }

        public virtual double getSigma(double h)
        {   // ricava l'area della sezione
            double ret = 0;
            {
                for (int i = 0; i < getNZone(); i++)
                    ret += sigma(h, i);
                return ret;
            }
        }

        /// <summary>
        /// Hydraulic radius as area over perimeter; a zero total perimeter throws
        /// DivideByZeroException.
        /// </summary>
        public virtual double getRi(double h)
        {     // ricava il raggio idraulico della sezione
            double ret = getChi(h);
            if (ret != 0)
                return getSigma(h) / ret;
            else
            {
                SetError(Err.DivideByZero);
                return 0;
            }
        }

        // restituisce l'altezza di moto uniforme data la portata e la pendenza
        public virtual double gethu(double Q, double Ipend)
        {
            // Searches depth between TOLLERANZA and full height; if getQu stays below Q
            // everywhere, the lower bound keeps rising and the result converges towards getHTot().
            return bisezione(fnz.GetQu, Q, Ipend, TOLLERANZA, getHTot(), TOLLERANZA);
        }

        public virtual double getQu(double h, double IPend)
        {
            // Circular sections with Colebrook-White bypass the Strickler path: tmp_coeff = 1/4 ·
            // (log10(7.42 R / S[0]))^-2 and V = sqrt(4 g J R / tmp_coeff). Only the first
            // roughness is used, and no viscosity term enters.
            if (tipo == tiposez.circ && formula_pl == TipoFormulaPL.CW)
            /* 
             * sviluppata la formula di Colebrook-White (NO Bazin) in forma esplicita (Swamee), si ottiene la relazione sopracitata:
                V = -2(8gRiJ)^½Log(2.51v/4Ri(8gRiJ)^½ + ks/14.8Ri);
             */
            {
                double R = getRi(h);
                double tmp_coeff = 1.0 / 4 * Math.Pow(Math.Log10(7.42 * R / S[0]), -2);
                double Q = getSigma(h) * Math.Sqrt(4 * IPend * 9.81 * R / tmp_coeff);
                return Q;
            }
            else
            {
                double ret = 0;
                double den1 = 0;
                double sg = 0;
                double sh = 0;
                double R;
                double Ks = 0;
                double tmp_ks = 0;

                // Zones are counted from 1 in the loop but passed as i-1. Each wet zone adds its
                // area, its perimeter, and P_i / Ks_i^1.5 to den1, so the equivalent coefficient
                // is Ks = (P / Σ P_i/Ks_i^1.5)^(2/3).
                for (int i = 1; i <= getNZone(); i++)
                {
                    double fl = sigma(h, i - 1);
                    double ch = chi(h, i - 1);
                    // A zone with no wetted perimeter adds nothing and is skipped, so getKs is
                    // never called on it.
                    if (ch == 0) continue;     // fix 7/1/17 - altrimenti vene un'eccezione in caso di sezione solo golenale

                    sg += fl;
                    sh += ch;

                    Ks = getKs(h, i - 1);
                    // A zero coefficient throws instead of dividing by zero.
                    if (Ks == 0)
                        SetError(Err.Internal);
                    else
                        den1 += ch / Math.Pow(Ks, 3.0 / 2);
                }

                R = sg / sh;                                        // R
                tmp_ks = Math.Pow(sh / den1, 2.0 / 3);              // Ks
                // For generic sections the equivalent Ks is stored in S[0], so later getS(0) calls
                // see it.
                if (code == (int)tiposez.gen)
                    S[0] = tmp_ks;
                double Math_Pow = Math.Pow(R, 2.0 / 3);             // R^2/3
                // Q = A·Ks·R^(2/3)·√J. Example, single zone with A = 1, P = 4, Ks = 70 and J =
                // 0.001: R = 0.25, R^(2/3) = 0.397, so Q ≈ 70·0.397·0.0316 = 0.88.
                ret = sg * tmp_ks * Math_Pow * Math.Sqrt(IPend);          // Q
                return ret;
            }
        }

        /// <summary>
        /// Mean uniform-flow velocity Q/A; a zero area throws.
        /// </summary>
        public virtual double getVu(double h, double IPend)
        {
            double ret = getSigma(h);
            if (ret != 0)
                return getQu(h, IPend) / ret;
            else
            {
                SetError(Err.DivideByZero);
                return 0;
            }
        }

        /// <summary>
        /// Froude number: uniform velocity over the critical velocity sqrt(g A / B) from getVc.
        /// </summary>
        public virtual double getFr(double h, double IPend)
        {
            double num = getVu(h, IPend);
            double den = getVc(h);
            if (den != 0)
                return num / den;
            else
            {
                SetError(Err.DivideByZero);
                return 0;
            }
        }

        /// <summary>
        /// Specific energy: depth plus velocity head Q² / (2 g A²), with g = 9.81.
        /// </summary>
        public virtual double getH(double h, double Q)
        {
            return h + (Q * Q) / (2 * 9.81 * Math.Pow(getSigma(h), 2));
        }

        // calcolo alla Prasuhn della cadente per h e Q dati    18/08/2009
        public virtual double getJ(double h, double Q)
        {
            // Inverse of the Strickler path in getQu, using the same zone loop and equivalent Ks,
            // then J = Q² / (Ks² A² R^(4/3)). With Q = 0.879, A = 1, R = 0.25 and Ks = 70, this
            // returns J ≈ 0.001.
            double fl, flg;
            double sg = 0;
            double den1 = 0;
            double sh = 0;
            double R = 0;
            double ks;
            double temp = 0;
            double num = 0;
            for (int i = 0; i < getNZone(); i++)
            {
                fl = chi(h, i);
                flg = sigma(h, i);
                if (fl == 0) continue; // FIX per sezioni solo golenali

                sg = sg + flg;
                sh = sh + fl;
                ks = getKs(h, i);
                if (ks == 0)
                    SetError(Err.Internal);
                else
                    den1 = den1 + fl / Math.Pow(ks, 1.5);
            }

            R = sg / sh;
            temp = Math.Pow(sh / den1, 2.0 / 3);
            // Same write-back of the equivalent Ks as in getQu.
            if (code == (int)tiposez.gen)
                S[0] = temp;

            num = Q * Q / (temp * temp * sg * sg * Math.Pow(R, 4.0 / 3));         //cadente
            return num;
        }

        public virtual double getJ(double Q)
        {
            return 0;
        }

        // metodo di Prasuhn per skew diritto
        public virtual double getZita(double hu)
        {
            // Depth of the wet area's centroid below the free surface. The area is cut into ten
            // strips of height hu/10, each strip's area is weighted by the height of its middle,
            // and the centroid height sum/area is subtracted from hu. For a rectangle of width b,
            // sum = b·hu²/2 and area = b·hu, so the result is hu/2.
            double sum = 0;
            double ds = hu / 10.0;
            double fl = getSigma(hu);
            double flp;
            double fl1;

            // The 0.0001 margin keeps the tenth strip when repeated additions of ds land slightly
            // above hu.
            for (double h = ds; h <= hu + 0.0001; h = h + ds)
            {
                fl1 = getSigma(h);
                flp = getSigma(h - ds);
                sum = sum + (fl1 - flp) * (h - ds / 2.0);
            }

            return hu - sum / fl;
        }

        // formula della spinta alla Prasuhn
        public virtual double getSpinta(double Q, double h, double z)
        {
            // Momentum function A·z + Q²/(g A), where z is the centroid depth the caller supplies.
            double fl = getSigma(h);
            return fl * z + Q * Q / (9.81 * fl);
        }

        /// <summary>
        /// Critical discharge at depth h: Q = sqrt(g A³ / B), with B the top width from getCorda; a
        /// zero width throws.
        /// </summary>
        public virtual double getQc(double h)
        {
            double corda = getCorda(h);
            double fl = getSigma(h);
            if (corda != 0)
                return Math.Sqrt(9.81 * Math.Pow(fl, 3) / corda);
            else
            {
                SetError(Err.DivideByZero);
                return 0;
            }
        }

        public virtual double getVc(double h)
        {
            double corda = getCorda(h);
            double fl = getSigma(h);
            if (corda != 0)
                return Math.Sqrt(9.81 * fl / corda);
            else
            {
                SetError(Err.DivideByZero);
                return 0;
            }

        }

        public virtual double gethc(double Q)
        {
            // Critical depth, found by inverting getQc between TOLLERANZA and full height; getQc
            // ignores the slope argument, so 0 is passed.
            return bisezione(fnz.GetQc, Q, 0, TOLLERANZA, getHTot(), TOLLERANZA);
        }

        public virtual double getCordaMax()
        {
            return getCorda(getHTot());
        }

        /// <summary>
        /// Walks down from full height in steps of 0.1% of it, keeping the largest getQu seen. It
        /// stops at the first depth whose discharge falls below that maximum, while equal values
        /// keep the walk going. More than 10000 steps throws.
        /// </summary>
        public virtual double getQuMax(double IPend)
        {
            int cont = 0;
            double Qimp_k = 1;
            double Qimp_k1 = 0;

            double lastight = getHTot();
            // Writes the field h that geth returns. After the loop, h sits two steps below the
            // peak: one step past the peak gives the smaller value, and h is decremented once
            // more.
            h = lastight;
            // A section with zero height returns 0 before the loop.
            if (lastight == 0) return 0;

            while (Qimp_k1 <= Qimp_k)
            {
                if (cont > 10000)
                    SetError(Err.MaxIteQuMax);

                Qimp_k = getQu(h, IPend);
                if (Qimp_k > Qimp_k1)
                    Qimp_k1 = Qimp_k;
                h -= TOLLERANZA * lastight;  //0.001
                cont++;
            }
            return Qimp_k1;
        }

        /// <summary>
        /// Same walk as getQuMax; it then divides the peak discharge by the area at h plus two
        /// steps, which is the depth where the peak was found.
        /// </summary>
        public virtual double getVuMax(double IPend)
        {
            int cont = 0;
            double Qimp_k = 1;
            double Qimp_k1 = 0;

            double lastight = getHTot();
            h = lastight;
            if (lastight == 0) return 0;

            while (Qimp_k1 <= Qimp_k)
            {
                if (cont > 10000)
                    SetError(Err.MaxIteQuMax);

                Qimp_k = getQu(h, IPend);
                if (Qimp_k > Qimp_k1)
                    Qimp_k1 = Qimp_k;
                h -= TOLLERANZA * lastight;
                cont++;
            }
            return Qimp_k1 / getSigma(h + 2 * TOLLERANZA * lastight);
        }

        public virtual double getS(int i)
        {
            return S[i];
        }

        // restituisce il tipo di alveo dato Q e pendenza in base al confronto tra la pendenza di fondo alveo e la pendenza critica (V.A.P.C. pag 148 ultimo capoverso)
        public string getTipoAlveo(double Q, double Pendenza)
        {
            // Compares uniform and critical depths for this discharge: uniform above critical is a
            // mild slope and below is a steep one. Only exact equality of the two bisection
            // results gives the critical label.
            double hu = this.gethu(Q, Pendenza);
            double hc = this.gethc(Q);

            if (hu > hc)
                return "ALVEO A DEBOLE PENDENZA";
            else if (hu < hc)
                return "ALVEO A FORTE PENDENZA";
            else
                return "ALVEO A PENDENZA CRITICA";
        }
    }
}
