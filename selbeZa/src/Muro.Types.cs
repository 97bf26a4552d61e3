/*
 * Declares the data types nested in Muro that carry inputs and per-combination results. There are
 * enums for bar position, wall type, analysis, verification, action and load shape, and classes
 * for Spinta, soil layers, loads, bars, piles, section results, strips and combinations. Most of
 * the logic is in CombinazioneMuro.CheckInviluppo, which merges one combination into an envelope
 * object. It keeps the lowest kqq, krr and ktt, merges the MensolaRes lists index by index through
 * CheckInviluppoRisultati, and for stabilità_globale keeps the strips of the combination with the
 * lowest eta. StratoTerreno converts degree angles to radians and divides strengths by partial
 * coefficients, and Ferro stores a polyline set by setGeometria, which must run before
 * GetDirectionI or getCoords.
 */
using System;
using System.Collections.Generic;


namespace selbeZa
{
    public partial class Muro
    {

        /// <summary>
        /// Stored in Ferro.pos to tag each bar with the place it belongs to.
        /// </summary>
        public enum PosFerro
        {
            paramentoMonte,
            paramentoValle,
            FondazioneSup,
            FondazioneInf,
            MarciapiedeSup,
            MarciapiedeInf
        }
        public enum TipoMuro
        {
            ca,
            capali,
            gravcls,
            gravpie
        }

        public enum TipoAnalisi
        {
            statica,
            sismica_positiva,
            sismica_negativa
        }

        /// <summary>
        /// IsVerificaStrutturale, IsVerificaFessurazione and IsVerificaTensionale group these
        /// values, and CheckInviluppoRisultati uses those groups to choose which result fields to
        /// merge; SLU_str plus the four fess_ and tens_ values count as structural.
        /// </summary>
        public enum TipoVerifica
        {
            scorrimento,
            ribaltamento,
            portanza,
            stabilità_globale,
            SLU_str,
            fess_QPERM,
            fess_FREQ,
            tens_QPERM,
            tens_RARA
        }
        public enum TipoAzione
        {

            permanente,
            permanente_str,
            variabile



        }

        public enum TipoFormaCarico
        {

            uniforme,
            lineare,
            forza_verticale,
            forza_orizzontale,
            coppia

        }

        /// <summary>
        /// None is the first member and so has value zero, which means a default-initialised Err
        /// reads as None.
        /// </summary>
        private enum Err
        {
            None,
            Internal,
            FileOpen,
            FileCreate,
            OutOfMemory,
            Demo,
            Hterr,
            MaxFalda,
            Sigmacamm,
            MaxCarichiUniformi,
            MaxCarichiLineari,
            MaxCarichiConcentrati,
            LimitsFreeCA,
            LimitsFreeGra,
            Eps,
            Eps_Sisma
        }

        private enum tc
        {
            uniforme,
            lineare,
            nastriforme,
            concentrato
        }

        public partial class Spinta
        {

            /// <summary>
            /// Combines S1 minus S2 so that the moment R times y is kept. For example, S1.R=10,
            /// S1.y=2 and S2.R=4, S2.y=1 give R=6 and y=(20-4)/6≈2.667.
            /// </summary>
            public static Spinta Sub(Spinta S1, Spinta S2)
            {
                Spinta S = new Spinta();
                S.R = S1.R - S2.R;
                // When the two R values cancel, y is set to 0 instead of dividing by zero, which
                // would give NaN or infinity.
                if (S.R != 0)
                    S.y = (S1.R * S1.y - S2.R * S2.y) / S.R;
                else
                    S.y = 0;

                // The differences are taken of the factored values from _H and _V, so the H and V
                // stored in the result already include gammaAH and gammaAV of S1 and S2.
                S.H = S1._H() - S2._H();
                S.V = S1._V() - S2._V();
                return S;
            }

            /// <summary>
            /// Stores the raw values with no factor applied; the factors are applied only when _H
            /// and _V read them.
            /// </summary>
            public void set(double R, double H, double V, double y)
            {
                this.R = R;
                this.H = H;
                this.V = V;
                this.y = y;
            }

            /// <summary>
            /// Scales H on each read, so for example H=10 with gammaAH=1.3 returns 13; H itself is
            /// left unchanged.
            /// </summary>
            public double _H()
            {
                return H * gammaAH;
            }

            public double _V()
            {
                return V * gammaAV;
            }
        }

        /// <summary>
        /// gamma, c, fi and delta are private and are set only by the five-argument constructor;
        /// the parameterless constructor leaves them at zero.
        /// </summary>
        public class StratoTerreno
        {

            public double y;
            public double s;

            double gamma,
                c,
                fi,
                delta;

            /// <summary>
            /// These public values start at zero; within this class only z and ystar are read, and
            /// both are read by _s.
            /// </summary>
            public double ka,
                pt,
                pq,
                pqunif,
                pqlin,
                pqconc,
                pc,
                pw,
                Spit,
                Spiq,
                SpiqUnif,
                SpiqLin,
                SpiqConc,
                Spic,
                Sw,
                z,
                ptpar,
                ks,
                ksw,
                SpitSisma,
                SpiqUnifSisma,
                SpicSisma,
                ystar = 0;

            /// <summary>
            /// The coefficients default to 1, so each R accessor returns the same value as its
            /// plain counterpart until setCoeffParziali changes them.
            /// </summary>
            public double coeff_tanPhi = 1;
            public double coeff_c = 1;
            /// <summary>
            /// coeff_cu is stored but is not read by any method of this class.
            /// </summary>
            public double coeff_cu = 1;
            public double coeff_gamma = 1;


            public StratoTerreno()
            {

            }

            public StratoTerreno(double s, double gamma, double c, double fi, double delta)

            {
                this.s = s;
                this.gamma = gamma;
                this.c = c;
                this.fi = fi;
                this.delta = delta;

            }

            public void setCoeffParziali(double coeff_tanPhi, double coeff_c, double coeff_cu, double coeff_gamma)
            {
                this.coeff_tanPhi = coeff_tanPhi;
                this.coeff_c = coeff_c;
                this.coeff_cu = coeff_cu;
                this.coeff_gamma = coeff_gamma;
            }

            /// <summary>
            /// Converts fi from degrees to radians without applying any partial coefficient.
            /// </summary>
            public double _fi()
            {
                return fi * Math.PI / 180.0;
            }

            /// <summary>
            /// Applies coeff_tanPhi to the tangent, not to the angle. For example, fi=30° with a
            /// coefficient of 1.25 gives tan 0.5774/1.25=0.4619, so the result is about 24.79° in
            /// radians. A coefficient of zero makes the tangent infinite, and the result becomes
            /// π/2.
            /// </summary>
            public double _fiR()
            {
                return Math.Atan(Math.Tan(fi * Math.PI / 180.0) / this.coeff_tanPhi);
            }

            public double _delta()
            {
                return delta * Math.PI / 180.0;
            }

            /// <summary>
            /// Uses the same coeff_tanPhi as _fiR, so friction and wall friction are reduced
            /// together.
            /// </summary>
            public double _deltaR()
            {
                return Math.Atan(Math.Tan(delta * Math.PI / 180.0) / coeff_tanPhi);
            }


            public double _c()
            {
                return c;
            }

            /// <summary>
            /// Divides cohesion by coeff_c; for example c=10 with a coefficient of 1.25 returns 8.
            /// </summary>
            public double _cR()
            {
                return c / coeff_c;
            }


            public double _gamma()
            {
                return gamma;
            }

            /// <summary>
            /// Divides the unit weight by coeff_gamma; a coefficient of 1 returns gamma unchanged.
            /// </summary>
            public double _gammaR()
            {
                return gamma / coeff_gamma;
            }

            /// <summary>
            /// A non-negative z is returned as is, and only a negative z selects s+ystar. Because z
            /// starts at 0, _s returns 0 until z is assigned.
            /// </summary>
            public double _s()
            {
                if (z >= 0)
                    return this.z;
                else
                    return s + ystar;
            }

        }



        /// <summary>
        /// Neither constructor sets R or dist, so they stay 0 until written directly.
        /// </summary>
        public class Carico
        {
            public TipoAzione azione;
            public TipoFormaCarico forma;
            public string condizione;
            public double q, d, est;
            public double R, dist;

            public Carico()
            {

            }
            public Carico(
            TipoAzione azione, TipoFormaCarico forma,
            string condizione,
            double q, double d, double est)
            {

                this.azione = azione;
                this.forma = forma;
                this.condizione = condizione;
                this.q = q;
                this.d = d;
                this.est = est;

            }


        }


        public class Ferro
        {

            public int num;
            public double d;
            public int nv;
            public double[] x, y;
            public int nv1, nv2;
            public double dx, dy;
            public PosFerro pos;
            public string link;
            public double L;

            public Ferro()
            {

            }
            public Ferro(string link, PosFerro pos, int num, double d, double L)
            {
                this.link = link;
                this.pos = pos;
                this.num = num;
                this.d = d;
                this.L = L;
            }

            public void AddVertice(double x, double y)
            {



            }
            /// <summary>
            /// x[0..2] and y[0..2] are always written, so nv must be at least 3, or an
            /// IndexOutOfRangeException is thrown. nv also sizes the arrays: vertices past nv are
            /// dropped, and an nv above four leaves the extra slots at 0.
            /// </summary>
            public void setGeometria(int nv, int nv1, int nv2, double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
            {
                this.nv = nv;
                this.nv1 = nv1;
                this.nv2 = nv2;
                this.x = new double[nv];
                this.y = new double[nv];
                this.x[0] = x1;
                this.y[0] = y1;
                this.x[1] = x2;
                this.y[1] = y2;
                this.x[2] = x3;
                this.y[2] = y3;
                if (nv > 3)
                {
                    this.x[3] = x4;
                    this.y[3] = y4;
                }

            }

            /// <summary>
            /// Same rule as the four-vertex overload, extended to six vertices, each written only
            /// when nv is large enough.
            /// </summary>
            public void setGeometria(int nv, int nv1, int nv2, double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, double x5, double y5, double x6, double y6)
            {
                this.nv = nv;
                this.nv1 = nv1;
                this.nv2 = nv2;
                this.x = new double[nv];
                this.y = new double[nv];
                this.x[0] = x1;
                this.y[0] = y1;
                this.x[1] = x2;
                this.y[1] = y2;
                this.x[2] = x3;
                this.y[2] = y3;
                if (nv > 3)
                {
                    this.x[3] = x4;
                    this.y[3] = y4;
                }
                if (nv > 4)
                {
                    this.x[4] = x5;
                    this.y[4] = y5;
                }
                if (nv > 5)
                {
                    this.x[5] = x6;
                    this.y[5] = y6;
                }

            }

            /// <summary>
            /// Same rule extended to eight vertices; an nv above eight leaves the trailing entries
            /// at zero.
            /// </summary>
            public void setGeometria(int nv, int nv1, int nv2, double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, double x5, double y5, double x6, double y6, double x7, double y7, double x8, double y8)
            {
                this.nv = nv;
                this.nv1 = nv1;
                this.nv2 = nv2;
                this.x = new double[nv];
                this.y = new double[nv];
                this.x[0] = x1;
                this.y[0] = y1;
                this.x[1] = x2;
                this.y[1] = y2;
                this.x[2] = x3;
                this.y[2] = y3;
                if (nv > 3)
                {
                    this.x[3] = x4;
                    this.y[3] = y4;
                }
                if (nv > 4)
                {
                    this.x[4] = x5;
                    this.y[4] = y5;
                }
                if (nv > 5)
                {
                    this.x[5] = x6;
                    this.y[5] = y6;
                }
                if (nv > 6)
                {
                    this.x[6] = x7;
                    this.y[6] = y7;
                }
                if (nv > 7)
                {
                    this.x[7] = x8;
                    this.y[7] = y8;
                }

            }


            public double GetL()
            {
                double L = 0;
                return L;

            }

            public double GetLi(int i)
            {
                double L = 0;
                return L;

            }



            /// <summary>
            /// Returns the slope in degrees of the segment from vertex i-1 to vertex i, so i must
            /// be between 1 and nv-1. For example, (0,0) to (1,1) gives 45. Atan ignores the
            /// quadrant, so (0,0) to (-1,-1) also gives 45, and results fall in the range from -90
            /// to 90.
            /// </summary>
            public double GetDirectionI(int i)
            {

                double c = 0;
                double x1, y1, x2, y2, dxi, dyi;



                x1 = this.x[i - 1];
                y1 = this.y[i - 1];
                x2 = this.x[i];
                y2 = this.y[i];

                dxi = x2 - x1;
                dyi = y2 - y1;

                // A near-vertical segment returns 90 directly, which avoids dividing by a
                // horizontal extent close to zero.
                if (Math.Abs(dxi) < 0.0001) return 90;

                c = Math.Atan(dyi / dxi);
                return c * 180 / Math.PI;
            }


            /// <summary>
            /// Builds one point per vertex, with both coordinates multiplied by 100. Before
            /// setGeometria runs, nv is 0, and an empty array is returned.
            /// </summary>
            public point3D[] getCoords()
            {
                point3D[] r = new point3D[this.nv];
                for (int i = 1; i <= r.Length; i++)
                    r[i - 1] = new point3D(x[i - 1] * 100, y[i - 1] * 100);
                return r;
            }
        }

        public class Palo
        {
            public double x, y, N, Tx, Ty, T;
            public int filay;
            public Palo()
            {
            }

            /// <summary>
            /// Only the coordinates are set; N, Tx, Ty, T and filay keep their zero defaults.
            /// </summary>
            public Palo(double x, double y)
            {
                this.x = x;
                this.y = y;
            }
        }


        public class MensolaRes
        {
            public double z;
            public double B, H;
            public double AfStPar;
            public double SigmaStPar;
            public double Afinf, Afsup, p;
            public double M;
            public double N;
            public double Mslu;
            public double Nslu;
            public double T;
            public double Mu, Nu, xcu, Kpf;
            public double Tu, Kt;
            public double Mtens, Ntens, xc, sigmac, sigmaf, Ktens;
            public double Wk, M1fess, Kfess;
            public double Mmax, Nmax;


            public string combSLUpf;
            public string combSLUt;
            public string combFess;
            public string combTens;


            /// <summary>
            /// wlim starts at 0 and is copied by the copy constructor and by the cracking merge in
            /// CheckInviluppoRisultati.
            /// </summary>
            public double wlim = 0;

            public MensolaRes()
            {
            }

            /// <summary>
            /// Copies every numeric field but leaves the four comb strings null;
            /// CheckInviluppoRisultati fills them with the combination name right after copying.
            /// </summary>
            public MensolaRes(MensolaRes r)
            {
                z = r.z;
                B = r.B;
                H = r.H;
                AfStPar = r.AfStPar;
                SigmaStPar = r.SigmaStPar;
                Afinf = r.Afinf;
                Afsup = r.Afsup;
                p = r.p;
                Mslu = r.Mslu;
                Nslu = r.Nslu;
                T = r.T;
                Mu = r.Mu;
                Nu = r.Nu;
                xcu = r.xcu;
                Kpf = r.Kpf;
                Tu = r.Tu;
                Kt = r.Kt;

                xc = r.xc;
                sigmac = r.sigmac;
                sigmaf = r.sigmaf;
                Ktens = r.Ktens;
                Mtens = r.Mtens;
                Ntens = r.Ntens;


                Wk = r.Wk;
                M1fess = r.M1fess;
                Kfess = r.Kfess;

                Mmax = r.Mmax;
                Nmax = r.Nmax;

                M = r.M;
                N = r.N;


                wlim = r.wlim;
            }
        }




        public class Striscia
        {
            public double x1;
            public double y1;
            public double x2;
            public double y2;
            public double x3;
            public double y3;
            public double x4;
            public double y4;
            public double A;
            public double W;
            public double Wo;
            public double Wp;
            public double alpha;

            public double c;
            public double phi;
            public double gamma;

            public double Num, Den;

            public Striscia()
            {
            }

            /// <summary>
            /// Stores the four corner points only; area, weights, angle, strength values, Num and
            /// Den stay at zero.
            /// </summary>
            public Striscia(
            double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4
            )
            {
                this.x1 = x1;
                this.y1 = y1;
                this.x2 = x2;
                this.y2 = y2;
                this.x3 = x3;
                this.y3 = y3;
                this.x4 = x4;
                this.y4 = y4;



            }



            /// <summary>
            /// Copies all fields, so CheckInviluppo can keep strips in the envelope that do not
            /// share objects with the source combination.
            /// </summary>
            public Striscia(Striscia s)
            {
                x1 = s.x1;
                y1 = s.y1;
                x2 = s.x2;
                y2 = s.y2;
                x3 = s.x3;
                y3 = s.y3;
                x4 = s.x4;
                y4 = s.y4;

                this.A = s.A;
                this.W = s.W;
                this.Wo = s.Wo;
                this.Wp = s.Wp;
                this.alpha = s.alpha;
                this.c = s.c;
                this.phi = s.phi;
                this.gamma = s.gamma;
                this.Num = s.Num;
                this.Den = s.Den;


            }



        }
        public class CombinazioneMuro
        {
            public string Nome;
            public TipoVerifica verifica;
            public TipoAnalisi analisi;


            public csiParameter.ParametersList condizioni;
            public csiParameter.ParametersList opzioniSismiche;





            public double c;
            public double fi, delta;
            public double cFond, FadFond, fiFond, deltaFond;
            public double Fo, Fv, FMo, Gm;
            public double Xb, Yb;
            public double Ppt;
            public double Txb, Tyb;
            public double Ppq;
            public double ka;
            public double Spa, Spaoriz, Spve;
            public double Lstat;
            public double Spiw, Orw, Lanw;
            public double ksisma, Delta, Lan1;
            public double SpintaSismica;
            public double Lsism;
            public double InerziaVM, InerziaVTer;
            public double InerziaHM, InerziaHTer;
            public double Spip, Piph, Pipv, Lap;
            public double Snv, Taglio;












            public double Theta, Ecc;
            public double QQ1, QQ2;

            public double krr;
            public double ktt;
            public double kqq;


            public double AltezzaC;

            /// <summary>
            /// Fixed at 36 entries; CheckInviluppo copies exactly 36 eta values, so these lengths
            /// must stay 36.
            /// </summary>
            public double[] xc = new double[36];
            public double[] yc = new double[36];

            public double[] eta = new double[36];

            //Spinte
            public Spinta SpintaT = new Spinta();
            public Spinta SpintaW = new Spinta();
            public Spinta SpintaS = new Spinta();
            public Spinta SpintaQ = new Spinta();
            public Spinta SpintaC = new Spinta();
            public Spinta SpintaG = new Spinta();
            public Spinta SpintaA = new Spinta();
            public Spinta SpintaP = new Spinta();
            public Spinta SpintaN = new Spinta();








            /// <summary>
            /// Index into eta whose value CheckInviluppo takes as Kstab, so it must lie between 0
            /// and 35.
            /// </summary>
            public int indexCMin;
            public double SumNum;
            public double SumDen;
            public double Kstab;

            public double[] PaloN;
            public double[] PaloT;

            public List<Carico> Carichi;
            public List<MensolaRes> ParamentoResZ;
            public List<MensolaRes> FondazioneMonteResX;
            public List<MensolaRes> FondazioneValleResX;
            public List<MensolaRes> MarciapiedeResX;
            public List<Striscia> Strisce;



            public Carico caricoMuro;

            public MensolaRes paramResZMuro;
            public MensolaRes fondmResXMuro;
            public MensolaRes fondvResXMuro;
            public MensolaRes marcResMuro;
            public Striscia strisciaMuro;
            public double Rd = 0;
            public double Ed = 0;
            public double Param_Kpr_min = 0;
            public double Param_Ktgl_min = 0;

            public double FondM_Kpr_min = 0;
            public double FondM_Ktgl_min = 0;

            public double FondV_Kpr_min = 0;
            public double FondV_Ktgl_min = 0;

            public double CoeffKsisma;

            /// <summary>
            /// Creates empty result lists. CheckInviluppo and CheckInviluppoRisultati read Count on
            /// them, so an envelope object needs this constructor.
            /// </summary>
            public CombinazioneMuro()
            {
                this.Carichi = new List<Carico>();
                this.ParamentoResZ = new List<MensolaRes>();
                this.FondazioneMonteResX = new List<MensolaRes>();
                this.FondazioneValleResX = new List<MensolaRes>();
                this.MarciapiedeResX = new List<MensolaRes>();
                this.Strisce = new List<Striscia>();
            }

            /// <summary>
            /// Copies only kqq, krr, ktt and Kstab; every other field keeps its default, and the
            /// lists are left null.
            /// </summary>
            public CombinazioneMuro(CombinazioneMuro c)
            {

                this.kqq = c.kqq;
                this.krr = c.krr;
                this.ktt = c.ktt;
                this.Kstab = c.Kstab;
            }

            /// <summary>
            /// Zeroes the four values that CheckInviluppo treats as unset, so the next merge takes
            /// the incoming combination's values without comparing.
            /// </summary>
            public void Reset()
            {
                kqq = 0;
                krr = 0;
                ktt = 0;
                Kstab = 0;
            }

            /// <summary>
            /// SLU_str and the four fess_ and tens_ kinds return true; scorrimento, ribaltamento,
            /// portanza and stabilità_globale return false.
            /// </summary>
            public bool IsVerificaStrutturale()
            {
                if (
                (verifica == TipoVerifica.fess_FREQ ||
                verifica == TipoVerifica.fess_QPERM ||
                verifica == TipoVerifica.tens_QPERM ||
                verifica == TipoVerifica.tens_RARA) ||
                verifica == TipoVerifica.SLU_str)
                    return true;
                else
                    return false;
            }

            public bool IsVerificaFessurazione()
            {

                if (verifica == TipoVerifica.fess_FREQ || verifica == TipoVerifica.fess_QPERM)

                    return true;
                else
                    return false;

            }

            public bool IsVerificaTensionale()
            {
                if (verifica == TipoVerifica.tens_QPERM || verifica == TipoVerifica.tens_RARA)
                    return true;
                else
                    return false;
            }

            /// <summary>
            /// Merges combination c into this envelope. A zero here means no value yet, so the
            /// first non-zero value is taken and later ones replace it only when lower. For
            /// example, kqq=0, then 1.8, then 1.5 leaves kqq=1.5, and a later 2.1 does not change
            /// it.
            /// </summary>
            public void CheckInviluppo(CombinazioneMuro c)
            {
                // minimo 

                if (kqq == 0 || c.kqq < kqq)
                {
                    kqq = c.kqq;
                }
                if (krr == 0 || c.krr < krr)
                {
                    krr = c.krr;
                }

                if (ktt == 0 || c.ktt < ktt)
                {
                    ktt = c.ktt;
                }


                // Section results are merged only for structural verifications, so the
                // geotechnical kinds leave the MensolaRes lists untouched.
                if (c.IsVerificaStrutturale())
                {

                    CheckInviluppoRisultati(c, c.ParamentoResZ, this.ParamentoResZ);

                    CheckInviluppoRisultati(c, c.FondazioneMonteResX, this.FondazioneMonteResX);

                    CheckInviluppoRisultati(c, c.FondazioneValleResX, this.FondazioneValleResX);


                    CheckInviluppoRisultati(c, c.MarciapiedeResX, this.MarciapiedeResX);

                }

                // For global stability the envelope keeps the whole state of a single combination:
                // Kstab, indexCMin, the 36 eta values and a deep copy of its strips.
                if (c.verifica == TipoVerifica.stabilità_globale)
                {

                    // The first combination that brings strips is adopted without comparing Kstab,
                    // because the envelope has none yet.
                    if (Strisce.Count == 0 && c.Strisce.Count > 0)
                    {
                        Kstab = c.eta[c.indexCMin];
                        indexCMin = c.indexCMin;
                        for (int i = 1; i <= 36; i++)
                        {
                            eta[i - 1] = c.eta[i - 1];
                        }

                        foreach (Striscia s in c.Strisce)
                            Strisce.Add(new Striscia(s));

                    }

                    else
                        if (Strisce.Count == c.Strisce.Count && Strisce.Count > 0)
                        {


                            // This branch runs only when the strip counts match; a combination
                            // with a different number of strips is ignored once the envelope holds
                            // strips.
                            if (Kstab == 0 || c.eta[c.indexCMin] < Kstab)
                            {

                                Kstab = c.eta[c.indexCMin];

                                indexCMin = c.indexCMin;
                                for (int i = 1; i <= 36; i++)
                                {
                                    eta[i - 1] = c.eta[i - 1];
                                }


                                // Clearing before adding replaces the old strip set instead of
                                // appending to it, which keeps the count equal for later
                                // comparisons.
                                Strisce.Clear();
                                foreach (Striscia s in c.Strisce)
                                    Strisce.Add(new Striscia(s));

                            }


                        }

                }

            }



            /// <summary>
            /// Merges the results in cres, from combination c, into res by position. Entries at the
            /// same index are assumed to describe the same section.
            /// </summary>
            public void CheckInviluppoRisultati(CombinazioneMuro c, List<MensolaRes> cres, List<MensolaRes> res)
            {
                // When res is empty, it is seeded with copies of cres, and every comb field is set
                // to c.Nome. The merge loop below then compares these copies with their own
                // sources.
                if (res.Count == 0 && cres.Count > 0)
                {
                    foreach (MensolaRes mc in cres)
                    {
                        MensolaRes mr = new MensolaRes(mc);
                        mr.combSLUpf = c.Nome;
                        mr.combSLUt = c.Nome;
                        mr.combFess = c.Nome;
                        mr.combTens = c.Nome;
                        res.Add(mr);
                    }
                }

                // When the counts differ, nothing is merged, so res keeps its earlier values.
                if (res.Count == cres.Count && res.Count > 0)

                    for (int i = 1; i <= res.Count; i++)
                    {

                        // p keeps the largest value seen over all combinations, of any
                        // verification kind.
                        if (cres[i - 1].p > res[i - 1].p)
                            res[i - 1].p = cres[i - 1].p;

                        // Mmax keeps the signed Mslu with the largest magnitude. For example, with
                        // Mmax at -50, an Mslu of 40 leaves it unchanged, while -60 replaces it.
                        // On the seeding pass, a copy with Mmax 0 picks up its own Mslu here.
                        if (Math.Abs(cres[i - 1].Mslu) > Math.Abs(res[i - 1].Mmax))
                            res[i - 1].Mmax = cres[i - 1].Mslu;


                        // Unlike Mmax, Nmax is compared by signed value, so it keeps the
                        // algebraically largest Nslu.
                        if (cres[i - 1].Nslu > res[i - 1].Nmax)
                            res[i - 1].Nmax = cres[i - 1].Nslu;



                        if (c.verifica == TipoVerifica.SLU_str)
                        {

                            // The lowest Kpf wins and brings its moments, forces, xcu and
                            // combination name. There is no zero-as-unset rule here, so the
                            // baseline is whatever value the seeding copied.
                            if (cres[i - 1].Kpf < res[i - 1].Kpf)
                            {
                                res[i - 1].Mslu = cres[i - 1].Mslu;
                                res[i - 1].Nslu = cres[i - 1].Nslu;
                                res[i - 1].Mu = cres[i - 1].Mu;
                                res[i - 1].Nu = cres[i - 1].Nu;
                                res[i - 1].Kpf = cres[i - 1].Kpf;
                                res[i - 1].xcu = cres[i - 1].xcu;
                                res[i - 1].combSLUpf = c.Nome;
                            }
                            // Shear is compared by signed value; the largest T brings its Tu, Kt
                            // and combination name.
                            if (cres[i - 1].T > res[i - 1].T)
                            {
                                res[i - 1].T = cres[i - 1].T;
                                res[i - 1].Tu = cres[i - 1].Tu;
                                res[i - 1].Kt = cres[i - 1].Kt;
                                res[i - 1].combSLUt = c.Nome;
                            }
                        }
                        if (c.IsVerificaTensionale())
                        {
                            // For tens_QPERM and tens_RARA, the lowest Ktens brings its stresses,
                            // forces, xc and combination name.
                            if (cres[i - 1].Ktens < res[i - 1].Ktens)
                            {
                                res[i - 1].Mtens = cres[i - 1].Mtens;
                                res[i - 1].Ntens = cres[i - 1].Ntens;
                                res[i - 1].sigmac = cres[i - 1].sigmac;
                                res[i - 1].sigmaf = cres[i - 1].sigmaf;
                                res[i - 1].Ktens = cres[i - 1].Ktens;
                                res[i - 1].xc = cres[i - 1].xc;
                                res[i - 1].combTens = c.Nome;
                            }
                        }
                        if (c.IsVerificaFessurazione())
                        {
                            // For fess_FREQ and fess_QPERM, the lowest Kfess brings its crack
                            // width, wlim, M1fess and combination name.
                            if (cres[i - 1].Kfess < res[i - 1].Kfess)
                            {
                                res[i - 1].M1fess = cres[i - 1].M1fess;
                                res[i - 1].Wk = cres[i - 1].Wk;
                                res[i - 1].wlim = cres[i - 1].wlim;
                                res[i - 1].Kfess = cres[i - 1].Kfess;
                                res[i - 1].combFess = c.Nome;
                            }
                        }
                    }



            }
        }


    }

}
