/*
 * Manages a drainage network component: it registers its object types, creates them by type code,
 * and turns the channel objects into a calculation model from the selviRen library. calculate
 * reads the single network, rainfall law and calculation objects, then adds two nodes per channel,
 * one section per type and one reach per channel. It runs the model, writes flows and related
 * values back into each channel, and checks each channel against Vmax and Fmin. Messages gathered
 * by addMessage, addError and addWarning are returned as the messages list. A second path exports
 * channels, drainage areas and rain stations to a SWMM input file, and can also import such a
 * file. That path shares the cached fields that makeModelSWMM sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using selneNor.core;

namespace selneNor
{
    /// <summary>
    /// Questo componente gestisce Rete di Deflusso.
    /// Imposta tutti gli items disponibili all ' interno del componente
    /// </summary>
    public class csiDefNet : csiComponent
    {
        /// <summary>
        /// Action code handled by ExecuteAction itself; every other code goes to the base
        /// implementation.
        /// </summary>
        private const int ACT_CHECKRETE = 2001;

        /// <summary>
        /// costruttore del componente
        /// </summary>
        /// <param name="path">il nome del file a cui si riferisce il componente</param>
        public csiDefNet(string path) : base(path, "")
        {
        }

        /// <summary>
        /// Crea il modello di calcolo della rete a partire dai canali
        /// </summary>
        /// <param name="mode">modalità di creazione</param>
        /// <returns>Il modello della rete</returns>
        public selviRen.DefNet saveNet(int mode)
        {
            // Builds a geometry-only network. Node names are the channel index plus "_1" or "_2",
            // so channel 3 gives "3_1" and "3_2". X and Y are divided by 100 while z is kept, and
            // every reach gets zero for its four trailing values.
            selviRen.DefNet net = new selviRen.DefNet();

            for (int i = 1; i <= getDataCount(csiObject.iCANALE); i++)
            {
                csiCanale canale = (csiCanale)getObject(csiObject.iCANALE, i);
                point3D p = canale.getFirstVertex();
                // A channel missing its first or last vertex, or whose node can't be added, is
                // skipped and gets no reach.
                if (Equals(p, null))
                    continue;

                string nodo1 = i.ToString() + "_1";
                string nodo2 = i.ToString() + "_2";

                selviRen.DefNet.Picchetto picchetto1 = net.AddNodo(nodo1, p.x / 100, p.y / 100, p.z);
                if (Equals(picchetto1, null))
                    continue;

                p = canale.getLastVertex();
                if (Equals(p, null))
                    continue;

                selviRen.DefNet.Picchetto picchetto2 = net.AddNodo(nodo2, p.x / 100, p.y / 100, p.z);
                if (Equals(picchetto2, null))
                    continue;

                try
                {
                    // The slope is divided by 100, so 2 becomes 0.02. A null reach ends the loop
                    // and returns the network as built so far.
                    selviRen.DefNet.Tratto tratto = net.AddTratto(canale.Nome, picchetto1.Nome, picchetto2.Nome, canale.getTipologia().Nome, canale.pendenza / 100, canale.Lunghezza, 0, 0, 0, 0);
                    if (Equals(tratto, null))
                        return net;
                }
                catch (Exception)
                {
                    // The exception reaches the caller unchanged.
                    throw;
                }
            }

            return net;
        }

        /// <summary>
        /// Calcolo della rete di deflusso
        /// </summary>
        /// <param name="mode">1 = si ferma anche in presenza di avvertenze</param>
        /// <returns>I messaggi del calcolo</returns>
        public List<csiObjectMsgLink> calculate(int mode)
        {
            clearMessages();
            // These defaults stay in force when calcolo.Formula matches none of the four library
            // formulas.
            string formula = "GS";
            string colonnaScabrezza = "Kgs";
            List<string> tipologieInserite = new List<string>();

            // Each of these single objects is read at index 1. A missing one ends the run with an
            // error in the returned list.
            csiReteDeflusso rete = (csiReteDeflusso)getObject(csiObject.iRETEDEFLUSSO, 1);
            if (Equals(rete, null))
            {
                addError("Impossibile trovare la rete!");
                return messages;
            }

            csiLeggePioggia legge = (csiLeggePioggia)getObject(csiObject.iLEGGEPIOGGIA, 1);
            if (Equals(legge, null))
            {
                addError("Impossibile trovare la legge di pioggia!");
                return messages;
            }

            // Cleared again once the network and rainfall law are found. Nothing added since the
            // first clear survives, because each failure above returns immediately.
            clearMessages();
            addMessage("#PARAMETRI DELLA RETE");

            selviRenoloReteDeflusso calcolo = (selviRenoloReteDeflusso)getObject(csiObject.iCALCOLORETEDEFLUSSO, 1);
            // Here null is returned instead of the message list, so callers must handle a null
            // result.
            if (Equals(calcolo, null))
                return null;

            int nCanali = getDataCount(csiObject.iCANALE);
            if (nCanali == 0)
            {
                addError("Non sono presenti canali!");
                return messages;
            }

            // Each formula in the library's list maps to a short code, passed to the sections, and
            // to the type column that holds its roughness. Entry 0 gives GS and Kgs, 1 gives MS
            // and Kms, 2 gives CB and Kcb, and 3 gives CK and Kck.
            if (calcolo.Formula.Equals(selviRen.DefNet._ListofFormula[0]))
            {
                formula = "GS";
                colonnaScabrezza = "Kgs";
            }
            else if (calcolo.Formula.Equals(selviRen.DefNet._ListofFormula[1]))
            {
                formula = "MS";
                colonnaScabrezza = "Kms";
            }
            else if (calcolo.Formula.Equals(selviRen.DefNet._ListofFormula[2]))
            {
                formula = "CB";
                colonnaScabrezza = "Kcb";
            }
            else if (calcolo.Formula.Equals(selviRen.DefNet._ListofFormula[3]))
            {
                formula = "CK";
                colonnaScabrezza = "Kck";
            }

            // Cleared here and set to true only at the very end, so any early return leaves it
            // false.
            bCalculate = false;
            addMessage("Formula per il calcolo delle portate: " + calcolo.FormulaQ);
            addMessage("Formula di scabrezza: " + calcolo.Formula);
            ClearViews(0, csiObject.iCANALE);
            ClearViews(2, csiObject.iCANALE);
            // executeProcess is a progress percentage with a matching label. It steps through 0,
            // 30, 60, 80 and 100 as the run advances.
            executeProcess = 0;
            executeProcessLabel = "Creazione modello di calcolo";

            selviRen.DefNet net = null;
            try
            {
                // A failure to create the calculation module is reported as an error and the run
                // stops.
                net = new selviRen.DefNet(true);
            }
            catch (Exception ex)
            {
                addError("Impossibile usare il modulo di calcolo: " + ex.Message);
                return messages;
            }

            net.setPrecisione(calcolo.Precisione);
            addMessage("Precisione: " + calcolo.Precisione);

            // metodo di calcolo
            if (csiTaskManager.isEI())
            {
                // The method can be chosen only when isEI is true; otherwise the rational method
                // is used. An unknown method name adds an error, but the run continues to the
                // error check that comes before the calculation.
                if (calcolo.Metodo.Equals("Invaso-Iannelli"))
                    net.setMetodoIannelli(calcolo.Cotecchia);
                else if (calcolo.Metodo.Equals("Invaso"))
                    net.setMetodoInvaso();
                else if (calcolo.Metodo.Equals("Corrivazione"))
                    net.setMetodoCorrivazione();
                else if (calcolo.Metodo.Equals("Razionale"))
                    net.setMetodoRazionale();
                else
                    addError("Metodo di calcolo <" + calcolo.Metodo + "> non previsto in questa versione");
            }
            else
                net.setMetodoRazionale();

            // legge di pioggia
            if (legge.Descrizione.Equals("monomia ad un tratto"))
            {
                // The law is chosen by its Descrizione text. The three-parameter and VAPI laws
                // need isEI and are accepted only with the Corrivazione method; with any other
                // method an error is recorded after the law is set.
                net.setLeggePioggiaMonomia1(legge.a, legge.n);
                addMessage("Legge di pioggia monomia: a=" + legge.a.ToString() + " n=" + legge.n.ToString());
            }
            else if (legge.Descrizione.Equals("monomia a due tratti"))
            {
                net.setLeggePioggiaMonomia2(legge.a, legge.n, legge.to, legge._a, legge._n);
                addMessage("Legge di pioggia binomia: a=" + legge.a.ToString() + " n=" + legge.n.ToString() + " a'=" + legge._a.ToString() + " n'=" + legge._n.ToString());
            }
            else if (csiTaskManager.isEI() && legge.Descrizione.Equals("a tre parametri"))
            {
                net.setLeggePioggia3Parametri(legge.a, legge.b, legge.m);
                if (!calcolo.Metodo.Equals("Corrivazione"))
                    addError("Legge di pioggia a 3 parametri disponibile solo per il metodo della Corrivazione");
            }
            else if (csiTaskManager.isEI() && legge.Descrizione.Equals("vapi"))
            {
                net.setLeggePioggiaVAPI(legge.Compartimento, legge.ValoriVAPI);
                if (!calcolo.Metodo.Equals("Corrivazione"))
                    addError("Legge di pioggia VAPI disponibile solo per il metodo della Corrivazione");
            }
            else
                addError("Legge di pioggia non supportata");

            // Both flags are passed whatever the law is; a message is added only when a flag is
            // on.
            net.setPuppini(legge.Puppini);
            if (legge.Puppini) addMessage("Puppini attivo");
            net.setFantoli(legge.Fantoli);
            if (legge.Fantoli) addMessage("Fantoli attivo");

            // canali
            for (int i = 1; i <= nCanali; i++)
            {
                csiCanale canale = (csiCanale)getObject(csiObject.iCANALE, i);
                csiForma2D forma = canale.getTipologia().Forma2D;

                point3D p = canale.getFirstVertex();
                if (Equals(p, null))
                    continue;

                string nodo1 = i.ToString() + "_1";
                string nodo2 = i.ToString() + "_2";

                // Unlike saveNet, coordinates go into the model unscaled here.
                selviRen.DefNet.Picchetto picchetto1 = net.AddNodo(nodo1, p.x, p.y, p.z);
                if (Equals(picchetto1, null))
                    continue;

                p = canale.getLastVertex();
                if (Equals(p, null))
                    continue;

                selviRen.DefNet.Picchetto picchetto2 = net.AddNodo(nodo2, p.x, p.y, p.z);
                if (Equals(picchetto2, null))
                    continue;

                // sezione
                csiTipologia tipologia = canale.getTipologia();
                // Each type becomes one section, added the first time a channel uses it, and later
                // channels reuse it by name. A zero roughness in the chosen column adds an error
                // and skips the channel. That type is not marked as added, so the next channel of
                // the same type is tested and reported again.
                if (!tipologieInserite.Contains(tipologia.Nome))
                {
                    double ks = tipologia.getParameter(colonnaScabrezza);
                    if (ks == 0)
                    {
                        addError("La tipologia " + tipologia.Nome + " non ha un coefficiente di scabrezza valido", csiObject.iTIPOLOGIA, canale.getTipologia().ID);
                        continue;
                    }

                    // Scatolare gives a box section, Trapezia a trapezoid that also uses the side
                    // slope, and any name starting with Rettangolare a rectangle. Any other shape
                    // adds an error, yet the type is still marked as added and the channel still
                    // gets its reach.
                    if (forma.Tipo.Equals("Scatolare"))
                        net.AddSezioneScat(tipologia.Nome, forma.getLunghezza(uSdM_L.m), forma.getAltezza(uSdM_L.m), formula, ks);
                    else if (forma.Tipo.Equals("Trapezia"))
                        net.AddSezioneTrap(tipologia.Nome, forma.getLunghezza(uSdM_L.m), forma.getAltezza(uSdM_L.m), forma.getPendenza(), formula, ks);
                    else if (forma.Tipo.StartsWith("Rettangolare"))
                        net.AddSezioneRett(tipologia.Nome, forma.getLunghezza(uSdM_L.m), forma.getAltezza(uSdM_L.m), formula, ks);
                    else
                        addError("La tipologia " + forma.Tipo + " non è supportata", csiObject.iTIPOLOGIA, canale.getTipologia().ID);

                    tipologieInserite.Add(tipologia.Nome);
                }

                // tratto
                try
                {
                    double ac = canale.Ac;
                    double phi = canale.Phi;
                    double wp = canale.Wp;
                    double tr = canale.tr;

                    // When the network's automatic flags are on, the calculation length and slope
                    // are overwritten from the channel's geometric values before use.
                    if (rete.LungCalcAutom)
                        canale.lunghezza_calc = canale.Lunghezza;
                    if (rete.PendCalcAutom)
                        canale.pendenza_calc = canale.pendenza;

                    // The accepted slope range is above 0 up to 10. A value of 12 is reported, but
                    // the reach is still added with 12 / 100 = 0.12.
                    if (canale.pendenza_calc <= 0 || canale.pendenza_calc > 10)
                        addError("La pendenza di calcolo non è corretta", csiObject.iCANALE, canale.ID);
                    if (ac == 0)
                        addWarning("Canale <" + canale.Nome + "> con Ac=0", canale.csiType(), canale.ID);

                    selviRen.DefNet.Tratto tratto = net.AddTratto(canale.Nome, picchetto1.Nome, picchetto2.Nome, canale.getTipologia().Nome, canale.pendenza_calc / 100, canale.lunghezza_calc, ac, phi, wp, tr);
                    // A reach that can't be added ends the whole run immediately, as does any
                    // exception while adding it.
                    if (Equals(tratto, null))
                    {
                        addError("Impossibile inserire il canale <" + canale.Nome + ">", canale.csiType(), canale.ID);
                        return messages;
                    }
                }
                catch (Exception ex)
                {
                    addError("Impossibile inserire il canale <" + canale.Nome + ">: " + ex.Message, canale.csiType(), canale.ID);
                    return messages;
                }

                // vertici intermedi
                for (int j = 2; j <= canale.getNumVertex() - 1; j++)
                {
                    // Only the inner vertices, 2 to n-1, are added, because the first and last
                    // vertices are already the reach's nodes. With 5 vertices, numbers 2, 3 and 4
                    // are added.
                    p = canale.getVertex(j);
                    if (!Equals(p, null))
                        net.AddVerticeTratto(canale.Nome, new point3D(p.x, p.y, p.z));
                }
            }

            addMessage("Numero di canali: " + nCanali);

            // Each channel is checked in verify mode, and a failed check becomes an error linked
            // to that channel.
            for (int i = 1; i <= nCanali; i++)
            {
                csiObject obj = getObject(csiObject.iCANALE, i);
                csiCheck check = obj.getCheck(csiObject.checkMode.verify);
                if (!Equals(check, null))
                {
                    if (!check.bResult) addError(obj.objectName() + "." + obj.getName() + ": " + check.status, obj.csiType(), obj.ID);
                }
            }

            // Mode 1 stops on any warning or error, while other modes stop only on errors. For
            // example, mode 0 with two warnings and no errors goes on to the calculation.
            if (mode == 1 && (getCountMessages(csiObjectMsgLink.Tipo.warning) != 0 || getCountMessages(csiObjectMsgLink.Tipo.error) != 0))
            {
                executeProcess = 100;
                calcolo.verifica = "ATTENZIONE CI SONO WARNINGS E/O ERRORI";
                addCommentMessage(calcolo.verifica);
                return messages;
            }
            else if (getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
            {
                executeProcess = 100;
                calcolo.verifica = "ATTENZIONE CI SONO ERRORI IMPOSSIBILE PROSEGUIRE IL CALCOLO";
                addCommentMessage(calcolo.verifica);
                return messages;
            }

            // The reach count must match the channel count. A channel skipped without an error,
            // such as one missing a vertex, leads here, and an ApplicationException is thrown
            // instead of an error being added to the messages.
            if (nCanali != net.Tratti.Count)
                throw new ApplicationException("Errore durante la generazione del modello");

            executeProcess = 30;
            executeProcessLabel = "Calcolo rete";
            addMessage("#CALCOLO");

            try
            {
                // The log is written to the temp path under the active file name plus "_Rete.log",
                // after a successful run and also after a failure.
                net.Calculate();
                net.saveLog(getTempPath() + getActiveFileName(2) + "_Rete.log");
            }
            catch (Exception ex)
            {
                int errType = 0;
                int errID = 0;
                // When the model names the failing reach, the channel with that Nome is looked up
                // so the error message can link to it.
                if (!net.err.objName.Equals(""))
                {
                    csiObject obj = getObject(csiObject.iCANALE, "Nome", net.err.objName);
                    if (!Equals(obj, null))
                    {
                        errType = obj.csiType();
                        errID = obj.ID;
                    }
                }

                // Model error codes are turned into messages; both insufficient-section codes
                // produce the same text. Any other failure reports the exception text.
                if (net.err.errno == selviRen.DefNet.Err.NonConverge)
                    addError("Non converge nel tratto: <" + net.err.objName + "> " + net.err.msg, errType, errID);
                else if (net.err.errno == selviRen.DefNet.Err.SezInsuffQPioggia)
                    addError("Sezione insufficiente nel tratto: <" + net.err.objName + "> " + net.err.msg, errType, errID);
                else if (net.err.errno == selviRen.DefNet.Err.SezInsuffQmax)
                    addError("Sezione insufficiente nel tratto: <" + net.err.objName + "> " + net.err.msg, errType, errID);
                else
                    addError("Errore di calcolo: " + ex.Message);

                net.saveLog(getTempPath() + getActiveFileName(2) + "_Rete.log");
                return messages;
            }

            // risultati
            executeProcess = 60;
            executeProcessLabel = "Calcolo portate";
            addMessage("#RECUPERO DEI RISULTATI");

            // Results are read by index i, which relies on reach i in the model being channel i.
            // The count check above guarantees that no channel was skipped.
            for (int i = 1; i <= getDataCount(csiObject.iCANALE); i++)
            {
                csiCanale canale = (csiCanale)getObject(csiObject.iCANALE, i);
                canale.Qo = net.getQtotTratto(i);
                canale.setVarD("u", net.getUTratto(i));
                canale.setVarD("tc", net.getDurataCriticaTratto(i));
                canale.setVarD("intensità", net.getIntensitàTratto(i));
                canale.setVarD("SumAc", net.getSumAcTratto(i));
                canale.setVarD("AvgPhi", net.getAvgPhiTratto(i));
                canale.setVarD("Wo", net.getWoTratto(i));
                // The "#.##" format prints 0 as an empty string and 0.5 as ".5".
                addMessage("Canale<" + canale.Nome + "> Q=" + canale.Qo.ToString("#.##") + " mc/s Ac[tot]=" + canale.SumAc.ToString("#.##"));
            }

            // verifica idraulica
            executeProcess = 80;
            executeProcessLabel = "Verifica idraulica elementi";

            for (int i = 1; i <= getDataCount(csiObject.iCANALE); i++)
            {
                // The hydraulic check starts from each channel's own getVerifica(0) result. A null
                // result skips the channel.
                csiProduct prodotto = (csiProduct)getObject(csiObject.iCANALE, i);
                csiVerifica verifica = prodotto.getVerifica(0);
                if (Equals(verifica, null))
                    continue;

                // A Vmax of zero or less turns this test off. With V 3.2 and Vmax 3, the message
                // reads "V>Vmax(3.2>3)". The first failure replaces the status text, and later
                // failures are appended after a space.
                if (calcolo.Vmax > 0)
                {
                    if (prodotto.getVarD("V") > calcolo.Vmax)
                    {
                        string msg = "V>Vmax(" + prodotto.getVarD("V").ToString("0.##") + ">" + calcolo.Vmax.ToString() + ")";
                        if (verifica.bResult)
                        {
                            verifica.bResult = false;
                            verifica.status = msg;
                        }
                        else
                            verifica.status = verifica.status + " " + msg;
                    }
                }

                // Same pattern for the freeboard. With Franco 0.15 and Fmin 0.2, the message reads
                // "Franco<Fmin(0.15<0.2)". An Fmin of zero or less turns the test off.
                if (calcolo.Fmin > 0)
                {
                    if (prodotto.getVarD("Franco") < calcolo.Fmin)
                    {
                        string msg = "Franco<Fmin(" + prodotto.getVarD("Franco").ToString("0.##") + "<" + calcolo.Fmin.ToString() + ")";
                        if (verifica.bResult)
                        {
                            verifica.bResult = false;
                            verifica.status = msg;
                        }
                        else
                            verifica.status = verifica.status + " " + msg;
                    }
                }

                // The status is stored on every channel, pass or fail. A failing channel adds a
                // warning, and a passing one calls veridr.
                prodotto.setVarS("VerificaIdraulica", verifica.status);
                if (!verifica.bResult)
                    addWarning(prodotto.objectName() + "." + prodotto.Nome + ": " + verifica.status, prodotto.csiType(), prodotto.ID);
                else
                    ((csiCanale)prodotto).veridr();
            }

            executeProcess = 100;
            executeProcessLabel = "";

            // Errors found earlier have already ended the run, so here the text depends on the
            // warning count. Two warnings give "ATTENZIONE 2 avvertenze", and none gives "Verifica
            // OK" with a success message.
            int nWarnings = getCountMessages(csiObjectMsgLink.Tipo.warning);
            int nErrors = getCountMessages(csiObjectMsgLink.Tipo.error);
            if (nErrors > 0 && nWarnings > 0)
                calcolo.verifica = "ATTENZIONE " + nErrors + " errori " + nWarnings + " avvertenze";
            if (nErrors > 0)
                calcolo.verifica = "ATTENZIONE " + nErrors + " errori";
            if (nWarnings > 0)
                calcolo.verifica = "ATTENZIONE " + nWarnings + " avvertenze";
            else
            {
                calcolo.verifica = "Verifica OK";
                addMessage("Calcolo effettuato con successo");
            }

            bCalculate = true;
            return messages;
        }

        /// <summary>
        /// inizia con il registare le colonne dei data table dei singoli componenti
        /// </summary>
        public override void registerObjects()
        {
            // Base objects are registered first, then this component's own types. Sub-components
            // and the data set are handled after that.
            base.registerObjects();
            registerObject(new csiReteDeflusso(this));
            registerObject(new csiSollevamento(this), "Materiali.apparecchiature.pompe",
                                              "Sollevamento");
            registerObject(new csiScaricatore(this), "Manufatti.scaricatori",
                                              "Scolmatore");
            registerObject(new selviRenoloReteDeflusso(this));
            registerObject(new csiLeggePioggia(this));
            registerObject(new selviRenoloReteDeflusso(this));
            registerObject(new csiAnalisiReteDeflusso(this));
            registerObject(new csiProgettoReteDeflusso(this));
            registerObject(new csiComputoReteDeflusso(this));
            registerObject(new csiSimulazioneReteDeflusso(this));
            registerObject(new csiSwmmOptions(this));
            registerObject(new csiHecRasPlan(this));
            registerObject(new csiHecRasSteadyFlow(this));
            registerObject(new csiHecRasJunction(this));
            registerObject(new csiHecRasStation(this));
            registerObject(new csiMassimiAnnualiPioggia(this));
            registerObject(new csiStatisticaPioggia(this));
            registerObject(new csiProbabilitaPioggia(this));
            registerObject(new csiDatoEventoPioggia(this));


            if (!Equals(wizardData, null))  //necessario per evitare casino in save
                wizardData = null;

            // Sub-components are registered and the data set is created only when the runtime type
            // is exactly csiDefNet, so a derived component skips this step here.
            if (GetType().Name.Equals("csiDefNet"))
            {
                foreach (ISubComponent iSubComponent in subComponents)
                {
                    if (!Equals(iSubComponent, null))
                    {
                        iSubComponent.setComponent(this);
                        iSubComponent.registerObjects();
                    }
                }
                createDataSet();
            }

            // A new csiWizardDataDefNet is created after registration, and the warnings list
            // starts empty.
            if (Equals(wizardData, null))
                wizardData = new csiWizardDataDefNet(this);
            warnings = new List<csiObjectMsgLink>();
        }

        /// <summary>
        /// Ritorna l ' oggetto indicizzato dati ndi ordinamento
        /// </summary>
        /// <param name="ot_type"></param>
        /// <param name="index"></param>
        /// <param name="bInit"></param>
        /// <returns></returns>
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            // Only csiSollevamento and csiScaricatore receive bInit; the other types built here
            // ignore it. Any other type code goes to the base implementation.
            csiObject csiObject = null;

            switch (ot_type)
            {
                case csiObject.iRETEDEFLUSSO:
                    csiObject = new csiReteDeflusso(this, index);
                    break;
                case csiObject.iSOLLEVAMENTO:
                    csiObject = new csiSollevamento(this, index, bInit);
                    break;
                case csiObject.iSCOLMATORE:
                    csiObject = new csiScaricatore(this, index, bInit);
                    break;
                case csiObject.iLEGGEPIOGGIA:
                    csiObject = new csiLeggePioggia(this, index);
                    break;
                case csiObject.iCALCOLORETEDEFLUSSO:
                    csiObject = new selviRenoloReteDeflusso(this, index);
                    break;
                case csiObject.iANALISIRETEDEFLUSSO:
                    csiObject = new csiAnalisiReteDeflusso(this, index);
                    break;
                case csiObject.iPROGETTORETEDEFLUSSO:
                    csiObject = new csiProgettoReteDeflusso(this, index);
                    break;
                case csiObject.iCOMPUTORETEDEFLUSSO:
                    csiObject = new csiComputoReteDeflusso(this, index);
                    break;
                case csiObject.iSWMM_OPTIONS:
                    csiObject = new csiSwmmOptions(this, index);
                    break;
                case csiObject.iHEC_RAS_JUNCTION:
                    csiObject = new csiHecRasJunction(this, index);
                    break;
                case csiObject.iHEC_RAS_STATION:
                    csiObject = new csiHecRasStation(this, index);
                    break;
                case csiObject.iMAX_ANNUALI:
                    csiObject = new csiMassimiAnnualiPioggia(this, index);
                    break;
                case csiObject.iSTATISTICAPIOGGIA:
                    csiObject = new csiStatisticaPioggia(this, index);
                    break;
                case csiObject.iPROBABILITAPIOGGIA:
                    csiObject = new csiProbabilitaPioggia(this, index);
                    break;
                case csiObject.iDATOEVENTOPIOGGIA:
                    csiObject = new csiDatoEventoPioggia(this, index);
                    break;

                default:
                    csiObject = base.getObject(ot_type, index, bInit);
                    break;
            }

            // Every object returned by this method has createDataRow called on it, including
            // objects that come from the base.
            if (!Equals(csiObject, null))
                csiObject.createDataRow();
            return csiObject;
        }

        /// <summary>
        /// Ritorna la versione del componente
        /// </summary>
        public override string getVersion() { return "1.0.1"; }

        /// <summary>
        /// Ritorna la descrizione del componente
        /// </summary>
        public override string getInfo() { return "ReteDeflusso"; }

        /// <summary>
        /// Ritorna il codice dell'applicazione
        /// </summary>
        public override int getCodeApp() { return 28; }

        /// <summary>
        /// Ritorna il nome del driver
        /// </summary>
        public override string getDriverName() { return "DefNet"; }

        /// <summary>
        /// Esegue l ' azione richiesta
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="action"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            csiActionCommand cmd = new csiActionCommand(this, sender);

            switch (action)
            {

                case ACT_CHECKRETE:
                    // The check messages stay in the component's messages list.
                    check();
                    break;

                default:
                    base.ExecuteAction(sender, action, param1, param2, param3);
                    break;
            }
        }

        /// <summary>
        /// Caricamento del componente: verifica la presenza degli oggetti singoli
        /// </summary>
        ///<param name="bNew"></param>
        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);

            // Each single-instance type is passed to checkSingleObj, two of them by plain numeric
            // code.
            checkSingleObj(csiObject.iRETEDEFLUSSO);
            checkSingleObj(csiObject.iLEGGEPIOGGIA);
            checkSingleObj(csiObject.iCALCOLORETEDEFLUSSO);
            checkSingleObj(csiObject.iANALISIRETEDEFLUSSO);
            checkSingleObj(csiObject.iPROGETTORETEDEFLUSSO);
            checkSingleObj(csiObject.iCOMPUTORETEDEFLUSSO);
            checkSingleObj(csiObject.iSIMULAZIONERETEDEFLUSSO);
            checkSingleObj(csiObject.iSWMM_OPTIONS);
            checkSingleObj(1208);
            checkSingleObj(1209);

            // The network object becomes current, and the modified flag is cleared after these
            // steps.
            setCurrentObject(csiObject.iRETEDEFLUSSO, 1);
            setModified(false);
        }

        /// <summary>
        /// Recupera l'oggetto principale richiamato
        /// </summary>
        /// <returns>L ' elemento principale richiamato</returns>
        public override csiObject getMainObject()
        {
            // The network object at index 1 serves as the main object, and getRete and getNomeRete
            // read the same object.
            return getObject(csiObject.iRETEDEFLUSSO, 1);
        }

        /// <summary>
        /// Recupera la rete
        /// </summary>
        /// <returns></returns>
        public csiReteDeflusso getRete()
        {
            return (csiReteDeflusso)getObject(csiObject.iRETEDEFLUSSO, 1);
        }

        /// <summary>
        /// Recupera il calcolo effettuato
        /// </summary>
        /// <returns>Il calcolo della rete</returns>
        public selviRenoloReteDeflusso getCalcoloRete()
        {
            return (selviRenoloReteDeflusso)getObject(csiObject.iCALCOLORETEDEFLUSSO, 1);
        }

        /// <summary>
        /// Recupera il nome della rete
        /// </summary>
        /// <returns>Il nome della rete</returns>
        public string getNomeRete()
        {
            return ((csiReteDeflusso)getMainObject()).Nome;
        }

        /// <summary>
        /// import del dato
        /// </summary>
        public override void importFrom(string filename, int mode)
        {
        }


        /// <summary>
        /// Ritorna alcuni totali della rete
        ///  0=LungTot
        ///  1=AcTot
        ///  2=PhiMedia
        /// </summary>
        /// <returns>I totali della rete</returns>
        public override double[] calcStatisticheRete(bool bEsploraDati)
        {
            // Index 2 is the mean of Phi weighted by Ac. With Ac 2 at Phi 0.5 and Ac 6 at Phi 0.9,
            // the sum is 1 + 5.4 = 6.4, and 6.4 / 8 = 0.8. When total Ac is 0, index 2 stays 0.
            double[] ret = new double[3];

            csiObject[] canali = getObjects(csiObject.iCANALE);
            if (!Equals(canali, null))
            {
                foreach (csiCanale canale in canali)
                {
                    ret[0] += canale.Lunghezza;
                    ret[1] += canale.Ac;
                    ret[2] += canale.Ac * canale.Phi;
                }
            }
            if (ret[1] > 0) ret[2] /= ret[1];

            return ret;
        }

        /// <summary>
        /// verifica dello stato dell'oggetto
        /// </summary>
        public List<csiObjectMsgLink> check()
        {
            // Unlike calculate, this uses input mode and reports through check-model messages. The
            // final comment depends on whether any such message was added.
            clearMessages();
            if (getDataCount(csiObject.iCANALE) == 0)
            {
                addCheckMessage("Non sono presenti canali");
            }

            for (int i = 1; i <= getDataCount(csiObject.iCANALE); i++)
            {
                csiObject obj = getObject(csiObject.iCANALE, i);
                csiCheck check = obj.getCheck(csiObject.checkMode.input);
                if (!Equals(check, null))
                {
                    if (!check.bResult) addCheckMessage(obj.objectName() + "." + obj.getName() + ": " + check.status, obj.csiType(), obj.ID);
                }
            }

            if (getCountMessages(csiObjectMsgLink.Tipo.checkmodel) == 0)
                addCommentMessage("CONTROLLO EFFETTUATO");
            else
                addCommentMessage("ATTENZIONE CI SONO PROBLEMI DI MODELLO");

            return messages;
        }

        /// <summary>
        /// controlla i recapiti
        /// </summary>
        /// <param name="recapito">Il recapito nel formato Tipo.Nome</param>
        /// <returns>true se il recapito esiste</returns>
        public bool checkRecapito(string recapito)
        {
            // A target has the form Tipo.Nome. Only the Pozzetto type is recognized, so
            // "Pozzetto.P12" is true when a Pozzetto named P12 exists. A name containing a dot
            // splits into more than two parts and returns false.
            if (recapito.Equals("(non assegnato)"))
                return false;

            string[] values = recapito.Split('.');
            if (values.Length != 2)
                return false;

            int elem = 0;

            if (values[0].Equals("Pozzetto"))
                elem = csiObject.iPOZZETTO;

            if (elem != 0)
                return getDataCount(elem, "Nome", values[1]) > 0;
            return false;
        }

        /// <summary>
        /// Modello di calcolo della rete: non disponibile, ritorna null
        /// </summary>
        /// <returns>null</returns>
        public selviRen.DefNet makeNet()
        {
            return null;
        }

        /// <summary>
        /// importa dai files standard .txt e .xml
        /// </summary>
        /// <param name="path">Il percorso dei file</param>
        public override void importStandardFiles(string path)
        {
            // These fields are shared with the SWMM export. Each file is optional: a missing file
            // is passed over without a message, and a failed load only adds a warning.
            territorio = getTerritorio();
            rete = getRete();
            selviRenoloReteDeflusso calcolo = getCalcoloRete();
            csiLeggePioggia lp = (csiLeggePioggia)getObject(csiObject.iLEGGEPIOGGIA, 1);

            clearMessages();

            string file = path + "\\territorio.txt";
            if (File.Exists(file))
                if (!Equals(territorio, null))
                    if (!territorio.loadExternalData(file))
                        addWarning("Impossibile caricare i dati del territorio");

            file = path + "\\rete.txt";
            if (File.Exists(file))
                if (!Equals(rete, null))
                    if (!rete.loadExternalData(file))
                        addWarning("Impossibile caricare i dati della rete");

            file = path + "\\calcolo.txt";
            if (File.Exists(file))
                if (!Equals(calcolo, null))
                {
                    if (!calcolo.loadExternalData(file))
                        addWarning("Impossibile caricare i dati del calcolo");
                }

            file = path + "\\legge_pioggia.txt";
            if (File.Exists(file))
                if (!Equals(lp, null))
                    if (!lp.loadExternalData(file))
                        addWarning("Impossibile caricare i dati della legge di pioggia");

            file = path + "\\tipologie_sezioni.xml";
            if (File.Exists(file))
                if (!getObject(csiObject.iTIPOLOGIA).loadExternalData(file))
                    addWarning("Impossibile caricare i dati delle tipologie");
            // Points, channels and profiles are cleared before their files are read, even when
            // those files are missing.
            clearData(csiObject.iPUNTO);
            clearData(csiObject.iCANALE);
            clearData(csiObject.iPROFILO);
            file = path + "\\punti.txt";
            if (File.Exists(file))
                if (!getObject(csiObject.iPUNTO).loadExternalData(file))
                    addWarning("Impossibile caricare i dati dei punti topografici");

            file = path + "\\canali.txt";
            if (File.Exists(file))
                if (!getObject(csiObject.iCANALE).loadExternalData(file))
                    addWarning("Impossibile caricare i dati dei canali");

            file = path + "\\profili.txt";
            if (File.Exists(file))
            {
                csiProfilo profilo = (csiProfilo)getObject(csiObject.iPROFILO, 0);
                if (!Equals(profilo, null))
                {
                    profilo.Tipo = 3;
                    if (!profilo.loadExternalData(file))
                        addWarning("Impossibile caricare i dati dei profili");
                }
            }
        }

        /// <summary>
        /// territorio is set by importStandardFiles and makeModelSWMM, rete by importStandardFiles,
        /// and progetto by initProgetto.
        /// </summary>
        csiTerritorio territorio = null;
        csiReteDeflusso rete = null;
        csiProgettoReteDeflusso progetto = null;

        public void initProgetto()
        {
            progetto = (csiProgettoReteDeflusso)getObject(csiObject.iPROGETTORETEDEFLUSSO, 1);
        }

        /// <summary>
        /// Definizione dei profili
        /// </summary>
        public void definisciProfili()
        {
        }

        #region SWMM

        /// <summary>
        /// State shared by the SWMM export. makeModelSWMM fills it, and its helpers read it in a
        /// fixed order. The rain step sets curRainGage, which the subcatchments use. The link step
        /// writes each channel's Origine, which later serves as the subcatchment outlet.
        /// </summary>
        selviRen.SWMM swmm = null;
        csiObject[] stazioni = null;
        csiObject[] areeColanti = null;
        csiObject[] canali = null;
        csiLeggePioggia lp = null;
        selviRenoloReteDeflusso calcOptions = null;
        csiSwmmOptions swmmOptions = null;
        csiSimulazioneReteDeflusso simulOptions = null;
        string curRainGage = "";

        private selviRen.SWMM makeModelSWMM()
        {
            territorio = getTerritorio();
            calcOptions = (selviRenoloReteDeflusso)getObject(csiObject.iCALCOLORETEDEFLUSSO, 1);
            simulOptions = (csiSimulazioneReteDeflusso)getObject(csiObject.iSIMULAZIONERETEDEFLUSSO, 1);
            swmmOptions = (csiSwmmOptions)getObject(csiObject.iSWMM_OPTIONS, 1);

            areeColanti = getObjects(csiObject.iAREACOLANTE);
            canali = getObjects(csiObject.iCANALE);

            swmm = new selviRen.SWMM();
            // The model title includes the active file name and the simulation title.
            swmm.title = "EXPORT FROM EVNOVO RETI DI BONIFICA: " + getActiveFileName(0) + " - " + simulOptions.Titolo;
            swmmOptions.save(swmm.options);

            // The order matters: links must come before subcatchments, because subcatchments take
            // their outlet from the Origine each link sets.
            makeModelRainSWMM();
            makeModelLinksSWMM();
            makeModelSubcatchmentSWMM();

            return swmm;
        }

        /// <summary>
        /// Compila la rete dalla rete importata
        /// </summary>
        /// <param name="swmm">lo swmm della rete da compilare</param>
        private void fill(selviRen.SWMM swmm)
        {
            csiReteDeflusso rete = null;

            swmmOptions = (csiSwmmOptions)getObject(csiObject.iSWMM_OPTIONS, 1);

            // Existing rain stations, drainage areas, channels and targets are cleared before the
            // imported ones are added.
            clearData(csiObject.iSTAZIONEPIOGGIA);
            clearData(csiObject.iAREACOLANTE);
            clearData(csiObject.iCANALE);
            clearData(csiObject.iRECAPITO);

            swmmOptions.fill(swmm.options);

            foreach (selviRen.SWMM.RainGage rg in swmm.raingages)
            {
                csiStazionePioggia sp = (csiStazionePioggia)csiStazionePioggia.add(this, rg.name);
            }

            foreach (selviRen.SWMM.Subcatchment sbc in swmm.subcatchments)
            {
                // Imported vertices are multiplied by 100 when they become drainage area outlines.
                csiAreaColante c = (csiAreaColante)csiAreaColante.add(this, sbc.Name, point3D.toScale(sbc.vertices.ToArray(), 100));
            }

            foreach (selviRen.SWMM.Conduit conduit in swmm.conduits)
            {
                point3D[] coords = swmm.getLinkPolyline(conduit);
                // A conduit with no polyline is passed over without a message.
                if (!Equals(coords, null)) csiCanale.add(this, conduit.Name, point3D.toScale(coords, 100));
            }
        }

        /// <summary>
        /// Importa la rete di SWMM
        /// </summary>
        /// <param name="filename">Il percorso del file SWMM</param>
        /// <returns></returns>
        public bool ImportFromSwmmInp(string filename)
        {
            string[] lines = File.ReadAllLines(filename);
            if (!Equals(lines, null))
            {
                selviRen.SWMM swmm = new selviRen.SWMM();
                try
                {
                    // Any exception from parsing or filling makes the method return false.
                    swmm.import(lines);
                    fill(swmm);

                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }
            else
                return false;

        }

        /// <summary>
        /// Salva come  SWMMInp
        /// </summary>
        /// <param name="filename">Il percorso del file</param>
        /// <returns></returns>
        public bool SaveAsSWMMInp(string filename)
        {
            selviRen.SWMM swmm = makeModelSWMM();
            string[] lines = null;
            try
            {
                // Only building the file text is guarded; a failure there returns false.
                lines = swmm.getAsInpFile();
            }
            catch (Exception)
            {
                return false;
            }
            if (!Equals(lines, null))
                File.WriteAllLines(filename, lines);
            return true;
        }

        /// <summary>
        /// definisce la rete di pioggia per SWMM
        /// </summary>
        private void makeModelRainSWMM()
        {
            // A rainfall law of either of the first two kinds becomes a rectangular hyetograph
            // with a duration of 6 and a step of 1, stored as series TS1. The gauge name depends
            // on the law type.
            stazioni = getObjects(csiObject.iSTAZIONEPIOGGIA);
            lp = (csiLeggePioggia)getObject(csiObject.iLEGGEPIOGGIA, 1);

            if (!Equals(lp, null))
            {
                double duratam = 6;
                double dt = 1;
                if (lp.Descrizione.Equals(selviRen.LegPio._ListofTipoLeggePioggia[0]))
                {
                    var lp2 = new selviRen.LeggePioggia(lp.a, lp.n);
                    var lpIet = new selviRen.Ietogramma(duratam, dt, lp2, selviRen.Ietogramma.IetoType.rett);
                    foreach (var pair in lpIet.F)
                    {
                        swmm.addTimeSerieTIME("TS1", pair.Key.ToString(), pair.Value);
                    }
                    curRainGage = "LP_Monomia";
                    // With dt = 1, the "0.##" format here and the plain ToString in the
                    // two-segment case both give "1".
                    swmm.addRainGageTimeSeries(curRainGage, "INTENSITY", dt.ToString("0.##"), 1, "TS1");
                }
                else if (lp.Descrizione.Equals(selviRen.LegPio._ListofTipoLeggePioggia[1]))
                {
                    var lp2 = new selviRen.LeggePioggia(lp.a, lp.n, lp.to, lp._a, lp._n);
                    var lpIet = new selviRen.Ietogramma(duratam, dt, lp2, selviRen.Ietogramma.IetoType.rett);
                    foreach (var pair in lpIet.F)
                    {
                        swmm.addTimeSerieTIME("TS1", pair.Key.ToString(), pair.Value);
                    }
                    curRainGage = "LP_2Tratti";
                    swmm.addRainGageTimeSeries(curRainGage, "INTENSITY", dt.ToString(), 1, "TS1");
                }
            }

            if (!Equals(stazioni, null))
            {
                // Each rain station adds its own gauge with a "0:15" interval and no series name.
                foreach (csiObject o in stazioni)
                {
                    csiStazionePioggia sp = (csiStazionePioggia)o;
                    swmm.addRainGageTimeSeries(sp.Nome, "INTENSITY", "0:15", 1, "");
                }
            }
        }

        private void makeModelSubcatchmentSWMM()
        {
            // These defaults apply to every subcatchment; only name, outlet, area, imperviousness
            // and width change per item.
            string name = "";
            string rg = curRainGage;
            string outlet = "";
            double area = 0;
            double imperv = 0;
            double width = 0;
            double slope = 0.01;
            double curbLen = 0;
            double nImperv = 0.01;
            double nPerv = 0.1;
            double sImperv = 0.05;
            double sPerv = 0.05;
            double pctZero = 25;
            string routeTo = "OUTLET";
            double maxRate = 3;
            double minRate = 0.5;
            double decay = 4;
            double drytime = 7;
            double maxInfVol = 0;

            List<string> done = new List<string>();

            if (!Equals(areeColanti, null))
            {
                foreach (csiObject o in areeColanti)
                {
                    csiAreaColante ac = (csiAreaColante)o;
                    // An area with a set target is linked to a channel by link name.
                    // Imperviousness is 1 - Phi, so Phi 0.3 gives 0.7, and width is the square
                    // root of the area, so 400 gives 20.
                    if (!ac.Recapito.Equals("") && !ac.Recapito.Equals("(non assegnato)"))
                    {
                        var canale = (csiCanale)getElementByLinkName(csiObject.iCANALE, ac.Recapito);
                        if (!Equals(canale, null))
                        {

                            name = ac.Nome;
                            outlet = canale.Origine;
                            area = ac.Superficie;
                            imperv = 1 - ac.Phi;
                            width = Math.Sqrt(ac.Superficie);
                            slope = 0.01;

                            swmm.addSubcatchment(name, rg, outlet, area, imperv, width, slope, curbLen, ac.getLinkName());
                            swmm.addSubarea(name, nImperv, nPerv, sImperv, sPerv, pctZero, routeTo);
                            swmm.addInfiltrationHorton(name, maxRate, minRate, decay, drytime, maxInfVol);

                            // The channel is recorded so that its own Ac does not also create a
                            // second subcatchment below.
                            done.Add(canale.Nome);
                        }
                    }
                }
            }


            if (!Equals(canali, null))
            {
                foreach (csiObject o in canali)
                {
                    csiCanale canale = (csiCanale)o;
                    // A channel with Ac above zero that no drainage area already feeds gets its
                    // own subcatchment, named after it with "_Ac", so channel C4 gives "C4_Ac".
                    if (canale.Ac > 0 && !done.Contains(canale.Nome))
                    {
                        name = canale.Nome + "_Ac";
                        outlet = canale.Origine;
                        area = canale.Ac;
                        imperv = 1 - canale.Phi;
                        width = Math.Sqrt(canale.Ac);
                        slope = 0.01;

                        swmm.addSubcatchment(name, rg, outlet, area, imperv, width, slope, curbLen, canale.getLinkName());
                        swmm.addSubarea(name, nImperv, nPerv, sImperv, sPerv, pctZero, routeTo);
                        swmm.addInfiltrationHorton(name, maxRate, minRate, decay, drytime, maxInfVol);
                    }
                }
            }
        }

        private void makeModelLinksSWMM()
        {
            // n counts every channel, including skipped ones, so node names follow the position in
            // the list. The third channel gives nodes "3i" and "3e".
            int n = 0;
            // The Manning column Kms is used whatever formula the calculation object selects.
            string columnformula = "Kms";
            // tratti
            if (!Equals(canali, null))
            {
                foreach (csiObject o in canali)
                {
                    n++;

                    csiCanale canale = (csiCanale)o;
                    csiForma2D forma = canale.getTipologia().Forma2D;
                    // The coordinates are reloaded here because the first and last vertex z values
                    // are read from them below.
                    canale.coords = canale.loadCoords();
                    string origine = "";
                    double dh = forma.getAltezza(uSdM_L.m);
                    double lar = forma.getLunghezza(uSdM_L.m);
                    // A zero height only adds a warning; the conduit is still exported.
                    if (dh == 0)
                        addWarning("Il progetto del canale: " + canale.Nome + " ha altezza nulla");

                    // scabrezza
                    double ks = canale.getTipologia().getParameter(columnformula);
                    if (ks == 0)
                    {
                        addError("coefficiente di Manning non corretto nel canale: " + canale.Nome);
                        continue;
                    }

                    // primo punto
                    point3D p3 = canale.getFirstVertex();
                    if (Equals(p3, null))
                    {
                        continue;
                    }
                    double z_terreno = territorio.getZ(p3.x, p3.y, uSdM.m, false);
                    double w1 = 0;
                    double w2 = 0;
                    double w3 = 0;
                    // ofs1 is the ground level minus the vertex z minus the section height, and
                    // elev1 works out to p3.z + dh. Ground 100, z 98 and dh 1 give ofs1 1 and
                    // elev1 99.
                    double ofs1 = (z_terreno - p3.z - dh);
                    double elev1 = (z_terreno - ofs1);
                    origine = "";

                    // raccoglie il nodo
                    selviRen.SWMM.Junction node = swmm.findJunction(p3.x, p3.y, 0.1);
                    string n1 = "";
                    // A junction already within 0.1 of the point is reused, so channels that meet
                    // share a node. Otherwise a new junction is named, given its offsets and
                    // placed at the point.
                    if (Equals(node, null))
                    {
                        n1 = n.ToString() + "i";
                        origine = canale.getLinkName();
                        swmm.addJunction(n1, ofs1, elev1, w1, w2, w3, origine);
                        swmm.addCoord(n1, p3.x, p3.y);
                    }
                    else
                    {
                        n1 = node.Name;
                    }
                    double z_terreno1 = (z_terreno) - canale.coords[0].z;
                    double invlev1 = z_terreno1 - dh;
                    double depth1 = 0;
                    // When LINK_OFFSETS starts with ELEV, the conduit's start offset is ofs1;
                    // otherwise it stays 0. The same rule applies to the end point.
                    if (this.swmm.options.LINK_OFFSETS.StartsWith("ELEV"))
                        depth1 = ofs1;


                    // secondo punto
                    origine = "";
                    point3D p2 = canale.getLastVertex();
                    if (Equals(p2, null))
                    {
                        continue;
                    }
                    double z_terreno2 = territorio.getZ(p2.x, p2.y, uSdM.m, false);
                    double dh2 = dh;
                    double ofs2 = (z_terreno2 - p2.z - dh);
                    double elev2 = (z_terreno2 - ofs2);
                    w1 = 0;
                    w2 = 0;
                    w3 = 0;
                    // raccoglie il nodo 
                    node = swmm.findJunction(p2.x, p2.y, 0.1);
                    string n2 = "";
                    if (Equals(node, null))
                    {
                        n2 = n.ToString() + "e";
                        origine = canale.getLinkName();
                        swmm.addJunction(n2, ofs2, elev2, w1, w2, w3, origine);
                        swmm.addCoord(n2, p2.x, p2.y);
                    }
                    else
                    {
                        n2 = node.Name;
                    }
                    double z_terreno2_2 = (z_terreno2 - canale.coords[canale.coords.Length - 1].z);
                    double invlev2 = z_terreno2_2 - dh;
                    double depth2 = 0;
                    if (this.swmm.options.LINK_OFFSETS.StartsWith("ELEV"))
                        depth2 = ofs2;

                    double n_shumann = ks;
                    double loss_iut = 0;
                    // The conduit runs from n1 to n2 with the channel length and the Kms value as
                    // its roughness. The entry loss is 0.
                    swmm.addConduit(canale.Nome, n1, n2, canale.Lunghezza, n_shumann, depth1, depth2, loss_iut, canale.getLinkName());

                    // The first node becomes the channel's Origine, which
                    // makeModelSubcatchmentSWMM uses as the outlet.
                    canale.Origine = n1;

                    //posizione spezzate
                    for (int j = 2; j <= canale.getNumVertex() - 1; j++)
                    {
                        point3D pth_temp2 = canale.getVertex(j);
                        if (Equals(pth_temp2, null))
                        {
                            continue;
                        }
                        swmm.addVertex(canale.Nome, pth_temp2.x, pth_temp2.y);
                    }

                    // caratteristiche meccaniche
                    string type = "RECT_OPEN";
                    // Every section is exported as RECT_OPEN, with the type's height and length as
                    // its two dimensions, whatever the type's shape.
                    double g1 = dh;
                    double g2 = lar;

                    swmm.addXSection(canale.Nome, type, g1, g2);
                }
            }

        }
        #endregion
    }
}
