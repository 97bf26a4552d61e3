/*
 * A gas manhole/meter node (type 284, "PozzettoGas"): the origin of the gas risers of the plant.
 * addsToSchema places it in the plant schema under the lowest floor.
 */
namespace selbeZa
{
    public class csiPozzettoGas : csiPozzetto
    {
        public csiPozzettoGas(csiComponent component) : base(component) { }
        public csiPozzettoGas(csiComponent component, int index) : base(component, index) { }

        public override string objectName()
        {
            return "PozzettoGas";
        }

        public override string objectListName()
        {
            return "PozzettiGas";
        }

        public override int csiType()
        {
            return 284;
        }

        /// <summary>
        /// aggiunge allo schema il pozzetto di origine, sotto il piano più basso
        /// </summary>
        public static csiPozzettoGas addsToSchema(csiComponent component)
        {
            csiObject[] piani = component.getObjects(csiElement.__OT_PIANO);
            if (piani == null || piani.Length == 0) return null;
            csiPozzettoGas p = new csiPozzettoGas(component);
            p.createDataRow();
            p.setDefault();
            int i = component.getDataCount(284);
            p.setPoint(new point3D(i * 10, piani[0].getVarD(csiObject.__PROP_QUOTAPC) - 1, 0), true);
            component.addNewObject(p);
            return p;
        }
    }
}
