/*
 * Adds four groups of services to the component: building arrays of data objects from the rows of
 * a type's DataTable, resolving help files and folder paths under edsPath and the module folders,
 * collecting typed messages in the shared messages list, and registering object types.
 * Registration fills csiObjects, csiTypeObjects, RelationShips and EventListener, all keyed by the
 * object's csiType() code. getObject turns a type code and a 1-based row index into a typed
 * object, and asks the subComponents in list order for codes it does not know. registerObjects
 * registers archive types first, then model types, and for a plain csiComponent it lets each
 * subcomponent register before createDataSet runs. Every add method replaces CRLF pairs with
 * spaces and does nothing while messages is null, and checkMessages sends the collected list on
 * through handleCommand.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;

namespace selbeZa {
    /// <summary>
    /// csiComponent
    /// </summary>
    public partial class csiComponent : core.IComponent {

        /// <summary>
        /// Returns one object for each row of the type's table whose column propName equals
        /// propValue. Each object is built through the two-argument getObject overload, using the
        /// row's 1-based position in the table.
        /// </summary>
        public virtual csiObject[] getObjects(int ot_type, string propName, int propValue) {
            DataTable cTable = getDataTable(ot_type);
            // The filter is a DataTable expression built by concatenation, so propName must be a
            // valid column name. For example, propName "Categoria" and propValue 5 give the filter
            // "Categoria=5".
            DataRow[] cRow=cTable.Select(propName + "=" + propValue);
            if (cRow.Length>0) {
                csiObject[] ots = new csiObject[cRow.Length];
                // The loop counts from 1, so element i-1 of the result matches match i-1. IndexOf
                // recovers the row's position in the whole table. For example, matches at table
                // rows 0 and 3 become indices 1 and 4.
                for (int i = 1; i <= cRow.Length; i++) {
                    int iRow = cTable.Rows.IndexOf(cRow[i-1]);
                    ots[i-1] = getObject(ot_type, iRow + 1);
                }
                return ots;
            }
            // With no matching rows the caller gets null, not an empty array, so callers must test
            // for null before reading Length.
            return null;
        }

        /// <summary>
        /// Builds an object for every current row of the type's table, in table order, and passes
        /// bInit through to getObject. Returns null when the table is missing or has no rows.
        /// </summary>
        public virtual csiObject[] getObjects(int ot_type, bool bInit) {
            DataTable cTable = getDataTable(ot_type);
            // getDataTable can return null for a type that has no table. In that case no objects
            // are built.
            if (Object.Equals(cTable, null)) return null;
            // Select with no filter returns every current row. Rows marked deleted are left out,
            // which is why positions are looked up with IndexOf rather than taken from the loop
            // counter.
            DataRow[] cRow=cTable.Select();
            if (cRow.Length>0) {
                csiObject[] ots = new csiObject[cRow.Length];
                for (int i = 1; i <= cRow.Length; i++) {
                    int iRow = cTable.Rows.IndexOf(cRow[i-1]);
                    // Row position 0 is passed as index 1, the same 1-based convention the
                    // filtered overload uses.
                    ots[i-1] = getObject(ot_type, iRow + 1,bInit);
                }
                return ots;
            }
            return null;
        }

        public virtual csiObject[] getObjects(int ot_type) {
            // This shorthand always builds objects with bInit false.
            return getObjects(ot_type, false);
        }

        public virtual csiObject[] getTreeObjects(int ot_type) {
            List<csiObject> ots = new List<csiObject>();
            return null;
        }

        public csiLocalita getLocalita() {
            // Takes the object at index 1 of type 110, the first row, and casts it. The cast fails
            // if the factory returns a different class for that code.
            return (csiLocalita)getObject(110, 1);
        }

        public csiSito getSito() {
            // Same pattern for type 255: the first row, cast to csiSito.
            return (csiSito)getObject(255, 1);
        }

        public csiComune getComune() {
            // Finds the type-108 object whose Nome matches the Comune field of the first localita.
            // If getLocalita returns null, reading Comune throws.
            return (csiComune)getObject(108, "Nome", getLocalita().Comune);
        }

        public virtual string getHelpByAction(int action) {
            // The base version has no help for any action and returns an empty string. Derived
            // components can override it.
            return "";
        }

        /// <summary>
        /// Resolves a help topic to a file path, and returns an empty string when nothing is found.
        /// </summary>
        public virtual string getHelpResource(string helpString) {
            string resource = "";
            // A name containing a dot is taken to already have an extension. The module help
            // folder wins if the file is there. Otherwise the shared help folder under edsPath is
            // returned without checking that the file exists.
            if (helpString.IndexOf(".") > -1) {
                if (File.Exists(getHelpPath() + helpString)) {
                    resource = getHelpPath() + helpString;
                } else {
                    resource = edsPath + "\\help\\" + helpString;
                }
            } else {
                // A name without a dot is tried with .htm, then .html, first in the module help
                // folder and then in the shared help folder. For example, "intro" checks
                // getHelpPath()+"intro.htm" first. The result stays empty if none of the four
                // paths exists.
                if (File.Exists(getHelpPath() + helpString + ".htm")) {
                    resource = getHelpPath() + helpString + ".htm";
                } else if (File.Exists(getHelpPath() + helpString + ".html")) {
                    resource = getHelpPath() + helpString + ".html";
                } else if (File.Exists(edsPath + "\\help\\" + helpString + ".htm")) {
                    resource = edsPath + "\\help\\" + helpString + ".htm";
                } else if (File.Exists(edsPath + "\\help\\" + helpString + ".html")) {
                    resource = edsPath + "\\help\\" + helpString + ".html";
                }
            }
            return resource;
        }

        /// <summary>
        /// createHelpObject
        /// </summary>
        public string createHelpObject(csiObject csiObj , string prefix) {
            // A null object has no help page, so the result is an empty string.
            if (csiObj == null) return "";
            // An empty prefix falls back to "object".
            if (prefix.Equals(""))  prefix = "object";
            string resource = "";
            // The page name is prefix, a dot, the object's name, and ".html". For example, prefix
            // "" and an object named "Città" end up as "object.Citta.html" after the replacements
            // below.
            string file = prefix+"."+csiObj.objectName()+".html";
            // Only the five lowercase accented vowels à, ù, ò, ì and è are mapped to plain
            // letters. Other characters stay in the file name unchanged.
            file = file.Replace('à', 'a');
            file = file.Replace('ù', 'u');
            file = file.Replace('ò', 'o');
            file = file.Replace('ì', 'i');
            file = file.Replace('è', 'e');
            // The product's help location is tried first. A value beginning with "http" is
            // returned straight away, with no existence check. A local path is returned only if
            // the file exists; otherwise the search continues with the subcomponents.
            if (!Object.Equals(product, null)) {
               resource = product.getUrlHelpPath() + file;
               if (!resource.StartsWith("http")) {
                   if (File.Exists(resource))
                       return resource;
               } else return resource;
            }
            // Each non-null subcomponent is tried in list order, and the first existing file under
            // modules\<name>\help\ is returned.
            foreach (ISubComponent csi_obj in subComponents) {
                if (Object.Equals(csi_obj, null)) continue;
                string objectName = "";
                // Subcomponents that derive from csiObject are named through objectName(). Others
                // are named through getObjectName().
                if (csi_obj.GetType().IsSubclassOf(typeof(csiObject)))
                    objectName = ((csiObject)csi_obj).objectName();
                else objectName = csi_obj.getObjectName();
                resource = getModulesPath() + objectName + "\\help\\" + file;
                if (File.Exists(resource))
                    return resource;
            }
            // Next the driver's own module help folder is tried, then the shared help folder under
            // edsPath.
            resource = getModulesPath() + getDriverName() + "\\help\\" + file;
            if (File.Exists(resource))
                return resource;
            resource = edsPath + "\\help\\"+ file;
            if (File.Exists(resource))
                return resource;
            // An empty string means no candidate file was found.
            return "";
        }

        public void showMessage(string msg) {
            // Passes the text to a csiActionCommand whose two constructor arguments are both this
            // component.
            csiActionCommand amd = new csiActionCommand(this, this);
            amd.ShowMessage(msg);
        }
        
        public void clearMessages() {
            // Replaces the list instead of clearing it. This also makes messages non-null again,
            // so the add methods start recording once more.
            messages = new List<csiObjectMsgLink>();
        }

        public int getCountMessages() {
            return messages.Count;
        }

        /// <summary>
        /// Counts only the messages of the given tipo. A null list counts as zero.
        /// </summary>
        public int getCountMessages(csiObjectMsgLink.Tipo tipo) {
            int count = 0;
            if (Object.Equals(messages, null)) return count;
            foreach (csiObjectMsgLink msgl in messages)
                if (msgl.tipo == tipo) count++;

            return count;
        }

        public void checkMessages(string title) {
            // Nothing is sent when the list is empty.
            if (messages.Count > 0) {
                csiActionCommand acmd = new csiActionCommand(this, this);
                // Command code 18 carries the title and a copy of the messages as an array, and
                // handleCommand delivers it. The list itself is not cleared here.
                acmd.cmd = 18;
                acmd.title = title;
                acmd.msglist = messages.ToArray();
                handleCommand.Invoke(acmd);
            }
        }

        /// <summary>
        /// Stores the caller's link object itself. Its msg is rewritten in place, so the caller
        /// sees the CRLF replacement as well.
        /// </summary>
        public void addMessage(csiObjectMsgLink msgLink) {
            if (!Object.Equals(messages, null)) {
                // Every CRLF pair becomes one space, so a stored message fits on a single line. A
                // lone CR or LF is left as it is.
                msgLink.msg=msgLink.msg.Replace("\r\n", " ");
                messages.Add(msgLink);
            }
        }

        /// <summary>
        /// Overwrites whatever tipo the caller set with warning before storing the link.
        /// </summary>
        public void addWarning(csiObjectMsgLink msgLink) {
            if (!Object.Equals(messages, null)) {
                msgLink.msg=msgLink.msg.Replace("\r\n", " ");
                msgLink.tipo=csiObjectMsgLink.Tipo.warning;
                messages.Add(msgLink);
            }
        }

        /// <summary>
        /// Same as addWarning, but forces tipo to error.
        /// </summary>
        public void addError(csiObjectMsgLink msgLink) {
            if (!Object.Equals(messages, null)) {
                msgLink.msg=msgLink.msg.Replace("\r\n", " ");
                msgLink.tipo=csiObjectMsgLink.Tipo.error;
                messages.Add(msgLink);
            }
        }

        /// <summary>
        /// Creates a new link tied to the object type and object ID, with the given tipo.
        /// </summary>
        public void addMessage(string msg, csiObjectMsgLink.Tipo tipo,int ot_type, int objID) {
            if (!Object.Equals(messages, null)) {
                msg=msg.Replace("\r\n", " ");
                messages.Add(new csiObjectMsgLink(msg, ot_type, objID,tipo));
            }
        }

        public void addError(string msg, int ot_type, int objID) {
            if (!Object.Equals(messages, null)) {
                msg=msg.Replace("\r\n", " ");
                messages.Add(new csiObjectMsgLink(msg, ot_type, objID, csiObjectMsgLink.Tipo.error));
            }
        }

        /// <summary>
        /// Adds an error that is not tied to any object.
        /// </summary>
        public void addError(string msg) {
            if (!Object.Equals(messages, null)) {
                msg=msg.Replace("\r\n", " ");
                messages.Add(new csiObjectMsgLink(msg, csiObjectMsgLink.Tipo.error));
            }
        }

        /// <summary>
        /// Keeps the message only when loglevel is at least level. For example, with loglevel 2, a
        /// level-3 message is dropped and a level-1 message is kept.
        /// </summary>
        public void addLog(string msg, int level) {
                if (!Object.Equals(messages, null)) {
                    msg=msg.Replace("\r\n", " ");
                    if (loglevel>=level)
                        messages.Add(new csiObjectMsgLink(msg, csiObjectMsgLink.Tipo.log));
                }
        }

        public void addWarning(string msg, int ot_type, int objID) {
            if (!Object.Equals(messages, null)) {
                msg=msg.Replace("\r\n", " ");
                messages.Add(new csiObjectMsgLink(msg, ot_type, objID, csiObjectMsgLink.Tipo.warning));
            }
        }

        public void addWarning(string msg) {
            if (!Object.Equals(messages, null)) {
                msg=msg.Replace("\r\n", " ");
                messages.Add(new csiObjectMsgLink(msg, csiObjectMsgLink.Tipo.warning));
            }
        }

        /// <summary>
        /// checkmodel messages are kept apart from errors and warnings by tipo, so getCountMessages
        /// can count them separately.
        /// </summary>
        public void addCheckMessage(string msg, int ot_type, int objID) {
            if (!Object.Equals(messages, null)) {
                msg=msg.Replace("\r\n", " ");
                messages.Add(new csiObjectMsgLink(msg, ot_type, objID, csiObjectMsgLink.Tipo.checkmodel));
            }
        }

        public void addCheckMessage(string msg) {
            if (!Object.Equals(messages, null)) {
                msg=msg.Replace("\r\n", " ");
                messages.Add(new csiObjectMsgLink(msg, csiObjectMsgLink.Tipo.checkmodel));
            }
        }

        /// <summary>
        /// Uses the link constructor that takes only the text, so tipo is whatever that constructor
        /// sets by default.
        /// </summary>
        public void addMessage(string msg) {
            if (!Object.Equals(messages, null)) {
                msg=msg.Replace("\r\n", " ");
                messages.Add(new csiObjectMsgLink(msg));
            }
        }

        public void addMessage(string msg,int ot_type, int objID) {
            if (!Object.Equals(messages, null)) {
                msg=msg.Replace("\r\n", " ");
                messages.Add(new csiObjectMsgLink(msg,ot_type,objID));
            }
        }

        /// <summary>
        /// Adds a message of tipo commento that is not tied to an object.
        /// </summary>
        public void addCommentMessage(string msg){
            if(!Object.Equals(messages,null)){
                msg=msg.Replace("\r\n", " ");
                messages.Add(new csiObjectMsgLink(msg,csiObjectMsgLink.Tipo.commento));
            }
        }

        public void addCommentMessage(string msg, int ot_type, int objID) {
            if (!Object.Equals(messages, null)) {
                msg=msg.Replace("\r\n", " ");
                messages.Add(new csiObjectMsgLink(msg, ot_type, objID, csiObjectMsgLink.Tipo.commento));
            }
        }

        /// <summary>
        /// Unlike addLog, this always stores the message whatever loglevel is.
        /// </summary>
        public void addLogMessage(string msg) {
            if (!Object.Equals(messages, null)) {
                msg = msg.Replace("\r\n", " ");
                messages.Add(new csiObjectMsgLink(msg, csiObjectMsgLink.Tipo.log));
            }
        }

        public virtual string getTestFilename() {
            // Substring(1) drops the first character of the model extension. For example, ".abc"
            // yields edsPath\test\abc.test.
            return edsPath + "\\test\\" + getModelExt().Substring(1) + ".test";
        }

        /// <summary>
        /// Splits at the last backslash, slash or colon. The separator stays in dir. For example,
        /// "C:\a\b.txt" gives dir "C:\a\" and name "b.txt"; "C:" gives "C:" and ""; "file" gives ""
        /// and "file".
        /// </summary>
        static void SplitPath(string path, out string dir, out string name) {
            int pos = path.Length;
            while (pos > 0) {
                char ch = path[pos - 1];
                if (ch == '\\' || ch == '/' || ch == ':') break;
                pos--;
            }
            dir = path.Substring(0, pos);
            name = path.Substring(pos);
        }

        public string getFullPath(string path) {
            // A rooted path is returned unchanged, whether or not the file exists.
            if (Path.IsPathRooted(path)){
                return path;
            }else{
               // A relative path is tried next to the current FileName first, then in edsPath\bin.
               // Only existing files are accepted at this step.
               if (File.Exists(Path.GetDirectoryName(FileName) + "\\" + path)) {
                   return Path.GetDirectoryName(FileName) + "\\" + path;
               } else if (File.Exists(edsPath + "\\bin\\" + path)) {
                   return edsPath + "\\bin\\" + path;
               }
           }
            // If neither location has the file, the relative path is returned as given.
            return path;
        }

        /// <summary>
        /// Resolves filename against a location token or folder. Tokens are matched exactly, except
        /// $PROJECT, which is matched as a prefix.
        /// </summary>
        public string getFullPath(string path, string filename) {
            // $ABSOLUTE sends the file name through the single-argument resolver, which searches
            // the model folder and then bin.
            if (path.Equals("$ABSOLUTE")) {
                return getFullPath(filename);
            } else if (path.Equals("$MODELRELATIVE")) {
                return getModelsPath()+filename;
            } else if (path.Equals("$MODULERELATIVE")) {
                return getModulePath()+filename;
            } else if (path.StartsWith("$PROJECT")) {
                // The $PROJECT token is replaced by getActiveFileName(3), and the rest of the path
                // is kept. For example, "$PROJECT\dati" with "x.csv" gives
                // getActiveFileName(3)+"\dati\x.csv".
                string sPath=path.Replace("$PROJECT", getActiveFileName(3));
                return sPath+"\\"+filename;
            } else if (path.Equals("") || path.Equals("0")) {
                return getFullPath(filename);
            } else {
                if (Path.IsPathRooted(path))
                    return path + "\\" + filename;
                else {
                    // A path starting with a backslash or a dot is taken relative to
                    // getActiveFileName(3). Any other relative path is taken relative to the
                    // folder of FileName.
                    if (path[0] == '\\' || path[0] == '.') {
                        return getActiveFileName(3) + path + "\\" + filename;
                    } else
                        return Path.GetDirectoryName(FileName) + "\\" + path + "\\" + filename;
                }
            }
        }

        /// <summary>
        /// Creates edsPath\temp\ on first use, so callers can write into the returned folder at
        /// once.
        /// </summary>
        public virtual string getTempPath() {
            string sPath = edsPath + "\\temp\\";
            if (!Directory.Exists(sPath)) Directory.CreateDirectory(sPath);
            return sPath;
        }

        /// <summary>
        /// Like the other folder getters, this ends with a backslash so a file name can be appended
        /// directly.
        /// </summary>
        public virtual string getBinPath() {
            return edsPath + "\\bin\\";
        }

        public virtual string getModulesPath() {
            return edsPath + "\\modules\\";
        }

        /// <summary>
        /// With exactly one subcomponent, the module folder is named by the application's
        /// app_info_code. Otherwise it is named by the driver. Many help, etc and output paths are
        /// built on top of this one.
        /// </summary>
        public virtual string getModulePath() {
            string info = "";
            Dictionary<string, string> app_info = csiActionCommand.getAppInfo(this, this);
            app_info.TryGetValue("app_info_code", out info);
            if (subComponents.Count == 1)
                return getModulesPath() + info + "\\";
            else {
                return getModulesPath() + getDriverName() + "\\";
            }
        }
        public virtual string getAppPath() {
            string info = "";
            Dictionary<string, string> app_info = csiActionCommand.getAppInfo(this, this);
            app_info.TryGetValue("app_info_code", out info);
            // Gives the application's module folder only when a code was found and at least one
            // subcomponent exists. Otherwise it gives an empty string.
            if (!info.Equals("") && subComponents.Count > 0) {
                return getModulesPath() + info + "\\";
            }
            return "";
        }

        public virtual string getDriverPath() {
            return getModulesPath() + getDriverName() + "\\";
        }

        public virtual string getOnLineModulePath() {
            // The address is built from AppName and the ToString of the first subcomponent, both
            // lowercased.
            return "http://www.vendor.example/apps/" + AppName.ToLower() + "/v1.0/modules/" + subComponents[0].ToString().ToLower() + "/";
        }

        /// <summary>
        /// The help folder lives inside the module folder, so getHelpResource looks there before
        /// the shared help under edsPath.
        /// </summary>
        public virtual string getHelpPath() {
            return getModulePath()+"help\\";
        }

        public virtual string getOutputPath() {
            // The module's own output folder is used if it exists. Otherwise the shared
            // edsPath\output\ folder is used.
            string output = getModulePath() + "output\\";
            if (Directory.Exists(output))
                return output;
            return edsPath + "\\output\\";
        }

        /// <summary>
        /// The result does not depend on key: it is always the sicurezza folder under the models
        /// folder.
        /// </summary>
        public virtual string getSicurezzaPath(string key) {
            return edsPath + "\\models\\sicurezza\\";
        }

        public virtual string getEtcPath() {
            return getModulePath()+"etc\\";
        }

        public virtual string getModelsPath() {
            return edsPath + "\\models\\";
        }

        public virtual string getBlocksPath() {
            return edsPath + "\\models\\blocks\\";
        }

        /// <summary>
        /// The ini file is named after the driver and sits in the module's etc folder.
        /// </summary>
        public virtual string getFileNameIni() {
            return getModulePath() + "etc\\" + getDriverName() + ".ini";
        }

        public virtual string getFileNameXMLIni() {
            // When getAppPath returns an empty string, the result is the relative path
            // "etc\tree.xml".
            return getAppPath() + "etc\\tree.xml";
        }

        /// <summary>
        /// Registers the archive types chosen by tArchivio. The four info types are always
        /// registered. An empty tArchivio registers the comuni, anagrafica, tipologie and tipibase
        /// groups together. manutenzione and prezzi are registered only when named.
        /// </summary>
        public void registerArchivioObjects() {
            //Registrazioni
            registerObject(new csiFileInfo(this));
            registerObject(new csiDataListInfo(this));
            registerObject(new csiDataEditInfo(this));
            registerObject(new csiOpenViewInfo(this));
            // Association types are left out only for the comuni archive. For example, tArchivio
            // "comuni" registers just the four info types and csiComune.
            if (!tArchivio.Equals("comuni")) {
                registerObject(new csiTipoAssociazione(this));
                registerObject(new csiAssociazione(this));
            }
            if (tArchivio.Equals("") || tArchivio.Equals("comuni"))
                registerObject(new csiComune(this));

            if (tArchivio.Equals("") || tArchivio.Equals("anagrafica")) {
                registerObject(new csiAnagrafica(this));
                registerObject(new csiCategoriaAnagrafica(this));
            }
            if (tArchivio.Equals("") || tArchivio.Equals("tipologie")) {
                registerObject(new csiCategoriaTipologia(this));
                registerObject(new csiTipologia(this));
                registerObject(new csiForma2D(this));
                registerObject(new csiForma3D(this));
                registerObject(new csiCategoriaTipo(this));
                registerObject(new csiTipo(this));
                registerObject(new csiStile(this));
                registerObject(new csiStileEtichetta(this));
                registerObject(new csiEtichetta(this));
                registerObject(new csiElementoTema(this));
                registerObject(new csiCadInfo(this));
                registerObject(new csiCategoriaElencoPrezzi(this));
                registerObject(new csiVoceElencoPrezzi(this));
            }
            // csiCategoriaTipo and csiTipo also appear in the tipologie group. When both groups
            // run, the second registration is ignored because registerObject skips types it
            // already has.
            if (tArchivio.Equals("") || tArchivio.Equals("tipibase")) {
                registerObject(new csiCategoriaTipo(this));
                registerObject(new csiTipo(this));
                registerObject(new csiParametro(this));
                registerObject(new csiSostanza(this));
            }
            // These maintenance types are registered only by this archive setting. An empty
            // tArchivio does not include them.
            if (tArchivio.Equals("manutenzione")) {
                registerObject(new csiElementoTecnico(this));
                registerObject(new csiRequisitoTecnico(this));
                registerObject(new csiTipoControlloManutenzione(this));
                registerObject(new csiAnomaliaTecnica(this));
                registerObject(new csiTipoInterventoTecnico(this));
            }
            if (tArchivio.Equals("prezzi")) {
                registerObject(new csiPrezzoElementare(this));
                registerObject(new csiCategoriaElencoPrezzi(this));
                registerObject(new csiVoceElencoPrezzi(this));
            }
        }

        /// <summary>
        /// registra tutti gli oggetti
        /// </summary>
        public virtual void registerObjects() {
            //prima di tutto registra gli archivi
            registerArchivioObjects();

            // When isArchivio("") is true, only the archive types are registered. Subcomponents
            // are not registered and createDataSet is not called.
            if (isArchivio(""))
                return;

            // Archive types were registered first, so for a type registered in both places (for
            // example csiCategoriaElencoPrezzi or csiCadInfo), the first entry and its default
            // csiTypeObject are the ones kept.
            registerObject(new csiElement(this));
            registerObject(new csiCategoriaElemento(this));
            registerObject(new csiUnitaMisura(this));
            registerObject(new csiUmidita(this));
            registerObject(new csiTemperatura(this));
            registerObject(new csiVento(this));
            registerObject(new csiUnitaTemporale(this));
            registerObject(new csiValuta(this));
            registerObject(new csiStileRendering(this));
            registerObject(new csiImpostazioniElemento(this));
            registerObject(new csiDocReference(this));
            // The two extra strings are stored in the type's csiTypeObject as the default category
            // and default tipologia.
            registerObject(new csiReference(this), "Riferimenti", "Riferimento");
            registerObject(new csiCategoriaRiferimento(this));
            registerObject(new csiConfigurazione(this));
			registerObject(new csiVoceConfigurazione(this));
			registerObject(new csiParametroConfigurazione(this));
			registerObject(new csiTimePattern(this));
			registerObject(new csiTimeSerie(this));
			registerObject(new csiCurveTab(this));
            registerObject(new csiSimulazione(this));
            registerObject(new csiSimulRule(this));
            registerObject(new csiSimulRec(this));
            registerObject(new csiPrezzoElementare(this));
            registerObject(new csiCategoriaElencoPrezzi(this));
            registerObject(new csiVoceElencoPrezzi(this));
            registerObject(new csiCategoriaComputo(this));
            registerObject(new csiVoceComputo(this));
            registerObject(new csiRigoComputo(this));
            registerObject(new csiVoceSommario(this));
            registerObject(new csiVoceCategoriaComputo(this));
            registerObject(new csiCriterioComputo(this));
            registerObject(new csiProgettoVerificaStaticaTubo(this));
            registerObject(new csiVerificaStaticaTubo(this));
            registerObject(new csiTavola(this));
            registerObject(new csiSito(this));
            registerObject(new csiLocalita(this));
            registerObject(new csiTerritorio(this));
            registerObject(new csiPuntoTopografico(this), "Territorio.punti", "Croce");
            registerObject(new csiCurvaDiLivello(this), "Territorio.curve", "Standard");
            registerObject(new csiTriangoloTopografico(this));
            registerObject(new csiAreaEsterna(this), "Territorio.zone", "Giardino");
            registerObject(new csiGeoreferenziazione(this));
            registerObject(new csiGeoControlPoint(this));
            // These static flags are set on csiTerritorio for every component that reaches this
            // point, not only for this instance.
            csiTerritorio.bDisegna = true;
            csiTerritorio.bDisegna3D=true;
            registerObject(new csiTriangoloTopografico(this));
            registerObject(new csiPoligonaleTopografica(this));
            registerObject(new csiZonaTerritorio(this), "Territorio.zone", "Zona urbana");
            registerObject(new csiAreaConsumo(this), "Territorio.zone", "Area consumo");
            registerObject(new csiAreaColante(this), "Territorio.zone", "Area colante");
            registerObject(new csiBacinoIdrografico(this), "Territorio.zone", "Area colante");
            registerObject(new csiStazionePioggia(this), "Territorio.monitoraggio", "Pluviografo");
            registerObject(new csiSezioneTracciato(this));
            registerObject(new csiSezioneScavo(this), "Territorio.sezioniscavo", "SezioneScavo.default");
            registerObject(new csiDTM(this));
            registerObject(new csiTriangoloTopografico(this));
            registerObject(new csiPoligonaleTopografica(this));
            
            registerObject(new csiProfilo(this));
            registerObject(new csiPicchettoProfilo(this), "Territorio.picchetti", "picchetto.default");
            registerObject(new csiTrattoProfilo(this));
            registerObject(new csiElementoCartiglio(this));
            registerObject(new csiAnnotazione(this));
            registerObject(new csiGeneraProfilo(this));
            registerObject(new csiDatoProfilo(this));
            registerObject(new csiMovimentoTerra(this), "", "");
            // The defaults for this type come from static fields of csiCollettoreScarico instead
            // of string literals.
            registerObject(new csiCollettoreScarico(this), csiCollettoreScarico.__defaultCategoria, csiCollettoreScarico.__defaultTubo);
            registerObject(new csiPozzettoFogna(this), "Materiali.pozzetti", "pozzetto.default");
            registerObject(new csiCondotta(this), "Materiali.tubazioni", "condotta.default");
            registerObject(new csiPozzettoAcquedotto(this), "Materiali.pozzetti", "pozzetto.default");
            registerObject(new csiCanale(this), "Manufatti.canali", "canale.default");
            registerObject(new csiCategoriaCanale(this));
            registerObject(new csiAlveo(this), "Territorio.alvei", "trapezia");
            registerObject(new csiVista(this));
            registerObject(new csiHoleObject(this));
            registerObject(new csiVertice(this), "Punti", "Croce");
            registerObject(new csiDisegno(this));
            registerObject(new csiCadInfo(this));
            registerObject(new csiSondaggio(this), "Territorio.sondaggi", "Sondaggio");
            registerObject(new csiDatiSondaggio(this));
            registerObject(new csiStratoTerreno(this),"Territorio.terreni","");
            // This block runs only when the runtime type is exactly csiComponent. A derived
            // component that calls this base method skips subcomponent registration and
            // createDataSet.
            if (GetType().Name.Equals("csiComponent")) {
                foreach (ISubComponent csi_obj in subComponents) {
                    if (Object.Equals(csi_obj, null)) continue;
                    csi_obj.setComponent(this);
                    csi_obj.registerObjects();
                }
                // The data set is created only after the base types and all subcomponent types are
                // registered, so it can see every registered type.
                createDataSet();
            }
        }

        /// <summary>
        /// Factory that maps a type code to a new object for the row at the given 1-based index.
        /// Only some constructors take bInit; the others ignore it.
        /// </summary>
        public virtual csiObject getObject(int ot_type, int index, bool bInit) {
            csiObject obj = null;
            // Codes appear both as numbers and as named constants. Two case labels with the same
            // value would not compile, so each code maps to exactly one class here.
            switch (ot_type) {
                case 304:
                    obj = new csiFileInfo(this, index);
                    break;
                case 225:
                    obj = new csiParametro(this, index);
                    break;
                case 226:
                    obj = new csiCategoriaTipologia(this, index);
                    break;
                case 208:
                    obj = new csiTipologia(this, index);
                    break;
                case 264:
                    obj = new csiForma2D(this, index);
                    break;
                case 265:
                    obj = new csiForma3D(this, index);
                    break;
                case 263:
                    obj = new csiCategoriaTipo(this, index);
                    break;
                case 262:
                    obj = new csiTipo(this, index);
                    break;
                case 258:
                    obj = new csiStile(this, index);
                    break;
                case 259:
                    obj = new csiStileEtichetta(this, index);
                    break;
                case 260:
                    obj = new csiEtichetta(this, index);
                    break;
                case 261:
                    obj = new csiElementoTema(this, index);
                    break;
                case 237:
                    obj = new csiSostanza(this, index);
                    break;
                case (int)csiTypes.CSI_ANAGRAFICA:
                    obj = new csiAnagrafica(this, index);
                    break;
                case (int)csiTypes.CSI_CATEGORIA_ANAGRAFICA:
                    obj = new csiCategoriaAnagrafica(this, index);
                    break;
                case 108:
                    obj = new csiComune(this, index);
                    break;
                case 210:
                    obj = new csiElement(this, index);
                    break;
                case 3223:
                    obj = new csiImpostazioniElemento(this, index);
                    break;
                case 105:
                    obj = new csiCategoriaElemento(this, index);
                    break;
                case (int)ot_cost.ot_unit:
                    obj = new csiUnitaMisura(this, index);
                    break;
                case (int)ot_cost.ot_umidita:
                    obj = new csiUmidita(this, index);
                    break;
                case (int)ot_cost.ot_temperatura:
                    obj = new csiTemperatura(this, index);
                    break;
                case (int)ot_cost.ot_vento:
                    obj = new csiVento(this, index);
                    break;
                case (int)ot_cost.ot_unita_temporale:
                    obj = new csiUnitaTemporale(this, index);
                    break;
                case (int)ot_cost.ot_currency:
                    obj = new csiValuta(this, index);
                    break;
                case (int)ot_cost.ot_stile_rendering:
                    obj = new csiStileRendering(this, index);
                    break;
                case 163:
                    obj = new csiTipoAssociazione(this, index);
                    break;
                case 162:
                    obj = new csiAssociazione(this, index);
                    break;
                case 228:
                    obj = new csiOpenViewInfo(this, index);
                    break;
                case 307:
                    obj = new csiChartInfo(this, index);
                    break;
                case 302:
                    obj = new csiDataListInfo(this, index);
                    break;
                case 303:
                    obj = new csiDataEditInfo(this, index);
                    break;
                case 109:
                    obj = new csiReference(this, index);
                    break;
                case ObjectType.ObjDocReference:
                    obj = new csiDocReference(this, index);
                    break;
                case 268:
                    obj = new csiCategoriaRiferimento(this, index);
                    break;
                case 909:
                    obj = new csiVista(this, index);
                    break;
                case uCsiType.vertice:
                    obj = new csiVertice(this, index);
                    break;
                case 161:
                    obj = new csiHoleObject(this, index);
                    break;
                case 301:
                    obj = new csiCadInfo(this, index);
                    break;
                case 159:
                    obj = new csiDisegno(this, index);
                    break;
				case 255:
                    obj = new csiSito(this, index);
                    break;
                case 110:
                    obj = new csiLocalita(this, index);
                    break;
                case csiTerritorio.CSI_TYPE:
                    obj = new csiTerritorio(this, index);
                    break;
                case csiPuntoTopografico.CSI_TYPE:
                    obj = new csiPuntoTopografico(this, index);
                    break;
                case 611:
                    obj = new csiCurvaDiLivello(this, index);
                    break;
                case 500:
                    obj = new csiTriangoloTopografico(this, index);
                    break;
                case 114:
                    obj = new csiAreaEsterna(this, index);
                    break;
                case 257:
                    obj = new csiGeoreferenziazione(this, index);
                    break;
                case 569:
                    obj = new csiGeoControlPoint(this, index);
                    break;
                case OTypes.POLIGONALE_TOPOGRAFICA:
                    obj = new csiPoligonaleTopografica(this, index);
                    break;
                case 112:
                    obj = new csiTavola(this, index);
                    break;
                case 131:
                    obj = new csiPrezzoElementare(this, index);
                    break;
                case 101:
                    // One of the types that receives bInit, along with several territory, sewer
                    // and profile types further down.
                    obj = new csiVoceElencoPrezzi(this, index, bInit);
                    break;
                case 107:
                    obj = new csiCategoriaElencoPrezzi(this, index);
                    break;
                case 121:
                    obj = new csiCategoriaComputo(this, index);
                    break;
                case 102:
                    obj = new csiVoceComputo(this, index);
                    break;
                case 103:
                    obj = new csiRigoComputo(this, index);
                    break;
                case 122:
                    obj = new csiVoceSommario(this, index);
                    break;
                case 189:
                    obj = new csiVoceCategoriaComputo(this, index);
                    break;
                case 168:
                    obj = new csiCriterioComputo(this, index);
                    break;
                case csiObjectsType.cso_configurazione:
                    obj = new csiConfigurazione(this, index);
                    break;
                case 170:
                    obj = new csiVoceConfigurazione(this, index);
                    break;
                case csiObjectsType.cso_parametroConfigurazione:
                    obj = new csiParametroConfigurazione(this, index);
                    break;
                case csiDataStore.ObjTypes.csiTimePattern:
                    obj = new csiTimePattern(this, index);
                    break;
                case (int)csiTypes.Serie:
                    obj = new csiTimeSerie(this, index);
                    break;
                case (int)csiTypes.CurveTab:
                    obj = new csiCurveTab(this, index);
                    break;
                case 5004:
                    obj = new csiProgettoVerificaStaticaTubo(this, index);
                    break;
                case constants._CN_VERIFICA_STATICA_TUBO:
                    obj = new csiVerificaStaticaTubo(this, index, bInit);
                    break;
                case 5012:
                    obj = new csiStazionePioggia(this, index);
                    break;
                case 514:
                    obj = new csiZonaTerritorio(this, index,bInit);
                    break;
                case 538:
                    obj = new csiAreaConsumo(this, index, bInit);
                    break;
                case eiEntityName.core_RcAreaColante:
                    obj = new csiAreaColante(this, index, bInit);
                    break;
                case 605:
                    obj = new csiBacinoIdrografico(this, index, bInit);
                    break;
                case csiDB.DB.ot_SezioneScavo:
                    obj = new csiSezioneScavo(this, index, bInit);
                    break;
                case 256:
                    obj = new csiDTM(this, index);
                    break;
                case 484:
                    obj=new csiSezioneTracciato(this,index, bInit);
                    break;
                case 5026:
                    obj = new csiProfilo(this, index);
                    break;
                case 483:
                    obj=new csiTrattoProfilo(this,index);
                    break;
                case 467:
                    obj=new csiPicchettoProfilo(this,index);
                    break;
                case 466:
                    obj=new csiElementoCartiglio(this,index,bInit);
                    break;
                case 142:
                    obj=new csiAnnotazione(this,index);
                    break;
                case 3184:
                    obj=new csiGeneraProfilo(this,index);
                    break;
                case 618:
                    obj=new csiDatoProfilo(this,index);
                    break;
                case 492:
                    obj=new csiMovimentoTerra(this,index);
                    break;
                case 177:
                    obj = new csiSimulazione(this, index);
                    break;
                case 179:
                    obj = new csiSimulRule(this, index);
                    break;
                case 178:
                    obj = new csiSimulRec(this, index);
                    break;
                case 115:
                    obj=new csiCollettoreScarico(this,index, bInit);
                    break;
                case csiPozzettoFogna.__OT_POZZETTO_FOGNA:
                    obj=new csiPozzettoFogna(this,index, bInit);
                    break;
                case 124:
                    obj=new csiCondotta(this,index);
                    break;
                case csiEntities.csiPozzettoAcquedotto:
                    obj=new csiPozzettoAcquedotto(this,index);
                    break;
                case 127:
                    obj=new csiCanale(this,index);
                    break;
                case 3244:
                    obj = new csiCategoriaCanale(this, index);
                    break;
                case 254:
                    obj=new csiAlveo(this,index);
                    break;
                case 175:
                    obj=new csiSondaggio(this,index,bInit);
                    break;
                case 134:
                    obj=new csiStratoTerreno(this,index);
                    break;
                case 176:
                    obj = new csiDatiSondaggio(this, index);
                    break;
                default:
                    break;
            }
            // createDataRow is called only on objects built by this switch. Objects returned by a
            // subcomponent are passed back as that subcomponent built them.
            if (!Object.Equals(obj,null))
                obj.createDataRow();
            else {
                // For an unknown code, each non-null subcomponent is asked in list order, and the
                // first non-null answer is returned. If none answers, the result is null.
                foreach (ISubComponent csi_obj in subComponents) {
                    if (Object.Equals(csi_obj, null)) continue;
                    obj = csi_obj.getObject(ot_type, index,bInit);
                    if (!Object.Equals(obj, null)) return obj;
                }
            }
            return obj;
        }

        /// <summary>
        /// Creates a type by name through reflection and registers it. For example, "Vista" looks
        /// up selbeZa.csiVista. The type must have a public constructor that takes this component.
        /// </summary>
        public void registerObject(string typename, bool bCheckSingle) {
            try {
                // With a namespace-qualified name and no assembly name, Type.GetType searches only
                // the calling assembly and the core library. An unknown name gives null and
                // nothing is registered.
                Type type = System.Type.GetType("selbeZa.csi" + typename);
                if (type != null) {
                    object o = Activator.CreateInstance(type, new object[] { this });
                    if (o != null)
                        registerObject((csiObject)o);
                }
            } catch (Exception) {
                // Any failure while creating the object or registering it is reported as a message
                // instead of being thrown to the caller.
                csiActionCommand.ShowMessage(this, this, "Impossibile registrare: " + typename);
            }
        }

        /// <summary>
        /// Registers an object type under its csiType() code, using a default csiTypeObject.
        /// </summary>
        public void registerObject(csiObject csiObj) {
            // A code that is already registered is ignored completely, so the first registration
            // of a type keeps its object, defaults, relationships and listeners.
            if (csiObjects.ContainsKey(csiObj.csiType())) return;
            csiObjects.Add(csiObj.csiType(), csiObj);
            
            // The type entry goes into csiTypeObjects, the same table registerObjectAlias writes
            // to, so a code used by an alias cannot also be added here.
            csiTypeObjects.Add(csiObj.csiType(), new csiTypeObject());
            // Each relationship is copied into a new csiObjectRelationShip and stored under its
            // ot_exttype.
            List<csiObjectRelationShip> relationShips = csiObj.getRelationShips();
            if (!Object.Equals(relationShips, null)) { 
                foreach (csiObjectRelationShip rel in relationShips)
                    RelationShips.Add(rel.ot_exttype, new csiObjectRelationShip(rel.ot_type,rel.ot_exttype,rel.varname_type,rel.varname_exttype));
            }
            List<csiObjectEvent>                   listeners;
            listeners = csiObj.getListener();
            if (!Object.Equals(listeners, null)) {
                // Each listener is stored again with this object's csiType() as the owning type,
                // in place of whatever type the object reported.
                foreach (csiObjectEvent rel in listeners)
                    EventListener.Add(new csiObjectEvent(rel.type, csiObj.csiType(), rel.ot_type_event, rel.name));
            }
        }

        /// <summary>
        /// Same as the single-argument overload, except that the csiTypeObject holds the given
        /// default category and tipologia.
        /// </summary>
        public void registerObject(csiObject csiObj, string defaultCategoriaTipologia, string defaultTipologia) {
            if (csiObjects.ContainsKey(csiObj.csiType())) return;
            csiObjects.Add(csiObj.csiType(), csiObj);
            csiTypeObject tObj = new csiTypeObject(defaultCategoriaTipologia, defaultTipologia);
            if (Object.Equals(tObj, null))
                throw new Exception("Impossibile registrare l'oggetto: " + csiObj.objectName());
            csiTypeObjects.Add(csiObj.csiType(), tObj);
            List<csiObjectRelationShip> relationShips = csiObj.getRelationShips();
            if (!Object.Equals(relationShips, null)) { 
                foreach (csiObjectRelationShip rel in relationShips)
                    RelationShips.Add(rel.ot_exttype,new csiObjectRelationShip(rel.ot_type, rel.ot_exttype, rel.varname_type, rel.varname_exttype));
            }

            List<csiObjectEvent> listeners;
            listeners = csiObj.getListener();
            if (!Object.Equals(listeners,null)) {
                foreach (csiObjectEvent rel in listeners)
                    EventListener.Add(new csiObjectEvent(rel.type, csiObj.csiType(), rel.ot_type_event, rel.name));
            }
        }

        /// <summary>
        /// Aliases are kept in csiAliasObjects, apart from csiObjects, but they share
        /// csiTypeObjects. A repeated alias code is ignored.
        /// </summary>
        public void registerObjectAlias(csiObjectAlias csiAliasObj, string defaultCategoriaTipologia, string defaultTipologia, string defaultRadixName) {
            if (csiAliasObjects.ContainsKey(csiAliasObj.ot_type)) return;
            csiAliasObjects.Add(csiAliasObj.ot_type, csiAliasObj);
            // Besides the two defaults, an alias also stores a default radix name.
            csiTypeObject tObj = new csiTypeObject(defaultCategoriaTipologia, defaultTipologia,defaultRadixName);
            csiTypeObjects.Add(csiAliasObj.ot_type, tObj);
        }

        /// <summary>
        /// Checks only csiObjects, so a code registered only as an alias returns false.
        /// </summary>
        public bool isRegister(int ot_type) {
            csiObject csiObj = null;
            return csiObjects.TryGetValue(ot_type, out csiObj);
        }

        /// <summary>
        /// Returns the objectName of each registered type, in the order of the registry's keys.
        /// Filtermode 1 keeps only the types shown on a tavola; any other value keeps them all.
        /// </summary>
        public string[] getRegisters(int filtermode) {
            List<string> lregs = new List<string>();
            foreach (int ot_type in csiObjects.Keys) {
                // Builds an object through the single-argument getObject overload just to read its
                // name and view settings.
                csiObject obj = getObject(ot_type);
                if (filtermode == 1) {
                    try {
                        // A type whose object is not an ICsiViewObject makes the cast throw. The
                        // catch then skips that type, just as a false includiInTavola does.
                        ICsiViewObject iObj =(ICsiViewObject)obj;
                        if (!iObj.includiInTavola())
                            continue;
                    } catch {
                        continue;
                    }
                }
                lregs.Add(obj.objectName());
            }
            return lregs.ToArray();
        }
    }
}
