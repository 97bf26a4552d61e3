/*
 * Estimates a subject property's price from a list of comparable sales. The subject sits in the
 * same list as the comparables and is identified only by name; the helper methods address entries
 * by 1-based position and return 0 or null when nothing matches. Callers add properties and
 * characteristics, fill their data, set the subject name, then run calcMCA. calcMCA takes the
 * lowest price per commercial area as pmSup, fills each characteristic's per-property arrays
 * through the Data, Sup or User routine, and adds those adjustments to each comparable's price. It
 * then averages the adjusted prices into the subject's prezzoMCA and also computes a
 * single-parameter estimate from aggregate price per area.
 */
using System;
using System.Collections.Generic;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System.Linq;

namespace selbeZa
{
    public class StiImm
    {
        /// <summary>
        /// Holds the subject and its comparables together, in insertion order; that order fixes the
        /// indexes of every characteristic's result arrays.
        /// </summary>
        public List<Immobile> immobili;
        public List<Caratteristica> caratteristiche;
        public DateTime data;
        /// <summary>
        /// Subject is the name key of the subject property, and subject is the object it resolves
        /// to; setSubject and calcMCA both re-resolve it.
        /// </summary>
        public string Subject;
        public Immobile subject;
        /// <summary>
        /// Spread between the highest and lowest adjusted comparable price, as a percentage of the
        /// highest, set by calcMCA.
        /// </summary>
        public double errPercMCA;
        public double errPercMonoP;
        /// <summary>
        /// Sentinels that any real price replaces; calcMCA resets them before each scan.
        /// </summary>
        public double prezzoMin = 1000000000.0;
        public double prezzoMax = -1000000000.0;
        /// <summary>
        /// Total comparable price divided by total comparable commercial area, set by calcMCA.
        /// </summary>
        public double pmSupMonoP;
        /// <summary>
        /// Lowest price per commercial area among the comparables, set by calcMCA before calcSupMCA
        /// reads it.
        /// </summary>
        public double pmSup;
        public StiImm()
        {
            immobili = new List<Immobile>();
            caratteristiche = new List<Caratteristica>();
        }
        /// <summary>
        /// Returns the 1-based position of the first property whose name matches exactly, or 0 when
        /// none does, so 0 can be tested as "not found".
        /// </summary>
        public int findImmobile(string nome)
        {
            Immobile imm;
            for (int i = 1; i <= immobili.Count; i++)
            {
                imm = immobili[i - 1];
                if (imm.nome.Equals(nome))
                    return i;
            }
            return 0;
        }
        public int findCaratteristica(string nome)
        {
            Caratteristica car;
            for (int i = 1; i <= caratteristiche.Count; i++)
            {
                car = caratteristiche[i - 1];
                if (car.nome.Equals(nome))
                    return i;
            }
            return 0;
        }
        public int getNumImmobili()
        {
            return immobili.Count;
        }
        /// <summary>
        /// Counts every entry except one, so it matches the comparables only when the subject is in
        /// the list exactly once.
        /// </summary>
        public int getNumComparables()
        {
            return immobili.Count - 1;
        }
        public Immobile getImmobile(string nome)
        {
            Immobile imm;
            for (int i = 1; i <= immobili.Count; i++)
            {
                imm = immobili[i - 1];
                if (imm.nome.Equals(nome))
                    return imm;
            }
            return null;
        }
        public Caratteristica getCaratteristica(string nome)
        {
            Caratteristica car;
            for (int i = 1; i <= caratteristiche.Count; i++)
            {
                car = caratteristiche[i - 1];
                if (car.nome.Equals(nome))
                    return car;
            }
            return null;
        }
        /// <summary>
        /// Position is 1-based; 0 or a value above the count throws ArgumentOutOfRangeException.
        /// </summary>
        public Immobile getImmobile(int i)
        {
            return immobili[i - 1];
        }
        /// <summary>
        /// Maps a 1-based comparable number onto the list with the subject skipped. Example:
        /// subject at position 3 of 5, i=2 returns immobili[1], while i=3 jumps over the subject
        /// and returns immobili[3]. Returns null if Subject names no property.
        /// </summary>
        public Immobile getComparable(int i)
        {
            int subj = findImmobile(Subject);
            if (subj == 0) return null;
            if (i < subj)
                return immobili[i-1];
            else
                return immobili[i];
        }
        /// <summary>
        /// Same mapping as getComparable, but returns the absolute 1-based position instead. With
        /// the subject at 3, i=3 gives 4; it gives 0 when the subject is missing.
        /// </summary>
        public int getAbsIndexComparable(int i)
        {
            int subj = findImmobile(Subject);
            if (subj == 0) return 0;
            if (i < subj)
                return i;
            else
                return i+1;
        }
        /// <summary>
        /// Returns the first characteristic of the given kind, or null.
        /// </summary>
        public Caratteristica getCaratteristica(TipoCaratteristica tipo)
        {
           for (int i=1; i <= caratteristiche.Count; i++)
			   if (caratteristiche[i-1].tipo == tipo)
				   return caratteristiche[i-1];
              return null;
        }
        /// <summary>
        /// Names are not checked for duplicates; with a repeated name, every lookup by name finds
        /// only the first entry.
        /// </summary>
        public Immobile addImmobile(string name)
        {
            Immobile imm = new Immobile(name);
            immobili.Add(imm);
            return imm;
        }
        public Immobile getSubject()
        {
            return subject;
        }
        /// <summary>
        /// If the name matches no property, subject becomes null.
        /// </summary>
        public void setSubject(string Name)
        {
            Subject = Name;
            subject = getImmobile(Subject);
        }
        /// <summary>
        /// Each add method appends in call order, and calcMCA walks the characteristics in that
        /// order.
        /// </summary>
        public Caratteristica addCaratteristicaData(string name, string formula)
        {
            Caratteristica car = new Caratteristica(name, TipoCaratteristica.Data);
            car.formula = formula;
            caratteristiche.Add(car);
            return car;
        }
        public Caratteristica addCaratteristicaSup(string name, TipoSuperficie tipoSup, string formula)
        {
            Caratteristica car = new Caratteristica(name, TipoCaratteristica.Sup);
            car.tipoSup = tipoSup;
            car.formula = formula;
            caratteristiche.Add(car);
            return car;
        }
        public Caratteristica addCaratteristicaUser(string name, string user, string formula)
        {
            Caratteristica car = new Caratteristica(name, TipoCaratteristica.User);
            car.user = user;
            car.formula = formula;
            caratteristiche.Add(car);
            return car;
        }
        public int getNumCaratteristiche()
        {
            return caratteristiche.Count;
        }
        /// <summary>
        /// One pricing characteristic. calcMCA allocates dati, calc and pmi with one slot per
        /// property in list order; the subject's calc and pmi slots are left at null and 0.
        /// </summary>
        public class Caratteristica
        {
            public string nome;
            public TipoCaratteristica tipo;
            public TipoSuperficie tipoSup;
            public double costo;
            public int T;
            public string user = "";
            public string formula = "";
            public string[] dati;
            public string[] calc;
            public double[] pmi;   // prezzo di mercato implicito (prezzo caratteristica X)
            public Caratteristica(string nome, TipoCaratteristica tipo)
            {
                this.nome = nome;
                this.tipo = tipo;
            }
            public double calcFormula(Immobile imm)
            {
                double value = 0;
                string formulaR = formula;
                // Format "0" rounds the price to a whole number before it is inserted.
                formulaR = formula.Replace("PREZZO", imm.prezzo.ToString("0"));
                if (!formulaR.Contains("*"))
                    value = System.Convert.ToDouble(formulaR);   // funziona per Euro 
                else if (formula.Contains("*"))
                {
                    string[] elements = formulaR.Split('*');
                    if (!object.ReferenceEquals(elements, null))
                    {
                        // With three or more factors this branch is skipped and the method returns
                        // 0.
                        if (elements.Length == 2)
                            value = System.Convert.ToDouble(elements[0]) * System.Convert.ToDouble(elements[1]);
                    }
                }
                return value;
            }
        }
        /// <summary>
        /// A single property. Its surface parts combine into commercial area through the alfa
        /// weights, and _klist holds the values of user characteristics keyed by
        /// Caratteristica.user.
        /// </summary>
        public class Immobile
        {
            public string nome;
            public int livPiano;
            public double servizi;
            public double impianti;
            public double età_servizi;
            public double età_impianti;
            public double manutenz;
            public DateTime data;
            public double prezzo;
            public double prezzoMCA;
            public double prezzoMonoP;
            /// <summary>
            /// A value of 0 means the commercial area is derived from the weighted parts in
            /// getSupComm.
            /// </summary>
            public double supComm = 0;
            public double supPrinc = 0;
            public double supSec = 0;
            public double supOrn = 0;
            public double supServ = 0;
            /// <summary>
            /// Default weights for the surface parts when computing commercial area.
            /// </summary>
            public double alfaPrinc = 1;
            public double alfaSec = 1;
            public double alfaOrn = 0.3;
            public double alfaServ = 0.5;
            public Dictionary<string, double> _klist;
            public Immobile(string nome)
            {
                this.nome = nome;
                _klist = new Dictionary<string, double>();

            }
            /// <summary>
            /// Linear revaluation at annual rate r, using a month count from ExtDateTime.calcMesi
            /// truncated to int. Example: prezzo 100000, m=6, r=0.03 gives 100000 + 0.015*100000 =
            /// 101500. When m is not positive, the price is returned unchanged.
            /// </summary>
            public double getPrezzoUpdate(DateTime data_stima, double r)
            {
                int m = (int)ExtDateTime.calcMesi(data_stima, this.data);
                if (m > 0)
                    return this.prezzo + (m * r / 12) * this.prezzo;
                else
                    return this.prezzo;
            }
            /// <summary>
            /// A positive explicit supComm wins; otherwise the parts are weighted. Example with
            /// default weights: 80 principal, 10 secondary, 10 ornament and 6 service give
            /// 80+10+3+3 = 96.
            /// </summary>
            public double getSupComm()
            {
                if (supComm > 0)
                    return supComm;
                else
                    return supPrinc * alfaPrinc + supSec * alfaSec + supOrn * alfaOrn + supServ * alfaServ;
            }
            public void setParam(string nome, string value) { }
        }
        public enum TipoCaratteristica            // considerate formule lineari per classe di appartenenza: x1 = a*y1 + b*(k2-k1)   restituisce x1, variazione lineare del prezzo y1
        {
            Data = 0,                             /* x1 = c * (Tj-Ti) * prezzo immobile */
            Sup = 1,                              // x1 = coeff * Sj-Si
            User = 2                              /* x1 = f (val caratteristica, prezzo immobile) */
        }
        public enum TipoSuperficie
        {
            Commerciale = 0,
            Principale = 1,
            Secondaria = 2,
            Ornamento = 3,
            Servizio = 4
        }
        /// <summary>
        /// Static list of dotted characteristic labels grouped under Contratto, UI, Territorio and
        /// Edificio.
        /// </summary>
        public static string[] _ListofMCATipoCar = new string[]{
            "Contratto.Data",
            "UI.Superficie.Commerciale",
            "UI.Superficie.Principale",
            "UI.Superficie.Secondaria",
            "UI.Superficie.Ornamento",
            "UI.Superficie.Servizio",
            "UI.PosizionePiano",
            "UI.Servizi",
            "UI.Impianti",
            "UI.Manutenzione",
            "UI.RiscaldamentoAutonomo",
            "UI.ClasseEnergetica",
            "UI.Stato",
            "UI.Finiture",
            "UI.Destinazione",
            "UI.Estensione",
            "UI.Luminosità",
            "UI.Prospetto",
            "UI.Orientamento",
            "UI.AltezzaInterna",
            "Territorio.Servizi",
            "Territorio.Verde",
            "Territorio.Parcheggi",
            "Territorio.Ambiente",
            "Edificio.Dotazioni",
            "Edificio.Tipologia",
            "Edificio.Stato",
            "Edificio.Ascensore"};
        public void calc()
        {
        }
        /// <summary>
        /// Relies on subject and on k's arrays that calcMCA prepares. Every property gets its date
        /// in dati; each comparable gets months times the formula's value on that comparable.
        /// Example: m=4 and "0.0025*PREZZO" on 200000 gives 500 per month, so pmi = 2000.
        /// </summary>
        public void calcData(Caratteristica k)
        {
            Immobile imm;
            int m; // numero mesi 
            for (int i=1; i <= immobili.Count; i++)
            {
                imm = immobili[i-1];
                m = (int)ExtDateTime.calcMesi(subject.data, imm.data);
                k.dati[i-1] = imm.data.ToShortDateString();
                if (!immobili[i-1].nome.Equals(Subject))
                {
                    k.calc[i-1] = m.ToString() + " mesi * " + k.formula;
                    k.pmi[i-1] = m * k.calcFormula(imm);
                }
            }
        }
        /// <summary>
        /// Adjusts each comparable by the area gap to the subject times pmSup, with a negative sign
        /// so a larger comparable is priced down. Commerciale uses getSupComm, which is already
        /// weighted. The part types multiply by the comparable's alfa, e.g. 90 vs 80 principal,
        /// pmSup 2000, alfa 1 gives -20000.
        /// </summary>
        public void calcSupMCA(Caratteristica k)
        {
            for (int i=1; i <= immobili.Count; i++)
            {
                switch (k.tipoSup)
                {
                    case TipoSuperficie.Commerciale:
                        k.dati[i-1] = immobili[i-1].getSupComm().ToString("0.##");
                        if (!immobili[i-1].nome.Equals(Subject))
                        {
                            k.calc[i-1] = "-(" + immobili[i-1].getSupComm().ToString("0.##") + "-" + subject.getSupComm().ToString("0.##") + ") * " + pmSup.ToString("0");
                            k.pmi[i-1] = -(immobili[i-1].getSupComm() - subject.getSupComm()) * pmSup;
                        }
                        break;
                    case TipoSuperficie.Principale:
                        {
                            k.dati[i-1] = immobili[i-1].supPrinc.ToString("0.##");
                            if (!immobili[i-1].nome.Equals(Subject))
                            {
                                k.calc[i-1] = "-(" + immobili[i-1].supPrinc.ToString("0.##") + "-" + subject.supPrinc.ToString("0.##") + ") * " + pmSup.ToString("0");
                                k.pmi[i-1] = -(immobili[i-1].supPrinc - subject.supPrinc) * pmSup * immobili[i-1].alfaPrinc;
                            }
                            break;
                        }

                    case TipoSuperficie.Secondaria:
                        {
                            k.dati[i-1] = immobili[i-1].supSec.ToString("0.##");
                            if (!immobili[i-1].nome.Equals(Subject))
                            {
                                k.calc[i-1] = "-(" + immobili[i-1].supSec.ToString("0.##") + "-" + subject.supSec.ToString("0.##") + ") * " + pmSup.ToString("0");
                                k.pmi[i-1] = -(immobili[i-1].supSec - subject.supSec) * pmSup * immobili[i-1].alfaSec;
                            }
                            break;
                        }

                    case TipoSuperficie.Ornamento:
                        {
                            k.dati[i-1] = immobili[i-1].supOrn.ToString("0.##");
                            if (!immobili[i-1].nome.Equals(Subject))
                            {
                                k.calc[i-1] = "-(" + immobili[i-1].supOrn.ToString("0.##") + "-" + subject.supOrn.ToString("0.##") + ") * " + pmSup.ToString("0") + " * " + immobili[i-1].alfaOrn.ToString("0");
                                k.pmi[i-1] = -(immobili[i-1].supOrn - subject.supOrn) * pmSup * immobili[i-1].alfaOrn;
                            }

                            break;
                        }
                    case TipoSuperficie.Servizio:
                        {
                            k.dati[i-1] = immobili[i-1].supServ.ToString("0.##");
                            if (!immobili[i-1].nome.Equals(Subject))
                            {
                                k.calc[i-1] = "-(" + immobili[i-1].supServ.ToString("0.##") + "-" + subject.supServ.ToString("0.##") + ") * " + pmSup.ToString("0") + " * " + immobili[i-1].alfaServ.ToString("0");
                                k.pmi[i-1] = -(immobili[i-1].supServ - subject.supServ) * pmSup * immobili[i-1].alfaServ;
                            }
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Looks up the k.user key in the subject's and each property's _klist; a missing key
        /// leaves 0 via TryGetValue. Example: subject 3, comparable 2, formula "5000" gives
        /// -(2-3)*5000 = +5000.
        /// </summary>
        public void calcUserMCA(Caratteristica k)
        {
            for (int i=1; i <= immobili.Count; i++)
            {
                double si = 0, sj = 0;
                subject._klist.TryGetValue(k.user, out si);
                immobili[i-1]._klist.TryGetValue(k.user, out sj);
                k.dati[i-1] = sj.ToString();
                if (!immobili[i-1].nome.Equals(Subject))
                {
                    k.calc[i-1] = "-("+ sj.ToString()+"-"+ si.ToString() + ") * " + k.formula;
                    k.pmi[i-1] = -(sj - si) * k.calcFormula(immobili[i-1]);
                }
            }
        }
        public void calcMCA()       // sviluppa MCA :  item differenziali * superfici
        {
            // Resolves Subject again so that a name set directly is honoured; without a subject,
            // nothing is computed or changed.
            this.subject = this.getImmobile(this.Subject);
            if (object.ReferenceEquals(this.subject, null)) return;
            // Starts from a large sentinel and keeps the minimum price per commercial area.
            // Example: 200000/100 = 2000 and 180000/80 = 2250 give pmSup = 2000.
            this.pmSup = 1000000000.0;
            for (int i=1; i <= immobili.Count; i++)
                if (!immobili[i - 1].nome.Equals(Subject))
                {
                    double pmq = immobili[i - 1].prezzo / immobili[i - 1].getSupComm();
                    if (pmq < pmSup) pmSup = pmq;
                }
            Caratteristica car;
            for (int i = 1; i <= caratteristiche.Count; i++)
            {
                car = caratteristiche[i - 1];
                // Fresh arrays on every run discard earlier results; they are sized to every
                // property, subject included, so index i-1 lines up with immobili.
                car.dati = new string[immobili.Count];
                car.calc = new string[immobili.Count];
                car.pmi = new double[immobili.Count];
                switch (car.tipo)
                {
                    case TipoCaratteristica.Data:
                        calcData(car);
                        break;
                    case TipoCaratteristica.Sup:
                        calcSupMCA(car);
                        break;
                    case TipoCaratteristica.User:
                        calcUserMCA(car);
                        break;
                }

            }
            // Each comparable's adjusted price is its sale price plus the pmi of every
            // characteristic at its index.
            for (int i = 1; i <= immobili.Count; i++)
                if (!immobili[i - 1].nome.Equals(Subject))
                {
                    immobili[i - 1].prezzoMCA = immobili[i - 1].prezzo;
                    for (int j = 1; j <= caratteristiche.Count; j++)
                        immobili[i - 1].prezzoMCA += caratteristiche[j - 1].pmi[i - 1];
                }
 
            // The subject's estimate is the plain mean of the comparables' adjusted prices, so it
            // is zeroed and the min/max sentinels are reset before summing.
            subject.prezzoMCA = 0;
            prezzoMin = 1000000000.0;
            prezzoMax = -1000000000.0;
            for (int i = 1; i <= immobili.Count; i++)
                if (!immobili[i - 1].nome.Equals(Subject))
                {
                    subject.prezzoMCA += immobili[i - 1].prezzoMCA;
                    if (immobili[i - 1].prezzoMCA < prezzoMin) prezzoMin = immobili[i - 1].prezzoMCA;
                    if (immobili[i - 1].prezzoMCA > prezzoMax) prezzoMax = immobili[i - 1].prezzoMCA;
                }
            // Count minus one is the number of comparables, assuming the subject is in the list
            // once.
            subject.prezzoMCA /= ((double)immobili.Count - 1);
            // Example: min 190000, max 200000 gives 10000/200000*100 = 5.
            errPercMCA = (prezzoMax - prezzoMin) / prezzoMax * 100;
            // MonoP
            double totPrezzi = 0, totSup = 0;
            for (int i = 1; i <= immobili.Count; i++)
                if (!immobili[i - 1].nome.Equals(Subject))
                {
                    totPrezzi += immobili[i - 1].prezzo;
                    totSup += immobili[i-1].getSupComm();
                }
            // Uses aggregate totals rather than a mean of ratios. Example: 380000 over 180 area
            // gives 2111.11; a 90 area subject gets prezzoMonoP 190000.
            this.pmSupMonoP = totPrezzi / totSup;
            subject.prezzoMonoP = subject.getSupComm() * pmSupMonoP;
            // Signed difference relative to the single-parameter price. Example: 190000 against
            // 195000 gives about -2.63.
            errPercMonoP = (subject.prezzoMonoP - subject.prezzoMCA) / subject.prezzoMonoP * 100;
        }
        public void calcMetodoStima()
        {
        }
        public void calcMCA_Stima()
        {
        }
    }
}
