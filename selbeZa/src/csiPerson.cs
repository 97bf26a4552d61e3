/*
 * Defines an element with the fixed type code 3180, icon 1188 and its name as tooltip. setDefault
 * first copies values from the object the component returns for that type code, then takes the
 * next name the component hands out for it.
 */
using System;
using selbeZa;

namespace selbeZa
{
	public class csiPerson : csiElement, IEdsMobileT
	{
		public csiPerson(csiComponent component) : base(component) { }
		public csiPerson(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		/// <summary>
		/// Passing false skips init(), so only the base constructor runs.
		/// </summary>
		public csiPerson(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		#region Class methods
		public override void setDefault()
		{
			base.setDefault();
			copyFrom(component.getObject(csiType()));
			Nome = component.getNextName(csiType(), "");
		}
		#endregion

		#region Base definition properties
		public override String objectName()
		{
			return "Persona";
		}

		public override int csiType()
		{
			return 3180;
		}

		public override int getIcon(int mode)
		{
			return 1188;
		}

		public override String getTooltip(csiDrawMode mode)
		{
			return Nome;
		}
		#endregion
	}
}
