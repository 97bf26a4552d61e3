/*
 * Declares a flow element with no behaviour of its own. Its constructors, init and setDefault only
 * forward to csiDistributionFlowElement, and only the three-argument constructor runs init, when
 * bInit is true.
 */
using System.Drawing.Design;

namespace selbeZa
{
    public class csiFlowTerminal : csiDistributionFlowElement
    {
        public csiFlowTerminal(csiComponent component)
            : base(component, 0)
        {
        }
        public csiFlowTerminal(csiComponent component, int index)
            : base(component, index)
        {
        }
        public csiFlowTerminal(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
    }

}
