/*
 * Defines a heating valve with type code 196. It can be placed on a heating branch, riser or
 * manifold, and is named automatically with the next free name for its type. It adds two
 * calculation inputs: a localized loss coefficient and a volumetric flow coefficient, both stored
 * by name in the object's variables.
 */
using selneNor.core;

namespace selneNor
{
	public class csiValvolaTermico : csiValvolaImpianto
	{
		public csiValvolaTermico(csiComponent component) : base( component) {}
		/// <summary>
		/// Passes false so the base does not initialize, and then runs this class's init once,
		/// which also calls base.init.
		/// </summary>
		public csiValvolaTermico(csiComponent component, int index) : base( component, index, false) { init(); }
		public csiValvolaTermico(csiComponent component, int index, bool bInit) : base( component, index, bInit) { if (bInit) init(); }
		public override void init()
		{
			base.init();
			// These position types replace the list set by the base init.
			_ListofTipoPosizione = new string[] { "DiramazioneTermico", "ColonnaMontanteTermico", "CollettoreTermico" };
		}

		public override void setDefault()
		{
			base.setDefault();
			Nome = component.getNextName(csiType(), "");
		}
		public override string objectName() { return "ValvolaTermico"; }
		public override string objectListName() { return "ValvolaTermico"; }
		public override int csiType() { return 196; }

		[System.ComponentModel.DisplayName("Coeff. perdita localizzata")]
		[System.ComponentModel.Description("Coefficiente di perdita localizzata" + "\r\nL'effettiva perdita verrà calcolata con la formula H=csiLoc*V^2/2g")]
		[System.ComponentModel.Category("D) Calcolo")]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double csiLoc { get { return getVarD("csiLoc"); } set { setVar("csiLoc", value); } }

		[SdM(uSdM.mc_h, uSdM.mc_h)]
		[System.ComponentModel.DisplayName("Coefficiente volumetrico valvole")]
		[System.ComponentModel.Description("Coefficiente volumetrico valvole sulla diramazione")]
		[System.ComponentModel.Category("D) Calcolo")]
		public double Kv { get { return getVarD("Kv"); } set { setVar("Kv", value); } }
	}
}
