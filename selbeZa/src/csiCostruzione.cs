/*
 * Represents a record of object type cotCostruzione, built on csiProcess and implementing IBill,
 * whose fields live in the object's named variables through getVarS/getVarD and setVar. find opens
 * a selection list for the Comune, Cliente/Responsabile and Tipologia fields and returns the
 * chosen name. The payment, balance, activity and staff figures are recomputed from the
 * component's movement and activity records each time their getters run, and are written back to
 * variables. ExecuteAction opens the activity list for this object, and checkActionCommand sets
 * the default list columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCostruzione : csiProcess, IBill
    {
        /// <summary>
        /// Uses index 0 and does not call init, so _ListofStato keeps whatever the base left until
        /// init runs.
        /// </summary>
        public csiCostruzione(csiComponent component)
            : base(component, 0)
        {
        }

        public csiCostruzione(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// With bInit false the caller has to call init itself before the state list is used.
        /// </summary>
        public csiCostruzione(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Runs after the base defaults, then takes the next name the component generates for
            // the "Codice" variable with prefix "C".
            Codice = component.getNextName(csiType(), "Codice", "C");
        }
        public override void init()
        {
            base.init();
            // Set after base.init, so these four states override whatever base.init left in
            // _ListofStato.
            _ListofStato = new string[] { "iniziato", "concluso", "sospeso", "annullato" };
        }

        public override string objectName()
        {
            return "Costruzione";
        }
        public override string objectListName()
        {
            return "Costruzioni";
        }

        public override int csiType()
        {
            return coObjectType.cotCostruzione;
        }
        public override int getActivityType()
        {
            return coObjectType.cotLavorazione;
        }

        /// <summary>
        /// Each supported field opens a selection list and returns the chosen object's name. A
        /// cancelled selection (null result) gives an empty string, and any other field goes to
        /// base.find.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Comune"))
            {
                csiComune c = (csiComune)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", coObjectType.cotComune, "", true);
                if (!Object.Equals(c, null))
                    return c.Nome;
                return "";
            }
            else
                if (varname.Equals("Cliente") || varname.Equals("Responsabile"))
                {
                    // Clients and managers are picked from the "anagrafica" base and archive
                    // components rather than from this component.
                    csiAnagrafica c = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"), this, "Seleziona da lista", coObjectType.cotAnagrafica, "", true, component.getCmpArchivio("anagrafica"), false);
                    if (!Object.Equals(c, null))
                        return c.Nominativo;
                    return "";
                }
                else
                    if (varname.Equals("Tipologia"))
                    {
                        // The filter keeps only typologies whose Categoria starts with
                        // "Lavorazioni".
                        csiTipologia c = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista", coObjectType.cotTipologia, "Categoria Like 'Lavorazioni%'", true, component.getCmpArchivio("tipologie"), false);
                        if (!Object.Equals(c, null))
                            return c.Nome;
                        return "";
                    }
                    else
                        return base.find(sender, varname, value);
        }
        #region IBill

        public string getBillName()
        {
            // Example: Codice "C3" gives "Costruzione.C3".
            return objectName() + "." + Codice;
        }

        public string getVarDARE()
        {
            return "";
        }
        public string getVarAVERE()
        {
            return "";
        }
        public double calcPagamento()
        {
            // Asks for statistics on the Importo field of movement records under "AVERE" for this
            // object's link name, and uses the second entry of the returned array. A null result
            // gives 0.
            double[] d = component.getStatisticData2(coObjectType.cotMovimento, "Importo", "AVERE", getLinkName());
            if (!Object.Equals(d, null))
                return d[1];
            else
                return 0;
        }
        public int getNumAttività()
        {
            return component.getDataCount(coObjectType.cotLavorazione, "Link", getLink());
        }
        /// <summary>
        /// Adds up getNumAddetti of every activity linked to this object; with no linked activities
        /// the total stays 0.
        /// </summary>
        public int getNumAddetti()
        {
            int num = 0;
            csiObject[] objs = component.getObjects(coObjectType.cotLavorazione, "Link", getLink());
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject obj in objs)
                    num += ((csiLavorazione)obj).getNumAddetti();
            }
            return num;
        }
        #endregion

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("Comune"), Category("A) Generale")]
        public string Comune
        {
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }
        [Description("Indirizzo"), Category("A) Generale")]
        public string Indirizzo
        {
            get { return getVarS("Indirizzo"); }
            set { setVar("Indirizzo", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("Cliente"), Category("B) Anagrafica")]
        public string Cliente
        {
            get { return getVarS("Cliente"); }
            set { setVar("Cliente", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("Responsabile"), Category("B) Anagrafica")]
        public string Responsabile
        {
            get { return getVarS("Responsabile"); }
            set { setVar("Responsabile", value); }
        }
        [Description("Ubicazione: Armadio/Scaffale"), Category("A) Generale")]
        public string Ubicazione
        {
            get { return getVarS("Ubicazione"); }
            set { setVar("Ubicazione", value); }
        }
        [Description("Importo"), Position(0), Category("A) Generale")]
        public double Importo
        {
            get { return getVarD("Importo"); }
            set { setVar("Importo", value); }
        }
        [Description("Pagato [euro]"), Category("P) Pagamenti")]
        public double Pagato
        {
            // Read-only: each read recomputes the paid amount and stores it in "Pagato" through
            // setVarD, whose result is returned.
            get { return setVarD("Pagato", calcPagamento()); }
        }
        [Description("Saldo [euro]"), Category("P) Pagamenti")]
        public double Saldo
        {
            // The balance is an absolute difference, so the sign is lost: with Importo 1000, both
            // 800 and 1200 paid give 200.
            get { return setVarD("Saldo", Math.Abs(calcPagamento() - Importo)); }
        }

        [Description("Numero di attività nella consulenza"), Category("R) Riepilogo")]
        public int Attività
        {
            // Like Pagato, both counts are recomputed on every read and stored in their variables.
            get { return setVarI("Attività", getNumAttività()); }
        }
        [Description("Numero di risorse umane coinvolte nella consulenza"), Category("R) Riepilogo")]
        public int Addetti
        {
            get { return setVarI("Addetti", getNumAddetti()); }
        }

        #region Actions
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The numeric action is mapped back to a command title through getCommands; only
            // "Attività" is handled here.
            string scmd = component.getCommandKey(getCommands(), action);
            if (scmd.Equals("Attività"))
            {
                // The shared static link is set to this object's link before the list command is
                // handed to the component, and it stays set after this call returns.
                csiActivity._linkProcess = getLink();
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = (int)csiActionCommand.eAction.ListActivity;
                ac.ot_type = coObjectType.cotLavorazione;
                ac.title = "Attività";
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.icon = 85;
                component.handleCommand(ac);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);

        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only list commands in mode 0 get this default column set; every other command passes
            // through unchanged.
            if (ac.cmd == (int)csiActionCommand.eAction.List)
            {
                if (ac.mode == 0)
                    ac.columns = "Data;Codice;Tipologia;Descrizione;Stato;Avanzamento";
            }
            return ac;
        }

        #endregion
    }
}
