using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Calcolo delle portate di un impianto di scarico (acque meteoriche/reflue) ad albero.
    /// Ogni tratto va da un nodo di monte a un nodo di valle e porta la portata propria Q [l/s] della superficie
    /// servita S [mq] che gli scarica direttamente; il calcolo somma, da monte verso valle, le portate e le superfici
    /// di tutti i tratti che arrivano al nodo di monte di ciascun tratto. Il recapito finale è il nodo di valle da cui
    /// non parte alcun tratto.
    /// </summary>
    public class ImpScar
    {
        public class Tratto
        {
            public string Nome;
            public string Nodo1; // monte
            public string Nodo2; // valle
            public double Q;     // portata propria [l/s]
            public double S;     // superficie servita propria [mq]
            // risultati
            public double Qtot;
            public double Stot;
            public Tratto(string Nome, string Nodo1, string Nodo2, double Q, double S)
            {
                this.Nome = Nome;
                this.Nodo1 = Nodo1;
                this.Nodo2 = Nodo2;
                this.Q = Q;
                this.S = S;
            }
        }

        public List<Tratto> Tratti = new List<Tratto>();
        private bool bCalcolato = false;

        public Tratto AddTrattoQ(string Nome, string Nodo1, string Nodo2, double Q, double S)
        {
            Tratto t = new Tratto(Nome, Nodo1, Nodo2, Q, S);
            Tratti.Add(t);
            bCalcolato = false;
            return t;
        }

        /// <summary>
        /// cumula portate e superfici da monte verso valle; solleva un'eccezione se la rete è chiusa ad anello
        /// </summary>
        public void Calculate()
        {
            Dictionary<string, List<Tratto>> arrivi = new Dictionary<string, List<Tratto>>();
            foreach (Tratto t in Tratti)
            {
                if (!arrivi.ContainsKey(t.Nodo2)) arrivi[t.Nodo2] = new List<Tratto>();
                arrivi[t.Nodo2].Add(t);
            }
            Dictionary<Tratto, int> stato = new Dictionary<Tratto, int>(); // 1 in calcolo, 2 calcolato
            foreach (Tratto t in Tratti) cumula(t, arrivi, stato);
            bCalcolato = true;
        }

        private void cumula(Tratto t, Dictionary<string, List<Tratto>> arrivi, Dictionary<Tratto, int> stato)
        {
            int s;
            if (stato.TryGetValue(t, out s))
            {
                if (s == 1) throw new Exception("Rete chiusa ad anello al tratto '" + t.Nome + "' (" + t.Nodo1 + " -> " + t.Nodo2 + ")");
                return;
            }
            stato[t] = 1;
            t.Qtot = t.Q;
            t.Stot = t.S;
            List<Tratto> monte;
            if (arrivi.TryGetValue(t.Nodo1, out monte))
            {
                foreach (Tratto m in monte)
                {
                    cumula(m, arrivi, stato);
                    t.Qtot += m.Qtot;
                    t.Stot += m.Stot;
                }
            }
            stato[t] = 2;
        }

        /// <summary>
        /// portata totale [l/s] del tratto (somma dei tratti con lo stesso nome)
        /// </summary>
        public double getQTratto(string Nome)
        {
            double q = 0;
            foreach (Tratto t in Tratti)
                if (t.Nome.Equals(Nome)) q += t.Qtot;
            return q;
        }

        /// <summary>
        /// superficie servita e portata che arrivano al nodo: { S [mq], Q [l/s] }; null se al nodo non arriva alcun tratto
        /// </summary>
        public double[] getRiepilogoPicchetto(string Nodo)
        {
            double[] dati = null;
            foreach (Tratto t in Tratti)
            {
                if (!t.Nodo2.Equals(Nodo)) continue;
                if (dati == null) dati = new double[2];
                dati[0] += t.Stot;
                dati[1] += t.Qtot;
            }
            return dati;
        }

        /// <summary>
        /// recapito finale: nodo di valle da cui non parte alcun tratto (il più caricato se sono più d'uno); "" se non esiste
        /// </summary>
        public string findRecapito()
        {
            HashSet<string> partenze = new HashSet<string>();
            foreach (Tratto t in Tratti) partenze.Add(t.Nodo1);
            string recapito = "";
            double qmax = -1;
            foreach (Tratto t in Tratti)
            {
                if (partenze.Contains(t.Nodo2)) continue;
                double q = getRiepilogoPicchetto(t.Nodo2)[1];
                if (q > qmax)
                {
                    qmax = q;
                    recapito = t.Nodo2;
                }
            }
            return recapito;
        }

        /// <summary>
        /// scrive i tratti della rete (e, dopo il calcolo, le portate cumulate) in un file di testo
        /// </summary>
        public void report(string filename, int mode)
        {
            List<string> righe = new List<string>();
            righe.Add("IMPIANTO DI SCARICO - tratti n." + Tratti.Count);
            righe.Add(bCalcolato ? "Nome;Monte;Valle;Q [l/s];S [mq];Qtot [l/s];Stot [mq]" : "Nome;Monte;Valle;Q [l/s];S [mq]");
            foreach (Tratto t in Tratti)
            {
                string r = t.Nome + ";" + t.Nodo1 + ";" + t.Nodo2 + ";" + t.Q.ToString("0.####") + ";" + t.S.ToString("0.##");
                if (bCalcolato) r += ";" + t.Qtot.ToString("0.####") + ";" + t.Stot.ToString("0.##");
                righe.Add(r);
            }
            if (bCalcolato)
            {
                string recapito = findRecapito();
                if (!recapito.Equals(""))
                {
                    double[] dati = getRiepilogoPicchetto(recapito);
                    righe.Add("Recapito finale: " + recapito + " S=" + dati[0].ToString("0.##") + " mq Q=" + dati[1].ToString("0.####") + " l/s");
                }
            }
            File.WriteAllLines(filename, righe.ToArray());
        }
    }
}
