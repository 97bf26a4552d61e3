/*
 * Defines the editable record for one outdoor-area coefficient. Its values live in the base
 * object's named variables, read with getVar* and written with setVar, not in fields of this
 * class. getCheck validates a record against the other records of the same type before it is
 * inserted. A nested converter limits Tipo in the property grid to the one entry in
 * _ListofTipoCoefficiente. Whole lists can also be imported from delimited text files that match
 * the import filter.
 */
using System;
using Microsoft.VisualBasic;
using System.ComponentModel;
namespace selbeZa
{
	public class csiCoefficienteAreaEsternaTabMil : csiObject
	{
		/// <summary>
		/// Passes index 0 to the base, so this overload always places the record at the first
		/// position.
		/// </summary>
		public csiCoefficienteAreaEsternaTabMil(csiComponent component) : base(component, 0)
		{
		}
		public csiCoefficienteAreaEsternaTabMil(csiComponent component, int index) : base(component, index)
		{
		}
		public csiCoefficienteAreaEsternaTabMil(csiComponent component, int index, bool bInit) : base(component, index)
		{
		}

		public override string objectName()
		{
			return "CoefficienteAreaEsternaTabMil";
		}

		public override int csiType()
		{
			return 3078;
		}
		/// <summary>
		/// Duplicates are searched only in insert mode, by counting stored records of this same
		/// type whose Descrizione is equal; an empty description fails in every mode. Example:
		/// inserting a second "Giardino" returns the "già utilizzata" failure before the empty
		/// check is reached.
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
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
		/// <summary>
		/// Text before the bar is the dialog label, which also gives the expected column order;
		/// after the bar come semicolon-separated file patterns.
		/// </summary>
		public override string getFilterImportData(int mode)
		{
			return "Tabella coefficienti (Tipo;Descrizione;Valore)|*.csv;*.dat;*.txt";
		}

		/// <summary>
		/// Entry 0 is also the fallback the Tipo getter passes to getCheckString.
		/// </summary>
		internal static string[] _ListofTipoCoefficiente = {"Utilizzazione"};

		private class objStringConverter : System.ComponentModel.StringConverter
		{
			public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}
			/// <summary>
			/// Marking the standard values exclusive stops the grid from accepting text that is not
			/// in the list.
			/// </summary>
			public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
			{
			return true;
			}
                public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Every property other than Tipo gets null, so only Tipo shows a drop-down list.
				if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(_ListofTipoCoefficiente);
                    return null;
			}
		}


		[Description("Tipo di coefficiente"), Category("A) Generale"), RefKey(1, "Utilizzazione"), TypeConverter(typeof(objStringConverter))]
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
		/// The range reads as an interval that excludes 0 and includes 2: 0.5 and 2 pass, while 0
		/// and 2.1 do not.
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
				// A rejected value is never stored; showRange is called and the previous value
				// stays.
				if (checkRange("Valore", value)) setVar("Valore", value);
				else showRange("Valore");
			}
		}
		[Description("Criterio per la selezione automatica"), Category("A) Generale")]
		public string Criterio
		{
			get
			{
				return getCheckString("Criterio", "");
			}
			set
			{
					setVar("Criterio", value);
			}
		}
	}
}
