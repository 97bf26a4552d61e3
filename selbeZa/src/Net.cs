/*
 * Sums values along a directed network of arcs joined by named nodes. addArc registers an arc from
 * Node1 to Node2 with its own value w. Calcola builds an arc-by-arc matrix that marks which arcs
 * lie upstream of each arc, then stores in wMonte the sum of w over those arcs. getFluxArc,
 * isMonte and report read the results; the private matrix exists only after Calcola has run, so
 * isMonte needs Calcola first.
 */
using System;
using System.Collections.Generic;
using selbeZa;
using System.IO;

namespace selbeZa
{
    public class NetNode
    {
        public string Name;
        public NetNode(string Nome)
        {
            this.Name = Nome;
        }
    }
    public class NetArc
    {
        public string Name;
        public string Node1;
        public string Node2;
        public double L;
        public double w;
        public double wMonte;
        public NetArc(string Name, string Node1, string Node2, double L, double w)
        {
            this.Name = Name;
            this.Node1 = Node1;
            this.Node2 = Node2;
            this.L = L;
            this.w = w;
        }
    }
    public class Net
    {
        private const int MAXITE = 200;
        private const int Err_Internal = 1;
        private const int Err_BiforcateStructure = 2;
        public List<NetNode> Nodi = null;
        public List<NetArc> Archi = null;
        /// <summary>
        /// Row-major n×n matrix over arcs: entry [i, j] is 1 when arc j is arc i itself or lies
        /// upstream of it. Percorsi holds the arc indices of the path being walked.
        /// </summary>
        private byte[] Incidenza = null;
        private int[] Percorsi = null;
        public bool bIsCalc = false;
        private int nCiclo = 0;
        public Net()
        {
            Nodi = new List<NetNode>();
            Archi = new List<NetArc>();
        }

        private void setError(int errno)
        {
            switch (errno)
            {
                case 1:
                    break;
                case 2:
                    break;
            }
        }

        private void initMatrix()
        {
            int i;
            int n = Archi.Count;

            // Rebuilt on every Calcola, so arcs added later are included in the next run.
            Incidenza = new byte[n * n];
            Percorsi = new int[n];
            for (i = 0; i < n; i++) Percorsi[i] = 0;
            for (i = 0; i < n * n; i++) Incidenza[i] = 0;
        }
        /// <summary>
        /// Starts from the identity matrix. From each arc whose start node no arc flows into, it
        /// walks downstream, following at each node the first arc that starts there, and marks
        /// every earlier arc on that path as upstream of every later one. For arcs A(n0→n1),
        /// B(n1→n2) and C(n2→n3), the one walk [A, B, C] sets [B,A], [C,A] and [C,B]. Branches from
        /// several sources that join at a node each add their own marks.
        /// </summary>
        private void makeMatrix()
        {
            int r, c, i, j, k;
            int n = Archi.Count;
            for (r = 0; r < n; r++)
            {
                for (c = 0; c < n; c++) if (r == c) setMatrix(r, c, 1); else setMatrix(r, c, 0);
            }
            #region Prima sono trattate le Mandate relative ad archi terminali
            for (r = 0; r < n; r++) if (isTerminale(r, 1))
                {//Imposta riga nulla tranne la diagonale per archi Terminali
                    for (c = 0; c < n; c++) setMatrix(r, c, 0);
                    setMatrix(r, r, 1);
                    string sNode = Archi[r].Node2;
                    i = 0; c = 0;
                    Percorsi[i] = r;
                    while (c != -1)
                    {
                        c = findArc(sNode, 1);
                        if (c == -1) { break; }
                        // The path holds at most one entry per arc, so a walk that reaches n steps
                        // stops; this also ends a walk that runs around a loop.
                        i++; if (i >= n) { setError(Err_Internal); i--; break; }
                        Percorsi[i] = c; sNode = Archi[c].Node2;
                    }
                    if (i != -1)
                    {
                        for (c = 0; c <= i; c++)
                        {
                            for (k = c + 1; k <= i; k++)
                            {
                                setMatrix(Percorsi[c], Percorsi[k], 0);
                                setMatrix(Percorsi[k], Percorsi[c], 1);
                            }
                        }
                    }
                }
            #endregion
        }
        private void check()
        {
            for (int i = 1; i <= Archi.Count; i++)
            {
                if (NVolteArcMonte(Archi[i - 1].Node1) > 1) setError(Err_BiforcateStructure);
            }
        }
        /// <summary>
        /// Takes an arc leaving NodeName, or one arriving there if none leaves. It answers 1 when
        /// that arc is Mandata itself starting at the node, or is marked upstream of Mandata; an
        /// unknown node gives 0.
        /// </summary>
        private int isMonte(int Mandata, string NodeName)
        {
            int arcoMandata = findArc(NodeName, 1);
            if (arcoMandata == -1) arcoMandata = findArc(NodeName, 2);
            if (arcoMandata == -1) return 0;
            if (Mandata == arcoMandata && Archi[Mandata].Node1 == NodeName) return 1;
            if (getMatrix(Mandata, arcoMandata) > 0) return 1; return 0;
        }
        private int NVolteArcMonte(string s)
        {
            int r = 0;
            for (int i = 1; i <= Archi.Count; i++)
            {
                NetArc a = Archi[i - 1];
                if (a.Node1 == s) r++;
            }
            return r;
        }
        /// <summary>
        /// pos 1 asks whether no arc flows into the arc's start node; any other pos asks whether no
        /// arc leaves its end node.
        /// </summary>
        private bool isTerminale(int t, int pos)
        {
            int i;
            if (pos == 1) i = findArc(Archi[t].Node1, 2); else i = findArc(Archi[t].Node2, 1);
            if (i == -1) return true; else return false;
        }
        /// <summary>
        /// pic 1 matches on Node1 and pic 2 on Node2. The first match in insertion order wins, so a
        /// node with several leaving arcs is followed along the earliest one added; -1 means no
        /// match.
        /// </summary>
        private int findArc(string s, int pic)
        {
            for (int i = 0; i < Archi.Count; i++)
            {
                NetArc arc = Archi[i];
                if (pic == 1 && arc.Node1 == s) return i;
                if (pic == 2 && arc.Node2 == s) return i;
            }
            return -1;
        }
        private int findArc(string Name)
        {
            for (int i = 1; i <= Archi.Count; i++) if (Archi[i - 1].Name.Equals(Name)) return i - 1;
            return -1;
        }
        private int getMatrix(int i, int j)
        {
            return Incidenza[i * Archi.Count + j];
        }
        private void setMatrix(int i, int j, int v)
        {
            Incidenza[i * Archi.Count + j] = (byte)v;
        }

        /// <summary>
        /// Counts row c of the matrix: the arc itself plus every arc marked upstream of it.
        /// </summary>
        private int getNTrattiMonte(int c)
        {
            int r = 0;
            for (int i = 0; i < Archi.Count; i++) if (getMatrix(c, i) > 0) r++;
            return r;
        }

        /// <summary>
        /// Adds only the own w of upstream arcs, not their wMonte, so the result does not depend on
        /// the order arcs are visited. In the A, B, C chain with w values 1, 2 and 3, C gets wMonte
        /// = 3.
        /// </summary>
        private void calcolaArc(int i)
        {
            NetArc a = Archi[i];
            a.wMonte = 0;
            for (int j = 0; j < Archi.Count; j++)
            {
                if (getMatrix(i, j) > 0 && i != j)
                {
                    NetArc anMandata = Archi[j];
                    a.wMonte += anMandata.w;
                }
            }
        }

        /// <summary>
        /// Visits arcs in increasing number of upstream marks. Each row has between 1 and
        /// Archi.Count marks, so every arc is computed exactly once and nCiclo ends equal to the
        /// arc count. bIsCalc stays false until the run finishes.
        /// </summary>
        public void Calcola()
        {
            bIsCalc = false;
            initMatrix();
            makeMatrix();
            check();
            nCiclo = 0;
            for (int i = 1; i <= Archi.Count; i++)
            {
                for (int j = 0; j < Archi.Count; j++) if (getNTrattiMonte(j) == i)
                    {
                        nCiclo += 1;
                        calcolaArc(j);
                    }
            }
            bIsCalc = true;
        }

        public bool findNode(string Name)
        {
            foreach (NetNode n in Nodi)
                if (n.Name.Equals(Name))
                    return true;
            return false;
        }
        public NetArc getArc(string Name)
        {
            foreach (NetArc n in Archi)
                if (n.Name.Equals(Name))
                    return n;
            return null;
        }
        /// <summary>
        /// Returns own w plus wMonte, for example 6 for C in the A, B, C chain, using the values
        /// from the last Calcola; an unknown name returns 0.
        /// </summary>
        public double getFluxArc(string Name)
        {
            NetArc a = getArc(Name);
            if (!Object.Equals(a, null))
                return a.w + a.wMonte;
            return 0;
        }
        /// <summary>
        /// Nodes are created on first mention. Arc names are not checked for repeats, and getArc
        /// and getFluxArc return the first arc with a given name.
        /// </summary>
        public void addArc(string Name, string Node1, string Node2, double w)
        {
            if (!findNode(Node1)) Nodi.Add(new NetNode(Node1));
            if (!findNode(Node2)) Nodi.Add(new NetNode(Node2));
            Archi.Add(new NetArc(Name, Node1, Node2, 0, w));
        }
        /// <summary>
        /// Tells whether NodeName lies at or above the named arc, using the matrix from the last
        /// Calcola.
        /// </summary>
        public bool isMonte(string NodeName, string ArcName)
        {
            int arcMonte = findArc(ArcName);
            if (arcMonte == -1) return false;
            int ret = isMonte(arcMonte, NodeName);
            return ret == 1 ? true : false;
        }
        /// <summary>
        /// Overwrites the file with one semicolon-separated line per arc: name, both nodes, w,
        /// wMonte and their sum. The numbers have two decimals in the current culture's format.
        /// </summary>
        public void report(string filename, int mode)
        {
            StreamWriter sw = new StreamWriter(filename);
            foreach (NetArc arc in Archi)
            {
                sw.WriteLine(arc.Name + ";" + arc.Node1 + ";" + arc.Node2 + ";" + arc.w.ToString("0.00") + ";" + arc.wMonte.ToString("0.00") + ";" + (arc.w + arc.wMonte).ToString("0.00"));
            }
            sw.Close();
        }
    }
}
