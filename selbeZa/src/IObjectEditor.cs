/*
 * Declares an editor contract that lists classes and objects under a parent object, with a
 * bArchivio flag. It also looks up default, current and named objects and exposes a csiSwapData.
 */
namespace selbeZa
{
    public interface IObjectEditor
    {
        string objectName();
        object[] getClassObjects(object parentObj,bool bArchivio);
        object[] getObjects(object parentObj, string className, bool bArchivio);
        object getDefaultClass(string tipo);
        object getCurrentClass(string tipo);
        csiSwapData getSwap();
        /// <summary>
        /// Both calc and find take the sender and a variable name; calc returns a double and find
        /// returns a string.
        /// </summary>
        double calc(object sender, string varname, double value);
        string find(object sender, string varname, string value);
        bool isArchivio();
        int getArchivioMode(string key);
        object getObjectByName(string varname, string name);
    }
}
