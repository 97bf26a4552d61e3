/*
 * Nitrogen stripping plant element that supplies its name, type code and icon and takes its
 * defaults from the component's object for that type code. It declares three category names and
 * two public references, territorio and impianto, which start null.
 */
namespace selbeZa
{
    public class csiDepStrippaggioAzoto : csiElementoDep
    {
        public const string catAdduzione = "E) Adduzione";
        public const string catGriglia = "G) Griglia";
        public const string catVerifiche = "V) Verifiche";
        public csiTerritorio territorio = null;
        public csiObject impianto = null;
        /// <summary>
        /// Does not call init; the indexed constructors do, the last one only when bInit is true.
        /// </summary>
        public csiDepStrippaggioAzoto(csiComponent component) : base(component) { }
        public csiDepStrippaggioAzoto(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiDepStrippaggioAzoto(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
        }
        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "DepStrippaggioAzoto";
        }
        public override int csiType()
        {
            return 288;
        }
        public override int getIcon(int mode)
        {
            return 292;
        }
    }
}
