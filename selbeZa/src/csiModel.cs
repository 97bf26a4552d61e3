/*
 * Keeps a list entry that points at an external model file and lets the user import, open and look
 * up that file. The two parallel static arrays feed the import file filter and the type lookup by
 * extension. loadExternalData creates a component for the chosen file and passes it to addModello,
 * which builds a new entry and stores the file's location relative to the current document in
 * "Riferimento". getPath turns that stored value back into a full path, which the "Apri" command
 * opens and getComponent uses to find an already loaded component or create one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

using csiCategory = System.String;

#pragma warning disable 649

namespace selbeZa
{
    public class csiModel : csiFacility
    {
        /// <summary>
        /// Entry i of this array pairs with entry i of _ListofExtModel, so both arrays must keep
        /// the same length and order for the filter and the type lookup to match.
        /// </summary>
        public static string[] _ListofTipoModel = { "Acquedotto", "Fognatura", "Reti di deflusso", "Legge di pioggia", "Blocchi di ancoraggio", "Verifiche idrauliche", "Invarianza", "Condotte interrate", "DTM", "Laminazione", "Disegno pozzetti" };
        public static string[] _ListofExtModel = { "acq", "fgn", "def", "legpio", "blanc", "veridr", "inv", "condint", "dtm", "lamina", "pozz" };

        /// <summary>
        /// This constructor does not call init(), unlike the constructor that takes an index.
        /// </summary>
        public csiModel(csiComponent component) : base(component, 0) {
        }

        public csiModel(csiComponent component, int index) : base(component, index) {
            init();
        }
        public csiModel(csiComponent component, int index, Boolean bInit) : base(component, index) {
            if (bInit) init();
        }
        #region info
        public override String objectName() {
            return "Modello";
        }
        public override String objectListName()
        {
            return "Modelli";
        }
        public override int csiType()
        {
            return csiObjectType.ePianta;
        }
        public override int getIcon(int mode)
        {
            return 1141;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override string[] getHideProperties()
        {
            return new string[] { "Tipologia", "Costo", "TipoElemento", "Stile", "X", "Y", "Z" };
        }

        public override bool isAlternativeNew()
        {
            return true;
        }
        public override void onAlternativeNewObject()
        {
            csiComponent cmp = csiActionCommand.createNewModel(component, this, true);
            if (cmp != null) addModello(cmp);
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand newcmd = new csiActionCommand(component, this);
            // Commands are numbered Count + 1 as they are added, so "Apri" is 1 and "Aggiorna" is
            // 2; checkActionCommand relies on "Apri" being command 1.
            newcmd.cmd = commands.Count + 1;
            newcmd.bSend2obj = true;
            newcmd.icon = 321;
            newcmd.ot_type = this.csiType();
            newcmd.objID = ID;
            newcmd.title = "Apri";
            newcmd.bDataListView = true;
            newcmd.bDataEditView = true;
            commands.Add(newcmd.title, newcmd);

            newcmd = new csiActionCommand(component, this);
            newcmd.cmd = commands.Count + 1;
            newcmd.bSend2obj = true;
            newcmd.icon = 1087;
            newcmd.ot_type = this.csiType();
            newcmd.objID = ID;
            newcmd.title = "Aggiorna";
            newcmd.bDataListView = true;
            newcmd.bDataEditView = true;
            commands.Add(newcmd.title, newcmd);
            return commands;
        }
        public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to a command title, so the strings compared below
            // must equal the titles set in getCommands.
            string key = component.getCommandKey(this.getCommands(), action);
            if (key.Equals("Apri"))
            {
                // When the referenced file is missing, nothing is opened but the action still
                // returns true, so it counts as handled and does not fall through to the base
                // class.
                if (File.Exists(getPath()))
                    csiActionCommand.openComponent(component, this, getPath());
                return true;
            }
            if (key.Equals("Aggiorna"))
            {
                this.update();
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    ac.columns = "Nome;Descrizione;Tipo;Riferimento";
                }
            }
            return ac;
        }
        #endregion

        #region ImportData
        public override bool canLoadExternalData(int mode)
        {
            return _ListofTipoModel.Length > 0;
        }
        public override String getFilterImportData(int mode)
        {
            String sTipoFile = "";
            // The loop counts from 1, so it reads index i - 1. The first two entries give "File
            // Acquedotto|*.acq|File Fognatura|*.fgn".
            for (int i = 1; i <= _ListofTipoModel.Length; i++)
            {
                if (i > 1) sTipoFile += "|";
                sTipoFile += @"File " + _ListofTipoModel[i - 1] + @"|*." + _ListofExtModel[i - 1];
            }
            return sTipoFile;
        }
        public override bool loadExternalData(String filename)
        {
            // A negative type marks a file that is not recognised, and the method returns before
            // any component is created.
            int tipo = csiComponent.getTypeCsiFile(filename);
            if (tipo < 0) return false;
            csiComponent mitComponent = csiActionCommand.createComponent(component, this, filename);
            if (!Object.Equals(mitComponent, null))
            {
                addModello(mitComponent);
                mitComponent = null;
                return true;
            }
            return false;
        }
        
        public csiModel addModello(csiComponent cmp)
        {
            string filename = cmp.getActiveFileName(0);
            // The entry is a fresh object taken from the component, so this instance is left
            // unchanged.
            csiModel newModel = (csiModel)component.getObject(csiObjectType.ePianta);
            newModel.createDataRow();
            newModel.setDefault();
            newModel.setVar("Nome", cmp.getModelInfo("Nome"));
            newModel.setVar("Descrizione", cmp.getModelInfo("Descrizione"));
            newModel.setVar("Tipo", cmp.getModelInfo("Tipo"));

            // Drops the leading dot, so ".fgn" becomes "fgn".
            string ext = Path.GetExtension(filename).Substring(1);
            int ext_idx = ExtStrings.indexOf(ext, csiModel._ListofExtModel);
            // The test and the "- 1" treat the index as 1-based, with 0 meaning no match. For
            // example, "fgn" at position 2 sets Tipo to "Fognatura" and overrides the value copied
            // from the model.
            if (ext_idx>0) newModel.setVar("Tipo", csiModel._ListofTipoModel[ext_idx-1]);
            string rif;
            // A file in the same folder as the current document is stored by name only: with the
            // document at C:\p\a and the file at C:\p\b.fgn, this stores "b.fgn".
            if (filename.Equals(Path.GetDirectoryName(component.FileName) + @"\" + Path.GetFileName(filename)))
                rif = Path.GetFileName(filename);
            else
            {
                string sRif = ExtPath.RelativePath(Path.GetDirectoryName(component.FileName), filename);
                // Both branches rebuild the relative folder plus the file name. For example,
                // "sub\b.fgn" stays "sub\b.fgn", and a path that climbs with ".." keeps its
                // leading segments.
                if (!sRif.StartsWith(".."))
                { rif = Path.GetDirectoryName(sRif)+@"\"+Path.GetFileName(filename); }
                else
                { rif = Path.GetDirectoryName(sRif) + @"\" + Path.GetFileName(sRif); }
            }
            newModel.Riferimento = rif;
            // The entry is registered only after Riferimento is set.
            component.addNewObject(newModel);

            return newModel;
        }
        public String getPath()
        {
            String filename = "";
            // The %INSTALLDIR% token is replaced by edsPath. A rooted result is returned as it is;
            // any other result is appended by plain concatenation, with no separator added, to the
            // active file's path value.
            String sFile = this.Riferimento.Replace("%INSTALLDIR%", this.component.edsPath);             
            if (System.IO.Path.IsPathRooted(sFile)) return sFile;
            filename = this.component.getActiveFileName(modelFileName.path) + sFile;
            return filename;
        }

        public csiComponent getComponent() {
            foreach (csiComponent cmp in this.component.components)
            {
                // The comparison ignores case, so an already loaded component is reused. With no
                // match, each call creates a new component.
                if (cmp.FileName.Equals(this.getPath(), System.StringComparison.CurrentCultureIgnoreCase)) return cmp;
            }
            return csiActionCommand.createComponent(this.component, this, this.getPath());
        }
        public void update()
        {
            
        }
        #endregion

        #region Readwrite properties
        /// <summary>
        /// Descrizione and Tipo have only getters, so they are read-only here; Riferimento can also
        /// be set.
        /// </summary>
        [DescriptionAttribute("Descrizione")]
        [CategoryAttribute("A) Generale")]
        public String Descrizione
        {
            get { return getVarS("Descrizione"); }
        }
        [DescriptionAttribute("Tipologia del riferimento")]
        public String Tipo
        {
            get { return getVarS("Tipo"); }
        }
        [DescriptionAttribute("Riferimento")]
        [CategoryAttribute("A) Generale")]
        public String Riferimento
        {
            get { return getVarS("Riferimento"); }
            set { setVar("Riferimento", value); }
        }
        #endregion
    }
}
