/*
 * Regulation of a treatment-plant model (type 823): the single object that the plant's "Normativa"
 * command edits.
 */
namespace selbeZa
{
    public class csiDepNormativa : csiObject
    {
        public csiDepNormativa(csiComponent component) : base(component, 0)
        {
        }
        public csiDepNormativa(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName() { return "DepNormativa"; }
        public override int csiType() { return 823; }
        public override int getIcon(int mode) { return 14; }
        public override bool isSingle() { return true; }
    }
}
