/*
 * Declares an element with no properties of its own. It overrides only its name, type number, icon
 * and a fixed tooltip, and setDefault copies whatever the component holds for that type number
 * over the base defaults. The one-argument constructor skips init, and the others run it unless
 * bInit is false.
 */
namespace selbeZa
{
    public class csiDepDisoleazione : csiElementoDep
    {
        public csiDepDisoleazione(csiComponent component) : base(component)
        {
        }
        public csiDepDisoleazione(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiDepDisoleazione(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(this.component.getObject(this.csiType()));
        }
        public override void init()
        {
            base.init();
        }
        
        #region Proprieta'...
        #endregion
        
        public override string objectName()
        {
            return "DepDisoleazione";
        }
        public override int csiType()
        {
            return 286;
        }
        public override int getIcon(int mode)
        {
            return 292;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string tooltip = "Disoleazione";
            return tooltip;
        }
    }
}
