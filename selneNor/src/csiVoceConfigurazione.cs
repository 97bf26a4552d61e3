/*
 * Defines two stored configuration objects: a named configuration of type 156 (csiConfigurazione)
 * and its entries of type 170 (csiVoceConfigurazione). Each entry points back to its parent
 * because its Configurazione field is matched against the parent's Nome. Entries are edited in a
 * property grid whose drop-down choices come from static string arrays that all entries share.
 * init and TipoElemento changes refill those arrays. The configuration offers three commands:
 * browse its own entries, browse the objects of type 253, or build a comparison table by applying
 * each configuration in turn and reading every listed property.
 */
using System;
using System.Collections.Generic;
using System.Data;
using selneNor.core;
using System.ComponentModel;

namespace selneNor
{
    /// <summary>
    /// Oggetto che descrive una voce di un parametro di configurazione
    /// </summary>
    public class csiVoceConfigurazione:csiObject
    {
        /// <summary>
        /// Builds the object at index 0 without calling init, so the shared name and property lists
        /// are not refreshed by this constructor.
        /// </summary>
        public csiVoceConfigurazione(csiComponent component) : base(component, 0) { }
        public csiVoceConfigurazione(csiComponent component, Int32 index) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();
            // Reloads the static name list, shared by every entry, from the Nome field of type 156
            // records, the type that csiConfigurazione reports.
            _ListofConfigurazione = component.fillStringList(_ListofConfigurazione, 156, "Nome",true);
            // Rebuilds the Proprietà choices for the current TipoElemento so the drop-down matches
            // the stored element type.
            onChangeElemento();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies the default object registered for type 170 into this entry; copyFrom casts
            // its argument, so that object must be a csiVoceConfigurazione or an
            // InvalidCastException follows.
            this.copyFrom(component.getObject(csiType()));
        }

        public override string objectName()
        {
            return "VoceConfigurazione";
        }
        public override string objectListName()
        {
            return "VociConfigurazione";
        }
        public override int csiType()
        {
            return 170;
        }
        public override int csiParent()
        {
            return 156;
        }
        /// <summary>
        /// Pairs this object's Configurazione field with the parent's Nome; ExecuteAction filters
        /// the entries of one configuration on the same field.
        /// </summary>
        public override string[] csiParentRelation()
        {
            return new string[] { "Configurazione", "Nome" };
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Entries pass validation in every mode, without checking any field.
            return csiCheck.getTrue();
        }
        public override void copyFrom(csiObject csiObj)
        {
            csiVoceConfigurazione src = (csiVoceConfigurazione)csiObj;
            this.Configurazione = src.Configurazione;
            this.TipoElemento = src.TipoElemento;
            this.Filtro = src.Filtro;
            this.TipoOperazione = src.TipoOperazione;
            this.Proprietà = src.Proprietà;
            this.Valore = src.Valore;
        }

        /// <summary>
        /// Hides the fields the chosen operation does not use. "Disabilita elemento" hides
        /// Proprietà and Valore, "Cambia tipologia" hides only Proprietà, and the five value
        /// operations hide nothing. The tests are case-sensitive substring checks, so "Cambia
        /// valore di una proprietà" matches neither word.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> l = new List<string>();
            if (TipoOperazione.Contains("Disabilita"))
            {
                l.Add("Proprietà");
                l.Add("Valore");
            }
            else
                if(TipoOperazione.Contains("tipologia"))
                    l.Add("Proprietà");
            return l.ToArray();
        }

        public void changeProprietà()
        {
            // Only a positive index selects a definition, and _ListofVarsElemento is read one slot
            // lower: an element found at position 2 uses _ListofVarsElemento[1].
            Int32 index = ExtStrings.indexOf(TipoElemento, _ListofTipoElemento);
            if (index > 0)
            {
                string vars = _ListofVarsElemento[index - 1];
                // Splits the comma-separated names into the shared property list and makes the
                // first one the current Proprietà.
                _ListofProprietà = vars.Split(',');
                Proprietà = _ListofProprietà[0];
            }
        }

        public void onChangeElemento()
        {
            List<string> l = new List<string>();

            // The placeholder goes first, so the list never ends up empty and the Proprietà getter
            // can always read element 0.
            l.Add("(non assegnato)");
            // A type of 0 or less means the name did not resolve to an object type, and only the
            // placeholder remains.
            int type = component.getCsiTypeByName(TipoElemento);
            if(type > 0)
            {
                // The explicit cast throws if the object of that type does not implement
                // IConfigurable; a null result passes the cast and is caught by the null test.
                IConfigurable csiObj = (IConfigurable)component.getObject(type);
                if (csiObj != null && csiObj.getConfigurationParametersForModify() != null)
                    l.AddRange(csiObj.getConfigurationParametersForModify());
            }
            // Assigns a static array, so the Proprietà choices of every entry follow the element
            // type of whichever entry changed last.
            _ListofProprietà = l.ToArray();
        }

        //Override delle proprietà dell'oggetto
        //------------------------------------------------

        /// <summary>
        /// Configurazione di appartenenza
        /// </summary>
        [Description("Configurazione")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Configurazione.Nome")]
        [Browsable(false)]
        public string Configurazione
        {
            get { return getCheckString("Configurazione", _ListofConfigurazione[0]); }
            set { setVar("Configurazione", value); }
        }
        /// <summary>
        /// Tipo di elemento da modificare
        /// </summary>
        [DisplayName("Tipo di Elemento da modificare")]
        [Description("Tipo di elemento")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoElemento
        {
            get { return getCheckString("TipoElemento", _ListofTipoElemento[0]); }
            // Setting the element type rebuilds the Proprietà choices at once but leaves the
            // stored Proprietà value as it was.
            set { setVar("TipoElemento", value); onChangeElemento(); }
        }
        /// <summary>
        /// Nome dell'elemento o filtro su gli elementi da modificare
        /// </summary>
        [DisplayName("Elemento o filtro su elementi da modificare")]
        [Description("Es: 1/n1 2")]
        [Category("A) Generale")]
        public string Filtro
        {
            get { return getVarS("Filtro"); }
            set { setVar("Filtro", value); }
        }
        /// <summary>
        /// Tipo di operazione
        /// </summary>
        [DisplayName("Operazione da eseguire")]
        [Description("Tipo di operazione")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string TipoOperazione
        {
            // getHideProperties depends on this value, so changing it changes which fields the
            // grid shows.
            get { return getCheckString("TipoOperazione", _ListofTipoOperazione[0]); }
            set { setVar("TipoOperazione", value); }
        }
        /// <summary>
        /// Proprietà da modificare
        /// </summary>
        [DisplayName("Proprietà da modificare")]
        [Description("Proprietà")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Proprietà
        {
            get { return getCheckString("Proprietà", _ListofProprietà[0]); }
            set { setVar("Proprietà", value); }
        }
        /// <summary>
        /// Valore da modificare
        /// </summary>
        [Description("Valore da modificare")]
        [Category("A) Generale")]
        public string Valore
        {
            get { return getVarS("Valore"); }
            set { setVar("Valore", value); }
        }
        /// <summary>
        /// Valore originale
        /// </summary>
        [Description("Valore originale")]
        [Category("A) Generale")]
        [Browsable(false)]
        public string ValoreOriginale
        {
            get { return getVarS("ValoreOriginale"); }
            set { setVar("ValoreOriginale", value); }
        }

        //Dichiarazione di stringhe di supporto per l'inizializzazione di varianti di tipo object,string
        public static string[] _ListofConfigurazione = { "(non assegnato)" };
        public static string[] _ListofTipoElemento = { "(non assegnato)" };
        public static string[] _ListofVarsElemento = { "(non assegnato)" };
        public static string[] _ListofProprietà = { "(non assegnato)" };
        /// <summary>
        /// The wording matters, because getHideProperties looks for "Disabilita" and "tipologia"
        /// inside these strings, and the TipoOperazione getter uses the first entry as its default
        /// argument.
        /// </summary>
        public static string[] _ListofTipoOperazione = { 
            "Disabilita elemento" ,
            "Cambia tipologia" ,
            "Cambia valore di una proprietà" ,
            "Aumenta il valore ad una proprietà" ,
            "Diminuisci il valore ad una proprietà" ,
            "Moltiplica il valore di una proprietà" ,
            "Dividi il valore di una proprietà" 
        };

        //classi di conversione da variabili stringa a variabili di oggetto non editabili direttamente
        class objStringConverter : StringConverter
        {
            /// <summary>
            /// Exclusive standard values make the grid offer a pick list instead of free text for
            /// the properties that use this converter.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is chosen by property name, and any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Configurazione")) return new StandardValuesCollection(_ListofConfigurazione);
                if (context.PropertyDescriptor.Name.Equals("TipoElemento")) return new StandardValuesCollection(_ListofTipoElemento);
                if (context.PropertyDescriptor.Name.Equals("TipoOperazione")) return new StandardValuesCollection(_ListofTipoOperazione);
                if (context.PropertyDescriptor.Name.Equals("Proprietà")) return new StandardValuesCollection(_ListofProprietà);
                return null;
            }
        }
    }
    /// <summary>
    /// Oggetto che descrive un parametro di configurazione
    /// </summary>
    public class csiConfigurazione : csiObject
    {
        public csiConfigurazione(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Unlike the index-0 constructor, this one runs init.
        /// </summary>
        public csiConfigurazione(csiComponent component, Int32 index) : base(component, index)
        {
            init();
        }
        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        
        public override string objectName()
        {
            return "Configurazione";
        }
        public override string objectListName()
        {
            return "Configurazioni";
        }
        public override int csiType()
        {
            return 156;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // In insert mode a Nome already used by a type 156 record fails first, and then an
            // empty Nome fails. Other modes check only for an empty name. For example, inserting
            // an existing name returns "Nome già utilizzato".
            if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else
                if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else
                return csiCheck.getTrue();
        }//fine getCheck

        /// <summary>
        /// Builds three commands keyed by title. cmd follows insertion order, so Voci gets 1,
        /// Parametri 2 and Raffronta 3. ExecuteAction turns an action back into a title through
        /// getCommandKey, so the titles are what routes each action.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand csiCmd = null;

            csiCmd = new csiActionCommand(component, this);
            csiCmd.bSend2obj = true;
            csiCmd.cmd = commands.Count + 1;
            csiCmd.title = "Voci";
            csiCmd.bDataEditView = true;
            csiCmd.bDataListView = true;
            csiCmd.icon = 0x108;
            commands.Add(csiCmd.title, csiCmd);
            csiCmd = new csiActionCommand(component, this);
            csiCmd.bSend2obj = true;
            csiCmd.cmd = commands.Count + 1;
            csiCmd.bNoObjAction = true;
            csiCmd.title = "Parametri";
            csiCmd.bDataEditView = true;
            csiCmd.bDataListView = true;
            csiCmd.icon = 0x108;
            commands.Add(csiCmd.title, csiCmd);
            csiCmd = new csiActionCommand(component, this);
            csiCmd.bSend2obj = true;
            csiCmd.cmd = commands.Count + 1;
            csiCmd.bNoObjAction = true;
            csiCmd.title = "Raffronta";
            csiCmd.bDataEditView = true;
            csiCmd.bDataListView = true;
            csiCmd.icon = 0x41F;
            commands.Add(csiCmd.title, csiCmd);
            return commands;
        }//fine getCommands

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Dispatch uses substring tests on the title, checked in the order Voci, Parametri,
            // Raffronta.
            string s = component.getCommandKey(getCommands(), action);
            if (s.Contains("Voci"))
            {
                csiVoceConfigurazione obj = (csiVoceConfigurazione)component.getObject(170);
                if (!object.Equals(obj, null))
                {
                    //inizializzo l'oggetto
                    obj.createDataRow(false);//creo la tabella se non esiste
                    obj.init();
                    obj.setDefault();
                    obj.Configurazione = this.Nome;
                    // Registers the prepared entry, already bound to this Nome, as the component's
                    // default object for the browse.
                    component.setDefaultObject(obj);
                }
                // Makes this configuration the current object before the browse command is
                // handled.
                component.setCurrentObject(this.csiType(), this.index);
                csiActionCommand csiCmd = new csiActionCommand(component, this);
                csiCmd.cmd = 1;//browse sul database
                csiCmd.ot_type = 170;//tipo di oggetto di cui effettuare il browse
                // Single quotes are doubled so the quoted literal stays intact: a Nome of a'b
                // gives Configurazione='a''b', and a null Nome gives Configurazione=''.
                csiCmd.filter = "Configurazione='" + (Nome ?? "").Replace("'", "''") + "'";
                csiCmd.title = "Voci di configurazione";
                csiCmd.bDataEditView = true;
                csiCmd.bDataListView = true;
                csiCmd.icon = 85;
                component.handleCommand(csiCmd);
                return true;
            }
            else if (s.Contains("Parametri"))
            {
                // The type 253 object is cast to obbeLiaetroConfigurazione. Unlike Voci, no filter
                // is set, the current object is not changed, and the default is not tied to this
                // Nome.
                obbeLiaetroConfigurazione obj = (obbeLiaetroConfigurazione)component.getObject(253);
                if (!object.Equals(obj, null))
                {
                    //inizializzo l'oggetto
                    obj.createDataRow(false);//creo la tabella se non esiste
                    obj.init();
                    obj.setDefault();
                    component.setDefaultObject(obj);
                }
                csiActionCommand csiCmd = new csiActionCommand(component, this);
                csiCmd.cmd = 1;//browse sul database
                csiCmd.ot_type = 253;//tipo di oggetto di cui effettuare il browse
                csiCmd.title = "Parametri di visualizzazione";
                csiCmd.bDataEditView = true;
                csiCmd.bDataListView = true;
                csiCmd.icon = 85;
                component.handleCommand(csiCmd);
                return true;
            }
            else
            {
                // Raffronta runs the comparison and then, like any unmatched title, falls through
                // to the base handler, whose result is returned.
                if (s.Contains("Raffronta"))
                    raffronta();
                return base.ExecuteAction(sender, action, param1, param2, param3);
            }
        }//fine ExecuteAction

        /// <summary>
        /// Builds the comparison grid with a Parametro column, a Modello column and one column per
        /// configuration, named by Nome and captioned by Descrizione. Each type 253 object adds a
        /// row keyed TipoElemento.Elemento.Proprietà with "0" in every other cell. Returns null
        /// when either object list is null.
        /// </summary>
        public DataTable makeTable()
        {
            selneNor.csiObject[] lC = component.getObjects(156);
            selneNor.csiObject[] lP = component.getObjects(253);
            if (lC == null || lP == null) return null;
            DataTable t = new DataTable("Raffronto");
            DataColumn col;
            col = t.Columns.Add("Parametro", typeof(System.String));
            col = t.Columns.Add("Modello", typeof(System.String));
            for (int i = 1; i <= lC.Length;++i)
            {
                // Column names must be unique: DataColumnCollection.Add throws
                // DuplicateNameException on a repeated Nome, which getCheck's insert test guards
                // against.
                col = t.Columns.Add(lC[i-1].getVarS("Nome"),typeof(System.String));
                col.Caption = lC[i - 1].getVarS("Descrizione");
            }
            // One buffer serves every row; Rows.Add copies the values into a new row, so refilling
            // the buffer does not change earlier rows. Example: with two configurations the row
            // has 4 cells, and the inner loop sets values[2] and values[3].
            string[] values = new string[t.Columns.Count];
            for (int i = 1; i <= lP.Length; ++i)
            {
                // as yields null for an object of another class, and reading its fields on the
                // next line would then throw NullReferenceException.
                obbeLiaetroConfigurazione P = lP[i-1] as obbeLiaetroConfigurazione;
                values[0] = P.TipoElemento + "." + P.Elemento + "." + P.Proprietà;
                values[1] = "0";
                for (int j=1; j <= lC.Length; j++) values[j + 1] = "0";
                t.Rows.Add(values);
            }
            return t;
        }
        /// <summary>
        /// Writes one column from the live objects. Row i-1 is matched to the i-th type 253 object,
        /// so this call and makeTable must see the objects in the same order. Each object is looked
        /// up by the name TipoElemento.Elemento, and its Proprietà variable is stored as a string.
        /// </summary>
        private void retrieveResult(DataTable t,string configName)
        {
            selneNor.csiObject[] lP = component.getObjects(253);
            if (lP != null)
            {
                for (int i = 1; i <= lP.Length; ++i)
                {
                    csiObject obj;
                    obbeLiaetroConfigurazione P = lP[i - 1] as obbeLiaetroConfigurazione;
                    obj = csiObjectLink.getCsiObjectByName(component, P.TipoElemento + "." + P.Elemento);
                    if (obj != null)
                    {
                        // Any failure while reading the variable or writing the cell, such as an
                        // unknown column, is swallowed and leaves that cell at "0".
                        try
                        {
                            string s = obj.getVarS(P.Proprietà);
                            t.Rows[i - 1][configName] = s;
                        }
                        catch { }
                    }
                }
            }
        }
        /// <summary>
        /// Fills the grid column by column. It first reads the current model into Modello. Then,
        /// for each configuration, it calls setConfigurationModel, runs action 2002, calls
        /// restoreModel and reads into the column named after that configuration. The finished
        /// table is shown as the Raffronto data sheet.
        /// </summary>
        private void raffronta()
        {
            DataTable t = makeTable();
            string name = "(non assegnato)";
            if (!name.Equals("(non assegnato)")) component.restoreModel(name);//restore della configurazione iniziale
            //Recupero il risultato del modello
            csiObject[] lC = component.getObjects(156);
            if (lC != null)
            {
                // Action 2002 runs before every retrieveResult call, so each column is read after
                // the rebuild named in the comment.
                component.ExecuteAction(this, 2002, 0,0, "");//ricostruisco il bim
                retrieveResult(t,"Modello");
                foreach (csiObject csiObj in lC)
                {
                    name = csiObj.getVarS("Nome");
                    // For each configuration the order is set, run 2002, restore, read; the values
                    // are read after restoreModel has been called with that name.
                    component.setConfigurationModel(name);
                    component.ExecuteAction(this, 2002, 0,0, "");//ricostruisco il bim
                    component.restoreModel(name);
                    retrieveResult(t, name);
                }
                csiActionCommand.ShowDataSheet(component, this, "Raffronto", t, null);
                
            }//fine if
        }//fine raffronta
        //Override delle proprietà dell'oggetto
        //------------------------------------------------
        /*
         * Attributi di visualizzazione delle proprietà
         * [Description("")]            : la stringa viene messa nella toolbar in basso del PropertyGrid
         * [Category("")]               : raggruppamento delle proprietà
         * [DisplayName("")]            : nome assegnato alla proprietà
         * [ReadOnly(true)]             : abilita/disabilita la possibilità di modificare la proprietà
         * [TypeConverter(typeof())]    : tipo di controllo da usare durante l'edit della proprietà
         * */

        /// <summary>
        /// Nome dell'oggetto
        /// </summary>
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            // A new Nome is stored only if checkPrimaryKey accepts it; otherwise the value is
            // dropped and showPrimaryKey is called instead.
            set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
        }
        /// <summary>
        /// Descrizione da presentare all'utente
        /// </summary>
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }
        /// <summary>
        /// Elemento disabilitato
        /// </summary>
        [Description("Elemento disabilitato")]
        [Category("A) Generale")]
        [TypeConverter(typeof(pellelixBooleanConverter))]
        public bool Disabilitato
        {
            get
            {
                // Read through getVarB and edited in the grid through pellelixBooleanConverter.
                return getVarB("Disabilitato");
            }
            set
            {
                setVar("Disabilitato", value);
            }
        }
    }


}
