/*
 * Adapts the component to the ISubComponent interface, with most members left as empty or
 * null-returning entries. Object lookup goes to the component's getObjectAutomatic, and loading
 * runs the conversion of old files. Printing is delegated to the main object declared for the
 * application that matches the model's file extension.
 */
using System;
using System.Collections.Generic;
using selneNor.core;

namespace selneNor
{
    public class edsApp : ISubComponent
    {
        private csiComponent component;

        public edsApp(csiComponent component)
        {
            this.component = component;
        }
        public void applyWizardData(object data)
        {
        }

        public bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            return true;
        }
        public object getCalc(int index)
        {
            return null;
        }

        public int[] getDataTypesExplore()
        {
            return null;
        }

        public string getExtendedProperty(csiObject csiObj, string propertyName, string parameters)
        {
            return null;
        }

        public csiObject getObject(int ot_type, int index, bool bInit)
        {
            // Returns null while no component has been set through the constructor or
            // setComponent.
            if (component != null)
                return component.getObjectAutomatic(ot_type, index);
            return null;
        }

        public string getStatusInfo()
        {
            return "";
        }

        public void initializeAccessSchema()
        {
        }

        public void initWizardData(object data)
        {
        }

        public void OnLoad(bool bNew)
        {
            try
            {
                // Any exception during conversion is caught and reported with a message, so OnLoad
                // returns normally.
                component.checkConvertFromOldFile();
            }
            catch
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile convertire il file alla nuova versione");
            }
        }

        public string printDocument(int index, string title, int mode)
        {
            // An empty string comes back when any of these holds: no application matches the
            // extension, its mainObject is empty, the name resolves to no type greater than 0, or
            // no object exists at index 1.
            csiApplicationInfo info = csiTaskManager.getDomainApplicationByExt(component.getModelExt());
            if (info != null && !info.mainObject.Equals(""))
            {
                int ot_type = component.getCsiTypeByName(info.mainObject);
                if (ot_type > 0)
                {
                    csiObject csiObj = component.getObjectAutomatic(ot_type, 1);
                    if (csiObj != null)
                        return csiObj.printDocument(index,title,mode);
                }
            }

            return "";
        }

        public void registerObjects()
        {
        }

        public void setComponent(csiComponent component)
        {
            this.component = component;
        }

        public void setDefault(csiObject csiObj)
        {
        }

        public void updateCommands(csiObject csiObj, ref Dictionary<string,csiActionCommand> commands)
        {
        }

        public string getObjectName()
        {
            // Also used by ToString, so the app code is what the object shows as text.
            return csiTaskManager.app.appInfo.code;
        }

        public override string ToString()
        {
            return getObjectName();
        }
    }

}
