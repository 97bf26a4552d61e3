/*
 * Extends the component with its navigation tree, its list of open views and a few export and
 * lookup helpers. LoadXMLIni reads one TreeView of an XML file into MainNode and TreeNodes,
 * attaches default and context actions to each node, then sets up the access schema for that tree
 * name. The getX(index) and handleTreeNode methods read those nodes by 1-based index. Views
 * register through addRefView, and the Update/Regen methods refresh them by view type: 0 is the
 * project view, 1 a CAD view, 2 a data edit view. All of those Update/Regen methods do nothing
 * while bRefreshViews is false. createOpenViews and loadOpenViews save and reopen the open editors
 * through the data table of type 228.
 */
using DocumentFormat.OpenXml.Validation;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;

namespace selbeZa
{
    /// <summary>
    /// classe base (da derivare) per arricchire un modello DataBase/CAD
    /// </summary>
    public partial class csiComponent : core.IComponent
    {
        /// <summary>
        /// caricamento da file xml dei contenuti del tree (dati e icone) filtrati per TreeViewName;
        /// se TreeViewName è "" allora filtra solo per il tree principale
        /// </summary>
        /// <param name="FileName">il nome del file xml di configurazione</param>
        /// <param name="treeViewName">l'opzionale nome del tree da utilizzare</param>
        public void LoadXMLIni(string FileName, string treeViewName, string ext )
        {
            // The arguments are stored so the tree can be reloaded later. An App redirect below
            // calls this method again, which overwrites them with the module file and the tree
            // Name.
            xmlIniFileName = FileName; xmlIniTreeViewName = treeViewName; xmlIniExt = ext;

            char[] splitter = { ';' };
            string Name = "", Description = "", Domain="";
            string App = "";
            string key1 = "";
            csiDataNode dataNode;
            csiDataNode prevDataNode = null;
            if (treeViewName.Equals(""))
                key1 = "tree";
            else
                key1 = "tree." + treeViewName;

            XmlDocument doc = new XmlDocument();


            // Any load or parse failure is rethrown as a plain Exception that carries only the
            // original message.
            try
            {
                doc.Load(FileName);
            }
            catch (Exception e)
            {
                throw new Exception("Errore nella lettura del file: " + e.Message );
            }

            // Root settings are reset before the XML is read, and all four root images come from
            // getRootImage.
            DriverName = getDriverName();
            NumComp = 31;
            NumImages = 0;
            MainImage1 = getRootImage();
            MainImage2 = getRootImage();
            SelectedImage1 = getRootImage();
            SelectedImage2 = getRootImage();
            Database = 0;

            HelpNode = 20;
            DrawsNode = 16;

            // inizializza il valore zero
            MainNode.image = MainImage1;
            // ActiveFileName

            MainNode.caption = getActiveFileName(2);

            // Every TreeView under the TreeViewDataSet root is checked; only the one whose key
            // matches treeViewName is loaded.
            XmlNodeList tvNodeList = doc.SelectNodes("TreeViewDataSet/TreeView");
            foreach (XmlNode tv2 in tvNodeList)
            {
                // App and Domain are cleared for each TreeView so they never carry over from the
                // previous element, but Name and Description are not cleared.
                App = "";
                Domain = "";
                foreach (XmlAttribute attr in tv2.Attributes)
                {
                    if (attr.Name == "Name") Name = attr.Value;
                    else if (attr.Name == "Description") Description = attr.Value;
                    else if (attr.Name == "Domain") Domain = attr.Value;
                    else if (attr.Name == "App") App = attr.Value;


                }
                // With a Domain the key becomes Name.Domain, plus ext when Domain has no dot; Name
                // "Main", Domain "Abc" and ext ".edi" give "Main.Abc.edi".
                string sKey = Name;
                if (!Domain.Equals(""))
                {
                    sKey = Name + "." + Domain;
                    if (Domain.IndexOf('.') == -1) sKey = sKey + ext;
                }

                // The comparison ignores case, so "main.abc.EDI" also matches.
                if (sKey.ToLower() == treeViewName.ToLower())
                {
                    // An App attribute redirects to the tree.xml of that module, loaded under the
                    // TreeView's Name. The recursive call also sets curTreeViewName and the access
                    // schema, so this call returns at once.
                    if (!App.Equals(""))
                    {
                        LoadXMLIni(getModulesPath() + App + "\\etc\\tree.xml",Name, ext);
                        return;
                    }
                    foreach (XmlNode tvItem in tv2.ChildNodes)
                    {
                        // Action items placed directly under the TreeView become actions of the
                        // root node.
                        if (tvItem.Name == "ActionMenuItem")
                        {
                            string sDescription = "";
                            string sAction = "0";
                            string sTree = "";
                            foreach (XmlAttribute attr in tvItem.Attributes)
                            {
                                if (attr.Name == "Description") sDescription = attr.Value;
                                else if (attr.Name == "Action")
                                {
                                    sAction = attr.Value;
                                    // An Action of the form "tree.number", such as "Main.5", is
                                    // split into the target tree "Main" and the action 5; without
                                    // a dot the whole value is the action and the tree is empty.
                                    int x = sAction.IndexOf('.');
                                    if (x > -1)
                                    {
                                        sTree = sAction.Substring(0, x);
                                        sAction = sAction.Substring(x + 1, sAction.Length - x - 1);
                                    }
                                }
                            }
                            // int.Parse throws if the action part is not an integer.
                            MainNode.actions.Add(new csiActionDataNode(sDescription, int.Parse(sAction), sTree));
                        }

                        if (tvItem.Name == "TreeItem")
                        {
                            // These defaults apply to attributes the item leaves out: level 1, a
                            // Generic type, icon 0 and action 0.
                            string sLevel = "1";
                            string sType = "Generic";
                            string sDescription = "";
                            string sImg = "0";
                            string sSource = "";
                            string sAction = "0";
                            string sFilter = "";
                            string sOrder = "";
                            string sTitle = "";
                            string sColumns = "";
                            string sMode = "";
                            string sName = "";

                            foreach (XmlAttribute attr in tvItem.Attributes)
                            {
                                if (attr.Name == "Level") sLevel = attr.Value;
                                else if (attr.Name == "Type") sType = attr.Value;
                                else if (attr.Name == "Description") sDescription = attr.Value;
                                else if (attr.Name == "Filter") sFilter = attr.Value;
                                else if (attr.Name == "Order") sOrder = attr.Value;
                                else if (attr.Name == "Icon") sImg = attr.Value;
                                else if (attr.Name == "Source") sSource = attr.Value;
                                else if (attr.Name == "Action") sAction = attr.Value;
                                else if (attr.Name == "Title") sTitle = attr.Value;
                                else if (attr.Name == "Columns") sColumns = attr.Value;
                                else if (attr.Name == "Mode") sMode = attr.Value;
                                else if (attr.Name == "Name") sName = attr.Value;
                            }

                            // Typed prefixes are resolved to numeric object types, so "DataEdit.X"
                            // becomes "DataEdit." followed by getCsiTypeByName("X"). The substring
                            // lengths assume the prefix starts the string.
                            if (sType.IndexOf("DataEdit.") >= 0) sType = "DataEdit." + getCsiTypeByName(sType.Substring(9)).ToString();
                            if (sType.IndexOf("DataList.") >= 0) sType = "DataList." + getCsiTypeByName(sType.Substring(9)).ToString();
                            if (sType.IndexOf("DataTree.") >= 0) sType = "DataTree." + getCsiTypeByName(sType.Substring(9)).ToString();
                            if (sType.IndexOf("Draw.") >= 0) sType = "Draw." + getCsiTypeByName(sType.Substring(5)).ToString();
                            if (sType.IndexOf("Draw3D.") >= 0) sType = "Draw3D." + getCsiTypeByName(sType.Substring(7)).ToString();
                            if (sType.IndexOf("Draw2.") >= 0) sType = "Draw2." + getCsiTypeByName(sType.Substring(6)).ToString();
                            if (sType.IndexOf("PrintList.") >= 0) sType = "PrintList." + getCsiTypeByName(sType.Substring(10)).ToString();
                            // "Print.X" resolves X as an object type. "Print.A.B" is rewritten to
                            // "PrintDocument.A.B", with the two parts kept as text.
                            if (sType.IndexOf("Print.") >= 0)
                            {
                                string sP = sType.Substring(6);
                                int iP = sP.IndexOf(".");
                                if (iP < 0)
                                    sType = "Print." + getCsiTypeByName(sType.Substring(6)).ToString();
                                else
                                    sType = "PrintDocument." + sP.Substring(0, iP) + "." + sP.Substring(iP + 1, sP.Length - iP - 1);
                            }
                            if (sType.IndexOf("PrintObj.") >= 0)
                            {
                                string sP = sType.Substring(9);
                                int iP = sP.IndexOf(".");
                                if (iP >= 0)
                                    sType = "PrintObj." + sP.Substring(0, iP) + "." + sP.Substring(iP + 1, sP.Length - iP - 1);
                            }

                            // Convert.ToInt16 throws on non-numeric or out-of-range Level, Icon or
                            // Action values. The icon is stored negated, so Icon "5" gives image
                            // -5, and a missing Icon leaves 0.
                            dataNode = new csiDataNode(Convert.ToInt16(sLevel), sType, -Convert.ToInt16(sImg), sDescription, sSource, Convert.ToInt16(sAction), sName);
                            // Default actions are attached only to nodes for which the csiDataNode
                            // constructor set an object type.
                            if (dataNode.ot_type != 0)
                            {
                                switch (dataNode.tipo)
                                {
                                    // Kind 1 gets a read-only list command. Its title falls back
                                    // to the node caption, it carries the item's filter, order and
                                    // columns, and Mode is applied only when given.
                                    case 1:
                                        {
                                            csiActionCommand ac = new csiActionCommand(this, this);
                                            ac.cmd = 1;
                                            ac.ot_type = dataNode.ot_type;
                                            if (sTitle.Equals(""))
                                                ac.title = dataNode.caption;
                                            else
                                                ac.title = sTitle;
                                            ac.bRO = true;
                                            ac.filter = sFilter;
                                            ac.order = sOrder;
                                            ac.columns = sColumns;
                                            if (!sMode.Equals("")) ac.mode = Convert.ToInt16(sMode);
                                            dataNode.defaultActions.Add(new csiActionDataNode(ac, "Lista"));
                                        }
                                        break;
                                    // Kind 2 gets an edit action, and the node takes the command
                                    // set that the object of that type exposes.
                                    case 2:
                                        dataNode.defaultActions.Add(new csiActionDataNode("Modifica", act_EditObject, dataNode.ot_type, 0, "", ""));
                                        dataNode.commands = getObject(dataNode.ot_type).getCommands();
                                        break;
                                    // Kind 11 gets view, edit and template-edit document actions,
                                    // passing modes 0, 1 and 2 with the node's file name.
                                    case 11:
                                        dataNode.defaultActions.Add(new csiActionDataNode("Visualizza", act_PrintDocument, dataNode.ot_type, 0, dataNode.filename, ""));
                                        dataNode.defaultActions.Add(new csiActionDataNode("Modifica", act_PrintDocument, dataNode.ot_type, 1, dataNode.filename, ""));
                                        dataNode.defaultActions.Add(new csiActionDataNode("Modifica template",act_PrintDocument, dataNode.ot_type, 2, dataNode.filename, ""));
                                        break;
                                    // Kind 18 differs from kind 11 only in its view action, which
                                    // goes through act_PrintDocumentByObj.
                                    case 18:
                                        dataNode.defaultActions.Add(new csiActionDataNode("Visualizza", act_PrintDocumentByObj, dataNode.ot_type, 0, dataNode.filename, ""));
                                        dataNode.defaultActions.Add(new csiActionDataNode("Modifica", act_PrintDocument, dataNode.ot_type, 1, dataNode.filename, ""));
                                        dataNode.defaultActions.Add(new csiActionDataNode("Modifica template",  act_PrintDocument, dataNode.ot_type, 2, dataNode.filename, ""));
                                        break;
                                    default:
                                        break;
                                }
                            }

                            // ActionMenuItem children of a TreeItem become context actions of that
                            // node, split the same way as the root-level ones.
                            foreach (XmlNode tvItem2 in tvItem.ChildNodes)
                            {
                                if (tvItem2.Name == "ActionMenuItem")
                                {
                                    string sDescription2 = "";
                                    string sAction2 = "0";
                                    string sTree = "";
                                    foreach (XmlAttribute attr in tvItem2.Attributes)
                                    {
                                        if (attr.Name == "Description") sDescription2 = attr.Value;
                                        else if (attr.Name == "Action")
                                        {
                                            sAction2 = attr.Value;
                                            int x = sAction2.IndexOf('.');
                                            if (x > -1)
                                            {
                                                sTree = sAction2.Substring(0, x);
                                                sAction2 = sAction2.Substring(x + 1, sAction2.Length - x - 1);
                                            }
                                        }
                                    }
                                    dataNode.actions.Add(new csiActionDataNode(sDescription2, int.Parse(sAction2), sTree));
                                }
                            }


                            // A node with no Icon but with an object type takes that object's icon
                            // 0.
                            if (dataNode.image == 0 && dataNode.ot_type != 0)
                                dataNode.image = getObject(dataNode.ot_type).getIcon(0);
                            // When canAddNode rejects a node, it is remembered in prevDataNode,
                            // and the following deeper nodes are dropped until one arrives at the
                            // same or a higher level. For example, with a rejected level-1 node, a
                            // level-2 item is skipped, and the next level-1 item is added and
                            // clears prevDataNode.
                            if (canAddNode(dataNode))
                            {
                                if (prevDataNode == null)
                                    TreeNodes.Add(dataNode);
                                else
                                {
                                    if (dataNode.level <= prevDataNode.level)
                                    {
                                        TreeNodes.Add(dataNode);
                                        prevDataNode = null;
                                    }
                                }
                            }
                            else
                                prevDataNode = dataNode;
                        }
                    }
                }
            }
            // The tree name recorded here is the one getChildsListType and getChildsDataType look
            // up later.
            curTreeViewName = treeViewName;

            // An empty name or the driver name sets up the component's own access schema. Any
            // other name is handed to the matching sub-components.
            if (curTreeViewName.Equals(""))
                initializeAccessSchema(curTreeViewName);
            else if (curTreeViewName.Equals(getDriverName()))
               initializeAccessSchema(curTreeViewName);
            else
            {
                foreach (ISubComponent sc in subComponents)
                    if (!Equals(sc, null))
                    { 
                        string sObjName = "";
                        string sObjName1 = "";
                        string sObjName2 = "";
                        // A sub-component matches when it derives from csiObject and the tree name
                        // equals its object name, object name plus "." plus driver name, or that
                        // plus the active file extension.
                        if (sc.GetType().IsSubclassOf(typeof(csiObject)))
                        {
                            sObjName = ((csiObject)sc).objectName();
                            sObjName1 = ((csiObject)sc).objectName() + "." + getDriverName();
                            sObjName2 = ((csiObject)sc).objectName() + "." + getDriverName() + getActiveFileName(4);
                        }
                        if (sObjName.Equals(curTreeViewName) || sObjName1.Equals(curTreeViewName) || sObjName2.Equals(curTreeViewName))
                            sc.initializeAccessSchema();
                    }

            }
        }


        /// <summary>
        /// Wraps TreeNodes in a new list typed by the core interface. Changing that list does not
        /// change TreeNodes.
        /// </summary>
        public List<core.IDataNode> getDataNodesIF()
        {
            List<core.IDataNode> list = new List<core.IDataNode>();
            foreach (csiDataNode n in TreeNodes)
                list.Add(n);
            return list;
        }
        /// <summary>
        /// Returns null for any call.
        /// </summary>
        public List<object> getDataNodesIF2()
        {
            return null;
        }
        /// <summary>
        /// index is 1-based into TreeNodes, so 1 is the first tree item. The captions come back in
        /// the order the actions were added.
        /// </summary>
        public string[] getDefaultActions(int index)
        {
            List<string> list = new List<string>();
            foreach (csiActionDataNode aNode in TreeNodes[index - 1].defaultActions)
                list.Add(aNode.caption);
            return list.ToArray();
        }
        /// <summary>
        /// Same 1-based indexing as getDefaultActions, returning the captions of the node's context
        /// actions.
        /// </summary>
        public string[] getActions(int index)
        {
            List<string> list = new List<string>();
            foreach (csiActionDataNode an in TreeNodes[index - 1].actions)
                list.Add(an.caption);
            return list.ToArray();
        }
        /// <summary>
        /// Returns the command names, which are the keys of the node's command dictionary, for the
        /// 1-based node index.
        /// </summary>
        public string[] getCommands(int index)
        {
            List<string> list = new List<string>();
            foreach (string cmd in TreeNodes[index - 1].commands.Keys)
                list.Add(cmd);
            return list.ToArray();
        }
        public void handleTreeNodeCommand(int iNode, int iCmd) { }
        /// <summary>
        /// Both indexes are 1-based, and an action number past the end of the list does nothing. An
        /// action without a command object is run through ExecuteAction, with ".Documento" appended
        /// to its third parameter; one that has a command object goes to handleCommand.
        /// </summary>
        public void handleTreeNodeDefaultAction(int iNode, int iAction)
        {
            csiDataNode dNode = TreeNodes[iNode - 1];
            if (dNode.defaultActions.Count < iAction) return;
            csiActionDataNode action = dNode.defaultActions[iAction - 1];
            if (Equals(action.ac, null))
                ExecuteAction(this, action.action, action.param1, action.param2, action.param3 + ".Documento");
            else
                handleCommand(action.ac);
        }
        public void handleTreeNodeAction(int iNode, int iAction)
        {
            // Node 0 is the root node, which has no TreeNodes entry, so it is ignored.
            if (iNode == 0) return;

            csiDataNode dNode = TreeNodes[iNode -1];
            // A positive action number runs that context action when it exists and is ignored when
            // it is out of range. Action 0 stands for the node's primary behaviour.
            if (iAction > 0 && dNode.actions.Count >= iAction)
            {
                csiActionDataNode action = dNode.actions[iAction - 1];
                if (Equals(action.ac, null))
                    ExecuteAction(this, action.action, action.param1, action.param2, action.param3 + ".Documento");
                else
                    handleCommand(action.ac);
            }
            else if (iAction == 0)
            {
                // The node's first default action takes priority over every fallback below.
                if (dNode.defaultActions.Count > 0)
                {
                    csiActionDataNode action = dNode.defaultActions[0];

                    if (Equals(action.ac, null))
                        ExecuteAction(this, action.action, action.param1, action.param2, action.param3 + ".Documento");
                    else
                    {
                        handleCommand(action.ac);
                    }
                }
                else if (dNode.ot_type != 0 && dNode.tipo != 11)
                {
                    int cntData = getDataCount(dNode.ot_type);
                    if (cntData > 0)
                    {
                        csiObject obj = getObject(dNode.ot_type, 1);
                        if (!Equals(obj, null))
                            ExecuteAction(this, dNode.action, dNode.ot_type, obj.ID, dNode.caption);
                        else
                            ExecuteAction(this, dNode.action, dNode.ot_type, 0, dNode.caption);
                    }
                    else
                        ExecuteAction(this, dNode.action, dNode.ot_type, 0, dNode.caption);
                }
                else
                {
                    // Nodes without an object type, and kind 11 nodes, pass text instead. Kinds 7,
                    // 12, 13 and 16 pass the file name with no type; kind 11 passes
                    // "filename.caption" with its type; any other kind passes the caption.
                    switch (dNode.tipo)
                    {
                        case 7:
                        case 12:
                        case 13:
                        case 16:
                            ExecuteAction(this, dNode.action, 0, 0, dNode.filename);
                            break;
                        case 11:
                            ExecuteAction(this, dNode.action, dNode.ot_type, 0, dNode.filename + "." + dNode.caption);
                            break;
                        default:
                            ExecuteAction(this, dNode.action, 0, 0, dNode.caption);
                            break;

                    }
                }
            }
        }
        /// <summary>
        /// The same view is never registered twice.
        /// </summary>
        public void addRefView(IEdsView view)
        {
            if (!views.Contains(view))
                views.Add(view);
        }
        public void delRefView(IEdsView view)
        {
            if (views.Contains(view))
                views.Remove(view);
        }
        /// <summary>
        /// Returns the previous setting so a caller can suspend refreshes during bulk changes and
        /// restore the earlier state afterwards.
        /// </summary>
        public bool setRefreshViews(bool bRefresh)
        {
            bool prev = bRefreshViews;
            bRefreshViews = bRefresh;
            return prev;
        }
        public void createOpenViews()
        {
            // Rebuilds the type-228 table from scratch. Each view fills a fresh record, and only
            // records with a non-empty editor are stored, tagged with the current FileName.
            clearData(228);
            foreach (IEdsView v in views)
            {
                csiOpenViewInfo oview = new csiOpenViewInfo(this);
                oview.createDataRow();
                v.getData(oview);
                if (!oview.editor.Equals(""))
                {
                    oview.filename = FileName;
                    addNewObject(oview);
                }
                else
                    oview = null;
            }
        }
        /// <summary>
        /// Reopens the editors that createOpenViews saved for the current FileName. Editors other
        /// than CadView, DataEdit and DataList are ignored, and rows saved for other files are
        /// skipped.
        /// </summary>
        public void loadOpenViews()
        {
            csiActionCommand ac = new csiActionCommand(this, this);
            csiDataRow[] drs = getCsiDataRows(228);
            if (Equals(drs, null)) return;
            foreach (csiDataRow dr in drs)
            {
                if (dr.getS("filename").Equals(FileName))
                {
                    int ot_type = dr.getI("objType");
                    int ID = dr.getI("objID");
                    string editor = dr.getS("Editor");
                    if (editor.Equals("CadView"))
                        ac.ShowCADEditor(ot_type, ID);
                    else if (editor.Equals("DataEdit"))
                        ac.EditObject(ot_type, ID, "", false);
                    else if (editor.Equals("DataList"))
                        ac.ShowListEditor("", ot_type, false);
                }
            }
        }
        /// <summary>
        /// Returns the 1-based position of the view, or 0 when it is not registered.
        /// </summary>
        public int getViewIndex(IEdsView view)
        {
            for (int i = 1; i <= views.Count; i++)
                if (views[i - 1].Equals(view))
                    return i;
            return 0;
        }
        /// <summary>
        /// Takes the same 1-based index that getViewIndex returns, and gives null outside 1..Count.
        /// </summary>
        public IEdsView getView(int index)
        {
            if (index < 1 || index > views.Count) return null;
            return views[index - 1];
        }
        /// <summary>
        /// Returns the first view of the requested type in registration order, or null.
        /// </summary>
        public IEdsView getViewByType(int typeview)
        {
            for (int i = 1; i <= views.Count; i++)
                if (views[i - 1].getTypeView() == typeview)
                    return views[i - 1];
            return null;
        }

        /// <summary>
        /// After each CloseView the scan starts again from the start, and it ends only on a pass
        /// that closes nothing. This way it never continues over a list that closing has changed,
        /// since a closed view removes itself from views.
        /// </summary>
        public void ClearViews(int typeview, int ot_type)
        {
            bool bExit = false;
            do
            {
                bExit = false;
                for (int i = 1; i <= views.Count; i++)
                    if (views[i - 1].getTypeView() == typeview && views[i - 1].getObjType() == ot_type)
                    {
                        views[i - 1].CloseView();
                        bExit = true;
                        break;
                    }
            } while (bExit);
        }
        /// <summary>
        /// Closes every view except type 0, the one ActivateProjectView treats as the project view,
        /// using the same restart-after-close scan.
        /// </summary>
        public void ClearViews()
        {
            bool bExit = false;
            do
            {
                bExit = false;
                for (int i = 1; i <= views.Count; i++)
                    if (views[i - 1].getTypeView() != 0)
                    {
                        views[i - 1].CloseView();
                        bExit = true;
                        break;
                    }
            } while (bExit);
        }
        /// <summary>
        /// Refreshes every registered view whatever its type.
        /// </summary>
        public void UpdateAllViews()
        {
            if (!bRefreshViews) return;
            for (int i = 1; i <= views.Count; i++)
                views[i - 1].RefreshView();
        }
        /// <summary>
        /// Refreshes only the CAD views (type 1) whose object equals the link of csiObj.
        /// </summary>
        public void RegenViews(csiObject csiObj)
        {
            if (!bRefreshViews) return;
            for (int i = 1; i <= views.Count; i++)
                if (views[i - 1].getTypeView() == 1)
                {
                    IEdsCADView edsView = views[i - 1] as IEdsCADView;
                    if (edsView.getCsiObject().Equals(csiObj.getLink()))
                        edsView.RefreshView();
                }
        }
        /// <summary>
        /// Parses the object link of each CAD view and refreshes those whose object type equals
        /// ot_type.
        /// </summary>
        public void RegenViews(int ot_type)
        {
            if (!bRefreshViews) return;
            for (int i = 1; i <= views.Count; i++)
                if (views[i - 1].getTypeView() == 1)
                {
                    IEdsCADView edsView = views[i - 1] as IEdsCADView;
                    csiObjectLink link = new csiObjectLink(edsView.getCsiObject());
                    if (link.ot_type == ot_type)
                        edsView.RefreshView();
                }
        }
        /// <summary>
        /// Only data edit views (type 2) for the object's type are refreshed, and they receive the
        /// object itself.
        /// </summary>
        public void UpdateDataEditViews(csiObject obj)
        {
            if (!bRefreshViews) return;
            for (int i = 1; i <= views.Count; i++)
                if (views[i - 1].getTypeView() == 2 && views[i - 1].getObjType() == obj.csiType())
                    views[i - 1].RefreshView(obj);
        }
        public void UpdateViews(int view_type)
        {
            if (!bRefreshViews) return;
            for (int i = 1; i <= views.Count; i++)
                if (views[i - 1].getTypeView() == view_type)
                    views[i - 1].RefreshView();
        }
        public void UpdateViews()
        {
            if (!bRefreshViews) return;
            for (int i = 1; i <= views.Count; i++)
                if (views[i - 1].getTypeView() == 1)
                    views[i - 1].RefreshView();
        }
        public void UpdateViews(csiObject csiObj, csiRefreshMode rMode, bool bSimulate)
        {
           
            if (!bRefreshViews) return;
            // Nothing happens unless the mode asks for an extension, 2D or 3D refresh. Only the 2D
            // and 3D flags cause CAD views to be touched below.
            if (!rMode.bExtension && !rMode.bDraw2D && !rMode.bDraw3D)
                return;

            for (int i = 1; i <= views.Count; i++)
                if (views[i - 1].getTypeView() == 1 && (rMode.bDraw2D || rMode.bDraw3D))
                {
                    IEdsCADView edsView = views[i - 1] as IEdsCADView;
                    // Objects of type 301 are passed to each CAD view through setData instead of
                    // being redrawn.
                    if (csiObj.csiType() == 301)
                    {
                        edsView.setData(csiObj);
                    }
                    else
                    {
                        // Other objects are redrawn only when the access entry linking the view's
                        // drawing object type to the object's type allows it: bDrawShow for a view
                        // in draw mode 0, bDraw3DShow for draw mode 1.
                        csiObjectAccess oa = getAccessChildObject(getDrawObject(edsView).csiType(), csiObj.csiType());
                        if (!Equals(oa, null))
                        {
                            if ((oa.bDrawShow && edsView.getDrawMode() == 0) || (oa.bDraw3DShow && edsView.getDrawMode() == 1))
                            {
                                csiDrawMode drawMode = edsView.getCsiDrawMode();
                                // The simulate flag is copied into the view's draw mode before the
                                // object redraws itself with it.
                                drawMode.bSimulate = bSimulate;
                                csiObj.redraw(drawMode);
                            }
                        }
                    }
                }
        }
        /// <summary>
        /// Unlike the Update methods, this runs even while refreshes are suspended. Every CAD view
        /// that finds the object is activated.
        /// </summary>
        public void SelectObjectInViews(int ot_type, int objID)
        {
           
            for (int i = 1; i <= views.Count; i++)
                if (views[i - 1].getTypeView() == 1)
                {
                    IEdsCADView edsView = views[i - 1] as IEdsCADView;

                    bool bFound = edsView.selectObject(ot_type,  objID);
                    if (bFound)
                        edsView.ActivateView();
                }

        }
        /// <summary>
        /// Activates the first type-0 view and stops there.
        /// </summary>
        public void ActivateProjectView()
        {
            for (int i = 1; i <= views.Count; i++)
                if (views[i - 1].getTypeView() == 0)
                {
                    views[i - 1].ActivateView();
                    return;
                }
        }
        /// <summary>
        /// Only records the view as the last active one; it does not bring the view to the front.
        /// </summary>
        public void ActivateView(IEdsView view)
        {
            lastActiveView = view;
        }
        public IEdsView getLastActiveView()
        {
            return lastActiveView;
        }
        /// <summary>
        /// Writes nothing when no objects match the filter. The first object also writes the header
        /// row through the "hd" mode, and then every object, the first included, writes its own
        /// data row.
        /// </summary>
        public void exportHTMLDataList(int ot_type, string filter,  StreamWriter sw, string format)
        {
            csiObject[] objs = getObjects(ot_type, filter);
            if (Equals(objs, null)) return;
            if (objs.Length == 0) return;
            sw.WriteLine("<!DOCTYPE html>"); 
            sw.WriteLine("<html>");
            sw.WriteLine("<head>");
            sw.WriteLine("<title>" + objs[0].objectListName() + "</title>");
            // The stylesheet is a relative link, so it has to sit next to the written HTML file.
            sw.WriteLine("<link rel='stylesheet' href='DataListViewStyle.css' type='text/css'>");
            sw.WriteLine("</head>");
            sw.WriteLine("<body>");
            sw.WriteLine("<table>");

            objs[0].exportHTMLDataList(sw, "hd");
           

            for (int i = 1; i <= objs.Length; i++)
                objs[i - 1].exportHTMLDataList(sw, "");
            sw.WriteLine("</table>");
            sw.WriteLine("</body>");
            sw.WriteLine("</html>");
        }
        /// <summary>
        /// Writes a two-column property/value table for the object of the given type whose Nome
        /// equals Nome, and writes nothing when no such object exists.
        /// </summary>
        public void exportHTMLDataEdit(int ot_type, string Nome,  StreamWriter sw, string format)
        {
            csiObject obj = getObject(ot_type, "Nome", Nome);
            if (Equals(obj, null)) return;

            sw.WriteLine("<!DOCTYPE html>"); 
            sw.WriteLine("<html>");
            sw.WriteLine("<head>");
            sw.WriteLine("<title>" + obj.objectName() + ":" + obj.getVarS("Nome") + "</title>");
            sw.WriteLine("<link rel='stylesheet' href='DataEditViewStyle.css' type='text/css'>");
            sw.WriteLine("</head>");
            sw.WriteLine("<body>");
            sw.WriteLine("<table>");
            sw.WriteLine("<tr>");
            sw.WriteLine(" <th>Proprietà</td>");
            sw.WriteLine(" <th>Valore</td>");
            sw.WriteLine("</tr>");

            obj.exportHTMLDataEdit(sw, "");

            sw.WriteLine("</table>");
            sw.WriteLine("</body>");
            sw.WriteLine("</html>");
        }
        public bool bTesting = false;
        private int iConfiguration = 0;
        private bool bDatiAlterati = false;
        private bool NoSave = false;
        private bool NoPrint = false;
        private Dictionary<string, int> map = new Dictionary<string, int>();
        public Dictionary<string, string> languageDict = new Dictionary<string, string>();

        // dove prezzario regionale? a 1, e quello a 2.
        public int dbmPrezzi = 1;

        /// <summary>
        /// Set only through ActivateView and read through getLastActiveView.
        /// </summary>
        public IEdsView lastActiveView = null;
        public int rootImage = 194; // (194-210)
        public string AppName = "";
        public string DocumentAuthor = "";
        public csiObject wizardData = null;
        public int printProcess = 0;
        public string printProcessLabel = "";
        public int executeProcess = 0;
        public string executeProcessLabel = "";
        public bool bListener = true;
        public int loglevel = 0;
        public List<csiObjectMsgLink> warnings = null;
        public List<csiObjectMsgLink> messages = null;
        public List<csiComponent> components = null;
        public csiUnits units = new csiUnits();
        public string language = "";
        public bool bCalculate = false;
        public csiComponent newComponent = null;
        public csiObject mainObject = null;
        public csiProductInfo product = null;
        public bool bDebugMode = false; //Abilita/Disabilita l'edit dei computi
        public bool bEvHubRun = false;
        public bool bConverted = false;
        public string prefixLayer = "";

        public csiComponent(string path, string tArchivio)
        {
            // Refreshes start enabled, with an empty file name and an empty tree.
            this.tArchivio = tArchivio;
            bRefreshViews = true;
            FileName = "";
            TreeNodes = new List<csiDataNode>(30);
            MainNode = new csiDataNode();
            edsPath = path;
            if (edsPath.LastIndexOf('\\') == edsPath.Length)
                edsPath = edsPath.Substring(1, edsPath.Length - 1);

            // Italian culture with a fresh NumberFormatInfo, whose defaults use "." as the decimal
            // separator. Dates and other culture data stay Italian, while numbers are formatted
            // and parsed with ".".
            csiCulture = new System.Globalization.CultureInfo("it-IT");
            System.Globalization.NumberFormatInfo ni = new System.Globalization.NumberFormatInfo();
            ni.CurrencyDecimalSeparator = ".";
            csiCulture.NumberFormat = ni;

            // initData runs before views and the object dictionaries below are assigned.
            initData();

            views = new List<IEdsView>();
            datarows = new System.Data.DataRow[20];
            csiObjects = new Dictionary<int, csiObject>();
            csiTypeObjects = new Dictionary<int, csiTypeObject>();
            csiConfigObjects = new Dictionary<int, csiConfigObject>();
            csiAliasObjects = new Dictionary<int, csiObjectAlias>();
            RelationShips = new Dictionary<int, csiObjectRelationShip>();
            EventListener = new List<csiObjectEvent>();
            accessSchema = new Dictionary<int, List<csiObjectAccess>>();
            accessObjects = new Dictionary<int, csiObjectAccess>();
            wizTipologie = new List<csiWizardTipologia>();
            Selections = new Dictionary<string, List<string>>();
            Units = new Dictionary<string, string>();
            TreeViews = new System.Collections.Specialized.NameValueCollection();
            calcoli = new List<object>();
            subComponents = new List<ISubComponent>();
            if (GetType().Name.Equals("csiComponent"))
                foreach (ISubComponent sc in subComponents)
                {
                    if (!Equals(sc, null))
                    {
                        sc.setComponent(this);
                        sc.registerObjects();
                    }
                }

            curTreeViewName = "";
            loadBlocks();
            // Default wizard data is created only when loadBlocks has not set it already.
            if (Equals(wizardData, null))
                wizardData = new csiWizardDataTerrain(this);
        }
        /// <summary>
        /// Each deleteCsiRef is expected to remove views[0] from the list. The counter stops the
        /// loop after 101 attempts if the list does not shrink.
        /// </summary>
        public void Close()
        {
            int gg = 0;
            while (views.Count > 0)
            {
                // visto che la vista poi elimina se stessa dalla lista dell'observer (this)
                // mi accerto che ci sia almeno un elemento dalla lista, cosi' posso chiudere 
                // la vista e poi azzerare la lista
                views[0].deleteCsiRef(this);
                gg++;
                if (gg > 100) return;
            }

        }
        /// <summary>
        /// virtuale per fare sovrascrivere alle specializzazioni
        /// </summary>
        /// <returns></returns>
        public virtual Dictionary<int, csiObject> getObjectModel()
        {
            return csiObjects;
        }
        /// <summary>
        /// Returns null for an unknown type. Otherwise it returns the object from getObject with a
        /// new data row, after init and setDefault, in that order.
        /// </summary>
        public csiObject createDefaultObject(int ot_type)
        {
            csiObject obj = getObject(ot_type);
            if (!Equals(obj, null))
            {
                obj.createDataRow(false);
                obj.init();
                obj.setDefault();
                return obj;
            }
            else
                return null;
        }

        /// <summary>
        /// scrive un file XML contenente la definizione dello schema del database per uso esterno alle componenti
        /// </summary>
        /// <param name="ot_type">tipo dell'oggetto</param>
        /// <param name="filename">path completa del nome del file da scrivere</param>
        public void SaveDataSchema(int ot_type, string filename)
        {
            // writeHierarchy is false, so only this table's schema is written. Failures are shown
            // to the user through ShowError and are not thrown.
            DataTable dt = getDataTable(ot_type);
            try
            {
                dt.WriteXmlSchema(filename, false);
            }
            catch (Exception ex)
            {
                csiActionCommand ac = new csiActionCommand(this, this);
                ac.ShowError("Impossibile salvare lo schema: " + ex.Message);
            }
        }

        /// <summary>
        /// implementare nelle classi derivate la relazione tra ot_type e coordinate originali dei block ref
        /// </summary>
        /// <param name="ot_type"></param>
        /// <returns></returns>
        public virtual string getBlockRef(int ot_type, int drawing)
        {
            return "";
        }
        /// <summary>
        /// implementare nelle classi derivate il controllo se possibile aggiungere o meno un nuovo oggetto
        /// </summary>
        /// <param name="ot_type"></param>
        /// <returns></returns>
        public virtual bool checkNewObject(int ot_type)
        {
            return true;
        }
        /// <summary>
        /// invia comando a directEditor per chiudere/cancellare viste degli oggetti
        /// kill views
        /// </summary>
        public void UpdateListEditor()
        {
            // Sends command 4 through handleCommand with this component attached.
            csiActionCommand ac = new csiActionCommand();
            ac.cmd = 4;
            ac.component = this;
            handleCommand(ac);
        }
        /// <summary>
        /// Mode 0 or any unknown mode gives the full FileName. Mode 1 gives the file name from
        /// SplitPath, mode 2 its part before the first dot, mode 3 the path, and mode 4 the
        /// extension with its dot. For a file name "casa.v2.edi", mode 2 gives "casa" and mode 4
        /// gives ".edi".
        /// </summary>
        public string getActiveFileName(int mode)
        {
            if (!mode.Equals(0))
            {
                string path, fName;
                SplitPath(FileName, out path, out fName);
                string[] p = fName.Split(new char[] { '.' });
                switch (mode)
                {
                    case 1:
                        return fName;
                    case 2:
                        return p[0];
                    case 3:
                        return path;
                    case 4:
                        return Path.GetExtension(FileName);
                }
            }
            return FileName;
        }

        /// <summary>
        /// ritorna il modelloCAD + l'estensione basata sull'ambiente di editing (EDI,COM,CMP,CPR)
        /// </summary>
        /// <returns>ritorna una stringa, la prima parte e' il nome del file, la seconda parte e' l'estensione</returns>
        public string getModelExt()
        {
            return getActiveFileName(4);
        }

       /// <summary>
       /// Returns -1 for any title.
       /// </summary>
       public static int getCodeModuleByTitle(string title)
        {
            return -1;
        }

        public csiDataNode getMainNode()
        {
            return MainNode;
        }
        /// <summary>
        /// Joins the model name, the list name and the row count; for example "casa", "Muri" and 12
        /// rows give "casa.Muri(12)".
        /// </summary>
        public string makeDataListTitle(int ot_type)
        {
            return getActiveFileName(2) + "." + getObject(ot_type).objectListName() + "(" + getDataCount(ot_type).ToString() + ")";
        }

        /// <summary>
        /// Accepts "type;id" or "type.id", so "12;34" and "12.34" both give {12, 34}. Any other
        /// number of parts gives {0, 0}, and non-numeric parts make Convert.ToInt32 throw.
        /// </summary>
        public int[] splitCsiObject(string link)
        {
            char[] splitter = { ';', '.' };
            int[] obj = new int[2];
            string[] aLink = link.Split(splitter);
            if (aLink.Length == 2)
            {
                obj[0] = Convert.ToInt32(aLink[0]);
                obj[1] = Convert.ToInt32(aLink[1]);
            }
            return obj;
        }

        /// <summary>
        /// Returns null when the field is not a column. Otherwise it returns one string per row, in
        /// row order.
        /// </summary>
        public string[] getDataColumnsValues(string tableName, string fieldName)
        {
            DataTable dt = getDataTable(tableName);
            int iLabel = dt.Columns.IndexOf(fieldName);
            if (iLabel < 0) return null;
            string[] values = new string[dt.Rows.Count];
            for (int i = 1; i <= dt.Rows.Count; i++)
                values[i - 1] = dt.Rows[i - 1][iLabel].ToString();
            return values;
        }
        /// <summary>
        /// Gets the child objects (nodes) of the specified object class (nodes)
        /// </summary>
        /// <param name="objName"></param>
        /// <returns></returns>
        public List<int> getChildsListType(string objName)
        {
            string sObject = "";
            string childObjects = "";
            if (curTreeViewName.Equals("")) return null;
            XmlDocument doc = new XmlDocument();
            doc.Load(getFileNameXMLIni());
            string tName = "";
            XmlNodeList tvNodeList = doc.SelectNodes("EdiModIniDataSet/TreeView");
            foreach (XmlNode tv2 in tvNodeList)
            {
                foreach (XmlAttribute attr in tv2.Attributes)
                {
                    if (attr.Name == "Name") tName = attr.Value;
                }
                if (tName == curTreeViewName)
                {
                    foreach (XmlNode objView in tv2.ChildNodes)
                    {
                        if (objView.Name == "ObjView")
                        {
                            sObject = "";
                            childObjects = "";
                            foreach (XmlAttribute attr in objView.Attributes)
                            {
                                if (attr.Name == "Name") sObject = attr.Value;
                                else if (attr.Name == "ChildsList") childObjects = attr.Value;
                            }
                            if (sObject.Equals(objName))
                            {
                                List<int> list = new List<int>();
                                string[] sList = childObjects.Split(new char[] { ';' });
                                for (int i = 1; i <= sList.Length; i++)
                                {
                                    int t = getCsiTypeByName(sList[i - 1]);
                                    if (t > 0)
                                        list.Add(t);
                                }
                                return list;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the child objects (data) of the specified object class (nodes)
        /// </summary>
        /// <param name="objName"></param>
        /// <returns></returns>
        public List<int> getChildsDataType(string objName)
        {
            string sObject = "";
            string childObjects = "";
            if (curTreeViewName.Equals("")) return null;
            XmlDocument doc = new XmlDocument();
            doc.Load(getFileNameXMLIni());
            string tName = "";
            XmlNodeList tvNodeList = doc.SelectNodes("EdiModIniDataSet/TreeView");
            foreach (XmlNode tv2 in tvNodeList)
            {
                foreach (XmlAttribute attr in tv2.Attributes)
                {
                    if (attr.Name == "Name") tName = attr.Value;
                }
                if (tName == curTreeViewName)
                {
                    foreach (XmlNode objView in tv2.ChildNodes)
                    {
                        if (objView.Name == "ObjView")
                        {
                            sObject = "";
                            childObjects = "";
                            foreach (XmlAttribute attr in objView.Attributes)
                            {
                                if (attr.Name == "Name") sObject = attr.Value;
                                else if (attr.Name == "ChildsData") childObjects = attr.Value;
                            }
                            if (sObject.Equals(objName))
                            {
                                List<int> list = new List<int>();
                                string[] sList = childObjects.Split(new char[] { ';' });
                                for (int i = 1; i <= sList.Length; i++)
                                {
                                    int t = getCsiTypeByName(sList[i - 1]);
                                    if (t > 0)
                                        list.Add(t);
                                }
                                return list;
                            }

                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only the two known library keys have titles; any other key gives "".
        /// </summary>
        public string getLibraryTitle(string key)
        {
            if (key.Equals("ArchivioMateriali")) return "Archivio Materiali";
            else if (key.Equals("ArchivioComuni")) return "Archivio Comuni";
            else return "";
        }



        /// <summary>
        /// data a child object this query a relationship model ( gestito da ISubComponent ) che resituisce
        /// il parent object. nel caso in cui la relazione non e' configurata, ritorna null.
        /// </summary>
        /// <param name="child"></param>
        /// <returns></returns>
        public csiObject getGenitore(csiObject child)
        {
            if (Equals(child, null)) return null;
            if (child.csiParent() > 0)
            {
                csiObject obj = getObject(child.csiParent());
                string[] par = child.csiParentRelation();
                if (!Equals(par, null))
                {
                    csiDataRow dr = getCsiDataRow(obj.csiType(), obj.objectName(), par[1], child.getVarS(par[0]));
                    return getObject(obj.csiType(), "ID", dr.getI("ID").ToString());
                }
            }
            return null;
        }
        /// <summary>
        /// chiama l'overriding function dell'intero subcomponents, passando nel caso overriding
        /// </summary>
        /// <param name="csiObj">oggetto target</param>
        /// <param name="propertyName">la proprieta' da richiedere</param>
        /// <returns>ritorna il valore della proprieta' se esistente, altrimenti null</returns>
        public virtual string getExtendedProperty(csiObject csiObj, string propertyName, string parameters)
        {
            string retVal = "";
            foreach (ISubComponent sc in subComponents)
                if (!Equals(sc, null))
                {
                    retVal = sc.getExtendedProperty(csiObj, propertyName, parameters);
                    if (retVal != null && !retVal.Equals("")) return retVal;
                }
            return retVal;
        }
        /// <summary>
        /// Creates the type-308 category only when none with this Descrizione exists, so calling it
        /// repeatedly never adds duplicates.
        /// </summary>
        public void checkCategoriaEvento(string Descrizione)
        {
            csiCategoriaEvento categoria = (csiCategoriaEvento)getObject(308, "Descrizione", Descrizione);
            if (Equals(categoria, null))
            {
                categoria = new csiCategoriaEvento(this);
                categoria.createDataRow();
                categoria.setDefault();
                categoria.Descrizione = Descrizione;
                addNewObject(categoria);
            }
        }
        /// <summary>
        /// Slot 0 always holds the "(non assegnato)" placeholder. Slot i takes the Nome of row i-1
        /// only when that row's parent equals objName, so the other slots stay null and entries
        /// keep their row positions.
        /// </summary>
        public void loadEntitiesList(string objName)
        {
            _ListofPolylines = null;
            DataTable dt = getDataTable(903);
            if (Equals(dt, null)) { _ListofPolylines = new string[] { "(non assegnato)" }; return; } // lista entità del disegno: solo con l'host CAD
            _ListofPolylines = new string[dt.Rows.Count + 1];
            _ListofPolylines[0] = "(non assegnato)";
            for (int i = 1; i <= dt.Rows.Count; i++)
                if (dt.Rows[i - 1]["parent"].Equals(objName))
                    _ListofPolylines[i] = (string)dt.Rows[i - 1]["Nome"];
        }
    }
}
