using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Threading;
using System.IO;
using System.Text.RegularExpressions;
using System.Runtime;
using Newtonsoft.Json;
using System.Xml;
using System.Globalization;

namespace selbeZa
{
    /// <summary>
    /// Classe che identifica un oggetto di archivio del Viewer
    /// Rappresenta il modello a dati concettuale a cui si riferiscono le viste del plugin
    /// </summary>
    public class csiObject : ICsiObject, IObject, IObjectEditor, ICustomTypeDescriptor, IDisposable
    {
        /// <summary>
        /// numeri di tipo usati per nome dalle classi derivate
        /// </summary>
        public const int otFerroCA = 119;
        public const int OT_ELEMENT = 210;
        public const int OT_MODELLOGENERALE = csiObjectType.ePianta;
        /// <summary>
        /// nomi di proprietà usati dalle classi derivate
        /// </summary>
        public const string __PROP_ID = "ID";
        public const string __PROP_QUOTAPC = "quota_pc";
        public enum csiTypeEnum { csiEpanetReaction = 6010 }

        /// <summary>
        /// tipo di richiesto di creazione nuovo oggetto in vista per risolvere il posizionamento grafico associato (nel caso in cui più oggetti possono derivare dallo stesso oggetto base)
        /// </summary>
        public class csiNewObjectRequest
        {
            /// <summary>
            /// vista di riferimento per il posizionamento grafico
            /// </summary>
            public IEdsCADView cadview = null;
            /// <summary>
            /// oggetto genitore indicato nella vista
            /// </summary>
            public csiObject objParent = null;
            /// <summary>
            /// flag della presenza di query
            /// </summary>
            public bool bQuery = false;
            /// <summary>
            /// query eventualmente indicata sull'oggetto genitore
            /// </summary>
            public string query = "";
            /// <summary>
            /// dizionario delle variabili da aggiungere alla creazione dell'oggetto (utilizzato generalmente mediante il comportamento di automazione)
            /// </summary>
            public Dictionary<string, string> vars = new Dictionary<string, string>();
            /// <summary>
            /// azione che ha innescato la richiesta
            /// </summary>
            public csiActionCommand ac = null;
            /// <summary>
            /// costruttore a vuoto
            /// </summary>
            public csiNewObjectRequest() { }
            /// <summary>
            /// costruttore con parametri valorizzati
            /// </summary>
            /// <param name="cadView">vista</param>
            /// <param name="objParent">oggetto genitore</param>
            public csiNewObjectRequest(IEdsCADView cadView, csiObject objParent)
            {
                this.cadview = cadView;
                this.objParent = objParent;
            }
            /// <summary>
            /// costruttore con parametri valorizzati
            /// </summary>
            /// <param name="cadView">vista</param>
            /// <param name="objParent">oggetto genitore</param>
            /// <param name="bQuery">true se richeista una query</param>
            /// <param name="query">query</param>
            public csiNewObjectRequest(IEdsCADView cadView, csiObject objParent, bool bQuery, string query)
            {
                this.cadview = cadView;
                this.objParent = objParent;
                this.bQuery = bQuery;
                this.query = query;

            }
        }
        /// <summary>
        /// modalità di richiesta controlli di completezza
        /// </summary>
        public enum checkMode
        {
            /// <summary>
            /// modifica
            /// </summary>
            update,
            /// <summary>
            /// nuovo oggetto
            /// </summary>
            insert,
            /// <summary>
            /// eliminazione
            /// </summary>
            delete,
            /// <summary>
            /// controllo
            /// </summary>
            verify,
            /// <summary>
            /// composizione del grafico
            /// </summary>
            chart,
            /// <summary>
            /// input
            /// </summary>
            input,
        }
        /// <summary>
        /// Riferimento al componente genitore
        /// </summary>
        [NonSerialized]
        public csiComponent component;
        /// <summary>
        /// Riferimento alla riga corrispondente nel component
        /// </summary>
        [NonSerialized]
        public DataRow row;
        /// <summary>
        /// risorsa di help
        /// </summary>
        protected string helpResource;
        /// <summary>
        /// Indice nella tabella dell'oggetto corrispondente
        /// </summary>
        public int index = 0;
        /// <summary>
        /// Indice corrente
        /// </summary>
        public int current = 0;

        /// <summary>
        /// filtro applicato all'oggetto
        /// </summary>
        public static string filter = "";

        /// <summary>
        /// flag per parametri di visualizzazione all'utente dell'oggetto
        /// determina la non visualizzazione delle proprietà identificate come readonly
        /// </summary>
        public static bool bHideReadOnly = false;
        /// <summary>
        /// flag per parametri di visualizzazione all'utente dell'oggetto
        /// determina la non visualizzazione delle proprietà della categoria Impostazioni
        /// </summary>
        public static bool bHideSettingsCategory = false;
        /// <summary>
        /// flag per parametri di visualizzazione all'utente dell'oggetto
        /// determina la non visualizzazione delle proprietà associate al sistema di modifica automatico
        /// </summary>
        public static bool bHideAutomaticWriteMode = false;
        /// <summary>
        /// buffer di scambio interno riferito all'oggetto
        /// </summary>
        [NonSerialized]
        public csiSwapData swap = new csiSwapData();

        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="component">riferimento al component</param>
        public csiObject(csiComponent component)
        {
            this.component = component;
            index = 0;
        }
        /// <summary>
        /// costruttore con indice oggetto in posizione 
        /// </summary>
        /// <param name="component">riferimento al component</param>
        /// <param name="index">indice oggetto nella tabella</param>
        public csiObject(csiComponent component, int index)
        {
            this.component = component;
            this.index = index;
        }
        /// <summary>
        /// distruttore
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// restituisce nome dell'oggetto
        /// </summary>
        /// <returns></returns>
        public string getObjectName()
        {
            return "";
        }
        /// <summary>
        /// setta il nome dell'oggetto
        /// </summary>
        /// <param name="name"></param>
        public void setObjectName(string name)
        {
        }

        /// <summary>
        /// realizza il richiamo del metodo di propritetà custom per la maschera di dataedit
        /// </summary>
        /// <param name="pd">propriertà</param>
        /// <returns></returns>
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        /// <summary>
        /// restituisce la lista di proprietà con attributi associati
        /// </summary>
        /// <returns></returns>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return ((ICustomTypeDescriptor)this).GetProperties(null);
        }
        /// <summary>
        /// restituisce la lista di eventi
        /// </summary>
        /// <returns></returns>
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }
        /// <summary>
        /// restituisce la lista di eventi a cui sono associati gli attributi
        /// </summary>
        /// <param name="attributes">attributi richiesti</param>
        /// <returns></returns>
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }
        /// <summary>
        /// restituisce gli attributi dell'oggetto
        /// </summary>
        /// <returns></returns>
        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }
        /// <summary>
        /// restituisce il nome della classe
        /// </summary>
        /// <returns></returns>
        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }
        /// <summary>
        /// restituisce il nome del componente
        /// </summary>
        /// <returns></returns>
        string ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }
        /// <summary>
        /// restituisce il convertitore associato
        /// </summary>
        /// <returns></returns>
        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }
        /// <summary>
        /// restituisce l'evento di default
        /// </summary>
        /// <returns></returns>
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }
        /// <summary>
        /// restituisce la proprietà di default
        /// </summary>
        /// <returns></returns>
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }
        /// <summary>
        /// restituisce l'editor richiesto
        /// </summary>
        /// <param name="editorBaseType">tipo dell'editor richiesto</param>
        /// <returns></returns>
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }
        /// <summary>
        /// restituisce la lista di proprietà associata ad un attributo
        /// </summary>
        /// <param name="attributes">attributi</param>
        /// <returns></returns>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {

            string description = "";

            PropertyDescriptorCollection originalColl = TypeDescriptor.GetProperties(this, attributes, true);

            bool bFilter = attributes != null && attributes.Contains(BrowsableAttribute.Yes);
            List<PropertyDescriptor> lprops = new List<PropertyDescriptor>();
            string[] excludeProps = getHideProperties();

            foreach (PropertyDescriptor pd in originalColl)
            {
                int pos = -1;
                bool bShow = true;
                if (bHideReadOnly && pd.IsReadOnly) bShow = false;
                if (bHideSettingsCategory && pd.Category.Equals("I) Impostazioni")) bShow = false;
                if (pd.Name.Equals("Tipologia") && !showTipologia()) bShow = false;
                bool bTranslate = bShow && !component.language.Equals("") && this.language() != component.language;

                foreach (Attribute at in pd.Attributes)
                {
                    if (bHideAutomaticWriteMode && at.GetType().Name.Equals("WriteModeAttribute"))
                    {
                        if (((WriteModeAttribute)at).tipo == writeMode.automatico)
                            bShow = false;
                        break;
                    }
                    else if (at.GetType().Name.Equals("ExtendedAttribute"))
                    {
                        if (((ExtendedAttribute)at).bEsteso)
                        {
                            bShow = false;
                            csiDataEditInfo info = (csiDataEditInfo)component.getObject(303, "objType", this.csiType().ToString());
                            if (!object.Equals(info, null))
                                bShow = info.ProprietàEstese;
                        }
                        break;
                    }
                    else if (at.GetType().Name.Equals("PositionAttribute"))
                    {
                        pos = ((PositionAttribute)at).prop_pos;
                    }
                    else if (bTranslate && at.GetType().Name.Equals("DisplayNameAttribute"))
                    {
                        string name = component.translateDisplayName(this.objectName() + "." + pd.Name, pd.DisplayName);
                        DisplayNameAttribute dn = (DisplayNameAttribute)at;
                    }
                    else if (bTranslate && at.GetType().Name.Equals("UDescriptionAttribute"))
                    {
                        description = component.translateDescription(this.objectName() + "." + pd.Name, pd.Description);
                        UDescriptionAttribute ud = (UDescriptionAttribute)at;
                        ud.Update(description);
                    }
                    else if (at.GetType().Name.Equals("WDescriptionAttribute"))
                    {
                        WDescriptionAttribute wd = (WDescriptionAttribute)at;
                        description = this.getPropertyDescription(pd.Name, wd.Description);
                        wd.Update(description);
                    }
                }

                if (excludeProps != null && ExtStrings.indexOf(pd.Name, excludeProps, false) > 0)
                    bShow = false;

                if (bShow)
                {
                    if (pos > 0)
                        lprops.Insert(pos - 1, pd);
                    else
                        lprops.Add(pd);
                }
            }

            PropertyDescriptorCollection props = new PropertyDescriptorCollection(lprops.ToArray());
            return props;
        }

        /// <summary>
        /// metodo di inizializzazione
        /// </summary>
        public virtual void init() { }
        /// <summary>
        /// setta i valori di default
        /// </summary>
        public virtual void setDefault() { }

        /// <summary>
        /// filtro da applicare all'apertura dell'oggetto
        /// </summary>
        /// <param name="varname">variabile da filtrare</param>
        /// <returns>stringa del filtro</returns>
        public virtual string getOpenDialogFilter(string varname)
        {
            return "Immagini|*.jpg;*.png;*.bmp|Video|*.avi";
        }

        /// <summary>
        /// aggiunge un oggetto specifico del component
        /// </summary>
        /// <param name="obj">oggetto</param>
        /// <returns></returns>
        public virtual bool add(csiObject obj)
        {
            return component.addNewObject(obj);
        }
        /// <summary>
        /// restituisce il tipo come intero dell'oggetto
        /// </summary>
        /// <returns></returns>
        public virtual int csiType()
        {
            return (int)csiTypes.CSI_NULL;
        }
        /// <summary>
        /// restituisce il nome dell'oggetto
        /// </summary>
        /// <returns></returns>
        public virtual string objectName()
        {
            return this.csiType().ToString();
        }
        /// <summary>
        /// restituisce le proprietà da scartare nella visualizzazione
        /// </summary>
        /// <returns></returns>
        public virtual string[] getHideProperties()
        {
            return new List<string>().ToArray();
        }
        /// <summary>
        /// restituisce la presenza delle etichette nella lista
        /// </summary>
        /// <returns></returns>
        public virtual bool HasEtichette()
        {
            return false;
        }
        /// <summary>
        /// restituisce la presenza dei riferimenti nella lista
        /// </summary>
        /// <returns></returns>
        public virtual bool HasRiferimenti()
        {
            return false;
        }
        /// <summary>
        /// restituisce il nome dell'oggetto se esiste una proprietà Nome, altrimenti l'id
        /// </summary>
        /// <returns></returns>
        public virtual string getName()
        {
            if (this.existProperty("Nome"))
                return this.getVarS("Nome");
            else return this.ID.ToString();
        }

        /// <summary>
        /// flag di attivazione della funzione Associazione CAD in Project Explorer per il tipo di oggetto
        /// </summary>
        /// <returns></returns>
        public virtual bool canAssociateCAD()
        {
            return false;
        }

        /// <summary>
        /// restituisce il nome di vista
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual string getViewName(csiDrawMode mode)
        {
            string nomeFile = component.getActiveFileName(3) + component.getActiveFileName(2) + "." + objectName() + "." + getName();
            if (mode.drawmode == csiDrawModeType.drawmode_design) nomeFile += ".dwg";
            else if (mode.drawmode == csiDrawModeType.drawmode_3d) nomeFile += "_3D.dwg";
            else if (mode.drawmode == csiDrawModeType.drawmode_prf) nomeFile += "_prf.dwg";
            else if (mode.drawmode == csiDrawModeType.drawmode_sez) nomeFile += "_sez.dwg";
            else if (mode.drawmode == csiDrawModeType.drawmode_schema) nomeFile += "_schema.dwg";
            else nomeFile += "_" + mode.drawmode + ".dwg";

            return nomeFile;
        }


        /// <summary>
        /// determina se previsto un wizard per la insert
        /// </summary>
        /// <returns></returns>
        public virtual bool showWizard()
        {
            return false;
        }
        /// <summary>
        /// restituisce il tipo dell'insieme di oggetti
        /// </summary>
        /// <returns></returns>
        public virtual string objectListName()
        {
            return "(null)";
        }
        /// <summary>
        /// restituisce il tipo di oggetto genitore logico
        /// </summary>
        /// <returns></returns>
        public virtual int csiParent()
        {
            return (int)csiTypes.CSI_NULL;
        }
        /// <summary>
        /// restituisce la relazione tra oggetto e oggetto genitore nel formato [0] nome var, [1] sove effettuare cerca oggetto genitore
        /// </summary>
        /// <returns></returns>
        public virtual string[] csiParentRelation()
        {
            return null;
        }

        /// <summary>
        /// restituisce il testo visualizzato nel tree
        /// </summary>
        /// <returns></returns>
        public virtual string getInfo()
        {
            return this.objectName();
        }

        /// <summary>
        /// restituisce la definizione della primary key
        /// </summary>
        /// <returns></returns>
        public virtual string primaryKey()
        {
            return "";
        }

        /// <summary>
        /// restituisce la propName della primary key
        /// </summary>
        /// <returns></returns>
        public virtual string getPropKeyName()
        {
            return "ID";
        }

        /// <summary>
        /// restituisce il nome associazione per il cad
        /// </summary>
        /// <returns></returns>
        public virtual string getAssociationName()
        {
            return this.objectName() + "." + this.getName();
        }

        /// <summary>
        /// restituisce esplicitamente il nome dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.objectName();
        }

        /// <summary>
        /// restituisce indice dell'icona associata
        /// </summary>
        /// <param name="mode">modalità di indializzazione</param>
        /// <returns></returns>
        public virtual int getIcon(int mode)
        {
            return 0;
        }

        /// <summary>
        /// copia i campi dell'oggetto passato
        /// </summary>
        /// <param name="csiObj"></param>
        public virtual void copyFrom(csiObject csiObj)
        {
            if (Object.Equals(csiObj, null)) return;
            this.setVar("parent", csiObj.parent);
        }

        /// <summary>
        /// restituisce una entità di help con el proprietà/comportamenti dell'oggetto
        /// </summary>
        /// <returns></returns>
        public virtual string getHelpResource()
        {
            if (!object.Equals(this.helpResource, null))
                return component.getHelpPath() + this.helpResource;
            else return component.createHelpObject(this, "object");
        }

        /// <summary>
        /// restituisce il boolean che definisce se il tipo ha istanza singola nel component
        /// </summary>
        /// <returns></returns>
        public virtual bool isSingle()
        {
            return false;
        }

        /// <summary>
        /// restituisce la lista dei controlli di verifica applicabili all'istanza
        /// </summary>
        /// <returns></returns>
        public virtual csiCheck getCheck(csiObject.checkMode mode)
        {
            return null;
        }

        /// <summary>
        /// definisce se il csiObject è oggetto calcolato
        /// </summary>
        /// <returns></returns>
        public virtual bool isCalcObj()
        {
            return false;
        }

        /// <summary>
        /// segnala piattaforma di supporto alle funzioni estese
        /// </summary>
        /// <returns></returns>
        public virtual bool extendedProperties()
        {
            return true;
        }

        /// <summary>
        /// restituisce il testo per l'osmode
        /// </summary>
        /// <returns></returns>
        public virtual string getTooltip(csiDrawMode drawmode)
        {
            return this.objectName() + "." + ID.ToString();
        }

        /// <summary>
        /// restituisce il testo per l'osmode linea infinita
        /// </summary>
        /// <returns></returns>
        public virtual string getTooltipInfinityLine(csiDrawMode drawmode, string mode, double x, double y)
        {
            return "";
        }


        public virtual bool isLogicPos()
        {
            return false;
        }



        /// <summary>
        /// restituisce l'oggetto con le proprietà di riferimento alternativo rispetto all'oggetto corrente
        /// </summary>
        /// <returns></returns>
        public virtual csiObject getAlternateObjectProperties()
        {
            return null;
        }

        /// <summary>
        /// restituisce l'etichetta associata all'oggetto
        /// </summary>
        /// <returns></returns>
        public virtual csiTipologia getTipologia()
        {
            return null;
        }

        /// <summary>
        /// esegue il ricalcolo per la variabile
        /// </summary>
        /// <param name="name">nome variabile</param>
        /// <returns>restituisce true se ha effettuato ricalcoli</returns>
        public virtual bool invalidateCalc(string name)
        {
            return false;
        }

        public virtual string getGeometryType(string viewtype)
        {
            return "puntuale";
        }

        public virtual bool isMultiline()
        {
            return true;
        }

        #region CREAZIONE OGGETTI


        /// <summary>
        /// imposta i parametri della richiesta di nuovo oggetto
        /// </summary>
        /// <param name="req">richiesto</param>
        public virtual void setNewGraphRequest(csiNewObjectRequest req)
        {
        }

        /// <summary>
        /// restituisce la lista di definizione per il nuovo oggetto
        /// </summary>
        public virtual string[] getNewObjectList()
        {
            return null;
        }

        public virtual string getNewObjectName()
        {
            return "Crea " + this.objectName();
        }


        /// <summary>
        /// definisce la creazione di un oggetto grafico, eventualmente collegato ad un riferimento di archivio
        /// </summary>
        /// <param name="req">parametri di richiesta</param>
        /// <returns></returns>
        public virtual bool newGraphObject(csiNewObjectRequest req)
        {

            return false;
        }


        /// <summary>
        /// viene lanciato prima del new
        /// </summary>
        /// <param name="req"></param>
        public virtual void onBeforeGraphCreate(csiNewObjectRequest req)
        {

        }


        /// <summary>
        /// viene lanciato dopo il new
        /// </summary>
        /// <param name="req"></param>
        public virtual void onAfterGraphCreate(csiNewObjectRequest req)
        {

        }

        /// <summary>
        /// collegamento di vista x-y con successiva restituzione della x-y-z sul piano dei livelli
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public virtual bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            return true;
        }

        /// <summary>
        /// collegamento di due punti
        /// </summary>
        /// <param name="X1"></param>
        /// <param name="Y1"></param>
        /// <param name="Z1"></param>
        /// <param name="X2"></param>
        /// <param name="Y2"></param>
        /// <param name="Z2"></param>
        /// <returns></returns>
        public virtual bool setLocation(csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {
            return true;
        }

        /// <summary>
        /// collegamento di vista x-y con successiva restituzione della x-y-z sul piano dei livelli sull'indice
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public virtual bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            return true;
        }

        /// <summary>
        /// aggiornamento parametri di localizzazione
        /// </summary>
        /// <param name="dx">variazione x</param>
        /// <param name="dy">variazione y</param>
        public virtual void moveLocation(csiDrawMode mode, double dx, double dy)
        {

        }

        /// <summary>
        /// aggiornamento parametri di localizzazione per nuove coordinate x, y
        /// </summary>
        /// <param name="X1"></param>
        /// <param name="Y1"></param>
        /// <param name="X2"></param>
        /// <param name="Y2"></param>
        public virtual void moveLocation(csiDrawMode mode, double X1, double Y1, double X2, double Y2)
        {

        }

        /// <summary>
        /// ruota gli oggetti di l'angolo indicato
        /// </summary>
        /// <param name="angle">angolo di rotazione in gradi</param>
        public virtual void rotate(csiDrawMode mode, double angle)
        {

        }


        /// <summary>
        /// restituisce l'osnapmode consentito dal tipo per la vista indicata
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual int osnapmode(csiDrawMode mode)
        {
            return (int)csiOsnapMode.osall;
        }


        /// <summary>
        /// restituisce il valore di X
        /// </summary>
        /// <returns></returns>
        public virtual double getX(int drawmode)
        {
            if (drawmode == csiDrawModeType.drawmode_schema) return this.getVarD("XLog");
            else return getVarD("X");
        }

        /// <summary>
        /// restituisce il valore di Y
        /// </summary>
        /// <returns></returns>
        public virtual double getY(int drawmode)
        {
            if (drawmode == csiDrawModeType.drawmode_schema) return this.getVarD("YLog");
            else return getVarD("Y");
        }


        /// <summary>
        /// lista delle proprietà disponibili per temi
        /// </summary>
        /// <returns></returns>
        public virtual string[] getTemaProperties()
        {
            string[] props = new string[] { "(non assegnato)", "ID" };
            return props;
        }


        /// <summary>
        /// restituisce la stringa descrivente il nome grafico per il drawmode
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public static string getGraphType(int drawmode)
        {
            if (drawmode == csiDrawModeType.drawmode_design) return "pianta";
            else if (drawmode == csiDrawModeType.drawmode_3d) return "3D";
            else if (drawmode == csiDrawModeType.drawmode_schema) return "schema";
            return "";
        }


        /// <summary>
        /// restituisce il nome layer associato all'oggetto per il tipo di vista
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual string getLayerName(csiDrawMode mode)
        {
            string layer = component.getPrefixLayer() + this.objectName();
            return layer;
        }

        /// <summary>
        /// disegna l'oggetto
        /// </summary>
        /// <param name="mode"></param>
        public virtual void draw(csiDrawMode mode)
        {

        }

        /// <summary>
        /// disegna l'oggetto in gis
        /// </summary>
        /// <param name="mode"></param>
        public virtual void draw(csiGisMode mode)
        {

        }

        /// <summary>
        /// restituisce la shape dell'oggetto relativamente a quanto stabilito dalla drawglobals per il sistema in utilizzo
        /// </summary>
        /// <param name="mode">modalità di vista</param>
        /// <returns></returns>
        public virtual csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            return null;
        }

        /// <summary>
        /// restituisce la polilinea 2D dell'oggetto relativamente a quanto stabilito dalla drawglobals per il sistema in utilizzo
        /// </summary>
        /// <param name="mode">modalità di vista</param>
        /// <param name="rif">delta rispetto all oggetto di riferimento</param>
        /// <returns></returns>
        public virtual csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return null;
        }
        /// <summary>
        /// restituisce l'estensione standard del filename documentale associato all'oggetto
        /// </summary>
        /// <returns></returns>
        public string getExt()
        {
            string ext = component.getModelExt();
            ext = ext.Substring(1);
            return ext;


        }
        /// <summary>
        /// restituisce una refrence di csiApp ai fini del riferimento alle proprietà di plugin
        /// </summary>
        /// <returns></returns>
        public csiApp getApp()
        {
           return   csiTaskManager.app;
        }
        #endregion

        #region AZIONI
        /// <summary>
        /// metodo per la ricerca action mediante il nome ignorando eventuali alias
        /// </summary>
        /// <param name="name">nome azione</param>
        /// <returns></returns>
        public int findActionByName(string name)
        {
            Dictionary<string, csiActionCommand> commands = this.getCommands();
            if (commands != null)
            {
                csiActionCommand ac;
                if (commands.TryGetValue(name, out ac))
                    return ac.cmd;
            }
            return 0;
        }
        /// <summary>
        /// restituisce la lista di comandi associabili all'oggetto, con intero associato per comportamento e dataFlags per accoppiamento a modalità di vista
        /// il valore comando deve essere esclusivo per la classe 
        /// </summary>
        /// <returns></returns>
        public virtual Dictionary<string, csiActionCommand> getCommands()
        {
            return new Dictionary<string, csiActionCommand>();
        }

        /// <summary>
        /// comportamento dell'oggetto quando si richiede l'esecuzione di un' azione
        /// </summary>
        /// <param name="sender">oggetto sorgente, generalmente una vista</param>
        /// <param name="action">azione da effettuare</param>
        /// <param name="param1">parametro generico intero 1</param>
        /// <param name="param2">parametro generico intero 2</param>
        /// <param name="param3">parametro generico stringa 3</param>
        /// <returns></returns>
        public virtual bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            return false;
        }

        /// <summary>
        /// comportamento dell'oggetto per plugin esterni quando si richiede l'esecuzione di un' azione
        /// </summary>
        /// <param name="csiViewOptionObject">opzione di esecuzione da plugin esterni</param>
        /// <returns></returns>
        public virtual bool ExecuteAction(object csiViewOptionObject)
        {
            return false;
        }
        /// <summary>
        /// controllo dello stato di azione che il sistema richiede aggiornamento al cambiare dei dati in vista corrente/component
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public virtual csiCheck CheckAction(int action)
        {
            return csiCheck.getTrue();
        }
        /// <summary>
        /// controllo dello stato di azione che il sistema richiede aggiornamento al cambiare dei dati in vista corrente/component(lanciato da tools/Opzioni/UpdateCheckInterval)
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public virtual csiCheck CheckAction(csiActionCommand ac)
        {
            return CheckAction(ac.cmd);
        }

        /// <summary>
        /// corregge le caratteristiche dell'azione corrente per l'oggetto
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public virtual csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            return ac;
        }

        /// <summary>
        /// segnala se il comando è abilitato
        /// </summary>
        /// <param name="title"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual bool isEnabledCommand(string title, csiDrawMode mode)
        {
            return true;
        }
        /// <summary>
        /// segnala se la child è abilitata/visibile per la vista
        /// </summary>
        /// <param name="child"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual bool isEnabledChild(string child, csiDrawMode mode)
        {
            return true;
        }
        /// <summary>
        /// segnala se la vista è abilitata per l'oggetto
        /// </summary>
        /// <param name="view"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual bool isEnabledViewMode(string title, csiDrawMode mode)
        {
            return true;
        }

        /// <summary>
        /// metodo per la ricerca action mediante uiname
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual int getActionByName(string name)
        {

            return 0;
        }

        /// <summary>
        /// restituisce la stringa di attivazione del comando nuovo
        /// </summary>
        /// <returns></returns>
        public virtual string getNewCommand()
        {
            return "";
        }

        /// <summary>
        /// metodo per inibire azioni di nuovo su oggetti singoli
        /// </summary>
        /// <returns></returns>
        public virtual bool canNew()
        {
            return true;
        }

        /// <summary>
        /// metodo per inibire la creazione di oggetti non definiti per la vista
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public virtual bool isEnabledInView(csiObject view)
        {
            return true;
        }
        #endregion
        #region EVENTI


        public virtual string language()
        {
            return "IT-it";
        }
        /// <summary>
        /// restituisce la lista di listener associat all'oggetto
        /// </summary>
        /// <returns></returns>
        public virtual List<csiObjectEvent> getListener()
        {
            return null;
        }
        /// <summary>
        /// evento lanciato prima dell'uscita da csiSTD
        /// </summary>
        public virtual void onExit()
        {
        

        }

        /// <summary>
        /// evento lanciato prima della richiesta di stampa
        /// </summary>
        public virtual void onBeforePrint()
        {

        }

        /// <summary>
        /// evento lanciato prima dell'apertura della maschera di dataEdit
        /// </summary>
        public virtual void onDataEditShow()
        {

        }

        /// <summary>
        /// evento lanciato prima del copy su clipboard
        /// </summary>
        public virtual void onCopyClipboard()
        {

        }
        /// <summary>
        /// evento lanciato prima del paste
        /// </summary>
        public virtual void onPasteClipboard()
        {

        }

        /// <summary>
        /// gestione dell'evento sull'oggetto
        /// </summary>
        /// <param name="objEvent">evento</param>
        public virtual void onEvent(csiObjectEvent objEvent)
        {
        }

        /// <summary>
        /// viene lanciato quando viene rilevata la richiesta di delete oggetto - ritorna csiResultCheck
        /// </summary>
        public virtual int onRemoving()
        {
            return 0;
        }

        /// <summary>
        /// viene lanciato dallo smart quando completata la cancellazione
        /// </summary>
        public virtual void onAfterRemove() 
        {
        }

        /// <summary>
        /// viene lanciato quando viene rilevata la richiesta di insert oggetto
        /// </summary>
        /// <param name="bLoad">true se in fase di caricamento!!</param>
        public virtual void onBeforeInsert(bool bLoad)
        {
		}

        /// <summary>
        /// viene lanciato quando viene rilevata la richiesta di insert oggetto (per disegnare ad esempio)
        /// </summary>
        /// <param name="bLoad">true se in fase di caricamento!!</param>
        public virtual void onAfterInsert(bool bLoad)
        {

        }

        /// <summary>
        /// viene lanciato da attivazione demand draw per cambio parametri di disegno
        /// </summary>
        /// <param name="var">variabile modificata</param>
        /// <param name="value">valore modificato</param>
        public virtual void onChangeDrawParameter(string var, double value)
        {
        }



        /// <summary>
        ///L'oggetto può definire un comportamento alternativo al classico "Nuovo + dataEdit*"
        /// alla richiesta di new dall'Explorer. Ad esempio per la tipologia nuova istanza: sta al
        /// chiamante eseguire l'estrazione e la successiva crazione nuovo oggetto grafico
        /// </summary>
        public virtual void onAlternativeNewObject()
        {
        }


        #endregion
        #region PRINT ENGINE

        /// <summary>
        /// metodo per segnalare la presenza di caratteristiche esposta in ToolTip
        /// </summary>
        /// <returns></returns>
        public virtual bool IsPropertyHelpExternal()
        {
            return false;
        }


        /// <summary>
        /// stampa il documento con indice index del componente corrente
        /// </summary>
        /// <param name="index">indice nel componente</param>
        /// <param name="title">titolo</param>
        /// <returns>file prodotto con percorso completo</returns>
        public virtual string printDocument(int index, string title, int mode)
        {
            return "";
        }


        /// <summary>
        /// metodo per settare le opzioni per datalist di stampa per oggetto
        /// </summary>
        /// <param name="mode"></param>
        public virtual void setPrintObjectOption(int mode, csiPrintDocument print)
        {
        }
        /// <summary>
        /// metodo per settare le opzioni per datalist di stampa per oggetto
        /// </summary>
        /// <param name="mode"></param>
        public virtual void setPrintListOption(int mode, csiPrintDocument print)
        {
        }




        /// <summary>
        /// restituisce il template la stampa on demand per dataEdit
        /// </summary>
        /// <param name="mode"></param>
        public virtual string getDataEditTemplate(int mode)
        {
            return component.getDataEditTemplateFilename(this, mode);
        }

        /// <summary>
        /// restituisce l'output di stampa per dataEdit
        /// </summary>
        /// <returns></returns>
        public virtual string getDataEditOutput()
        {
            return "";
        }

        /// <summary>
        /// restituisce l'estensione di stampa per dataEdit
        /// </summary>
        /// <returns></returns>
        public virtual string getDataEditOutputFormat(int mode)
        {
            string format = csiConfig.getValue("Document.ViewFormat", "pdf");
            if (mode == 1)
                format = csiConfig.getValue("Document.EditFormat", "docx");

            return format;
        }

        /// <summary>
        /// restituisce il template di stampa on demand per dataList
        /// </summary>
        /// <returns></returns>
        public virtual string getDataListTemplate(int mode)
        {
           return component.getDataListTemplateFilename(this, mode);
        }
        /// <summary>
        /// stampa dell'oggetto corrente
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual string printObject(int mode)
        {
            string template = this.getDataEditTemplate(0);

            if (!File.Exists(template))
                return "";

            csiPrintDocument print = new csiPrintDocument(component, objectName(), this.index);
            print.setFormatExt(getDataEditOutputFormat(mode));

            string folder = Path.GetDirectoryName(template) + "\\";
            string output = getDataEditOutput();

            print.open(template, folder);

            setPrintObjectOption(mode, print);

            print.testConditionalBlocks(2);
            print.expandTables(true);
            print.expandBlocks();
            print.expandImages();
            print.convertText();
            print.close();
            
            try
            { 
                File.Copy(print.getOutput(), output, true);
                File.Delete(print.getOutput());
                return output;
            }
            catch
            {
                return print.getOutput();
            }

        }

        /// <summary>
        /// stampa la lista degli oggetti del archivio
        /// </summary>
        /// <param name="filter">filtro da applicare</param>
        /// <param name="mode">modo di stampa: 0 pdf, altrimenti word</param>
        /// <returns></returns>
        public virtual string printList(string filter, int mode)
        {
            string template = this.getDataListTemplate(mode);

            if (!File.Exists(template))
                return "";

            this.onBeforePrint();

            csiPrintDocument print = new csiPrintDocument(component, this.objectName(), 1);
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
        /// stampa diretta dell'oggetto corrente passando da comando template e modalità per pdf o altro
        /// </summary>
        /// <param name="template">template liquid</param>
        /// <param name="mode">0 pdf, 1 altro</param>
        /// <returns></returns>
        public virtual string printTemplate(string template, int mode)
        {
            csiPrintDocument print = new csiPrintDocument(component, this.objectName(), this.index);

            if (mode == (int)csiPrintMode.pdf)
                print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            print.open(template);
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

        /// <summary>
        /// restituisce le proprietà eposte nel csiPrint alle quali applicare il filtro
        /// </summary>
        /// <returns></returns>
        public virtual csiTypes getPrintOptions()
        {
            return csiTypes.CSI_NULL;
        }

        #endregion
        #region UTILITY

        /// <summary>
        /// copiare i campi di una double[] in previsione proprietà di db
        /// </summary>
        /// <param name="varname">variabile di destinazione</param>

        public double[] getVarDA(string varname)
        {
            string[] ss;

            string value = getVarS(varname);
            if (Object.Equals(value, null)) return null;

            if (value.Equals("")) return null;
            ss = value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            if (ss.Length < 1) return null;

            double[] res = new double[ss.Length];
            for (int i = 1; i <= ss.Length; i++)
                res[i - 1] = Convert.ToDouble(ss[i - 1], CultureInfo.InvariantCulture);

            return res;
        }

        /// <summary>
        /// copiare i campi di una double[] in previsione proprietà di db
        /// </summary>
        /// <param name="varname">variabile di destinazione</param>
        /// <param name="values">array sorgente</param>
        public void setVarDA(string varname, double[] values)
        {
            if (Object.Equals(row, null)) return;
            string value = "";

            for (int i = 1; i <= values.Length; i++)
            {
                if (i > 1)
                    value += ";";
                value += values[i - 1].ToString(CultureInfo.InvariantCulture);
            }

            this.setVar(varname, value);

        }
        /// <summary>
        /// setta il valore relativo ad un determinato indice dell'array
        /// </summary>
        /// <param name="varname">variabile di destinazione</param>
        /// <param name="index">indice di destinazione</param>
        /// <param name="value">valore</param>
        public void setVarDA(string varname, int index, double value)
        {
            if (Object.Equals(row, null)) return;
            double[] src = getVarDA(varname);
            if (src != null && src.Length < index)
            {
                double[] newSrc = new double[index];
                for (int i = 1; i <= src.Length; i++)
                    newSrc[i - 1] = src[i - 1];
                src = newSrc;
            }
            else if (src == null)
                src = new double[index];


            src[index - 1] = value;

            this.setVarDA(varname, src);

        }
        /// <summary>
        /// restituisce il valore del campo di tipo object
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <returns>valore di tipo object</returns>
        public object getVar(string varname)
        {
            DataRow tempRow = null;
            if (index > 0) tempRow = component.getDataRow(csiType(), index);
            else tempRow = row;

            if (!Object.Equals(tempRow, null))
            {
                try
                {
                    if (tempRow[varname] == DBNull.Value)
                        tempRow[varname] = "0";
                }
                catch
                {
                    return null;
                }
            }
            if (!Object.Equals(tempRow, null))
            {
                if (tempRow[varname].GetType().FullName.Equals("System.DateTime"))
                {
                    return ((System.DateTime)tempRow[varname]).ToShortDateString();

                }
                return tempRow[varname];
            }
            else
                return null;
        }
        /// <summary>
        /// restituisce il valore della riga di tipo stringa
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <returns>valore di tipo stringa</returns>
        public string getVarS(string varname)
        {
            return Convert.ToString(getVar(varname));
        }
        /// <summary>
        /// restituisce il valore della riga di tipo stringa con filtro rispetto 0
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <returns>valore di tipo stringa</returns>
        public string getVarS0(string varname)
        {
            string var = Convert.ToString(getVar(varname));
            if (var.Equals("0")) return "";
            else return var;
        }

        /// <summary>
        /// restituisce il valore della riga di tipo double
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <returns>valore di tipo double</returns>
        public double getVarD(string varname)
        {            
            CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = component.csiCulture;
            double val= Convert.ToDouble(getVar(varname));
                        Thread.CurrentThread.CurrentCulture = oldCulture;

            return val;
        }


        /// <summary>
        /// restituisce il valore della riga di tipo double, con variazione in unità richiesta
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <param name="uOut">unità richiesta</param>
        /// <returns>valore di tipo double</returns>
        public double getVarD(string varname, uSdM uOut)
        {
            // cambia la cultuce eper gstire occasinali virgole al posto del punto
            CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = component.csiCulture;
            double val=   Convert.ToDouble(getVar(varname));
                    Thread.CurrentThread.CurrentCulture = oldCulture;
            uSdM uIn = getSdM(varname, 0);
            return SdM.Convert(uIn, uOut, val);
        }
        /// <summary>
        /// restituisce il valore della riga di tipo int
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <returns>valore di tipo double</returns>
        public int getVarI(string varname)
        {
            string valueS = getVarS(varname);
            int value = 0;
            int.TryParse(valueS, out value);
            return value;
        }

        /// <summary>
        /// restituisce il valore della riga di tipo boolean
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <returns>valore di tipo boolean</returns>
        public bool getVarB(string varname)
        {
            string valueS = getVarS(varname);
            if (valueS.Equals("0") || valueS.Equals(""))
                return false;
            bool value = false;
            Boolean.TryParse(valueS, out value);
            return value;
        }

        public DateTime getVarDateTime(string varname)
        {
            DataRow tempRow;
            if (index > 0) tempRow = component.getDataRow(csiType(), index);
            else tempRow = row;

            if (!Object.Equals(tempRow, null))
                if (tempRow[varname] == DBNull.Value)
                    tempRow[varname] = DateTime.Today;
            if (!Object.Equals(tempRow, null))
                return (DateTime)tempRow[varname];
            else
                return DateTime.Today;
        }
        /// <summary>
        /// setta il campo di tipo object
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <param name="value">valore</param>
        public void setVar(string varname, object value)
        {
            setVar(varname, value, false);
        }
        /// <summary>
        /// setta il campo di tipo string
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <param name="value">valore</param>
        public void setVar(string varname, string value)
        {
            setVar(varname, value, false);
        }
        /// <summary>
        /// setta il campo di tipo double
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <param name="value">valore</param>
        public void setVar(string varname, double value)
        {
            setVar(varname, value, false);
        }




        /// <summary>
        /// setta il campo di tipo datetime
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <param name="value">valore</param>
        public void setVar(string varname, DateTime value)
        {
            setVar(varname, value, false);
        }
        /// <summary>
        /// setta il campo di tipo object
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <param name="value">valore</param>
        /// <param name="bNotModifyTable">non modifica oggetto</param>
        public void setVar(string varname, object value, bool bNotModifyTable)
        {
            // ottiene la datarow
            DataRow tempRow;
            object obj = null;
            if (index > 0) tempRow = component.getDataRow(csiType(), index);
            else tempRow = row;

            // scrive il valore se c'è la riga
            if (!Object.Equals(tempRow, null))
            {
                obj = tempRow[varname];
                tempRow[varname] = value;                
            }
            csiFlagsAttribute ca = getFlagsAttribute(varname);
            if (!Object.Equals(ca, null))
            {
                if (!bNotModifyTable)
                {
                    if (ca.bModify)
                        component.setModified(this.csiType(), true);
                }

                if (ca.bCalculate)
                    if (!value.Equals(obj))
                        component.bCalculate = true;
            }
            else if (!Object.Equals(obj, null) && !obj.Equals(value))                
                    component.setModified(this.csiType(), true);
        }
        /// <summary>
        /// setta il campo di tipo stringa
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <param name="value">valore</param>
        /// <param name="bNotModifyTable">non modifica oggetto</param>
        public void setVar(string varname, string value, bool bNotModifyTable)
        {
            // ottiene la datarow
            DataRow tempRow;
            int tipo = this.csiType();
            if (index > 0)
                tempRow = component.getDataRow(tipo, index);
            else tempRow = row;

            // scrive il valore se c'è la riga
            if (!Object.Equals(tempRow, null))
            {
                // verifica se il valore è cambiato
                string valueOld = Convert.ToString(tempRow[varname], CultureInfo.InvariantCulture);

                try
                {
                    tempRow[varname] = value;
                }
                catch { return; }

                if (varname.Equals("Nome"))
                    if (!value.Equals(valueOld))
                        component.OnChangeProperty(tipo, (int)tempRow["ID"], varname, valueOld, value);

                csiFlagsAttribute ca = getFlagsAttribute(varname);
                if (!Object.Equals(ca, null))
                {
                    if (!bNotModifyTable)
                    {
                        if (ca.bModify)
                            component.setModified(this.csiType(), true);
                    }


                    if (ca.bCalculate)
                        if (!value.Equals(valueOld))
                            component.bCalculate = true;
                }
                else if (valueOld != value)
                    component.setModified(this.csiType(), true);
                
            }
        }
        /// <summary>
        /// setta il campo di tipo datetime
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <param name="value">valore</param>
        /// <param name="bNotModifyTable">non modifica oggetto</param>
        public void setVar(string varname, DateTime value, bool bNotModifyTable)
        {
            // ottiene la datarow
            DataRow tempRow;
            int tipo = this.csiType();
            if (index > 0)
                tempRow = component.getDataRow(tipo, index);
            else tempRow = row;

            // scrive il valore se c'è la riga
            if (!Object.Equals(tempRow, null))
            {
                // verifica se il valore è cambiato
                DateTime valueOld = Convert.ToDateTime(tempRow[varname]);
                tempRow[varname] = value;
                
                csiFlagsAttribute ca = getFlagsAttribute(varname);
                if (!Object.Equals(ca, null))
                {
                    if (!bNotModifyTable)
                    {
                        if (ca.bModify)
                            component.setModified(this.csiType(), true);
                    }


                    if (ca.bCalculate)
                        if (!value.Equals(valueOld))
                            component.bCalculate = true;
                }
                else
                {
                    if (valueOld != value)
                        component.setModified(this.csiType(), true);
                }
            }
        }
        /// <summary>
        /// setta il campo di tipo double
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <param name="value">valore</param>
        /// <param name="bNotModifyTable">non modifica oggetto</param>
        public void setVar(string varname, double value, bool bNotModifyTable)
        {
            // ottiene la datarow
            DataRow tempRow;
            int tipo = this.csiType();
            if (index > 0)
                tempRow = component.getDataRow(tipo, index);
            else tempRow = row;

            // scrive il valore se c'è la riga
            if (!Object.Equals(tempRow, null))
            {
                // verifica se il valore è cambiato
                double valueOld = 0;
                Double.TryParse(tempRow[varname].ToString(), out valueOld);

                uSdM uIn = component.getPropertyFormat(this, varname);
                uSdM uOut = getSdM(varname, 0);
                if (uIn != uOut)
                    tempRow[varname] = SdM.Convert(uIn, uOut, value);
                else tempRow[varname] = value;
                csiFlagsAttribute ca = getFlagsAttribute(varname);
                if (!Object.Equals(ca, null))
                {
                    if (!bNotModifyTable)
                    {
                        if (ca.bModify)
                            component.setModified(this.csiType(), true);
                    }


                    if (ca.bCalculate)
                        if (!value.Equals(valueOld))
                            component.bCalculate = true;
                }
                else
                {
                    if (valueOld != value)
                    {
                        component.setModified(this.csiType(), true);
                    }
                }
            }


        }
        /// <summary>
        /// setta il campo di tipo intero
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <param name="value">valore</param>
        public void setVar(string varname, int value)
        {
            setVar(varname, value.ToString());
        }



        /// <summary>
        /// setta il campo di tipo bool
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <param name="value">valore</param>
        public void setVar(string varname, bool value)
        {
            setVar(varname, value.ToString());
        }

        /// <summary>
        /// setta il campo e restituisce il valore
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <param name="value">valore</param>
        public double setVarD(string varname, double value)
        {
            setVar(varname, value, true);
            return value;
        }

        /// <summary>
        /// setta il campo e restituisce il valore
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <param name="value">valore intero</param>
        /// <returns></returns>
        public int setVarI(string varname, int value)
        {
            setVar(varname, value, true);
            return value;
        }
        /// <summary>
        /// setta il campo e restituisce il valore
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <param name="value">valore</param>
        /// <returns></returns>
        public bool setVarB(string varname, bool value)
        {
            setVar(varname, value, true);
            return value;
        }
        /// <summary>
        /// setta il campo e restituisce il valore
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <param name="value">valore</param>
        /// <returns></returns>
        public string setVarS(string varname, string value)
        {
            setVar(varname, value, true);
            return value;
        }


        /// <summary>
        /// setta una variabile, con verifica di range
        /// </summary>
        /// <param name="varname">campo del database</param>
        /// <param name="value">valore</param>
        public void setVarRange(string varname, double value)
        {
            if (checkRange(varname, value))
                setVar(varname, value);
            else showRange(varname);
        }

        /// <summary>
        /// converte il criteri di path da windows a unix
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        public void setVarSwapPath(string varname, string value)
        {

            Regex regex = new Regex(@"\ {1}\[{1}[\w|\.|\\|\:]*\]{1}");
            Match match = regex.Match(value);
            if (match.Success)
                value = match.Value.Substring(2, match.Value.Length - 3) + "\\" + value.Substring(0, match.Index);
            setVar(varname, value);
        }




        /// <summary>
        /// restituisce il valore della lista s2 degli oggetti
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string getVarS2(string varName, string[] list)
        {
            string value = getVarS(varName);
            for (int i = 1; i <= list.Length; i++)
                if (list[i - 1] == value) return value;
            return list[0];
        }
        /// <summary>
        /// setta il valore della lista s2 degli oggetti
        /// </summary>
        /// <param name="value"></param>
        public void setVar(string varName, string[] list, string value)
        {
            for (int i = 1; i <= list.Length; i++)
                if (list[i - 1] == value) setVar(varName, list[i - 1]);
        }



        #endregion
        #region DRAW


        /// <summary>
        /// mediante ridisegno indicizzato
        /// </summary>
        /// <param name="mode">modalità di vista</param>
        public virtual void redraw(csiDrawMode mode)
        {

            if (mode != null)
            {
                this.removeFromDraw(mode.cadView);
                draw(mode);
                mode.cadView.redraw();
            }

        }


        /// <summary>
        /// mediante ridisegno indicizzato
        /// </summary>
        /// <param name="sender">emittente</param>
        public virtual void redraw(object sender)
        {

            if (sender.ToString().Equals("edsForms.edsCADView"))
                redraw(((IEdsCADView)sender).getCsiDrawMode());



        }
        /// <summary>
        /// mediante ridisegno indicizzato in tutte le viste
        /// </summary>
        public virtual void redraw()
        {

            foreach (IEdsView v in component.views)
                if (v.getTypeView() == (int)csiWindowType.cw_cad)
                {
                    IEdsCADView cadview = v as IEdsCADView;
                    csiDrawMode mode = cadview.getCsiDrawMode();
                    this.removeFromDraw(mode.cadView);
                    draw(mode);
                    mode.cadView.redraw();
                }

        }


        /// <summary>
        /// mediante ridisegno indicizzato
        /// </summary>
        /// <param name="cadview">vista</param>
        public virtual void redraw(IEdsCADView cadview)
        {

            foreach (IEdsView v in component.views)
                if (v.getTypeView() == (int)csiWindowType.cw_cad)
                {
                    IEdsCADView cadview2 = v as IEdsCADView;
                    csiDrawMode mode = cadview2.getCsiDrawMode();
                    if (mode.Equals(cadview.getCsiDrawMode()))
                    {
                        this.removeFromDraw(mode.cadView);
                        draw(mode);
                        mode.cadView.redraw();
                    }
                }

        }




        /// <summary>
        /// mediante ridisegno indicizzato
        /// </summary>
        /// <param name="mode">modalità di vista</param>
        public virtual void redraw(IEdsCADView cadview, int drawmode_new)
        {

            foreach (IEdsView v in component.views)
                if (v.getTypeView() == (int)csiWindowType.cw_cad)
                {
                    IEdsCADView cadview2 = v as IEdsCADView;
                    csiDrawMode mode = cadview2.getCsiDrawMode();
                    if (mode.Equals(cadview.getCsiDrawMode()))
                    {
                        this.removeFromDraw(mode.cadView);
                        mode.drawmode = drawmode_new;
                        draw(mode);
                        mode.cadView.redraw();
                    }
                }

        }

        /// <summary>
        /// rimuove dalla vista
        /// </summary>
        public virtual void removeFromDraw()
        {

            foreach (IEdsView v in component.views)
                if (v.getTypeView() == (int)csiWindowType.cw_cad)
                {
                    IEdsCADView cadview2 = v as IEdsCADView;
                    csiDrawMode mode = cadview2.getCsiDrawMode();
                    this.removeFromDraw(mode.cadView);
                    mode.cadView.redraw();
                }

        }



        /// <summary>
        /// rimuove dalla vista settando a null il riferimento all id relativo noto
        /// </summary>
        /// <param name="cadview"></param>
        public virtual void removeFromDraw(IEdsCADView cadview)
        {
            cadview.removeLink(this.csiType(), this.ID);
        }

        /// <summary>
        /// disegna il riferimento grafico inserito
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="objRef"></param>
        public virtual void drawReference(csiDrawMode mode, csiReference objRef)
        {

        }

        /// <summary>
        /// restituisce il blockref
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public virtual string getBlockRef(int drawmode)
        {
            return "";
        }

        /// <summary>
        /// restituisce il blockref in modalità drawmode
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public virtual string getBlockRef(csiDrawMode drawmode, string blockName)
        {
            return "";
        }
        /// <summary>
        /// restituisce il blockinsert
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns>restituisce x, y, rotation</returns>
        public virtual double[] getBlockInsert(int drawmode)
        {
            double[] result = { 1.0, 1.0, 0.0 };
            return result;
        }



        /// <summary>
        /// restituisce la posiziome del child
        /// </summary>
        /// <returns></returns>
        public virtual csiRifInfo getChildRif()
        {
            return new csiRifInfo(0, 0, 0, 1, 0);
        }

        /// <summary>
        /// restituisce la posiziome del child
        /// </summary>
        /// <returns></returns>
        public virtual csiRifInfo getChildRif(csiDrawMode mode)
        {
            return new csiRifInfo(0, 0, 0, 1, 0);
        }

        /// <summary>
        /// restituisce la posiziome del child
        /// </summary>
        /// <returns></returns>
        public virtual csiRifInfo getChildRif(double x, double y)
        {
            return getChildRif();
        }
        /// <summary>
        /// restituisce la posiziome del child elem con riferimento a this
        /// </summary>
        /// <returns></returns>
        public virtual csiRifInfo getChildRif(csiObject elem)
        {
            return getChildRif();
        }
        /// <summary>
        /// restituisce la posiziome di this
        /// </summary>
        /// <returns></returns>
        public virtual csiRifInfo getRif()
        {
            return new csiRifInfo(0, 0, 0, 1, 0);
        }

        /// <summary>
        /// distanza dell'oggetto dal X-Y passati come parametri
        /// </summary>
        /// <returns></returns>
        public virtual csiRifInfo getRif(double x, double y)
        {
            return getRif();
        }



        /// <summary>
        /// restituisce la posiziome di this rispetto all'oggetto visto come parametro
        /// </summary>
        /// <returns></returns>
        public virtual csiRifInfo getRif(csiObject objView)
        {

            csiObject current = this;
            csiObject parent = null;
            csiRifInfo t = new csiRifInfo(0, 0, 0, 1, 0);
            if (objView.csiType() == current.csiType())
                return t;

            if (Object.Equals(this.getParent(), null) &&
               Object.Equals(objView.getParent(), null))
                return t;


            // walking mediante parent
            do
            {
                if (!object.Equals(current.parent, null) && current.parent.Contains('.'))
                    parent = csiObjectLink.getCsiObject(this.component, current.parent);
                else if (!object.Equals(current.csiParentRelation(), null))
                {

                    if (current.csiParentRelation()[0].StartsWith("$"))
                    {
                        string propName = current.csiParentRelation()[0].Substring(1);
                        parent = component.getObject(current.csiParent(), propName, current.csiParentRelation()[1]);
                    }
                    else
                        parent = component.getObject(current.csiParent(), current.csiParentRelation()[1], current.getVarS(current.csiParentRelation()[0]), false);
                }

                else
                {
                    if (current.csiType() == (int)csiTypes.CSI_CLIPPING)
                    {
                        parent = component.getObject(current.csiType(), 1);
                        objView = parent;
                        break;
                    }

                    parent = component.getObject(current.csiParent(), 1);
                }
                if (Object.Equals(parent, null))
                {
                    break;
                }


                point3D p = parent.getBasePoint();
                t.x += p.x;
                t.y += p.y;
                t.z += p.z;



                current = parent;
            } while (parent.csiType() != objView.csiType());

            if (!(current.csiType() == objView.csiType()))
            {
                csiRifInfo oppo = objView.getRif(current);

                t.x -= oppo.x;
                t.y -= oppo.y;
                t.z -= oppo.z;

                return t;
            }

            return t;
        }


        /// <summary>
        /// restituisce la posiziome di this rispetto all'oggetto visto come parametro
        /// </summary>
        /// <returns></returns>
        public virtual csiRifInfo getRif(csiObject objView, csiDrawMode mode)
        {
            return new csiRifInfo(0, 0, 0, 1, 0);
        }


        /// <summary>
        /// restituisce la coordinata del punto per il modello in analisi. (Non quella per la visualizzazione 2D)
        /// </summary>
        /// <returns></returns>
        public virtual point3D getAbsPoint()
        {
            point3D pt = new point3D(0, 0, 0);
            return pt;
        }



        /// <summary>
        /// restituisce la coordinata X Y Z locale per questa instanza di csiObject
        /// </summary>
        /// <returns></returns>
        public virtual point3D getBasePoint()
        {
            point3D pt = new point3D(0, 0, 0);
            return pt;
        }
        /// <summary>
        /// restituisce la coordinata X Y Z con riferimento a partName
        /// </summary>
        /// <returns></returns>
        public virtual point3D getBasePoint(string partName)
        {
            point3D pt = this.getBasePoint();

            return pt;
        }


        /// <summary>
        /// restituisce la coordinata con riferimento al padre
        /// </summary>
        /// <param name="csiObj">csiObject (superiore)</param>
        /// <param name="pt">coordinate sul' sistema locale dell'oggetto superiore</param>
        /// <returns></returns>
        public virtual point3D getGlobalCoords(csiObject csiObj, point3D pt)
        {
            return null;
        }


        /// <summary>
        /// restituisce la coordinata con riferimento al padre per modalità vista
        /// </summary>
        /// <param name="csiObj">csiObject (superiore)</param>
        /// <param name="pt">coordinate sul' sistema locale dell'oggetto superiore</param>
        /// <returns></returns>
        public virtual point3D getGlobalCoords(csiDrawMode mode, csiObject csiObj, point3D pt)
        {
            return null;
        }

        /// <summary>
        /// restituisce la coordinata Z dato ascissa e ordinata in unità di misura x, y, z 
        /// </summary>
        /// <param name="x">ascissa</param>
        /// <param name="y">ordinata</param>
        public virtual double getZ(double x, double y, uSdM u, bool bFast)
        {
            return 0;
        }


        /// <summary>
        /// restituisce la stringa di coordinate prefissata
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public virtual string getLabelCoords(csiDrawMode mode, double x, double y)
        {
            return "";
        }

        /// <summary>
        /// restituisce la stringa di coordinate addizionale preferazioni utente
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public virtual string getLabelCoordsExtra(csiDrawMode mode, double x, double y)
        {
            return "";
        }
        /// <summary>
        /// restituisce la db datarow rerefferenziata
        /// </summary>
        /// <returns></returns>
        public virtual DataRow getDataRow()
        {
            return this.row;
        }

        /// <summary>
        /// crea la struttura di data row (per tenerla in memoria)
        /// </summary>
        public virtual void createDataRow()
        {
            createDataRow(false);
        }
        /// <summary>
        /// crea la struttura di data row (per tenerla in memoria) e flag se forzare azione
        /// </summary>
        public virtual void createDataRow(bool bRicreate)
        {
            if (!Object.Equals(row, null) && !bRicreate)
                return;                         // già esiste row

            DataTable dt = component.getDataTable(this.csiType());
            if (Object.Equals(dt, null)) return; // non esiste la tabella

            row = dt.NewRow();              // genero una row (di informazioni) 

            System.Reflection.PropertyInfo[] props = this.getProperties();
            for (int i = 1; i <= props.Length; i++)
            {
                if (i > row.ItemArray.Length)
                {
                    continue;
                }

                int index = dt.Columns.IndexOf(props[i - 1].Name);
                if (index == -1) continue;
                if (row[index].GetType().FullName.Equals("System.DBNull"))
                {
                    if (props[i - 1].PropertyType == typeof(System.Double))
                        row[index] = 0;
                    else if (props[i - 1].PropertyType == typeof(int))
                        row[index] = 0;
                    else if (props[i - 1].PropertyType == typeof(System.DateTime))
                        row[index] = DateTime.Today;
                    else if (props[i - 1].PropertyType == typeof(System.Int32))
                        row[index] = 0;

                    else
                    {
                        try
                        {
                            row[index] = "";
                        }
                        catch
                        {
                            row[index] = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// restituisce la lista di relazioni con gli oggetti correlati
        /// </summary>
        /// <returns></returns>
        public virtual List<csiObjectRelationShip> getRelationShips()
        {
            return null;
        }



        /// <summary>
        /// logica di controllo per primary key
        /// </summary>
        /// <returns></returns>
        public bool checkPrimaryKey(string propertyName, object value)
        {
            string primarykey = (string)value;
            if (primarykey.Equals("")) return false;
            if (primarykey.Length > 50) return false;
            Regex test = new Regex("[^a-zA-Z0-9+._-]");
            if (test.IsMatch(primarykey)) return false;
            return true;
        }


        /// <summary>
        /// messaggio per aiutare l'utente a inserire la primary key corretta
        /// </summary>
        /// <returns></returns>
        public void showPrimaryKey(string propertyName)
        {
            csiActionCommand b = new csiActionCommand(this.component, this);
            b.ShowMessage("Valore non valido: deve essere alfanumerico di max 20 caratteri e non già utilizzato");
        }



        /// <summary>
        /// comanda la sincronizzazione dell'array di data coi container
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
        /// restituisce le proprietà della classe con un solo indice
        /// </summary>
        /// <returns></returns>
        public virtual System.Reflection.PropertyInfo[] getProperties()
        {
            return this.GetType().GetProperties();
        }

        /// <summary>
        /// customizzazione property list
        /// </summary>
        public virtual void setProperties()
        {
        }

        /// <summary>
        /// restituisce il numero di proprietà
        /// </summary>
        /// <returns></returns>
        public virtual int getNProperties()
        {
            Type tipo = this.GetType();
            return tipo.GetProperties().Length;
        }

        /// <summary>
        /// restituisce l'indice corrispondente alla proprietà specificata
        /// </summary>
        /// <param name="Name">nome</param>
        /// <returns></returns>
        public virtual int getPropertyIndex(string Name)
        {
            Type tipo = this.GetType();
            System.Reflection.PropertyInfo[] props = tipo.GetProperties();
            for (int i = 1; i <= props.Length; i++)
                if (props[i - 1].Name == Name) return i - 1;
            return -1;
        }
        /// <summary>
        /// verifica presenza relativa proprietà
        /// </summary>
        /// <returns></returns>
        public bool existProperty(string Name)
        {
            return getPropertyIndex(Name) > -1;
        }
        /// <summary>
        /// restituisce il tipo di carattere e NULL per proprietà inesistente
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public virtual Type getPropertyType(string Name)
        {
            Type tipo = this.GetType();
            System.Reflection.PropertyInfo prop = tipo.GetProperty(Name);
            if (!object.Equals(prop, null))
                return prop.PropertyType;
            else return null;
        }

        /// <summary>
        /// restituisce il nome della proprietà con indice
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public virtual string getPropertyName(int i)
        {
            System.Reflection.PropertyInfo[] props = this.GetType().GetProperties();
            return props[i - 1].Name;
        }
        /// <summary>
        /// restituisce il tipo della proprietà con indice
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public virtual Type getPropertyType(int i)
        {
            System.Reflection.PropertyInfo[] props = this.GetType().GetProperties();

            return props[i - 1].PropertyType;
        }
        /// <summary>
        /// restituisce il corrispondente valore della proprietà con indice i
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public virtual string getPropertyValue(int i)
        {
            System.Reflection.PropertyInfo[] props = this.GetType().GetProperties();
            try
            {
                object valueo = props[i - 1].GetValue(this, null);
                return Convert.ToString(valueo);
            }
            catch
            {
                return "";
            }
        }


        /// <summary>
        /// restituisce il corrispondente valore della proprietà con nome Name
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public virtual string getPropertyValue(string Name)
        {
            int i = getPropertyIndex(Name);
            if (i != -1)
                return getPropertyValue(i + 1);
            // cerca  tra le estese
            else return component.getExtendedProperty(this, Name, "");

        }
        /// <summary>
        /// restituisce il corrispondente valore della proprietà con nome Name come object
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public virtual object getPropertyObject(string Name)
        {
            int i = getPropertyIndex(Name);
            if (i != -1)
            {
                System.Reflection.PropertyInfo[] props = this.GetType().GetProperties();
                return props[i].GetValue(this, null);
            }
            else return null;

        }

        /// <summary>
        /// restituisce il range dell'attributo in caso sia presente, null in caso contrario
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual string getRangeAttribute(string propertyName)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperty(propertyName);
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("RangeAttribute"))
                        return ((RangeAttribute)a).range;

                return null;
            }
            return null;
        }

        /// <summary>
        /// restituisce il campo di tipo csiFlagsAttribute
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual csiFlagsAttribute getFlagsAttribute(string propertyName)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperty(propertyName);
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("csiFlagsAttribute"))
                        return (csiFlagsAttribute)a;

                return null;
            }
            return null;
        }

        /// <summary>
        /// restituisce il range dell'attributo in caso sia presente per la proprietà all'indice corrente
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual string getRangeAttribute(int propertyIndex)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperties()[propertyIndex - 1];
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("RangeAttribute"))
                        return ((RangeAttribute)a).range;

                return null;
            }
            return null;

        }

        /// <summary>
        /// restituisce true la proprietà all'indice corrente è di tipo FilterColorAttribute
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual bool getFilterColorAttribute(int propertyIndex)
        {

            System.Reflection.PropertyInfo prop = this.GetType().GetProperties()[propertyIndex - 1];
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("FilterColorAttribute"))
                        return ((FilterColorAttribute)a).bActive;

                return false;
            }
            return false;
        }
        /// <summary>
        /// restituisce true la proprietà all'indice corrente è di tipo JsonAttribute
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual bool getJsonAttribute(int propertyIndex)
        {

            System.Reflection.PropertyInfo prop = this.GetType().GetProperties()[propertyIndex - 1];
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("JsonAttribute"))
                        return ((JsonAttribute)a).bActive;

                return false;
            }
            return false;
        }


        /// <summary>
        /// restituisce il può in caso sia presente, null in caso contrario
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual string getDescriptionAttribute(string propertyName)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperty(propertyName);
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("DescriptionAttribute"))
                        return ((System.ComponentModel.DescriptionAttribute)a).Description;

                return null;
            }
            return null;

        }

        public virtual string getDBNoColumnAttribute(string propertyName)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperty(propertyName);
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("DBAttribute"))
                        return ((System.ComponentModel.DescriptionAttribute)a).Description;

                return null;
            }
            return null;

        }


        public virtual string getConverterAttribute(string propertyName)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperty(propertyName);
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("TypeConverterAttribute"))
                        return ((System.ComponentModel.TypeConverterAttribute)a).ConverterTypeName;

                return null;
            }
            return null;

        }


        /// <summary>
        /// restituisce il descrittore di proprietà per l'indice
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual string getDescriptionAttribute(int propertyIndex)
        {
            bool bTranslate = !component.language.Equals("") && this.language() != component.language;

            System.Reflection.PropertyInfo prop = this.GetType().GetProperties()[propertyIndex - 1];
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("DescriptionAttribute"))
                    {
                        string descr = ((System.ComponentModel.DescriptionAttribute)a).Description;
                        // traduco la descrizione
                        if (bTranslate)
                            descr = component.translateDescription(this.objectName() + "." + prop.Name, descr);
                        return descr;
                    }

                return null;
            }
            return null;

        }

        /// <summary>
        /// restituisce il descrittore di proprietà per il nome proprietà
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual string getDisplayNameAttribute(string propertyName)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperty(propertyName);
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("DisplayNameAttribute"))
                        return ((System.ComponentModel.DisplayNameAttribute)a).DisplayName;

                return null;
            }
            return null;

        }


        /// <summary>
        /// restituisce il descrittore di proprietà per l'indice
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual string getDisplayNameAttribute(int propertyIndex)
        {
            bool bTranslate = !component.language.Equals("") && this.language() != component.language;

            System.Reflection.PropertyInfo prop = this.GetType().GetProperties()[propertyIndex - 1];
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("DisplayNameAttribute"))
                    {
                        string displayName = ((System.ComponentModel.DisplayNameAttribute)a).DisplayName;
                        // traduco la descrizione
                        if (bTranslate)
                            displayName = component.translateDisplayName(this.objectName() + "." + prop.Name, displayName);
                        return displayName;
                    }

                return null;
            }
            return null;

        }

        /// <summary>
        /// restituisce readonly per la proprietà all'indice
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual bool isReadOnlyProperty(int propertyIndex)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperties()[propertyIndex - 1];
            if (!Object.Equals(prop, null))
            {
                return !prop.CanWrite;
            }
            return false;

        }

        /// <summary>
        /// restituisce true per la proprietà all'indice che ha attributo di esistenza
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual bool getBrowsableAttribute(int propertyIndex)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperties()[propertyIndex - 1];
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("BrowsableAttribute"))
                        return ((System.ComponentModel.BrowsableAttribute)a).Browsable;

                return true;
            }
            return true;

        }

        /// <summary>
        /// restituisce il nome della variabile utilizzata in libraria per la proprietà all'indice
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual string getCsiVarAttribute(int propertyIndex)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperties()[propertyIndex - 1];
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("csiVarAttribute"))
                        return ((csiVarAttribute)a).csivar;

                return null;
            }
            return null;

        }

        /// <summary>
        /// restituisce il tipo di riferimento per la modalità ComboList indirizzata alla variabile idx
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual int getRefTypeAttribute(int propertyIndex)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperties()[propertyIndex - 1];
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("RefKeyAttribute"))
                        return ((RefKeyAttribute)a).refType;

                return 0;
            }
            return 0;

        }



        /// <summary>
        /// restituisce il tipo di riferimento per la modalità ComboList indirizzata alla variabile idx
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual string getRefValueAttribute(int propertyIndex)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperties()[propertyIndex - 1];
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("RefKeyAttribute"))
                        return ((RefKeyAttribute)a).refValue;

                return "";
            }
            return "";

        }

        /// <summary>
        /// restituisce il tipo di riferimento per la modalità ComboList indirizzata alla variabile idx
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual int getRefTypeAttribute(string propertyName)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperty(propertyName);
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("RefKeyAttribute"))
                        return ((RefKeyAttribute)a).refType;

                return 0;
            }
            return 0;

        }


        /// <summary>
        /// restituisce il tipo di riferimento per la modalità ComboList indirizzata alla variabile idx
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual csiRefreshMode getRefreshAttribute(string propertyName)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperty(propertyName);
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("RefreshAttribute"))
                        return ((RefreshAttribute)a).mode;

                return new csiRefreshMode(false, false, false);
            }
            return new csiRefreshMode(false, false, false);

        }



        /// <summary>
        /// restituisce il valore di riferimento per la modalità ComboList eventualmente indirizzata alla variabile idx (fissa valore)
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual string getRefValueAttribute(string propertyName)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperty(propertyName);
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("RefKeyAttribute"))
                        return ((RefKeyAttribute)a).refValue;

                return "";
            }
            return "";

        }

        /// <summary>
        /// restituisce la posizione di una proprietà per la composizione della griglia di dataEdit. 0 per proprietà in finale, -1 per proprietà scartata
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual int getPropPositionAttribute(int propertyIndex)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperties()[propertyIndex - 1];
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("PositionAttribute"))
                        return ((PositionAttribute)a).prop_pos;

                return -1;
            }
            return -1;

        }

        /// <summary>
        /// restituisce la posizione di una proprietà per la composizione della lista nell'EXPLORER
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual int getListPositionAttribute(int propertyIndex)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperties()[propertyIndex - 1];
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("PositionAttribute"))
                        return ((PositionAttribute)a).list_pos;

                return -1;
            }
            return -1;


        }


        /// <summary>
        /// restituisce la posizione di una proprietà per la composizione della lista nella Maschera di Modifica
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual int getListModifyPositionAttribute(int propertyIndex)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperties()[propertyIndex - 1];
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("PositionAttribute"))
                        return ((PositionAttribute)a).modlist_pos;

                return -1;
            }
            return -1;

        }

        /// <summary>
        /// restituisce l'unità di misura dell'attributo in caso sia presente, null in caso contrario
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual uSdM getSdM(string propertyName, int mode)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperty(propertyName);
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("SdMAttribute"))
                    {
                        if (mode == 0) return ((SdMAttribute)a).si;
                        else return ((SdMAttribute)a).sa;
                    }

                return uSdM.undefined;
            }
            return uSdM.undefined;

        }

        /// <summary>
        /// restituisce l'unità di misura dell'attributo x l'indice corrente
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual uSdM getSdM(int propertyIndex, int mode)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperties()[propertyIndex - 1];
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("SdMAttribute"))
                    {
                        if (mode == 0) return ((SdMAttribute)a).si;
                        else return ((SdMAttribute)a).sa;
                    }

                return uSdM.undefined;
            }
            return uSdM.undefined;

        }



        public virtual int getDec(string propertyName)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperty(propertyName);
            if (!Object.Equals(prop, null))
            {
                object[] attributes = prop.GetCustomAttributes(false);
                foreach (object a in attributes)
                    if (a.GetType().Name.Equals("DecimalAttribute"))
                        return ((DecimalAttribute)a).dec;

                return 2;
            }
            return 2;

        }
        #endregion
        #region PROPERTY
        /// <summary>
        /// restituisce la defaultCategoriaTipologia del tipo
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        public string defaultTipologia
        {
            get
            {
                return getVarS("defaultTipologia");
            }
            set
            {
                setVar("defaultTipologia", value);
            }
        }

        /// <summary>
        /// restituisce il "ID"
        /// </summary>
        [Description("ID")]
        [Category("A) Generale")]
        [Browsable(false)]
        public int ID
        {
            get
            {
                if (object.Equals(row, null)) return 0;

                object value = getVar("ID");
                if (!Object.Equals(value, null))
                {
                    Type tipo = value.GetType();
                    if (!Object.Equals(tipo, null))
                        if (tipo.Name == "DBNull")   // NON DEVE ESISTERE
                            setVar("ID", index);
                }
                return getVarI("ID");
            }
            set
            {
                setVar("ID", value);
            }
        }








        /// <summary>
        /// restituisce il "Pos"
        /// </summary>
        [Browsable(false)]
        public int Pos
        {
            get
            {
                return getVarI("Pos");
            }
            set
            {
                setVar("Pos", value);
            }
        }

        /// <summary>
        /// restituisce l'UpdateDraw
        /// </summary>
        [Browsable(false)]
        public bool UpdateDraw
        {
            get
            {
                return getVarB("UpdateDraw");
            }
            set
            {
                setVar("UpdateDraw", value);
            }
        }

        /// <summary>
        /// restituisce il "parent"
        /// </summary>
        [Browsable(false)]
        public string parent
        {
            get
            {
                return getVarS("parent");
            }

        }

        /// <summary>
        /// restituisce il selected
        /// </summary>
        [Browsable(false)]
        public bool selected
        {
            get
            {
                return getVarB("selected");

            }

        }
        /// <summary>
        /// restituisce la stringa di collegamento ID a input o calc
        /// </summary>
        [Browsable(false)]
        public string Link
        {
            get
            {
                return getVarS("Link");
            }
            set
            {
                setVar("Link", value);
            }
        }

        /// <summary>
        /// restituisce la stringa di collegamento ID a input o calc
        /// </summary>
        [Browsable(false)]
        public string iCalc
        {
            get
            {
                return getVarS("iCalc");
            }
            set
            {
                setVar("iCalc", value);
            }
        }



        /// <summary>
        /// restituisce la lista di costruzione coordinate per calcolo oggetti
        /// </summary>
        /// <returns></returns>
        public virtual point3D[] loadCoords(int drawmode)
        {
            return null;
        }

        /// <summary>
        /// salva la lista di coordinate perilcalcolo oggetti
        /// </summary>
        /// <param name="mode"></param>
        public virtual void saveCoords(int drawmode, point3D[] coords)
        {

        }

        /// <summary>
        /// restituisce la lista di costruzione coordinate per calcolo oggetti
        /// </summary>
        /// <returns></returns>
        public virtual point3D[] loadCoords(string varname)
        {
            return null;
        }

        /// <summary>
        /// restituisce la lista di costruzione coordinate per calcolo oggetti
        /// </summary>
        /// <returns></returns>
        public virtual point3D[] loadCoords(string varname, double scale)
        {
            if (scale == 1.0)
                return loadCoords(varname);

            point3D[] coordsU = loadCoords(varname);

            if (Object.Equals(coordsU, null))
                return null;

            foreach (point3D pt in coordsU)
            {
                pt.x = pt.x / scale;
                pt.y = pt.y / scale;

            }
            return coordsU;
        }

        /// <summary>
        /// salva la lista di coordinate perilcalcolo oggetti
        /// </summary>
        /// <param name="mode"></param>
        public virtual void saveCoords(string varname, point3D[] coords)
        {
        }

        #endregion


        /// <summary>
        /// verifica valore di input per proprietà con range se il valore è in range
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool checkRange(string propertyName, object value)
        {
            if (index == 0) return true; // oggetto in insert: non controlla
            string range = getRangeAttribute(propertyName);
            if (!Object.Equals(range, null))
                if (!range.Equals(""))
                {
                    return csiRange.inRange(range, (double)value);
                }
            return true;
        }


        /// <summary>
        /// verifica valore di input per proprietà (double) con range se il valore è in range
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool checkRange(string propertyName, double value)
        {
            if (index == 0) return true; // oggetto in insert: non controlla
            string range = getRangeAttribute(propertyName);
            if (!Object.Equals(range, null))
                if (!range.Equals(""))
                {
                    return csiRange.inRange(range, (double)value);
                }
            return true;
        }

        /// <summary>
        /// verifica valore di input per proprietà (int) con range se il valore è in range
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool checkRange(string propertyName, int value)
        {
            if (index == 0) return true; // oggetto in insert: non controlla
            string range = getRangeAttribute(propertyName);
            if (!Object.Equals(range, null))
                if (!range.Equals(""))
                {
                    return csiRange.inRange(range, value);
                }
            return true;
        }

        /// <summary>
        /// mostra messaggio che informa dell'errore di range per l'oggetto corrente
        /// </summary>
        /// <param name="propertyName"></param>
        public void showRange(string propertyName)
        {
            csiActionCommand b = new csiActionCommand(component, this);
            b.ShowMessage("Range non valido: " + getRangeAttribute(propertyName) + " (" + this.objectName() + "." + propertyName + ")");
        }


        /// <summary>
        /// restituisce la stringa indicata in caso il campo corrispondente risulta vuoto e restituisce questo valore.
        /// Nel caso il campo corrispondente contiene la stringa 0 oppure null viene ripristinato il valore stringa indicato.
        /// </summary>
        /// <param name="varname">nome campo nell'oggetto</param>
        /// <param name="defaultvalue">valore di default</param>
        /// <returns></returns>
        public string getCheckString(string varname, string defaultvalue)
        {
            string value = getVarS(varname);

            if (value.Equals("") || (value.Equals("0") && !object.Equals(defaultvalue, null)))
            {
                value = defaultvalue;
                syncronize(false);
                setVar(varname, value);
                syncronize(true);
            }
            return value;
        }


        /// <summary>
        /// restituisce la stringa indicata in caso il campo corrispondente risulta vuoto e restituisce questo valore.
        /// Nel caso il campo corrispondente contiene la stringa 0 oppure null viene ripristinato il valore stringa indicato.
        /// </summary>
        /// <param name="varname">nome campo nell'oggetto</param>
        /// <param name="defaultListvalue">valori di default</param>
        /// <returns></returns>
        public string getCheckString(string varname, string[] defaultListvalue)
        {
            if (object.Equals(defaultListvalue, null) || defaultListvalue.Length == 0)
                return "(non assegnato)";


            return getCheckString(varname, defaultListvalue[0]);
        }





        /// <summary>
        /// restituisce il valore double indicato in caso il campo corrispondente risulta vuoto e restituisce questo valore.
        /// Nel caso il campo corrispondente contiene la stringa 0 oppure null viene ripristinato il valore double indicato.
        /// </summary>
        /// <param name="varname">nome campo nell'oggetto</param>
        /// <param name="defaultvalue">valore di default</param>
        public double getCheckDouble(string varname, double defaultvalue)
        {
            string value = getVarS(varname);

            if (value.Equals("") || value.Equals("0"))
            {
                syncronize(false);
                setVar(varname, defaultvalue);
                syncronize(true);
            }



            return getVarD(varname);
        }


        /// <summary>
        /// restituisce il valore intero indicato in caso il campo corrispondente risulta vuoto
        /// </summary>
        /// <param name="varname">nome campo nell'oggetto</param>
        /// <param name="defaultvalue">valore di default</param>
        public int getCheckInt(string varname, int defaultvalue)
        {
            string value = getVarS(varname);

            if (value.Equals("") || value.Equals("0"))
            {
                syncronize(false);
                setVar(varname, defaultvalue);
                syncronize(true);
            }




            return getVarI(varname);
        }

        #region CONTROLLO_CANCELLAZIONE

        /// <summary>
        /// restituisce csiCheck riguardante la possibilità di rimozione
        /// </summary>
        /// <returns></returns>

        public virtual csiCheck canRemove()
        {
            return csiCheck.getTrue();
        }
        #endregion

        #region DATA_TRANSPORT
        /// <summary>
        /// restituisce il filtro per l'apertura di file esterni per l'importazione dei dati
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual string getFilterImportData(int mode)
        {
            string filter = "Punti (Nome;X;Y;Z)|*.csv;*.dat;*.txt";
            if (csiActionCommand.CheckFlag(component, this, "Importazione da GIS", false)
                && component.CanImportShapefile(this.csiType()))
                filter += "|Shapefile|*.shp";
            if (csiActionCommand.CheckFlag(component, this, "Importazione in EXCEL", false)
                && component.CanImportExcel(this.csiType()))
                filter += "|Excel|*.xls*";

            if (component.CanImportLandXML(this.csiType()))
                filter += "|LandXML|*.landxml";
            return filter;
        }


        /// <summary>
        /// restituisce il path di default per l'importazione dati
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual string getDefaultImportDataFolder(int mode)
        {
            return "";
        }


        /// <summary>
        /// restituisce il filtro per l'apertura di file esterni per l'esportazione verso terzi dei dati
        /// </summary>
        /// <returns></returns>
        public virtual string getFilterExportData(int mode)
        {
            string filter = "File di testo|*.csv;*.dat;*.txt";
            if (csiActionCommand.CheckFlag(component, this, "Esportazione verso GIS", false)
                && component.CanExportShapefile(this.csiType()))
                filter += "|Shapefile|*.shp";
            if (csiActionCommand.CheckFlag(component, this, "Esportazione in EXCEL", false)
                && component.CanExportExcel(this.csiType()))
                filter += "|Excel|*.xls*";
            return filter;
        }
        /// <summary>
        /// flag che determina se è prevista la possibilità di caricare dati esterni (.dat, .xls) e abilitare il tools
        /// </summary>
        /// <param name="mode">1 input, 2 txt</param>
        /// <returns></returns>
        public virtual bool canLoadExternalData(int mode)
        {
            return false;
        }
        /// <summary>
        /// flag che determina se è prevista la possibilità di salvare dati esterni (.dat, .xls) e abilitare il tools
        /// </summary>
        /// <param name="mode">1 input, 2 txt</param>
        /// <returns></returns>
        public virtual bool canSaveExternalData(int mode)
        {
            return false;
        }
        /// <summary>
        /// carica i dati da file esterni
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>

        public virtual bool loadExternalData(string filename)
        {
            csiConvert conv = null;
            if (Path.GetExtension(filename).Contains("shp"))
                conv = new csiConvertShp(component);
            else if (Path.GetExtension(filename).Contains("xls"))
                conv = new csiConvertXls(component);
            else if (Path.GetExtension(filename).Contains("landxml"))
                conv = new csiConvertLandXML(component);
            else
                conv = new csiConvertTxt(component);



            if (conv != null)
                return conv.Import(this.csiType(), filename);
            return false;
        }


        /// <summary>
        /// salva i dati da file esterni
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>

        public virtual bool saveExternalData(string filename, string filter)
        {
            csiConvert conv = null;
            if (Path.GetExtension(filename).Contains("shp"))
                conv = new csiConvertShp(component);
            else if (Path.GetExtension(filename).Contains("xls"))
                conv = new csiConvertXls(component);
            else
                conv = new csiConvertTxt(component);



            if (conv != null)
                return conv.Export(this.csiType(), filename);
            return false;
        }
        #endregion
        #region EXPORTAZIONE_MODELLO
        /// <summary>
        /// restituisce l'oggetto come stringa di testo in linguaggio JSON
        /// </summary>
        /// <returns></returns>
        public virtual string toJson()
        {
            StringBuilder strJson = new StringBuilder();
            strJson.AppendLine("{");
            strJson.Append("\"ObjectName\":\"" + this.objectName() + "\"");
            int nprops = this.getNProperties();
            int npropVisible = 0;
            for (int i = 1; i <= nprops; i++)
            {
                if (getJsonAttribute(i))
                {
                    string propName = this.getPropertyName(i);
                    string propVal = jsonEscape(this.getPropertyValue(i));
                    Type typeOf = this.getPropertyType(i);
                    strJson.AppendLine(",");
                    if (typeOf.Name.Equals("Double"))
                        strJson.Append("\"" + propName + "\":" + Convert.ToString(getPropertyObject(propName), CultureInfo.InvariantCulture));
                    else if (typeOf.Name.StartsWith("Int"))
                        strJson.Append("\"" + propName + "\":" + propVal);
                    else if (typeOf.Name.Equals("String"))
                        strJson.Append("\"" + propName + "\":\"" + propVal + "\"");
                    else if (typeOf.Name.Equals("point3D[]"))
                    {
                        strJson.Append("\"" + propName + "\": ");
                        strJson.Append(point3D.ToJsonArray(point3D.makeArray(this.getVarS(propName)), "0.##"));
                    }
                    else strJson.Append("\"" + propName + "\":\"" + propVal + "\"");
                    npropVisible++;
                }
            }
            strJson = this.childrenToJson(strJson);
            strJson.AppendLine("\r\n}");
            return strJson.ToString();
        }

        private static string jsonEscape(string s)
        {
            if (s == null) return "";
            return s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t");
        }


        /// <summary>
        /// crea il nodo xml
        /// </summary>
        /// <param name="doc">documento di riferimento</param>
        /// <param name="node">nodo di partenza</param>
        public virtual void createXMLNode(XmlDocument doc, XmlNode node)
        {
            this.createDataRow();
            if (this.row != null)
            {
                for (int i = 1; i <= this.row.ItemArray.Length; i++)
                {
                    XmlNode xnevent = doc.CreateElement(row.Table.Columns[i - 1].Caption);
                    try
                    {
                        xnevent.InnerText = Convert.ToString(row.ItemArray[i - 1]);
                        node.AppendChild(xnevent);
                    }
                    catch { }
                }
            }
        }





        /// <summary>
        /// scrittura sui valori a partire da stringa xml
        /// </summary>
        /// <param name="doc">documento di riferimento</param>
        /// <param name="node">nodo di partenza</param>
        public virtual void readXMLNode(XmlDocument doc, XmlNode node)
        {

            this.createDataRow();
            this.setDefault();
            if (node != null)
            {
                foreach (XmlNode n in node.ChildNodes)
                {
                    try
                    {
                        Type t = this.getPropertyType(n.Name);
                        if (t == null)
                        {
                            continue;
                        }

                        if (t.Name.Equals("Double"))
                        {
                            double v = Convert.ToDouble(n.InnerText);
                            this.setVarD(n.Name, v);
                        }
                        else if (t.Name.Equals("DateTime"))
                            this.setVar(n.Name, DateTime.Parse(n.InnerText));
                        else this.setVarS(n.Name, n.InnerText);
                    }
                    catch (Exception) { }
                }


            }
        }


        /// <summary>
        /// comportamento per esportazione Html del DataEdit
        /// </summary>
        public virtual void exportHTMLDataEdit(StreamWriter sw, string format)
        {
        }

        /// <summary>
        /// comportamento per esportazione Html del DataList
        /// </summary>
        public virtual void exportHTMLDataList(StreamWriter sw, string format)
        {
        }



        /// <summary>
        /// comportamento per esportazione xml con competenze dei children oggeto per oggetto
        /// </summary>
        /// <param name="writer">writer</param>
        /// <param name="format">formattazione</param>
        public virtual void exportModel(XmlWriter writer, string format)
        {
        }

        /// <summary>
        /// settaggio di proprietà da file .ndb
        /// </summary>
        public virtual void setImportProperty(string key, string value)
        {
            try { this.setVar(key, value); }
            catch { }
        }


		




        /// <summary>
        /// comportamento per creazione del JSON riguardo ai children
        /// </summary>
        /// <param name="strJson"></param>
        /// <returns></returns>
        public virtual StringBuilder childrenToJson(StringBuilder strJson)
        {
            return strJson;
        }

        public double ToDouble(string valueS)
        {
            // cambia la cultuce eper gstire occasinali virgole al posto del punto
            CultureInfo oldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = component.csiCulture;
            double linesep = Convert.ToDouble(valueS);
            System.Threading.Thread.CurrentThread.CurrentCulture = oldCulture;
            return linesep;
        }

        #endregion



		#region CSICHART
		/// <summary>
		/// restituisce la lista delle chart applicabili
		/// </summary>
		/// <returns>stringa con nomi delle chart</returns>
		public virtual string[] getChartList()
		{
			return null;
		}
		/// <summary>
		/// restituisce i dati del chart richiesto
		/// </summary>
		/// <param name="mode">modalità della chart</param>
		/// <returns>dati in forma csiChartData al chiamante</returns>
		public virtual csiChartData getChartData(csiChartMode mode)
		{
			return null;

		}

		#endregion
		#region COPIA
		/// <summary>
		/// restituisce il tipo di oggetto che nel container corrispondente determina la copia degli elementi children dell'oggetto corrente
		/// </summary>
		/// <param name="csiObj"></param>
		public virtual void copyChildrenFrom(csiObject csiObj)
		{


			if (Object.Equals(csiObj, null)) return;
		}

		/// <summary>
		/// metodo per duplicare l'oggetto corrente assegnando dati in base all'oggetto passato (Tree Copia)-- x modalità grafica a 2D = 0, 3D = 1, prf = 2, sez = 3
		/// </summary>
		/// <returns></returns>
		public csiObject clone()
		{

			csiObject obj = component.getObject(this.csiType(), 0);
			obj.createDataRow(true);
			obj.setDefault();
			obj.copyFrom(this);
            obj.index = 0;
			return obj;
		}


        /// <summary>
        /// copia elementi su dest
        /// </summary>
        /// <param name="dest">destinazione</param>
        /// <param name="ot_type">tipo di oggetto</param>
        /// <returns>n. ro oggetti copiati</returns>
        public virtual int copyElements(csiObject dest, int ot_type)
        {
            return 0;

        }

        /// <summary>
        /// cpia gli oggetti contenuti nell'oggetto container
        /// </summary>
        /// <param name="dest"></param>
        public virtual bool copyContainer(csiObject dest)
        {
            // non è container
            return false;
        }


        /// <summary>
        /// copia solo la formattazione
        /// </summary>
        /// <param name="dest">dest</param>
        public virtual void copyFormat(csiObject dest, string options)
        {
            if (!Object.Equals(dest.csiType(), this.csiType()))
                return;

            dest.copyFrom(this);
        }
        #endregion



        #region CALCOLO
        /// <summary>
        /// restituisce il valore modificato da chi lo richiede per alimentare il valore letto
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual double calc(object sender, string varname, double value)
        {
            return value;
        }

        /// <summary>
        /// restituisce il booleano per forzare ricalcolo 
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual bool recalc(string name)
        {
            return false;
        }

        /// <summary>
        /// metodo per forzare il ricalcolo _(equivalente a un dummy getvar x parametro)
        /// </summary>
        public virtual void forcesUpdate()
        {
            return;
        }
        /// <summary>
        /// restituisce il booleano che valuta la superclasss sot_type
        /// </summary>
        /// <param name="sot_type"></param>
        /// <returns></returns>
        public bool isSubClassOf(string sot_type)
        {
            return this.GetType().IsSubclassOf(Type.GetType(sot_type));
        }
        #endregion
        #region SELECT

        /// <summary>
        /// selezione di oggetto mediante colonna e valore
        /// </summary>
        /// <param name="var"></param>
        /// <returns></returns>
        public virtual csiObject selectObject(string var, double value)
        {
            return null;
        }

        /// <summary>
        /// logica di selezione dell'oggetto
        /// </summary>
        /// <returns></returns>
        public virtual csiObject selectLastObject()
        {
            return null;
        }

        /// <summary>
        /// selezione del valore dell'oggetto var con verifica per nome
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual double selectValueObjectByName(string criteria, string name)
        {
            return 0.0;
        }

        /// <summary>
        /// definisce il comportamento "Cerca" per l'oggetto
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual string find(object sender, string varname, string value)
        {
            return value;
        }

        /// <summary>
        /// ricerca nella tabella tipologie, una tipologia che abbia le seguenti caratteristiche
		/// 1 categoria concidente a defaultCategory
		/// 2 campi non nulli o a zero
		/// 3 contenimento della stringa searchtext
        /// </summary>
        /// <param name="searchText"></param>
        /// <returns></returns>
        public virtual csiTipologia findTipologia(string searchText)
        {
            return null;
        }
        #endregion
        #region COMPARE




        /// <summary>
        /// restituisce il compare tra due dataItem ai fini della sequenzializzazione. lo strato supporta sempre comparazione per stringa
        /// </summary>
        /// <param name="obj">oggetto da comparare</param>
        /// <returns></returns>
        public virtual int CompareTo(object obj)
        {
            return -1;
        }
        /// <summary>
        /// restituisce true se i due oggetti hanno stesso tipo e stesso ID
        /// </summary>
        /// <param name="obj">oggetto da comparare</param>
        /// <returns></returns>
        public bool isEqual(csiObject obj)
        {
            return (this.csiType() == obj.csiType() && this.ID == obj.ID);

        }
        #endregion


        #region WIZARD


        /// <summary>
        /// restituisce la configurazione del wizard impostata su tutti gli oggetti 
        /// </summary>
        /// <returns>il risultato del wizard in object</returns>
        public virtual object getWizardData()
        {
            return null;
        }

        /// <summary>
        /// imposta i dati del wizard
        /// </summary>
        /// <param name="data"></param>
        public virtual void setWizardData(object data)
        {

        }


        #endregion
        #region NAV
        /// <summary>
        /// restituisce l'oggetto next dell'oggetto corrente 
        /// </summary>
        /// <returns></returns>
        public virtual csiObject getNext()
        {
            if (index < component.getDataCount(this.csiType()))
                return component.getObject(this.csiType(), index + 1);
            return null;
        }
        /// <summary>
        /// restituisce l'oggetto prec dell'oggetto corrente
        /// </summary>
        /// <returns></returns>
        public virtual csiObject getPrevious()
        {
            if (index > 1)
                return component.getObject(this.csiType(), index - 1);
            return null;
        }
        /// <summary>
        /// restituisce l'oggetto first dell'oggetto corrente
        /// </summary>
        /// <returns></returns>
        public virtual csiObject getFirst()
        {
            if (component.getDataCount(this.csiType()) > 0)
                return component.getObject(this.csiType(), 1);
            return null;
        }
        /// <summary>
        /// restituisce l'oggetto last dell'oggetto corrente
        /// </summary>
        /// <returns></returns>
        public virtual csiObject getLast()
        {

            int n = component.getDataCount(this.csiType());
            if (n > 0)
                return component.getObject(this.csiType(), n);
            return null;
        }

#endregion








        /// <summary>
        /// restituisce una array di tipi csiOOBj secondo query indicata (stabilisce container)
        /// </summary>
        /// <param name="parentObj"></param>
        /// <param name="className"></param>
        /// <returns></returns>
        public virtual object[] getObjects(object parentObj, string className, bool bArchivio)
        {

            csiComponent cc = ((csiObject)parentObj).component;
            object[] temp;
            if (!bArchivio)
            {
                if (!Object.Equals(className, null) && !className.Equals(""))
                {
                    temp = cc.getObjectsFS(this.csiType(), "Categoria Like '" + className.Replace("'", "''") + "%'", "");
                    return temp;
                }
                else
                {
                    temp = cc.getObjects(this.csiType());
                    return temp;
                }
            }
            //tipologia dei tipi di oggetto: filtra il flag bArchivio
            else
            {
                if (!Object.Equals(cc.cmpTipologie, null))
                {
                    if (!Object.Equals(className, null) && !className.Equals(""))
                    {
                        temp = cc.cmpTipologie.getObjectsFS(this.csiType(), "Categoria Like '" + className.Replace("'", "''") + "%'", "");
                        return temp;
                    }
                    else
                    {
                        temp = cc.cmpTipologie.getObjects(this.csiType());
                        return temp;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// restituisce una array di tipi csiOOBj secondo query indicata (stabilisce container)
        /// </summary>
        /// <param name="parentObj"></param>
        /// <returns></returns>
        public virtual object[] getClassObjects(object parentObj, bool bArchivio)
        {
            return null;
        }

        /// <summary>
        /// restituisce la defaultCategoriaTipologia del tipo
        /// </summary>
        /// <returns></returns>
        public virtual string getDefaultTipologia()
        {
            return "";
        }

        /// <summary>
        /// restituisce la defaultTipologia dell'oggetto corrente se valorizzata, altrimenti la categoria di default del tipo
        /// </summary>
        /// <returns></returns>
        public virtual object getDefaultClass(string tipo)
        {
            if (!defaultTipologia.Equals("") && !defaultTipologia.Equals("0"))
                return defaultTipologia;
            else
                return this.component.getTypeObject(this.csiType()).defaultCategoriaTipologia;
        }



        /// <summary>
        /// restituisce la categoria della tipologia corrente
        /// </summary>
        /// <param name="tipo"></param>
        /// <returns></returns>
        public virtual object getCurrentClass(string tipo)
        {
            if (!tipo.Equals("Tipologia"))
                return null;
            else
            {
                csiTipologia tip = null;
                try { tip = ((csiProduct)this).getTipologia(); }
                catch
                {
                    tip = component.getDefaultTipologia(this.csiType());
                }
                if (!Object.Equals(tip, null))
                    return tip.Categoria;
                else
                {
                    return tip;
                }
            }
        }



        /// <summary>
        /// restituisce il flag di archivio
        /// </summary>
        /// <returns></returns>
        public bool isArchivio()
        {
            return component.isArchivio("tipologie");
        }

        /// <summary>
        /// restituisce il nome instance dell'oggetto corrente (overridable)
        /// </summary>
        /// <returns></returns>
        public virtual string instanceName()
        {
            return this.ID.ToString();
        }

        /// <summary>
        /// restituisce lID corrente
        /// </summary>
        /// <returns></returns>
        public int getID()
        {
            return this.ID;
        }


        /// <summary>
        /// restituisce il valore della proprieta ID della riga
        /// </summary>
        /// <returns>il valore della proprieta ID</returns>
        public int getObjID()
        {
            return this.getVarI("ID");
        }



        /// <summary>
        /// inizialiiza gli oggetti calcolati
        /// </summary>
        public virtual void initStatic()
        {
        }

        /// <summary>
        /// restituisce il flag di ignora
        /// </summary>
        /// <returns></returns>
        public virtual bool isDisabilitato()
        {
            return false;
        }

        /// <summary>
        /// restituisce il buffer di scambio cervello-interfaccia o tra cervelli
        /// </summary>
        /// <returns></returns>
        public csiSwapData getSwap()
        {
            return this.swap;
        }




        /// <summary>
        /// restituisce il genitore
        /// </summary>
        /// <returns></returns>
        public virtual csiObject getParent()
        {
            csiObject cparent = null;
            if (!object.Equals(parent, null) && parent.Contains('.'))
                return csiObjectLink.getCsiObject(this.component, this.parent);
            else if (this.csiParent() == (int)csiTypes.CSI_NULL)
                return null;
            else if (!object.Equals(this.csiParentRelation(), null))
            {

                if (this.csiParentRelation()[0].StartsWith("$"))
                {
                    string propName = this.csiParentRelation()[0].Substring(1);
                    cparent = component.getObject(this.csiParent(), propName, this.csiParentRelation()[1]);
                    return cparent;
                }
                else
                {
                    cparent = component.getObject(this.csiParent(), this.csiParentRelation()[1], this.getVarS(this.csiParentRelation()[0]));
                    return cparent;
                }
            }
            else return null;
        }

        /// <summary>
        /// restituisce i limits
        /// </summary>
        /// <returns></returns>
        public virtual double[] getBounds(csiDrawMode mode)
        {
            return null;
        }
        /// <summary>
        /// restituisce il link con tipo e index, per tabellato e tipologie viene restituito il tipo senza index
        /// </summary>
        /// <returns>path in formato path: codifica numerico di tipo, codifica numerica di indice</returns>
        public string getLink()
        {
            return this.csiType().ToString() + "." + this.ID.ToString();
        }
        /// <summary>
        /// restituisce il link con tipo e index, per tabellato e tipologie viene restituito il tipo senza index
        /// </summary>
        /// <returns>path in formato path: codifica numerico di tipo, codifica numerica di indice</returns>
        public string getLink(char ch)
        {
            return this.csiType().ToString() + ch.ToString() + this.ID.ToString();
        }
        public virtual string getLinkName()
        {
            return this.getAssociationName();
        }
        /// <summary>
        /// comportamento iniziale di sistema per inizializzare il risultato
        /// </summary>
        public virtual void initResult()
        {
        }

        /// <summary>
        /// identifica se il tipo ha modalità di scelta alternativa per il nuovo, ad esempio la tipologia
        /// </summary>
        /// <returns></returns>
        public virtual bool isAlternativeNew()
        {
            return false;
        }





        /// <summary>
        /// restituisce la descrizione eventualmente modificata per proprietà e nome property, comportamento evidenziato da FilterValueAttribute
        /// </summary>
        /// <param name="propname"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public virtual string getPropertyDescription(string propname, string description)
        {
            return description;
        }


        /// <summary>
        /// metodo delegato di back.end con listware
        /// </summary>
        /// <param name="keylist"></param>
        /// <returns></returns>
        public virtual string[] getList(string keylist)
        {
            return null;
        }





        /// <summary>
        /// comando di refresh dell'oggetto
        /// </summary>
        public virtual void refresh()
        {
            foreach (IEdsView v in component.views)
                if (v.getTypeView() == (int)csiWindowType.cw_explorer &&
                   v.getObjType() == this.csiType())
                    v.RefreshView();
        }




        /// <summary>
        /// setta e memorizza l'indice corrente per l'oggeto
        /// </summary>
        public void setCurrent()
        {
            component.setCurrentObject(this.csiType(), index);
        }



        /// <summary>
        /// getCurrent dell'oggetto
        /// </summary>
        /// <returns></returns>
        public int getCurrent()
        {
            return component.getCurrentObject(this.csiType());
        }

        /// <summary>
        /// restituisce la stringa del comando di input per l'oggetto corrente, vuoto se non supportato
        /// </summary>
        public virtual string getInsertString()
        {
            return "";
        }
        /// <summary>
        /// setta il valore degli oggetti secondo la programmazione remota
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public virtual bool setData(string[] parameters)
        {

            return false;
        }


        /// <summary>
        /// restituisce il valore della lista degli oggetti
        /// </summary>
        /// <returns></returns>
        public string  getComboList(string varname, string[] list)
        {
            string value = getVarS(varname);
            for (int i = 1; i <= list.Length; i++)
                if (list[i - 1] == value) return value;
            return list[0];
        }
        /// <summary>
        /// setta il valore della lista degli oggetti
        /// </summary>
        /// <param name="value"></param>
        public void setComboList(string varname, string[] list, string value)
        {
            for (int i = 1; i <= list.Length; i++)
                if (list[i - 1] == value) setVar(varname, list[i - 1]);
        }

        /// <summary>
        /// restituisce il valore modalità di archivio [0 tutti] [1 att] [2 non att]
        /// in base alla chiave, transiting per oggetti padre, Express, Smart
        /// </summary>
        /// <returns></returns>
        public virtual int getArchivioMode(string key)
        {
            return (int)csiOggModes.coAll;
        }

        /// <summary>
        /// viene chiamato per ottenere un oggetto opzionale derivato da di tipo tabella con la descrizione della vista corrispondente alla view istanziata
        /// {drow[1]=tabId, drow[1]=configId, drow[2]= arsId, drow[10] = nome vista}
        /// </summary>
        /// <returns>object</returns>
        public virtual object getViewOptionObject(IEdsView view)
        {
            return null;
        }

        /// <summary>
        /// restituisce il flag di abbilitazione di selezione per proprietà Tipologia nel dataEdidt
        /// </summary>
        /// <returns></returns>
        public virtual bool showTipologia()
        {
            return true;
        }

        /// <summary>
        /// mediante il csiObjType consente di stabilire la modifica o meno del modello MCS sulla fase di insert element
        /// </summary>
        /// <returns></returns>
        public virtual bool modifyModelOnInsert()
        {

            return true;
        }

        /// <summary>
        /// mediante il csiObjType consente di stabilire la modifica o meno del modello MCS sulla fase di remove element
        /// </summary>
        /// <returns></returns>
        public virtual bool modifyModelOnRemove()
        {

            return true;
        }

        /// <summary>
        /// restituisce la csiParameter.ParametersList per eventuali oggetti caricati dichiarati all'oggetto
        /// </summary>
        /// <returns></returns>
        public virtual csiParameter.ParametersList getParameters()
        {
            return null;
        }

        /// <summary>
        /// restituisce la viewlist associata all'oggetto per determinare gli rrispondenti della selezione delle viste in plot
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public virtual List<string> getViewMode(int drawmode)
        {
            return null;
        }

        /// <summary>
        /// restituisce l'oggeto in riferimento al "name" passato come riferimento. Il metodo è utilizzato nelle restituzioni String
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="name"></param>
        /// <returns>Oggetto</returns>
        public virtual object getObjectByName(string varname, string name)
        {
            return name;
        }




        /// <summary>
        /// logica di inserimento condizionato dell'oggetto in base alla modalità della vista corrente
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public virtual bool isInsertChildren(int drawmode)
        {

            return drawmode == csiDrawModeType.drawmode_design;
        }

        /// <summary>
        /// logica di inserimento condizionato dell'oggetto in base al contenimento
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public virtual bool isInContainer(csiObject obj)
        {

            return false;
        }
    }
}
