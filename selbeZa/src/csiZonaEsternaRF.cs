/*
 * Models an outdoor zone for the lightning risk calculation. It stores yes/no prevention measures,
 * occupancy, an animal value and a chosen ground type, and derives touch and step risk figures
 * from them and from the structure object the component holds. Each result is a product of
 * factors: calcPTA multiplies the four measure factors, calcPA scales that by the structure's PB,
 * and calcRa multiplies Nd, PA and the loss term picked by risk index 1 or 4. Structure values are
 * fetched through getStruttura on every call and read as 0 when no structure is found. crt and PTA
 * are stored copies, written by init and, for crt, by the rt setter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiZonaEsternaRF : csiObject
    {
		/// <summary>
		/// Writes the ground coefficient and the measure product into stored variables. PTA is
		/// written only here, so after PTA0 to PTA3 change the stored PTA keeps its init-time
		/// product, while calcPTA and calcPA compute afresh from the current flags.
		/// </summary>
		public override void init()
		{
			base.init();
			this.setVar("crt", this.getRt());
			this.setVar("PTA", calcPTA());
		}

		public override void setDefault()
		{

			base.setDefault();
			// Defaults are copied from the object the component returns for this type code. Num is
			// assigned on the next line, so the copied number does not survive.
			this.copyFrom(this.component.getObject(this.csiType()));  // copy standard settings
			Num = Convert.ToInt32(component.getNextName(csiType(), "Num", ""));
		}

		public override string objectName()
		{
			return "ZonaEsternaRF";
		}
		public override int csiType() { return 562; }

		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}

		public override int getIcon(int mode)
		{
			return 1063;
		}


		// Valori possibili per le variabili
		public static string[] _ListofTipoPavimento = new string[] { "Terreno vegetale,cemento", "Marmo,ceramica", "Ghiaia,moquette,tappeti", "Asfalto,linoleum,legno" };

		/// <summary>
		/// Builds a zone from nine positional strings: RAL and PTA0 to PTA3 as booleans, persons
		/// and hours as integers, index 7 as a position in _ListofTipoPavimento (0 to 3), and the
		/// animal value. Any conversion failure or bad index, including an array with fewer than
		/// nine entries, is rethrown as one generic exception, and addNewObject is then never
		/// reached.
		/// </summary>
		public static void add(csiComponent component, string[] parameters)
		{
			csiZonaEsternaRF zona = new csiZonaEsternaRF (component);
			zona.createDataRow ();
			zona.setDefault ();
			try {
				// Replaces the number from setDefault with one more than the component's count for
				// 562, the same code that csiType returns; for example, three existing zones give
				// Num 4.
				zona.Num = component.getDataCount (562) + 1;
				zona.RAL = Convert.ToBoolean (parameters [0]);
				zona.PTA0 = Convert.ToBoolean (parameters [1]);
				zona.PTA1 = Convert.ToBoolean (parameters [2]);
				zona.PTA2 = Convert.ToBoolean (parameters [3]);
				zona.PTA3 = Convert.ToBoolean (parameters [4]);
				zona.R1nz = Convert.ToInt32 (parameters [5]);
				zona.R1tz = Convert.ToInt32 (parameters [6]);
				// The parameter is an index into the ground list, and the label at that index is
				// stored. The rt setter then refreshes crt.
				zona.rt = _ListofTipoPavimento [Convert.ToInt16 (parameters [7])];
				zona.R4ca = Convert.ToInt32 (parameters [8]);

			} catch { throw new Exception ("formato zona esterna errata"); }
			component.addNewObject (zona);
		}

		/// <summary>
		/// Fetches structure index 1 of type 560. The getters below assign it to the shared _str
		/// field and test it in the same expression, so _str only ever holds the latest fetch.
		/// </summary>
		public csiStrutturaRF getStruttura()
		{
			return (csiStrutturaRF)this.component.getObject(560, 1);
		}

		public double getPb()
		{
			// Returns 0 when no structure exists, so PA and every risk term built on it fall to 0.
			return ((_str = getStruttura()) != null ? _str.getPB() : 0);
		}
		public int getR1nt()
		{
			return ((_str = getStruttura()) != null ? _str.R1nt : 0);
		}
		public int getR4ct()
		{
			return ((_str = getStruttura()) != null ? _str.R4ct : 0);
		}

		// Variabili

		#region Zona

		public const string catZona = "A) Zona";

		// ZONA INDAGATA
		[DisplayName("Numero"), Description("Numero di zona"), Category(catZona)]
		public int Num
		{
			get { return this.getVarI("Num"); }
			set { setVar("Num", value); }
		}

		[Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter)), Description("Descrizione"), Category(catZona)]
		public string Descrizione
		{
			get { return this.getVarS("Descrizione"); }
			set { this.setVar("Descrizione", value); }
		}

		#endregion



		// MISURE DI PREVENZIONE
		#region Misure di prevenzione

		public const string catMisure = "S) Misure di prevenzione";

		// toglie un fattore di 10 se c'é presenza di cartelli monitori
		[TypeConverter(typeof(edsBooleanConverter)), DisplayName("Presenza di cartelli"), Description("Presenza di cartelli monitori"), Category(catMisure)]
		public bool PTA0
		{
			get { return this.getVarB("PTA0"); }
			set { this.setVar("PTA0", value); }
		}

		// toglie un fattore di 100 se le parti pericolose sono isolate elettricamente
		[TypeConverter(typeof(edsBooleanConverter)), DisplayName("Isolamento elettrico"), Description("Isolamento elettrico delle parti pericolose"), Category(catMisure)]
		public bool PTA1
		{
			get { return this.getVarB("PTA1"); }
			set { this.setVar("PTA1", value); }
		}

		// toglie un fattore di 100 se il suolo e se si trova nell'area di equipotenzialita' dell'impianto
		[TypeConverter(typeof(edsBooleanConverter)), DisplayName("Equipotenzializzazione"), Description("Equipotenzializzazione del suolo"), Category(catMisure)]
		public bool PTA2
		{
			get { return this.getVarB("PTA2"); }
			set { this.setVar("PTA2", value); }
		}

		// azzera la probabilita' se le barriere o le calate sono ferri d'armatura
		[TypeConverter(typeof(edsBooleanConverter)), DisplayName("Barriere e/o calate"), Description("Barriere e/o calate: ferri d'armatura"), Category(catMisure)]
		public bool PTA3
		{
			get { return this.getVarB("PTA3"); }
			set { this.setVar("PTA3", value); }
		}

		[TypeConverter(typeof(selneNorDoubleConverter)), Browsable(false), Category(catZona)]
		public double PTA
		{
			get { return this.getVarD("PTA"); }
		}

		#endregion



		// RISCHIO PERDITA DI VITE UMANE
		#region Rischio perdita di vite umane

		public const string catRischio1 = "R1) Rischio perdita di vite umane";

		// NUMERO DI PERSONE NELLA ZONA
		[DisplayName("Numero di persone"), Description("Numero di persone nella zona"), Category(catRischio1)]
		public int R1nz
		{
			get { return this.getVarI("R1nz"); }
			set { this.setVar("R1nz", value); }
		}

		// TEMPO DI PRESENZA NELLA ZONA
		[DisplayName("Tempo di presenza"), Description("Tempo di presenza di persone nella zona [h/anno]"), Category(catRischio1)]
		public int R1tz
		{
			get { return this.getVarI("R1tz"); }
			set { this.setVar("R1tz", value); }
		}

		// Default 0,01
		[DisplayName("Danno per contatto o passo"), Description("D1 dovuto a tensione di contatto o passo"), Category(catRischio1)]
		public double R1LT { get { return this.setVarD("R1LT", 0.01); } }

		// relativo alla tipologia del suolo e della pavimentazione
		[DisplayName("Riduzione per suolo"), TypeConverter(typeof(objStringConverter)), Description("Coefficiente di riduzione relativo al tipo di suolo/pavimento"), Category(catRischio1)]
		public string rt
		{
			// The first ground label is passed as the default, and it pairs with the coefficient
			// 0.01.
			get { return this.getCheckString("rt", _ListofTipoPavimento[0]); }
			// rt is stored before crt is refreshed, because getRt reads the label back through
			// this getter.
			set { this.setVar("rt", value); this.setVar("crt", this.getRt()); }
		}

		[TypeConverter(typeof(selneNorDoubleConverter)), Browsable(false), Category(catRischio1)]
		public double crt
		{
			get { return this.getVarD("crt"); }
		}

		#endregion



		// RISCHIO PERDITA ECONOMICA
		#region Rischio perdita economica

		public const string catRischio4 = "R4) Rischio perdita economica";

		// Se il rischio di perdita di animali c'è o no
		[TypeConverter(typeof(edsBooleanConverter)), DisplayName("Rischio di perdita animali"), Description("Rischio di perdita animali"), Category(catRischio4)]
		public bool RAL
		{
			get { return this.getVarB("RAL"); }
			set { this.setVar("RAL", value); }
		}

		// VALORE dEGLI ANIMALI NELLA ZONA
		[DisplayName("Valore animali"), Description("Valore degli animali nella zona"), Category(catRischio4)]
		public int R4ca
		{
			get { return this.getVarI("R4ca"); }
			set { this.setVar("R4ca", value); }
		}

		// Default 0,01
		[DisplayName("Danno per contatto o passo"), Description("D1 dovuto a tensione di contatto o passo"), Category(catRischio4)]
		public double R4LT { get { return this.setVarD("R4LT", 0.01); } }

		#endregion

		// RISULTATI
		#region Risultati

		public const string catRisultati = "T) Risultati";

		/// <summary>
		/// Each result property computes its value on every read and passes it to setVarD under its
		/// own name.
		/// </summary>
		[DisplayName("Probabilità di folgorazione"), Description("S1 D1: Probabilità di folgorazione dovuta a tensioni di contatto e passo"), Category(catRisultati), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(100)]
		public double Pa { get { return this.setVarD("Pa", calcPA()); } }

		[DisplayName("Perdita di vita umana"), Description("L1: lesioni o perdita di vita umana dovute a folgorazione"), Category(catRisultati), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(100)]
		public double R1La { get { return this.setVarD("R1La", calcR1LA()); } }

		[DisplayName("Perdita economica"), Description("L4: perdita economica dovuta a folgorazione"), Category(catRisultati), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(100)]
		public double R4La { get { return this.setVarD("R4La", calcR4LA()); } }

		#endregion


		/// <summary>
		/// Parallel to _ListofTipoPavimento: the label at index i takes the coefficient at index i,
		/// so Marmo,ceramica maps to 0.001.
		/// </summary>
		private double[] _Rt = new double[] { 0.01, 0.001, 0.0001, 0.00001 };

		private csiStrutturaRF _str = null;

		public csiZonaEsternaRF(csiComponent component) : base(component)
		{
		}

		public csiZonaEsternaRF(csiComponent component, int index) : base(component, index)
		{
		}

		public csiZonaEsternaRF(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) this.init();
		}

		/// <summary>
		/// Gives rt a drop-down limited to _ListofTipoPavimento. Exclusive standard values keep the
		/// grid to those labels, and any other property name gets null.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("rt")) return new TypeConverter.StandardValuesCollection(_ListofTipoPavimento);
				return null;
			}
		}

		public double getRt()
		{
			// Maps the stored label to its coefficient through the parallel _Rt array.
			return ExtStrings.lookup(this.rt, _ListofTipoPavimento, _Rt);
		}

		public double calcPTA0()
		{
			if (PTA0) return 0.1; else return 1.0;
		}

		public double calcPTA1()
		{
			if (PTA1) return 0.01; else return 1.0;
		}

		public double calcPTA2()
		{
			if (PTA2) return 0.01; else return 1.0;
		}

		/// <summary>
		/// PTA3 gives 0, which zeroes the whole product in calcPTA. For example, signs plus
		/// insulation give 0.1 × 0.01 × 1 × 1 = 0.001, and adding PTA3 turns that into 0.
		/// </summary>
		public double calcPTA3()
		{
			if (PTA3) return 0; else return 1;
		}

		// Formula C.3
		public double calcPTA() { return calcPTA0() * calcPTA1() * calcPTA2() * calcPTA3(); }

		// Nd
		public double getNd()
		{
			// Falls back to 0 without a structure, so calcRa also returns 0.
			return ((_str = getStruttura()) != null ? _str.Nd : 0);
		}

		// Formula 3
		public double percPersone() { int nt = this.getR1nt(); return nt != 0 ? R1nz / (double)nt : 0; }

		// Formula 4
		public double percPresenza() { return (double)R1tz / 8760; }

		// Formula C.6 - Probabilità che una persona venga folgorata quando si trova nella zona esterna
		public double calcPA() { return this.calcPTA() * this.getPb(); }

		// Perdita per lesioni o perdita di vita umana per folgorazione - Q1
		public double calcR1LA()
		{
			// Ground coefficient × 0.01 × persons share × time share. Example: Marmo,ceramica, 5
			// of 20 people and 876 h: 0.001 × 0.01 × 0.25 × 0.1 = 2.5e-7. The time guard returns 0
			// before percPersone is even called.
			if (percPresenza() != 0) return getRt() * R1LT * percPersone() * percPresenza(); else return 0;
		}

		// Perdita economici per folgorazione - Q4
		public double calcR4LA()
		{
			// Needs RAL set and a nonzero structure value. The int R4ca is divided as a double, so
			// 200 over 1000 gives 0.2, not 0; with the default ground this gives 0.01 × 0.01 × 0.2
			// = 2e-5.
			if (RAL && getR4ct() != 0) return getRt() * R4LT * (R4ca / (double)getR4ct()); else return 0;
		}

		// Perdite per scarica atmosferica;
		// R1 = 1 : lesioni o perdita di vita umane per contatto con l’impianto di messa a terra
		// R2 = 2 : perdita di un servizio pubblico
		// R3 = 3 : perdita di beni culturali e ambientali
		// R4 = 4 : perdita economica
		public double calcRa(int R)
		{ // Formula 1, 2, 3
			// Only indexes 1 and 4 yield a value; 2, 3 and any other index return 0, though Nd and
			// PA are still computed first.
			double Nd = this.getNd();
			double pa = this.calcPA();
			if (R == 1) return Nd * pa * this.calcR1LA();
			else if (R == 2) return 0;
			else if (R == 3) return 0;
			else if (R == 4) return Nd * pa * this.calcR4LA();
			else return 0;
		}
	}
}
