/*
 * Represents a purchase invoice whose fields live in the base object's named variables and appear
 * as categorised properties in a property grid. From the list view the user can open the invoice's
 * PDF, post it to the journal, record a payment, or do both in one step. Posting and payment write
 * journal entries that carry getLinkName() as their reference. calcPagamento later filters on that
 * same reference to work out how much has been paid. init also refreshes the static list of Word
 * template names, which is shared by every instance.
 */
using System;
using System.ComponentModel;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System.IO;
using selbeZa;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
namespace selbeZa
{
    public class csiFatturaAcquisto : csiObject
    {
        /// <summary>
        /// Shared by all instances and overwritten by each init call. It holds template file names
        /// without extension, or the single placeholder "(non assegnato)" when none are found.
        /// </summary>
        public static string[] _ListofModelli = null;
        /// <summary>
        /// The letter prefixes make the property grid's alphabetical category sort follow the A–F
        /// order.
        /// </summary>
        const string catGenerale = "A) Generale";
        const string catFornitore = "B) Fornitore";
        const string catFattura = "C) Fattura";
        const string catAliquote = "D) Aliquote";
        const string catImporti= "E) Importi";
        const string catPagamenti = "F) Pagamenti";
        /// <summary>
        /// Invoice states in order. registra tests index 1 and sets the same text literally, so
        /// changing these strings means changing registra too.
        /// </summary>
        static string[] _ListofStato = new string[] { "acquisita", "in prima nota", "registrata" };


        /// <summary>
        /// Starts at index 0 and, unlike the other constructors, never calls init, so neither the
        /// supplier registry update nor the template list refresh runs.
        /// </summary>
        public csiFatturaAcquisto(csiComponent component) : base(component, 0) { }
        public csiFatturaAcquisto(csiComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// Lets the caller skip init, for example when building many objects without rescanning the
        /// templates folder each time.
        /// </summary>
        public csiFatturaAcquisto(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            // Refreshes the registry data keyed on "Nominativo" before the template folder is
            // scanned.
            component.updateAnagrafica("Nominativo", false);

            try
            {
                // If the folder is missing or unreadable, the exception is swallowed and
                // _ListofModelli keeps whatever value an earlier call left.
                _ListofModelli = Directory.GetFiles(component.getModulePath()+"output\\modelli_fattura\\", "*.docx");
            }
            catch { }
            if (_ListofModelli == null || _ListofModelli.Length == 0)
            {
                // A one-entry placeholder makes sure consumers of the list never see null or an
                // empty array.
                _ListofModelli = new string[1] { "(non assegnato)" };
            }
            else for (int i = 1; i <= _ListofModelli.Length; ++i) _ListofModelli[i-1] = Path.GetFileNameWithoutExtension(_ListofModelli[i-1]);
        }

        public override string objectName() { return "FatturaAcquisto"; }
        public override int csiType() { return enumCsiType.FatturaAcquisto; }

        public override int getIcon(int mode) { return 264; }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Yields e.g. "FatturaAcquisto.12". Every journal entry this class writes carries this
        /// string as its reference, and calcPagamento rebuilds the same text to find them.
        /// </summary>
        public override string getLinkName() { return objectName() + "." + Numero; }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // The cast throws InvalidCastException when csiObj is not a purchase invoice; the base
            // copy has already run by then.
            csiFatturaAcquisto fattura = ((csiFatturaAcquisto)csiObj);
            this.Data = fattura.Data;
            this.Numero = fattura.Numero;
            this.Fornitore = fattura.Fornitore;
            this.Oggetto = fattura.Oggetto;
            this.Stato = fattura.Stato;

            this.Imponibile = fattura.Imponibile;
            this.ImpIVA = fattura.ImpIVA;
            this.ImpRitenuta = fattura.ImpRitenuta;

            this.Conto = fattura.Conto;
        }
        public override string getDataEditOutput()
        {
            // The PDF sits in a DOCIN subfolder next to the active file and is named after
            // Registrazione. An empty Registrazione therefore gives a path ending in "\\.pdf".
            string path= component.getActiveFileName(3)+"DOCIN\\";
            if(!Directory.Exists(path)) Directory.CreateDirectory(path);
            return path + Registrazione + ".pdf";
        }

        public override double calc(object sender, string varname, double value)
        {
            // Derives the total instead of storing what was typed: Imponibile 1000, IVA 220 and
            // Ritenuta 200 give 1020.
            if (varname.Equals("Totale"))
                return Imponibile + ImpIVA - ImpRitenuta;
            else
                return value;
        }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Fornitore"))
            {
                // Stores the supplier's Codice, which is the key getFornitore later searches on.
                // Cancelling the selection returns an empty string.
                csiFornitore fornitore = (csiFornitore)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista fornitori", enumCsiType.Fornitore, "", true, null, false);
                if (fornitore != null) return fornitore.Codice; else return "";
            }
            else if (varname.Equals("Conto"))
            {
                csiConto conto = (csiConto)csiActionCommand.SelectByListEditor(component, this, "Seleziona un conto", enumCsiType.Conto, "", true);
                // Stores the account name, because journal entries refer to accounts by Nome.
                if (conto != null) return conto.Nome; else return "";
            }
            else
                return value;
        }

        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            // Keys are the titles. ExecuteAction converts the numeric action back to a title
            // through getCommandKey, so a title change here must be mirrored there.
            System.Collections.Generic.Dictionary<string, csiActionCommand> action = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
            csiActionCommand act = new csiActionCommand(component, this);
            act.cmd = 1; act.bSend2obj = true; act.icon = 321;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "Apri";
            act.bDataListView = true;
            act.bDataEditView = true;
            action.Add(act.title, act);
            act = new csiActionCommand(component, this);
            // Command numbers are derived from the running count, so the four commands get 1, 2, 3
            // and 4 in insertion order. Reordering the blocks renumbers them.
            act.cmd = action.Count + 1; act.bSend2obj = true; act.icon = 478;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "1N->registra";
            // The journal commands appear only in the list view and never in the tree view.
            act.bDataTreeView = false;
            act.bDataListView = true;
            action.Add(act.title, act);
            act = new csiActionCommand(component, this);
            act.cmd =action.Count + 1; 
            act.bSend2obj = true;
            act.icon = 259;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "1N->paga";
            act.bDataTreeView = false;
            act.bDataListView = true;
            action.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.cmd = action.Count + 1;
            act.bSend2obj = true;
            act.icon = 1122;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "1N->registra & paga";
            act.bDataTreeView = false;
            act.bDataListView = true;
            action.Add(act.title, act);

            return action;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string act = component.getCommandKey(getCommands(), action);
            if (act.Equals("Apri"))
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                // Asks the component to run command 3 on this object with the invoice PDF path,
                // creating the DOCIN folder if needed.
                ac.cmd = 3; ac.ot_type = csiType(); ac.objID = this.ID;
                ac.filename = getDataEditOutput();
                component.handleCommand(ac);
                return true;
            }
            else if (act.Equals("1N->registra"))
            {
                registra();
                return true;
            }
            else if (act.Equals("1N->paga"))
            {
                paga(false, false);
                return true;
            }
            else if (act.Equals("1N->registra & paga"))
            {
                // Posting runs first. paga(true, true) then takes today's date and the full
                // Totale, so the only prompt left is the choice of payment account. Payment still
                // goes ahead if registra stopped early with a message.
                registra();
                paga(true, true);
                return true;
            }
            else
            {
                return (base.ExecuteAction(sender, action, param1, param2, param3));
            }
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // In mode 0 of command 1, sets the list columns. Totale is shown there as its
                // stored value, not recalculated.
                if (ac.mode == 0)
                    ac.columns = "Data;Numero;Fornitore;Stato;Conto;Totale";
            }
            return ac;
        }
        csiFornitore getFornitore()
        {
            // Looks up the supplier whose Codice equals the stored Fornitore; returns null when
            // none matches.
            return (csiFornitore)component.getObject(enumCsiType.Fornitore, "Codice", Fornitore);
        }
        csiAnagrafica getAnagraficaFornitore() {
            csiFornitore fornitore = getFornitore();
            if (fornitore != null)
                return (csiAnagrafica)component.getObject(enumCsiType.Anagrafica, "Nominativo", fornitore.Nominativo);
            else
                return null;
        }
        csiConto getContoFornitore() {
            csiFornitore fornitore = getFornitore();
            if (fornitore != null) {
                // The supplier's ledger account is found through the supplier's link name, the
                // same key registra uses when it has to create the account.
                csiConto conto = csiConto.find(component, fornitore.getLinkName());
                return conto;
            }
            else
                return null;

        }
        public double calcPagamento() {
            csiConto conto = getContoFornitore();
            if (conto != null)
            {
                // Doubling single quotes keeps the filter string well-formed: a name such as
                // L'Arte becomes L''Arte inside the quoted literal.
                string nome = (conto.Nome ?? "").Replace("'", "''");
                string riferimento = ("FatturaAcquisto." + Numero).Replace("'", "''");
                // Queries ImportoDARE over journal entries whose DARE account is the supplier
                // account and whose Riferimento is this invoice's link name. The second entry paga
                // writes has that shape.
                double[] res=component.getStatisticData(enumCsiType.VocePrimaNota, "ImportoDARE", "DARE='"+nome+"' AND Riferimento='"+riferimento+"'");
                // Returns element 1 of the statistics array, or 0 when the query returns null.
                if(!Equals(res,null)) return res[1];else return 0;
            }
            else
                return 0;
        }
        void registra()
        {
            // Only the "in prima nota" state blocks a repeat posting. Any other state, including
            // "registrata", lets the entries be written again.
            if (Stato.Equals(_ListofStato[1]))
            {
                csiActionCommand.ShowMessage(component, this, "La fattura è già in prima nota");
                return;
            }
            csiFornitore fornitore = getFornitore();
            if (fornitore == null)
            {
                csiActionCommand.ShowMessage(component, this, "il fornitore non è presente");
                return;
            }
            string contoIva= "IVA ACQUISTI";
            csiConto conto = csiConto.find(component, fornitore.getLinkName());
            // A missing supplier account is created as "FORNITORI." plus the derived name, of type
            // AVERE, linked to the supplier so later csiConto.find calls locate it.
            if (conto == null) conto = csiConto.add(component, "FORNITORI." + csiConto.getContoName(fornitore), Fornitore, "AVERE", fornitore.getLinkName());
            if (conto == null)
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile creare il conto fornitore");
                return;
            }
            //registrazione
            csiVocePrimaNota.add(component, Data, "Ricezione fattura n°" + Numero, Conto, "", Imponibile, 0, getLinkName());
            // VAT is posted to the fixed account only when positive, so an invoice with no VAT
            // gets two entries instead of three.
            if (ImpIVA > 0) csiVocePrimaNota.add(component, Data, "IVA su fattura acquisto n°" + Numero, contoIva, "", ImpIVA, 0, getLinkName());
            // The supplier account receives Imponibile plus IVA, e.g. 1000 + 220 = 1220, with no
            // ritenuta deducted, whereas Totale does deduct it.
            csiVocePrimaNota.add(component, Data, "Ricezione fattura n°" + Numero, "", conto.Nome, 0, Imponibile + ImpIVA, getLinkName());
            // The new state is set only after all entries are written, so the early returns above
            // leave it unchanged.
            Stato = "in prima nota";
        }
        public void paga(bool bImmediate,bool bTotal)
        {
            csiFornitore fornitore = getFornitore();

            if (fornitore == null)
            {
                csiActionCommand.ShowMessage(component, this, "Fornitore non è presente");
                return;
            }
            // Unlike registra, paga never creates the supplier account; the invoice must have been
            // posted, or the account made, beforehand.
            csiConto conto = csiConto.find(component, fornitore.getLinkName());
            if (conto == null)
            {
                csiActionCommand.ShowMessage(component, this, "Conto fornitore non presente. Impossibile effettuare il pagamento");
                return;
            }

            DateTime data = DateTime.Today;
            if(!bImmediate)
                data = csiActionCommand.getInputDate(component, this, "Data operazione");
            String strTotal = Totale.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
            if(!bTotal)
                strTotal= csiActionCommand.getInputNumber(component, this, "Importo pagato", "", Totale.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture), 0);
            // Treats an empty reply or exactly "0" as cancel, and writes nothing.
            if (strTotal.Equals("") || strTotal.Equals("0")) return;

            double val = Convert.ToDouble(strTotal, System.Globalization.CultureInfo.InvariantCulture);
            // Only AVERE or DARE/AVERE accounts are offered. Cancelling this selection also writes
            // nothing, with no message.
            csiConto conto2 = (csiConto)csiActionCommand.SelectByListEditor(component, this, "Seleziona un conto di pagamento", enumCsiType.Conto, "Tipo='AVERE' OR Tipo='DARE/AVERE'", true);
            if (conto2 != null)
            {
                // Writes a matched pair: the chosen payment account takes val as AVERE, and the
                // entry below puts the same val on the supplier account as DARE, which is what
                // calcPagamento adds up.
                csiVocePrimaNota.add(component, data, "Pagamento fattura n°" + Numero, "", conto2.Nome, 0, val, getLinkName());
                csiVocePrimaNota.add(component, data, "Pagamento fattura n°" + Numero, conto.Nome, "", val, 0, getLinkName());
                csiActionCommand.ShowMessage(component, this, "Pagamento registrato");
            }
        }

        #region Proprietà (VariabileEstesa)

        [Description("Data"),
        Category(catGenerale),
        Editor(typeof(csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public DateTime Data { get { return getVarDateTime("Data"); } set { setVar("Data", value.ToShortDateString()); } }

        [Description("Numero"),
        Category(catGenerale)]
        public string Numero { get { return getVarS("Numero"); } set { setVar("Numero", value); } }

        [DisplayName("Numero registrazione"),
        Description("Numero di registrazione"),
        Category(catGenerale)]
        public string Registrazione { get { return getVarS("Registrazione"); } set { setVar("Registrazione", value); } }

        [Description("Fornitore"),
        Category(catFornitore),
        Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Fornitore { get { return getVarS("Fornitore"); } set { setVar("Fornitore", value); } }

        [Description("Oggetto"),
        Category(catGenerale),
        Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)),
        TypeConverter(typeof(edsMultilineStringConverter))]
        public string Oggetto { get { return getVarS("Oggetto"); } set { setVar("Oggetto", value); } }

        [Description("Stato"),
        Category(catGenerale),
        TypeConverter(typeof(objStringConverter))]
        public string Stato { get { return getCheckString("Stato", _ListofStato[0]); } set { setVar("Stato", value); } }

        [Description("Conto acquisti di riferimento: ACQUISTI.*"),
        Category(catGenerale),
        DisplayName("Conto acquisti"),
        Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Conto { get { return getVarS("Conto"); } set { setVar("Conto", value); } }

        [Description("Imponibile [euro]"),
        Category(catImporti)]
        public double Imponibile { get { return getVarD("Imponibile"); } set { setVar("Imponibile", value); } }

        [Description("Importo IVA [euro]"),
        Category(catImporti),
        DisplayName("IVA"),
        Position(0, -1)]
        public double ImpIVA { get { return getVarD("ImpIVA"); } set { setVar("ImpIVA", value); } }

        [Description("Ritenuta a detrarre [euro]"),
        Category(catImporti)]
        public double ImpRitenuta { get { return getVarD("ImpRitenuta"); } set { setVar("ImpRitenuta", value); } }

        [Description("Totale fattura [euro]"),
        Category(catImporti),
        Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public double Totale { get { return getVarD("Totale"); } set { setVar("Totale", value); } }
        
        [Description("Pagato [euro]"), 
            Category(catPagamenti)]
        public double Pagato { get { return setVarD("Pagato",calcPagamento()); } }

        [Description("Saldo [euro]"), 
            Category(catPagamenti)]
        public double Saldo { get { return setVarD("Saldo", Math.Abs(calcPagamento() - Totale)); } }

        /// <summary>
        /// Turns the grid field into a closed drop-down. In this class only Stato uses it. Names it
        /// does not list get null, meaning no standard values.
        /// </summary>
        class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Fornitore")) return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                else if (context.PropertyDescriptor.Name.Equals("ContoIN")) return new StandardValuesCollection(csiContabilita._ListofConti);
                else if (context.PropertyDescriptor.Name.Equals("ContoOUT")) return new StandardValuesCollection(csiContabilita._ListofConti);
                else if (context.PropertyDescriptor.Name.Equals("Stato")) return new StandardValuesCollection(csiFatturaAcquisto._ListofStato);
                else return null;
            }
        }
        #endregion

    }
}
