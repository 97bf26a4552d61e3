namespace selbeZa
{
    public interface ISubComponent
	{
		void setComponent(zenlelixComponent component);
		void registerObjects();
		zenlelixObject getObject(int ot_type, int index, bool bInit);
        bool ExecuteAction(object sender, int action, int param1, int param2, string param3);
		void OnLoad(bool bNew);
		string printDocument(int index, string title, int mode);
        string getStatusInfo();
        void initializeAccessSchema();
        string getExtendedProperty(zenlelixObject zenlelixObj, string propertyName, string parameters);
        void initWizardData(object data);
        void applyWizardData(object data);
        void setDefault(zenlelixObject zenlelixObj);
        object getCalc(int index);
        int[] getDataTypesExplore();
        void updateCommands(zenlelixObject zenlelixObj, ref System.Collections.Generic.Dictionary<string, zenlelixActionCommand> commands);
        string getObjectName();
        string ToString();
    }
}
