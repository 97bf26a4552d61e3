/*
 * Holds one year of a cash flow: the year, the amount, its discount coefficient and the discounted
 * amount, shown in the property grid under one category. Only Flusso has a setter, so the grid
 * lets the user edit just the amount and shows the rest read-only.
 */
using System.ComponentModel;

namespace selbeZa
{
	public class csiFlussoAnnuale : csiObject
	{
		public csiFlussoAnnuale(csiComponent component) : base(component, 0) { }
		public csiFlussoAnnuale(csiComponent component, int index) : base(component, index) { }
		public csiFlussoAnnuale(csiComponent component, int index, bool bInit) : base(component, index)
		{
			// init runs only when bInit is true.
			if (bInit)
				init();
		}

		public override string objectName() { return "FlussoAnnuale"; }
		public override int csiType() { return 3055; }
		[Description("Anno"),
		Category("A) Generale")]
		public int Anno
		{
			get
			{
				return getVarI("Anno");
			}
		}
		[Description("Flusso [euro]"),
		Category("A) Generale")]
		public double Flusso
		{
			get
			{
				return getVarD("Flusso");
			}
			set
			{
				setVar("Flusso", value);
			}
		}
		/// <summary>
		/// Shown with four decimals.
		/// </summary>
		[TypeConverterAttribute(typeof(selneNorDoubleConverter)),
		Description("Coefficiente di sconto"),
		Category("A) Generale"),
		DecimalAttribute(4)]
		public double Sconto
		{
			get
			{
				return getVarD("Sconto");
			}
		}
		/// <summary>
		/// Shown with two decimals.
		/// </summary>
		[TypeConverterAttribute(typeof(selneNorDoubleConverter)),
		Description("Flusso scontato [euro]"),
		Category("A) Generale"),
		DecimalAttribute(2)]
		public double FlussoScontato
		{
			get
			{
				return getVarD("FlussoScontato");
			}
		}
	}
}
