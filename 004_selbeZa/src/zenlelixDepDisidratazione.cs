namespace selbeZa
{
    public class zenlelixDepDisidratazione : zenlelixElementoDep
    {
        public zenlelixDepDisidratazione(zenlelixComponent component) : base(component) { }
        public zenlelixDepDisidratazione(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }
        public zenlelixDepDisidratazione(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "DepDisidratazione";
        }
        public override int zenlelixType()
        {
            return 290;
        }
        public override int getIcon(int mode)
        {
            return 292;
        }


    }
}
