//IMPIANTI ELETTRICI
using selbeZa;
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Holds one electrical installation as separate lists of devices, boxes, cables, conduits and
    /// circuits, and computes per-circuit load, current and voltage drop by walking cables upstream
    /// from each end device to a circuit origin.
    /// </summary>
    public class ImpEleNet
    {

        /// <summary>
        /// Device numbers (Nodo.num) are the ones that cable ends num1/num2 refer to, because
        /// findDispositivo is used on both ends in Calculate and calcCircuiti; containers are
        /// numbered separately from 1.
        /// </summary>
        public List<Nodo> Dispositivi;
        public List<Tratto> Cavi;
        /// <summary>
        /// Container numbering starts at 1 independently of Dispositivi, so the same num can exist
        /// in both lists.
        /// </summary>
        public List<Nodo> Contenitori;
        public List<Tratto> Tubi;
        public List<Circuito> Circuiti;

        /// <summary>
        /// Vn and cosfi feed the current formula in calcCircuiti; cosfi also feeds the voltage-drop
        /// formula through Math.Acos, so it must stay within [-1, 1].
        /// </summary>
        public double Vn = 220;
        public double cosfi = 0.95;
        /// <summary>
        /// Read only by getk and getkca, which throw for any value other than 0 or 1, so an invalid
        /// tipo surfaces only when circuits are calculated.
        /// </summary>
        public int tipo = 0; //0 = monofase; 1 = trifase

        public enum tNodo
        {
            interruttore = 0,
            bipolare,
            deviatore,
            invertitore,
            morsetto,
            presa,
            presa10,
            presa16,
            lampada,
            magnetotermico,
            differenziale,
            cassetta_derivazione,
            cassetta_comando,
            punto_luce,
            cassetta_presa,
            quadro,
            contatore
        };
        /// <summary>
        /// A single class models both devices and containers; which list a node sits in decides its
        /// role, and tipo distinguishes kinds within it.
        /// </summary>
        public class Nodo
        {
            public int num;
            public int pos;
            public tNodo tipo;
            public double Pmax; //Potenza nominale
            public double Imax; //Corrente nominale
            public double Vmin; //Tensione minima
            public string linkName; //Riferimento alla grafica
            public string linkType; //Riferimento al block reference type
            public bool bCalc;
            public bool bTerminale;
            /// <summary>
            /// Holds a 1-based index into Circuiti, with 0 meaning no circuit; checkTerminali
            /// resets it to 0 on every device before reassigning.
            /// </summary>
            public int circuito;

            public Nodo(int num, tNodo tipo, double Pmax, double Imax)
            {
                this.num = num;
                this.tipo = tipo;
                this.Pmax = Pmax;
                this.Imax = Imax;
            }
            /// <summary>
            /// Returns the text before the first underscore, e.g. "Q1_block": index 2, Substring(0,
            /// 8 - (8 - 2)) = "Q1"; with no underscore the whole name is returned, and a null
            /// linkName throws.
            /// </summary>
            public string getLinkName()
            {
                var index = linkName.IndexOf('_');
                if (index >= 0)
                    return linkName.Substring(0, linkName.Length - (linkName.Length - index));
                else
                    return linkName;
            }
            /// <summary>
            /// Only these three types count as commands; bipolare is not included, so
            /// getDispositiviComando leaves it out.
            /// </summary>
            public bool isComando()
            {
                return tipo == tNodo.interruttore || tipo == tNodo.deviatore || tipo == tNodo.invertitore;
            }
        }
        /// <summary>
        /// Identifies one terminal of a device: num is the device number and pos the terminal
        /// position on it, matching a cable end's num/pos pair.
        /// </summary>
        public struct Contatto
        {
            public int num;
            public int pos;
            public Contatto(int num, int pos)
            {
                this.num = num;
                this.pos = pos;
            }
        }
        /// <summary>
        /// Used both for cables (in Cavi) and conduits (in Tubi); cables are directed from end 1
        /// (num1/pos1) to end 2 (num2/pos2), and every upstream walk goes from num2 back to num1.
        /// </summary>
        public class Tratto
        {
            public int num;
            public int num1;
            public int pos1;
            public int num2;
            public int pos2;
            public csiColor color;
            public double di; //Sezione cavo
            public double L; //Lunghezza cavo
            public double dv; //Caduta di tensione
            /// <summary>
            /// 1-based circuit index written by calcCircuiti for each cable on a terminal's path; 0
            /// until then.
            /// </summary>
            public int circuito;
            /// <summary>
            /// Recomputed in calcCircuiti as the sum of Pmax of every terminal whose upstream path
            /// passes through this cable.
            /// </summary>
            public double Pd; //Potenza di progetto
            public double Ib; //Corrente di impiego
            public string linkName; //Riferimento alla grafica
            public string linkType; //Riferimento al block reference type
            public bool bCalc;

            public Tratto(int num, int num1, int pos1, int num2, int pos2, double L, double D)
            {
                this.num = num;
                this.num1 = num1;
                this.pos1 = pos1;
                this.num2 = num2;
                this.pos2 = pos2;
                this.L = L;
                this.di = D;
            }
            public string getLinkName()
            {
                var index = linkName.IndexOf('_');
                if (index >= 0)
                    return linkName.Substring(0, linkName.Length - (linkName.Length - index));
                else
                    return linkName;
            }
            /// <summary>
            /// Same formula as the static calcPerditeCavo, but reads section and length from the
            /// cable and stores the result in dv; a section missing from the getRcavo/getXcavo
            /// tables gives R = X = 0 and therefore dv = 0.
            /// </summary>
            public void calcPerdite(double k, double cosfi, double I)
            {
                // sin(acos(cosfi)) gives the sine of the same angle; e.g. cosfi 0.95 gives about
                // 0.312.
                var alfa = Math.Acos(cosfi);
                var sinealfa = Math.Sin(alfa);
                this.dv = k * ((getRcavo(di) / 1000 * cosfi) + (getXcavo(di) / 1000 * sinealfa)) * (L) * (I);
            }
        }
        /// <summary>
        /// Origine is matched against a device linkName by getCircuitoByOrigine, so a circuit is
        /// reachable only if some device carries exactly that name.
        /// </summary>
        public class Circuito
        {
            public string Origine;
            public string linkName;

            /// <summary>
            /// Filled by checkTerminali, which appends and does not clear it, so each Calculate run
            /// adds the terminals again.
            /// </summary>
            public List<Nodo> Terminali;

            /// <summary>
            /// Written twice per Calculate: checkTerminali stores the power accumulated along the
            /// last matched path, then calcCircuiti overwrites it with the plain sum of terminal
            /// Pmax.
            /// </summary>
            public double Pmax; //Potenza magagiore

            public double Ib; //Corrente di impiego

            public double dv; //Variazione di tensione
            public double Lmax; //Lunghezza massima

            public Circuito(string Origine, string linkName)
            {
                this.Origine = Origine;
                this.linkName = linkName;
                this.Terminali = new List<Nodo>();
            }
            /// <summary>
            /// Recomputes Pmax from scratch as the sum of terminal powers; an empty Terminali gives
            /// 0.
            /// </summary>
            public void calcPotenza()
            {
                Pmax = 0;
                foreach (Nodo terminale in Terminali)
                    Pmax += terminale.Pmax;
            }
        };



        /// <summary>
        /// Lookup by exact double equality, so only 1.5, 2.5, 4 and 6 match, and any other section
        /// returns 0.
        /// </summary>
        public static double getRcavo(double Smmq) //Resistività metallo minore di quella carta, salvo in m perchè prendo valori su internet con mm
        {
            if (Smmq == 1.5) return 14.9;
            if (Smmq == 2.5) return 8.01;
            if (Smmq == 4) return 5.57;
            if (Smmq == 6) return 3.71;
            return 0;
        }
        /// <summary>
        /// Same keys and exact matching as getRcavo; unlisted sections return 0.
        /// </summary>
        public static double getXcavo(double Smmq)
        {
            if (Smmq == 1.5) return 0.168;
            if (Smmq == 2.5) return 0.155;
            if (Smmq == 4) return 0.143;
            if (Smmq == 6) return 0.135;
            return 0;
        }
        


        public ImpEleNet()
        {
            init();
        }
        /// <summary>
        /// Replaces every list with a new empty one, so earlier content is dropped and new
        /// numbering restarts at 1.
        /// </summary>
        public void init()
        {
            Dispositivi = new List<Nodo>();
            Cavi = new List<Tratto>();
            Contenitori = new List<Nodo>();
            Tubi = new List<Tratto>();
            Circuiti = new List<Circuito>();
        }
        public Nodo findDispositivo(int num) //numero del dispositivo
        {
            return Dispositivi.Find(nodo => nodo.num == num);
        }
        /// <summary>
        /// Equals is called on each stored node's linkName, so every device must have a non-null
        /// linkName or the search throws.
        /// </summary>
        public Nodo findDispositivoByLinkName(string linkName)
        {
            return Dispositivi.Find(nodo => nodo.linkName.Equals(linkName));
        }
        public Nodo findContenitore(int num) //numero del contenitore
        {
            return Contenitori.Find(nodo => nodo.num == num);
        }
        public Nodo findContenitoreByLinkName(string linkName)
        {
            return Contenitori.Find(nodo => nodo.linkName.Equals(linkName));
        }
        public Tratto findCavo(int num)
        {
            return Cavi.Find(tratto => tratto.num == num);
        }
        /// <summary>
        /// Returns only the first cable leaving the device; findCaviOutFromDispositivo returns all
        /// of them.
        /// </summary>
        public Tratto findCavoByOrigine(int num)
        {
            return Cavi.Find(tratto => tratto.num1 == num);
        }
        /// <summary>
        /// Core step of the upstream walks: the cable arriving at terminal (num, pos); calling it
        /// again with that cable's num1/pos1 moves one cable further toward the source.
        /// </summary>
        public Tratto findCavoByRecapito(int num, int pos)
        {
            return Cavi.Find(tratto => tratto.num2 == num && tratto.pos2 == pos);
        }
        public Tratto findCavoByLinkName(string linkName)
        {
            return Cavi.Find(tratto => tratto.linkName.Equals(linkName));
        }
        public Tratto findTuboByLinkName(string linkName)
        {
            return Tubi.Find(tratto => tratto.linkName.Equals(linkName));
        }
        public List<Nodo> getDispositiviComando()
        {
            return Dispositivi.FindAll(nodo => nodo.isComando());
        }
        public List<Nodo> getCassetteComando()
        {
            return Contenitori.FindAll(nodo => nodo.tipo == tNodo.cassetta_comando);
        }
        public List<Nodo> getCassetteDerivazione()
        {
            return Contenitori.FindAll(nodo => nodo.tipo == tNodo.cassetta_derivazione);
        }
        public List<Nodo> getCassettePresa()
        {
            return Contenitori.FindAll(nodo => nodo.tipo == tNodo.cassetta_presa);
        }
        public List<Nodo> getQuadri()
        {
            return Contenitori.FindAll(nodo => nodo.tipo == tNodo.quadro);
        }
        public List<Nodo> getContatori()
        {
            return Contenitori.FindAll(nodo => nodo.tipo == tNodo.contatore);
        }
        /// <summary>
        /// Parameter order differs from the Circuito constructor, which takes Origine first; no
        /// duplicate check is done, unlike the node adders.
        /// </summary>
        public Circuito addCircuito(string linkName, string Origine)
        {
            Circuito circuito = new Circuito(Origine, linkName);
            Circuiti.Add(circuito);
            return circuito;
        }
        /// <summary>
        /// Adding an existing linkName returns the existing node unchanged, so the new tipo, Pmax
        /// and Imax are ignored in that case.
        /// </summary>
        public Nodo addNodoDispositivo(string linkName, string linkType, tNodo tipoNodo, double Pmax, double Imax)
        {
            Nodo nodo = this.findDispositivoByLinkName(linkName);
            if (nodo == null)
            {
                // Numbers are Count + 1, so they stay 1..n and unique as long as devices are only
                // added through this method.
                nodo = new Nodo(Dispositivi.Count + 1, tipoNodo, Pmax, Imax);
                nodo.linkName = linkName;
                nodo.linkType = linkType;
                Dispositivi.Add(nodo);
            }
            return nodo;
        }
        /// <summary>
        /// Containers get Pmax and Imax of 0, so they never add load.
        /// </summary>
        public Nodo addNodoContenitore(string linkName, string linkType, tNodo tipoNodo)
        {
            Nodo nodo = this.findContenitoreByLinkName(linkName);
            if (nodo == null)
            {
                nodo = new Nodo(Contenitori.Count + 1, tipoNodo, 0, 0);
                nodo.linkName = linkName;
                nodo.linkType = linkType;
                Contenitori.Add(nodo);
            }
            return nodo;
        }
        public Nodo addInterruttore(string linkName, string linkType)
        {
            return addNodoDispositivo(linkName, linkType, tNodo.interruttore, 0, 0);
        }
        public Nodo addDeviatore(string linkName, string linkType)
        {
            return addNodoDispositivo(linkName, linkType, tNodo.deviatore, 0, 0);
        }
        public Nodo addInvertitore(string linkName, string linkType)
        {
            return addNodoDispositivo(linkName, linkType, tNodo.invertitore, 0, 0);
        }
        public Nodo addMagnetotermico(string linkName, string linkType)
        {
            return addNodoDispositivo(linkName, linkType, tNodo.magnetotermico, 0, 0);
        }
        public Nodo addPresa(string linkName, string linkType, double Pmax, double Imax)
        {
            return addNodoDispositivo(linkName, linkType, tNodo.presa, Pmax, Imax);
        }
        /// <summary>
        /// Imax is fixed at 10 here and at 16 in addPresa16, whatever the caller's device is.
        /// </summary>
        public Nodo addPresa10(string linkName, string linkType, double Pmax)
        {
            return addNodoDispositivo(linkName, linkType, tNodo.presa10, Pmax, 10);
        }
        public Nodo addPresa16(string linkName, string linkType, double Pmax)
        {
            return addNodoDispositivo(linkName, linkType, tNodo.presa16, Pmax, 16);
        }
        public Nodo addLampada(string linkName, string linkType, double Pmax)
        {
            return addNodoDispositivo(linkName, linkType, tNodo.lampada, Pmax, 0);
        }
        public Nodo addCassettaDerivazione(string linkName, string linkType)
        {
            return addNodoContenitore(linkName, linkType, tNodo.cassetta_derivazione);
        }
        public Nodo addCassettaComando(string linkName, string linkType)
        {
            return addNodoContenitore(linkName, linkType, tNodo.cassetta_comando);
        }
        public Nodo addCassettaPrese(string linkName, string linkType)
        {
            return addNodoContenitore(linkName, linkType, tNodo.cassetta_presa);
        }
        public Nodo addQuadro(string linkName, string linkType)
        {
            return addNodoContenitore(linkName, linkType, tNodo.quadro);
        }
        public Nodo addContatore(string linkName, string linkType)
        {
            return addNodoContenitore(linkName, linkType, tNodo.contatore);
        }
        /// <summary>
        /// punto_luce is placed among containers, not devices, so it is never seen as a terminal or
        /// on a cable path.
        /// </summary>
        public Nodo addPuntoLuce(string linkName, string linkType)
        {
            return addNodoContenitore(linkName, linkType, tNodo.punto_luce);
        }
        public Nodo addMorsetto(string linkName, string linkType)
        {
            return addNodoDispositivo(linkName, linkType, tNodo.morsetto, 0, 0);
        }


        /// <summary>
        /// Deduplicates by linkName only; a second cable with the same name but different ends
        /// returns the first one unchanged.
        /// </summary>
        public Tratto addCavo(int num1, int pos1, int num2, int pos2, double L, double Area, string linkName)
        {
            var tratto = findCavoByLinkName(linkName);
            if (tratto != null)
                return tratto;
            int num = Cavi.Count + 1;
            tratto = new Tratto(num, num1, pos1, num2, pos2, L, Area);
            tratto.linkName = linkName;
            Cavi.Add(tratto);
            return tratto;
        }
        /// <summary>
        /// Conduits store pos 0 on both ends and take the diameter in the di field.
        /// </summary>
        public Tratto addTubo(int num1, int num2, double L, double D, string linkName)
        {
            var tratto = findTuboByLinkName(linkName);
            if (tratto != null)
                return tratto;
            int num = Tubi.Count + 1;
            tratto = new Tratto(num, num1, 0, num2, 0, L, D);
            tratto.linkName = linkName;
            Tubi.Add(tratto);
            return tratto;
        }

        /// <summary>
        /// An empty result is what marks a device as terminal in checkTerminali.
        /// </summary>
        Tratto[] findCaviOutFromDispositivo(int num)
        {
            List<Tratto> caviList = new List<Tratto>();
            for (int i = 1; i <= Cavi.Count; i++)
                if (Cavi[i - 1].num1 == num)
                    caviList.Add(Cavi[i - 1]);
            return caviList.ToArray();
        }

        /// <summary>
        /// Several cables may end on the same contact; callers use only the first entry.
        /// </summary>
        List<Contatto> findPreviousContatti(Contatto contatto)
        {
            List<Contatto> contattiList = new List<Contatto>();
            for (int i = 1; i <= Cavi.Count; i++)
            {
                if (Cavi[i - 1].num2 == contatto.num && Cavi[i - 1].pos2 == contatto.pos)
                {
                    contattiList.Add(new Contatto(Cavi[i - 1].num1, Cavi[i - 1].pos1));
                }
            }
            return contattiList;
        }
        /// <summary>
        /// Returns the 1-based index of the first circuit whose Origine equals the device's
        /// linkName, or 0 when the device or a matching circuit is missing.
        /// </summary>
        int getCircuitoByOrigine(int num)
        {
            var nodo = findDispositivo(num);
            if (nodo != null)
            {
                for (int i = 1; i <= Circuiti.Count; i++)
                    if (Circuiti[i - 1].Origine.Equals(nodo.linkName))
                        return i;
            }
            return 0;
        }
        /// <summary>
        /// Returns the numbers of terminals that cannot be traced to a circuit origin; a non-empty
        /// list stops Calculate before calcCircuiti runs.
        /// </summary>
        List<int> checkTerminali() //verifica che i dispositivi terminali siano effettivamente connessi ad una origine di un circuito
        {
            var nuovi = new List<int>();
            foreach (var nodo in Dispositivi)
            {
                nodo.circuito = 0;
                // A device is terminal when no cable starts from it, so devices with no cables at
                // all also count as terminals.
                nodo.bTerminale = findCaviOutFromDispositivo(nodo.num).Length == 0;
            }
            List<Nodo> Terminali = Dispositivi.FindAll(nodo => nodo.bTerminale);
            foreach(var terminale in Terminali)
            {
                var Pmax=terminale.Pmax;
                // The walk starts from terminal position 0 and, at each step, follows only the
                // first incoming cable.
                var contatti=findPreviousContatti(new Contatto(terminale.num,0));
                int j = 0;
                // Each step moves to the device at the far end of the first incoming cable; the
                // walk ends when that device is a circuit origin or when nothing arrives.
                while (contatti.Count>0){
                    var contatto = contatti[0];
                    var nodo=findDispositivo(contatto.num);
                    // Power accumulates the terminal's Pmax plus every device met upstream,
                    // including the origin itself.
                    Pmax += nodo.Pmax;
                    var circuito = getCircuitoByOrigine(contatto.num);
                    // On reaching an origin the circuit's Pmax is set, not summed, so with several
                    // terminals only the last one's path total remains until calcCircuiti.
                    if (circuito > 0)
                    {
                        terminale.circuito = circuito;
                        Circuiti[circuito-1].Terminali.Add(terminale);
                        Circuiti[circuito-1].Pmax = Pmax;
                        break;
                    }
                    // Continues from the upstream device at the same position where the previous
                    // cable started.
                    contatti = findPreviousContatti(new Contatto(nodo.num,contatto.pos));
                    j++;
                    // Caps the walk at 101 steps; the terminal keeps circuito 0, so the check
                    // below adds it to the list a second time.
                    if (j > 100)
                    {
                        Log.add("Il terminale: " + terminale.linkName + "(" + terminale.linkType+")" + " porta ad un riferimento circolare ");
                        nuovi.Add(terminale.num);
                        break;
                    }
                }
                // Also catches terminals with no incoming cable, where the loop never ran.
                if (terminale.circuito==0)
                {
                    Log.add("Il terminale: " + terminale.linkName + "(" + terminale.linkType + ")" + " non appartiene ad un circuito");
                    nuovi.Add(terminale.num);
                }
            }
            return nuovi;
        }
        /// <summary>
        /// Multiplier for the voltage-drop formula: 2 for tipo 0, 1.73 for tipo 1.
        /// </summary>
        double getk()
        {
            if (tipo == 0)
                return 2;
            if (tipo == 1)
                return 1.73;
            throw new Exception("tipo non valido");
        }
        /// <summary>
        /// Divisor factor for current: 1 for tipo 0, 1.73 for tipo 1, so a three-phase line carries
        /// less current for the same power.
        /// </summary>
        double getkca()
        {
            if (tipo == 0)
                return 1;
            if (tipo == 1)
                return 1.73;
            throw new Exception("tipo non valido");
        }

        
        
        /// <summary>
        /// dv = k · (R/1000·cosfi + X/1000·sinφ) · L · I; e.g. section 2.5, k 2, cosfi 0.95, L 10,
        /// I 5 gives about 2·0.00766·10·5 ≈ 0.77.
        /// </summary>
        public static double calcPerditeCavo(double k, double cosfi, double I, double sezione, double L)
        {
            var alfa = Math.Acos(cosfi);
            var sinealfa=Math.Sin(alfa);
            var dv=k * ((getRcavo(sezione) / 1000 * cosfi) + (getXcavo(sezione) / 1000 * sinealfa)) * (L) * (I);
            return dv;
        }
        /// <summary>
        /// Per circuit: gives each cable the summed power downstream of it, then walks each
        /// terminal's path to compute current and voltage drop, and keeps the worst path.
        /// </summary>
        public void calcCircuiti(){
            Log.add("CALCOLO CIRCUITI");
            for (int i = 1; i <= Circuiti.Count; i++)
            {
                Log.add("Circuito: "+Circuiti[i-1].linkName +" a partire da: "+Circuiti[i-1].Origine + " Numero di terminali: "+Circuiti[i-1].Terminali.Count.ToString());
                double Pmax = 0;
                double dvmax = 0;
                double LLmax = 0;
                double Imax = 0;
                var circuito = Circuiti[i - 1];
                var Terminali = circuito.Terminali;
                double Pd=0;
                // All shared cables must be zeroed before any accumulation; zeroing per terminal
                // would wipe what earlier terminals had added.
                foreach (var t in Terminali)
                    for (var c = this.findCavoByRecapito(t.num, t.pos); c != null; c = this.findCavoByRecapito(c.num1, c.pos1)) c.Pd = 0;
                // A shared cable collects every terminal behind it; e.g. terminals of 100 and 60
                // on one trunk give the trunk Pd 160 and the branches 100 and 60.
                foreach (var t in Terminali)
                    for (var c = this.findCavoByRecapito(t.num, t.pos); c != null; c = this.findCavoByRecapito(c.num1, c.pos1)) c.Pd += t.Pmax;
                foreach (var terminale in Terminali)
                {
                    // Running sum of terminal powers; after the loop it equals the circuit's
                    // total, which becomes Circuito.Pmax.
                    Pd = Pd + terminale.Pmax;
                    Log.add("-terminale: "+terminale.linkName+" Pmax: "+ExtConvert.ToString(terminale.Pmax));
                    double L = 0;
                    double dv = 0;
                    //Calcolo i cavi progressivamente
                    if (terminale.circuito > 0)
                    {
                        // This walk starts at terminale.pos, while checkTerminali started at
                        // position 0.
                        var cavo = this.findCavoByRecapito(terminale.num, terminale.pos);
                        while (cavo != null)
                        {
                            // Ib = Pd / (kca · Vn · cosfi); e.g. tipo 0, Pd 2000 gives 2000 / (1 ·
                            // 220 · 0.95) ≈ 9.57.
                            cavo.Ib = cavo.Pd / (getkca() * Vn * cosfi);
                            if (cavo.Ib > Imax)
                                Imax = cavo.Ib;
                            // A cable shared by several terminals is recomputed on each pass with
                            // identical inputs, so its values do not change.
                            cavo.calcPerdite(getk(), cosfi, cavo.Ib);
                            L = L + cavo.L;
                            dv += cavo.dv;
                            cavo.circuito = i;
                            // If either end is not a device, the exception is swallowed; a missing
                            // num1 also skips tagging num2.
                            try
                            {
                                findDispositivo(cavo.num1).circuito = i;
                                findDispositivo(cavo.num2).circuito = i;
                            }
                            catch
                            {

                            }
                            Log.add("-cavo: " + cavo.linkName + " L="+cavo.L.ToString()+" d="+cavo.di.ToString()+" Pd=" + ExtConvert.ToString(cavo.Pd) + " Ib=" + ExtConvert.ToString(cavo.Ib) + " dv="+ExtConvert.ToString(cavo.dv));
                            cavo = this.findCavoByRecapito(cavo.num1, cavo.pos1);
                        }
                    }
                    // Pmax only takes the final sum after the last terminal, so per-terminal
                    // assignment has no intermediate effect.
                    Pmax = Pd;
                    // Lmax is the length of the path with the largest drop, not the longest path.
                    if (dv > dvmax)
                    {
                        LLmax = L;
                        dvmax = dv;
                    }
                }
                // Circuit results: total terminal power, highest cable current, worst path drop
                // and its length.
                Circuiti[i - 1].Pmax = Pmax;
                Circuiti[i - 1].Ib = Imax;
                Circuiti[i - 1].dv = dvmax;
                Circuiti[i - 1].Lmax = LLmax;
            }
        }
        private void check()
        {
        }

        /// <summary>
        /// Logs the input, checks that circuit origins exist (logging only), traces terminals, and
        /// calculates circuits only when every terminal was traced.
        /// </summary>
        public void Calculate()
        {
            Log.add("->Calculate()");
            check();

            Log.add("############################## DATI DI INPUT");
            Log.add("Numero di circuiti: " + Circuiti.Count.ToString());
            Log.add("Numero di contenitori: " + Contenitori.Count.ToString());
            Log.add("Numero di tratti di tubo: " + Tubi.Count.ToString());
            List<Nodo> lista = getCassetteComando();
            Log.add("Numero di cassette comando: "+lista.Count.ToString());
            lista = getCassetteDerivazione();
            Log.add("Numero di cassette derivazione: " + lista.Count.ToString());
            lista = getCassettePresa();
            Log.add("Numero di cassette presa: " + lista.Count.ToString());
            Log.add("############ LISTA DISPOSITIVI");
            foreach (Nodo dispositivo in Dispositivi)
                Log.add("#"+dispositivo.num.ToString() + " " + dispositivo.linkName + "(" + dispositivo.linkType + ")");
            Log.add("############ LISTA CAVI");
            // Both cable ends must be existing devices, since linkType is read from each lookup
            // result.
            foreach (Tratto cavo in Cavi)
                Log.add("#" + cavo.num.ToString() + " " + cavo.linkName + " #" + cavo.num1.ToString() + "(" + findDispositivo(cavo.num1).linkType + ");" + cavo.pos1.ToString()+ "->#" + cavo.num2.ToString() + "(" + findDispositivo(cavo.num2).linkType + ");" + cavo.pos2.ToString());

            // A missing origin is only logged; the terminals of that circuit then fail in
            // checkTerminali.
            for (int i = 1; i <= Circuiti.Count; i++)
            {
                var circuito = Circuiti[i - 1];
                Log.add("Circuito: " + circuito.linkName);
                var nodo = findDispositivoByLinkName(circuito.Origine);
                if (nodo == null)
                    Log.add("L'origine del circuito non è presente");
            }
            // checkTerminali must run before calcCircuiti because it fills each Circuito.Terminali
            // and the devices' circuito fields that calcCircuiti reads.
            List<int> nuovi = checkTerminali(); //controlla che i terminali dei drcuiti siano realmente connessi
            if (nuovi.Count > 0)
                Log.add("Alcuni dispositivi terminali non sono corretti");
            else
                calcCircuiti();
            Log.add("<-Calculate()");
        }
    }
}
