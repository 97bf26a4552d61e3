/*
 * Models a heating system: it holds the system's settings as property-grid properties, builds a
 * hydraulic network from the generators, collectors, branches and risers in the component, solves
 * it, and writes flows, heads and temperatures back onto those elements. calculate runs
 * initResult, makeSchema, calculateSchema and updateModel in that order, and each step works on
 * the list of networks built by makeSchema. updateSchema reuses makeSchema and calculateSchema
 * only to draw the solved networks. Two actions, registered in getCommands and dispatched by title
 * in ExecuteAction, assign room loads as volume times specific power and size radiators by adding
 * sections until the nominal power meets the load. Processes share state through the component's
 * data store and message list, and printDocument fills Word templates to produce the reports.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using Newtonsoft.Json;

namespace selbeZa
{
	/// <summary>
	/// Modello dell'impianto Termico
	/// </summary>
	public class csiImpiantoTermico: csiImpianto
	{
		#region CAMPI PUBBLICI
		//Caloriferi
		public static string[] _ListofTipoImpianto = new string[]{"Autonomo","Centralizzato"};
		/// <summary>
		/// The lists from here through _ListofTipoTerminale hold one entry each. objStringConverter
		/// hands _ListofCalcoloPerditeLocalizzate, _ListofCalcoloCollettori or _ListofZonaTermica
		/// to the property grid, choosing by property name.
		/// </summary>
		public static string[] _ListofCondIsolamentoDistr = new string[]{"Discrete (1977-1993)"};
		public static string[] _ListofTempDistr = new string[]{"70/55°C (radiatori)"};
		public static string[] _ListofTipoRegolazione = new string[]{"Solo climatica"};
		public static string[] _ListofCarattRegolazione = new string[]{"Compensazione con sonda esterna"};
		public static string[] _ListofTipoTerminali = new string[]{"Sistemi a bassa inerzia termica (radiatori)"};
		public static string[] _ListofTipoHLocali = new string[]{"Minore di 4 metri"};
		public static string[] _ListofCaricoTermico = new string[]{"Maggiore di 10 W/mc"};
		public static string[] _ListofTipoTerminale = new string[]{"Radiatori su parete esterna non isolata"};
		public static string[] _ListofCalcoloPerditeLocalizzate = new string[]{"Coefficienti","Perdite"};
		public static string[] _ListofCalcoloCollettori = new string[]{"Diametri assegnati","Perdita assegnata"};
		/// <summary>
		/// ZonaTermica falls back on the first entry, A, so reordering this array changes the
		/// default zone.
		/// </summary>
		public static string[] _ListofZonaTermica = new string[]{"A","B","C","D","E","F"};

		//Categorie
		private const string catRiscaldamento = "B) Riscaldamento";
		/// <summary>
		/// These strings are the Category labels of the properties below. The property grid sorts
		/// categories alphabetically, so the letter prefixes fix their order.
		/// </summary>
		private const string catACS="C) ACS";
		private const string catElementi = "E) Elementi";
		private const string catStatistiche = "S) Statistiche";
		#endregion
		#region CAMPI PRIVATI
		private static List<string> _listTree = new List<string>();
		//Tipi di elemento verificati e azzerati dal wizard
		private const int tipoTubazione = 124;
		/// <summary>
		/// Both raw codes are passed to component.clearData and getDataCount exactly like the
		/// csiFactory constants, so they must equal the codes under which the component stores
		/// those element kinds.
		/// </summary>
		private const int tipoAccessorio = 143;
		#endregion
		#region COSTRUTTORI
		/// <summary>
		/// Inizializza questo dominio
		/// </summary>
		/// <param name="component">il gestore dei domini</param>
		public csiImpiantoTermico(csiComponent component):base(component,0)
		{
		}
		/// <summary>
		/// Inizializza questo dominio
		/// </summary>
		/// <param name="component">il gestore dei domini</param>
		/// <param name="index">l'indice del dominio</param>
		public csiImpiantoTermico(csiComponent component,int index):base(component,index)
		{
			// Unlike the single-argument constructor, this one runs init, so zero-valued limits
			// are replaced by their defaults right after the base domain is set up on the given
			// index.
			init();
		}
		public csiImpiantoTermico(csiComponent component,int index,bool bInit):base(component,index)
		{
			// With bInit false the domain is built on the index without init, leaving
			// maxElemCaloriferi and QwSpec as stored, possibly zero.
			if(bInit)init();
		}
		#endregion
		#region METODI PRIVATI

		/// <summary>
		/// Turns a terminal's load Qfab into a water flow by dividing by 1.163 and the temperature
		/// drop DT. A radiator with Qfab 1163 and DT 10 gives 1163/1.163/10 = 100, while a panel
		/// first adds 10%, so the same load gives 110. makeSchema calls this twice per terminal
		/// with the owning collector's DT: once for the segment flow and once for the generator's
		/// return demand. Any other element type yields 0.
		/// </summary>
		private double getGTerminale(csiObject terminale, double DT)
		{
			//restituisce la portata di acqua del terminale
			if(terminale.csiType()==csiFactory.TIPO_CALORIFERO)
				return terminale.getVarD("Qfab")/1.163/DT;
			else if(terminale.csiType()==csiFactory.TIPO_PANNELLORADIANTE)
			{
				double Qfab = terminale.getVarD("Qfab")*1.10; //margine del 10% sul fabbisogno del vano
				return Qfab/1.163/DT;
			}
			else return 0;
		}
		/// <summary>
		/// Works the other way from getGTerminale, but with a fixed temperature drop instead of a
		/// passed one: 10 for radiators and 5 for panels, with panels then cut by 10%. For G 100 a
		/// radiator gives 100*1.163*10 = 1163 and a panel 100*1.163*5*0.9 = 523.35; other types
		/// give 0.
		/// </summary>
		private double getQeTerminale(csiObject terminale,double G)
		{
			//restituisce la potenza erogata dal terminale
			if(terminale.csiType()==csiFactory.TIPO_CALORIFERO)
			{
				double DT = 10;
				return G*1.163*DT;
			}
			else if(terminale.csiType()==csiFactory.TIPO_PANNELLORADIANTE)
			{
				double DT = 5;
				double Qe = G*1.163*DT;
				return Qe * 0.9;  //cautelativo del 10%
			}
			else return 0;
		}
		#endregion

		#region METODI PUBBLICI VIRTUAL OVERRIDE

		/// <summary>
		/// Inizializza la parte modificabile del dominio
		/// </summary>
		public override void init()
		{
			// base.init runs first, so the defaults below replace only values that are still zero
			// afterwards; a non-zero value loaded with the model is kept.
			base.init();
			// maxElemCaloriferi caps the section loop in dimensionaCalorifero; with 0 stored,
			// every radiator would stop at one section.
			if(maxElemCaloriferi==0)maxElemCaloriferi = 24;
			// QwSpec multiplies each room's volume in assegnaQVano, so a 50 mc room gets 2000 with
			// this default.
			if(QwSpec==0)QwSpec = 40;   //W/mc
		}

		/// <summary>
		/// Restituisce un oggetto con i dati per il wizard
		/// </summary>
		/// <returns></returns>
		public override object getWizardData()
		{
			// The wizard always starts from an autonomous system with no risers, whatever the
			// current model holds; setWizardData reads the edited object back.
			csiWizardDataImpianto data = new csiWizardDataImpianto(component);
			data.bCentralizzato = false;
			data.NumMontantiTermico = 0;
			return data;
		}

		/// <summary>
		/// Imposta i dati del modello in base ai risultati della finestra del wizard
		/// </summary>
		/// <param name="data">l'oggetto da cui reperire i dati</param>
		public override void setWizardData(object data)
		{
			// The cast throws InvalidCastException if data is not a csiWizardDataImpianto. Mode 0
			// selects Schema and any other value selects Modello. This choice decides below
			// whether risers are created, and later whether updateSchema draws anything.
			csiWizardDataImpianto wd = (csiWizardDataImpianto)data;
			if(wd.mode==0)this.setVar("Modalita","Schema"); else this.setVar("Modalita","Modello");
			this.centralizzato = wd.bCentralizzato;
			// Floors, rooms, risers, generators, branches, radiators, panels and the tipoTubazione
			// and tipoAccessorio kinds are cleared before the new floors are added, so these are
			// replaced rather than merged. Collectors and fittings are not in this list.
			component.clearData(csiFactory.TIPO_PIANO);
			component.clearData(csiFactory.TIPO_VANO);
			component.clearData(csiFactory.TIPO_COLONNAMONANTETERMICO);
			component.clearData(tipoTubazione);
			component.clearData(csiFactory.TIPO_GENERATORETERMICO);
			component.clearData(csiFactory.TIPO_DIRMAZIONETERMICA);
			component.clearData(csiFactory.TIPO_CALORIFERO);
			component.clearData(csiFactory.TIPO_PANNELLORADIANTE);
			component.clearData(tipoAccessorio);
			// Floors are counted from one but named from zero, and the first one is always
			// PianoTerra: with NumPiani 3 the names are PianoTerra, Piano1 and Piano2. NumPiani 0
			// or less creates no floors.
			for(int i = 1;i<=wd.NumPiani;i++)
			{
				string p = "Piano" + (i-1).ToString();
				if(i==1)p="PianoTerra";
				csiPiano piano = csiPiano.add(component,p,null,-1,0,0);
			}
			// Risers are added only in Schema mode, one addToSchema call per requested riser.
			// Since getWizardData starts NumMontantiTermico at 0, none are made unless that value
			// was changed before this call.
			if(this.Modalita.Equals("Schema"))
			{
				for(int i = 1;i<=wd.NumMontantiTermico;i++)
					csiColonnaMontanteTermico.addToSchema(component,"");
			}
		}

		/// <summary>
		/// Restituisce il nome della tipologia dell'elemento
		/// </summary>
		/// <returns></returns>
		public override string objectName() {return "ImpiantoTermico";}

		/// <summary>
		/// Restituisce il nome della lista del dominio
		/// </summary>
		/// <returns></returns>
		public override string objectListName(){return "ImpiantiTermici";}

		/// <summary>
		/// Restituisce il tipo del dominio
		/// </summary>
		/// <returns></returns>
		public override int csiType()
		{
			return csiFactory.TIPO_IMPIANTOTERMICO;
		}
		/// <summary>
		/// Restituisce l'indice dell'icona del dominio
		/// </summary>
		/// <param name="mode">1=grande,2=medio,3=piccolo</param>
		/// <returns></returns>
		public override int getIcon(int mode){return 1089;}
		/// <summary>
		/// Restituisce la lista delle azioni specifiche del dominio
		/// </summary>
		/// <returns></returns>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			//Recupera eventuali comandi del genitore
			Dictionary<string,csiActionCommand> cmds = base.getCommands();
			// The parent may return null, in which case numbering starts from an empty dictionary.
			if(cmds==null)cmds = new Dictionary<string,csiActionCommand>();

			csiActionCommand c;

			// Command numbers continue after the parent's: if base.getCommands returned three
			// entries, Assegna carichi gets 4 and Dimensiona caloriferi gets 5. ExecuteAction maps
			// the number back to a title through this same method, so both must build the list
			// identically. Dictionary.Add throws if the parent already uses either title.
			c = new csiActionCommand(component, this);
			c.cmd = cmds.Count + 1;
			c.bSend2obj = true;
			c.title = "Assegna carichi";
			c.bRefreshView = false;
			cmds.Add(c.title, c);

			c = new csiActionCommand(component, this);
			c.cmd = cmds.Count + 1;
			c.bSend2obj = true;
			c.title = "Dimensiona caloriferi";
			c.bRefreshView = false;
			cmds.Add(c.title, c);
			return cmds;
		}
		public override bool ExecuteAction(object sender,int action, int param1, int param2, string param3)
		{
			// The command list is rebuilt on each call and the action number is turned into its
			// title, so dispatch is by title. Both local actions run through CalculateProcess with
			// a delegate to AssegnaCarichi or DimensionaCaloriferi and report the action as
			// handled; any other title goes to the parent.
			string key = component.getCommandKey(this.getCommands(),action);
			//Assegna carichi termici
			if(key.Equals("Assegna carichi"))
			{
				csiActionCommand cmd = new csiActionCommand(component,sender);
				cmd.CalculateProcess("Assegna carichi",new executeProcess2DelegateI(this.AssegnaCarichi),0);
				return true;
			}
			//Dimensiona caloriferi
			else if(key.Equals("Dimensiona caloriferi"))
			{
				csiActionCommand cmd = new csiActionCommand(component,sender);
				cmd.CalculateProcess("Dimensiona caloriferi",new executeProcess2DelegateI(this.DimensionaCaloriferi),0);
				return true;
			}
			else return base.ExecuteAction(sender,action,param1,param2,param3);
		}

		/// <summary>
		/// Controlla gli elementi progettati
		/// </summary>
		/// <param name="mode"></param>
		/// <returns></returns>
		public override System.Collections.Generic.List<csiObjectMsgLink> check(int mode)
		{
			// The element kinds whose design checks are run, in this order; the per-kind summary
			// messages follow the same order.
			int[] tipi = new int[]{csiFactory.TIPO_CALORIFERO,csiFactory.TIPO_PANNELLORADIANTE,csiFactory.TIPO_DIRMAZIONETERMICA,
				csiFactory.TIPO_COLONNAMONANTETERMICO,csiFactory.TIPO_COLLETTORETERMICO,tipoTubazione,
				tipoAccessorio};
			// Progress runs from 10 to 80 during the checks and is set to 100 at the end.
			component.executeProcessLabel = "Check elementi";
			component.executeProcess = 10;
			component.clearMessages();
			//Totale degli elementi da controllare
			int tot = 0;
			// The first pass only totals the elements so the label can show progress out of tot.
			// When tot is 0 the inner loop never runs, so the division below is never reached with
			// a zero divisor.
			for(int i=1;i<=tipi.Length;i++)
			{
				tot = tot + component.getDataCount(tipi[i-1]);
			}
			csiDrawMode mode1 = new csiDrawMode();
			int progress = 0;
			for(int i=1;i<=tipi.Length;i++)
			{
				int n = component.getDataCount(tipi[i-1]);
				for(int j=1;j<=n;j++)
				{
					// Elements are fetched by 1-based position within their kind and cast to
					// csiProduct. Disabled ones are skipped before progress is counted, so the
					// label can finish below tot.
					csiProduct elem = (csiProduct)component.getObject(tipi[i-1],j,true);
					if(elem.Disabilitato)continue;
					// A null check result adds nothing; only a failing result adds a warning
					// linked to the element's type and ID.
					csiCheck check = elem.getCheck(csiObject.checkMode.verify);
					if(!object.Equals(check,null))
					{
						if(!check.bResult)
							component.addWarning("Warning: " + elem.getLinkName() + " " + check.status,elem.csiType(),elem.ID);
					}
					progress++;
					component.executeProcessLabel = "Check elementi (" + progress.ToString() + "/" + tot.ToString() + ")";
					// The bar maps progress onto 70 points above 10. With tot 20 and progress 5,
					// 5/20*100*0.7 = 17.5, which Convert.ToInt16 rounds to even as 18, giving 28.
					component.executeProcess = 10 + System.Convert.ToInt16(System.Convert.ToDouble(progress)/tot*100*0.7);
				}
				// One count line is added per non-empty kind, using the list name of that kind's
				// first object.
				if(n>0)component.addMessage(component.getObject(tipi[i-1]).objectListName() + " n." + n.ToString());
			}
			// The totals count the messages added since clearMessages. The closing line is itself
			// added as a warning after the counting, so it does not change the result.
			int countwarning = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
			int counterror = component.getCountMessages(csiObjectMsgLink.Tipo.error);
			if(countwarning>0 || counterror>0)
				component.addWarning("WARNING(" + countwarning.ToString() + ") ERROR(" + counterror.ToString() + "): prima di effettuare il calcolo modificare gli elementi di progetto");
			else
				component.addWarning("Controllo elementi di progetto superato");
			component.executeProcessLabel = "Controllo effettuato";
			component.executeProcess = 100;
			return component.messages;
		}
		public override void updateStatistiche()
		{
			// A room counts as heated when its Condizionamento text contains riscaldamento or
			// Condizionamento, compared case-sensitively. For each such room the radiator and
			// panel powers are recalculated and stored back on the room before they are summed, so
			// calling this also refreshes Qradiatori and Qpannelli on every heated room.
			int numVaniRis = 0;
			double SupRis = 0;
			double VolRis = 0;
			double QRadiatori = 0;
			double QPannelli = 0;
			csiObject[] vani = component.getObjects(csiFactory.TIPO_VANO);
			if(!object.Equals(vani,null))
			{
				foreach(csiObject obj in vani)
				{
					csiVano vano = (csiVano)obj;
					if(vano.Condizionamento.Contains("riscaldamento") || vano.Condizionamento.Contains("Condizionamento"))
					{
						numVaniRis++;
						SupRis = SupRis + vano.getSuperficie();
						VolRis = VolRis + vano.getVolume();
						//Potenze dei corpi scaldanti
						vano.Qradiatori = vano.calcQRadiatori();
						vano.Qpannelli = vano.calcQPannelli();
						QRadiatori = QRadiatori + vano.Qradiatori;
						QPannelli = QPannelli + vano.Qpannelli;
					}
				}
			}
			// The totals are stored under the names that the read-only statistics properties read,
			// so those properties show the values from the last call.
			setVar("nVaniRisc",numVaniRis);
			setVar("SupRisc",SupRis);
			setVar("VolRisc",VolRis);
			setVar("QCaloriferi",QRadiatori);
			setVar("Qpannelli",QPannelli);
			// Only element 1 of the returned array is stored as LDiramazioni; a null result leaves
			// the previous value.
			double[] d = component.getStatisticData(csiFactory.TIPO_DIRMAZIONETERMICA,"Lunghezza");
			if(!object.Equals(d,null))
			{
				setVar("LDiramazioni",d[1]);
			}
		}
		/// <summary>
		/// Matches executeProcess2DelegateI so ExecuteAction can run it as a process; mode is not
		/// used. It clears the messages, assigns volume-based loads to all rooms, and returns the
		/// messages with a closing summary.
		/// </summary>
		public List<csiObjectMsgLink> AssegnaCarichi(int mode)
		{
			component.clearMessages();
			component.addMessage("#ASSEGNAZIONE CARICHI TERMICI AI VANI");
			component.executeProcessLabel = "Assegna carichi ai vani";
			component.executeProcess = 30;
			//Assegnazione del fabbisogno termico ai vani
			assegnaQVani("");
			component.executeProcess = 80;
			component.executeProcess = 100;
			component.executeProcessLabel = "";
			//Finale
			int countwarning = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
			int counterror = component.getCountMessages(csiObjectMsgLink.Tipo.error);
			if(countwarning>0 || counterror>0)
				component.addWarning("WARNING(" + countwarning.ToString() + ") ERROR(" + counterror.ToString() + "): sono presenti warning/errori");
			else
				component.addWarning("Assegnazione eseguita");
			return component.messages;
		}
		public List<csiObjectMsgLink> DimensionaCaloriferi(int mode)
		{
			component.clearMessages();
			component.addMessage("#DIMENSIONAMENTO CALORIFERI");
			component.executeProcess = 30;
			//Dimensionamento caloriferi in base al fabbisogno termico del vano
			component.addMessage("I vani devono avere già assegnato il carico termico");
			component.addMessage("I caloriferi devono essere già posizionati in ogni vano");
			// The answer decides whether each room's load is first split evenly over its radiators
			// or the Qfab already on each radiator is kept. Either way, every radiator found in a
			// room is resized by dimensionaCalorifero.
			if(csiActionCommand.ShowQueryYesNo(component,this,"Riassegno i Q dei caloriferi"))
			{
				component.addMessage("Il carico termico del vano viene distribuito equamente tra i caloriferi ubicati nel vano stesso");
				dimensionaCaloriferiVani("",true);
			}
			else
			{
				component.addMessage("Verranno utilizzati i carichi assegnati ad ogni calorifero");
				dimensionaCaloriferiVani("",false);
			}
			component.executeProcess = 80;
			component.executeProcess = 100;
			component.executeProcessLabel = "";
			//Finale
			int countwarning = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
			int counterror = component.getCountMessages(csiObjectMsgLink.Tipo.error);
			if(countwarning>0 || counterror>0)
				component.addWarning("WARNING(" + countwarning.ToString() + ") ERROR(" + counterror.ToString() + "): sono presenti warning/errori");
			else
				component.addWarning("Dimensionamento eseguito");
			return component.messages;
		}
		/// <summary>
		/// Verifica l'impianto termico
		/// </summary>
		/// <param name="mode">0=calcolo per verifica</param>
		/// <returns></returns>
		public override List<csiObjectMsgLink> calculate(int mode)
		{
			// Calcolato is cleared first and set again only after the last step. An exception in
			// any step therefore leaves the system marked as not calculated, which
			// printRelazioneCalcolo then asks about.
			Calcolato = false;
			component.loglevel = 3;
			component.clearMessages();
			component.addMessage("1) INIZIALIZZAZIONE");
			component.executeProcessLabel = "INIZIALIZZAZIONE";
			initResult();
			component.executeProcess = 10;
			// makeSchema returns one network per generator. calculateSchema solves them in place
			// and updateModel reads the solved flows and heads back, so the three must run in this
			// order on the same list.
			component.addMessage("2) CREAZIONE SCHEMA DI CALCOLO");
			component.executeProcessLabel = "CREAZIONE SCHEMA DI CALCOLO";
			//Crea gli schemi idraulici
			List<TermNet> list = makeSchema();
			component.executeProcess = 30;
			component.addMessage("3) ELABORAZIONE DELLO SCHEMA");
			component.executeProcessLabel = "ELABORAZIONE DELLO SCHEMA";
			//Calcola il modello per verificare l'impianto
			calculateSchema(list);
			component.executeProcess = 60;
			component.addMessage("4) AGGIORNAMENTO DEL MODELLO E VERIFICA ELEMENTI");
			component.executeProcessLabel = "AGGIORNAMENTO DEL MODELLO E VERIFICA ELEMENTI";
			//Restituisce i risultati e aggiorna il modello
			updateModel(list);
			component.executeProcess = 100;
			component.executeProcessLabel = "";
			//Finale
			int countwarning = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
			int counterror = component.getCountMessages(csiObjectMsgLink.Tipo.error);
			if(countwarning>0 || counterror>0)
				component.addWarning("WARNING(" + countwarning.ToString() + ") ERROR(" + counterror.ToString() + "): sono presenti warning/errori");
			else
				component.addWarning("Verifica eseguita");
			Calcolato = true;
			return component.messages;
		}

		/// <summary>
		/// Walks upstream with getImpiantoPrevious, starting from the element before the collector.
		/// It stops at the end of the chain, at an element sharing the generator's link name, or at
		/// any generator. The collected elements are reversed so index 0 is the one nearest the
		/// generator: a chain generator, R1, M1, D1, collector yields [R1, M1, D1]. Neither end is
		/// included, and a collector linked directly to the generator yields an empty array.
		/// </summary>
		public ICsiElementoImpianto[] getElementiFromGeneratoreToCollettore(ICsiElementoImpianto generatore, ICsiElementoImpianto collettore)
		{
			List<ICsiElementoImpianto> elementi = new List<ICsiElementoImpianto>();
			for(ICsiElementoImpianto elemento=collettore.getImpiantoPrevious();!object.Equals(elemento,null);elemento=elemento.getImpiantoPrevious())
			{
				if(elemento==null)break;
				if(elemento.getLinkName()==generatore.getLinkName())break;
				if(elemento.csiType()==csiFactory.TIPO_GENERATORETERMICO)break;
				elementi.Add(elemento);
			}
			//Ripete i nodi in ordine di collegamento dal generatore al collettore
			elementi.Reverse();
			return elementi.ToArray();
		}
		/// <summary>
		/// Walks downstream with getImpiantoNext from the collector and stops under the same three
		/// conditions. The list is already ordered collector first, so no reversal is needed;
		/// makeSchema builds the return path from it.
		/// </summary>
		public ICsiElementoImpianto[] getElementiFromCollettoreToGeneratore(ICsiElementoImpianto collettore, ICsiElementoImpianto generatore)
		{
			List<ICsiElementoImpianto> elementi = new List<ICsiElementoImpianto>();
			for(ICsiElementoImpianto elemento=collettore.getImpiantoNext();!object.Equals(elemento,null);elemento=elemento.getImpiantoNext())
			{
				if(elemento==null)break;
				if(elemento.getLinkName()==generatore.getLinkName())break;
				if(elemento.csiType()==csiFactory.TIPO_GENERATORETERMICO)break;
				elementi.Add(elemento);
			}
			return elementi.ToArray();
		}
		/// <summary>
		/// Inizializza i risultati
		/// </summary>
		public override void initResult()
		{
			// Passes the objects of each of these seven kinds to component.initResult before a new
			// network is built.
			component.initResult(component.getObjects(csiFactory.TIPO_GENERATORETERMICO));
			component.initResult(component.getObjects(csiFactory.TIPO_DIRMAZIONETERMICA));
			component.initResult(component.getObjects(csiFactory.TIPO_COLONNAMONANTETERMICO));
			component.initResult(component.getObjects(csiFactory.TIPO_COLLETTORETERMICO));
			component.initResult(component.getObjects(csiFactory.TIPO_RACCORDO));
			component.initResult(component.getObjects(csiFactory.TIPO_CALORIFERO));
			component.initResult(component.getObjects(csiFactory.TIPO_PANNELLORADIANTE));
		}

		/// <summary>
		/// Crea gli schemi per il calcolo degli impianti
		/// </summary>
		/// <returns></returns>
		public List<TermNet> makeSchema()
		{
			// Schema mode asks each element for its point with mode 4 instead of 0, so node
			// coordinates follow the schematic layout.
			int mode = 0;
			if(Modalita=="Schema")mode = 4;
			//Variabili utilizzate per il dimensionamento
			double QSomma = 0;
			// These values persist across collectors and generators: Tmandata, Tritorno and DT
			// keep the last collector read, including a rejected one, and carry into a following
			// generator that has no collectors.
			double THMax = 0;
			double THMin = 0;
			double Tmandata = 0;
			double Tritorno = 0;
			double DT = 10;
			double La, K, csiLoc;
			double DH;
			double G = 0;
			TermNet.TNodo nPrevious = null;
			List<TermNet> _list = new List<TermNet>();
			//Reperisce i piani
			csiObject[] piani = component.getObjects(csiFactory.TIPO_PIANO);
			//Crea gli schemi idraulici completi dei circuiti di mandata e ritorno per ogni generatore
			csiObject[] generatori = component.getObjects(csiFactory.TIPO_GENERATORETERMICO);
			if(!object.Equals(generatori,null))
			{
				//Schema in mandata per ogni generatore
				foreach(csiObject o1 in generatori)
				{
					// QSomma is reset per generator because it becomes that generator's return
					// demand at the end of the loop.
					QSomma = 0;
					point3D pt = ((ICsiElementoImpianto)o1).getImpiantoPoint(mode);
					TermNet _term = new TermNet(true);
					_list.Add(_term);
					_term.Formula = 0;   //criterio di convergenza
					// Node 1 is a fixed-head node at the generator with head 0, named link plus
					// _m. Node 2 is a flow node 0.3 higher, named link plus _r. Its demand is 0
					// here and is set only after all collectors have been summed.
					int _num = _term.addNodoH(pt,0,o1.getLinkName() + "_m",o1.csiType());	//nodo n.1
					pt.z = pt.z + 0.3;
					int _nRitorno = _term.addNodoQ(pt,(double)QSomma/3600,o1.getLinkName() + "_r",o1.csiType()); //nodo n.2 per il ritorno		
					//Tratto dalla caldaia ad ogni montante
					csiObject[] montanti = component.getObjects(csiFactory.TIPO_COLONNAMONANTETERMICO);
					// Each generator's network gets a zero-demand node for every riser on every
					// floor it crosses. The node sits at the floor level quota_pc and is named
					// riser link, underscore, floor Nome, for example M1_PianoTerra. The path
					// loops below find these nodes again by that name.
					if(!object.Equals(montanti,null) && !object.Equals(piani,null))
					{
						//Per ogni montante
						foreach(csiObject o2 in montanti)
						{
							//lato partenza
							foreach(csiObject o3 in piani)
							{
								csiColonnaMontanteTermico montante = (csiColonnaMontanteTermico)o2;
								if(montante.isInPiano((csiPiano)o3))
								{
									pt = ((ICsiElementoImpianto)montante).getImpiantoPoint(mode);
									pt.z = o3.getVarD("quota_pc");
									_term.addNodoQ(pt,0,montante.getLinkName() + "_" + o3.getVarS("Nome"),montante.csiType());
								}
							}
						}
					}			
					//Collettori collegati al generatore: entro in ogni collettore
					csiObject[] collettori = component.getObjects(csiFactory.TIPO_COLLETTORETERMICO,"Generatore",o1.getLinkName());
					// Only collectors whose Generatore value equals this generator's link name
					// join its network.
					if(!object.Equals(collettori,null))
					{
						foreach(csiObject o2 in collettori)
						{
							pt = ((ICsiElementoImpianto)o2).getImpiantoPoint(mode);
							// Each collector gets a supply node at its point and a return node 0.5
							// lower; every terminal segment of the collector runs between these
							// two nodes.
							int _nCollett = _term.addNodoQ(pt,o2.getLinkName() + "_m",o2.csiType()); //nodo n.1 del collettore
							pt.z = pt.z - 0.5;
							int _nRitornoCollett = _term.addNodoQ(pt,o2.getLinkName() + "_r",o2.csiType()); //nodo n.2 del collettore
							csiCollettoreTermico collettore = (csiCollettoreTermico)o2;
							Tmandata = collettore.getVarD("Tm");
							Tritorno = collettore.getVarD("Tr");
							// The temperature drop must lie in (0;50]: Tm 70 and Tr 55 give DT 15
							// and pass, while Tm 50 and Tr 60 give -10 and are rejected. A
							// rejected collector logs an error and is skipped. It keeps its two
							// nodes but gets no segments and adds nothing to QSomma.
							DT = Tmandata - Tritorno;
							if(DT <= 0 || DT > 50 )
							{
								component.addError("ERRORE: Collettore " + collettore.getLinkName() + " DT fuori limite: " + DT.ToString("0.##"),collettore.csiType(),collettore.ID);
								continue;
							}
							if(Tmandata>THMax)THMax = Tmandata;
							if(Tritorno<THMin)THMin = Tritorno;
							component.addMessage("Collettore " + collettore.getLinkName() + " Tmax=" + Tmandata.ToString("0.##") + " DT=" + DT.ToString("0.##"),collettore.csiType(),collettore.ID);
							if(Regolazione==false)
								component.addMessage("collettore " + o2.getLinkName());
							else
								component.addMessage("collettore " + o2.getLinkName() + " DHprogetto=" + collettore.DHprg.ToString("0.##") + " kPa");
							//Diramazioni figlie del collettore
							csiObject[] diramazioni = component.getObjects(csiFactory.TIPO_DIRMAZIONETERMICA,"Origine",o2.getLinkName(),"Tipo", "mandata/ritorno", false);
							// Only branches of type mandata/ritorno that start from this collector
							// become terminal segments.
							if(!object.Equals(diramazioni,null))
							{
								foreach(csiObject o4 in diramazioni)
								{
									csiDiramazioneTermico diram = (csiDiramazioneTermico)o4;
									//Recapito della diramazione
									csiProduct recap = (csiProduct)component.getElementoByLinkName(diram.getTipiRecapito().ToArray(),diram.Recapito);
									// The recipient is searched among the kinds the branch allows,
									// by its Recapito name. A branch whose recipient is not found
									// is skipped without a message.
									if(recap!=null)
									{
										//R totale di ogni singola diramazione per il calcolo di DP e quindi di Kv
										DH = 0;
										// A terminal without a load is skipped with a warning, so
										// it gets no segment and adds nothing to the generator
										// demand.
										if(recap.getVarD("Qfab")==0)
										{
											component.addWarning("Il terminale <" + recap.getLinkName() + "> non ha un fabbisogno assegnato",recap.csiType(),recap.ID);
											continue;
										}
										//Calcolo le perdite di carico concentrate
										double fattoreAggiunta = diram.getTipologia().getParameter("Kcw");
										// A zero Kcw from the branch type is replaced by 0.005
										// before it reaches setFormulaCW; the path loops below
										// apply the same default.
										if(fattoreAggiunta==0)fattoreAggiunta = 0.005;
										La = diram.getVarD("La");
										K = diram.getVarD("Kv");
										csiLoc = diram.getVarD("csiLoc");
										//Potenza effettiva dato dal recapito (calorifero o pannello)
										G = getGTerminale(recap,DT);
										// _Gl rescales G by 1/3600/1000, so G 100 gives about
										// 2.78e-5, the flow passed to getR. updateModel multiplies
										// by 1000*3600 to return to the same scale.
										double _Gl = G/3600/1000;
										// The whole terminal circuit is one segment from collector
										// supply to collector return, with length twice
										// lunghezza_calc plus La: 6 and 1.5 give 13.5. The
										// diameter goes from mm to m, and the temperature is the
										// mean of Tm and Tr (62.5 for 70/55). The segment takes
										// the terminal's name and type so updateModel can find the
										// terminal again.
										TermNet.TTratto _t = _term.addTratto(_nCollett,_nRitornoCollett,2*diram.lunghezza_calc+ La,diram.diametro_interno/1000,0,recap.getLinkName(),recap.csiType());
										_t.setFormulaCW(fattoreAggiunta);
										_t.T = (Tmandata + Tritorno)/2;
										_t.csiLoc = csiLoc;
										_t.potenza = recap.getVarD("Qfab")/1.163;
										_t.color = csiColor.grey;
										DH = DH + _t.getR(_Gl);
										// _dp is DH times the squared flow times 10 and is used
										// only in the message.
										double _dp = DH * System.Math.Pow(_Gl,2)*10;
										// With regulation on and a positive design head, the
										// branch valve takes the resistance left over: _DHproj =
										// (DHprg/10 - DH*Gl^2)/Gl^2. With DHprg 20 and DH*Gl^2 at
										// 0.5, the remainder 1.5/Gl^2 is turned into a Kv by getKv
										// and rounded to two decimals. If the pipe alone already
										// exceeds the target, Kv is set to 0.
										if(collettore.DHprg >0 && Regolazione)
										{
											//DP congruente con le impostazioni di regolazione
											double _DHc = (collettore.DHprg/10);
											double _Gpow2 = System.Math.Pow(_Gl,2);
											double _DHxG = DH * _Gpow2;
											double _DHproj = (_DHc - _DHxG)/_Gpow2;
											if(_DHproj<0)
												diram.Kv = 0;
											else
											{
												double _prova = System.Math.Round(_t.getKv(_DHproj),2);
												diram.Kv = _prova;
											}
											component.addMessage("-" + diram.getLinkName() + ": DH=" + _dp.ToString("0.##") + "-> kv=" + diram.Kv.ToString("0.##"));													
										}
										else
											component.addMessage("-" + diram.getLinkName() + ": DH=" + _dp.ToString("0.##"));													
										// The segment takes the Kv after any regulation, so the
										// solver uses the recalculated value; without regulation
										// the stored Kv is used.
										_t.Kv = diram.Kv;
										double _prova2 = _t.getR(_Gl) * System.Math.Pow(_Gl,2);
										// QSomma sums the unscaled G of each terminal; at the end
										// of the generator it is divided by 3600, so 300 gives a
										// return demand of about 0.0833.
										QSomma = QSomma + getGTerminale(recap,DT);
									}
								}
								// Circuiti counts all branches found for the collector, including
								// those skipped for a missing recipient or a zero load.
								collettore.setVar("Circuiti",diramazioni.Length);
							}
							//Per ogni collettore seleziono i tratti intermedi con la colonna montante
							//in mandata
							ICsiElementoImpianto[] elem = getElementiFromGeneratoreToCollettore((ICsiElementoImpianto)o1,(ICsiElementoImpianto)o2);
							if(elem!=null)
							{
								//ripartenza dal generatore in mandata
								int _nCollettPrec = _num;
								int _nnext = 0;
								for(int i=1;i<=elem.Length;i++)
								{
									{
										ICsiElementoImpianto ei = elem[i-1];
										//diramazione di mandata
										if(ei.csiType()==csiFactory.TIPO_DIRMAZIONETERMICA)
										{
											csiDiramazioneTermico d1 = (csiDiramazioneTermico)elem[i-1];
											La = d1.getVarD("La");
											K = d1.getVarD("Kv");
											csiLoc = d1.getVarD("csiLoc");
											double fattoreAggiunta = d1.getTipologia().getParameter("Kcw");
											if(fattoreAggiunta==0)fattoreAggiunta = 0.005;
											pt = csiRappresentazioneMultiLinea.getLastVertex(d1);
											pt.z = d1.getObjPiano().getVarD("quota_pc");
											//imposta la quota del nodo precedente
											_term.GetNodo(_nCollettPrec).z = pt.z;
											// For an intermediate branch, the next node is its
											// recipient's supply node or, failing that, the riser
											// node for its floor, such as M1_Piano1. If neither
											// exists, an error is logged and the supply loop
											// stops, leaving the path to this collector
											// unfinished.
											if(i<elem.Length)
											{
												//nodo precedente per la configurazione dell'ultima diramazione
												//in mandata allo stesso livello del ritorno (di solito piano terra)
												nPrevious = _term.findNodoQByLinkName(d1.Recapito + "_m");
												if(nPrevious==null)nPrevious = _term.findNodoQByLinkName(d1.Recapito + "_" + d1.Piano);
												if(nPrevious!=null)
													_nnext = nPrevious.num;
												else
												{
													component.addError(d1.getLinkName() + " :impossibile trovare il recapito");
													break;
												}
											}
											else _nnext = _nCollett;
											TermNet.TTratto _t1 = _term.addTratto(_nCollettPrec,_nnext,d1.lunghezza_calc + La,d1.diametro_interno/1000,0,ei.getLinkName(),d1.csiType());
											_t1.setFormulaCW(fattoreAggiunta);
											_t1.color = csiColor.red;
											_t1.T = Tmandata;
											_t1.Kv = K;
											_t1.csiLoc = csiLoc;
											_nCollettPrec = _nnext;
										}
										//Raccordo di separazione dalla caldaia alla centrale termica
										//la quota del nodo non va variata
										if(ei.csiType()==csiFactory.TIPO_RACCORDO)
										{
											// A fitting adds no segment: the node reached last
											// takes the fitting's name and type but keeps its
											// height. While _nnext is still 0, nothing changes.
											if(_nnext > 0)
											{
												TermNet.TNodo n = _term.GetNodo(_nnext);
												if(n!=null)
												{
													n.linkName = ei.getLinkName();
													n.ot_type = csiFactory.TIPO_RACCORDO;
												}
											}
										}
										//Verifica colonna montante trasporto fluido in mandata
										if(ei.csiType()==csiFactory.TIPO_COLONNAMONANTETERMICO)
										{
											{
												csiColonnaMontanteTermico colonna1 = (csiColonnaMontanteTermico)elem[i-1];
												La = colonna1.getVarD("La");
												K = colonna1.getVarD("Kv");
												csiLoc = colonna1.getVarD("csiLoc");
												double fattoreAggiunta = colonna1.getTipologia().getParameter("Kcw");
												if(fattoreAggiunta==0)fattoreAggiunta = 0.005;
												pt = ((ICsiElementoImpianto)colonna1).getImpiantoPoint(mode);
												// An intermediate riser ends on a new node named
												// after the floor of the next element; the last one
												// ends on the collector's supply node.
												if(i<elem.Length)_nnext = _term.addNodoQ(pt,ei.getLinkName() + "_" + elem[i].getNomePiano(),colonna1.csiType());
												else _nnext = _nCollett;
												TermNet.TTratto _t1 = _term.addTratto(_nCollettPrec,_nnext,colonna1.lunghezza_calc + La,colonna1.diametro_interno/1000,0,ei.getLinkName(),colonna1.csiType());
												_t1.setFormulaCW(fattoreAggiunta);
												_t1.color = csiColor.red;
												_t1.T = Tmandata;
												_t1.Kv = K;
												_t1.csiLoc = csiLoc;
												_nCollettPrec = _nnext;
											}
										}
									}
								}
							}
							//per ogni collettore seleziono i tratti intermedi con la colonna montante
							//in ritorno
							elem = getElementiFromCollettoreToGeneratore((ICsiElementoImpianto)o2,(ICsiElementoImpianto)o1);
							// The return path mirrors the supply path, from the collector's return
							// node to the generator's return node, with blue segments. Their
							// temperature expression reduces to Tritorno.
							if(elem!=null)
							{
								//ripartenza dal collettore in ritorno
								int _nCollettPrec = _nRitornoCollett;
								int _nnext = 0;
								for(int i=1;i<=elem.Length;i++)
								{
									{
										ICsiElementoImpianto ei = elem[i-1];
										//diramazione di ritorno
										if(ei.csiType()==csiFactory.TIPO_DIRMAZIONETERMICA)
										{
											csiDiramazioneTermico d1 = (csiDiramazioneTermico)elem[i-1];
											La = d1.getVarD("La");
											K = d1.getVarD("Kv");
											csiLoc = d1.getVarD("csiLoc");
											double fattoreAggiunta = d1.getTipologia().getParameter("Kcw");
											if(fattoreAggiunta==0)fattoreAggiunta = 0.005;
											pt = csiRappresentazioneMultiLinea.getLastVertex(d1);
											pt.z = d1.getObjPiano().getVarD("quota_pc");
											if(i<elem.Length)
											{
												//nodo precedente per la configurazione dell'ultima diramazione
												//in mandata allo stesso livello del ritorno (di solito piano terra)
												nPrevious = _term.findNodoQByLinkName(d1.Recapito + "_r");
												if(nPrevious==null)nPrevious = _term.findNodoQByLinkName(d1.Recapito + "_" + d1.Piano);
												if(nPrevious!=null)
													_nnext = nPrevious.num;
												else
												{
													component.addError(d1.getLinkName() + " :impossibile trovare il recapito");
													break;
												}
											}
											else _nnext = _nRitorno;
											TermNet.TTratto _t1 = _term.addTratto(_nCollettPrec,_nnext,d1.lunghezza_calc + La,d1.diametro_interno/1000,0,ei.getLinkName(),d1.csiType());
											_t1.setFormulaCW(fattoreAggiunta);
											_t1.color = csiColor.blue;
											_t1.T = Tmandata - (Tmandata - Tritorno);
											_t1.Kv = K;
											_t1.csiLoc = csiLoc;
											_nCollettPrec = _nnext;
										}
										//Raccordo di separazione dalla caldaia alla centrale termica
										//la quota del nodo non va variata
										if(ei.csiType()==csiFactory.TIPO_RACCORDO)
										{
											if(_nnext > 0)
											{
												TermNet.TNodo n = _term.GetNodo(_nnext);
												if(n!=null)
												{
													n.linkName = ei.getLinkName();
													n.ot_type = csiFactory.TIPO_RACCORDO;
												}
											}
										}
										//Verifica colonna montante trasporto fluido in ritorno
										if(ei.csiType()==csiFactory.TIPO_COLONNAMONANTETERMICO)
										{
											{
												csiColonnaMontanteTermico colonna1 = (csiColonnaMontanteTermico)elem[i-1];
												La = colonna1.getVarD("La");
												K = colonna1.getVarD("Kv");
												csiLoc = colonna1.getVarD("csiLoc");
												double fattoreAggiunta = colonna1.getTipologia().getParameter("Kcw");
												if(fattoreAggiunta==0)fattoreAggiunta = 0.005;
												pt = ((ICsiElementoImpianto)colonna1).getImpiantoPoint(mode);
												// A riser in the return path creates an intermediate
												// node only when it is neither first nor last; it
												// then restarts from the node of the previous
												// element's floor when that node exists. A first or
												// last riser connects straight to the generator's
												// return node, so a single-riser path is one segment
												// from collector return to generator return.
												if(i<elem.Length && i>1)
												{
													//Recupero il nodo del piano precedente
													nPrevious = _term.findNodoQByLinkName(ei.getLinkName() + "_" + elem[i-2].getNomePiano());
													if(nPrevious!=null)_nCollettPrec = nPrevious.num;
													//Creo il nodo sul prossimo elemento
													_nnext = _term.addNodoQ(pt,ei.getLinkName() + "_" + elem[i].getNomePiano(),colonna1.csiType());
												}
												else _nnext = _nRitorno;
												TermNet.TTratto _t1 = _term.addTratto(_nCollettPrec,_nnext,colonna1.lunghezza_calc + La,colonna1.diametro_interno/1000,0,ei.getLinkName(),colonna1.csiType());
												_t1.setFormulaCW(fattoreAggiunta);
												_t1.color = csiColor.blue;
												_t1.T = Tmandata - (Tmandata - Tritorno);
												_t1.Kv = K;
												_t1.csiLoc = csiLoc;
												_nCollettPrec = _nnext;
											}
										}
									}
								}
							}
							
						}
					}
					// The summed terminal flow becomes the demand of the generator's return node
					// only now, after every collector has been processed.
					_term.GetNodo(_nRitorno).Q = QSomma/3600;
					// The Tm and Tr written to the generator are those of the last collector read
					// for it, or those left from the previous generator when it has none.
					o1.setVar("Tm",Tmandata);
					o1.setVar("Tr",Tritorno);
				}
			}
			return _list;
		}
		/// <summary>
		/// Calcola ogni singolo schema idraulico
		/// </summary>
		/// <param name="_list"></param>
		public void calculateSchema(List<TermNet> _list)
		{
			// Each network is solved on its own, and an exception becomes an error message so the
			// remaining networks are still solved. The log is saved even after a failure, named
			// g1.net, g2.net and so on in the temp path, in list order.
			for(int i = 1;i<=_list.Count;i++)
			{
				TermNet term = _list[i-1];
				try
				{
					term.Calculate(false);
				}
				catch(System.Exception err)
				{
					component.addError("Errore: " + err.Message);
				}
				term.saveLog(component.getTempPath() + "g" + i.ToString() + ".net");
			}
		}
		/// <summary>
		/// Aggiorna il modello in base al risultato reso dal calcolo degli schemi idraulici
		/// </summary>
		/// <param name="_list"></param>
		public void updateModel(List<TermNet> _list)
		{
			// elem and ver are reused by every lookup in both passes.
			csiProduct elem = null;
			csiVerifica ver = null;
			for(int i = 1;i<=_list.Count;i++)
			{
				TermNet term = _list[i-1];
				// oGeneratore is set when a generator node is met in NodiQ, so a collector records
				// its Generatore only when that node comes earlier in the list.
				csiObject oGeneratore = null;
				csiObject oPrecMandata = null;
				//Recupera i nodi che sono anche elementi (generatori,collettori,raccordi)
				for(int j=1;j<=term.NodiQ.Count;j++)
				{
					TermNet.TNodo nodo = term.NodiQ[j-1];
					// Collector supply nodes take G as the absolute total flow at the node times
					// 1000*3600, so 2.78e-5 gives 100. DHmax is ten times the node head, and DHc
					// is ten times the head difference to the collector's return node when that
					// node exists.
					if(nodo.ot_type==csiFactory.TIPO_COLLETTORETERMICO && nodo.linkName.EndsWith("_m"))
					{
						elem = component.getElementByLinkName(nodo.ot_type,nodo.getLinkName(true));
						if(elem!=null)
						{
							oPrecMandata = elem;
							elem.setVar("G",System.Math.Abs(term.getSumQeNodo(nodo.num))*1000*3600);
							elem.setVar("DHmax",System.Math.Abs(nodo.H*10));
							//Reperisce il nodo del ritorno del collettore
							TermNet.TNodo nR = term.findNodoQByLinkName(elem.getLinkName() + "_r");
							if(nR!=null) elem.setVar("DHc",System.Math.Abs((nR.H - nodo.H)*10));
							if(oGeneratore!=null)elem.setVar("Generatore",oGeneratore.getLinkName());
						}
					}
					else if(nodo.ot_type==csiFactory.TIPO_GENERATORETERMICO)
					{
						// Any generator node sets oGeneratore, but only the one named with _r
						// writes G, its demand times 3600, and H, ten times its head.
						elem = component.getElementByLinkName(nodo.ot_type,nodo.getLinkName(true));
						if(elem!=null)
						{
							oGeneratore = elem;
							if(nodo.linkName.EndsWith("_r"))
							{
								elem.setVar("G",nodo.Q*3600);
								elem.setVar("H",System.Math.Abs(nodo.H*10));
							}
						}
					}
				}
				for(int j=1;j<=term.Tratti.Count;j++)
				{
					TermNet.TTratto tratto = term.Tratti[j-1];
					// Branch and riser segments write flow, head loss, loss per metre, velocity
					// and temperature onto their element. They then run its verification, and a
					// failure becomes a warning. DH_m divides by the segment length L.
					if(tratto.ot_type==csiFactory.TIPO_DIRMAZIONETERMICA || tratto.ot_type==csiFactory.TIPO_COLONNAMONANTETERMICO)
					{
						elem = component.getElementByLinkName(tratto.ot_type,tratto.getLinkName());
						if(elem!=null)
						{
							elem.setVar("G",tratto.Q*1000*3600);
							elem.setVar("DH",tratto.dY*10);
							elem.setVar("DH_m",tratto.dY*10/tratto.L);
							elem.setVar("V",tratto.calcV());
							elem.setVar("T",tratto.T);
							ver = elem.getVerifica(0);
							if(ver!=null)
								if(!ver.bResult)
									component.addWarning("Warning: " + elem.getLinkName() + " " + ver.status,elem.csiType(),elem.ID);
						}
					}
					else if(tratto.ot_type==csiFactory.TIPO_CALORIFERO || tratto.ot_type==csiFactory.TIPO_PANNELLORADIANTE)
					{
						// Terminal segments are rated at the Tm of the collector whose node starts
						// the segment, or at 80 for radiators and 45 for panels when no collector
						// is found, with a 20 room temperature. The drop implied by the load and
						// the solved flow (Qf 1163 over G 100 gives 10) feeds calcQeff. The drop
						// is then recomputed from the delivered power, so Qe 1000 gives about 8.6.
						elem = component.getElementByLinkName(tratto.ot_type,tratto.getLinkName());
						if(elem!=null)
						{
							double Qf = elem.getVarD("Qfab");
							//qui devo verificare le temperature sul generatore
							double MandataH = 80;
							if(tratto.ot_type==csiFactory.TIPO_PANNELLORADIANTE)MandataH = 45;
							oPrecMandata = component.getElementByLinkName(csiFactory.TIPO_COLLETTORETERMICO,term.GetNodo(tratto.num1).getLinkName(true));
							if(oPrecMandata!=null)MandataH = oPrecMandata.getVarD("Tm");
							double Tambiente = 20;
							double G = tratto.Q*1000*3600;
							double DT = Qf/1.163/G;
							double Qe = 0;
							if(tratto.ot_type==csiFactory.TIPO_CALORIFERO)
							{
								csiCalorifero cal = (csiCalorifero)elem;
								Qe = cal.calcQeff(MandataH,DT,Tambiente);
							}
							else
							{
								csiPannelloRadiante pan = (csiPannelloRadiante)elem;
								Qe = pan.calcQeff(MandataH,DT,Tambiente);
							}
							DT = Qe/1.163/G;
							elem.setVar("Gcalc",G);
							elem.setVar("Qcalc",Qe);
							elem.setVar("DTcalc",DT);
							ver = elem.getVerifica(0);
							if(ver!=null)
								if(!ver.bResult)
									component.addWarning("Warning: " + elem.getLinkName() + " " + ver.status,elem.csiType(),elem.ID);
						}
					}
				}
			}
			//Aggiorna le diramazioni mandata/ritorno che non sono anche nodi
			csiObject[] diramazioni = component.getObjects(csiFactory.TIPO_DIRMAZIONETERMICA,"Tipo","mandata/ritorno");
			// Terminal branches have no segment named after them, so their flow is taken from the
			// Gcalc of the radiator or panel they feed. Their head loss is recomputed with
			// ImpiantoCollettore.pdC at low roughness and the mean collector temperature.
			if(diramazioni!=null)
			{
				foreach(csiObject obj in diramazioni)
				{
					csiDiramazioneTermico diram = (csiDiramazioneTermico)obj;
					ICsiElementoImpianto origine = diram.getOrigine();
					ICsiElementoImpianto recapito = diram.getRecapito();
					// For radiators, pdC gets diametro_interno and its result is taken per metre;
					// DH doubles it over lunghezza_calc for mandata/ritorno branches.
					if(recapito!=null && recapito.csiType()==csiFactory.TIPO_CALORIFERO)
					{
						csiCalorifero cal = (csiCalorifero)csiObjectLink.getCsiObject(component,recapito.getLink());
						if(cal!=null)
						{
							diram.setVar("G",cal.Gcalc);
							if(origine!=null && origine.csiType()==csiFactory.TIPO_COLLETTORETERMICO)
							{
								csiCollettoreTermico coll = (csiCollettoreTermico)csiObjectLink.getCsiObject(component,origine.getLink());
								if(coll!=null)
								{
									diram.setVar("T",(coll.Tm+coll.Tr)/2);
									double DH_m = ImpiantoCollettore.pdC(ImpiantoCollettore.rugosità.bassa,diram.T,diram.diametro_interno,diram.G);
									diram.setVar("DH_m",DH_m);
									if(diram.Tipo=="mandata/ritorno")diram.setVar("DH",DH_m * diram.lunghezza_calc*2);
									else diram.setVar("DH",DH_m * diram.lunghezza_calc);
								}
							}
						}
					}
					else if(recapito!=null && recapito.csiType()==csiFactory.TIPO_PANNELLORADIANTE)
					{
						// For panels, pdC gets diametro and its result is stored as the whole DH,
						// with DH_m found by dividing by lunghezza_calc.
						csiPannelloRadiante pannello = (csiPannelloRadiante)csiObjectLink.getCsiObject(component,recapito.getLink());
						if(pannello!=null)
						{
							diram.setVar("G",pannello.Gcalc);
							if(origine!=null && origine.csiType()==csiFactory.TIPO_COLLETTORETERMICO)
							{
								csiCollettoreTermico coll = (csiCollettoreTermico)csiObjectLink.getCsiObject(component,origine.getLink());
								if(coll!=null)
								{
									diram.setVar("T",(coll.Tm+coll.Tr)/2);
									double DH = ImpiantoCollettore.pdC(ImpiantoCollettore.rugosità.bassa,diram.T,diram.diametro,diram.G);
									diram.setVar("DH",DH);
									diram.setVar("DH_m",DH/diram.lunghezza_calc);
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Assegna il carico termico ai vani
		/// </summary>
		/// <param name="Piano"></param>
		public void assegnaQVani(string Piano)
		{
			// An empty Piano selects every room; otherwise only rooms whose Piano value matches
			// are selected. The message counts all selected rooms.
			csiObject[] vani = null;
			if(!Piano.Equals(""))
				vani = component.getObjects(csiFactory.TIPO_VANO,"Piano",Piano);
			else
				vani = component.getObjects(csiFactory.TIPO_VANO);
			if(!object.Equals(vani,null))
			{
				foreach(csiObject elem in vani)
					assegnaQVano((csiVano)elem);
				component.addMessage("Assegnato Qtermico a " + vani.Length.ToString() + " vani");
			}
		}
		/// <summary>
		/// Assegna il carico termico al vano
		/// </summary>
		/// <param name="vano"></param>
		public void assegnaQVano(csiVano vano)
		{
			// The load is volume times specific power: 50 mc at the default QwSpec of 40 gives
			// 2000.
			double V = vano.getVolume();
			vano.Qtermico = V * QwSpec;
		}
		/// <summary>
		/// Dimensiona i caloriferi dei vani
		/// </summary>
		/// <param name="Piano"></param>
		public void dimensionaCaloriferiVani(string Piano, bool bRiassegnaQ)
		{
			// Uses the same floor filter as assegnaQVani and reports the total number of radiators
			// resized.
			int count = 0;
			csiObject[] vani = null;
			if(!Piano.Equals(""))
				vani = component.getObjects(csiFactory.TIPO_VANO,"Piano",Piano);
			else
				vani = component.getObjects(csiFactory.TIPO_VANO);
			if(!object.Equals(vani,null))
			{
				foreach(csiObject elem in vani)
					count = count + dimensionaCaloriferiVano((csiVano)elem,bRiassegnaQ);
			}
			component.addMessage("Dimensionati " + count.ToString() + " caloriferi");
		}
		/// <summary>
		/// Dimensiona i caloriferi nel vano
		/// </summary>
		/// <param name="vano"></param>
		public int dimensionaCaloriferiVano(csiVano vano,bool bRiassegnaQ)
		{
			int count = 0;
			csiObject[] caloriferi = null;
			//Reperisce i caloriferi
			caloriferi = component.getObjects(csiFactory.TIPO_CALORIFERO,"Vano",vano.Nome);
			if(!object.Equals(caloriferi,null) && caloriferi.Length>0)
			{
				//Divide il fabbisogno termico del vano per il numero di caloriferi in esso
				double Qt = System.Math.Round(vano.Qtermico / caloriferi.Length);
				foreach(csiObject el in caloriferi)
				{
					if(bRiassegnaQ)el.setVar("Qfab",Qt);
					dimensionaCalorifero((csiCalorifero)el);
					count++;
				}
			}
			return count;
		}
		/// <summary>
		/// Dimensiona il singolo calorifero
		/// </summary>
		/// <param name="calorifero"></param>
		public void dimensionaCalorifero(csiCalorifero calorifero)
		{
			// Sizing restarts from one section and adds sections while Qnom stays below Qfab. It
			// stops once Elementi reaches maxElemCaloriferi, even if the load is not met, so with
			// the default 24 a radiator that cannot reach its load stays at 24.
			calorifero.Elementi = 1;
			while (calorifero.Qnom < calorifero.Qfab)
			{
				if(calorifero.Elementi>=maxElemCaloriferi)return;
				calorifero.Elementi++;
			}
			return;
		}

		/// <summary>
		/// Stampa i documenti
		/// </summary>
		/// <param name="index"></param>
		/// <param name="title"></param>
		/// <param name="mode"></param>
		/// <returns></returns>
		public override string printDocument(int index,string title,int mode)
		{
			//Recupera file del template e nome file del documento
			csiActionCommand wc = new csiActionCommand(component,this);
			// The template is looked up under the output path, in a folder named after the model
			// extension without its first character, as object.Template.<index>.docx. Indexes
			// other than 1 to 3 print nothing, and the method always returns an empty string.
			string mydocs = component.getOutputPath();
			string template = mydocs + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
			//Apre il template e chiama la routine di validazione + stampa
			switch(index)
			{
				case 1:
					//Relazione di calcolo
					wc.PrintProcess(title,new csiPrintDocument.printDocDelegate(this.printRelazioneCalcolo),template,mode);
					break;
				case 2:
					//Relazione dei materiali
					component.UpdateUtilizzoTipologie();
					wc.PrintProcess(title,new csiPrintDocument.printDocDelegate(this.printRelazioneMateriali),template,mode);
					break;
				case 3:
					//Dichiarazione di conformità
					wc.PrintProcess(title,new csiPrintDocument.printDocDelegate(this.printDichiarazioneConformità),template,mode);
					break;
			}
			return "";
		}

		/// <summary>
		/// Stampa la relazione di calcolo
		/// </summary>
		/// <param name="template">nome file del template</param>
		/// <param name="mode">0=in output,1=in edit</param>
		/// <returns>il nome completo del documento creato</returns>
		public string printRelazioneCalcolo(string template,int mode)
		{
			// Reads the first heating system of the component rather than this instance. If it is
			// not calculated, the user may cancel, and an empty string is returned. The template
			// name is then extended with a or b through ExtPath.AppendTo, depending on
			// centralizzato.
			csiImpiantoTermico it = (csiImpiantoTermico)component.getObject(csiFactory.TIPO_IMPIANTOTERMICO,1);
			if(!it.Calcolato)if(!csiActionCommand.ShowQueryYesNo(component,this,"Impianto non calcolato. Proseguire?"))return "";
			// Material use is refreshed on the component and, when present, on cmpTipologie.
			component.UpdateUtilizzoTipologie();
			if(component.cmpTipologie!=null) component.cmpTipologie.UpdateUtilizzoTipologie();
			//Riscaldamento autonomo
			if(!it.centralizzato)
				template = ExtPath.AppendTo(template,"a");
			//Riscaldamento centralizzato
			else
				template = ExtPath.AppendTo(template,"b");
			csiPrintDocument doc = new csiPrintDocument(component,it.objectName(),1);
			// Mode 0 takes the viewing format from configuration, default pdf; any other mode
			// takes the editing format, default docx. The output name joins two parts of the
			// active file name with the report title and this extension.
			if(mode==0)doc.setFormatExt(csiConfig.getValue("Document.ViewFormat","pdf"));
			else doc.setFormatExt(csiConfig.getValue("Document.EditFormat","docx"));
			string outputfile = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + doc.formatExt;			
			// The template is opened, its conditional blocks are tested at levels 1 and 2, blocks
			// and tables are expanded, and the text is converted and trimmed before closing.
			// setProcess reports progress between the steps.
			doc.open(template);
			doc.setProcess(30);
			doc.testConditionalBlocks(1);
			doc.testConditionalBlocks(2);
			doc.setProcess(50);
			doc.expandBlocks();
			doc.setProcess(60);
			doc.expandTables(true);
			doc.setProcess(80);
			doc.convertText();
			doc.trim();
			doc.setProcess(100);
			doc.close();
			try
			{
				// The generated file is copied over any report of the same name and the temporary
				// file is deleted. If either step throws, the temporary path is returned instead,
				// even when the copy succeeded and only the delete failed.
				System.IO.File.Copy(doc.getOutput(),outputfile,true);
				System.IO.File.Delete(doc.getOutput());
				return outputfile;
			}
			catch
			{
				return doc.getOutput();
			}
		}
		/// <summary>
		/// Stampa la relazione dei materiali
		/// </summary>
		/// <param name="template">nome file del template</param>
		/// <param name="mode">0=in output,1=in edit</param>
		/// <returns>il nome completo del documento creato</returns>
		public string printRelazioneMateriali(string template,int mode)
		{
			//Documento
			csiPrintDocument doc = new csiPrintDocument(component,"ImpiantoTermico",1);
			// Follows the calculation report's steps, but with no calculated-state check, no a/b
			// template choice, and conditional blocks tested without a level.
			if(mode==0)doc.setFormatExt(csiConfig.getValue("Document.ViewFormat","pdf"));
			else doc.setFormatExt(csiConfig.getValue("Document.EditFormat","docx"));
			string outputfile = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione dei materiali." + doc.formatExt;			
			doc.open(template);
			doc.setProcess(30);
			doc.testConditionalBlocks();
			doc.setProcess(50);
			doc.expandBlocks();
			doc.setProcess(60);
			doc.expandTables(true);
			doc.setProcess(80);
			doc.convertText();
			doc.trim();
			doc.setProcess(100);
			doc.close();
			try
			{
				System.IO.File.Copy(doc.getOutput(),outputfile,true);
				System.IO.File.Delete(doc.getOutput());
				return outputfile;
			}
			catch
			{
				return doc.getOutput();
			}
		}
		/// <summary>
		/// Stampa la dichiarazione di conformità
		/// </summary>
		/// <param name="template">nome file del template</param>
		/// <param name="mode">0=in output,1=in edit</param>
		/// <returns>il nome completo del documento creato</returns>
		public string printDichiarazioneConformità(string template,int mode)
		{
			// Follows the materials report's steps, but without the block expansion step.
			csiPrintDocument doc = new csiPrintDocument(component,"DichiarazioneConformità",1);
			if(mode==0)doc.setFormatExt(csiConfig.getValue("Document.ViewFormat","pdf"));
			else doc.setFormatExt(csiConfig.getValue("Document.EditFormat","docx"));
			string outputfile = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Dichiarazione di conformità." + doc.formatExt;
			doc.open(template);
			doc.setProcess(30);
			doc.testConditionalBlocks();
			doc.setProcess(50);
			doc.expandTables(true);
			doc.setProcess(80);
			doc.convertText();
			doc.trim();
			doc.setProcess(100);
			doc.close();
			try
			{
				System.IO.File.Copy(doc.getOutput(),outputfile,true);
				System.IO.File.Delete(doc.getOutput());
				return outputfile;
			}
			catch
			{
				return doc.getOutput();
			}
		}
		#endregion

		#region PROPRIETA
		[DisplayName("Zona termica")]
		[Description("Zona termica")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string ZonaTermica
		{
			get
			{
				// Returns the stored zone through getCheckString, with the first list entry as
				// fallback; objStringConverter limits edits to the listed zones.
				return getCheckString("ZonaTermica",_ListofZonaTermica[0]);
			}
			set
			{
				this.setVar("ZonaTermica",value);
			}
		}

		//CATEGORIA B
		[DisplayName("Impianto centralizzato")]
		[Description("Impianto centralizzato")]
		[Category(catRiscaldamento)]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool centralizzato
		{
			get
			{
				// Selects the a or b template of the calculation report; setWizardData overwrites
				// it with the wizard's choice.
				return getVarB("centralizzato");
			}
			set
			{
				setVar("centralizzato",value);
			}
		}
		[SdM(uSdM.grado_c,uSdM.grado_c)]
		[Range("[18;27]")]
		[DisplayName("Temperatura di progetto")]
		[Description("Temperatura interna di progetto\r\nTutti i vani per default questo valore")]
		[Category(catRiscaldamento)]
		public double Ti
		{
			get
			{
				return getVarD("Ti");
			}
			set
			{
				// Values outside [18;27] are refused: checkRange fails, showRange reports the
				// range, and the stored Ti stays unchanged, so 30 keeps the previous value.
				if(checkRange("Ti",value))setVar("Ti",value);
				else showRange("Ti");
			}
		}
		[SdM(uSdM.grado_c,uSdM.grado_c)]
		[Range("[-20;45]")]
		[DisplayName("Temperatura esterna")]
		[Description("Temperatura esterna di progetto")]
		[Category(catRiscaldamento)]
		public double Te
		{
			get
			{
				return getVarD("Te");
			}
			set
			{
				// The same rule applies here, with the range [-20;45].
				if(checkRange("Te",value))setVar("Te",value);
				else showRange("Te");
			}
		}
		[DisplayName("Regolazione")]
		[Description("Effettua il calcolo automatico per il Kv di regolazione")]
		[Category(catRiscaldamento)]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool Regolazione
		{
			get
			{
				return getVarB("Regolazione");
			}
			set
			{
				// Besides the stored value, the static csiCollettoreTermico.bRegolazione is
				// updated, so every collector sees the same flag. makeSchema reads this property
				// to decide whether branch Kv values are recomputed.
				setVar("Regolazione",value);
				csiCollettoreTermico.bRegolazione = value;
			}
		}
		[SdM(uSdM.m_sec,uSdM.m_sec)]
		[DisplayName("Vmax diramazioni")]
		[Description("Velocità massima nelle diramazioni")]
		[Category(catRiscaldamento)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Vmax_dir
		{
			get
			{
				return getVarD("Vmax_dir");
			}
			set
			{
				setVar("Vmax_dir",value);
			}
		}
		[SdM(uSdM.kPa,uSdM.kPa)]
		[DisplayName("kPa/m max diramazioni")]
		[Description("Perdite di carico unitaria massima nelle diramazioni")]
		[Category(catRiscaldamento)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double rmax_dir
		{
			get
			{
				return getVarD("rmax_dir");
			}
			set
			{
				setVar("rmax_dir",value);
			}
		}
		[SdM(uSdM.W_mc,uSdM.W_mc)]
		[DisplayName("Potenza termica specifica")]
		[Description("La potenza termica specifica per il dimensionamento")]
		[Category(catRiscaldamento)]
		public double QwSpec
		{
			get
			{
				// assegnaQVano reads this for every room; init replaces 0 with 40.
				return getVarD("QwSpec");
			}
			set
			{
				setVar("QwSpec",value);
			}
		}
		[DisplayName("Numero di elementi massimo per i caloriferi")]
		[Description("Numero massimo di elementi nel dimensionamento dei caloriferi")]
		[Category(catRiscaldamento)]
		public int maxElemCaloriferi
		{
			get
			{
				// Caps the sections in dimensionaCalorifero; init replaces 0 with 24.
				return getVarI("maxElemCaloriferi");
			}
			set
			{
				setVar("maxElemCaloriferi",value);
			}
		}
		//CATEGORIA E
		[Description("Numero di generatori")]
		[Category(catElementi)]
		public int Generatori
		{
			get
			{
				// Each count getter stores the component's current count in its variable through
				// setVarI and returns that result, so reading it also refreshes the stored value.
				return setVarI("Generatori",component.getDataCount(csiFactory.TIPO_GENERATORETERMICO));
			}
		}
		[Description("Numero di caloriferi")]
		[Category(catElementi)]
		public int Caloriferi
		{
			get
			{
				return setVarI("Caloriferi",component.getDataCount(csiFactory.TIPO_CALORIFERO));
			}
		}
		[DisplayName("Pannelli radianti")]
		[Description("Numero di pannelli radianti")]
		[Category(catElementi)]
		public int PannelliRadianti
		{
			get
			{
				return setVarI("PannelliRadianti",component.getDataCount(csiFactory.TIPO_PANNELLORADIANTE));
			}
		}
		[Description("Numero di collettori")]
		[Category(catElementi)]
		public int Collettori
		{
			get
			{
				return setVarI("Collettori",component.getDataCount(csiFactory.TIPO_COLLETTORETERMICO));
			}
		}
		[Description("Numero di raccordi")]
		[Category(catElementi)]
		public int Raccordi
		{
			get
			{
				return setVarI("Raccordi",component.getDataCount(csiFactory.TIPO_RACCORDO));
			}
		}
		[Description("Numero di montanti")]
		[Category(catElementi)]
		public int Montanti
		{
			get
			{
				return setVarI("Montanti",component.getDataCount(csiFactory.TIPO_COLONNAMONANTETERMICO));
			}
		}
		[Description("Numero di diramazioni")]
		[Category(catElementi)]
		public int Diramazioni
		{
			get
			{
				return setVarI("Diramazioni",component.getDataCount(csiFactory.TIPO_DIRMAZIONETERMICA));
			}
		}
		[DisplayName("Numero elementi di linea")]
		[Description("Numero di elementi di linea")]
		[Category(catElementi)]
		public int ElementiLinea
		{
			get
			{
				return setVarI("ElementiLinea",component.getDataCount(csiFactory.TIPO_ELEMENTOLINEA));
			}
		}
		//CATEGORIA S
		[SdM(uSdM.kcal_h,uSdM.kcal_h)]
		[DisplayName("Potenza caloriferi")]
		[Description("Potenza totale effettiva dei caloriferi")]
		[Category(catStatistiche)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double QCaloriferi
		{
			get
			{
				// The statistics getters only read back values; updateStatistiche writes
				// QCaloriferi, Qpannelli, LDiramazioni, nVaniRisc, SupRisc and VolRisc.
				return getVarD("QCaloriferi");
			}
		}
		[SdM(uSdM.kcal_h,uSdM.kcal_h)]
		[DisplayName("Potenza pannelli radianti")]
		[Description("Potenza totale effettiva dei pannelli radianti")]
		[Category(catStatistiche)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qpannelli
		{
			get
			{
				return getVarD("Qpannelli");
			}
		}
		[SdM(uSdM.kcal_h,uSdM.kcal_h)]
		[DisplayName("Potenza generatori")]
		[Description("Potenza totale dei generatori")]
		[Category(catStatistiche)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qgeneratori
		{
			get
			{
				return getVarD("Qgeneratori");
			}
		}
		[SdM(uSdM.m,uSdM.m)]
		[DisplayName("Lunghezza diramazioni")]
		[Description("Lunghezza totale delle diramazioni")]
		[Category(catStatistiche)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double LDiramazioni
		{
			get
			{
				return getVarD("LDiramazioni");
			}
		}
		[DisplayName("Vani riscaldati")]
		[Description("Numero di vani riscaldati")]
		[Category(catStatistiche)]
		public int nVaniRisc
		{
			get
			{
				return getVarI("nVaniRisc");
			}
		}
		[SdM(uSdM.m,uSdM.m)]
		[DisplayName("Superficie riscaldata")]
		[Description("Superficie totale riscaldata")]
		[Category(catStatistiche)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double SupRisc
		{
			get
			{
				return getVarD("SupRisc");
			}
		}
		[SdM(uSdM.mc,uSdM.mc)]
		[DisplayName("Volume riscaldato")]
		[Description("Volume totale riscaldato")]
		[Category(catStatistiche)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double VolRisc
		{
			get
			{
				return getVarD("VolRisc");
			}
		}
		#endregion	

		#region RAPPRESENTAZIONE GRAFICA
		
		/// <summary>
		/// Aggiorna il rendering grafico del dominio
		/// </summary>
		/// <param name="mode">modalità di rendering</param>
		public override void updateSchema(csiDrawMode mode)
		{
			// Drawing happens only in Modello mode, where the networks are rebuilt and solved on
			// every redraw. updateModel is not run, so the solved flows and heads are only shown,
			// not written to the elements.
			if(Modalita.Equals("Modello"))
			{
				List<TermNet> _list = makeSchema();
				calculateSchema(_list);
				//Rendering degli schemi
				string ptmp = component.getBlocksPath() + "punto1.dwg";
				for(int i=1;i<=_list.Count;i++)
				{
					TermNet t = _list[i-1];
					//Nodi
					for(int j=1;j<=t.NodiQ.Count;j++)
					{
						TermNet.TNodo n = t.NodiQ[j-1];
						// Flow nodes and head nodes are drawn with the same block, with a tooltip
						// giving node number, name and head.
						mode.cadView.setTooltip("n" + n.num.ToString() + " (" + n.linkName + ") H=" + n.H.ToString("0.####"));
						mode.cadView.addBlock3d(n.x,n.y,n.z,ptmp,1,1,0,"",false);
					}
					for(int j=1;j<=t.NodiH.Count;j++)
					{
						TermNet.TNodo n = t.NodiH[j-1];
						mode.cadView.setTooltip("n" + n.num.ToString() + " (" + n.linkName + ") H=" + n.H.ToString("0.####"));
						mode.cadView.addBlock3d(n.x,n.y,n.z,ptmp,1,1,0,"",false);
					}
					//Tratti
					for(int j=1;j<=t.Tratti.Count;j++)
					{
						TermNet.TTratto tr = t.Tratti[j-1];
						TermNet.TNodo n1 = t.GetNodo(tr.num1);
						TermNet.TNodo n2 = t.GetNodo(tr.num2);
						// Segments with a missing end node are skipped. The rest are drawn as
						// two-point polylines in the segment's color: red for supply, blue for
						// return, grey for terminal circuits. The flow in the tooltip is scaled by
						// 1000*3600, as in updateModel, and the color is reset to by-layer after
						// each segment.
						if(n1!=null && n2!=null)
						{
							string ttxt = "t" + tr.num.ToString() + " (" + tr.linkName + ")\r" + 
								"n" + n1.num.ToString() + "(" + n1.linkName + ")-> " + "n" + n2.num.ToString() + "(" + n2.linkName + ")\r" + 
								"L=" + tr.L.ToString("0.##") + " D=" + (tr.D * 1000).ToString() + " Q=" + (tr.Q*1000*3600).ToString("0.####");
							mode.cadView.setTooltip(ttxt);
							mode.cadView.setColor(tr.color);
							mode.cadView.polyline3DStart(csiColor.byLayer,"",2);
							mode.cadView.polyline3DAdd(n1.x,n1.y,n1.z);
							mode.cadView.polyline3DAdd(n2.x,n2.y,n2.z);
							mode.cadView.polyline3DEnd(false);
							mode.cadView.setColor(csiColor.byLayer);
						}
					}
				}
			}
		}
		#endregion

		public override string find(object sender,string varname, string value)
		{
			// Returns the value unchanged.
			return value;
		}
		/// <summary>
		/// Supplies exclusive drop-down lists to the property grid, choosing the array by the
		/// property's name; any other property gets null.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{    
				if(context.PropertyDescriptor.Name.Equals("CalcoloPerditeLocalizzate"))
					return new StandardValuesCollection(_ListofCalcoloPerditeLocalizzate);
				else if(context.PropertyDescriptor.Name.Equals("CalcoloCollettori"))
					return new StandardValuesCollection(_ListofCalcoloCollettori);
				else if(context.PropertyDescriptor.Name.Equals("ZonaTermica"))
					return new StandardValuesCollection(_ListofZonaTermica);
				else return null;
			}
		}
	}
}
