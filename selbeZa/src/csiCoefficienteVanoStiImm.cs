/*
 * Stores room-type weighting factors, each row keyed by a description and a coefficient type, and
 * keeps a value in ]0;2] plus an optional selection criterion. checkCoeff seeds one Utilizzazione
 * factor per room type through checkCoefficienteVano, which adds a row only when that description
 * and type pair is not already present. getCoeff later reads those Utilizzazione values back by
 * description. Tipo stays within the fixed list, and objStringConverter shows that list as a
 * closed drop-down in the property grid.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
	public class csiCoefficienteVanoStiImm : csiObject
	{
		/// <summary>
		/// Allowed values for Tipo, and the source of the grid drop-down. The getter falls back to
		/// entry 0 for any stored value not in this list.
		/// </summary>
		internal static string[] _ListofTipoCoefficiente = { "Luminosità", "Prospetto", "Orientamento", "Altezza", "Utilizzazione" };

		public csiCoefficienteVanoStiImm(csiComponent component) : base(component, 0) { }
		public csiCoefficienteVanoStiImm(csiComponent component, int index) : base(component, index) { }
		public csiCoefficienteVanoStiImm(csiComponent component, int index, bool bInit) : base(component, index) { }
		/// <summary>
		/// Seeds default factors without overwriting: a room type that already has an Utilizzazione
		/// row keeps its current value. For example, Balcone is created at 0.25 only if it is
		/// missing.
		/// </summary>
		public static void checkCoeff(csiComponent component)
		{
			checkCoefficienteVano(component, "Camera", "Utilizzazione", 1.0);
			checkCoefficienteVano(component, "Cucina", "Utilizzazione", 1.0);
			checkCoefficienteVano(component, "Soggiorno", "Utilizzazione", 1.0);
			checkCoefficienteVano(component, "Bagno", "Utilizzazione", 1.0);
			checkCoefficienteVano(component, "WC", "Utilizzazione", 1.0);
			checkCoefficienteVano(component, "Pranzo", "Utilizzazione", 1.0);
			checkCoefficienteVano(component, "Balcone", "Utilizzazione", 0.25);
			checkCoefficienteVano(component, "Loggia", "Utilizzazione", 0.25);
			checkCoefficienteVano(component, "Cantina", "Utilizzazione", 0.50);
			checkCoefficienteVano(component, "Corridoio", "Utilizzazione", 1.0);
			checkCoefficienteVano(component, "Ripostiglio", "Utilizzazione", 1.0);
			checkCoefficienteVano(component, "Disimpegno", "Utilizzazione", 1.0);
			checkCoefficienteVano(component, "VanoScala", "Utilizzazione", 1.0);
			checkCoefficienteVano(component, "Autorimessa", "Utilizzazione", 0.60);
			checkCoefficienteVano(component, "Ingresso", "Utilizzazione", 1.0);
			checkCoefficienteVano(component, "Portico", "Utilizzazione", 0.30);
			checkCoefficienteVano(component, "Servizi", "Utilizzazione", 1.0);
			checkCoefficienteVano(component, "Taverne interrate", "Utilizzazione", 0.50);
			checkCoefficienteVano(component, "Mansarde e sottotetti", "Utilizzazione", 0.50);
		}

		/// <summary>
		/// Looks up the row whose type is Utilizzazione and whose description matches. A missing
		/// description gives 0.0 rather than an error.
		/// </summary>
		public static double getCoeff(csiComponent component, string descrizione)
		{
			csiCoefficienteVanoStiImm p = (csiCoefficienteVanoStiImm)component.getObject(3052, "Tipo", "Utilizzazione", "Descrizione", descrizione);
			if (p != null)
				return p.Valore;
			return 0.0;
		}
		public override string objectName() { return "CoefficienteVanoStiImm"; }
		public override int csiType() { return 3052; }
		public override csiCheck getCheck(checkMode mode)
		{
			// A description already used with the same type is rejected only on insert, so an edited
			// row may keep its own pair. An empty description is rejected in every mode.
			if (mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione, "Tipo", Tipo) > 0)
				return csiCheck.getFalse("Descrizione già utilizzata");
			else if (Descrizione.Equals(""))
				return csiCheck.getFalse("Descrizione non assegnata");
			else
				return csiCheck.getTrue();
		}
		public override bool canLoadExternalData(int mode) { return true; }
		public override int getIcon(int mode) { return 264; }

		/// <summary>
		/// Overload that passes an empty criterion.
		/// </summary>
		public static void checkCoefficienteVano(csiComponent component, string Descrizione, string Tipo, double value)
		{
			checkCoefficienteVano(component, Descrizione, Tipo, value, "");
		}
		public static void checkCoefficienteVano(csiComponent component, string Descrizione, string Tipo, double value, string criterio)
		{
			// An existing description and type pair is left untouched, which makes repeated
			// seeding idempotent.
			csiCoefficienteVanoStiImm pIn = (csiCoefficienteVanoStiImm)component.getObject(3052, "Descrizione", Descrizione, "Tipo", Tipo);
			if (Object.Equals(pIn, null))
			{
				// The row is created and given defaults before the fields below are set. The
				// object is added to the component last.
				pIn = new csiCoefficienteVanoStiImm(component);
				pIn.createDataRow();
				pIn.setDefault();
				pIn.Descrizione = Descrizione;
				pIn.Tipo = Tipo;
				// This goes through the range-checked setter, and every seeded value from 0.25 to
				// 1.0 lies inside ]0;2].
				pIn.Valore = value;
				pIn.Criterio = criterio;
				component.addNewObject(pIn);
			}
		}
		[Description("Tipo di coefficiente"),
		Category("A) Generale"),
		TypeConverterAttribute(typeof(objStringConverter)),
		RefKeyAttribute(1, "Luminosità;Prospetto;Orientamento;Altezza;Utilizzazione")]
		public string Tipo
		{
			get
			{
				string value = getVarS("Tipo");
				for (int pos = 1; pos <= _ListofTipoCoefficiente.Length; pos++)
				{
					if (_ListofTipoCoefficiente[pos - 1] == value)
						return value;
				}
				return _ListofTipoCoefficiente[0];
			}
			// A value not in the list is silently ignored, so Tipo keeps its previous value.
			set
			{
				for (int pos = 1; pos <= _ListofTipoCoefficiente.Length; pos++)
				{
					if (_ListofTipoCoefficiente[pos - 1] == value)
						setVar("Tipo", _ListofTipoCoefficiente[pos - 1]);
				}
			}
		}
		[Description("Descrizione"),
		Category("A) Generale")]
		public string Descrizione
		{
			get
			{
				return getVarS("Descrizione");
			}
			set
			{
				setVar("Descrizione", value);
			}
		}
		[Description("Valore"),
		Category("A) Generale"),
		RangeAttribute("]0;2]")]
		public double Valore
		{
			get
			{
				return getVarD("Valore");
			}
			set
			{
				if (checkRange("Valore", value))
					setVar("Valore", value);
				else
					showRange("Valore");
			}
		}
		[Description("Criterio per la selezione automatica"),
		Category("A) Generale")]
		public string Criterio
		{
			get
			{
				// An unset criterion reads as an empty string.
				return getCheckString("Criterio", "");
			}
			set
			{
				setVar("Criterio", value);
			}
		}

		/// <summary>
		/// Makes Tipo a closed drop-down: standard values are supported and exclusive, so free text
		/// cannot be typed.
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
				// The list is supplied only for Tipo on this class. Any other property gets null.
				if (context.PropertyDescriptor.ComponentType.Name == "csiCoefficienteVanoStiImm" && context.PropertyDescriptor.Name == "Tipo")
					return new TypeConverter.StandardValuesCollection(_ListofTipoCoefficiente);
				return null;
			}
		}
	}
}
