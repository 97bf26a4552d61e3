/*
 * Models a sales invoice whose fields live as named variables on the base csiObject and are shown
 * in a property grid and list views. recalc totals the invoice's voci, which are found by matching
 * their Fattura field to Numero, and derives cassa, ritenuta and Netto from the totals. registra
 * and incassa write prima nota entries that reference the invoice through getLinkName, and
 * calcPagamento reads those entries back to derive Pagato and Saldo. getCommands builds the action
 * list and ExecuteAction dispatches on the same titles. The static lists are shared by every
 * instance and feed the property-grid dropdowns.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Dynamic;
using System.Xml.Serialization;

namespace selbeZa
{
	public class csiFatturaVendita : csiObject
    {
		/// <summary>
		/// Template names without folder or extension, filled by init; null until init has run.
		/// </summary>
		private static string[] _ListofModelli = null; // List of Stati
		/// <summary>
		/// Index 0 is the default for Notifica, used by the getter and by add.
		/// </summary>
		private static string[] _ListofTipoNotifica= new string[] { "(non assegnato)", "email", "pec", "posta", "a mano"};
		/// <summary>
		/// Order matters: index 0 is the default Stato, and registra compares Stato with index 2 to
		/// refuse a second posting.
		/// </summary>
		private static string[] _ListofStato= new string[] { "bozza", "emessa", "in prima nota", "registrata" };

		/// <summary>
		/// Gives the property grid a fixed dropdown chosen by property name; because the values are
		/// exclusive, the user cannot type free text. Unlisted property names get null.
		/// </summary>
		class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
	        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
	        {
				// Intestatario and Cliente both offer the shared anagrafica list from
				// csiComponent.
				if (context.PropertyDescriptor.Name.Equals("Intestatario")) return new TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
				else if (context.PropertyDescriptor.Name.Equals("Cliente")) return new TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
				else if(context.PropertyDescriptor.Name.Equals("Modello")) return new TypeConverter.StandardValuesCollection(_ListofModelli);
				else if (context.PropertyDescriptor.Name.Equals("Stato")) return new TypeConverter.StandardValuesCollection(_ListofStato);
				else if (context.PropertyDescriptor.Name.Equals("Notifica")) return new TypeConverter.StandardValuesCollection(_ListofTipoNotifica);
				else return null;
	        }
        }
		/// <summary>
		/// The letter prefixes make the property grid, which sorts categories alphabetically, show
		/// the groups in A to F order.
		/// </summary>
		private const string catGenerale = "A) Generale";
		private const string catCliente = "B) Cliente";
		private const string catFattura = "C) Fattura";
		private const string catAliquote = "D) Aliquote";
		private const string catImporti = "E) Riepilogo importi";
        private const string catPagamenti = "F) Pagamenti";

		/// <summary>
		/// Skips init, so the static lists are not refreshed; add uses this constructor.
		/// </summary>
		public csiFatturaVendita(csiComponent component) : base(component, 0)
        {
        }

		/// <summary>
		/// Each construction through this overload rescans the anagrafica and the template folder.
		/// </summary>
		public csiFatturaVendita(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiFatturaVendita(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}

		/// <summary>
		/// setDefault copies fields from the object the component returns for this type code, picks
		/// the first template if none is set, and then assigns a fresh Numero.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			
			// copyFrom casts its argument to csiFatturaVendita, so the object returned here must
			// be of this class. copyFrom also overwrites Numero, which is why Numero is assigned
			// afterwards.
			copyFrom(component.getObject(csiType()));

			// controlla che il modello sia selezionato
			if (Modello.Equals("") || Modello.Equals("(non assegnato)"))
				if (!Object.Equals(_ListofModelli,null)) Modello = _ListofModelli[0];

			Numero = component.getNextName(csiType(), "Numero", "");
		}

		/// <summary>
		/// Refreshes the search anagrafica and rebuilds _ListofModelli from the .docx files in the
		/// module's output\modelli_fattura folder.
		/// </summary>
		public override void init()
		{
			// aggiorna lista di tutte le anagrafiche di ricerca
			component.updateAnagrafica("Nominativo", false);

			// aggiorna la lista dei modelli
			try { _ListofModelli = Directory.GetFiles(component.getModulePath() + @"output\modelli_fattura\", "*.docx"); }
			catch { }
			// A missing folder makes GetFiles throw; the empty catch then leaves the list as it
			// was. A null or empty result is replaced by the single placeholder, so index 0 stays
			// valid for setDefault.
			if (Object.Equals(_ListofModelli, null)||_ListofModelli.Length==0)
			{
				_ListofModelli = new string[1];
				_ListofModelli[0] = "(non assegnato)";
			}
			else
			{
				// Replaces each full path with its bare name in place, for example
				// ...\modelli_fattura\Standard.docx becomes Standard. getDataEditTemplate later
				// rebuilds the full path from that name.
				for (int k = 1; k <= _ListofModelli.Length; k++) _ListofModelli[k - 1] = Path.GetFileNameWithoutExtension(_ListofModelli[k - 1]);
			}
		}

		public override string objectName()
		{
			return "FatturaVendita";
		}

		public override int csiType()
		{
			return 306;
		}

		public override int getIcon(int mode)
		{
			return 264;
		}

		public override bool isCalcObj()
		{
			return true;
		}


		/// <summary>
		/// Rebuilds the template path from Modello. With the placeholder or an empty value it falls
		/// back to the base template.
		/// </summary>
		public override string getDataEditTemplate(int mode)
		{
			if (!Modello.Equals("(non assegnato)") && !Modello.Equals("")) return component.getModulePath() + @"output\modelli_fattura\" + Modello + ".docx";
			return base.getDataEditTemplate(mode);
		}


		/// <summary>
		/// Builds the PDF path under the active file's FATOUT folder and creates the folder if
		/// needed. For example, Numero 12 gives 12bozza.pdf while in bozza and 12.pdf in any other
		/// Stato, so the path changes when Stato changes.
		/// </summary>
		public override string getDataEditOutput()
		{
			string name = "";
			
			// file di output
			string doc = Numero;
			if (Stato.Equals("bozza")) doc += "bozza";
			string idir = component.getActiveFileName(3) + @"FATOUT\";
			if (!Directory.Exists(idir)) Directory.CreateDirectory(idir); // crea la directory dei progetti se non esiste
			name = idir + doc + ".pdf";

			return name;
		}

		// imposta le regole di filtro del print (in overload)
		public override void setPrintObjectOption(int mode, csiPrintDocument print)
		{
			// Limits the voci section of the print to rows whose Fattura equals this Numero.
			print.addFilter(OBJ_TYPES.FATTUREVENDITAVOCI, "Fattura='" + escapeFilter(Numero) + "'");
		}

		/// <summary>
		/// Raddoppia gli apici di un valore da inserire in un filtro
		/// </summary>
		private static string escapeFilter(string value)
		{
			// Null becomes an empty string. Doubling the apostrophe keeps the quoted filter
			// intact, so L'Aquila becomes L''Aquila.
			if (value == null) return "";
			return value.Replace("'", "''");
		}

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast throws if a different csiObject type is passed. This override copies only
			// these six fields on top of whatever the base copies.
			csiFatturaVendita obj = (csiFatturaVendita)csiObj;
			Data = obj.Data;
			Numero = obj.Numero;
			Cliente = obj.Cliente;
			Oggetto = obj.Oggetto;
			Modello = obj.Modello;
			Conto = obj.Conto;
		}

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			// Every check mode passes unconditionally.
			return csiCheck.getTrue();
		}

		public override string getLinkName()
		{
			// The result has the form FatturaVendita.<Numero>. It is the Riferimento key on the
			// prima nota entries, so calcPagamento depends on it matching.
			return objectName() + "." + Numero;
		}

		/// <summary>
		/// Azioni da compiere quando si cancella l'oggetto corrente dall'archivio locale
		/// </summary>
		public override int onRemoving()
		{
            int tot = 0;

			// cancella le voci relative ad eventuali fatture
			tot += component.removeObjects(OBJ_TYPES.FATTUREVENDITAVOCI, "Fattura", Numero);

			return tot;
		}

		/// <summary>
		/// Ricerca nel database un oggetto da impostare nella varibaile in esame
		/// </summary>
		public override string find(object sender, string varname, string value)
		{
			// Cliente stores the chosen client's Codice, which getCliente later looks up.
			// Cancelling the selection returns an empty string.
			if (varname.Equals("Cliente"))
			{
				csiCliente p = (csiCliente)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista clienti", OBJ_TYPES.CLIENTI, "", true, null, false);
				if (p != null)
					return p.Codice;
				else return "";
			}
			else if (varname.Equals("Conto"))
			{
				// Conto stores the selected account's Nome.
				csiConto p = (csiConto)csiActionCommand.SelectByListEditor(component, this, "Seleziona un conto", OBJ_TYPES.CONTI, "", true);
				if (!Object.Equals(p, null))
					return p.Nome;
				else return "";
			}
			else return value; // ritorna il valore se non handled
		}

		/// <summary>
		/// Ricalcola le variabili interne del calcObj
		/// name: variabile che ha causato l'evento (opzionale)
		/// ritorna: true se è stato ricalcolato
		/// </summary>
		public override bool recalc(string name)
		{
			// Sums Imponibile, Importo and IVA over the voci. If getObjects returns null, the
			// stored totals are kept and only the derived amounts are recomputed. Example:
			// Imponibile 1000, Totale 1220, PercCassa 4 and PercRitenuta 20 give ImpCassa 40,
			// ImpRitenuta 200 and Netto 1020.
			double imponibile = 0.0;
			double totale = 0.0;
			double iva = 0.0;
			csiObject[] voci = component.getObjects(OBJ_TYPES.FATTUREVENDITAVOCI, "Fattura", Numero, false);
			if (!Object.Equals(voci, null))
			{
				foreach (csiObject obj in voci)
				{
					// The cast throws if a voce of another class is returned.
					csiVoceFatturaVendita voce = (csiVoceFatturaVendita)obj;
					imponibile += voce.Imponibile;
					totale += voce.Importo;
					iva += voce.IVA;
				}
				// Totals are written before setVar stores the IVA descriptions. ImpCassa is
				// computed below but does not enter Totale or Netto.
				Imponibile = imponibile;
				ImpIVA = iva;
				Totale = totale;

				// calcola le descrizioni IVA
				setVar("descrizioniIVA", getDescrizioniIVA());
			}
			ImpCassa = Imponibile * PercCassa / 100.0;
			ImpRitenuta = Imponibile * PercRitenuta / 100.0;
			Netto = Totale - ImpRitenuta;

			// Always reports success.
			return true;
		}



		/// <summary>
		/// Ritorna la lista delle variabili in colonna del DataListView da nascondere nella visualizzazione
		/// agisce solo sulla visualizzazione, i dati possono contunuare ad essere in memoria
		/// I nomi delle variabili devono corrispondere a quelli presenti nel getCommands()
		/// </summary>
		public override string[] getHideProperties()
		{
			// Returns the base list unchanged; nothing extra is hidden.
			List<string> list = new List<string>(base.getHideProperties());
			return list.ToArray();
		}

		
		/// <summary>
		/// Aggiunge un nuovo oggetto alla lista degli oggetti
		/// </summary>
		public static csiFatturaVendita add(csiComponent component, DateTime data, string cliente, string oggetto, double competenze, double percIva)
		{
			// Order matters here. createDataRow must come before setDefault writes variables,
			// setDefault assigns Numero, the fields below override the defaults, and only then is
			// the object registered with the component.
			csiFatturaVendita fatt = new csiFatturaVendita(component);
			fatt.createDataRow();
			fatt.setDefault();
			fatt.Data = data;
			// Forces bozza and the placeholder notification whatever setDefault copied.
			fatt.Stato = _ListofStato[0];
			fatt.Notifica = _ListofTipoNotifica[0];
			fatt.Cliente = cliente;
			fatt.Oggetto = oggetto;
			component.addNewObject(fatt);
			return fatt;
		}
		
		//!!! commands
		/// <summary>
		/// Inserisce i comandi dell'oggetto
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Each command's number is its position plus one. With the impresa extension, the two
			// creation commands shift the later numbers by two. Titles are the dictionary keys and
			// must match the strings tested in ExecuteAction.
			Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
			csiActionCommand cmd = new csiActionCommand(component, this);

			// The two creation commands exist only when getExt() returns impresa.
			if(getExt().Equals("impresa"))
            {
				// Comando unico 
				cmd = new csiActionCommand(component, this);
				cmd.cmd = commands.Count + 1;
				cmd.bSend2obj = true;
				cmd.ot_type = csiType();
				cmd.objID = ID;
				cmd.title = "Crea da manutenzione";
				cmd.icon = OBJ_TYPES.CONTRATTO_ECO;
				cmd.bDataListView = true;
				cmd.bListAction = true;
				cmd.bNoObjAction = true;
				commands.Add(cmd.title, cmd);

				// Comando unico 
				cmd = new csiActionCommand(component, this);
				cmd.cmd = commands.Count + 1;
				cmd.bSend2obj = true;
				cmd.ot_type = csiType();
				cmd.objID = ID;
				cmd.title = "Crea da costruzione";
				cmd.icon = OBJ_TYPES.CONTRATTO_ECO;
				cmd.bDataListView = true;
				cmd.bListAction = true;
				cmd.bNoObjAction = true;
				commands.Add(cmd.title, cmd);
			}

			// Comando unico 
			cmd = new csiActionCommand(component, this);
			cmd.cmd = commands.Count + 1;
			cmd.bSend2obj = true;
			cmd.icon = OBJ_TYPES.DOCUMENTOPDF;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Apri";
			cmd.bDataListView = true;
			cmd.bDataEditView = true;
			commands.Add(cmd.title, cmd);

			// Comando: Prima nota
			cmd = new csiActionCommand(component, this);
			cmd.cmd = commands.Count + 1;
			cmd.bSend2obj = true;
			cmd.icon = OBJ_TYPES.LISTVIEW;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "1N->registra";
			cmd.bDataTreeView = false;
			cmd.bDataListView = true;
			commands.Add(cmd.title, cmd);

			// Comando: Prima nota
			cmd = new csiActionCommand(component, this);
			cmd.cmd = commands.Count + 1;
			cmd.bSend2obj = true;
			cmd.icon = OBJ_TYPES.MONEYWALLET;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "1N->incassa";
			cmd.bDataTreeView = false;
			cmd.bDataListView = true;
			commands.Add(cmd.title, cmd);

			// Comando: Prima nota
			cmd = new csiActionCommand(component, this);
			cmd.cmd = commands.Count + 1;
			cmd.bSend2obj = true;
			cmd.icon = OBJ_TYPES.MONEYWALLET_USE;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "1N->registra & incassa";
			cmd.bDataTreeView = false;
			cmd.bDataListView = true;
			commands.Add(cmd.title, cmd);

			// Comando: Dettagli
			cmd = new csiActionCommand(component, this);
			cmd.cmd = commands.Count + 1;
			cmd.bSend2obj = true;
			cmd.icon = 264;
			// Dettagli targets the voci type and sets no objID, unlike the other commands.
			cmd.ot_type = OBJ_TYPES.FATTUREVENDITAVOCI;
			cmd.title = "Dettagli";
			cmd.bDataTreeView = false;
			cmd.bDataEditView = true;
			cmd.bDataListView = true;
			commands.Add(cmd.title, cmd);

			return commands;
		}

		/// <summary>
		/// Dispatch delle chiamate ai comandi
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			//!!! dispatch commands
			String skey = component.getCommandKey(getCommands(), action);
			if (skey.Equals("Apri"))
			{
				// invia informazione per visualizzare il documento
				string fname = getDataEditOutput();
				// If the PDF has not been produced yet, or Stato changed after it was saved, the
				// name will not match and a message is shown instead.
				if (System.IO.File.Exists(fname))
				{
					csiActionCommand command = new csiActionCommand(component, this);
					command.cmd = (int)COMMANDS.CMD_FILE_VIEW;
					command.ot_type = csiType();
					command.objID = ID;
					command.filename = fname;
					component.handleCommand(command);
				}
				else
				{
					csiActionCommand.ShowMessage(component, this, "Impossibile trovare il documento fattura: " + fname);
				}
				return true;
			}
			else if (skey.Equals("1N->registra"))
            {
				registra();
				return true;
			}
			else if (skey.Equals("1N->incassa"))
			{
				incassa(false,false);
				return true;
			}
			else if (skey.Equals("1N->registra & incassa"))
			{
				// The invoice is posted first, then the full Netto is collected with today's date.
				// registra returns nothing, so incassa runs whatever registra did.
				registra();
				incassa(true, true);
				return true;
			}
			else if (skey.Contains("manutenzione"))
			{
				createFromManutenzione();
				return true;
			}
			else if (skey.Contains("costruzione"))
			{
				createFromCostruzione();
				return true;
			}
			else if (skey.Equals("Dettagli"))
            {
				// apri lista voci di questa fattura
				component.setCurrentObject(this);
				csiActionCommand.ShowListEditor(component, this, OBJ_TYPES.FATTUREVENDITAVOCI, "Voci", true);
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		/// <summary>
		/// Controlla se il comando deve essere eseguito
		/// ritorna il comando come dev'essere eseguito
		/// </summary>
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			//!!! checkcommand
			if (ac.cmd == (int)COMMANDS.CMD_NEW)
			{
				// In mode 0 of the new command, sets which columns the list shows.
				if (ac.mode == 0)
					ac.columns = "Data;Numero;Stato;Cliente;Conto;Totale;Netto;Pagato";
			}
			return ac;
		}

		private csiCliente getCliente()
        {
			// Looks up the client by the Codice stored in Cliente; the result is null if none
			// matches.
			return (csiCliente)component.getObject(OBJ_TYPES.CLIENTI, "Codice", Cliente);
		}
		private csiAnagrafica getAnagraficaCliente()
		{
			csiCliente c = getCliente();
			// Goes from client to anagrafica through the client's Nominativo.
			if (c != null) return (csiAnagrafica)component.getObject(OBJ_TYPES.ANAGRAFICA, "Nominativo", c.Nominativo);
			return null;
		}

		/// <summary>
		/// Ritorna il conto cliente se esiste, altrimenti null
		/// </summary>
		private csiConto getContoCliente()
		{
			csiCliente c = getCliente();
			if (c != null)
			{
				// Finds the account by the client's link name, the same key registra uses when it
				// creates the account.
				csiConto conto = csiConto.find(component, c.getLinkName());
				return conto;
			}
			return null;
		}

		/// <summary>
		/// Calcola l'importo ricevuto oppure usato per questa fattura
		/// </summary>
		/// <returns></returns>
		public double calcPagamento()
		{
			// recupera il codice del conto cliente
			csiConto conto = getContoCliente();
			if (conto != null)
            {
				// Queries prima nota voci with AVERE equal to the client account and Riferimento
				// equal to this invoice's link name, which matches the client-side entry incassa
				// writes. Element 1 of the result is returned, and a null result gives 0.
				double[] d = component.getStatisticData(OBJ_TYPES.PRIMANOTAVOCE, "ImportoAVERE", "AVERE='" + escapeFilter(conto.Nome) + "' AND Riferimento='" + escapeFilter(getLinkName()) + "'");
				if (!Object.Equals(d, null)) return d[1];
				else return 0.0;
			}
			else return 0.0;
		}

		/// <summary>
		/// Crea la descrizione delle aliquote IVA
		/// </summary>
		private string getDescrizioniIVA()
		{
			// Builds one line per distinct tax code, in voce order, using each code's Descrizione.
			// For example, voci with IVA22, IVA22 and IVA10 give two lines. Codes not found are
			// skipped.
			List<string> lista = new List<string>();

			var builder = new StringBuilder();
			csiObject[] voci = component.getObjects(OBJ_TYPES.FATTUREVENDITAVOCI, "Fattura", Numero);
			if (voci != null)
			{
				// per ogni voce
				foreach (csiObject voce in voci)
				{
					// cerca il codice dell'iva
					csiCodiceImposta ci = (csiCodiceImposta)component.getObject(OBJ_TYPES.CODICIIMPOSTA, "Nome", voce.getVarS("codIVA"));
					if (ci != null && !ExtStrings.existsString(ci.Nome, lista.ToArray()))
					{
						// aggiunge la descrizione
						builder.AppendLine(ci.Descrizione);
						lista.Add(ci.Nome);
					}
				}

			}
			string s= builder.ToString();
			// Drops the trailing line break that AppendLine leaves after the last description.
			if (s.EndsWith("\r\n")) s = s.Substring(0, s.Length - 2);
			return s;
		}

		/// <summary>
		/// Registrazione del movimento in prima nota
		/// </summary>
		public void registra()
		{
			// Only Stato in prima nota blocks a repost; other states, including registrata, pass.
			if (Stato.Equals(_ListofStato[2]))
			{
				csiActionCommand.ShowMessage(component, this, "La fattura è già in prima nota");
				return;
			}
			// nome del conto
			string ivaconto= "IVA VENDITE";

			// conto cliente - recupera o crea
			csiCliente cli = getCliente();
			if (cli == null)
            {
				csiActionCommand.ShowMessage(component, this, "il cliente non è presente");
				return;
			}
			csiConto conto = csiConto.find(component, cli.getLinkName());
			// Creates CLIENTI.<name> as a DARE account linked by the client's link name, so later
			// find calls return it.
			if (conto == null) conto = csiConto.add(component, "CLIENTI." + csiConto.getContoName(cli), Cliente, "DARE", cli.getLinkName());
			if (conto == null)
			{
				csiActionCommand.ShowMessage(component, this, "Impossibile creare il conto cliente");
				return;
			}

			// registra le voci
			csiVocePrimaNota.add(component, Data, "Emissione fattura n°" + Numero, "", Conto, 0, Imponibile, getLinkName());
			// The IVA entry is skipped when ImpIVA is zero or negative.
			if(ImpIVA>0) csiVocePrimaNota.add(component, Data, "IVA su fattura vendita n°" + Numero, "", ivaconto, 0, ImpIVA, getLinkName());
			csiVocePrimaNota.add(component, Data, "Emissione fattura n°" + Numero, conto.Nome, "", Imponibile+ImpIVA, 0, getLinkName());

			// cambia stato della fattura
			Stato="in prima nota";
		}

		/// <summary>
		/// Registrazione dell'effettiva incassamento in prima nota 
		/// </summary>
		public void incassa(bool bImmediate, bool bTotal)
        {
			// trova il conto cliente
			csiCliente cli = getCliente();
			if (cli == null)
            {
				csiActionCommand.ShowMessage(component, this, "Cliente non presente nella lista");
				return;
			}
			csiConto conto = csiConto.find(component, cli.getLinkName());
			if (conto == null)
			{
				csiActionCommand.ShowMessage(component, this, "Conto cliente non presente. Impossibile effettuare l'incasso");
				return;
			}

			// data: oggi se è bImmediate, altrimenti chiedo
			DateTime dt = DateTime.Today;
			// Unless bImmediate is set, the user is asked for the operation date.
			if(!bImmediate) dt = csiActionCommand.getInputDate(component, this, "Data operazione");

			// importo incassato
			string s= Netto.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
			if (!bTotal) s = csiActionCommand.getInputNumber(component, this, "Importo incassato", "", Netto.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture), 0);
			// An empty or 0 answer records nothing.
			if (!s.Equals("") && !s.Equals("0"))
			{
				double imp = Convert.ToDouble(s, System.Globalization.CultureInfo.InvariantCulture);

				// conto di incassamento
				csiConto ic = (csiConto)csiActionCommand.SelectByListEditor(component, this, "Seleziona un conto di pagamento", OBJ_TYPES.CONTI, "Tipo='AVERE' OR Tipo='DARE/AVERE'", true);
				// If no payment account is chosen, nothing is recorded and no message is shown.
				if (ic != null)
				{
					// registra i movimenti
					csiVocePrimaNota.add(component, dt, "Incasso fattura n°" + Numero, ic.Nome, "", imp, 0, getLinkName());
					csiVocePrimaNota.add(component, dt, "Incasso fattura n°" + Numero, "", conto.Nome, 0, imp, getLinkName());
					csiActionCommand.ShowMessage(component, this, "Incasso registrato");
				}
			}

		}

		/// <summary>
		/// Crea da una manutenzione
		/// </summary>
		private void createFromManutenzione()
        {
			// Picks a maintenance job, reuses the sales account whose Descrizione matches the
			// job's or creates VENDITE.<Codice>, then creates the invoice with one voce and opens
			// it for editing.
			csiManutenzione manut = (csiManutenzione)csiActionCommand.SelectByListEditor(component, this, "Seleziona manutenzione", OBJ_TYPES.MANUTENZIONI, "", true);
			if(manut!=null)
            {
				// controlla conto vendite
				csiConto conto = (csiConto)component.getObject(OBJ_TYPES.CONTI, "Descrizione", manut.Descrizione);
				if (conto == null)
				{
					conto = csiConto.add(component, "VENDITE."+  manut.Codice, manut.Descrizione, "AVERE", "");
				}

				// crea fattura
				csiFatturaVendita fp=add(component, manut.Data, manut.Cliente, manut.Descrizione, manut.Importo, 0);
				if(fp!=null)
                {
					fp.Conto = conto.Nome;
					// The voce is linked by fp.Numero, so it has to come after add assigns the
					// number. recalc follows so the totals include the voce.
					csiVoceFatturaVendita vocefp= csiVoceFatturaVendita.add(component,fp.Numero, manut.Descrizione, manut.Importo, 1, "IVA22");
					fp.recalc("");
					csiActionCommand.ShowDataEdit(component, this, OBJ_TYPES.FATTUREVENDITA, fp.ID);
				}
			}
		}
		/// <summary>
		/// Same flow as createFromManutenzione, starting from a construction job.
		/// </summary>
		private void createFromCostruzione()
		{
			csiCostruzione manut = (csiCostruzione)csiActionCommand.SelectByListEditor(component, this, "Seleziona lavoro", OBJ_TYPES.COSTRUZIONE, "", true);
			if (manut != null)
			{
				// controlla conto vendite
				csiConto conto = (csiConto)component.getObject(OBJ_TYPES.CONTI, "Descrizione", manut.Descrizione);
				if (conto == null)
				{
					conto = csiConto.add(component, "VENDITE." + manut.Codice, manut.Descrizione, "AVERE", "");
				}

				// crea fattura
				csiFatturaVendita fp = add(component, manut.Data, manut.Cliente, manut.Descrizione, manut.Importo, 0);
				if (fp != null)
				{
					fp.Conto = conto.Nome;
					csiVoceFatturaVendita vocefp = csiVoceFatturaVendita.add(component, fp.Numero, manut.Descrizione, manut.Importo, 1, "IVA22");
					fp.recalc("");
					csiActionCommand.ShowDataEdit(component, this, OBJ_TYPES.FATTUREVENDITA, fp.ID);
				}
			}
		}

		#region proprietà agli oggetti esposte nel listview e nel propertgrid

		/// <summary>
		/// Stored as a short date string in the current culture and read back through
		/// getVarDateTime.
		/// </summary>
		[Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
		[Description("Data")]
		[Category(catGenerale)]
		public DateTime Data
		{
			get
			{
				return getVarDateTime("Data");
			}
			set
			{
				setVar("Data", value.ToShortDateString());
			}
		}

		[Description("Numero")]
		[Category(catGenerale)]
		public string Numero
		{
			get
			{
				return getVarS("Numero");
			}
			set
			{
				setVar("Numero", value);
			}
		}

		[Description("Modello di fattura")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		[Position(0, -1)]
		public string Modello
		{
			get
			{
				// getCheckString supplies the placeholder when no model is stored.
				return getCheckString("Modello", "(non assegnato)");
			}
			set
			{
				setVar("Modello", value);
			}
		}

		[Description("Stato")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string Stato
		{
			get
			{
				// Defaults to bozza, which also affects the output PDF name.
				return getCheckString("Stato", _ListofStato[0]);
			}
			set
			{
				setVar("Stato", value);
			}
		}

		[Description("Notifica")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string Notifica
		{
			get
			{
				return getCheckString("Notifica", _ListofTipoNotifica[0]);
			}
			set
			{
				setVar("Notifica", value);
			}
		}

		/// <summary>
		/// Holds an account Nome, which registra uses for the sales entry.
		/// </summary>
		[DisplayName("Conto vendita")]
		[Description("Conto vendita di riferimento: VENDITE.*")]
		[Category(catGenerale)]
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		public string Conto
		{
			get
			{
				return getVarS("Conto");
			}
			set
			{
				setVar("Conto", value);
			}
		}

		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Cliente")]
		[Category(catCliente)]
		public string Cliente
		{
			get
			{
				return getVarS("Cliente");
			}
			set
			{
				setVar("Cliente", value);
			}
		}

		[DisplayName("Indirizzo")]
		[Description("Indirizzo")]
		[Category(catCliente)]
		[Position(0, -1)]
		public string IndirizzoCliente
		{
			// Read-only. Each read resolves client, then anagrafica, and also writes the value
			// back with setVar, so the stored variable holds the last value read. The other client
			// fields below follow the same pattern.
			get
			{
				if (Cliente.Equals("")) return "";
				csiAnagrafica a = getAnagraficaCliente();
				if (Object.Equals(a, null)) return "";
				setVar("IndirizzoCliente", a.Indirizzo);
				return a.Indirizzo;
			}
		}

		[DisplayName("Comune")]
		[Description("Comune")]
		[Category(catCliente)]
		[Position(0, -1)]
		public string ComuneCliente
		{
			get
			{
				if (Cliente.Equals("")) return "";
				csiAnagrafica a = getAnagraficaCliente();
				if (Object.Equals(a, null)) return "";
				setVar("ComuneCliente", a.Comune);
				return a.Comune;
			}
		}

		[DisplayName("Provincia")]
		[Description("Provincia")]
		[Category(catCliente)]
		[Position(0, -1)]
		public string ProvCliente
		{
			get
			{
				if (Cliente.Equals("")) return "";
				csiAnagrafica a = getAnagraficaCliente();
				if (Object.Equals(a, null)) return "";
				setVar("ProvCliente", a.Provincia);
				return a.Provincia;
			}
		}

		[DisplayName("CAP")]
		[Description("CAP")]
		[Category(catCliente)]
		[Position(0, -1)]
		public string CAPCliente
		{
			get
			{
				if (Cliente.Equals("")) return "";
				csiAnagrafica a = getAnagraficaCliente();
				if (Object.Equals(a, null)) return "";
				setVar("CAPCliente", a.CAP);
				return a.CAP;
			}
		}

		[DisplayName("P.IVA")]
		[Description("P.IVA")]
		[Category(catCliente)]
		[Position(0, -1)]
		public string PIVACliente
		{
			get
			{
				if (Cliente.Equals("")) return "";
				csiAnagrafica a = getAnagraficaCliente();
				if (a != null)
				{
					setVar("PIVACliente", a.PIVA);
					return a.PIVA;
				}
				else return "";
			}
		}

		[DisplayName("Codice fiscale")]
		[Description("Codice fiscale")]
		[Category(catCliente)]
		[Position(0, -1)]
		public string CFCliente
		{
			get
			{
				if (Cliente.Equals("")) return "";
				csiAnagrafica a = getAnagraficaCliente();
				if (a != null)
				{
					setVar("CFCliente", a.CF);
					return a.CF;
				}
				else return "";
			}
		}

		[Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Oggetto")]
		[Category(catGenerale)]
		public string Oggetto
		{
			get
			{
				return getVarS("Oggetto");
			}
			set
			{
				setVar("Oggetto", value);
			}
		}

		/// <summary>
		/// Stored in percent units, so 4 means 4 percent in recalc.
		/// </summary>
		[DisplayName("% Cassa")]
		[Description("Cassa di previdenza [%]")]
		[Category(catAliquote)]
		[Position(0, -1)]
		public double PercCassa
		{
			get
			{
				return getVarD("PercCassa");
			}
			set
			{
				setVar("PercCassa", value);
			}
		}

		[DisplayName("% Ritenuta")]
		[Description("Ritenuta d'acconto [%]")]
		[Category(catAliquote)]
		[Position(0, -1)]
		public double PercRitenuta
		{
			get
			{
				return getVarD("PercRitenuta");
			}
			set
			{
				setVar("PercRitenuta", value);
			}
		}

		/// <summary>
		/// Written by recalc from the voci; the other amounts in this group come from recalc as
		/// well.
		/// </summary>
		[Decimal(2)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Description("Imponibile [euro]")]
		[Category(catImporti)]
		public double Imponibile
		{
			get
			{
				return getVarD("Imponibile");
			}
			set
			{
				setVar("Imponibile", value);
			}
		}

		[Decimal(2)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[DisplayName("Cassa")]
		[Description("Importo cassa di previdenza [euro]")]
		[Category(catImporti)]
		[Position(0, -1)]
		public double ImpCassa
		{
			get
			{
				return getVarD("ImpCassa");
			}
			set
			{
				setVar("ImpCassa", value);
			}
		}

		[Decimal(2)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[DisplayName("I.V.A.")]
		[Description("Importo IVA [euro]")]
		[Category(catImporti)]
		[Position(0, -1)]
		public double ImpIVA
		{
			get
			{
				return getVarD("ImpIVA");
			}
			set
			{
				setVar("ImpIVA", value);
			}
		}

		[Decimal(2)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Description("Totale fattura [euro]")]
		[Category(catImporti)]
		public double Totale
		{
			get
			{
				return getVarD("Totale");
			}
			set
			{
				setVar("Totale", value);
			}
		}

		[Decimal(2)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[DisplayName("Ritenuta")]
		[Description("Importo ritenuta d'acconto [euro]")]
		[Category(catImporti)]
		[Position(0, -1)]
		public double ImpRitenuta
		{
			get
			{
				return getVarD("ImpRitenuta");
			}
			set
			{
				setVar("ImpRitenuta", value);
			}
		}

		[Decimal(2)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Description("Netto da pagare [euro]")]
		[Category(catImporti)]
		public double Netto
		{
			get
			{
				return getVarD("Netto");
			}
			set
			{
				setVar("Netto", value);
			}
		}

		[Decimal(2)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Description("Pagato [euro]")]
		[Category(catPagamenti)]
		public double Pagato
		{
			get
			{
				// Recomputed from prima nota on every read. setVarD stores the value and its
				// result is returned.
				return setVarD("Pagato", calcPagamento());
			}
		}

		[Decimal(2)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		[Description("Saldo [euro]")]
		[Category(catPagamenti)]
		public double Saldo
		{
			get
			{
				// Each read queries prima nota again. Because the absolute value is taken, Netto
				// 1000 with 1200 paid gives the same Saldo of 200 as 800 paid.
				return setVarD("Saldo", Math.Abs(calcPagamento()-Netto));
			}
		}

		/// <summary>
		/// Hidden from the grid; filled only by recalc through getDescrizioniIVA.
		/// </summary>
		[Browsable(false)]
		[Category(catGenerale)]
		public string descrizioniIVA
		{
			get
			{
				return getVarS("descrizioniIVA");
			}
		}

		#endregion
	}
}
