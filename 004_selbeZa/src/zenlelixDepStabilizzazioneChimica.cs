namespace selbeZa
{
    public class zenlelixDepStabilizzazioneChimica : zenlelixElementoDep
    {
        public zenlelixDepStabilizzazioneChimica(zenlelixComponent component) : base(component)
        {
        }
        public zenlelixDepStabilizzazioneChimica(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }
        public zenlelixDepStabilizzazioneChimica(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(this.component.getObject(this.zenlelixType()));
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
        public override int zenlelixType()
        {
            return 280;
        }
        public override int getIcon(int mode)
        {
            return 292;
        }
        public override string getTooltip(zenlelixDrawMode mode)
        {
            string tooltip = "Stabilizzazione chimica";
            return tooltip;
        }
    }
}
