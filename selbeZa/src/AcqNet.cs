/*
 * Solves a pressurised pipe network whose nodes have either an assigned head or an assigned
 * delivered flow, joined by sections with length, diameter, wall thickness, roughness and a local
 * loss coefficient. Nodes are added first: coincident points are merged, and each node is referred
 * to by a 1-based index. Sections are then added between those indices. Calculate iterates until
 * section flows settle, writing heads back into Nodi and flows and velocities into Tratti for the
 * getTratto* methods and saveLog. The static methods map the display name of a resistance formula
 * to a formula type, a default roughness and an accepted range.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Modulo di calcolo delle reti in pressione (acquedotto, impianto idrico).
    /// Elenchi e scabrezze delle formule di resistenza; rete di nodi a carico assegnato (presa)
    /// o a portata assegnata (erogazione) collegati da tratti di condotta.
    /// Unità: coordinate, lunghezze, diametri e scabrezza k [m], carichi H [m], portate Q [l/s], velocità [m/s].
    /// Perdita continua di Colebrook-White (libf_QBianche.calcJ) più le perdite localizzate xi V²/2g.
    /// </summary>
    public class AcqNet
    {
        public static string[] _ListofTipo = new string[] { "Distribuzione", "Adduzione" };
        public static string[] _ListofAmbito = new string[] { "urbano", "extraurbano", "industriale", "Condominiale" };
        public static string[] _ListofFormulaEx = new string[] { "Darcy-Weisbach-Colebrook", "Gauckler-Strickler", "Hazen-Williams" };

        private const int MAXITE = 200;
        private const double TOLNODO = 0.01;
        private const double g = 9.81;

        /// <summary>
        /// The three entries of _ListofFormulaEx are compared exactly; any other text goes on to
        /// sezIdr.getFormulaPR.
        /// </summary>
        public static sezIdr.TipoFormulaPR getTipoFormula(string formula)
        {
            if (formula.Equals(_ListofFormulaEx[0])) return sezIdr.TipoFormulaPR.CW;
            if (formula.Equals(_ListofFormulaEx[1])) return sezIdr.TipoFormulaPR.GS;
            if (formula.Equals(_ListofFormulaEx[2])) return sezIdr.TipoFormulaPR.HW;
            return sezIdr.getFormulaPR(formula);
        }

        // scabrezza di default: k [mm] per Colebrook, Ks [m^1/3/s] per Gauckler-Strickler, C per Hazen-Williams
        public static double getDefaultScabrezza(string formula)
        {
            // Every formula type other than CW and HW, GS included, gets 90.
            switch (getTipoFormula(formula))
            {
                case sezIdr.TipoFormulaPR.CW: return 0.1;
                case sezIdr.TipoFormulaPR.HW: return 130;
                default: return 90;
            }
        }

        // restituisce "" se la scabrezza è ammessa per la formula, altrimenti il messaggio
        public static string checkScabrezza(string formula, double k)
        {
            // CW accepts 0 < k <= 10, HW accepts 50 to 160 inclusive, and every other type accepts
            // 20 to 150 inclusive; a value inside its range reaches the empty return.
            switch (getTipoFormula(formula))
            {
                case sezIdr.TipoFormulaPR.CW:
                    if (k <= 0 || k > 10) return "La scabrezza di Colebrook deve essere compresa tra 0 e 10 mm";
                    break;
                case sezIdr.TipoFormulaPR.HW:
                    if (k < 50 || k > 160) return "Il coefficiente di Hazen-Williams deve essere compreso tra 50 e 160";
                    break;
                default:
                    if (k < 20 || k > 150) return "Il coefficiente di Gauckler-Strickler deve essere compreso tra 20 e 150";
                    break;
            }
            return "";
        }

        public class Nodo
        {
            public string Nome;
            public double x, y, z;
            /// <summary>
            /// For nodes with bH this is the input head; for the others Calculate overwrites it
            /// with the computed head.
            /// </summary>
            public double H;      // carico [m]
            /// <summary>
            /// Read only for nodes without bH, where it enters continuity as a flow leaving the
            /// network.
            /// </summary>
            public double Q;      // portata erogata [l/s]
            public double rl;
            public bool bH;       // carico assegnato
        }

        public class Tratto
        {
            public int n1, n2;    // nodi (da 1)
            public double L, D, s, k, xi;
            public double Q;      // [l/s] positiva da n1 a n2
            public double V;      // [m/s]
            /// <summary>
            /// Internal diameter D - 2s, or D itself when the wall would leave nothing: D = 0.1 and
            /// s = 0.005 give 0.09, while s = 0.06 gives 0.1.
            /// </summary>
            public double Di { get { return D - 2 * s > 0 ? D - 2 * s : D; } }
        }

        public List<Nodo> Nodi = new List<Nodo>();
        public List<Tratto> Tratti = new List<Tratto>();
        public bool bLog;
        public int iterazioni;
        /// <summary>
        /// Filled only when bLog is true, one line per iteration, and written out by saveLog.
        /// </summary>
        private List<string> log = new List<string>();

        public AcqNet(bool bLog)
        {
            this.bLog = bLog;
        }

        // aggiunge il nodo o restituisce quello già presente alle stesse coordinate (indice da 1)
        private int addNodo(double x, double y, double z, double rl, string nome)
        {
            // Two points are the same node when x, y and z each differ by less than TOLNODO; the
            // first match wins and keeps its data, except that a placeholder name "*" is replaced.
            for (int i = 0; i < Nodi.Count; i++)
                if (Math.Abs(Nodi[i].x - x) < TOLNODO && Math.Abs(Nodi[i].y - y) < TOLNODO && Math.Abs(Nodi[i].z - z) < TOLNODO)
                {
                    if (Nodi[i].Nome.Equals("*")) Nodi[i].Nome = nome;
                    return i + 1;
                }
            Nodo n = new Nodo();
            n.Nome = nome; n.x = x; n.y = y; n.z = z; n.rl = rl;
            Nodi.Add(n);
            // New nodes are appended, so Count is the new node's 1-based index.
            return Nodi.Count;
        }

        public int addNodoH(double x, double y, double z, double H, double rl, string nome)
        {
            int i = addNodo(x, y, z, rl, nome);
            // A node can become fixed-head after an earlier addNodoQ; its Q then stays stored, but
            // Calculate ignores it.
            Nodi[i - 1].bH = true;
            Nodi[i - 1].H = H;
            return i;
        }

        public int addNodoQ(double x, double y, double z, double Q, double rl, string nome)
        {
            int i = addNodo(x, y, z, rl, nome);
            // A fixed-head node keeps its role, and for a free node a repeated call replaces the
            // flow rather than adding to it.
            if (!Nodi[i - 1].bH) Nodi[i - 1].Q = Q;
            return i;
        }

        public int addNodoQ(point3D p, double Q, double rl, string nome)
        {
            return addNodoQ(p.x, p.y, p.z, Q, rl, nome);
        }

        /// <summary>
        /// n1 and n2 are not checked here; Calculate uses them as 1-based indices into Nodi.
        /// </summary>
        public int addTratto(int n1, int n2, double L, double D, double s, double k, double xi)
        {
            Tratto t = new Tratto();
            t.n1 = n1; t.n2 = n2; t.L = L; t.D = D; t.s = s; t.k = k; t.xi = xi;
            Tratti.Add(t);
            return Tratti.Count;
        }

        // perdita di carico del tratto [m] per la portata q [mc/s]
        private double perdita(Tratto t, double q)
        {
            // Continuous loss J·L from libf_QBianche.calcJ plus the local loss xi·V²/2g; q is
            // taken as given, so Calculate passes its absolute value.
            double A = Math.PI * t.Di * t.Di / 4;
            double V = q / A;
            return libf_QBianche.calcJ(t.Di, t.k, q) * t.L + t.xi * V * V / (2 * g);
        }

        /// <summary>
        /// Metodo della teoria lineare: ogni tratto è linearizzato sulla portata corrente,
        /// si risolvono le equazioni di continuità nei nodi a carico incognito e si media la portata col passo precedente.
        /// </summary>
        public void Calculate()
        {
            int nn = Nodi.Count, nt = Tratti.Count;
            // eq maps each node to its row in the linear system, or to -1 for fixed-head nodes
            // whose H is known; ne counts the unknowns.
            int[] eq = new int[nn];
            int ne = 0, nFixed = 0;
            for (int i = 0; i < nn; i++)
            {
                if (Nodi[i].bH) { eq[i] = -1; nFixed++; }
                else eq[i] = ne++;
            }
            if (nFixed == 0) throw new Exception("nessun nodo a carico assegnato");
            double[] H = new double[nn];
            for (int i = 0; i < nn; i++) H[i] = Nodi[i].H;
            double[] Q = new double[nt];
            for (int k = 0; k < nt; k++)
            {
                Tratto t = Tratti[k];
                if (t.L <= 0 || t.Di <= 0 || t.k <= 0) throw new Exception("tratto " + (k + 1).ToString() + ": lunghezza, diametro o scabrezza non corretti");
                // The starting flow in mc/s is the one giving V = 1 m/s: Di = 0.1 m gives 0.00785
                // mc/s, about 7.85 l/s.
                Q[k] = Math.PI * t.Di * t.Di / 4;   // V = 1 m/s
            }
            double[] c = new double[nt];
            bool bConverge = false;
            for (iterazioni = 1; iterazioni <= MAXITE && !bConverge; iterazioni++)
            {
                for (int k = 0; k < nt; k++)
                {
                    // Each section is linearised as q = c·ΔH with c = q/loss at the current flow;
                    // the floors 1e-7 and 1e-12 keep c finite when a flow or a loss is zero.
                    double q = Math.Max(Math.Abs(Q[k]), 1e-7);
                    c[k] = q / Math.Max(perdita(Tratti[k], q), 1e-12);
                }
                double[,] G = new double[ne, ne];
                double[] b = new double[ne];
                // Continuity at each free node: the sum of c·(Hi - Hj) over its sections equals
                // -Q/1000, turning a delivered flow in l/s into mc/s leaving the node; a known
                // neighbour head moves to the right-hand side.
                for (int i = 0; i < nn; i++) if (eq[i] >= 0) b[eq[i]] = -Nodi[i].Q / 1000;
                for (int k = 0; k < nt; k++)
                {
                    int i = Tratti[k].n1 - 1, j = Tratti[k].n2 - 1;
                    if (eq[i] >= 0) { G[eq[i], eq[i]] += c[k]; if (eq[j] >= 0) G[eq[i], eq[j]] -= c[k]; else b[eq[i]] += c[k] * H[j]; }
                    if (eq[j] >= 0) { G[eq[j], eq[j]] += c[k]; if (eq[i] >= 0) G[eq[j], eq[i]] -= c[k]; else b[eq[j]] += c[k] * H[i]; }
                }
                int col;
                // solve overwrites G and b, which is why both are rebuilt on every pass.
                double[] x = solve(G, b, 1e-15, out col);
                // A zero pivot means a group of free nodes with no path to a fixed-head node.
                if (x == null) throw new Exception("rete non risolvibile: nodi non collegati ad un nodo a carico assegnato");
                for (int i = 0; i < nn; i++) if (eq[i] >= 0) H[i] = x[eq[i]];
                double dQmax = 0;
                for (int k = 0; k < nt; k++)
                {
                    // Positive means flow from n1 to n2, the sign convention of Tratto.Q.
                    double qn = c[k] * (H[Tratti[k].n1 - 1] - H[Tratti[k].n2 - 1]);
                    dQmax = Math.Max(dQmax, Math.Abs(qn - Q[k]));
                    // The first pass replaces the V = 1 m/s guess outright; later passes move
                    // halfway from the previous flow. dQmax is taken before averaging, and
                    // convergence needs it below 1e-8 mc/s.
                    Q[k] = iterazioni == 1 ? qn : (Q[k] + qn) / 2;
                }
                bConverge = dQmax < 1e-8;
                if (bLog) log.Add("Iterazione " + iterazioni.ToString() + " dQmax=" + dQmax.ToString("0.######"));
            }
            // The for header increments once more after the last pass, so this leaves iterazioni
            // equal to the number of passes run, at most MAXITE.
            iterazioni--;
            // Results are stored before the convergence check, so a caller that catches the
            // exception still sees the last iterate.
            for (int i = 0; i < nn; i++) Nodi[i].H = H[i];
            for (int k = 0; k < nt; k++)
            {
                Tratto t = Tratti[k];
                // Back to l/s; V is in m/s and keeps the sign of the flow.
                t.Q = Q[k] * 1000;
                t.V = Q[k] / (Math.PI * t.Di * t.Di / 4);
            }
            if (!bConverge) throw new Exception("il calcolo non converge dopo " + MAXITE.ToString() + " iterazioni");
        }

        // eliminazione di Gauss con pivot parziale; null se il sistema è singolare (col: l'incognita con pivot <= tol)
        internal static double[] solve(double[,] G, double[] b, double tol, out int col)
        {
            // Forward elimination with row swaps, then back substitution, both done on G and b in
            // place. col stays -1 unless some column's best pivot is at or below tol. With n = 0
            // an empty array comes back.
            int n = b.Length;
            col = -1;
            for (int c = 0; c < n; c++)
            {
                int piv = c;
                for (int r = c + 1; r < n; r++) if (Math.Abs(G[r, c]) > Math.Abs(G[piv, c])) piv = r;
                if (Math.Abs(G[piv, c]) <= tol) { col = c; return null; }
                if (piv != c)
                {
                    for (int j = 0; j < n; j++) { double t = G[c, j]; G[c, j] = G[piv, j]; G[piv, j] = t; }
                    double tb = b[c]; b[c] = b[piv]; b[piv] = tb;
                }
                for (int r = c + 1; r < n; r++)
                {
                    double f = G[r, c] / G[c, c];
                    // Rows already zero in column c need no update.
                    if (f == 0) continue;
                    for (int j = c; j < n; j++) G[r, j] -= f * G[c, j];
                    b[r] -= f * b[c];
                }
            }
            double[] x = new double[n];
            for (int r = n - 1; r >= 0; r--)
            {
                double s = b[r];
                for (int j = r + 1; j < n; j++) s -= G[r, j] * x[j];
                x[r] = s / G[r, r];
            }
            return x;
        }

        /// <summary>
        /// These four getters take the 1-based section index returned by addTratto and read values
        /// set by Calculate.
        /// </summary>
        public double getTrattoHIni(int i) { return Nodi[Tratti[i - 1].n1 - 1].H; }
        public double getTrattoHEnd(int i) { return Nodi[Tratti[i - 1].n2 - 1].H; }
        public double getTrattoQ(int i) { return Tratti[i - 1].Q; }
        public double getTrattoV(int i) { return Tratti[i - 1].V; }

        public void saveLog(string filename)
        {
            // Writes semicolon-separated lines, with numbers from ToString in the current culture
            // and H, Q and V rounded to three decimals.
            using (StreamWriter w = new StreamWriter(filename))
            {
                w.WriteLine("#NODI");
                for (int i = 0; i < Nodi.Count; i++)
                {
                    Nodo n = Nodi[i];
                    w.WriteLine((i + 1).ToString() + ";" + n.Nome + ";" + n.x.ToString() + ";" + n.y.ToString() + ";" + n.z.ToString() + ";" + (n.bH ? "H" : "Q") + ";" + n.H.ToString("0.###") + ";" + n.Q.ToString("0.###"));
                }
                w.WriteLine("#TRATTI");
                for (int k = 0; k < Tratti.Count; k++)
                {
                    Tratto t = Tratti[k];
                    w.WriteLine((k + 1).ToString() + ";" + t.n1.ToString() + ";" + t.n2.ToString() + ";" + t.L.ToString() + ";" + t.D.ToString() + ";" + t.Q.ToString("0.###") + ";" + t.V.ToString("0.###"));
                }
                // Iteration lines exist only when bLog was set during Calculate.
                if (bLog)
                {
                    w.WriteLine("#ITERAZIONI");
                    foreach (string s in log) w.WriteLine(s);
                }
            }
        }
    }
}
