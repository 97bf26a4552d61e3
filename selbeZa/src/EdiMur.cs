/*
 * Models a multi-storey wall structure built from Nodi, per-floor Pannelli with openings, and
 * Solai, then runs its load distribution and strength checks. calculate splits each Pannello at
 * its openings into SettoMurario and SettoApertura pieces. It spreads slab loads onto panels by
 * sweeping parallel lines across each slab, and passes vertical loads from the top floor down
 * through overlapping pieces. It then finds the load and stiffness centres, sizes a lateral force
 * per floor from weight times height, shares it among pieces by stiffness with a torsion term, and
 * checks combinations 1 and 2. Many public fields (piano, solaio, pannello, nodo, travetto,
 * tipoMuratura, curComb) are shared cursors that one method sets and the next reads, so call order
 * matters, and every reported problem is thrown as an exception that ends the run.
 */
using System;
using System.Collections.Generic;


namespace selbeZa
{
   
    /// <summary>
    /// Holds the whole model in public lists together with the per-run results. The nested types
    /// are plain data records whose fields the outer methods fill in. Most methods pass data
    /// through the cursor and scratch fields declared below rather than through parameters.
    /// </summary>
    public class EdiMur
    {
        /// <summary>
        /// A straight segment used as a sweep line across a slab. CercaPrimoTravetto places it with
        /// Set and CercaSuccessivoTravetto slides it with SetParallelo. Both store in L the
        /// distance from the first panel crossing found to the latest one.
        /// </summary>
        public class Travetto
        {
            public double x1, y1, x2, y2, L;
            public void Set(double x1, double y1, double x2, double y2)
            {
                this.x1 = x1;
                this.y1 = y1;
                this.x2 = x2;
                this.y2 = y2;
            }
            /// <summary>
            /// Shifts both endpoints by the same offset, so direction and length stay fixed; e.g.
            /// (0,1)-(10,1) moved by (0, 0.5) becomes (0,1.5)-(10,1.5).
            /// </summary>
            public void SetParallelo(double dx, double dy)
            {
                this.x1 += dx;
                this.y1 += dy;
                this.x2 += dx;
                this.y2 += dy;
            }
        }
        public enum tm
        {
            mattoni, tufo, asacco, listata, pietrame, ca
        }
        /// <summary>
        /// Material record. peso times a piece's volume gives its self-weight, and sk divided by
        /// the factor from GetGamma_m gives the allowed compression. tk is the base shear strength,
        /// and G_tk and E_G scale it into G = G_tk*tk and E = E_G*G.
        /// </summary>
        public class TipoMuratura
        {
            public string Nome;
            public int tm;
            public double peso, sk, tk, G_tk, E_G;
        }
        public enum tt
        {
            ca, legno, acciaio
        }
        /// <summary>
        /// Base material record used for the first Piano only. tipom indexes TipiMurature for the
        /// wall above, am widens the footing on each side (B = t + 2*am in verificaFondazioniDM88),
        /// and sa is the allowed ground pressure compared there.
        /// </summary>
        public class TipoFondazione
        {
            public string Nome;
            public int tipom;
            public double h, am, hm, sa, kw;
            private TipoFondazione()
            {
            }
        }
        /// <summary>
        /// Slab build-up record selected by Solaio.tipo. Only pp is read in the code here; it is
        /// added to the slab's own sp as the permanent part of its load.
        /// </summary>
        public class TipoImpalcato
        {
            public string Nome;
            public int tt;
            public double it, bt, ht, ss, pp;
            private TipoImpalcato()
            {
            }
            private TipoImpalcato(string Nome, int tt, double it, double bt, double ht, double ss, double pp)
            {
                this.Nome = Nome;
                this.tt = tt;
                this.it = it;
                this.bt = bt;
                this.ht = ht;
                this.ss = ss;
                this.pp = pp;

            }
        }
        /// <summary>
        /// Opening type selected by Apertura.tipo. B is the width cut out of the panel and H the
        /// height used for the weight above the opening. When bBalcone is set, the *_b fields size
        /// a balcony load that the neighbouring pieces carry.
        /// </summary>
        public class TipoApertura
        {
            public string Nome;
            public double B, H;
            public double mazzetta, quadro, sguincio;
            public int tmat;
            public double sa, la, fa; // tensione ammissibile architrave frecce
            public bool bBalcone;
            /// <summary>
            /// Balcony fields feed distribuisciCarichiVerticaliSuiSettiMurari. The load per area is
            /// (Pp_b+Sp_b)*Perm + Sa_b*Acc*Rsa_b and the area is (Lx1_b+Lx2_b)*La_b; half of their
            /// product goes to each piece linked to the balcony.
            /// </summary>
            public double Pp_b;
            public double Sp_b, Sa_b, Rsa_b;
            public double La_b, Lx1_b, Lx2_b;
        }



        /// <summary>
        /// Floors in upward order, addressed 1-based as Piani[i - 1]. The first entry takes its
        /// materials through TipiFondazioni; every later one takes them straight from TipiMurature.
        /// </summary>
        public List<Piano> Piani = new List<Piano>();
        /// <summary>
        /// Node list addressed 1-based: Pannello.nodo1/nodo2 and Solaio.nodi store indexes starting
        /// at 1, so every lookup subtracts one.
        /// </summary>
        public List<Nodo> Nodi = new List<Nodo>();
        /// <summary>
        /// Indexed 0-based by Apertura.tipo, unlike the 1-based node and slab indexes.
        /// </summary>
        public List<TipoApertura> TipiAperture = new List<TipoApertura>();
        /// <summary>
        /// Indexed 0-based by Pannello.mat above the first floor, and by TipoFondazione.tipom on
        /// the first floor.
        /// </summary>
        public List<TipoMuratura> TipiMurature = new List<TipoMuratura>();
        public List<TipoFondazione> TipiFondazioni = new List<TipoFondazione>();
        public List<TipoImpalcato> TipiImpalcati;
        /// <summary>
        /// Vertical sections along perimeter walls. impostaSezioniPareteDaVerificare rebuilds them,
        /// and the overturning checks and calcolaImpegni read them.
        /// </summary>
        public List<SezioneParete> SezioniPareti = new List<SezioneParete>();

        /// <summary>
        /// Size of every per-combination array. Slot 0 is the pass calculate runs first, which
        /// feeds the load and stiffness centres; slots 1 and 2 are the combinations checked in its
        /// final loop.
        /// </summary>
        public const int MAXCOMB = 3;
        /// <summary>
        /// Rows of bVerifiche run from 0 to MAXPIANI. The checks use rows 0 to 4, and row MAXPIANI
        /// for the compression at the foot.
        /// </summary>
        public const int MAXPIANI = 10;
        public const int MAX_NODISOLAIO = 12;
        /// <summary>
        /// Indexes the last dimension of combinazioni. GetFQ returns the factor of the chosen kind
        /// for the current metodo_calcolo and curComb; the load formulas here use Perm and Acc.
        /// </summary>
        public enum FQ { Perm, Prec, Acc, Sis };

        /// <summary>
        /// calcDim fills HTot as the sum of every floor's h. Lx and Ly are the plan extents of the
        /// panel corners above the first floor, and the larger of them also sets the ray length in
        /// IsNodoPerimetrale.
        /// </summary>
        public double HTot = 0;
        public double HFond = 0;
        public double Lx = 0;
        public double Ly = 0;
        /// <summary>
        /// Bounding box of all Nodi, set by calcDim starting from the first node and growing
        /// outward.
        /// </summary>
        public double X1, Y1, X2, Y2;
        public double Gs = 0;
        /// <summary>
        /// Cbeta multiplies the lateral coefficient in the Normativa 0 total force, in the
        /// overturning moments and in GetMinCisCC. Above the first floor it is also the alfak
        /// factor for out-of-plane load.
        /// </summary>
        public double Cbeta = 0;
        public double Cgamma = 0;
        /// <summary>
        /// Ci only enters the total lateral force when Normativa is 0: Fst = Cis*Cbeta*Ci*Wt.
        /// </summary>
        public double Ci = 0;
        public double Ceps = 0;

        /// <summary>
        /// Lateral force coefficient. At zero or below, calcolaForzeSismiche leaves every Fs and Ts
        /// at zero. calcolaSicurezzaCollasso sweeps it upward from 0 and puts the old value back
        /// when done.
        /// </summary>
        private double Cis = 0;
        private int Normativa = 1; // 0=nazionale, 1=ntc08
        private int TipoVerifica = 1; // 0=nazionale
        /// <summary>
        /// False while calculate runs and true once it finishes, so it also stays false if an
        /// exception escapes.
        /// </summary>
        private bool IsCalc = false;

        /// <summary>
        /// Scratch slots. GetSigmaAmm, GetTauAmm, GetGSetto and similar lookups overwrite them as a
        /// side effect. generaSetti reads tipoMuratura.peso right after GetPesoMuraturaPannello has
        /// set it.
        /// </summary>
        public TipoMuratura tipoMuratura;
        public TipoFondazione tipoFondazione;
        public TipoImpalcato tipoImpalcato;
        public TipoCordolo tipoCordolo;

        /// <summary>
        /// Cursors shared by the slab methods. GetPannello, CercaPrimoTravetto,
        /// CercaSuccessivoTravetto and AppartienePannelloAlSolaio read piano, solaio and travetto
        /// from here, and overwrite pannello and nodo while they loop.
        /// </summary>
        public Piano piano;
        public Solaio solaio;
        public Pannello pannello;
        public Travetto travetto;
        public Nodo nodo;

        /// <summary>
        /// Outputs of calcolaForzeSismiche: SumWihi is the sum of floor weight times height, Wt the
        /// total weight and Fst the total force. lambda replaces Cbeta*Ci in Fst when Normativa is
        /// not 0.
        /// </summary>
        public double SumWihi, Wt, Fst, lambda;
        /// <summary>
        /// Divisor of the wall thickness that gives the offset of slab reactions from the wall
        /// axis; e.g. t = 0.30 and ecc_solai = 6 put them 0.05 off centre.
        /// </summary>
        public double ecc_solai;
        public int metodo_calcolo; // 0=ta-mta, 1=ss
        public enum ta { none, aderenza, svasature, perforazioni };
        public enum tv { none, appoggio, incastro30, incastro50 };
        /// <summary>
        /// GetGamma_m returns gamma_m_ta when metodo_calcolo is 0 and gamma_m_sl otherwise; every
        /// allowed stress is divided by it.
        /// </summary>
        public double gamma_m_ta, gamma_m_sl;
        /// <summary>
        /// Last allowed stresses computed by the checks and by calcolaImpegni; they carry no
        /// meaning between calls.
        /// </summary>
        public double sigmaamm, tauamm;
        /// <summary>
        /// Load factors addressed as [metodo_calcolo, curComb, (int)FQ] by GetFQ.
        /// </summary>
        public double[,,] combinazioni;
        /// <summary>
        /// mu holds displacement multipliers, of which verificaPorCM81 reads slots 1 and 2. impegni
        /// receives the 20 utilisation percentages written by calcolaImpegni.
        /// </summary>
        double[] mu = null, impegni = null;
        /// <summary>
        /// Counts filled by calcolaImpegni, each split by combination 1 and 2. They count pieces
        /// with the shear marker, pieces with no shear capacity, and pieces whose capacity search
        /// failed (eta = -1).
        /// </summary>
        int NSettiTaglio, NumSettiTrazComb1, NumSettiTrazComb2, NSComprTComb1, NSComprTComb2, NSComprCComb1, NSComprCComb2, NSComprPComb1, NSComprPComb2;
        /// <summary>
        /// Cis reached by the three sweeps in calcolaSicurezzaCollasso: [0] the GetMinCisPF sweep,
        /// [1] the GetMinCisCC sweep and [2] the overturning sweep.
        /// </summary>
        double[] Cfin;

        /// <summary>
        /// Switches that calculate reads to enable analyses. bOpt_SettiOrto also turns on the
        /// out-of-plane moment Mv in distribuisciCarichiOrizzontaliSuiSetti.
        /// </summary>
        public bool bOpt_AnaPor = false;
        public bool bOpt_VerL61_98 = false;
        public bool bOpt_MeccCollassoRis = false;
        public bool bOpt_MeccCollassoRel = false;
        public bool bOpt_VerLocaliDM87 = false;
        public bool bOpt_VerTerrenoDM88 = false;
        public bool bOpt_SettiOrto = false;

        /// <summary>
        /// Current combination index into every per-combination array. The calculation loops assign
        /// it directly and nearly every load and check method reads it implicitly, so it must be
        /// set before those calls.
        /// </summary>
        int curComb = 0;
        public enum tc { none, CARett, FEpiatto, FEaL, FEaC, FEaI };
        /// <summary>
        /// Ring-beam record picked 1-based by Pannello.cordolo, where 0 means none. Its Sforzo
        /// times the storey height adds to the stabilising moment in VerificaRibaltamentoParete.
        /// Having a ring beam also drops the slab reaction from the overturning moment.
        /// </summary>
        public class TipoCordolo
        {
            public string Nome;
            public int tc;
            public double B, H, Sforzo;
            public int ta, tv;
            private TipoCordolo()
            {
            }
        }
        public List<TipoCordolo> TipiCordoli = new List<TipoCordolo>();
        public class Nodo
        {
            public double x, y;
            public Nodo() { x = y = 0; }
            public Nodo(double x, double y) { this.x = x; this.y = y; }
        }
        /// <summary>
        /// Slab polygon. nodi holds 1-based node indexes in boundary order, and coordX/coordY copy
        /// those nodes. coordXi/coordYi hold the inner corners found against the wall faces, areaL
        /// and area are the matching areas, and q/qs are the per-combination loads per area.
        /// </summary>
        public class Solaio
        {
            public int nNodi;
            public int[] nodi;
            public int tipo;
            /// <summary>
            /// alfa is the sweep-line direction in degrees; 0 and 90 are handled exactly and other
            /// angles by their tangent. sp and sa are added loads, and rs scales sa in the
            /// seismic-mass load qs.
            /// </summary>
            public double alfa, sp, sa, rs;
            public double areaL, area, Lx, Ly;
            public double SumLtrav;
            public double xg, yg;
            public int[] iRialzi;
            public double[] rialzi;
            public double[] q;
            public double[] qs;
            public double[] coordX;
            public double[] coordY;
            public double[] coordZ;
            public double[] coordXi;
            public double[] coordYi;
            public bool bInclinato;
            public int vcc;

            /// <summary>
            /// Defaults to four corners. The caller must allocate the coordinate and load arrays
            /// before CalcolaAreaSolaio or distribuisciCarichiSolaiAPannelli use them.
            /// </summary>
            public Solaio()
            {
                nNodi = 4;
            }
        }
        /// <summary>
        /// Tie between panels pan1 and pan2. calcolaTiriAllePareti adds min(tiro, tiroAmm) to each
        /// wall that owns either panel.
        /// </summary>
        public class Tirante
        {
            public int pan1, pan2;
            public double x1, x2;
            public int diam, FeB;
            public double tiro;
            public int ta;
            public double B, H;
            public double alfa;
            public double tiroAmmAcc, tiroAmmPunz1, tiroAmmPunz2;
            public double tiroAmm;

        }
        /// <summary>
        /// Group of panels forming one wall line. generaPareti sets bPerimetrale and
        /// calcolaTiriAllePareti sets the summed tie force tiro.
        /// </summary>
        public class Parete
        {
            public bool bPerimetrale;
            public List<Pannello> Pannelli = new List<Pannello>();
            public double tiro;

            public Parete() { bPerimetrale = false; }

            public bool AddPannello(Piano piano)
            {
                return true;
            }
            public bool AddPannello(Piano piano, int p)
            {
                return true;
            }
            public bool IsPannello(Piano piano, int p)
            {
                return true;
            }

            public double GetL(Piano piano)
            {
                return 0;
            }
            public double GetXcap(Piano piano, double xv)
            {
                return 0;
            }
        }
        /// <summary>
        /// A vertical cut through a perimeter wall. num is the 1-based Parete index and x the
        /// distance along the wall. isetto is the 1-based first-floor SettoMurario it crosses, xp
        /// the offset inside that piece, and Ms/Mr the stabilising and overturning moments per
        /// floor.
        /// </summary>
        public class SezioneParete
        {
            public int num;
            public double x;
            public int isetto;
            public double xp;
            public int piano;
            public double[] Ms, Mr;

            public SezioneParete(int num, double x)
            {
                this.num = num;
                this.x = x;
                this.isetto = 0;
            }
        }
        /// <summary>
        /// Rectangle of length b and thickness t, centred at (xc, yc) and turned alfa degrees.
        /// generaSetti cuts one for each solid stretch of a panel; h1/h2 are the heights at its two
        /// ends and xp is its start along the panel.
        /// </summary>
        public class Setto
        {
            public int pan;
            public double b, t, h;
            public double xc;
            public double yc;
            public double alfa;
            public double areaS;
            /// <summary>
            /// Written by ConfrontaSetti. AsSup keeps the largest partial overlap found with a
            /// piece above, t1 that piece's thickness, and posSup the offset of its centre from
            /// this axis, which becomes e1 in the transverse eccentricity.
            /// </summary>
            public double area, t1, AsSup, posSup;
            /// <summary>
            /// Length of panel counted as stiffened at both ends, from
            /// CalcoloIrrigidimentoPannello; zero means slenderness is not reduced.
            /// </summary>
            public double a;
            public double h1, h2;
            public double[] N2s, N2d;
            public double xp;
            /// <summary>
            /// Last piece above that ConfrontaSetti classified as case 1 or 2.
            /// </summary>
            public Setto settoSup;
            public int piano;
            /// <summary>
            /// 1-based position in its floor's Setti or SettiApertura list, which SezioneParete and
            /// settialati compare.
            /// </summary>
            public int index;
            public bool isApe;
            /// <summary>
            /// Distance from this piece's left end where a vertical cut crosses it. GetSettoSup and
            /// verificaRibaltamento write it, and it is used to look one floor higher.
            /// </summary>
            public double xver;

            public Apertura apeBPrec, apeBSucc;

            /// <summary>
            /// N2s and N2d are allocated here because both subclasses receive slab loads; the
            /// subclasses allocate their other arrays.
            /// </summary>
            public Setto(int pan, double L, double s, double xc, double yc)
            {
                this.pan = pan;
                b = L;
                t = s;
                this.xc = xc;
                this.yc = yc;
                a = 0;
                N2s = new double[MAXCOMB]; N2d = new double[MAXCOMB];
            }
            /// <summary>
            /// Mean of the two end heights, e.g. h1 = 3.0 and h2 = 2.6 give 2.8. It is used as the
            /// height in stiffness, moments and lateral load.
            /// </summary>
            public double Gethm()
            {
                return ((h2 + h1) / 2);
            }
        }
        /// <summary>
        /// Solid piece that carries loads and checks; every array has MAXCOMB slots so each
        /// combination keeps its own results.
        /// </summary>
        public class SettoMurario : Setto
        {
            public double Kx, Ky, Jr, Xr, Yr;
            public double SApe;
            public double[] beta;
            public double B;
            public double[] Pp;
            public double[] PesoApe;
            public double[] sminDm88;
            public double[] smaxDm88;
            public double[] sigma;
            public double[] sigmactDm87, sigmaccDm87, sigmacpDm87, sigmapfDm87, tauDm87;
            /// <summary>
            /// bVerifiche[row, comb] holds 1 passed, 0 failed, or -1 outside the range the check
            /// method accepts. Rows are 0 top, 1 centre, 2 bending at base, 3 shear, 4 ground, and
            /// MAXPIANI foot.
            /// </summary>
            public int[,] bVerifiche;
            public double Ms, Mr;
            public double[] e1, e2, e3, et3, eb;
            public double lambda;
            public double[] m1, m2, m3, mt3, mb;
            public double[] fit1, fit2, fit3, fitt3, fib;
            /// <summary>
            /// Axial loads after calcolaCarichiVerticaliSuiSetti: Nt at the top, Nc at mid-height
            /// and Nb at the base. N1/N1Ape come from pieces above, and PesoApe/PesoApeN1 from
            /// adjacent opening strips.
            /// </summary>
            public double[] PesoApeN1, N1, N1Ape, Nt, Nc, Nb, Mv, Mb;
            public double[] Nu_t, Mu_t, Nu_c, Mu_c, Nu_b, Mu_b, Mu;
            /// <summary>
            /// eta_* is the ratio of capacity to demand along the load direction, set to -1 when
            /// GetNMultimi finds no boundary crossing; Tult is the shear capacity.
            /// </summary>
            public double[] Tult, eta_t, eta_c, eta_b;
            public double[] Nbalc;
            public double lBalc;
            /// <summary>
            /// Vx/Vy are this piece's shares of the floor force in each direction, and V is the
            /// larger. Rx/Ry hold the capacities at three displacement levels from verificaPorCM81.
            /// </summary>
            public double[] V, Vx, Vy;

            // Verifiche locali - DM87
            public double Tu; // Taglio unitario del piano
            public double[] Rx, Ry; // Taglianti relativi a due spostamenti
            public double dx, dy; // spostamento di riferimento

            public SettoMurario(int pan, double L, double s, double xc, double yc) : base(pan, L, s, xc, yc)
            {
                isApe = false;
                beta = new double[MAXCOMB]; Pp = new double[MAXCOMB]; PesoApe = new double[MAXCOMB];
                sminDm88 = new double[MAXCOMB]; smaxDm88 = new double[MAXCOMB]; sigma = new double[MAXCOMB];
                sigmactDm87 = new double[MAXCOMB]; sigmaccDm87 = new double[MAXCOMB]; sigmacpDm87 = new double[MAXCOMB];
                sigmapfDm87 = new double[MAXCOMB]; tauDm87 = new double[MAXCOMB];
                bVerifiche = new int[MAXPIANI + 1, MAXCOMB];
                e1 = new double[MAXCOMB]; e2 = new double[MAXCOMB]; e3 = new double[MAXCOMB]; et3 = new double[MAXCOMB]; eb = new double[MAXCOMB];
                m1 = new double[MAXCOMB]; m2 = new double[MAXCOMB]; m3 = new double[MAXCOMB]; mt3 = new double[MAXCOMB]; mb = new double[MAXCOMB];
                fit1 = new double[MAXCOMB]; fit2 = new double[MAXCOMB]; fit3 = new double[MAXCOMB]; fitt3 = new double[MAXCOMB]; fib = new double[MAXCOMB];
                PesoApeN1 = new double[MAXCOMB]; N1 = new double[MAXCOMB]; N1Ape = new double[MAXCOMB]; Nt = new double[MAXCOMB];
                Nc = new double[MAXCOMB]; Nb = new double[MAXCOMB]; Mv = new double[MAXCOMB]; Mb = new double[MAXCOMB];
                Nu_t = new double[MAXCOMB]; Mu_t = new double[MAXCOMB]; Nu_c = new double[MAXCOMB]; Mu_c = new double[MAXCOMB];
                Nu_b = new double[MAXCOMB]; Mu_b = new double[MAXCOMB]; Mu = new double[MAXCOMB];
                Tult = new double[MAXCOMB]; eta_t = new double[MAXCOMB]; eta_c = new double[MAXCOMB]; eta_b = new double[MAXCOMB];
                Nbalc = new double[MAXCOMB]; V = new double[MAXCOMB]; Vx = new double[MAXCOMB]; Vy = new double[MAXCOMB];
                Rx = new double[MAXCOMB]; Ry = new double[MAXCOMB];
            }
        }
        /// <summary>
        /// Strip of wall over and under one opening. setto1 and setto2 are 1-based indexes into
        /// Piano.Setti of the solid pieces to its left and right. PpSup and PpInf are the wall
        /// weight above and below, hd the sill height and ha the opening height.
        /// </summary>
        public class SettoApertura : Setto
        {
            public int setto1, setto2;
            public double PpSup, PpInf;
            public double hd, ha;
            public double[] N1, N1Ape;
            public SettoApertura(int pan, double L, double s, double xc, double yc) : base(pan, L, s, xc, yc)
            {
                isApe = true;
                N1 = new double[MAXCOMB]; N1Ape = new double[MAXCOMB];
            }
            public double GetPp()
            {
                return (PpSup + PpInf);
            }
        }
        /// <summary>
        /// Opening placed on a panel. generaSetti needs the Aperture list in increasing x, because
        /// each solid piece runs from the previous opening's right edge to this one's left edge.
        /// </summary>
        public class Apertura
        {
            public double x; // posizione del centro della apertura rispetto all'asse sx del pannello
            public double h; // della soglia
            public int tipo;
            public int filofisso;
            public int pos;

            public Apertura()
            {
                x = h = 0;
                tipo = filofisso = 0;
            }
            private Apertura(double x, double h, int tipo, int filofisso)
            {
                this.x = x;
                this.h = h;
                this.tipo = tipo;
                this.filofisso = filofisso;
            }
        }
        /// <summary>
        /// Wall panel between two nodes. xv/yv are its four corners, with corner 0 as the origin of
        /// the panel's own x axis along orient (degrees); generaSetti measures openings from there.
        /// </summary>
        public class Pannello
        {
            public int nodo1, nodo2, mat;
            public double spessore;
            public double disassamento;
            public double[] xn, yn, xv, yv; // coordinate nodali e nelle vertici
            public double xg, yg; // coordinate del baricentro
            public List<Apertura> Aperture = new List<Apertura>();
            public double orient;
            public double L, h;
            public double LApe;
            /// <summary>
            /// 1-based index of the slab on each side, with 0 meaning none. A negative index marks
            /// a slab whose alfa equals the panel orientation, which AppartienePannelloAlSolaio
            /// then never matches.
            /// </summary>
            public int solaioSx, solaioDx;
            /// <summary>
            /// Tributary slab areas per side, accumulated strip by strip and then divided by the
            /// total strip length in distribuisciCarichiSolaiAPannelli.
            /// </summary>
            public double areaSx, areaDx;
            public int flag_inttrav;
            public double h1, h2;
            /// <summary>
            /// Qd is a line load per unit length, multiplied by the Perm factor and the piece
            /// length. PretV is subtracted from the compressive stresses in the Normativa 0 checks.
            /// vincolo == 1 selects divisor 12 instead of 8 for Mv.
            /// </summary>
            public double Qd;
            public double PretH, PretV;
            public int cordolo;
            public int parete;
            public double[] qsSx, qsDx;

            public int piano;
            public int vincolo;

            public Pannello(int nodo1, int nodo2, int mat, double spessore, double disassamento)
            {
            }

        }
        /// <summary>
        /// Floor record: h is the storey height and hf the height of its top from the base. Xg/Yg
        /// are the load-weighted centre, Xr/Yr and Jr the stiffness centre and polar stiffness. Fs
        /// is the lateral force placed here and Ts the sum from the top down to here.
        /// </summary>
        public class Piano
        {
            public double h, hf;
            public List<Pannello> Pannelli = new List<Pannello>();
            public List<SettoMurario> Setti = new List<SettoMurario>();
            public List<SettoApertura> SettiApertura = new List<SettoApertura>();
            public List<Solaio> Solai = new List<Solaio>();
            public List<Tirante> Tiranti = new List<Tirante>();
            public List<Parete> Pareti = new List<Parete>();

            /// <summary>
            /// Fx and Fy are extra lateral forces applied at (cx, cy), shared like Fs in
            /// distribuisciCarichiOrizzontaliSuiSetti.
            /// </summary>
            public double gamma, qp, qacc, Fx, Fy;

            public double cx, cy, Xr, Yr, Kx, Ky, KxY, KyX, KxY2, KyX2, Jr;
            public double areaSetti, areaSettiX, areaSettiY, areaSolai;
            public int curComb;
            public double[] Nb, V;
            public double[,] totali;
            public double Fs, Ts;
            public double Mp, MpxHf, Mc, McxHf, Xg, Yg;
            public double As, AsX, AsY;
            public double[] Rx, Ry;

            public int vcc;

            public Piano()
            {
            }
        }

        private enum Err { None, Internal }
        /// <summary>
        /// Both SetError overloads and AddError throw, so any reported problem ends the current
        /// calculate call instead of being collected.
        /// </summary>
        private void SetError(Err errCode)
        {
            SetError(errCode.ToString());
        }
        private void SetError(string msg)
        {
            throw new Exception(msg);
        }
        private void AddError(string msg)
        {
            throw new Exception(msg);
        }

        /// <summary>
        /// Reads the factor for the current method and combination, so changing curComb changes
        /// every later GetFQ result.
        /// </summary>
        public double GetFQ(FQ c)
        {
            return this.combinazioni[this.metodo_calcolo, this.curComb, (int)c];
        }

        /// <summary>
        /// Compares the first N entries of two 0-based arrays. Both must have at least N entries,
        /// and N = 0 returns true.
        /// </summary>
        public bool EqualsArray(int N, int[] v1, int[] v2)
        {
            for (int i = 1; i <= N; i++) if (v1[i - 1] != v2[i - 1]) return false;
            return true;
        }
        /// <summary>
        /// Intersects a1*x + b1*y + c1 = 0 with a2*x + b2*y + c2 = 0 by Cramer's rule; parallel
        /// lines (det = 0) return false and leave x, y untouched. E.g. x - y = 0 and x + y - 2 = 0
        /// give det = 2 and the point (1, 1).
        /// </summary>
        public bool IntersecaRette(double a1, double b1, double c1, double a2, double b2, double c2,
                                   ref double x, ref double y)
        {
            double det;
            det = a1 * b2 - a2 * b1;
            if (det == 0) return false;
            else
            {
                x = (-c1 * b2 - b1 * (-c2)) / det;
                y = (-c2 * a1 - (-c1 * a2)) / det;
                return true;
            }
        }
        /// <summary>
        /// Writes each segment's line as a*x - y + c = 0 from its slope, or as x - x1 = 0 when
        /// vertical, and intersects the two lines. The point is accepted only if it lies in both
        /// segments' bounding boxes within 1e-5. E.g. (0,0)-(2,2) and (0,2)-(2,0) meet at (1,1) and
        /// return true; collinear segments return false.
        /// </summary>
        public bool IntersecaSegmenti(double x1, double y1, double x2, double y2,
                                      double x3, double y3, double x4, double y4, ref double x, ref double y)
        {
            double a, b, c;
            if (x1 != x2)
            {
                a = (y2 - y1) / (x2 - x1);
                b = -1;
                c = y1 - a * x1;
            }
            else
            {
                a = 1;
                b = 0;
                c = -x1;
            }
            double a2, b2, c2;
            if (x3 != x4)
            {
                a2 = (y4 - y3) / (x4 - x3);
                b2 = -1;
                c2 = y3 - a2 * x3;
            }
            else
            {
                a2 = 1;
                b2 = 0;
                c2 = -x3;
            }
            if (IntersecaRette(a, b, c, a2, b2, c2, ref x, ref y))
            {
                if (Math.Min(x1, x2) - x > 0.00001 || x - Math.Max(x1, x2) > 0.00001) return false;
                if (Math.Min(y1, y2) - y > 0.00001 || y - Math.Max(y1, y2) > 0.00001) return false;
                if (Math.Min(x3, x4) - x > 0.00001 || x - Math.Max(x3, x4) > 0.00001) return false;
                if (Math.Min(y3, y4) - y > 0.00001 || y - Math.Max(y3, y4) > 0.00001) return false;
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Returns the larger of the width and height spanned by the current solaio's corners;
        /// CercaPrimoTravetto uses it to make the sweep line long enough. The loop starts at the
        /// second corner.
        /// </summary>
        public double GetXYMaxDist()
        {
            double xmax = 0.0000000001;
            double ymax = 0.0000000001;
            double xmin = 10000000000;
            double ymin = 10000000000;
            double d, dx, dy;
            for (int j = 2; j <= solaio.nNodi; j++)
            {
                nodo = Nodi[solaio.nodi[j - 1] - 1];
                if (nodo.x < xmin) xmin = nodo.x;
                if (nodo.y < ymin) ymin = nodo.y;
                if (nodo.x > xmax) xmax = nodo.x;
                if (nodo.y > ymax) ymax = nodo.y;
            }
            dx = Math.Abs(xmax - xmin);
            dy = Math.Abs(ymax - ymin);
            d = Math.Max(dx, dy);
            return d;
        }
        /// <summary>
        /// Finds the piece one floor up that a vertical cut through this setto, at distance xs from
        /// its left end, meets. The cut is a segment across the thickness, turned into global
        /// coordinates and tested against all four sides of each upper piece of similar alfa,
        /// SettoMurario first, then SettoApertura. The first hit wins, and its xver is set to the
        /// hit point measured from its own left end so repeated calls can keep climbing.
        /// </summary>
        public Setto GetSettoSup(Setto setto, double xs)
        {
            double[] q;
            // Tolerance of 5 degrees, expressed in radians, on the alfa difference.
            double maxal = 5 * Math.PI / 180;
            double x = 0, y = 0;
            retta r1 = new retta(false);
            retta r2 = new retta(false);
            Piano piano = Piani[setto.piano - 1];
            // The top floor has nothing above it, so the search returns null.
            if (setto.piano == this.Piani.Count) return null; else {
                Piano pianoSup = Piani[setto.piano + 1 - 1];
                Setto settoS;
                Setto settoS1 = null;
                SistemaRiferimento2D sr1 = new SistemaRiferimento2D(setto.xc, setto.yc, setto.alfa, false);
                point2D p1 = new point2D(-setto.b / 2 + xs, setto.t / 2);
                point2D p2 = new point2D(-setto.b / 2 + xs, -setto.t / 2);
                point2D p3 = new point2D();
                point2D p4 = new point2D();
                SistemaRiferimento2D sr = new SistemaRiferimento2D(0, 0, 0, false); // sr. solaio sup.
                sr1.Local2Global(p1);
                sr1.Local2Global(p2);
                r1.set(p1.x, p1.y, p2.x, p2.y, true);
                for (int j = 1; j <= pianoSup.Setti.Count; j++) {
                    settoS = pianoSup.Setti[j - 1];
                    if (Math.Abs(settoS.alfa - setto.alfa) > maxal) continue;
                    sr.set(settoS.xc, settoS.yc, settoS.alfa);
                    p1.set(-settoS.b / 2, -settoS.t / 2);
                    p2.set(settoS.b / 2, -settoS.t / 2);
                    p3.set(settoS.b / 2, settoS.t / 2);
                    p4.set(-settoS.b / 2, settoS.t / 2);
                    sr.Local2Global(p1);
                    sr.Local2Global(p2);
                    sr.Local2Global(p3);
                    sr.Local2Global(p4);
                    r2.set(p1.x, p1.y, p2.x, p2.y, true);
                    // interseca returns null when the segments miss; the break keeps the first
                    // side hit on the first matching piece.
                    q = r1.interseca(r2); if (!Object.Equals(q, null)) { x = q[0]; y = q[1]; settoS1 = settoS; break; }
                    r2.set(p2.x, p2.y, p3.x, p3.y, true);
                    q = r1.interseca(r2); if (!Object.Equals(q, null)) { x = q[0]; y = q[1]; settoS1 = settoS; break; }
                    r2.set(p3.x, p3.y, p4.x, p4.y, true);
                    q = r1.interseca(r2); if (!Object.Equals(q, null)) { x = q[0]; y = q[1]; settoS1 = settoS; break; }
                    r2.set(p4.x, p4.y, p1.x, p1.y, true);
                    q = r1.interseca(r2); if (!Object.Equals(q, null)) { x = q[0]; y = q[1]; settoS1 = settoS; break; }
                }
                // Opening strips are tried only when no solid piece was hit, so solid pieces take
                // priority.
                if (Object.Equals(settoS1, null)) {
                    for (int j = 1; j <= pianoSup.SettiApertura.Count; j++) {
                        settoS = pianoSup.SettiApertura[j - 1];
                        if (Math.Abs(settoS.alfa - setto.alfa) > maxal) continue;
                        sr.set(settoS.xc, settoS.yc, settoS.alfa);
                        p1.set(-settoS.b / 2, -settoS.t / 2);
                        p2.set(settoS.b / 2, -settoS.t / 2);
                        p3.set(settoS.b / 2, settoS.t / 2);
                        p4.set(-settoS.b / 2, settoS.t / 2);
                        sr.Local2Global(p1);
                        sr.Local2Global(p2);
                        sr.Local2Global(p3);
                        sr.Local2Global(p4);
                        r2.set(p1.x, p1.y, p2.x, p2.y, true);
                        q = r1.interseca(r2); if (!Object.Equals(q, null)) { x = q[0]; y = q[1]; settoS1 = settoS; break; }
                        r2.set(p2.x, p2.y, p3.x, p3.y, true);
                        q = r1.interseca(r2); if (!Object.Equals(q, null)) { x = q[0]; y = q[1]; settoS1 = settoS; break; }
                        r2.set(p3.x, p3.y, p4.x, p4.y, true);
                        q = r1.interseca(r2); if (!Object.Equals(q, null)) { x = q[0]; y = q[1]; settoS1 = settoS; break; }
                        r2.set(p4.x, p4.y, p1.x, p1.y, true);
                        q = r1.interseca(r2); if (!Object.Equals(q, null)) { x = q[0]; y = q[1]; settoS1 = settoS; break; }
                    }
                }
                // Converts the global hit back into the found piece's frame, where local x runs
                // from -b/2 to b/2; hence the +b/2 shift, e.g. local -0.5 on a 3.0 piece gives
                // xver 1.0.
                if (!Object.Equals(settoS1, null)) {
                    sr1.set(settoS1.xc, settoS1.yc, settoS1.alfa);
                    p1.set(x, y);
                    sr1.Global2Local(p1);
                    settoS1.xver = p1.x + settoS1.b / 2;
                }
                return settoS1;
            }
        }
        /// <summary>
        /// Searches the current piano cursor for a panel joining nodes t1 and t2 in either order,
        /// and returns null when none does.
        /// </summary>
        public Pannello GetPannello(int t1, int t2)
        {
            for (int i = 1; i <= this.piano.Pannelli.Count; i++) {
                Pannello p = this.piano.Pannelli[i - 1];
                if ((p.nodo1 == t1 && p.nodo2 == t2) || p.nodo1 == t2 && p.nodo2 == t1) return p;
            }
            return null;
        }
        /// <summary>
        /// Allowed compression sk / gamma_m of the setto's material; on the first floor the
        /// material comes through its foundation type. Sets pannello, tipoFondazione and
        /// tipoMuratura as side effects.
        /// </summary>
        public double GetSigmaAmm(Setto setto)
        {
            Piano piano = this.Piani[setto.piano - 1];
            pannello = piano.Pannelli[setto.pan - 1];
            if (setto.piano == 1) {
                tipoFondazione = TipiFondazioni[pannello.mat];
                tipoMuratura = TipiMurature[tipoFondazione.tipom];
            } else
                tipoMuratura = TipiMurature[pannello.mat];

            return (tipoMuratura.sk / GetGamma_m());
        }
        /// <summary>
        /// Allowed shear (tk + 0.4*Nb/area)/gamma_m for the current combination; e.g. tk = 0.1,
        /// Nb/area = 0.5 and gamma_m = 2 give (0.1 + 0.2)/2 = 0.15.
        /// </summary>
        public double GetTauAmm(SettoMurario setto)
        {
            Piano piano = this.Piani[setto.piano - 1];
            pannello = piano.Pannelli[setto.pan - 1];
            if (setto.piano == 1) {
                tipoFondazione = TipiFondazioni[pannello.mat];
                tipoMuratura = TipiMurature[tipoFondazione.tipom];
            } else
                tipoMuratura = TipiMurature[pannello.mat];
            double tauk = tipoMuratura.tk + 0.4 * setto.Nb[curComb] / setto.area;
            double tauamm = tauk / GetGamma_m();
            return tauamm;
        }
        /// <summary>
        /// Same lookup as above but for a whole panel and without the axial term, so it returns tk
        /// / gamma_m.
        /// </summary>
        public double GetTauAmm(Pannello pannello)
        {
            if (pannello.piano == 1) {
                tipoFondazione = TipiFondazioni[pannello.mat];
                tipoMuratura = TipiMurature[tipoFondazione.tipom];
            } else
                tipoMuratura = TipiMurature[pannello.mat];
            double tauamm = tipoMuratura.tk / GetGamma_m();
            return tauamm;
        }
        /// <summary>
        /// For each slab corner, moves the corner from the node onto the inner face of the walls.
        /// For corner i it looks at nodes p1, p2 and p3 (wrapping, e.g. with 4 nodes and i = 4 they
        /// are nodi[3], nodi[0], nodi[1]) and stores the point found for p2 in coordXi/Yi[i - 1].
        /// It needs solaio.xg/yg already computed, because the candidate closest to the slab centre
        /// is kept, and needs piano set for GetPannello.
        /// </summary>
        public void CalcolaNodiInterniSolaio()
        {
            bool[] l = new bool[4];
            int p1, p2, p3, res;
            double[] xp = new double[4];
            double[] yp = new double[4];
            double d, dmin;
            double x0, y0, x1, y1, x2, y2;
            Nodo nodo;
            Pannello pannello1, pannello2;
            for (int i = 1; i <= solaio.nNodi; i++) {
                p1 = solaio.nodi[i - 1];
                if (i == solaio.nNodi) p2 = solaio.nodi[0]; else p2 = solaio.nodi[i];
                if (i == solaio.nNodi - 1) p3 = solaio.nodi[0]; else if (i == solaio.nNodi) p3 = solaio.nodi[1]; else p3 = solaio.nodi[i + 1];
                nodo = this.Nodi[p1 - 1]; x0 = nodo.x; y0 = nodo.y;
                nodo = this.Nodi[p2 - 1]; x1 = nodo.x; y1 = nodo.y;
                nodo = this.Nodi[p3 - 1]; x2 = nodo.x; y2 = nodo.y;

                pannello1 = GetPannello(p1, p2);
                pannello2 = GetPannello(p2, p3);
                if (!Object.Equals(pannello1, null) && !Object.Equals(pannello2, null)) {
                    // Aligned panels have no crossing, so the candidates are the first panel's
                    // corners that coincide within 0.001 with a corner of the second.
                    if (Math.Abs(pannello1.orient - pannello2.orient) < 0.001) {
                        // Reset because l is reused across corners and this branch only marks
                        // matches.
                        for (int k = 0; k <= 3; k++) l[k] = false;
                        for (int k = 0; k <= 3; k++) {
                            for (int q = 0; q <= 3; q++) {
                                if (Math.Abs(pannello1.xv[k] - pannello2.xv[q]) < 0.001 &&
                                    Math.Abs(pannello1.yv[k] - pannello2.yv[q]) < 0.001) {
                                    l[k] = true;
                                    xp[k] = pannello1.xv[k];
                                    yp[k] = pannello1.yv[k];
                                }
                            }
                        }
                    } else {
                        // Non-aligned panels: each long side (corners 0-1 and 2-3) of one is
                        // intersected with each long side of the other, giving up to four
                        // candidates.
                        l[0] = IntersecaSegmenti(pannello1.xv[0], pannello1.yv[0], pannello1.xv[1], pannello1.yv[1],
                                                pannello2.xv[0], pannello2.yv[0], pannello2.xv[1], pannello2.yv[1],
                                                ref xp[0], ref yp[0]);
                        l[1] = IntersecaSegmenti(pannello1.xv[0], pannello1.yv[0], pannello1.xv[1], pannello1.yv[1],
                                                pannello2.xv[2], pannello2.yv[2], pannello2.xv[3], pannello2.yv[3],
                                                ref xp[1], ref yp[1]);
                        l[2] = IntersecaSegmenti(pannello1.xv[2], pannello1.yv[2], pannello1.xv[3], pannello1.yv[3],
                                                pannello2.xv[0], pannello2.yv[0], pannello2.xv[1], pannello2.yv[1],
                                                ref xp[2], ref yp[2]);
                        l[3] = IntersecaSegmenti(pannello1.xv[2], pannello1.yv[2], pannello1.xv[3], pannello1.yv[3],
                                                pannello2.xv[2], pannello2.yv[2], pannello2.xv[3], pannello2.yv[3],
                                                ref xp[3], ref yp[3]);
                    }
                    // Picks the candidate nearest the slab centroid, which is the corner on the
                    // inside of the wall junction.
                    dmin = 1000000;
                    res = 0;
                    for (int j = 1; j <= 4; j++) {
                        if (l[j - 1]) {
                            d = Math.Sqrt(Math.Pow(solaio.xg - xp[j - 1], 2) + Math.Pow(solaio.yg - yp[j - 1], 2));
                            if (d < dmin) {
                                dmin = d;
                                res = j;
                            }
                        }
                    }
                    if (res > 0) {
                        solaio.coordXi[i - 1] = xp[res - 1];
                        solaio.coordYi[i - 1] = yp[res - 1];
                    } else {
                        // No candidate found: falls back to whichever of the first panel's corners
                        // 1 and 2 is nearer the centroid.
                        if (Math.Sqrt(Math.Pow(solaio.xg - pannello1.xv[1], 2) + Math.Pow(solaio.yg - pannello1.yv[1], 2)) <
                            Math.Sqrt(Math.Pow(solaio.xg - pannello1.xv[2], 2) + Math.Pow(solaio.yg - pannello1.yv[2], 2))) {
                            solaio.coordXi[i - 1] = pannello1.xv[1];
                            solaio.coordYi[i - 1] = pannello1.yv[1];
                        } else {
                            solaio.coordXi[i - 1] = pannello1.xv[2];
                            solaio.coordYi[i - 1] = pannello1.yv[2];
                        }
                    }
                } else {
                    // No panel on one of the two edges: the inner corner is the next node itself,
                    // wrapping to node 0 for the last corner.
                    if (i == solaio.nNodi) {
                        solaio.coordXi[i - 1] = solaio.coordX[0];
                        solaio.coordYi[i - 1] = solaio.coordY[0];
                    } else {
                        solaio.coordXi[i - 1] = solaio.coordX[i];
                        solaio.coordYi[i - 1] = solaio.coordY[i];
                    }
                }
            }
        }

        private double GetGamma_m()
        {
            if (this.metodo_calcolo == 0) return this.gamma_m_ta; else return this.gamma_m_sl;
        }
        private bool IsPointInPoly(int N, double[] X, double[] Y, double Xo, double Yo)
        {
            return false;
        }
        /// <summary>
        /// Rotates local (x, y) by alfa radians and shifts by (xo, yo); e.g. origin (1, 0), alfa =
        /// pi/2 and local (2, 0) give (1, 2).
        /// </summary>
        public void TrasformaCoordinate(double xo, double yo, double alfa, double x, double y, ref double X, ref double Y)
        {
            X = xo + x * Math.Cos(alfa) - y * Math.Sin(alfa);
            Y = yo + x * Math.Sin(alfa) + y * Math.Cos(alfa);
        }
        /// <summary>
        /// Inverse of TrasformaCoordinate written with tangents; the algebra reduces to y =
        /// (Y-yo)cos - (X-xo)sin and x = (X-xo)cos + (Y-yo)sin. An angle within 1e-12 of pi/2 is
        /// nudged by 1e-6 so that tan and 1/cos stay finite; e.g. (1, 2) mapped back from origin
        /// (1, 0) with alfa = pi/2 gives about (2, 0).
        /// </summary>
        public void TrasformaCoordinateInv(double xo, double yo, double alfa, double X, double Y, ref double x, ref double y)
        {
            double a, b, c;
            if (Math.Abs(alfa - Math.PI / 2) < 1e-12) alfa -= 1e-06;
            a = Y - yo;
            b = (X - xo) * Math.Tan(alfa);
            c = Math.Tan(alfa) * Math.Sin(alfa) + Math.Cos(alfa);
            y = (a - b) / c;
            double d;
            d = (X - xo) / Math.Cos(alfa);
            x = d + y * Math.Tan(alfa);
        }
        private bool IntersecaPannelli(double x1, double y1, double x2, double y2)
        {
            Piano piano = this.Piani[0];
            for (int i = 1; i <= piano.Pannelli.Count; i++) {
                Pannello p = piano.Pannelli[i - 1];
                return true;
            }
            return false;
        }
        /// <summary>
        /// Casts 72 rays, one every 5 degrees, each as long as the larger plan extent. It counts
        /// the rays for which IntersecaPannelli reports no crossing, and more than five such rays
        /// make the node perimetral.
        /// </summary>
        private bool IsNodoPerimetrale(Nodo nodo)
        {
            int n = 0;
            double x0, y0, x1, y1;
            double L = Math.Max(this.Lx, this.Ly);
            x0 = nodo.x;
            y0 = nodo.y;
            for (double al1 = 0; al1 < 360; al1 += 5) {
                x1 = x0 + L * Math.Cos(al1 * Math.PI / 180);
                y1 = y0 + L * Math.Sin(al1 * Math.PI / 180);
                if (!IntersecaPannelli(x0, y0, x1, y1)) n++;
                if (n > 5) return true;
            }
            return false;
        }
        /// <summary>
        /// Finds where the demand line through (N, M) and (1000N, 1000M) crosses the resistance
        /// boundary of a B x H section with strength fd. The boundary is traced as short segments
        /// with Nu = d*H*B*fd and Mu = 3d(1-d)*H^2*B*fd/6 for d = Nc/H; e.g. d = 0.5 gives Nu =
        /// 0.5*H*B*fd and Mu = 0.125*H^2*B*fd. Returns false when no segment is crossed, which
        /// callers turn into eta = -1.
        /// </summary>
        private bool GetNMultimi(double B, double H, double fd, double N, double M, ref double Nu, ref double Mu)
        {
            retta r1 = new retta(true), r2 = new retta(true);
            double Nc;
            double Ni = 0, Mi = 0;
            double[] v;
            // Pure axial load: the capacity is the full section H*B*fd with no moment.
            if (Math.Abs(M) < 0.00001) {
                Mu = 0;
                Nu = H * B * fd;
                return true;
            } else {
                r1.set(N, M, 1000 * N, 1000 * M, true);
                for (Nc = 0.01; Nc <= H; Nc += 0.01) {
                    double d = Nc / H;
                    double a = d;
                    double b = 3 * d * (1 - d);
                    Nu = a * H * B * fd;
                    Mu = b * H * H * B * fd / 6;
                    r2.set(Ni, Mi, Nu, Mu, true);
                    v = r2.interseca(r1);
                    if (!Object.Equals(r2.interseca(r1), null)) {
                        Nu = v[0]; Mu = v[1];
                        return true;
                    }

                    // The next segment starts where this one ended, so the traced boundary is
                    // continuous from the origin.
                    Ni = Nu; Mi = Mu;
                }
                return false;
            }
        }
        /// <summary>
        /// Shear modulus G = G_tk * tk of the setto's material, e.g. tk = 0.1 and G_tk = 1100 give
        /// 110. First-floor pieces take the material through their foundation type.
        /// </summary>
        private double GetGSetto(Piano piano, Setto setto)
        {
            Pannello pannello = piano.Pannelli[setto.pan - 1];
            int ipiano = this.Piani.IndexOf(piano) + 1;
            if (ipiano == 1) {
                tipoFondazione = TipiFondazioni[pannello.mat];
                tipoMuratura = TipiMurature[tipoFondazione.tipom];
            } else
                tipoMuratura = TipiMurature[pannello.mat];
            double G = tipoMuratura.G_tk * tipoMuratura.tk;
            return G;
        }
        /// <summary>
        /// Elastic modulus E = E_G * G, with G computed as in GetGSetto; e.g. G = 110 and E_G = 6
        /// give 660.
        /// </summary>
        private double GetESetto(Piano piano, Setto setto)
        {
            Pannello pannello = piano.Pannelli[setto.pan - 1];
            int ipiano = this.Piani.IndexOf(piano) + 1;
            if (ipiano == 1) {
                tipoFondazione = TipiFondazioni[pannello.mat];
                tipoMuratura = TipiMurature[tipoFondazione.tipom];
            } else
                tipoMuratura = TipiMurature[pannello.mat];
            double G = tipoMuratura.G_tk * tipoMuratura.tk;
            double E = tipoMuratura.E_G * G;
            return E;
        }
        /// <summary>
        /// Casts a 1000-long ray from the panel centre to each side, perpendicular to the panel.
        /// The panel counts as interior only when both rays cross the node-to-node line of some
        /// other panel on the same floor.
        /// </summary>
        private bool IsPannelloInterno(Piano piano, int index)
        {
            double[] q;
            retta r = new retta(false);
            retta r1 = new retta(false);
            double x, y;
            bool bTrovato_1 = false;
            bool bTrovato_2 = false;
            Pannello p1;
            Pannello pannello = piano.Pannelli[index - 1];
            double a = (pannello.orient + 90) * Math.PI / 180;
            r.set(pannello.xg, pannello.yg, pannello.xg + 1000 * Math.Cos(a), pannello.yg + 1000 * Math.Sin(a), true);
            for (int j = 1; j <= piano.Pannelli.Count; j++) {
                if (j == index) continue;
                p1 = piano.Pannelli[j - 1];
                Nodo n1 = this.Nodi[p1.nodo1 - 1];
                Nodo n2 = this.Nodi[p1.nodo2 - 1];
                r1.set(n1.x, n1.y, n2.x, n2.y, true);
                q = r1.interseca(r);
                if (!Object.Equals(q, null)) {
                    x = q[0]; y = q[1];
                    bTrovato_1 = true;
                    break;
                }
            }
            a = (pannello.orient - 90) * Math.PI / 180;
            r.set(pannello.xg, pannello.yg, pannello.xg + 1000 * Math.Cos(a), pannello.yg + 1000 * Math.Sin(a), true);
            for (int j = 1; j <= piano.Pannelli.Count; j++) {
                if (j == index) continue;
                p1 = piano.Pannelli[j - 1];
                Nodo n1 = this.Nodi[p1.nodo1 - 1];
                Nodo n2 = this.Nodi[p1.nodo2 - 1];
                r1.set(n1.x, n1.y, n2.x, n2.y, true);
                q = r1.interseca(r);
                if (!Object.Equals(q, null)) {
                    x = q[0]; y = q[1];
                    bTrovato_2 = true;
                    break;
                }
            }
            return (bTrovato_1 & bTrovato_2);
        }
        /// <summary>
        /// Looks for the panel one floor up at a point xs along this panel, measured from the
        /// midpoint of corners 0 and 3. Orientations are folded into [-90, 90] and compared by
        /// absolute value, and panels more than 5 degrees apart are skipped before the point test.
        /// </summary>
        private Pannello GetPannelloSup(Pannello pannello, double xs)
        {
            double dmaxang = 5;
            double x, y;
            double x1, y1, d, a1, a2;
            Piano piano = this.Piani[pannello.piano - 1];
            if (pannello.piano == this.Piani.Count) return null; else {
                Piano pianoSup = Piani[pannello.piano + 1 - 1];
                x = (pannello.xv[0] + pannello.xv[3]) / 2;
                y = (pannello.yv[0] + pannello.yv[3]) / 2;
                x1 = x + xs * Math.Cos(pannello.orient * Math.PI / 180);
                y1 = y + xs * Math.Sin(pannello.orient * Math.PI / 180);
                for (int j = 1; j <= pianoSup.Pannelli.Count; j++) {
                    Pannello pannello2 = pianoSup.Pannelli[j - 1];

                    a2 = pannello2.orient; a1 = pannello.orient;
                    if (a2 < -90) a2 += 180;
                    if (a2 > 90) a2 -= 180;
                    if (a1 < -90) a1 += 180;
                    if (a1 > 90) a1 -= 180;
                    d = Math.Abs(Math.Abs(a2) - Math.Abs(a1));
                    if (d > dmaxang) continue;

                    if (IsPointInPoly(4, pannello2.xv, pannello2.yv, x1, y1)) return pannello2;
                }
                return null;
            }
        }
        /// <summary>
        /// Computes the slab area and centroid from its corners; col = 0 uses coordX/Y and fills
        /// areaL, otherwise coordXi/Yi fill area. Each edge adds the signed trapezoid between it
        /// and the x axis, split into a rectangle and a triangle. Traced on the unit square only
        /// the top edge counts, with area -1 and moments -0.5, giving xg = yg = 0.5 and area 1.
        /// </summary>
        private void CalcolaAreaSolaio(int col)
        {
            double arric; double c;
            double x0, y0, x1, y1, L, Alt, xmin, xmax, ymin, ymax, ymin1, ymax1, xcb, ycb, Atri;
            double area = 0, a, b, xmedp, ymedp;
            double xgc = 0, ygc = 0;
            double maxr, ar, arv0, R, R0, dx, dy;
            for (int j = 1; j <= solaio.nNodi; j++) {
                if (col == 0) {
                    x0 = solaio.coordX[j - 1];
                    y0 = solaio.coordY[j - 1];
                    if (j != solaio.nNodi) {
                        x1 = solaio.coordX[j];
                        y1 = solaio.coordY[j];
                    } else {
                        x1 = solaio.coordX[0];
                        y1 = solaio.coordY[0];
                    }
                } else {
                    x0 = solaio.coordXi[j - 1];
                    y0 = solaio.coordYi[j - 1];
                    if (j != solaio.nNodi) {
                        x1 = solaio.coordXi[j];
                        y1 = solaio.coordYi[j];
                    } else {
                        x1 = solaio.coordXi[0];
                        y1 = solaio.coordYi[0];
                    }
                }
                // Vertical edges enclose no area against the x axis and are skipped.
                if (Math.Abs(x1 - x0) < 0.0001) continue;
                xmin = Math.Min(x0, x1);
                xmax = Math.Max(x0, x1);
                ymin = Math.Min(y0, y1);
                ymax = Math.Max(y0, y1);
                if (x0 > x1) {
                    ymax1 = y0;
                    ymin1 = y1;
                } else {
                    ymax1 = y1;
                    ymin1 = y0;
                }
                // The trapezoid is the rectangle L*ymin under the lower end plus the triangle
                // L*(ymax-ymin)/2 above it.
                L = xmax - xmin;
                Alt = ymin;
                Atri = ymax - ymin;
                b = L * Atri / 2;
                a = L * Alt;
                arric = a + b;
                if (Math.Abs(arric) < 0.000001) continue;
                ycb = Alt / 2;
                // xmedp is the triangle's y centroid, one third up from ymin, and ymedp its x
                // centroid, two thirds of the way toward the higher end.
                xmedp = ((ymax - ymin) / 3.0 + ymin);
                xcb = (x0 + x1) / 2;

                if (ymax1 > ymin1) ymedp = (xmax - xmin) * 2 / 3.0 + xmin; else
                    ymedp = (xmax - xmin) / 3.0 + xmin;
                arv0 = a * ycb;
                ar = a * xcb;
                R0 = b * xmedp;
                R = b * ymedp;
                arv0 += R0;
                ar += R;

                // Edges running toward +x add and those running back subtract, so the sum is the
                // enclosed area for either corner order, with a sign set by the winding that
                // Math.Abs later drops.
                if (x1 > x0) {
                    xgc += arv0;
                    ygc += ar;
                    area += arric;
                } else {
                    xgc -= arv0;
                    ygc -= ar;
                    area -= arric;
                }
            }
            // xgc collected first moments about the x axis and ygc about the y axis, hence the
            // crossed assignment.
            solaio.xg = ygc / area;
            solaio.yg = xgc / area;
            if (col == 0) solaio.areaL = Math.Abs(area); else solaio.area = Math.Abs(area);
            if (col == 0) maxr = solaio.areaL; else maxr = solaio.area;
            double maxr1 = maxr;
            // Inclined slab: the area is divided by the cosine of the steepest slope between any
            // two corners; e.g. plan area 20 with a rise of 3 over a plan distance of 4 gives cos
            // = 0.8 and area 25.
            if (solaio.bInclinato) {
                for (int i = 1; i <= solaio.nNodi; i++) {
                    for (int j = 1; j <= solaio.nNodi; j++) {
                        if (i == j) continue;
                        dx = Math.Abs(solaio.coordZ[i - 1] - solaio.coordZ[j - 1]);
                        dy = Math.Sqrt(Math.Pow(solaio.coordX[i - 1] - solaio.coordX[j - 1], 2) + Math.Pow(solaio.coordY[i - 1] - solaio.coordY[j - 1], 2));
                        if (dy == 0) continue;
                        c = Math.Atan(dx / dy);
                        if (Math.Cos(c) == 0) continue;
                        if (maxr / Math.Cos(c) > maxr1) maxr1 = maxr / Math.Cos(c);
                    }
                }
            }
            if (col == 0) solaio.areaL = maxr1; else solaio.area = maxr1;
        }
        /// <summary>
        /// Height of the top of floor piano above the base, summing h over floors 1..piano; e.g.
        /// heights 1, 3, 3 with piano = 2 give 4, and piano = 0 gives 0.
        /// </summary>
        private double GetQuotaPiano(int piano)
        {
            double z = 0;
            for (int i = piano; i >= 1; i--) {
                z += Piani[i - 1].h;
            }
            return z;
        }
        /// <summary>
        /// Unit weight of the panel's material; it also leaves tipoMuratura set, which generaSetti
        /// relies on.
        /// </summary>
        private double GetPesoMuraturaPannello(int pianoIndex, Pannello pannello)
        {
            double peso;
            if (pianoIndex != 1) {
                tipoMuratura = TipiMurature[pannello.mat];
                peso = tipoMuratura.peso;
            } else {
                tipoFondazione = this.TipiFondazioni[pannello.mat];
                tipoMuratura = TipiMurature[tipoFondazione.tipom];
                peso = tipoMuratura.peso;
            }
            return peso;
        }
        /// <summary>
        /// For every panel on floors with slabs, decides which slab lies on its left (solaioSx) and
        /// which on its right (solaioDx). A slab is considered when the panel centre, or both
        /// corners of one long side, fall inside its polygon. The side then follows from the sign
        /// of the slab centroid's distance to the panel axis, mirrored for orientations between 90
        /// and 270 degrees.
        /// </summary>
        private void assegnaSolaiAiPannelli()
        {
            bool[] p = new bool[5];
            bool bControllareSolaioPannello;
            Nodo n;
            retta ret = null;
            double d;
            for (int i = 1; i <= Piani.Count; i++) {
                Piano piano = Piani[i - 1];
                // Floors without slabs are skipped, so their panels keep whatever sides they held
                // before.
                if (piano.Solai.Count == 0) continue;
                for (int j = 1; j <= piano.Pannelli.Count; j++) {
                    Pannello pannello = piano.Pannelli[j - 1];
                    // Reset so that a panel with no matching slab ends with 0 on both sides.
                    pannello.solaioSx = pannello.solaioDx = 0;
                    for (int k = 1; k <= piano.Solai.Count; k++) {
                        Solaio solaio = piano.Solai[k - 1];

                        for (int q = 1; q <= solaio.nNodi; q++) {
                            n = this.Nodi[solaio.nodi[q - 1] - 1];
                            solaio.coordX[q - 1] = n.x;
                            solaio.coordY[q - 1] = n.y;
                        }
                        CalcolaAreaSolaio(0);
                        p[0] = IsPointInPoly(solaio.nNodi, solaio.coordX, solaio.coordY, pannello.xg, pannello.yg);
                        p[1] = IsPointInPoly(solaio.nNodi, solaio.coordX, solaio.coordY, pannello.xv[0], pannello.yv[0]);
                        p[2] = IsPointInPoly(solaio.nNodi, solaio.coordX, solaio.coordY, pannello.xv[1], pannello.yv[1]);
                        p[3] = IsPointInPoly(solaio.nNodi, solaio.coordX, solaio.coordY, pannello.xv[2], pannello.yv[2]);
                        p[4] = IsPointInPoly(solaio.nNodi, solaio.coordX, solaio.coordY, pannello.xv[3], pannello.yv[3]);
                        bControllareSolaioPannello = false;
                        if (p[0]) bControllareSolaioPannello = true;
                        if (p[1] && p[2]) bControllareSolaioPannello = true;
                        if (p[3] && p[4]) bControllareSolaioPannello = true;
                        if (bControllareSolaioPannello) {
                            ret.set(pannello.xn[0], pannello.yn[0], pannello.xn[1], pannello.yn[1], false);
                            d = ret.getDistPunto(solaio.xg, solaio.yg);
                            if ((pannello.orient >= 0 && pannello.orient < 90) ||
                                (pannello.orient > 270 && pannello.orient < 360) ||
                                (pannello.orient < 0 && pannello.orient > -90) ||
                                (pannello.orient < 0 && pannello.orient < -270)) {
                                if (d > 0) {
                                    // A slab whose alfa equals the panel orientation is stored as
                                    // -k, which keeps the panel out of that slab's sweep and gives
                                    // it zero slab load.
                                    if (Math.Abs(solaio.alfa - pannello.orient) < 0.01) pannello.solaioSx = -k;
                                    else pannello.solaioSx = k;
                                } else {
                                    if (Math.Abs(solaio.alfa - pannello.orient) < 0.01) pannello.solaioDx = -k;
                                    else pannello.solaioDx = k;
                                }
                            } else if (pannello.orient >= 90 && pannello.orient <= 270) {
                                if (d > 0) {
                                    if (Math.Abs(solaio.alfa - pannello.orient) < 0.01) pannello.solaioDx = -k;
                                    else pannello.solaioDx = k;
                                } else {
                                    if (Math.Abs(solaio.alfa - pannello.orient) < 0.01) pannello.solaioSx = -k;
                                    else pannello.solaioSx = k;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fills the plan extents and per-floor areas. X1..Y2 bound all nodes and Lx/Ly bound the
        /// panel corners above the first floor; areaSetti sums b*t and areaSettiX/Y sum t times the
        /// length projected on each axis. areaSolai sums slab areas, and HTot is the full height.
        /// </summary>
        private void calcDim()
        {
            int i, k, j;
            double xmax, ymax; double xmin, ymin;
            double xc, yc;
            Pannello pannello;
            SettoMurario setto;
            Solaio solaio;
            xmax = ymax = -1000000;
            xmin = ymin = 1000000;
            // With no nodes, nothing is updated.
            if (this.Nodi.Count == 0) return;
            Nodo nodo = Nodi[0];
            X1 = nodo.x;
            Y1 = nodo.y;
            X2 = nodo.x;
            Y2 = nodo.y;
            for (i = 1; i <= Nodi.Count; i++) {
                nodo = Nodi[i - 1];
                if (nodo.x < X1) X1 = nodo.x;
                if (nodo.y < Y1) Y1 = nodo.y;
                if (nodo.x > X2) X2 = nodo.x;
                if (nodo.y > Y2) Y2 = nodo.y;
            }
            for (i = 1; i <= Piani.Count; i++) {
                Piano piano = Piani[i - 1];
                if (i > 1) {
                    for (j = 1; j <= piano.Pannelli.Count; j++) {
                        pannello = piano.Pannelli[j - 1];
                        for (k = 0; k <= 3; k++) {
                            if (pannello.xv[k] < xmin) xmin = pannello.xv[k];
                            if (pannello.xv[k] > xmax) xmax = pannello.xv[k];
                            if (pannello.yv[k] < ymin) ymin = pannello.yv[k];
                            if (pannello.yv[k] > ymax) ymax = pannello.yv[k];
                        }
                    }
                }
                piano.areaSetti = 0;
                piano.areaSettiX = 0;
                piano.areaSettiY = 0;
                for (j = 1; j <= piano.Setti.Count; j++) {
                    setto = piano.Setti[j - 1];
                    piano.areaSetti += setto.b * setto.t;
                    // Projection of the piece length on x; e.g. b = 4 at 30 degrees gives 3.46, so
                    // with t = 0.3 it adds 1.04 to areaSettiX.
                    xc = Math.Abs(setto.b * Math.Cos(setto.alfa * Math.PI / 180));
                    piano.areaSettiX += xc * setto.t;
                    yc = Math.Abs(setto.b * Math.Sin(setto.alfa * Math.PI / 180));
                    piano.areaSettiY += yc * setto.t;
                }
                // Solai_____________
                piano.areaSolai = 0;
                for (j = 1; j <= piano.Solai.Count; j++) {
                    solaio = piano.Solai[j - 1];
                    piano.areaSolai += solaio.area;

                }
            }
            Lx = Math.Abs(xmax - xmin);
            Ly = Math.Abs(ymax - ymin);
            HTot = GetQuotaPiano(Piani.Count);
        }
        private void calcolaRialzi()
        {
        }
        /// <summary>
        /// Returns the panel length when another panel at least 0.20 thick shares its nodo1 as
        /// nodo1 and another shares its nodo2 as nodo2. Otherwise returns 0, which leaves
        /// slenderness unreduced.
        /// </summary>
        private double CalcoloIrrigidimentoPannello(Piano piano, Pannello pannello)
        {
            Pannello p;
            bool b1 = false, b2 = false;
            for (int i = 1; i <= piano.Pannelli.Count; i++) {
                p = piano.Pannelli[i - 1];
                if (p == pannello) continue;
                if ((p.nodo1 == pannello.nodo1) && p.spessore >= 0.20) b1 = true;
                if ((p.nodo2 == pannello.nodo2) && p.spessore >= 0.20) b2 = true;
                if (b1 && b2) break;
            }
            if (b1 && b2) return pannello.L; else return 0;
        }
        /// <summary>
        /// Rebuilds every floor's pieces from scratch. A panel without openings becomes one
        /// SettoMurario over its whole length. With openings, each opening yields the solid stretch
        /// before it plus a SettoApertura over it, and a final stretch runs from the last opening's
        /// right edge to the panel end. Heights at piece ends are interpolated linearly between the
        /// panel's h1 and h2.
        /// </summary>
        private void generaSetti()
        {
            int ires;
            double xc, yc, L, H, d = 0, lap;
            double ip1, ip2, ip3 = 0, Density;
            SettoMurario setto;
            SettoApertura sApe;
            Apertura ape = null, ape1 = null;
            TipoApertura tape = null, tape1 = null;
            for (int i = 1; i <= Piani.Count; i++) {
                Piano piano = Piani[i - 1];
                // Cleared because the method runs more than once per calculate and only appends.
                piano.Setti.Clear();
                piano.SettiApertura.Clear();
                for (int j = 1; j <= piano.Pannelli.Count; j++) {
                    Pannello pannello = piano.Pannelli[j - 1];
                    ape1 = null; tape1 = null;
                    pannello.LApe = 0;
                    Density = GetPesoMuraturaPannello(i, pannello);
                    if (pannello.Aperture.Count == 0) {
                        L = pannello.L;
                        if (L == 0) SetError("Errore interno: lunghezza del pannello nulla");
                        // Centre at mid-length and mid-thickness in panel coordinates, then turned
                        // into plan coordinates from corner 0 along orient.
                        xc = L / 2; yc = pannello.spessore / 2;
                        TrasformaCoordinate(pannello.xv[0], pannello.yv[0], pannello.orient * Math.PI / 180, xc, yc, ref xc, ref yc);
                        setto = new SettoMurario(j, L, pannello.spessore, xc, yc);
                        setto.xp = 0;
                        setto.piano = i;
                        setto.b = Math.Abs(L);
                        setto.t = pannello.spessore;
                        setto.alfa = pannello.orient;
                        setto.h = pannello.h;
                        setto.h1 = pannello.h1; setto.h2 = pannello.h2;
                        setto.area = setto.t * setto.b;
                        setto.SApe = 0;
                        // Self-weight = unit weight * t * b * mean height, the same in all three
                        // combinations. tipoMuratura here is the one GetPesoMuraturaPannello just
                        // set.
                        setto.Pp[0] = setto.Pp[1] = setto.Pp[2] = tipoMuratura.peso * setto.t * (setto.b * (setto.h2 + setto.h1) / 2);
                        setto.t1 = setto.t;
                        setto.a = CalcoloIrrigidimentoPannello(piano, pannello);
                        piano.Setti.Add(setto);
                        setto.index = piano.Setti.Count;
                        continue;
                    }
                    lap = 0;
                    setto = null;
                    for (int k = 1; k <= pannello.Aperture.Count; k++) {
                        ape = pannello.Aperture[k - 1];
                        ires = ape.tipo;
                        tape = TipiAperture[ires];
                        pannello.LApe += tape.B;
                        // ip1 is the right edge of the previous opening (0 for the first) and ip2
                        // the left edge of this one. E.g. L = 6 with one opening at x = 2 and B =
                        // 1 gives pieces 0..1.5 and 2.5..6 around an opening strip centred at 2.
                        if (k == 1) ip1 = 0; else ip1 = ip3;
                        ip2 = ape.x - tape.B / 2;
                        ip3 = ape.x + tape.B / 2;
                        L = ip2 - ip1;
                        // A zero-length stretch, where an opening touches the panel start or the
                        // previous opening, raises an error.
                        if (L == 0) SetError("Errore nella disposizione delle aperture nel piano: " + i.ToString() +
                                             " pannello: " + j.ToString());
                        xc = ip1 + L / 2; yc = pannello.spessore / 2;
                        TrasformaCoordinate(pannello.xv[0], pannello.yv[0], pannello.orient * Math.PI / 180, xc, yc, ref xc, ref yc);
                        setto = new SettoMurario(j, L, pannello.spessore, xc, yc);
                        setto.piano = i;
                        setto.b = Math.Abs(L);
                        setto.t = pannello.spessore;
                        setto.h = pannello.h;
                        // Height slope along the panel; e.g. h1 = 3, h2 = 3.6 and L = 6 give 0.1
                        // per unit, so the stretch 0..1.5 runs from 3.0 to 3.15.
                        d = (pannello.h2 - pannello.h1) / pannello.L;
                        setto.h1 = pannello.h1 + d * ip1;
                        setto.h2 = pannello.h1 + d * ip2;
                        setto.xp = ip1;
                        setto.area = setto.t * setto.b;
                        setto.alfa = pannello.orient;
                        setto.Pp[0] = setto.Pp[1] = setto.Pp[2] = Density * setto.t * (setto.b * (setto.h2 + setto.h1) / 2);
                        if (lap != 0) setto.SApe = lap / 2;
                        // Wall area above this opening, (floor height - H) * B; half of it is
                        // stored on the piece just made.
                        lap = (piano.h - tape.H) * tape.B;
                        setto.SApe = lap / 2;
                        setto.t1 = setto.t;
                        setto.a = CalcoloIrrigidimentoPannello(piano, pannello);
                        // Balcony links: the piece before a balcony opening records it in apeBSucc
                        // and the piece after it in apeBPrec, so both carry half its load.
                        if (tape.bBalcone) setto.apeBSucc = ape;
                        if (!Object.Equals(tape1, null) && tape1.bBalcone) setto.apeBPrec = ape1;
                        piano.Setti.Add(setto);
                        setto.index = piano.Setti.Count;
                        // apertura ======
                        TrasformaCoordinate(pannello.xv[0], pannello.yv[0], pannello.orient * Math.PI / 180,
                                            ape.x, pannello.spessore / 2, ref xc, ref yc);
                        sApe = new SettoApertura(j, tape.B, pannello.spessore, xc, yc);
                        sApe.piano = i;
                        sApe.xp = ape.x;
                        // The piece just added is the left neighbour. The right neighbour is the
                        // next piece added, for the next opening or the final stretch, so it gets
                        // Count + 1.
                        sApe.setto1 = piano.Setti.Count;
                        sApe.setto2 = piano.Setti.Count + 1;
                        sApe.t = pannello.spessore;
                        sApe.area = sApe.t * sApe.b;
                        sApe.alfa = pannello.orient;
                        // Weight of the wall above the opening, from the mean height left after
                        // the sill and the opening height, using the left stretch's end heights.
                        sApe.PpSup = Density * setto.t * tape.B * ((setto.h1 - tape.H - ape.h) + (setto.h2 - tape.H - ape.h)) / 2;
                        // Weight of the sill wall below the opening.
                        sApe.PpInf = Density * ape.h * tape.B * setto.t;
                        sApe.h = pannello.h;
                        sApe.h1 = pannello.h1 + (d * (ape.x - tape.B / 2));
                        sApe.h2 = pannello.h1 + (d * (ape.x + tape.B / 2));
                        sApe.alfa = pannello.orient;
                        sApe.hd = ape.h;
                        sApe.ha = tape.H;
                        piano.SettiApertura.Add(sApe);
                        sApe.index = piano.SettiApertura.Count;
                        ape1 = ape; tape1 = tape;
                    }
                    // Final stretch from the last opening's right edge to the panel end, reusing
                    // the last slope d.
                    H = ape.x + (tape.B / 2);
                    ip1 = H;
                    L = pannello.L;
                    ip2 = L;
                    L = ip2 - ip1;
                    xc = ip1 + L / 2; yc = pannello.spessore / 2;
                    TrasformaCoordinate(pannello.xv[0], pannello.yv[0], pannello.orient * Math.PI / 180, xc, yc, ref xc, ref yc);
                    setto = new SettoMurario(j, L, pannello.spessore, xc, yc);
                    setto.piano = i;
                    setto.xp = ip1;
                    setto.b = Math.Abs(L);
                    setto.t = pannello.spessore;
                    setto.h = pannello.h;
                    setto.h1 = pannello.h1 + d * ip1;
                    setto.h2 = pannello.h1 + d * ip2;
                    setto.area = setto.t * setto.b;
                    setto.alfa = pannello.orient;
                    setto.Pp[0] = setto.Pp[1] = setto.Pp[2] = Density * setto.t * (setto.b * (setto.h2 + setto.h1) / 2);
                    setto.t1 = setto.t;
                    if (tape.bBalcone) setto.apeBPrec = ape;
                    setto.a = CalcoloIrrigidimentoPannello(piano, pannello);
                    piano.Setti.Add(setto);
                    setto.index = piano.Setti.Count;
                }
            }
        }
        /// <summary>
        /// Groups first-floor panels into Parete objects, starting each new group from the first
        /// panel whose parete is still 0. A group is flagged perimetral only when every panel has
        /// both nodes perimetral and is not interior. Each upper floor then gets one Parete per
        /// Parete of the floor below, added in the same order, so a 1-based wall number means the
        /// same wall on every floor.
        /// </summary>
        private void generaPareti()
        {
            int cp;
            Parete p;
            Piano piano = this.Piani[0];
            // Having no panels on the first floor is an error.
            if (piano.Pannelli.Count == 0) SetError("Non esistono pannelli in fondazione");
            piano.Pareti.Clear();
            for (int i = 1; i <= piano.Pannelli.Count; i++) piano.Pannelli[i - 1].parete = 0;
            cp = 1;
            do {
                p = new Parete();
                piano.Pareti.Add(p);
                p.AddPannello(piano, cp);
                while (p.AddPannello(piano)) { }
                p.bPerimetrale = true;
                for (int j = 1; j <= p.Pannelli.Count; j++) {
                    int kt = piano.Pannelli.IndexOf(p.Pannelli[j - 1]) + 1; Pannello pannello = piano.Pannelli[kt - 1];
                    if (!IsNodoPerimetrale(this.Nodi[pannello.nodo1 - 1])) { p.bPerimetrale = false; break; }
                    if (!IsNodoPerimetrale(this.Nodi[pannello.nodo2 - 1])) { p.bPerimetrale = false; break; }
                    if (IsPannelloInterno(piano, kt)) { p.bPerimetrale = false; break; }
                }
                cp = 0;
                for (int j = 1; j <= piano.Pannelli.Count; j++) if (piano.Pannelli[j - 1].parete == 0) { cp = j; break; }
            } while (cp > 0);
            for (int i = 2; i <= Piani.Count; i++) {
                Piano piano2 = Piani[i - 1], piano1 = Piani[i - 2];
                piano2.Pareti.Clear();
                for (int j = 1; j <= piano1.Pareti.Count; j++) {
                    Parete p1 = piano1.Pareti[j - 1];
                    p = new Parete();
                    for (int k = 1; k <= p1.Pannelli.Count; k++) {
                        int kt = k - 1;
                        if (kt == 0) continue;
                        Pannello pp1 = piano1.Pannelli[kt - 1]; pp1.piano = i - 1;
                        double del = pp1.L / 10.0;
                        for (double xs = del; xs < pp1.L; xs += del) { Pannello pp2 = GetPannelloSup(pp1, xs); }
                    }
                    piano2.Pareti.Add(p);
                }
            }
        }
        /// <summary>
        /// Collects the worst utilisation of each check over combinations 1 and 2 and all floors
        /// into impegni, as percentages. imp_max keeps maxima of demand over allowed, and imp_min
        /// the smallest ratio of floor capacity to floor shear, inverted at the end. The loop
        /// reuses the shared curComb field and leaves it at 3, which calculate resets afterwards.
        /// </summary>
        private void calcolaImpegni()
        {
            int i;
            double[] imp_max = new double[20];
            double[] imp_min = { 1000000, 1000000, 1000000 };

            //--------inizio valore ammissibile------------
            EdiMur.SettoMurario setto;
            NumSettiTrazComb2 = NumSettiTrazComb1 = 0;
            NSComprTComb1 = NSComprTComb2 = 0;
            NSComprCComb1 = NSComprCComb2 = 0;
            NSComprPComb1 = NSComprPComb2 = 0;
            double[] nsettitaglio = new double[2];
            nsettitaglio[0] = nsettitaglio[1] = 0;
            NSettiTaglio = 0;
            for (curComb = 1; curComb <= 2; curComb++) {
                for (i = 1; i <= Piani.Count; i++) {
                    piano = Piani[i - 1];
                    for (int p = 1; p <= piano.Setti.Count; p++) {
                        setto = piano.Setti[p - 1];
                        sigmaamm = GetSigmaAmm(setto);
                        tauamm = GetTauAmm(setto);
                        // Slenderness is stored raw and turned into a percentage of 20 at the end;
                        // e.g. lambda 15 gives 75.
                        if (setto.lambda > imp_max[0]) imp_max[0] = setto.lambda;

                        // Eccentricity share computed as e/t/3*100; e.g. e1 = 0.05 and t = 0.3
                        // give 5.56.
                        if ((setto.e1[curComb] / setto.t / 3 * 100) > imp_max[1]) imp_max[1] = (setto.e1[curComb] / setto.t / 3 * 100);

                        if ((setto.e2[curComb] / setto.t / 3 * 100) > imp_max[13]) imp_max[13] = (setto.e2[curComb] / setto.t / 3 * 100);

                        if ((setto.e3[curComb] / setto.t / 3 * 100) > imp_max[14]) imp_max[14] = (setto.e3[curComb] / setto.t / 3 * 100);

                        // In-plane eccentricity against its limit 1.3*b/6; e.g. eb = 0.2 and b = 2
                        // give 0.2/0.433*100 = 46.2.
                        if (((setto.eb[curComb]) / (1.3 * setto.b / 6) * 100) > imp_max[2]) imp_max[2] = (setto.eb[curComb] / (1.3 * setto.b / 6) * 100);
                        if ((setto.sigmactDm87[curComb] / sigmaamm * 100) > imp_max[3]) imp_max[3] = setto.sigmactDm87[curComb] / sigmaamm * 100;
                        if ((setto.sigmaccDm87[curComb] / sigmaamm * 100) > imp_max[4]) imp_max[4] = setto.sigmaccDm87[curComb] / sigmaamm * 100;
                        if ((setto.sigmacpDm87[curComb] / sigmaamm * 100) > imp_max[11]) imp_max[11] = setto.sigmacpDm87[curComb] / sigmaamm * 100;
                        if ((setto.sigmapfDm87[curComb] / sigmaamm * 100) > imp_max[5]) imp_max[5] = setto.sigmapfDm87[curComb] / sigmaamm * 100;
                        // 20000 is the marker verificaAlTaglioBaseDM87 writes when eb is beyond
                        // its accepted range; such pieces are counted instead of compared.
                        if (setto.tauDm87[curComb] != 20000) {
                            if ((setto.tauDm87[curComb] / tauamm * 100) > imp_max[6]) imp_max[6] = setto.tauDm87[curComb] / tauamm * 100;
                        } else nsettitaglio[curComb - 1]++;
                        // Capacity ratios only exist for Normativa 1. 1/eta turns capacity over
                        // demand into demand over capacity, e.g. eta 1.25 gives 80.
                        if (Normativa == 1) {
                            if (setto.eta_t[curComb] > 0) {
                                if ((1 / setto.eta_t[curComb] * 100) > imp_max[15]) imp_max[15] = 1 / setto.eta_t[curComb] * 100;
                            } else if (setto.eta_t[curComb] == -1) {
                                if (curComb == 1) NSComprTComb1++;
                                if (curComb == 2) NSComprTComb2++;
                            }
                            if (setto.eta_c[curComb] > 0) {
                                if ((1 / setto.eta_c[curComb] * 100) > imp_max[16]) imp_max[16] = 1 / setto.eta_c[curComb] * 100;
                            } else if (setto.eta_c[curComb] == -1) {
                                if (curComb == 1) NSComprCComb1++;
                                if (curComb == 2) NSComprCComb2++;
                            }
                            if (setto.eta_b[curComb] > 0) {
                                if ((1 / setto.eta_b[curComb] * 100) > imp_max[17]) imp_max[17] = 1 / setto.eta_b[curComb] * 100;
                            } else if (setto.eta_b[curComb] == -1) {
                                if (curComb == 1) NSComprPComb1++;
                                if (curComb == 2) NSComprPComb2++;
                            }

                            // A piece with no shear capacity is counted per combination instead of
                            // being divided by.
                            if (setto.Tult[curComb] > 0) {
                                if ((setto.V[curComb] / setto.Tult[curComb] * 100) > imp_max[18]) imp_max[18] = setto.V[curComb] / setto.Tult[curComb] * 100;
                            } else {
                                if (curComb == 1) NumSettiTrazComb1++; else if (curComb == 2) NumSettiTrazComb2++;
                            }
                            if (setto.Mu[curComb] != 0)
                                if ((setto.Mb[curComb] / setto.Mu[curComb] * 100) > imp_max[19]) imp_max[19] = setto.Mb[curComb] / setto.Mu[curComb] * 100;
                        }
                        // Ground pressure only applies to the first floor.
                        if (i == 1) {
                            double smax = Math.Max(Math.Abs(setto.sminDm88[curComb]), Math.Abs(setto.smaxDm88[curComb]));
                            if ((smax / sigmaamm * 100) > imp_max[12]) imp_max[12] = smax / sigmaamm * 100;
                        }
                    }
                }
                // Overturning ratio Mr/Ms over all sections and floors that have a positive
                // stabilising moment.
                for (int k = 1; k <= SezioniPareti.Count; k++) {
                    SezioneParete sezpar = SezioniPareti[k - 1];
                    for (i = 1; i <= Piani.Count; i++)
                        if (!Object.Equals(sezpar.Ms, null))
                            if (sezpar.Ms[i - 1] > 0.0)
                                if ((sezpar.Mr[i - 1] / sezpar.Ms[i - 1] * 100) > imp_max[7]) imp_max[7] = sezpar.Mr[i - 1] / sezpar.Ms[i - 1] * 100;
                }
                // Smallest ratio of the floor capacity sum from verificaPorCM81 to the floor
                // shear, at each displacement level; floors with Ts = 0 are skipped.
                for (int k = 1; k <= Piani.Count; k++) {
                    piano = Piani[k - 1];
                    if (piano.Ts != 0 && (piano.Rx[0] / piano.Ts < imp_min[0])) imp_min[0] = piano.Rx[0] / piano.Ts;
                    if (piano.Ts != 0 && (piano.Ry[0] / piano.Ts < imp_min[0])) imp_min[0] = piano.Ry[0] / piano.Ts;
                    if (piano.Ts != 0 && (piano.Rx[1] / piano.Ts < imp_min[1])) imp_min[1] = piano.Rx[1] / piano.Ts;
                    if (piano.Ts != 0 && (piano.Ry[1] / piano.Ts < imp_min[1])) imp_min[1] = piano.Ry[1] / piano.Ts;
                    if (piano.Ts != 0 && (piano.Rx[2] / piano.Ts < imp_min[2])) imp_min[2] = piano.Rx[2] / piano.Ts;
                    if (piano.Ts != 0 && (piano.Ry[2] / piano.Ts < imp_min[2])) imp_min[2] = piano.Ry[2] / piano.Ts;
                }
            }
            impegni[0] = imp_max[0] / 20 * 100;
            impegni[1] = imp_max[1];
            impegni[2] = imp_max[2];
            impegni[3] = imp_max[3];
            impegni[4] = imp_max[4];
            impegni[5] = imp_max[5];
            impegni[6] = imp_max[6];
            impegni[7] = imp_max[7];
            // A capacity ratio r becomes 100/r percent, e.g. 1.25 gives 80. A level never set
            // keeps its initial value and gives 0.0001.
            if (imp_min[0] > 0) impegni[8] = 1 / imp_min[0] * 100; else impegni[8] = 0;
            if (imp_min[1] > 0) impegni[9] = 1 / imp_min[1] * 100; else impegni[9] = 0;
            if (imp_min[2] > 0) impegni[10] = 1 / imp_min[2] * 100; else impegni[10] = 0;
            impegni[11] = imp_max[11];
            impegni[12] = imp_max[12];
            impegni[13] = imp_max[13];
            impegni[14] = imp_max[14];
            impegni[15] = imp_max[15];
            impegni[16] = imp_max[16];
            impegni[17] = imp_max[17];
            impegni[18] = imp_max[18];
            impegni[19] = imp_max[19];
            // Convert.ToInt16 rounds the larger marker count of the two combinations.
            NSettiTaglio = Convert.ToInt16(Math.Max(nsettitaglio[0], nsettitaglio[1]));
            //-----------fine valori ammissibili -----------
        }
        /// <summary>
        /// Places candidate sections every 0.10 along each perimetral first-floor wall, leaving
        /// 0.10 free at each end. For each position it finds the panel by accumulating panel
        /// lengths, then the first piece of that panel starting at or before the position, and then
        /// climbs with GetSettoSup. A section is kept only when the climb never meets an opening
        /// strip and its list of piece indexes differs from the previous position's, so
        /// neighbouring positions over the same stack yield one section.
        /// </summary>
        private void impostaSezioniPareteDaVerificare()
        {
            int np = 0;
            int nps, ncc = 0;
            double xp = 0;
            int[] settialati = new int[MAXPIANI];
            int[] settialati1 = new int[MAXPIANI];
            Setto setto2 = null;
            Piano piano = Piani[0];
            SezioniPareti.Clear();
            for (int i = 1; i <= piano.Pareti.Count; i++) {
                Parete p = piano.Pareti[i - 1];
                if (p.bPerimetrale) {
                    double l = p.GetL(piano);
                    for (double xv1 = 0.10; xv1 <= l - 0.10; xv1 += 0.10) {
                        SezioneParete sezpar = new SezioneParete(i, xv1);
                        double d0 = 0;
                        for (int j = 1; j <= p.Pannelli.Count; j++) {
                            np = piano.Pannelli.IndexOf(p.Pannelli[j - 1]) + 1;
                            pannello = piano.Pannelli[np - 1];
                            // d0 is the wall length before this panel, so xp becomes the position
                            // inside the panel; e.g. panels 4 and 3 long with xv1 = 5.2 give panel
                            // 2 and xp 1.2.
                            if (xv1 <= d0 + pannello.L) {
                                xp = xv1 - d0;
                                break;
                            }
                            d0 += pannello.L;
                        }
                        sezpar.isetto = 0;
                        for (int j = 1; j <= piano.Setti.Count; j++) {
                            setto2 = piano.Setti[j - 1];
                            // Takes the first piece in list order on that panel whose start is at
                            // or before xp.
                            if (setto2.pan == np && setto2.xp <= xp) {
                                sezpar.isetto = j;
                                sezpar.xp = xp - setto2.xp;
                                break;
                            }
                        }
                        setto2.xver = xv1 - d0;
                        if (sezpar.isetto != 0) {
                            setto2 = piano.Setti[sezpar.isetto - 1];
                            ncc = 0;
                            settialati[ncc++] = setto2.index;
                            // Climbs floor by floor recording piece indexes; meeting an opening
                            // strip discards the section.
                            while (!Object.Equals(setto2, null)) {
                                if (setto2.isApe) {
                                    sezpar.isetto = 0;
                                    break;
                                }
                                setto2 = GetSettoSup(setto2, setto2.xver);
                                if (!Object.Equals(setto2, null)) settialati[ncc++] = setto2.index;
                            }
                            if (sezpar.isetto != 0) {
                                if (!this.EqualsArray(ncc, settialati, settialati1)) SezioniPareti.Add(sezpar);
                                else sezpar = null;
                            } else sezpar = null;
                        } else sezpar = null;
                        for (int j = 1; j <= ncc; j++) settialati1[j - 1] = settialati[j - 1];
                        nps = ncc;
                    }
                }
            }
        }
        /// <summary>
        /// For each section's wall number and each floor, resets that wall's tiro and adds every
        /// tie touching one of its panels, capped at the tie's allowed force. A tie whose two
        /// panels both belong to the wall is added twice. This needs a Parete at that number on
        /// every floor, which generaPareti provides.
        /// </summary>
        private void calcolaTiriAllePareti()
        {
            for (int i = 1; i <= SezioniPareti.Count; i++) {
                SezioneParete sezpar = SezioniPareti[i - 1];
                for (int j = 1; j <= Piani.Count; j++) {
                    piano = Piani[j - 1];
                    Parete p = piano.Pareti[sezpar.num - 1];
                    p.tiro = 0;
                    for (int k = 1; k <= piano.Tiranti.Count; k++) {
                        Tirante tirante = piano.Tiranti[k - 1];
                        if (p.IsPannello(piano, tirante.pan1)) {
                            if (tirante.tiro < tirante.tiroAmm) p.tiro += tirante.tiro; else p.tiro += tirante.tiroAmm;
                        }
                        if (p.IsPannello(piano, tirante.pan2)) {
                            if (tirante.tiro < tirante.tiroAmm) p.tiro += tirante.tiro; else p.tiro += tirante.tiroAmm;
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Returns 1 if the current pannello has the current solaio on its left, 2 if on its right
        /// and 0 otherwise, comparing the slab's 1-based position in piano.Solai. Negative stored
        /// indexes never match.
        /// </summary>
        public int AppartienePannelloAlSolaio()
        {
            int ipiano = piano.Solai.IndexOf(solaio) + 1;
            if (pannello.solaioSx == ipiano) return 1;
            else if (pannello.solaioDx == ipiano) return 2;
            else return 0;
        }

        /// <summary>
        /// Places the first sweep line for the current solaio through a chosen corner, in direction
        /// alfa, extending 1.2 times the slab size each way. The corner is the one farthest left of
        /// the centroid when alfa is 90, otherwise the one below the centroid farthest from it,
        /// defaulting to the first corner. Every panel of this slab that the line crosses gets
        /// flag_inttrav = 1, and L becomes the distance from the first crossing to the latest one.
        /// </summary>
        public void CercaPrimoTravetto()
        {
            double x1, y1, x2, y2, x = 0, y = 0, x0 = 0, y0 = 0, pdedist;
            int nc = 0;

            nodo = Nodi[solaio.nodi[0] - 1];
            double xsol = nodo.x;
            double ysol = nodo.y;
            double dmax, dtemp;
            dmax = dtemp = 0;
            for (int i = 2; i <= solaio.nNodi; i++) {
                nodo = this.Nodi[solaio.nodi[i - 1] - 1];
                if (solaio.alfa == 90) {
                    dtemp = solaio.xg - nodo.x;
                    if (nodo.x < solaio.xg && dtemp > dmax) {
                        xsol = nodo.x;
                        ysol = nodo.y;
                        dmax = dtemp;
                    }
                } else {
                    dtemp = Math.Sqrt(Math.Pow(Math.Abs(nodo.y - solaio.yg), 2) + Math.Pow(Math.Abs(nodo.x - solaio.xg), 2));
                    if (nodo.y < solaio.yg && dtemp > dmax) {
                        xsol = nodo.x;
                        ysol = nodo.y;
                        dmax = dtemp;
                    }
                }
            }
            // E.g. corner (2, 1), alfa 0 and slab size 5 give pdedist 6 and the line (-4, 1)-(8,
            // 1).
            pdedist = GetXYMaxDist() * 1.2;
            if (solaio.alfa == 90) travetto.Set(xsol, ysol - pdedist, xsol, ysol + pdedist);
            else if (solaio.alfa == 0) travetto.Set(xsol - pdedist, ysol, xsol + pdedist, ysol);
            else travetto.Set(xsol - pdedist, ysol - pdedist * Math.Tan(solaio.alfa * Math.PI / 180), xsol + pdedist,
                              ysol + pdedist * Math.Tan(solaio.alfa * Math.PI / 180));
            travetto.L = 0;
            for (int i = 1; i <= piano.Pannelli.Count; i++) {
                pannello = piano.Pannelli[i - 1];
                if (AppartienePannelloAlSolaio() > 0) {
                    nodo = Nodi[pannello.nodo1 - 1];
                    x1 = nodo.x;
                    y1 = nodo.y;
                    nodo = Nodi[pannello.nodo2 - 1];
                    x2 = nodo.x;
                    y2 = nodo.y;
                    if (IntersecaSegmenti(travetto.x1, travetto.y1, travetto.x2, travetto.y2, x1, y1, x2, y2, ref x, ref y)) {
                        pannello.flag_inttrav = 1;
                        if (nc == 0) {
                            x0 = x;
                            y0 = y;
                            nc++;
                        } else {
                            travetto.L = Math.Sqrt(Math.Pow(x - x0, 2) + Math.Pow(y - y0, 2));
                            nc++;
                        }
                    }
                    else pannello.flag_inttrav = 0;
                }
            }
        }
        public bool CercaSuccessivoTravetto()
        {
            double x1, y1, x2, y2, x = 0, y = 0, x0 = 0, y0 = 0;
            int nc = 0;
            if (solaio.alfa == 90) travetto.SetParallelo(0.5, 0);
            else if (solaio.alfa == 0) travetto.SetParallelo(0, 0.5);
            else travetto.SetParallelo(0, 0.5);
            travetto.L = 0;
            for (int i = 1; i <= piano.Pannelli.Count; i++) {
                pannello = piano.Pannelli[i - 1];
                if (AppartienePannelloAlSolaio() > 0) {
                    nodo = Nodi[pannello.nodo1 - 1];
                    x1 = nodo.x;
                    y1 = nodo.y;
                    nodo = Nodi[pannello.nodo2 - 1];
                    x2 = nodo.x;
                    y2 = nodo.y;
                    if (IntersecaSegmenti(travetto.x1, travetto.y1, travetto.x2, travetto.y2, x1, y1, x2, y2, ref x, ref y)) {
                        pannello.flag_inttrav = 1;
                        if (nc == 0) {
                            x0 = x;
                            y0 = y;
                            nc++;
                        } else {
                            travetto.L = Math.Sqrt(Math.Pow(x - x0, 2) + Math.Pow(y - y0, 2));
                            nc++;
                        }
                    }
                    else pannello.flag_inttrav = 0;
                }
            }
            if (nc > 0) return true; else return false;
        }
        /// <summary>
        /// Shares the current strip among the crossed panels of this slab: each gets area*L/nt on
        /// the side where the slab lies, and all flags are cleared for the next strip. E.g. area
        /// 20, L 4 and two crossed panels add 40 to each; with 10 such strips SumLtrav is 40, and
        /// the later division leaves each panel with 10, half the slab.
        /// </summary>
        public void DistribuisciCaricoTravettoSolaioSuPannelli()
        {
            int nsol;
            int nt = 0;
            for (int i = 1; i <= piano.Pannelli.Count; i++) {
                pannello = piano.Pannelli[i - 1];
                if (AppartienePannelloAlSolaio() > 0)
                    if (pannello.flag_inttrav == 1) nt++;
            }
            // A strip crossing no panel adds nothing, which also avoids dividing by zero.
            if (nt == 0) return;
            for (int i = 1; i <= piano.Pannelli.Count; i++) {
                pannello = piano.Pannelli[i - 1];
                if ((nsol = AppartienePannelloAlSolaio()) != 0) {
                    if (pannello.flag_inttrav == 1) {
                        if (nsol == 1) pannello.areaSx += solaio.area * travetto.L / nt;
                        else if (nsol == 2) pannello.areaDx += solaio.area * travetto.L / nt;
                    }
                    pannello.flag_inttrav = 0;
                }
            }
        }
        /// <summary>
        /// Per floor, resets the tributary areas, then for each slab computes inner corners and
        /// area, the load q and the mass load qs, where qs scales the variable part by rs. It
        /// sweeps the slab into strips to spread its area over the bordering panels. Finally it
        /// copies each slab's q into the panels' qsSx/qsDx for curComb.
        /// </summary>
        private void distribuisciCarichiSolaiAPannelli()
        {
            for (int i = 1; i <= Piani.Count; i++) {
                Piano piano = Piani[i - 1];
                for (int j = 1; j <= piano.Pannelli.Count; j++) piano.Pannelli[j - 1].areaSx = piano.Pannelli[j - 1].areaDx = 0;
                for (int k = 1; k <= piano.Solai.Count; k++) {
                    solaio = piano.Solai[k - 1];
                    CalcolaNodiInterniSolaio();
                    CalcolaAreaSolaio(1);
                    tipoImpalcato = TipiImpalcati[solaio.tipo];
                    // E.g. pp 3, sp 1 and sa 2 with Perm 1.3 and Acc 1.5 give q = 4*1.3 + 2*1.5 =
                    // 8.2.
                    solaio.q[curComb] = (tipoImpalcato.pp + solaio.sp) * GetFQ(FQ.Perm) + solaio.sa * GetFQ(FQ.Acc);
                    solaio.qs[curComb] = (tipoImpalcato.pp + solaio.sp) * GetFQ(FQ.Perm) + solaio.sa * GetFQ(FQ.Acc) * solaio.rs;
                    solaio.SumLtrav = 0;
                    CercaPrimoTravetto();
                    solaio.SumLtrav += travetto.L;
                    DistribuisciCaricoTravettoSolaioSuPannelli();
                    while (CercaSuccessivoTravetto()) {
                        solaio.SumLtrav += travetto.L;
                        DistribuisciCaricoTravettoSolaioSuPannelli();
                    }
                    // Divides by the total strip length so that the accumulated area*L/nt terms
                    // become a share of the slab area.
                    if (piano.Solai.Count > 0) {
                        for (int m = 1; m <= piano.Pannelli.Count; m++) {
                            pannello = piano.Pannelli[m - 1];
                            if (pannello.solaioSx == k) {
                                if (solaio.SumLtrav != 0) pannello.areaSx /= solaio.SumLtrav;
                            } else if (pannello.solaioDx == k) {
                                if (solaio.SumLtrav != 0) pannello.areaDx /= solaio.SumLtrav;
                            }
                        }
                    }
                }
                for (int n = 1; n <= piano.Pannelli.Count; n++) {
                    pannello = piano.Pannelli[n - 1];
                    // Panels carry the slab's q; qs is only used for the lateral mass. A panel
                    // with no slab or a negative slab index gets 0.
                    if (pannello.solaioSx <= 0) pannello.qsSx[curComb] = 0;
                    else pannello.qsSx[curComb] = piano.Solai[pannello.solaioSx - 1].q[curComb];
                    if (pannello.solaioDx <= 0) pannello.qsDx[curComb] = 0;
                    else pannello.qsDx[curComb] = piano.Solai[pannello.solaioDx - 1].q[curComb];
                }
            }
        }
        /// <summary>
        /// For each opening strip on floor k, takes slab loads from its panel in proportion b/L. It
        /// then adds loads from pieces of floor k+1 with the same alfa, chosen by ConfrontaSetti:
        /// the whole Nb when contained, Nb*overlap/area when partly overlapping. The top floor
        /// receives nothing from above.
        /// </summary>
        private void distribuisciCarichiVerticaliSuiSettiApertura(int k)
        {
            int resu;
            double asu = 0;
            SettoMurario setto2;
            SettoApertura setto1, setto3;
            int ki = k - 1;
            Piano piano0 = Piani[ki];
            Piano piano1;
            for (int i = 1; i <= piano0.SettiApertura.Count; i++) {
                setto1 = piano0.SettiApertura[i - 1];
                pannello = piano0.Pannelli[setto1.pan - 1];
                // E.g. load 5, tributary area 3 and a strip 1 wide on a 6-long panel give 2.5; a
                // zero-length panel gives 0.
                if (pannello.L > 0) setto1.N2s[curComb] = pannello.qsSx[curComb] * pannello.areaSx * (setto1.b / pannello.L); else setto1.N2s[curComb] = 0;
                if (pannello.L > 0) setto1.N2d[curComb] = pannello.qsDx[curComb] * pannello.areaDx * (setto1.b / pannello.L); else setto1.N2d[curComb] = 0;
                setto1.N1[curComb] = 0;
                setto1.N1Ape[curComb] = 0;
                if (k >= Piani.Count) continue;
                int k1 = k + 1;
                piano1 = Piani[k1 - 1];
                //......carichi dai setti murari
                for (int j = 1; j <= piano1.Setti.Count; j++) {
                    setto2 = piano1.Setti[j - 1];
                    if (Math.Abs(setto1.alfa - setto2.alfa) > 0.0001) continue;
                    resu = ConfrontaSetti(setto1, setto2, ref asu);
                    switch (resu) {
                        case (0):break;
                        case (1):
                            setto1.N1[curComb] += setto2.Nb[curComb];
                            break;
                        case (2):
                            setto1.N1[curComb] += setto2.Nb[curComb] * asu / setto2.area;
                            break;
                        case (3):break;
                    }
                }//...carichi delle aperture
                for (int j = 1; j <= piano1.SettiApertura.Count; j++) {
                    setto3 = piano1.SettiApertura[j - 1];
                    if (Math.Abs(setto1.alfa - setto3.alfa) > 0.0001) continue;
                    resu = ConfrontaSetti(setto1, setto3, ref asu);
                    switch (resu) {
                        case (0):break;
                        case (1):
                            setto1.N1Ape[curComb] += setto3.PpInf;
                            break;
                        case (2):
                            setto1.N1Ape[curComb] += setto3.PpInf * asu / setto3.area;
                            break;
                        case (3):
                            // An opening strip above that fully covers this one raises an error.
                            SetError("il setto inferiore è contenuto in quello superiore");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Passes each opening strip's weight above (PpSup) and its received loads to the solid
        /// pieces beside it: half to each when both exist, otherwise all to the one that exists.
        /// E.g. PpSup 10 gives 5 to each neighbour.
        /// </summary>
        private void distribuisciPesiSuperioriApertureSuiSetti(Piano piano)
        {
            SettoMurario s1, s2;
            SettoApertura s;
            int i;
            for (i = 1; i <= piano.SettiApertura.Count; i++) {
                s = piano.SettiApertura[i - 1];
                if (s.setto1 != 0) s1 = piano.Setti[s.setto1 - 1];
                else s1 = null;
                if (s.setto2 != 0) s2 = piano.Setti[s.setto2 - 1];
                else s2 = null;
                if (!Object.Equals(s1, null) && !Object.Equals(s2, null)) {
                    s1.PesoApe[curComb] += s.PpSup / 2; s1.PesoApeN1[curComb] += s.N1[curComb] / 2 + s.N1Ape[curComb] / 2 + s.N2s[curComb] / 2 + s.N2d[curComb] / 2;
                    s2.PesoApe[curComb] += s.PpSup / 2; s2.PesoApeN1[curComb] += s.N1[curComb] / 2 + s.N1Ape[curComb] / 2 + s.N2s[curComb] / 2 + s.N2d[curComb] / 2;
                } else if (!Object.Equals(s1, null)) {
                    s1.PesoApe[curComb] += s.PpSup; s1.PesoApeN1[curComb] += s.N1[curComb] + s.N1Ape[curComb] + s.N2s[curComb] + s.N2d[curComb];
                } else if (!Object.Equals(s2, null)) {
                    s2.PesoApe[curComb] += s.PpSup; s2.PesoApeN1[curComb] += s.N1[curComb] + s.N1Ape[curComb] + s.N2s[curComb] + s.N2d[curComb];
                }
            }
        }
        /// <summary>
        /// Builds the axial loads at three levels. Nt at the top is the balcony load + Qd*Perm*b +
        /// slab reactions + loads from above; Nc adds half the own weight and the opening shares,
        /// and Nb adds the other half. E.g. Nt 50, Pp 20, Perm 1 and no openings give Nc 60 and Nb
        /// 70; each Nb is also added to the floor total.
        /// </summary>
        public void calcolaCarichiVerticaliSuiSetti(Piano piano)
        {
            SettoMurario setto;
            piano.Nb[curComb] = 0;
            for (int i = 1; i <= piano.Setti.Count; i++) {
                setto = piano.Setti[i - 1];
                pannello = piano.Pannelli[setto.pan - 1];
                setto.Nt[curComb] = setto.Nbalc[curComb]; 
                setto.Nt[curComb] += pannello.Qd * GetFQ(FQ.Perm) * setto.b;
                setto.Nt[curComb] += setto.N2s[curComb]; setto.Nt[curComb] += setto.N2d[curComb];
                setto.Nt[curComb] += setto.N1[curComb]; setto.Nt[curComb] += setto.N1Ape[curComb];
                setto.Nc[curComb] = setto.Nt[curComb];
                setto.Nc[curComb] += setto.Pp[curComb] / 2 * GetFQ(FQ.Perm); 
                setto.Nc[curComb] += setto.PesoApe[curComb] * GetFQ(FQ.Perm);
                setto.Nc[curComb] += setto.PesoApeN1[curComb];
                setto.Nb[curComb] = setto.Nc[curComb] + setto.Pp[curComb] / 2 * GetFQ(FQ.Perm);
                piano.Nb[curComb] += setto.Nb[curComb];
                setto.Nt[curComb] = setto.Nt[curComb];
                setto.Nc[curComb] = setto.Nc[curComb];
                setto.Nb[curComb] = setto.Nb[curComb];
                piano.Nb[curComb] = piano.Nb[curComb];

            }
        }
        /// <summary>
        /// Works from the top floor down so that every piece above already holds its final Nb when
        /// the floor below reads it. Within a floor the opening strips must be loaded before their
        /// weights pass to the solid pieces. PesoApe and PesoApeN1 are zeroed first because they
        /// accumulate with +=.
        /// </summary>
        private void distribuisciCarichiVerticaliSuiSetti()
        {
            for (int i = Piani.Count; i >= 1; i--) {
                piano = Piani[i - 1];
                for (int j = 1; j <= piano.Setti.Count; j++) {
                    SettoMurario setto = piano.Setti[j - 1];
                    setto.PesoApe[curComb] = 0;
                    setto.PesoApeN1[curComb] = 0;
                }
                distribuisciCarichiVerticaliSuiSettiMurari(i);
                distribuisciCarichiVerticaliSuiSettiApertura(i);
                distribuisciPesiSuperioriApertureSuiSetti(piano);
                calcolaCarichiVerticaliSuiSetti(piano);
            }
        }
        /// <summary>
        /// Classifies how the upper piece sits on the lower one; callers only pass pieces whose
        /// alfa matches. The upper centre is turned into the lower frame, where the lower rectangle
        /// spans +-b/2 by +-t/2. Returns 1 if the upper lies inside, 3 if it covers the lower, 0 if
        /// they are apart, and otherwise 2 with As set to the overlap area. E.g. lower b 4 and
        /// upper b 2 centred at local x 2.5, both t 0.3, overlap between 1.5 and 2, so As = 0.5*0.3
        /// = 0.15.
        /// </summary>
        public int ConfrontaSetti(Setto settoInf, Setto settoSup, ref double As)
        {
            double x, y;
            double d1, d2, d3, d4, d5, d6, d7, d8;
            double xc = 0, yc = 0;
            x = y = 0;
            // coordinate baricentro soprasetto nel sistema di rif. del sottosetto
            TrasformaCoordinateInv(settoInf.xc, settoInf.yc, settoInf.alfa * Math.PI / 180,
                                 settoSup.xc, settoSup.yc, ref xc, ref yc);
            d1 = x - settoInf.b / 2;
            d2 = y - settoInf.t / 2;
            d3 = x + settoInf.b / 2;
            d4 = y + settoInf.t / 2;

            d5 = xc - settoSup.b / 2;
            d6 = yc - settoSup.t / 2;
            d7 = xc + settoSup.b / 2;
            d8 = yc + settoSup.t / 2;
            // Containment is tested first, so identical rectangles return 1.
            if (d5 >= d1 && d5 <= d3 && d6 >= d2 && d6 <= d4 && d7 >= d1 && d7 <= d3 && d8 >= d2 && d8 <= d4) return 1;
            if (d1 >= d5 && d1 <= d7 && d2 >= d6 && d2 <= d8 && d3 >= d5 && d3 <= d7 && d4 >= d6 && d4 <= d8) return 3;
            // si intersecano
            if ((Math.Max(d1, d3) >= Math.Min(d5, d7) && Math.Min(d1, d3) <= Math.Max(d5, d7)) &&
                (Math.Max(d2, d4) >= Math.Min(d6, d8) && Math.Min(d2, d4) <= Math.Max(d6, d8))) {
            } else return 0;
            // calcolo area della intersezione
            double[] xi = new double[4]; double[] yi = new double[4];
            xi[0] = d1; xi[1] = d3;
            xi[2] = d5; xi[3] = d7;
            yi[0] = d2; yi[1] = d4;
            yi[2] = d6; yi[3] = d8;
            As = (Math.Min(xi[1], xi[3]) - Math.Max(xi[0], xi[2])) * (Math.Min(yi[1], yi[3]) - Math.Max(yi[0], yi[2]));
            // Keeps the largest partial overlap, so posSup and t1 describe the main piece resting
            // on this one.
            if (As > settoInf.AsSup) {
                settoInf.AsSup = As;
                settoInf.t1 = settoSup.t;
                double dist;
                retta r = new retta(false);
                r.rettaIncl(settoInf.xc, settoInf.yc, settoInf.alfa);
                dist = r.getDistPunto(settoSup.xc, settoSup.yc);
                settoInf.posSup = dist;
            }
            return 2;
        }
        /// <summary>
        /// For each solid piece on floor k, takes slab reactions from its panel in proportion b/L,
        /// then loads from aligned pieces of floor k+1 through ConfrontaSetti. This includes half
        /// the load of any balcony linked to the upper piece, scaled by the overlap share when the
        /// pieces only partly overlap. Last come the sill weights of opening strips above.
        /// </summary>
        private void distribuisciCarichiVerticaliSuiSettiMurari(int k)
        {
            int resu;
            double asu = 0;
            SettoMurario set2s, setto2;
            SettoApertura set2;
            int ki = k - 1;
            Piano piano0 = Piani[ki]; Piano pianoSup;
            TipoApertura tpa;
            for (int i = 1; i <= piano0.Setti.Count; i++) {
                setto2 = piano0.Setti[i - 1];
                pannello = piano0.Pannelli[setto2.pan - 1];
                if (pannello.L > 0) setto2.N2s[curComb] = pannello.qsSx[curComb] * pannello.areaSx * (setto2.b / pannello.L); else setto2.N2s[curComb] = 0;
                if (pannello.L > 0) setto2.N2d[curComb] = pannello.qsDx[curComb] * pannello.areaDx * (setto2.b / pannello.L); else setto2.N2d[curComb] = 0;
                setto2.N1[curComb] = 0;
                setto2.Nbalc[curComb] = 0;
                setto2.N1Ape[curComb] = 0;
                if (k >= Piani.Count) continue;
                int k1 = k + 1;
                pianoSup = Piani[k1 - 1];
                //......carichi dai setti murari
                for (int j = 1; j <= pianoSup.Setti.Count; j++) {
                    set2s = pianoSup.Setti[j - 1];
                    if (Math.Abs(setto2.alfa - set2s.alfa) > 0.0001) continue;
                    resu = ConfrontaSetti(setto2, set2s, ref asu);
                    double y0, z0;
                    // A piece above with zero area is skipped, since case 2 divides by its area.
                    if (set2s.area == 0) continue;
                    switch (resu) {
                        case (0):break;
                        case (1):
                            setto2.N1[curComb] += set2s.Nb[curComb];
                            if (!Object.Equals(set2s.apeBPrec, null)) {
                                tpa = TipiAperture[set2s.apeBPrec.tipo];
                                // E.g. Lx1_b + Lx2_b = 2 and La_b = 1.2 give area 2.4; with a load
                                // of 4 per area, half the product, 4.8, is added.
                                z0 = (tpa.Lx1_b + tpa.Lx2_b) * tpa.La_b;
                                y0 = (tpa.Pp_b + tpa.Sp_b) * GetFQ(FQ.Perm) + tpa.Sa_b * GetFQ(FQ.Acc) * tpa.Rsa_b;
                                setto2.Nbalc[curComb] += y0 * z0 / 2;
                                setto2.lBalc = tpa.La_b;
                            }
                            if (!Object.Equals(set2s.apeBSucc, null)) {
                                tpa = TipiAperture[set2s.apeBSucc.tipo];
                                z0 = (tpa.Lx1_b + tpa.Lx2_b) * tpa.La_b;
                                y0 = (tpa.Pp_b + tpa.Sp_b) * GetFQ(FQ.Perm) + tpa.Sa_b * GetFQ(FQ.Acc) * tpa.Rsa_b;
                                setto2.Nbalc[curComb] += y0 * z0 / 2;
                                setto2.lBalc = tpa.La_b;
                            }
                            setto2.settoSup = set2s;
                            break;
                        case (2):
                            setto2.N1[curComb] += set2s.Nb[curComb] * asu / set2s.area;
                            if (!Object.Equals(set2s.apeBPrec, null)) {
                                tpa = TipiAperture[set2s.apeBPrec.tipo];
                                z0 = (tpa.Lx1_b + tpa.Lx2_b) * tpa.La_b;
                                y0 = (tpa.Pp_b + tpa.Sp_b) * GetFQ(FQ.Perm) + tpa.Sa_b * GetFQ(FQ.Acc) * tpa.Rsa_b;
                                setto2.Nbalc[curComb] += y0 * (asu / set2s.area) * z0 / 2;
                                setto2.lBalc = tpa.La_b;
                            }
                            if (!Object.Equals(set2s.apeBSucc, null)) {
                                tpa = TipiAperture[set2s.apeBSucc.tipo];
                                z0 = (tpa.Lx1_b + tpa.Lx2_b) * tpa.La_b;
                                y0 = (tpa.Pp_b + tpa.Sp_b) * GetFQ(FQ.Perm) + tpa.Sa_b * GetFQ(FQ.Acc) * tpa.Rsa_b;
                                setto2.Nbalc[curComb] += y0 * (asu / set2s.area) * z0 / 2;
                                setto2.lBalc = tpa.La_b;
                            }
                            setto2.settoSup = set2s;
                            break;
                        case (3):
                            SetError("il setto inferiore è contenuto in quello superiore");
                            break;
                    }
                    setto2.N1[curComb] = setto2.N1[curComb];
                } //...carichi delle aperture
                for (int j = 1; j <= pianoSup.SettiApertura.Count; j++) {
                    set2 = pianoSup.SettiApertura[j - 1];
                    if (Math.Abs(setto2.alfa - set2.alfa) > 0.0001) continue;
                    resu = ConfrontaSetti(setto2, set2, ref asu);
                    switch (resu) {
                        case (0):break;
                        case (1):
                            setto2.N1Ape[curComb] += set2.PpInf;
                            break;
                        case (2):
                            setto2.N1Ape[curComb] += set2.PpInf * asu / set2.area;
                            break;
                        case (3):
                            SetError("il setto inferiore è contenuto in quello superiore");
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Centre of vertical loads per floor from combination 0. area*sigma equals Nb[0], so Xg =
        /// sum(Nb*xc)/sum(Nb); e.g. 100 at x 0 and 300 at x 4 give Xg 3. A floor with no load gets
        /// 0.
        /// </summary>
        private void baricentroMasse()
        {
            for (int i = 1; i <= Piani.Count; i++) {
                Piano piano = Piani[i - 1];
                double As = 0, Asx = 0, Asy = 0;
                for (int j = 1; j <= piano.Setti.Count; j++) {
                    SettoMurario setto = piano.Setti[j - 1];
                    setto.sigma[0] = setto.Nb[0] / setto.area;
                    As += setto.area * setto.sigma[0]; Asx += setto.area * setto.sigma[0] * setto.xc;
                    Asy += setto.area * setto.sigma[0] * setto.yc;
                }
                piano.As = As; piano.AsX = Asx; piano.AsY = Asy;
                if (As != 0) piano.Xg = piano.AsX / As; else piano.Xg = 0; if (As != 0) piano.Yg = piano.AsY / As; else piano.Yg = 0;
            }
        }
        /// <summary>
        /// Computes each piece's lateral stiffness in x and y from its length projected on that
        /// axis. It then sets the floor's stiffness centre Xr = sum(Ky*xc)/sum(Ky), Yr =
        /// sum(Kx*yc)/sum(Kx), and the polar stiffness Jr about it. A piece along x has no y
        /// stiffness, since its projection on y is 0.
        /// </summary>
        private void baricentroRigidezze()
        {
            double Gi, Ei, Kix, Kiy;
            double Jr;
            for (int i = 1; i <= Piani.Count; i++) {
                Piano piano = Piani[i - 1];
                double sKx = 0, sKy = 0, sKxY = 0, sKyX = 0, sKxY2 = 0, sKyX2 = 0;
                for (int j = 1; j <= piano.Setti.Count; j++) {
                    SettoMurario setto = piano.Setti[j - 1];
                    Gi = GetGSetto(piano, setto);
                    Ei = GetESetto(piano, setto);
                    //------------------------------------
                    Kix = Math.Abs(setto.b * Math.Cos(setto.alfa * Math.PI / 180));
                    // Kx = G*A/(1.2*hm) / (1 + 5/6*(G/E)*(hm/Lx)^2); e.g. G 100, A 0.6, hm 3, G/E
                    // 1/6 and projected length 2 give 16.67/1.3125 = 12.7. Projections under 0.001
                    // give 0.
                    if (Kix > 0.001) setto.Kx = Gi * setto.area / (1.2 * setto.Gethm()) * (1 / (1 + (5 / 6.0) * (Gi / Ei) * Math.Pow(setto.Gethm() / Kix, 2))); else setto.Kx = 0;
                    Kiy = Math.Abs(setto.b * Math.Sin(setto.alfa * Math.PI / 180));
                    if (Kiy > 0.001) setto.Ky = Gi * setto.area / (1.2 * setto.Gethm()) * (1 / (1 + (5 / 6.0) * (Gi / Ei) * Math.Pow(setto.Gethm() / Kiy, 2))); else setto.Ky = 0;
                    sKx += setto.Kx; sKy += setto.Ky;
                    sKxY += (setto.Kx) * setto.yc; sKyX += (setto.Ky) * setto.xc;
                    sKxY2 += (setto.Kx) * Math.Pow(setto.yc, 2); sKyX2 += (setto.Ky) * Math.Pow(setto.xc, 2);

                }
                piano.Kx = sKx; piano.Ky = sKy; piano.KxY = sKxY; piano.KyX = sKyX; piano.KxY2 = sKxY2; piano.KyX2 = sKyX2;
                piano.Xr = piano.KyX / piano.Ky;
                piano.Yr = piano.KxY / piano.Kx;
            }
            // A second pass, because Xr and Yr must be final before distances to them are taken.
            for (int i = 1; i <= Piani.Count; i++) {
                Piano piano = Piani[i - 1];
                Jr = 0;
                for (int j = 1; j <= piano.Setti.Count; j++) {
                    SettoMurario setto = piano.Setti[j - 1];
                    setto.Jr = setto.Kx * Math.Pow(setto.yc - piano.Yr, 2) + setto.Ky * Math.Pow(setto.xc - piano.Xr, 2);
                    Jr += setto.Jr;
                }
                piano.Jr = Jr;
            }
        }
        /// <summary>
        /// Sets hf for every floor. When Cis &gt; 0 it builds per-floor weights Mp for floors 2 and
        /// up, the total Wt and the total force Fst, then shares the force as Fs =
        /// Fst*hf*Mp/SumWihi, with Ts summed from the top. E.g. Mp 100 at hf 4 and 80 at hf 7 with
        /// Fst 96 give SumWihi 960, Fs 40 and 56, and Ts 96 and 56. The first floor keeps Fs = 0.
        /// </summary>
        private void calcolaForzeSismiche()
        {
            Piano pianoi = null;
            Piano pianoj = null;
            double Psi = 1;
            double hf = 0;
            double Afin = 0;
            for (int i = 1; i <= this.Piani.Count; i++) {
                Piano pianoh = Piani[i - 1];
                pianoh.hf = hf + pianoh.h;
                hf += pianoh.h;
                pianoh.Fs = 0;
                pianoh.Ts = 0;
                
            }
            SumWihi = Wt = Fst = 0;
            // With no coefficient, every force stays zero and the floor forces are not touched
            // further.
            if (Cis <= 0) return;
            for (int i = Piani.Count; i > 1; i--) {
                pianoj = Piani[i - 1];
                if (i != Piani.Count) pianoi = Piani[i]; else pianoi = null;
                double xx = 0;

                if (!Object.Equals(pianoi, null)) {
                    // Half the wall pieces and opening strips of the floor above and half of this
                    // floor's are lumped at this floor's top, together with its slab masses
                    // qs*area.
                    for (int k = 1; k <= pianoi.Setti.Count; k++) xx += pianoi.Setti[k - 1].Pp[curComb] / 2;
                }
                for (int k = 1; k <= pianoj.Setti.Count; k++) xx += pianoj.Setti[k - 1].Pp[curComb] / 2;

                if (!Object.Equals(pianoi, null)) {
                    for (int k = 1; k <= pianoi.SettiApertura.Count; k++)
                        xx += pianoi.SettiApertura[k - 1].GetPp() / 2;
                }
                for (int k = 1; k <= pianoj.SettiApertura.Count; k++) xx += pianoj.SettiApertura[k - 1].GetPp() / 2;

                for (int k = 1; k <= pianoj.Solai.Count; k++) xx += pianoj.Solai[k - 1].qs[curComb] * pianoj.Solai[k - 1].area;
                pianoj.Mp = xx;
                pianoj.MpxHf = xx * pianoj.hf;
                if (!Object.Equals(pianoi, null)) pianoj.Mc = pianoi.Mp + pianoj.Mp; else pianoj.Mc = pianoj.Mp;
                if (!Object.Equals(pianoi, null)) pianoj.McxHf = pianoi.McxHf + pianoj.Mp * pianoj.hf; else pianoj.McxHf = pianoj.Mp * pianoj.hf;
                SumWihi += (pianoj.Mp * pianoj.hf);
            }
            Wt = 0;
            for (int i = 2; i <= Piani.Count; i++) {
                pianoi = Piani[i - 1]; double Pi = 0;
                // Floor 2 counts half its wall weight in Wt, and higher floors count all of it.
                if (i == 2) Psi = 0.5; else Psi = 1;
                for (int k = 1; k <= pianoi.Setti.Count; k++) Pi += pianoi.Setti[k - 1].Pp[curComb] * Psi;
                for (int k = 1; k <= pianoi.SettiApertura.Count; k++) Pi += pianoi.SettiApertura[k - 1].GetPp() * Psi;
                for (int k = 1; k <= pianoi.Solai.Count; k++) Pi += pianoi.Solai[k - 1].qs[curComb] * pianoi.Solai[k - 1].area;
                Wt += Pi;
            }
            // Normativa 0 uses Cbeta*Ci, and otherwise lambda; e.g. Cis 0.07, lambda 1 and Wt 1000
            // give 70.
            if (Normativa == 0) Fst = Cis * Cbeta * Ci * Wt; else Fst = Cis * lambda * Wt;
            for (int i = Piani.Count; i >= 2; i--) {
                pianoj = Piani[i - 1];
                pianoj.Fs = Fst * (pianoj.hf * pianoj.Mp) / SumWihi;
                Afin += pianoj.Fs;
                pianoj.Ts = Afin;
            }
        }
        /// <summary>
        /// Shares each floor's Fs, plus the extra Fx and Fy, among its pieces in proportion to
        /// stiffness, with a torsion term from the offset between load centre and stiffness centre:
        /// Vx = Fs*Kx*(1/sum Kx + (yc-Yr)(Yg-Yr)/Jr). E.g. Fs 40, Kx 10, sum 40, yc-Yr 2, Yg-Yr 0.5
        /// and Jr 400 give 40*10*0.0275 = 11. Also sets the out-of-plane moment Mv, the base moment
        /// Mb = V*hm/2 and the floor sum of V.
        /// </summary>
        private void distribuisciCarichiOrizzontaliSuiSetti()
        {
            for (int i = Piani.Count; i >= 1; i--) {
                Piano piano = Piani[i - 1];
                piano.V[curComb] = 0;
                for (int j = 1; j <= piano.Setti.Count; j++) {
                    SettoMurario setto = piano.Setti[j - 1];
                    Pannello pann = piano.Pannelli[setto.pan - 1];

                    if (setto.Kx != 0) setto.Vx[curComb] = piano.Fs * setto.Kx * (1 / piano.Kx + (setto.yc - piano.Yr) * (piano.Yg - piano.Yr) / piano.Jr); else setto.Vx[curComb] = 0;
                    if (setto.Ky != 0) setto.Vy[curComb] = piano.Fs * setto.Ky * (1 / piano.Ky + (setto.xc - piano.Xr) * (piano.Xg - piano.Xr) / piano.Jr); else setto.Vy[curComb] = 0;
                    if (setto.Kx != 0) setto.Vx[curComb] += piano.Fx * setto.Kx * (1 / piano.Kx + (setto.yc - piano.Yr) * (piano.cy - piano.Yr) / piano.Jr); else setto.Vx[curComb] = 0;
                    if (setto.Ky != 0) setto.Vy[curComb] += piano.Fy * setto.Ky * (1 / piano.Ky + (setto.xc - piano.Xr) * (piano.cx - piano.Xr) / piano.Jr); else setto.Vy[curComb] = 0;
                    // V keeps the larger of the two signed directional shares.
                    if (setto.Vx[curComb] >= setto.Vy[curComb]) setto.V[curComb] = setto.Vx[curComb]; else setto.V[curComb] = setto.Vy[curComb];
                    // Out-of-plane moment: the piece weight times the coefficient (also times
                    // alfak for Normativa 0) is spread over hm, then taken as w*hm^2/12 or
                    // w*hm^2/8. E.g. Pp 30, Cis 0.1, Normativa 1 and hm 3 give 1 per length, and
                    // 0.75 with divisor 12.
                    if (Cis > 0 && bOpt_SettiOrto == true) {
                        double alfak;
                        double pmuri = 0, tsmuri, hb;
                        double ccost;
                        if (i == 1) alfak = 2; else alfak = Cbeta;
                        if (Normativa == 0) pmuri = setto.Pp[curComb] * alfak * Cis; else if (Normativa == 1) pmuri = setto.Pp[curComb] * Cis;
                        tsmuri = pmuri / setto.Gethm();
                        hb = setto.Gethm();
                        if (pann.vincolo == 1) ccost = 12; else ccost = 8;
                        setto.Mv[curComb] = tsmuri * (Math.Pow(hb, 2) / ccost);
                    } else setto.Mv[curComb] = 0;
                    setto.Mb[curComb] = setto.V[curComb] * setto.Gethm() / 2;
                    piano.V[curComb] += setto.V[curComb];
                }
            }
        }

        /// <summary>
        /// Slenderness lambda = psi*h/t, with psi from r = h/a: 1 up to r = 0.5, 1.5 - r up to 1,
        /// 1/(1+r^2) beyond, and 1 when a is 0. E.g. h 3, a 4 and t 0.3 give psi 0.75 and lambda
        /// 7.5. A value above 20 goes to SetError, which throws.
        /// </summary>
        private void verificaSnellezzaDM87(Piano piano, SettoMurario setto)
        {
            double psi = 1;
            if (setto.a > 0) {
                double r = setto.h / setto.a;
                if (r <= 0.5) psi = 1;
                else if (r <= 1.0) psi = 1.5 - r;
                else if (r > 1.0) psi = 1.0 / (1 + r * r);
            }
            setto.lambda = psi * setto.h / setto.t;
            if (setto.lambda > 20)
                SetError("setto[%i.%i]: lamda(%5.2f) maggiore di 20 ==> lamda impostato a 20");
        }
        /// <summary>
        /// Shear resistance A*tk*sqrt(1 + sigma0/(1.5*tk)) with sigma0 = Nb/A; e.g. A 1, tk 0.1 and
        /// Nb 0.3 give 0.1*sqrt(3) = 0.173.
        /// </summary>
        public double GetTaglianteSetto(Piano piano, SettoMurario setto)
        {
            pannello = piano.Pannelli[setto.pan - 1];
            int ipiano = this.Piani.IndexOf(piano) + 1;
            if (ipiano == 1) {
                tipoFondazione = TipiFondazioni[pannello.mat];
                tipoMuratura = TipiMurature[tipoFondazione.tipom];
            } else
                tipoMuratura = TipiMurature[pannello.mat];
            double Tu = setto.area * tipoMuratura.tk * Math.Sqrt(1 + setto.Nb[curComb] / setto.area / (1.5 * tipoMuratura.tk));

            return Tu;
        }
        /// <summary>
        /// Works on floors from the top down to floor 2. Each piece's limit displacement is Tu/K
        /// (1000 without stiffness), and the floor's smallest limit sets the reference. Each
        /// piece's resistance at the reference, and at mu[1] and mu[2] times it, is taken from its
        /// stiffness share, or capped at Tu once that displacement passes the piece's own limit.
        /// Floor totals go to piano.Rx/Ry for calcolaImpegni.
        /// </summary>
        private void verificaPorCM81()
        {
            double mintur, mintul;
            double[] RxMedio = new double[3];
            double[] RyMedio = new double[3];
            SettoMurario setto;

            for (int i = Piani.Count; i > 1; i--) {
                mintur = mintul = 10000000000;
                piano = this.Piani[i - 1]; //inizio calcolo tagliante unitario del piano
                for (int j = 1; j <= piano.Setti.Count; j++) {
                    setto = piano.Setti[j - 1];
                    setto.Tu = GetTaglianteSetto(piano, setto);
                    if (setto.Kx != 0) setto.dx = setto.Tu / setto.Kx; else setto.dx = 1000;
                    if (setto.Ky != 0) setto.dy = setto.Tu / setto.Ky; else setto.dy = 1000;
                    if (setto.dx < mintur) mintur = setto.dx;
                    if (setto.dy < mintul) mintul = setto.dy;
                }
                RxMedio[0] = RxMedio[1] = RxMedio[2] = 0;
                RyMedio[0] = RyMedio[1] = RyMedio[2] = 0;
                //distribuzione taglianti al piano
                for (int j = 1; j <= piano.Setti.Count; j++) {
                    setto = piano.Setti[j - 1];
                    if (setto.Kx != 0) {
                        // Level 0 is never capped, since the reference is the smallest limit on
                        // the floor.
                        setto.Rx[0] = (mintur) / (1 / setto.Kx + (setto.yc - piano.Yr) * (piano.Yg - piano.Yr) / piano.Jr);
                        if (mintur * mu[1] <= setto.dx) setto.Rx[1] = (mintur * mu[1]) / (1 / setto.Kx + (setto.yc - piano.Yr) * (piano.Yg - piano.Yr) / piano.Jr);
                        else setto.Rx[1] = setto.Tu;
                        if (mintur * mu[2] <= setto.dx) setto.Rx[2] = (mintur * mu[2]) / (1 / setto.Kx + (setto.yc - piano.Yr) * (piano.Yg - piano.Yr) / piano.Jr);
                        else setto.Rx[2] = setto.Tu;
                    }
                    if (setto.Ky != 0) {
                        setto.Ry[0] = (mintul) / (1 / setto.Ky + (setto.xc - piano.Xr) * (piano.Xg - piano.Xr) / piano.Jr);
                        if (mintul * mu[1] <= setto.dy) setto.Ry[1] = (mintul * mu[1]) / (1 / setto.Ky + (setto.xc - piano.Xr) * (piano.Xg - piano.Xr) / piano.Jr);
                        else setto.Ry[1] = setto.Tu;
                        if (mintul * mu[2] <= setto.dy) setto.Ry[2] = (mintul * mu[2]) / (1 / setto.Ky + (setto.xc - piano.Xr) * (piano.Xg - piano.Xr) / piano.Jr);
                        else setto.Ry[2] = setto.Tu;
                    }
                    RxMedio[0] += setto.Rx[0]; RyMedio[0] += setto.Ry[0];
                    RxMedio[1] += setto.Rx[1]; RyMedio[1] += setto.Ry[1];
                    RxMedio[2] += setto.Rx[2]; RyMedio[2] += setto.Ry[2];
                }
                piano.Rx[0] = RxMedio[0]; piano.Ry[0] = RyMedio[0];
                piano.Rx[1] = RxMedio[1]; piano.Ry[1] = RyMedio[1];
                piano.Rx[2] = RxMedio[2]; piano.Ry[2] = RyMedio[2];
            }
        }
        /// <summary>
        /// Interpolates a factor from a 6x6 table with rows every 5 of lambda and columns every 0.5
        /// of m, first along m in two neighbouring rows and then along lambda. E.g. lambda 7.5 and
        /// m 0.75 use rows 1-2 and columns 1-2, each with weight one half. When piano and setto are
        /// given, out-of-range inputs go to AddError, which throws; otherwise they are clamped to
        /// 20 and 2.
        /// </summary>
        private double GetTabellaFIDM87(Piano piano, SettoMurario setto, double lambda, double m)
        {
            int i1, j1, i2, j2;
            double res, v1, v2;
            double[,] fi = new double[6, 6]{ {1,0.74,0.59,0.44,0.33,0.33},
						{0.97,0.71,0.55,0.39,0.27,0.27},
						{0.86,0.61,0.45,0.27,0.15,0.15},
						{0.69,0.48,0.32,0.17,0,0},
						{0.53,0.36,0.23,0,0,0},
						{0.53,0.36,0.23,0,0,0} };
            if (lambda < 0.0 || lambda > 20) {
                if (!Object.Equals(piano, null) && !Object.Equals(setto, null)) {
                    AddError("setto[%i.%i]: lambda(%5.2f) not in [0,20] impostata a 20" + this.Piani.IndexOf(piano).ToString() + piano.Setti.IndexOf(setto).ToString() + 1.ToString() + lambda.ToString());
                }
                lambda = 20.0;
            }
            if (m < 0.0 || m > 2) {
                if (!Object.Equals(piano, null) && !Object.Equals(setto, null)) {
                    AddError("setto[%i.%i]: m(%5.2f) not in [0,2] impostato a 2" + this.Piani.IndexOf(piano).ToString() + piano.Setti.IndexOf(setto).ToString() + 1.ToString() + m.ToString());
                }
                m = 2.0;
            }
            // The cast applies before the division, so lambda 7.9 gives 7/5 = 1. i1/j2 are the row
            // pair and j1/i2 the column pair.
            i1 = (int)lambda / 5; j1 = (int)(m / 0.5);
            j2 = i1 + 1; i2 = j1 + 1;
            v1 = fi[i1, j1] + (fi[i1, i2] - fi[i1, j1]) * 1 / ((i2 * 0.5) - (j1 * 0.5)) * (m - j1 * 0.5);
            v2 = fi[j2, j1] + (fi[j2, i2] - fi[j2, j1]) * 1 / ((i2 * 0.5) - (j1 * 0.5)) * (m - j1 * 0.5);
            res = v1 + (v2 - v1) / ((j2 * 5) - (i1 * 5)) * (lambda - i1 * 5);
            return res;
        }
        /// <summary>
        /// Scans all pieces for curComb and returns the margin sigmaamm - C/(fi1*fi2*A) with the
        /// smallest absolute value, stopping as soon as one is not positive. It returns 0 at once
        /// when any piece leaves the table limits, and 1000000 when there are no pieces. E.g.
        /// sigmaamm 1, C 0.3, factors 0.6 and 0.8 and A 1 give 0.375.
        /// </summary>
        public double GetMinCisPF()
        {
            double lcis = 1000000;
            double cis;
            double T;
            double C, V, Ar, Gk, F2, lima;
            double fi, fi1, fi2, m1, m2;
            double sigmaamm;
            double P, em, a, q;
            for (int ip = 1; ip <= Piani.Count; ip++) {
                piano = Piani[ip - 1];
                for (int p = 1; p <= piano.Setti.Count; p++) {
                    SettoMurario setto = piano.Setti[p - 1];
                    C = setto.Nb[curComb]; V = setto.V[curComb];
                    Ar = setto.area; Gk = setto.Pp[curComb]; T = setto.t; F2 = setto.b;
                    lima = setto.lambda;
                    if (lima > 20) return 0;
                    sigmaamm = GetSigmaAmm(setto); em = setto.Gethm();
                    a = setto.e3[curComb];
                    if (a > T / 3) return 0;
                    // q is the in-plane eccentricity (V*hm/2)/C, used for the second factor at
                    // zero slenderness.
                    P = (V * em / 2);
                    q = P / C;
                    if (q > 1.3 * (F2 / 6)) return 0;
                    m2 = 6 * q / F2;
                    if (m2 < 0 || m2 > 2) return 0;
                    m1 = 6 * a / T;
                    if (m2 < 0 || m1 > 2) return 0;
                    fi1 = GetTabellaFIDM87(lima, m1);
                    fi2 = GetTabellaFIDM87(0, m2);
                    fi = fi1;

                    cis = sigmaamm - C / (fi * fi2 * Ar);
                    if (Math.Abs(cis) < Math.Abs(lcis)) lcis = cis;
                    if (lcis <= 0.0) return lcis;
                }
            }
            return lcis;
        }
        /// <summary>
        /// Same interpolation on a 7x7 table, without error reporting. lambda above 20 uses rows 5
        /// and 6, and m above 2 uses columns 5 and 6 after m is squeezed to 2 + (m-2)/10000.
        /// </summary>
        public double GetTabellaFIDM87(double lambda, double m)
        {
            int i1, j1, i2, j2;
            double res, v1, v2;
            double[,] fi = new double[7, 7]{ {1,0.74,0.59,0.44,0.33,0.33,0.10},
						{0.97,0.71,0.55,0.39,0.27,0.27,0.2},
						{0.86,0.61,0.45,0.27,0.15,0.15,0.1},
						{0.69,0.48,0.32,0.17,0.00,0.00,0.0},
						{0.53,0.36,0.23,0.00,0.00,0.00,0.0},
						{0.53,0.36,0.23,0.00,0.00,0.00,0.0},
						{0.43,0.26,0.13,0.00,0.00,0.00,0.0},};
            if (lambda <= 20.0) {
                i1 = (int)lambda / 5;
                j2 = i1 + 1;
            } else {
                i1 = 5;
                j2 = 6;
            }
            if (m <= 2) {
                j1 = (int)(m / 0.5);
                i2 = j1 + 1;
            } else {
                j1 = 5;
                i2 = 6;
                m = 2 + (m - 2) / 10000;
            }
            v1 = fi[i1, j1] + (fi[i1, i2] - fi[i1, j1]) * 1 / ((i2 * 0.5) - (j1 * 0.5)) * (m - j1 * 0.5);
            v2 = fi[j2, j1] + (fi[j2, i2] - fi[j2, j1]) * 1 / ((i2 * 0.5) - (j1 * 0.5)) * (m - j1 * 0.5);
            res = v1 + (v2 - v1) / ((j2 * 5) - (i1 * 5)) * (lambda - i1 * 5);
            return res;
        }
        /// <summary>
        /// Works as GetMinCisPF does, but on combination 0 with the top eccentricity e1, and
        /// without range checks on m1 and m2.
        /// </summary>
        public double GetMinCisRib()
        {
            double lcis = 1000000;
            double cis;
            double T;
            double C, V, Ar, Gk, F2, lima;
            double fi, fi1, fi2, m1, m2;
            double sigmaamm;
            double P, em, a, q;
            for (int ip = 1; ip <= Piani.Count; ip++) {
                piano = Piani[ip - 1];
                for (int p = 1; p <= piano.Setti.Count; p++) {
                    SettoMurario setto = piano.Setti[p - 1];
                    C = setto.Nb[0]; V = setto.V[0];
                    Ar = setto.area; Gk = setto.Pp[0]; T = setto.t; F2 = setto.b;
                    lima = setto.lambda;
                    if (lima > 20) return 0;
                    sigmaamm = GetSigmaAmm(setto); em = setto.Gethm();
                    a = setto.e1[0];
                    if (a > T / 3) return 0;
                    P = (V * em / 2);
                    q = P / C;
                    if (q > 1.3 * (F2 / 6)) return 0;
                    m2 = 6 * q / F2;
                    m1 = 6 * a / T;
                    fi1 = GetTabellaFIDM87(lima, m1);
                    fi2 = GetTabellaFIDM87(0, m2);
                    fi = fi1;
                    cis = sigmaamm - C / (fi * fi2 * Ar);
                    if (Math.Abs(cis) < Math.Abs(lcis)) lcis = cis;
                    if (lcis <= 0.0) return lcis;
                }
            }
            return lcis;
        }
        /// <summary>
        /// Margin sigmaamm - C/(fi*A) at mid-height with Nc. The eccentricity adds half of e1 to an
        /// out-of-plane term from the wall weight, e = Gk*Cbeta*Cis*hm/8 and m = e/C; e.g. Gk 20,
        /// Cbeta 1, Cis 0.05, hm 3 and C 50 give m 0.0075, and with e1 0.02 and t 0.3, m1 =
        /// 6*0.0175/0.3 = 0.35. Uses the table overload that throws on out-of-range input.
        /// </summary>
        private double GetMinCisCC()
        {
            double lcis = 1000000;
            double cis;
            double T;
            double C, Ar, Gk, lima, e = 0;
            double fi1, m;
            double sigmaamm;
            double m1;
            double em, a, em1;
            for (int ip = 1; ip <= Piani.Count; ip++) {
                piano = Piani[ip - 1];
                for (int p = 1; p <= piano.Setti.Count; p++) {
                    SettoMurario setto = piano.Setti[p - 1];
                    C = setto.Nc[curComb];
                    Ar = setto.area; Gk = setto.Pp[curComb]; T = setto.t; lima = setto.lambda;
                    if (lima > 20) return 0;
                    sigmaamm = GetSigmaAmm(setto); em = setto.Gethm();
                    a = setto.e1[curComb];
                    if (a > T / 3) return 0;
                    e = Gk * Cbeta * Cis / em * Math.Pow(em, 2) / 8;
                    m = e / C;
                    em1 = a / 2 + m;
                    m1 = 6 * em1 / T;
                    if (m1 < 0 || m1 - 2 > 0.0001) return 0;
                    fi1 = GetTabellaFIDM87(piano, setto, lima, m1);
                    cis = sigmaamm - C / (fi1 * Ar);
                    if (Math.Abs(cis) < Math.Abs(lcis)) lcis = cis;
                    if (lcis <= 0.0) return lcis;
                }
            }
            return lcis;
        }
        /// <summary>
        /// Runs three sweeps of Cis from 0 in steps of 0.001 up to about 0.1, each step rerunning
        /// the load chain and the eccentricity checks. Combination 2 runs until GetMinCisPF is not
        /// positive, combination 1 until GetMinCisCC is not positive, and combination 2 again until
        /// some Mr/Ms exceeds 100 percent. Cfin is written before the test, so it holds the first
        /// failing Cis, or the last one tried if none fails. Cis is restored at the end and curComb
        /// is left at 2.
        /// </summary>
        private void calcolaSicurezzaCollasso()
        {
            double cisold;
            bool bBingo = false;
            cisold = Cis;
            Cfin[0] = Cfin[1] = Cfin[2] = 1;
            curComb = 2;
            // The flag is only tested at the start of the next step, so the Cis recorded is the
            // one that failed.
            for (Cis = 0; Cis <= 0.101; Cis += 0.001) {
                if (bBingo) break;
                distribuisciCarichiSolaiAPannelli();
                distribuisciCarichiVerticaliSuiSetti();
                calcolaForzeSismiche();
                distribuisciCarichiOrizzontaliSuiSetti();
                for (int i = 1; i <= Piani.Count; i++) {
                    piano = Piani[i - 1];
                    for (int j = 1; j <= piano.Setti.Count; j++) {
                        SettoMurario set = piano.Setti[j - 1];
                        verificaSnellezzaDM87(piano, set);
                        verificaEccentricitaTrasversaleDM87(piano, set);
                        verificaEccentricitaLongitudinaleDM87(piano, set);
                    }
                }
                Cfin[0] = Cis;
                if (GetMinCisPF() <= 0) bBingo = true;
            }
            bBingo = false;
            curComb = 1;
            for (Cis = 0; Cis <= 0.101; Cis += 0.001) {
                if (bBingo) break;
                distribuisciCarichiSolaiAPannelli();
                distribuisciCarichiVerticaliSuiSetti();
                calcolaForzeSismiche();
                distribuisciCarichiOrizzontaliSuiSetti();
                for (int i = 1; i <= Piani.Count; i++) {
                    piano = Piani[i - 1];
                    for (int j = 1; j <= piano.Setti.Count; j++) {
                        SettoMurario set = piano.Setti[j - 1];
                        verificaSnellezzaDM87(piano, set);
                        verificaEccentricitaTrasversaleDM87(piano, set);
                        verificaEccentricitaLongitudinaleDM87(piano, set);
                    }
                }
                Cfin[1] = Cis;
                if (GetMinCisCC() <= 0) bBingo = true;
            }
            bBingo = false;
            curComb = 2;
            double imax;
            for (Cis = 0; Cis <= 0.101; Cis += 0.001) {
                if (bBingo) break;
                distribuisciCarichiSolaiAPannelli();
                distribuisciCarichiVerticaliSuiSetti();
                calcolaForzeSismiche();
                distribuisciCarichiOrizzontaliSuiSetti();
                for (int i = 1; i <= Piani.Count; i++) {
                    piano = Piani[i - 1];
                    for (int j = 1; j <= piano.Setti.Count; j++) {
                        SettoMurario set = piano.Setti[j - 1];
                        verificaSnellezzaDM87(piano, set);
                        verificaEccentricitaTrasversaleDM87(piano, set);
                        verificaEccentricitaLongitudinaleDM87(piano, set);
                    }
                }
                verificaRibaltamento();
                Cfin[2] = Cis;
                imax = 0;
                for (int k = 1; k <= SezioniPareti.Count; k++) {
                    SezioneParete sezpar = SezioniPareti[k - 1];
                    for (int j = 1; j <= Piani.Count; j++)
                        if (!Object.Equals(sezpar.Ms, null))
                            if (sezpar.Ms[j - 1] > 0.0)
                                if ((sezpar.Mr[j - 1] / sezpar.Ms[j - 1] * 100) > imax) imax = sezpar.Mr[j - 1] / sezpar.Ms[j - 1] * 100;
                }
                if (imax > 100) { bBingo = true; }
            }
            Cis = cisold;
        }

        /// <summary>
        /// Computes stabilising (Ms) and overturning (Mr) moments per unit length for the stack
        /// starting at this piece, about the face farther from the floor's load centre. Each piece,
        /// up to the first opening strip or the top, adds its weight times its distance to that
        /// face to Ms. It also adds weight times Cis*Cbeta times the height of its mid-point above
        /// the starting level to Mr. Slab reactions, ring beams and the wall's tie force are added
        /// too, and the results are stored on the starting piece.
        /// </summary>
        public void VerificaRibaltamentoParete(int numParete, SettoMurario setto)
        {
            SettoMurario setto1 = setto;
            Piano piano = Piani[setto.piano - 1];
            Pannello letp;
            Solaio solaio;
            Parete p;
            SistemaRiferimento2D sr = new SistemaRiferimento2D(setto1.xc, setto1.yc, setto1.alfa, false);
            point2D pc = new point2D();
            point2D pa = new point2D();
            point2D p1 = new point2D(0, -setto1.t / 2);
            point2D p2 = new point2D(0, setto1.t / 2);
            point2D pp = new point2D();
            point2D p3 = new point2D(piano.Xg, piano.Yg);
            double Ms, Mr, h, hs, vd;
            double d;
            Ms = Mr = 0;
            sr.Local2Global(p1); sr.Local2Global(p2);
            // The pivot face is the one farther from Xg, Yg, then expressed in the piece frame.
            if (p1.getDist(p3) > p2.getDist(p3)) pp.set(p1.x, p1.y); else pp.set(p2.x, p2.y);
            sr.Global2Local(pp);

            h = GetQuotaPiano(setto.piano - 1);
            while (!Object.Equals(setto, null) && !setto.isApe) {
                piano = Piani[setto.piano - 1];
                if (setto.pan > piano.Pannelli.Count) SetError(Err.Internal);
                letp = piano.Pannelli[setto.pan - 1];
                //......momento stabilizzante per l'azione assiale verticale..........			
                hs = GetQuotaPiano(setto.piano - 1);
                vd = GetQuotaPiano(setto.piano);
                pc.set(setto.xc, setto.yc);
                sr.Global2Local(pc);

                d = pp.y - pc.y;
                // Per unit length: e.g. Pp 30 on b 3 gives 10, which at distance 0.15 adds 1.5 to
                // Ms; with Cis 0.1, Cbeta 1 and a lever of 1.5, Mr grows by 1.5.
                Ms += setto.Pp[curComb] / setto.b * Math.Abs(d);// ------------> solo peso setto
                Mr += (setto.Pp[curComb] / setto.b * Cis * Cbeta * (hs + setto.Gethm() / 2 - h));
                if (letp.Qd > 0) {
                    Ms += letp.Qd * Math.Abs(d);
                    Mr += (letp.Qd * Cis * Cbeta * (hs + setto.Gethm() / 2 - h));
                }
                //.......................momento dovuto alla reazione d'appoggio dei solai........................
                if (setto.N2s[curComb] > 0 && letp.solaioSx > 0) {
                    solaio = piano.Solai[letp.solaioSx - 1];
                    pa.set(solaio.xg, solaio.yg);
                    sr.Global2Local(pa);
                    // A slab on the side away from the pivot acts with lever |pp.y| + t/ecc_solai,
                    // and one on the same side with |pp.y| - t/ecc_solai.
                    if (pa.y * pp.y < 0) Ms += (setto.N2s[curComb] / setto.b) * (Math.Abs(pp.y) + setto.t / ecc_solai); else Ms += (setto.N2s[curComb] / setto.b) * (Math.Abs(pp.y) - setto.t / ecc_solai);
                    // Without a ring beam, the slab reaction also pushes outward at the floor top
                    // vd.
                    if (letp.cordolo == 0) Mr += (setto.N2s[curComb] / setto.b) * Cis * Cbeta * (vd - h);
                }
                if (setto.N2d[curComb] > 0 && letp.solaioDx > 0) {
                    solaio = piano.Solai[letp.solaioDx - 1];
                    pa.set(solaio.xg, solaio.yg);
                    sr.Global2Local(pa);
                    if (pa.y * pp.y < 0) Ms += (setto.N2d[curComb] / setto.b) * (Math.Abs(pp.y) + setto.t / ecc_solai); else Ms += (setto.N2d[curComb] / setto.b) * (Math.Abs(pp.y) - setto.t / ecc_solai);
                    if (letp.cordolo == 0) Mr += (setto.N2d[curComb] / setto.b) * Cis * Cbeta * (vd - h);
                }
                //.......................momento dato dai cordoli.........................
                if (letp.cordolo > 0) {
                    tipoCordolo = TipiCordoli[letp.cordolo - 1];
                    Ms += tipoCordolo.Sforzo * (vd - h);
                }
                p = piano.Pareti[numParete - 1];
                if (p.tiro != 0) {
                    Ms += p.tiro / p.GetL(piano) * (vd - h);
                }
                // piano superiore
                setto = GetSettoSup(setto, setto.xver) as SettoMurario;
            }
            setto1.Ms = Ms; setto1.Mr = Mr;
        }
        /// <summary>
        /// For each section, starts at its first-floor piece and climbs. Each piece above gets
        /// VerificaRibaltamentoParete, its Ms/Mr are stored per floor in the section, and
        /// sezpar.piano records the floor with the smallest Ms/Mr. The first-floor piece itself is
        /// not evaluated.
        /// </summary>
        private void verificaRibaltamento()
        {
            double minris;
            Piano piano = Piani[0];
            SettoMurario setto;
            for (int i = 1; i <= SezioniPareti.Count; i++) {
                SezioneParete sezpar = SezioniPareti[i - 1];
                setto = piano.Setti[sezpar.isetto - 1];
                // xver guides GetSettoSup to the section's position inside the piece.
                setto.xver = sezpar.xp;
                sezpar.piano = 1;
                minris = 1000;
                while (!Object.Equals(setto, null)) {
                    setto = GetSettoSup(setto, setto.xver) as SettoMurario;
                    if (Object.Equals(setto, null)) break;
                    if (sezpar.num > 0 && sezpar.num <= piano.Pareti.Count) VerificaRibaltamentoParete(sezpar.num, setto);
                    sezpar.Ms[setto.piano - 1] = setto.Ms;
                    sezpar.Mr[setto.piano - 1] = setto.Mr;
                    if (setto.Mr != 0 && (setto.Ms / setto.Mr) < minris) { minris = setto.Ms / setto.Mr; sezpar.piano = setto.piano; }
                }
            }
        }

        /// <summary>
        /// Runs the checks piece by piece in a fixed order. Slenderness comes first because lambda
        /// feeds the tables, and eccentricities next because e1..e3 and eb feed the compression
        /// checks. pannello is set first because the compression checks read pannello.mat before
        /// reassigning it.
        /// </summary>
        private void verificheLocaliDM87()
        {
            for (int i = 1; i <= Piani.Count; i++) {
                Piano piano = Piani[i - 1];
                for (int j = 1; j <= piano.Setti.Count; j++) {
                    SettoMurario setto = piano.Setti[j - 1];
                    pannello = piano.Pannelli[setto.pan - 1];
                    verificaSnellezzaDM87(piano, setto);
                    verificaEccentricitaTrasversaleDM87(piano, setto);
                    verificaEccentricitaLongitudinaleDM87(piano, setto);
                    verificaCompressioneInTestaDM87(piano, setto);
                    verificaCompressioneAlCentroDM87(piano, setto);
                    verificaCompressioneAlPiedeDM87(piano, setto);
                    verificaPressoFlessioneAllaBaseDM87(piano, setto);
                    verificaAlTaglioBaseDM87(piano, setto);
                }
            }

        }
        /// <summary>
        /// Ground pressure under each first-floor piece on a footing B = t + 2*am. With e1 within
        /// B/6 the pressure is linear, N/(b*B)*(1 +- 6e/B); beyond that only a contact length
        /// 3*(B/2 - e) bears, with peak 2N/(b*that length). E.g. N 100, b 2 and B 0.5 give 40 and
        /// 160 for e 0.05, and for e 0.1 a length of 0.45 and a peak of 222.
        /// </summary>
        private void verificaFondazioniDM88()
        {
            piano = Piani[0];
            for (int i = 1; i <= piano.Setti.Count; i++) {
                SettoMurario setto = piano.Setti[i - 1];
                pannello = piano.Pannelli[setto.pan - 1];
                tipoFondazione = TipiFondazioni[pannello.mat];
                tipoMuratura = TipiMurature[tipoFondazione.tipom];
                setto.B = setto.t + 2 * tipoFondazione.am;
                if (setto.e1[curComb] <= setto.B / 6) {
                    setto.sminDm88[this.curComb] = setto.Nb[this.curComb] / (setto.b * setto.B) * (1 - 6 * setto.e1[this.curComb] / setto.B);
                    setto.smaxDm88[this.curComb] = setto.Nb[this.curComb] / (setto.b * setto.B) * (1 + 6 * setto.e1[this.curComb] / setto.B);
                } else {
                    double v = 3 * (setto.B / 2 - setto.e1[this.curComb]);
                    setto.sminDm88[this.curComb] = 0;
                    setto.smaxDm88[this.curComb] = 2 * setto.Nb[this.curComb] / (setto.b * v);
                }
                sigmaamm = tipoFondazione.sa;
                // 1 when both edge pressures stay within sa, otherwise 0.
                setto.bVerifiche[4, curComb] = Convert.ToInt16((setto.sminDm88[curComb] <= sigmaamm && setto.smaxDm88[curComb] <= sigmaamm));
            }
        }


        private void VerificaSemplificataNoSisma()
        {
        }
        private void calcolaSpettroDiProgettoNTC08()
        {
        }
        private void VerificaTiranti()
        {
        }
        private void VerificaSemplificataSisma()
        {
        }
        private void VerificaSemplificataOrd3274()
        {
        }
        /// <summary>
        /// Transverse eccentricities. Slab reactions act t/ecc_solai off the axis, signed by the
        /// side their slab's centroid lies on, and loads from above act at posSup. e1 is their
        /// load-weighted mean at the top; e3 is the same moment over the full load at the foot plus
        /// h/200; e2 is half of e3 plus Mv/Nc. E.g. N2s 10 on the positive side, N1 20, posSup
        /// 0.05, t 0.3 and ecc_solai 6 give e1 = (10*0.05 + 20*0.05)/30 = 0.05.
        /// </summary>
        private void verificaEccentricitaTrasversaleDM87(Piano piano, SettoMurario setto)
        {
            retta ret = new retta(false);
            double v;
            double xg;
            double ex, ey;
            double e1, e2;
            double deltap;
            double t1 = 0, t2 = 0;
            double t3, t4;
            Solaio solaio1, solaio2;
            Pannello pannello = piano.Pannelli[setto.pan - 1];
            ret.rettaIncl(setto.xc, setto.yc, setto.alfa);
            // se il setto ricade su un solaio già definito
            if (pannello.solaioSx > 0) {
                solaio1 = piano.Solai[pannello.solaioSx - 1];
                t1 = ret.getDistPunto(solaio1.xg, solaio1.yg);
            }
            if (pannello.solaioDx > 0) {
                solaio2 = piano.Solai[pannello.solaioDx - 1];
                t2 = ret.getDistPunto(solaio2.xg, solaio2.yg);
            }
            e1 = setto.posSup;e2 = setto.t / ecc_solai;
            deltap = 0;
            if (setto.N2s[curComb] != 0 && t1 != 0) ex = setto.N2s[curComb] * Math.Abs(t1) / t1; else ex = 0;
            if (setto.N2d[curComb] != 0 && t2 != 0) ey = setto.N2d[curComb] * Math.Abs(t2) / t2; else ey = 0;
            // h/200 is the least value allowed for e2 and e3.
            double st = setto.h / 200;
            if (setto.Nc[curComb] != 0) v = setto.Mv[curComb] / setto.Nc[curComb]; else v = 0;
            if (setto.N2s[curComb] + setto.N2d[curComb] + setto.N1[curComb] + setto.N1Ape[curComb] != 0)
                deltap = (ex * e2 + ey * e2 + (setto.N1[curComb] + setto.N1Ape[curComb]) * e1 + (setto.Nbalc[curComb]*setto.lBalc/8)) / (setto.N2s[curComb] + setto.N2d[curComb] + setto.N1[curComb] + setto.N1Ape[curComb] + setto.Nbalc[curComb]);
            setto.e1[curComb] = Math.Abs(deltap);
            if (setto.N2s[curComb] + setto.N2d[curComb] > 0) {
                t3 = setto.PesoApeN1[curComb] * ex / Math.Abs(setto.N2s[curComb] + setto.N2d[curComb]);
                t4 = setto.PesoApeN1[curComb] * ey / Math.Abs(setto.N2s[curComb] + setto.N2d[curComb]);
            } else {
                t3 = 0;
                t4 = 0;
            }
            if (setto.N2s[curComb] + setto.N2d[curComb] + setto.N1[curComb] + setto.N1Ape[curComb] != 0)
                xg = ((ex + t3) * e2 + (ey + t4) * e2 + (setto.N1[curComb] + setto.N1Ape[curComb]) * e1)
                    / (setto.N2s[curComb] + setto.N2d[curComb] + setto.N1[curComb] + setto.N1Ape[curComb] + setto.Pp[curComb] + setto.PesoApe[curComb] + setto.PesoApeN1[curComb]);
            else
                xg = 0;
            setto.e3[curComb] = Math.Abs(xg) + Math.Abs(st);
            setto.et3[curComb] = Math.Abs(xg);
            setto.e2[curComb] = setto.e3[curComb] / 2 + Math.Abs(v);
            if (setto.e2[curComb] < st) setto.e2[curComb] = st;
            if (setto.e3[curComb] < st) setto.e3[curComb] = st;
            // identico a DM87
            if (setto.e1[curComb] > setto.t / 3) AddError("setto[%i.%i]: e1(%5.2f) maggiore di 1/3*t(%5.2f)" + this.Piani.IndexOf(piano).ToString() + piano.Setti.IndexOf(setto).ToString() + 1.ToString() + setto.e1?.ToString() + (setto.t / 3).ToString());
            if (setto.e2[curComb] > setto.t / 3) AddError("setto[%i.%i]: e2(%5.2f) maggiore di 1/3*t(%5.2f)" + this.Piani.IndexOf(piano).ToString() + piano.Setti.IndexOf(setto).ToString() + 1.ToString() + setto.e2[curComb].ToString() + (setto.t / 3).ToString());
            if (setto.e3[curComb] > setto.t / 3) AddError("setto[%i.%i]: e3(%5.2f) maggiore di 1/3*t(%5.2f)" + this.Piani.IndexOf(piano).ToString() + piano.Setti.IndexOf(setto).ToString() + 1.ToString() + setto.e1?.ToString() + (setto.t / 3).ToString());
        }
        /// <summary>
        /// eb = Mb/Nb, or 0 with no axial load; a value above 1.3*b/6 (e.g. 0.65 for b = 3) goes to
        /// AddError, which throws.
        /// </summary>
        private void verificaEccentricitaLongitudinaleDM87(Piano piano, SettoMurario setto)
        {
            if (setto.Nb[curComb] != 0) setto.eb[curComb] = setto.Mb[curComb] / setto.Nb[curComb]; else setto.eb[curComb] = 0;
            // stando a quanto riportato nel manuale la cosa sarebbe giustificata perchè
            //maggiorando eb si ottengono maggiori stress in testa e in coda al setto.
            if (setto.eb[curComb] > 1.30 * setto.b / 6)
                AddError("setto[%i.%i]: eb(%5.2f) maggiore di 1/3*b/6(%5.2f)" + this.Piani.IndexOf(piano).ToString() + piano.Setti.IndexOf(setto).ToString() + 1.ToString() + setto.eb[curComb].ToString() + (1.3 * setto.b / 6).ToString());
        }
        /// <summary>
        /// Compression at the top. For Normativa 0, m1 = 6*e1/t (e.g. e1 0.05 and t 0.3 give 1);
        /// the stress Nt/(fi*A) from the table, reduced by PretV with Nt recomputed, is compared
        /// with sk/gamma_m. Otherwise GetNMultimi gives the capacity along the load direction with
        /// fd = 0.85*sk/gamma_m, and eta = |(Nu, Mu)|/|(N, M)|; the flag finally kept requires eta
        /// of at least 1.5. Reads pannello.mat from the cursor set by the caller.
        /// </summary>
        private void verificaCompressioneInTestaDM87(Piano piano, SettoMurario setto)
        {
            if (this.Piani.IndexOf(piano) == 0) {
                tipoFondazione = TipiFondazioni[pannello.mat];
                tipoMuratura = TipiMurature[tipoFondazione.tipom];
            } else
                tipoMuratura = TipiMurature[pannello.mat];
            if (Normativa == 0) {
                setto.m1[this.curComb] = 6 * setto.e1[this.curComb] / setto.t;
                setto.fit1[this.curComb] = GetTabellaFIDM87(piano, setto, setto.lambda, setto.m1[this.curComb]);
                setto.sigmactDm87[curComb] = setto.Nt[curComb] / (setto.fit1[this.curComb] * setto.area);
                pannello = piano.Pannelli[setto.pan - 1];
                if (pannello.PretV != 0) {
                    setto.sigmactDm87[curComb] -= pannello.PretV;
                    setto.Nt[curComb] = setto.sigmactDm87[curComb] * (setto.fit1[curComb] * setto.area);
                }
                double sigma = tipoMuratura.sk / GetGamma_m();
                setto.bVerifiche[0, curComb] = Convert.ToInt16((setto.sigmactDm87[curComb] <= sigma));
            } else {
                double Nu = 0, Mu = 0;
                double fi1;
                double b0 = setto.b;
                double t0 = setto.t;
                double N_a = setto.Nt[this.curComb];
                double M_a = N_a * setto.e1[curComb];
                fi1 = 0.85 * tipoMuratura.sk / GetGamma_m();
                if (GetNMultimi(b0, t0, fi1, N_a, M_a, ref Nu, ref Mu)) {

                    setto.Nu_t[this.curComb] = Nu;
                    setto.Mu_t[this.curComb] = Mu;
                    if (N_a > 0 || M_a > 0) {
                        setto.eta_t[curComb] = Math.Sqrt(Math.Pow(Nu, 2) + Math.Pow(Mu, 2)) / (Math.Sqrt(N_a * N_a + M_a * M_a));
                        setto.bVerifiche[0, curComb] = Convert.ToInt16(setto.eta_t[curComb] >= 1.0);
                    } else {
                        setto.eta_t[curComb] = 0;
                        setto.bVerifiche[0, curComb] = 1;
                    }
                    setto.bVerifiche[0, curComb] = Convert.ToInt16(setto.eta_t[curComb] >= 1.5);
                } else {
                    setto.Nu_t[this.curComb] = setto.Mu_t[this.curComb] = 0;
                    setto.eta_t[curComb] = -1.0;
                    setto.bVerifiche[0, curComb] = 0;
                }
            }
            // An out-of-range eccentricity or slenderness overrides the flag with -1.
            if (Normativa == 0) {
                if (setto.e1[curComb] > setto.t / 3) setto.bVerifiche[0, curComb] = -1;
                if (setto.lambda > 20 || setto.m1[curComb] > 2) setto.bVerifiche[0, curComb] = -1;
            } else if (Normativa == 1) {
                if (setto.lambda > 20) setto.bVerifiche[0, curComb] = -1;
            }
        }
        /// <summary>
        /// Same scheme at mid-height, using Nc, e2 and row 1; in the capacity branch the flag needs
        /// eta of at least 1.
        /// </summary>
        private void verificaCompressioneAlCentroDM87(Piano piano, SettoMurario setto)
        {
            if (this.Piani.IndexOf(piano) == 0) {
                tipoFondazione = TipiFondazioni[pannello.mat];
                tipoMuratura = TipiMurature[tipoFondazione.tipom];
            } else
                tipoMuratura = TipiMurature[pannello.mat];
            double Nu = 0, Mu = 0;
            double fi;
            double b0, t0, Nc, Mc;
            if (Normativa == 0) {
                setto.m2[this.curComb] = 6 * setto.e2[this.curComb] / setto.t;
                setto.fit2[this.curComb] = GetTabellaFIDM87(piano, setto, setto.lambda, setto.m2[this.curComb]);
                setto.sigmaccDm87[curComb] = setto.Nc[curComb] / (setto.fit2[this.curComb] * setto.area);
                pannello = piano.Pannelli[setto.pan - 1];
                if (pannello.PretV != 0) {
                    setto.sigmaccDm87[curComb] -= pannello.PretV;
                    setto.Nc[curComb] = setto.sigmaccDm87[curComb] * (setto.fit2[curComb] * setto.area);
                }
                sigmaamm = tipoMuratura.sk / GetGamma_m();
                setto.bVerifiche[1, curComb] = Convert.ToInt16((setto.sigmaccDm87[curComb] <= sigmaamm));
            } else {
                fi = 0.85 * tipoMuratura.sk / GetGamma_m();
                b0 = setto.b;
                t0 = setto.t;
                Nc = setto.Nc[this.curComb];
                Mc = Nc * setto.e2[curComb];
                if (GetNMultimi(b0, t0, fi, Nc, Mc, ref Nu, ref Mu)) {
                    setto.Nu_c[this.curComb] = Nu;
                    setto.Mu_c[this.curComb] = Mu;
                    if (Nc > 0 || Mc > 0) {
                        setto.eta_c[curComb] = Math.Sqrt(Math.Pow(Nu, 2) + Math.Pow(Mu, 2)) / (Math.Sqrt(Nc * Nc + Mc * Mc));
                        setto.bVerifiche[1, curComb] = Convert.ToInt16(setto.eta_c[curComb] >= 1.0);
                    } else {
                        setto.eta_c[curComb] = 0;
                        setto.bVerifiche[1, curComb] = 1;
                    }
                } else {
                    setto.Nu_c[this.curComb] = setto.Mu_c[this.curComb] = 0;
                    setto.eta_c[curComb] = -1.0;
                    setto.bVerifiche[1, curComb] = 0;
                }
            }
            if (Normativa == 0) {
                if (setto.e2[curComb] > setto.t / 3) setto.bVerifiche[1, curComb] = -1;
                if (setto.lambda > 20 || setto.m2[curComb] > 2) setto.bVerifiche[1, curComb] = -1;
            } else if (Normativa == 1) {
                if (setto.lambda > 20) setto.bVerifiche[1, curComb] = -1;
            }
        }
        /// <summary>
        /// Same scheme at the foot, using Nb, e3 and row MAXPIANI, without the PretV reduction.
        /// </summary>
        private void verificaCompressioneAlPiedeDM87(Piano piano, SettoMurario setto)
        {
            if (this.Piani.IndexOf(piano) == 0) {
                tipoFondazione = TipiFondazioni[pannello.mat];
                tipoMuratura = TipiMurature[tipoFondazione.tipom];
            } else
                tipoMuratura = TipiMurature[pannello.mat];
            double Nu = 0, Mu = 0;
            double fi;
            double b0, t0, Nb, Mb;
            if (Normativa == 0) {
                setto.m3[this.curComb] = 6 * setto.e3[this.curComb] / setto.t;
                setto.fit3[this.curComb] = GetTabellaFIDM87(piano, setto, setto.lambda, setto.m3[this.curComb]);
                setto.sigmacpDm87[curComb] = setto.Nb[curComb] / (setto.fit3[this.curComb] * setto.area);
                pannello = piano.Pannelli[setto.pan - 1];
                sigmaamm = tipoMuratura.sk / GetGamma_m();
                setto.bVerifiche[MAXPIANI, curComb] = Convert.ToInt16((setto.sigmacpDm87[curComb] <= sigmaamm));
            } else {
                fi = 0.85 * tipoMuratura.sk / GetGamma_m();
                b0 = setto.b;
                t0 = setto.t;
                Nb = setto.Nb[curComb];
                Mb = Nb * setto.e3[curComb];
                if (GetNMultimi(b0, t0, fi, Nb, Mb, ref Nu, ref Mu)) {
                    setto.Nu_b[this.curComb] = Nu;
                    setto.Mu_b[this.curComb] = Mu;
                    if (Nb > 0 || Mb > 0) {
                        setto.eta_b[curComb] = Math.Sqrt(Math.Pow(Nu, 2) + Math.Pow(Mu, 2)) / (Math.Sqrt(Nb * Nb + Mb * Mb));
                        setto.bVerifiche[MAXPIANI, curComb] = Convert.ToInt16((setto.eta_b[curComb] >= 1.0));
                    } else {
                        setto.eta_b[curComb] = 0;
                        setto.bVerifiche[MAXPIANI, curComb] = 1;
                    }
                } else {
                    setto.Nu_b[this.curComb] = setto.Mu_b[this.curComb] = 0;
                    setto.eta_b[curComb] = -1.0;
                    setto.bVerifiche[MAXPIANI, curComb] = 0;
                }
            }
            if (Normativa == 0) {
                if (setto.e3[curComb] > setto.t / 3) setto.bVerifiche[MAXPIANI, curComb] = -1;
                if (setto.lambda > 20 || setto.m3[curComb] > 2) setto.bVerifiche[MAXPIANI, curComb] = -1;
            } else if (Normativa == 1) {
                if (setto.lambda > 20) setto.bVerifiche[MAXPIANI, curComb] = -1;
            }
        }
        /// <summary>
        /// In-plane bending at the base. For Normativa 0, the stress Nb/(fi_t*fi_b*A) combines the
        /// slenderness factor for the foot eccentricity without h/200 and a zero-slenderness factor
        /// for mb = 6*eb/b. Otherwise the moment capacity is 0.5*sigma0*b^2*t*(1 -
        /// sigma0/(0.85*fcd)), e.g. sigma0 0.2, b 2, t 0.3 and fcd 1 give 0.092, compared with Mb;
        /// tipoMuratura there is the one left by the preceding checks.
        /// </summary>
        private void verificaPressoFlessioneAllaBaseDM87(Piano piano, SettoMurario setto)
        {
            if (Normativa == 0) {
                setto.mb[this.curComb] = 6 * setto.eb[this.curComb] / setto.b;
                setto.mt3[curComb] = 6 * setto.et3[curComb] / setto.t;
                setto.fitt3[this.curComb] = GetTabellaFIDM87(piano, setto, setto.lambda, setto.mt3[this.curComb]);
                setto.fib[this.curComb] = GetTabellaFIDM87(piano, setto, 0, setto.mb[this.curComb]);
                double vv = (setto.fitt3[this.curComb]);

                // A zero product would be divided by, so it is reported through AddError, which
                // throws.
                if (vv * setto.fib[curComb] * setto.area == 0) {
                    AddError("il setto %i del piano %i ha una area uguale a zero" + this.Piani.IndexOf(piano).ToString() + piano.Setti.IndexOf(setto).ToString() + 1.ToString());
                    setto.bVerifiche[2, curComb] = -1;
                } else {
                    setto.sigmapfDm87[curComb] = setto.Nb[curComb] / (vv * setto.fib[curComb] * setto.area);
                    pannello = piano.Pannelli[setto.pan - 1];

                    if (Piani.IndexOf(piano) == 0) {
                        tipoFondazione = TipiFondazioni[pannello.mat];
                        tipoMuratura = TipiMurature[tipoFondazione.tipom];
                    } else {
                        tipoMuratura = TipiMurature[pannello.mat];
                    }
                    sigmaamm = tipoMuratura.sk / GetGamma_m();
                    setto.bVerifiche[2, curComb] = Convert.ToInt16((setto.sigmapfDm87[curComb] <= sigmaamm));
                    if (setto.eb[curComb] > 1.30 * setto.b / 6) setto.bVerifiche[2, curComb] = -1;
                    if ((setto.lambda > 20 || setto.m3[curComb] > 2) || (setto.mb[curComb] > 2)) setto.bVerifiche[2, curComb] = -1;
                }
            } else {
                double N;
                double fcd = tipoMuratura.sk / GetGamma_m();
                N = setto.Nb[curComb] / setto.area;
                setto.Mu[curComb] = 0.5 * N * Math.Pow(setto.b, 2) * setto.t * (1 - N / (0.85 * fcd));
                setto.bVerifiche[2, curComb] = Convert.ToInt16((setto.Mb[curComb] <= setto.Mu[curComb]));
            }
        }
        /// <summary>
        /// Shear at the base. For Normativa 0, beta is 1 while 6*eb/b is at most 1, 1.5 - 3*eb/b up
        /// to 1.3 (e.g. 0.9 at 1.2), and beyond that beta and tau take the marker 20000; tau =
        /// V/(beta*A) is compared with (tk + 0.4*Nb/A)/gamma_m. Otherwise the resisting area
        /// shrinks to 3*(b/2 - eb)*t once eb passes b/6 (e.g. b 3 and eb 0.8 give 2.1*t), and Tult
        /// = area*(tk + 0.4*Nb/area)/gamma_m is compared with |V|.
        /// </summary>
        private void verificaAlTaglioBaseDM87(Piano piano, SettoMurario setto)
        {
            if (Normativa == 0) {
                setto.beta[curComb] = 1;
                if (6 * setto.eb[curComb] / setto.b > 1.0 && 6 * setto.eb[curComb] / setto.b <= 1.3)
                    setto.beta[curComb] = 1.5 - 3 * setto.eb[curComb] / setto.b;
                if (6 * setto.eb[curComb] / setto.b <= 1.0 ||
                    6 * setto.eb[curComb] / setto.b > 1.0 && 6 * setto.eb[curComb] / setto.b <= 1.3)
                    setto.tauDm87[curComb] = setto.V[curComb] / (setto.beta[curComb] * setto.area);
                else {
                    setto.beta[curComb] = 20000;
                    setto.tauDm87[curComb] = 20000;
                }
                pannello = piano.Pannelli[setto.pan - 1];
                if (Piani.IndexOf(piano) == 0) {
                    tipoFondazione = TipiFondazioni[pannello.mat];
                    tipoMuratura = TipiMurature[tipoFondazione.tipom];
                } else
                    tipoMuratura = TipiMurature[pannello.mat];
                double tauk = tipoMuratura.tk + 0.4 * setto.Nb[curComb] / setto.area;
                tauamm = tauk / GetGamma_m();
                setto.bVerifiche[3, curComb] = Convert.ToInt16((Math.Abs(setto.tauDm87[curComb]) <= tauamm));
            } else {
                double a = setto.area;
                double Tult;
                if (setto.eb[curComb] > setto.b / 6) {
                    double x = setto.b / 2 - setto.eb[curComb];
                    a = 3 * x * setto.t;
                }
                if (a != 0) Tult = tipoMuratura.tk + 0.4 * setto.Nb[curComb] / a; else Tult = 0;
                if (a < 0) setto.Tult[curComb] = 0; else setto.Tult[curComb] = a * Tult / GetGamma_m();

                setto.bVerifiche[3, curComb] = Convert.ToInt16((Math.Abs(setto.V[curComb]) <= Math.Abs(setto.Tult[curComb])));
            }
        }
        /// <summary>
        /// Builds the geometry in dependency order: slab sides of each panel, then pieces from
        /// panels, walls from panels, and extents from pieces and slabs.
        /// </summary>
        private void generaModello()
        {
            if (this.Nodi.Count == 0) SetError("Non esistono nodi");
            assegnaSolaiAiPannelli();
            calcolaRialzi();
            generaSetti();
            generaPareti();
            calcDim();
        }
        /// <summary>
        /// Main entry. It builds the model and runs combination 0, which gives the load and
        /// stiffness centres; these are computed only here and reused afterwards. Then come the
        /// optional verificaPorCM81 capacities, the collapse sweeps and overturning. Combinations 1
        /// and 2 are then reloaded and checked, and the utilisation percentages are gathered last.
        /// </summary>
        public void calculate()
        {
            generaModello();
            this.IsCalc = false;
            if (Normativa == 1) calcolaSpettroDiProgettoNTC08();
            // Combination 0 feeds baricentroMasse, which reads Nb[0].
            curComb = 0;
            assegnaSolaiAiPannelli();
            calcolaRialzi();
            generaSetti();
            generaPareti();
            impostaSezioniPareteDaVerificare();
            if (bOpt_VerL61_98) VerificaTiranti();
            calcolaTiriAllePareti();
            distribuisciCarichiSolaiAPannelli();
            distribuisciCarichiVerticaliSuiSetti();
            baricentroMasse();
            baricentroRigidezze();
            calcolaForzeSismiche();
            distribuisciCarichiOrizzontaliSuiSetti();
            // verificaPorCM81 needs Kx, Ky, Xr, Yr, Jr, Xg and Yg from the steps just before.
            if (Cis > 0.0 && bOpt_AnaPor == true) verificaPorCM81();
            if ((bOpt_VerL61_98 && bOpt_MeccCollassoRis == true) || (bOpt_MeccCollassoRel == true)) calcolaSicurezzaCollasso();
            if (bOpt_VerL61_98 == true) verificaRibaltamento();
            //----verifica murature------
            for (curComb = 1; curComb <= 2; curComb++) {
                distribuisciCarichiSolaiAPannelli();
                distribuisciCarichiVerticaliSuiSetti();
                calcolaForzeSismiche();
                distribuisciCarichiOrizzontaliSuiSetti();
                if (bOpt_VerLocaliDM87 == true) verificheLocaliDM87();
                else if (TipoVerifica == 1) {
                    for (int j = 1; j <= Piani.Count; j++) {
                        Piano pii = Piani[j - 1];
                        for (int k = 1; k <= pii.Setti.Count; k++) {
                            SettoMurario set = pii.Setti[k - 1];
                            verificaSnellezzaDM87(pii, set);
                        }
                    }
                }
                if (bOpt_VerTerrenoDM88 == true) verificaFondazioniDM88();
            }
            // Called again so that areaSolai reflects the slab areas computed during load
            // distribution.
            calcDim();
            calcolaImpegni();
            //----effettua calcoli caratteristici----
            if (Normativa == 0 && TipoVerifica == 1 && Cis == 0) VerificaSemplificataNoSisma();
            else if (Normativa == 0 && TipoVerifica == 1 && Cis > 0) VerificaSemplificataSisma();
            else if (Normativa == 1) VerificaSemplificataOrd3274();

            this.IsCalc = true;
            // Leaves curComb on combination 1 after calcolaImpegni ran it up to 3.
            curComb = 1;
        }
    }
}
