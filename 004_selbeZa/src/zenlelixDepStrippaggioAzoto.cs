namespace selbeZa
{
    public class zenlelixDepStrippaggioAzoto : zenlelixElementoDep
    {
        public const string catAdduzione = "E) Adduzione";
        public const string catGriglia = "G) Griglia";
        public const string catVerifiche = "V) Verifiche";
        public zenlelixTerritorio territorio = null;
        public zenlelixObject impianto = null;
        public zenlelixDepStrippaggioAzoto(zenlelixComponent component) : base(component) { }
        public zenlelixDepStrippaggioAzoto(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }
        public zenlelixDepStrippaggioAzoto(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
            return "DepStrippaggioAzoto";
        }
        public override int zenlelixType()
        {
            return 288;
        }
        public override int getIcon(int mode)
        {
            return 292;
        }
    }
}
