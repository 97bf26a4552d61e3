/*
 * Base class for data objects whose property values live in a DataRow. getVar and setVar choose
 * the row: when index is above 0 they use the component's table row for (csiType(), index),
 * otherwise the locally held row. Setters consult each property's csiFlagsAttribute to decide
 * whether to mark the component's table as modified or to request a recalculation. Reflection over
 * the subclass's public properties drives the attribute lookups, the property-grid filtering in
 * GetProperties(Attribute[]), and the JSON and XML output and input. Most virtual members are
 * neutral defaults for subclasses, and printing drives csiPrintDocument through a fixed open,
 * expand, convert and close sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Xml;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.ComponentModel;
using selneNor.core;


namespace selneNor {
    /// <summary>
    /// Identity is the pair csiType() plus ID (see isEqual and getLink), and position within the
    /// component's table is the 1-based index. ICustomTypeDescriptor lets a property grid show a
    /// filtered, reordered and translated set of the subclass's properties instead of the raw
    /// reflected list.
    /// </summary>
    public class csiObject : ICsiObject, IObjectEditor, System.ComponentModel.ICustomTypeDescriptor, IDisposable
    {
        /// <summary>
        /// Owning component that supplies the data tables and rows, translations, views,
        /// configuration paths and object lookups. Almost every accessor dereferences it, so it
        /// must be set before reading values when index is above 0.
        /// </summary>
        [NonSerialized]
        public csiComponent component;
        /// <summary>
        /// Local row, used for reads and writes only while index is 0. When index is above 0,
        /// values go to the component's row and this field is bypassed by getVar and setVar, though
        /// ID, setVarDA and createXMLNode still check or read it directly.
        /// </summary>
        [NonSerialized]
        public DataRow row;
        /// <summary>
        /// When not null, getHelpResource appends it to the component's help path; when null, the
        /// component is asked to build a help object for this instance.
        /// </summary>
        protected string helpResource;
        /// <summary>
        /// 1-based position of this object in the component's table for its type, with 0 meaning
        /// detached and backed by row. getNext, getPrevious and setCurrent navigate with it, and
        /// checkRange skips validation when it is 0.
        /// </summary>
        public int index = 0;
        public int current = 0;
        /// <summary>
        /// Per-instance swap data, handed out by getSwap and created together with the object.
        /// </summary>
        [NonSerialized]
        public csiSwapData swap = new csiSwapData();

        public static string filter = "";

        /// <summary>
        /// These flags are static, so setting one affects every object's property list. They are
        /// read only while GetProperties(Attribute[]) filters the grid.
        /// </summary>
        public static bool bHideReadOnly = false;
        public static bool bHideSettingsCategory = false;
        public static bool bHideAutomaticWriteMode = false;

        /// <summary>
        /// Mode passed to getCheck; the base getCheck returns null for every mode, so checks exist
        /// only where subclasses override it.
        /// </summary>
        public enum checkMode
        {
            update = 0,
            insert = 1,
            delete = 2,
            verify = 3,
            chart = 4,
            input = 5
        }

        /// <summary>
        /// Starts detached with index 0, so values are read from and written to row, which stays
        /// null until createDataRow runs or a row is assigned.
        /// </summary>
        public csiObject(csiComponent component)
        {
            this.component = component;
            index = 0;
        }

        /// <summary>
        /// With an index above 0, reads and writes resolve the component's row at that position on
        /// every call, so no local row is needed.
        /// </summary>
        public csiObject(csiComponent component, int index)
        {
            this.component = component;
            this.index = index;
        }

        /// <summary>
        /// The body is empty, so disposing releases nothing and leaves component and row
        /// referenced.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Parameter bundle for graphical creation, passed to setNewGraphRequest and
        /// newGraphObject, and by ref to setLocation so overrides can update it. Each request gets
        /// its own empty vars dictionary.
        /// </summary>
        public class csiNewObjectRequest
        {
            public IEdsCADView cadview = null;
            public csiObject objParent = null;

            public bool bQuery = false;
            public string query = "";
            public Dictionary<string, string> vars = new Dictionary<string, string>();
            public csiActionCommand ac = null;

            public csiNewObjectRequest() { }

            public csiNewObjectRequest(IEdsCADView cadView, csiObject objParent)
            {
                this.cadview = cadView;
                this.objParent = objParent;
            }

            public csiNewObjectRequest(IEdsCADView cadView, csiObject objParent, bool bQuery, string query)
            {
                this.cadview = cadView;
                this.objParent = objParent;
                this.bQuery = bQuery;
                this.query = query;
            }
        }

        /// <summary>
        /// getObjectName always returns an empty string and setObjectName ignores its argument;
        /// displayed names come from objectName() and getName() instead.
        /// </summary>
        public string getObjectName() { return ""; }

        public void setObjectName(string name) { }

        #region ICustomTypeDescriptor Members

        /// <summary>
        /// Returning this tells the grid that every descriptor, including the filtered ones, is
        /// owned by this object.
        /// </summary>
        object System.ComponentModel.ICustomTypeDescriptor.GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// Passing null attributes still runs the full filtering below, so hidden, read-only and
        /// extended properties are treated the same as in the attribute-filtered call.
        /// </summary>
        System.ComponentModel.PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties()
        {
            // Only defined to satisfy interface
            return ((System.ComponentModel.ICustomTypeDescriptor)this).GetProperties(null);
        }

        /// <summary>
        /// The true argument makes TypeDescriptor ignore this custom descriptor, so the lookup uses
        /// plain reflection instead of calling back into these explicit implementations and
        /// recursing.
        /// </summary>
        System.ComponentModel.EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents()
        {
            // Only defined to satisfy interface
            return System.ComponentModel.TypeDescriptor.GetEvents(this, true);
        }

        System.ComponentModel.EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return System.ComponentModel.TypeDescriptor.GetEvents(this, attributes, true);
        }

        System.ComponentModel.AttributeCollection System.ComponentModel.ICustomTypeDescriptor.GetAttributes()
        {
            // Only defined to satisfy interface 
            return System.ComponentModel.TypeDescriptor.GetAttributes(this, true);
        }

        string System.ComponentModel.ICustomTypeDescriptor.GetClassName()
        {
            // Only defined to satisfy interface
            return System.ComponentModel.TypeDescriptor.GetClassName(this, true);
        }

        string System.ComponentModel.ICustomTypeDescriptor.GetComponentName()
        {
            // Only defined to satisfy interface
            return System.ComponentModel.TypeDescriptor.GetComponentName(this, true);
        }

        System.ComponentModel.TypeConverter System.ComponentModel.ICustomTypeDescriptor.GetConverter()
        {
            // Only defined to satisfy interface
            return System.ComponentModel.TypeDescriptor.GetConverter(this, true);
        }

        System.ComponentModel.EventDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultEvent()
        {
            // Only defined to satisfy interface.
            return System.ComponentModel.TypeDescriptor.GetDefaultEvent(this, true);
        }

        System.ComponentModel.PropertyDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultProperty()
        {
            // Only defined to satisfy interface.
            return System.ComponentModel.TypeDescriptor.GetDefaultProperty(this, true);
        }

        object System.ComponentModel.ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return System.ComponentModel.TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// Builds the grid's property list. It starts from the reflected properties, drops any
        /// property excluded by the static flags, by showTipologia, by extended-property settings
        /// or by getHideProperties, translates descriptions when languages differ, refreshes
        /// WDescription texts, and places properties that carry a PositionAttribute. The result
        /// contains only the kept descriptors in their final order.
        /// </summary>
        System.ComponentModel.PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            string S = "";

            // Returns a collection of custom PropertyDescriptors
            System.ComponentModel.PropertyDescriptorCollection MyColl;

            // Create collection object from base collection
            PropertyDescriptorCollection baseColl;
            // noCustomTypeDesc is true so the base collection comes from reflection rather than
            // from this method again.
            baseColl = System.ComponentModel.TypeDescriptor.GetProperties(this, attributes, true);

            // Do we want browsable properties only?
            bool browsable = attributes != null && attributes.Contains(new BrowsableAttribute(true));

            // Create new collection object PropertyDescriptorCollection
            List<PropertyDescriptor> newProps = new List<PropertyDescriptor>();

            // Assign properties to object
            string[] hp = getHideProperties();
            // Reset for each property, and it stays -1 unless a PositionAttribute is found, so
            // unpositioned properties are appended at the end.
            int null_pos = -1;
            foreach (PropertyDescriptor prop in baseColl)
            {
                null_pos = -1;
                bool bInsert = true;

                // Read-only here means a descriptor with IsReadOnly, which covers getter-only
                // properties such as parent and selected.
                if (bHideReadOnly && prop.IsReadOnly)
                    bInsert = false;

                // The category must match the exact text, including its letter prefix, so a
                // property in a differently spelled category stays visible.
                if (bHideSettingsCategory && prop.Category.Equals("I) Impostazioni"))
                    bInsert = false;

                // Subclasses hide the property named Tipologia by overriding showTipologia to
                // return false; the base returns true.
                if (prop.Name.Equals("Tipologia") && !showTipologia())
                    bInsert = false;

                // Translation runs only for a property still kept, when the component has a
                // non-empty language that differs from language(), which is "IT-it" by default.
                bool bLanguage = (bInsert && !component.language.Equals("") && language() != component.language);
                // The attribute scan stops at the first WriteModeAttribute while the hide flag is
                // set, and at the first ExtendedAttribute, so attributes after those are not
                // processed for that property.
                foreach (Attribute attr in prop.Attributes)
                {
                    // The loop breaks here whether or not the mode is automatic, so only the
                    // automatic case removes the property.
                    if (bHideAutomaticWriteMode && attr.GetType().Name.Equals("WriteModeAttribute"))
                    {
                        if (((WriteModeAttribute)attr).tipo == writeMode.automatico)
                            bInsert = false;
                        break;
                    }

                    // An extended property starts hidden and is shown only when the edit-info
                    // object fetched for this csiType has ProprietàEstese set; if the lookup
                    // returns null, it stays hidden.
                    if (attr.GetType().Name.Equals("ExtendedAttribute"))
                    {
                        // extended property
                        if (((ExtendedAttribute)attr).bEsteso)
                        {
                            bInsert = false;
                            csiDataEditInfo di = (csiDataEditInfo)component.getObject(303, "objType", csiType().ToString());
                            if (!object.Equals(di, null))
                                bInsert = di.ProprietàEstese;
                        }
                        break;
                    }

                    // A position is only recorded here and does not end the scan, so later
                    // description attributes are still processed.
                    if (attr.GetType().Name.Equals("PositionAttribute"))
                    {
                        null_pos = ((PositionAttribute)attr).prop_pos;
                    }
                    else if (bLanguage && attr.GetType().Name.Equals("DisplayNameAttribute"))
                    {
                        string sd = component.translateDisplayName(objectName() + "." + prop.Name, prop.DisplayName);
                        DisplayNameAttribute temp = ((DisplayNameAttribute)attr);
                    }
                    else if (bLanguage && attr.GetType().Name.Equals("UDescriptionAttribute"))
                    {
                        // usato per i nomi da visualizzare nei dialoghi
                        S = component.translateDescription(objectName() + "." + prop.Name, prop.Description);
                        // Update is called on the attribute instance taken from the descriptor, so
                        // the translated description replaces the text on that instance.
                        UDescriptionAttribute t = (UDescriptionAttribute)attr;
                        t.Update(S);
                    }
                    else if (attr.GetType().Name.Equals("WDescriptionAttribute"))
                    {
                        // usato per i messaggi del ErrorProvider (possono essere condizionati da alcuni valori della proprietà (es. tipologie)

                        WDescriptionAttribute t = (WDescriptionAttribute)attr;
                        // Runs in every language. getPropertyDescription lets a subclass vary the
                        // message by current values; the base returns the given description
                        // unchanged.
                        S = getPropertyDescription(prop.Name, t.Description);
                        t.Update(S);
                    }
                }

                // hp comes from getHideProperties, which is null in the base class, so nothing is
                // hidden by name unless a subclass returns a list and ExtStrings.indexOf reports a
                // position above 0.
                if (hp != null && (ExtStrings.indexOf(prop.Name, hp, false) > 0))
                    bInsert = false;

                if (bInsert)
                {
                    // prop_pos is 1-based, and the insert index must not exceed the number of
                    // properties already collected. Example: A without a position is added giving
                    // [A]; B with prop_pos 1 is then inserted at 0 giving [B, A]; later
                    // unpositioned properties append after A.
                    if (null_pos > 0)
                        newProps.Insert(null_pos - 1, prop);
                    else
                        newProps.Add(prop);
                }
            }
            MyColl = new PropertyDescriptorCollection(newProps.ToArray());
            return MyColl;     // Return the new collection
        }

        #endregion

        /// <summary>
        /// Hooks with empty bodies. setDefault is called by readXMLNode and clone right after a row
        /// exists, so overrides can write initial values into it.
        /// </summary>
        public virtual void init() { }

        public virtual void setDefault() { }

        /// <summary>
        /// Windows Forms dialog filter in "label|patterns" pairs, here two groups, for images and
        /// for video.
        /// </summary>
        public virtual string getOpenDialogFilter(string varname)
        {
            return ("Immagini|*.jpg;*.png;*.bmp|Video|*.avi");
        }

        public virtual bool add(csiObject obj)
        {
            return component.addNewObject(obj);
        }

        /// <summary>
        /// Key of this object's table in the component, used by nearly every data call; the base
        /// value 0 is meant to be overridden.
        /// </summary>
        public virtual int csiType() { return 0; }

        /// <summary>
        /// Defaults to the numeric type as text, and feeds view names, layer names, tooltips, JSON,
        /// print documents and the translation keys objectName.propertyName.
        /// </summary>
        public virtual string objectName() { return csiType().ToString(); }

        public virtual string[] getHideProperties() { return null; }

        public virtual bool HasEtichette() { return false; }

        public virtual bool HasRiferimenti() { return false; }

        /// <summary>
        /// Uses the Nome value only when the concrete class declares a Nome property (checked by
        /// reflection); otherwise it falls back to ID.
        /// </summary>
        public virtual string getName()
        {
            if (existProperty("Nome")) return getVarS("Nome");
            return ID.ToString();
        }

        public virtual bool canAssociateCAD() { return false; }

        /// <summary>
        /// Concatenates two active file name parts from the component, then ".objectName.getName"
        /// and a suffix chosen by drawmode. Example: objectName "X", name "N1", drawmode 2 gives
        /// prefix + ".X.N1_prf.dwg"; drawmode 7 falls to the last branch and gives ".X.N1_7.dwg".
        /// </summary>
        public virtual string getViewName(csiDrawMode mode)
        {
            string vn = component.getActiveFileName(3) + component.getActiveFileName(2) + "." + objectName() + "." + getName();
            if (mode.drawmode == 0) vn += ".dwg";
            else if (mode.drawmode == 1) vn += "_3D.dwg";
            else if (mode.drawmode == 2) vn += "_prf.dwg";
            else if (mode.drawmode == 3) vn += "_sez.dwg";
            else vn += "_" + mode.drawmode.ToString() + ".dwg";
            return vn;
        }

        public virtual bool showWizard() { return false; }

        public virtual string objectListName() { return "(null)"; }

        public virtual int csiParent() { return 0; }

        public virtual string[] csiParentRelation() { return null; }

        public virtual string primaryKey() { return ""; }

        public virtual string getInfo() { return (objectName()); }

        public virtual string getPropKeyName() { return ("ID"); }

        /// <summary>
        /// Joins objectName and getName with a dot; getLinkName returns the same value unless
        /// overridden.
        /// </summary>
        public virtual string getAssociationName()
        {
            return (objectName() + "." + getName());
        }

        public override string ToString() { return objectName(); }

        public virtual int getIcon(int mode) { return 0; }

        /// <summary>
        /// A null source is ignored. Because parent is a string, the string overload of setVar
        /// runs, so a different parent value marks the table as modified; overrides extend this to
        /// further fields.
        /// </summary>
        public virtual void copyFrom(csiObject csiObj)
        {
            if (csiObj == null) return;
            setVar("parent", csiObj.parent);
        }

        /// <summary>
        /// With no helpResource set, the component builds the help object for this instance with
        /// the kind "object".
        /// </summary>
        public virtual string getHelpResource()
        {
            if (!object.Equals(helpResource, null))
                return component.getHelpPath() + helpResource;
            else
                return component.createHelpObject(this, "object");
        }

        public virtual bool isSingle() { return false; }

        public virtual csiCheck getCheck(checkMode mode) { return null; }

        public virtual bool isCalcObj() { return false; }

        public virtual bool extendedProperties() { return true; }

        public virtual string getTooltip(csiDrawMode drawmode)
        {
            return objectName() + "." + ID;
        }

        public virtual string getTooltipInfinityLine(csiDrawMode drawmode, string mode, double x, double y)
        {
            return "";
        }

        public virtual bool isLogicPos() { return false; }

        public virtual csiObject getAlternateObjectProperties() { return null; }

        public virtual csiTipologia getTipologia() { return null; }

        public virtual bool invalidateCalc(string name) { return false; }

        public virtual string getGeometryType() { return ("puntuale"); }

        public virtual void setNewGraphRequest(csiNewObjectRequest req) { }

        public virtual string[] getNewObjectList() { return null; }

        public virtual string getNewObjectName() { return "Crea " + objectName(); }

        public virtual bool newGraphObject(csiNewObjectRequest req)
        {
            return false;
        }

        // X,Y parametri "logici" in wm1
        public virtual bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {


            // The base stores nothing and reports success, so a subclass that does not override
            // placement accepts any coordinates without changes.
            return (true);
        }

        public virtual bool setLocation(csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {


            return (true);
        }

        public virtual bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {

            return (true);
        }

        public virtual void moveLocation(csiDrawMode mode, double dx, double dy)
        {

        }

        public virtual void moveLocation(csiDrawMode mode, double X1, double Y1, double X2, double Y2)
        {

        }

        public virtual void rotate(csiDrawMode mode, double angle)
        {

        }

        /// <summary>
        /// The layer is the component's prefix followed by objectName, so all objects of a type
        /// share one layer unless this is overridden.
        /// </summary>
        public virtual string getLayerName(csiDrawMode mode)
        {
            string name = component.getPrefixLayer() + objectName();
            return name;
        }

        public virtual void draw(csiDrawMode mode) { }

        public virtual csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            return null;
        }

        public virtual csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return null;
        }

        /// <summary>
        /// Drops the first character of the component's model extension, for example ".abc" gives
        /// "abc". An empty extension makes Substring throw.
        /// </summary>
        public string getExt()
        {
            string ext = component.getModelExt();
            ext = ext.Substring(1);
            return ext;
        }

        public csiApp getApp()
        {
            return csiTaskManager.app;
        }

        /// <summary>
        /// Looks the name up among the keys of getCommands and returns that command's code, or 0
        /// when absent. With the base getCommands returning an empty dictionary, the result is 0
        /// unless a subclass supplies commands.
        /// </summary>
        public int findActionByName(string name)
        {
            Dictionary<string, csiActionCommand> cmds = this.getCommands();
            if (cmds != null)
            {
                csiActionCommand ac;
                if (cmds.TryGetValue(name, out ac))
                    return ac.cmd;
            }
            return 0;
        }

        /// <summary>
        /// // elenco comandi per colone menu (attenzione: usare chiavi diverse per le colonne)
        /// </summary>
        /// <returns></returns>
        public virtual Dictionary<string, csiActionCommand> getCommands()
        {
            // A new dictionary is returned on each call, so callers can change it without
            // affecting later calls.
            return new Dictionary<string, csiActionCommand>();
        }

        public virtual bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            return false;
        }

        public virtual bool ExecuteAction(object csiViewOptionObject)
        {
            return false;
        }

        /// <summary>
        /// Every action is allowed by default, through csiCheck.getTrue.
        /// </summary>
        public virtual csiCheck CheckAction(int action)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Reduces the command object to its numeric code, so overriding the int overload covers
        /// both forms.
        /// </summary>
        public virtual csiCheck CheckAction(csiActionCommand ac)
        {
            return CheckAction(ac.cmd);
        }

        /// <summary>
        /// azioni dipendenti dall'oggetto
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public virtual csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            return ac;
        }

        public virtual bool isEnabledCommand(string title, csiDrawMode mode)
        {
            return true;
        }

        public virtual bool isEnabledChild(string child, csiDrawMode mode)
        {
            return true;
        }

        public virtual bool isEnabledViewMode(string title, csiDrawMode mode)
        {
            return true;
        }

        public virtual int getActionByName(string name)
        {
            return 0;
        }

        public virtual string getNewCommand()
        {
            return "";
        }

        public virtual bool canNew()
        {
            return true;
        }

        /// <summary>
        /// Compared with component.language in GetProperties and in the index-based description and
        /// display-name getters to decide whether translation is needed.
        /// </summary>
        public virtual string language()
        {
            return "IT-it";
        }

        public virtual List<csiObjectEvent> getListener() { return null; }

        public virtual void onExit() { }

        public virtual void onBeforePrint() { }

        public virtual void onDataEditShow() { }

        public virtual void onCopyClipboard() { }

        public virtual void onPasteClipboard() { }

        public virtual void onEvent(csiObjectEvent objEvent) { }

        public virtual int onRemoving() { return 0; }

        public virtual void onBeforeInsert() { }

        public virtual void onAfterInsert() { }

        public virtual void onChangeDrawParameter(string var, double value) { }

        public virtual void onAlternativeNewObject() { }

        public virtual bool IsPropertyHelpExternal() { return false; }

        public virtual string printDocument(int index, string title, int mode) { return ""; }

        public virtual void setPrintObjectOption(int mode, csiPrintDocument print) { }

        public virtual void setPrintListOption(int mode, csiPrintDocument print) { }

        public virtual string getDataEditTemplate(int mode) { return component.getDataEditTemplateFilename(this, mode); }

        public virtual string getDataEditOutput() { return ""; }

        /// <summary>
        /// Mode 1 picks the configured edit format, "docx" by default; any other mode picks the
        /// view format, "pdf" by default.
        /// </summary>
        public virtual string getDataEditOutputFormat(int mode)
        {
            string sFormat = csiConfig.getValue("Document.ViewFormat", "pdf");
            if (mode == 1)
                sFormat = csiConfig.getValue("Document.EditFormat", "docx");

            return sFormat;
        }

        public virtual string getDataListTemplate(int mode) { return (component.getDataListTemplateFilename(this, mode)); }

        /// <summary>
        /// Returns an empty string when the edit template file is missing. Otherwise the document
        /// is opened into the component's output path, the output name may be overridden, subclass
        /// options are applied, then tables, blocks and images are expanded and text converted
        /// before closing and returning the output path.
        /// </summary>
        public virtual string printObject(int mode)
        {
            string template = getDataEditTemplate(0);
            if (!File.Exists(template)) return "";

            csiPrintDocument print = new csiPrintDocument(component, objectName(), index);
            print.setFormatExt(getDataEditOutputFormat(mode));

            print.open(template, component.getOutputPath());

            if (!getDataEditOutput().Equals(""))
                print.setOutput(getDataEditOutput());

            // The options hook runs after open and before expansion, so whatever it configures is
            // in place when the expand and convert steps run.
            setPrintObjectOption(mode, print);

            print.expandTables(true);
            print.expandBlocks();
            print.expandImages();
            print.convertText();

            print.close();
            return print.getOutput();
        }

        /// <summary>
        /// List printing always uses document index 1, calls onBeforePrint first, and restricts
        /// rows with addFilter only for a non-empty filter. Unlike printObject, it expands only
        /// tables, not blocks or images.
        /// </summary>
        public virtual string printList(string filter, int mode)
        {
            string template = getDataListTemplate(mode);
            if (!File.Exists(template)) return "";

            // Runs only once the template is known to exist, so a missing template never triggers
            // the pre-print hook.
            this.onBeforePrint();
            csiPrintDocument print = new csiPrintDocument(component, objectName(), 1);
            print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1)
                print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            print.open(template);

            if (!filter.Equals(""))
                print.addFilter(csiType(), filter);

            print.expandTables(true);
            print.convertText();
            print.close();
            return print.getOutput();
        }

        /// <summary>
        /// The template path is used as given, without an existence check. Mode 0 selects the view
        /// format and any other mode the edit format.
        /// </summary>
        public virtual string printTemplate(string template, int mode)
        {
            csiPrintDocument print = new csiPrintDocument(component, objectName(), index);
            if (mode == 0)
                print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            print.open(template);

            // The setProcess values step progress through 30, 50, 60, 80 and 100. IF and
            // conditional blocks are evaluated before blocks and tables are expanded, and trim
            // runs last, just before close.
            print.setProcess(30);
            print.testIFBlocks();
            print.testConditionalBlocks();
            print.setProcess(50);
            print.expandBlocks();
            print.setProcess(60);
            print.expandTables(true);
            print.setProcess(80);
            print.convertText();
            print.trim();
            print.setProcess(100);

            print.close();

            return print.getOutput();
        }

        public virtual csiTypes getPrintOptions() { return 0; }

        //Gestione variabili TYPE
        public double[] getVarDA(string varname)
        {
            string str = getVarS(varname);
            if (object.Equals(str, null)) return null;
            else if (str.Equals("")) return null;

            string[] ws = str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (ws.Length < 1) return null;
            double[] v = new double[ws.Length];
            for (int i = 1; i <= ws.Length; i++)
                v[i - 1] = Convert.ToDouble(ws[i - 1], CultureInfo.InvariantCulture);

            return v;
        }

        /// <summary>
        /// Joins the values with ';' using invariant formatting, so the result round-trips through
        /// getVarDA. It returns early when the local row is null, whatever the index.
        /// </summary>
        public void setVarDA(string varname, double[] values)
        {
            if (object.Equals(row, null)) return;

            string str = "";
            for (int i = 1; i <= values.Length; i++)
            {
                if (i > 1) str += ";";
                str += values[i - 1].ToString(CultureInfo.InvariantCulture);
            }
            setVar(varname, str);
        }

        /// <summary>
        /// The index is 1-based and must be at least 1. The array grows with zeros when needed.
        /// Example: stored "1;2", index 4, value 9 gives [1, 2, 0, 9], saved as "1;2;0;9". A
        /// missing value starts from a zero array of length index.
        /// </summary>
        public void setVarDA(string varname, int index, double value)
        {
            if (object.Equals(row, null)) return;

            double[] v = getVarDA(varname);
            if (v != null)
            {
                // Growing copies the existing values into a new array of exactly index elements,
                // so positions between the old length and index become 0.
                if (v.Length < index)
                {
                    // espando
                    double[] w = new double[index];
                    for (int i = 1; i <= v.Length; i++) w[i - 1] = v[i - 1];
                    v = w;
                }
            }
            else
                v = new double[index];

            v[index - 1] = value;

            setVarDA(varname, v);
        }

        /// <summary>
        /// Reads from the component's row when index is above 0, else from the local row. A DBNull
        /// cell is overwritten with "0" before reading, so reading can change the row. A missing
        /// column, or a column that rejects "0" such as a DateTime column holding DBNull, makes the
        /// catch return null.
        /// </summary>
        public object getVar(string varname)
        {
            DataRow r = null;
            if (index > 0)
                r = component.getDataRow(csiType(), index);
            else
                r = row;

            if (r != null)
            {
                try
                {
                    if (r[varname] == DBNull.Value)
                        r[varname] = "0";
                }
                catch
                {
                    return null;
                }
            }

            if (!object.Equals(r, null))
            {
                // DateTime values come back as short date strings formatted with the current
                // culture, not as DateTime, so callers needing a date should use getVarDateTime.
                if ((r[varname].GetType().FullName) == "System.DateTime")
                    return ((DateTime)r[varname]).ToShortDateString();
                else
                    return (r[varname]);
            }
            else
                return null;
        }

        /// <summary>
        /// Convert.ToString turns a null result, from a missing row or column, into an empty
        /// string, so callers never receive null.
        /// </summary>
        public string getVarS(string varname)
        {
            return (Convert.ToString(getVar(varname)));
        }

        /// <summary>
        /// Maps "0" to an empty string, which also hides cells that getVar has just turned from
        /// DBNull into "0".
        /// </summary>
        public string getVarS0(string varname)
        {
            string s = Convert.ToString(getVar(varname));
            if (s.Equals("0"))
                return "";
            else
                return s;
        }

        /// <summary>
        /// The thread culture is switched to component.csiCulture so text values parse with that
        /// culture, then restored. A null result converts to 0.
        /// </summary>
        public double getVarD(string varname)
        {
            CultureInfo prevCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = component.csiCulture;
            double v = Convert.ToDouble(getVar(varname));
            Thread.CurrentThread.CurrentCulture = prevCulture;
            return (v);
        }

        /// <summary>
        /// conversione unità di misura
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="uOut"></param>
        /// <returns></returns>
        public double getVarD(string varname, uSdM uOut)
        {
            // The stored number is taken as being in the property's SdMAttribute si unit (mode 0)
            // and converted to uOut; properties without that attribute report uSdM.undefined as
            // the source unit.
            CultureInfo prevCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = component.csiCulture;
            double d = Convert.ToDouble(getVar(varname));
            Thread.CurrentThread.CurrentCulture = prevCulture;

            uSdM u = getSdM(varname, 0);
            return (SdM.Convert(u, uOut, d));
        }

        /// <summary>
        /// Parses with int.TryParse, so text such as "3.5", an empty string or a missing value
        /// yields 0.
        /// </summary>
        public int getVarI(string varname)
        {
            string s = (string)getVarS(varname);
            int v = 0;
            int.TryParse(s, out v);
            return (v);
        }

        /// <summary>
        /// Empty and "0" are false. Anything else goes through bool.TryParse, so "True" or "true"
        /// is true while "1" or "yes" fail to parse and give false.
        /// </summary>
        public bool getVarB(string varname)
        {
            string s = (string)getVarS(varname);
            if (s.Equals("0") || s.Equals(""))
                return false;
            bool v = false;
            bool.TryParse(s, out v);
            return (v);
        }

        /// <summary>
        /// A DBNull cell is replaced by today's date and written back. With no row, today's date is
        /// returned, and a cell holding a non-DateTime value makes the cast throw.
        /// </summary>
        public DateTime getVarDateTime(string varname)
        {
            DataRow r;
            if (index > 0)
                r = component.getDataRow(csiType(), index);
            else
                r = row;

            if (r != null)
                if (r[varname] == DBNull.Value)
                    r[varname] = DateTime.Today;

            if (r != null)
                return ((DateTime)r[varname]);
            else
                return DateTime.Today;
        }

        /// <summary>
        /// These convenience overloads all pass bNotModifyTable false, so a flagged property marks
        /// the table modified whenever it is written.
        /// </summary>
        public void setVar(string varname, object value)
        {
            setVar(varname, value, false);
        }

        public void setVar(string varname, string value)
        {
            setVar(varname, value, false);
        }

        public void setVar(string varname, double value)
        {
            setVar(varname, value, false);
        }

        public void setVar(string varname, DateTime value)
        {
            setVar(varname, value, false);
        }

        /// <summary>
        /// Keeps the old cell value for comparison. With a csiFlagsAttribute, bModify marks the
        /// table modified on any write and bCalculate requests recalculation only on change.
        /// Without one, the table is marked modified when the old value differs by Equals, so a
        /// boxed int 1 and a double 1.0 count as a change.
        /// </summary>
        public void setVar(string varname, object value, bool bNotModifyTable)
        {
            DataRow r;
            object oValue = null;
            if (index > 0)
                r = component.getDataRow(csiType(), index);
            else
                r = row;

            if (r != null)
            {
                oValue = r[varname];
                r[varname] = value;
            }

            // When no row was found, oValue stays null, so only a flagged property can mark the
            // table modified or request calculation.
            csiFlagsAttribute fa = getFlagsAttribute(varname);
            if (!object.Equals(fa, null))
            {
                if (!bNotModifyTable && fa.bModify)
                    component.setModified(csiType(), true);

                if (fa.bCalculate && !value.Equals(oValue))
                    component.bCalculate = true;
            }
            else
            {
                if (!object.Equals(oValue, null) && !oValue.Equals(value))
                    component.setModified(csiType(), true);
            }
        }

        /// <summary>
        /// The old value is captured as invariant-culture text before writing. If the column
        /// rejects the value, the method returns without touching any flag. A change to Nome is
        /// reported to the component with the old and new text.
        /// </summary>
        public void setVar(string varname, string value, bool bNotModifyTable)
        {
            DataRow r;
            int t = csiType();
            if (index > 0)
                r = component.getDataRow(t, index);
            else
                r = row;

            if (r != null)
            {
                // Invariant formatting keeps numeric comparisons stable: a double cell of 2.5
                // gives "2.5", so writing "2.5" counts as unchanged.
                string org_str = Convert.ToString(r[varname], CultureInfo.InvariantCulture);
                try
                {
                    r[varname] = value;
                }
                catch
                {
                    return;
                }

                // Only the Nome column triggers OnChangeProperty, and only when the text actually
                // differs, so rewriting the same name does not notify.
                if (varname.Equals("Nome"))
                {
                    if (!value.Equals(org_str))
                        component.OnChangeProperty(csiType(), varname, org_str, value);
                }

                csiFlagsAttribute fa = getFlagsAttribute(varname);
                if (!object.Equals(fa, null))
                {
                    if (!bNotModifyTable && fa.bModify)
                        component.setModified(csiType(), true);

                    if (fa.bCalculate && !value.Equals(org_str))
                        component.bCalculate = true;
                }
                else
                {
                    if (org_str != value)
                        component.setModified(csiType(), true);
                }
            }
        }

        /// <summary>
        /// The old cell must convert to DateTime; a DBNull cell makes Convert.ToDateTime throw
        /// before the write. createDataRow fills DateTime columns with today so new rows satisfy
        /// this.
        /// </summary>
        public void setVar(string varname, DateTime value, bool bNotModifyTable)
        {
            DataRow r;
            int t = csiType();
            if (index > 0)
                r = component.getDataRow(t, index);
            else
                r = row;

            if (r != null)
            {
                DateTime dt = Convert.ToDateTime(r[varname]);
                r[varname] = value;

                csiFlagsAttribute fa = getFlagsAttribute(varname);
                if (!object.Equals(fa, null))
                {
                    if (!bNotModifyTable && fa.bModify)
                        component.setModified(csiType(), true);

                    if (fa.bCalculate && !value.Equals(dt))
                        component.bCalculate = true;
                }
                else
                {
                    if (dt != value)
                    {
                        component.setModified(csiType(), true);
                    }
                }
            }
        }

        /// <summary>
        /// The incoming value is treated as being in the component's property format unit (uIn) and
        /// converted to the storage unit from getSdM mode 0 before storing, only when the two
        /// differ. The previous value is parsed with the current culture, with 0 when unparsable,
        /// and drives the change tests.
        /// </summary>
        public void setVar(string varname, double value, bool bNotModifyTable)
        {
            DataRow r;
            int t = csiType();
            if (index > 0)
                r = component.getDataRow(t, index);
            else
                r = row;

            if (r != null)
            {
                double v = 0;
                double.TryParse(r[varname].ToString(), out v);

                // uIn comes from the component and uOut from the property's SdMAttribute, so a
                // property without that attribute has uOut undefined and is converted whenever the
                // component reports some other unit.
                uSdM uIn = component.getPropertyFormat(this, varname);
                uSdM uOut = getSdM(varname, 0);

                if (uIn != uOut)
                    r[varname] = SdM.Convert(uIn, uOut, value);
                else
                    r[varname] = value;

                csiFlagsAttribute fa = getFlagsAttribute(varname);
                if (!object.Equals(fa, null))
                {
                    if (!bNotModifyTable && fa.bModify)
                        component.setModified(csiType(), true);

                    if (fa.bCalculate && !value.Equals(v))
                        component.bCalculate = true;
                }
                else
                {
                    if (v != value)
                    {
                        component.setModified(csiType(), true);
                    }
                }
            }
        }

        /// <summary>
        /// int and bool values are stored as text through the string overload, so bool cells hold
        /// "True" or "False", which getVarB parses back.
        /// </summary>
        public void setVar(string varname, int value)
        {
            setVar(varname, value.ToString());
        }

        public void setVar(string varname, bool value)
        {
            setVar(varname, value.ToString());

        }

        /// <summary>
        /// These setters pass bNotModifyTable true: a flagged property with bModify no longer marks
        /// the table, but an unflagged one still does whenever its value changes. setVarI goes
        /// through the double overload, so unit conversion applies, and setVarB resolves to the
        /// object overload.
        /// </summary>
        public double setVarD(string varname, double value)
        {
            setVar(varname, value, true);
            return (value);
        }

        public int setVarI(string varname, int value)
        {
            setVar(varname, (double)value, true);
            return (value);
        }

        public bool setVarB(string varname, bool value)
        {
            setVar(varname, value, true);
            return (value);
        }

        public string setVarS(string varname, string value)
        {
            setVar(varname, value, true);
            return (value);
        }

        /// <summary>
        /// Values outside the property's range are not stored; a message naming the range is shown
        /// instead. With index 0, checkRange always passes.
        /// </summary>
        public void setVarRange(string varname, double value)
        {
            if (checkRange(varname, value))
                setVar(varname, value);
            else
                showRange(varname);
        }

        /// <summary>
        /// The pattern needs a space followed by a bracketed run of word characters, '|', '.', '\'
        /// or ':'. When it matches, the bracket content becomes a folder placed before the text
        /// that preceded the match.
        /// </summary>
        public void setVarSwapPath(string varname, string value)
        {
            // prevede la formattazione in una stringa di coordinate fisiche \\client\folder[-2.38,-94.33]\filename.jpg
            Regex reX = new Regex(@"\ {1}\[{1}[\w|\.|\\|\:]*\]{1}");
            Match mX = reX.Match(value);
            // Example: "abc [C:\dir]xyz" matches " [C:\dir]" at position 3, so Substring(2, 6)
            // gives "C:\dir" and the result is "C:\dir\abc". Text after the closing bracket is
            // dropped.
            if (mX.Success)
                value = mX.Value.Substring(2, mX.Value.Length - 3) + "\\" + value.Substring(0, mX.Index);

            setVar(varname, value);
        }

        /// <summary>
        /// Returns the stored value when it is one of the list entries, otherwise the first entry,
        /// so an empty list throws.
        /// </summary>
        public string getVarS2(string varName, string[] list)
        {
            // utile per le combo
            string v = getVarS(varName);
            for (int i = 1; i <= list.Length; i++)
                if (list[i - 1] == v)
                    return v;
            // se v non è contenuta nella list restituisce la prima stringa
            return (list[0]);
        }

        /// <summary>
        /// Writes only when value is one of the entries; a value not in the list leaves the cell
        /// untouched.
        /// </summary>
        public void setVar(string varName, string[] list, string value)
        {
            for (int i = 1; i <= list.Length; i++)
                if (list[i - 1] == value)
                    setVar(varName, list[i - 1]);
        }

        /// <summary>
        /// A null mode does nothing. Otherwise the object's existing links are removed from that
        /// view before drawing, so the object is not drawn twice, and the view is refreshed.
        /// </summary>
        public virtual void redraw(csiDrawMode mode)
        {
            if (mode != null)
            {
                removeFromDraw(mode.cadView);
                draw(mode);
                mode.cadView.redraw();
            }
        }

        /// <summary>
        /// Only a sender whose ToString() yields that exact type name is treated as a CAD view; any
        /// other sender is ignored.
        /// </summary>
        public virtual void redraw(object sender)
        {
            if (sender.ToString().Equals("edsForms.edsCADView"))
                redraw(((IEdsCADView)sender).getCsiDrawMode());
        }

        /// <summary>
        /// Views whose getTypeView() is 1 are treated as CAD views. Each one has this object
        /// removed, drawn again in its own draw mode and refreshed.
        /// </summary>
        public virtual void redraw()
        {
            foreach (IEdsView v in this.component.views)
                if (v.getTypeView() == 1)
                {
                    IEdsCADView cadView = v as IEdsCADView;
                    csiDrawMode drawmode = cadView.getCsiDrawMode();
                    removeFromDraw(drawmode.cadView);
                    draw(drawmode);
                    drawmode.cadView.redraw();
                }

        }

        /// <summary>
        /// Restricts the redraw to the views whose draw mode Equals the given view's mode, using
        /// the same remove, draw and refresh order.
        /// </summary>
        public virtual void redraw(IEdsCADView cadview)
        {
            foreach (IEdsView v in this.component.views)
                if (v.getTypeView() == 1)
                {
                    IEdsCADView cadView = v as IEdsCADView;
                    csiDrawMode drawmode = cadView.getCsiDrawMode();
                    if (drawmode.Equals(cadview.getCsiDrawMode()))
                    {
                        removeFromDraw(drawmode.cadView);
                        draw(drawmode);
                        drawmode.cadView.redraw();
                    }
                }

        }

        /// <summary>
        /// // cambio modalità di visualizzazione per cadview
        /// </summary>
        /// <param name="cadview"></param>
        /// <param name="drawmode_new"></param>
        public virtual void redraw(IEdsCADView cadview, int drawmode_new)
        {
            // The new draw mode is assigned to the mode object from the view after removal and
            // before draw, so the object is removed as drawn under the old mode and redrawn under
            // the new one.
            foreach (IEdsView v in this.component.views)
                if (v.getTypeView() == 1)
                {
                    IEdsCADView cadView = v as IEdsCADView;
                    csiDrawMode drawmode = cadView.getCsiDrawMode();
                    if (drawmode.Equals(cadview.getCsiDrawMode()))
                    {
                        removeFromDraw(drawmode.cadView);
                        drawmode.drawmode = drawmode_new;
                        draw(drawmode);
                        drawmode.cadView.redraw();
                    }
                }
        }

        public virtual void removeFromDraw()
        {
            foreach (IEdsView v in this.component.views)
                if (v.getTypeView() == 1)
                {
                    IEdsCADView cadView = v as IEdsCADView;
                    csiDrawMode drawmode = cadView.getCsiDrawMode();
                    removeFromDraw(drawmode.cadView);
                    drawmode.cadView.redraw();
                }
        }

        public virtual void removeFromDraw(IEdsCADView cadview)
        {
            // Links are identified by the pair csiType and ID, so two objects sharing both would
            // be removed together.
            cadview.removeLink(csiType(), ID);
        }

        public virtual void drawReference(csiDrawMode mode, csiReference objRef) { }

        public virtual string getBlockRef(int drawmode)
        {
            return "";
        }

        public virtual string getBlockRef(csiDrawMode drawmode, string blockName)
        {
            return "";
        }

        public virtual double[] getBlockInsert(int drawmode)
        {
            return new double[] { 1, 1, 0 };
        }

        public virtual csiRifInfo getChildRif()
        {
            return new csiRifInfo(0, 0, 0, 1, 0);
        }

        public virtual csiRifInfo getChildRif(csiDrawMode mode)
        {
            return new csiRifInfo(0, 0, 0, 1, 0);
        }

        public virtual csiRifInfo getChildRif(double x, double y)
        {
            return getChildRif();
        }

        public virtual csiRifInfo getChildRif(csiObject elem)
        {
            return getChildRif();
        }

        public virtual csiRifInfo getRif()
        {
            return new csiRifInfo(0, 0, 0, 1, 0);
        }

        public virtual csiRifInfo getRif(double x, double y)
        {
            return getRif();
        }

        /// <summary>
        /// Computes this object's offset relative to objView by climbing the parent chain and
        /// summing each parent's base point. Objects of the same type, or two objects with no
        /// parent, get the zero offset. Parents are found by a dotted parent link, by
        /// csiParentRelation, by a special case for type 113, or else the first object of the
        /// parent type.
        /// </summary>
        public virtual csiRifInfo getRif(csiObject objView)
        {
            csiObject thisObj = this;
            csiObject parentObj = null;
            csiRifInfo r = new csiRifInfo(0, 0, 0, 1, 0);

            // controllo se is tipi sono uguali allora sono sullo stesso piano
            if (objView.csiType() == thisObj.csiType()) return (r);

            // verifica lolo elementi sono allo stesso livello parentValue = 0
            if (this.getParent() == null && objView.getParent() == null)
                return (r);

            // Example: A's parent B has base point (1,2,0) and B's parent C, of objView's type,
            // has (10,0,0). The first pass gives (1,2,0), the second adds C's point giving
            // (11,2,0), and the loop ends because the parent's type matches objView.
            do
            {
                // selezione riferimento
                if (!object.Equals(thisObj.parent, null) && thisObj.parent.Contains('.'))
                    parentObj = csiObjectLink.getCsiObject(component, thisObj.parent);
                else if (!object.Equals(thisObj.csiParentRelation(), null))
                {
                    // A relation whose first entry starts with "$" uses the text after "$" as a
                    // key, matched against the second entry; otherwise the value of this object's
                    // column named by the first entry is matched against the second entry.
                    if (thisObj.csiParentRelation()[0].StartsWith("$"))
                    {
                        string key = thisObj.csiParentRelation()[0].Substring(1);
                        parentObj = component.getObject(thisObj.csiParent(), key, thisObj.csiParentRelation()[1]);
                    }
                    else
                        parentObj = component.getObject(thisObj.csiParent(), thisObj.csiParentRelation()[1], thisObj.getVarS(thisObj.csiParentRelation()[0]), false);
                }
                else if (thisObj.csiType() == 113)
                {
                    parentObj = component.getObject(thisObj.csiType(), 1);
                    objView = parentObj;
                    break;
                }
                else
                    parentObj = component.getObject(thisObj.csiParent(), 1);

                // The climb stops when no parent is found, leaving the offset summed so far.
                if (object.Equals(parentObj, null))
                    break;

                // aggiorno riferimenti
                point3D pt = parentObj.getBasePoint();

                r.x += pt.x;
                r.y += pt.y;
                r.z += pt.z;

                thisObj = parentObj;
            }
            while (parentObj.csiType() != objView.csiType());

            // If the climb ended below objView's type, objView's own offset relative to where the
            // climb stopped is subtracted, giving a difference between two offsets.
            if (thisObj.csiType() != objView.csiType())
            {
                csiRifInfo objRif = objView.getRif(thisObj);
                r.x -= objRif.x;
                r.y -= objRif.y;
                r.z -= objRif.z;
                return (r);
            }

            return (r);
        }

        /// <summary>
        /// // riferimento assoluto su cad / wm1
        /// </summary>
        /// <param name="objView"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual csiRifInfo getRif(csiObject objView, csiDrawMode mode)
        {
            // The base returns a fixed reference regardless of view or mode, identical to
            // getRif().
            return new csiRifInfo(0, 0, 0, 1, 0);
        }

        public virtual point3D getAbsPoint() { return new point3D(0, 0, 0); }

        public virtual point3D getBasePoint() { return new point3D(0, 0, 0); }

        public virtual point3D getBasePoint(string partName) { return getBasePoint(); }

        /// <summary>
        // trasforma il punto localSrc (in csiObj) in un punto globale globalDest (eliminando l'oggetto)
        /// </summary>
        /// <param name="csiObj"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public virtual point3D getGlobalCoords(csiObject csiObj, point3D pt)
        {
            // Null is the base result, so callers must handle objects that do not override the
            // coordinate transform.
            return (null);
        }

        public virtual point3D getGlobalCoords(csiDrawMode mode, csiObject csiObj, point3D pt)
        {
            return (null);
        }

        public virtual double getZ(double x, double y, uSdM u, bool bFast)
        {
            return 0;
        }

        public virtual string getLabelCoords(csiDrawMode mode, double x, double y) { return ""; }

        public virtual string getLabelCoordsExtra(csiDrawMode mode, double x, double y) { return ""; }

        /// <summary>
        /// Returns the local row even when index is above 0 and values actually live in the
        /// component's row.
        /// </summary>
        public virtual DataRow getDataRow()
        {
            return row;
        }

        public virtual void createDataRow() { createDataRow(false); }

        /// <summary>
        /// Does nothing when a row exists unless bRicreate is true, or when the component has no
        /// table for this type. NewRow creates a row shaped like the table without adding it to the
        /// table. Every reflected property with a matching column gets a non-null default.
        /// </summary>
        public virtual void createDataRow(bool bRicreate)
        {
            if (!object.Equals(row, null) && !bRicreate) return;
            DataTable dt = component.getDataTable(csiType());
            if (dt == null) return;
            row = dt.NewRow();
            PropertyInfo[] properties = getProperties();
            for (int i = 1; i <= properties.Length; i++)
            {
                // se una proprietà non esiste nella tabella viene ignorata (senza lanciare un'eccezione)
                int index = dt.Columns.IndexOf(properties[i - 1].Name);
                // Properties without a same-named column are skipped, so extra computed properties
                // on the class do not fail row creation. The local variable named index here is
                // the column ordinal and shadows the field.
                if (index == -1) continue;

                // Only cells still DBNull after NewRow, meaning columns with no default value, are
                // filled: doubles and ints with 0, DateTime with today, and anything else with an
                // empty string.
                if (row[index].GetType().FullName == "System.DBNull")
                {
                    if (properties[i - 1].PropertyType == typeof(double))
                        row[index] = 0;
                    else if (properties[i - 1].PropertyType == typeof(int))
                        row[index] = 0;
                    else if (properties[i - 1].PropertyType == typeof(DateTime))
                        row[index] = DateTime.Today;
                    else
                    {
                        // An empty string is tried first; a column that rejects it, such as a
                        // numeric column backing a non-numeric property, falls back to 0.
                        try
                        {
                            row[index] = "";
                        }
                        catch (Exception)
                        {
                            row[index] = 0;
                        }
                    }
                }
            }
        }

        public virtual List<csiObjectRelationShip> getRelationShips() { return (null); }

        /// <summary>
        /// Expects a string value (the cast throws otherwise). It must be non-empty, at most 50
        /// characters, and contain only ASCII letters, digits, '+', '.', '_' or '-'. Example:
        /// "P-01.a" passes while "P 01" fails on the space. Uniqueness is not checked here.
        /// </summary>
        public bool checkPrimaryKey(string propertyName, object value)
        {
            string s = (string)value;
            if ((s.Equals("")))
                return false;
            if ((s.Length > 50))
                return false;
            // The negated class finds any disallowed character, so a single match is enough to
            // reject.
            Regex re = new Regex(@"[^a-zA-Z0-9+._-]");
            if ((re.IsMatch(s)))
                // solo caratteri alfanumerici
                return false;
            return true;
        }

        public void showPrimaryKey(string propertyName)
        {
            var cmd = new csiActionCommand(component, this);
            cmd.ShowMessage("Valore non valido: deve essere alfanumerico di max 20 caratteri e non già utilizzato");
        }

        /// <summary>
        /// Both overloads forward to the component's syncronizeTable for this type; the getCheck
        /// helpers bracket default writes with a false then true call.
        /// </summary>
        public void syncronize(bool bSyncronize)
        {
            component.syncronizeTable(csiType(), bSyncronize, false);
        }

        public void syncronize(bool bSyncronize, bool bForce)
        {
            component.syncronizeTable(csiType(), bSyncronize, bForce);
        }

        /// <summary>
        /// Returns every public property of the runtime type, including inherited ones such as ID,
        /// Pos and parent; createDataRow uses this virtual list.
        /// </summary>
        public virtual PropertyInfo[] getProperties()
        {
            return GetType().GetProperties();
        }

        public virtual void setProperties() { }

        /// <summary>
        /// This and the index-based helpers below call GetType().GetProperties() directly rather
        /// than the virtual getProperties, so overriding getProperties changes createDataRow but
        /// not the numbering used here.
        /// </summary>
        public virtual int getNProperties()
        {
            Type type = GetType();
            return type.GetProperties().Length;
        }

        /// <summary>
        /// Returns a 0-based position or -1, while getPropertyName, getPropertyType and
        /// getPropertyValue by index take a 1-based number; getPropertyValue(string) adds 1 to
        /// bridge the two.
        /// </summary>
        public virtual int getPropertyIndex(string Name)
        {
            Type type = GetType();
            PropertyInfo[] properties = type.GetProperties();
            for (int i = 1; i <= properties.Length; i++)
            {
                if (properties[i - 1].Name == Name)
                    return i - 1;
            }
            return -1;
        }

        public bool existProperty(string Name)
        {
            return getPropertyIndex(Name) > -1;
        }

        public virtual Type getPropertyType(string Name)
        {
            Type type = GetType();
            PropertyInfo propInfo = type.GetProperty(Name);
            if (!object.Equals(propInfo, null))
                return propInfo.PropertyType;
            else
                return null;
        }

        /// <summary>
        /// i is 1-based, so 1 is the first property and 0 throws.
        /// </summary>
        public virtual string getPropertyName(int i)
        {
            PropertyInfo[] properties = GetType().GetProperties();
            return properties[i - 1].Name;
        }

        public virtual Type getPropertyType(int i)
        {
            PropertyInfo[] properties = GetType().GetProperties();
            return properties[i - 1].PropertyType;
        }

        public virtual string getPropertyValue(int i)
        {
            PropertyInfo[] properties = GetType().GetProperties();
            return Convert.ToString(properties[i - 1].GetValue(this, null));
        }

        /// <summary>
        /// A declared property is read through its getter, which usually reads the row. An unknown
        /// name is taken from the component's extended properties with "" as the default.
        /// </summary>
        public virtual string getPropertyValue(string Name)
        {
            int i = getPropertyIndex(Name);
            if (i != -1)
                return getPropertyValue(i + 1);
            else
                return component.getExtendedProperty(this, Name, "");
        }

        /// <summary>
        /// Uses the 0-based index directly and returns null for unknown names, without the
        /// extended-property fallback used by getPropertyValue.
        /// </summary>
        public virtual object getPropertyObject(string Name)
        {
            int i = getPropertyIndex(Name);
            if (i != -1)
            {
                PropertyInfo[] properties = GetType().GetProperties();
                return (properties[i].GetValue(this, null));
            }
            else
                return null;
        }

        /// <summary>
        /// These lookups match attribute classes by simple type name and return the first match, so
        /// an attribute subclass with a different name is not recognised. A missing property or
        /// attribute gives null here.
        /// </summary>
        public virtual string getRangeAttribute(string propertyName)
        {
            PropertyInfo prop = GetType().GetProperty(propertyName);
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("RangeAttribute"))
                        return ((RangeAttribute)attr).range;

                return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Null means the property has no flags, which makes the setters fall back to comparing old
        /// and new values to decide whether the table is modified.
        /// </summary>
        public virtual csiFlagsAttribute getFlagsAttribute(string propertyName)
        {
            PropertyInfo prop = GetType().GetProperty(propertyName);
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("csiFlagsAttribute"))
                        return (csiFlagsAttribute)attr;

                return null;
            }
            else
                return null;
        }

        public virtual string getRangeAttribute(int propertyIndex)
        {
            PropertyInfo prop = GetType().GetProperties()[propertyIndex - 1];
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("RangeAttribute"))
                        return ((RangeAttribute)attr).range;
                return null;
            }
            else
                return null;
        }

        /// <summary>
        /// No FilterColorAttribute, or an unknown property, gives false.
        /// </summary>
        public virtual bool getFilterColorAttribute(int propertyIndex)
        {
            PropertyInfo prop = GetType().GetProperties()[propertyIndex - 1];
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("FilterColorAttribute"))
                        return ((FilterColorAttribute)attr).bActive;
                return false;
            }
            else
                return false;
        }
        /// <summary>
        /// Only properties whose JsonAttribute is active are written by toJson; no attribute means
        /// excluded.
        /// </summary>
        public virtual bool getJsonAttribute(int propertyIndex)
        {
            PropertyInfo prop = GetType().GetProperties()[propertyIndex - 1];
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("JsonAttribute"))
                        return ((JsonAttribute)attr).bActive;
                return false;
            }
            else
                return false;
        }

        public virtual string getDescriptionAttribute(string propertyName)
        {
            PropertyInfo prop = GetType().GetProperty(propertyName);
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("DescriptionAttribute"))
                        return ((DescriptionAttribute)attr).Description;
                return null;
            }
            else
                return null;
        }

        public virtual string getConverterAttribute(string propertyName)
        {
            PropertyInfo prop = GetType().GetProperty(propertyName);
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("TypeConverterAttribute"))
                        return ((TypeConverterAttribute)attr).ConverterTypeName;
                return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Unlike the name-based overload, this translates the description through the component
        /// with the key objectName.propertyName when the component's language differs from
        /// language().
        /// </summary>
        public virtual string getDescriptionAttribute(int propertyIndex)
        {
            bool bLanguage = (!component.language.Equals("") && language() != component.language);
            PropertyInfo prop = GetType().GetProperties()[propertyIndex - 1];
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("DescriptionAttribute"))
                    {
                        string val = ((DescriptionAttribute)attr).Description;
                        if (bLanguage)
                            val = component.translateDescription(objectName() + "." + prop.Name, val);
                        return val;
                    }
                return null;
            }
            else
                return null;
        }

        public virtual string getDisplayNameAttribute(string propertyName)
        {
            PropertyInfo prop = GetType().GetProperty(propertyName);
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("DisplayNameAttribute"))
                        return ((DisplayNameAttribute)attr).DisplayName;
                return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Same translation rule as the description getter, but for display names; the name-based
        /// overload returns the raw text.
        /// </summary>
        public virtual string getDisplayNameAttribute(int propertyIndex)
        {
            bool bLanguage = (!component.language.Equals("") && language() != component.language);
            PropertyInfo prop = GetType().GetProperties()[propertyIndex - 1];
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("DisplayNameAttribute"))
                    {
                        string val = ((DisplayNameAttribute)attr).DisplayName;
                        if (bLanguage)
                            val = component.translateDisplayName(objectName() + "." + prop.Name, val);
                        return val;
                    }
                return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Read-only means the property has no setter; the attribute-based checks play no part
        /// here.
        /// </summary>
        public virtual bool isReadOnlyProperty(int propertyIndex)
        {
            PropertyInfo prop = GetType().GetProperties()[propertyIndex - 1];
            if (!object.Equals(prop, null))
                return !prop.CanWrite;
            else
                return false;
        }

        /// <summary>
        /// Properties without a BrowsableAttribute count as browsable.
        /// </summary>
        public virtual bool getBrowsableAttribute(int propertyIndex)
        {
            PropertyInfo prop = GetType().GetProperties()[propertyIndex - 1];
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("BrowsableAttribute"))
                        return ((BrowsableAttribute)attr).Browsable;
                return true;
            }
            else
                return true;
        }

        public virtual string getCsiVarAttribute(int propertyIndex)
        {
            PropertyInfo prop = GetType().GetProperties()[propertyIndex - 1];
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("csiVarAttribute"))
                        return ((csiVarAttribute)attr).csivar;
                return null;
            }
            else
                return null;
        }

        public virtual int getRefTypeAttribute(int propertyIndex)
        {
            PropertyInfo prop = GetType().GetProperties()[propertyIndex - 1];
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("RefKeyAttribute"))
                        return ((RefKeyAttribute)attr).refType;
                return 0;
            }
            else
                return 0;
        }

        public virtual string getRefValueAttribute(int propertyIndex)
        {
            PropertyInfo prop = GetType().GetProperties()[propertyIndex - 1];
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("RefKeyAttribute"))
                        return ((RefKeyAttribute)attr).refValue;
                return "";
            }
            else
                return "";
        }

        public virtual int getRefTypeAttribute(string propertyName)
        {
            PropertyInfo prop = GetType().GetProperty(propertyName);
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("RefKeyAttribute"))
                        return ((RefKeyAttribute)attr).refType;
                return 0;
            }
            else
                return 0;
        }

        /// <summary>
        /// Without a RefreshAttribute the result is a mode with all three switches false, never
        /// null.
        /// </summary>
        public virtual csiRefreshMode getRefreshAttribute(string propertyName)
        {
            PropertyInfo prop = GetType().GetProperty(propertyName);
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("RefreshAttribute"))
                        return ((RefreshAttribute)attr).mode;
                return new csiRefreshMode(false, false, false);
            }
            else
                return new csiRefreshMode(false, false, false);
        }

        public virtual string getRefValueAttribute(string propertyName)
        {
            PropertyInfo prop = GetType().GetProperty(propertyName);
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("RefKeyAttribute"))
                        return ((RefKeyAttribute)attr).refValue;
                return "";
            }
            else
                return "";
        }

        // posizione da visualizzare nel browser delle proprietà (0 = nascosta)
        public virtual int getPropPositionAttribute(int propertyIndex)
        {
            // -1 means no PositionAttribute at all, which differs from the hidden value 0.
            PropertyInfo prop = GetType().GetProperties()[propertyIndex - 1];
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("PositionAttribute"))
                        return ((PositionAttribute)attr).prop_pos;
                return -1;
            }
            else
                return -1;
        }

        // posizione da visualizzare nel viste in lista (0 = nascosta)
        public virtual int getListPositionAttribute(int propertyIndex)
        {
            PropertyInfo prop = GetType().GetProperties()[propertyIndex - 1];
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("PositionAttribute"))
                        return ((PositionAttribute)attr).list_pos;
                return -1;
            }
            else
                return -1;
        }

        // posizione da visualizzare nel viste in lista nella modalià modifica (0 = nascosta)
        public virtual int getListModifyPositionAttribute(int propertyIndex)
        {
            PropertyInfo prop = GetType().GetProperties()[propertyIndex - 1];
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("PositionAttribute"))
                        return ((PositionAttribute)attr).modlist_pos;
                return -1;
            }
            else
                return -1;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="mode">
        /// Indice
        /// <para>0 - restituisce l'unità di misura in base al sistema impostato</para>
        /// <para>1 - restituisce l'unità di misura imperiale</para>
        /// </param>
        /// <returns></returns>
        public virtual uSdM getSdM(string propertyName, int mode)
        {
            // Mode 0 returns the si unit and any other mode the sa unit; no attribute gives
            // uSdM.undefined.
            PropertyInfo prop = GetType().GetProperty(propertyName);
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("SdMAttribute"))
                    {
                        if (mode == 0) return ((SdMAttribute)attr).si;
                        else return ((SdMAttribute)attr).sa;
                    }
                return uSdM.undefined;
            }
            else
                return uSdM.undefined;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <param name="mode">
        /// Indice
        /// <para>0 - restituisce l'unità di misura in base al sistema impostato</para>
        /// <para>1 - restituisce l'unità di misura imperiale</para>
        /// </param>
        /// <returns></returns>
        public virtual uSdM getSdM(int propertyIndex, int mode)
        {
            PropertyInfo prop = GetType().GetProperties()[propertyIndex - 1];
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("SdMAttribute"))
                    {
                        if (mode == 0) return ((SdMAttribute)attr).si;
                        else return ((SdMAttribute)attr).sa;
                    }
                return uSdM.undefined;
            }
            else
                return uSdM.undefined;
        }

        /// <summary>
        /// Two decimals when the property has no DecimalAttribute or does not exist.
        /// </summary>
        public virtual int getDec(string propertyName)
        {
            PropertyInfo prop = GetType().GetProperty(propertyName);
            if (!object.Equals(prop, null))
            {
                Object[] attributes = prop.GetCustomAttributes(false);
                foreach (Attribute attr in attributes)
                    if (attr.GetType().Name.Equals("DecimalAttribute"))
                        return ((DecimalAttribute)attr).dec;
                return 2;
            }
            else
                return 2;
        }

        /// <summary>
        /// Stored in the row like other values; getDefaultClass treats "" and "0" as not set.
        /// </summary>
        [Browsable(false)]
        public string defaultTipologia
        {
            get { return (getVarS("defaultTipologia")); }
            set { setVar("defaultTipologia", value); }
        }

        /// <summary>
        /// ID
        /// </summary>
        [Description("ID")]
        [Category("A) Generale")]
        [Browsable(false)]
        public int ID
        {
            get
            {
                // Returns 0 whenever the local row is null, even for an object with index above 0
                // whose values are in the component's table; otherwise the ID column is parsed
                // with getVarI.
                if (object.Equals(row, null)) return 0;
                object o = getVar("ID");
                if (!object.Equals(o, null))
                {
                    Type type = o.GetType();
                    if (!object.Equals(type, null))
                        if (type.Name == "DBNull")
                        {
                            setVar("ID", index);
                        }
                }
                return (getVarI("ID"));
            }
            set { setVar("ID", value); }
        }

        /// <summary>
        /// posizione per ordinamento (scena grafica)
        /// </summary>
        [Browsable(false)]
        public int Pos
        {
            get { return (getVarI("Pos")); }
            set { setVar("Pos", value); }
        }

        /// <summary>
        /// indicatore di aggiornamento (redraw): è utilizzato per oggetti sottordinati (getRif()), non propagato ai subordinati.
        /// </summary>
        [Browsable(false)]
        public bool UpdateDraw
        {
            get { return (getVarB("UpdateDraw")); }
            set { setVar("UpdateDraw", value); }
        }

        /// <summary>
        /// Getter-only; written only through setVar, as copyFrom does. Text containing a '.' is
        /// treated by getParent and getRif as a "type.ID" link like the one getLink produces.
        /// </summary>
        [Browsable(false)]
        public string parent
        {
            get { return (getVarS("parent")); }
        }

        [Browsable(false)]
        public bool selected
        {
            get { return (getVarB("selected")); }
        }

        [Browsable(false)]
        public string Link
        {
            get { return (getVarS("Link")); }
            set { setVar("Link", value); }
        }

        [Browsable(false)]
        public string iCalc
        {
            get { return (getVarS("iCalc")); }
            set { setVar("iCalc", value); }
        }

        public virtual point3D[] loadCoords()
        {
            return null;
        }

        public virtual point3D[] loadCoords(bool bLogic)
        {
            return null;
        }

        public virtual point3D[] loadCoords(string varname)
        {
            return null;
        }

        /// <summary>
        /// Divides x and y, not z, of the returned points in place by scale; a scale of 1 returns
        /// them untouched. Example: scale 1000 turns (2500, 500, 3) into (2.5, 0.5, 3). The base
        /// loadCoords(varname) returns null, which passes through.
        /// </summary>
        public virtual point3D[] loadCoords(string varname, double scale)
        {
            if (scale == 1) return (loadCoords(varname));
            point3D[] pts = loadCoords(varname);
            if (object.Equals(pts, null)) return null;
            foreach (point3D pt in pts)
            {
                pt.x /= scale;
                pt.y /= scale;
            }
            return pts;
        }

        public virtual void saveCoords(string varname, point3D[] coords) { }

        public virtual void saveCoords(point3D[] coords) { }

        public virtual void saveCoords(point3D[] coords, bool bLogic) { }

        /// <summary>
        /// Controlla se il valore indicato (value) rientra nel range della proprietà (propertyName)
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool checkRange(string propertyName, object value)
        {
            //gestione da XMLIMPORT può essere chiamata con comp.ID == 0
            if (index == 0) return true;

            // No range attribute or an empty range accepts any value. In this overload the object
            // must be a boxed double, because the unboxing cast throws for a boxed int.
            string range = getRangeAttribute(propertyName);
            if (!object.Equals(range, null))
                if (!range.Equals(""))
                {
                    return csiRange.inRange(range, (double)value);
                }
            return true;
        }

        /// <summary>
        /// Controlla se il valore indicato (value) rientra nel range della proprietà (propertyName)
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool checkRange(string propertyName, double value)
        {
            //gestione da XMLIMPORT può essere chiamata con comp.ID == 0
            if (index == 0) return true;

            string range = getRangeAttribute(propertyName);
            if (!object.Equals(range, null))
                if (!range.Equals(""))
                {
                    return csiRange.inRange(range, value);
                }
            return true;
        }

        /// <summary>
        /// Controlla se il valore indicato (value) rientra nel range della proprietà (propertyName)
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool checkRange(string propertyName, int value)
        {
            //gestione da XMLIMPORT può essere chiamata con comp.ID == 0
            if (index == 0) return true;

            string range = getRangeAttribute(propertyName);
            if (!object.Equals(range, null))
                if (!range.Equals(""))
                {
                    return csiRange.inRange(range, (int)value);
                }
            return true;
        }

        /// <summary>
        /// The message carries the raw range text and the key objectName.propertyName.
        /// </summary>
        public void showRange(string propertyName)
        {
            csiActionCommand cmd = new csiActionCommand(this.component, this);
            cmd.ShowMessage("Range non valido: " + getRangeAttribute(propertyName), this.objectName() + "." + propertyName);
        }

        /// <summary>
        /// An empty value, or "0" when a default is given, is replaced by defaultvalue, written
        /// inside syncronize(false) and syncronize(true) calls, and returned. Example: stored "0"
        /// with default "A" writes and returns "A".
        /// </summary>
        public string getCheckString(string varname, string defaultvalue)
        {
            string s = getVarS(varname);
            if (s.Equals("") || (s.Equals("0") && (!object.Equals(defaultvalue, null))))
            {
                s = defaultvalue;
                syncronize(false);
                setVar(varname, s);
                syncronize(true);
            }
            return (s);
        }

        /// <summary>
        /// The default is written through the double overload, so unit conversion applies, and the
        /// value read back with getVarD is returned, which can differ from defaultvalue when units
        /// differ.
        /// </summary>
        public double getCheckDouble(string varname, double defaultvalue)
        {
            string s = getVarS(varname);
            if (s.Equals("") || s.Equals("0"))
            {
                syncronize(false);
                setVar(varname, defaultvalue);
                syncronize(true);
            }
            return getVarD(varname);
        }

        /// <summary>
        /// The default goes through setVar(string, int), so it is stored as text and parsed back
        /// with getVarI.
        /// </summary>
        public int getCheckInt(string varname, int defaultvalue)
        {
            string s = getVarS(varname);
            if (s.Equals("") || s.Equals("0"))
            {
                syncronize(false);
                setVar(varname, defaultvalue);
                syncronize(true);
            }
            return getVarI(varname);
        }

        public virtual csiCheck canRemove()
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Point text files are always offered. Shapefile and Excel are added only when both the
        /// named flag check and the component capability pass; LandXML depends only on capability.
        /// Example: all true gives "Punti
        /// (Nome;X;Y;Z)|*.csv;*.dat;*.txt|Shapefile|*.shp|Excel|*.xls*|LandXML|*.landxml".
        /// </summary>
        public virtual string getFilterImportData(int mode)
        {
            string s = "Punti (Nome;X;Y;Z)|*.csv;*.dat;*.txt";
            if (csiActionCommand.CheckFlag(component, this, "Importazione da GIS", false))
                if (component.CanImportShapefile(csiType()))
                    s += "|Shapefile|*.shp";
            if (csiActionCommand.CheckFlag(component, this, "Importazione in EXCEL", false))
                if (component.CanImportExcel(csiType()))
                    s += "|Excel|*.xls*";
            if (component.CanImportLandXML(csiType()))
                s += "|LandXML|*.landxml";


            return (s);
        }

        public virtual string getDefaultImportDataFolder(int mode)
        {
            return ("");
        }

        /// <summary>
        /// Export offers no LandXML entry, matching saveExternalData, which has no LandXML
        /// converter.
        /// </summary>
        public virtual string getFilterExportData(int mode)
        {
            string s = "Punti (Nome;X;Y;Z)|*.csv;*.dat;*.txt";
            if (csiActionCommand.CheckFlag(component, this, "Esportazione verso GIS", false))
                if (component.CanExportShapefile(csiType()))
                    s += "|Shapefile|*.shp";
            if (csiActionCommand.CheckFlag(component, this, "Esportazione in EXCEL", false))
                if (component.CanExportExcel(csiType()))
                    s += "|Excel|*.xls*";

            return (s);
        }

        public virtual bool canLoadExternalData(int mode)
        {
            return false;
        }

        public virtual bool canSaveExternalData(int mode)
        {
            return false;
        }

        /// <summary>
        /// Chooses a converter by substring of the extension, checked in the order shp, xls,
        /// landxml, with everything else treated as text; ".xlsx" matches "xls". The import runs
        /// for this object's type.
        /// </summary>
        public virtual bool loadExternalData(string filename)
        {
            csiConvert c = null;
            if (Path.GetExtension(filename).Contains("shp"))
                c = new csiConvertShp(component);
            else if (Path.GetExtension(filename).Contains("xls"))
                c = new csiConvertXls(component);
            else if (Path.GetExtension(filename).Contains("landxml"))
                c = new csiConvertLandXML(component);
            else
                c = new csiConvertTxt(component);

            if (c != null)
                return (c.Import(csiType(), filename));

            return false;
        }

        /// <summary>
        /// Same extension dispatch as import but without LandXML, so such a file would go to the
        /// text converter.
        /// </summary>
        public virtual bool saveExternalData(string filename, string filter)
        {
            csiConvert c = null;
            if (Path.GetExtension(filename).Contains("shp"))
                c = new csiConvertShp(component);
            else if (Path.GetExtension(filename).Contains("xls"))
                c = new csiConvertXls(component);
            else
                c = new csiConvertTxt(component);

            if (c != null)
                return (c.Export(csiType(), filename));

            return false;
        }

        /// <summary>
        /// Writes ObjectName first, then each property with an active JsonAttribute, each preceded
        /// by a comma line. Doubles use invariant formatting without quotes, Int types are
        /// unquoted, point3D[] values are parsed from the row text into an array, and other types
        /// are quoted and escaped. childrenToJson can append more before the closing brace.
        /// </summary>
        public virtual string toJson()
        {
            StringBuilder str = new StringBuilder();
            str.AppendLine("{");
            str.Append("\"ObjectName\":\"" + objectName() + "\"");

            int nProps = getNProperties(); int nc = 0;
            for (int i = 1; i <= nProps; i++)
            {
                if (getJsonAttribute(i))
                {
                    // nome campo
                    string name = getPropertyName(i); string val = jsonEscape(getPropertyValue(i)); Type type = getPropertyType(i);
                    str.AppendLine(",");
                    // lettura del valore di tipo differenti
                    if (type.Name.Equals("Double"))
                    {
                        // The double is read as an object and formatted with the invariant
                        // culture, so a decimal comma from the current culture never reaches the
                        // JSON.
                        str.Append("\"" + name + "\":" + Convert.ToString(getPropertyObject(name), CultureInfo.InvariantCulture));
                    }
                    else if (type.Name.StartsWith("Int"))
                    {
                        str.Append("\"" + name + "\":" + val);
                    }
                    else if (type.Name.Equals("String"))
                    {
                        str.Append("\"" + name + "\":\"" + val + "\"");
                    }
                    else if (type.Name.Equals("point3D[]"))
                    {
                        str.Append("\"" + name + "\": ");
                        // The array is rebuilt from the raw row text via getVarS, not from the
                        // property getter, and written with the "0.##" format.
                        str.Append(point3D.ToJsonArray(point3D.makeArray(getVarS(name)), "0.##"));
                    }
                    else
                        str.Append("\"" + name + "\":\"" + val + "\"");
                    nc++;
                }
            }
            str = childrenToJson(str);
            str.AppendLine("\r\n}");
            return str.ToString();
        }

        /// <summary>
        /// Backslashes are doubled first so that the backslashes added for quotes and control
        /// characters are not doubled again. Example: a"b\c becomes a\"b\\c. Null gives an empty
        /// string.
        /// </summary>
        private static string jsonEscape(string s)
        {
            if (s == null) return "";
            return s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t");
        }

        /// <summary>
        /// Creates the local row if needed and writes one child element per column, named by the
        /// column caption, with the value as text in the current culture. It reads the local row
        /// even when index is above 0. Assignment or append failures are silently skipped.
        /// </summary>
        public virtual void createXMLNode(XmlDocument doc, XmlNode node)
        {
            createDataRow();
            for (int i = 1; i <= row.ItemArray.Length; i++)
            {
                XmlNode anode = doc.CreateElement(row.Table.Columns[i - 1].Caption);
                try
                {
                    anode.InnerText = Convert.ToString(row.ItemArray[i - 1]);
                    node.AppendChild(anode);
                }
                catch { }
            }
        }

        /// <summary>
        /// Creates the local row, applies setDefault, then copies child elements whose names match
        /// declared properties. Doubles are parsed in the current culture and stored with setVarD,
        /// dates with DateTime.Parse, and everything else as text. A node that fails to parse is
        /// skipped, leaving its default.
        /// </summary>
        public virtual void readXMLNode(XmlDocument doc, XmlNode node)
        {
            createDataRow();
            setDefault();
            var nodes = node.ChildNodes;
            foreach (XmlNode an in nodes)
            {
                try
                {

                    Type type = getPropertyType(an.Name);
                    if (type == null) continue;

                    // setVarD and setVarS write with bNotModifyTable true, while the DateTime
                    // branch uses the overload that can mark the table modified.
                    if (type.Name.Equals("Double"))
                    {
                        double value = Convert.ToDouble(an.InnerText);
                        setVarD(an.Name, value);
                    }
                    else if (type.Name.Equals("DateTime"))
                        setVar(an.Name, DateTime.Parse(an.InnerText));
                    else
                        setVarS(an.Name, an.InnerText);
                }
                catch (Exception)
                {
                }
            }
        }

        public virtual void exportHTMLDataEdit(StreamWriter sw, string format)
        {

        }

        public virtual void exportHTMLDataList(StreamWriter sw, string format)
        {

        }

        public virtual void exportModel(XmlWriter writer, string format)
        {

        }

        /// <summary>
        /// Values go through the string overload, and any failure is swallowed, so an unknown key
        /// leaves the object unchanged without error.
        /// </summary>
        public virtual void setImportProperty(string key, string value)
        {
            try
            {
                setVar(key, value);
            }
            catch { }
        }

        // metodo per modificare la stringa di uscita del json
        public virtual StringBuilder childrenToJson(StringBuilder strJson)
        {
            // Extension point for appending child objects to the JSON; the base returns the
            // builder untouched, so output ends after the properties.
            return (strJson);
        }

        /// <summary>
        /// Parses with component.csiCulture in place of the thread culture, then restores it.
        /// Example: under a culture with a decimal comma, "1,5" gives 1.5.
        /// </summary>
        public double ToDouble(string valueS)
        {
            CultureInfo prevCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = component.csiCulture;
            double d = Convert.ToDouble(valueS);
            Thread.CurrentThread.CurrentCulture = prevCulture;
            return (d);
        }

        public virtual string[] getChartList() { return null; }

        public virtual csiChartData getChartData(csiChartMode mode) { return null; }

        /// <summary>
        /// aggiunta copia elementi
        /// </summary>
        /// <param name="csiObj"></param>
        public virtual void copyChildrenFrom(csiObject csiObj) 
        {
            // The base only ignores a null source and copies nothing.
            if (object.Equals(csiObj, null)) return;
        }

        /// <summary>
        /// // crea un clone dell'elemento
        /// </summary>
        /// <returns></returns>
        public csiObject clone()
        {
            // Gets an object of the same type from the component, recreates its local row with
            // bRicreate true, applies defaults and copies this object's values. setDefault and
            // copyFrom write to the new row only while the clone's index is 0, and the final
            // assignment forces 0 so later reads and writes stay off any table row.
            csiObject obj = component.getObject(csiType(), 0);
            obj.createDataRow(true);
            obj.setDefault();
            obj.copyFrom(this);
            obj.index = 0;
            return (obj);
        }

        /// <summary>
        /// / lanciato prima di paste o dopo un copy se il target è contenitore
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="ot_type"></param>
        /// <returns></returns>
        public virtual int copyElements(csiObject dest, int ot_type) { return 0; }

        public virtual bool copyContainer(csiObject dest) { return false; }

        /// <summary>
        /// Copies only between objects of the same type; any other destination is left unchanged.
        /// </summary>
        public virtual void copyFormat(csiObject dest, string options)
        {
            if (dest.csiType() != csiType()) return;
            dest.copyFrom(this);
        }

        // task ricalcola proprietà sottordinate e restituisce il valore della property value
        public virtual double calc(object sender, string varname, double value)
        {
            // The base performs no recalculation and echoes the given value back.
            return value;
        }

        // connette proprietà chiave con altre
        /// <summary>
        /// // metodo lanciato da csiComponent
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual bool recalc(string name) { return false; }

        public virtual void forcesUpdate() { }

        /// <summary>
        /// task restituisce la proprietà string value dopo un refresh delle altre
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual string find(object sender, string varname, string value)
        {
            return (value);
        }

        public virtual csiTipologia findTipologia(string searchText)
        {
            return (null);
        }

        /// <summary>
        /// The base always returns -1, so it gives no meaningful ordering unless overridden.
        /// </summary>
        public virtual int CompareTo(object obj) {
            return (-1);
        }

        /// <summary>
        /// //serve per confrontare elementi senza usare l'operatore == (valore del primary key)
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool isEqual(csiObject obj)
        {
            // Compares type and ID only, so a clone with the same ID counts as equal; a null
            // argument throws.
            return ((csiType() == obj.csiType()) && (ID == obj.ID));
        }

        public virtual object getWizardData() { return null; }

        public virtual void setWizardData(object data) { }

        // csiObject Lookup
        public virtual csiObject getNext()
        {
            // Works on 1-based positions up to getDataCount. A detached object with index 0
            // therefore gets the first object as its next one when the table is not empty.
            if (index < component.getDataCount(csiType()))
                return (component.getObject(csiType(), index + 1));
            else
                return (null);
        }

        /// <summary>
        /// Position 1 has no previous object, and neither does a detached object with index 0.
        /// </summary>
        public virtual csiObject getPrevious()
        {
            if (index > 1)
                return (component.getObject(csiType(), index - 1));
            else
                return (null);
        }

        public virtual csiObject getFirst()
        {
            if (component.getDataCount(csiType()) > 0)
                return (component.getObject(csiType(), 1));
            else
                return (null);
        }

        /// <summary>
        /// The last object is the one at position getDataCount; an empty table gives null.
        /// </summary>
        public virtual csiObject getLast()
        {
            int n = component.getDataCount(csiType());
            if (n > 0)
                return (component.getObject(csiType(), n));
            else
                return (null);
        }

        /// <summary>
        /// // vista lista (filtro standard) (la coppia parentObj-className potrebbe non corrispondere - fix)
        /// </summary>
        /// <param name="parentObj"></param>
        /// <param name="className"></param>
        /// <param name="bArchivio"></param>
        /// <returns></returns>
        public virtual object[] getObjects(object parentObj, string className, bool bArchivio)
        {
            // Queries the component of parentObj, not this object's, which must therefore be a
            // csiObject. A non-empty className becomes a prefix filter with quotes doubled, for
            // example Tub'o gives "Categoria Like 'Tub''o%'". Archive mode reads from cmpTipologie
            // and returns null when that is missing.
            object[] tipns = null;
            csiComponent comp = ((csiObject)parentObj).component;

            if (!bArchivio)
            {
                // tipologia nel progetto visualizzare tutti i a meno che il livello categoria non sia selezionato
                if (!object.Equals(className, null) && (!className.Equals("")))
                {
                    tipns = comp.getObjectsFS(csiType(), "Categoria Like '" + className.Replace("'", "''") + "%'", "");
                    return (tipns);
                }
                else
                {
                    tipns = comp.getObjects(csiType());
                    return (tipns);
                }
            }
            else
            {
                if (!object.Equals(comp.cmpTipologie, null))
                {
                    if (!object.Equals(className, null) && !className.Equals(""))
                    {

                        tipns = comp.cmpTipologie.getObjectsFS(csiType(), "Categoria Like '" + className.Replace("'", "''") + "%'", "");
                        return (tipns);
                    }
                    else
                    {
                        tipns = comp.cmpTipologie.getObjects(csiType());
                        return (tipns);
                    }
                }
                else
                    return (null);
            }
        }

        /// <summary>
        /// // utilizzata a livello di categoria (bm)
        /// </summary>
        /// <param name="parentObj"></param>
        /// <param name="bArchivio"></param>
        /// <returns></returns>
        public virtual object[] getClassObjects(object parentObj, bool bArchivio)
        {
            return null;
        }

        /// <summary>
        /// This object's own defaultTipologia wins unless it is "" or "0"; otherwise the type
        /// object's default category is used.
        /// </summary>
        public virtual object getDefaultClass(string tipo)
        {
            if (!defaultTipologia.Equals("") && !defaultTipologia.Equals("0"))
                return defaultTipologia;
            else
                return component.getTypeObject(csiType()).defaultCategoriaTipologia;
        }

        /// <summary>
        /// Answers only for "Tipologia". A failed cast to csiProduct, or any exception from
        /// getTipologia, falls back to the component's default for this type. The category is
        /// returned, or null when no tipologia is found.
        /// </summary>
        public virtual object getCurrentClass(string tipo)
        {
            if (!tipo.Equals("Tipologia")) return null;
            csiTipologia csiTip = null;
            try
            {
                csiTip = ((csiProduct)this).getTipologia();
            }
            catch
            {
                csiTip = component.getDefaultTipologia(csiType());
            }

            if (!object.Equals(csiTip, null))
                return (csiTip.Categoria);
            return (csiTip);
        }

        public bool isArchivio()
        {
            return component.isArchivio("tipologie");
        }

        public virtual string instanceName()
        {
            return ID.ToString();
        }

        public int getID()
        {
            return ID;
        }

        public int getObjID() { return (getVarI("ID")); }

        public virtual void initStatic() { } // inizializza variabili statiche

        public virtual bool isDisabilitato() { return false; }

        public csiSwapData getSwap()
        {
            return (swap);
        }

        /// <summary>
        /// A parent text containing '.' is resolved as a link first. Otherwise csiParent 0 means
        /// top level, and csiParentRelation selects the parent: a "$" prefix uses the following
        /// text as a key matched against the second entry, while a plain entry matches this
        /// object's value of that column against the second entry. Without a relation the result is
        /// null.
        /// </summary>
        public virtual csiObject getParent()
        {
            csiObject obj = null;
            if (!object.Equals(parent, null) && parent.Contains('.'))
                return csiObjectLink.getCsiObject(this.component, this.parent);
            if (csiParent() == 0) return null;
            if (!object.Equals(csiParentRelation(), null))
            {
                if (csiParentRelation()[0].StartsWith("$"))
                {
                    string key = csiParentRelation()[0].Substring(1);
                    obj = component.getObject(csiParent(), key, csiParentRelation()[1]);
                    return obj;
                }
                else
                {
                    obj = component.getObject(csiParent(), csiParentRelation()[1], getVarS(csiParentRelation()[0]));
                    return obj;
                }
            }

            return null;  // oggetti di primo livello
        }

        public virtual double[] getBounds(csiDrawMode mode)
        {
            return (null);
        }

        /// <summary>
        /// Produces "type.ID", for example "12.5", which is the form getParent and getRif recognise
        /// by its '.'; the char overload swaps in another separator.
        /// </summary>
        public string getLink() { return csiType() + "." + ID; }

        public string getLink(char ch) { return csiType() + ch.ToString() + ID; }

        public virtual string getLinkName() { return getAssociationName(); }

        public virtual void initResult() { }

        public virtual bool isAlternativeNew() { return false; }

        /// <summary>
        /// // utilizzato wizard - titolo del messaggi
        /// </summary>
        /// <param name="propname"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public virtual string getPropertyDescription(string propname, string description) { return description; }

        public virtual string[] getList(string keylist)
        {
            return null;
        }

        /// <summary>
        /// Refreshes only views whose getTypeView() is 2 and whose object type equals this one; CAD
        /// views are untouched.
        /// </summary>
        public virtual void refresh()
        {
            foreach (IEdsView view in this.component.views)
            {
                if ((view.getTypeView() == 2) && (view.getObjType() == this.csiType()))
                    view.RefreshView();
            }
        }

        /// <summary>
        /// Registers this object's position as current for its type; a detached object registers 0.
        /// </summary>
        public void setCurrent()
        {
            component.setCurrentObject(csiType(), index);
        }

        public int getCurrent()
        {
            return component.getCurrentObject(csiType());
        }

        public virtual string getInsertString() { return ""; }

        public virtual bool setData(string[] parameters)
        {
            return false;
        }

        // controlla se varName esiste nell'array e restituisce la string corrispondente
        public string getComboList(string varname, string[] list)
        {
            // Same rule as getVarS2: the stored value if listed, else the first entry, so an empty
            // list throws.
            string v = getVarS(varname);
            for (int i = 1; i <= list.Length; i++)
                if (list[i - 1] == v) return v;
            // se v non è contenuta nella list restituisce la prima stringa
            return (list[0]);
        }

        // Default setVar per il set una variabile combo (list)
        public void setComboList(string varname, string[] list, string value)
        {
            // Writes only when value appears in the list, through the string overload of setVar.
            for (int i = 1; i <= list.Length; i++)
                if (list[i - 1] == value)
                    setVar(varname, list[i - 1]);
        }

        // return 0 - substitute } 1 - display and substitute } 2 - hide and substitute } 3 - none and substitute (per COMBOEX)
        public virtual int getArchivioMode(string key) { return 0; }

        /// <summary>
        /// // gestione viste
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public virtual object getViewOptionObject(IEdsView view) { return null; }

        public virtual bool showTipologia() { return true; }

        // dice se bisogna modificare il modello durante l'inserimento dell'elemento
        public virtual bool modifyModelOnInsert() { return true; }

        // dice se bisogna modificare il modello durante la rimozione dell'elemento
        public virtual bool modifyModelOnRemove() { return true; }

        /// <summary>
        /// //restituisce un elenco di parametri da utilizzare con la progettazione parametrica basata su wireframe (webmodel style)
        /// </summary>
        /// <returns></returns>
        public virtual obbeLiaeter.ParametersList getParameters() { return null; }

        public virtual List<string> getViewMode(int drawmode) { return null; }

        public virtual object getObjectByName(string varname, string name)
        {
            return name;
        }

        /// <summary>
        /// Only draw mode 0 inserts children by default.
        /// </summary>
        public virtual bool isInsertChildren(int drawmode)
        {
            return drawmode == 0;
        }

    }
}
