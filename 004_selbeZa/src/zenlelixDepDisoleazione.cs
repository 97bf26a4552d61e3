namespace selbeZa
{
    public class zenlelixDepDisoleazione : zenlelixElementoDep
    {
        public zenlelixDepDisoleazione(zenlelixComponent component) : base(component)
        {
        }
        public zenlelixDepDisoleazione(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }
        public zenlelixDepDisoleazione(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
            return "DepDisoleazione";
        }
        public override int zenlelixType()
        {
            return 286;
        }
        public override int getIcon(int mode)
        {
            return 292;
        }
        public override string getTooltip(zenlelixDrawMode mode)
        {
            string tooltip = "Disoleazione";
            return tooltip;
        }
    }
}
