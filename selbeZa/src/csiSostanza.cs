/*
 * Defines a catalogue substance that holds only a name, stored in the base object's named
 * variables under the key Nome. loadExternalData reads every Sostanza entry under an EdsDataSet
 * root and takes the text of its Nome child. For each named entry it asks the component for a new
 * object with the type code that csiType returns, sets the name and adds the object to the
 * component.
 */
using selbeZa;//da4 115
using System;//da4 116
using System.Collections;//da4 117
using System.Collections.Generic;//da4
using System.Xml;//da4 118

namespace selbeZa//da4 120
{
    public class csiSostanza : csiObject//da4 121
    {
        public csiSostanza(csiComponent component)//da4 122
            : base(component, 0)//da4 123
        { }//da4 124
        public csiSostanza(csiComponent component, int index)//da4 125
            : base(component, index)//da4 126
        { }//da4 127      
        public override string objectName()//da4 128
        {
            return "Sostanza";
        }
        public override string objectListName()//da4 145
        {
            return "Sostanze";
        }
        public override int csiType()//da4 149
        {
            // loadExternalData passes this same 237 to component.getObject to create imported
            // substances.
            return 237;
        }
        public override int getIcon(int mode)//da4 151
        {
            return 390;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)//da4 159
        {
            return csiCheck.getTrue();
        }
        #region "DATI ESTERNI" //da4 190
        public override bool canLoadExternalData(int mode)//da4 191
        {
            // Only mode 0 offers the import.
            if (mode == 0) return true;
            else return false;
        }
        public override Boolean loadExternalData(String filename)//da4 193
        {
            // The suffix test is case-sensitive: a name ending in .XML returns false without
            // reading the file.
            if (!filename.EndsWith(".xml")) return false;
            XmlDocument objDoc = new XmlDocument();
            XmlNodeList objDatiNodeList;
            try
            {
                objDoc.Load(filename);//da4 206
            }
            catch (Exception excErr)
            {
                // A load failure becomes a warning on the component and the method returns false.
                component.addWarning("Errore nel caricamento sostanze: " + excErr.Message);
                return false;
            }
            //da4 208
            objDatiNodeList = objDoc.SelectNodes(@"EdsDataSet");//da4 209
            // A document whose root is not EdsDataSet ends the import with true and creates
            // nothing.
            if (objDatiNodeList.Count == 0) return true;
            else
            {
                //da4 211
                component.executeProcess = 0;
                component.executeProcessLabel = "Caricamento dati";

                objDatiNodeList = objDoc.SelectNodes(@"EdsDataSet/Sostanza");//da4 215
                foreach (XmlNode objNode in objDatiNodeList)//da4 217
                {
                    String pNome = "";
                    component.executeProcessLabel = "Caricamento dati " + objNode.InnerText;
                    // Only the Nome child is read; if it repeats, the last value wins.
                    foreach (XmlNode objColumnNode in objNode.ChildNodes)
                    {
                        if (objColumnNode.Name.Equals("Nome")) pNome = objColumnNode.InnerText;
                    }
                    try
                    {
                        if (!pNome.Equals(""))
                        {
                            // A null result skips the entry; a cast failure is caught by the catch,
                            // which adds a warning, so the loop moves on to the next entry.
                            csiSostanza objNew = (csiSostanza)component.getObject(237, 0);
                            if (!Object.Equals(objNew, null))
                            {
                                objNew.createDataRow();
                                // Defaults are applied first, then the name from the file replaces
                                // the default name.
                                objNew.setDefault();
                                objNew.Nome = pNome;
                                component.addNewObject(objNew);
                            }
                        }
                    } catch (Exception excErr)
                    {
                        component.addWarning("Errore nel caricamento sostanza " + pNome + ": " + excErr.Message);
                    }
                }
                // Returns true even when no substance was added.
                return true;
            }
        }
        #endregion
        [System.ComponentModel.Description("Nome")]
        public string Nome
        {
            get
            {
                return getVarS("Nome");
            }
            set
            {
                setVar("Nome", value);
            }
        }
    }
}//da4 131
