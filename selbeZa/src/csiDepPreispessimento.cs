/*
 * Defines a plant element type with no properties of its own. It reports its name, type code and
 * icon, and its index constructors call init unless bInit is false.
 */
using System.ComponentModel;
using System.Windows.Forms;
using selbeZa;

namespace selbeZa
{
	public class csiDepPreispessimento : csiElementoDep
	{
		public csiDepPreispessimento(csiComponent component) : base(component)
		{
		}

		public csiDepPreispessimento(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiDepPreispessimento(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		public override void setDefault()
		{
			base.setDefault();
			// Values from the component's stored object for this type code overwrite the base
			// defaults set just before.
			copyFrom(component.getObject(csiType()));
		}
		public override void init()
		{
			base.init();
		}

		#region Component
		public override string objectName()
		{
			return "DepPreispessimento";
		}

		public override int csiType()
		{
			return csiCsiType.DEP_PREISPESSIMENTO;
		}

		public override int getIcon(int mode)
		{
			return 292;
		}
		#endregion
	}
}
