/*
 * Defines a single options object for slabs that holds partial safety factors for concrete and
 * steel plus crack-check settings. Each property maps to a named variable. The two crack-check
 * strings default to the first entries of lists held by Solaio and SolaioLC, and a nested
 * converter offers those same lists as fixed drop-down choices.
 */
namespace selbeZa
{
	using System;
	using System.Windows;
	using System.ComponentModel.Design;
	using System.ComponentModel;

	public class csiOpzioniSLSolaio : csiObject
	{
		private const string catResistenza = "F1) Fattori di resistenza di calcolo Gamma";
		private const string catFessurazione = "F2) Verifica a Fessurazione";

		#region ------------------ PROPRETY

		[DisplayName("SLU per cls"), Description("SLU per cls"), Category(catResistenza)]
		public double SLU_fcd
		{
			get { return getVarD("SLU_fcd"); }
			set { setVar("SLU_fcd", value); }
		}
		[DisplayName("SLU per acciaio"), Description("SLU per acciaio"), Category(catResistenza)]
		public double SLU_fsd
		{
			get { return getVarD("SLU_fsd"); }
			set { setVar("SLU_fsd", value); }
		}
		[Description("Condizioni ambiente per SL fessurazione"), Category(catFessurazione)]
		[TypeConverter(typeof(objStringConverter))]
		public string SLF_ambiente
		{
			// When no valid value is stored, the getter returns the first entry of
			// Solaio._ListofTipoAmbiente.
			get { return getCheckString("SLF_ambiente", Solaio._ListofTipoAmbiente[0]); }
			set { setVar("SLF_ambiente", value); }
		}
		[Description("Tipo di armatura per SL fessurazione"), Category(catFessurazione)]
		[TypeConverter(typeof(objStringConverter))]
		public string SLF_armatura
		{
			get { return getCheckString("SLF_armatura", SolaioLC._ListofTipoArmatura[0]); }
			set { setVar("SLF_armatura", value); }
		}
		/// <summary>
		/// These limits have no setter, so only code that writes the variables directly can change
		/// them.
		/// </summary>
		[DisplayName("wlim quasi permanente"), Description("Apertura fessure limite in condizione quasi permanente"), Category(catFessurazione)]public double wlim_qp { get { return getVarD("wlim_qp"); } }
		[DisplayName("wlim frequente"), Description("Apertura fessure limite  in condizione frequente"), Category(catFessurazione)]public double wlim_freq { get { return getVarD("wlim_freq"); } }

		#endregion ------------------ PROPRETY

		#region --------------- RUNTIME	

		public csiOpzioniSLSolaio(csiComponent component)										: base(component, 0) {}
		/// <summary>
		/// Only this constructor runs init; the one-argument form passes index 0 and skips it.
		/// </summary>
		public csiOpzioniSLSolaio(csiComponent component, int index)							: base(component, index) {init(); }
		public override void init()
		{
			base.init();
		}

		public override void setDefault()
		{
			base.setDefault();			
			// The defaults are 1.5 for concrete and 1.15 for steel, applied after the base
			// defaults.
			SLU_fcd = 1.5; 
			SLU_fsd = 1.15;
		}

		public override String objectName() { return "OpzioniSLSolaio"; }
		public override int csiType()
		{
			return csiConst.ot_SolaioOpzLC;
		}
		/// <summary>
		/// Returning true marks the options as a single object in the component.
		/// </summary>
		public override bool isSingle()
		{
			return true;
		}
		public override bool recalc(string name)
		{
			if (name.Equals("SLF_ambiente") || name.Equals("SLF_armatura"))
			{
			}

			// Returns false whatever property name is passed.
			return false;
		}

		class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
			/// <summary>
			/// Exclusive values mean the grid offers only the listed entries and no free text.
			/// </summary>
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("SLF_ambiente")) return new TypeConverter.StandardValuesCollection(Solaio._ListofTipoAmbiente);
				else if (context.PropertyDescriptor.Name.Equals("SLF_armatura")) return new TypeConverter.StandardValuesCollection(SolaioLC._ListofTipoArmatura);
				return null;
			}
		}

        #endregion --------------- RUNTIME


    }
}
