using System;
using System.Collections.Generic;
using System.Data;
using selneNor.Classi;
using selneNor.Classi.RoadCad;
using selneNor.Properties;
using System.Drawing;
using selneNor.Forms;
using System.IO;
using selneNor.Classi.core;
using System.Globalization;
using System.Threading;
using selneNor.Classi.BackCad;
using selneNor.Classi.Drawing;

namespace selneNor
{
    public partial class zenlelixComponent : selneNor.core.IComponent
    {
        public bool IsEntities(zenlelixObject obj)
        {
            Type T = obj.GetType();
            Type T2 = Type.GetType("selneNor.zenlelixDrawObject");

            return T.IsSubclassOf(T2);

        }

        public selneNor.core.uSdM getPropertyFormat(zenlelixObject zenlelixObj, string varname)
        {
            if (units.udm.Equals("SI"))
                return zenlelixObj.getSdM(varname, 0);
            else
                return zenlelixObj.getSdM(varname, 1);

        }

        public System.Drawing.Bitmap getImage(string name)
        {
            return (Bitmap)Resources.ResourceManager.GetObject(name);
        }
        public System.Drawing.Icon getIcon(string name)
        {
            return (Icon)Resources.ResourceManager.GetObject(name);
        }
        public zenlelixTerritorio getTerritorio()
        {
            return (zenlelixTerritorio)getObject(113, 1);
        }
        public static int indexOf(string entry, zenlelixObject[] list, String varname)
        {
            for (int i = 1; i <= list.Length; i++)
                if (list[i - 1].getVarS(varname).Equals(entry))
                    return i;
            return 0;
        }
        public void checkFirstObject(int ot_type)
        {
            if (this.getDataCount(ot_type) == 0)
            {
                zenlelixObject obj = this.getObject(ot_type).clone();
                obj.createDataRow();
                obj.setDefault();
                this.addNewObject(obj);
            }
            else
                this.setCurrentObject(ot_type, 1);
        }
        public zenlelixObject checkSingleObj(int ot_type)
        {
            if (this.getDataCount(ot_type) == 0)
            {
                zenlelixObject obj = this.getObject(ot_type);
                if (obj == null)
                {
                    zenlelixActionCommand.ShowMessage(this, this, "Classe<" + ot_type.ToString() + "> non registrata!");
                    return null;
                }
                obj.createDataRow();
                obj.setDefault();
                if (this.addNewObject(obj))
                    return obj;
                else
                    return this.getObject(ot_type, 1);
            }
            else
            {
                zenlelixObject obj = this.getObject(ot_type, 1);
                if (obj != null)
                    this.setCurrentObject(ot_type, obj.index);
                return obj;
            }
        }
        public zenlelixObject checkSingleObj(int ot_type, string Var, string Value)
        {
            if (this.getDataCount(ot_type) == 0)
            {
                zenlelixObject obj = this.getObject(ot_type);
                if (obj == null)
                {
                    zenlelixActionCommand.ShowMessage(this, this, "Classe<" + ot_type.ToString() + "> non registrata!");
                    return null;
                }
                obj.createDataRow();
                obj.setDefault();
                obj.setVarS(Var, Value);
                if (this.addNewObject(obj))
                    return obj;
                else
                    return this.getObject(ot_type, 1);
            }
            else
            {
                zenlelixObject obj = this.getObject(ot_type, Var, Value);

                if (obj != null)
                    this.setCurrentObject(ot_type, obj.index);
                else
                {
                    obj = this.getObject(ot_type, 0);
                    obj.createDataRow();
                    obj.setDefault();
                    obj.setVarS(Var, Value);
                    if (this.addNewObject(obj))
                        return obj;
                    else
                        return this.getObject(ot_type, 1);
                }
                return obj;
            }
        }
        public void checkConfigurazioneBase()
        {
            if (this.getDataCount(156) == 0)
            {
                zenlelixConfigurazione conf = (zenlelixConfigurazione)this.getObject(156, 0);
                conf.createDataRow();
                conf.setDefault();
                conf.Nome = "Base";
                conf.Descrizione = "Configurazione di base";
                this.addNewObject(conf);
            }
        }
        public zenlelixObject getNearestElemento(int ot_type, selneNor.core.point3D pto, double PREC)
        {
            zenlelixObject[] elementi = this.getObjects(ot_type);
            if ((elementi == null) || (elementi.Length == 0))
                return null;
            int ipos = 1;
            selneNor.core.point3D basePoint = elementi[0].getBasePoint();
            double min = selneNor.core.geometry.getDist(pto, basePoint, true);
            for (int i = 2; i <= elementi.Length; i++)
            {
                basePoint = elementi[i - 1].getBasePoint();
                double dist = selneNor.core.geometry.getDist(pto, basePoint, true);
                if (dist < min)
                {
                    min = dist;
                    ipos = i;
                }
            }

            if ((Math.Abs(min) <= PREC) || (PREC == 0))
                return elementi[ipos - 1];
            else
                return null;
        }
        public virtual int getRootImage()
        {
            return this.rootImage;
        }
        public virtual void setRootImage(int image)
        {
            this.rootImage = image;
        }

        #region METODI DI AGGIUNTA NUOVI OGGETTI
        public zenlelixHoleObject addHoleObject(zenlelixProduct elem, double X, double Y, double B, double H)
        {
            zenlelixHoleObject obj = (zenlelixHoleObject)this.getObject(161, 0);
            if (obj != null)
            {
                obj.createDataRow();
                obj.setDefault();
                obj.Link = elem.getLink();
                obj.X = X;
                obj.Y = Y;
                obj.B = B;
                obj.H = H;
                this.addNewObject(obj);
            }
            return obj;
        }
        #endregion
        #region METODI PER LE LISTE ALIAS (LEGATI A QUELLE CLASSICHE)
        public string selectPropertyValueByList(int view_ot_type, string varname, int ot_type, int graph_ot_type)
        {
            return selectPropertyValueByList(view_ot_type, varname, ot_type, graph_ot_type, "Nome");
        }
        public string selectPropertyValueByList(int view_ot_type, string varname, int ot_type, int graph_ot_type, string vardesc)
        {
            if (graph_ot_type != 0)
            {
                IPellelixView view = this.getLastActiveView();
                if ((view.getTypeView() == (int)selneNor.core.GS_VIEW.CAD2)
                    && (view.getObjType() == view_ot_type))
                {
                    // E' necessario recuperare la view associata
                    IPellelixView assocview = view.getAssociateView();
                    if ((assocview != null) && (assocview.getTypeView() == (int)selneNor.core.GS_VIEW.CAD))
                    {
                        IPellelixCADView cad = (IPellelixCADView)assocview;
                        zenlelixObjectLink link = cad.selectLinkObject("Seleziona " + varname);
                        if ((link != null) && (link.ot_type == graph_ot_type))
                            return link.getZenlelixObject(this).getVarS(vardesc);
                        else
                            return "(non assegnato)";
                    }
                    else
                    {
                        zenlelixObject obj = zenlelixActionCommand.SelectByListEditor(this, this, "Seleziona da lista", ot_type, "", true);
                        if (obj != null)
                            return obj.getVarS(vardesc);
                        else
                            return "(non assegnato)";
                    }
                }
            }
            else
            {
                zenlelixObject obj = zenlelixActionCommand.SelectByListEditor(this, this, "Seleziona da lista", ot_type, "", true);
                if (obj != null)
                    return obj.getVarS(vardesc);
                else
                    return "(non assegnato)";
            }
            return "(non assegnato)";
        }

        #endregion
        #region METODI DI IMPORTAZIONE/ESPORTAZIONE DA/IN FILE EST
        public void disableList(int ot_type, bool bDisable)
        {
            zenlelixDataRow[] rows = this.getZenlelixDataRows(ot_type);
            if (rows != null)
            {
                foreach (zenlelixDataRow row in rows)
                    row.set("Disabilitato", bDisable);
            }

        }
        public void saveComuni(string filename)
        {

        }
        #endregion
        public zenlelixObjectAlias getAlias(int ot_type_alias)
        {
            zenlelixObjectAlias obj = null;

            if (!zenlelixAliasObjects.TryGetValue(ot_type_alias, out obj))
                return null;
            else
                return obj;
        }
        public void updateAliasTipologia(int ot_type_alias, string defTipologia)
        {
            zenlelixTypeObject curTipo = null;
            zenlelixObjectAlias zenlelixAlias = null;

            if (!zenlelixAliasObjects.TryGetValue(ot_type_alias, out zenlelixAlias)) return;
            if (!zenlelixTypeObjects.TryGetValue(ot_type_alias, out curTipo)) return;

            // (modifica il default tipologia)
            curTipo.defaultTipologia = defTipologia;
        }
        public void updateAliasObject(int ot_type_alias, object sender, int objID)
        {
            zenlelixTypeObject curTipo = null;
            zenlelixObjectAlias zenlelixAlias = null;

            if (!zenlelixAliasObjects.TryGetValue(ot_type_alias, out zenlelixAlias)) return;
            if (!zenlelixTypeObjects.TryGetValue(ot_type_alias, out curTipo)) return;

            zenlelixObject zenlelixObj = this.getObject(zenlelixAlias.ot_type_parent, "ID", objID.ToString());

            if (zenlelixObj != null)
            {
                zenlelixObj.setVar("Nome", this.getNextName(zenlelixAlias.ot_type_parent, curTipo.defaultRadixName));
                // imposta il default tipologia
                zenlelixObj.setVar("defaultTipologia", (object)curTipo.defaultTipologia);

                // ridisegna l'oggetto
                zenlelixObj.redraw(sender);
            }
        }

        #region METODI TREEVIEW
        public virtual string getModelInfo(string varname)
        {
            if (varname.Equals("Tipo"))
                return this.getDriverName();
            else if (varname.Equals("Descrizione"))
                return "";
            else if (varname.Equals("Nome"))
            {
                string Nome = "";
                zenlelixObject zenlelixObj = this.getMainObject();
                if (zenlelixObj != null)
                    Nome = zenlelixObj.getName();
                if (!Nome.Equals(""))
                    return Nome;
                else
                    return this.getActiveFileName((int)selneNor.core.GS_FILE.FILENAME1); ;
            }
            return "sconosciuto";
        }
        #endregion
        public void registerWizTipologia(string title, string baseName, string[] props, string[] parameters, int icon)
        {
            this.wizTipologie.Add(new zenlelixWizardTipologia(title, baseName, props, parameters, icon));
        }
        #region Gestione connessione archivi
        public zenlelixComponent getCmpBase(string dbTipo)
        {
            zenlelixComponent cmp = this;
            if (dbTipo.Equals("anagrafica"))
            {
                if ((this.dbmAnagrafica == 2) && (this.cmpAnagrafica != null))
                    cmp = this.cmpAnagrafica;
            }
            else if (dbTipo.Equals("tipologie"))
            {
                if ((this.dbmTipologie == 2) && (this.cmpTipologie != null))
                    cmp = this.cmpTipologie;
            }
            else if (dbTipo.Equals("prezzi"))
            {
                if ((this.dbmPrezzi == 2) && (this.cmpPrezzi != null))
                    cmp = this.cmpPrezzi;
            }
            return cmp;
        }
        public zenlelixComponent getCmpArchivio(string dbTipo)
        {
            zenlelixComponent cmp = null;
            if (dbTipo.Equals("anagrafica"))
            {
                if ((this.dbmAnagrafica == 0) && (this.cmpAnagrafica != null))
                    cmp = this.cmpAnagrafica;
            }
            else if (dbTipo.Equals("tipologie"))
            {
                if (((this.dbmTipologie == 0) || (this.dbmTipologie == 2)) && (this.cmpTipologie != null))
                    cmp = this.cmpTipologie;
            }
            else if (dbTipo.Equals("prezzi"))
            {
                if ((this.dbmPrezzi == 0) || (this.dbmPrezzi == 2))
                {
                    if (this.cmpPrezzi != null)
                        cmp = this.cmpPrezzi;
                }
            }
            return cmp;
        }
        #endregion
        public void forceCulture(bool bForce)
        {
            if (bForce)
                System.Threading.Thread.CurrentThread.CurrentCulture = this.zenlelixCulture;
            else
                System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.CurrentCulture;
        }
        public double convertToDouble(String valueS)
        {
            double value = 0;

            if (valueS.Contains(".") || valueS.Contains(","))
            {
                this.forceCulture(true);
                value = Convert.ToDouble(valueS);
                this.forceCulture(false);
            }
            else
                value = Convert.ToDouble(valueS);

            return value;
        }
        public virtual void checkConvertFromOldFile()
        {
        }
        public virtual void loadDataSet() { }
        /**************************************************
         * Prototipi dei metodi che definiscono la tipologia
         * del modello
         **************************************************/
        public virtual string getVersion()
        {
            return "1.00";
        }
        public virtual int getLevel()
        {
            return 2;
        }
        public virtual bool IsDemo()
        {
            return true;
        }
        public virtual string getInfo()
        {
            return "Libreria";
        }
        public virtual int getCodeApp()
        {
            return 0;
        }
        public virtual string getDriverName()
        {
            return "Library";
        }

        /**************************************************
         * Prototipi dei metodi che gestiscono il filtro su 
         * specifiche caratteristiche degli oggetti
         **************************************************/
        public virtual string getCheckProfilo(string stringlist)
        {
            return stringlist;
        }
        /*****************************************************************
         * Prototipi dei metodi che gestiscono le importazioni/esportazioni
         * di files per il trasferimento dati
         ******************************************************************/
        public virtual void importStandardFiles(string path)
        {
        }
        public virtual void importStandardFile(string path)
        {
        }
        public virtual void exportStandardFiles(string path)
        {
        }
        public virtual void updateTerritorioToBounds()
        {
        }
        public virtual void export2Kml(string filename)
        {

        }
        public virtual void export2Excel(string filename)
        {

        }
        public virtual bool export2LandXML(string filename)
        {
            return false;
        }
        public virtual bool importFromLandXML(string filename)
        {
            return false;
        }
        public virtual int getSimulationType()
        {
            return act_MakeSommario;
        }
        public virtual Double[] calcStatisticheRete(bool bEsploraDati)
        {
            return null;
        }
        public virtual void publish()
        {

        }
        public zenlelixFileInfo getFileInfo()
        {
            return (zenlelixFileInfo)this.getObject(304, 1);
        }
        public virtual void initResult(zenlelixObject[] objs)
        {
            if (objs != null)
            {
                foreach (zenlelixObject obj in objs)
                    obj.initResult();
            }
        }
        public virtual int getLevel(Double quota_pc)
        {
            return 0;
        }
        public virtual zenlelixProduct getNearestObject(int ot_type, selneNor.core.point3D pt)
        {
            return null;
        }
        public virtual void makeVertex()
        {
        }
        public virtual void calcDistinte()
        {
        }
        public virtual string getPrefixLayer()
        {
            if (!this.prefixLayer.Equals(""))
                return this.prefixLayer;

            // In base al nome del file bisogna ricavare il potenziale codice per creare il layer di disegno
            // Check se è ricavabile dai dati dell'applicazione
            Dictionary<String, String> appInfo = zenlelixActionCommand.getAppInfo(this, this);
            String val = "";

            appInfo.TryGetValue("layer_prefix", out val);
            if (!val.Equals(""))
                this.prefixLayer = val + "_";
            else
                this.prefixLayer = this.getActiveFileName(4).Substring(1).ToUpper() + "_";

            // Se impostato l'oggetto princiaple si procede
            zenlelixObject zenlelixObj = this.getMainObject();
            if (zenlelixObj != null)
            {
                string Nome = zenlelixObj.getName();
                if (!Nome.Equals(""))
                    this.prefixLayer = this.prefixLayer + Nome + "_";
            }

            return this.prefixLayer;
        }

        #region METODI PER L'INIZIALIZZAZIONE
        /////// Parsing action
        /////// param2 = oggetto di disegno  SE DIVERSO DA 0
        /////// param3 = comando da eseguire SE DIVERSO DA "" || ==> in questo caso si specifica la condizione di ricerca: Es. { "Link" SE (VARIABILE = VALORE O VARIABILE < VALORE O VARIABILE > VALORE)  }
        /////// NEL CASO DI COMANDI DI TIPO ALIAS SI DEVE PREVEDERE IL SUBCOMPONENT ED IL NOME DELLA PROCEDURA DA ESEGUIRE IN param3
        /////// NELLA FORMA: NomeComponente.NomeProcedura
        public virtual void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            String res;
            String[] items = null;
            zenlelixActionCommand cmd = new zenlelixActionCommand(this, sender);

            switch (action)
            {
                case 176:
                    clearData(102);
                    break;
                case zenlelixComponent.act_MakeSommario:
                    zenlelixVoceSommario.makeSommario(this, 0);
                    break;
                case 197:
                    this.setSyncronize(false);
                    cmd.ViewObjectProperty(param1, param2);
                    this.setSyncronize(true);
                    break;
                case 199:
                    if ((param2 == 0) || (param2 == zenlelixComponent.act_DrawObject))
                    {
                        // da definire il metodo per poter selezionare l'oggetto tramite la variabile di disegno
                        zenlelixObject zenlelixObj = this.getObject(param1, 1);
                        if (zenlelixObj != null)
                            param2 = zenlelixObj.getVarI("ID");
                    }
                    if ((param3.IndexOf('=') == -1) && (param3.IndexOf('<') == -1) && (param3.IndexOf('>') == -1))
                        param3 = "";
                    this.setSyncronize(false);
                    cmd.EditObject(param1, param2, param3, false);
                    this.setSyncronize(true);
                    break;
                case 198:
                    this.setSyncronize(false);
                    if (param3.Equals(""))
                        cmd.EditNewObject(param1, param2);
                    else
                    {
                        items = param3.Split(';');
                        if (items.Length == 2)
                            cmd.EditNewObject(param1, param2, (int)Convert.ToInt16(items[0]), (int)Convert.ToInt16(items[1]));
                    }
                    this.setSyncronize(true);
                    break;
                case 200:
                    this.setSyncronize(false);
                    if (!param3.Equals(""))
                        cmd.EditNewObjectLink(param1, param2, param3);
                    this.setSyncronize(true);
                    break;
                case 193:
                    this.setSyncronize(false);
                    cmd.ShowListEditor(param3, param1, param2, true);
                    this.setSyncronize(true);
                    break;
                case 171:
                    this.setSyncronize(false);
                    cmd.ShowTreeViewObject(param3, param1);
                    this.setSyncronize(true);
                    break;
                case 175:
                    cmd.ShowWebPage(param3);
                    break;
                case 185:
                    if (!Path.IsPathRooted(param3))
                        cmd.ShowDocumentEditor(this.pellelixPath + "\\" + param3, true);
                    else
                        cmd.ShowDocumentEditor(param3, true);
                    break;
                case 189:
                    this.setSyncronize(false);
                    cmd.ShowListEditor(param3, param1, param2, false);
                    this.setSyncronize(true);
                    break;
                case zenlelixComponent.act_DrawObject:
                    cmd.ShowCADEditor(param1, param2);
                    break;
                case 179:
                    cmd.ShowCAD3DEditor(param1, param2);
                    break;
                case 174:
                    cmd.ShowCAD2Editor(param1, param2);
                    break;
                case 186:
                    if (param1 > 0)
                    {
                        String path1 = this.getObject(param1).printList(param3, 0);
                        if (path1 != null)
                            cmd.ShowDocumentEditor(path1, false);
                    }
                    break;
                case 184:
                    String path;
                    if (param2 > 0)
                        path = this.getObject(param1, "ID", param2.ToString()).printObject(0);
                    else
                        path = this.getObject(param1).printObject(0);
                    if (path != null)
                        cmd.ShowDocumentEditor(path, false);
                    break;
                case 180:
                    items = param3.Split('.');
                    if (items.Length >= 2)
                    {
                        foreach (ISubComponent subcomp in this.subComponents)
                            if (subcomp.ToString().Equals(items[0]))
                            {
                                String pName = items[1];
                                for (int i = 3; i <= items.Length; i++)
                                    pName += items[i - 1];
                                path = subcomp.printDocument(param1, pName, param2);
                                if (path != null)
                                    if (!path.Equals(""))
                                        cmd.ShowDocumentEditor(path, false);
                                break;
                            }
                    }
                    break;
                case 166:
                    items = param3.Split('.');
                    if (items.Length >= 2)
                    {
                        zenlelixObject app = null;
                        int app_type = this.getZenlelixTypeByName(items[0]);
                        if (app_type > 0)
                        {
                            if (this.getDataCount(app_type) > 0)
                                app = this.getObject(app_type, 1);
                            else
                                app = this.getObject(app_type, 0);
                        }
                        if (app != null)
                            app.printDocument(param1, items[1], 0);
                    }
                    break;
                case 187:
                    try
                    {
                        zenlelixObject new_obj_root_2 = null;
                        if ((param2 != 0) && (!param3.Equals("")))
                            new_obj_root_2 = this.getObject(param2, "ID", param3);
                        int ot_type_2 = param1;
                        zenlelixObject zenlelixObj = this.getObject(ot_type_2);
                        if (zenlelixObj != null)
                        {
                            if (canInsertNewObject(ot_type_2))
                            {
                                zenlelixActionCommand.ShowTutor(this, this, "view.insert." + zenlelixObj.objectName(), false);
                                zenlelixObj.newGraphObject(new zenlelixObject.zenlelixNewObjectRequest((IPellelixCADView)sender, new_obj_root_2));
                            }
                            else
                                zenlelixActionCommand.ShowMessageLimit(this, this, "Impossibile inserire un nuovo elemento: " + zenlelixObj.objectName());

                        }
                    }
                    catch (Exception ex)
                    {
                        cmd.ShowError("Impossibile completare il comando grafico: " + ex.Message);
                    }
                    break;
                case 169:
                    try
                    {
                        zenlelixObject new_obj_root_1 = null;
                        if ((param2 != 0) && (!param3.Equals("")))
                            new_obj_root_1 = this.getObject(param2, "ID", param3);
                        int ot_type_1 = param1;
                        zenlelixObject zenlelixObj = this.getObject(ot_type_1);
                        if (zenlelixObj != null)
                        {
                            if (canInsertNewObject(ot_type_1))
                            {
                                selneNor.core.point3D pt = zenlelixActionCommand.getPoint(this, sender, "Seleziona un punto");
                                if (pt != null)
                                {
                                    String dist = zenlelixActionCommand.getInputNumber(this, this, "Distanza", "", "0", 0);
                                    Double r = Convert.ToDouble(dist);
                                    String angle = zenlelixActionCommand.getInputNumber(this, this, "Angolo", "", "0", 0);
                                    Double alfa = Convert.ToDouble(angle);
                                    pt.x += r * Math.Cos(alfa * Math.PI / 180);
                                    pt.y += r * Math.Sin(alfa * Math.PI / 180);
                                    
                                    ((IPellelixCADView)sender).setCurrentPoint(pt);
                                    zenlelixObj.newGraphObject(new zenlelixObject.zenlelixNewObjectRequest((IPellelixCADView)sender, new_obj_root_1));
                                    ((IPellelixCADView)sender).setCurrentPoint(null);

                                }
                            }
                            else
                                zenlelixActionCommand.ShowMessageLimit(this, this, "Impossibile inserire un nuovo elemento: " + zenlelixObj.objectName());

                        }
                    }
                    catch (Exception ex)
                    {
                        cmd.ShowError("Impossibile completare il comando grafico: " + ex.Message);
                    }
                    break;
               case 167:
                    try
                    {
                        zenlelixObject new_obj_root_3 = null;
                        if ((param2 != 0) && (!param3.Equals("")))
                            new_obj_root_3 = this.getObject(param2, "ID", param3);
                        int ot_type_3 = param1;
                        zenlelixObject zenlelixObj = this.getObject(ot_type_3);
                        if (zenlelixObj != null)
                        {
                            if (canInsertNewObject(ot_type_3))
                            {
                                zenlelixActionCommand.ShowTutor(this, this, "insert." + zenlelixObj.objectName(), false);
                                zenlelixObj.newGraphObject(new zenlelixObject.zenlelixNewObjectRequest((IPellelixCADView)sender, new_obj_root_3, true, param3));
                                zenlelixActionCommand.HideTutor(this, this);
                            }
                            else
                                zenlelixActionCommand.ShowMessageLimit(this, this, "Impossibile inserire un nuovo elemento: " + zenlelixObj.objectName());
                        }
                    }
                    catch (Exception ex)
                    {
                        cmd.ShowError("Impossibile completare il comando grafico: " + ex.Message);
                    }
                    break;
               case 195:
                    res = this.getHelpByAction(param1);
                    if (!res.Equals(""))
                        cmd.ShowHelp(res);
                    break;
               case 196:
                    cmd.ShowHelp(param3);
                    break;
               case 201:
                    cmd.ShowHTMLEditor(param3, param3);
                    break;
               case 194:
                    this.Save();
                    break;
               case 181:
                    cmd.ClearClipboard();
                    break;
               case 192:
                    cmd.CopyClipboard(this, param1, this.getObject(param1, "ID", param2.ToString()).ID);
                    break;
               case 191:
                    cmd.PasteClipboard(this, param1);
                    break;
               case 170:
                    cmd.PasteFormatClipboard(this, param1, param2);
                    break;
               case 190:
                    cmd.ViewObjectsProperty(param3);
                    break;
               case 178:
                    cmd.ModifyObjectsProperty(param3);
                    break;
               case 168:
                   try
                   {
                       this.clearMessages();
                       importStandardFiles(param3);
                       if ((this.getCountMessages(zenlelixObjectMsgLink.Tipo.error) > 0) ||
                           (this.getCountMessages(zenlelixObjectMsgLink.Tipo.warning) > 0))
                           this.checkMessages("Aggiornamento progetto");
                       else
                           zenlelixActionCommand.ShowMessage(this, this, "Importazione eseguita con successo");
                   }
                   catch (Exception ex)
                   {
                       zenlelixActionCommand.ShowMessage(this, this, "Impossibile importare i files standard: " + ex.Message);
                   }
                   break;
                default:
                    {
                        foreach (ISubComponent subComponent in subComponents)
                            if (subComponent != null)
                                if (subComponent.ExecuteAction(sender, action, param1, param2, param3))
                                    break;
                    }             
                   break;
            }
        }
        public virtual void ExecuteAction(object sender, int action)
        {
            this.ExecuteAction(sender, action, 0, 0, "");
        }
        public bool CheckAction(int action, bool silent)
        {
            return true;
        }
        public String getCommandKey(Dictionary<String, zenlelixActionCommand> commands, int action)
        {
            if (action == 0)
                return "";
            else
            {
                // ricerca associativa dei comandi grafici
                foreach (zenlelixActionCommand cmdel in commands.Values)
                    if ((cmdel.bSend2obj && (cmdel.cmd == action)) || (cmdel.action == action))
                        return cmdel.title;
            }
            return "";
        }
        #endregion
       #region METODI LETTURA DATI GLOBALI
        public virtual void syncronize(int ot_type)
        {
            DataRow row;
            DataTable table = this.getDataTable(ot_type);

            // Le operazioni di ADD, REMOVE, MODIFY ricevute dal programma vanno sincronizzate con la struttura locale
            // per indicare l'avvenuta operazione.
            for (int i = 1; i <= table.Rows.Count; i++)
            {
                row = table.Rows[i - 1];
                switch (row.RowState)
                {
                    case DataRowState.Added:
                        row.AcceptChanges();
                        break;
                    case DataRowState.Deleted:
                        row.AcceptChanges();
                        break;
                    case DataRowState.Modified:
                        row.AcceptChanges();
                        break;
                    case DataRowState.Unchanged:
                        break;
                }
            }
        }
        public void syncronizeTable(int ot_type, bool bSyncronize, bool bForce)
        {
            zenlelixDataTable table;
            if (!this.tArchivio.Equals("Comuni"))
            {
                table = (zenlelixDataTable)this.getDataTable(ot_type);
                if (table == null)
                    return;
                table.bSyncronize = bSyncronize;
                if (bForce)
                    this.syncronize(ot_type);
            }
        }
        public void setSyncronizeTable(int ot_type, bool bSyncronize)
        {
            zenlelixDataTable table;
            if (!this.tArchivio.Equals("Comuni"))
            {
                table = (zenlelixDataTable)this.getDataTable(ot_type);
                table.bSyncronize = bSyncronize;
            }
        }
        public void setSyncronize(bool bSyncronize)
        {
            if (!this.tArchivio.Equals("comuni"))
            {
                foreach (zenlelixDataTable table in this.zenlelixDataSet.Tables)
                    table.bSyncronize = bSyncronize;
            }
        }
        #endregion
        ///////////////////////////////////
        // Metodi di gestione della struttura ad albero degli oggetti
        ///////////////////////////////////
        public virtual zenlelixObject getMainObject()
        {
            return this.mainObject;
        }
        public virtual void setMainObject(zenlelixObject zenlelixObj)
        {
            this.mainObject = zenlelixObj;
        }
        public int getIndexObject(int ot_type, int objID)
        {
            int objIndex = 0;
            DataTable table = this.getDataTable(ot_type);
            if (table != null)
            {
                DataRow[] rows = table.Select("ID='" + objID + "'");
                if (rows.Length != 0)
                {
                    objIndex = table.Rows.IndexOf(rows[0]);
                    return objIndex + 1;
                }
            }
            return 0;
        }
        public int getNextObject(int ot_type, int objID)
        {
            int objIndex = getIndexObject(ot_type, objID);
            zenlelixObject oT = getObject(ot_type, objIndex + 1);
            if (oT != null)
                return oT.ID;
            else return objID;
        }
        public int getPreviousObject(int ot_type, int objID)
        {
            return getObject(ot_type, getIndexObject(ot_type, objID) - 1).ID;
        }
        public int getFirstObject(int ot_type)
        {
            return getObject(ot_type, 1).ID;
        }
        public int getLastObject(int ot_type)
        {
            return getObject(ot_type, getDataCount(ot_type)).ID;
        }
        public int getZenlelixTypeByName(string objName)
        {
            foreach (zenlelixObject zenlelixObj in this.zenlelixObjects.Values)
            {
                string zenlelixType = zenlelixObj.objectName();
                if (zenlelixType.Equals(objName))
                    return zenlelixObj.zenlelixType();
            }
            return 0;
        }
        public zenlelixObject getZenlelixObjectByName(string objName)
        {
            foreach (zenlelixObject zenlelixObj in this.zenlelixObjects.Values)
            {
                string zenlelixType = zenlelixObj.objectName();
                if (zenlelixType.Equals(objName))
                    return zenlelixObj;
            }
            return null;
        }
        ///////////////////////////////////
        // I metodi di SETDEFAULT, operano sempre sul valore in di default nella struttura dati
        ///////////////////////////////////
        public void setDefaultObject(zenlelixObject zenlelixObj)
        {
            zenlelixObjects[zenlelixObj.zenlelixType()] = zenlelixObj;
        }
        public virtual void setDefault(zenlelixObject zenlelixObj)
        {
            // VIRTUAL: Il metodo va sovrascritto per la gestione dell'oggetto
        }

        public void setCurrentObject(int ot_type, int index)
        {
            zenlelixObject zenlelixObj = this.getObject(ot_type);
            zenlelixObj.current = index;
        }
        public void setCurrentObject(zenlelixObject curObj)
        {
            zenlelixObject zenlelixObj = this.getObject(curObj.zenlelixType());
            zenlelixObj.current = curObj.index;
        }
        public zenlelixObject getCurrentObject2(int ot_type)
        {
            zenlelixObject zenlelixObj = this.getObject(ot_type);
            return this.getObject(ot_type, zenlelixObj.current);
        }
        public int getCurrentObject(int ot_type)
        {
            zenlelixObject zenlelixObj = this.getObject(ot_type);
            if (zenlelixObj != null)
                return zenlelixObj.current;
            else
                return -1;
        }
        public void setChangeDefaultValue(int ot_type, string varName, object value)
        {
            zenlelixObject obj = this.getObject(ot_type);
            if (obj != null)
            {
                obj.createDataRow(false);
                obj.init();
                obj.setDefault();
                obj.setVar(varName, value);
                this.setDefaultObject(obj);
            }
        }
        public virtual object getCalcolo(int id)
        {
            return calcoli[id - 1];
        }
        public void recalc(int ot_type, string name)
        {
            for (int i = 1; i <= this.getDataCount(ot_type); i++)
                this.getObject(ot_type, i).recalc(name);
        }
        public void checkClsStandard(bool bOnlycategorie)
        {
        }
        public void checkFeBStandard(bool bOnlycategorie)
        {
        }
        public void clearList(string[] list)
        {
            for (int i = 1; i <= list.Length; i++)
                list[i - 1] = null;
        }

        public double getAlfaTXT(double alfa)
        {
            double alfa_txt = alfa;
            if (alfa > 105)
                alfa_txt = Math.Abs(alfa) - 180;
            else if (alfa <= -90)
                alfa_txt = alfa + 180;
            return alfa_txt;
        }
        ///////////////////////////////////
        // METODI DI GET DI TEMPLATE 
        ///////////////////////////////////
        public string getDataEditTemplateFilename(zenlelixObject zenlelixObj, int mode)
        {
            string filename, Name;
            if (mode == 0)
                Name = "object." + zenlelixObj.objectName() + ".docx";
            else
                Name = "object." + zenlelixObj.objectName() + mode.ToString() + ".docx";

            // Ricerca all'interno degli eventuali subcomponent
            foreach (ISubComponent subcomp in this.subComponents)
            {
                if (subcomp == null)
                    continue;

                String driverName = "";
                if (subcomp.GetType().IsSubclassOf(typeof(zenlelixObject)))
                    driverName = ((zenlelixObject)subcomp).objectName();
                else
                    driverName = subcomp.getObjectName();

                filename = this.getModulesPath() + driverName + "\\output\\" + Name;
                if (bAmbienteSimulazione && File.Exists(selneNor.core.ExtPath.AppendTo(filename, ".simul")))
                    return selneNor.core.ExtPath.AppendTo(filename, ".simul");    // test subcomp
                if (File.Exists(filename))
                    return filename;
            }

            // RICERCA SULLA CARTELLA DAL NUOVO PATHS.DB
            filename = this.getModulesPath() + this.getDriverName() + "\\output\\" + Name;
            if (File.Exists(filename))
                return filename;
            else
            {
                // RICERCA SULLA CARTELLA DAL PATH
                filename = this.pellelixPath + "\\output\\" + Name;
                if (File.Exists(filename))
                    return filename;
                else
                    return "";
            }
        }
        public string getDataListTemplateFilename(zenlelixObject zenlelixObj, int mode)
        {
            string filename, Name;

            if (mode == 0)
                Name = "list." + zenlelixObj.objectName() + ".docx";
            else
                Name = "list." + zenlelixObj.objectName() + mode.ToString() + ".docx";

            // Ricerca all'interno degli eventuali subcomponent
            foreach (ISubComponent subcomp in this.subComponents)
            {
                if (subcomp == null)
                    continue;

                String driverName = "";
                if (subcomp.GetType().IsSubclassOf(typeof(zenlelixObject)))
                    driverName = ((zenlelixObject)subcomp).objectName();
                else
                    driverName = subcomp.getObjectName();

                filename = this.getModulesPath() + driverName + "\\output\\" + Name;
                if (bAmbienteSimulazione && File.Exists(selneNor.core.ExtPath.AppendTo(filename, ".simul")))
                    return selneNor.core.ExtPath.AppendTo(filename, ".simul");    // test subcomp
                if (File.Exists(filename))
                    return filename;
            }

            // RICERCA SULLA CARTELLA DAL NUOVO PATHS.DB
            filename = this.getModulesPath() + this.getDriverName() + "\\output\\" + Name;
            if (File.Exists(filename))
                return filename;
            else
            {
                // RICERCA SULLA CARTELLA DAL PATH
                filename = this.pellelixPath + "\\output\\" + Name;
                if (File.Exists(filename))
                    return filename;
                else
                    return "";
            }
        }
        public virtual string getStatusInfo()
        {
            return this.statusInfo;
        }
        public bool isModified(int ot_type)
        {
            return ((zenlelixDataTable)this.getDataTable(ot_type)).bModified;
        }
        public bool isModified()
        {
            if (!this.tArchivio.Equals("comuni"))
            {
                foreach (zenlelixDataTable table in this.zenlelixDataSet.Tables)
                    if (table.bModified)
                        return true;
            }
            return false;
        }
        public void setModified(int ot_type, bool active)
        {
            try
            {
                zenlelixDataTable table = (zenlelixDataTable)this.getDataTable(ot_type);
                table.bModified = active;
            }
            catch { };

        }
        public void setModified(bool active)
        {
            if (!this.tArchivio.Equals("comuni"))
            {
                try
                {
                    foreach (zenlelixDataTable table in this.zenlelixDataSet.Tables)
                        table.bModified = active;
                }
                catch { };
            }
        }

        public int copyElements(int ot_type, string fromElement, string toElement, int[] options, bool bContainer)
        {
            int copy_count = 0;

            zenlelixObject fe_parent = this.getObject(ot_type, "Nome", fromElement);
            zenlelixObject fe_unordered = this.getObject(ot_type, "Nome", toElement);
            if (fe_parent == null)
                return copy_count;
            if (fe_unordered == null)
                return copy_count;

            // If Element contiene si deve copiare fe_parent in fe_unordered
            if (bContainer)
                fe_parent.copyContainer(fe_unordered);
            for (int j = 1; j <= options.Length; j++)
                copy_count += fe_parent.copyElements(fe_unordered, options[j - 1]);
            return copy_count;
        }

        public zenlelixObject getMainApp()
        {
            if ((this.subComponents != null) && this.subComponents.Count > 0)
                return (zenlelixObject)this.subComponents[0];
            else
                return null;
        }
        public zenlelixApp getApp()
        {
            return this.app;
        }
        public zenlelixObject getApp(string Name)
        {
            foreach (zenlelixObject subcomp in this.subComponents)
                if ((subcomp != null) && subcomp.objectName().Equals(Name))
                    return (zenlelixObject)subcomp;
            return null;
        }
        public ISubComponent getSubComp(string Name)
        {
            foreach (zenlelixObject subcomp in this.subComponents)
                if ((subcomp != null) && subcomp.objectName().Equals(Name))
                    return (ISubComponent)subcomp;
            return null;
        }

        public bool checkApp(string Name)
        {
            foreach (zenlelixObject subcomp in this.subComponents)
                if ((subcomp != null) && subcomp.objectName().Equals(Name))
                    return true;
            return false;
        }

        public zenlelixComponent getArchivio(string tipo)
        {
            return zenlelixActionCommand.createComponentArchivio(this, this, tipo);
        }

        public string getProv(string strComune)
        {
            zenlelixComune comune = (zenlelixComune)this.getObject(108, "Nome", strComune);
            if (comune != null)
                return comune.Provincia;
            else
                return "(non assegnato)";
        }

        public virtual double getNORD()
        {
            return 1000;   // 1000 per simulazione, 3800 per rilievi - serve per la corretta partenza della numerazione
        }

        public string[] fillFilesList(string[] list, string path, string pattern, bool bNotAssigned)
        {
            //get file list
            string[] filesList = Directory.GetFiles(path, pattern);
            if (filesList == null)
                return null;
            if (!bNotAssigned)
            {
                list = new string[filesList.Length];
                for (int i = 1; i <= filesList.Length; i++)
                    list[i - 1] = Path.GetFileName(filesList[i - 1]);
            }
            else
            {
                list = new string[filesList.Length + 1];
                list[0] = "(non assegnato)";
                for (int i = 1; i <= filesList.Length; i++)
                    list[i] = Path.GetFileName(filesList[i - 1]);
            }
            return list;
        }
    }
}
