/*
 * Models a continuous floor beam as a row of spans on supports, optionally with a cantilever at
 * either end, and computes its internal forces and deflections. Input values are scaled to
 * internal metres and tonnes by the fIn factors, and every getter scales back with the fOut
 * factors. Verifica runs init, check, DefinisciStrutturaSL, CalcolaCondizione for each load
 * pattern and then two virtual hooks, in that order. The pattern list and stiffness array built by
 * DefinisciStrutturaSL must exist before CalcolaCondizione runs. Results are stored per span in
 * arrays indexed by pattern and combination, and the envelope methods scan them across all
 * patterns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace selbeZa
{
    /// <summary>
    /// Metodo di verifica del solaio (Solaio.Metodo)
    /// </summary>
    public static class metodoVerifica
    {
        public const int ammissibili = 0;
        public const int NTC08 = 1;
    }

    /// <summary>
    /// Normativa di calcolo dei solai (Solaio.Metodo)
    /// </summary>
    public enum metodi_solaio
    {
        TA = 0,
        NTC = 1,
        Eurocodes = 2
    }

    /// <summary>
    /// Combinazioni di carico (1-based, come setCombinazione)
    /// </summary>
    public enum tipocombinazioni
    {
        /// <summary>
        /// Values start at 1, matching the combinazione field; setCombinazione(tCombinazione) adds
        /// 1 to reach this same numbering.
        /// </summary>
        SLE_QP = 1,
        SLE_F = 2,
        SLE_R = 3,
        SLU = 4,
        SLU_S = 5
    }

    /// <summary>
    /// Stato limite per le resistenze dei materiali (Solaio.combinazioneSL)
    /// </summary>
    public static class slLC
    {
        public const int QuasiPermanente = 0;
        public const int CaratteristicaRara = 1;
        public const int Frequente = 2;
        public const int SLU_GeoGlb_Destabiliz = 3;
        public const int SLU_GeoGlb_Stabilizz = 4;
    }

    /// <summary>
    /// Solaio: trave continua su appoggi (tratti = luci, eventuali sbalzi a sinistra/destra).
    /// Unità interne: m, t, tm. Per ogni condizione di carico (disposizione dei carichi variabili sulle luci)
    /// e per ogni combinazione (quasi permanente, frequente, rara, ultima, ultima sismica) risolve i momenti
    /// sugli appoggi con l'equazione dei tre momenti; inviluppi, tagli e frecce si ricavano dai momenti di estremità.
    /// </summary>
    public class Solaio
    {
        public enum Err
        {
            Internal = 0,
            Geometria = 1,
            Appoggi = 2
        }

        public static string[] _ListofCombinazioniSL = new string[]
        {
            "Quasi permanente",
            "Frequente",
            "Rara",
            "Ultima",
            "Ultima sismica"
        };

        public static string[] _ListofCombinazioniTA = new string[]
        {
            "Tensioni ammissibili"
        };

        public static string[] _ListofTipoAmbiente = new string[]
        {
            "ordinario",
            "aggressivo",
            "molto aggressivo"
        };

        /// <summary>
        /// Coefficienti delle azioni per combinazione (qp, frequente, rara, ultima, ultima sismica):
        /// G1 favorevole, G1 sfavorevole, G2 favorevole, G2 sfavorevole, Q favorevole, Q sfavorevole
        /// </summary>
        public static double[,] _cmb = new double[,]
        {
            { 1.0, 1.0, 1.0, 1.0, 0.0, 1.0 },
            { 1.0, 1.0, 1.0, 1.0, 0.0, 1.0 },
            { 1.0, 1.0, 1.0, 1.0, 0.0, 1.0 },
            { 1.0, 1.3, 0.8, 1.5, 0.0, 1.5 },
            { 1.0, 1.0, 1.0, 1.0, 0.0, 1.0 }
        };

        /// <summary>
        /// Coefficienti psi0, psi1, psi2 per categoria (A..H, vento, neve)
        /// </summary>
        public static double[,] _psi = new double[,]
        {
            { 0.7, 0.5, 0.3 },
            { 0.7, 0.5, 0.3 },
            { 0.7, 0.7, 0.6 },
            { 0.7, 0.7, 0.6 },
            { 1.0, 0.9, 0.8 },
            { 0.7, 0.7, 0.6 },
            { 0.7, 0.5, 0.3 },
            { 0.0, 0.0, 0.0 },
            { 0.6, 0.2, 0.0 },
            { 0.5, 0.2, 0.0 }
        };
        /// <summary>
        /// Rows of _psi used for the wind and snow loads, passed to psi() as the category of the
        /// third and second variable action.
        /// </summary>
        private const int psiVento = 8;
        private const int psiNeve = 9;

        /// <summary>
        /// Spans in order from the left; with bSbalzoSx the first one is the left cantilever, and
        /// with bSbalzoDx the last one is the right cantilever.
        /// </summary>
        public List<Tratto> tratti = new List<Tratto>();
        /// <summary>
        /// Supports in order from the left; check() requires their count to be the span count plus
        /// one, minus one per cantilever. Example: 3 spans with only a left cantilever need 3
        /// supports.
        /// </summary>
        public List<Appoggio> appoggi = new List<Appoggio>();
        public Tratto tratto = null;
        public Appoggio appoggio = null;
        public bool bSbalzoSx = false;
        public bool bSbalzoDx = false;
        public int Metodo = metodoVerifica.NTC08;
        public int combinazioneSL = slLC.SLU_GeoGlb_Destabiliz;
        public List<string> warnings = new List<string>();
        public bool bIsCalc = false;
        public double passo = 0.1;

        /// <summary>
        /// Input factors multiply the values given to addLuce and addAppoggio; the defaults equal
        /// those setInputSdM gives for centimetre lengths and kN-based loads and forces.
        /// </summary>
        public double fInLunghezze = 0.01;
        public double fInCarichi = 0.1;
        public double fInForze = 0.1;
        /// <summary>
        /// Output factors multiply internal values in the getters; the defaults give metres, cm²,
        /// and kN-based loads, forces and moments.
        /// </summary>
        public double fOutLunghezze = 1;
        public double fOutAree = 10000;
        public double fOutCarichi = 10;
        public double fOutForze = 10;
        public double fOutMomenti = 10;

        private bool bLog = false;
        private StringBuilder log = new StringBuilder();
        /// <summary>
        /// Current combination, from 1 to 5, read by the result getters; the default 4 selects the
        /// fourth row of _cmb.
        /// </summary>
        private int combinazione = 4;
        /// <summary>
        /// Current load pattern, a 1-based index into condizioni.
        /// </summary>
        private int condizione = 1;
        /// <summary>
        /// Load patterns, each with one flag per span that is true where the variable loads act;
        /// they are filled by DefinisciStrutturaSL.
        /// </summary>
        private List<bool[]> condizioni = new List<bool[]>();
        /// <summary>
        /// Flexural stiffness per span at index t-1, rebuilt by DefinisciStrutturaSL; flex() and
        /// ej() fall back to fixed values when an entry is missing.
        /// </summary>
        private double[] EJ = new double[0];

        public Solaio(bool bLog)
        {
            this.bLog = bLog;
        }

        #region Log
        public void AddLog(string msg)
        {
            if (bLog) log.AppendLine(msg);
        }

        public void AddWarning(string msg)
        {
            warnings.Add(msg);
            AddLog("ATTENZIONE: " + msg);
        }

        /// <summary>
        /// Logs and then throws, so a caller such as check() stops at the first error and Verifica
        /// never reaches the calculation.
        /// </summary>
        public void SetError(string msg)
        {
            AddLog("ERRORE: " + msg);
            throw new Exception(msg);
        }

        public void SetError(Err err)
        {
            if (err == Err.Geometria) SetError("Geometria del solaio non valida");
            else if (err == Err.Appoggi) SetError("Appoggi insufficienti");
            else SetError("Errore interno");
        }

        /// <summary>
        /// Writes nothing unless logging was enabled; the warnings are appended once more at the
        /// end, after the log lines AddWarning already wrote.
        /// </summary>
        public void SaveLog(string filename)
        {
            if (!bLog) return;
            StringBuilder sb = new StringBuilder(log.ToString());
            foreach (string w in warnings) sb.AppendLine("ATTENZIONE: " + w);
            File.WriteAllText(filename, sb.ToString());
        }
        #endregion

        #region Unità di misura
        /// <summary>
        /// Metres per unit of the given length unit; unknown units count as metres.
        /// </summary>
        private static double fattoreLunghezza(uSdM u)
        {
            if (u == uSdM.mm) return 0.001;
            if (u == uSdM.cm) return 0.01;
            if (u == uSdM.km) return 1000;
            return 1;
        }
        /// <summary>
        /// Internal tonnes per unit of the given force, load or moment unit, with 1 kN taken as 0.1
        /// t, so 5 kN/m becomes 0.5 t/m. Unknown units give 1.
        /// </summary>
        private static double fattoreForza(uSdM u)
        {
            if (u == uSdM.kN || u == uSdM.kN_m || u == uSdM.kN_mq || u == uSdM.kNm) return 0.1;
            if (u == uSdM.daN || u == uSdM.daN_mq || u == uSdM.daNm) return 0.01;
            if (u == uSdM.kg || u == uSdM.kg_m || u == uSdM.kg_mq || u == uSdM.kgm) return 0.001;
            if (u == uSdM.N || u == uSdM.N_mq) return 0.0001;
            return 1;
        }
        /// <summary>
        /// Output area units per square metre: one m² holds 10000 cm² or 1000000 mm².
        /// </summary>
        private static double fattoreArea(uSdM u)
        {
            if (u == uSdM.cmq) return 10000;
            if (u == uSdM.mmq) return 1000000;
            return 1;
        }

        public void setInputSdM(uSdM uL, uSdM uQ, uSdM uF)
        {
            fInLunghezze = fattoreLunghezza(uL);
            fInCarichi = fattoreForza(uQ);
            fInForze = fattoreForza(uF);
        }

        /// <summary>
        /// Output factors are the reciprocals of the input ones, except areas, whose factor already
        /// converts from m². Example: choosing kNm for moments gives fOutMomenti = 1/0.1 = 10.
        /// </summary>
        public void setOutputSdM(uSdM uL, uSdM uA, uSdM uQ, uSdM uF, uSdM uM)
        {
            fOutLunghezze = 1 / fattoreLunghezza(uL);
            fOutAree = fattoreArea(uA);
            fOutCarichi = 1 / fattoreForza(uQ);
            fOutForze = 1 / fattoreForza(uF);
            fOutMomenti = 1 / fattoreForza(uM);
        }
        #endregion

        #region Geometria
        public void setSbalzoSx(bool b)
        {
            bSbalzoSx = b;
        }

        public void setSbalzoDx(bool b)
        {
            bSbalzoDx = b;
        }

        /// <summary>
        /// Converts lengths and loads to internal units before storing, while E is kept as given
        /// and read in MPa by getModuloElastico. The span is appended at the right end, so the
        /// order of calls fixes the geometry.
        /// </summary>
        public Tratto addLuce(string link, double L, double G1, double G2, double Qk, int tQk, double Qneve, double Qvento, double E,
            double H, double Hs, double Lt, double It)
        {
            Tratto t = new Tratto(link, L * fInLunghezze, G1 * fInCarichi, G2 * fInCarichi, Qk * fInCarichi, tQk,
                Qneve * fInCarichi, Qvento * fInCarichi, E, H * fInLunghezze, Hs * fInLunghezze, Lt * fInLunghezze, It * fInLunghezze);
            tratti.Add(t);
            return t;
        }

        /// <summary>
        /// Supports are also appended from left to right; B is the support width, read back by
        /// getLarghezzaAppoggioSx and getLarghezzaAppoggioDx.
        /// </summary>
        public Appoggio addAppoggio(string link, double B)
        {
            Appoggio a = new Appoggio(link, B * fInLunghezze);
            appoggi.Add(a);
            return a;
        }

        /// <summary>
        /// Posizioni (xo) delle luci e degli appoggi lungo il solaio
        /// </summary>
        public void updateLuci()
        {
            // Each span starts at the summed length of the spans before it. Each support is placed
            // at the start of the span on its right, and the last one, which has no span on its
            // right, at the total length l.
            double l = 0;
            for (int i = 1; i <= tratti.Count; i++)
            {
                tratti[i - 1].xo = l;
                l += tratti[i - 1].L;
            }
            for (int a = 1; a <= appoggi.Count; a++)
            {
                int t = getTrattoDxApp(a);
                if (t > 0) appoggi[a - 1].xo = tratti[t - 1].xo;
                else if (getTrattoSxApp(a) > 0) appoggi[a - 1].xo = l;
            }
        }

        public int getNumLuci()
        {
            return tratti.Count;
        }
        public double getLtot()
        {
            double l = 0;
            foreach (Tratto t in tratti) l += t.L;
            return l * fOutLunghezze;
        }
        public string getLinkLuce(int i)
        {
            return tratti[i - 1].link;
        }
        public string getLinkAppoggio(int i)
        {
            return appoggi[i - 1].link;
        }
        public double getLuceTratto(int i)
        {
            return tratti[i - 1].L * fOutLunghezze;
        }
        public double getHTratto(int i)
        {
            return tratti[i - 1].H * fOutLunghezze;
        }
        public double getLtTratto(int i)
        {
            return tratti[i - 1].Lt * fOutLunghezze;
        }
        public double getItTratto(int i)
        {
            return tratti[i - 1].It * fOutLunghezze;
        }

        /// <summary>
        /// Only the first span can be a left cantilever and only the last a right one; a single
        /// span with either flag counts as a cantilever.
        /// </summary>
        public bool isSbalzo(int t)
        {
            return (t == 1 && bSbalzoSx) || (t == tratti.Count && bSbalzoDx);
        }

        /// <summary>
        /// Appoggio a sinistra del tratto t (0 se non esiste)
        /// </summary>
        public int getAppoggioSxTratto(int t)
        {
            // With a left cantilever, span t has support t-1 on its left; otherwise it has support
            // t. Example: 3 spans with a left cantilever give span 1 none, span 2 support 1 and
            // span 3 support 2. Indices outside the support list give 0.
            if (t == 1 && bSbalzoSx) return 0;
            int a = bSbalzoSx ? t - 1 : t;
            return (a >= 1 && a <= appoggi.Count) ? a : 0;
        }
        /// <summary>
        /// Appoggio a destra del tratto t (0 se non esiste)
        /// </summary>
        public int getAppoggioDxTratto(int t)
        {
            // The right support is the left one plus one; the free end of a right cantilever gives
            // 0.
            if (t == tratti.Count && bSbalzoDx) return 0;
            int a = bSbalzoSx ? t : t + 1;
            return (a >= 1 && a <= appoggi.Count) ? a : 0;
        }
        /// <summary>
        /// Tratto a sinistra dell'appoggio app (0 se non esiste)
        /// </summary>
        public int getTrattoSxApp(int app)
        {
            // Inverse of the span-to-support mapping: support app lies between spans app and app+1
            // with a left cantilever, and between app-1 and app without one. An end with no span
            // gives 0.
            int t = bSbalzoSx ? app : app - 1;
            return (t >= 1 && t <= tratti.Count) ? t : 0;
        }
        /// <summary>
        /// Tratto a destra dell'appoggio app (0 se non esiste)
        /// </summary>
        public int getTrattoDxApp(int app)
        {
            int t = bSbalzoSx ? app + 1 : app;
            return (t >= 1 && t <= tratti.Count) ? t : 0;
        }
        public double getLarghezzaAppoggioSx(int t)
        {
            int a = getAppoggioSxTratto(t);
            return a == 0 ? 0 : appoggi[a - 1].B;
        }
        public double getLarghezzaAppoggioDx(int t)
        {
            int a = getAppoggioDxTratto(t);
            return a == 0 ? 0 : appoggi[a - 1].B;
        }
        #endregion

        #region Combinazioni e condizioni
        public void setCombinazione(int comb)
        {
            combinazione = comb;
        }
        public void setCombinazione(tCombinazione comb)
        {
            // tCombinazione counts from 0 and the stored combinazione counts from 1.
            combinazione = (int)comb + 1;
        }
        public int getCombinazione()
        {
            return combinazione;
        }
        public void setCondizione(int cond)
        {
            condizione = cond;
        }
        public int getCondizione()
        {
            return condizione;
        }
        public int getMaxCombinazione()
        {
            // Number of rows of _cmb, so combinations run from 1 to 5 here and from 0 to 4 as row
            // indices.
            return _cmb.GetLength(0);
        }
        public int getMaxCondizione()
        {
            return condizioni.Count;
        }

        /// <summary>
        /// Changes the shared static table, so every Solaio instance sees the new ultimate factors;
        /// columns 1, 3 and 5 hold the unfavourable G1, G2 and Q coefficients.
        /// </summary>
        public void setCoefficientiAzioniSLU(double gammaG1, double gammaG2, double gammaQ)
        {
            _cmb[(int)tCombinazione.ultima, 1] = gammaG1;
            _cmb[(int)tCombinazione.ultima, 3] = gammaG2;
            _cmb[(int)tCombinazione.ultima, 5] = gammaQ;
        }

        private static double psi(int cat, int k)
        {
            // An out-of-range category falls back to row 0.
            if (cat < 0 || cat >= _psi.GetLength(0)) cat = 0;
            return _psi[cat, k];
        }

        /// <summary>
        /// Carico distribuito (t/m) sul tratto nella combinazione c (0-based) se caricato (sfavorevole) o scarico
        /// </summary>
        public double getCaricoCombinazione(Tratto t, int c, bool caricato)
        {
            // k selects the favourable (0) or unfavourable (1) column of each pair in _cmb.
            // Permanent loads are always applied, and variable loads are scaled by column 4 or 5.
            // Column 4 is 0 in every row, so an unloaded span gets no variable load.
            int k = caricato ? 1 : 0;
            double g = t.G1 * _cmb[c, k] + t.G2 * _cmb[c, 2 + k];
            double[] Q = { t.Qk, t.Qneve, t.Qvento };
            int[] cat = { t.tQk, psiNeve, psiVento };
            double sum = 0, lead = 0;
            // The three variable actions add up as a sum of reduced values plus the largest extra
            // share of one leading action. In the ultimate and rare rows each action counts psi0·Q
            // and the leader is raised to its full value. In the frequent row the leader counts at
            // psi1 and the others at psi2. Any other row uses psi2 for all three.
            for (int i = 0; i < 3; i++)
            {
                if (c == (int)tCombinazione.ultima || c == (int)tCombinazione.rara)
                {
                    sum += psi(cat[i], 0) * Q[i];
                    lead = Math.Max(lead, (1 - psi(cat[i], 0)) * Q[i]);
                }
                else if (c == (int)tCombinazione.frequente)
                {
                    sum += psi(cat[i], 2) * Q[i];
                    lead = Math.Max(lead, (psi(cat[i], 1) - psi(cat[i], 2)) * Q[i]);
                }
                else
                    sum += psi(cat[i], 2) * Q[i];
            }
            // Example with the default ultimate row on a loaded span with G1 = 0.3, G2 = 0.2 and
            // Qk = 0.2 of category 0, with no snow or wind: g = 0.3·1.3 + 0.2·1.5 = 0.69, sum =
            // 0.14, lead = 0.06, so the result is 0.69 + 1.5·0.2 = 0.99 t/m. The same span
            // unloaded gives 0.3·1.0 + 0.2·0.8 = 0.46.
            return g + _cmb[c, 4 + k] * (sum + lead);
        }

        /// <summary>
        /// Condizioni di carico: tutte le luci caricate, luci dispari, luci pari, coppie di luci adiacenti a ogni appoggio intermedio
        /// </summary>
        public virtual void DefinisciStrutturaSL()
        {
            AddLog("->DefinisciStrutturaSL()");
            int n = tratti.Count;
            condizioni.Clear();
            List<bool[]> cc = new List<bool[]>();
            bool[] c1 = new bool[n];
            bool[] c2 = new bool[n];
            bool[] c3 = new bool[n];
            // Spans with an even 0-based index (the 1st, 3rd and so on) form c2, and the others
            // form c3, giving the two alternate patterns.
            for (int i = 0; i < n; i++)
            {
                c1[i] = true;
                c2[i] = i % 2 == 0;
                c3[i] = i % 2 == 1;
            }
            cc.Add(c1);
            cc.Add(c2);
            cc.Add(c3);
            // Each interior support gets a pattern that loads only its two adjacent spans; a
            // support with a span on one side only is skipped.
            for (int a = 1; a <= appoggi.Count; a++)
            {
                int tSx = getTrattoSxApp(a);
                int tDx = getTrattoDxApp(a);
                if (tSx == 0 || tDx == 0) continue;
                bool[] ca = new bool[n];
                ca[tSx - 1] = true;
                ca[tDx - 1] = true;
                cc.Add(ca);
            }
            // Patterns with no loaded span, or equal to one already kept, are dropped, and at most
            // Tratto.maxCond are kept. Example: two spans without cantilevers give {T,T}, {T,F}
            // and {F,T}, and the pair at support 2 repeats the first, so 3 remain. A single span
            // keeps only {T}.
            foreach (bool[] c in cc)
            {
                if (condizioni.Count >= Tratto.maxCond) break;
                bool bOn = false, bDup = false;
                foreach (bool b in c) bOn |= b;
                foreach (bool[] d in condizioni)
                {
                    bool bEq = true;
                    for (int i = 0; i < n; i++) if (d[i] != c[i]) bEq = false;
                    bDup |= bEq;
                }
                if (bOn && !bDup) condizioni.Add(c);
            }
            // EJ is rebuilt here because flex(), rotazione() and freccia() read it, which is why
            // CalcolaCondizione must run after this method.
            EJ = new double[n];
            for (int t = 1; t <= n; t++)
            {
                EJ[t - 1] = getEJ(t);
                AddLog("tratto " + t.ToString() + ": L=" + tratti[t - 1].L.ToString("0.###") + " EJ=" + EJ[t - 1].ToString("0.##"));
            }
            AddLog("condizioni di carico: " + condizioni.Count.ToString());
            AddLog("<-DefinisciStrutturaSL()");
        }

        /// <summary>
        /// Modulo elastico del tratto (MPa)
        /// </summary>
        protected virtual double getModuloElastico(int t)
        {
            Tratto tr = tratti[t - 1];
            // A given E takes precedence; otherwise 210000 is used with a profile and 30000
            // without one.
            if (tr.E > 0) return tr.E;
            if (tr.profilato != null) return 210000;
            return 30000;
        }

        /// <summary>
        /// Rigidezza flessionale del tratto (t m²): profilato o sezione a T del travetto (interasse It, soletta Hs, anima Lt)
        /// </summary>
        protected double getEJ(int t)
        {
            Tratto tr = tratti[t - 1];
            double J;
            if (tr.profilato != null)
                J = tr.profilato.getIy() * 1.0e-8;
            else
            {
                // Without a profile the joist is a T section with flange width b (It, or Lt when
                // It is missing), flange depth hs and web width bw. A missing or invalid Hs or Lt
                // turns it into a rectangle of depth H. The inertia about the centroid yg adds
                // both parts with the parallel-axis terms.
                double b = tr.It > 0 ? tr.It : tr.Lt;
                double hs = (tr.Hs > 0 && tr.Hs < tr.H && tr.Lt > 0) ? tr.Hs : tr.H;
                double bw = tr.Lt > 0 ? tr.Lt : b;
                double a1 = b * hs, a2 = bw * (tr.H - hs);
                double y1 = hs / 2, y2 = hs + (tr.H - hs) / 2;
                double yg = (a1 + a2) > 0 ? (a1 * y1 + a2 * y2) / (a1 + a2) : 0;
                // Example: It = 0.5, H = 0.24, Hs = 0.04 and Lt = 0.1 give a1 = a2 = 0.02, yg =
                // 0.08 and J ≈ 2.133e-4 m⁴. With the default E = 30000 this gives EJ =
                // 30000·100·2.133e-4 ≈ 640.
                J = b * Math.Pow(hs, 3) / 12 + a1 * Math.Pow(y1 - yg, 2) + bw * Math.Pow(tr.H - hs, 3) / 12 + a2 * Math.Pow(y2 - yg, 2);
            }
            // The factor 100 turns MPa into t/m² on the same 1 kN = 0.1 t basis, so EJ is in t·m².
            return getModuloElastico(t) * 100.0 * J;
        }

        /// <summary>
        /// Risolve la condizione cond (1-based) per tutte le combinazioni
        /// </summary>
        public virtual void CalcolaCondizione(int cond)
        {
            AddLog("->CalcolaCondizione(" + cond.ToString() + ")");
            // Throws if cond exceeds the number of patterns built by DefinisciStrutturaSL.
            bool[] car = condizioni[cond - 1];
            int n = tratti.Count;
            int na = appoggi.Count;
            for (int c = 0; c < getMaxCombinazione(); c++)
            {
                // Each combination is solved separately with its own span loads.
                double[] q = new double[n];
                for (int t = 0; t < n; t++) q[t] = getCaricoCombinazione(tratti[t], c, car[t]);

                // momenti sugli appoggi (equazione dei tre momenti)
                double[] Ma = new double[na + 1];
                // Ma is indexed by support number from 1, and slot 0 is unused. An end support
                // next to a cantilever takes the cantilever moment -qL²/2 (negative means the top
                // fibres are in tension), and the other end supports stay at 0.
                if (bSbalzoSx) Ma[1] = -q[0] * Math.Pow(tratti[0].L, 2) / 2;
                if (bSbalzoDx) Ma[na] = -q[n - 1] * Math.Pow(tratti[n - 1].L, 2) / 2;
                // The unknowns are the interior supports 2 to na-1; with only two supports nothing
                // is solved.
                int m = na - 2;
                if (m > 0)
                {
                    double[,] A = new double[m, m];
                    double[] b = new double[m];
                    for (int j = 2; j <= na - 1; j++)
                    {
                        int tA = getTrattoSxApp(j), tB = getTrattoDxApp(j);
                        double fA = flex(tA), fB = flex(tB);
                        double LA = tratti[tA - 1].L, LB = tratti[tB - 1].L;
                        int r = j - 2;
                        // Three-moment equation at support j, with flexibilities f = L/EJ:
                        // fA·M(j-1) + 2(fA+fB)·M(j) + fB·M(j+1) = -(qA·LA²·fA + qB·LB²·fB)/4. A
                        // neighbour that is an end support has a known moment, which is moved to
                        // the right-hand side.
                        A[r, r] = 2 * (fA + fB);
                        double rhs = -(q[tA - 1] * LA * LA * fA + q[tB - 1] * LB * LB * fB) / 4;
                        if (j - 1 >= 2) A[r, r - 1] = fA; else rhs -= Ma[j - 1] * fA;
                        if (j + 1 <= na - 1) A[r, r + 1] = fB; else rhs -= Ma[j + 1] * fB;
                        b[r] = rhs;
                    }
                    int col;
                    double[] x = AcqNet.solve(A, b, 0, out col);
                    // Example: two equal loaded spans with the same EJ and no cantilevers have one
                    // unknown, and 4f·M2 = -qL²f/2 gives M2 = -qL²/8.
                    for (int j = 2; j <= na - 1; j++) Ma[j] = x[j - 2];
                }

                for (int t = 1; t <= n; t++)
                {
                    Tratto tr = tratti[t - 1];
                    int aSx = getAppoggioSxTratto(t), aDx = getAppoggioDxTratto(t);
                    double M1 = aSx > 0 ? Ma[aSx] : 0;
                    double M2 = aDx > 0 ? Ma[aDx] : 0;
                    // A cantilever's free end carries no moment, and its other end takes the
                    // support moment set above.
                    if (t == 1 && bSbalzoSx) M1 = 0;
                    if (t == n && bSbalzoDx) M2 = 0;
                    double L = tr.L, Q = q[t - 1];
                    tr.M1[cond - 1, c] = M1;
                    tr.M2[cond - 1, c] = M2;
                    tr.Q[cond - 1, c] = Q;
                    // End shears add the moment gradient to the simply supported reactions ±qL/2.
                    tr.T1[cond - 1, c] = (M2 - M1) / L + Q * L / 2;
                    tr.T2[cond - 1, c] = (M2 - M1) / L - Q * L / 2;
                    // x0 is where the shear is zero, so M12 is the largest span moment. x0 is
                    // clamped into the span, and with no load it is taken at the end with the
                    // larger moment. Example continuing the two equal spans: M1 = 0 and M2 =
                    // -qL²/8 give x0 = 3L/8 and M12 = 9qL²/128.
                    double x0 = Q > 0 ? L / 2 + (M2 - M1) / (Q * L) : (M2 > M1 ? L : 0);
                    x0 = Math.Min(L, Math.Max(0, x0));
                    tr.M12[cond - 1, c] = momento(t, cond, c, x0);
                }
                for (int t = 1; t <= n; t++)
                {
                    double fmax = 0;
                    // Deflection is sampled at 21 points with step L/20; the 1e-9 margin keeps x =
                    // L despite rounding in the repeated sums.
                    for (double x = 0; x <= tratti[t - 1].L + 1e-9; x += tratti[t - 1].L / 20)
                        fmax = Math.Max(fmax, Math.Abs(freccia(t, cond, c, x)));
                    tratti[t - 1].fmax[cond - 1, c] = fmax;
                }
            }
            AddLog("<-CalcolaCondizione()");
        }

        private double flex(int t)
        {
            // A missing or zero stiffness counts as 1, so such spans are weighted by length alone
            // and no division by zero occurs.
            double ej = (EJ.Length >= t && EJ[t - 1] > 0) ? EJ[t - 1] : 1;
            return tratti[t - 1].L / ej;
        }

        /// <summary>
        /// Momento (tm, positivo se tende le fibre inferiori) nel tratto t all'ascissa x (m)
        /// </summary>
        private double momento(int t, int cond, int c, double x)
        {
            Tratto tr = tratti[t - 1];
            double L = tr.L;
            // Adds the straight line between the end moments to the simply supported parabola
            // qx(L-x)/2. On a left cantilever with M1 = 0 and M2 = -qL²/2 this reduces to -qx²/2.
            return tr.M1[cond - 1, c] * (1 - x / L) + tr.M2[cond - 1, c] * x / L + tr.Q[cond - 1, c] * x * (L - x) / 2;
        }

        private double taglio(int t, int cond, int c, double x)
        {
            Tratto tr = tratti[t - 1];
            double L = tr.L;
            // Derivative of momento with respect to x.
            return (tr.M2[cond - 1, c] - tr.M1[cond - 1, c]) / L + tr.Q[cond - 1, c] * (L / 2 - x);
        }

        private double ej(int t)
        {
            // Unlike flex(), a missing stiffness gives 0 here, which makes rotazione and freccia
            // return 0.
            return (EJ.Length >= t && EJ[t - 1] > 0) ? EJ[t - 1] : 0;
        }

        /// <summary>
        /// Rotazione (pendenza dell'abbassamento) all'estremo sinistro (bDx=false) o destro del tratto appoggiato t
        /// </summary>
        private double rotazione(int t, int cond, int c, bool bDx)
        {
            Tratto tr = tratti[t - 1];
            double EJt = ej(t);
            if (EJt == 0) return 0;
            double L = tr.L, q = tr.Q[cond - 1, c], M1 = tr.M1[cond - 1, c], M2 = tr.M2[cond - 1, c];
            // End slopes of a simply supported span from its load and its two end moments; freccia
            // uses them to add the support rotation to a cantilever.
            if (!bDx) return q * Math.Pow(L, 3) / (24 * EJt) + L / (6 * EJt) * (2 * M1 + M2);
            return -q * Math.Pow(L, 3) / (24 * EJt) - L / (6 * EJt) * (M1 + 2 * M2);
        }

        /// <summary>
        /// Abbassamento (m, positivo verso il basso) nel tratto t all'ascissa x
        /// </summary>
        private double freccia(int t, int cond, int c, double x)
        {
            Tratto tr = tratti[t - 1];
            double EJt = ej(t);
            if (EJt == 0) return 0;
            double L = tr.L, q = tr.Q[cond - 1, c];
            int n = tratti.Count;
            // For a left cantilever the support is at x = L and u is the distance from it. The
            // first term is the deflection of a loaded cantilever fixed at the support, and the
            // second is a rigid rotation taken from the next span's slope at the shared support. A
            // neighbour that is itself a cantilever adds no rotation.
            if (t == 1 && bSbalzoSx)
            {
                double u = L - x;
                double s = (n > 1 && !isSbalzo(2)) ? rotazione(2, cond, c, false) : 0;
                return q * u * u * (6 * L * L - 4 * L * u + u * u) / (24 * EJt) + s * (x - L);
            }
            // The right cantilever mirrors the left one, with its support at x = 0 and the slope
            // taken from the previous span.
            if (t == n && bSbalzoDx)
            {
                double s = (n > 1 && !isSbalzo(n - 1)) ? rotazione(n - 1, cond, c, true) : 0;
                return q * x * x * (6 * L * L - 4 * L * x + x * x) / (24 * EJt) + s * x;
            }
            // Simply supported span with end moments. Example at midspan with M1 = M2 = 0:
            // 5qL⁴/(384EJ). With M1 = M2 = -qL²/12 the moment term removes qL⁴/(96EJ), leaving
            // qL⁴/(384EJ).
            double xi = x / L;
            return q * x * (Math.Pow(L, 3) - 2 * L * x * x + Math.Pow(x, 3)) / (24 * EJt)
                + L * L / (6 * EJt) * xi * (1 - xi) * (tr.M1[cond - 1, c] * (2 - xi) + tr.M2[cond - 1, c] * (1 + xi));
        }
        #endregion

        #region Calcolo
        public virtual void init()
        {
            // Resets the state left by a previous run (warnings, the calculated flag) and
            // recomputes the positions.
            warnings.Clear();
            bIsCalc = false;
            updateLuci();
        }

        public virtual void check()
        {
            AddLog("->check()");
            // Needs 1 to Tratto.maxTratti spans, each with a positive length, and exactly one
            // support per span boundary that is not a free end, with at least two in all. Example:
            // 4 spans with both cantilevers need 3 supports.
            if (tratti.Count == 0 || tratti.Count > Tratto.maxTratti) SetError(Err.Geometria);
            foreach (Tratto t in tratti)
                if (t.L <= 0) SetError("Luce non valida: " + t.link);
            int nApp = tratti.Count + 1 - (bSbalzoSx ? 1 : 0) - (bSbalzoDx ? 1 : 0);
            if (appoggi.Count < 2 || appoggi.Count != nApp) SetError(Err.Appoggi);
            AddLog("<-check()");
        }

        public virtual void ControlliNormativi()
        {
        }

        public virtual void AssignResistenzePerVerifiche()
        {
        }

        /// <summary>
        /// Calcolo del solaio: condizioni di carico, sollecitazioni per tutte le combinazioni, controlli
        /// </summary>
        public virtual void Verifica()
        {
            AddLog("->Verifica()");
            init();
            check();
            // combinazioneSL is reset on every run, replacing any value set by the caller.
            combinazioneSL = slLC.SLU_GeoGlb_Destabiliz;
            DefinisciStrutturaSL();
            // Each pattern must exist before it is solved, so this loop has to follow
            // DefinisciStrutturaSL.
            for (int cond = 1; cond <= getMaxCondizione(); cond++) CalcolaCondizione(cond);
            // Hooks for derived classes, run after all results are stored.
            ControlliNormativi();
            AssignResistenzePerVerifiche();
            bIsCalc = true;
            AddLog("<-Verifica()");
        }
        #endregion

        #region Risultati (condizione e combinazione correnti)
        private bool isRisultato(int t)
        {
            // The getters read the current pattern and combination, and any index out of range
            // gives 0 instead of an exception.
            return t >= 1 && t <= tratti.Count && condizione >= 1 && condizione <= condizioni.Count
                && combinazione >= 1 && combinazione <= getMaxCombinazione();
        }
        public double getQ(int t)
        {
            if (!isRisultato(t)) return 0;
            return tratti[t - 1].Q[condizione - 1, combinazione - 1] * fOutCarichi;
        }
        public double getM1(int t)
        {
            if (!isRisultato(t)) return 0;
            return tratti[t - 1].M1[condizione - 1, combinazione - 1] * fOutMomenti;
        }
        public double getM2(int t)
        {
            if (!isRisultato(t)) return 0;
            return tratti[t - 1].M2[condizione - 1, combinazione - 1] * fOutMomenti;
        }
        public double getM12(int t)
        {
            if (!isRisultato(t)) return 0;
            return tratti[t - 1].M12[condizione - 1, combinazione - 1] * fOutMomenti;
        }
        public double getT1(int t)
        {
            if (!isRisultato(t)) return 0;
            return tratti[t - 1].T1[condizione - 1, combinazione - 1] * fOutForze;
        }
        public double getT2(int t)
        {
            if (!isRisultato(t)) return 0;
            return tratti[t - 1].T2[condizione - 1, combinazione - 1] * fOutForze;
        }
        /// <summary>
        /// Freccia massima del tratto (mm)
        /// </summary>
        public double getFMax(int t)
        {
            if (!isRisultato(t)) return 0;
            // Scaled by 1000 from metres to millimetres, whatever fOutLunghezze is.
            return tratti[t - 1].fmax[condizione - 1, combinazione - 1] * 1000.0;
        }
        #endregion

        #region Inviluppi
        private double inviluppo(int t, double x, tCombinazione comb, bool bMax, bool bTaglio)
        {
            double v = 0;
            for (int cond = 1; cond <= condizioni.Count; cond++)
            {
                double vc = bTaglio ? taglio(t, cond, (int)comb, x) : momento(t, cond, (int)comb, x);
                // The first pattern sets the starting value, then larger values (bMax) or smaller
                // ones replace it; comb is used as a 0-based row. With no patterns the result is
                // 0.
                if (cond == 1 || (bMax && vc > v) || (!bMax && vc < v)) v = vc;
            }
            return v;
        }

        /// <summary>
        /// Inviluppo inferiore dei momenti (massimo, fibre inferiori tese)
        /// </summary>
        public double getInvInfM(int t, double x, tCombinazione comb)
        {
            return inviluppo(t, x, comb, true, false) * fOutMomenti;
        }
        /// <summary>
        /// Inviluppo superiore dei momenti (minimo, fibre superiori tese)
        /// </summary>
        public double getInvSupM(int t, double x, tCombinazione comb)
        {
            return inviluppo(t, x, comb, false, false) * fOutMomenti;
        }
        public double getInvSupT(int t, double x, tCombinazione comb)
        {
            return inviluppo(t, x, comb, true, true) * fOutForze;
        }
        public double getInvInfT(int t, double x, tCombinazione comb)
        {
            return inviluppo(t, x, comb, false, true) * fOutForze;
        }

        /// <summary>
        /// Inviluppi traslati della lunghezza a1=0.9 H (taglio senza armatura specifica)
        /// </summary>
        public double getInvInfMtrasl(int t, double x, tCombinazione comb)
        {
            // Scans a window of ±0.9H around x in 0.01 m steps, clipped to the span, and keeps the
            // extreme envelope value. Example: H = 0.24 gives a1 = 0.216, so x = 1 scans from
            // 0.784 to 1.216.
            double a1 = 0.9 * tratti[t - 1].H, L = tratti[t - 1].L;
            double m = inviluppo(t, x, comb, true, false);
            for (double xa = Math.Max(0, x - a1); xa <= Math.Min(L, x + a1) + 1e-9; xa += 0.01)
                m = Math.Max(m, inviluppo(t, Math.Min(xa, L), comb, true, false));
            return m * fOutMomenti;
        }
        public double getInvSupMtrasl(int t, double x, tCombinazione comb)
        {
            double a1 = 0.9 * tratti[t - 1].H, L = tratti[t - 1].L;
            double m = inviluppo(t, x, comb, false, false);
            for (double xa = Math.Max(0, x - a1); xa <= Math.Min(L, x + a1) + 1e-9; xa += 0.01)
                m = Math.Min(m, inviluppo(t, Math.Min(xa, L), comb, false, false));
            return m * fOutMomenti;
        }

        /// <summary>
        /// La sezione è governata dal momento negativo (armatura superiore tesa)
        /// </summary>
        public bool isSezSup(int t, double x)
        {
            // True when the hogging envelope is negative and at least as large in size as the
            // sagging peak; a negative sagging value counts as 0.
            double ms = inviluppo(t, x, tCombinazione.ultima, false, false);
            double mi = inviluppo(t, x, tCombinazione.ultima, true, false);
            return ms < 0 && Math.Abs(ms) >= Math.Max(mi, 0);
        }

        /// <summary>
        /// Ascissa del momento massimo positivo del tratto (combinazione ultima)
        /// </summary>
        public double getZmaxTratto(int t)
        {
            double L = tratti[t - 1].L;
            double zmax = Math.Round(L / 2, 2);
            double mmax = double.MinValue;
            // Scans in 0.01 m steps, and the 1e-9 margin keeps the first of equal maxima. The
            // abscissa is rounded to centimetres and also stored in the span's zmax.
            for (double x = 0; x <= L + 1e-9; x += 0.01)
            {
                double m = inviluppo(t, Math.Min(x, L), tCombinazione.ultima, true, false);
                if (m > mmax + 1e-9) { mmax = m; zmax = Math.Round(Math.Min(x, L), 2); }
            }
            // With no positive moment, an ordinary span falls back to midspan, while a cantilever
            // keeps the abscissa found.
            if (mmax <= 0 && !isSbalzo(t)) zmax = Math.Round(L / 2, 2);
            tratti[t - 1].zmax = zmax;
            return zmax;
        }

        private double maxTratto(int t, bool bMax, bool bTaglio)
        {
            double L = tratti[t - 1].L, v = 0;
            // Takes 51 samples with step L/50. For shear, the value with the largest magnitude is
            // kept with its sign.
            for (double x = 0; x <= L + 1e-9; x += L / 50)
            {
                double vx = inviluppo(t, Math.Min(x, L), tCombinazione.ultima, bMax, bTaglio);
                if (x == 0 || (bTaglio && Math.Abs(vx) > Math.Abs(v)) || (!bTaglio && bMax && vx > v) || (!bTaglio && !bMax && vx < v)) v = vx;
            }
            return v;
        }

        public double getMaxInvInfM(int t)
        {
            return maxTratto(t, true, false) * fOutMomenti;
        }
        /// <summary>
        /// Inviluppo superiore (combinazione ultima) del tratto t all'ascissa x
        /// </summary>
        public double getMaxInvSupM(int t, double x)
        {
            return getInvSupM(t, x, tCombinazione.ultima);
        }
        public double getMaxInvSupM()
        {
            double v = 0;
            // Takes the largest magnitude over all spans, starting from 0, so a beam with no spans
            // gives 0.
            for (int t = 1; t <= tratti.Count; t++) v = Math.Max(v, Math.Abs(maxTratto(t, false, false)));
            return v * fOutMomenti;
        }
        public double getMaxInvInfM()
        {
            double v = 0;
            for (int t = 1; t <= tratti.Count; t++) v = Math.Max(v, Math.Abs(maxTratto(t, true, false)));
            return v * fOutMomenti;
        }
        public double getMaxInvSupT()
        {
            double v = 0;
            for (int t = 1; t <= tratti.Count; t++) v = Math.Max(v, Math.Abs(maxTratto(t, true, true)));
            return v * fOutForze;
        }
        public double getMaxInvInfT()
        {
            double v = 0;
            for (int t = 1; t <= tratti.Count; t++) v = Math.Max(v, Math.Abs(maxTratto(t, false, true)));
            return v * fOutForze;
        }

        /// <summary>
        /// Freccia massima fra le condizioni di carico nel tratto t all'ascissa x (unità di lunghezza in uscita)
        /// </summary>
        public double getFreccia(int t, double x, tCombinazione comb)
        {
            double f = 0;
            for (int cond = 1; cond <= condizioni.Count; cond++)
            {
                double fc = freccia(t, cond, (int)comb, x);
                // Keeps the pattern with the largest deflection magnitude, with its sign.
                if (Math.Abs(fc) > Math.Abs(f)) f = fc;
            }
            return f * fOutLunghezze;
        }
        /// <summary>
        /// Freccia limite L/250 (sbalzi: 2L/250)
        /// </summary>
        public double getFlim(int t)
        {
            double L = tratti[t - 1].L;
            // Example before output scaling: a 5 m span allows 0.02 m, and a 1.5 m cantilever
            // allows 3/250 = 0.012 m.
            if (isSbalzo(t)) L *= 2;
            return L / 250.0 * fOutLunghezze;
        }
        #endregion

        #region Verifiche
        public virtual double[] getProgVerificheSLU(int t)
        {
            // Abscissae for the ultimate checks: both ends and the point of largest sagging
            // moment.
            return new double[] { 0, getZmaxTratto(t), tratti[t - 1].L };
        }
        public virtual double[] getProgVerificheSLE(int t)
        {
            return new double[] { getZmaxTratto(t) };
        }
        public virtual double[] getProgVerificheFUOCO(int t)
        {
            return new double[] { 0, getZmaxTratto(t), tratti[t - 1].L };
        }
        /// <summary>
        /// Momento resistente superiore (negativo) della sezione: lo danno i solai armati
        /// </summary>
        public virtual double getMrSup(int t, double x)
        {
            // This class returns 0 for both resisting moments, and derived classes override them.
            return 0;
        }
        public virtual double getMrInf(int t, double x)
        {
            return 0;
        }
        #endregion
    }
}
