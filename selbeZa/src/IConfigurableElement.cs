/*
 * Declares two string-array getters, one for modify and one for compare parameters.
 */
namespace selbeZa
{
    public interface IConfigurableElement
    {
        string[] getConfigurationParametersForModify();
        string[] getConfigurationParametersForCompare();
    }
}
