/*
 * Defines a plant element type that adds no properties of its own. It takes its data and behaviour
 * from csiElementoDep and supplies only its name, type code and icon. The index constructors call
 * init unless bInit is false, and the component-only constructor never does.
 */
using System.ComponentModel;
using System.Windows.Forms;
using selbeZa;

namespace selbeZa
{
	public class csiDepDenitrificazione : csiElementoDep
	{
		public csiTerritorio territorio = null;

		public csiObject impianto = null;
		public const string catAdduzione = "E) Adduzione";
		public const string catGriglia = "G) Griglia";
		public const string catVerifiche = "V) Verifiche";
		
		public csiDepDenitrificazione(csiComponent component) : base(component)
		{
		}

		public csiDepDenitrificazione(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiDepDenitrificazione(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		public override void setDefault()
		{
			base.setDefault();
			// The base reset runs first, so the values copied from the component's stored object
			// for this type code overwrite it.
			copyFrom(component.getObject(csiType()));
		}
		public override void init()
		{
			base.init();
		}

		#region Component
		public override string objectName()
		{
			return "DepDenitrificazione";
		}

		public override int csiType()
		{
			return csiCsiType.DEP_DENITRIFICAZIONE;
		}

		public override int getIcon(int mode)
		{
			return 292;
		}
		#endregion
	}
}
