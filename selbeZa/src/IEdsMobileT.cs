/*
 * Marks a model element that moves (a person, type 3180): csiPerson is its one implementer and adds no members to it.
 */
namespace selbeZa
{
    public interface IEdsMobileT
    {
    }
}
