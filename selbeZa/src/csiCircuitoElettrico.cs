using selbeZa;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
// Fornisce le classi per la gestione e la creazione di oggetti relativi al circuito nello schema unifilare dell'impianto elettrico
namespace selbeZa
{
    // classe csiCircuitoElettrico
    /// <summary>
    /// Represents a circuit for power supply, for a specific zone of a plant.
    /// 
    /// Gestisce i circuiti presenti nello schema unifilare dell'impianto elettrico, indica come un circuito
    /// alimenta una certa zona di un impianto elettrico (per esempio la zona notte, zona giorno, luci, prese).
    /// 
    /// L'alimentazione è gestita attraverso un quadro elettrico (Quadro) e "collegata" al dispositivo di origine (Origine).
    /// 
    /// L'attributo NumTerminali indica quanti terminali fanno capo al circuito.
    /// 
    /// Gli attributi Pmax, Ib, DVc e Lmax, indicano i valori calcolati relativi ai parametri di calcolo del circuito.
    /// 
    /// </summary>
    public class csiCircuitoElettrico : csiObject
    {
        /// <summary>
        /// COSTRUTTORE. Inizializza un CircuitoElettrico senza scrivere il DB.
        /// </summary>
        /// <param name="component">componente di gestione dati</param>
        public csiCircuitoElettrico(csiComponent component)
            : base(component)
        {
        }
        /// <summary>
        /// COSTRUTTORE. Inizializza una nuova istanza della classe csiCircuitoElettrico per il indice indicato.
        /// </summary>
        /// <param name="component">Contenitore di servizio.</param>
        /// <param name="index">Indice del DataRow.</param>
        public csiCircuitoElettrico(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiCircuitoElettrico(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        #region METODI GENERALI ZENLELIX

        /// <summary>
        /// Inizializza l'oggetto.
        /// </summary>
        public override void init()
        {
            base.init();
        }
        /// <summary>
        /// Imposta il default su variabile globale.
        /// Viene chiamato esplicitamente quando necessario
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "Nome", "C");
        }
        /// <summary>
        /// Restituisce (ottiene) il tipo oggetto csiCircuitoElettrico.
        /// </summary>
        /// <returns>csiType()</returns>
        public override string objectName() { return "CircuitoElettrico"; }
        /// <summary>
        /// Restituisce (ottiene) il nome della lista di csiCircuitoElettrico.
        /// </summary>
        /// <returns></returns>
        public override string objectListName() { return "Circuito"; }
        /// <summary>
        /// Restituisce (ottiene) il codice univoco del tipo oggetto.
        /// </summary>
        /// <returns></returns>
        public override int csiType() { return csiSpecService.Types.CircuitoElettrico; }
        /// <summary>
        /// Restituisce (ottiene) l'indice dell'icona.
        /// </summary>
        /// <param name="mode">modo di restituzione</param>
        /// <returns></returns>
        public override int getIcon(int mode) { return 1278; }
        /// <summary>
        /// Restituisce il riferimento che porta all'oggetto corrente.
        /// </summary>
        /// <returns></returns>
        public override string getLinkName() { return "Circuito." + Nome; }
        /// <summary>
        /// Restituisce (ottiene) il risultato del controllo passato.
        /// </summary>
        /// <param name="mode">Il controllo da fare.</param>
        /// <returns></returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            else return csiCheck.getTrue();
        }
        /// <summary>
        /// Copia l'oggetto corrente in quello passato.
        /// </summary>
        /// <param name="csiObj">Oggetto da copiare </param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiCircuitoElettrico from = (csiCircuitoElettrico)csiObj;
        }
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Quadro"))
            {
                csiQuadroElettrico quadroE = (csiQuadroElettrico)csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", csiSpecService.Types.QuadroElettrico, "", true);
                if (!object.Equals(quadroE, null)) return quadroE.getLinkName();
                else return "";
            }
            else if (varname.Equals("Origine"))
            {
                csiDispositivoElettrico dispositivoE = (csiDispositivoElettrico)csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", csiSpecService.Types.DispositivoElettrico, "", true);
                if (!object.Equals(dispositivoE, null)) return dispositivoE.getLinkName();
                else return "";
            }
            else return value;
        }
        #endregion
        /// <summary>
        /// Aggiunge un circuito
        /// </summary>
        /// <param name="component"></param>
        /// <param name="Descrizione"></param>
        public static csiCircuitoElettrico add(csiComponent component, string Descrizione)
        {
            csiCircuitoElettrico circuito = (csiCircuitoElettrico)component.getObject(csiSpecService.Types.CircuitoElettrico, 0);
            circuito.createDataRow();
            circuito.setDefault();
            circuito.Nome = component.getNextName(csiSpecService.Types.CircuitoElettrico, "");
            circuito.Descrizione = Descrizione;
            if (component.getDataCount(csiSpecService.Types.QuadroElettrico) > 0) circuito.Quadro = component.getObject(csiSpecService.Types.QuadroElettrico, 1).getLinkName();
            component.addNewObject(circuito);
            return circuito;
        }
        /// <summary>
        /// Crea la tabella dei comandi disponibili.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> ret = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = ret.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = csiType();
            ac.title = "Aggiungi circuiti standard";
            ac.icon = 1278;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.bDataListView = true;
            ret.Add(ac.title, ac);
            return ret;
        }
        /// <summary>
        /// Restituisce i comandi a disposizione nei menù contestuali.
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;Descrizione;Quadro";
            }
            return ac;
        }
        /// <summary>
        /// Esegue il comando richiesto.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Aggiungi circuiti standard"))
            {
                add(component, "Luci zona notte");
                add(component, "Luci zona giorno");
                add(component, "Prese zona notte");
                add(component, "Prese zona giorno");
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set
            {
                if (checkPrimaryKey("Nome", value)) setVar("Nome", value);
                else showPrimaryKey("Nome");
            }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Quadro elettrico")]
        [Category("A) Generale")]
        public string Quadro
        {
            get { return getVarS("Quadro"); }
            set { setVar("Quadro", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Dispositivo di origine")]
        [Category("A) Generale")]
        public string Origine
        {
            get { return getVarS("Origine"); }
            set { setVar("Origine", value); }
        }

        [DisplayName("Numero terminali")]
        [Description("Numero di terminali che fa capo al circuito")]
        [Category("D) Calcolo")]
        public int NumTerminali
        {
            get { return getVarI("NumTerminali"); }
        }

        [DisplayName("Potenza massima")]
        [Description("Potenza massima richiesta o erogata")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pmax
        {
            get { return getVarD("Pmax"); }
        }

        [SdMAttribute(uSdM.amp, uSdM.amp)]
        [DisplayName("Corrente di impiego")]
        [Description("Corrente di impiego")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ib
        {
            get { return getVarD("Ib"); }
        }

        [SdMAttribute(uSdM.V, uSdM.V)]
        [DisplayName("Caduta di tensione")]
        [Description("Caduta di tensione")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DVc
        {
            get { return getVarD("DVc"); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza massima")]
        [Description("Lunghezza massima del circuito")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lmax
        {
            get { return getVarD("Lmax"); }
        }
    }
}
