using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Modulo di calcolo idraulico dei circuiti degli impianti termici (mandata e ritorno di un generatore).
    /// Nodi a carico imposto (NodiH) e nodi a portata imposta (NodiQ), collegati da tratti con perdita
    /// distribuita (Darcy-Weisbach, lambda di Colebrook-White con la viscosità dell'acqua alla temperatura
    /// del tratto), perdite localizzate (somma dei coefficienti csiLoc) e valvola di taratura (Kv).
    /// La rete si risolve con il metodo del gradiente sui carichi dei nodi; il circuito è chiuso, per cui
    /// le quote dei nodi servono solo alla rappresentazione.
    /// Unità: lunghezze e diametri [m], scabrezza [mm], carichi e perdite [m], portate dei nodi [l/s]
    /// (uscenti dalla rete), portate dei tratti [mc/s], temperature [°C], Kv [mc/h con 1 bar].
    /// </summary>
    public class TermNet
    {
        private const int MAXITE = 200;
        private const double g = 9.81;
        private const double QMIN = 1e-9;
        private const double PRECISIONE = 0.0001;
        private static CultureInfo ci = CultureInfo.InvariantCulture;

        public class TNodo
        {
            public int num;
            public double x, y, z;
            public double H;
            public double Q;
            public string linkName = "";
            public int ot_type;
            /// <summary>
            /// nome del collegamento; con bElemento senza il suffisso (_m, _r, _piano) aggiunto al nome dell'elemento
            /// </summary>
            public string getLinkName(bool bElemento)
            {
                if (bElemento)
                {
                    int k = linkName.LastIndexOf('_');
                    if (k > 0) return linkName.Substring(0, k);
                }
                return linkName;
            }
        }

        public class TTratto
        {
            public int num;
            public int num1;
            public int num2;
            public double L;
            public double D;
            public double k;            // scabrezza [mm]
            public double Kv;           // valvola di taratura, 0 = assente
            public double csiLoc;       // somma dei coefficienti di perdita localizzata
            public double T = 20;       // temperatura dell'acqua [°C]
            public double potenza;
            public csiColor color = null;
            public double Q;            // [mc/s] da num1 a num2
            public double dY;           // perdita di carico [m]
            public string linkName = "";
            public int ot_type;

            public string getLinkName()
            {
                return linkName;
            }
            /// <summary>
            /// formula di Colebrook-White con scabrezza k [mm]
            /// </summary>
            public void setFormulaCW(double k)
            {
                this.k = k;
            }
            internal double getArea()
            {
                return Math.PI * D * D / 4;
            }
            /// <summary>
            /// viscosità cinematica dell'acqua [mq/s] alla temperatura T (Poiseuille)
            /// </summary>
            private double getViscosita()
            {
                return 1.792e-6 / (1 + 0.0337 * T + 0.000221 * T * T);
            }
            /// <summary>
            /// coefficiente di resistenza lambda per la portata G [mc/s]
            /// </summary>
            private double getLambda(double G)
            {
                double Re = Math.Max(Math.Abs(G), QMIN) / getArea() * D / getViscosita();
                if (Re <= 2000) return 64 / Re;
                double lt = lambdaCW(Math.Max(Re, 4000));
                if (Re >= 4000) return lt;
                // transizione: interpolazione fra regime laminare e turbolento
                return 64.0 / 2000 + (lt - 64.0 / 2000) * (Re - 2000) / 2000;
            }
            private double lambdaCW(double Re)
            {
                double e = k / 1000 / D;
                double l = 0.25 / Math.Pow(Math.Log10(e / 3.7 + 5.74 / Math.Pow(Re, 0.9)), 2);
                for (int i = 1; i <= 20; i++)
                {
                    double l1 = Math.Pow(-2 * Math.Log10(e / 3.71 + 2.51 / (Re * Math.Sqrt(l))), -2);
                    if (Math.Abs(l1 - l) < 1e-10) return l1;
                    l = l1;
                }
                return l;
            }
            /// <summary>
            /// resistenza R [m/(mc/s)^2] del tratto percorso dalla portata G [mc/s]: perdita = R*G^2
            /// </summary>
            public double getR(double G)
            {
                double A = getArea();
                double R = (getLambda(G) * L / D + csiLoc) / (2 * g * A * A);
                if (Kv > 0) R += getRValvola(Kv);
                return R;
            }
            /// <summary>
            /// Kv della valvola che dà la resistenza R [m/(mc/s)^2]
            /// </summary>
            public double getKv(double R)
            {
                if (R <= 0) return 0;
                return 3600 * Math.Sqrt(1e5 / (1000 * g) / R);
            }
            private double getRValvola(double Kv)
            {
                return 1e5 / (1000 * g) * Math.Pow(3600 / Kv, 2);
            }
            /// <summary>
            /// perdita di carico [m] con segno per la portata G [mc/s]
            /// </summary>
            internal double getDH(double G)
            {
                return getR(G) * G * Math.Abs(G);
            }
            /// <summary>
            /// velocità [m/s]
            /// </summary>
            public double calcV()
            {
                return Math.Abs(Q) / getArea();
            }
        }

        /// <summary>
        /// criterio di convergenza: 0 = variazione relativa delle portate, altrimenti variazione massima dei carichi [m]
        /// </summary>
        public int Formula = 0;
        public List<TNodo> NodiQ = new List<TNodo>();
        public List<TNodo> NodiH = new List<TNodo>();
        public List<TTratto> Tratti = new List<TTratto>();

        private bool bLog = false;
        private List<string> log = new List<string>();
        private int nextNodo = 0;

        public TermNet()
        {
        }
        public TermNet(bool bLog)
        {
            this.bLog = bLog;
        }

        #region costruzione del modello
        private TNodo newNodo(point3D pt, string linkName, int ot_type)
        {
            TNodo n = new TNodo();
            n.num = ++nextNodo;
            n.x = pt.x;
            n.y = pt.y;
            n.z = pt.z;
            n.linkName = linkName;
            n.ot_type = ot_type;
            return n;
        }
        /// <summary>
        /// nodo a carico imposto H [m]; restituisce il numero del nodo
        /// </summary>
        public int addNodoH(point3D pt, double H, string linkName, int ot_type)
        {
            TNodo n = newNodo(pt, linkName, ot_type);
            n.H = H;
            NodiH.Add(n);
            return n.num;
        }
        /// <summary>
        /// nodo con portata uscente Q [l/s]; restituisce il numero del nodo
        /// </summary>
        public int addNodoQ(point3D pt, double Q, string linkName, int ot_type)
        {
            TNodo n = newNodo(pt, linkName, ot_type);
            n.Q = Q;
            NodiQ.Add(n);
            return n.num;
        }
        public int addNodoQ(point3D pt, string linkName, int ot_type)
        {
            return addNodoQ(pt, 0, linkName, ot_type);
        }
        /// <summary>
        /// tratto dal nodo num1 al nodo num2: lunghezza L [m], diametro D [m], scabrezza k [mm]
        /// </summary>
        public TTratto addTratto(int num1, int num2, double L, double D, double k, string linkName, int ot_type)
        {
            TTratto t = new TTratto();
            t.num = Tratti.Count + 1;
            t.num1 = num1;
            t.num2 = num2;
            t.L = L;
            t.D = D;
            t.k = k;
            t.linkName = linkName;
            t.ot_type = ot_type;
            Tratti.Add(t);
            return t;
        }
        public TNodo GetNodo(int num)
        {
            foreach (TNodo n in NodiH) if (n.num == num) return n;
            foreach (TNodo n in NodiQ) if (n.num == num) return n;
            return null;
        }
        public TNodo findNodoQByLinkName(string linkName)
        {
            foreach (TNodo n in NodiQ) if (n.linkName.Equals(linkName)) return n;
            return null;
        }
        /// <summary>
        /// somma delle portate [mc/s] dei tratti che entrano nel nodo
        /// </summary>
        public double getSumQeNodo(int num)
        {
            double s = 0;
            foreach (TTratto t in Tratti)
            {
                if (t.num2 == num && t.Q > 0) s += t.Q;
                else if (t.num1 == num && t.Q < 0) s -= t.Q;
            }
            return s;
        }
        #endregion

        #region calcolo
        /// <summary>
        /// Risolve la rete; con bTrace registra nel log l'errore di ogni iterazione.
        /// </summary>
        public void Calculate(bool bTrace)
        {
            log.Clear();
            if (NodiH.Count == 0) throw new ApplicationException("Manca un nodo a carico imposto");
            foreach (TTratto t in Tratti)
            {
                if (t.D <= 0 || t.L <= 0) throw new ApplicationException("Tratto " + t.linkName + ": lunghezza o diametro nulli");
                if (Object.Equals(GetNodo(t.num1), null) || Object.Equals(GetNodo(t.num2), null))
                    throw new ApplicationException("Tratto " + t.linkName + ": nodo inesistente");
            }
            // incognite: i nodi a portata imposta collegati ad almeno un tratto
            Dictionary<int, int> idx = new Dictionary<int, int>();
            List<TNodo> incognite = new List<TNodo>();
            foreach (TNodo n in NodiQ)
            {
                foreach (TTratto t in Tratti)
                {
                    if (t.num1 == n.num || t.num2 == n.num)
                    {
                        idx[n.num] = incognite.Count;
                        incognite.Add(n);
                        break;
                    }
                }
            }
            int N = incognite.Count;
            int NT = Tratti.Count;
            // portate iniziali: 0.5 m/s
            foreach (TTratto t in Tratti) t.Q = 0.5 * t.getArea();
            double[] p = new double[NT];
            double[] y = new double[NT];
            bool bConverge = false;
            for (int ite = 1; ite <= MAXITE; ite++)
            {
                double[,] A = new double[N, N];
                double[] F = new double[N];
                for (int i = 0; i < N; i++) F[i] = -incognite[i].Q / 1000;
                for (int j = 0; j < NT; j++)
                {
                    TTratto t = Tratti[j];
                    double q = Math.Max(Math.Abs(t.Q), QMIN);
                    double dhdq = (t.getDH(q * 1.001) - t.getDH(q * 0.999)) / (0.002 * q);
                    p[j] = 1 / dhdq;
                    y[j] = p[j] * t.getDH(t.Q);
                    int a = idx.ContainsKey(t.num1) ? idx[t.num1] : -1;
                    int b = idx.ContainsKey(t.num2) ? idx[t.num2] : -1;
                    double r = t.Q - y[j];
                    if (a >= 0)
                    {
                        A[a, a] += p[j];
                        F[a] -= r;
                        if (b < 0) F[a] += p[j] * GetNodo(t.num2).H;
                    }
                    if (b >= 0)
                    {
                        A[b, b] += p[j];
                        F[b] += r;
                        if (a < 0) F[b] += p[j] * GetNodo(t.num1).H;
                    }
                    if (a >= 0 && b >= 0)
                    {
                        A[a, b] -= p[j];
                        A[b, a] -= p[j];
                    }
                }
                int c;
                double[] H = AcqNet.solve(A, F, 1e-300, out c);
                if (H == null)
                    throw new ApplicationException("Nodo n" + incognite[c].num.ToString() + " (" + incognite[c].linkName + ") non collegato ad un nodo a carico imposto");
                double dH = 0;
                for (int i = 0; i < N; i++)
                {
                    dH = Math.Max(dH, Math.Abs(H[i] - incognite[i].H));
                    incognite[i].H = H[i];
                }
                double sumdQ = 0, sumQ = 0;
                for (int j = 0; j < NT; j++)
                {
                    TTratto t = Tratti[j];
                    double Qn = t.Q - y[j] + p[j] * (GetNodo(t.num1).H - GetNodo(t.num2).H);
                    sumdQ += Math.Abs(Qn - t.Q);
                    sumQ += Math.Abs(Qn);
                    t.Q = Qn;
                }
                double err = Formula == 0 ? (sumQ > 0 ? sumdQ / sumQ : 0) : dH;
                if (bTrace) log.Add("iterazione " + ite.ToString() + " errore=" + err.ToString("0.########", ci));
                if (ite > 1 && err <= PRECISIONE)
                {
                    bConverge = true;
                    break;
                }
            }
            foreach (TTratto t in Tratti) t.dY = GetNodo(t.num1).H - GetNodo(t.num2).H;
            // portata fornita dai nodi a carico imposto [l/s]
            foreach (TNodo n in NodiH)
            {
                double s = 0;
                foreach (TTratto t in Tratti)
                {
                    if (t.num1 == n.num) s += t.Q;
                    if (t.num2 == n.num) s -= t.Q;
                }
                n.Q = s * 1000;
            }
            writeResults();
            if (!bConverge) throw new ApplicationException("Il calcolo non converge dopo " + MAXITE.ToString() + " iterazioni");
        }
        #endregion

        #region log
        private void writeResults()
        {
            log.Add("NODI: n;collegamento;x;y;z;H[m];Q[l/s]");
            foreach (TNodo n in NodiH)
                log.Add("H;" + n.num.ToString() + ";" + n.linkName + ";" + n.x.ToString("0.###", ci) + ";" + n.y.ToString("0.###", ci) + ";" +
                    n.z.ToString("0.###", ci) + ";" + n.H.ToString("0.#####", ci) + ";" + n.Q.ToString("0.#####", ci));
            foreach (TNodo n in NodiQ)
                log.Add("Q;" + n.num.ToString() + ";" + n.linkName + ";" + n.x.ToString("0.###", ci) + ";" + n.y.ToString("0.###", ci) + ";" +
                    n.z.ToString("0.###", ci) + ";" + n.H.ToString("0.#####", ci) + ";" + n.Q.ToString("0.#####", ci));
            log.Add("TRATTI: t;n1;n2;collegamento;L[m];D[m];k[mm];Kv;csiLoc;T[°C];Q[l/h];V[m/s];DH[m]");
            foreach (TTratto t in Tratti)
                log.Add(t.num.ToString() + ";" + t.num1.ToString() + ";" + t.num2.ToString() + ";" + t.linkName + ";" +
                    t.L.ToString("0.###", ci) + ";" + t.D.ToString("0.####", ci) + ";" + t.k.ToString("0.####", ci) + ";" +
                    t.Kv.ToString("0.##", ci) + ";" + t.csiLoc.ToString("0.##", ci) + ";" + t.T.ToString("0.#", ci) + ";" +
                    (t.Q * 1000 * 3600).ToString("0.##", ci) + ";" + t.calcV().ToString("0.###", ci) + ";" + t.dY.ToString("0.#####", ci));
        }
        public void saveLog(string filename)
        {
            if (!bLog) return;
            File.WriteAllLines(filename, log.ToArray());
        }
        #endregion
    }
}
