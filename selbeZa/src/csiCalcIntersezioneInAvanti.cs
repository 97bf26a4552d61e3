/*
 * Finds point P from known points A and B and the angles BAP and ABP through
 * Topo.calcIntersezioneInAvanti, then stores P's east and north coordinates in EstP and NordP;
 * "@create" returns true without computing anything.
 */
using System;

namespace selbeZa
{
    public class csiCalcIntersezioneInAvanti : csiCalcIntersezione
    {
        public csiCalcIntersezioneInAvanti(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcIntersezioneInAvanti(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override string objectName()
        {
            return "CalcIntersezioneInAvanti";
        }

        public override int csiType()
        {
            return 3304;
        }

        public override bool recalc(string name)
        {
            if (name.Equals("@create")) return true;
            tPoint PA = new tPoint(EstA, NordA);
            tPoint PB = new tPoint(EstB, NordB);

            tPoint P = Topo.calcIntersezioneInAvanti(PA, PB, new tAngle(BAP), new tAngle(ABP));
            // A null intersection returns false and leaves EstP and NordP as they were.
            if (object.Equals(P, null))
                return false;
            EstP = P.E();
            NordP = P.N();
            return true;
        }
    }
}
