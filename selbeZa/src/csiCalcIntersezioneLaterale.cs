/*
 * Follows the same steps as the forward intersection but calls Topo.calcIntersezioneLaterale:
 * points A and B and the angles BAP and ABP give P, which is written to EstP and NordP. The
 * one-argument constructor skips init, while the indexed one runs it.
 */
using System;

namespace selbeZa
{
    public class csiCalcIntersezioneLaterale : csiCalcIntersezione
    {
        public csiCalcIntersezioneLaterale(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcIntersezioneLaterale(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override string objectName()
        {
            return "CalcIntersezioneLaterale";
        }

        public override int csiType()
        {
            return 3303;
        }

        public override bool recalc(string name)
        {
            if (name.Equals("@create")) return true;
            tPoint PA = new tPoint(EstA, NordA);
            tPoint PB = new tPoint(EstB, NordB);

            tPoint P = Topo.calcIntersezioneLaterale(PA, PB, new tAngle(BAP), new tAngle(ABP));
            // When no point comes back, recalc returns false and EstP and NordP keep their old
            // values.
            if (object.Equals(P, null))
                return false;
            EstP = P.E();
            NordP = P.N();
            return true;
        }
    }
}
