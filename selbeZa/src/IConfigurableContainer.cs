/*
 * An implementer returns a string array from getConfigurationElementsForModify, its one member.
 */
namespace selbeZa
{
    public interface IConfigurableContainer
    {
        string[] getConfigurationElementsForModify();
    }
}
