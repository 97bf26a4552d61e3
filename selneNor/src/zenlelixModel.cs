/*
 * Handles an entry that points to another model file through its Riferimento path. It gives two
 * commands, "Apri" opens the file and "Aggiorna" calls update, and ExecuteAction maps the action
 * number back to the title through getCommands. Import and alternative-new both build a component
 * from a file and pass it to addModello, which fills in a new row and stores the file path
 * relative to the project where it can. getPath turns Riferimento back into a full path, and
 * getComponent either reuses a loaded component with that path or creates one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using selneNor.core;
using DocumentFormat.OpenXml;

namespace selneNor
{
    public class zenlelixModel : zenlelixFacility
    {
        /// <summary>
        /// The two arrays are parallel: entry i of _ListofTipoModel labels extension i of
        /// _ListofExtModel, so their lengths and order must match; getFilterImportData and
        /// addModello index both together.
        /// </summary>
        public static string[] _ListofTipoModel = { "Acquedotto", "Fognatura", "Reti di deflusso", "Legge di pioggia", "Blocchi di ancoraggio", "Verifiche idrauliche","Invarianza","Condotte interrate","DTM","Laminazione", "Disegno pozzetti" };
        public static string[] _ListofExtModel = { "acq", "fgn", "def","legpio","blanc","veridr","inv","condint","dtm","lamina","pozz" };

        /// <summary>
        /// Unlike the indexed constructors, this one uses index 0 and never calls init().
        /// </summary>
        public zenlelixModel(zenlelixComponent component): base(component, 0)
        {
        }

        public zenlelixModel(zenlelixComponent component, int index): base(component, index)
        {
            init();
        }

        public zenlelixModel(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        public override string objectName()
        {
            return "Modello";
        }
        public override string objectListName()
        {
            return "Modelli";
        }
        //--------------------------------------------------------------------------------------
        public override int zenlelixType()
        {
            return zenlelixObject.OT_MODELLOGENERALE;
        }

        public override int getIcon(int mode)
        {
            return zenlelixLib.IM_StruMOD;
        }

        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // Each cmd is ll.Count + 1 when the action is built, so "Apri" gets 1 and "Aggiorna"
            // gets 2; checkActionCommand relies on 1 meaning "Apri".
            Dictionary<string, zenlelixActionCommand> ll = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand action = new zenlelixActionCommand(component, this);
            action.cmd = ll.Count + 1;
            action.bSend2obj = true;
            action.icon = zenlelixLib.IM_Open2;
            action.ot_type = (int)zenlelixType();
            action.objID = (int)this.ID;
            action.title = "Apri";
            action.bDataListView = true;
            action.bDataEditView = true;
            ll.Add(action.title, action);

            action = new zenlelixActionCommand(component, this);
            action.cmd = ll.Count + 1;
            action.bSend2obj = true;
            action.icon = zenlelixLib.IM_Apply;
            action.ot_type = (int)zenlelixType();
            action.objID = (int)this.ID;
            action.title = "Aggiorna";
            action.bDataListView = true;
            action.bDataEditView = true;
            ll.Add(action.title, action);

            return ll;
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // Only command 1 in VM_OBJECT mode gets this column list; other actions pass
                // through unchanged.
                if (ac.mode == (int)zenlelixLib.CalcModes.VM_OBJECT) ac.columns = "Nome;Descrizione;Tipo;Riferimento";
            }
            return ac;
        }

         public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
         {
             // The action is matched by title text, so renaming a title in getCommands requires
             // the same change here.
             string title = component.getCommandKey(getCommands(), action);
             if (title.Equals("Apri"))
             {
                 // A missing file opens nothing, but the action still reports itself handled.
                 if (System.IO.File.Exists(getPath())) zenlelixActionCommand.openComponent(component, this, getPath());
                 return true;
             }
             else if (title.Equals("Aggiorna"))
             {
                 update();                 
                 return true;
             }
             else return base.ExecuteAction(sender, action, param1, param2, param3);
         }

        public override bool canLoadExternalData(int mode)
        {
            // The mode argument is ignored; the result depends only on the type list being
            // non-empty.
            return (_ListofTipoModel.Length > 0);
        }

        public override string getFilterImportData(int mode)
        {
            string filter = "";
            // The loop is 1-based, so it reads entry i - 1; the first two pairs give "File
            // Acquedotto|*.acq|File Fognatura|*.fgn", in the description|pattern form of a file
            // dialog filter.
            for (int i = 1; i<= _ListofTipoModel.Length; i++)
            {
                if (i > 1) filter += "|";
                filter += "File " + _ListofTipoModel[i - 1] + "|*." + _ListofExtModel[i - 1];
            }
            return filter;
        }

        public override bool loadExternalData(string filename)
        {
            int type = zenlelixMultiComponent.getTypeZenlelixFile(filename);
            // A negative type means the file was not recognised, so no component is created.
            if (type < 0) return false;
            zenlelixComponent tcomponent = zenlelixActionCommand.createComponent(component, this, filename);
            if (!object.Equals(tcomponent, null))
            {
                addModello(tcomponent);
                tcomponent = null;
                return true;
            }
            return false;
        }

        public zenlelixModel addModello(zenlelixComponent cmp)
        {
            string fileName = cmp.getActiveFileName(zenlelixLib.FN_COMPLETE);

            // The new row is built on the object the component returns for OT_MODELLOGENERALE at
            // index 0, not on this instance.
            zenlelixModel mod = ((zenlelixModel)component.getObject((int)zenlelixObject.OT_MODELLOGENERALE, 0));
            mod.createDataRow();
            mod.setDefault();
            mod.setVar("Nome", cmp.getModelInfo("Nome"));
            mod.setVar("Descrizione", cmp.getModelInfo("Descrizione"));
            mod.setVar("Tipo", cmp.getModelInfo("Tipo"));

            // Substring(1) drops the leading dot, so "a.fgn" gives "fgn".
            string ext = System.IO.Path.GetExtension(fileName).Substring(1);
            int x = core.ExtStrings.indexOf(ext, _ListofExtModel);
            // Tipo is replaced only when x > 0, and the label is read at x - 1, so the index is
            // treated as 1-based; if x is 2, Tipo becomes "Fognatura".
            if (x > 0) mod.setVar("Tipo", _ListofTipoModel[x - 1]);

            string riferimento = fileName;
            // A file sitting directly in the project file's folder is stored by name alone: for
            // project C:\p\a.x and file C:\p\b.acq this stores "b.acq". The comparison is
            // case-sensitive and uses a backslash.
            if (fileName.Equals(System.IO.Path.GetDirectoryName(component.FileName) + "\\" + System.IO.Path.GetFileName(fileName)))
                riferimento = System.IO.Path.GetFileName(fileName);
            else
            {
                string relpath = ExtPath.RelativePath(System.IO.Path.GetDirectoryName(component.FileName), fileName);
                // A relative path not starting with ".." lies under the project folder and keeps
                // its subfolder; otherwise the parent-relative path is rebuilt from its own folder
                // and name.
                if (!relpath.StartsWith(".."))
                {
                    riferimento = System.IO.Path.GetDirectoryName(relpath) + "\\" + System.IO.Path.GetFileName(fileName);
                }
                else
                {
                    riferimento = System.IO.Path.GetDirectoryName(relpath) + "\\" + System.IO.Path.GetFileName(relpath);
                }
            }
            mod.Riferimento = riferimento;

            component.addNewObject(mod);
            return mod;
        }

        public string getPath()
        {
            string sReturn = "";
            // %INSTALLDIR% is replaced first, and a rooted result is returned unchanged. A
            // relative one is joined to the FN_FULLDIRONLY folder by plain concatenation, so that
            // folder string supplies any separator.
            string fname = Riferimento.Replace("%INSTALLDIR%", component.pellelixPath);
            if (System.IO.Path.IsPathRooted(fname)) return fname;
            else
            {
                sReturn = component.getActiveFileName(zenlelixLib.FN_FULLDIRONLY) + fname;
                return sReturn;
            }
        }

        public zenlelixComponent getComponent()
        {
            // Matching is case-insensitive in the current culture. When no loaded component
            // matches, each call creates a new one.
            foreach (zenlelixComponent item in component.components)
            {
                if (item.FileName.Equals(getPath(), StringComparison.CurrentCultureIgnoreCase)) return item;
            }
            return zenlelixActionCommand.createComponent(component, this, getPath());
        }

        public void update()
        {
        }

        #region Fields
        [Category("A) Generale")]
        [Description("Descrizione")]
        public string Descrizione
        {
            // Descrizione and Tipo have no setter; addModello writes them through setVar.
            get { return getVarS("Descrizione"); }
        }

        [Description("Tipologia del riferimento")]
        public string Tipo
        {
            get { return getVarS("Tipo"); }
        }

        [Category("A) Generale")]
        [Description("Riferimento")]
        [Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(UITypeEditor))]
        public string Riferimento
        {
            get { return getVarS("Riferimento"); }
            set { setVar("Riferimento", value); }
        }
        #endregion
        #region Override Fields
        public override string[] getHideProperties()
        {
            // These inherited properties are hidden from the property grid for this object.
            return (new string[] { "Tipologia", "Costo", "TipoElemento", "Stile", "X", "Y", "Z" });
        }

        public override bool isAlternativeNew()
        {
            // Returning true sends creation of a new entry through onAlternativeNewObject.
            return true;
        }

        public override void onAlternativeNewObject()
        {
            // A row is added only if createNewModel returns a component.
            zenlelixComponent comp = zenlelixActionCommand.createNewModel(component, this, true);
            if (!object.Equals(comp, null)) addModello(comp);
        }
        #endregion
    }
}
