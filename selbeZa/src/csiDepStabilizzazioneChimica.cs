/*
 * Chemical stabilization plant element with no properties of its own: it supplies its name, type
 * code, icon and tooltip, and its defaults come from the component's object stored under that type
 * code.
 */
namespace selbeZa
{
    public class csiDepStabilizzazioneChimica : csiElementoDep
    {
        /// <summary>
        /// Unlike the indexed constructors, this one does not run init.
        /// </summary>
        public csiDepStabilizzazioneChimica(csiComponent component) : base(component)
        {
        }
        public csiDepStabilizzazioneChimica(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiDepStabilizzazioneChimica(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Copies after the base reset, so the stored object's values override the base
            // defaults.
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
            return "DepStabilizzazioneChimica";
        }
        public override int csiType()
        {
            return 280;
        }
        public override int getIcon(int mode)
        {
            return 292;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string tooltip = "Stabilizzazione chimica";
            return tooltip;
        }
    }
}
