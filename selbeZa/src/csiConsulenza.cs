/*
 * Represents a consultancy as a process record that also takes part in billing through IBill, with
 * the object name and code as its bill name. Payment figures come from type-314 entries credited
 * to its link name, and the activity and staff counts come from Lavorazione objects linked to it.
 * Pagato, Saldo, Attività and Addetti have no setters: each read recomputes its value and returns
 * it through setVarD or setVarI. The lookup fields Comune, Cliente and Responsabile are filled by
 * find, which opens a selection list. The Attività command stores this consultancy's link in a
 * static field on csiActivity before it opens the activity list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiConsulenza : csiProcess, IBill
    {
        /// <summary>
        /// Unlike the other constructors, this one never calls init, so the consultancy status list
        /// is not assigned here.
        /// </summary>
        public csiConsulenza(csiComponent component) 
            : base(component, 0) 
        {
        }

        public csiConsulenza(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiConsulenza(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            //Incremento del codice
            Codice = component.getNextName(csiType(), "Codice", "C");
        }

        public override void init()
        {
            base.init();
            // Assigned after base.init, so this four-value list is the one that remains whatever
            // base.init set.
            _ListofStato = new string[] { "iniziato", "concluso", "sospeso", "annullato" };
        }

        public override string objectName()
        {
            return "Consulenza";
        }

        public override string objectListName()
        {
            return "Consulenze";
        }

        public override int csiType()
        {
            return 343;
        }

        public override string find(object sender, string varname, string value)
        {
            // In every branch, closing the list without a choice returns an empty string rather
            // than null.
            if (varname.Equals("Comune"))
            {
                // Comune is picked from type 108 in this component, and the cast expects the
                // chosen object to be a csiComune.
                csiComune ret = (csiComune)csiActionCommand.SelectByListEditor(component, 
                        this, "Seleziona da lista", 108, "", true);
                if (ret != null)
                    return ret.Nome;
                else
                    return "";
            }
            else
                if (varname.Equals("Responsabile"))
                {
                    // Responsabile is picked from the shared anagrafica base component and its
                    // archive, and the person's Nominativo is stored rather than a code.
                    csiAnagrafica ret = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"),
                            this, "Seleziona da lista", (int)csiTypes.CSI_ANAGRAFICA, "", true, component.getCmpArchivio("anagrafica"), false);
                    if (ret != null)
                        return ret.Nominativo;
                    else
                        return "";
                }
                else
                    if (varname.Equals("Cliente"))
                    {
                        // Cliente stores the chosen client's Codice, so the field holds a code
                        // rather than a display name.
                        csiCliente ret = (csiCliente)csiActionCommand.SelectByListEditor(component,
                                this, "Seleziona da lista", OBJ_TYPES.CLIENTI, "", true, null, false);
                        if (ret != null)
                            return ret.Codice;
                        else
                            return "";
                    }
                    else
                        return base.find(sender, varname, value);
        }

        public override string[] getHideProperties()
        {
            List<string> p = new List<string>(base.getHideProperties());
            p.AddRange(new string[] { "Tipologia"});
            return p.ToArray();
        }
        
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Comune")]
        [Category("A) Generale")]
        public string Comune
        {
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }

        //$Versione2014_11_14
        [Description("Indirizzo")]
        [Category("A) Generale")]
        public string Indirizzo
        {
            get { return getVarS("Indirizzo"); }
            set { setVar("Indirizzo", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Cliente")]
        [Category("B) Anagrafica")]
        public string Cliente
        {
            get { return getVarS("Cliente"); }
            set { setVar("Cliente", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Responsabile")]
        [Category("B) Anagrafica")]
        public string Responsabile
        {
            get { return getVarS("Responsabile"); }
            set { setVar("Responsabile", value); }
        }

        [Description("Ubicazione: Armadio/Scaffale")]
        [Category("A) Generale")]
        public string Ubicazione
        {
            get { return getVarS("Ubicazione"); }
            set { setVar("Ubicazione", value); }
        }

        [Description("Importo")]
        [Category("A) Generale")]
        public double Importo
        {
            get { return getVarD("Importo"); }
            set { setVar("Importo", value); }
        }

        public string getBillName()
        {
            // For example, a Codice of C3 gives Consulenza.C3, the name that
            // csiContabilita.updateConti lists and that updateContabilità matches against
            // accounting entries.
            return objectName() + "." + Codice;
        }

        //Determinazione delle caratteristiche delle fatture
        public string getVarDARE()
        {
            // An empty field name makes csiContabilita.updateContabilità skip storing a debit
            // total for this object; getVarAVERE does the same for the credit total.
            return "";
        }
        
        public string getVarAVERE()
        {
            return "";
        }

        [Description("Pagato [euro]")]
        [Category("P) Pagamenti")]
        public double Pagato
        {
            // Recomputed on each read from the credited payments and returned through setVarD.
            get { return setVarD("Pagato", calcPagamento()); }
        }

        public double calcPagamento()
        {
            // Sums Importo over type-314 entries whose AVERE equals this object's link name, and
            // index 1 of the statistics is that sum, as csiContabilita documents; a null result
            // counts as no payment.
            double[] p = component.getStatisticData2(314, "Importo", "AVERE", getLinkName());
            if (p != null)
                return p[1];
            else
                return 0.0;
        }

        [Description("Saldo [euro]")]
        [Category("P) Pagamenti")]
        public double Saldo
        {
            // The absolute value gives the size of the gap either way: an Importo of 1000 with 400
            // paid gives 600, and with 1200 paid it gives 200.
            get { return setVarD("Saldo", Math.Abs(calcPagamento() - Importo)); }
        }

        [Description("Numero di attività nella consulenza")]
        [Category("R) Riepilogo")]
        public int Attività
        {
            get { return setVarI("Attività", getNumAttività()); }
        }
        public int getNumAttività()
        {
            // Counts Lavorazione rows whose Link field equals this consultancy's link.
            int n = component.getDataCount(coObjectType.cotLavorazione, "Link", getLink());
            return n;
        }

        [Description("Numero di risorse umane coinvolte nella consulenza")]
        [Category("R) Riepilogo")]
        public int Addetti
        {
            get { return setVarI("Addetti", getNumAddetti()); }
        }
        public int getNumAddetti()
        {
            int n = 0;
            // Adds up the staff count of each linked Lavorazione; a null result from getObjects
            // leaves the total at 0.
            csiObject[] objs = component.getObjects(coObjectType.cotLavorazione, "Link", getLink());
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                    n += ((csiLavorazione)obj).getNumAddetti();
            }
            return n;
        }

        //Comandi
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 in mode 0 gets the consultancy column list; every other command is
            // returned unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    ac.columns = "Codice;Data;Descrizione;Cliente;Stato;Avanzamento;Importo";
                }
            }
            return ac;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Maps the action number back to a command title, so the check below works by title
            // rather than by number.
            string key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Attività"))
            {
                // The link is passed through a static field on csiActivity before the command
                // runs, and it is not cleared afterwards.
                csiActivity._linkProcess = getLink();
                csiActionCommand ac = new csiActionCommand(component, this);
                // Builds a command for object type 310 with both list and edit views enabled, then
                // hands it to the component.
                ac.cmd = 54;
                ac.ot_type = 310;
                ac.title = "Attività";
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.icon = 85;
                component.handleCommand(ac);
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }
}
