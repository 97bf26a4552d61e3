/*
 * Converts one angle, typed as text in the unit chosen by Tipo, into radians, grads, decimal
 * degrees and a degrees-minutes-seconds string. All values are stored through the base object's
 * named variables. Setting Tipo resets Valore to a zero written in that unit's format.
 * objStringConverter limits the Tipo grid entry to the four unit names. ExecuteAction sends action
 * 99 to recalc, which reads Valore and Tipo and writes all four result properties, using decimal
 * degrees as the value the other units are derived from.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace selbeZa
{
	public class csiCalcConversioniAngoli : csiObject
	{
		const string catInput = "A) Input";
		const string catRisultati = "B) Risultati" ;

		/// <summary>
		/// The order matters: the first entry is the default that the Tipo getter falls back to.
		/// </summary>
		static string[] _ListofTipoInput = new string[]
		{
			"Radianti", "Centesimali", "Sessadecimali", "Sessagesimali" 
		};

		public class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{ return true; }

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{ return true; }

			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Only a property named "Tipo" gets the list of unit names; any other property
				// using this converter gets null.
				if (context.PropertyDescriptor.Name == "Tipo") return new TypeConverter.StandardValuesCollection(_ListofTipoInput);
				return null;
			}
		}

		[System.ComponentModel.DisplayName("Tipo")]
		[System.ComponentModel.Description("Tipo di conversione")]
		[System.ComponentModel.Category(catInput)]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string Tipo
		{
			get { return getCheckString("Tipo", _ListofTipoInput[0]); }
			// Every assignment to Tipo overwrites Valore, so a value typed before the unit changes
			// is discarded.
			set { setVar("Tipo", value); onChangeTipo(); }
		}

		private void onChangeTipo()
		{
			switch(Tipo)
			{
				case "Radianti":
				case "Centesimali":
				case "Sessadecimali":
					Valore = "0";
					break;

				case "Sessagesimali":
					// This is the same degree, minute and second mark layout that recalc's parser
					// looks for.
					Valore = "0°0'0\"";
					break;
			}
		}

		[System.ComponentModel.Description("Valore")]
		[System.ComponentModel.Category(catInput)]
		public string Valore
		{
			get { return getVarS("Valore"); }
			set { setVar("Valore", value); }
		}

		[System.ComponentModel.Description("Radianti")]
		[System.ComponentModel.Category(catRisultati)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		[Decimal(4)]
		public double Radianti
		{
			get { return getVarD("Radianti"); }
			set { setVar("Radianti", value); }
		}
		
		[System.ComponentModel.Description("Centesimali")]
		[System.ComponentModel.Category(catRisultati)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		[Decimal(4)]
		public double Centesimali
		{
			get { return getVarD("Centesimali"); }
			set { setVar("Centesimali", value); }
		}

		[System.ComponentModel.Description("Sessadecimali")]
		[System.ComponentModel.Category(catRisultati)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		[Decimal(4)]
		public double Sessadecimali
		{
			get { return getVarD("Sessadecimali"); }
			set { setVar("Sessadecimali", value); }
		}

		[System.ComponentModel.Description("Sessagesimali")]
		[System.ComponentModel.Category(catRisultati)]
		public string Sessagesimali
		{
			get { return getVarS("Sessagesimali"); }
			set { setVar("Sessagesimali", value); }
		}

		public csiCalcConversioniAngoli(csiComponent component) : base(component, 0)
		{ }

		public csiCalcConversioniAngoli(csiComponent component, int index) : base(component, index)
		{ }

		public csiCalcConversioniAngoli(csiComponent component, int index, bool bInit) : base(component, index)
		{ }

		public override void setDefault()
		{
			base.setDefault();
		}

		public override string objectName()
		{
			return "CalcConversioniAngoli";
		}

		public override int csiType()
		{
			return 3318;
		}

		public override int getIcon(int mode)
		{
			return 1306;
		}

		public override bool isSingle()
		{
			return true;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string sKey = component.getCommandKey(getCommands(), action);
			switch (action)
			{
				// The action's string parameter is passed on to recalc as its name argument.
				case 99:
					this.recalc(param3);
					return true;
			}

			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		/// <summary>
		/// Splits decimal degrees into whole degrees, whole minutes and fractional seconds. For
		/// example, 30.5125 gives gradi 30, then 0.5125*60 = 30.75 gives minuti 30, then 0.75*60
		/// gives secondi 45, so the result is 30°30'45". Truncate rounds toward zero, so a negative
		/// angle gives negative parts.
		/// </summary>
		public string Sessagesimali2Sessadecimali(double angle) 
		{
			double gradi = Math.Truncate(angle); //parte intera: gradi
			double minuti = Math.Truncate((angle - gradi) * 60); //minuti
			double secondi = ((angle - gradi) * 60 - minuti) * 60; //secondi

			return ExtConvert.ToString(gradi)+"°"+ExtConvert.ToString(minuti)+"'"+ExtConvert.ToString(secondi)+"\"";
		}

		public override bool recalc(string name) 
		{
			double Valore = 0;
			// Text such as 30°30'45" fails to parse as a number and falls through to the
			// Sessagesimali branch. If Tipo is Sessagesimali but the text does parse, none of the
			// inner branches match and the results keep their previous values.
			if(double.TryParse(this.Valore, out Valore))
			{
				if (this.Tipo.Equals("Radianti")) 
				{
					Radianti = Valore;
					// For example, π/2 gives 90 degrees, and 90*10/9 gives 100 grads.
					Sessadecimali = Valore / Math.PI * 180d;
					Centesimali = Sessadecimali * 10d / 9d;
					Sessagesimali = Sessagesimali2Sessadecimali(Sessadecimali);
				}
				else if (this.Tipo.Equals("Centesimali")) 
				{
					Centesimali = Valore;
					// 200 grads equal 180 degrees, so 100 grads become 90 degrees.
					Sessadecimali = Valore * 180d / 200d;
					Radianti = Sessadecimali * Math.PI / 180d;
					Sessagesimali = Sessagesimali2Sessadecimali(Sessadecimali);
				}
				else if (this.Tipo.Equals("Sessadecimali")) 
				{
					Radianti = Valore * Math.PI / 180d;
					Sessadecimali = Valore;
					Centesimali = Sessadecimali * 10d / 9d;
					Sessagesimali = Sessagesimali2Sessadecimali(Sessadecimali);
				}
			}
			else if (this.Tipo.Equals("Sessagesimali"))
			{
				int gradi = this.Valore.IndexOf('°');
				int minuti = this.Valore.IndexOf('\'');
				int secondi = this.Valore.IndexOf('"');

				// The three marks must appear in the order degree, minute, second. In 30°30'45"
				// they sit at indices 2, 5 and 8. Otherwise no result is changed.
				double nGradi = 0, nMinuti = 0, nSecondi = 0;
				if (gradi >= 0 && secondi > minuti && minuti > gradi
					&& double.TryParse(this.Valore.Substring(0, gradi), out nGradi)
					&& double.TryParse(this.Valore.Substring(gradi + 1, minuti - gradi - 1), out nMinuti)
					&& double.TryParse(this.Valore.Substring(minuti + 1, secondi - minuti - 1), out nSecondi))
				{
					// For 30°30'45": 45/60 = 0.75, plus 30 gives 30.75, divided by 60 gives
					// 0.5125, and plus 30 gives 30.5125 degrees.
					Sessadecimali = ((((nSecondi / 60d) + nMinuti) / 60d) + nGradi);
					Radianti = Sessadecimali * Math.PI / 180d;
					Centesimali = Sessadecimali * 10d / 9d;
					// The typed text is kept as shown, not rebuilt by Sessagesimali2Sessadecimali.
					Sessagesimali = this.Valore;
				}
			}
			else
			{
				// This branch is reached when Valore is not a number and Tipo is not
				// Sessagesimali. It clears every result.
				this.Radianti		= 0.0;
				this.Sessadecimali	= 0.0;
				this.Centesimali	= 0.0;
				this.Sessagesimali	= "";
			}
			
			return true;
		}

	}
}
