/*
 * Models an electrical installation as numbered devices and containers joined by cables and
 * conduits, then groups terminal devices into circuits and computes each circuit's load, current
 * and voltage drop. The add methods key every entry by linkName, return an existing entry when the
 * name is already present, and number new entries from 1 in insertion order. Calculate logs the
 * input, then checkTerminali walks each terminal back through the cables to the device named as a
 * circuit's Origine. Only if every terminal resolves does calcCircuiti assign cable loads,
 * currents and drops. Vn, cosfi and tipo are shared by every calculation.
 */
using System;
using System.Collections.Generic;

namespace selviRen
{
	public class ImpEleNet
	{
		public enum tNodo
		{
			interruttore,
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
		}

		/// <summary>
		/// A connection point: num is a device number and pos a contact position on it, matching
		/// the num/pos pairs at either end of a cable.
		/// </summary>
		public struct Contatto
		{
			public int num;
			public int pos;

			public Contatto(int num,int pos)
			{
				this.num = num;
				this.pos = pos;
			}
		}

		/// <summary>
		/// A device or container. num is its 1-based position in its list as assigned by
		/// addNodoDispositivo or addNodoContenitore, and every lookup by number relies on it.
		/// </summary>
		public class Nodo
		{
			public int num;
			public int pos;
			public tNodo tipo;
			public double Pmax;
			public double Imax;
			public double Vmin;
			public string linkName;
			public string linkType;
			public bool bCalc;
			/// <summary>
			/// Set by checkTerminali: true when no cable starts at this device.
			/// </summary>
			public bool bTerminale;
			/// <summary>
			/// 1-based index into Circuiti; 0 means the node is not assigned to any circuit.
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
			/// Returns the text before the first underscore, or the whole name when there is none.
			/// For "L1_3" the index is 2, so Substring(0, 4-(4-2)) gives "L1". Throws if linkName
			/// is null.
			/// </summary>
			public string getLinkName()
			{
				int i = linkName.IndexOf('_');
				if (i >= 0)
				{
					return linkName.Substring(0, linkName.Length - (linkName.Length - i));
				}
				else return linkName;
			}

			/// <summary>
			/// True only for interruttore, deviatore and invertitore.
			/// </summary>
			public bool isComando()
			{
                return tipo==tNodo.interruttore || tipo==tNodo.deviatore || tipo==tNodo.invertitore;
            }
		}

		/// <summary>
		/// A cable or conduit from contact (num1,pos1) to (num2,pos2). The circuit walks go from
		/// num2/pos2 back to num1/pos1, so the second end is the side nearer the terminal. For
		/// cables, di holds the section that getRcavo and getXcavo look up.
		/// </summary>
		public class Tratto
		{
			public int num;
			public int num1;
			public int pos1;
			public int num2;
			public int pos2;
			public selneNor.core.zenlelixColor color;
			public double di;
			public double L;
			public double dv;
			public int circuito;
			/// <summary>
			/// Pd is the sum of Pmax over all terminals fed through this cable in its circuit, set
			/// by calcCircuiti. Ib is derived from it.
			/// </summary>
			public double Pd;
			public double Ib;
			public string linkName;
			public string linkType;
			public bool bCalc;

			public Tratto(int num,int num1,int pos1,int num2,int pos2,double L, double D)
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
				int i = linkName.IndexOf('_');
				if (i >= 0)
				{
					return linkName.Substring(0, linkName.Length - (linkName.Length - i));
				}
				else return linkName;
			}

			/// <summary>
			/// Computes k·(R·cosφ + X·sinφ)·L·I, with the per-km table values divided by 1000.
			/// Example: k=2, 1.5 mm², cosφ 0.95 (sinφ≈0.312), L=10, I=0.766 gives
			/// 2·(0.0149·0.95+0.000168·0.312)·10·0.766 ≈ 0.218. A section not in the tables gives
			/// R=X=0 and dv=0.
			/// </summary>
			public void calcPerdite(double k, double cosfi, double I)
			{
				double fi = Math.Acos(cosfi);
				double senfi = Math.Sin(fi);
				this.dv=k*((getRcavo(this.di)/1000.0)*cosfi+(getXcavo(this.di)/1000.0)*senfi)*this.L*I;
			}
		}

		/// <summary>
		/// A circuit identified by the linkName of its origin device. checkTerminali fills
		/// Terminali; calcCircuiti sets Pmax, Ib, dv and Lmax.
		/// </summary>
		public class Circuito
		{
			public string Origine;
			public string linkName;
			public List<Nodo> Terminali;
			public double Pmax;
			public double Ib;
			public double dv;
			public double Lmax;

			public Circuito(string Origine, string linkName)
			{
				this.Origine = Origine;
				this.linkName = linkName;
				Terminali = new List<Nodo>();
			}
			/// <summary>
			/// Overwrites Pmax with the sum over the terminals; an empty list gives 0.
			/// </summary>
			public void calcPotenza()
			{
				this.Pmax = 0.0;
				foreach (Nodo term in Terminali) this.Pmax += term.Pmax;
			}
		}

		public List<Nodo> Dispositivi;
		public List<Tratto> Cavi;
		public List<Nodo> Contenitori;
		public List<Tratto> Tubi;
		public List<Circuito> Circuiti;

		/// <summary>
		/// The lookup uses exact equality on the section, so only 1.5, 2.5, 4 and 6 return a
		/// resistance. Any other value, including 1.50000001, returns 0.
		/// </summary>
		public static double getRcavo(double Smmq) { //ohm/km
			if (Smmq == 1.5) return 14.9;
			else if (Smmq == 2.5) return 8.01;
			else if (Smmq == 4) return 5.57;
			else if (Smmq == 6) return 3.71;
			else return 0;
		}

		/// <summary>
		/// Reactance table with the same keys and the same zero fallback as getRcavo.
		/// </summary>
		public static double getXcavo(double Smmq)
		{
			if (Smmq == 1.5) return 0.168;
			else if (Smmq == 2.5) return 0.155;
			else if (Smmq == 4) return 0.143;
			else if (Smmq == 6) return 0.135;
			else return 0;
		}


		/// <summary>
		/// Nominal voltage and power factor used by calcCircuiti for every cable current.
		/// </summary>
		public double Vn = 220.0;
		public double cosfi = 0.95;
		public int tipo = 0;  // 0 -> monofase, 1 -> trifase

        public ImpEleNet()
		{
			init();
        }
		
		/// <summary>
		/// Replaces all five lists with new empty ones, discarding the whole model. The constructor
		/// calls it, so the lists exist from construction on.
		/// </summary>
		public void init()
		{
			this.Dispositivi = new List<Nodo>();
			this.Cavi=new List<Tratto>();
			this.Contenitori=new List<Nodo>();
			this.Tubi=new List<Tratto>();
			this.Circuiti=new List<Circuito>();
		}

		/// <summary>
		/// Lookup by the 1-based number; returns null when absent.
		/// </summary>
		public Nodo findDispositivo(int num)
		{
			return Dispositivi.Find(delegate(Nodo nodo){return (nodo.num==num);});
		}

		public Nodo findDispositivoByLinkName(string linkName)
		{
			return Dispositivi.Find(delegate (Nodo nodo) { return nodo.linkName.Equals(linkName); });
		}

		public Nodo findContenitore(int num)
		{
			return Contenitori.Find(delegate(Nodo nodo){return (nodo.num==num);});
		}

		public Nodo findContenitoreByLinkName(string linkName)
		{
			return Contenitori.Find(delegate (Nodo nodo) { return (nodo.linkName.Equals(linkName)); });
		}

		public Tratto findCavo(int num)
		{
			return Cavi.Find(delegate(Tratto tratto){return (tratto.num==num);});
		}

		/// <summary>
		/// First cable whose start device is num, whatever its start position.
		/// </summary>
		public Tratto findCavoByOrigine(int num)
		{
			return Cavi.Find(delegate (Tratto tratto) { return (tratto.num1 == num); });
		}

		/// <summary>
		/// First cable ending exactly at the given contact. calcCircuiti calls this repeatedly to
		/// walk from a terminal towards the origin, so only the first such cable is ever followed.
		/// </summary>
		public Tratto findCavoByRecapito(int num,int pos)
		{
			return Cavi.Find(delegate (Tratto tratto) { return ((tratto.num2 == num) && (tratto.pos2==pos)); });
		}

		public Tratto findCavoByLinkName(string linkName)
		{
			return Cavi.Find(delegate (Tratto tratto) { return tratto.linkName.Equals(linkName); });
		}

		public Tratto findTuboByLinkName(string linkName)
		{
			return Tubi.Find(delegate (Tratto tratto) { return tratto.linkName.Equals(linkName); });
		}

		/// <summary>
		/// Returns only interruttore devices, a narrower set than the one Nodo.isComando accepts.
		/// </summary>
		public List<Nodo> getDispositiviComando()
		{
			return Dispositivi.FindAll(delegate(Nodo nodo) { return nodo.tipo==tNodo.interruttore; });
		}

		public List<Nodo> getCassetteComando()
		{
			return Contenitori.FindAll(delegate(Nodo nodo) { return nodo.tipo==tNodo.cassetta_comando; });
		}

		public List<Nodo> getCassetteDerivazione()
		{
			return Contenitori.FindAll(delegate(Nodo nodo) { return nodo.tipo==tNodo.cassetta_derivazione; });
		}

		public List<Nodo> getCassettePresa()
		{
			return Contenitori.FindAll(delegate (Nodo nodo) { return nodo.tipo == tNodo.cassetta_presa; });
		}

		public List<Nodo> getQuadri()
		{
			return Contenitori.FindAll(delegate(Nodo nodo) { return nodo.tipo==tNodo.quadro; });
		}

        public List<Nodo> getContatori()
        {
            return Contenitori.FindAll(delegate (Nodo nodo) { return nodo.tipo == tNodo.contatore; });
        }

        public Circuito addCircuito(string linkName,string Origine)
		{
			Circuito circ = new Circuito(Origine, linkName);
			Circuiti.Add(circ);
			return circ;
		}


		/// <summary>
		/// Keyed by linkName: an existing device with that name is returned unchanged, so a later
		/// call with another type, Pmax or Imax has no effect.
		/// </summary>
		public Nodo addNodoDispositivo(string linkName,string linkType,tNodo tipoNodo, double Pmax, double Imax)
		{
			Nodo nodo = findDispositivoByLinkName(linkName);
			if (nodo == null)
			{
				// Numbers are Count+1, giving 1, 2, 3… as long as nothing is removed from the
				// list.
				nodo = new Nodo(Dispositivi.Count + 1, tipoNodo, Pmax, Imax);
				nodo.linkName = linkName;
				nodo.linkType = linkType;
				Dispositivi.Add(nodo);
			}
			return nodo;
		}

		/// <summary>
		/// Same reuse-by-name rule as addNodoDispositivo. Containers carry no power or current and
		/// are numbered separately from devices, so a device and a container can share a number.
		/// </summary>
		public Nodo addNodoContenitore(string linkName, string linkType, tNodo tipoNodo)
		{
			Nodo nodo = findContenitoreByLinkName(linkName);
			if (nodo == null)
			{
				nodo = new Nodo(Contenitori.Count + 1, tipoNodo,0,0);
				nodo.linkName = linkName;
				nodo.linkType = linkType;
				Contenitori.Add(nodo);
			}
			return nodo;
		}

		public Nodo addInterruttore(string linkName,string linkType)
		{
			return addNodoDispositivo(linkName,linkType,tNodo.interruttore, 0, 0);
		}
		
		public Nodo addDeviatore(string linkName, string linkType)
		{
			return addNodoDispositivo(linkName, linkType, tNodo.deviatore, 0, 0);
		}
		
		public Nodo addInvertitore(string linkName, string linkType)
		{
			return addNodoDispositivo(linkName, linkType, tNodo.invertitore, 0, 0);
		}

		public Nodo addMagnetotermico(string linkName,string linkType)
		{
			return addNodoDispositivo(linkName, linkType, tNodo.magnetotermico, 0, 0);
		}

		public Nodo addPresa(string linkName,string linkType,double Pmax, double Imax)
		{
			return addNodoDispositivo(linkName,linkType,tNodo.presa, Pmax, Imax);
		}

		/// <summary>
		/// Fixes Imax at 10 for this socket type; addPresa16 does the same with 16.
		/// </summary>
		public Nodo addPresa10(string linkName, string linkType,double Pmax)
		{
			return addNodoDispositivo(linkName, linkType, tNodo.presa10, Pmax, 10);
		}

		public Nodo addPresa16(string linkName, string linkType, double Pmax)
		{
			return addNodoDispositivo(linkName, linkType, tNodo.presa16, Pmax,16);
		}

		public Nodo addLampada(string linkName, string linkType,double Pmax)
		{
			return addNodoDispositivo(linkName, linkType, tNodo.lampada,Pmax,0);
		}

		public Nodo addCassettaDerivazione(string linkName, string linkType)
		{
			return addNodoContenitore(linkName,linkType, tNodo.cassetta_derivazione);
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
        /// Registered as a container, so checkTerminali never treats it as a circuit terminal.
        /// </summary>
        public Nodo addPuntoLuce(string linkName, string linkType)
		{
			return addNodoContenitore(linkName, linkType, tNodo.punto_luce);
		}

		/// <summary>
		/// Registered as a device, so a terminal block with no outgoing cable counts as a terminal
		/// in checkTerminali.
		/// </summary>
		public Nodo addMorsetto(string linkName, string linkType)
		{
			return addNodoDispositivo(linkName, linkType, tNodo.morsetto,0,0);
		}

		/// <summary>
		/// Returns the existing cable unchanged when linkName is already present; otherwise the new
		/// cable is numbered Count+1. num1 and num2 are device numbers, which Calculate and
		/// calcCircuiti resolve with findDispositivo.
		/// </summary>
		public Tratto addCavo(int num1,int pos1,int num2,int pos2,double L,double Area,string linkName)
		{
			Tratto cavo = findCavoByLinkName(linkName);
			if (cavo != null) return cavo;
			int num = Cavi.Count + 1;
			cavo = new Tratto(num, num1, pos1, num2, pos2, L, Area);
			cavo.linkName = linkName;
			Cavi.Add(cavo);
			return cavo;
		}

		/// <summary>
		/// Conduits join container numbers and have no contact positions, so both positions are 0.
		/// </summary>
		public Tratto addTubo(int num1, int num2, double L, double D, string linkName)
		{
			Tratto tubo = findTuboByLinkName(linkName);
			if (tubo != null) return tubo;
			int num = Tubi.Count + 1;
			tubo = new Tratto(num, num1, 0, num2, 0, L, D);
			tubo.linkName = linkName;
			Tubi.Add(tubo);
			return tubo;
		}

		/// <summary>
		/// All cables starting at device num, whatever the position. An empty result marks the
		/// device as terminal.
		/// </summary>
		Tratto[] findCaviOutFromDispositivo(int num)
		{
			List<Tratto> cavi = new List<Tratto>();
			for (int i = 1; i <= Cavi.Count; i += 1)
				if (Cavi[i - 1].num1 == num) cavi.Add((Tratto)Cavi[i - 1]);
			return cavi.ToArray();
		}

		/// <summary>
		/// Returns the start contact (num1,pos1) of every cable that ends exactly at (num,pos).
		/// </summary>
		List<Contatto> findPreviousContatti(Contatto contatto)
		{
			List<Contatto> trovati = new List<Contatto>();
			for (int i = 1; i <= Cavi.Count; i += 1)
				if ((Cavi[i - 1].num2 == contatto.num) && (Cavi[i - 1].pos2 == contatto.pos))
					trovati.Add(new Contatto(Cavi[i - 1].num1, Cavi[i - 1].pos1));
			return trovati;
		}

		/// <summary>
		/// Returns the 1-based index of the first circuit whose Origine equals the device's
		/// linkName. Returns 0 when the device or such a circuit is missing.
		/// </summary>
		int getCircuitoByOrigine(int num)
		{
			Nodo dispositivo = findDispositivo(num);
			if (dispositivo != null)
			{
				for (int i = 1; i <= Circuiti.Count; i++)
					if (((Circuito)Circuiti[i - 1]).Origine.Equals(dispositivo.linkName)) return i;
			}
			return 0;
		}

		/// <summary>
		/// Marks the terminals, then follows each one's upstream cables until it reaches a device
		/// that is a circuit origin, and adds the terminal to that circuit. Returns the numbers of
		/// the terminals that could not be placed.
		/// </summary>
		List<int> checkTerminali()
		{
			List<int> erroriTerminali = new List<int>();
			foreach (Nodo dispositivo in Dispositivi)
			{
				// Reset so that terminals from an earlier run do not keep their old circuit.
				dispositivo.circuito = 0;
				dispositivo.bTerminale = (findCaviOutFromDispositivo(dispositivo.num).Length == 0);
			}
			List<Nodo> terminali = Dispositivi.FindAll(delegate(Nodo nodo) { return nodo.bTerminale; });

			foreach (Nodo terminale in terminali)
			{
				double Pmax = terminale.Pmax;
				// The walk starts at contact position 0 of the terminal, so a terminal's incoming
				// cable must end on pos 0 to be found.
				List<Contatto> trovati = findPreviousContatti(new Contatto(terminale.num,0));
				int cont = 0;
				while (trovati.Count > 0)
				{
					// Only the first predecessor is followed; any other branches in trovati are
					// ignored.
					Contatto contatto = trovati[0];
					Nodo precedente = findDispositivo(contatto.num);
					// Pmax accumulates the Pmax of each device passed. When an origin is reached,
					// this running sum overwrites the circuit's Pmax, so the last terminal
					// assigned decides the stored value until calcCircuiti recomputes it.
					Pmax += precedente.Pmax;
					int z = getCircuitoByOrigine(contatto.num);
					if (z > 0)
					{
						terminale.circuito = z;
						((Circuito)Circuiti[z - 1]).Terminali.Add(terminale);
						((Circuito)Circuiti[z - 1]).Pmax = Pmax;
						break;
					}
					else
					{
						// The next search looks for cables ending at the position on which the
						// current cable started, so a device's incoming and outgoing cables must
						// share a pos value.
						trovati = findPreviousContatti(new Contatto(precedente.num,contatto.pos));
					}
					cont++;
					// Stops after 101 steps and reports the terminal. For example, cables A→B and
					// B→A with no origin between them would otherwise cycle forever.
					if (cont > 100)
					{
						selneNor.core.Log.add("Il terminale: " + terminale.linkName + "(" + terminale.linkType + ") porta ad un riferimento circolare ");
						erroriTerminali.Add(terminale.num);
						break ;
					}
				}
				// This also catches terminals with no incoming cable at pos 0, and chains that end
				// before reaching an origin.
				if (terminale.circuito == 0)
				{
					selneNor.core.Log.add("Il terminale: " + terminale.linkName + "(" + terminale.linkType + ") non appartiene ad un circuito");
					erroriTerminali.Add(terminale.num);
				}
			}
			return erroriTerminali;
		}

		/// <summary>
		/// Conductor factor for the voltage drop: 2 for tipo 0 and 1.73 for tipo 1. Any other tipo
		/// throws.
		/// </summary>
		double getk()
		{
			if (tipo == 0) return 2;
			else if (tipo == 1) return 1.73;
			else throw new Exception("tipo non valido");
		}

		/// <summary>
		/// Factor in Ib = P/(k·Vn·cosφ): 1 for tipo 0 and 1.73 for tipo 1. Any other tipo throws.
		/// </summary>
		double getkca()
		{
			if (tipo == 0) return 1;
			else if (tipo == 1) return 1.73;
			else throw new Exception("tipo non valido");
		}

		// k=2 monofase
		// k=1.73 trifase
		public static double calcPerditeCavo(double k,double cosfi,double I,double sezione,double L)
		{
			// Same formula as Tratto.calcPerdite, but the drop is returned instead of stored. An
			// unlisted section gives 0.
			double fi = Math.Acos(cosfi);
			double senfi = Math.Sin(fi);
			double dv=k*((getRcavo(sezione)/1000.0)*cosfi+(getXcavo(sezione)/1000.0)*senfi)*L*I;
			return dv;
		}
		/// <summary>
		/// For each circuit, first zeroes Pd on every cable upstream of any terminal. Then it adds
		/// each terminal's Pmax along its path, so a cable carries the sum of all the loads it
		/// feeds. Finally it walks each terminal again, computing Ib and dv per cable, and keeps
		/// the worst terminal's total drop.
		/// </summary>
		public void calcCircuiti()
		{
			selneNor.core.Log.add("CALCOLO CIRCUITI");
			for (int i = 1; i <= Circuiti.Count; i += 1)
			{
				selneNor.core.Log.add("Circuito: "+Circuiti[i-1].linkName+" a partire da: "+Circuiti[i-1].Origine+" Numero di terminali: "+Circuiti[i-1].Terminali.Count);
				//calcola Pd per ogni cavo , e calcola dv;
				double Ptot = 0;
				double dvcirc=0;
				double Lmax=0;
				double Ibmax = 0;
				List<Nodo> terminali = Circuiti[i-1].Terminali;
				double P1 = 0;
				// The reset pass must finish before the summing pass; otherwise cables shared by
				// two terminals would keep loads from an earlier run.
				foreach (Nodo t in terminali)
					for (Tratto c = findCavoByRecapito(t.num, t.pos); c != null; c = findCavoByRecapito(c.num1, c.pos1)) c.Pd = 0;
				// Example: lamps of 100 and 60 both fed through cable C give C.Pd = 160, while
				// each lamp's own last cable gets only that lamp's Pmax.
				foreach (Nodo t in terminali)
					for (Tratto c = findCavoByRecapito(t.num, t.pos); c != null; c = findCavoByRecapito(c.num1, c.pos1)) c.Pd += t.Pmax;
				foreach (Nodo terminale in terminali)
				{
					P1 += terminale.Pmax;
					selneNor.core.Log.add("-terminale: " + terminale.linkName + " Pmax: " + selneNor.core.ExtConvert.ToString(terminale.Pmax));
					double Ltot = 0;
					double dv = 0;
					if (terminale.circuito > 0)
					{
						Tratto cavo = findCavoByRecapito(terminale.num, terminale.pos);
						while (cavo != null)
						{
							// With Pd=160, tipo 0, Vn 220 and cosφ 0.95: Ib = 160/(1·220·0.95) ≈
							// 0.766.
							cavo.Ib = cavo.Pd / (getkca() * Vn * cosfi);
							if (cavo.Ib > Ibmax) Ibmax = cavo.Ib;

							// Shared cables are recomputed once per terminal passing through them.
							// The result is the same each time, because Pd is already final.
							cavo.calcPerdite(getk(),cosfi,cavo.Ib);

				            Ltot += cavo.L;
				            dv += cavo.dv;
				            cavo.circuito = i;
				            // Exceptions here, such as a cable end number with no device, are
				            // swallowed so the walk still moves on to the next cable.
				            try
				            {
				                findDispositivo(cavo.num1).circuito = i;
				                findDispositivo(cavo.num2).circuito = i;
				            }
				            catch
				            {}

							selneNor.core.Log.add("-cavo: " + cavo.linkName + " L=" + cavo.L + " d=" + cavo.di + " Pd=" + selneNor.core.ExtConvert.ToString(cavo.Pd)
											+ " Ib=" + selneNor.core.ExtConvert.ToString(cavo.Ib)
											+ " dv=" + selneNor.core.ExtConvert.ToString(cavo.dv));

							
							cavo = findCavoByRecapito(cavo.num1, cavo.pos1);
						}
					}
					// Ptot ends as the sum of all the terminals' Pmax, replacing the running sum
					// stored by checkTerminali.
					Ptot = P1;
					// Lmax is the path length of the terminal with the largest total drop, which
					// need not be the longest path.
					if (dv > dvcirc)
					{
                        Lmax = Ltot;
                        dvcirc = dv;
					}

				}
				Circuiti[i-1].Pmax=Ptot;
				Circuiti[i-1].Ib=Ibmax;
				Circuiti[i-1].dv=dvcirc;
				Circuiti[i-1].Lmax=Lmax;
			}
		}

		private void check()
		{
		}

		/// <summary>
		/// Logs counts and listings and checks that each circuit's origin exists, then computes
		/// only when checkTerminali reports no errors. A missing origin is logged but does not stop
		/// the run by itself.
		/// </summary>
		public void Calculate()
		{
			selneNor.core.Log.add("->Calculate()");

			check();

			selneNor.core.Log.add("############################## DATI DI INPUT");
			selneNor.core.Log.add("Numero di circuiti: " + Circuiti.Count);
			selneNor.core.Log.add("Numero di contenitori: " + Contenitori.Count);
			selneNor.core.Log.add("Numero di tratti di tubo: " + Tubi.Count);

			List<Nodo> cassette = getCassetteComando();
			selneNor.core.Log.add("Numero di cassette comando: " + cassette.Count);

			cassette = getCassetteDerivazione();
			selneNor.core.Log.add("Numero di cassette derivazione: " + cassette.Count);

			cassette = getCassettePresa();
			selneNor.core.Log.add("Numero di cassette presa: " + cassette.Count);

			selneNor.core.Log.add("############ LISTA DISPOSITIVI");
			foreach (Nodo nodo in Dispositivi)
			{
				selneNor.core.Log.add("#" + nodo.num + " " + nodo.linkName + "(" + nodo.linkType + ")" );
			}

			selneNor.core.Log.add("############ LISTA CAVI");
			foreach (Tratto tratto in Cavi)
			{
				// Both ends must be existing device numbers; a null from findDispositivo here
				// throws.
				selneNor.core.Log.add("#" + tratto.num + " " + tratto.linkName + 
										" #" + tratto.num1 + "(" + findDispositivo(tratto.num1).linkType + ");" + tratto.pos1 + "->"
										+ "#" + tratto.num2 + "(" + findDispositivo(tratto.num2).linkType + ");" + tratto.pos2);
			}

            for (int i = 1; i <= Circuiti.Count; i += 1)
			{
				Circuito circuito = Circuiti[i-1];
				selneNor.core.Log.add("Circuito: " + circuito.linkName);
				Nodo elem = findDispositivoByLinkName(circuito.Origine);
				if (elem == null)
				{
					selneNor.core.Log.add("L'origine del circuito non è presente");
				}
            }

			// Any failing terminal skips calcCircuiti entirely, so circuit results from an earlier
			// run stay in place.
			List<int> erroriTerminali = checkTerminali();
			if (erroriTerminali.Count > 0) selneNor.core.Log.add("Alcuni dispositivi terminali non sono corretti");
			else calcCircuiti();

            selneNor.core.Log.add("<-Calculate()");
 		}

	}
}
