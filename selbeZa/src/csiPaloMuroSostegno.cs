/*
 * Exposes seven public properties that read and write named values through the base getVarD,
 * getVarI and setVar calls, each keyed by its own property name, so the class keeps no fields of
 * its own. The Category attributes group them under catPosizione and catSforzi, and the "A)" and
 * "B)" prefixes make an alphabetically sorted property grid list the two groups in that order.
 */
using System.ComponentModel;

namespace selbeZa
{
	public class csiPaloMuroSostegno: csiObject
	{
		protected const string catPosizione = "A) Posizione";
		protected const string catSforzi = "B) Sforzi";

		/// <summary>
		/// Passes index 0 to the base and, unlike the indexed constructor, does not call init.
		/// </summary>
		public csiPaloMuroSostegno(csiComponent component)
			: base(component, 0)
		{
		}

		public csiPaloMuroSostegno(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}

		public override string objectName() { return "PaloMuroSostegno"; }
		/// <summary>
		/// Constant type code and icon number; neither depends on the object's stored values.
		/// </summary>
		public override int csiType() { return 539; }
		public override int getIcon(int mode) { return 200; }

		[Category(catPosizione)] public double x
		{ 
			get { return getVarD("x"); }
			set { setVar("x", value); }
		}

		[Category(catPosizione)] public double y
		{
			get { return getVarD("y"); }
			set { setVar("y", value); }
		}

		[Category(catPosizione)] public int filay
		{
			// This is the only integer value, so it reads through getVarI while the others use
			// getVarD.
			get { return getVarI("filay"); }
			set { setVar("filay", value); }
		}
		/// <summary>
		/// All four values in this category share one TypeConverter, which the grid uses to show
		/// and parse them as text.
		/// </summary>
		[Category(catSforzi)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double N
		{
			get { return getVarD("N"); }
			set { setVar("N", value); }
		}

		[Category(catSforzi)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double T
		{
			get { return getVarD("T"); }
			set { setVar("T", value); }
		}

		[Category(catSforzi)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Tx
		{
			get { return getVarD("Tx"); }
			set { setVar("Tx", value); }
		}

		[Category(catSforzi)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Ty
		{
			get { return getVarD("Ty"); }
			set { setVar("Ty", value); }
		}
	}
}
