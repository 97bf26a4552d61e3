/*
 * Defines the editable record for one room coefficient, of five possible kinds. Values are kept in
 * the base object's named variables. A record passes getCheck only with a non-empty description
 * that, when inserted, no other record of this type already has. Tipo is limited to the five
 * entries through a nested converter. Criterio holds a selection criterion, and it is the only one
 * of these coefficient tables whose import filter lists that fourth column.
 */
using System;
using Microsoft.VisualBasic;
using System.ComponentModel;
namespace selbeZa
{
	public class csiCoefficienteVanoTabMil : csiObject
	{
		/// <summary>
		/// Always uses position 0 in the owning component.
		/// </summary>
		public csiCoefficienteVanoTabMil(csiComponent component) : base(component, 0)
		{
		}
		public csiCoefficienteVanoTabMil(csiComponent component, int index) : base(component, index)
		{
		}
		public csiCoefficienteVanoTabMil(csiComponent component, int index, bool bInit) : base(component, index)
		{
		}

		public override string objectName()
		{
			return "CoefficienteVanoTabMil";
		}

		public override int csiType()
		{
			return 3008;
		}
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			// The first branch applies only to inserts and counts records of type 3008 with the
			// same Descrizione. Example: a new record with description "Sud" fails if one "Sud"
			// already exists; an edited one is checked only for an empty description.
			if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0) return csiCheck.getFalse("Descrizione già utilizzata");
			else if (Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
			else return csiCheck.getTrue();
		}

		public override int getIcon(int mode)
		{
			return 264;
		}
		public override bool canLoadExternalData(int mode)
		{
			return true;
		}
		public override string getFilterImportData(int mode)
		{
			// The label names four columns, ending with Criterio, in the order expected from the
			// import file.
			return "Tabella coefficienti (Tipo;Descrizione;Valore;Criterio)|*.csv;*.dat;*.txt";
		}

		/// <summary>
		/// Entry 0, "Luminosità", is the fallback the Tipo getter passes to getCheckString.
		/// </summary>
		internal static string[] _ListofTipoCoefficiente = {"Luminosità", "Prospetto", "Orientamento", "Altezza", "Utilizzazione"};

		private class objStringConverter : System.ComponentModel.StringConverter
		{
			public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}
			/// <summary>
			/// An exclusive list means values typed by hand outside these five are not accepted by
			/// the grid.
			/// </summary>
			public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
			{
			return true;
			}
                public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(_ListofTipoCoefficiente);
                    return null;
			}
		}


		/// <summary>
		/// The RefKey string lists the same five entries as the array, separated by semicolons.
		/// </summary>
		[Description("Tipo di coefficiente"), Category("A) Generale"), RefKey(1, "Luminosità;Prospetto;Orientamento;Altezza;Utilizzazione"), TypeConverter(typeof(objStringConverter))]
		public string Tipo
		{
			get
			{
				return getCheckString("Tipo", _ListofTipoCoefficiente[0]);
			}
			set
			{
                    setVar("Tipo", value);
			}
		}
		[Description("Descrizione"), Category("A) Generale")]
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
		/// <summary>
		/// Accepted interval: greater than 0, up to and including 2.
		/// </summary>
		[Description("Valore"), Category("A) Generale"), Range("]0;2]"),TypeConverter(typeof(selneNorDoubleConverter))]
		public double Valore
		{
			get
			{
				return getVarD("Valore");
			}
			set
			{
				// Out-of-range input triggers showRange and is dropped.
				if (checkRange("Valore", value)) setVar("Valore", value);
				else showRange("Valore");
			}
		}
		[Description("Criterio per la selezione automatica"), Category("A) Generale")]
		public string Criterio
		{
			get
			{
				// Passes an empty string as the fallback to getCheckString.
				return getCheckString("Criterio", "");
			}
			set
			{
					setVar("Criterio", value);
			}
		}
	}
}
