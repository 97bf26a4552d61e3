/*
 * Computes design storm flows along a tree of pegs (Picchetti) and channel reaches (Tratti), where
 * a reach ending at another reach's start peg lies upstream of it. Callers choose the method and
 * rainfall law, then add pegs, named cross sections and reaches, then call Calculate. Calculate
 * orders the reaches from upstream to downstream and, for each one, accumulates area, runoff
 * coefficient, storage and time from its upstream reaches before solving for the flow at
 * uniform-flow depth in its section. The rational and travel-time methods iterate on the flow as a
 * fixed point, while the storage methods bisect between zero and the section capacity. Every
 * failure goes through setError, which fills err and throws.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Modulo di calcolo delle reti di deflusso (bonifica/drenaggio).
    /// La rete è formata da picchetti (nodi) e tratti (canali); i tratti si collegano dove i
    /// picchetti coincidono. Per ogni tratto, da monte verso valle, si calcolano area colante
    /// totale, coefficiente di afflusso medio, durata critica, intensità, coefficiente udometrico,
    /// portata di pioggia e volume proprio della rete con il metodo scelto
    /// (corrivazione, razionale, invaso, invaso-Iannelli).
    /// Unità: coordinate come fornite, lunghezze [m], pendenze [m/m], Ac [ha], Wp [mc/ha],
    /// tr [min], a [mm/h^n], Q [mc/s], u [l/s/ha], tc [min], intensità [mm/h], Wo [mc].
    /// </summary>
    public class DefNet
    {
        public static string[] _ListofTipo = new string[] { "Rete di bonifica", "Rete di drenaggio" };
        public static string[] _ListofFormula = new string[] { "Gauckler-Strickler", "Manning-Strickler", "Chezy-Bazin", "Chezy-Kutter" };
        public static string[] _ListofMetodo = new string[] { "Corrivazione", "Invaso", "Invaso-Iannelli", "Razionale" };
        public static string[] _ListofFormulaQ = new string[] { "Giandotti", "Ventura", "Pasini", "Kirpich" };
        public static string[] _ListofQScar = new string[] { "Portata assegnata [mc/s]", "Percentuale della portata di pioggia [%]" };

        private const int MAXITE = 200;
        private const double TOLNODO = 0.01;

        /// <summary>
        /// Stored in err.errno by setError; Internal marks a missing section, and Topologia marks a
        /// fork or a loop.
        /// </summary>
        public enum Err { None = 0, Internal = 1, NonConverge = 2, SezInsuffQPioggia = 3, SezInsuffQmax = 4, Topologia = 5 }
        private enum Metodo { Razionale, Corrivazione, Invaso, Iannelli }

        /// <summary>
        /// Describes the last failure; Calculate replaces it with a fresh instance at the start, so
        /// errno None after a run means no error.
        /// </summary>
        public class Errore
        {
            public Err errno = Err.None;
            public string objName = "";
            public string msg = "";
        }

        public class Picchetto
        {
            public string Nome;
            public double x, y, z;
            public Picchetto(string Nome, double x, double y, double z)
            {
                this.Nome = Nome;
                this.x = x;
                this.y = y;
                this.z = z;
            }
        }

        public class Tratto
        {
            public string Nome;
            /// <summary>
            /// Peg names: the reaches that end at this reach's Nodo1 are its upstream reaches
            /// (getMonte).
            /// </summary>
            public string Nodo1;
            public string Nodo2;
            public string Sezione;
            public double pendenza;
            public double lunghezza;
            public double Ac;
            public double Phi;
            public double Wp;
            /// <summary>
            /// tr is in minutes; Calculate divides it by 60 to seed the upstream time in hours.
            /// </summary>
            public double tr;
            public List<point3D> vertici = new List<point3D>();
            // risultati
            public double Q;
            public double u;
            public double tc;
            public double intensita;
            public double SumAc;
            public double AvgPhi;
            public double Wo;
            public double h;
            public double V;
            public double SumWp;
            public int nIte;
            public Tratto(string Nome, string Nodo1, string Nodo2, string Sezione, double pendenza, double lunghezza, double Ac, double Phi, double Wp, double tr)
            {
                this.Nome = Nome;
                this.Nodo1 = Nodo1;
                this.Nodo2 = Nodo2;
                this.Sezione = Sezione;
                this.pendenza = pendenza;
                this.lunghezza = lunghezza;
                this.Ac = Ac;
                this.Phi = Phi;
                this.Wp = Wp;
                this.tr = tr;
            }
        }

        public List<Picchetto> Picchetti = new List<Picchetto>();
        public List<Tratto> Tratti = new List<Tratto>();
        /// <summary>
        /// Keyed by section name; AddSezione* with an existing name replaces that section, and a
        /// reach naming an undefined section fails only in Calculate.
        /// </summary>
        private Dictionary<string, sezIdr> Sezioni = new Dictionary<string, sezIdr>();
        public Errore err = new Errore();

        private bool bLog = false;
        private List<string> log = new List<string>();
        /// <summary>
        /// Relative tolerance for both the fixed-point loop and the bisection in Calculate.
        /// </summary>
        private double precisione = 0.001;
        private Metodo metodo = Metodo.Razionale;
        private bool bCotecchia = false;
        /// <summary>
        /// Law used until a setLeggePioggia* method replaces lp.
        /// </summary>
        private LeggePioggia lp = new LeggePioggia(62.0, 0.65);
        private bool bVAPI = false;
        private bool bPuppini = false;

        public DefNet()
        {
        }
        public DefNet(bool bLog)
        {
            this.bLog = bLog;
        }

        #region formule di resistenza
        public static sezIdr.TipoFormulaPL getTipoFormula(string formula)
        {
            return sezIdr.getFormulaPL(formula);
        }
        public static double getDefaultScabrezza(string formula)
        {
            switch (getTipoFormula(formula))
            {
                case sezIdr.TipoFormulaPL.MS: return 0.0167;   // n di Manning [s/m^1/3]
                case sezIdr.TipoFormulaPL.CB: return 0.46;     // gamma di Bazin [m^1/2]
                case sezIdr.TipoFormulaPL.CK: return 0.35;     // m di Kutter [m^1/2]
                default: return 60;                            // Ks di Gauckler-Strickler [m^1/3/s]
            }
        }
        /// <summary>
        /// Controlla il coefficiente di scabrezza per la formula: stringa vuota se accettato
        /// </summary>
        public static string checkScabrezza(string formula, double value)
        {
            double min, max;
            string nome;
            switch (getTipoFormula(formula))
            {
                case sezIdr.TipoFormulaPL.MS: min = 0.008; max = 0.2; nome = "Manning-Strickler"; break;
                case sezIdr.TipoFormulaPL.CB: min = 0.06; max = 3.5; nome = "Chezy-Bazin"; break;
                case sezIdr.TipoFormulaPL.CK: min = 0.1; max = 3.5; nome = "Chezy-Kutter"; break;
                default: min = 5; max = 150; nome = "Gauckler-Strickler"; break;
            }
            if (value < min || value > max)
                return "Coefficiente di scabrezza non valido per " + nome + ": ammesso tra " + min.ToString() + " e " + max.ToString();
            return "";
        }
        #endregion

        #region impostazioni
        public void setPrecisione(double precisione)
        {
            // Zero or negative values are ignored and the previous tolerance stays.
            if (precisione > 0) this.precisione = precisione;
        }
        public void setMetodoRazionale() { metodo = Metodo.Razionale; }
        public void setMetodoCorrivazione() { metodo = Metodo.Corrivazione; }
        public void setMetodoInvaso() { metodo = Metodo.Invaso; }
        /// <summary>
        /// Invaso secondo Iannelli (serbatoio lineare, durata critica ricercata).
        /// Con Cotecchia il volume della rete è quello dell'intera sezione, altrimenti quello al tirante di moto uniforme.
        /// </summary>
        public void setMetodoIannelli(bool Cotecchia)
        {
            metodo = Metodo.Iannelli;
            bCotecchia = Cotecchia;
        }
        public void setLeggePioggiaMonomia1(double a, double n)
        {
            lp = new LeggePioggia(a, n);
            bVAPI = false;
        }
        public void setLeggePioggiaMonomia2(double a, double n, double to, double a2, double n2)
        {
            lp = new LeggePioggia(a, n, to, a2, n2);
            bVAPI = false;
        }
        public void setLeggePioggia3Parametri(double a, double b, double m)
        {
            lp = new LeggePioggia(a, b, m);
            bVAPI = false;
        }
        public void setLeggePioggiaVAPI(string Compartimento, string Valori)
        {
            // Stores the parameters in LegPio's shared state; with bVAPI set, getI takes
            // intensities from LegPio instead of lp.
            LegPio.setLeggePioggia(LegPio.tLegPio.vapi, LegPio.getTipoVAPI(Compartimento), Valori);
            lp = new LeggePioggia(LegPio.getTipoVAPI(Compartimento));
            bVAPI = true;
        }
        public void setPuppini(bool value) { bPuppini = value; }
        /// <summary>
        /// Acts on the current lp object, so a later setLeggePioggia* call replaces that object and
        /// this setting with it.
        /// </summary>
        public void setFantoli(bool value) { lp.bFantoli = value; }
        #endregion

        #region costruzione della rete
        /// <summary>
        /// Aggiunge un picchetto; se esiste già un picchetto nella stessa posizione restituisce quello
        /// </summary>
        public Picchetto AddNodo(string Nome, double x, double y, double z)
        {
            // Coincidence is tested on x and y only, within TOLNODO inclusive; z and the new name
            // are ignored and the existing peg is returned.
            foreach (Picchetto p in Picchetti)
                if (Math.Abs(p.x - x) <= TOLNODO && Math.Abs(p.y - y) <= TOLNODO) return p;
            // A name already used by a peg at another position yields null, so peg names stay
            // unique.
            if (!Object.Equals(getPicchetto(Nome), null)) return null;
            Picchetto pic = new Picchetto(Nome, x, y, z);
            Picchetti.Add(pic);
            return pic;
        }
        public Picchetto getPicchetto(string Nome)
        {
            foreach (Picchetto p in Picchetti) if (p.Nome.Equals(Nome)) return p;
            return null;
        }
        public int getTrattiCount()
        {
            return Tratti.Count;
        }
        public Tratto getTratto(string Nome)
        {
            foreach (Tratto t in Tratti) if (t.Nome.Equals(Nome)) return t;
            return null;
        }
        public Tratto AddTratto(string Nome, string Nodo1, string Nodo2, string Sezione, double pendenza, double lunghezza, double Ac, double Phi, double Wp, double tr)
        {
            // Returns null for an unknown peg, a reach from a peg to itself or a duplicate reach
            // name; the section name is not checked here.
            if (Object.Equals(getPicchetto(Nodo1), null) || Object.Equals(getPicchetto(Nodo2), null)) return null;
            if (Nodo1.Equals(Nodo2) || !Object.Equals(getTratto(Nome), null)) return null;
            Tratto t = new Tratto(Nome, Nodo1, Nodo2, Sezione, pendenza, lunghezza, Ac, Phi, Wp, tr);
            Tratti.Add(t);
            return t;
        }
        public void AddVerticeTratto(string Nome, point3D p)
        {
            Tratto t = getTratto(Nome);
            // Unknown reach names are ignored.
            if (!Object.Equals(t, null)) t.vertici.Add(p);
        }
        private sezIdr.TipoFormulaPL getForma(string forma)
        {
            return sezIdr.getFormulaPL(forma);
        }
        public void AddSezioneRett(string Nome, double B, double H, string forma, double k)
        {
            Sezioni[Nome] = new sezRett(Nome, B, H, 0, getForma(forma), k);
        }
        public void AddSezioneScat(string Nome, double B, double H, string forma, double k)
        {
            Sezioni[Nome] = new sezScat(Nome, 0, B, H, 0, 0, getForma(forma), k, k);
        }
        public void AddSezioneTrap(string Nome, double B, double H, double Scarpa, string forma, double k)
        {
            Sezioni[Nome] = new sezTrap(Nome, B, H, Scarpa, getForma(forma), k);
        }
        public void AddSezioneGenerica(string Nome, point3D[] Punti, string forma, double k)
        {
            sezGen s = new sezGen(Nome, getForma(forma), k);
            s.setCoords(Punti, 1.0);
            Sezioni[Nome] = s;
        }
        #endregion

        #region calcolo
        private void setError(Err errno, string objName, string msg)
        {
            // Records the error, logs it and throws, so no code after a setError call runs;
            // Calculate stops at the first failing reach, and results already written for earlier
            // reaches stay.
            err.errno = errno;
            err.objName = objName;
            err.msg = msg;
            addLog("ERRORE " + errno.ToString() + " <" + objName + "> " + msg);
            throw new ApplicationException(msg);
        }
        private void addLog(string s)
        {
            if (bLog) log.Add(s);
        }
        /// <summary>
        /// intensità [mm/h] per durata t [ore]
        /// </summary>
        private double getI(double t)
        {
            // t is in hours for both sources.
            if (bVAPI) return LegPio.getI(t) * 1000.0;
            return lp.getI(t);
        }
        /// <summary>
        /// durata [ore] cui corrisponde l'intensità i [mm/h]
        /// </summary>
        private double getDurata(double i)
        {
            // Inverts getI by bisection between 1e-4 and 1000 hours, splitting at the geometric
            // mean because the range spans seven decades; this relies on getI falling as duration
            // grows. A non-positive i returns the upper bound, and an i above getI(1e-4) ends near
            // the lower bound.
            double t1 = 1e-4, t2 = 1000;
            if (i <= 0) return t2;
            // Stops when the bracket is narrower than 1e-6 of its upper end, or after 200
            // halvings.
            for (int k = 0; k < 200 && (t2 - t1) > 1e-6 * t2; k++)
            {
                double tm = Math.Sqrt(t1 * t2);
                if (getI(tm) > i) t1 = tm; else t2 = tm;
            }
            return Math.Sqrt(t1 * t2);
        }
        /// <summary>
        /// ordina i tratti da monte verso valle
        /// </summary>
        private List<Tratto> getOrdine()
        {
            // Counts the reaches leaving each peg; more than one leaving the same peg is reported
            // as a fork.
            Dictionary<string, int> uscite = new Dictionary<string, int>();
            foreach (Tratto t in Tratti)
            {
                int n;
                uscite.TryGetValue(t.Nodo1, out n);
                uscite[t.Nodo1] = n + 1;
            }
            foreach (KeyValuePair<string, int> kv in uscite)
                if (kv.Value > 1) setError(Err.Topologia, kv.Key, "Struttura biforcata nel picchetto " + kv.Key);
            List<Tratto> ordine = new List<Tratto>();
            List<Tratto> resto = new List<Tratto>(Tratti);
            // Repeatedly takes the first remaining reach whose upstream reaches are all placed, so
            // each reach comes after everything draining into it. Calculate needs this order
            // because it reads SumAc, AvgPhi, SumWp, Wo and tc of upstream reaches.
            while (resto.Count > 0)
            {
                Tratto next = null;
                foreach (Tratto t in resto)
                {
                    bool bLibero = true;
                    foreach (Tratto m in getMonte(t)) if (!ordine.Contains(m)) { bLibero = false; break; }
                    if (bLibero) { next = t; break; }
                }
                // When no remaining reach is free, the rest contains a cycle; setError throws
                // before the null could be added.
                if (Object.Equals(next, null)) setError(Err.Topologia, resto[0].Nome, "La rete contiene un anello");
                ordine.Add(next);
                resto.Remove(next);
            }
            return ordine;
        }
        private List<Tratto> getMonte(Tratto t)
        {
            List<Tratto> monte = new List<Tratto>();
            // Upstream reaches are found by name match between their end peg and this reach's
            // start peg.
            foreach (Tratto m in Tratti) if (m.Nodo2.Equals(t.Nodo1)) monte.Add(m);
            return monte;
        }
        private sezIdr getSezione(Tratto t)
        {
            sezIdr s;
            // setError throws, so a null section is never returned.
            if (!Sezioni.TryGetValue(t.Sezione, out s)) setError(Err.Internal, t.Nome, "Sezione <" + t.Sezione + "> non definita");
            return s;
        }
        /// <summary>
        /// moto uniforme nel tratto: imposta h e V per la portata Q, restituisce l'area bagnata
        /// </summary>
        private double motoUniforme(Tratto t, sezIdr s, double Q)
        {
            // Any trial flow above the uniform-flow capacity aborts the whole calculation, also
            // when it comes from inside the iterations of Calculate.
            if (t.pendenza <= 0) setError(Err.SezInsuffQmax, t.Nome, "Pendenza nulla o negativa");
            double Qmax = s.getQuMax(t.pendenza);
            if (Qmax <= 0) setError(Err.SezInsuffQmax, t.Nome, "Capacità idraulica nulla");
            if (Q > Qmax) setError(Err.SezInsuffQPioggia, t.Nome, "Q=" + Q.ToString("0.####") + " > Qmax=" + Qmax.ToString("0.####") + " mc/s");
            // A zero or negative flow gives an empty channel without calling gethu.
            if (Q <= 0)
            {
                t.h = 0;
                t.V = 0;
                return 0;
            }
            t.h = s.gethu(Q, t.pendenza);
            double A = s.getSigma(t.h);
            t.V = A > 0 ? Q / A : 0;
            return A;
        }
        /// <summary>
        /// portata del serbatoio lineare di costante K [ore] per durata critica ricercata; restituisce la durata
        /// </summary>
        private double durataCriticaInvaso(double K, out double imax)
        {
            // Maximises the reduced intensity getI(t)·(1 - e^(-t/K)) over the duration t in hours:
            // 401 log-spaced samples give a first guess, then golden-section search on [tbest/1.1,
            // tbest·1.1] refines it.
            double best = 0, tbest = 0;
            for (int k = 0; k <= 400; k++)
            {
                double t = 1.0 / 60.0 * Math.Pow(10, k * 3.7 / 400.0);   // da 1 minuto a circa 83 ore
                double i = getI(t) * (1 - Math.Exp(-t / K));
                if (i > best) { best = i; tbest = t; }
            }
            // affinamento
            double t1 = tbest / 1.1, t2 = tbest * 1.1;
            for (int k = 0; k < 60; k++)
            {
                // Interior points at 0.382 and 0.618 of the bracket; each of the 60 steps keeps
                // the side around the larger value and shrinks the bracket to 0.618 of its width.
                double a = t1 + (t2 - t1) * 0.382, b = t1 + (t2 - t1) * 0.618;
                double fa = getI(a) * (1 - Math.Exp(-a / K)), fb = getI(b) * (1 - Math.Exp(-b / K));
                if (fa > fb) t2 = b; else t1 = a;
            }
            tbest = (t1 + t2) / 2;
            // imax is the reduced intensity at the refined duration; the caller uses it as the
            // effective intensity.
            imax = getI(tbest) * (1 - Math.Exp(-tbest / K));
            return tbest;
        }
        /// <summary>
        /// portata [mc/s] del tratto secondo il metodo, dato il valore di tentativo Q
        /// </summary>
        private double portata(Tratto t, sezIdr s, double Q, double WoMonte, double tcMonte, ref double durata, ref double i)
        {
            // Also sets t.h and t.V for the trial Q, which the travel-time branch reads below.
            double A = motoUniforme(t, s, Q);
            // Network volume: upstream Wo plus this reach's length times either the full section
            // area (bCotecchia) or the wetted area at the trial flow.
            double Wrete = WoMonte + (bCotecchia ? s.getSigma(s.getHTot()) : A) * t.lunghezza;
            switch (metodo)
            {
                case Metodo.Invaso:
                    {
                        // coefficiente udometrico con il metodo dell'invaso: u = 2168 n (phi a)^(1/n) / w^(1/n-1)
                        double w = (Wrete + t.SumWp) / (t.SumAc * 10000.0);
                        // w is the specific storage in metres: total volume in mc over SumAc
                        // converted from hectares to square metres; the floor avoids zero in the
                        // power.
                        if (w <= 0) w = 1e-6;
                        // a and n come from the duration of the previous call, or from 1 hour on
                        // the first call; a is converted from mm to m.
                        double tt = durata > 0 ? durata : 1.0;
                        double a = lp.getCoeffA(tt) / 1000.0;
                        double n = lp.getCoeffN(tt);
                        double u = 2168.0 * n * Math.Pow(t.AvgPhi * a, 1.0 / n) / Math.Pow(w, 1.0 / n - 1.0);
                        // u in l/s/ha times hectares gives l/s, and dividing by 1000 gives mc/s.
                        Q = u * t.SumAc / 1000.0;
                        // Back-computes the equivalent intensity from Q = Phi·i·A/360, since 1
                        // mm/h on 1 ha is 10 mc/h, or 1/360 mc/s. For example, Q = 0.5 mc/s, Phi =
                        // 0.5 and A = 10 ha give i = 36 mm/h.
                        i = Q * 360.0 / (t.AvgPhi * t.SumAc);
                        durata = getDurata(i);
                        t.tc = durata * 60;
                    }
                    break;
                case Metodo.Iannelli:
                    {
                        double W = Wrete + t.SumWp;
                        // Reservoir constant in hours: volume in mc over flow in mc/s gives
                        // seconds, divided by 3600; with no flow, 1 hour is used.
                        double K = Q > 0 ? W / Q / 3600.0 : 1.0;
                        if (K <= 0) K = 1e-6;
                        double imax;
                        durata = durataCriticaInvaso(K, out imax);
                        i = getI(durata);
                        Q = t.AvgPhi * imax * t.SumAc / 360.0;
                        t.tc = durata * 60;
                    }
                    break;
                default:
                    {
                        // Travel time through the reach in hours from the velocity at the trial Q;
                        // with V = 0 only the upstream time counts.
                        double tp = t.V > 0 ? t.lunghezza / t.V / 3600.0 : 0;
                        double tcr = tcMonte + tp;
                        // A zero total time is raised to one minute so getI gets a positive
                        // duration.
                        if (tcr <= 0) tcr = 1.0 / 60.0;
                        durata = tcr;
                        i = getI(tcr);
                        if (metodo == Metodo.Corrivazione)
                        {
                            // piogge più brevi del tempo di corrivazione: contribuisce la frazione d/tc del bacino
                            for (int k = 1; k < 100; k++)
                            {
                                // Tries durations from 1% to 99% of tcr, scaling each intensity by
                                // the contributing fraction d/tcr, and keeps the largest.
                                double d = tcr * k / 100.0;
                                double id = getI(d) * d / tcr;
                                if (id > i) { i = id; durata = d; }
                            }
                        }
                        // Same unit rule as the storage branch: mm/h times ha over 360 gives mc/s;
                        // tc is stored in minutes.
                        Q = t.AvgPhi * i * t.SumAc / 360.0;
                        t.tc = tcr * 60;
                    }
                    break;
            }
            return Q;
        }
        public void Calculate()
        {
            // Error and log are reset so each run reports only its own outcome.
            err = new Errore();
            log.Clear();
            addLog("Calcolo rete di deflusso: metodo " + metodo.ToString() + ", tratti " + Tratti.Count.ToString());
            foreach (Tratto t in getOrdine())
            {
                sezIdr s = getSezione(t);
                List<Tratto> monte = getMonte(t);
                // aree e coefficienti cumulati
                t.SumAc = t.Ac;
                // phiA is the area-weighted sum of runoff coefficients, so AvgPhi is their
                // weighted mean: 2 ha at 0.8 plus an upstream 3 ha at 0.4 give (1.6 + 1.2)/5 =
                // 0.56.
                double phiA = t.Ac * t.Phi;
                t.SumWp = t.Ac * t.Wp;
                double WoMonte = 0;
                // Upstream time in hours: the reach's own tr, raised to the longest tc among its
                // upstream reaches.
                double tcMonte = t.tr / 60.0;
                foreach (Tratto m in monte)
                {
                    t.SumAc += m.SumAc;
                    phiA += m.SumAc * m.AvgPhi;
                    t.SumWp += m.SumWp;
                    WoMonte += m.Wo;
                    tcMonte = Math.Max(tcMonte, m.tc / 60.0);
                }
                t.AvgPhi = t.SumAc > 0 ? phiA / t.SumAc : 0;
                // When bPuppini is set, lp.AreaPuppini receives the cumulative area of each reach
                // before its flow is computed.
                if (bPuppini) lp.AreaPuppini = t.SumAc;
                // With no contributing area the flow is zero, but motoUniforme still checks slope
                // and capacity and may throw.
                if (t.SumAc <= 0 || t.AvgPhi <= 0)
                {
                    t.Q = 0; t.u = 0; t.intensita = 0; t.tc = tcMonte * 60;
                    motoUniforme(t, s, 0);
                    t.Wo = WoMonte;
                    addLog(t.Nome + ": nessuna area colante a monte");
                    continue;
                }
                // First trial flow, 0.001 mc/s.
                double Q = 0.001;
                int ite = 0;
                double durata = 0;
                double i = 0;
                if (metodo == Metodo.Razionale || metodo == Metodo.Corrivazione)
                {
                    // iterazione sulla velocità di percorrenza del tratto
                    double Qold = -1;
                    // Qold = -1 forces a first pass; each pass updates the travel time from the
                    // velocity of the previous flow, and the loop stops when successive flows
                    // differ by at most precisione relative to Q.
                    while (Math.Abs(Q - Qold) > precisione * Math.Max(Math.Abs(Q), 1e-9))
                    {
                        if (++ite > MAXITE) setError(Err.NonConverge, t.Nome, "Raggiunto il numero massimo di iterazioni (" + MAXITE.ToString() + ")");
                        Qold = Q;
                        Q = portata(t, s, Q, WoMonte, tcMonte, ref durata, ref i);
                    }
                }
                else
                {
                    // metodi d'invaso: la portata calcolata decresce con il volume invasato, che cresce con la portata;
                    // la soluzione Q = Qcalc(Q) si cerca per bisezione tra 0 e la capacità del tratto
                    if (t.pendenza <= 0) setError(Err.SezInsuffQmax, t.Nome, "Pendenza nulla o negativa");
                    double Qmax = s.getQuMax(t.pendenza);
                    if (Qmax <= 0) setError(Err.SezInsuffQmax, t.Nome, "Capacità idraulica nulla");
                    // Flow computed with the section full at capacity; with the computed flow
                    // decreasing as the trial flow rises, a result above Qmax leaves no solution
                    // inside the section.
                    double Qc = portata(t, s, Qmax, WoMonte, tcMonte, ref durata, ref i);
                    if (Qc > Qmax) setError(Err.SezInsuffQPioggia, t.Nome, "Q=" + Qc.ToString("0.####") + " > Qmax=" + Qmax.ToString("0.####") + " mc/s");
                    double lo = 0, hi = Qmax;
                    // When the computed flow exceeds the trial flow, the root lies above and lo
                    // moves up. With precisione 0.001, Qmax = 2 and a root near 1, about 11
                    // halvings are needed.
                    while (hi - lo > precisione * hi)
                    {
                        if (++ite > MAXITE) setError(Err.NonConverge, t.Nome, "Raggiunto il numero massimo di iterazioni (" + MAXITE.ToString() + ")");
                        Q = (lo + hi) / 2;
                        if (portata(t, s, Q, WoMonte, tcMonte, ref durata, ref i) > Q) lo = Q; else hi = Q;
                    }
                    Q = (lo + hi) / 2;
                    // Recomputes at the midpoint so durata, i and t.tc match the returned Q.
                    portata(t, s, Q, WoMonte, tcMonte, ref durata, ref i);
                }
                t.nIte = ite;
                t.Q = Q;
                t.intensita = i;
                // Specific discharge in l/s/ha.
                t.u = Q * 1000.0 / t.SumAc;
                // The last portata call worked on the previous trial flow, so h and V are
                // recomputed for the final Q.
                double Af = motoUniforme(t, s, Q);
                // Wo accumulates the stored volume down the network, using the wetted area at the
                // final flow.
                t.Wo = WoMonte + Af * t.lunghezza;
                addLog(t.Nome + ": Ac=" + t.SumAc.ToString("0.####") + " ha Phi=" + t.AvgPhi.ToString("0.###") +
                    " tc=" + t.tc.ToString("0.##") + " min i=" + t.intensita.ToString("0.##") + " mm/h u=" + t.u.ToString("0.##") +
                    " l/s/ha Q=" + t.Q.ToString("0.####") + " mc/s h=" + t.h.ToString("0.###") + " m V=" + t.V.ToString("0.###") +
                    " m/s Wo=" + t.Wo.ToString("0.#") + " mc (" + ite.ToString() + " iterazioni)");
            }
        }
        public void saveLog(string filename)
        {
            // Contains lines only when the instance was built with bLog true.
            File.WriteAllLines(filename, log.ToArray());
        }
        #endregion

        #region risultati (indice del tratto a partire da 1)
        /// <summary>
        /// Indices are 1-based into Tratti in insertion order, not in calculation order.
        /// </summary>
        public double getQtotTratto(int i) { return Tratti[i - 1].Q; }
        public double getUTratto(int i) { return Tratti[i - 1].u; }
        public double getDurataCriticaTratto(int i) { return Tratti[i - 1].tc; }
        public double getIntensitàTratto(int i) { return Tratti[i - 1].intensita; }
        public double getSumAcTratto(int i) { return Tratti[i - 1].SumAc; }
        public double getAvgPhiTratto(int i) { return Tratti[i - 1].AvgPhi; }
        public double getWoTratto(int i) { return Tratti[i - 1].Wo; }
        #endregion
    }
}
