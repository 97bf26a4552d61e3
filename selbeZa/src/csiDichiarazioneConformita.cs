/*
 * Declaration-of-conformity record whose values live in the object's named variables, edited
 * through a property grid grouped by the cat* category strings. Company details are not typed in:
 * each *Impresa getter looks up the anagrafica entry whose nominativo equals Impresa, writes the
 * found value into its own variable and returns it, so the stored copies refresh only when read.
 * find fills the five people fields by letting the user pick an anagrafica entry, getCommands adds
 * a print command once Codice is set, and printObject fills the data-edit template into a
 * document. objStringConverter turns Procedura, Utilizzo and TipoIscrizioneImpresa into fixed
 * drop-down lists.
 */
namespace selbeZa
{
	public class csiDichiarazioneConformità : csiObject
	{
		// Categorie
		private const string catGenerale = "A) Generale";
		private const string catAnagrafica = "B) Anagrafica";
		private const string catImpresa = "B.1) Anagrafica impresa";
		private const string catProgettista = "B.2) Anagrafica progettista";
		private const string catLuogo = "C) Luogo di installazione";
		private const string catAllegati = "D) Allegati";

		// Campi
		public string _ComuneInstallazione = "";
		/// <summary>
		/// These public fields, together with _ComuneInstallazione above, are fallbacks: the
		/// matching Installazione getters return them when the stored value is empty or "0".
		/// </summary>
		public string _IndirizzoInstallazione = "";
		public string _ProvInstallazione = "";
		public string _CAPInstallazione = "";
		/// <summary>
		/// Shared by find and by every Impresa and Progettista detail getter, each of which
		/// overwrites it; it only holds the last entry looked up.
		/// </summary>
		private csiAnagrafica anagrafica = null;

		// Costruttore
		public csiDichiarazioneConformità(csiComponent component) : base(component, 0)
		{

		}

		/// <summary>
		/// The indexed constructors run init; the bInit overload lets the caller skip it.
		/// </summary>
		public csiDichiarazioneConformità(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}

		public csiDichiarazioneConformità(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit) init();
		}        

		// metodi override
		public override void init()
		{
			// Hands the object to the component's setDefault instead of calling base.init.
			component.setDefault(this);
		}

		// Nome codifica
		public override string objectName() { return "DichiarazioneConformità"; }
		// Tipo codifica
		public override int csiType() { return 223; }
		// Icona associata
		public override int getIcon(int mode) { return 264; }

		// controllo
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			// On insert, a Codice already present among objects of this type is rejected first;
			// otherwise, in any mode, an empty Codice is rejected. Non-insert modes skip the
			// duplicate count.
			if ((mode == checkMode.insert) && component.getDataCount(csiType(), "Codice", Codice) > 0) return csiCheck.getFalse("Codice già utilizzato");
			else if (Codice.Equals("")) return csiCheck.getFalse("Codice non assegnato");
			else return csiCheck.getTrue();
		}

		// funzioni di ricerca con listeditor
		public override string find(object sender, string varname, string value)
		{

			// Only the five people fields open the anagrafica picker; any other variable gets back
			// the value passed in.
			if (varname.Equals("Committente") || varname.Equals("Progettista") || varname.Equals("Proprietario") || varname.Equals("ResponsabileTecnico") || varname.Equals("Impresa"))
			{
				// The selection is kept in the shared anagrafica field; its Nominativo becomes the
				// result, and a null selection gives an empty string.
				anagrafica = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", (int)csiTypes.CSI_ANAGRAFICA, "", true);
				if (!object.Equals(anagrafica, null))
					return anagrafica.Nominativo;
				else return "";
			}
			else return value;
		}

		// aggiunta di commandbutton
		// comandi associabili all'oggetto e presenti nella barra laterale della lista degli oggetti
		public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
		{
			System.Collections.Generic.Dictionary<string, csiActionCommand> ret = base.getCommands();
			// The base may return null, so an empty dictionary is started here and callers always
			// get a dictionary back.
			if (object.Equals(ret, null)) ret = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
			// The print command is offered only once Codice is non-empty, the same condition
			// getCheck requires for a valid record.
			if (!Codice.Equals(""))
			{
				csiActionCommand ac = new csiActionCommand(component, this);
				ac.cmd = 27;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.bDataListView = true;
				ac.bRefreshView = false;
				ac.title = "Stampa";
				ac.icon = 1238;
				// Keyed by the title "Stampa"; Dictionary.Add throws if the base set already has
				// that key.
				ret.Add(ac.title, ac);
			}
			return ret;
		}

		// impostazioni di inserimento e di ricerca
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// Only command 1 in mode 0 gets the semicolon-separated column list; any other command
			// passes through unchanged.
			if (ac.cmd == 1)
			{
				if (ac.mode == 0) ac.columns = "Codice;Normativa;Descrizione;Procedura;Utilizzo;Data;Luogo";
			}
			return ac;
		}

		#region Stampa
		// generazione stampa    
		public override string printObject(int mode)
		{
			// template di stampa preconfigurato
			string filename = getDataEditTemplate(0);
			// Without a template file on disk the method returns an empty string and creates no
			// document.
			if (!System.IO.File.Exists(filename)) return "";
			csiPrintDocument doc = new csiPrintDocument(component, objectName(), index);
			// The output format follows mode, while the template opened is always the one for 0.
			doc.setFormatExt(getDataEditOutputFormat(mode));
			doc.open(filename);

			// setProcess values report progress between steps; conditional blocks are tested
			// first, then text is replaced, then tables are expanded.
			doc.setProcess(30);
			// verifica campi condizionati al loro contenuto
			doc.testConditionalBlocks();

			doc.setProcess(60);
			// sostituisce il testo nel file di stampa
			doc.convertText();

			doc.setProcess(50);
			doc.expandTables(true);

			doc.setProcess(80);

			doc.setProcess(100);
			// The output is read only after close.
			doc.close();
			return doc.getOutput();
		}

		#endregion

		#region Campi
		[System.ComponentModel.Description("Codice")]
		[System.ComponentModel.Category(catGenerale)]
		public string Codice
		{
			get
			{
				return getVarS("Codice");
			}
			set
			{
				setVar("Codice", value);
			}
		}

		[System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
		[System.ComponentModel.Description("Normativa")]
		[System.ComponentModel.Category(catGenerale)]
		public string Normativa
		{
			get
			{
				// A stored "0" is shown as empty.
				string ret = getVarS("Normativa");
				if (ret.Equals("0")) ret = "";
				return ret;
			}
			set
			{
				setVar("Normativa", value);
			}
		}

		[System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
		[System.ComponentModel.Description("Descrizione dell'impianto")]
		[System.ComponentModel.Category(catGenerale)]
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

		// tipo di procedura seguito
		public static string[] _ListofProcedura = new string[] { "nuovo impianto", "trasformazione", "ampliamento", "manutenzione straordinaria", "altro" };
		/// <summary>
		/// RefKey repeats the entries of _ListofProcedura, in the same order, as one
		/// semicolon-separated string.
		/// </summary>
		[System.ComponentModel.Description("Procedura")]
		[System.ComponentModel.Category(catGenerale)]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		[RefKey(1, "nuovo impianto;trasformazione;ampliamento;manutenzione straordinaria;altro")]
		public string Procedura
		{
			get
			{
				// Returns the stored value only if it matches a list entry exactly and
				// case-sensitively; anything else, including empty, reads as "nuovo impianto". The
				// loop is 1-based and indexes i − 1.
				string ret = getVarS("Procedura");
				for (int i = 1; i <= _ListofProcedura.Length; i++)
					if (_ListofProcedura[i - 1] == ret) return ret;
				return _ListofProcedura[0];
			}
			set
			{
				// Values not in the list are silently ignored: setting "Ampliamento" stores
				// nothing because the comparison is case-sensitive, and the getter keeps returning
				// the old or default entry.
				for (int i = 1; i <= _ListofProcedura.Length; i++)
					if (_ListofProcedura[i - 1] == value) setVar("Procedura", _ListofProcedura[i - 1]);
			}
		}

		/// <summary>
		/// Same list-backed pattern as Procedura; an unknown stored value reads as "industriale".
		/// </summary>
		public static string[] _ListofUtilizzo = new string[] { "industriale", "civile", "commercio", "altro uso" };
		[System.ComponentModel.Description("Utilizzo impianto")]
		[System.ComponentModel.Category(catGenerale)]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		[RefKey(1, "industriale;civile;commercio;altro uso")]
		public string Utilizzo
		{
			get
			{
				string ret = getVarS("Utilizzo");
				for (int i = 1; i <= _ListofUtilizzo.Length; i++)
					if (_ListofUtilizzo[i - 1] == ret) return ret;

				return _ListofUtilizzo[0];
			}
			set
			{
				for (int i = 1; i <= _ListofUtilizzo.Length; i++)
					if (_ListofUtilizzo[i - 1] == value) setVar("Utilizzo", _ListofUtilizzo[i - 1]);
			}
		}

		[System.ComponentModel.Editor(typeof(csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.Description("Data")]
		[System.ComponentModel.Category(catGenerale)]
		public System.DateTime Data
		{
			get
			{
				return getVarDateTime("Data");
			}
			set
			{
				setVar("Data", value);
			}
		}

		[System.ComponentModel.Description("Luogo")]
		[System.ComponentModel.Category(catGenerale)]
		public string Luogo
		{
			get
			{
				return getVarS("Luogo");
			}
			set
			{
				setVar("Luogo", value);
			}
		}

		[System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.Description("Impresa")]
		[System.ComponentModel.Category(catAnagrafica)]
		public string Impresa
		{
			get
			{
				return getVarS("Impresa");
			}
			set
			{
				setVar("Impresa", value);
			}
		}

		[System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.Description("Committente")]
		[System.ComponentModel.Category(catAnagrafica)]
		public string Committente
		{
			get
			{
				return getVarS("Committente");
			}
			set
			{
				setVar("Committente", value);
			}
		}

		[System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.Description("Proprietario")]
		[System.ComponentModel.Category(catAnagrafica)]
		public string Proprietario
		{
			get
			{
				return getVarS("Proprietario");
			}
			set
			{
				setVar("Proprietario", value);
			}
		}

		[System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.Description("Progettista")]
		[System.ComponentModel.Category(catAnagrafica)]
		public string Progettista
		{
			get
			{
				return getVarS("Progettista");
			}
			set
			{
				setVar("Progettista", value);
			}
		}

		[System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.DisplayName("Responsabile tecnico")]
		[System.ComponentModel.Description("Responsabile tecnico")]
		[System.ComponentModel.Category(catAnagrafica)]
		public string ResponsabileTecnico
		{
			get
			{
				return getVarS("ResponsabileTecnico");
			}
			set
			{
				setVar("ResponsabileTecnico", value);
			}
		}

		[System.ComponentModel.DisplayName("Legale rappresentante")]
		[System.ComponentModel.Description("Legale rappresentante dell'impresa")]
		[System.ComponentModel.Category(catImpresa)]
		public string RappresentanteImpresa
		{
			get
			{
				// An empty Impresa or no matching anagrafica returns "" and leaves the stored
				// RappresentanteImpresa as it was; a match writes Titolare into the variable
				// before returning it.
				if (Impresa.Equals("")) return "";
				anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
				if (object.Equals(anagrafica, null)) return "";
				else
				{
					// The stored copy changes only when this getter is read, since there is no
					// setter.
					setVar("RappresentanteImpresa", anagrafica.Titolare);
					return anagrafica.Titolare;
				}
			}
		}

		[System.ComponentModel.DisplayName("Settore")]
		[System.ComponentModel.Description("Settore dell'impresa")]
		[System.ComponentModel.Category(catImpresa)]
		public string SettoreImpresa
		{
			get
			{
				// Same lookup-and-store pattern as RappresentanteImpresa, here for Settore; the
				// address, contact and PIVA getters below repeat it field by field.
				if (Impresa.Equals("")) return "";
				anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
				if (object.Equals(anagrafica, null)) return "";
				else
				{
					setVar("SettoreImpresa", anagrafica.Settore);
					return anagrafica.Settore;
				}
			}
		}

		[System.ComponentModel.DisplayName("Iscrizione camera di commercio")]
		[System.ComponentModel.Description("Camera di Commercio dell'impresa")]
		[System.ComponentModel.Category(catImpresa)]
		public string CCIAAImpresa
		{
			get
			{
				if (Impresa.Equals("")) return "";
				anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
				if (object.Equals(anagrafica, null)) return "";
				else
				{
					// CCIAA is converted with ToString both for storage and for the result;
					// AlboArtigiani below is handled the same way.
					setVar("CCIAAImpresa", anagrafica.CCIAA.ToString());
					return anagrafica.CCIAA.ToString();
				}
			}
		}

		[System.ComponentModel.DisplayName("Albo artigiani")]
		[System.ComponentModel.Description("Albo Artigiani dell'impresa")]
		[System.ComponentModel.Category(catImpresa)]
		public string AlboArtigianiImpresa
		{
			get
			{
				if (Impresa.Equals("")) return "";
				anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
				if (object.Equals(anagrafica, null)) return "";
				else
				{
					setVar("AlboArtigianiImpresa", anagrafica.AlboArtigiani.ToString());
					return anagrafica.AlboArtigiani.ToString();
				}
			}
		}

		/// <summary>
		/// Choices for the drop-down; an unknown stored value reads as "CCIAA", and the setter
		/// ignores anything outside this list.
		/// </summary>
		public static string[] _ListofTipoIscrizioneImpresa = new string[] { "CCIAA", "AlboArtigiani" };
		[System.ComponentModel.DisplayName("Tipo di iscrizione")]
		[System.ComponentModel.Description("Tipo di iscrizione dell'impresa")]
		[System.ComponentModel.Category(catImpresa)]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		[RefKey(1, "CCIAA;AlboArtigiani")]
		public string TipoIscrizioneImpresa
		{
			get
			{
				string ret = getVarS("TipoIscrizioneImpresa");
				for (int i = 1; i <= _ListofTipoIscrizioneImpresa.Length; i++)
					if (_ListofTipoIscrizioneImpresa[i - 1] == ret) return ret;
				return _ListofTipoIscrizioneImpresa[0];
			}
			set
			{
				for (int i = 1; i <= _ListofTipoIscrizioneImpresa.Length; i++)
					if (_ListofTipoIscrizioneImpresa[i - 1] == value) setVar("TipoIscrizioneImpresa", _ListofTipoIscrizioneImpresa[i - 1]);
			}
		}

		[System.ComponentModel.DisplayName("Indirizzo")]
		[System.ComponentModel.Description("Indirizzo dell'impresa")]
		[System.ComponentModel.Category(catImpresa)]
		public string IndirizzoImpresa
		{
			get
			{
				if (Impresa.Equals("")) return "";
				anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
				if (object.Equals(anagrafica, null)) return "";
				else
				{
					setVar("IndirizzoImpresa", anagrafica.Indirizzo);
					return anagrafica.Indirizzo;
				}
			}
		}

		[System.ComponentModel.DisplayName("Comune")]
		[System.ComponentModel.Description("Comune dell'impresa")]
		[System.ComponentModel.Category(catImpresa)]
		public string ComuneImpresa
		{
			get
			{
				if (Impresa.Equals("")) return "";
				anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
				if (object.Equals(anagrafica, null)) return "";
				else
				{
					setVar("ComuneImpresa", anagrafica.Comune);
					return anagrafica.Comune;
				}
			}
		}

		[System.ComponentModel.DisplayName("Provincia")]
		[System.ComponentModel.Description("Provincia dell'impresa")]
		[System.ComponentModel.Category(catImpresa)]
		public string ProvImpresa
		{
			get
			{
				if (Impresa.Equals("")) return "";
				anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
				if (object.Equals(anagrafica, null)) return "";
				else
				{
					setVar("ProvImpresa", anagrafica.Provincia);
					return anagrafica.Provincia;
				}
			}
		}

		[System.ComponentModel.DisplayName("C.A.P.")]
		[System.ComponentModel.Description("CAP dell'impresa")]
		[System.ComponentModel.Category(catImpresa)]
		public string CAPImpresa
		{
			get
			{
				if (Impresa.Equals("")) return "";
				anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
				if (object.Equals(anagrafica, null)) return "";
				else
				{
					setVar("CAPImpresa", anagrafica.CAP);
					return anagrafica.CAP;
				}
			}
		}

		[System.ComponentModel.DisplayName("Recapito telefonico")]
		[System.ComponentModel.Description("Telefono dell'impresa")]
		[System.ComponentModel.Category(catImpresa)]
		public string TelImpresa
		{
			get
			{
				if (Impresa.Equals("")) return "";
				anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
				if (object.Equals(anagrafica, null)) return "";
				else
				{
					setVar("TelImpresa", anagrafica.Telefono);
					return anagrafica.Telefono;
				}
			}
		}

		[System.ComponentModel.DisplayName("Numero di fax")]
		[System.ComponentModel.Description("Fax dell'impresa")]
		[System.ComponentModel.Category(catImpresa)]
		public string FaxImpresa
		{
			get
			{
				if (Impresa.Equals("")) return "";
				anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
				if (object.Equals(anagrafica, null)) return "";
				else
				{
					setVar("FaxImpresa", anagrafica.Fax);
					return anagrafica.Fax;
				}
			}
		}

		[System.ComponentModel.DisplayName("e-mail")]
		[System.ComponentModel.Description("Mail dell'impresa")]
		[System.ComponentModel.Category(catImpresa)]
		public string EmailImpresa
		{
			get
			{
				if (Impresa.Equals("")) return "";
				anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
				if (object.Equals(anagrafica, null)) return "";
				else
				{
					setVar("EmailImpresa", anagrafica.Email);
					return anagrafica.Email;
				}
			}
		}

		[System.ComponentModel.DisplayName("Partita IVA")]
		[System.ComponentModel.Description("PIVA dell'impresa")]
		[System.ComponentModel.Category(catImpresa)]
		public string PIVAImpresa
		{
			get
			{
				if (Impresa.Equals("")) return "";
				anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
				if (object.Equals(anagrafica, null)) return "";
				else
				{
					setVar("PIVAImpresa", anagrafica.PIVA);
					return anagrafica.PIVA;
				}
			}
		}

		[System.ComponentModel.DisplayName("Ordine professionale")]
		[System.ComponentModel.Description("Ordine Professionale del Progettista")]
		[System.ComponentModel.Category(catProgettista)]
		public string OrdineProfessionaleProgettista
		{
			get
			{
				// Same pattern as the Impresa getters but keyed by Progettista.
				if (Progettista.Equals("")) return "";
				anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Progettista);
				if (object.Equals(anagrafica, null)) return "";
				else
				{
					setVar("OrdineProfessionaleProgettista", anagrafica.OrdineProfessionale.ToString());
					return anagrafica.OrdineProfessionale.ToString();
				}
			}
		}

		[System.ComponentModel.DisplayName("Comune")]
		[System.ComponentModel.Description("Comune")]
		[System.ComponentModel.Category(catLuogo)]
		public string ComuneInstallazione
		{
			get
			{
				string ret = getVarS("ComuneInstallazione");
				// Unlike the other three Installazione getters, this one also stores what it
				// returns: an empty or "0" value is replaced by _ComuneInstallazione and written
				// back through setVarS.
				if (ret.Equals("") || ret.Equals("0")) return setVarS("ComuneInstallazione", this._ComuneInstallazione);
				else return setVarS("ComuneInstallazione", ret);
			}
			set
			{
				setVar("ComuneInstallazione", value);
			}
		}

		[System.ComponentModel.DisplayName("Indirizzo")]
		[System.ComponentModel.Description("Indirizzo")]
		[System.ComponentModel.Category(catLuogo)]
		public string IndirizzoInstallazione
		{
			get
			{
				string ret = getVarS("IndirizzoInstallazione");
				// Returns the fallback field without storing it, so the variable itself stays
				// empty or "0".
				if (ret.Equals("") || ret.Equals("0")) return this._IndirizzoInstallazione;
				return ret;
			}
			set
			{
				setVar("IndirizzoInstallazione", value);
			}
		}

		[System.ComponentModel.DisplayName("Provincia")]
		[System.ComponentModel.Description("Provincia")]
		[System.ComponentModel.Category(catLuogo)]
		public string ProvInstallazione
		{
			get
			{
				string ret = getVarS("ProvInstallazione");
				if (ret.Equals("") || ret.Equals("0")) return this._ProvInstallazione;
				return ret;
			}
			set
			{
				setVar("ProvInstallazione", value);
			}
		}

		[System.ComponentModel.DisplayName("C.A.P.")]
		[System.ComponentModel.Description("CAP")]
		[System.ComponentModel.Category(catLuogo)]
		public string CAPInstallazione
		{
			get
			{
				string ret = getVarS("CAPInstallazione");
				if (ret.Equals("") || ret.Equals("0")) return this._CAPInstallazione;
				return ret;
			}
			set
			{
				setVar("CAPInstallazione", value);
			}
		}

		[System.ComponentModel.DisplayName("Scala edificio")]
		[System.ComponentModel.Description("Scala")]
		[System.ComponentModel.Category(catLuogo)]
		public string ScalaInstallazione
		{
			get
			{
				return getVarS("ScalaInstallazione");
			}
			set
			{
				setVar("ScalaInstallazione", value);
			}
		}

		[System.ComponentModel.DisplayName("Piano dell'edificio")]
		[System.ComponentModel.Description("Piano")]
		[System.ComponentModel.Category(catLuogo)]
		public string PianoInstallazione
		{
			get
			{
				return getVarS("PianoInstallazione");
			}
			set
			{
				setVar("PianoInstallazione", value);
			}
		}

		[System.ComponentModel.DisplayName("Interno")]
		[System.ComponentModel.Description("Interno")]
		[System.ComponentModel.Category(catLuogo)]
		public string InternoInstallazione
		{
			get
			{
				return getVarS("InternoInstallazione");
			}
			set
			{
				setVar("InternoInstallazione", value);
			}
		}

		[System.ComponentModel.DisplayName("Primo allegato")]
		[System.ComponentModel.Description("Progetto: obbligatorio nei casi previsti dall’Art. 5 c. 2 del DM 37/08")]
		[System.ComponentModel.Category(catAllegati)]
		[System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
		public bool Allegato1
		{
			get
			{
				return getVarB("Allegato1");
			}
			set
			{
				setVar("Allegato1", value);
			}
		}

		[System.ComponentModel.DisplayName("Secondo allegato")]
		[System.ComponentModel.Description("Relazione dei materiali: obbligatoria nei casi previsti dall’Art. 5 c. 4 del DM 37/08")]
		[System.ComponentModel.Category(catAllegati)]
		[System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
		public bool Allegato2
		{
			get
			{
				return getVarB("Allegato2");
			}
			set
			{
				setVar("Allegato2", value);
			}
		}

		[System.ComponentModel.DisplayName("Terzo allegato")]
		[System.ComponentModel.Description("Schema dell’impianto: obbligatorio nei casi previsti dall’Art. 5 c. 4 del DM 37/08")]
		[System.ComponentModel.Category(catAllegati)]
		[System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
		public bool Allegato3
		{
			get
			{
				return getVarB("Allegato3");
			}
			set
			{
				setVar("Allegato3", value);
			}
		}

		[System.ComponentModel.DisplayName("Quarto allegato")]
		[System.ComponentModel.Description("Precedenti dichiarazioni di conformità")]
		[System.ComponentModel.Category(catAllegati)]
		[System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
		public bool Allegato4
		{
			get
			{
				return getVarB("Allegato4");
			}
			set
			{
				setVar("Allegato4", value);
			}
		}

		[System.ComponentModel.DisplayName("Quinto allegato")]
		[System.ComponentModel.Description("Requisiti tecnico-professionali: sempre obbligatori ai sensi dell’Artt. 3 e 4 del DM 37/08")]
		[System.ComponentModel.Category(catAllegati)]
		[System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
		public bool Allegato5
		{
			get
			{
				return getVarB("Allegato5");
			}
			set
			{
				setVar("Allegato5", value);
			}
		}

		[System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
		[System.ComponentModel.DisplayName("Altri allegati")]
		[System.ComponentModel.Description("Altri allegati facoltativi, quali ad esempio: eventuali certificati dei risultati delle verifiche eseguite sull’impianto prima della messa in esercizio o trattamenti per pulizia, disinfezione, ecc.")]
		[System.ComponentModel.Category(catAllegati)]
		public string Allegati
		{
			get
			{
				string ret = getVarS("Allegati");
				// A stored "0" reads as empty, as with Normativa.
				if (ret.Equals("0")) return "";
				return ret;
			}
			set
			{
				setVar("Allegati", value);
			}
		}

		#endregion

		#region ConversioneClassi
		/// <summary>
		/// Nested converter used by the TypeConverter attributes on the three list properties of
		/// this class.
		/// </summary>
		private class objStringConverter : System.ComponentModel.StringConverter
		{
			public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
			{
				// Supported and exclusive both true: the grid shows a drop-down and accepts only
				// its entries.
				return true;
			}

			public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}

			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
			{
				// Chooses the list by property name, so renaming one of these properties needs
				// this check updated; any other property gets null.
				if (context.PropertyDescriptor.Name == "Procedura") return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiDichiarazioneConformità._ListofProcedura);
				else if (context.PropertyDescriptor.Name == "Utilizzo") return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiDichiarazioneConformità._ListofUtilizzo);
				else if (context.PropertyDescriptor.Name == "TipoIscrizioneImpresa") return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiDichiarazioneConformità._ListofTipoIscrizioneImpresa);
				else return null;
			}
		}
		#endregion
	}
}
