/*
 * Builds and calculates a domestic water-supply system: it validates the network elements,
 * computes flow demand from the upper network down to the supply pits, and prints reports from
 * document templates. calculate runs three stages in a fixed order, each only if the one before it
 * succeeded. calcolaReteSuperiore sums unit loads (UC) from the branches into risers, manifolds
 * and generators and resets pit flows. calcolaReteInferiore then adds riser flows onto their
 * delivery pits and solves one hydraulic network per intake pit. calcolaPressioniReteSuperiore
 * finally checks pressures at the fixtures. The element arrays are kept in fields between calls,
 * and the static _listTree is the visited list shared by the recursive pipe search.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
	public class csiImpiantoIdrico : csiImpianto {
		/// <summary>
		/// Uses index 0 and does not call init(), so the velocity and pressure defaults are not
		/// applied through this constructor.
		/// </summary>
		public csiImpiantoIdrico(csiComponent component) : base(component, 0) {
		}
		public csiImpiantoIdrico(csiComponent component, int index) : base(component, index) {
			init();
		}
		public csiImpiantoIdrico(csiComponent component, int index, bool bInit) : base(component, index) {
			init();
		}

		public override void init()
		{
			base.init();
			// Defaults are written only where the stored value is 0, so saved non-zero settings
			// survive reloading. A value deliberately set to 0 is replaced on the next init.
			if(VmaxDir == 0) VmaxDir = 1.5d;
			if(VmaxCol == 0) VmaxCol = 2d;
			if(VmaxAdd == 0) VmaxAdd = 2d;
			if(Pmin == 0) Pmin = 5d;
			if(Pmax == 0) Pmax = 10d;
			csiEMTrasporto.bLengthAutom = false;
		}

		public override object getWizardData()
		{
			return new csiWizardDataImpianto(component);
		}

		public override void setWizardData(object data)
		{
			csiWizardDataImpianto w = (csiWizardDataImpianto)data;
			// Wizard mode 0 means a schematic layout; any other mode means a model layout. The
			// value is read back below through Modalita to decide whether to build the schema.
			if(w.mode == 0) setVar("Modalita", "Schema"); else setVar("Modalita", "Modello");
			component.clearData(400);//Dati progetto
			component.clearData(407);//Piani
			component.clearData(e_ot_type.csiColonnaMontante);//Montanti
			component.clearData(124);//Condotte
			component.clearData(542);//Generatori
			component.clearData(479);//Diramazioni
			component.clearData(411);//Idrosanitari
			component.clearData(csiEntities.csiPozzettoAcquedotto);//Pozzetti
			//Crea i piani
			for(int i=1; i<=w.NumPiani; i++) {
				string sNome = "Piano" + (i-1).ToString();
				if(i == 1) sNome = "PianoTerra";
				csiPiano p = csiPiano.add(component, sNome, null, -1, 0, 0);
			}
			if(Modalita.Equals("Schema")) {
				//Crea la colonna montante con le diramazioni centrali
				for(int i=1; i<=w.NumMontantiIdrico; i++) 
					csiColonnaMontante.addToSchema(component, "");
				//Crea il pozzetto di presa ed erogazione
				csiPozzettoAcquedotto.addsToSchema(component);
			}
		}

		public override string objectName()
		{
			return "ImpiantoIdrico";
		}

		public override string objectListName()
		{
			return "ImpiantiIdrici";
		}

		public override int csiType() {
			return csiConstants.TIPO_impianto_idrico;
		}

		public override int getIcon(int mode) {
			return csiIcons.icoImpIdrico;
		}

		private static List<string> _listTree = new List<string>();
		#region Check e Verifica
		public override List<csiObjectMsgLink> check(int mode) {
			// The six element types checked, in this order; the first pass counts them all so that
			// progress can be reported as a fraction.
			int[] Types = new int[]{csiConstants.TIPO_idrosanitario, csiConstants.TIPO_collettore_idrico, csiConstants.TIPO_diramazione_idrico, csiConstants.TIPO_montante_idrico, csiConstants.TIPO_condotta_idrica, csiConstants.TIPO_pozzetto_acquedotto};
			component.executeProcessLabel = "Check elementi";
			component.executeProcess = 10;
			component.clearMessages();
			int count = 0;
			for(int i=1; i<=Types.Length; i++)
				count += component.getDataCount(Types[i-1]);
			csiDrawMode d = new csiDrawMode();
			int index = 0;
			for(int i=1; i<=Types.Length; i++) {
				int ndata = component.getDataCount(Types[i-1]);
				for(int n=1; n <= ndata; n++) {
					// Objects are fetched by 1-based position. Disabled objects are skipped
					// entirely and are not counted in the progress index.
					csiProduct p = (csiProduct)component.getObject(Types[i-1], n, true);
					if(p.Disabilitato) continue;
					csiCheck c = p.getCheck(csiProduct.checkMode.verify);
					if(!Object.Equals(c, null))
						if(!c.bResult)
							component.addWarning("Warning: " +  p.getTooltip(d) + " " + c.status, p.csiType(), p.ID);
					// Branches and pipes whose Origine and Recapito strings are equal are reported
					// as errors, in addition to any warning from their own check.
					if(Types[i-1] == csiConstants.TIPO_diramazione_idrico) {
						if(p.getVarS("Origine").Equals(p.getVarS("Recapito")))
							component.addError(new csiObjectMsgLink("La diramazione " + p.getName() + " ha origine e recapito coincidenti", p.csiType(), p.ID));
					} else if(Types[i-1] == csiConstants.TIPO_condotta_idrica) {
						if(p.getVarS("Origine").Equals(p.getVarS("Recapito")))
							component.addError(new csiObjectMsgLink("La condotta " + p.getName() + " ha origine e recapito coincidenti", p.csiType(), p.ID));
					}
					index ++;
					component.executeProcessLabel = "Check elementi (" + index.ToString() +"/" + count.ToString() + ")";
					// Progress maps the checked objects onto the 10–80 range. For example, 5 of 10
					// objects gives 10 + 0.5·100·0.7 = 45.
					component.executeProcess = 10 + (Convert.ToInt16(Convert.ToDouble(index)/count*100*0.7));
				}
				if(ndata > 0)
					component.addMessage(component.getObject(Types[i-1]).objectListName() + " n." + ndata);
			}
			//Controlla pozzetti
			int np = component.getDataCount(csiConstants.TIPO_pozzetto_acquedotto, "Funzione", "presa");
			component.executeProcessLabel = "Check pozzetti(" + np.ToString() + ")";
			// The warning is raised whenever the number of intake pits is not exactly one,
			// including when there are two or more.
			if(np != 1) component.addWarning("Warning: deve esistere un pozzetto di presa");

			int nMessageWarning = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
			int nMessageError = component.getCountMessages(csiObjectMsgLink.Tipo.error);
			if(nMessageWarning > 0 || nMessageError > 0)
				component.addWarning("WARNING(" + nMessageWarning.ToString() + ") ERROR(" + nMessageError.ToString() + "): prima di effettuare il calcolo modificare gli elementi di progetto");
			else
				component.addWarning("Controllo elementi di progetto superato");
			component.executeProcessLabel = "Controllo effettuato";
			component.executeProcess = 100;
			return component.messages;
		}
		#endregion
		/// <summary>
		/// Depth-first search that reports whether pipe c reaches pit p through pits shared by
		/// connected pipes. It returns true as soon as either end of c is a pit with p's Nome.
		/// Otherwise it recurses into every pipe whose Origine or Recapito is one of c's end pits.
		/// Visited pipe names go into the static _listTree, which the caller must clear before each
		/// top-level call or earlier searches will hide pipes. Only pits are followed; pipes joined
		/// at a non-pit end are not explored.
		/// </summary>
		public bool isCondottaLinkToPozzetto(csiCondotta c, csiPozzettoAcquedotto p) {
			_listTree.Add(c.Nome);
			csiPozzettoAcquedotto ptmp = (csiPozzettoAcquedotto)component.getElementoByLinkName(new int[]{csiConstants.TIPO_pozzetto_acquedotto}, c.Origine);
			if(!Object.Equals(ptmp, null) && ptmp.Nome.Equals(p.Nome)) return true;
			csiPozzettoAcquedotto ptmpRecapito = (csiPozzettoAcquedotto)component.getElementoByLinkName(new int[]{csiConstants.TIPO_pozzetto_acquedotto}, c.Recapito);
			if(!Object.Equals(ptmpRecapito, null) && ptmpRecapito.Nome.Equals(p.Nome)) return true;
			if(!Object.Equals(ptmp, null)) {
				csiObject[] objs = component.getObjects(csiConstants.TIPO_condotta_idrica, "Origine", ptmp.getLinkName());
				if(!Object.Equals(objs, null)) {
					foreach(csiObject o in objs) {
						if(_listTree.IndexOf(o.getVarS("Nome")) == -1) {
							if(isCondottaLinkToPozzetto((csiCondotta)o, p)) return true;
							_listTree.Add(o.getVarS("Nome"));
						}
					}
				}
				objs = component.getObjects(csiConstants.TIPO_condotta_idrica, "Recapito", ptmp.getLinkName());
				if(!Object.Equals(objs, null)) {
					foreach(csiObject o in objs) {
						if(_listTree.IndexOf(o.getVarS("Nome")) == -1) {
							if(isCondottaLinkToPozzetto((csiCondotta)o, p)) return true;
							_listTree.Add(o.getVarS("Nome"));
						}
					}
				}
			}
			if(!Object.Equals(ptmpRecapito, null)) {
				csiObject[] objs = component.getObjects(csiConstants.TIPO_condotta_idrica, "Origine", ptmpRecapito.getLinkName());
				if(!Object.Equals(objs, null)) {
					foreach(csiObject o in objs) {
						if(_listTree.IndexOf(o.getVarS("Nome")) == -1) {
							if(isCondottaLinkToPozzetto((csiCondotta)o, p)) return true;
							_listTree.Add(o.getVarS("Nome"));
						}
					}
				}
				objs = component.getObjects(csiConstants.TIPO_condotta_idrica, "Recapito", ptmpRecapito.getLinkName());
				if(!Object.Equals(objs, null)) {
					foreach(csiObject o in objs) {
						if(_listTree.IndexOf(o.getVarS("Nome")) == -1) {
							if(isCondottaLinkToPozzetto((csiCondotta)o, p)) return true;
							_listTree.Add(o.getVarS("Nome"));
						}
					}
				}
			}
			return false;
		}

		public csiElement getOrigine(string origine) {
			if(origine.Equals("(non assegnato)")) return null;
			// The link must have exactly two dot-separated parts. For example, "Montante.M1" looks
			// up the riser named "M1", while "(non assegnato)", "A.B.C" or an unknown prefix
			// returns null.
			string[] sModelLink = origine.Split('.');
			if(sModelLink.Length != 2) return null;
			int type = 0;
			string link = sModelLink[1];
			if(sModelLink[0].Equals("Montante")) type = csiConstants.TIPO_montante_idrico;
			else if(sModelLink[0].Equals("Generatore")) type = csiConstants.TIPO_generatore;
			else if(sModelLink[0].Equals("Collettore")) type = csiConstants.TIPO_collettore_idrico;
			if(type != 0) return (csiElement)component.getObject(type, "Nome", link);
			return null;
		}

		public csiElement getRecapito(string recapito) {
			if(recapito.Equals("(non assegnato)")) return null;
			string[] sModelLink = recapito.Split('.');
			if(sModelLink.Length != 2) return null;
			int type = 0;
			string link = sModelLink[1];
			// The first two tests are separate ifs, so "Collettore" still runs through the else-if
			// chain but matches none of it and keeps the manifold type. "WC" and "Lavatrice" are
			// matched as prefixes (the length guards prevent Substring overflow); the other
			// fixtures must match exactly. For example, "Lavabo.L1" looks up the fixture named
			// "L1".
			if(sModelLink[0].Equals("Collettore")) type = csiConstants.TIPO_collettore_idrico;
			if(sModelLink[0].Equals("Generatore")) type = csiConstants.TIPO_generatore;
			else if(sModelLink[0].Length>1 && (sModelLink[0].Substring(0, 2).Equals("WC"))) type = csiConstants.TIPO_idrosanitario; 
			else if(sModelLink[0].Equals("Bidet")) type = csiConstants.TIPO_idrosanitario; 
			else if(sModelLink[0].Equals("Lavabo")) type = csiConstants.TIPO_idrosanitario; 
			else if(sModelLink[0].Equals("Vasca")) type = csiConstants.TIPO_idrosanitario; 
			else if(sModelLink[0].Equals("Doccia")) type = csiConstants.TIPO_idrosanitario; 
			else if(sModelLink[0].Equals("Lavello")) type = csiConstants.TIPO_idrosanitario; 
			else if(sModelLink[0].Equals("Lavastoviglie")) type = csiConstants.TIPO_idrosanitario; 
			else if(sModelLink[0].Length>8 && (sModelLink[0].Substring(0, 9).Equals("Lavatrice"))) type = csiConstants.TIPO_idrosanitario; 
			if(type != 0) return (csiElement)component.getObject(type, "Nome", link);
			return null;
		}
		#region Commandi aggiuntivi
			
		public override Dictionary<string, csiActionCommand> getCommands() {
			Dictionary<string, csiActionCommand> l = base.getCommands();
			// The base may return null, and callers get an empty dictionary instead.
			if(Object.Equals(l, null)) l = new Dictionary<string, csiActionCommand> ();
			return l;
		}
		#endregion
		
		#region Stampa
		public override string printDocument(int index, string title, int mode) {
			csiActionCommand cmd = new csiActionCommand(component, this);
			string sPath = component.getOutputPath();
			// The template path is built from the output folder, the model extension without its
			// first character, and the document index. For example, index 2 gives
			// "...\object.Template.2.docx".
			string sTemplate = sPath + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
			// Only indexes 1–3 print anything, and the method always returns an empty string
			// whatever happens.
			switch(index) {
				case 1:
					cmd.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneCalcolo), sTemplate, mode);
					break;
				case 2:
					// Tipologia usage is refreshed before the materials report, which presumably
					// lists the tipologie in use.
					component.UpdateUtilizzoTipologie();
					cmd.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneMateriali), sTemplate, mode);
					break;
				case 3:
					cmd.PrintProcess(title, new csiPrintDocument.printDocDelegate(printDichiarazioneConformità), sTemplate, mode);
					break;
			}
			return "";
		}

		public string printRelazioneCalcolo(string template, int mode) {
			// The report always uses the first water system in the component, not necessarily this
			// instance. If that system is not calculated, the user can cancel.
			csiImpiantoIdrico active = (csiImpiantoIdrico)component.getObject(csiConstants.TIPO_impianto_idrico, 1);
			if(!active.Calcolato)
				if(!csiActionCommand.ShowQueryYesNo(component, this, "Impianto non calcolato. Proseguire?"))
					return "";
			component.UpdateUtilizzoTipologie();
			if(component.cmpTipologie != null)
				component.cmpTipologie.UpdateUtilizzoTipologie();
			csiPrintDocument document = new csiPrintDocument(component, active.objectName(), 1);
			// Mode 0 uses the configured view format (default "pdf"); any other mode uses the edit
			// format (default "docx").
			if(mode == 0) document.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
			else document.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
			string saveAs = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + document.formatExt;
			// The steps run in order: open the template, evaluate conditional blocks, expand
			// blocks and tables, convert text, trim, close. The progress values only track that
			// order.
			document.open(template);
			document.setProcess(30);
			document.testConditionalBlocks();
			document.setProcess(50);
			document.expandBlocks();
			document.setProcess(60);
			document.expandTables(true);
			document.setProcess(80);
			document.convertText();
			document.trim();
			document.setProcess(100);
			document.close();
			try {
				// The result is copied to the project-named file, overwriting it, and the
				// temporary output is removed. If either step throws, the temporary output path is
				// returned instead.
				File.Copy(document.getOutput(), saveAs, true);
				File.Delete(document.getOutput());
				return saveAs;
			}
			catch {
				return document.getOutput();
			}
		}
		
		public string printRelazioneMateriali(string template, int mode) {
			csiPrintDocument document = new csiPrintDocument(component, "ImpiantoIdrico", 1);
			if(mode == 0) document.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
			else document.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
			string saveAs = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione dei materiali." + document.formatExt;
			document.open(template);
			document.setProcess(30);
			document.testConditionalBlocks();
			document.setProcess(50);
			document.expandBlocks();
			document.setProcess(60);
			document.expandTables(true);
			document.setProcess(80);
			document.convertText();
			document.trim();
			document.setProcess(100);
			document.close();
			try {
				File.Copy(document.getOutput(), saveAs, true);
				File.Delete(document.getOutput());
				return saveAs;
			}
			catch {
				return document.getOutput();
			}
		}		

		public string printDichiarazioneConformità(string template, int mode) {
			csiPrintDocument document = new csiPrintDocument(component, "DichiarazioneConformità", 1);
			if(mode == 0) document.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
			else document.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
			string saveAs = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Dichiarazione di conformità." + document.formatExt;
			document.open(template);
			document.setProcess(30);
			document.testConditionalBlocks();
			document.setProcess(50);
			// Unlike the two reports above, this document expands tables but not blocks.
			document.expandTables(true);
			document.setProcess(80);
			document.convertText();
			document.trim();
			document.setProcess(100);
			document.close();
			try {
				File.Copy(document.getOutput(), saveAs, true);
				File.Delete(document.getOutput());
				return saveAs;
			}
			catch {
				return document.getOutput();
			}
		}
		
		#endregion
		
		#region Calcolo
		public override List<csiObjectMsgLink> calculate(int mode) {
			// Calcolato is cleared first and set again at the end even when a stage fails. It
			// therefore means "calculation ran", not "calculation succeeded".
			Calcolato = false;
			initRisultati();
			component.clearMessages(); //Cancella record di tipo messaggio
			component.addMessage("A) Calcolo fabbisogno portate impianto interno");
			component.executeProcessLabel = "Calcolo fabbisogno portate impianto interno";
			component.executeProcess = 10;
			// The order matters: calcolaReteInferiore adds riser flows onto pit Q values that
			// calcolaReteSuperiore has just reset to 0, and the final pressure check relies on the
			// heads that the lower network produces.
			bool bSuccess = calcolaReteSuperiore();
			if(bSuccess) {
				component.executeProcess = 50;
				component.executeProcessLabel = "Calcolo rete esterna di adduzione";
				component.addMessage("B) Calcolo rete esterna di adduzione");
				bSuccess = calcolaReteInferiore();
				if(bSuccess) {
					component.executeProcess = 80;
					component.executeProcessLabel = "Calcolo pressioni agli utilizzatori";
					component.addMessage("C) Calcolo pressioni agli utilizzatori");
					bSuccess = calcolaPressioniReteSuperiore();
				}
			}
			component.executeProcess = 100;
			component.executeProcessLabel = "";
			int nMessageWarning = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
			int nMessageError = component.getCountMessages(csiObjectMsgLink.Tipo.error);
			if(nMessageWarning > 0 || nMessageError > 0)
				component.addWarning("WARNING(" + nMessageWarning.ToString() + ") ERROR(" + nMessageError.ToString() + "): sono presenti warning/errori");
			else
				component.addWarning("Verifica eseguita");
			Calcolato = true;
			return component.messages;
		}
		
		/// <summary>
		/// Element arrays cached between stages. initRisultati uses the ones left by the previous
		/// run, so on the first run it finds them null and does nothing.
		/// </summary>
		private csiObject[] diramazioni = null;
		private csiObject[] collettori = null;
		private csiObject[] montanti = null;
		private csiObject[] generatori = null;
		private csiObject[] pozzetti = null;
		private csiObject[] condotte = null;
		public void initRisultati() {
			if(diramazioni != null) {
				for(int i=1; i<=diramazioni.Length; i++) {
					diramazioni[i-1].setVar("UC", 0);
				}
			}
			if(!Object.Equals(collettori, null)) {
				for(int i=1; i<=collettori.Length; i++) {
					collettori[i-1].setVar("UCf", 0);
					collettori[i-1].setVar("UCc", 0);
				}
			}
			if(montanti != null) {
				for(int i=1; i<=montanti.Length; i++) {
					montanti[i-1].setVar("UC", 0);
					montanti[i-1].setVar("Qo", 0);
				}
			}
			if(condotte != null) {
				for(int i=1; i<=condotte.Length; i++) {
					condotte[i-1].setVar("DH", 0);
					condotte[i-1].setVar("Qo", 0);
					condotte[i-1].setVar("V", 0);
				}
			}
		}
		
		public bool calcolaReteSuperiore() {
			component.executeProcessLabel = "Inizializzazione";
			// With no branches the upper network cannot be computed, so calculate stops after this
			// stage.
			diramazioni = component.getObjects(csiConstants.TIPO_diramazione_idrico, true);
			collettori = component.getObjects(csiConstants.TIPO_collettore_idrico);
			montanti = component.getObjects(csiConstants.TIPO_montante_idrico, false);
			pozzetti = component.getObjects(csiConstants.TIPO_pozzetto_acquedotto, false);
			if(Object.Equals(diramazioni, null)) {
				component.addWarning("Non sono presenti diramazioni");
				return false;
			}
			component.addMessage("Numero di diramazioni: " + diramazioni.Length.ToString());
			if(!Object.Equals(collettori, null))
				component.addMessage("Numero di collettori: " + collettori.Length.ToString());
			//Inizializza i pozzetti
			component.executeProcessLabel = "Inizializza pozzetti";
			if(pozzetti != null) {
				for(int i=1; i<=pozzetti.Length; i++) {
					csiPozzettoAcquedotto p = (csiPozzettoAcquedotto)pozzetti[i-1];
					// Intake pits lose their Q, and delivery pits lose both H and Q. This ensures
					// the flows summed in later steps do not accumulate across runs.
					if(p.Funzione.Equals("presa")) p.setVar("Q", 0);
					if(p.Funzione.Equals("erogazione")) {
						p.setVar("H", 0);
						p.setVar("Q", 0);
					}
				}
			}
			//Calcola le UC dei montanti e le UC dei collettori
			component.executeProcessLabel = "Calcolo Q montanti";
			double UCTot = 0, qTot = 0;
			if(montanti != null) {
				for(int i=1; i<=montanti.Length; i++) {
					csiColonnaMontante m = (csiColonnaMontante)montanti[i-1];
					m.UC = 0;
					csiObject [] o = component.getObjects(csiConstants.TIPO_diramazione_idrico, "Origine", m.getLinkName());
					if(!Object.Equals(o, null)) {
						for(int n=1; n<=o.Length; n++) {
							csiDiramazioneIdrico d = (csiDiramazioneIdrico)o[n-1];
							// A branch's UC is chosen by its water type (cold uses UCf, hot uses
							// UCc). A branch of any other type keeps its previous UC but is still
							// added to the riser total.
							if(d.Tipo.Equals("acqua fredda"))
								d.UC = d.getImpiantoProperty("UCf", 0, null);
							else if(d.Tipo.Equals("acqua calda"))
								d.UC = d.getImpiantoProperty("UCc", 0, null);
							m.UC += d.UC;
							component.executeProcessLabel = "Calcolo Q montanti " + i.ToString() + "/" + montanti.Length.ToString();
						}
					}
					UCTot += m.UC;
					qTot += m.Qo;
				}
				component.addMessage("Numero di montanti: " + montanti.Length.ToString() + " UC totale[l/s]: " + UCTot.ToString("0.##") + " Q[l/s]: " + qTot.ToString());

			}
			// Manifolds are reloaded here with the false flag. Their cold and hot totals are kept
			// separately in UCf and UCc.
			collettori = component.getObjects(csiConstants.TIPO_collettore_idrico, false);
			component.executeProcessLabel = "Calcolo Q collettori";
			UCTot = 0; double UCTotcaldo = 0; qTot = 0;
			if(collettori != null) {
				for(int i=1; i<=collettori.Length; i++) {
					csiCollettoreIdrico c = (csiCollettoreIdrico)collettori[i-1];
					c.UCf = 0; c.UCc = 0;
					csiObject [] o = component.getObjects(csiConstants.TIPO_diramazione_idrico, "Origine", c.getLinkName());
					if(!Object.Equals(o, null)) {
						for(int n=1; n<=o.Length; n++) {
							csiDiramazioneIdrico d = (csiDiramazioneIdrico)o[n-1];
							// A branch leaving a manifold with equal origin and destination aborts
							// the whole calculation, not just this manifold.
							if(d.Origine.Equals(d.Recapito)) {
								component.addError(new csiObjectMsgLink("La diramazione " + d.Nome + " ha origine e recapito coincidenti", d.csiType(), d.ID));
								return false;
							}
							if(d.Tipo.Equals("acqua fredda")) {
								d.UC = d.getImpiantoProperty("UCf", 0, null);
								c.UCf += d.UC;
							}
							else if(d.Tipo.Equals("acqua calda")) {
								d.UC = d.getImpiantoProperty("UCc", 0, null);
								c.UCc += d.UC;
							}
							component.executeProcessLabel = "Calcolo Q collettori " + i.ToString() + "/" + collettori.Length.ToString();
						}
					}
					UCTot += c.UCf; UCTotcaldo += c.UCc;
					qTot += c.Qo;
				}
				component.addMessage("Numero di collettori: " + collettori.Length.ToString() + " UC totale[l/s]: " + (UCTot+UCTotcaldo).ToString("0.##"));
			}
			generatori = component.getObjects(csiConstants.TIPO_generatore, false);
			component.executeProcessLabel = "Calcolo Q generatori";
			UCTot = 0; qTot = 0;
			if(generatori != null) {
				for(int i=1; i<=generatori.Length; i++) {
					csiGeneratoreCalore g = (csiGeneratoreCalore)generatori[i-1];
					g.UC = 0;
					csiObject [] o = component.getObjects(csiConstants.TIPO_diramazione_idrico, "Origine", g.getLinkName());
					if(!Object.Equals(o, null)) {
						for(int n=1; n<=o.Length; n++) {
							csiDiramazioneIdrico d = (csiDiramazioneIdrico)o[n-1];
							// Generators receive only hot-water load; cold branches leaving a
							// generator add whatever UC they already hold.
							if(d.Tipo.Equals("acqua calda"))
								d.UC = d.getImpiantoProperty("UCc", 0, null);
							g.UC += d.UC;
							component.executeProcessLabel = "Calcolo Q generatori " + i.ToString() + "/" + generatori.Length.ToString();
						}
					}
					UCTot += g.UC;
					qTot += g.Qo;
				}
				component.addMessage("Numero di generatori: " + generatori.Length.ToString() + " UC totale[l/s]: " + UCTot.ToString("0.##"));
			}

			if(diramazioni != null) {
				for(int i=1; i<=diramazioni.Length; i++) {
					csiDiramazioneIdrico ds = (csiDiramazioneIdrico)diramazioni[i-1];
					// A branch that received no load above but ends at a manifold takes that
					// manifold's cold total UCf. A branch starting at a pit passes its UC to that
					// pit as Q.
					if(ds.UC == 0) {
						ICsiElementoImpianto el = ds.getRecapito();
						csiObject rc = component.getObject(el.csiType(), "ID", el.getObjID().ToString());
						if(rc != null) {
							if(rc.csiType() == csiConstants.TIPO_collettore_idrico)
								ds.UC = rc.getVarD("UCf");
						}
					}

					if(ds.Origine.StartsWith("Pozzetto")) {
						ICsiElementoImpianto el = ds.getOrigine();
						csiObject po = component.getObject(el.csiType(), "ID", el.getObjID().ToString());
						if(po != null) po.setVar("Q", ds.UC);
					}
				}
			}
			//Calcolo delle portate
			if(diramazioni != null) {
				for(int i=1; i<=diramazioni.Length; i++) {
					csiDiramazioneIdrico ds = (csiDiramazioneIdrico)diramazioni[i-1];
					// Design flow Qo comes from the unit load, and velocity from Qo and diameter.
					// Each element's verification then turns a failed result into a warning linked
					// to that element.
					ds.Qo = libf_QBianche.calcQDiramazione(ds.UC);
					ds.setVar("V", libf_QBianche.calcVmaxDiramazione(ds.Qo, ds.diametro));
					csiVerifica verifica = ds.getVerifica(0);
					if(!Object.Equals(verifica, null))
						if(!verifica.bResult)
							component.addWarning("Warning: " + ds.getLinkName() + " " + verifica.status, ds.csiType(), ds.ID);
					component.executeProcessLabel = "Verifica diramazioni " + i.ToString() + "/" + diramazioni.Length.ToString();
				}
			}
			if(montanti != null) {
				for(int i=1; i<=montanti.Length; i++) {
					csiColonnaMontante m = (csiColonnaMontante)montanti[i-1];
					m.Qo = libf_QBianche.calcQDiramazione(m.UC);
					m.setVar("V", libf_QBianche.calcVmaxDiramazione(m.Qo, m.diametro));
					csiVerifica verifica = m.getVerifica(0);
					if(!Object.Equals(verifica, null))
						if(!verifica.bResult)
							component.addWarning("Warning: " + m.getLinkName() + " " + verifica.status, m.csiType(), m.ID);
					component.executeProcessLabel = "Verifica montanti " + i.ToString() + "/" + montanti.Length.ToString();
				}
			}
			// The riser array is released after use, and calcolaReteInferiore loads its own local
			// copy.
			montanti = null;
			return true;
		}

		public bool calcolaReteInferiore() {
			condotte = component.getObjects(csiConstants.TIPO_condotta_idrica);
			pozzetti = component.getObjects(csiConstants.TIPO_pozzetto_acquedotto);
			if(Object.Equals(pozzetti, null) || pozzetti.Length == 0) {
				component.addError("Error: Non sono presenti pozzetti impossibile calcolare la rete inferiore");
				return false;
			}
			//Assegna la portata ai pozzetti di erogazione
			csiObject[] montanti = component.getObjects(csiConstants.TIPO_montante_idrico);
			component.executeProcessLabel = "Assegna Q montanti ai pozzetti";
			double qmontanti = 0;
			if(montanti != null) {
				for(int i=1; i<=montanti.Length; i++) {
					csiColonnaMontante m = (csiColonnaMontante)montanti[i-1];
					csiPozzettoAcquedotto p = m.getOrigine();
					if(Object.Equals(p, null)) {
						component.addError("Warning: la colonna montante " + m.Nome + " non ha un origine valida");
						continue;
					}
					if(!p.Funzione.Equals("erogazione"))
						component.addError("Warning: la colonna montante " + m.Nome + " ha come origine un pozzetto non di erogazione");
					p.Q += m.Qo;
					qmontanti += p.Q;
				}
			}

			//Calcolo delle linee
			csiObject[] linee = component.getObjects(csiConstants.TIPO_pozzetto_acquedotto, "Funzione", "presa");
			if(!Object.Equals(linee, null)) {
				//Ricerca la linea con nodo in ingresso, ovvero il pozzetto di presa
				component.addMessage("Numero di linee: " + linee.Length.ToString());
				for(int l=1; l<=linee.Length; l++) {
					int count = 0; //contatore tratti lineari
					csiPozzettoAcquedotto pozzetto = (csiPozzettoAcquedotto)linee[l-1];
					component.addMessage("Linea(" + pozzetto.Nome + "): H[mca]=" + pozzetto.H.ToString("0.##"));
					component.executeProcessLabel = "Calcolo linea: " + pozzetto.Nome;
					//Inizializza l'oggetto di calcolo
					AcqNet net = new AcqNet(true); double rl = 1;
					if(condotte != null) {
						for(int i=1; i<=condotte.Length; i++) {
							csiCondotta c = (csiCondotta)condotte[i-1];
							_listTree.Clear();
							//Determina se la condotta è collegata alla linea attuale
							if(isCondottaLinkToPozzetto(c, pozzetto)) {
								int h1 = 0;
								int h2 = 0;
								csiPozzettoAcquedotto p = (csiPozzettoAcquedotto)component.getElementoByLinkName(new int[]{csiConstants.TIPO_pozzetto_acquedotto}, c.Origine);
								if(!Object.Equals(p, null)) {
									if(p.Funzione.Equals("presa")) {
										// An intake pit becomes a fixed-head node at its H, and a
										// delivery pit becomes a demand node at its Q. The
										// returned node number is stored in the pit's Link.
										h1 = net.addNodoH(p.getX(4), p.getY(4), p.getZ(4), p.H, rl, p.Nome + "[presa]");
										p.Link = h1.ToString();
									}
									else if(p.Funzione.Equals("erogazione")) {
										h1 = net.addNodoQ(p.getX(4), p.getY(4), p.getZ(4), p.Q, rl, p.Nome + "[erogazione]");
										p.Link = h1.ToString();
									}
								}
								p = (csiPozzettoAcquedotto)component.getElementoByLinkName(new int[]{csiConstants.TIPO_pozzetto_acquedotto}, c.Recapito);
								if(!Object.Equals(p, null)) {
									if(p.Funzione.Equals("presa")) {
										h2 = net.addNodoH(p.getX(4), p.getY(4), p.getZ(4), p.H, rl, p.Nome + "[presa]");
										p.Link = h2.ToString();
									}
									else if(p.Funzione.Equals("erogazione")) {
										h2 = net.addNodoQ(p.getX(4), p.getY(4), p.getZ(4), p.Q, rl, p.Nome + "[erogazione]");
										p.Link = h2.ToString();
									}
								}
								// An end without a pit gets a zero-demand node at the pipe's first
								// or last polyline vertex.
								if(h1 == 0) h1 = net.addNodoQ(csiRappresentazioneMultiLinea.getFirstVertex(c), 0, rl, "*");
								if(h2 == 0) h2 = net.addNodoQ(csiRappresentazioneMultiLinea.getLastVertex(c), 0, rl, "*");
								if(c.lunghezza_calc <= 0) {
									component.addError(new csiObjectMsgLink("Error: la lunghezza della condotta " + c.Nome + " non è valida", c.csiType(), c.ID));
								}
								else {
									// Diameter and thickness are divided by 1000 before being
									// passed to the network. The returned segment number is kept
									// in the pipe's Link to read results back after solving.
									count = net.addTratto(h1, h2, c.lunghezza_calc, c.diametro/1000, c.spessore/1000, 0.002, 0);
									c.Link = count.ToString();
									component.addMessage("Condotta: " + c.Nome);
								}
							} else c.Link = "";
						}
					}

					//Calcola i nodi con portata
					if(net.Tratti.Count>0) {
						// A solver exception logs an error, saves the network log for this line
						// number and stops the whole lower-network stage. Lines after it are not
						// computed.
						try {
							net.Calculate();
						}
						catch(Exception ex) {
							component.addError("Errore interno di calcolo: " + ex.Message);
							net.saveLog(component.getTempPath() + component.getActiveFileName(2) + "_line" + l.ToString() + ".dat");
							return false;
						}
						net.saveLog(component.getTempPath() + component.getActiveFileName(2) + "_line" + l.ToString() + ".dat");
						if(!Object.Equals(condotte, null)) {
							for(int i=1; i<=condotte.Length; i++) {
								csiCondotta c = (csiCondotta)condotte[i-1];
								if(!c.Link.Equals("")) {
									int lastLink = Convert.ToInt16(c.Link);
									c.HIni = net.getTrattoHIni(lastLink);
									c.HEnd = net.getTrattoHEnd(lastLink);
									// DH is end head minus start head, so it is negative when head
									// drops along the flow direction.
									c.DH = c.HEnd - c.HIni;
									c.Qo = net.getTrattoQ(lastLink);
									c.setVar("V", net.getTrattoV(lastLink));
									csiPozzettoAcquedotto pt = (csiPozzettoAcquedotto)component.getElementoByLinkName(new int[]{csiConstants.TIPO_pozzetto_acquedotto}, c.Origine);
									if(!Object.Equals(pt, null)) {
										// The results flow back to the pits: an intake origin
										// takes the segment flow as Q, a delivery origin takes the
										// start head, and a delivery destination takes the end
										// head.
										if(pt.Funzione.Equals("presa"))
											pt.setVar("Q", c.Qo);
										else if(pt.Funzione.Equals("erogazione"))
											pt.setVar("H", c.HIni);
									}
									pt = (csiPozzettoAcquedotto)component.getElementoByLinkName(new int[]{csiConstants.TIPO_pozzetto_acquedotto}, c.Recapito);
									if(!Object.Equals(pt, null)) {
										if(pt.Funzione.Equals("erogazione"))
											pt.setVar("H", c.HEnd);
									}
								}
							}
						}
					}
					net = null;
				}
				//in accordo con le tubazioni
				if(montanti != null) {
					// Once all lines are solved, each riser's starting head is set from its
					// delivery pit's computed H. Risers whose origin is missing or not a delivery
					// pit keep their previous HIni.
					for(int i=1; i<=montanti.Length; i++) {
						csiColonnaMontante m = (csiColonnaMontante)montanti[i-1];
						csiPozzettoAcquedotto p = m.getOrigine();
						if(Object.Equals(p, null)) {
							component.addError("Warning: la colonna montante " + m.Nome + " non ha un origine valida");
							continue;
						}
						if(!p.Funzione.Equals("erogazione")) {
							component.addError("Warning: la colonna montante " + m.Nome + " ha come origine un pozzetto non di erogazione");
						}
						else m.HIni = p.H;
					}
				}
			}
			return true;
		}

		public bool calcolaPressioniReteSuperiore() {
			component.executeProcessLabel = "Verifica pressioni alle utenze";
			int n = component.getDataCount(csiConstants.TIPO_idrosanitario);
			for(int i=1; i<=n; i++) {
				csiIdrosanitario s = (csiIdrosanitario)component.getObject(csiConstants.TIPO_idrosanitario, i, true);
				// Cold and hot pressures are obtained through the fixture's own
				// getImpiantoProperty. The fixture's verification then decides whether a warning
				// is added.
				s.Pf = s.getImpiantoProperty("Pf", 0, null);
				s.Pc = s.getImpiantoProperty("Pc", 0, null);
				csiVerifica verifica = s.getVerifica(0);
				component.executeProcessLabel = "Verifica pressioni alle utenze: " + i.ToString() + "/" + n.ToString();
				if(!Object.Equals(verifica, null))
					if(!verifica.bResult)
						component.addWarning("Warning: " + s.getLinkName() + " " + verifica.status, s.csiType(), s.ID);
			}
			return true;
		}
		#endregion
		
		#region Parametri

		#region E) Elementi
		[Description("Numero di unità ACS")]
		[Category("E) Elementi")]
		public int ACS {
			get {
				// Each read recounts the elements and stores the count in the variable store, so
				// the value reflects the model at the time of reading.
				return setVarI("ACS", component.getDataCount(csiConstants.TIPO_generatore));
			}
		}
		[Description("Numero di colonne montanti")]
		[Category("E) Elementi")]
		public int Montanti {
			get {
				return setVarI("Montanti", component.getDataCount(csiConstants.TIPO_montante_idrico));
			}
		}
		[Description("Numero di collettori di distribuzione")]
		[Category("E) Elementi")]
		public int Collettori {
			get {
				return setVarI("Collettori", component.getDataCount(csiConstants.TIPO_collettore_idrico));
			}
		}
		[Description("Lunghezza delle diramazioni")]
		[Category("E) Elementi")]
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Diramazioni {
			get {
				// The second entry of the statistics array is used as the total length. When fewer
				// than two entries come back, 0 is stored.
				double[] tot = component.getStatisticData2(csiConstants.TIPO_diramazione_idrico, csiConstants.VAR_lunghezza_calc);
				if(!Object.Equals(tot, null) && tot.Length>1)
					return setVarD("Diramazioni", tot[1]);
				else return setVarD("Diramazioni", 0.0);
			}
		}
		[Description("Numero di sanitari")]
		[Category("E) Elementi")]
		public int Sanitari {
			get {
				return setVarI("Sanitari", component.getDataCount(csiConstants.TIPO_idrosanitario));
			}
		}
		[Description("Numero di WC")]
		[Category("E) Elementi")]
		public int WC {
			get {
				// Counts fixtures whose Tipo starts with "WC" through a SQL-style LIKE filter.
				return setVarI("WC", component.getDataCount(csiConstants.TIPO_idrosanitario, "Tipo LIKE 'WC%'"));
			}
		}
		[Description("Numero di lavabi")]
		[Category("E) Elementi")]
		public int Lavabi {
			get {
				return setVarI("Lavabi", component.getDataCount(csiConstants.TIPO_idrosanitario, "Tipo LIKE 'Lavabo%'"));
			}
		}
		#endregion

		#region D) Calcolo
		
		[Description("Pressione minima all'apparecchio")]
		[Category("D) Calcolo")]
		[SdMAttribute(uSdM.mca, uSdM.mca)]
		public double Pmin {
			get { return getVarD("Pmin"); }
			set { setVar("Pmin", value); }
		}
		[Description("Pressione massima all'apparecchio")]
		[Category("D) Calcolo")]
		[SdMAttribute(uSdM.mca, uSdM.mca)]
		public double Pmax {
			get { return getVarD("Pmax"); }
			set { setVar("Pmax", value); }
		}		

		[Description("Velocità massima nelle diramazioni")]
		[DisplayName("Vmax diramazioni")]
		[Category("D) Calcolo")]
		[SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
		public double VmaxDir {
			get { return getVarD("VmaxDir"); }
			set { setVar("VmaxDir", value); }
		}
		[Description("Velocità massima nelle montanti")]
		[DisplayName("Vmax montanti")]
		[Category("D) Calcolo")]
		[SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
		public double VmaxCol {
			get { return getVarD("VmaxCol"); }
			set { setVar("VmaxCol", value); }
		}

		[Description("Velocità massima nelle adduzioni")]
		[DisplayName("Vmax adduzioni")]
		[Category("D) Calcolo")]
		[SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
		public double VmaxAdd {
			get { return getVarD("VmaxAdd"); }
			set { setVar("VmaxAdd", value); }
		}
		#endregion

		#endregion

	}
}
