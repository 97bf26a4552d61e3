/*
 * Defines an estimate category record identified by its Descrizione text, which serves as its
 * lookup key, its check target and its display string. Categories are created one at a time
 * through add, which reuses any record that already has the same description. They can also be
 * created in bulk from a text file holding one description per line. saveExternalData writes them
 * back in that same one-per-line form, after a header line beginning with '#' that the loader
 * skips, so an exported file can be read in again.
 */
using System;
using System.IO;

namespace selneNor
{
    public class csiCategoriaComputo : csiObject
    {
        public csiCategoriaComputo(csiComponent component) :
            base(component, 0)
        {
        }
        public csiCategoriaComputo(csiComponent component, int index) :
            base(component, index)
        {
        }
        public override string objectName() { return "CategoriaComputo"; }
        public override string objectListName() { return "Categoria Computo"; }
        public override int csiType() { return (int)objectTypes.otCategoriaComputo; }
        public override string getPropKeyName() { return "Descrizione"; }
        public override int getIcon(int mode) { return 1037; }
        /// <summary>
        /// Copies only Descrizione. The cast throws InvalidCastException if an object of another
        /// csiObject type is passed.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            csiCategoriaComputo ob = (csiCategoriaComputo)csiObj;
            Descrizione = ob.Descrizione;
        }

        /// <summary>
        /// On insert, an existing record with the same Descrizione fails the check. In every mode
        /// an empty description fails. The duplicate test runs first, so an empty description that
        /// already exists gets the duplicate message.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0) return csiCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
            else return csiCheck.getTrue();
        }
        public override String ToString()
        {
            return Descrizione;
        }
        /// <summary>
        /// Returns the existing category when one matches Descrizione, and creates one only
        /// otherwise, so two calls with "Scavi" yield a single record. The new row is created and
        /// defaulted before its description is set, and it is registered with the component last.
        /// </summary>
        public static csiCategoriaComputo add(csiComponent component, string Descrizione)
        {
            csiCategoriaComputo ob = (csiCategoriaComputo)component.getObject((int)objectTypes.otCategoriaComputo, "Descrizione", Descrizione);
            if (object.Equals(ob, null))
            {
                ob = new csiCategoriaComputo(component);
                ob.createDataRow();
                ob.setDefault();
                ob.Descrizione = Descrizione;
                component.addNewObject(ob);
            }
            return ob;
        }
        /// <summary>
        /// Loading is offered only for mode 0, while saving is offered for every mode.
        /// </summary>
        public override bool canLoadExternalData(int mode)
        {
            if (mode == 0) return true;
            return false;
        }
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override String getFilterImportData(int mode)
        {
            return "File CSV|*.csv;*.txt";
        }
        public override String getFilterExportData(int mode)
        {
            return "File CSV|*.txt";
        }
        public override bool loadExternalData(string filename)
        {
            String str;
            StreamReader sr = new System.IO.StreamReader(filename);
            while (!Equals(str = sr.ReadLine(), null))
            {
                // Blank lines and lines starting with '#' or '//' are skipped, which includes the
                // header that saveExternalData writes.
                if (str.Equals("") || str.StartsWith("#") || str.StartsWith("//")) continue;
                String[] words = str.Split(';');
                if (Equals(words, null)) continue;
                // Only lines without a ';' are imported. For example, "Scavi;extra" splits into
                // two fields and is ignored. No duplicate check is made here, so a description
                // already present is added again.
                if (words.Length == 1)
                {
                    csiCategoriaComputo ob = (csiCategoriaComputo)component.getObject(csiType(), 0);
                    ob.createDataRow();
                    ob.setDefault();
                    ob.Descrizione = words[0];
                    component.addNewObject(ob);
                }
            }
            sr.Close();
            return true;
        }
        public override bool saveExternalData(string filename, string filter)
        {
            System.IO.StreamWriter wr = new System.IO.StreamWriter(filename);
            wr.WriteLine("#PELLELIX-CATEGORIE COMPUTO: Descrizione");
            // The filter is handed to getObjects to choose which categories are written. When
            // getObjects returns null, the file holds only the header line.
            csiObject[] obs = component.getObjects(csiType(), filter);
            if (!object.Equals(obs, null))
                for (int i = 1; i <= obs.Length; i++)
                {
                    csiCategoriaComputo ob = (csiCategoriaComputo)obs[i - 1];
                    wr.WriteLine(ob.Descrizione);
                }
            wr.Close();
            return true;
        }
        [System.ComponentModel.Description("Descrizione")]
        public String Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
    }
}
