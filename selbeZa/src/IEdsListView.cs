/*
 * Extends IEdsView with calls to check, add and remove string filters.
 */
namespace selbeZa
{
    public interface IEdsListView : IEdsView
    {
        bool checkFilter(string filter);
        void addFilter(string filter);
        void removeFilter(string filter);
    }
}
