/*
 * Defines anchor blocks that sit on a vertex of a pipe. add gives a new block a fresh data row and
 * defaults, registers it with the component, and only then inserts it into the pipe at the given
 * vertex. In draw mode 0 the blocks are hidden while the pressure-pipe display flag is off.
 */
using zenlelixSmartLibrary;

namespace selneNor
{
    public class zenlelixBloccoAncoraggio : zenlelixElementoInterno
    {
        public zenlelixBloccoAncoraggio(zenlelixComponent component) : base(component) { }
        /// <summary>
        /// Unlike the three-argument form called with true, this constructor never runs init.
        /// </summary>
        public zenlelixBloccoAncoraggio(zenlelixComponent component, int index) : base(component, index, false) { }
        public zenlelixBloccoAncoraggio(zenlelixComponent component, int index, bool bInit) : base(component, index, bInit)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {            
            base.setDefault();            
            Nome = component.getNextName(zenlelixType(), "BK");            
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName() { return "BloccoAncoraggio"; }
        public override string objectListName() { return "BlocchiAncoraggio"; }
        public override int zenlelixType() { return 152; }
        public override int getIcon(int mode) { return 1128; }

        public override bool canDraw(zenlelixDrawMode mode)
        {
            // The flag is a static on zenlelixCondottaPressione, so it hides every anchor block at
            // once; every other draw mode always draws them.
            if (mode.drawmode == 0 && !zenlelixCondottaPressione.bVisualizzaBlocchiAncoraggio) return false;
            return true;
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {            
            // Only command 1 in mode 0 gets its column list set; any other command is returned
            // unchanged.
            if (ac.cmd == 1)
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia;Posizione;Stile";
            return ac;
        }

        public static zenlelixBloccoAncoraggio add(zenlelixComponent component, zenlelixCondotta c, int vertice)
        {
            zenlelixBloccoAncoraggio a = new zenlelixBloccoAncoraggio(component);
            a.createDataRow();
            a.setDefault();
            // If the component rejects the object, null is returned and the pipe is left
            // untouched.
            if (component.addNewObject(a))
            {   
                c.inserisciElemento(a, vertice);
                return a;
            }
            else return null;
        }         
    }

}
