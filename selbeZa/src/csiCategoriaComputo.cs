/*
 * Defines a cost-estimate category that is identified by its description and stored under type
 * number 121 in the shared component. New categories are created through add or check, which first
 * look for an existing category with the same description, so repeated calls reuse one object.
 * When getExt returns "acq", a list action adds three fixed categories from a model once the user
 * confirms. Categories can also be read from and written to plain text files that hold one
 * description per line, where lines starting with "#" or "//" count as comments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace selbeZa
{
    public class csiCategoriaComputo : csiObject
    {
        public csiCategoriaComputo(csiComponent component) : base(component, 0) { }

        public csiCategoriaComputo(csiComponent component, int index) : base(component, index) { }

        public csiCategoriaComputo(csiComponent component, int index, bool bInit) : base(component, index) { }

        public override string objectName()
        {
            return "CategoriaComputo";
        }
        public override string objectListName()
        {
            return "Categoria Computo";
        }
        public override int csiType()
        {
            return 121;
        }
        public override string getPropKeyName()
        {
            return "Descrizione";
        }
        public override int getIcon(int mode)
        {
            return 1037;
        }
        public override void copyFrom(csiObject csiObj)
        {
            csiCategoriaComputo csi = (csiCategoriaComputo)csiObj;
            Descrizione = csi.Descrizione;
        }
        /// <summary>
        /// On insert, an existing object of type csiType() with the same description rejects the
        /// new one. The empty-description check after it applies in every mode.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                // verifico se non esistono oggetti dello stesso tipo con stessa descrizione
                if (component.getDataCount(csiType(), "Descrizione", Descrizione) > 0)
                    return csiCheck.getFalse("Descrizione già esistente");
            }
            if (Descrizione.Equals(""))
                return csiCheck.getFalse("Descrizione non assegnata");
            return csiCheck.getTrue();
        }
        public override string ToString()
        {
            return Descrizione;
        }
        /// <summary>
        /// Returns the existing category with this description, or creates one. The data row is
        /// created and defaulted before the description is set, and the object is registered only
        /// once it is filled in. The literal 121 must stay equal to csiType().
        /// </summary>
        public static csiCategoriaComputo add(csiComponent component, string Descrizione)
        {
            csiCategoriaComputo csiObj = (csiCategoriaComputo)component.getObject(121, "Descrizione", Descrizione);
            if (object.Equals(csiObj, null))
            {
                csiObj = new csiCategoriaComputo(component);
                csiObj.createDataRow();
                csiObj.setDefault();
                csiObj.Descrizione = Descrizione;
                component.addNewObject(csiObj);
            }
            return csiObj;
        }
        /// <summary>
        /// Uses the same lookup-or-create steps as add, but gives the caller no object back.
        /// </summary>
        public static void check(csiComponent component, string Descrizione)
        {
            csiCategoriaComputo csiObj = (csiCategoriaComputo)component.getObject(121, 
                "Descrizione", Descrizione);
            if (object.Equals(csiObj, null))
            {
                csiObj = new csiCategoriaComputo(component);
                csiObj.createDataRow();
                csiObj.setDefault();
                csiObj.Descrizione = Descrizione;
                component.addNewObject(csiObj);
            }
        }

        /// <summary>
        /// Goes through add for each entry, so running it again leaves existing categories
        /// untouched and adds only the missing ones.
        /// </summary>
        public void makeByModel()
        {
            if (getExt().Equals("acq"))
            {
                add(component, "Scavi");
                add(component, "Tubazioni");
                add(component, "Pozzetti");
            }
        }

        /// <summary>
        /// The command exists only when getExt returns "acq"; otherwise the dictionary is returned
        /// empty. cmd is numbered from dict.Count + 1, so this first entry gets 1.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dict = new Dictionary<string, csiActionCommand>();

            if (getExt().Equals("acq"))
            {
                csiActionCommand a = new csiActionCommand(component, this);
                a.bSend2obj = true;
                a.cmd = dict.Count + 1;
                a.ot_type = csiType();
                a.objID = ID;
                a.title = "Crea elenco da modello";
                a.bNoObjAction = true;
                a.bListAction = true;
                a.bDataListView = true;
                a.icon = 1056;
                dict.Add(a.title, a);
            }

            return dict;
        }
        public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to a command title, so the string compared here
            // must match the title set in getCommands.
            string key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Crea elenco da modello"))
            {
                // The action counts as handled even when the user answers no.
                if (csiActionCommand.ShowQueryYesNo(component, this, "Creo un elenco dal modello?"))
                    makeByModel();
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Import is offered only for mode 0, while canSaveExternalData allows export in every
        /// mode.
        /// </summary>
        public override bool canLoadExternalData(int mode)
        {
            if (mode == 0)
                return true;
            return false;
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            return "File CSV|*.csv;*.txt";
        }

        public override string getFilterExportData(int mode)
        {
            return "File CSV|*.txt";
        }

        public override bool loadExternalData(String filename)
        {
            StreamReader sr = new StreamReader(filename);
            string strOrigin;

            // Each line that is not a comment is split on ';', and only lines with exactly one
            // field become a category. For example, "Scavi;x" gives two fields and is skipped.
            while ((strOrigin = sr.ReadLine()) != null)
            {
                // controllo se commento o riga vuota
                if (strOrigin.Equals("") || strOrigin.StartsWith("#") || strOrigin.StartsWith("//"))
                {
                    continue;
                }
                String[] aString = strOrigin.Split(';');
                if (aString.Equals(null))
                {
                    continue;
                }
                if (aString.Length == 1)
                {
                    csiCategoriaComputo csiObj = (csiCategoriaComputo)component.getObject(121, 0);
                    csiObj.createDataRow();
                    csiObj.setDefault();
        
                    csiObj.Descrizione = aString[0];

                    component.addNewObject(csiObj);
                }
            }
            sr.Close();
            return true;
        }

        public override bool saveExternalData(String filename, String filter)
        {
            StreamWriter sw = new StreamWriter(filename);

            // The header starts with "#", so loadExternalData skips it when the file is read back.
            sw.WriteLine("#EDS-CATEGORIE COMPUTO: Descrizione");
            var tipo = 121;
            // Only categories that match filter are written, one description per line, in the
            // order getObjects returns them.
            csiObject[] csiObjs = component.getObjects(tipo, filter);
            if (csiObjs != null)
            {
                for (int i = 1; i <= csiObjs.Length; i++)
                {
                    csiCategoriaComputo csiObj = (csiCategoriaComputo)csiObjs[i - 1];
                    sw.WriteLine(csiObj.Descrizione);
                }
            }
            sw.Close();
            return true;
        }
        #region Proprieta'
        [Description("Descrizione")]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        #endregion
    }
}
