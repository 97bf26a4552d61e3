/*
 * Calculator that takes JSON data and JSON commands and returns its result as a string.
 */
namespace selbeZa
{
    internal interface ICsiCalc
    {
        void csiSetData(string jsonData);
        void csiCalc(string jsonCmd);
        string csiGetResult();
    }
}
