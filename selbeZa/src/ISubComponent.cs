/*
 * Declares a contract for a part bound to a csiComponent through setComponent. It covers
 * registering objects, handling load and actions, printing documents, handling wizard data, and
 * returning status, extended properties and explorable data types.
 */
namespace selbeZa
{
    public interface ISubComponent
	{
		void setComponent(csiComponent component);
		void registerObjects();
		csiObject getObject(int ot_type, int index, bool bInit);
        bool ExecuteAction(object sender, int action, int param1, int param2, string param3);
		void OnLoad(bool bNew);
		string printDocument(int index, string title, int mode);
        string getStatusInfo();
        void initializeAccessSchema();
        string getExtendedProperty(csiObject csiObj, string propertyName, string parameters);
        void initWizardData(object data);
        void applyWizardData(object data);
        void setDefault(csiObject csiObj);
        object getCalc(int index);
        int[] getDataTypesExplore();
        /// <summary>
        /// Because commands is passed by ref, an implementer can change the caller's dictionary or
        /// replace the reference outright.
        /// </summary>
        void updateCommands(csiObject csiObj, ref System.Collections.Generic.Dictionary<string, csiActionCommand> commands);
        string getObjectName();
        string ToString();
    }
}
