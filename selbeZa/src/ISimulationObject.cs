/*
 * An implementer returns its simulation parameters as a string array.
 */
namespace selbeZa
{
    public interface ISimulationObject
    {
        string[] getSimulationParameters();
    }
}
