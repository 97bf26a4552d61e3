/*
 * A treatment-plant lifting compartment registered under type code 272, with icon 300 and a fixed
 * tooltip, built on the shared compartment element base. Its defaults are the base defaults
 * followed by a copy of the object the component holds for the same type code.
 */
using System.Data.OleDb;

namespace selneNor
{
    public class csiDepSollevamento : csiElementoDep, ICsiInsert, ICsiPoint , ICsiObject
    {
        public csiDepSollevamento(csiComponent component) : base(component) { }
        public csiDepSollevamento(csiComponent component, int index) : base(component, index) { }
        public csiDepSollevamento(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) this.init(); }
        public override void setDefault()
        {
            base.setDefault();
            // This runs after the base defaults, so values copied from the component's object for
            // type 272 are applied last.
            this.copyFrom(component.getObject(this.csiType()));
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "DepSollevamento";
        }
        public override int csiType()
        {
            return 272;
        }
        public override int getIcon(int mode)
        {
            return 300;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string tooltip = "Comparto di Sollevamento";
            return tooltip;
        }
    }
}
