/*
 * Marks the plant elements that are network nodes (manifolds, fittings, terminals, risers).
 */
namespace selbeZa
{
    public interface ICsiNodoImpianto
    {
    }
}
