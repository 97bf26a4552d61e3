/*
 * Builds a plane frame or pin-jointed truss from nodes, members, sections, nodal loads and
 * uniform-load combinations, then solves one combination by the direct stiffness method. Calcola
 * maps node numbers to matrix positions, assembles each member's global stiffness and equivalent
 * nodal loads, adds nodal loads, drops restrained degrees of freedom and solves the reduced system
 * with AcqNet.solve. It then back-computes member end forces and support reactions, storing them
 * on the Nodo and Asta objects, and appends a report to a log that saveLog writes out. Member
 * length and direction cosines are stored on each Asta during assembly and read by the
 * transformation helpers afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Calcolo matriciale (metodo degli spostamenti) di strutture piane: telai o travature reticolari.
    /// Ogni nodo ha tre gradi di libertà (u lungo X, v lungo Y, rotazione fi); nella travatura reticolare
    /// le aste sono incernierate agli estremi (solo rigidezza assiale) e le rotazioni nodali non entrano nel calcolo.
    /// Unità coerenti con quelle fornite (es. E [kN/mq], A [mq], I [m4], coordinate [m], forze [kN], momenti [kNm]).
    /// Sforzi d'asta (sforzi[0..5] = M1, T1, N1, M2, T2, N2): N positivo di trazione, M positivo se tende le fibre
    /// inferiori (asse locale y a sinistra dell'asse x che va dal nodo1 al nodo2), T = dM/dx.
    /// </summary>
    public class Struct2D
    {
        public static string[] _ListofTipiVincolo = new string[] { "Libero", "Appoggio", "Carrello blocca X", "Carrello blocca Y", "Incastro" };

        /// <summary>
        /// vincolo del nodo: le tre cifre indicano (rotazione, spostamento X, spostamento Y) bloccati (1) o liberi (0)
        /// </summary>
        public enum tVincolo { v000, v001, v010, v011, v100, v101, v110, v111 }

        public class Nodo
        {
            public int num;
            public double x, y;
            public tVincolo vincolo;
            // risultati
            public double u, v, fi;
            public double Rx, Ry, Rm;
            public Nodo(int num, double x, double y, tVincolo vincolo)
            {
                this.num = num;
                this.x = x;
                this.y = y;
                this.vincolo = vincolo;
            }
            /// <summary>
            /// True when the middle digit of the enum name is 1 (v010, v011, v110, v111).
            /// </summary>
            public bool bloccoX() { return vincolo == tVincolo.v010 || vincolo == tVincolo.v011 || vincolo == tVincolo.v110 || vincolo == tVincolo.v111; }
            /// <summary>
            /// True when the last digit of the enum name is 1 (v001, v011, v101, v111).
            /// </summary>
            public bool bloccoY() { return vincolo == tVincolo.v001 || vincolo == tVincolo.v011 || vincolo == tVincolo.v101 || vincolo == tVincolo.v111; }
            /// <summary>
            /// Relies on declaration order: v100..v111 are the last four values, which are exactly
            /// those whose first digit is 1.
            /// </summary>
            public bool bloccoFi() { return vincolo >= tVincolo.v100; }
        }

        public class Sezione
        {
            public double I, A;
            public Sezione(double I, double A)
            {
                this.I = I;
                this.A = A;
            }
        }

        public class Asta
        {
            public int num;
            public int nodo1, nodo2;
            /// <summary>
            /// One-based position in Sezioni, as returned by AddSezione; Calcola rejects values
            /// outside 1..Sezioni.Count.
            /// </summary>
            public int sezione;
            /// <summary>
            /// Filled by Calcola: length and cosine/sine of the axis from nodo1 to nodo2, reused by
            /// trasformazione.
            /// </summary>
            public double L, c, s;
            // risultati: M1, T1, N1, M2, T2, N2
            public double[] sforzi = new double[6];
            public Asta(int num, int nodo1, int nodo2, int sezione)
            {
                this.num = num;
                this.nodo1 = nodo1;
                this.nodo2 = nodo2;
                this.sezione = sezione;
            }
        }

        public class CaricoNodo
        {
            public int nodo;
            public double Fx, Fy, M;
            public int combinazione;
            public CaricoNodo(int nodo, double Fx, double Fy, double M, int combinazione)
            {
                this.nodo = nodo;
                this.Fx = Fx;
                this.Fy = Fy;
                this.M = M;
                this.combinazione = combinazione;
            }
        }

        /// <summary>
        /// combinazione di carico: ai carichi nodali della combinazione si sommano carichi uniformi estesi a tutte le aste:
        /// qx, qy per unità di lunghezza in assi globali; qxp per unità di proiezione verticale e qyp per unità di proiezione
        /// orizzontale (es. neve); qn, qt per unità di lunghezza in assi locali (assiale e trasversale);
        /// peso proprio gamma*A per unità di lunghezza nella direzione (gx, gy).
        /// </summary>
        public class CombinazioneCarico
        {
            public int num;
            public double qx, qy, qxp, qyp, qn, qt;
            public double gamma, gx, gy;
            public CombinazioneCarico(int num, double qx, double qy, double qxp, double qyp, double qn, double qt, double gamma, double gx, double gy)
            {
                this.num = num;
                this.qx = qx;
                this.qy = qy;
                this.qxp = qxp;
                this.qyp = qyp;
                this.qn = qn;
                this.qt = qt;
                this.gamma = gamma;
                this.gx = gx;
                this.gy = gy;
            }
        }

        /// <summary>
        /// A single elastic modulus shared by every member; set it before calling Calcola.
        /// </summary>
        public double FE = 2.1e8; // modulo elastico

        public List<Nodo> Nodi = new List<Nodo>();
        public List<Asta> Aste = new List<Asta>();
        public List<Sezione> Sezioni = new List<Sezione>();
        public List<CaricoNodo> CarichiNodo = new List<CaricoNodo>();
        public List<CombinazioneCarico> Combinazioni = new List<CombinazioneCarico>();

        /// <summary>
        /// In truss mode bending stiffness, fixed-end moments and nodal rotations are all left out.
        /// </summary>
        private bool bReticolare = false;
        private List<string> log = new List<string>();

        public Struct2D(bool bReticolare)
        {
            this.bReticolare = bReticolare;
        }

        #region dati
        /// <summary>
        /// Returns null without adding anything if the number is already used, because Calcola
        /// needs unique node numbers to build its index.
        /// </summary>
        public Nodo AddNodo(int num, double x, double y, tVincolo vincolo)
        {
            Nodo n = getNodo(num);
            if (n != null) return null;
            n = new Nodo(num, x, y, vincolo);
            Nodi.Add(n);
            return n;
        }

        public Nodo getNodo(int num)
        {
            foreach (Nodo n in Nodi) if (n.num == num) return n;
            return null;
        }

        /// <summary>
        /// aggiunge una sezione e ne restituisce il numero (a partire da 1)
        /// </summary>
        public int AddSezione(double I, double A)
        {
            Sezioni.Add(new Sezione(I, A));
            return Sezioni.Count;
        }

        public Asta AddAsta(int nodo1, int nodo2, int sezione)
        {
            // Member numbers follow insertion order, starting at 1.
            Asta a = new Asta(Aste.Count + 1, nodo1, nodo2, sezione);
            Aste.Add(a);
            return a;
        }

        public void AddCaricoNodo(int nodo, double Fx, double Fy, double M, int combinazione)
        {
            CarichiNodo.Add(new CaricoNodo(nodo, Fx, Fy, M, combinazione));
        }

        public void AddCombinazioneCarico(int num, double qx, double qy, double qxp, double qyp, double qn, double qt, double gamma, double gx, double gy)
        {
            Combinazioni.Add(new CombinazioneCarico(num, qx, qy, qxp, qyp, qn, qt, gamma, gx, gy));
        }

        public int GetNumNodi() { return Nodi.Count; }
        public int GetNumAste() { return Aste.Count; }
        #endregion

        #region calcolo
        /// <summary>
        /// risolve la struttura per la combinazione indicata; restituisce false se i dati sono incompleti,
        /// solleva un'eccezione se la struttura è labile
        /// </summary>
        public bool Calcola(int combinazione)
        {
            // The log keeps only the most recent run, so saveLog always reports the last
            // combination solved.
            log.Clear();
            log.Add("STRUCT2D - " + (bReticolare ? "travatura reticolare" : "telaio") + " - combinazione " + combinazione);
            log.Add("E=" + FE.ToString("G6") + " nodi=" + Nodi.Count + " aste=" + Aste.Count + " sezioni=" + Sezioni.Count);

            int n = Nodi.Count;
            // Only this case returns false; invalid references, zero lengths and a singular system
            // throw instead.
            if (n == 0 || Aste.Count == 0)
            {
                log.Add("ERR: struttura senza nodi o aste");
                return false;
            }

            // Maps the user's node number to its list position; position i owns global DOFs 3i
            // (u), 3i+1 (v) and 3i+2 (fi).
            Dictionary<int, int> indice = new Dictionary<int, int>();
            for (int i = 0; i < n; i++) indice[Nodi[i].num] = i;

            CombinazioneCarico comb = null;
            // Without a break the last combination with this number wins; if none matches, comb
            // stays null and only nodal loads act.
            foreach (CombinazioneCarico c in Combinazioni) if (c.num == combinazione) comb = c;

            int ndof = 3 * n;
            double[,] K = new double[ndof, ndof];
            double[] F = new double[ndof];
            // Fixed-end forces are kept per member because they are added again when end forces
            // are recovered.
            double[][] fEmp = new double[Aste.Count][];

            // assemblaggio
            for (int ia = 0; ia < Aste.Count; ia++)
            {
                Asta a = Aste[ia];
                if (!indice.ContainsKey(a.nodo1) || !indice.ContainsKey(a.nodo2))
                    throw new Exception("Asta " + a.num + ": nodo inesistente");
                if (a.sezione < 1 || a.sezione > Sezioni.Count)
                    throw new Exception("Asta " + a.num + ": sezione inesistente");
                Nodo n1 = Nodi[indice[a.nodo1]];
                Nodo n2 = Nodi[indice[a.nodo2]];
                double dx = n2.x - n1.x;
                double dy = n2.y - n1.y;
                a.L = Math.Sqrt(dx * dx + dy * dy);
                // A zero length would make c, s and the stiffness terms divide by zero.
                if (a.L == 0) throw new Exception("Asta " + a.num + " di lunghezza nulla");
                a.c = dx / a.L;
                a.s = dy / a.L;

                double[,] kg = rigidezzaGlobale(a, Sezioni[a.sezione - 1]);
                int[] dof = getDof(indice[a.nodo1], indice[a.nodo2]);
                for (int i = 0; i < 6; i++)
                    for (int j = 0; j < 6; j++)
                        K[dof[i], dof[j]] += kg[i, j];

                // azioni di incastro perfetto (assi locali) e carichi nodali equivalenti
                fEmp[ia] = azioniIncastro(a, Sezioni[a.sezione - 1], comb);
                double[] fg = locale2Globale(a, fEmp[ia]);
                // fEmp holds forces the nodes exert on the clamped member, so the equivalent nodal
                // loads are their negatives.
                for (int i = 0; i < 6; i++) F[dof[i]] -= fg[i];
            }

            foreach (CaricoNodo cn in CarichiNodo)
            {
                if (cn.combinazione != combinazione) continue;
                if (!indice.ContainsKey(cn.nodo)) throw new Exception("Carico sul nodo inesistente " + cn.nodo);
                int k = indice[cn.nodo];
                F[3 * k] += cn.Fx;
                F[3 * k + 1] += cn.Fy;
                F[3 * k + 2] += cn.M;
            }

            // gradi di libertà liberi
            bool[] bloccato = new bool[ndof];
            for (int i = 0; i < n; i++)
            {
                bloccato[3 * i] = Nodi[i].bloccoX();
                bloccato[3 * i + 1] = Nodi[i].bloccoY();
                // In a truss the rotational rows of K are all zero, so every rotation is treated
                // as restrained to keep the reduced matrix from being singular.
                bloccato[3 * i + 2] = bReticolare || Nodi[i].bloccoFi();
            }
            List<int> liberi = new List<int>();
            // Free DOFs are listed in ascending order; row i of the reduced system corresponds to
            // global DOF liberi[i].
            for (int i = 0; i < ndof; i++) if (!bloccato[i]) liberi.Add(i);

            double[] d = new double[ndof];
            int m = liberi.Count;
            // If every DOF is restrained, displacements stay zero and member forces come only from
            // the fixed-end actions.
            if (m > 0)
            {
                double[,] Kr = new double[m, m];
                double[] Fr = new double[m];
                for (int i = 0; i < m; i++)
                {
                    Fr[i] = F[liberi[i]];
                    for (int j = 0; j < m; j++) Kr[i, j] = K[liberi[i], liberi[j]];
                }
                // The threshold passed to the solver is scaled by the largest free diagonal term,
                // e.g. maxDiag 2e6 gives 2e-6, and falls back to 1e-12 when all diagonals are
                // zero.
                double maxDiag = 0;
                for (int i = 0; i < m; i++) maxDiag = Math.Max(maxDiag, Math.Abs(Kr[i, i]));
                int gdl;
                double[] x = AcqNet.solve(Kr, Fr, 1e-12 * (maxDiag > 0 ? maxDiag : 1), out gdl);
                if (x == null)
                {
                    // gdl indexes the reduced system; liberi maps it back to a global DOF, where
                    // /3 gives the node position and %3 the component, e.g. 7 gives position 2 and
                    // "v".
                    int inodo = liberi[gdl] / 3;
                    string[] nomi = { "u", "v", "fi" };
                    string msg = "Struttura labile: grado di libertà " + nomi[liberi[gdl] % 3] + " del nodo " + Nodi[inodo].num;
                    log.Add("ERR: " + msg);
                    throw new Exception(msg);
                }
                for (int i = 0; i < m; i++) d[liberi[i]] = x[i];
            }

            for (int i = 0; i < n; i++)
            {
                // Restrained components keep the zero set when d was allocated.
                Nodi[i].u = d[3 * i];
                Nodi[i].v = d[3 * i + 1];
                Nodi[i].fi = d[3 * i + 2];
                // Reactions are reset so unrestrained components report zero rather than values
                // from a previous run.
                Nodi[i].Rx = 0;
                Nodi[i].Ry = 0;
                Nodi[i].Rm = 0;
            }

            // sforzi d'asta e reazioni vincolari
            double[] R = new double[ndof];
            for (int ia = 0; ia < Aste.Count; ia++)
            {
                Asta a = Aste[ia];
                int[] dof = getDof(indice[a.nodo1], indice[a.nodo2]);
                double[] dl = new double[6];
                double[] dg = new double[6];
                for (int i = 0; i < 6; i++) dg[i] = d[dof[i]];
                // Local displacements u1, v1, fi1, u2, v2, fi2 of the member ends.
                dl = globale2Locale(a, dg);
                double[,] kl = rigidezzaLocale(a, Sezioni[a.sezione - 1]);
                double[] f = new double[6];
                for (int i = 0; i < 6; i++)
                {
                    // End forces exerted by the nodes on the member in local axes: the fixed-end
                    // actions plus the local stiffness times the local displacements.
                    f[i] = fEmp[ia][i];
                    for (int j = 0; j < 6; j++) f[i] += kl[i, j] * dl[j];
                }
                // Converts to the documented sign convention; under pure tension T, f[0] = -T and
                // f[3] = +T, so both N1 and N2 come out as +T.
                a.sforzi[0] = -f[2];
                a.sforzi[1] = f[1];
                a.sforzi[2] = -f[0];
                a.sforzi[3] = f[5];
                a.sforzi[4] = -f[4];
                a.sforzi[5] = f[3];
                // Summing the forces every member receives from a node gives that node's applied
                // load plus its reaction, so the nodal loads are subtracted below.
                double[] fg = locale2Globale(a, f);
                for (int i = 0; i < 6; i++) R[dof[i]] += fg[i];
            }
            foreach (CaricoNodo cn in CarichiNodo)
            {
                if (cn.combinazione != combinazione) continue;
                int k = indice[cn.nodo];
                R[3 * k] -= cn.Fx;
                R[3 * k + 1] -= cn.Fy;
                R[3 * k + 2] -= cn.M;
            }
            for (int i = 0; i < n; i++)
            {
                // Reactions are stored only on restrained components; in truss mode rotations are
                // forced restrained but no moment is reported.
                if (bloccato[3 * i]) Nodi[i].Rx = R[3 * i];
                if (bloccato[3 * i + 1]) Nodi[i].Ry = R[3 * i + 1];
                if (!bReticolare && bloccato[3 * i + 2]) Nodi[i].Rm = R[3 * i + 2];
            }

            scriviRisultati();
            return true;
        }

        /// <summary>
        /// Takes list positions, not node numbers, and returns global DOFs in the local order u1,
        /// v1, fi1, u2, v2, fi2.
        /// </summary>
        private int[] getDof(int i1, int i2)
        {
            return new int[] { 3 * i1, 3 * i1 + 1, 3 * i1 + 2, 3 * i2, 3 * i2 + 1, 3 * i2 + 2 };
        }

        /// <summary>
        /// Local stiffness of a prismatic member: axial terms EA/L in rows 0 and 3, plus
        /// Euler-Bernoulli bending terms in rows 1, 2, 4, 5 for frames only.
        /// </summary>
        private double[,] rigidezzaLocale(Asta a, Sezione sez)
        {
            double[,] k = new double[6, 6];
            double L = a.L;
            double ea = FE * sez.A / L;
            k[0, 0] = ea; k[0, 3] = -ea;
            k[3, 0] = -ea; k[3, 3] = ea;
            if (!bReticolare)
            {
                double ei = FE * sez.I;
                double k1 = 12 * ei / (L * L * L);
                double k2 = 6 * ei / (L * L);
                double k3 = 4 * ei / L;
                double k4 = 2 * ei / L;
                k[1, 1] = k1; k[1, 2] = k2; k[1, 4] = -k1; k[1, 5] = k2;
                k[2, 1] = k2; k[2, 2] = k3; k[2, 4] = -k2; k[2, 5] = k4;
                k[4, 1] = -k1; k[4, 2] = -k2; k[4, 4] = k1; k[4, 5] = -k2;
                k[5, 1] = k2; k[5, 2] = k4; k[5, 4] = -k2; k[5, 5] = k3;
            }
            return k;
        }

        /// <summary>
        /// Forms T' kl T term by term; terms with T[p,i] zero are skipped because most of T is
        /// zero.
        /// </summary>
        private double[,] rigidezzaGlobale(Asta a, Sezione sez)
        {
            double[,] kl = rigidezzaLocale(a, sez);
            double[,] T = trasformazione(a);
            double[,] kg = new double[6, 6];
            // kg = T' kl T
            for (int i = 0; i < 6; i++)
                for (int j = 0; j < 6; j++)
                {
                    double v = 0;
                    for (int p = 0; p < 6; p++)
                    {
                        if (T[p, i] == 0) continue;
                        for (int q = 0; q < 6; q++)
                            v += T[p, i] * kl[p, q] * T[q, j];
                    }
                    kg[i, j] = v;
                }
            return kg;
        }

        /// <summary>
        /// Each 3x3 block turns global (X, Y) into local (x along the member, y to its left) and
        /// leaves the rotation unchanged; for a member along +Y (c=0, s=1) local x is v and local y
        /// is -u.
        /// </summary>
        private double[,] trasformazione(Asta a)
        {
            double[,] T = new double[6, 6];
            for (int b = 0; b < 6; b += 3)
            {
                T[b, b] = a.c; T[b, b + 1] = a.s;
                T[b + 1, b] = -a.s; T[b + 1, b + 1] = a.c;
                T[b + 2, b + 2] = 1;
            }
            return T;
        }

        private double[] globale2Locale(Asta a, double[] g)
        {
            double[,] T = trasformazione(a);
            double[] l = new double[6];
            for (int i = 0; i < 6; i++)
                for (int j = 0; j < 6; j++) l[i] += T[i, j] * g[j];
            return l;
        }

        /// <summary>
        /// Uses the transpose of T, which is its inverse because each block is a pure rotation.
        /// </summary>
        private double[] locale2Globale(Asta a, double[] l)
        {
            double[,] T = trasformazione(a);
            double[] g = new double[6];
            for (int i = 0; i < 6; i++)
                for (int j = 0; j < 6; j++) g[i] += T[j, i] * l[j];
            return g;
        }

        /// <summary>
        /// forze esercitate dai nodi sull'asta bloccata (assi locali) per i carichi uniformi della combinazione
        /// </summary>
        private double[] azioniIncastro(Asta a, Sezione sez, CombinazioneCarico comb)
        {
            double[] f = new double[6];
            if (comb == null) return f;
            // A load per unit of projection becomes a load per unit length through the projected
            // length: a member of length L has vertical projection L|s|, so a vertical member
            // takes all of qxp and a horizontal one none.
            double qX = comb.qx + comb.qxp * Math.Abs(a.s) + comb.gamma * sez.A * comb.gx;
            double qY = comb.qy + comb.qyp * Math.Abs(a.c) + comb.gamma * sez.A * comb.gy;
            // Projects the global load components onto the member's local axes and adds the loads
            // already given in local axes.
            double qn = comb.qn + qX * a.c + qY * a.s;
            double qt = comb.qt - qX * a.s + qY * a.c;
            double L = a.L;
            // Fixed-end actions of a uniform load: half the total at each end plus moments of
            // qL²/12, with signs opposing the load; for qt=-10 and L=6, f[1]=f[4]=30, f[2]=30 and
            // f[5]=-30.
            f[0] = -qn * L / 2;
            f[3] = -qn * L / 2;
            f[1] = -qt * L / 2;
            f[4] = -qt * L / 2;
            if (!bReticolare)
            {
                f[2] = -qt * L * L / 12;
                f[5] = qt * L * L / 12;
            }
            return f;
        }

        #endregion

        #region log
        /// <summary>
        /// Appends node and member tables to the header lines written at the start of Calcola, with
        /// displacements in exponential format.
        /// </summary>
        private void scriviRisultati()
        {
            log.Add("NODI: num x y vincolo u v fi Rx Ry Rm");
            foreach (Nodo nd in Nodi)
                log.Add(nd.num + " " + nd.x.ToString("0.###") + " " + nd.y.ToString("0.###") + " " + nd.vincolo + " " +
                    nd.u.ToString("0.######E+0") + " " + nd.v.ToString("0.######E+0") + " " + nd.fi.ToString("0.######E+0") + " " +
                    nd.Rx.ToString("0.###") + " " + nd.Ry.ToString("0.###") + " " + nd.Rm.ToString("0.###"));
            log.Add("ASTE: num nodo1 nodo2 L M1 T1 N1 M2 T2 N2");
            foreach (Asta a in Aste)
                log.Add(a.num + " " + a.nodo1 + " " + a.nodo2 + " " + a.L.ToString("0.###") + " " +
                    a.sforzi[0].ToString("0.###") + " " + a.sforzi[1].ToString("0.###") + " " + a.sforzi[2].ToString("0.###") + " " +
                    a.sforzi[3].ToString("0.###") + " " + a.sforzi[4].ToString("0.###") + " " + a.sforzi[5].ToString("0.###"));
        }

        /// <summary>
        /// Writes the current log even after an early false return, in which case it holds only the
        /// header and the error line.
        /// </summary>
        public void saveLog(string filename)
        {
            File.WriteAllLines(filename, log.ToArray());
        }
        #endregion
    }
}
