/*
 * Keeps one price analysis for a bill item. The item is named by Articolo, and the record stores
 * the overhead, profit and safety percentages and an expected quantity. Costs are not stored as
 * inputs: every read of Costi or CostiManodopera asks the component for the summed Importo of
 * type-133 entry records with the same Articolo. Each derived amount is written back through
 * setVarD, and the amounts build on one another: Costi feeds the overhead amount, then profit,
 * then the combined amount, then Prezzo, and Prezzo feeds safety and Importo. getCommands builds
 * two tree commands whose cmd values 1 and 2 match the action cases handled in ExecuteAction.
 */
using System;

using Newtonsoft.Json.Linq;

using System.ComponentModel;
using System.Collections.Generic;


namespace selbeZa
{
    /// <summary>
    /// Riclassifica il tipo HygObject per le analisi dei prezzi
    /// </summary>
    public class csiAnalisiPrezzo : csiObject
    {
        /// <summary>
        /// Crea un membro analisi di prezzo
        /// </summary>
        /// <param name="component">Componente a cui è associato</param>
        public csiAnalisiPrezzo(csiComponent component)
            : base(component, 0)
        { }

        /// <summary>
        /// Crea un membro analisi di prezzo
        /// </summary>
        /// <param name="component">Componente a cui è associato</param>
        /// <param name="index">Indice di item_array</param>
        public csiAnalisiPrezzo(csiComponent component, int index)
            : base(component, index)
        { }
        
        /// <summary>
        /// Crea un membro analisi di prezzo
        /// </summary>
        /// <param name="component">Componente a cui è associato</param>
        /// <param name="index">Indice di item_array</param>
        /// <param name="bInit">Per specificare il costruttore se si vuole inizializzare o meno i dati</param>
        public csiAnalisiPrezzo(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // Only this constructor can run init; the other two constructors leave the data
            // uninitialised, so the caller must initialise it separately.
            if (bInit)
                init();
        }

        /// <summary>
        /// Imposta i valori di default
        /// </summary>
        public override void setDefault()
        {
            // The base defaults run first, then the fixed percentages are set. copyFrom then
            // overlays the component's default object of this type, but it copies only Articolo,
            // so 15, 10 and 1 stay in place.
            base.setDefault();

            // Percentages are stored as whole numbers, so 15.0 means 15%. With costs of 1000,
            // these defaults give 150 overhead, 115 profit, a price of 1265 and 12.65 safety.
            SpeseGenerali = 15.0;
            Utile = 10.0;
            Sicurezza = 1.0;

            // Copia i valori da default
            copyFrom(component.getObject(csiType()));
        }

        /// <summary>
        /// Init
        /// </summary>
        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Nome oggetto
        /// </summary>
        /// <returns>Nome oggetto</returns>
        public override string objectName() { return "AnalisiPrezzo"; }

        /// <summary>
        /// Nome oggetto per lista
        /// </summary>
        /// <returns>Nome oggetto per lista</returns>
        public override string objectListName() { return "Analisi Prezzi"; }

        /// <summary>
        /// Tipo dell'oggetto ([dbObject] csiDataTableName(m_nType, 0))
        /// </summary>
        /// <returns>Tipo dell'oggetto</returns>
        public override int csiType() { return 132; }

        /// <summary>
        /// Indica l'icona da utilizzare
        /// </summary>
        /// <returns>Restituisce l'indice dell'icona da utilizzare (1120)</returns>
        public override int getIcon(int mode) { return 1120; }

        /// <summary>
        /// Copia attributi
        /// </summary>
        /// <param name="csiObj">Oggetto</param>
        public override void copyFrom(csiObject csiObj)
        {
            // The cast throws InvalidCastException if the argument is another csiObject type,
            // and a null argument fails when Articolo is read.
            csiAnalisiPrezzo AnPr = (csiAnalisiPrezzo)csiObj;

            Articolo = AnPr.Articolo;
        }

        /// <summary>
        /// Opzioni proprietà oggetto.
        /// 
        /// </summary>
        /// <param name="mode">modalità propietà oggetto</param>
        public override void setPrintObjectOption(int mode, selbeZa.csiPrintDocument print)
        {
            // Limits printing of type-133 entries to this analysis's Articolo. A null name becomes
            // empty, and single quotes are doubled so a name such as L'arco becomes L''arco inside
            // the quoted filter.
            print.AddBaseFilter(133, "Articolo='" + (Articolo ?? "").Replace("'", "''") + "'");
        }

        /// <summary>
        /// Effettua controllo nomi analisi
        /// </summary>
        /// <param name="mode"></param>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // In insert mode, any existing record of this type with the same Articolo rejects the
            // new one, and that check runs before the empty-name check. In the other modes only an
            // empty Articolo is rejected.
            if ((mode == checkMode.insert) && (component.getDataCount(csiType(), "Articolo", Articolo) > 0))
                return csiCheck.getFalse("Nome articolo già utilizzato");
            else if (Articolo.Equals(""))
                return csiCheck.getFalse("Articolo non assegnato");
            else
                return csiCheck.getTrue();
        }

        /// <summary>
        /// Comandi dell'albero di navigazione
        /// 
        /// <seealso cref="T:selbeZa.csiActionCommand"/>
        /// </summary>
        /// <returns>Comandi</returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Commands are keyed by title, so the two titles must differ, because Dictionary.Add
            // throws on a duplicate key.
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand action;
            action = new csiActionCommand(component, this);
            action.bSend2obj = true;	
            // cmd 2 matches the properties branch of ExecuteAction. ID ties the command to this
            // record.
            action.cmd = 2;
            action.ot_type = csiType();
            action.objID = ID;
            action.bDataListView = true;
            action.icon = 14;
            action.title = "Proprietà";
            commands.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.bSend2obj = true;
            // cmd 1 matches the ExecuteAction branch that opens the analysis entries. This is the
            // only command marked for the edit view as well as the list view.
            action.cmd = 1;
            action.ot_type = csiType();
            action.objID = ID;
            action.bDataEditView = true;
            action.bDataListView = true;
            action.icon = 264;
            action.title = "Visualizza analisi";
            commands.Add(action.title, action);

            return commands;
        }
        
        /// <summary>
        /// Esegue azione associata ad un item dell'albero
        /// </summary>
        /// <param name="sender">A chi invia la request</param>
        /// <param name="action">Azione da intraprendere</param>
        /// <param name="param1">Parametro 1</param>
        /// <param name="param2">Parametro 2</param>
        /// <param name="param3">Parametro 3</param>
        /// <returns>Conferma avvenuta azione</returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Only action codes 1 and 2 are handled, and any other code returns false so the
            // caller knows nothing was done.
            switch (action)
            {
                case 1:
                    // A record at index 0 is skipped, yet the method still reports success.
                    if (index == 0)
                        return true;

                    // Prepares the component's default entry object so that entries added from the
                    // list start out bound to this analysis. If no type-133 object is returned,
                    // this step is skipped and the list still opens.
                    csiVoceAnalisiPrezzo newVAp = (csiVoceAnalisiPrezzo)component.getObject(133);
                    if (!object.Equals(newVAp, null))
                    {
                        // The row is created and initialised before the defaults are applied.
                        // Articolo is assigned last so that setDefault cannot replace it.
                        newVAp.createDataRow(false);
                        newVAp.init();
                        newVAp.setDefault();
                        newVAp.Articolo = Articolo;
                        component.setDefaultObject(newVAp);
                    }

                    // Makes this analysis the current type-132 object before the entries list
                    // opens.
                    component.setCurrentObject(132, index);

                    csiActionCommand PropAction;
                    PropAction = new csiActionCommand(component, this);
                    PropAction.cmd = 1;
                    // The title is shown to the user, and ot_type 133 selects the entry records
                    // rather than this analysis type.
                    PropAction.title = "Voci analisi";
                    PropAction.ot_type = 133;
                    component.handleCommand(PropAction);

                    return true;

                case 2:
                    if (index == 0)
                        return true;

                    PropAction = new csiActionCommand(component, this);
                    // cmd 6, together with this type and ID, asks the component to open this
                    // record's property editing.
                    PropAction.cmd = 6;
                    PropAction.ot_type = csiType();
                    PropAction.objID = ID;
                    PropAction.title = "Proprietà";
                    PropAction.icon = 14;
                    component.handleCommand(PropAction);

                    return true;
            }
            return false;
        }
        
        /// <summary>
        /// Tariffa
        /// </summary>
        [Browsable(false), Description("Tariffa elenco prezzi")]
        [Category("A) Generale")]
        public string Tariffa
        {
            // Browsable(false) hides Tariffa from the property grid, but it is still stored and
            // readable in code.
            get { return getVarS("Tariffa"); }
            set { setVar("Tariffa", value); }
        }

        /// <summary>
        /// Nome analisi
        /// </summary>
        [Description("Articolo elenco prezzi")]
        [Category("A) Generale")]
        public string Articolo
        {
            get { return getVarS("Articolo"); }
            set { setVar("Articolo", value); }
        }

        /// <summary>
        /// Analisi disabilitata
        /// </summary>
        [Description("Analisi disabilitata"),Category("A) Generale")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            get { return getVarB("Disabilitato"); }
            set { setVar("Disabilitato", value); }
        }

        /// <summary>
        /// Descrizione
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        /// <summary>
        /// Unità di misura
        /// </summary>
        [DisplayName("Unità di misura")]
        [Description("Unità di misura")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string UnMisura
        {
            // The first entry of Prezzi._UnMisura is passed to getCheckString as its fallback, and
            // objStringConverter limits edits to that same list.
            get { return getCheckString("UnMisura", Prezzi._UnMisura[0]); }
            set { setVar("UnMisura", value); }
        }

        /// <summary>
        /// Spese generali
        /// </summary>
        [DisplayName("% spese generali")]
        [Description("Spese generali [%]")]
        [Category("A) Generale")]
        public double SpeseGenerali
        {
            // The three percentages are plain stored inputs. The amount properties below recompute
            // from them on every read.
            get { return getVarD("SpeseGenerali"); }
            set { setVar("SpeseGenerali", value); }
        }

        /// <summary>
        /// Utile d'impresa
        /// </summary>
        [DisplayName("% utile")]
        [Description("Utile d'impresa [%]")]
        [Category("A) Generale")]
        public double Utile
        {
            get { return getVarD("Utile"); }
            set { setVar("Utile", value); }
        }

        /// <summary>
        /// Oneri di sicurezza
        /// </summary>
        [DisplayName("% oneri per la sicurezza")]
        [Description("Oneri di sicurezza [%]")]
        [Category("A) Generale")]
        public double Sicurezza
        {
            get { return getVarD("Sicurezza"); }
            set { setVar("Sicurezza", value); }
        }

        /// <summary>
        /// Costi dell'analisi
        /// </summary>
        [Category("A) Generale")]
        [Description("Costi"),TypeConverter(typeof(selneNorDoubleConverter))]
        public double Costi
        { get {         // NON può essere modificabile (funzione)
            // Read-only. Element [1] of the statistics array for Importo over type-133 rows
            // matching Articolo is taken as the cost. A null result yields 0, and setVarD stores
            // the value and returns it.
            double[] Importo = component.getStatisticData(133, "Importo",
                "Articolo", Articolo);
                if (Importo != null)
                    return setVarD("Costi", Importo[1]);
                else
                    return setVarD("Costi", 0.0);
            } 
        }       /// End Costi


        /// <summary>
        /// Costi della manodopera
        /// </summary>
        [Browsable(false)]
        [Category("A) Generale")]
        [Description("Costi della manodopera"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double CostiManodopera
        { get {         // NON può essere modificabile (funzione)
                // Same query as Costi, but it also requires Categoria to be "Manodopera", so only
                // labour entries count.
                double[] Importo = component.getStatisticData(133,
                    "Importo", "Articolo", Articolo, 
                    "Categoria", "Manodopera");
                if (Importo != null)
                    return (setVarD("CostiManodopera", Importo[1]));
                else
                    return setVarD("CostiManodopera", 0.0);
            } 
        }       /// End CostiManodopera

        /// <summary>
        /// Overheads are a percentage of Costi alone. With Costi 1000 and SpeseGenerali 15, this
        /// gives 1000 * 15 / 100 = 150.
        /// </summary>
        [DisplayName("Spese generali")]
        [Description("Importo spese generali"), Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ImportoSpeseGenerali
        {
            get { return setVarD("ImportoSpeseGenerali", Costi * SpeseGenerali / 100.0); }
        }

        /// <summary>
        /// Importo utile
        /// </summary>
        [DisplayName("Utile")]
        [Description("Importo utile")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ImportoUtile
        {
            // Profit applies to costs plus overheads, not to costs alone. With the figures above,
            // (1000 + 150) * 10 / 100 = 115.
            get { return setVarD("ImportoUtile", (Costi + ImportoSpeseGenerali) * Utile / 100.0); }
        }

        /// <summary>
        /// Importo Oneri sicurezza
        /// </summary>
        [DisplayName("Oneri sicurezza")]
        [Description("Importo oneri per la sicurezza")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ImportoSicurezza
        {
            // Safety is computed on the final Prezzo but is not added into it. With a price of
            // 1265 and 1%, it is 12.65.
            get { return setVarD("ImportoSicurezza", Prezzo * Sicurezza / 100.0); }
        }

        /// <summary>
        /// Incidenza manodopera
        /// </summary>
        [DisplayName("% manodopera")]
        [Description("Incidenza della manodopera [%]")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double IncidenzaManodopera
        {
            // With labour at 400 out of 1000, this gives 40. When Costi is 0, the share is 0.
            get { double c = Costi; return setVarD("IncidenzaManodopera", c != 0.0 ? CostiManodopera / c * 100.0 : 0.0); }
        }

        /// <summary>
        /// Importo Spese generali + utile
        /// </summary>
        [Browsable(false)]
        [Description("Importo Spese generali + utile"), Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ImportoSPU
        {
            // The sum of overheads and profit, 150 + 115 = 265 in the running example.
            get { return setVarD("ImportoSPU", ImportoSpeseGenerali + ImportoUtile); }
        }
        
        /// <summary>
        /// Prezzo
        /// </summary>
        [Description("Prezzo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Prezzo
        {
            // Prezzo = 1000 + 265 = 1265. One read of Prezzo queries Costi several times through
            // the chain, and each step stores its own value.
            get { return setVarD("Prezzo", Costi + ImportoSPU); }
        }

        [DisplayName("Quantità prevista")]
        [Description("Quantità prevista nel computo necessaria per la simulazione")]
        [Category("A) Generale")]
        public double Qta
        {
            // Qta is stored as entered. It is the only stored input that Importo depends on
            // besides the values behind Prezzo.
            get { return getVarD("Qta"); }
            set
            {
                setVar("Qta", value);
            }
        }

        [DisplayName("Importo previsto")]
        [Description("Importo previsto nel computo necessario per la simulazione")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Importo
        {
            // The expected amount is recomputed from the current price on every read, so 20 units
            // at 1265 give 25300.
            get { return setVarD("Importo", Qta * Prezzo); }
        }

        /// <summary>
        /// Classe privata che consente di selezionare un combo per le proprietà di tipo stringa
        /// </summary>
        class objStringConverter : StringConverter
        {
            /// <summary>
            /// Il combo contiene elementi selezionabili
            /// </summary>
            /// <param name="context">Contesto</param>
            /// <returns>Il valore è sempre true</returns>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                // Returning true makes the property grid show a drop-down list for properties that
                // use this converter.
                return true;
            }

            /// <summary>
            /// Combo può accettare solo valori in elenco?
            /// </summary>
            /// <param name="context">Contesto</param>
            /// <returns>Il valore è sempre true</returns>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // Returning true rejects typed values that are not in the list, so UnMisura can
                // only take a listed unit.
                return true;
            }

            /// <summary>
            /// Restituisce l'elenco di elementi da visualizzare nel combo
            /// </summary>
            /// <param name="context">Contesto</param>
            /// <returns>Elenco voci selezionabili nel combo</returns>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only UnMisura has a list. For any other property, null is returned and no values
                // are offered.
                if (context.PropertyDescriptor.Name.Equals("UnMisura"))
                    return new StandardValuesCollection(Prezzi._UnMisura);

                return null;
            }
        }
    }
}   /// End Namespace
