/*
 * Declares an element with no properties of its own. It supplies a name, a type number and an
 * icon, keeps the base tooltip, and its setDefault copies whatever the component holds for that
 * type number over the base defaults.
 */
namespace selbeZa
{
    public class csiDepDisidratazione : csiElementoDep
    {
        public csiDepDisidratazione(csiComponent component) : base(component) { }
        public csiDepDisidratazione(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiDepDisidratazione(csiComponent component, int index, bool bInit) : base(component, index)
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
            return "DepDisidratazione";
        }
        public override int csiType()
        {
            return 290;
        }
        public override int getIcon(int mode)
        {
            return 292;
        }


    }
}
