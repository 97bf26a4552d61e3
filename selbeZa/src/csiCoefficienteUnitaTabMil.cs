/*
 * Defines the editable record for one unit coefficient, whose kind is chosen from three types. It
 * follows the same pattern as the other coefficient tables: properties go through the base
 * object's named variables, and getCheck refuses empty descriptions and, on insert, descriptions
 * already used. A nested converter turns Tipo into a closed drop-down list. Lists in the
 * Tipo;Descrizione;Valore layout can be imported from text files.
 */
using System;
using Microsoft.VisualBasic;
using System.ComponentModel;
namespace selbeZa
{
	public class csiCoefficienteUnitaTabMil : csiObject
	{
		/// <summary>
		/// Always uses position 0 in the owning component.
		/// </summary>
		public csiCoefficienteUnitaTabMil(csiComponent component) : base(component, 0)
		{
		}
		public csiCoefficienteUnitaTabMil(csiComponent component, int index) : base(component, index)
		{
		}
		public csiCoefficienteUnitaTabMil(csiComponent component, int index, bool bInit) : base(component, index)
		{
		}

		public override string objectName()
		{
			return "CoefficienteUnitaTabMil";
		}

		public override int csiType()
		{
			return 3007;
		}
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			// The count query is limited to this record type, so the same description may still
			// appear in the room or outdoor-area tables. The duplicate test runs only for inserts,
			// so an existing record that is checked in another mode is not compared with the
			// others.
			if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0) return csiCheck.getFalse("Descrizione già utilizzata");
			else if (Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
			else return csiCheck.getTrue();
		}

		public override int getIcon(int mode)
		{
			return 1038;
		}
		public override bool canLoadExternalData(int mode)
		{
			return true;
		}
		public override string getFilterImportData(int mode)
		{
			return "Tabella coefficienti (Tipo;Descrizione;Valore)|*.csv;*.dat;*.txt";
		}

		/// <summary>
		/// Order matters: the first entry, "Funzionalità", is the fallback that the Tipo getter
		/// passes to getCheckString.
		/// </summary>
		internal static string[] _ListofTipoCoefficiente = {"Funzionalità","Piano","Destinazione"};

		private class objStringConverter : System.ComponentModel.StringConverter
		{
			public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}
			public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
			{
			return true;
			}
                public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// The list is offered only when the grid asks about the property named Tipo; all
				// others get null.
				if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(_ListofTipoCoefficiente);
                    return null;
			}
		}


		/// <summary>
		/// The RefKey string repeats the three list entries joined by semicolons.
		/// </summary>
		[Description("Tipo di coefficiente"), Category("A) Generale"), RefKey(1, "Funzionalità;Piano;Destinazione"), TypeConverter(typeof(objStringConverter))]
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
		/// Values at or below 0, and values above 2, are refused by checkRange.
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
				// The assignment is skipped when the check fails, so a record keeps its last valid
				// Valore.
				if (checkRange("Valore", value)) setVar("Valore", value);
				else showRange("Valore");
			}
		}
	}
}
