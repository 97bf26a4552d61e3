/*
 * Declares a single contract: an implementer reports its association name as a string.
 */
namespace selbeZa
{
    public interface IAssociable
    {
        string getAssociationName();
    }
}
