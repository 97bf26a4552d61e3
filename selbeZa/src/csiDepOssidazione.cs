/*
 * Models an aerated tank element whose values are stored by name through getVar and setVar and
 * shown in a property grid through attributes. recalc("@default") seeds the inputs from the
 * impianto field and fixed constants, sizes a square tank for two tanks, then hands off to
 * recalc("@calc"). That pass derives detention time, volumes, oxygen capacity, power, energy and
 * two pass/fail checks, and stores them in read-only properties. Every name except "Nome" reruns
 * "@calc". TipoAerazione selects the formula branch and decides which properties getHideProperties
 * hides.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using selbeZa;

namespace selbeZa
{
	public class csiDepOssidazione : csiElementoDep
	{
		#region Property list
		/// <summary>
		/// The order matters: entry 0 is the fallback passed by the TipoAerazione getter and is the
		/// value that getHideProperties and recalc test for.
		/// </summary>
		public static string[] _ListofTipoAerazione = { "areatore superficiale", "aria insufflata" };

		/// <summary>
		/// Turns the property grid cell into a closed dropdown, because both the supported and the
		/// exclusive flags return true.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
			public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Only the TipoAerazione property gets a value list; any other property using this
				// converter gets null.
				if (context.PropertyDescriptor.Name.Equals("TipoAerazione"))
					return new StandardValuesCollection(_ListofTipoAerazione);
				return null;
			}
		}
		#endregion Property list

		public csiDepOssidazione(csiComponent component) : base(component)
		{
		}

		public csiDepOssidazione(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiDepOssidazione(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		public override void setDefault()
		{
			base.setDefault();
			copyFrom(component.getObject(csiType()));
		}
		public override void init()
		{
			base.init();
		}

		#region Component
		public override string objectName()
		{
			return "DepOssidazione";
		}
		public override int csiType()
		{
			return csiCsiType.DEP_OSSIDAZIONE;
		}
		public override int getIcon(int mode)
		{
			return 292;
		}

		[DisplayName("Aerazione")]
		[Description("Tipo di aerazione")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public String TipoAerazione
		{
			// Passes the first aeration type as the second argument to getCheckString.
			get { return getCheckString("TipoAerazione", _ListofTipoAerazione[0]); }
			set { setVar("TipoAerazione", value); }
		}
		[TypeConverter(typeof(edsBooleanConverter)), DisplayName("Aerazione prolungata")]
		[Description("Aerazione prolungata")]
		[Category("A) Generale")]
		public Boolean AerazioneProlungata
		{
			get { return getVarB("AerazioneProlungata"); }
			set { setVar("AerazioneProlungata", value); }
		}
		[TypeConverter(typeof(edsBooleanConverter))]
		[Description("Nitrificazione")]
		[Category("A) Generale")]
		public Boolean Nitrificazione
		{
			get { return getVarB("Nitrificazione"); }
			set { setVar("Nitrificazione", value); }
		}

		[SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
		[DisplayName("Portata media")]
		[Description("Portata media")]
		[Category("C) Ingressi")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double Qn
		{
			get { return getVarD("Qn"); }
			set { setVar("Qn", value); }
		}
		[Range("[1;10]")]
		[DisplayName("Massima portata nera")]
		[Description("Moltiplicatore massima portata nera all'impianto")]
		[Category("C) Ingressi")]
		public Double k
		{
			get { return getVarD("k"); }
			// Checks against the [1;10] Range attribute. A rejected value is not stored and
			// showRange is called, so the previous k stays.
			set { if (checkRange("k", value)) setVar("k", value); else showRange("k"); }
		}
		[DisplayName("Concentrazione BOD5")]
		[Description("Concentrazione BDO5 dalla sedimentazione primaria Kg BOD5/d")]
		[Category("C) Ingressi")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double BOD5
		{
			get { return getVarD("BOD5"); }
			set { setVar("BOD5", value); }
		}
		[DisplayName("Portata BOD5")]
		[Description("Portata BDO5 dalla sedimentazione primaria Kg BOD5/d")]
		[Category("C) Ingressi")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double QBOD5
		{
			get { return getVarD("QBOD5"); }
			set { setVar("QBOD5", value); }
		}
		[DisplayName("Fattore di carico")]
		[Description("Fattore di carico organico kg BOD5 / kg SST x d")]
		[Category("C) Ingressi")]
		public Double Fc
		{
			get { return getVarD("Fc"); }
			set { setVar("Fc", value); }
		}
		[DisplayName("Concentrazione media del fango")]
		[Description("Concentrazione media del fango nella miscela aerata kg SST / mc")]
		[Category("C) Ingressi")]
		public Double Ca
		{
			get { return getVarD("Ca"); }
			set { setVar("Ca", value); }
		}

		[SdMAttribute(uSdM.ore, uSdM.ore)]
		[DisplayName("Tempo di detenzione minimo")]
		[Description("Tempo di detenzione minimo")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double tmin
		{
			// Has no setter; recalc writes this value directly with setVar, and the other
			// read-only results below work the same way.
			get { return getVarD("tmin"); }
		}
		[SdMAttribute(uSdM.mc, uSdM.mc)]
		[DisplayName("Volume minimo")]
		[Description("Volume minimo")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double Vmin
		{
			get { return getVarD("Vmin"); }
		}
		[DisplayName("Numero di vasche")]
		[Description("Numero vasche in parallelo")]
		[Category("F) Vasca")]
		public Int32 nVasche
		{
			get { return getVarI("nVasche"); }
			set { setVar("nVasche", value); }
		}
		[SdMAttribute(uSdM.mc, uSdM.mc)]
		[DisplayName("Volume minimo vasca")]
		[Description("Volume minimo della singola vasca")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double Vmin1
		{
			get { return getVarD("Vmin1"); }
		}
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Lunghezza vasca")]
		[Description("Lunghezza vasca")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double Lunghezza
		{
			get { return getVarD("Lunghezza"); }
			set { setVar("Lunghezza", value); }
		}
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Larghezza vasca")]
		[Description("Larghezza vasca")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double Larghezza
		{
			get { return getVarD("Larghezza"); }
			set { setVar("Larghezza", value); }
		}
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Altezza vasca")]
		[Description("Altezza vasca")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double Altezza
		{
			get { return getVarD("Altezza"); }
			set { setVar("Altezza", value); }
		}
		[SdMAttribute(uSdM.mc, uSdM.mc)]
		[DisplayName("Volume vasca")]
		[Description("Volume della vasca")]
		[Category("F) Vasca")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double Volume
		{
			get { return getVarD("Volume"); }
		}

		[DisplayName("Numero di turbine")]
		[Description("Numero di aeratori a turbina per vasca")]
		[Category("S) Sistema di aereazione")]
		public Int32 NumTurbine
		{
			get { return getVarI("NumTurbine"); }
			set { setVar("NumTurbine", value); }
		}
		[DisplayName("Numero di compressori")]
		[Description("Numero di compressori per vasca")]
		[Category("S) Sistema di aereazione")]
		public Int32 NumCompressori
		{
			get { return getVarI("NumCompressori"); }
			set { setVar("NumCompressori", value); }
		}
		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Profondità diffusori")]
		[Description("Profondità diffusori")]
		[Category("S) Sistema di aereazione")]
		public Double Hdiff
		{
			get { return getVarD("Hdiff"); }
			set { setVar("Hdiff", value); }
		}
		[DisplayName("Fattore richiesta O2 alla punta")]
		[Description("Fattore richiesta O2 alla punta kgO2/kgBOD5")]
		[Category("S) Sistema di aereazione")]
		public Double Fomax
		{
			get { return getVarD("Fomax"); }
			set { setVar("Fomax", value); }
		}
		[DisplayName("Fattore richiesta O2 medio")]
		[Description("Fattore richiesta O2 medio kgO2/kgBOD5")]
		[Category("S) Sistema di aereazione")]
		public Double Fomedio
		{
			get { return getVarD("Fomedio"); }
			set { setVar("Fomedio", value); }
		}
		[DisplayName("Capacità specifica di ossigenazione")]
		[Description("Capacità specifica di ossigenazione kgO2/kWh")]
		[Category("S) Sistema di aereazione")]
		public Double CsO2
		{
			get { return getVarD("CsO2"); }
			set { setVar("CsO2", value); }
		}
		[DisplayName("Capacità di ossigenazione alla punta")]
		[Description("Capacità di ossigenazione alla punta kgO2/h")]
		[Category("S) Sistema di aereazione")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double OCmax
		{
			get { return getVarD("OCmax"); }
			set { setVar("OCmax", value); }
		}
		[DisplayName("Capacità di ossigenazione medio")]
		[Description("Capacità di ossigenazione medio kgO2/h")]
		[Category("S) Sistema di aereazione")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double OCmedio
		{
			get { return getVarD("OCmedio"); }
			set { setVar("OCmedio", value); }
		}
		[SdMAttribute(uSdM.kW, uSdM.kW)]
		[DisplayName("Potenza minima")]
		[Description("Potenza minima per turbina")]
		[Category("S) Sistema di aereazione")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double PminT
		{
			get { return getVarD("PminT"); }
		}
		[SdMAttribute(uSdM.kW, uSdM.kW)]
		[DisplayName("Potenza massima")]
		[Description("Potenza massima per turbina")]
		[Category("S) Sistema di aereazione")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double PmaxT
		{
			get { return getVarD("PmaxT"); }
		}
		[SdMAttribute(uSdM.kW, uSdM.kW)]
		[DisplayName("Potenza totale")]
		[Description("Potenza massima totale")]
		[Category("S) Sistema di aereazione")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double Pmax
		{
			get { return getVarD("Pmax"); }
		}
		[SdMAttribute(uSdM.kWh, uSdM.kWh)]
		[DisplayName("Energia totale")]
		[Description("Energia totale media annuale")]
		[Category("S) Sistema di aereazione")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double Etot
		{
			get { return getVarD("Etot"); }
		}
		[DisplayName("Consumo specifico")]
		[Description("Consumo specifico kWh/ab/anno")]
		[Category("S) Sistema di aereazione")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public Double Espec
		{
			get { return getVarD("Espec"); }
		}

		[DisplayName("Volume vasca")]
		[Description("Volume vasca")]
		[Category("V) Verifiche")]
		public String Verifica1
		{
			get
			{
				return getVarS("Verifica1");
			}
		}
		[DisplayName("Fattore di carico volumetrico")]
		[Description("Fattore di carico volumetrico Fc x Ca")]
		[Category("V) Verifiche")]
		public String Verifica2
		{
			get
			{
				return getVarS("Verifica2");
			}
		}

		public override string[] getHideProperties()
		{
			List<String> l = new List<String>(base.getHideProperties());
			// Example: with "areatore superficiale" the compressor count and diffuser depth are
			// hidden; any other value hides the turbine count, CsO2 and the per-turbine powers.
			if (TipoAerazione.Equals(_ListofTipoAerazione[0]))		// areatore superficiale
				l.AddRange(new string[] { "NumCompressori", "Hdiff" });
			else													// aria insufflata
				l.AddRange(new string[] { "NumTurbine", "CsO2", "PminT", "PmaxT" });
			return l.ToArray();
		}
		public override String getTooltip(csiDrawMode mode)
		{
			return "Ossidazione";
		}

		public override bool recalc(String name)
		{
			if (name.Equals("Nome"))
				return true;
			else if (name.Equals("@default"))
			{
				// Reads the impianto field directly, so that field must be set before "@default"
				// runs.
				Qn = impianto.Qn;
				k = impianto.k;
				BOD5 = impianto.CcBOD5 * 0.7;			// Kg BOD5
				// Example: CcBOD5 = 200 and Qn = 1000 give BOD5 = 140 and QBOD5 = 140 × 1 = 140.
				QBOD5 = BOD5 * (Qn / 1000.0);		// Kg BOD5 / d
				// If Tipo matches neither string, Fc and Ca keep their previous values. Prolonged
				// aeration overrides both cases with Fc = 0.1.
				if (impianto.Tipo.Equals("fanghi attivi classico"))
				{
					Fc = 0.31;
					Ca = 4;
				}
				else if (impianto.Tipo.Equals("fanghi attivi semplificato"))
				{
					Fc = 0.2;
					Ca = 4;
				}
				if (AerazioneProlungata)
				{
					Fc = 0.1;
					Ca = 4;
				}
				// Example: BOD5 = 140, Fc = 0.31, Ca = 4 gives ti = 3.36 / 1.24 ≈ 2.71, and Qn =
				// 1000 gives vmin ≈ 2710. If Fc × Ca is zero, the double division yields infinity
				// or NaN rather than throwing.
				double ti = BOD5 * 0.001 * 24 / (Fc * Ca);
				double vmin = Qn * ti;
				nVasche = 2;
				Altezza = 4;
				setVar("tmin", ti);
				setVar("Vmin", vmin);
				if (nVasche > 0)
					setVar("Vmin1", vmin / nVasche);
				double l = vmin / nVasche / Altezza;
				// The square side is the root of the area per tank, rounded to 0.1 and then
				// increased by 0.1. Rounding moves it by at most 0.05, so the side always exceeds
				// the root, and the sized tank meets Verifica1. Example: 2710 / 2 / 4 = 338.75,
				// root 18.405, side 18.5.
				Larghezza = Math.Round(Math.Sqrt(l), 1) + 0.1;
				Lunghezza = Math.Round(Math.Sqrt(l), 1) + 0.1;
				TipoAerazione = _ListofTipoAerazione[0];
				NumTurbine = 2;
				Fomax = 1.8;
				Fomedio = 0.9;
				CsO2 = 2.7;
				// Ends in "@calc" so that Volume and every derived output match the new defaults.
				return recalc("@calc");
			}
			else if (name.Equals("@calc"))
			{
				// Unlike "@default", this branch takes Qn and k through getImpianto() instead of
				// the impianto field.
				Qn = getImpianto().Qn;
				k = getImpianto().k;
				// Recomputed from the stored BOD5, Fc and Ca, so edits to those inputs reach tmin,
				// Vmin and Vmin1.
				double ti = BOD5 * 0.001 * 24 / (Fc * Ca);
				double vmin = Qn * ti;
				setVar("tmin", ti);
				setVar("Vmin", vmin);
				if (nVasche > 0)
					setVar("Vmin1", vmin / nVasche);
				// Volume is one tank built from its actual dimensions, not the required minimum.
				setVar("Volume", Lunghezza * Larghezza * Altezza);
				double ocmax, ocmedio;
				if (TipoAerazione.Equals("areatore superficiale"))
				{
					double etaO2 = 0.8;
					// Oxygen demand is split across every turbine in every tank. Example: 1.8 ×
					// 140 / (2 × 2) = 63 and 0.9 × 140 / 4 = 31.5.
					ocmax = Fomax * QBOD5 / (NumTurbine * nVasche);
					ocmedio = Fomedio * QBOD5 / (NumTurbine * nVasche);
					setVar("OCMax", ocmax);
					setVar("OCMedio", ocmedio);
					double DO = 20;		// mg/l O2 sciolto
					// Example: Volume 1369, two tanks, two turbines gives 1369 × 2 × 20 / 1.6 /
					// 1000 ≈ 34.2 kW per turbine.
					double pminT = Volume * nVasche * DO / (NumTurbine * etaO2) / 1000;			// kW
					setVar("PminT", pminT);
					double pmaxT = OCmax / CsO2;			// kW
					setVar("PmaxT", pmaxT);
					// Total power is the per-turbine maximum times all turbines in all tanks.
					double Pmax = pmaxT * NumTurbine * nVasche;		// kW
					setVar("Pmax", Pmax);
					// The factor 24 × 365 = 8760 hours scales the mean hourly figure to a year.
					// Espec divides by the inhabitant count ab, so zero gives infinity or NaN.
					double Etot = OCmedio / CsO2 * 24 * 365 * (NumTurbine * nVasche);	// kWh/anno
					setVar("Etot", Etot);
					double Espec = Etot / getImpianto().ab;		// kWh/ab/anno
					setVar("Espec", Espec);
				}
				else
				{
					// A zero compressor count is replaced by 2 before it becomes the divisor of
					// pB.
					if (NumCompressori == 0)
						NumCompressori = 2;
					double sbO2 = 17.12;		// kgO2 / 100 m
					// In this branch demand is split only per tank. Example: 1.8 × 140 / 2 = 126,
					// then 126000 / 17.12 ≈ 7360 and 7360 × 16.31 / 1000 ≈ 120 for sbmaxS.
					ocmax = Fomax * QBOD5 / nVasche;
					ocmedio = Fomedio * QBOD5 / nVasche;
					setVar("OCMax", ocmax);
					setVar("OCMedio", ocmedio);
					double sbtmax = ocmax * 1000 / sbO2;
					double sbtmedio = ocmedio * 1000 / sbO2;
					double sbl = 16.31;			// Nm3 aria / 100 m /h
					double VminS = Volume * sbl / 1000;			// Nm3 aria / h
					double sbmaxS = sbtmax * sbl / 1000;		// Nm3 aria / h
					double sbmedioS = sbtmedio * sbl / 1000;	// Nm3 aria / h
					double sbmax = nVasche * sbmaxS;
					double sbmedio = nVasche * sbmedioS;
					// Example: 1.3 × 120 / 2 = 78 per compressor, and with two compressors in two
					// tanks Pmax ≈ 312.
					double pB = 1.3 * sbmaxS / NumCompressori;
					double Pmax = NumCompressori * nVasche * pB;
					setVar("Pmax", Pmax);
					// Energy uses the mean air flow of all tanks over 8760 hours, with the same
					// 1.3 factor as the power.
					double Etot = 1.3 * sbmedio * 24 * 365;	// kWh/anno
					setVar("Etot", Etot);
					double Espec = Etot / getImpianto().ab;		// kWh/ab/anno
					setVar("Espec", Espec);
				}
				// Compares one tank's built volume with the required volume per tank. The value is
				// stored as text for display.
				bool b = (Volume >= Vmin1);	// Verificato se maggiore
				if (b)
					setVar("Verifica1", "Verificato");
				else
					setVar("Verifica1", "Non verificato");

				// The limit is strict. Example: 0.31 × 4 = 1.24 passes, and exactly 2 fails.
				b = Fc * Ca < 2;
				if (b)
					setVar("Verifica2", "Verificato");
				else
					setVar("Verifica2", "Non verificato");
				return true;
			}
			else
				return recalc("@calc");
		}
		#endregion
	}
}
