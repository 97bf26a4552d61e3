/*
 * Extends IEdsView with a single call that adds a serie from a name string and a tipo string.
 */
namespace selbeZa
{
    public interface IEdsChartView : IEdsView
    {
        void addSerie(string Nome,string tipo);
    }
}
