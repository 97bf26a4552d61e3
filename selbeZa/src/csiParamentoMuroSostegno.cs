/*
 * Exposes a retaining-wall stem object's results as read-only doubles. Each value is read from the
 * base object's named variables under a key equal to the property's name. The attributes set each
 * value's unit and its group in a property grid. The constructors differ only in whether init
 * runs.
 */
using System.ComponentModel;

namespace selbeZa
{
	public class csiParamentoMuroSostegno : csiStrutturaAMensolaMuroSostegno
	{
		/// <summary>
		/// This constructor uses index 0 and, unlike the others, never calls init.
		/// </summary>
		public csiParamentoMuroSostegno(csiComponent component)
			: base(component, 0)
		{
		}

		public csiParamentoMuroSostegno(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}

		/// <summary>
		/// Passing bInit false skips init.
		/// </summary>
		public csiParamentoMuroSostegno(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit)
				init();
		}

		public override string objectName() { return "ParamentoMuroSostegno"; }
		public override int csiType() { return 468; }
		public override int getIcon(int mode) { return 233; }

		[SdMAttribute(uSdM.MPa, uSdM.MPa)]
		[Description("Pressione")]
		[Category("A) Generale")]
		public double p
		{
			get { return getVarD("p"); }
		}

		[SdMAttribute(uSdM.kN, uSdM.kN)]
		[Description("Sforzo normale")]
		[Category("V1) Verifica a flessione più gravosa")]
		public double N
		{
			get { return getVarD("N"); }
		}

		/// <summary>
		/// Only Ntens formats its display through selneNorDoubleConverter.
		/// </summary>
		[SdMAttribute(uSdM.kN, uSdM.kN)]
		[Description("Sforzo normale")]
		[Category("V3) Verifica tensionale più gravosa")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Ntens
		{
			get { return getVarD("Ntens"); }
		}

		[SdMAttribute(uSdM.kN, uSdM.kN)]
		[Description("Nu")]
		[Category("V1) Verifica a flessione più gravosa")]
		public double Nu
		{
			get { return getVarD("Nu"); }
		}
	}
}
