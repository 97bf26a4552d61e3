/*
 * Computes flue-gas temperatures, pressure losses and draught checks for a chimney system under
 * several conditions, using gas-property formulas kept as static methods. One path runs init,
 * calcolicanaledifumo and calcolicamino, in that order via calcola, on the scalar fields of this
 * instance. The other path, calculateCaminoSingolo and calculateCanneCollettive, works on the
 * lists of generators, segments, chimney tops and conditions, calling Tratto.calcola in repeated
 * passes until every segment has been computed from an already computed upstream element. The
 * static fields ta, sh, se and Funzionamento are shared by every instance and are rewritten during
 * a calculation, so results depend on the last writer. Per-condition results sit in four-element
 * arrays indexed by condition number minus one.
 */
using selneNor.core;
using System;
using System.Collections.Generic;

namespace selviRen
{
    /// <summary>
    /// UNI 10677 Impianto di smaltimento 
    /// Depressione o pressione
    /// </summary>
    public class ImpiantoSmaltimentoFumi
    {
        /// <summary>
        /// Matches the size of every per-condition array in Tratto; a fifth condition would index
        /// past them.
        /// </summary>
        public const int MAX_COND = 4;
        public static string[] _ListofTipoProgetto = { "Camino singolo UNI 13384-1", "Canne collettive UNI 10641" };
        public static string[] _ListofTipoFunzionamentoCamino = { "depressione", "pressione" };
        public static string[] _ListofTipoFunzionamento = { "Tiraggio naturale(pressione negativa)" };
        public static string[] _ListofTipoVerificaUNI13384 = { "A secco(senza condensazione)" };
        public static string[] _ListofTipoGeneratore = { "Caminetto" };
        public static string[] _ListofTipoCombustibile = { "Legna secca(umidità 23.1%)", "Legna umida(umidità 33.3%)" };
        
        public Ambiente ambiente;
        public List<Condizione> condizioni;
        public List<Generatore> generatori;
        public List<Tratto> tratti;
        public List<Comignolo> comignoli;


        /// <summary>
        /// Any value other than 0 selects the pressure-mode formulas in Tratto.calcola and skips
        /// the verification in calculateCaminoSingolo.
        /// </summary>
        public static int Funzionamento = 0; // 0 = depressione
        public static double RARIA = 288;
        public static double QUOTA = 50;
        /// <summary>
        /// sh and se are per-condition factors set through getSh and getSe before each condition.
        /// sh scales the wall and external thermal resistances; se scales the friction losses and
        /// the accelerating-velocity term.
        /// </summary>
        public static double sh = 1.0;
        public static double se = 1.0;
        /// <summary>
        /// Read by Ambiente's pressure, calcolaK, calcFrCondotto and calcolo_pressione. Overwritten
        /// by Tratto.calcola with the segment's Test, and by the scalar path with test_cf or
        /// test_cam.
        /// </summary>
        public static double ta = 20; // temperatura esterna

        public enum tGeneratore { caminetto, generatore, motore_endotermico };
        public enum tElemento { generatore, canale_fumi, canale_aria, condotto_fumi, condotto_aria, comignolo};
        public enum tCalcolo { camino_singolo_depressione, camino_singolo_pressione, canne_collettive };
        public enum tForma { circolare, rettangolare};

        /// <summary>
        /// One operating case. nome selects sh and se, Te replaces the ambient temperature, and
        /// qfoc and Tfumi are copied onto the generators. verifica receives the check result.
        /// </summary>
        public class Condizione
        {
            public string nome;
            public string descrizione;
            public double Te;         // temperatura esterna
            public double qfoc;       // potenza effettiva Kw
            public double Tfumi;
            public string verifica;
            public Condizione(string nome,string descrizione, double Te, double qfoc, double Tfumi)
            {
                this.nome = nome;
                this.descrizione = descrizione;
                this.Te = Te;
                this.qfoc = qfoc;
                this.Tfumi = Tfumi;
            }
            public void log()
            {
                Log.add("#CONDIZIONE: "+descrizione);
                Log.add("-Te[°C]: "+Te);
                Log.add("-Qfoc[kW]: " + qfoc);
                Log.add("-Tfumi[°C]: " + Tfumi);
            }

        }
        /// <summary>
        /// Air conditions for the list-based path. Te is set per condition, and Pv enters the
        /// chimney duct's pz.
        /// </summary>
        public class Ambiente
        {
            public double RARIA = 288;
            public double QUOTA = 50;
            public double Te=20; //temp esterna
            public double Pv=0;//pressione per vento
            /// <summary>
            /// Computes 97000·exp(−9.81·QUOTA/(RARIA·(273+ta))) using the class-wide static ta, not
            /// this object's Te. With QUOTA 50, RARIA 288 and ta 20 the exponent is −0.00581,
            /// giving ≈ 96438 Pa.
            /// </summary>
            public double getPressionARIA()
            {
                return 97000 * Math.Exp(-9.81 * QUOTA / (RARIA * (273 + ta)));
            }
            /// <summary>
            /// Air density p/(R·T) at the same static ta.
            /// </summary>
            public double getROEsterna()
            {
                return getPressionARIA() / (RARIA * (273 + ta));
            }
            public void log()
            {
                Log.add("#AMBIENTE");
                Log.add("-Te[°C]: " + Te);
            }



        }

        /// <summary>
        /// Cross-section in metres: dimensione1 is the diameter or width, dimensione2 the height of
        /// a rectangle, and iso_spess the insulation thickness. The setForma methods convert from
        /// millimetres.
        /// </summary>
        public class Forma
        {
            public tForma forma=tForma.circolare;
            public double dimensione1=0.120;
            public double dimensione2=0;
            public double iso_spess = 0 ;
        }
        /// <summary>
        /// Common base so that a segment can read the mass flow, temperatures and diameters of
        /// whatever lies upstream or downstream; cc is the 1-based condition number. bCalcolato
        /// gates the order of computation in Tratto.calcola.
        /// </summary>
        public class Elemento
        {
            public string Nome;
            public tElemento tipo;
            public bool bCalcolato;
            public string link;
            public string linkPos;

            public virtual double getDi() { return 0; }
            public virtual double getDu() { return 0; }
            public virtual double getTi(int cc) { return 0; }
            public virtual double getTu(int cc) { return 0; }
            public virtual double getQm(int cc) { return 0; }
        }


        /// <summary>
        /// A heat source. Its constructor marks it computed, so segments starting from it can run
        /// in the first pass.
        /// </summary>
        public class Generatore:Elemento
        {
            public tGeneratore tipoGen;
            public double Tfumi;  // temperatura fumi costante ad ogni potenzialità
            public double qfoc;  // potenza effettiva
            public double Du=0.120;
            public double co2p;
            public double Pw;
            public double Pb;

            /// <summary>
            /// Same temperature for every condition; the calculate methods overwrite Tfumi for each
            /// condition.
            /// </summary>
            public override double getDu() { return Du; }
            public override double getTu(int cc) { return Tfumi; }
            /// <summary>
            /// Mass flow 0.001·(3.75/co2p+0.053)·qfoc, whatever cc is. With co2p 8 and qfoc 26.88:
            /// 0.001·0.521·26.88 ≈ 0.01403.
            /// </summary>
            public override double getQm(int cc) { return 0.001 * (3.75 / co2p + 0.053) * qfoc; }



            public Generatore(string Nome, tGeneratore tipoGen, double qfoc, double co2p, double Tfumi, double Pw, double Pb, double D, string link)
            {
                this.Nome = Nome;
                tipo=tElemento.generatore;
                this.tipoGen = tipoGen;
                this.qfoc = qfoc;
                this.co2p = co2p;
                this.Tfumi = Tfumi;
                this.Pw = Pw;
                this.Pb = Pb;
                // The diameter arrives in millimetres and is stored in metres.
                this.Du = D/1000;
                bCalcolato = true;
                this.link = link;
            }
            /// <summary>
            /// Fills qfoc from nominal power and efficiency in percent only when it is zero, then
            /// keeps returning the stored value. For example, 25 at 93 gives ≈ 26.88.
            /// </summary>
            public double getQfoc(double qnom, double rend)
            {
                if (qfoc == 0)
                {
                    qfoc = qnom * 100 / rend;
                    return qfoc;
                }
                else
                    return qfoc;
            }
            public void log()
            {
                Log.add("#GENERATORE: " + Nome);
                Log.add("-Qfoc[kW]: " + qfoc);
                Log.add("-co2p[%]: " + co2p);
                Log.add("-Pw[Pa]: " + Pw);
                Log.add("-Pb[Pa]: " + Pb);
                Log.add("-D[mm]: " + Du*1000);
                Log.add("-M[kg/s]: " + getQm(0) );
            }

        }
        /// <summary>
        /// Chimney top. Its inlet and outlet temperatures both equal Te, which the calculate
        /// methods reset to the ambient Te for each condition.
        /// </summary>
        public class Comignolo : Elemento
        {
            public double Te;

            public Comignolo(string Nome, double Te)
            {
                this.Nome = Nome;
                tipo = tElemento.comignolo;
                this.Te = Te;
                bCalcolato = true;
            }


            /// <summary>
            /// Returns a fixed mass flow whatever the condition.
            /// </summary>
            public override double getQm(int cc) { return 0.01522; }  // at.  un solo generatore!!!
            public override double getTi(int cc) { return Te; }
            public override double getTu(int cc) { return Te;}
            public void log()
            {
                Log.add("#COMIGNOLO: " + Nome);
            }
        }
        /// <summary>
        /// A flue or air segment between two elements. Origine supplies the inlet flow and
        /// temperature, Destinazione the outlet diameter, and Immissione an extra inflow merged
        /// into the inlet temperature; Derivazione is only logged. Results for condition cc go into
        /// the arrays at cc−1.
        /// </summary>
        public class Tratto : Elemento
        {
               public Elemento Origine;
               public Elemento Destinazione;
               public Elemento Immissione=null;
               public Elemento Derivazione = null;
               public Forma forma = null;
               public Forma forma2 = null;

            /// <summary>
            /// These return values stored by calcola, so a downstream segment must wait until this
            /// one has been computed for the same condition.
            /// </summary>
            public override double getQm(int cc) { return M[cc - 1]; }
            public override double getTi(int cc) { return Ti[cc - 1]; }
            public override double getTu(int cc) { return Tu[cc - 1]; }
            /// <summary>
            /// Inlet and outlet size are both the first dimension, which is the width for
            /// rectangular shapes.
            /// </summary>
            public override double getDi() { return forma.dimensione1; }
            public override double getDu() { return forma.dimensione1; }


            /// <summary>
            /// Temperature outside the segment's wall. calcola iterates the mean gas temperature
            /// from the inlet value and writes Test into the static ta.
            /// </summary>
            public double Test = 20;
            public double pb = 0;
            public double rugosità = 0.001;
            public double lunghezza = 1.0;
            public double h = 0.5;
            public double kconcV = 1.5;
            public double alfaint = 0;
            public double alfaest = 8;
            /// <summary>
            /// Optional coefficients a+b·t+c·t² for the insulation conductivity; it needs three
            /// elements. When null, roccia is used instead.
            /// </summary>
            public double[] lambda = null;


            /// <summary>
            /// One slot per condition, up to MAX_COND.
            /// </summary>
            public double[] Vel = new double[4];
            public double[] Reynolds = new double[4];
            public double[] M = new double[4];
            public double[] fr = new double[4];
            public double[] Ti = new double[4];
            public double[] Tmedia = new double[4];
            public double[] Tu = new double[4];
            public double[] Tiob = new double[4];
            public double[] pd = new double[4];
            public double[] pc = new double[4];
            public double[] pt = new double[4];
            public double[] pgv = new double[4];
            public double[] prc = new double[4];
            public double[] pst = new double[4];
            public double[] pz = new double[4];


            public Tratto(string Nome, tElemento tipo, Elemento origine, Elemento destinazione, double L, double h, string link, string linkPos)
            {
                this.Nome = Nome;
                this.tipo = tipo;
                this.Origine = origine;
                this.Destinazione = destinazione;
                this.lunghezza = L;
                this.h = h;
                this.link = link;
                this.linkPos = linkPos;
                // Channels get an external coefficient of 8 and ducts 23; other types keep the
                // field default of 8.
                if (tipo == tElemento.canale_fumi || tipo == tElemento.canale_aria)
                    alfaest = 8;
                else
                if (tipo == tElemento.condotto_aria || tipo == tElemento.condotto_fumi)
                    alfaest = 23;

            }
            public string getNomeOrigine()
            {
                string s = "";
                if (Origine==null)
                    return "()";
                s = Origine.GetType().Name + "(" + Origine.Nome + ")";
                return s;
            }
            public string getNomeDestinazione()
            {
                string s = "";
                if (Destinazione == null)
                    return "()";
                s = Destinazione.GetType().Name + "(" + Destinazione.Nome + ")";
                return s;
            }
            /// <summary>
            /// Appends linkPos in brackets unless it is empty; "Tu" with linkPos "2" gives "Tu[2]".
            /// </summary>
            public string getVar(string name)
            {
                if (linkPos.Equals(""))
                    return name;
                return name + "[" + linkPos + "]";
            }
            public void setFormaCircolare(double diametro, double iso_spess)
            {
                forma = new Forma();
                forma.forma = tForma.circolare;
                forma.dimensione1 = diametro / 1000;
                forma.iso_spess =  iso_spess / 1000;
            }
            public void setFormaRettangolare(double B,double H, double iso_spess)
            {
                forma = new Forma();
                forma.forma = tForma.rettangolare;
                forma.dimensione1 = B / 1000;
                forma.dimensione2 = H / 1000;
                forma.iso_spess = iso_spess / 1000;
            }
            public void setFormaInternaCircolare(double diametro)
            {
                forma2 = new Forma();
                forma2.forma = tForma.circolare;
                forma2.dimensione1 = diametro / 1000;
            }
            public void setFormaInternaRettangolare(double B, double H )
            {
                forma2 = new Forma();
                forma2.forma = tForma.rettangolare;
                forma2.dimensione1 = B / 1000;
                forma2.dimensione2 = H / 1000;
            }
            /// <summary>
            /// Area is πd²/4 for a circle or B·H for a rectangle. Throws when forma is null, which
            /// check reports in calculateCaminoSingolo before any calculation.
            /// </summary>
            public double getArea()
            {
                double area = (Math.PI * (forma.dimensione1 * forma.dimensione1) / 4);
                if (forma.forma == tForma.rettangolare)
                    area = forma.dimensione1 * forma.dimensione2;

                return area;
            }
            /// <summary>
            /// When the origin is a segment, the inlet area is that segment's area, so the velocity
            /// change between the two sections can be computed. Otherwise it is this segment's own
            /// area.
            /// </summary>
            public double getAreaIn()
            {
                if (Origine != null && (Origine  is Tratto)) //origine è tratto!
                    return (Origine as Tratto).getArea();
                else
                    return getArea();

            }
            public double getRugRel()
            {
                // Relative roughness on the first dimension: 0.001 over 0.12 m gives ≈ 0.00833.
                return rugosità / forma.dimensione1;
            }
            public double getLci()
            {
                return forma.dimensione1;
            }
            /// <summary>
            /// The outer size adds one insulation thickness to the inner dimension, whereas
            /// calcFrCondotto adds two.
            /// </summary>
            public double getLce()
            {
                return forma.dimensione1 + forma.iso_spess;
            }
            /// <summary>
            /// Quadratic in t. At t=100: 0.03687+0.03945−0.000722 ≈ 0.0756.
            /// </summary>
            public static double roccia(double t)
            {
                double lamdaisol = 0.03687 + 3.945 * t * 100 / 1000000 - 7.22E-08 * t * t;
                return lamdaisol;
            }

            public double getLambda(double t)
            {
                if (lambda != null)
                    return lambda[0] + lambda[1]*t+ lambda[2] * t*t;
                return roccia(t);
            }

            /// <summary>
            /// Returns K·π·Di·L/(M·cp). K combines the internal film 1/αi with the wall conduction
            /// and external resistance scaled by sh. Conductivity and cp are taken at the mean of
            /// the gas temperature and the static ta. An M of zero divides by zero.
            /// </summary>
            public double calcolaK(double PL,double temp,double co2p, double M)
            {

                double DI = getLci();
                double DE = getLce();
                double ALFAI = ImpiantoSmaltimentoFumi.ALFAI(PL, DI, temp, rugosità, co2p, h, M);
                double fra = 1.0 / ALFAI;
                double fr1 = forma.dimensione1 / (alfaest * getLce());
                double tm = (temp + ImpiantoSmaltimentoFumi.ta) / 2;
                double lamdaisol = getLambda(tm);
                double fr2 = getLci() * Math.Log(getLce() /getLci()) / (2 * lamdaisol);
                double KAPPA_FIN = 1.0 / (fra + sh * (fr2 + fr1));
                double CAT = ImpiantoSmaltimentoFumi.calspec(tm, co2p);
                double coeff = KAPPA_FIN * Math.PI * DI * lunghezza / (M * CAT);
                


                return (coeff);
            }
            /// <summary>
            /// Returns calcolaK's value unchanged; tuscita and tmediafumi use it as their exponent.
            /// </summary>
            public double calcolaFattoreRaffreddamento(double PL, double temp, double co2p, double M)
            { 

                double coeff=calcolaK(PL, temp, co2p, M);
                double tm = (temp + ImpiantoSmaltimentoFumi.ta) / 2;
                double CAT = ImpiantoSmaltimentoFumi.calspec(tm, co2p);
                double fr = coeff;
                return (fr);

            }
            // stima delle perdite di carico dei cond fumi
            public double calcolaPerditaDiCarico(int cc, double PL, double temp, double co2p)
            {

                // Friction loss f·L·(½ρv²)/d plus the concentrated loss kconcV·½ρv², scaled by se.
                // It reads M[cc−1], so calcola must store the mass flow first. Reynolds is stored
                // as a side effect.
                double visco = ImpiantoSmaltimentoFumi.viscosita(PL, temp, co2p);
                double ROFUMA = ImpiantoSmaltimentoFumi.ROFUMI(PL, temp, co2p);
                double VEL = ImpiantoSmaltimentoFumi.calcVel(PL, M[cc-1], getArea(), temp, co2p);

                double VELIN = ImpiantoSmaltimentoFumi.calcVel(PL, M[cc - 1], getAreaIn(), temp, co2p);
                Reynolds[cc-1] = ImpiantoSmaltimentoFumi.REYNOLDS(VEL,visco,getLci());
                double fr = ImpiantoSmaltimentoFumi.fattr(getRugRel(), Reynolds[cc - 1]);
                double pd1 = 0.5 * ROFUMA * Math.Pow(VEL, 2);
                pd[cc-1] = fr * lunghezza * pd1 / forma.dimensione1; // DUTTO
                pc[cc-1]= kconcV * pd1; //KCONC
                double pz = 0;
                return (se*(pd[cc-1]+pc[cc-1]+pz));

            }
            /// <summary>
            /// calculateCaminoSingolo refuses to run when any segment has no shape.
            /// </summary>
            public bool check()
            {
                return forma != null;
            }
            /// <summary>
            /// Computes one segment for condition cc once its upstream element is ready, and
            /// returns false to ask the caller for another pass. An already computed segment
            /// returns true at once, and a segment with no origin is marked computed without any
            /// results.
            /// </summary>
            public bool calcola(int cc, Ambiente ambiente, Generatore gen)
            {
                if (bCalcolato)
                {
                    Log.add("#CALCOLA TRATTO: " + Nome+ " SKIP GIA' CALCOLATO");
                    return bCalcolato;
                }
                //è morto... no destinazione ma ha un generatore immesso... se non ha destinazione ed è immesso da un tratto che
                //non è stato calcolato... non calcola e lascia false [non calcolta] --> andrà a cercare un altro ramo passante
                //TR1     -----*
                //TR2 ----*    |
                //            TR3

                if (Origine != null && Origine.bCalcolato && Origine.tipo==tipo && ((Tratto)Origine).Origine == null)
                {
                    // The origin is a computed segment of the same type that itself has no origin,
                    // so this segment waits until its Immissione is computed.
                    if (Immissione == null || !Immissione.bCalcolato)
                    {
                        Log.add("#CALCOLA TRATTO: " + Nome + " SKIP ORIGINE(TRATTO MORTO) E IMMISSIONE NON CALCOLATA");
                        return bCalcolato;
                    }
                }
                else

                if (Origine != null && !Origine.bCalcolato)
                {
                    bCalcolato = false;
                    Log.add("#CALCOLA TRATTO: " + Nome + " SKIP ORIGINE NON CALCOLATA");
                    return bCalcolato;
                }
                else
                if (Origine == null)
                {
                    bCalcolato = true;
                    Log.add("#CALCOLA TRATTO: " + Nome + " SKIP ORIGINE NULL =>> GIA' CALCOLATO");
                    return bCalcolato;
                }

                // Default inlet values: this segment's own stored flow for cc, the ambient Te and
                // its own diameter. The branches below overwrite them from the immission or the
                // origin.
                double M=getQm(cc);
                double Ti=ambiente.Te;
                double Di=forma.dimensione1;
                double Du = forma.dimensione1;
                // Dead-end origin: flow, temperature and diameter are all taken from the
                // immission.
                if (Origine != null && Origine.bCalcolato && Origine.GetType().Name.Equals("Tratto") && ((Tratto)Origine).Origine==null && Immissione != null)
                {
                    M = Immissione.getQm(cc);
                    Ti = Immissione.getTu(cc);
                    Di = Immissione.getDu();
                }
                else
                if (Origine != null && Origine.bCalcolato)
                    {
                        M = Origine.getQm(cc);
                        Ti = Origine.getTu(cc);
                        Di = Origine.getDu();
                        // With both an origin and an immission, the inlet temperature is their
                        // plain average, while the mass flow stays the origin's alone.
                        if (Immissione != null)
                            Ti = (Ti + Immissione.getTu(cc)) / 2;
                    }
                if (Destinazione != null)
                    Du = Destinazione.getDi();

                //calcola
                if (Destinazione != null)
                    Log.add("#CALCOLA TRATTO: " + Nome + " " + tipo + "  da: " + Origine.Nome + "(" + Origine.tipo + ") a: " + Destinazione.Nome + "(" + Destinazione.tipo + ")");
                else
                    Log.add("#CALCOLA TRATTO: " + Nome + " " + tipo + "  da: " + Origine.Nome + "(" + Origine.tipo + ") a: Chiusura");

                if (Origine != null)
                    Log.add("Origine: " + Origine.Nome+" con T="+Origine.getTu(cc));
                if (Immissione!=null)
                    Log.add("Immissione: " + Immissione.Nome + " con T=" + Immissione.getTu(cc));
                if (Derivazione != null)
                    Log.add("Derivazione: " + Derivazione.Nome + " alla Tu=" + Derivazione.getTu(cc));
                Log.add("Ti=" +Ti.ToString("0.##")+" Di="+Di.ToString()+" Du="+Du.ToString());
                this.Ti[cc-1] = Ti;
                // test is the current estimate of the mean gas temperature and T the previous one.
                // T starts at Test, so the first comparison is against the outside temperature.
                double test = this.Ti[cc-1];
                Tmedia[cc-1] = this.Ti[cc-1];
                Vel[cc-1] = 0;
                double T = this.Test;
                double VEL2 = 0;
                double VELIN2 = 0;
                double vmed = 0;
                double PARIA = ambiente.getPressionARIA();
                // Gas density is taken once, at the inlet temperature, and reused in every
                // iteration for the velocity-change term.
                double ROFUMI = ImpiantoSmaltimentoFumi.ROFUMI(PARIA, test, gen.co2p);
                this.M[cc - 1] = M;
                double pgv1 = 0;
                // Fixed-point loop: recompute losses and cooling at the current mean temperature,
                // then replace it with the new mean, until two estimates differ by at most 0.5. If
                // Ti is already within 0.5 of Test, the body never runs and Tu, pt and fr keep
                // earlier values.
                while (Math.Abs(test - T) > 0.5)
                {
                    // Writes this segment's Test into the static ta, which calcolaK reads for its
                    // mean temperature and Ambiente reads for air pressure.
                    ImpiantoSmaltimentoFumi.ta = Test;
                    this.pt[cc - 1] = calcolaPerditaDiCarico(cc, PARIA, test,gen.co2p);
                    Vel[cc - 1] = ImpiantoSmaltimentoFumi.calcVel(PARIA,  this.M[cc - 1], getArea(), test, gen.co2p);

                    VELIN2 = ImpiantoSmaltimentoFumi.calcVel(PARIA, this.M[cc - 1], getAreaIn(), test, gen.co2p);
                    VEL2 = Vel[cc - 1];
                    vmed = (VEL2 + VELIN2) / 2;
                    // Pressure term for the velocity change between the inlet section and this
                    // one. se is applied only when the flow accelerates (VELIN2 < Vel), and equal
                    // velocities leave the previous pgv.
                    if (VELIN2 > Vel[cc-1])
                        pgv[cc-1] = (1.0 - Math.Pow(VELIN2 / Vel[cc-1], 2.0)) * 0.5 * vmed * ROFUMI;
                    if (VELIN2 < Vel[cc - 1])
                        pgv[cc-1] = se * (1.0 - Math.Pow(VELIN2 / Vel[cc-1], 2.0)) * 0.5 * vmed * ROFUMI;


                    // prc adds the velocity term to the friction losses; pst uses the ambient Te
                    // for the air and the current estimate for the gas.
                    prc[cc-1] = this.pt[cc - 1] + pgv[cc-1];
                    pst[cc-1] = ImpiantoSmaltimentoFumi.pstatica(PARIA, ambiente.Te, test, h, gen.co2p);


                    fr[cc-1] = calcolaFattoreRaffreddamento(PARIA, test,gen.co2p,this.M[cc - 1]) ;


                    // Example: fr 0.2, Ti 200 and Test 20 give Tu ≈ 167.4 and a mean ≈ 183.1.
                    Tu[cc - 1] = ImpiantoSmaltimentoFumi.tuscita(fr[cc-1], Ti, Test);
                    Tmedia[cc - 1] = ImpiantoSmaltimentoFumi.tmediafumi(fr[cc-1], Ti, Test);
                    T = test;
                    test =Tmedia[cc - 1];
                }

                // Velocities are recomputed at the converged temperature, and pgv1 is evaluated
                // from them.
                Vel[cc - 1] = ImpiantoSmaltimentoFumi.calcVel(PARIA, this.M[cc - 1], getArea(), test, gen.co2p);


                VELIN2 = ImpiantoSmaltimentoFumi.calcVel(PARIA, this.M[cc - 1], getAreaIn(), test, gen.co2p);
                VEL2 = Vel[cc - 1];
                vmed = (VEL2 + VELIN2) / 2;

                if (VELIN2 >= Vel[cc - 1])
                    pgv1 = (1.0 - Math.Pow(VELIN2 / Vel[cc - 1], 2.0)) * 0.5 * vmed * ROFUMI;
                if (VELIN2 < Vel[cc - 1])
                    pgv1 = se * (1.0 - Math.Pow(VELIN2 / Vel[cc - 1], 2.0)) * 0.5 * vmed * ROFUMI;
                Vel[cc - 1] = ImpiantoSmaltimentoFumi.calcVel(PARIA,  this.M[cc - 1], getArea(), test, gen.co2p);
                VELIN2 = ImpiantoSmaltimentoFumi.calcVel(PARIA, this.M[cc - 1], getArea(), test, gen.co2p);
                // Inner wall temperature: Tu minus the drop across the internal film,
                // K·(Tu−Te)/αi, with properties taken at the outlet temperature and the ambient
                // Te.
                double ALFAI = ImpiantoSmaltimentoFumi.ALFAI(PARIA, forma.dimensione1, Tu[cc-1], rugosità, gen.co2p, h, this.M[cc-1]);
                double fra = 1.0 / ALFAI;
                double fr1 = getLci() / (alfaest * getLce());
                double tm = (Tu[cc-1] + ambiente.Te) / 2;
                double lamdaisol = getLambda(tm);
                double fr2 = getLci() * Math.Log(getLce()/getLci()) / (2 * lamdaisol);
                double KAPPA_FIN = 1.0 / (fra + sh * (fr2 + fr1));
                Tiob[cc - 1] = Tu[cc-1] - KAPPA_FIN * (Tu[cc - 1] - ambiente.Te) / ALFAI;
                // In draught mode, the chimney duct's pz is draught minus losses minus wind
                // pressure, and the channel adds the generator's Pw and Pb. In pressure mode the
                // signs are reversed. Air segments leave pz unchanged.
                if (ImpiantoSmaltimentoFumi.Funzionamento == 0)
                {
                    //camino
                    if (tipo == tElemento.condotto_fumi)
                        pz[cc - 1] = pst[cc - 1] - prc[cc - 1]-ambiente.Pv;
                    //canali parete pressione positiva!
                    else if (tipo==tElemento.canale_fumi)
                        pz[cc - 1] = pst[cc - 1] - prc[cc - 1] +gen.Pw+gen.Pb;
                }
                else
                {
                    if (tipo == tElemento.condotto_fumi)
                        pz[cc - 1] = prc[cc - 1] - pst[cc - 1] + ambiente.Pv;
                    else if (tipo == tElemento.canale_fumi)
                        pz[cc - 1] = gen.Pw -gen.Pb- prc[cc - 1] + pst[cc - 1];

                }
                Log.add("Tu=" + Tu[cc-1].ToString("0.##")+"\n");
                bCalcolato = true;
                return bCalcolato;

            }
            /// <summary>
            /// Dumps the segment's input data, with sizes in metres as stored.
            /// </summary>
            public void log()
            {
                Log.add("#TRATTO: " + Nome + " " + tipo+ " [" + link+"]");
                if (Origine!=null) Log.add("-Origine: "+Origine.Nome+"("+Origine.tipo+")");
                else Log.add("-Origine = Chiusura");
                if (Destinazione != null) Log.add("-Destinazione: " + Destinazione.Nome + "(" + Destinazione.tipo + ")");
                else Log.add("-Destinazione = Chiusura");
                if (Immissione != null) Log.add("-Immissione: " + Immissione.Nome );
                if (Derivazione != null) Log.add("-Derivazione: " + Derivazione.Nome);
                if (forma2!=null) Log.add("Coassiale: esterno");
                if (forma != null)
                {
                    if (forma.forma == tForma.circolare)
                        Log.add("-Circolare D[m]: " + forma.dimensione1);
                    else if (forma.forma == tForma.rettangolare)
                        Log.add("-Rettangolare B[m]: " + forma.dimensione1 + " H[m]: " + forma.dimensione2);
                    Log.add("-spessore isolamento parete[m]: " + forma.iso_spess);
                }
                if (forma2 != null)
                {
                    Log.add("Interno");
                    if (forma2.forma == tForma.circolare)
                        Log.add("-Circolare D[m]: " + forma2.dimensione1);
                    else if (forma2.forma == tForma.rettangolare)
                        Log.add("-Rettangolare B[m]: " + forma2.dimensione1 + " H[m]: " + forma2.dimensione2);
                }
                if (forma==null && forma2==null)
                    Log.add(">> Non è specificata la forma del tratto!");
                Log.add("-pressione di alimentazione aria[Pa]: " + pb);
                Log.add("-rugosità[m]: " + rugosità);
                Log.add("-lunghezza[m]: " + lunghezza);
                Log.add("-dislivello[m]: " + h);
                Log.add("-accidentalità[adim]: " + kconcV);
                Log.add("-sezione[mq]: " );
                Log.add("-alfa esterno[w/mqK]: " + alfaest);
            }
            /// <summary>
            /// Dumps the results of condition cc; before calcola runs it prints the zeros of the
            /// fresh arrays.
            /// </summary>
            public void log(int cc)
            {
                Log.add("#TRATTO: " + Nome + " " + tipo + " [" + link + "]");
                Log.add("Condizione: " + cc);
                Log.add("-Velocità[m/s]: " + Vel[cc-1].ToString("0.##"));
                Log.add("-Numero di Reynolds[adim]: " + Reynolds[cc-1].ToString("0"));
                Log.add("-Fattore di raffreddamento[adim]: " + fr[cc-1].ToString("0.###"));
                Log.add("-Tuscita[°C]: " + Tu[cc-1].ToString("0.##"));
                Log.add("-Tmedia[°C]: " + Tmedia[cc-1].ToString("0.##"));
                Log.add("-Perdite distribuite[Pa]: " + pd[cc-1].ToString("0.##"));
                Log.add("-Perdite concentrate[Pa]: " + pc[cc-1].ToString("0.##"));
                Log.add("-Perdite totali[Pa]: " + pt[cc-1].ToString("0.##"));
                Log.add("-Pressione statica[Pa]: " + pst[cc-1].ToString("0.##"));
                Log.add("-Pze[Pa]: " + pz[cc-1].ToString("0.##"));

            }



        }
        /// <summary>
        /// Outside temperatures of the chimney and the flue channel in the scalar path; each
        /// replaces the static ta while its part is iterated.
        /// </summary>
        public double test_cam = 20;
        public double test_cf = 20;


        /// <summary>
        /// Nominal power and efficiency in percent, from which init derives qfoc and M.
        /// </summary>
        public double qnom = 25;
        public double rend = 93;
        public double co2p = 8;
        /// <summary>
        /// Air pressure set by init and passed to every property formula of the scalar path.
        /// </summary>
        public double PL;
        /// <summary>
        /// Gas temperature leaving the generator, used as the starting value of the channel
        /// iteration.
        /// </summary>
        public double TGENER = 100;
        public double pgener = 3;
        public double dgener = 0.120;

        public double roest;
        public double h = 8;

        public double diamc = 0.110;
        public double spess_cam = 0.025;
        public double kconcC = 1.5;
        public double rug_cam = 0.001;
        public double qfoc;

        public double M;    // portata massica fumi
        public double lungh = 8;
        public double alfaest_cam = 23;
        //canale fumi
        public double diamcf = 0.120;
        public double pb = 0;
        public double spess_cf = 0.025;
        public double rug_cf = 0.001;
        public double lunghcf = 1;
        public double hf = 0.5;
        public double kconcV = 1.5;

        public double tusc;
        private double tmediav;
        private double cpfumi;
        private double tmediac;
        public double pst;
        public double prv;
        private double prc;
        private double phc;
        private double phv;
        public double pz;
        public double pze;
        public double pt;
        public double pgv;
        public double tiob;
        private double res;


        public double alfaint = 0;
        public double kappa_fin = 0;
        public double alfaest = 8;
        public double alfaest_cf = 8;
        public double lamdaisol ;
        private double fr;
        /// <summary>
        /// Outlet temperature of the flue channel, produced by calcolicanaledifumo and used as the
        /// inlet by calcolicamino.
        /// </summary>
        public double TUSCCF;

        public ImpiantoSmaltimentoFumi()
        {
            ambiente = new Ambiente();
            condizioni = new List<Condizione>();
            generatori = new List<Generatore>();
            tratti = new List<Tratto>();
            comignoli = new List<Comignolo>();
        }

        /// <summary>
        /// Conditions are numbered by list position from 1 and used as cc, so at most MAX_COND of
        /// them can be computed.
        /// </summary>
        public Condizione addCondizione(string nome, string descrizione, double Te, double qfoc, double Tfumi)
        {
            Condizione cond = new Condizione(nome, descrizione, Te, qfoc, Tfumi);
            condizioni.Add(cond);
            return cond;
        }
        public Generatore addGeneratore(Generatore gen)
        {
            generatori.Add(gen);
            return gen;
        }
        public Comignolo addComignolo(Comignolo com)
        {
            comignoli.Add(com);
            return com;
        }
        public Tratto addTratto(Tratto t)
        {
            tratti.Add(t);
            return t;
        }
        /// <summary>
        /// Searches from the end, so it returns the most recently added segment of that type, or
        /// null.
        /// </summary>
        public Tratto getLastTratto(tElemento tipo)
        {
            if (tratti.Count > 0)
            {
                for (int i = tratti.Count; i >= 1; i--)
                    if (tratti[i - 1].tipo == tipo)
                        return tratti[i - 1];
            }
            return null;
        }
        /// <summary>
        /// First segment matching both type and name; names are compared by value.
        /// </summary>
        public Tratto findTratto(tElemento tipo, string nome)
        {
            if (tratti.Count > 0)
            {
                for (int i = 1; i <= tratti.Count; i++)
                    if (tratti[i - 1].tipo == tipo && tratti[i - 1].Nome == nome)
                        return tratti[i - 1];
            }
            return null;
        }

        /// <summary>
        /// Gas constant raised slightly with CO2: co2p 8 gives 287·1.000256 ≈ 287.07.
        /// </summary>
        public static double rfumi(double co2p)
        {
            return 287 * (1 + 0.0032 * co2p / 100);
        }
        /// <summary>
        /// Ideal-gas density: at PL 97000, 100 °C and co2p 8, 97000/(287.07·373) ≈ 0.906.
        /// </summary>
        public static double ROFUMI(double PL, double temp, double co2p)
        {
            return PL / (rfumi(co2p) * (273 + temp));

        }
        /// <summary>
        /// Mean velocity M/(ρ·A); a zero area gives infinity.
        /// </summary>
        public static double calcVel(double PL,double M,double area, double temp,double co2p)
        {
            double romed = ROFUMI(PL, temp, co2p);
            double Vmed = M / (romed * area);
            return Vmed;
        }

        /// <summary>
        /// Divides the temperature polynomial ni by density, so that REYNOLDS can use v·L/visco
        /// directly.
        /// </summary>
        public static double viscosita(double PL, double temp, double co2p)
        {
            double ni = (15 + 0.047 * temp - 2.0E-05 * temp * temp) / 1000000;
            return (ni / ROFUMI(PL, temp,co2p));
        }

        /// <summary>
        /// Same barometric formula as Ambiente.getPressionARIA, but with explicit parameters.
        /// </summary>
        public static double PARIA(double RARIA, double Z, double ta)
        {
            double pl = 97000 * Math.Exp(-9.81 * Z / (RARIA * (273 + ta)));
            return pl;
        }
        /// <summary>
        /// Same polynomial as Tratto.roccia.
        /// </summary>
        public static double roccia(double t)
        {
            double lamdaisol = 0.03687 + 3.945 * t * 100 / 1000000 - 7.22E-08 * t * t;
            return lamdaisol;
        }
         /// <summary>
         /// This overload computes the viscosity itself; the one below takes it as an argument.
         /// </summary>
         public static double REYNOLDS(double PL,double VEL, double Lc, double temp, double co2p)
        {
            double visco = viscosita(PL, temp, co2p);
            return (VEL * Lc / visco);

        }
         public static double REYNOLDS(double VEL, double VISCO, double Lc)
        {
            return (VEL * Lc / VISCO);

        }
        /// <summary>
        /// Exponential approach from the entry temperature to the outside one:
        /// tes+(tent−tes)·e^−fr. An fr of 0 returns tent.
        /// </summary>
        public static double tuscita(double fr, double tent, double tes)
        {
            double tusc = tes + (tent - tes) * Math.Exp(-fr);
            return tusc;
        }
        /// <summary>
        /// Mean of that exponential profile: tes+(tent−tes)(1−e^−fr)/fr. An fr of 0 gives 0/0, that
        /// is NaN, so callers need a positive cooling factor.
        /// </summary>
        public static double tmediafumi(double fr,double tent, double tes)
        {
            double dey2 = tent - tes;
            double mey = 1 - Math.Exp(-fr);
            mey = mey * dey2 / fr;
            double tb = tes + mey;
            return tb;
        }
        public static double gap(double x, double t)
        {
            double delta = 0.1165 - 0.000488 * t + 6.50E-07 * t * t + (4.36 - 0.0351 * t + 8.20E-05 * t * t) * x - (58 - 0.46 * t + 0.0011 * t * t) * x * x;
            return delta;
        }
        public static double psi23(double x, double y, double a)
        {
            double psi1 = -0.92 * Math.Pow(1 - x, 2);
            double psi2 = -x * x * (1.2 * (y * a - 1) + 0.8 * Math.Pow(1 - y, 2) - (1 - 1 / y) * y * a);
            double psi3 = (2 - 1 / y) * x * (1 - x);
            return psi1 + psi2 + psi3;
        }

        /// <summary>
        /// Only condition "A" in mode 0 gets 1.5; every other name or mode gives 1.0.
        /// </summary>
        public static double getSe(string nomecond, int funzionamento)
        {
            if (nomecond.Equals("A") && funzionamento == 0)
                return 1.5;
            else if (nomecond.Equals("B"))
                return 1.0;
            else if (nomecond.Equals("C"))
                return 1.0;
            else if (nomecond.Equals("D"))
                return 1.0;
            return 1.0;
        }
        /// <summary>
        /// Same pattern: 0.5 for "A" in mode 0, and 1.0 otherwise.
        /// </summary>
        public static double getSh(string nomecond, int funzionamento)
        {
            if (nomecond.Equals("A")&&funzionamento==0)
                return 0.5;
            else if (nomecond.Equals("B"))
                return 1.0;
            else if (nomecond.Equals("C"))
                return 1.0;
            else if (nomecond.Equals("D"))
                return 1.0;
            return 1.0;
        }

        // perdite di carico di un condotto
        public static double calcPrCondotto(double PL, double kd, double rug, double diam, double temp, double co2p, double h, double spess, double lungh, double M, double alfaest, double dgener)
        {
            // Friction plus concentrated loss for a circular duct of diameter diam, scaled by the
            // static se.
            double rc = rug / diam;
            double AREA = Math.PI * (diam * diam) / 4;
            double AREAE = Math.PI * (dgener * dgener) / 4;
            double visco = viscosita(PL, temp, co2p);
            double vel = calcVel(PL, M, AREA, temp, co2p);
            double vele = calcVel(PL, M, AREAE, temp, co2p);
            double reyn = REYNOLDS(vel, visco, diam);
            double fr = fattr(rc, reyn);
            double HEY = 0.5 * ROFUMI(PL, temp, co2p) * vel * vel;
            double hey3 = 0;
            double hey = fr * lungh * HEY / diam; // DUTTO
            double hxy = kd * HEY; //KCONC
            return se * (hey + hxy + hey3);
        }

        // fattore di raffreddamento di un condotto
        public static double calcFrCondotto(double PL, double rug, double diam, double temp, double co2p, double h, double spess, double lungh, double M, double alfaest)
        {
            // Cooling factor for a circular duct, built from the same resistances as
            // Tratto.calcolaK but with outer diameter diam+2·spess and π taken as 3.14.
            double ALFA = ALFAI(PL, diam, temp, rug, co2p, h, M);
            double fra = 1.0 / ALFA;
            double fr2 = diam / (alfaest * (diam + 2 * spess));
            double tm = (temp + ta) / 2;
            double lamdaisol = roccia(tm);
            double fr3 = diam * Math.Log((diam + 2 * spess) / diam) / (2 * lamdaisol);
            double KAPPA_FIN = 1.0 / (fra + sh * (fr3 + fr2));
            double cpi = calspec(tm, co2p);
            return KAPPA_FIN * 3.14 * diam * lungh / (M * cpi);
        }

        public static double psi13(double x, double y, double a)
        {
            double psi1 = -0.03 * Math.Pow(1.0 - x, 2);
            double psi2 = -x * x * (1 + 1.62 * (y * a - 1.0) + 0.38 * Math.Pow(1.0 - y, 2));
            double psi3 = (2 - 1.0 / y) * x * (1.0 - x);
            return psi1 + psi2 + psi3;
        }

        //***temp = temperatura dei gas di combustione
        //***l'eq. della conducibilità vale per i gas di combustione tipici del gas(metano) a 8% di CO2
        public static double lamda(double temp)
        {
            // Linear in temperature: 100 °C gives 0.0288.
            return (0.0223 + 0.000065 * temp);
        }

        /// <summary>
        /// Computes ν·ρ·cp/λ, that is, dynamic viscosity times cp over conductivity.
        /// </summary>
        public static double prandtl(double PL, double temp, double co2p)
        {
            return viscosita(PL, temp, co2p) * ROFUMI(PL, temp, co2p) * calspec(temp,co2p) / lamda(temp);
        }

        public static double calc_roest(double PL,double RARIA, double ta)
        {
            return PL / (RARIA * (273+ta));
        }

        //***calcola il calore specifico isobaro dei fumi in base
        //***alla temperatura ed alla quantita' di anidride carbonica
        public static double calspec(double temp, double co2p)
        {
            // An air part plus a CO2 term, normalised by 1+0.0142·co2p. At 100 °C and co2p 8:
            // (1019+195.4)/1.1136 ≈ 1090.6.
            double qair = 1011 + 0.0500 * temp + 0.0003 * temp * temp;
            double qaux = (23.0 + 0.015 * temp - 7E-06 * temp * temp) * co2p;
            return (qair + qaux) / (1 + 0.0142 * co2p);

        }

        /// <summary>
        /// Fuel-side power from output and efficiency in percent.
        /// </summary>
        public static double calc_qfoc(double qnom,double rend)
        {
            return qnom * 100 / rend;
        }

        //portata fumi sull'impianto(impianto=boiler)
        public double portatamassica_fumi(double co2p,double qnom,double rend)
        {
            // With the defaults qnom 25, rend 93 and co2p 8: qfoc ≈ 26.88 and M ≈ 0.01403.
            double qfoc = calc_qfoc(qnom,rend);
            double M = (0.001 * ((3.75 / co2p) + 0.053) * qfoc);
            return M;
        }

        /// <summary>
        /// Rough pipes (rugrel &gt; 0) use 0.0055·(1+(20000·rugrel+10⁶/Re)^⅓). Smooth ones use
        /// 0.316/Re^0.25 up to Re 100000 and 0.0032+0.221/Re^0.237 above. Negative roughness
        /// returns 0. Example, smooth at Re 10000: 0.316/10 = 0.0316.
        /// </summary>
        public static double fattr(double rugrel, double rey)
        {
            double fatt = 0;
            if (rugrel > 0.0)
            {
                double hey = 20000.0 * rugrel + 1e6 / rey;
                fatt = 0.0055 * (1 + Math.Pow(hey, (0.3333)));
            }

            if (rugrel == 0)
            {
                if (rey <= 100000) fatt = 0.316 / Math.Pow(rey, 0.25);
                if (rey > 100000) fatt = 0.0032 + 0.221 / Math.Pow(rey, 0.237);
            }
            return fatt;
        }

        //***M = portata massica fumi
        //***diam = diametro del canale
        //***co2p = % CO2 presente nel gas
        //***h = altezza pari alla lunghezza L
        public static double nusselt(double PL,double diam, double temp, double rug, double co2p, double h, double M)
        {
            // Nusselt number 0.0214·(Re^0.8−100)·Pr^0.4, scaled by (f_rough/f_smooth)^0.67 and by
            // 1+(d/h)^0.67. An h of 0 makes that last factor infinite.
            double visco = viscosita(PL,temp,co2p);
            double AREA = Math.PI * (diam * diam) / 4;
            double vel = calcVel(PL, M,AREA,temp, co2p);     

            double reync = vel * diam / visco;

            double rc = rug / diam;

            double pr = prandtl(PL,temp,co2p);
            double fc = fattr(rc, reync);
            double fc1 = fattr(0, reync);

            //Nu=ALFA*Lci/lambdaf
            double newtr = Math.Pow((fc / fc1), 0.67);
            double b = Math.Pow(pr, 0.4);
            double aa = newtr * 0.0214 * (Math.Pow(reync, 0.8) - 100) * b;
            // ***alfa tiene conto dell'aumento di turbolenza a causa 
            //   della disuniformità della velocità e della temperatura del
            //   fumo nella sezione del tratto
            double alfa = 1 + Math.Pow(diam / h, 0.67);
            aa = aa * alfa;
            return (aa);
        }

        /// <summary>
        /// Inner heat transfer coefficient λ·Nu/d.
        /// </summary>
        public static double ALFAI(double PL, double diam, double temp, double rug, double co2p, double h, double M)
        {
            double E=nusselt(PL,diam,temp,rug,co2p,h,M);
            double lam = lamda(temp);
            return (lam * E / diam);
        }

        /// <summary>
        /// Overall coefficient from the internal, wall (res) and external resistances. An alfaint
        /// of 0 makes RESIN infinite and the result 0.
        /// </summary>
        public double trasmittanza(double res, double diam, double spess)
        {
            double RESIN = 1.0 / alfaint;
            double  RESOUT = diam / (alfaest * (diam + 2 * spess));
            return (1.0 / (RESIN + sh * (res + RESOUT)));
        }


        //***ta = temperatura esterna
        //***h = dislivello del canale(h è positiva sempre)
        public static double pstatica(double PL, double ta, double tf, double h, double co2p)
        {
            // Buoyancy 9.81·h·(ρair−ρgas), with air at ta and gas at tf; it is positive when the
            // gas is hotter than the air.
            double ROFUMI = PL / (rfumi(co2p) * (273 + tf));
            double ROARIA = PL / (RARIA * (273 + ta));
            return (9.81 * h * (ROARIA - ROFUMI));
        }
        /// <summary>
        /// Derives a partial pressure from co2p as a share of 97000 Pa and returns a temperature
        /// from its logarithm. calculateCaminoSingolo compares the result with Tiob.
        /// </summary>
        public static double trugiada(double co2p)
        {
            double pco2 = (100 / (1 + 57 / co2p)) + 1.1;
            pco2 = 97000 * pco2 / 100;
            return (4078 / (23.6448 - Math.Log(pco2)) - 236.67);
        }

        /// <summary>
        /// Must run before the scalar calculations: it sets PL, roest, qfoc and M, and
        /// calcolo_pressione divides by M.
        /// </summary>
        public void init()
        {          
            PL = PARIA(RARIA, QUOTA, ta);
            roest = calc_roest(PL,RARIA,ta); //ros
            lamdaisol = 0;
            qfoc = calc_qfoc(qnom, rend);
            M = portatamassica_fumi(co2p,qnom,rend);
         }
        /// <summary>
        /// Sets this.fr, pst and pt for one duct at one temperature. It reads the instance's M and
        /// alfaest and the static ta, se and sh.
        /// </summary>
        public void calcolo_pressione(double PL,double kd,double rug,double diam, double temp, double co2p, double h, double res, double spess, double lungh)
        {
            double rc = rug / diam;//eps fattore di rugosità
            double RARIA = rfumi(co2p); //costante di stato (J/kg*K)
            double rs = RARIA;
            double lambdaf = lamda(temp);
            double pr = prandtl(PL,temp, co2p);
            double visco = viscosita(PL,temp, co2p);
            double cs = calspec(temp,co2p);
            double ROFUMI = ImpiantoSmaltimentoFumi.ROFUMI(PL, temp, co2p);
            double vf = M / ROFUMI;
            double AREA = Math.PI * (diam * diam) / 4;
            double AREAE = Math.PI*(dgener*dgener)/ 4;
            double vel = calcVel(PL, M,AREA, temp, co2p);
            double vele = calcVel(PL, M, AREAE, temp, co2p);

            double prandlt = prandtl(PL,temp, co2p);
            double nc = nusselt(PL, diam, temp, rug, co2p, h, M);
            double reyn = REYNOLDS(vel, visco, diam);
            double fr = fattr(rc, reyn);
            double fr1 = fattr(0, reyn);
            double ALFAI = ImpiantoSmaltimentoFumi.ALFAI(PL, diam, temp, rug, co2p, h, M);
            double fra = 1.0 / ALFAI;
            double fr2 = diam / (alfaest * (diam + 2 * spess));
            double tm = (temp + ta) / 2;
            lamdaisol = roccia(tm);
            double fr3 = diam * Math.Log((diam + 2 * spess) / diam) / (2 * lamdaisol);
            double KAPPA_FIN = 1.0 / (fra + sh * (fr3 + fr2));
            double cpi = calspec(tm, co2p);
            // Stores the cooling factor in the field that the iteration loops read after this
            // call.
            this.fr = KAPPA_FIN * 3.14 * diam * lungh / (M * cpi);
            double are = 0.785*diamc*diamc;            
            double HEY = vel * vel * 0.5 * ROFUMI;
            double hey3 = 0;
            // Here fr is the local friction factor, not the field this.fr set above.
            double hey = fr * lungh * HEY / diam; // DUTTO
            double hxy = kd * HEY; //KCONC
            //hey3 serve per i pezzi speciali

            pst = pstatica(PL, ta, temp, h, co2p);
            pt = se * (hey + hxy + hey3);
        }


        /// <summary>
        /// Iterates the flue channel's mean gas temperature from TGENER until successive estimates
        /// differ by at most 0.5, recomputing losses and pze each time. The channel outlet
        /// temperature is left in TUSCCF for calcolicamino. tprec starts at test_cf, so if TGENER
        /// is within 0.5 of it the loop is skipped and tusc keeps its earlier value.
        /// </summary>
        public void calcolicanaledifumo()
        {
            double tc = TGENER;
            double tmedio = TGENER;
            double vel = 0;
            double tprec = test_cf;
            double velin = 0;
            double vmed = 0;
            double vel2 = 0;

            double AREAE = Math.PI * diamcf * diamcf / 4;
            double AREAE2 = Math.PI * dgener * dgener / 4;

            //studio della zona fumo
            while (Math.Abs(tc - tprec) > 0.5)
            {
                ta = test_cf;
                alfaest = alfaest_cf;
                calcolo_pressione(PL, kconcV, rug_cf, diamcf, tc, co2p, hf, res, spess_cf, lunghcf);
                vel = calcVel(PL, M, AREAE, tc, co2p);
                velin = calcVel(PL, M, AREAE2, tc, co2p);
                vmed = (vel + velin) / 2;
                if (velin > vel)
                    pgv = (1.0 - Math.Pow(velin / vel, 2.0)) * 0.5 * vmed * ROFUMI(PL, tc, co2p);
                if (velin < vel)
                    pgv = se * (1.0 - Math.Pow(velin / vel, 2.0)) * 0.5 * vmed * ROFUMI(PL, tc, co2p);
                prv = pt + pgv;
                phv = pst;
                // pze adds the generator pressure, the channel losses with the velocity term, and
                // pb, then subtracts the channel's draught.
                pze = pgener - phv + prv + pb;
                tusc = tuscita(fr, TGENER, test_cf);
                tmedio = tmediafumi(fr, TGENER, test_cf);
                tprec = tc;
                tc = tmedio;
            }

            vel = calcVel(PL, M, AREAE, tc, co2p);
            velin = calcVel(PL, M, AREAE2, tc, co2p);
            vmed = (vel + velin) / 2;
            if (velin >= vel)
                pgv = (1.0 - Math.Pow(velin / vel, 2.0)) * 0.5 * vmed * ROFUMI(PL, tc, co2p);
            if (velin < vel)
                pgv = se * (1.0 - Math.Pow(velin / vel, 2.0)) * 0.5 * vmed * ROFUMI(PL, tc, co2p);
            vel = calcVel(PL, M, AREAE, tc, co2p);
            velin = calcVel(PL, M, AREAE, tc, co2p);
            tmediav = tmedio;
            TUSCCF = tusc;
        }


        /// <summary>
        /// Same iteration for the chimney, entering at TUSCCF, where pz is draught minus losses.
        /// After convergence it computes the inner wall temperature tiob.
        /// </summary>
        public void calcolicamino()
        {
            double tc = TUSCCF;
            double tmedio = TUSCCF;
            double vel = 0;
            double tprec = test_cam;
            double velin = 0;
            double vmed = 0;
            double vel2 = 0;

            double AREAC = Math.PI * diamc * diamc / 4;
            double AREAE = Math.PI * diamcf * diamcf / 4;

            while (Math.Abs(tc - tprec) > 0.5)
            {
                ta = test_cam;
                alfaest = alfaest_cam;
                calcolo_pressione(PL, kconcC, rug_cam, diamc, tc, co2p, h, res, spess_cam, lungh);
                vel = calcVel(PL, M, AREAC, tc, co2p);
                velin = calcVel(PL, M, AREAE, tc, co2p);
                vmed = (vel + velin) / 2;
                if (velin >= vel)
                    pgv = (1.0 - Math.Pow(velin / vel, 2.0)) * 0.5 * vmed * ROFUMI(PL, tc, co2p);
                if (velin < vel)
                    pgv = se * (1.0 - Math.Pow(velin / vel, 2.0)) * 0.5 * vmed * ROFUMI(PL, tc, co2p);
                prc = pt + pgv;
                phc = pst;
                tusc = tuscita(fr, TUSCCF, test_cam);
                tmedio = tmediafumi(fr, TUSCCF, test_cam);
                pz = phc - prc;
                tprec = tc;
                tc = tmedio;
            }

            tusc = tuscita(fr, TUSCCF, test_cam);
            tmediac = tmedio;
            alfaint = ALFAI(PL, diamc, tusc, rug_cam, co2p, h, M);
            double fra = 1.0 / alfaint;
            double fr1 = diamc / (alfaest * (diamc + 2 * spess_cam));
            double tm = (tusc + test_cam) / 2;
            lamdaisol = roccia(tm);
            double fr2 = diamc * Math.Log((diamc + 2 * spess_cam) / diamc) / (2 * lamdaisol);
            // Unlike Tratto.calcola, the wall and external resistances here are not scaled by sh.
            kappa_fin = 1.0 / (fra + fr2 + fr1);
            tiob = tusc - kappa_fin * (tusc - test_cam) / alfaint;
        }


        /// <summary>
        /// Runs the scalar path in its required order.
        /// </summary>
        public void calcola()
        {
            init();
            calcolicanaledifumo();
            calcolicamino();
        }
        /// <summary>
        /// Single chimney: checks the shapes, then for each condition sets sh, se and the
        /// temperatures, resets every segment, and repeats passes of calcola until one pass finds
        /// all segments computed. The checks compare tratti[0] with tratti[1], so at least two
        /// segments, one generator and one comignolo must exist. bInPressione is only logged.
        /// </summary>
        public bool calculateCaminoSingolo(bool bInPressione)
        {
            Log.add("calculateCaminoSingolo(" + bInPressione + ")");
            Log.add("STRUTTURA ------------------------------------------");
            for (int i = 1; i <= generatori.Count; i++)
                generatori[i - 1].log();
            for (int i = 1; i <= tratti.Count; i++)
            {
                tratti[i - 1].log();
                if (!tratti[i - 1].check())
                {
                    Log.add("problema nei dati di input!");
                    return false;
                }
            }
            Log.add("------------------------------------------");

            Tratto tr1 = tratti[0];
            Tratto tr2 = tratti[1];
            for (int c = 1; c <= condizioni.Count; c++)
            {
                condizioni[c-1].log();
                condizioni[c - 1].verifica = "";
                sh = getSh(condizioni[c-1].nome, ImpiantoSmaltimentoFumi.Funzionamento);
                se = getSe(condizioni[c-1].nome, ImpiantoSmaltimentoFumi.Funzionamento);
                ambiente.Te = condizioni[c-1].Te;
                //per ora un solo generatore!
                Generatore gen = generatori[0];
                // Only generatori[0] and comignoli[0] receive the condition's values here.
                gen.qfoc = condizioni[c-1].qfoc;
                gen.Tfumi = condizioni[c-1].Tfumi;
                Comignolo com = comignoli[0];
                com.Te = ambiente.Te;

                // Reset for each condition, so every segment is recomputed; otherwise calcola
                // would skip them as already done.
                foreach (Tratto t in tratti)
                    t.bCalcolato = false;
                bool ok = true;
                // Segments may be listed before their origin, and each pass computes those whose
                // upstream is ready. The loop continues until a pass has every segment report
                // computed.
                do
                {
                    Log.add("------------------------------------------");
                    //calcola TUTTI i tratti
                    ok = true;
                    for(int i=1;i<=tratti.Count;i++)
                        if (!tratti[i - 1].calcola(c,ambiente,gen))
                            ok = false;
                } while (!ok);
                if (ImpiantoSmaltimentoFumi.Funzionamento == 0)//depressione
                {
                    // The checks run in order, and a later failing check overwrites an earlier
                    // message. verifica becomes OK only when tratti[0]'s Tiob is above the
                    // dew-point value and its pz is above tratti[1]'s; outside mode 0 it stays
                    // empty.
                    if (tr1.Tiob[c-1] <= trugiada(gen.co2p))
                        condizioni[c-1].verifica = "Tiob(" + tr1.Tiob[c-1].ToString("0.##") + ")<=Trugiada(" + trugiada(gen.co2p).ToString("0.##") + ")";
                    if (tr1.pz[c-1] <= tr2.pz[c-1])
                        condizioni[c-1].verifica = "pz("+tr1.pz[c-1].ToString("0.##") + ")<=pze(" + tr2.pz[c-1].ToString("0.##") + ")";
                    if(condizioni[c-1].verifica.Equals(""))
                        condizioni[c-1].verifica = "OK";
                }

            }
            return true;
        }
        /// <summary>
        /// Links segments: a flue channel j ending in segment i becomes i's Immissione unless j is
        /// i's origin. An air channel j starting at segment i becomes i's Derivazione when i's
        /// destination is not i itself. With several matches, the last one in list order wins.
        /// </summary>
        public void checkImmissioniDerivazioni()
        {
            for (int i = 1; i <= tratti.Count; i++)
            {
                for (int j = 1; j <= tratti.Count; j++)
                {
                    if (tratti[j - 1].tipo == tElemento.canale_fumi && tratti[j - 1].Destinazione != null && tratti[i - 1].Origine != null)
                        if (tratti[j - 1].Destinazione.Equals(tratti[i - 1]) && !tratti[i - 1].Origine.Equals(tratti[j - 1]))
                            tratti[i - 1].Immissione = tratti[j - 1];
                    if (tratti[j - 1].tipo == tElemento.canale_aria && tratti[j - 1].Origine != null && tratti[i - 1].Destinazione != null)
                        if (tratti[j - 1].Origine.Equals(tratti[i - 1]) && !tratti[i - 1].Destinazione.Equals(tratti[j - 1].Origine))
                            tratti[i - 1].Derivazione = tratti[j - 1];
                }
            }


        }
        /// <summary>
        /// Collective flues: builds the links first, then runs the same per-condition pass loop as
        /// the single chimney, applying each condition to every generator and chimney top. Every
        /// segment uses the first generator for co2p, Pw and Pb, and no verifica is written.
        /// </summary>
        public void calculateCanneCollettive()
        {
            checkImmissioniDerivazioni();
            Log.add("calculateCanneCollettive()");
            Log.add("STRUTTURA ------------------------------------------");
            for (int i = 1; i <= generatori.Count; i++)
                generatori[i - 1].log();
            for (int i = 1; i <= tratti.Count; i++)
                tratti[i - 1].log();
            Log.add("------------------------------------------");

            for (int c = 1; c <= condizioni.Count; c++)
            {
                condizioni[c - 1].log();
                condizioni[c - 1].verifica = "";
                sh = getSh(condizioni[c - 1].nome, ImpiantoSmaltimentoFumi.Funzionamento);
                se = getSe(condizioni[c - 1].nome, ImpiantoSmaltimentoFumi.Funzionamento);
                ambiente.Te = condizioni[c - 1].Te;
                for (int i = 1; i <= generatori.Count; i++)
                {
                    generatori[i-1].qfoc = condizioni[c - 1].qfoc;
                    generatori[i-1].Tfumi = condizioni[c - 1].Tfumi;
                }
                for (int i = 1; i <= comignoli.Count; i++)
                    comignoli[i-1].Te = ambiente.Te;

                foreach (Tratto t in tratti)
                    t.bCalcolato = false;
                bool ok = true;
                do
                {
                    Log.add("------------------------------------------");
                    ok = true;
                    for (int i = 1; i <= tratti.Count; i++)
                        if (!tratti[i - 1].calcola(c, ambiente, generatori[0]))
                            ok = false;
                } while (!ok);

            }
        }

    }


}
