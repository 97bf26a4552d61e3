/*
 * A model object as the component hands it out through getIObject.
 */
namespace selbeZa
{
    public interface IObject
    {
    }
}
