/*
 * An excavation trench (type 171, "TrinceaScavo"): a buried linear element whose excavation
 * sections at the vertices give the areas that a profile stretch (TrattoProfilo) between two
 * trenches uses for its cut and fill volumes.
 */
using System;

namespace selbeZa
{
    public class csiTrinceaScavo : csiEMTIInterrato
    {
        public csiTrinceaScavo(csiComponent component) : base(component) { }
        public csiTrinceaScavo(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "TrinceaScavo"; }
        public override string objectListName() { return "TrinceeScavo"; }
        public override int csiType() { return 171; }

        /// <summary>
        /// area di scavo della sezione al vertice v (0 se il vertice non ha sezione)
        /// </summary>
        public double getAreaScavo(int v)
        {
            csiSezioneScavo sez = getSezioneScavo(v);
            if (Object.Equals(sez, null)) return 0;
            sez.calcolaAree();
            return sez.Ascavo;
        }
    }
}
