/*
 * Defines the load fitting, a plant fitting with type code 543, icon 1217 and branch type 479. It
 * may be positioned in a room, a floor or a load branch.
 */
namespace selbeZa
{
	public class csiRaccordoCarico : csiRaccordoImpianto
	{
		public csiRaccordoCarico(csiComponent component) : base( component) {}
		public csiRaccordoCarico(csiComponent component, int index) : base( component, index) { init(); }
		public csiRaccordoCarico(csiComponent component, int index, bool bInit) : base( component, index) { if (bInit) init(); }
		public override void init()
		{
			base.init();
			// Replaces the position types set by the base init, so it must run after base.init().
			_ListofTipoPosizione = new string[] { "Vano", "Piano", "DiramazioneCarico" };
		}
		public override void setDefault()
		{
			base.setDefault();
		}
		public override string objectName() { return "RaccordoCarico"; }
		public override string objectListName() { return "RaccordiCarico"; }
		public override int csiType() { return 543; }
		public override int getIcon(int mode) { return 1217; }
		
		public override int getTipoDiramazione() { return 479; }
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// For insert command 1 in mode 0, the insert columns are limited to name, tipologia
			// and style.
			if (ac.cmd == 1) { //insert
				if (ac.mode == 0) ac.columns = "Nome;Tipologia;Stile";
			}
			return ac;
		}
	}
}
