/*
 * Extends the component with helpers that act on stored objects addressed by a type code and a
 * 1-based position. Creation helpers take the object returned for a type (by type alone or with
 * position 0) and call createDataRow, setDefault and addNewObject in that order; lookups walk
 * records by position, ID, name or variable value. ExecuteAction turns numeric action codes into
 * csiActionCommand editors, printing and CAD insertion, and passes unmatched codes to the
 * subcomponents; several branches switch table synchronization off around modal work. Other
 * helpers choose the component serving each archive, parse numbers under the component culture,
 * track modified tables and find Word templates across module folders.
 */
using System;
using System.Collections.Generic;
using System.Data;
using selbeZa.Properties;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Threading;

namespace selbeZa
{
    public partial class csiComponent : selbeZa.core.IComponent
    {
        /// <summary>
        /// Resolves csiDrawObject by name at run time and uses IsSubclassOf, which is false for an
        /// object whose type is exactly csiDrawObject; only derived types count.
        /// </summary>
        public bool IsEntities(csiObject obj)
        {
            Type T = obj.GetType();
            Type T2 = Type.GetType("selbeZa.csiDrawObject");

            return T.IsSubclassOf(T2);

        }

        /// <summary>
        /// Only the exact, case-sensitive value "SI" of units.udm selects unit column 0; any other
        /// value selects column 1.
        /// </summary>
        public selbeZa.core.uSdM getPropertyFormat(csiObject csiObj, string varname)
        {
            if (units.udm.Equals("SI"))
                return csiObj.getSdM(varname, 0);
            else
                return csiObj.getSdM(varname, 1);

        }

        /// <summary>
        /// ResourceManager.GetObject returns null for an unknown name, so the result is then null;
        /// a resource of another type makes the cast throw.
        /// </summary>
        public System.Drawing.Bitmap getImage(string name)
        {
            return (Bitmap)Resources.ResourceManager.GetObject(name);
        }
        public System.Drawing.Icon getIcon(string name)
        {
            return (Icon)Resources.ResourceManager.GetObject(name);
        }
        /// <summary>
        /// The territory is the first record of its type, at position 1.
        /// </summary>
        public csiTerritorio getTerritorio()
        {
            return (csiTerritorio)getObject(csiTerritorio.CSI_TYPE, 1);
        }
        /// <summary>
        /// Returns the 1-based position of the first object whose variable equals entry, or 0 when
        /// none does; for example, a match on the second of three objects gives 2.
        /// </summary>
        public static int indexOf(string entry, csiObject[] list, String varname)
        {
            for (int i = 1; i <= list.Length; i++)
                if (list[i - 1].getVarS(varname).Equals(entry))
                    return i;
            return 0;
        }
        /// <summary>
        /// With no records, a clone of the type's object is filled and added; otherwise the first
        /// record is made current.
        /// </summary>
        public void checkFirstObject(int ot_type)
        {
            if (this.getDataCount(ot_type) == 0)
            {
                csiObject obj = this.getObject(ot_type).clone();
                obj.createDataRow();
                obj.setDefault();
                this.addNewObject(obj);
            }
            else
                this.setCurrentObject(ot_type, 1);
        }
        /// <summary>
        /// Returns the single record of a type and creates it when the type has none. Unlike
        /// checkFirstObject, it works on the object returned for the type without cloning it, and
        /// it reports an unregistered type with a message and a null result.
        /// </summary>
        public csiObject checkSingleObj(int ot_type)
        {
            if (this.getDataCount(ot_type) == 0)
            {
                csiObject obj = this.getObject(ot_type);
                if (obj == null)
                {
                    csiActionCommand.ShowMessage(this, this, "Classe<" + ot_type.ToString() + "> non registrata!");
                    return null;
                }
                obj.createDataRow();
                obj.setDefault();
                // When addNewObject reports failure, the first stored record, which may be null,
                // is returned instead.
                if (this.addNewObject(obj))
                    return obj;
                else
                    return this.getObject(ot_type, 1);
            }
            else
            {
                // With existing records, the first one is returned and made current using its own
                // index.
                csiObject obj = this.getObject(ot_type, 1);
                if (obj != null)
                    this.setCurrentObject(ot_type, obj.index);
                return obj;
            }
        }
        /// <summary>
        /// Works like the overload above, but the record is identified by Var having the value
        /// Value. A match is made current and returned; with no match, a new record is created with
        /// that value set.
        /// </summary>
        public csiObject checkSingleObj(int ot_type, string Var, string Value)
        {
            if (this.getDataCount(ot_type) == 0)
            {
                csiObject obj = this.getObject(ot_type);
                if (obj == null)
                {
                    csiActionCommand.ShowMessage(this, this, "Classe<" + ot_type.ToString() + "> non registrata!");
                    return null;
                }
                obj.createDataRow();
                obj.setDefault();
                // The lookup value is written after setDefault so that the defaults cannot
                // overwrite it.
                obj.setVarS(Var, Value);
                if (this.addNewObject(obj))
                    return obj;
                else
                    return this.getObject(ot_type, 1);
            }
            else
            {
                csiObject obj = this.getObject(ot_type, Var, Value);

                if (obj != null)
                    this.setCurrentObject(ot_type, obj.index);
                else
                {
                    // A missing match is built from the position-0 object, following the same
                    // steps as the empty case.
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
        /// <summary>
        /// Ensures that at least one configuration record exists; the first one created is named
        /// "Base". Existing configurations are left untouched.
        /// </summary>
        public void checkConfigurazioneBase()
        {
            if (this.getDataCount(csiObjectsType.cso_configurazione) == 0)
            {
                csiConfigurazione conf = (csiConfigurazione)this.getObject(csiObjectsType.cso_configurazione, 0);
                conf.createDataRow();
                conf.setDefault();
                conf.Nome = "Base";
                conf.Descrizione = "Configurazione di base";
                this.addNewObject(conf);
            }
        }
        /// <summary>
        /// Searches linearly for the record whose base point is closest to pto. Ties keep the
        /// earlier record, because only a strictly smaller distance replaces the minimum. PREC
        /// bounds the accepted distance, and 0 turns the bound off. Example: distances 5, 2 and 2
        /// pick record 2; with PREC 3 it is returned, with PREC 1 the result is null.
        /// </summary>
        public csiObject getNearestElemento(int ot_type, selbeZa.core.point3D pto, double PREC)
        {
            csiObject[] elementi = this.getObjects(ot_type);
            if ((elementi == null) || (elementi.Length == 0))
                return null;
            // ipos is 1-based and starts on the first record, whose distance seeds min.
            int ipos = 1;
            selbeZa.core.point3D basePoint = elementi[0].getBasePoint();
            double min = selbeZa.core.geometry.getDist(pto, basePoint, true);
            for (int i = 2; i <= elementi.Length; i++)
            {
                basePoint = elementi[i - 1].getBasePoint();
                double dist = selbeZa.core.geometry.getDist(pto, basePoint, true);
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
        /// <summary>
        /// Creates a record of type 161 linked through Link to the given product, with X, Y, B and
        /// H copied from the arguments; returns null when that type is not registered.
        /// </summary>
        public csiHoleObject addHoleObject(csiProduct elem, double X, double Y, double B, double H)
        {
            csiHoleObject obj = (csiHoleObject)this.getObject(161, 0);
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
        /// <summary>
        /// Shorthand that reads the chosen object's "Nome".
        /// </summary>
        public string selectPropertyValueByList(int view_ot_type, string varname, int ot_type, int graph_ot_type)
        {
            return selectPropertyValueByList(view_ot_type, varname, ot_type, graph_ot_type, "Nome");
        }
        /// <summary>
        /// Lets the user pick an object and returns its vardesc value, or "(non assegnato)" when
        /// nothing is picked. With graph_ot_type 0, a list of ot_type is shown. Otherwise a pick
        /// happens only when the last active view is CAD2 showing view_ot_type. The associated CAD
        /// view then selects a link, which must be of graph_ot_type; a list is shown instead when
        /// the associated view is missing or not CAD. Any other active view returns the placeholder
        /// without prompting.
        /// </summary>
        public string selectPropertyValueByList(int view_ot_type, string varname, int ot_type, int graph_ot_type, string vardesc)
        {
            if (graph_ot_type != 0)
            {
                IEdsView view = this.getLastActiveView();
                if ((view.getTypeView() == (int)selbeZa.core.GS_VIEW.CAD2)
                    && (view.getObjType() == view_ot_type))
                {
                    // E' necessario recuperare la view associata
                    IEdsView assocview = view.getAssociateView();
                    if ((assocview != null) && (assocview.getTypeView() == (int)selbeZa.core.GS_VIEW.CAD))
                    {
                        IEdsCADView cad = (IEdsCADView)assocview;
                        csiObjectLink link = cad.selectLinkObject("Seleziona " + varname);
                        if ((link != null) && (link.ot_type == graph_ot_type))
                            return link.getCsiObject(this).getVarS(vardesc);
                        else
                            return "(non assegnato)";
                    }
                    else
                    {
                        csiObject obj = csiActionCommand.SelectByListEditor(this, this, "Seleziona da lista", ot_type, "", true);
                        if (obj != null)
                            return obj.getVarS(vardesc);
                        else
                            return "(non assegnato)";
                    }
                }
            }
            else
            {
                csiObject obj = csiActionCommand.SelectByListEditor(this, this, "Seleziona da lista", ot_type, "", true);
                if (obj != null)
                    return obj.getVarS(vardesc);
                else
                    return "(non assegnato)";
            }
            return "(non assegnato)";
        }

        #endregion
        #region METODI DI IMPORTAZIONE/ESPORTAZIONE DA/IN FILE EST
        /// <summary>
        /// Sets the "Disabilitato" column on every row of the type; a type without rows is left as
        /// it is.
        /// </summary>
        public void disableList(int ot_type, bool bDisable)
        {
            csiDataRow[] rows = this.getCsiDataRows(ot_type);
            if (rows != null)
            {
                foreach (csiDataRow row in rows)
                    row.set("Disabilitato", bDisable);
            }

        }
        public void saveComuni(string filename)
        {

        }
        #endregion
        /// <summary>
        /// Returns null for a type code with no registered alias.
        /// </summary>
        public csiObjectAlias getAlias(int ot_type_alias)
        {
            csiObjectAlias obj = null;

            if (!csiAliasObjects.TryGetValue(ot_type_alias, out obj))
                return null;
            else
                return obj;
        }
        /// <summary>
        /// Acts only when the code is registered both as an alias and as a type object; only the
        /// type object's default tipologia changes.
        /// </summary>
        public void updateAliasTipologia(int ot_type_alias, string defTipologia)
        {
            csiTypeObject curTipo = null;
            csiObjectAlias csiAlias = null;

            if (!csiAliasObjects.TryGetValue(ot_type_alias, out csiAlias)) return;
            if (!csiTypeObjects.TryGetValue(ot_type_alias, out curTipo)) return;

            // (modifica il default tipologia)
            curTipo.defaultTipologia = defTipologia;
        }
        /// <summary>
        /// Finds the parent-type record whose ID is objID, gives it the name getNextName builds on
        /// the type's radix, copies the default tipologia onto it and redraws it for sender. Does
        /// nothing when either registration or the record is missing.
        /// </summary>
        public void updateAliasObject(int ot_type_alias, object sender, int objID)
        {
            csiTypeObject curTipo = null;
            csiObjectAlias csiAlias = null;

            if (!csiAliasObjects.TryGetValue(ot_type_alias, out csiAlias)) return;
            if (!csiTypeObjects.TryGetValue(ot_type_alias, out curTipo)) return;

            csiObject csiObj = this.getObject(csiAlias.ot_type_parent, "ID", objID.ToString());

            if (csiObj != null)
            {
                csiObj.setVar("Nome", this.getNextName(csiAlias.ot_type_parent, curTipo.defaultRadixName));
                // imposta il default tipologia
                csiObj.setVar("defaultTipologia", (object)curTipo.defaultTipologia);

                // ridisegna l'oggetto
                csiObj.redraw(sender);
            }
        }

        #region METODI TREEVIEW
        /// <summary>
        /// Answers tree-view queries. "Tipo" gives the driver name and "Descrizione" an empty
        /// string. "Nome" gives the main object's name or, when that is empty or absent, the active
        /// file name. Any other key gives "sconosciuto".
        /// </summary>
        public virtual string getModelInfo(string varname)
        {
            if (varname.Equals("Tipo"))
                return this.getDriverName();
            else if (varname.Equals("Descrizione"))
                return "";
            else if (varname.Equals("Nome"))
            {
                string Nome = "";
                csiObject csiObj = this.getMainObject();
                if (csiObj != null)
                    Nome = csiObj.getName();
                if (!Nome.Equals(""))
                    return Nome;
                else
                    return this.getActiveFileName((int)selbeZa.core.GS_FILE.FILENAME1); ;
            }
            return "sconosciuto";
        }
        #endregion
        public void registerWizTipologia(string title, string baseName, string[] props, string[] parameters, int icon)
        {
            this.wizTipologie.Add(new csiWizardTipologia(title, baseName, props, parameters, icon));
        }
        #region Gestione connessione archivi
        /// <summary>
        /// Returns the separate archive component only when its mode is 2 and the component is set;
        /// in every other case, including an unknown dbTipo, this component serves the data.
        /// </summary>
        public csiComponent getCmpBase(string dbTipo)
        {
            csiComponent cmp = this;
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
        /// <summary>
        /// Mirrors getCmpBase but returns null instead of this. "anagrafica" is returned only in
        /// mode 0, while "tipologie" and "prezzi" are returned in mode 0 or 2, so in mode 2 both
        /// methods hand back the same tipologie or prezzi component.
        /// </summary>
        public csiComponent getCmpArchivio(string dbTipo)
        {
            csiComponent cmp = null;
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
        /// <summary>
        /// Culture saved by the last forceCulture(true) call and restored by forceCulture(false).
        /// </summary>
        CultureInfo unforcedCulture = null;
        /// <summary>
        /// Calls must come in true/false pairs. Two true calls in a row save csiCulture on the
        /// second call, so a following false leaves csiCulture in place. Before any true call,
        /// false falls back to CultureInfo.CurrentCulture, which is the thread's present culture,
        /// so nothing changes.
        /// </summary>
        public void forceCulture(bool bForce)
        {
            if (bForce)
            {
                unforcedCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = this.csiCulture;
            }
            else
                System.Threading.Thread.CurrentThread.CurrentCulture = unforcedCulture ?? CultureInfo.CurrentCulture;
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
            // The base component reports fixed identity values; derived components can override
            // these virtual methods.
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
            // The base behaviour returns the list unchanged.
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
        /// <summary>
        /// Reads the file and turns each CgPoint into a topographic point through
        /// csiPuntoTopografico.add, keeping its name and x, y, z. If points exist but the
        /// topographic point type is not registered, nothing is added and false is returned.
        /// Otherwise the result is true only when at least one point was read.
        /// </summary>
        public virtual bool importFromLandXML(string filename)
        {
            // i punti (CgPoints) diventano punti topografici; superfici e reti non hanno un oggetto del modello
            LandXML data = new LandXML();
            data.read(filename, true, false, false);
            if (data.points.Count > 0 && getObject(csiPuntoTopografico.CSI_TYPE, 0) == null) return false;
            foreach (LandXML.CgPoint p in data.points)
                csiPuntoTopografico.add(this, p.name, new point3D(p.x, p.y, p.z));
            return data.points.Count > 0;
        }
        public virtual int getSimulationType()
        {
            // The base simulation type is the summary action code act_MakeSommario.
            return act_MakeSommario;
        }
        public virtual Double[] calcStatisticheRete(bool bEsploraDati)
        {
            return null;
        }
        public virtual void publish()
        {

        }
        public csiFileInfo getFileInfo()
        {
            // File info is the first record of type 304.
            return (csiFileInfo)this.getObject(304, 1);
        }
        public virtual void initResult(csiObject[] objs)
        {
            // A null array is accepted and does nothing; each object resets its own results
            // through initResult.
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                    obj.initResult();
            }
        }
        public virtual int getLevel(Double quota_pc)
        {
            return 0;
        }
        public virtual csiProduct getNearestObject(int ot_type, selbeZa.core.point3D pt)
        {
            return null;
        }
        public virtual void makeVertex()
        {
        }
        public virtual void calcDistinte()
        {
        }
        /// <summary>
        /// Builds and caches the drawing layer prefix. Once prefixLayer is non-empty it is returned
        /// as is, so later changes to the main object's name are not picked up. The base part is
        /// the application's "layer_prefix" value, or else the kind-4 active file name without its
        /// first character, upper-cased; the main object's name follows. Example: "TOPO" and a main
        /// object "Lotto1" give "TOPO_Lotto1_".
        /// </summary>
        public virtual string getPrefixLayer()
        {
            if (!this.prefixLayer.Equals(""))
                return this.prefixLayer;

            // In base al nome del file bisogna ricavare il potenziale codice per creare il layer di disegno
            // Check se è ricavabile dai dati dell'applicazione
            Dictionary<String, String> appInfo = csiActionCommand.getAppInfo(this, this);
            String val = "";

            // A missing key leaves val empty, so the file name is used.
            if (!appInfo.TryGetValue("layer_prefix", out val)) val = "";
            if (!val.Equals(""))
                this.prefixLayer = val + "_";
            else
                this.prefixLayer = this.getActiveFileName(4).Substring(1).ToUpper() + "_";

            // Se impostato l'oggetto princiaple si procede
            csiObject csiObj = this.getMainObject();
            if (csiObj != null)
            {
                string Nome = csiObj.getName();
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
            // One command helper per call, bound to this component and the sender, serves every
            // branch.
            csiActionCommand cmd = new csiActionCommand(this, sender);

            // Dispatches on the action code; codes not listed fall to default, which offers them
            // to the subcomponents.
            switch (action)
            {
                case 176:
                    clearData(102);
                    break;
                case csiComponent.act_MakeSommario:
                    csiVoceSommario.makeSommario(this, 0);
                    break;
                case 197:
                    // Synchronization is switched off on every table while the editor runs and
                    // switched back on afterwards; the same pairing wraps the other editor
                    // branches.
                    this.setSyncronize(false);
                    cmd.ViewObjectProperty(param1, param2);
                    this.setSyncronize(true);
                    break;
                case 199:
                    // When param2 is 0 or the draw-object code, the ID of the type's first record
                    // is used in its place.
                    if ((param2 == 0) || (param2 == csiComponent.act_DrawObject))
                    {
                        // da definire il metodo per poter selezionare l'oggetto tramite la variabile di disegno
                        csiObject csiObj = this.getObject(param1, 1);
                        if (csiObj != null)
                            param2 = csiObj.getVarI("ID");
                    }
                    // param3 is kept as a search condition only if it contains '=', '<' or '>';
                    // for example, "Link=5" passes and "Link" is cleared.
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
                        // A param3 of the form "a;b", such as "2;3", passes both numbers as Int16
                        // values. Any other number of parts creates nothing, and non-numeric parts
                        // throw.
                        items = param3.Split(';');
                        if (items.Length == 2)
                            cmd.EditNewObject(param1, param2, Convert.ToInt16(items[0]), Convert.ToInt16(items[1]));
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
                    // A relative path is resolved against edsPath with a backslash.
                    if (!Path.IsPathRooted(param3))
                        cmd.ShowDocumentEditor(this.edsPath + "\\" + param3, true);
                    else
                        cmd.ShowDocumentEditor(param3, true);
                    break;
                case 189:
                    this.setSyncronize(false);
                    cmd.ShowListEditor(param3, param1, param2, false);
                    this.setSyncronize(true);
                    break;
                case csiComponent.act_DrawObject:
                    cmd.ShowCADEditor(param1, param2);
                    break;
                case 179:
                    cmd.ShowCAD3DEditor(param1, param2);
                    break;
                case 174:
                    cmd.ShowCAD2Editor(param1, param2);
                    break;
                case 186:
                    // A list is printed only for a positive type code, and the editor opens only
                    // if printList returned a path.
                    if (param1 > 0)
                    {
                        String path1 = this.getObject(param1).printList(param3, 0);
                        if (path1 != null)
                            cmd.ShowDocumentEditor(path1, false);
                    }
                    break;
                case 184:
                    String path;
                    // A positive param2 prints the record with that ID; otherwise the type's
                    // object is printed.
                    if (param2 > 0)
                        path = this.getObject(param1, "ID", param2.ToString()).printObject(0);
                    else
                        path = this.getObject(param1).printObject(0);
                    if (path != null)
                        cmd.ShowDocumentEditor(path, false);
                    break;
                case 180:
                    // param3 names a subcomponent and a procedure as "Sub.Proc". The first
                    // subcomponent whose ToString equals the first segment prints the document.
                    // Further segments are appended without dots, so "Sub.a.b" gives procedure
                    // "ab", and the inner break ends the search after that match.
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
                    // The first segment is an object name resolved through getCsiTypeByName. The
                    // first stored record prints the named document, or the position-0 object does
                    // when the type has no records.
                    if (items.Length >= 2)
                    {
                        csiObject app = null;
                        int app_type = this.getCsiTypeByName(items[0]);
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
                        // An optional root object is looked up by ID only when both param2 and
                        // param3 are given. Insertion starts only if canInsertNewObject allows it,
                        // and the sender must be a CAD view. Any exception, including a failed
                        // cast, is caught and shown as an error.
                        csiObject new_obj_root_2 = null;
                        if ((param2 != 0) && (!param3.Equals("")))
                            new_obj_root_2 = this.getObject(param2, "ID", param3);
                        int ot_type_2 = param1;
                        csiObject csiObj = this.getObject(ot_type_2);
                        if (csiObj != null)
                        {
                            if (canInsertNewObject(ot_type_2))
                            {
                                csiActionCommand.ShowTutor(this, this, "view.insert." + csiObj.objectName(), false);
                                csiObj.newGraphObject(new csiObject.csiNewObjectRequest((IEdsCADView)sender, new_obj_root_2));
                            }
                            else
                                csiActionCommand.ShowMessageLimit(this, this, "Impossibile inserire un nuovo elemento: " + csiObj.objectName());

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
                        csiObject new_obj_root_1 = null;
                        if ((param2 != 0) && (!param3.Equals("")))
                            new_obj_root_1 = this.getObject(param2, "ID", param3);
                        int ot_type_1 = param1;
                        csiObject csiObj = this.getObject(ot_type_1);
                        if (csiObj != null)
                        {
                            if (canInsertNewObject(ot_type_1))
                            {
                                // The new object is placed at a picked point moved by a distance
                                // and an angle in degrees; for example, distance 10 and angle 90
                                // add about 0 to x and 10 to y. A null pick does nothing. The
                                // current point is set before newGraphObject and cleared after it.
                                selbeZa.core.point3D pt = csiActionCommand.getPoint(this, sender, "Seleziona un punto");
                                if (pt != null)
                                {
                                    String dist = csiActionCommand.getInputNumber(this, this, "Distanza", "", "0", 0);
                                    Double r = Convert.ToDouble(dist);
                                    String angle = csiActionCommand.getInputNumber(this, this, "Angolo", "", "0", 0);
                                    Double alfa = Convert.ToDouble(angle);
                                    pt.x += r * Math.Cos(alfa * Math.PI / 180);
                                    pt.y += r * Math.Sin(alfa * Math.PI / 180);
                                    
                                    ((IEdsCADView)sender).setCurrentPoint(pt);
                                    csiObj.newGraphObject(new csiObject.csiNewObjectRequest((IEdsCADView)sender, new_obj_root_1));
                                    ((IEdsCADView)sender).setCurrentPoint(null);

                                }
                            }
                            else
                                csiActionCommand.ShowMessageLimit(this, this, "Impossibile inserire un nuovo elemento: " + csiObj.objectName());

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
                        csiObject new_obj_root_3 = null;
                        if ((param2 != 0) && (!param3.Equals("")))
                            new_obj_root_3 = this.getObject(param2, "ID", param3);
                        int ot_type_3 = param1;
                        csiObject csiObj = this.getObject(ot_type_3);
                        if (csiObj != null)
                        {
                            if (canInsertNewObject(ot_type_3))
                            {
                                // Differs from the other two insert branches in three ways: the
                                // tutor key, a request built with true and param3, and hiding the
                                // tutor once the insertion call returns.
                                csiActionCommand.ShowTutor(this, this, "insert." + csiObj.objectName(), false);
                                csiObj.newGraphObject(new csiObject.csiNewObjectRequest((IEdsCADView)sender, new_obj_root_3, true, param3));
                                csiActionCommand.HideTutor(this, this);
                            }
                            else
                                csiActionCommand.ShowMessageLimit(this, this, "Impossibile inserire un nuovo elemento: " + csiObj.objectName());
                        }
                    }
                    catch (Exception ex)
                    {
                        cmd.ShowError("Impossibile completare il comando grafico: " + ex.Message);
                    }
                    break;
               case 195:
                    // Help opens only when a help text exists for param1.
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
                    // The copy looks up the record whose ID is param2 and passes that record's ID.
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
                       // Messages are cleared first so that the error and warning counts reflect
                       // only this import. Any error or warning opens the message check; otherwise
                       // a success message is shown.
                       this.clearMessages();
                       importStandardFiles(param3);
                       if ((this.getCountMessages(csiObjectMsgLink.Tipo.error) > 0) ||
                           (this.getCountMessages(csiObjectMsgLink.Tipo.warning) > 0))
                           this.checkMessages("Aggiornamento progetto");
                       else
                           csiActionCommand.ShowMessage(this, this, "Importazione eseguita con successo");
                   }
                   catch (Exception ex)
                   {
                       csiActionCommand.ShowMessage(this, this, "Impossibile importare i files standard: " + ex.Message);
                   }
                   break;
                default:
                    {
                        // Subcomponents are asked in order, and the first one returning true ends
                        // the loop; null entries are skipped.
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
            // Shorthand with both numeric parameters set to 0 and an empty param3.
            this.ExecuteAction(sender, action, 0, 0, "");
        }
        public bool CheckAction(int action, bool silent)
        {
            // Every action is allowed, whatever the arguments.
            return true;
        }
        /// <summary>
        /// Returns the title of the first command, in dictionary order, whose action equals the
        /// code, or whose cmd equals it when bSend2obj is set. Code 0 or no match gives an empty
        /// string.
        /// </summary>
        public String getCommandKey(Dictionary<String, csiActionCommand> commands, int action)
        {
            if (action == 0)
                return "";
            else
            {
                // ricerca associativa dei comandi grafici
                foreach (csiActionCommand cmdel in commands.Values)
                    if ((cmdel.bSend2obj && (cmdel.cmd == action)) || (cmdel.action == action))
                        return cmdel.title;
            }
            return "";
        }
        #endregion
       #region METODI LETTURA DATI GLOBALI
        /// <summary>
        /// Accepts pending changes on every row of the type's table, so added and modified rows
        /// become unchanged and deleted rows are removed. The walk runs from the last row to the
        /// first because accepting a deletion removes the row, which would shift the rows not yet
        /// visited in a forward loop.
        /// </summary>
        public virtual void syncronize(int ot_type)
        {
            DataRow row;
            DataTable table = this.getDataTable(ot_type);

            // Le operazioni di ADD, REMOVE, MODIFY ricevute dal programma vanno sincronizzate con la struttura locale
            // per indicare l'avvenuta operazione.
            for (int i = table.Rows.Count; i >= 1; i--)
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
            csiDataTable table;
            // Skipped for the "Comuni" archive; a missing table returns quietly, and bForce also
            // accepts pending row changes through syncronize.
            if (!this.tArchivio.Equals("Comuni"))
            {
                table = (csiDataTable)this.getDataTable(ot_type);
                if (table == null)
                    return;
                table.bSyncronize = bSyncronize;
                if (bForce)
                    this.syncronize(ot_type);
            }
        }
        public void setSyncronizeTable(int ot_type, bool bSyncronize)
        {
            csiDataTable table;
            if (!this.tArchivio.Equals("Comuni"))
            {
                table = (csiDataTable)this.getDataTable(ot_type);
                // Sets the flag on the single table of the type; skipped for the "Comuni" archive.
                table.bSyncronize = bSyncronize;
            }
        }
        public void setSyncronize(bool bSyncronize)
        {
            // Applies the flag to every table of the data set unless tArchivio is "comuni".
            if (!this.tArchivio.Equals("comuni"))
            {
                foreach (csiDataTable table in this.csiDataSet.Tables)
                    table.bSyncronize = bSyncronize;
            }
        }
        #endregion
        ///////////////////////////////////
        // Metodi di gestione della struttura ad albero degli oggetti
        ///////////////////////////////////
        public virtual csiObject getMainObject()
        {
            return this.mainObject;
        }
        public virtual void setMainObject(csiObject csiObj)
        {
            this.mainObject = csiObj;
        }
        /// <summary>
        /// Returns the 1-based row position of the record with the given ID, or 0 when the table or
        /// the ID is missing; for example, an ID found in the third row gives 3.
        /// </summary>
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
        /// <summary>
        /// Returns the ID at the next position, or objID itself when no object exists there, so
        /// asking past the last record keeps the same ID. An unknown ID gives position 0, and the
        /// first record's ID is returned.
        /// </summary>
        public int getNextObject(int ot_type, int objID)
        {
            int objIndex = getIndexObject(ot_type, objID);
            csiObject oT = getObject(ot_type, objIndex + 1);
            if (oT != null)
                return oT.ID;
            else return objID;
        }
        public int getPreviousObject(int ot_type, int objID)
        {
            // Steps one position back from the record with that ID.
            return getObject(ot_type, getIndexObject(ot_type, objID) - 1).ID;
        }
        public int getFirstObject(int ot_type)
        {
            return getObject(ot_type, 1).ID;
        }
        public int getLastObject(int ot_type)
        {
            // The last record is the one at the position equal to the record count.
            return getObject(ot_type, getDataCount(ot_type)).ID;
        }
        /// <summary>
        /// Returns the type code of the first registered object whose objectName matches exactly,
        /// or 0. getCsiObjectByName runs the same search but returns the object, or null.
        /// </summary>
        public int getCsiTypeByName(string objName)
        {
            foreach (csiObject csiObj in this.csiObjects.Values)
            {
                string csiType = csiObj.objectName();
                if (csiType.Equals(objName))
                    return csiObj.csiType();
            }
            return 0;
        }
        public csiObject getCsiObjectByName(string objName)
        {
            foreach (csiObject csiObj in this.csiObjects.Values)
            {
                string csiType = csiObj.objectName();
                if (csiType.Equals(objName))
                    return csiObj;
            }
            return null;
        }
        ///////////////////////////////////
        // I metodi di SETDEFAULT, operano sempre sul valore in di default nella struttura dati
        ///////////////////////////////////
        public void setDefaultObject(csiObject csiObj)
        {
            // Replaces the entry in csiObjects for the object's own type code.
            csiObjects[csiObj.csiType()] = csiObj;
        }
        public virtual void setDefault(csiObject csiObj)
        {
            // VIRTUAL: Il metodo va sovrascritto per la gestione dell'oggetto
        }

        /// <summary>
        /// The current position is stored on the type's registered object, not on a record; an
        /// unregistered type is ignored.
        /// </summary>
        public void setCurrentObject(int ot_type, int index)
        {
            csiObject csiObj = this.getObject(ot_type);
            if (csiObj != null)
                csiObj.current = index;
        }
        public void setCurrentObject(csiObject curObj)
        {
            csiObject csiObj = this.getObject(curObj.csiType());
            csiObj.current = curObj.index;
        }
        public csiObject getCurrentObject2(int ot_type)
        {
            csiObject csiObj = this.getObject(ot_type);
            // Returns the record at the position stored as current.
            return this.getObject(ot_type, csiObj.current);
        }
        public int getCurrentObject(int ot_type)
        {
            // -1 signals an unregistered type and cannot be mistaken for a position.
            csiObject csiObj = this.getObject(ot_type);
            if (csiObj != null)
                return csiObj.current;
            else
                return -1;
        }
        /// <summary>
        /// Rebuilds the type's default object with a new data row, init and setDefault. The single
        /// override is applied last so the defaults cannot reset it, and the object is then
        /// registered again as the default.
        /// </summary>
        public void setChangeDefaultValue(int ot_type, string varName, object value)
        {
            csiObject obj = this.getObject(ot_type);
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
            // id is 1-based: 1 returns calcoli[0].
            return calcoli[id - 1];
        }
        public void recalc(int ot_type, string name)
        {
            // Recalculates every record of the type in position order, each with the same name.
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
            // Sets each entry to null in place; the array keeps its length.
            for (int i = 1; i <= list.Length; i++)
                list[i - 1] = null;
        }

        /// <summary>
        /// Shifts the angle by half a turn outside the range from -90 (exclusive) to 105
        /// (inclusive). Above 105 it becomes alfa minus 180, and at or below -90 it becomes alfa
        /// plus 180. Examples: 150 gives -30, -120 gives 60, and 100 stays 100.
        /// </summary>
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
        public string getDataEditTemplateFilename(csiObject csiObj, int mode)
        {
            // The template name is "object." plus the object name plus ".docx", with the mode
            // number before the extension when mode is not 0; mode 2 on Foo gives
            // "object.Foo2.docx". The search runs through each subcomponent's output folder under
            // the modules path, where in simulation the ".simul" variant wins. It then tries the
            // driver's output folder and finally edsPath\output. An empty string means no template
            // was found.
            string filename, Name;
            if (mode == 0)
                Name = "object." + csiObj.objectName() + ".docx";
            else
                Name = "object." + csiObj.objectName() + mode.ToString() + ".docx";

            // Ricerca all'interno degli eventuali subcomponent
            foreach (ISubComponent subcomp in this.subComponents)
            {
                if (subcomp == null)
                    continue;

                String driverName = "";
                // A subcomponent that is also a csiObject is named by objectName, and any other by
                // getObjectName.
                if (subcomp.GetType().IsSubclassOf(typeof(csiObject)))
                    driverName = ((csiObject)subcomp).objectName();
                else
                    driverName = subcomp.getObjectName();

                filename = this.getModulesPath() + driverName + "\\output\\" + Name;
                if (bAmbienteSimulazione && File.Exists(selbeZa.core.ExtPath.AppendTo(filename, ".simul")))
                    return selbeZa.core.ExtPath.AppendTo(filename, ".simul");    // test subcomp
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
                filename = this.edsPath + "\\output\\" + Name;
                if (File.Exists(filename))
                    return filename;
                else
                    return "";
            }
        }
        public string getDataListTemplateFilename(csiObject csiObj, int mode)
        {
            // Same search as getDataEditTemplateFilename, for list templates named
            // "list.<object>.docx".
            string filename, Name;

            if (mode == 0)
                Name = "list." + csiObj.objectName() + ".docx";
            else
                Name = "list." + csiObj.objectName() + mode.ToString() + ".docx";

            // Ricerca all'interno degli eventuali subcomponent
            foreach (ISubComponent subcomp in this.subComponents)
            {
                if (subcomp == null)
                    continue;

                String driverName = "";
                if (subcomp.GetType().IsSubclassOf(typeof(csiObject)))
                    driverName = ((csiObject)subcomp).objectName();
                else
                    driverName = subcomp.getObjectName();

                filename = this.getModulesPath() + driverName + "\\output\\" + Name;
                if (bAmbienteSimulazione && File.Exists(selbeZa.core.ExtPath.AppendTo(filename, ".simul")))
                    return selbeZa.core.ExtPath.AppendTo(filename, ".simul");    // test subcomp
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
                filename = this.edsPath + "\\output\\" + Name;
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
            // Reads the modified flag of one type's table.
            return ((csiDataTable)this.getDataTable(ot_type)).bModified;
        }
        public bool isModified()
        {
            // True as soon as any table is flagged; the "comuni" archive always reports false.
            if (!this.tArchivio.Equals("comuni"))
            {
                foreach (csiDataTable table in this.csiDataSet.Tables)
                    if (table.bModified)
                        return true;
            }
            return false;
        }
        public void setModified(int ot_type, bool active)
        {
            // Any exception, such as one from a missing table, is swallowed, so the call then has
            // no effect.
            try
            {
                csiDataTable table = (csiDataTable)this.getDataTable(ot_type);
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
                    foreach (csiDataTable table in this.csiDataSet.Tables)
                        table.bModified = active;
                }
                catch { };
            }
        }

        /// <summary>
        /// Copies from the record named fromElement to the one named toElement of the same type and
        /// returns the number reported copied. Both names must exist; otherwise the result is 0.
        /// With bContainer the container is copied first. Each option is then copied in turn and
        /// the counts are added, so options returning 2 and 4 give 6.
        /// </summary>
        public int copyElements(int ot_type, string fromElement, string toElement, int[] options, bool bContainer)
        {
            int copy_count = 0;

            csiObject fe_parent = this.getObject(ot_type, "Nome", fromElement);
            csiObject fe_unordered = this.getObject(ot_type, "Nome", toElement);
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

        public csiObject getMainApp()
        {
            // The first subcomponent is treated as the main application object.
            if ((this.subComponents != null) && this.subComponents.Count > 0)
                return (csiObject)this.subComponents[0];
            else
                return null;
        }
        public csiApp getApp()
        {
            return this.app;
        }
        public csiObject getApp(string Name)
        {
            // Matches subcomponents by objectName and returns the first match; null entries are
            // skipped.
            foreach (csiObject subcomp in this.subComponents)
                if ((subcomp != null) && subcomp.objectName().Equals(Name))
                    return subcomp;
            return null;
        }
        public ISubComponent getSubComp(string Name)
        {
            foreach (csiObject subcomp in this.subComponents)
                if ((subcomp != null) && subcomp.objectName().Equals(Name))
                    return (ISubComponent)subcomp;
            return null;
        }

        public bool checkApp(string Name)
        {
            foreach (csiObject subcomp in this.subComponents)
                if ((subcomp != null) && subcomp.objectName().Equals(Name))
                    return true;
            return false;
        }

        public csiComponent getArchivio(string tipo)
        {
            return csiActionCommand.createComponentArchivio(this, this, tipo);
        }

        public string getProv(string strComune)
        {
            // The province comes from the record of type 108 whose Nome equals the town name;
            // otherwise the placeholder string is returned.
            csiComune comune = (csiComune)this.getObject(108, "Nome", strComune);
            if (comune != null)
                return comune.Provincia;
            else
                return "(non assegnato)";
        }

        public virtual double getNORD()
        {
            return 1000;   // 1000 per simulazione, 3800 per rilievi - serve per la corretta partenza della numerazione
        }

        /// <summary>
        /// The list argument is only a local variable: a new array is returned and the caller's
        /// array is not changed. With bNotAssigned, position 0 holds "(non assegnato)" and the file
        /// names follow, so two matches give three entries.
        /// </summary>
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
