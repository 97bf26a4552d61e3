/*
 * Defines anchor blocks that sit on a vertex of a pipe. add gives a new block a fresh data row and
 * defaults, registers it with the component, and only then inserts it into the pipe at the given
 * vertex. In draw mode 0 the blocks are hidden while the pressure-pipe display flag is off.
 */

namespace selbeZa
{
    public class csiBloccoAncoraggio : csiElementoInterno
    {
        public csiBloccoAncoraggio(csiComponent component) : base(component) { }
        /// <summary>
        /// Unlike the three-argument form called with true, this constructor never runs init.
        /// </summary>
        public csiBloccoAncoraggio(csiComponent component, int index) : base(component, index, false) { }
        public csiBloccoAncoraggio(csiComponent component, int index, bool bInit) : base(component, index, bInit)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {            
            base.setDefault();            
            Nome = component.getNextName(csiType(), "BK");            
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName() { return "BloccoAncoraggio"; }
        public override string objectListName() { return "BlocchiAncoraggio"; }
        public override int csiType() { return 152; }
        public override int getIcon(int mode) { return 1128; }

        public override bool canDraw(csiDrawMode mode)
        {
            // The flag is a static on csiCondottaPressione, so it hides every anchor block at
            // once; every other draw mode always draws them.
            if (mode.drawmode == 0 && !csiCondottaPressione.bVisualizzaBlocchiAncoraggio) return false;
            return true;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {            
            // Only command 1 in mode 0 gets its column list set; any other command is returned
            // unchanged.
            if (ac.cmd == 1)
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia;Posizione;Stile";
            return ac;
        }

        public static csiBloccoAncoraggio add(csiComponent component, csiCondotta c, int vertice)
        {
            csiBloccoAncoraggio a = new csiBloccoAncoraggio(component);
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
