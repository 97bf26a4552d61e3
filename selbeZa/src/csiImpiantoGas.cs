/*
 * Models a gas distribution plant inside a component: it sets defaults, rebuilds floors, risers
 * and pits from wizard data, checks the linked elements, and runs the hydraulic calculation.
 * calculate reads the component's pipes, risers and branches and turns each into nodes and
 * segments of an ImpGasNet. It then solves the net, writes velocities, pressure losses and flows
 * back onto the elements, and compares each generator and consumer with dpmax. The gas properties
 * given to the net come from the selected gas type through the ro, Hs, Hi and nic getters. The
 * calculation report asks for confirmation while Calcolato, set by calculate, is false.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;

namespace selbeZa
{
	public class csiImpiantoGas : csiImpianto
	{
      /// <summary>
      /// Category names shared by the property attributes below, keeping gas properties apart from
      /// results.
      /// </summary>
      private const string catGas = "G) Gas";
      private const string catRisultati = "R) Risultati";

      /// <summary>
      /// Six of these arrays are filled by calculate and kept afterwards; initRisultati reads three
      /// of them and guards each against null, since they stay null until a calculation has run.
      /// </summary>
      private csiObject[] piani = null;
      private csiObject[] generatori = null;
      private csiObject[] utenze = null;
      private csiObject[] condotte = null;
      private csiObject[] montanti = null;
      private csiObject[] pozzetti = null;
      private csiObject[] diramazioni = null;

      /// <summary>
      /// Does not call init, so dpmax keeps its stored value and the static transport flag is left
      /// as it is; index 0 goes to the base.
      /// </summary>
      public csiImpiantoGas(csiComponent component)
         : base(component, 0)
      {
      }

      public csiImpiantoGas(csiComponent component, int index)
         : base(component, index)
      {
         this.init();
      }

      /// <summary>
      /// With bInit false this skips init entirely, keeping dpmax as stored.
      /// </summary>
      public csiImpiantoGas(csiComponent component, int index, bool bInit)
		   : base(component, index)
      {
         if (bInit) this.init();
      }

      /// <summary>
      /// Runs the base init first, then fills dpmax with 2 (mbar, per its attribute) only when it
      /// is still 0, so a user-set limit survives repeated init calls.
      /// </summary>
      public override void init()
      {
         base.init();

         if (this.dpmax == 0) this.dpmax = 2d;
         // bLengthAutom is static on csiEMTrasporto, so clearing it here affects every user of
         // that class, not just this plant.
         csiEMTrasporto.bLengthAutom = false;
      }

      public override object getWizardData()
      {
         return new csiWizardDataImpianto(this.component);
      }

      public override void setWizardData(object data)
      {
         // The cast throws if data is not a csiWizardDataImpianto.
         csiWizardDataImpianto wizardData =(csiWizardDataImpianto)data;
         // Modalita must be written before the check further down, which reads it back to decide
         // whether to build the schema.
         if (wizardData.mode == 0) this.setVar("Modalita", "Schema");
         else this.setVar("Modalita", "Modello");
         // Clears the existing element collections before rebuilding, so rerunning the wizard
         // replaces the previous layout instead of adding to it.
         this.component.clearData(400);
         this.component.clearData(407);
         this.component.clearData(553);
         this.component.clearData(188);
         this.component.clearData(542);
         this.component.clearData(edsCsiType.DiramazioneGas);
         this.component.clearData(edsCsiType.UtenzaGas);
         this.component.clearData(284);

         // Floors are named by zero-based index with the first renamed: NumPiani = 3 gives
         // PianoTerra, Piano1, Piano2.
         for (int i = 1; i <= wizardData.NumPiani; i++)
         {
            string name = "Piano" + (i - 1).ToString();
            if (i == 1) name = "PianoTerra";
            csiPiano cl = csiPiano.add(this.component, name, null, -1, 0, 0);
         }

         // Only Schema mode adds NumMontantiGas risers and the pits; Modello mode ends with the
         // floors alone.
         if (this.Modalita.Equals("Schema"))
         {
            for (int i = 1; i <= wizardData.NumMontantiGas; i++)
               csiColonnaMontanteGas.addToSchema(this.component, "");
            csiPozzettoGas.addsToSchema(this.component);
         }
      }
		
		
		
    
		public override string objectName()
		{
			return "ImpiantoGas";
		}
		
		public override string objectListName()
		{
			return "ImpiantiGas";
		}
		
		/// <summary>
		/// The same type code is used by printRelazioneCalcolo to fetch the plant from the
		/// component.
		/// </summary>
		public override int csiType()
		{
			return 811;
		}
		
		public override int getIcon(int mode)
		{
			return 451;
		}

		public override string find(object sender, string varname, string value)
		{
			// Only the Gas variable opens a selector, limited to base types with Categoria='Gas';
			// cancelling yields an empty string, and any other variable gets its incoming value
			// back unchanged.
			if (varname.Equals("Gas"))
			{
				csiTipo cgas=(csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona tipo di gas", 262, "Categoria='Gas'", true);
				if (cgas!=null) return cgas.getName();
				return "";
			}
			return value;
		}
			
		public override string printDocument(int index, string title, int mode)
		{
			csiActionCommand cmd=new csiActionCommand(this.component, this);
         string path = this.component.getOutputPath();
         // Template path: output folder, then the model extension without its first character,
         // then \object.Template.<index>.docx; index 2 looks for object.Template.2.docx.
         string template = path + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
         // PrintProcess receives the matching print method as a callback; indices outside 1 to 3
         // print nothing, and the method returns an empty string in every case.
         switch (index)
         {
            case 1:
               cmd.PrintProcess(title, printRelazioneCalcolo, template, mode);
               break;
            case 2:
               // Refreshes type usage before the materials report is produced.
               component.UpdateUtilizzoTipologie();
               cmd.PrintProcess(title, printRelazioneMateriali, template, mode);
               break;
            case 3:
               cmd.PrintProcess(title, printDichiarazioneConformità, template, mode);
               break;
         }
			return "";
		}

      public string printRelazioneCalcolo(string template, int mode)
      {
         // Fetches the first object of type 811 from the component rather than using this
         // instance, and offers to stop when that object has not been calculated.
         csiImpiantoGas impGas = (csiImpiantoGas)this.component.getObject(811, 1);
         if (!impGas.Calcolato)
            if (!csiActionCommand.ShowQueryYesNo(this.component, this, "Impianto non calcolato. Proseguire?")) return "";
         component.UpdateUtilizzoTipologie();
         if (component.cmpTipologie != null) component.cmpTipologie.UpdateUtilizzoTipologie();

         csiPrintDocument csiDoc = new csiPrintDocument(this.component, impGas.objectName(), 1);
         // mode 0 produces the view format (default pdf), any other mode the edit format (default
         // docx), both read from configuration.
         if (mode == 0) csiDoc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
         else csiDoc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
         // The final name joins two parts of the active file name with the report title and the
         // chosen extension.
         string newfile = this.component.getActiveFileName(3) + this.component.getActiveFileName(2) + ".Relazione di calcolo." + csiDoc.formatExt;
         // Steps run in this order: conditional blocks, block expansion, tables, text conversion,
         // trim; the setProcess calls between them report progress.
         csiDoc.open(template);
         csiDoc.setProcess(30);
         csiDoc.testConditionalBlocks();
         csiDoc.setProcess(50);
         csiDoc.expandBlocks();
         csiDoc.setProcess(60);
         csiDoc.expandTables(true);
         csiDoc.setProcess(80);
         csiDoc.convertText();
         csiDoc.trim();
         csiDoc.setProcess(100);
         csiDoc.close();
         // Moves the rendered output to the named file, overwriting any existing one; if copying
         // or deleting throws, the temporary output path is returned instead.
         try
         {
            File.Copy(csiDoc.getOutput(), newfile, true);
            File.Delete(csiDoc.getOutput());
            return newfile;
         }
         catch
         {
            return csiDoc.getOutput();
         }
      }

      public string printRelazioneMateriali(string template, int mode)
      {
         // Same pipeline as the calculation report, but with a fixed object name and no Calcolato
         // check.
         csiPrintDocument csiDoc = new csiPrintDocument(this.component, "ImpiantoGas", 1);
         if (mode == 0) csiDoc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
         else csiDoc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
         string newfile = this.component.getActiveFileName(3) + this.component.getActiveFileName(2) + ".Relazione dei materiali." + csiDoc.formatExt;
         csiDoc.open(template);
         csiDoc.setProcess(30);
         csiDoc.testConditionalBlocks();
         csiDoc.setProcess(50);
         csiDoc.expandBlocks();
         csiDoc.setProcess(60);
         csiDoc.expandTables(true);
         csiDoc.setProcess(80);
         csiDoc.convertText();
         csiDoc.trim();
         csiDoc.setProcess(100);
         csiDoc.close();
         try
         {
            File.Copy(csiDoc.getOutput(), newfile, true);
            File.Delete(csiDoc.getOutput());
            return newfile;
         }
         catch
         {
            return csiDoc.getOutput();
         }
      }

      public string printDichiarazioneConformità(string template, int mode)
      {
         // Unlike the other two reports, this one skips expandBlocks.
         csiPrintDocument csiDoc = new csiPrintDocument(this.component, "DichiarazioneConformità", 1);
         if (mode == 0) csiDoc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
         else csiDoc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
         string newfile = this.component.getActiveFileName(3) + this.component.getActiveFileName(2) + ".Dichiarazione di conformità." + csiDoc.formatExt;
         csiDoc.open(template);
         csiDoc.setProcess(30);
         csiDoc.testConditionalBlocks();
         csiDoc.setProcess(50);
         csiDoc.expandTables(true);
         csiDoc.setProcess(80);
         csiDoc.convertText();
         csiDoc.trim();
         csiDoc.setProcess(100);
         csiDoc.close();
         try
         {
            File.Copy(csiDoc.getOutput(), newfile, true);
            File.Delete(csiDoc.getOutput());
            return newfile;
         }
         catch
         {
            return csiDoc.getOutput();
         }
      }

      public override List<csiObjectMsgLink> check(int mode)
		{
         // Element types checked, in this order; 554 and 188 also get the origin/destination test
         // below.
         int[] checklist = {591,590,554,553,188,284,542,580};
         component.executeProcessLabel = "Check elementi";
         component.executeProcess = 10;
         component.clearMessages();
         int ncount = 0;
         // A first pass only counts the elements, so progress can be shown as n of ncount.
         for (int i = 1; i <= checklist.Length; i++)
				ncount += component.getDataCount(checklist[i - 1]);
         csiDrawMode drawMode = new csiDrawMode();

         for (int n = 0, i = 1; i <= checklist.Length; i++)
         {
            int count = component.getDataCount(checklist[i - 1]);
            for (int j = 1; j <= count; j++)
            {
               csiProduct obj = (csiProduct)component.getObject(checklist[i - 1], j, true);
               // Disabled elements are skipped entirely and do not advance n.
               if (obj.Disabilitato) continue;
               csiCheck cc = obj.getCheck(csiObject.checkMode.verify);
               // A failed verify check yields a warning, not an error.
               if (!Object.Equals(cc, null)) if (!cc.bResult) component.addWarning("Warning: " + obj.getTooltip(drawMode) + " " + cc.status, obj.csiType(), obj.ID);

               if (checklist[i - 1] == 554) // diramazione
               {
                  // An element whose Origine equals Recapito would join a point to itself; this is
                  // recorded as an error.
                  if (obj.getVarS("Origine").Equals(obj.getVarS("Recapito")))
                     component.addError(new csiObjectMsgLink("La diramazione " + obj.getName() + " ha origine e recapito coincidenti", obj.csiType(), obj.ID));
               }
               else if (checklist[i - 1] == 188) // condotta
               {
                  if (obj.getVarS("Origine").Equals(obj.getVarS("Recapito")))
                     component.addError(new csiObjectMsgLink("La condotta " + obj.getName() + " ha origine e recapito coincidenti", obj.csiType(), obj.ID));
               }
               n++;
               component.executeProcessLabel = "Check elementi (" + n.ToString() + "/" + ncount.ToString() + ")"; ;
               // Maps progress into 10..80: with n = 35 of ncount = 50, 0.7 × 100 × 0.7 = 49,
               // giving 59.
               component.executeProcess = 10 + Convert.ToInt16((Convert.ToDouble(n) / ncount) * 100 * 0.7);
            }

            // After each type, a summary line with its list name and count is added when any
            // exist.
            if (count > 0) component.addMessage(component.getObject(checklist[i - 1]).objectListName() + " n." + count.ToString());
         }

         // Supply points of types 591 and 590 are counted together; anything but exactly one, for
         // example one of each, produces a warning.
         int nconsegna = component.getDataCount(591) + component.getDataCount(590);
         component.executeProcessLabel = "Check consegna(" + nconsegna.ToString() + ")";

         if (nconsegna != 1) component.addWarning("Warning: deve esistere una consegna o un serbatoio");
			
         int nwarning = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
         int nerrors = component.getCountMessages(csiObjectMsgLink.Tipo.error);
         // The final status line is added as a warning in both cases.
         if (nwarning > 0 || nerrors > 0) component.addWarning("WARNING(" + nwarning.ToString() + ") ERROR(" + nerrors.ToString() + "): prima di effettuare il calcolo modificare gli elementi di progetto");
         else component.addWarning("Controllo elementi di progetto superato");
         component.executeProcessLabel = "Controllo effettuato";
         component.executeProcess = 100;

         return this.component.messages;
		}

      /// <summary>
      /// Zeroes Qo on the pipes, branches and risers cached by the last calculate; before any
      /// calculation the arrays are null and nothing changes.
      /// </summary>
      public void initRisultati()
      {
         if (condotte != null)
         {
            for (int i = 1; i <= condotte.Length; i++)
               condotte[i - 1].setVar("Qo", 0);
         }
         if (diramazioni != null)
         {
            for (int i = 1; i <= diramazioni.Length; i++)
               diramazioni[i - 1].setVar("Qo", 0);
         }
         if (montanti != null)
         {
            for (int i = 1; i <= montanti.Length; i++)
               montanti[i - 1].setVar("Qo", 0);
         }
      }

      public override List<csiObjectMsgLink> calculate(int mode)
		{
         // Calcolato is cleared first and set again only at the end when no error message exists,
         // so a failing run leaves it false.
         this.Calcolato = false;
         component.clearMessages();
         component.addMessage("#GAS");
         component.addMessage(this.Gas);
         // Each property read looks up the gas type and also writes the value into the object's
         // variables.
         component.addMessage("Densità: " + this.ro.ToString());
         component.addMessage("Potere calorifico superiore: " + this.Hs.ToString());
         component.addMessage("Potere calorifico inferiore: " + this.Hi.ToString());
         component.addMessage("Viscosità cinematica: " + this.nic.ToString());

         component.addMessage("#CALCOLO FABBISOGNO PORTATE DI GAS");
         this.component.executeProcessLabel = "Calcolo fabbisogno portate di gas";
         component.executeProcess = 10;

         double minLinkLength = 0.1;
         int numTratti = 0;
         string verifica = "OK";
         point3D ptOld = null;
         int modoElaborazione = 0; // 0 = calcolo sul modello
         if (Modalita.Equals("Schema") == true)
         {
            modoElaborazione = 4;   //se invece è uno schema attiva la modalità 4
         }

         // Caches the element lists in the fields, where they stay after the run.
         piani = component.getObjects(400, false);
         condotte = component.getObjects(188, true);
         diramazioni = component.getObjects(edsCsiType.DiramazioneGas, true);
         montanti = component.getObjects(553, false);
         generatori = component.getObjects(542, false);
         utenze = component.getObjects(edsCsiType.UtenzaGas, false);
         // The log goes to the temp folder under the active file name with a _gas.dat suffix, and
         // is saved after the solve whether or not the solve succeeded.
         Log.init(this.component.getTempPath() + this.component.getActiveFileName(2) + "_gas.dat", true);

         Log.start();
         ImpGasNet net = new ImpGasNet();
         ImpGasNet.Nodo nodo1 = null;
         ImpGasNet.Nodo nodo2 = null;

         csiTerritorio T = component.getTerritorio();
         // These gas properties are static on ImpGasNet, so they must be set before Calculate and
         // are shared by any other net.
         ImpGasNet.Hs_gas = this.Hs;
         ImpGasNet.Hi_gas = this.Hi;
         ImpGasNet.nic_gas = this.nic;
         ImpGasNet.ro_gas = this.ro;

         if (condotte != null)
         {
            // Each pipe runs from a supply point (591/590) or a joint (284) to a joint only; a
            // missing end skips the pipe with a warning, not an error.
            foreach (csiCondottaGas condotta in condotte)
            {
               csiProduct obj1 = (csiProduct)component.getElementoByLinkName(new int[]
               {
                  591,590,284
               }, condotta.Origine);
               if (obj1 == null)
               {
                  component.addWarning("Non esiste: <" + condotta.Origine + "> nella condotta: " + condotta.Nome);
                  continue;
               }
               csiProduct obj2 = (csiProduct)component.getElementoByLinkName(new int[]
               {
                  284
               }, condotta.Recapito);
               if (obj2 == null)
               {
                  component.addWarning("Non esiste: <" + condotta.Recapito + "> nella condotta: " + condotta.Nome);
                  continue;
               }

               if (obj1.csiType() == 591 || obj1.csiType() == 590) //consegna
               {
                  // A supply origin becomes a feed node with its H value, and only these pipes are
                  // counted in numTratti.
                  nodo1 = net.addNodoAlimentazione(obj1.getPoint(modoElaborazione), obj1.getVarD("H"), minLinkLength,obj1.getLinkName());
                  numTratti++;
               }
               else if (obj1.csiType() == 284) //Giunto - Aggiungiamo il nodo
                  nodo1 = net.addNodoInterno(obj1.getPoint(modoElaborazione), minLinkLength, obj1.getLinkName());

               nodo2 = net.addNodoInterno(obj2.getPoint(modoElaborazione), minLinkLength, obj2.getLinkName());

               // Segment length is the calculated length plus Leq; nodes and segment carry link
               // names so results can be matched back later.
               if (nodo1 != null && nodo2 != null) net.addTratto(nodo1.num, nodo2.num, condotta.lunghezza_calc+condotta.Leq, condotta.diametro, condotta.getLinkName());
               else
               {
                  component.addWarning("Impossibile inserire la condotta: " + condotta.Nome);
                  continue;
               }
            }
         }
         if (montanti != null)
         {
            // Each riser becomes one segment per floor, stacked vertically from the riser's own
            // point.
            foreach (csiColonnaMontanteGas montante in montanti)
            {
               csiProduct obj1 = (csiProduct)component.getElementoByLinkName(new int[]
               {
                  284
               }, montante.Origine);
               if (obj1 == null)
               {
                  component.addWarning("Non esiste: <" + montante.Origine + "> nella montante: " + montante.Nome);
                  continue;
               }
               point3D perElimare = montante.getPoint(modoElaborazione);
               ptOld = perElimare;
               ImpGasNet.Tratto nuovoTratto1 = null;
               double dq = 0;
               for (int j = 1; piani != null && j <= piani.Length; j++)
               {
                  csiPiano piano = (csiPiano)piani[j - 1];
                  // The first floor starts at the origin joint, later floors at the riser point
                  // raised by dq; with quota_pc 0, 3 and 6 the segments run joint→+0, +0→+3,
                  // +3→+6.
                  if (j == 1) nodo1 = net.addNodoInterno(obj1.getPoint(modoElaborazione), minLinkLength, obj1.getLinkName());
                  else nodo1 = net.addNodoInterno(ptOld.toTranslate(0, 0, dq), minLinkLength, montante.getLinkName());

                  nodo2 = net.addNodoInterno(ptOld.toTranslate(0, 0, piano.quota_pc), minLinkLength,montante.getLinkName());
                  if (nodo1 != null && nodo2 != null)
                  {
                    // Each floor piece gets a _j suffix so its name is distinct; its length is
                    // piano.h + piano.hSolaio + Leq, not the vertical distance between the nodes.
                    if (nodo1.num != nodo2.num) nuovoTratto1 = net.addTratto(nodo1.num, nodo2.num, piano.h + piano.hSolaio+montante.Leq, montante.diametro, montante.getLinkName() + "_" + j.ToString());
                    else
                    {
                        // Ends that resolve to the same node add no segment and record an error,
                        // which blocks the result phase.
                        component.addError("Impossibile schematizzare la montante: " + montante.Nome);

                    }
                  }
                  else
                  {
                    component.addWarning("Impossibile inserire la montante: " + montante.Nome);
                    // This continue skips the dq update, so the next floor starts from the
                    // previous dq.
                    continue;
                  }

                  dq = piano.quota_pc;
               }

            }
         }
         if (diramazioni != null)
         {
            foreach (csiDiramazioneGas diramazione in diramazioni)
            {
               csiProduct obj1 = (csiProduct)component.getElementoByLinkName(new int[]
               {
                  553,284,555
               }, diramazione.Origine);
               if (obj1 == null)
               {
                  component.addWarning("Non esiste: <" + diramazione.Origine + "> nella diramazione: " + diramazione.Nome);
                  continue;
               }
               // A branch leaving a riser starts at the riser point raised by its floor's
               // quota_pc, which is how the riser loop placed that floor's upper node.
               if (obj1.csiType() == 553) //collegamento alla montante
               {
                  csiPiano nextPiano = (csiPiano)diramazione.getObjPiano();
                  ptOld = obj1.getPoint(modoElaborazione);
                  ptOld.z = ptOld.z + nextPiano.quota_pc;

                  nodo1 = net.addNodoInterno(ptOld, minLinkLength, obj1.getLinkName());
               }
               else
                  nodo1 = net.addNodoInterno(obj1.getPoint(modoElaborazione), minLinkLength, obj1.getLinkName());

               csiProduct obj2 = (csiProduct)component.getElementoByLinkName(new int[]
               {
                  555,542,580
               }, diramazione.Recapito);
               // A missing destination is an error, unlike the missing origins above, so it stops
               // results from being written.
               if (obj2 == null)
               {
                  component.addError("Non esiste: <" + diramazione.Recapito + "> nella diramazione: " + diramazione.Nome, diramazione.csiType(), diramazione.ID);
                  continue;
               }
               if (obj2.csiType() == edsCsiType.RaccordoGas) //Giunto
                  nodo2 = net.addNodoInterno(obj2.getPoint(modoElaborazione), minLinkLength, obj2.getLinkName());
               else if (obj2.csiType() == 542 || obj2.csiType() == edsCsiType.UtenzaGas)     //utenza
                  nodo2 = net.addNodoUtenza(obj2.getPoint(modoElaborazione), obj2.getVarD("Qn"), minLinkLength, obj2.getLinkName());

               if (nodo1 != null && nodo2 != null) net.addTratto(nodo1.num, nodo2.num, diramazione.lunghezza_calc + diramazione.Leq, diramazione.diametro, diramazione.getLinkName());
               else
               {
                  component.addWarning("Impossibile inserire la diramazione: " + diramazione.Nome);
                  continue;
               }
            }
         }
         this.component.addMessage(numTratti.ToString() + " linee di gas");

         // A solver exception is logged and turned into an error, which skips the result phase
         // below.
         try
         {
            net.Calculate();
         }
         catch (System.Exception e)
         {
            Log.add("Errore nel calcolo: " + e.Message);
            component.addError("Errore interno: " + e.Message);
         }

         int nerrors = component.getCountMessages(csiObjectMsgLink.Tipo.error);
         Log.stop();
         Log.save();
         // Results are written back only when this run has recorded no error, since messages were
         // cleared at its start.
         if (nerrors == 0)
         {
            component.executeProcessLabel = "Calcolo perdite di carico nelle tubazioni";
            component.addMessage("#ELENCO CONDOTTE");
            if (condotte != null)
            {
               foreach (csiObject objCondotta in condotte)
               {
                  csiCondottaGas condotta = (csiCondottaGas)objCondotta;
                  ImpGasNet.Tratto T1 = net.findTrattoByLinkName(condotta.getLinkName());

                  if (T1 == null)
                  {
                     continue;
                  }
                  // Zero flow gets a warning, and the element's previous results are left
                  // unchanged.
                  if (T1.Qv != 0)
                  {
                     component.addMessage(T1.linkName + " D[mm]=" + T1.di.ToString() + " V[m/s]=" + T1.V.ToString("0.##") + " DH[mbar]=" + T1.dp.ToString("0.####"));
                     condotta.V = T1.V;
                    // DH_m is the loss T1.dp divided by the segment length T1.L.
                    condotta.setVar("DH_m", T1.dp / T1.L);
                    
                    condotta.setVar("DH",T1.dp);
                    condotta.Qo = T1.Qv;
                  }
                  else component.addWarning("Attenzione " + T1.linkName + " ha una portata nulla => il tratto è scollegato");
               }
            }

            component.addMessage("#ELENCO DIRAMAZIONI");
            if (diramazioni != null)
            {
               foreach (csiObject objCondotta in diramazioni)
               {
                  csiDiramazioneGas condotta = (csiDiramazioneGas)objCondotta;
                  ImpGasNet.Tratto T1 = net.findTrattoByLinkName(condotta.getLinkName());
                  if (T1 == null)
                  {
                     continue;
                  }
                  if (T1.Qv != 0)
                  {
                     component.addMessage(T1.linkName + " D[mm]=" + T1.di.ToString() + " V[m/s]=" + T1.V.ToString("0.##") + " DH[mbar]=" + T1.dp.ToString("0.####"));
                    condotta.setVar("V", T1.V);
                    condotta.setVar("DH_m", T1.dp / T1.L);
                    condotta.setVar("DH", T1.dp);
                    condotta.Qv = T1.Qv;
                  }
                  else component.addWarning("Attenzione " + T1.linkName + " ha una portata nulla => il tratto è scollegato");
               }

            }

            component.addMessage("#PRESSIONI ALLE UTENZE");
            component.executeProcessLabel = "Verifica pressioni alle utenze";

            if (generatori != null)
            {
               foreach (csiObject objGen in generatori)
               {
                  csiGeneratoreCalore generatore = (csiGeneratoreCalore)objGen;
                  // Nodes are found by the same link name used when they were created; a node
                  // missing from the net gets a warning.
                  ImpGasNet.Nodo nodo = net.findNodoByLinkName(generatore.getLinkName());
                  if (nodo == null)
                  {
                     component.addWarning("Nodo non trovato: " + generatore.getLinkName());
                     continue;
                  }
                  // The calcDHtot result is what is compared with dpmax, while nodo.H is stored as
                  // Pr and printed as pressure.
                  double dpTot = net.calcDHtot(nodo);
                  generatore.setVar("Pr", nodo.H);
                  component.addMessage(generatore.getLinkName() + " P[mbar]=" + nodo.H.ToString("0.##") + " dpmax=" + dpTot.ToString("0.####"));

                  if (dpTot > this.dpmax)
                  {
                     component.addWarning("Perdita di carico superiore a quella ammissibile: " + this.dpmax.ToString());
                     // Only the first node over dpmax is named in verifica; later ones add
                     // warnings only.
                     if (verifica.Equals("OK"))
                     {
                        verifica = "";
                        verifica = "dp>dpmax in: " + generatore.getLinkName();
                     }
                  }

               }
            }

            if (utenze != null)
            {
               foreach (csiObject objUtenza in utenze)
               {
                  csiUtenzaGas utenza = (csiUtenzaGas)objUtenza;
                  ImpGasNet.Nodo nodo = net.findNodoByLinkName(utenza.getLinkName());
                  if (nodo == null)
                  {
                     component.addWarning("Nodo non trovato: " + utenza.getLinkName());
                     continue;
                  }
                  double dpTot = net.calcDHtot(nodo);
                  utenza.setVar("Pr", nodo.H);
                  component.addMessage(utenza.getLinkName() + " P[mbar]=" + nodo.H.ToString("0.##") + " dpmax=" + dpTot.ToString("0.####"));

                  if (dpTot > this.dpmax)
                  {
                     component.addWarning("Perdita di carico superiore a quella ammissibile: " + this.dpmax.ToString());
                     if (verifica.Equals("OK"))
                     {
                        verifica = "";
                        verifica = "dp>dpmax in: " + utenza.getLinkName();
                     }
                  }
               }

            }
            // Verifica is updated only when results were written, so a failing run keeps the
            // earlier text.
            this.setVar("Verifica", verifica);
         }

         component.executeProcess = 100;
         component.executeProcessLabel = "";

         int nwarning = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
         nerrors = component.getCountMessages(csiObjectMsgLink.Tipo.error);
         if (nwarning > 0 || nerrors > 0) component.addWarning("WARNING(" + nwarning.ToString() + ") ERROR(" + nerrors.ToString() + "): sono presenti warning/errori");
         else component.addWarning("Verifica eseguita: " + verifica);
         // Calcolato counts errors only; warnings still leave the plant marked as calculated.
         this.Calcolato = (nerrors == 0);
         return this.component.messages;
		}


	


		private static List<string> _listTree = new List<string>();

		private class objStringConverter: StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				return null;
			}
		}

      [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
      [DisplayName("Gas"), Description("Tipologia di gas")]
      [Category(catGas)]
      public string Gas
      {
         get { return this.getVarS("Gas"); }
         set { this.setVar("Gas", value); }
      }

      [SdMAttribute(uSdM.kg_mc, uSdM.kg_mc)]
      [DisplayName("Densità"), Description("Densità")]
      [Category(catGas)]
      public double ro
      {
         // Looks up the selected gas type on each read, uses 0 when none matches, stores the value
         // with setVarD and returns its result; Hs, Hi and nic follow the same pattern.
         get
         {
            double dummy = 0;
            csiTipo tipoGas = component.getTipo("Gas", this.Gas);
            if (tipoGas != null) dummy = tipoGas.getParameter("ro");
            return this.setVarD("ro", dummy);
         }
      }

      [SdMAttribute(uSdM.kJ_mc, uSdM.kJ_mc)]
      [DisplayName("Potere calorifico superiore"), Description("Potere calorifico superiore")]
      [Category(catGas)]
      public double Hs
      {
         get
         {
            double dummy = 0;
            csiTipo tipoGas = component.getTipo("Gas", this.Gas);
            if (tipoGas != null) dummy = tipoGas.getParameter("Hs");
            return this.setVarD("Hs", dummy);
         }
      }

      [SdMAttribute(uSdM.kJ_mc, uSdM.kJ_mc)]
      [DisplayName("Potere calorifico inferiore"), Description("Potere calorifico inferiore")]
      [Category(catGas)]
      public double Hi
      {
         get
         {
            double dummy = 0;
            csiTipo tipoGas = component.getTipo("Gas", this.Gas);
            if (tipoGas != null) dummy = tipoGas.getParameter("Hi");
            return this.setVarD("Hi", dummy);
         }
      }

      [SdMAttribute(uSdM.mq_sec, uSdM.mq_sec)]
      [DisplayName("Viscosità cinematica"), Description("Viscosità cinematica")]
      [Category(catGas)]
      public double nic
      {
         get
         {
            double dummy = 0;
            csiTipo tipoGas = component.getTipo("Gas", this.Gas);
            if (tipoGas != null) dummy = tipoGas.getParameter("nic");
            return this.setVarD("nic", dummy);
         }
      }

      [SdMAttribute(uSdM.mbar, uSdM.mbar)]
      [DisplayName("Massima perdita ammissibile"), Description("Massima perdita ammissibile nella linea:\r\n"+
         "-0.5 gas manifatturato\r\n-1.0 gas naturale\r\n-2.0 miscele di GPL\r\n"+
         "-valori raddoppiati in presenza di regol.pressione a monte")]
      [Category("A) Generale")]
      public double dpmax
      {
         // init replaces a stored 0 with 2, and calculate compares each node's total loss against
         // this value.
         get { return this.getVarD("dpmax"); }
         set { this.setVar("dpmax", value); }
      }

      /// <summary>
      /// Has no setter; in this class it is written only by calculate, through setVar.
      /// </summary>
      [Description("Verifica")]
      [Category(catRisultati)]
      public string Verifica
      {
         get { return this.getVarS("Verifica"); }
     
      }

   }

}
