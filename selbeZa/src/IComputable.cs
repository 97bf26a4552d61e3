/*
 * Declares a contract built around csiCriterioComputo: one call resolves a criterio to a double,
 * and two others add csiVoceComputo and csiRigoComputo entries for a csiComponent.
 */
namespace selbeZa
{
    public interface IComputable
    {
        string getArticolo();
        double resolveCriterioComputo(csiCriterioComputo criterio);
        csiVoceComputo addVoceComputo(csiComponent component, csiCriterioComputo criterio);
        csiRigoComputo addRigoComputo(csiComponent component, csiVoceComputo voce, csiCriterioComputo criterio);
    }
}
