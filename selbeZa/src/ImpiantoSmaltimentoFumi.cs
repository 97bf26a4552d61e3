/*
 * Computes flue-gas temperatures and draught pressures for chimney systems in two ways. The scalar
 * path (init, calcolicanaledifumo, calcolicamino, in that order, via calcola) uses instance fields
 * and statics: first the connecting flue, then the chimney, which starts from the flue's outlet
 * temperature TUSCCF. The element path links Generatore, Comignolo and Tratto objects and lists
 * Condizione cases. For each case, calculateCaminoSingolo and calculateCanneCollettive set the
 * static sh, se and the ambient temperature, then call Tratto.calcola over and over until every
 * stretch is done. Results go into arrays indexed cc − 1.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;

namespace selbeZa
{
    // questa classe contiene la libreria per il calcolo degli impianti di smaltimento fumi // NOSONAR
    public class ImpiantoSmaltimentoFumi // NOSONAR
    {
        #region VARIABILI FUNZIONANTI
        #region  CESTELLO
        /// <summary>
        /// Label lists for the project, chimney-operation, check, generator and fuel choices, kept
        /// as static arrays of strings.
        /// </summary>
        public static string[] _ListofTipoProgetto = { "Camino singolo UNI 13384-1", "Canne collettive UNI 10641" };
        public static string[] _ListofTipoFunzionamentoCamino = { "depressione", "pressione" };
        public static string[] _ListofTipoFunzionamento = { "Tiraggio naturale(pressione negativa)" };
        public static string[] _ListofTipoVerificaUNI13384 = { "A secco(senza condensazione)" };
        public static string[] _ListofTipoGeneratore = { "Caminetto" };

        public static string[] _ListofTipoCombustibile = { "Legna secca(umidità 23.1%)", "Legna umida(umidità 33.3%)" };

        #endregion
        // funzionamento
        public static int Funzionamento = 0;
        /// <summary>
        /// Calculation kinds matching the two project labels above, with the single chimney split
        /// into the depression and pressure variants.
        /// </summary>
        public enum tCalcolo
        {
            camino_singolo_depressione,
            camino_singolo_pressione,
            canne_collettive
        }
        /// <summary>
        /// This static RARIA is the one pstatica reads. Ambiente carries its own RARIA and QUOTA
        /// fields, which are separate from these.
        /// </summary>
        public static double RARIA = 288;   // costante dell'aria
        public static double QUOTA = 50;    // metri di quota
        /// <summary>
        /// sh multiplies the wall and outer thermal resistances in every heat-transfer formula
        /// here, and se multiplies the friction and concentrated pressure losses. The calculate
        /// methods reset both for each condition through getSh and getSe. Because they are static,
        /// every instance shares the values.
        /// </summary>
        public static double sh = 1;
        public static double se = 1;

        /// <summary>
        /// Static air temperature that many helpers read. Tratto.calcola, calcolicanaledifumo and
        /// calcolicamino overwrite it with the current section's outside temperature before each
        /// step, so its value depends on the last section computed.
        /// </summary>
        public static double ta = 20;
        #endregion

        #region VARIABILI DI INPUT
        // 1.1 dati aria e combustione
        public double test_cam = 20;
        /// <summary>
        /// test_cf is the outside temperature for the flue section and test_cam for the chimney
        /// section. Each is copied into ta and used as the ambient in tuscita and tmediafumi.
        /// </summary>
        public double test_cf = 20;
        // 1.2 dati fumi
        public double qnom = 25;
        /// <summary>
        /// rend is a percentage: qfoc = qnom * 100 / rend, so 25 and 93 give about 26.88.
        /// </summary>
        public double rend = 93;
        public double co2p = 8;
        public double TGENER = 100;   // temperatura dei fumi al generatore
        /// <summary>
        /// pgener enters the flue pressure balance pze directly, together with the section's
        /// pressure loss and pb.
        /// </summary>
        public double pgener = 3;
        /// <summary>
        /// Lengths are entered in millimetres and divided by 1000, so 120 becomes 0.12 m. dgener
        /// sets the inlet area that the flue entry velocity is computed from.
        /// </summary>
        public double dgener = 120.0 / 1000;
        // 1.3 dati camino
        public double h = 8;    // altezza totale del camino sul piano di campagna[m]
        public double diamc = 110.0 / 1000;      // diametro del camino[m]
        public double spess_cam = 25.0 / 1000;     // spessore della parete del camino[m]
        /// <summary>
        /// kconcC and kconcV multiply the dynamic pressure to give the concentrated loss of the
        /// chimney and of the flue.
        /// </summary>
        public double kconcC = 1.5;     // coefficiente accidentale del camino
        public double rug_cam = 1.0 / 1000;     // rugosità del camino[m]
        public double lungh = 8;    // lunghezza del camino[m]
        public double alfaest_cam = 23;   // coefficiente di scambio termico esterno del camino
        // 1.4 dati canale di fumo
        public double diamcf = 120.0 / 1000;      // diametro del canale di fumo[m]
        /// <summary>
        /// Added to pze in calcolicanaledifumo.
        /// </summary>
        public double pb = 0;    // deprezione bruciatore
        public double spess_cf = 25.0 / 1000;     // spessore della parete del condotto[m]
        public double rug_cf = 1.0 / 1000;     // rugosità del condotto[m]
        public double lunghcf = 1;    // lunghezza del condotto[m]
        public double hf = 0.5;   // dislivello relativo tra il generatore e il camino
        public double kconcV = 1.5;     // coefficiente accidentale del condotto
        // 1.5 dati comuni
        public double alfaint = 0;  // coefficiente di scambio termico interno
        /// <summary>
        /// Overwritten with alfaest_cf or alfaest_cam inside each iteration, because
        /// calcolo_pressione reads it. Afterwards it holds the value of whichever section ran last.
        /// </summary>
        public double alfaest = 8;    // coefficiente di scambio termico esterno
        public double alfaest_cf = 8;    // coefficiente di scambio termico esterno del canale di fumo
        #endregion

        #region VARIABILI DI CALCOLO
        /// <summary>
        /// Its Te is reset from each condition. Its Pv enters the pz balance of condotto_fumi
        /// stretches.
        /// </summary>
        public Ambiente ambiente;
        /// <summary>
        /// PL is the air pressure that init computes from QUOTA. Every density, velocity and
        /// Reynolds evaluation in the scalar path uses it.
        /// </summary>
        public double PL;
        public double roest;
        public double qfoc;
        /// <summary>
        /// M is the flue-gas mass flow from portatamassica_fumi. Every velocity and cooling factor
        /// in the scalar path divides by it, so it must be nonzero before calcolicanaledifumo.
        /// </summary>
        public double M;
        public double tusc;
        public double kappa_fin;
        public double lamdaisol;
        public double pst;
        public double pt;
        /// <summary>
        /// TUSCCF is the flue outlet temperature left by calcolicanaledifumo. calcolicamino takes
        /// it as the chimney inlet.
        /// </summary>
        public double TUSCCF;
        public double prv;
        private double res;
        private double fr;
        private double tmediav;
        private double cpfumi;
        private double tmediac;
        private double prc;
        private double phc;
        private double phv;
        /// <summary>
        /// pz is the chimney balance phc − prc, pze the flue balance and tiob the chimney
        /// inner-wall temperature, all from the scalar path.
        /// </summary>
        public double pz;
        public double pze;
        public double pgv;
        public double tiob;
        #endregion

        // 2.1.1 Camino singolo con comignolo - definizioni
        public enum tElemento
        {
            /// <summary>
            /// Tratto's constructor gives canale kinds an outer coefficient of 8 and condotto kinds
            /// 23. Tratto.calcola computes pz only for canale_fumi and condotto_fumi.
            /// </summary>
            generatore,
            canale_fumi,
            canale_aria,
            condotto_fumi,
            condotto_aria,
            comignolo
        }
        public enum tForma
        {
            circolare,
            rettangolare
        }
        public enum tGeneratore
        {
            caminetto,
            generatore,
            motore_endotermico
        }

        #region Condizioni
        /// <summary>
        /// One calculation case. Its position in condizioni plus one is the cc that indexes every
        /// Tratto result array. Those arrays have MAX_COND entries, so only the first four
        /// conditions fit.
        /// </summary>
        public class Condizione
        {
            public string nome;
            public string descrizione;
            public double Te;
            public double qfoc;
            public double Tfumi;
            /// <summary>
            /// calculateCaminoSingolo clears this at the start of its condition, then fills it with
            /// "OK" or the text of the failed comparison.
            /// </summary>
            public string verifica;
            public Condizione(string nome, string descrizione, double Te, double qfoc, double Tfumi)
            { this.nome = nome; this.descrizione = descrizione; this.Te = Te; this.qfoc = qfoc; this.Tfumi = Tfumi; }
            /// <summary>
            /// Writes the case values through Log.add, in the same order as the constructor
            /// arguments.
            /// </summary>
            public void log()
            {
                Log.add("#CONDIZIONE: " + this.descrizione);
                Log.add("-Te[°C]: " + Te.ToString());
                Log.add("-Qfoc[kW]: " + qfoc.ToString());
                Log.add("-Tfumi[°C]: " + Tfumi.ToString());
            }
        }
        public List<Condizione> condizioni;
        /// <summary>
        /// condizioni is created in the constructor, so this works on any new instance. Entries are
        /// not deduplicated.
        /// </summary>
        public Condizione addCondizione(string nome, string descrizione, double Te, double qfoc, double Tfumi)
        {
            Condizione condizione = new Condizione(nome,descrizione,Te, qfoc, Tfumi);
            condizioni.Add(condizione);
            return condizione;
        }
        #endregion
        #region Ambiante
        /// <summary>
        /// getPressionARIA and getROEsterna use this object's RARIA and QUOTA but the outer static
        /// ta. They therefore follow the temperature that the last section left in ta. Example:
        /// QUOTA 50, RARIA 288 and ta 20 give about 96438 Pa.
        /// </summary>
        public class Ambiente
        {
            public double RARIA = 288;   // costante dell'aria
            public double QUOTA = 50;    // metri di quota
            public double Te = 20;      // temperatura esterna
            public double getPressionARIA()
            {
                return 97000 * Math.Exp((-9.81 * QUOTA) / (RARIA * (273 + ta)));
            }
            /// <summary>
            /// Pv stays 0 unless a caller sets it. It is subtracted from pz of condotto_fumi
            /// stretches in depression mode and added in pressure mode.
            /// </summary>
            public double Pv;    // perdita del vento all'uscita in Pa
            public double getROEsterna()
            {
                return getPressionARIA() / (RARIA * (273 + ta));
            }

            public void log()
            {
                Log.add("#AMBIENTE");
                Log.add("-Te[°C]: " + Te.ToString());
            }
        }
        #endregion
        #region Generatori
        /// <summary>
        /// Common base for generators, chimney tops and stretches. Tratto.calcola reads upstream
        /// flow, temperature and diameter through these virtual getters, so any kind can be an
        /// origin or an immission; the base versions return 0.
        /// </summary>
        public class Elemento
        {
            public string Nome;
            public ImpiantoSmaltimentoFumi.tElemento tipo;
            /// <summary>
            /// Generatore and Comignolo set this true in their constructors, so stretches that
            /// start from them can be computed at once. The calculate methods reset it only on
            /// stretches.
            /// </summary>
            public bool bCalcolato;
            /// <summary>
            /// getVar requires linkPos to be non-null, because it calls Equals on it.
            /// </summary>
            public string link;    // link all'elemento grafico
            public string linkPos;    // link alla posizione sugli array

            public virtual double getDi()
            {
                return 0;
            }
            public virtual double getDu()
            {
                return 0;
            }
            public virtual double getTi(int cc)
            {
                return 0;
            }
            public virtual double getTu(int cc)
            {
                return 0;
            }
            public virtual double getQm(int cc)
            {
                return 0;
            }
        }
        public class Generatore : Elemento
        {
            public tGeneratore tipoGen;
            /// <summary>
            /// Tfumi and qfoc are overwritten from each condition by the calculate methods, so
            /// constructor values last only until the first condition.
            /// </summary>
            public double Tfumi;  // temperatura del fumo all'uscita del generatore
            public double qfoc;   // carico termico in ingresso della caldai
            public double co2p;   // percentuale della C02
            public double Pw;   // pressione di lavoro del tiraggio se ci fosse
            public double Pb;   // pressione di lavoro per il ventilatore
            public double Du = 120.0/1000;    // diametro dello scarico della caldai
            public override double getDu()
            {
                return Du;
            }
            public override double getTu(int cc)
            {
                return Tfumi;
            }
            /// <summary>
            /// Example: co2p = 8 and qfoc = 26.88 give 0.001 × (0.46875 + 0.053) × 26.88 ≈ 0.0140.
            /// The cc argument is ignored, so the value changes between conditions only through
            /// qfoc.
            /// </summary>
            public override double getQm(int cc)
            {
                return (0.001 * (3.75 / co2p + 0.053) * qfoc);
            }
            public Generatore(string Nome, tGeneratore tipoGen, double qfoc, double co2p, double Tfumi, double Pw, double Pb, double D, string link)
            {
                this.Nome = Nome;
                this.tipo = tElemento.generatore;
                this.tipoGen = tipoGen;
                this.qfoc = qfoc;
                this.co2p = co2p;
                this.Tfumi = Tfumi;
                this.Pw = Pw;
                this.Pb = Pb;
                // D is given in millimetres.
                this.Du = D / 1000;
                this.bCalcolato = true;
                this.link = link;
            }
            /// <summary>
            /// Fills qfoc from qnom and rend only while it is 0, then keeps returning that stored
            /// value. Example: 25 and 93 give about 26.88.
            /// </summary>
            public double getQfoc(double qnom, double rend)
            {
                if (qfoc == 0)
                {
                    qfoc = qnom * 100 / rend;
                    return qfoc;
                }
                return qfoc;
            }
            public void log()
            {
                Log.add("#GENERATORE: " + Nome);
                Log.add("-Qfoc[kW]: " + qfoc.ToString());
                Log.add("-co2p[%]: " + co2p.ToString());
                Log.add("-Pw[Pa]: " + Pw.ToString());
                Log.add("-Pb[Pa]: " + Pb.ToString());
                Log.add("-D[mm]: " + (Du * 1000).ToString()); 
                // Passing 0 works here because Generatore.getQm ignores cc.
                Log.add("-M[kg/s]: " + getQm(0).ToString());
            }
        }
        public List<Generatore> generatori;
        public Generatore addGeneratore(Generatore gen)
        {
            generatori.Add(gen);
            return gen;
        }
        #endregion
        #region Comignoli
        /// <summary>
        /// Chimney top: both temperatures return Te, which the calculate methods set to the
        /// condition's outside temperature. getQm returns a fixed 0.01522 whatever the condition.
        /// </summary>
        public class Comignolo : Elemento
        {
            public double Te;

            public Comignolo(string Nome, double Te)
            {
                this.Nome = Nome;
                this.tipo = tElemento.comignolo;
                this.Te = Te;
                this.bCalcolato = true;
            }
            public override double getQm(int cc)
            {
                return 0.01522;
            }
            public override double getTi(int cc)
            {
                return Te;
            }
            public override double getTu(int cc)
            {
                return Te;
            }
            public void log()
            {
                Log.add("#COMIGNOLO: " + Nome);
            }
        }
        public List<Comignolo> comignoli;
        public Comignolo addComignolo(Comignolo com)
        {
            comignoli.Add(com);
            return com;
        }
        #endregion
        #region Tratti
        /// <summary>
        /// Sizes are in metres. dimensione1 is the diameter or the width B, dimensione2 is the
        /// height H, and iso_spess is the insulation thickness.
        /// </summary>
        public class Forma
        {
            public ImpiantoSmaltimentoFumi.tForma forma = tForma.circolare;
            public double dimensione1 = 120.0/1000;
            public double dimensione2 = 0;
            public double iso_spess = 0;

        }
        /// <summary>
        /// Directed link from Origine to Destinazione, with per-condition results kept in arrays of
        /// MAX_COND entries.
        /// </summary>
        public class Tratto : Elemento
        {
            public Elemento Origine;
            // se la destinazione è NULL allora è considerato il termine (chiusura)
            public Elemento Destinazione;

            /// <summary>
            /// cc is 1-based: condition 1 reads element 0. A cc outside 1..MAX_COND throws.
            /// </summary>
            public override double getQm(int cc)
            {
                return M[cc - 1];
            }
            public override double getTi(int cc)
            {
                return Ti[cc - 1];
            }
            public override double getTu(int cc)
            {
                return Tu[cc - 1];
            }
            /// <summary>
            /// getDi and getDu dereference forma, so they require a shape set through
            /// setFormaCircolare or setFormaRettangolare.
            /// </summary>
            public override double getDi()
            {
                return forma.dimensione1;
            }
            public override double getDu()
            {
                return forma.dimensione1;
            }
            /// <summary>
            /// Filled by checkImmissioniDerivazioni. An immission changes the inlet temperature
            /// used by calcola, while a derivation is only logged.
            /// </summary>
            public Elemento Immissione = null;
            public Elemento Derivazione = null;
            public Forma forma = null;
            public Forma forma2 = null;
            /// <summary>
            /// Copied into the static ta on every iteration of calcola, and used as the ambient in
            /// tuscita and tmediafumi.
            /// </summary>
            public double Test = 20; // temperatura esterna del tratto
            public double pb = 0; // deprezione bruciatore
            public double rugosità = 1.0/1000;  // rugosità[m]
            public double lunghezza = 1;
            public double h = 0.5;   // dislivello
            public double kconcV = 1.5;  // coefficiente concentrato
            public double alfaint = 0; // coefficiente interno
            public double alfaest = 8;  // coefficiente esterno
            /// <summary>
            /// When set, the three entries are the coefficients a, b, c of λ = a + b·t + c·t².
            /// Otherwise roccia is used.
            /// </summary>
            public double[] lambda = null;  // caratteristiche della coibentazione
            /// <summary>
            /// MAX_COND is a constant, so every stretch holds results for four conditions,
            /// allocated at construction.
            /// </summary>
            public double[] Vel = new double[MAX_COND];
            public double[] Reynolds = new double[MAX_COND];
            public double[] M = new double[MAX_COND];
            public double[] fr = new double[MAX_COND];
            public double[] Ti = new double[MAX_COND];
            public double[] Tmedia = new double[MAX_COND];
            public double[] Tu = new double[MAX_COND];
            public double[] Tiob = new double[MAX_COND];
            public double[] pd = new double[MAX_COND]; // perdite continue
            public double[] pc = new double[MAX_COND]; // perdite concentrate
            public double[] pt = new double[MAX_COND]; // perdite totali
            public double[] pgv = new double[MAX_COND]; // pressione di scarico al vento
            public double[] prc = new double[MAX_COND]; // perdita totale condotto
            public double[] pst = new double[MAX_COND]; // statica
            public double[] pz = new double[MAX_COND]; // perdite di progetto
            /// <summary>
            /// L and h are in metres, unlike the shape setters, which take millimetres. Generatore
            /// and comignolo kinds keep the default alfaest of 8.
            /// </summary>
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
                if (tipo == tElemento.canale_fumi || tipo == tElemento.canale_aria) alfaest = 8;
                else if (tipo == tElemento.condotto_aria || tipo == tElemento.condotto_fumi) alfaest = 23;
            }
            /// <summary>
            /// Returns "()" for no origin, otherwise the runtime type name with the element name,
            /// for example "Generatore(G1)".
            /// </summary>
            public string getNomeOrigine()
            {
                string txt = "";
                if (Origine == null) return "()";
                else
                {
                    txt = Origine.GetType().Name + "(" + Origine.Nome + ")";
                    return txt;
                }
            }
            public string getNomeDestinazione()
            {
                string txt = "";
                if (Destinazione == null) return "()";
                else
                {
                    txt = Destinazione.GetType().Name + "(" + Destinazione.Nome + ")";
                    return txt;
                }
            }
            /// <summary>
            /// Appends the position in brackets, for example "Ti[2]" when linkPos is "2"; an empty
            /// linkPos returns the name unchanged.
            /// </summary>
            public string getVar(string name)
            {
                if (this.linkPos.Equals("")) return name;
                else return name + "[" + this.linkPos + "]";
            }
            /// <summary>
            /// Sizes arrive in millimetres and are stored in metres. Each call replaces forma with
            /// a new object.
            /// </summary>
            public void setFormaCircolare(double diametro, double iso_spess)
            {
                forma = new Forma();
                forma.forma = tForma.circolare;
                forma.dimensione1 = diametro / 1000;
                forma.iso_spess = iso_spess / 1000;
            }
            public void setFormaRettangolare(double B, double H, double iso_spess)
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
            public void setFormaInternaRettangolare(double B, double H)
            {
                forma2 = new Forma();
                forma2.forma = tForma.rettangolare;
                forma2.dimensione1 = B / 1000;
                forma2.dimensione2 = H / 1000;
            }
            /// <summary>
            /// The circle area is computed first and replaced for rectangles. Example: 0.12 m gives
            /// π × 0.0144 / 4 ≈ 0.01131 m², while 0.2 × 0.1 gives 0.02 m².
            /// </summary>
            public double getArea()   // apertura interna
            {
                double A = Math.PI * (forma.dimensione1 * forma.dimensione1) / 4.0;
                if (forma.forma == tForma.rettangolare) A = forma.dimensione1 * forma.dimensione2;
                return A;
            }
            /// <summary>
            /// Area at the entry: the upstream stretch's area when the origin is a Tratto,
            /// otherwise this stretch's own area. A stretch fed by a generator therefore sees no
            /// section change.
            /// </summary>
            public double getAreaIn() // apertura interna all'immissione
            {
                if (Origine != null && Origine is Tratto) return (Origine as Tratto).getArea();
                return getArea();
            }
            /// <summary>
            /// Example: 0.001 m roughness on 0.12 m gives about 0.00833.
            /// </summary>
            public double getRugRel()
            {
                return rugosità / (forma.dimensione1);
            }
            public double getLci()
            {
                return forma.dimensione1;
            }
            /// <summary>
            /// The outer size is the inner size plus iso_spess; the insulation resistance uses the
            /// ratio of these two.
            /// </summary>
            public double getLce()
            {
                return forma.dimensione1 + forma.iso_spess;
            }
            /// <summary>
            /// Quadratic in t: at 100 it gives 0.03687 + 0.03945 − 0.000722 ≈ 0.0756.
            /// </summary>
            public static double roccia(double t)     // Resistenza di coibentazione
            {
                return 0.03687 + 0.0003945 * t - 0.0000000722 * t * t;

            }
            public double getLambda(double t)
            {
                if (lambda != null) return lambda[0] + lambda[1] * t + lambda[2] * t * t;
                else return roccia(t);
            }
            /// <summary>
            /// Builds U from three resistances: the inner film 1/ALFAI, the insulation
            /// Lci·ln(Lce/Lci)/(2λ) and the outer Lci/(alfaest·Lce), the last two scaled by sh. It
            /// then multiplies U by π·Lci·lunghezza and divides by M times the specific heat,
            /// giving the dimensionless exponent used by tuscita and tmediafumi. Mean temperatures
            /// use the static ta, and M must be nonzero.
            /// </summary>
            public double calcolaK(double PL, double temp, double co2p, double M)
            {
                double Lci = getLci();
                double Lce = getLce();
                double alfa_interno = ALFAI(PL, Lci, temp, rugosità, co2p, h, M);
                double res_interno = 1 / alfa_interno;
                double K = (Lci / (alfaest * Lce));
                double resistenza_coib = Lci * Math.Log(Lce / Lci) / (2 * this.getLambda((temp + ta) / 2));
                
                double U = 1 / (res_interno + sh * (resistenza_coib + K));
                double kk = calspec((temp + ta) / 2.0, co2p);
                double kappa_fin = U * Math.PI * Lci * lunghezza / (M * kk);
                return kappa_fin;
            }
            /// <summary>
            /// Returns calcolaK's result as the cooling factor.
            /// </summary>
            public double calcolaFattoreRaffreddamento(double PL, double temp, double co2p, double M)
            {
                double kappa_fin = calcolaK(PL, temp, co2p, M);
                double kk = calspec((temp + ta) / 2.0, co2p);
                double fr = kappa_fin;
                return fr;
            }

            /// <summary>
            /// Reads M[cc − 1], so calcola must store the flow before calling it. Friction loss is
            /// f·L·(ρv²/2)/D and concentrated loss is kconcV·ρv²/2; their sum is scaled by se.
            /// Reynolds for the condition is stored as a side effect.
            /// </summary>
            public double calcolaPerditaDiCarico(int cc, double PL, double temp, double co2p)
            {
                double visco = viscosita(PL, temp, co2p);
                double rofumi = ROFUMI(PL, temp, co2p);
                double sezione = getArea();
                double velocita = calcVel(PL, M[cc - 1], sezione, temp, co2p);
                double sezioneIn = getAreaIn();
                double velocitaIn = calcVel(PL, M[cc - 1], sezioneIn, temp, co2p);
                Reynolds[cc - 1] = REYNOLDS(velocita, visco, getLci());
                double fatt_resistenza = fattr(getRugRel(), Reynolds[cc - 1]);
                double pd_fumo = 0.5 * rofumi * Math.Pow(velocita, 2);
                double pd_aria = 0;
                pd[cc - 1] = fatt_resistenza * lunghezza * pd_fumo / forma.dimensione1;   // perdita di carico caso "a secco"
                pc[cc - 1] = kconcV * pd_fumo;  // perdita di carico concentrate
                double pt = se * (pd[cc - 1] + pc[cc - 1] + pd_aria);
                return pt;
            }
            /// <summary>
            /// Only verifies that an outer shape exists. calculateCaminoSingolo stops at the first
            /// stretch failing it.
            /// </summary>
            public bool check()
            {
                if (this.forma == null) return false;
                return true;
            }
            /// <summary>
            /// Returns true when this stretch is done for condition cc. A false return tells the
            /// caller's pass loop that another pass is needed.
            /// </summary>
            public bool calcola(int cc, Ambiente ambiente, Generatore gen)
            {
                // The calculate methods clear bCalcolato at the start of each condition, so this
                // skip applies only within one condition.
                if (this.bCalcolato)
                {
                    Log.add("#CALCOLA TRATTO: " + Nome + " SKIP GIA' CALCOLATO");
                    return this.bCalcolato;
                }
                // fa il calcolo di questo tratto
                // 1) inizializzazione delle variabili iniziali
                if (this.Origine != null && this.Origine.bCalcolato && this.Origine.tipo == this.tipo && ((Tratto)this.Origine).Origine==null)
                {
                    if (this.Immissione == null || !this.Immissione.bCalcolato)
                    {
                        Log.add("#CALCOLA TRATTO: " + Nome + " SKIP ORIGINE(TRATTO MORTO) E IMMISSIONE NON CALCOLATA");
                        return this.bCalcolato;
                        // se sono tutti e due del tipo e l'origine è già calcolata non lo devo considerare
                    }
                }
                else if (this.Origine != null && !this.Origine.bCalcolato)
                {
                    this.bCalcolato = false;
                    Log.add("#CALCOLA TRATTO: " + Nome + " SKIP ORIGINE NON CALCOLATA");
                    return this.bCalcolato;
                }
                else if (this.Origine == null)
                {
                    this.bCalcolato = true;
                    Log.add("#CALCOLA TRATTO: " + Nome + " SKIP ORIGINE NULL =>> GIA' CALCOLATO");
                    return this.bCalcolato;
                }
                // 2) ottenimento delle variabili finali Origine-->[This:Destinazione]
                double LM = getQm(cc);
                double LTE = ambiente.Te;
                double LDU = forma.dimensione1;
                double LDI = forma.dimensione1;
                // se è un tratto estratto "a secco" immissioni speciali
                if (Origine != null && Origine.bCalcolato && Origine.GetType().Name.Equals("Tratto") && ((Tratto)(Origine)).Origine==null && Immissione != null)
                {
                    LM = Immissione.getQm(cc);
                    LTE = Immissione.getTu(cc);
                    LDU = Immissione.getDu();
                }
                else if (Origine != null && Origine.bCalcolato)
                {
                    LM = Origine.getQm(cc);
                    LTE = Origine.getTu(cc);
                    LDU = Origine.getDu();
                    if (Immissione != null) LTE = (LTE + Immissione.getTu(cc)) / 2; // miscelazione con l'immissione
                }
                if (Destinazione != null) LDI = Destinazione.getDi();
                // Origine is non-null here, because the no-origin case returned above.
                if (Destinazione != null) Log.add("#CALCOLA TRATTO: " + Nome + " " + tipo.ToString() + "  da: " + Origine.Nome + "(" + Origine.tipo.ToString() + ") a: " + Destinazione.Nome + "(" + Destinazione.tipo.ToString() + ")");
                else Log.add("#CALCOLA TRATTO: " + Nome + " " + tipo.ToString() + "  da: " + Origine.Nome + "(" + Origine.tipo.ToString() + ") a: Chiusura");
                if (Origine != null) Log.add("Origine: " + Origine.Nome + " con T=" + Origine.getTu(cc).ToString());
                if (Immissione != null) Log.add("Immissione: " + Immissione.Nome + " con T=" + Immissione.getTu(cc).ToString());
                if (Derivazione != null) Log.add("Derivazione: " + Derivazione.Nome + " alla Tu=" + Derivazione.getTu(cc).ToString());
                Log.add("Ti=" + LTE.ToString("0.##") + " Di=" + LDU.ToString() + " Du=" + LDI.ToString());
                
                // 4) calcolo di temperatura media condotto e portata in uscita(quella in ingresso al prossimo oggetto)
                this.Ti[cc - 1] = LTE;  // temperatura in ingesso dal punto precedente(generatore/miscelazione)
                double TAmb = this.Ti[cc - 1]; // temperatura nel condotto
                this.Tmedia[cc - 1] = this.Ti[cc - 1];
                this.Vel[cc - 1] = 0;
                double Ted = this.Test;  // temperatura del passo precedente
                double VT = 0;
                double VE = 0;  // velocità di entrata
                double VE2 = 0;
                double VM = 0;
                // Pressure and the density used for pgv are fixed before the loop, so they do not
                // follow TAmb.
                double PL = ambiente.getPressionARIA();
                double ROFUMI_ = ROFUMI(PL, TAmb, gen.co2p);
                this.M[cc - 1] = LM;
                double pges = 0;
                // Fixed-point iteration on the mean temperature. Each pass recomputes losses,
                // velocities, static draught and the cooling factor at TAmb, then replaces TAmb
                // with the new mean; it stops once a pass changes it by 0.5 °C or less. ta is
                // reset to Test on every pass because the helpers read it.
                do
                {
                    ta = this.Test;
                    pt[cc - 1] = this.calcolaPerditaDiCarico(cc, PL, TAmb, gen.co2p);
                    Vel[cc - 1] = calcVel(PL, this.M[cc - 1], this.getArea(), TAmb, gen.co2p);
                    VE = calcVel(PL, this.M[cc - 1], this.getAreaIn(), TAmb, gen.co2p);
                    VT = Vel[cc - 1];
                    VE2 = (VT + VE) / 2;
                    VM = Vel[cc - 1];
                    // Section-change term. Example: VE = 4 and VM = 2 give (1 − 4)·0.5·3·ρ =
                    // −4.5ρ, unscaled; a slower entry is scaled by se. Equal velocities leave pgv
                    // unchanged.
                    if (VE > VM)
                    {
                        pgv[cc - 1] = (1 - Math.Pow(VE / VM, 2)) * 0.5 * VE2 * ROFUMI_;
                    }
                    if (VE < VM)
                    {
                        pgv[cc - 1] = se * (1 - Math.Pow(VE / VM, 2)) * 0.5 * VE2 * ROFUMI_;
                    }
                    // Total duct loss is friction plus concentrated loss plus the section-change
                    // term. The static draught over h uses ambient Te against the flue temperature
                    // TAmb.
                    prc[cc - 1] = pt[cc - 1] + pgv[cc - 1];
                    pst[cc - 1] = pstatica(PL, ambiente.Te, TAmb, h, gen.co2p);
                    fr[cc - 1] = this.calcolaFattoreRaffreddamento(PL, TAmb, gen.co2p, this.M[cc - 1]);
                    // Outlet and mean temperatures always start from the inlet LTE. Only the
                    // cooling factor depends on TAmb, through the gas properties.
                    this.Tu[cc - 1] = tuscita(this.fr[cc - 1], LTE, this.Test);
                    this.Tmedia[cc - 1] = tmediafumi(this.fr[cc - 1], LTE, this.Test);
                    // step successivo
                    Ted = TAmb;
                    TAmb = this.Tmedia[cc - 1];
                } while (Math.Abs(TAmb - Ted) > 0.5);
                // aggiornamento delle variabili di pressione finali
                Vel[cc - 1] = calcVel(PL, this.M[cc - 1], this.getArea(), TAmb, gen.co2p);
                VE = calcVel(PL, this.M[cc - 1], this.getAreaIn(), TAmb, gen.co2p);
                VT = Vel[cc - 1];
                VE2 = (VT + VE) / 2;
                VM = Vel[cc - 1];
                if (VE >= VM)
                {
                    pges = (1 - Math.Pow(VE / VM, 2)) * 0.5 * VE2 * ROFUMI_;
                }
                if (VE < VM)
                {
                    pges = se * (1 - Math.Pow(VE / VM, 2)) * 0.5 * VE2 * ROFUMI_;
                }
                Vel[cc - 1] = calcVel(PL, this.M[cc - 1], this.getArea(), TAmb, gen.co2p);
                VE = calcVel(PL, this.M[cc - 1], this.getArea(), TAmb, gen.co2p);
                // Calcolo la temperatura di condensazione e di parete per determinare il comportamento del condotto
                double LAI = ALFAI(PL, getLci(), Tu[cc - 1], rugosità, gen.co2p, h, this.M[cc - 1]);
                double RIF = 1 / LAI;
                double LK = getLci() / (alfaest * getLce());
                        // 1° -->     calcolo k
                        double FKP = (this.Tu[cc - 1] + ambiente.Te) / 2;
                        double LAMBDAISOL = getLambda(FKP);
                        double RIFP = getLci() * Math.Log(getLce() / getLci()) / (2 * LAMBDAISOL);
                        double KAPPA_FIN = 1 / (RIF + sh * (RIFP + LK));
                        // 2° --> calcolo temperatura di parete interna
                        Tiob[cc - 1] = Tu[cc - 1] - KAPPA_FIN * (Tu[cc - 1] - ambiente.Te) / LAI;

                // Calcolo di pressione in rapporto al generatore che si sta considerando
                if (Funzionamento == 0)
                {
                    // In depression mode (0), a condotto_fumi gets pst − prc − Pv and a
                    // canale_fumi gets pst − prc + Pw + Pb; the other mode reverses the signs.
                    // Other kinds leave pz unchanged.
                    if (this.tipo == tElemento.condotto_fumi) pz[cc - 1] = pst[cc - 1] - prc[cc - 1] - ambiente.Pv;
                    else if (this.tipo == tElemento.canale_fumi) pz[cc - 1] = pst[cc - 1] - prc[cc - 1] + gen.Pw + gen.Pb;
                }
                else
                {
                    if (this.tipo == tElemento.condotto_fumi) pz[cc - 1] = prc[cc - 1] - pst[cc - 1] + ambiente.Pv;
                    else if (this.tipo == tElemento.canale_fumi) pz[cc - 1] = gen.Pw - gen.Pb - prc[cc - 1] + pst[cc - 1];
                }
                Log.add("Tu=" + Tu[cc - 1].ToString("0.##")+"\n");
                this.bCalcolato = true;
                return this.bCalcolato;
            }
            /// <summary>
            /// Dumps the structure and inputs of the stretch through Log.add.
            /// </summary>
            public void log()
            {
                Log.add("#TRATTO: " + Nome + " " + tipo.ToString() + " [" + this.link + "]");
                if (Origine != null) Log.add("-Origine: " + Origine.Nome + "(" + Origine.tipo.ToString() + ")");
                else Log.add("-Origine = Chiusura");
                if (Destinazione != null) Log.add("-Destinazione: " + Destinazione.Nome + "(" + Destinazione.tipo.ToString() + ")");
                else Log.add("-Destinazione = Chiusura");
                if (Immissione != null) Log.add("-Immissione: " + Immissione.Nome);
                if (Derivazione != null) Log.add("-Derivazione: " + Derivazione.Nome);
                
                if (forma2 != null) Log.add("Coassiale: esterno");
                if (forma != null)
                {
                    if (forma.forma == tForma.circolare) Log.add("-Circolare D[m]: " + forma.dimensione1.ToString());
                    else if (forma.forma == tForma.rettangolare) Log.add("-Rettangolare B[m]: " + forma.dimensione1.ToString() + " H[m]: " + forma.dimensione2.ToString());
                    Log.add("-spessore isolamento parete[m]: " + forma.iso_spess.ToString());
                }
                if (forma2 != null)
                {
                    Log.add("Interno");
                    if (forma2.forma == tForma.circolare) Log.add("-Circolare D[m]: " + forma2.dimensione1.ToString());
                    else if (forma2.forma == tForma.rettangolare) Log.add("-Rettangolare B[m]: " + forma2.dimensione1.ToString() + " H[m]: " + forma2.dimensione2.ToString());

                }
                if (forma == null && forma2 == null) Log.add(">> Non è specificata la forma del tratto!");
                Log.add("-pressione di alimentazione aria[Pa]: " + pb.ToString());
                Log.add("-rugosità[m]: " + rugosità.ToString());
                Log.add("-lunghezza[m]: " + lunghezza.ToString());
                Log.add("-dislivello[m]: " + h.ToString());
                Log.add("-accidentalità[adim]: " + kconcV.ToString());
                Log.add("-sezione[mq]: ");
                Log.add("-alfa esterno[w/mqK]: " + alfaest.ToString());
            }
            /// <summary>
            /// Dumps the results of one condition; cc must be 1..MAX_COND.
            /// </summary>
            public void log(int cc)
            {
                Log.add("#TRATTO: " + Nome + " " + tipo.ToString() + " [" + this.link + "]");
                Log.add("Condizione: " + cc.ToString());
                Log.add("-Velocità[m/s]: " + Vel[cc - 1].ToString("0.##"));
                Log.add("-Numero di Reynolds[adim]: " + Reynolds[cc - 1].ToString("0"));
                Log.add("-Fattore di raffreddamento[adim]: " + fr[cc - 1].ToString("0.###"));
                Log.add("-Tuscita[°C]: " + Tu[cc - 1].ToString("0.##"));
                Log.add("-Tmedia[°C]: " + Tmedia[cc - 1].ToString("0.##"));
                Log.add("-Perdite distribuite[Pa]: " + pd[cc - 1].ToString("0.##"));
                Log.add("-Perdite concentrate[Pa]: " + pc[cc - 1].ToString("0.##"));
                Log.add("-Perdite totali[Pa]: " + pt[cc - 1].ToString("0.##"));
                Log.add("-Pressione statica[Pa]: " + pst[cc - 1].ToString("0.##"));
                Log.add("-Pze[Pa]: " + pz[cc - 1].ToString("0.##"));
            }
        }
        /// <summary>
        /// List order drives the pass loops, and calculateCaminoSingolo compares entries 0 and 1
        /// directly.
        /// </summary>
        public List<Tratto> tratti;
        public Tratto addTratto(Tratto t)
        {
            tratti.Add(t);
            return t;
        }
        /// <summary>
        /// Scans from the end, so it returns the latest-added stretch of that kind, or null if
        /// none.
        /// </summary>
        public Tratto getLastTratto(tElemento tipo)
        {
            if (tratti.Count > 0)
                for (int i = tratti.Count; i >= 1; i--)
                {
                    if (tratti[i-1].tipo == tipo) return tratti[i - 1];
                }
            return null;
        }
        /// <summary>
        /// Returns the first stretch matching both kind and name, with an ordinal, case-sensitive
        /// name comparison, or null if none.
        /// </summary>
        public Tratto findTratto(tElemento tipo, string nome)
        {
            if (tratti.Count > 0)
                for (int i = 1; i <= tratti.Count; i++)
                {
                    if (tratti[i - 1].tipo == tipo && tratti[i - 1].Nome == nome) return tratti[i - 1];
                }
            return null;
        }
        #endregion
        
        /// <summary>
        /// All element lists are created here, and the add methods rely on them being non-null.
        /// </summary>
        public ImpiantoSmaltimentoFumi()
        {
            this.ambiente = new Ambiente();
            this.condizioni = new List<Condizione>();
            this.generatori = new List<Generatore>();
            this.tratti = new List<Tratto>();
            this.comignoli = new List<Comignolo>();
        }

        #region FUNZIONI STATICHE
        /// <summary>
        /// Example: co2p 8 gives 287 × 1.000256 ≈ 287.07.
        /// </summary>
        public static double rfumi(double co2p)     // costante dei fumi
        {
            return 287 * (1 + 0.0032 * co2p / 100);
        }
        /// <summary>
        /// Ideal-gas density. Example: PL 96438 at 150 °C with co2p 8 gives 96438 / (287.07 × 423)
        /// ≈ 0.794 kg/m³.
        /// </summary>
        public static double ROFUMI(double PL, double temp, double co2p)    // densità dei fumi
        {
            return PL / (rfumi(co2p) * (273 + temp));
        }
        /// <summary>
        /// Mass flow divided by density times area. Example: 0.014 / (0.794 × 0.01131) ≈ 1.56 m/s.
        /// </summary>
        public static double calcVel(double PL, double M, double area, double temp, double co2p)
        {
            double rofumi = ROFUMI(PL, temp, co2p);
            return M / (rofumi * area);
        }
        /// <summary>
        /// A dynamic viscosity polynomial in temp, divided by density, so the result is kinematic.
        /// At 150 °C the dynamic value is 21.6e-6.
        /// </summary>
        public static double viscosita(double PL, double temp, double co2p)
        {
            double visco_din = (15 + 0.047 * temp - 0.00002 * temp * temp) / 1000000;
            return visco_din / ROFUMI(PL, temp, co2p);
        }
        /// <summary>
        /// Same formula as Ambiente.getPressionARIA, but with altitude and temperatures passed in.
        /// </summary>
        public static double PARIA(double RARIA, double Z, double ta)    // pressione dell'aria alla quota
        {
            return 97000 * Math.Exp(-9.81 * Z / (RARIA * (273 + ta)));
        }
        public static double roccia(double t)     // Resistenza di coibentazione
        {
            return 0.03687 + 0.0003945 * t - 0.0000000722 * t * t;
        }
        public static double REYNOLDS(double PL, double VEL, double Lc, double temp, double co2p)
        {
            double visco = viscosita(PL, temp, co2p);
            return VEL * Lc / visco;
        }
        /// <summary>
        /// Takes a kinematic viscosity directly; the other overload derives it from pressure,
        /// temperature and co2p.
        /// </summary>
        public static double REYNOLDS(double VEL, double VISCO, double Lc)
        {
            return VEL * Lc / VISCO;
        }
        /// <summary>
        /// Exponential approach to the outside temperature. Example: fr 0.5, inlet 150 and outside
        /// 0 give 150·e^−0.5 ≈ 91.
        /// </summary>
        public static double tuscita(double fr, double tent, double tes)     // temperatura di uscita
        {
            return tes + (tent - tes) * Math.Exp(-fr);
        }
        /// <summary>
        /// Mean along the duct: tes + (tent − tes)(1 − e^−fr)/fr. The same example gives
        /// 150·0.3935/0.5 ≈ 118. An fr of 0 gives 0/0, that is NaN.
        /// </summary>
        public static double tmediafumi(double fr, double tent, double tes)     // temperatura media
        {
            double delta = tent - tes;
            double fatt = 1 - Math.Exp(-fr);
            fatt *= delta / fr;
            return tes + fatt;
        }
        /// <summary>
        /// Only name "A" in mode 0 gives 1.5. Every other name or mode gives 1. Names are compared
        /// case-sensitively, and a null name throws.
        /// </summary>
        public static double getSe(string nomecond, int funzionamento)
        {
            if (nomecond.Equals("A") && funzionamento == 0) return 1.5;
            else if (nomecond.Equals("B")) return 1;
            else if (nomecond.Equals("C")) return 1;
            else if (nomecond.Equals("D")) return 1;
            else return 1;
        }
        /// <summary>
        /// Only name "A" in mode 0 gives 0.5, which halves the wall and outer resistances; all
        /// other cases give 1.
        /// </summary>
        public static double getSh(string nomecond, int funzionamento)
        {
            if (nomecond.Equals("A") && funzionamento == 0) return 0.5;
            else if (nomecond.Equals("B")) return 1;
            else if (nomecond.Equals("C")) return 1;
            else if (nomecond.Equals("D")) return 1;
            else return 1;
        }
        /// <summary>
        /// Static form of the friction plus concentrated loss for a circular duct of diameter diam,
        /// scaled by se. Relative roughness is rug / diam.
        /// </summary>
        public static double calcPrCondotto(double PL, double kd, double rug, double diam, double temp, double co2p, double h, double spess, double lungh, double M, double alfaest, double dgener)
        {
            double rug_relativa = rug / diam;
            double rof = rfumi(co2p);
            double rf = rof;
            double diametro = diam;
            double AV1 = Math.PI / 4 * diam * diam;
            double AL1 = Math.PI / 4 * dgener * dgener;
            double visco = viscosita(PL, temp, co2p);
            double Vel1 = calcVel(PL, M, AV1, temp, co2p);
            double Vel2 = calcVel(PL, M, AL1, temp, co2p);
            double rey = REYNOLDS(Vel1, visco, diam);
            double fr1 = fattr(rug_relativa, rey);
            double PD = 0.5 * ROFUMI(PL, temp, co2p) * Vel1 * Vel1;
            double PC = 0;
            double F17L = fr1 * lungh * PD / diam;
            double G17L = kd * PD;
            double ptot = se * (F17L + G17L + PC);
            return ptot;
        }
        /// <summary>
        /// Static form of the cooling factor for a circular duct. The outer diameter is diam +
        /// 2·spess, λ comes from roccia at the mean with the static ta, and 3.14 stands in for π.
        /// </summary>
        public static double calcFrCondotto(double PL, double rug, double diam, double temp, double co2p, double h, double spess, double lungh, double M, double alfaest)
        {
            double diametro = diam;
            double list1 = ALFAI(PL, diam, temp, rug, co2p, h, M);
            double RIF4 = 1 / list1;
            double res_cond = diam / (alfaest * (diam + 2 * spess));
            double HTE2 = (temp + ta) / 2;
            double lamdaiso = roccia(HTE2);
            double HRIF158 = diam * Math.Log((diametro + 2 * spess) / diametro) / (2 * lamdaiso);
            double FR = 1 / (RIF4 + sh * (HRIF158 + res_cond));
            double kk = calspec(HTE2, co2p);
            double frCond = FR * 3.14 * diametro * lungh / (M * kk);
            return frCond;
        }
        public static double psi13(double x, double y, double a)
        {
            double r1 = -0.03 * Math.Pow(1 - x, 2);
            double r2 = -x * x * ( 1 + 1.62 * (y * a - 1) + 0.38 * Math.Pow(1 - y, 2));
            double r3 = (2 - 1 / y) * x * (1 - x);
            return r1 + r2 + r3;
        }
        public static double psi23(double x, double y, double a)
        {
            double r1 = -0.92 * Math.Pow(1 - x, 2);
            double r2 = -x * x * (1.2 * (y * a - 1) + 0.8 * Math.Pow(1 - y, 2) - (1 - 1 / y) * y * a);
            double r3 = (2 - 1 / y) * x * (1 - x);
            return r1 + r2 + r3;
        }
        /// <summary>
        /// Linear gas conductivity. Example: at 150 it gives 0.0223 + 0.00975 ≈ 0.032.
        /// </summary>
        public static double lamda(double temp)
        {
            return (0.0223 + 0.000065 * temp);
        }
        /// <summary>
        /// Viscosity times density turns the kinematic value back into dynamic viscosity, which is
        /// then multiplied by cp and divided by λ.
        /// </summary>
        public static double prandtl(double PL, double temp, double co2p)
        {
            return viscosita(PL, temp, co2p) * ROFUMI(PL, temp, co2p) * calspec(temp, co2p) / lamda(temp);
        }
        public static double calc_roest(double PL, double RARIA, double ta)
        {
            return PL / (RARIA * (273 + ta));
        }
        /// <summary>
        /// Example: at 0 °C with co2p 8, (1011 + 184) / 1.1136 ≈ 1073.
        /// </summary>
        public static double calspec(double temp, double co2p)   //Calore specifico 
        {
            double ah = 1011 + 0.05 * temp + 0.0003 * temp * temp;
            double ahh = (23 + 0.015 * temp - 0.000007 * temp * temp) * co2p;
            double c = 1 + 0.0142 * co2p;
            return (ah + ahh) / c;
        }
        /// <summary>
        /// Same result as Generatore.getQfoc when its qfoc is 0.
        /// </summary>
        public static double calc_qfoc(double qnom, double rend)
        {
            return qnom * 100 / rend;
        }
        /// <summary>
        /// Same formula as Generatore.getQm, with the heat input derived from qnom and rend.
        /// </summary>
        public double portatamassica_fumi(double co2p, double qnom, double rend)    // Portata massica 
        {
            double umoi = qnom * 100 / rend;
            return (0.001 * (3.75 / co2p + 0.053) * umoi);
        }
        /// <summary>
        /// Positive relative roughness uses the cube-root form: 0.00833 at Re 10000 gives
        /// 20000·0.00833 + 100 ≈ 266.6, cube root ≈ 6.43, so f ≈ 0.0409. Zero roughness switches
        /// formula at Re 100000; Re 10000 gives 0.0316. Negative roughness returns 0.
        /// </summary>
        public static double fattr(double rugrel, double rey)     //Fattore di attrito
        {
            double fr = 0;
            if (rugrel > 0)
            {
                double k_rel = 20000 * rugrel + (1000000 / rey);
                fr = 0.0055 * (1 + (Math.Pow(k_rel, 0.3333)));
            }
            if (rugrel == 0)
            {
                if (rey <= 100000)
                {
                    fr = 0.316 / Math.Pow(rey, 0.25);
                }
                if (rey > 100000)
                {
                    fr = 0.0032 + 0.221 / Math.Pow(rey, 0.237);
                }
            }
            return fr;
        }
        /// <summary>
        /// Starts from 0.0214·(Re^0.8 − 100)·Pr^0.4 and scales it by (rough/smooth friction)^0.67.
        /// When h is nonzero it is further multiplied by 1 + (diam/h)^0.67.
        /// </summary>
        public static double nusselt(double PL, double diam, double temp, double rug, double co2p, double h, double M)
        {
            double visco = viscosita(PL, temp, co2p);
            double sez = (Math.PI * diam * diam / 4);
            double velo = calcVel(PL, M, sez, temp, co2p);
            double rey = velo * diam / visco;
            double ret_rug = rug / diam;
            double ret_rug_e = 0;

            double pran = prandtl(PL, temp, co2p);
            double fr1 = fattr(ret_rug, rey);
            double fr0 = fattr(ret_rug_e, rey);
            double ian = Math.Pow(fr1 / fr0, 0.67);
            double nus1 = Math.Pow(pran, 0.4);
            double nus2 = ian * 0.0214 * (Math.Pow(rey, 0.8) - 100) * nus1;
            if (h != 0) nus2 = nus2 * (1 + (Math.Pow(diam / h, 0.67)));
            return nus2;
        }
        /// <summary>
        /// Converts the Nusselt number to a film coefficient as λ·Nu/diam.
        /// </summary>
        public static double ALFAI(double PL, double diam, double temp, double rug, double co2p, double h, double M)
        {
            double nus = nusselt(PL, diam, temp, rug, co2p, h, M);
            return (lamda(temp) * nus / diam);
        }
        /// <summary>
        /// Reads the instance alfaint and alfaest and the static sh. The outer diameter is diam +
        /// 2·spess.
        /// </summary>
        public double trasmittanza(double res, double diam, double spess)   // Trasmittanza
        {
            double ret_ri = 1.0 / alfaint;
            double ret_not1 = diam / (alfaest * (diam + 2 * spess));
            return 1.0 / (ret_ri + sh * (res + ret_not1));
        }
        /// <summary>
        /// Example: PL 96438, air at 20 °C (1.143 kg/m³), flue at 150 °C (0.794) and h 8 give 9.81
        /// × 8 × 0.349 ≈ 27.4 Pa. The result is positive when the flue gas is lighter than the air.
        /// </summary>
        public static double pstatica(double PL, double ta, double tf, double h, double co2p)
        {
            double ret_rofumi = PL / (rfumi(co2p) * (273 + tf));
            double ppz = PL / (RARIA * (273 + ta));
            double ret_pst = 9.81 * h * (ppz - ret_rofumi);

            return ret_pst;
        }
        /// <summary>
        /// Maps co2p to a percentage, scales it on 97000 Pa and inverts a logarithmic
        /// pressure-temperature relation to get a temperature in °C. Example: co2p 8 gives about
        /// 51.
        /// </summary>
        public static double trugiada(double co2p)
        {
            double a = (100 / (1 + (57.0 / co2p)) + 1.1);
            double umoi = a * 97000 / 100;
            double ret_gio = 4078 / (23.6448 - Math.Log(umoi)) - 236.67;
            return ret_gio;
        }

        #region funzioni "rifioriture"
        public static double gap(double x, double t)
        {
            return 0.1165 - 0.000488 * t + 0.0000006500 * t * t + (4.36 - 0.0351 * t + 0.000082 * t * t) * x
                - (58 - 0.46 * t + 0.0011 * t * t) * x * x;
        }
        #endregion
        #endregion

        #region FUNZIONI
        /// <summary>
        /// Inizializza variabili
        /// </summary>
        public void init()
        {
            // Must run before the section calculations, because they read PL and M. PL uses the
            // static QUOTA, RARIA and ta.
            PL = PARIA(RARIA, QUOTA, ta);
            roest = calc_roest(PL, RARIA, ta);
            lamdaisol = 0;
            qfoc = calc_qfoc(qnom, rend);
            M = portatamassica_fumi(co2p, qnom, rend);
        }
        /// <summary>
        /// Writes its results to the fields fr, lamdaisol, pst and pt, which the calling loop reads
        /// right after. It takes M, dgener, alfaest, sh, se and ta from fields and statics.
        /// </summary>
        public void calcolo_pressione(double PL, double kd, double rug, double diam, double temp, double co2p, double h, double res, double spess, double lungh)
        {
            // 3.2 Definizioni-Generali
            // le grandezze statiche sono indicate con la lettera s. 
            // le grandezze unitarie o specifiche sono indicate con la lettera maiuscola,
            double rug_relativa = rug / diam;
            // 3.3 Resistenza di attrito // Fattore di Moody
            // 3.4 Resistenza concentrata
            // 3.5 Pressione statica
            // 3.6 Pressioni di ventilatori, motori e/o turbine 
            #region 3.7 Determinazioni delle caratteristiche dei fumi
            double rof = rfumi(co2p);
            double rf = rof;
            double lmd = lamda(temp);
            double pran = prandtl(PL, temp, co2p);
            double visco = viscosita(PL, temp, co2p);
            double cspec = calspec(temp, co2p);
            #endregion

            #region 3.8 Determinazione delle pressioni sul condotto
            double RF = ROFUMI(PL, temp, co2p);
            double Q1 = M / ROFUMI(PL, temp, co2p);
            double AV1 = (Math.PI * diam * diam / 4);
            double AL1 = (Math.PI * dgener * dgener / 4);
            double Vel1 = calcVel(PL, M, AV1, temp, co2p);
            double Vel2 = calcVel(PL, M, AL1, temp, co2p);
            double RR = prandtl(PL, temp, co2p);
            double NUU = nusselt(PL, diam, temp, rug, co2p, h, M);
            double rey = REYNOLDS(Vel1, visco, diam);
            double fr1 = fattr(rug_relativa, rey);
            double fr0 = fattr(0, rey);
            double list1 = ALFAI(PL, diam, temp, rug, co2p, h, M);
            double RIF4 = 1 / list1;
            double res_cond = diam / (alfaest * (diam + 2 * spess));
            double HTE2 = (temp + ta) / 2;
            lamdaisol = roccia(HTE2);
            double HRIF158 = diam * Math.Log((diam + 2 * spess) / diam) / (2 * lamdaisol);
            double FR = 1 / (RIF4 + sh * (HRIF158 + res_cond));
            double kk = calspec(HTE2, co2p);
            // Cooling factor for this section, using 3.14 for π and dividing by M.
            this.fr = FR * 3.14 * diam * lungh / (M * kk);
            double AC = 0.785 * diamc * diamc;
            double PD = Vel1 * Vel1 * 0.5 * ROFUMI(PL, temp, co2p);
            double PC = 0;
            double F17L = fr1 * lungh * PD / diam;
            double G17L = kd * PD;
            pst = pstatica(PL, ta, temp, h, co2p);
            pt = se * (F17L + G17L + PC);
            #endregion

        }
        /// <summary>
        /// Iterates the flue mean temperature from TGENER until it moves by 0.5 °C or less. If
        /// TGENER is already within 0.5 of test_cf the loop body never runs, and fr, pst, pt and
        /// tusc keep their previous values.
        /// </summary>
        public void calcolicanaledifumo()
        {
            double tes = TGENER;   // temperatura dei fumi al generatore
            double tent = TGENER;   // temperatura dei fumi al generatore
            double vsez = 0;
            double tactp = test_cf;
            double vacc = 0;
            double v1 = 0, v2 = 0;
            double AC = 0.785 * diamcf * diamcf;
            double AC2 = 0.785 * dgener * dgener;
            while (Math.Abs(tent - tactp) > 0.5)
            {
                // ta and alfaest are set to the flue's values on each pass because
                // calcolo_pressione reads them.
                ta = test_cf;
                this.alfaest = alfaest_cf;
                this.calcolo_pressione(PL, kconcV, rug_cf, diamcf, tent, co2p, hf, res, spess_cf, lunghcf);
                vsez = calcVel(PL, M, AC, tent, co2p);
                vacc = calcVel(PL, M, AC2, tent, co2p);
                v1 = (vsez + vacc) / 2.0;
                if (vacc > vsez)
                    pgv = (1.0 - Math.Pow(vacc / vsez, 2)) * 0.5 * v1 * ROFUMI(PL, tent, co2p);
                if (vacc < vsez)
                    pgv = se * (1.0 - Math.Pow(vacc / vsez, 2)) * 0.5 * v1 * ROFUMI(PL, tent, co2p);
                // prv is the flue loss plus the section-change term, and phv its static draught.
                // Both feed pze = pgener − phv + prv + pb on the next line.
                prv = pt + pgv;
                phv = pst;
                // prv = perdite canna fumaria

                pze = pgener - phv + prv + pb; //<-- pb è la depressione del bruciatore
                // The outlet and mean temperatures always start from TGENER; only fr changes with
                // tent.
                tusc = tuscita(fr, TGENER, test_cf);
                tes = tmediafumi(fr, TGENER, test_cf);
                tactp = tent;
                tent = tes;
            }
            vsez = calcVel(PL, M, AC, tent, co2p);
            vacc = calcVel(PL, M, AC2, tent, co2p);
            v1 = (vsez + vacc) / 2.0;
            if (vacc >= vsez)
                pgv = (1.0 - Math.Pow(vacc / vsez, 2)) * 0.5 * v1 * ROFUMI(PL, tent, co2p);
            if (vacc < vsez)
                pgv = se * (1.0 - Math.Pow(vacc / vsez, 2)) * 0.5 * v1 * ROFUMI(PL, tent, co2p);
            vsez = calcVel(PL, M, AC, tent, co2p);
            vacc = calcVel(PL, M, AC, tent, co2p);
            tmediav = tes;
            // Handed to calcolicamino as its inlet temperature, so this method must run first.
            TUSCCF = tusc;
        }
        /// <summary>
        /// Same iteration as the flue, with chimney data and the flue outlet TUSCCF as the starting
        /// temperature.
        /// </summary>
        public void calcolicamino()
        {
            double tes = TUSCCF;   // temperatura dei fumi all'uscita del canale di fumo
            double tent = TUSCCF;   // temperatura dei fumi all'uscita del canale di fumo
            double vsez = 0;
            double tactp = test_cam;
            double vacc = 0;
            double v1 = 0, v2 = 0;
            double AC = 0.785 * diamc * diamc;
            double AC2 = 0.785 * diamcf * diamcf;
            while (Math.Abs(tent - tactp) > 0.5)
            {
                ta = test_cam;
                this.alfaest = alfaest_cam;
                this.calcolo_pressione(PL, kconcC, rug_cam, diamc, tent, co2p, h, res, spess_cam, lungh);
                vsez = calcVel(PL, M, AC, tent, co2p);
                vacc = calcVel(PL, M, AC2, tent, co2p);
                v1 = (vsez + vacc) / 2.0;
                if (vacc >= vsez)
                    pgv = (1.0 - Math.Pow(vacc / vsez, 2)) * 0.5 * v1 * ROFUMI(PL, tent, co2p);
                if (vacc < vsez)
                    pgv = se * (1.0 - Math.Pow(vacc / vsez, 2)) * 0.5 * v1 * ROFUMI(PL, tent, co2p);
                // The chimney balance pz = phc − prc is updated on each pass.
                prc = pt + pgv;
                phc = pst;
                tusc = tuscita(fr, TUSCCF, test_cam);
                tes = tmediafumi(fr, TUSCCF, test_cam);
                pz = phc - prc; // PERDITA DI CARICO DEL PROGETTO DEL COMIGNOLO
                tactp = tent;
                tent = tes;
            }
            tusc = tuscita(fr, TUSCCF, test_cam);
            tmediac = tes;
            // After the loop, alfaint is set from ALFAI at the outlet temperature. The wall
            // temperature uses an overall coefficient without sh: tiob = tusc − k·(tusc −
            // test_cam)/alfaint.
            alfaint = ALFAI(PL, diamc, tusc, rug_cam, co2p, h, M);
            double AR18 = 1.0 / alfaint;
            double AR19 = diamc / (alfaest * (diamc + 2 * spess_cam));
            double AR20 = (tusc + test_cam) / 2.0;
            lamdaisol = roccia(AR20);
            double AR202 = diamc * Math.Log((diamc + 2 * spess_cam) / diamc) / (2 * lamdaisol);
            kappa_fin = 1.0 / (AR18 + AR202 + AR19);
            tiob = tusc - kappa_fin * (tusc - test_cam) / alfaint;
        }
        /// <summary>
        /// Effettua tutti i calcoli dell'impianto
        /// </summary>
        public void calcola()
        {
            // Passo 0 -->inizializzazione
            this.init();
            // Passo 1 -->calcoli canale di fumo
            this.calcolicanaledifumo();
            // Passo 2 -->calcoli canna fumaria
            this.calcolicamino();
        }
        #endregion

        /// <summary>
        /// Calcolo di impianto a camino singolo in singola passata (UNI 13384-1)
        /// </summary>
        public bool calculateCaminoSingolo(bool bInPressione)
        {
            // Needs at least two stretches, one generator and one chimney top. It returns false at
            // the first stretch without a shape.
            Log.add("calculateCaminoSingolo(" + bInPressione.ToString() + ")");
            Log.add("STRUTTURA ------------------------------------------");
            foreach (Generatore gen in generatori)
                gen.log();
            foreach (Tratto t in tratti)
            {
                t.log();
                if (!t.check())
                {
                    Log.add("problema nei dati di input!");
                    return false;
                }
            }
            Log.add("------------------------------------------");
            // CALCOLO DEI VARI STEP CONSIDERANDO TUTTE LE CONDIZIONI, DA VERIFICA UNI 13384
            Tratto Fumi = tratti[0];    // primo tratto
            // The first two list entries are the pair compared in the pressure check below, so
            // their order matters.
            Tratto Fumi2 = tratti[1];    // secondo tratto
            for (int cc = 1; cc <= condizioni.Count; cc++)
            {
                // imposto i coefficienti globali corretti e le grandezze globali corrette
                this.condizioni[cc-1].log();
                this.condizioni[cc - 1].verifica = "";
                // sh and se depend on the condition name and the static Funzionamento.
                sh = getSh(this.condizioni[cc - 1].nome, Funzionamento);
                se = getSe(this.condizioni[cc - 1].nome, Funzionamento);
                this.ambiente.Te = this.condizioni[cc - 1].Te;
                // Only the first generator and the first chimney top take the condition values.
                Generatore gen = this.generatori[0];
                gen.qfoc = this.condizioni[cc-1].qfoc;
                gen.Tfumi = this.condizioni[cc - 1].Tfumi;
                Comignolo com = this.comignoli[0];
                com.Te = this.ambiente.Te;
                // calcolo con la condizione corrente tutti gli elementi in sequenza
                foreach (Tratto t in tratti)
                    t.bCalcolato = false;
                bool cicla = true;
                // Passes repeat until every stretch returns true in one pass. Example: a stretch
                // listed before its origin fails the first pass and succeeds on the second.
                do
                {
                    Log.add("------------------------------------------");
                    cicla = true;
                    for (int i = 1; i <= tratti.Count; i++)
                    {
                        if (!this.tratti[i - 1].calcola(cc, this.ambiente, gen)) cicla = false;
                    }
                } while (!cicla);
                if (ImpiantoSmaltimentoFumi.Funzionamento == 0)
                {
                    // Only in mode 0: a wall temperature at or below the trugiada value sets a
                    // message, then a pz of stretch 0 not above that of stretch 1 replaces it.
                    // Only the last failing text is kept; with no failure it becomes "OK".
                    if (Fumi.Tiob[cc - 1] <= trugiada(gen.co2p))
                        this.condizioni[cc - 1].verifica ="Tiob(" + Fumi.Tiob[cc - 1].ToString("0.##") + ")<=Trugiada(" + trugiada(gen.co2p).ToString("0.##") + ")";
                    if (Fumi.pz[cc - 1] <= Fumi2.pz[cc - 1])
                        this.condizioni[cc - 1].verifica = "pz(" + Fumi.pz[cc - 1].ToString("0.##") + ")<=pze(" + Fumi2.pz[cc - 1].ToString("0.##") + ")";
                    if (this.condizioni[cc - 1].verifica.Equals("")) this.condizioni[cc - 1].verifica = "OK";
                }
                else
                {
                }
            }
            return true;
        }
        /// <summary>
        /// Size of every per-condition array in Tratto, and so the largest usable condition count.
        /// </summary>
        public const int MAX_COND = 4;
        /// <summary>
        /// For each stretch t, a canale_fumi stretch ending at t that is not t's origin becomes t's
        /// Immissione. A canale_aria stretch starting at t becomes its Derivazione when t's
        /// destination is not t itself. Matches use reference equality, and a later match
        /// overwrites an earlier one.
        /// </summary>
        public void checkImmissioniDerivazioni()
        {
            for (int t = 1; t <= tratti.Count; t++)
            {
                    for (int d = 1; d <= tratti.Count; d++) // cerco chi ha un destinazione = t che NON sia origine di t
                        if (tratti[d - 1].tipo == tElemento.canale_fumi
                            && tratti[d - 1].Destinazione!=null && tratti[t - 1].Origine != null
                            && tratti[d - 1].Destinazione.Equals(tratti[t-1]) 
                            && !tratti[t - 1].Origine.Equals(tratti[d - 1]))
                                tratti[t - 1].Immissione = tratti[d - 1];
                        else if(tratti[d - 1].tipo == tElemento.canale_aria
                            && tratti[d - 1].Origine != null && tratti[t-1].Destinazione != null
                            && tratti[d - 1].Origine.Equals(tratti[t-1]) 
                            && !tratti[t - 1].Destinazione.Equals(tratti[d - 1].Origine))
                                tratti[t - 1].Derivazione = tratti[d - 1];
            }
        }
        /// <summary>
        /// Links immissions and derivations first, so calcola can read them. Unlike
        /// calculateCaminoSingolo it checks no shapes and fills no verifica text.
        /// </summary>
        public void calculateCanneCollettive()
        {
            this.checkImmissioniDerivazioni();
            Log.add("calculateCanneCollettive()");
            Log.add("STRUTTURA ------------------------------------------");
            foreach (Generatore gen in generatori)
                gen.log();
            foreach (Tratto t in tratti)
                t.log();
            Log.add("------------------------------------------");
            // CALCOLO DEI VARI STEP CONSIDERANDO TUTTE LE CONDIZIONI, DA VERIFICA UNI 13384
            for (int cc = 1; cc <= condizioni.Count; cc++)
            {
                // imposto i coefficienti globali corretti e le grandezze globali corrette
                this.condizioni[cc-1].log();
                this.condizioni[cc-1].verifica = "";
                sh = getSh(this.condizioni[cc - 1].nome, Funzionamento);
                se = getSe(this.condizioni[cc - 1].nome, Funzionamento);
                this.ambiente.Te = this.condizioni[cc - 1].Te;
                // Every generator and chimney top takes the condition values. Each stretch,
                // however, still receives the first generator for co2p, Pw and Pb.
                for (int g = 1; g <= generatori.Count; g++)
                {
                    this.generatori[g-1].qfoc = this.condizioni[cc - 1].qfoc;
                    this.generatori[g - 1].Tfumi = this.condizioni[cc - 1].Tfumi;
                }
                for (int c = 1; c <= comignoli.Count; c++)
                    comignoli[c-1].Te = ambiente.Te;
                for (int t = 1; t <= tratti.Count; t++)
                    this.tratti[t - 1].bCalcolato = false;
                // calcolo con la condizione corrente tutti gli elementi in sequenza
                bool cicla = true;
                do
                {
                    Log.add("------------------------------------------");
                    cicla = true;
                    for (int i = 1; i <= tratti.Count; i++)
                    {
                        if (!this.tratti[i - 1].calcola(cc, this.ambiente, this.generatori[0])) cicla = false;
                    }
                } while (!cicla);
            }
        }
    }
}
