/*
 * A contour line of the territory (type 611, "CurvaDiLivello"), drawn by the user with the typology
 * "Territorio.curve"; the DTM counts them (Cdl) and the triangulation reads them with the points.
 */
namespace selbeZa
{
    public class csiCurvaDiLivello : csiElement
    {
        public csiCurvaDiLivello(csiComponent component) : base(component)
        {
        }

        public csiCurvaDiLivello(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override string objectName()
        {
            return "CurvaDiLivello";
        }

        public override string objectListName()
        {
            return "CurveDiLivello";
        }

        public override int csiType()
        {
            return 611;
        }
    }
}
