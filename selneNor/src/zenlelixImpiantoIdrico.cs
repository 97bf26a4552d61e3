/*
 * Models a water supply plant. It validates the plant's elements, then sizes the network in three
 * phases that calculate runs in order. calcolaReteSuperiore sums load units from branches onto
 * risers, collectors and generators, and derives flows and velocities. calcolaReteInferiore adds
 * riser flows to their source wells, then builds and solves one selviRen.AcqNet pipe network for
 * each intake well from the conduits connected to it, and writes heads and flows back.
 * calcolaPressioniReteSuperiore then checks each fixture. The phases share the object arrays
 * cached in fields, and the static _listTree records visited conduits during connectivity
 * searches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selneNor.core;
using selneNor.Generators;
using selneNor.models.blocks;
using selneNor.Models;
using selneNor.Security;
using selneNor.Utility;
using selbeZa;
using selneNor.GUI.wizard;
using selneNor.Calculations.Water;
using selneNor.Models.Collections.Water;
using selneNor.Calculations.Thermal;
using selneNor.Calculations.Water3D;

namespace selneNor
{
    /// <summary>
    /// Plant object whose velocity and pressure limits live in the inherited variable store through
    /// getVarD/setVar. Its element counts are recomputed each time a count property is read.
    /// </summary>
    public class zenlelixImpiantoIdrico : zenlelixImpianto
    {
        #region proprieta locali
        /// <summary>
        /// Property grid category shared by the element-count properties below.
        /// </summary>
        private const string catElementi = "E) Elementi";
        /// <summary>
        /// Object lists cached by the calculation phases and read by initRisultati. Each stays null
        /// until a calculation fetches it, so initRisultati only resets what the last calculation
        /// left loaded.
        /// </summary>
        private zenlelixObject[] diramazioni = null;
        private zenlelixObject[] collettori = null;
        private zenlelixObject[] montanti = null;
        private zenlelixObject[] generatori = null;
        private zenlelixObject[] pozzetti = null;
        /// <summary>
        /// Filled by calcolaReteInferiore. Each conduit's Link then holds its segment number in the
        /// network of the line being solved, or an empty string.
        /// </summary>
        private zenlelixObject[] condotte = null;
        #endregion
        #region constructors
        /// <summary>
        /// Passes index 0 to the base. Unlike the other constructor, it does not call init, so the
        /// default limits are not applied here.
        /// </summary>
        public zenlelixImpiantoIdrico(zenlelixComponent component)
            : base(component, 0)
        {
        }
        /// <summary>
        /// Calls init after base construction so that limits still at zero receive their defaults.
        /// </summary>
        public zenlelixImpiantoIdrico(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }
        #endregion

        /// <summary>
        /// Runs base initialization first, then replaces each limit still at 0 with a default: 1.5
        /// m/s for branches, 2 m/s for risers and supply lines, and 5 and 10 mca for minimum and
        /// maximum fixture pressure. Because 0 means unset, a user value of 0 is overwritten each
        /// time init runs.
        /// </summary>
        public override void init()
        {
            base.init();

            if (VmaxDir==0) VmaxDir = 1.5;
            if (VmaxCol==0) VmaxCol = 2;
            if (VmaxAdd==0) VmaxAdd = 2;
            if (Pmin==0) Pmin = 5;
            if (Pmax==0) Pmax = 10;
        }
        
        public override string objectName()
        {
            return "ImpiantoIdrico";
        }
        /// <summary>
        /// The list name is what other code shows for groups of these objects, as check does for
        /// each element type.
        /// </summary>
        public override string objectListName()
        {
            return "ImpiantiIdrici";
        }
        public override int zenlelixType()
        {
            return 806;
        }
        public override int getIcon(int mode)
        {
            return 441;
        }

        /// <summary>
        /// Checks each enabled element of six types (fixtures, collectors, branches, risers,
        /// conduits, wells) in verify mode and adds a warning for each failure. It then requires
        /// exactly one intake well and ends with a summary line. Messages are cleared first, so the
        /// returned list holds only this run's findings.
        /// </summary>
        public override List<zenlelixObjectMsgLink> check(int mode)
        {
            int[] elencoElementi = new int[] { zenlelixConst.ot_wcsanitario, zenlelixConst.ot_collettoreacqua, 
                zenlelixConst.ot_diramazione_carico, zenlelixConst.ot_colonnamontante, zenlelixConst.ot_condotta, zenlelixConst.ot_pozzettoacquedotto };

            component.executeProcessLabel = "Check elementi";
            component.executeProcess = 10;
            component.clearMessages();
            int totaleElementi = 0;
            // This first pass only counts elements, so the progress bar has a denominator.
            for (int i = 1; i <= elencoElementi.Length; i++)
                totaleElementi += component.getDataCount(elencoElementi[i - 1]);
            zenlelixDrawMode mode1 = new zenlelixDrawMode();
            int cnt = 0;
            for (int i = 1; i <= elencoElementi.Length; i++)
            {
                int cntTipo = component.getDataCount(elencoElementi[i - 1]);
                for (int j = 1; j <= cntTipo; j++)
                {
                    // Each element is cast to zenlelixProduct, so an object of a listed type that
                    // is not a product would throw InvalidCastException here.
                    zenlelixProduct c1 = (zenlelixProduct)component.getObject(elencoElementi[i - 1], j, true);
                    // Disabled elements are skipped before cnt is incremented, so they are neither
                    // checked nor counted toward progress.
                    if (c1.Disabilitato) continue;
                    zenlelixCheck zenlelixCheck = c1.getCheck(zenlelixObject.checkMode.verify);
                    if (!Equals(zenlelixCheck, null))
                        if (!zenlelixCheck.bResult)
                            component.addWarning("Warning: " + c1.getTooltip(mode1) + " " + zenlelixCheck.status, c1.zenlelixType(), c1.ID);
                    cnt++;
                    component.executeProcessLabel = "Check elementi (" + cnt + "/" + totaleElementi + ")";
                    // Maps progress into the range 10 to 80. After 5 of 10 elements it is 10 +
                    // 0.5*100*0.7 = 45, and after the last counted element it is 80.
                    // Convert.ToInt16 rounds the double to the nearest integer. When
                    // totaleElementi is 0 this body never runs, so there is no division by zero.
                    component.executeProcess = 10 + Convert.ToInt16((Convert.ToDouble(cnt) / totaleElementi) * 100 * 0.7);            
                }
                // Adds one summary line for each type that has elements, using that type's list
                // name.
                if (cntTipo > 0) component.addMessage(component.getObject(elencoElementi[i - 1]).objectListName() + " n." + cntTipo);

            }
            // verifica presenza pozzetto di presa
            int cntPozzettiPresa = component.getDataCount(zenlelixConst.ot_pozzettoacquedotto, "Funzione", "presa");
            component.executeProcessLabel = "Check pozzetti(" + cntPozzettiPresa + ")";
            // Both zero intake wells and more than one produce this warning.
            if (cntPozzettiPresa != 1)
                component.addWarning("Warning: deve esistere un pozzetto di presa");
            // contatori errori
            int wcnt = component.getCountMessages(zenlelixObjectMsgLink.Tipo.warning);
            int ecnt = component.getCountMessages(zenlelixObjectMsgLink.Tipo.error);
            if (wcnt > 0 || ecnt > 0)
                component.addWarning("WARNING(" + wcnt + ") ERROR(" + ecnt + "): prima di effettuare il calcolo modificare gli elementi di progetto");
            else
                component.addWarning("Controllo elementi di progetto superato");
            component.executeProcessLabel = "Controllo effettuato";
            component.executeProcess = 100;
            return component.messages;
        }
        /// <summary>
        /// Creates the wizard data for this component on first request and returns the same
        /// instance afterwards.
        /// </summary>
        public override object getWizardData()
        {
            if (_data == null)
            {
                _data = new zenlelixWizardDataImpIdr(component);
            }
            return _data;
        }
        public override void setWizardData(object data)
        {
            // The cast throws InvalidCastException for an object of another type. Null is
            // accepted, and the next getWizardData call then creates fresh data.
            _data = (zenlelixWizardDataImpIdr)data;
        }
        /// <summary>
        /// Names of visited conduits for isCondottaLinkToPozzetto. Because the list is static, all
        /// instances share it, so it must be cleared before each top-level search, as
        /// calcolaReteInferiore does.
        /// </summary>
        static List<string> _listTree = new List<string>();
        /// <summary>
        /// controlla se la condotta è collegata al pozzetto
        /// </summary>
        /// <param name="c">condotta</param>
        /// <param name="p">pozzetto</param>
        /// <returns>vero se la condotta c è collegata al pozzetto p</returns>
        public bool isCondottaLinkToPozzetto(zenlelixCondotta c,  zenlelixPozzettoAcquedotto p)
        {
            // Depth-first search. The conduit is marked visited first, so the recursion cannot
            // loop around a cycle of wells. Wells are compared by Nome, not by reference. Example:
            // c1 runs from A to B and c2 from B to P. c1 does not touch P, so b is B; c2 has
            // Origine equal to B's link name and is unvisited, and the recursive call finds P as
            // c2's Recapito and returns true.
            _listTree.Add(c.Nome);
            zenlelixPozzettoAcquedotto a = (zenlelixPozzettoAcquedotto)component.getElementoByLinkName(new int[] { zenlelixConst.ot_pozzettoacquedotto }, c.Origine);
            if (!Equals(a, null))
                if (a.Nome.Equals(p.Nome))
                    return true;

            zenlelixPozzettoAcquedotto b = (zenlelixPozzettoAcquedotto)component.getElementoByLinkName(new int[] { zenlelixConst.ot_pozzettoacquedotto }, c.Recapito);
            if (!Equals(b, null))
                if (b.Nome.Equals(p.Nome))
                    return true;
          
            // For each end that is a well, the conduits starting or ending there are explored,
            // skipping those already named in _listTree. An end that is not found as a well gives
            // null and is not expanded.
            if (!Equals(a, null))
            {
                zenlelixObject[] lista = component.getObjects(zenlelixConst.ot_condotta, "Origine", a.getLinkName());
                if (!Equals(lista, null))
                    foreach (zenlelixObject item in lista)
                        if (_listTree.IndexOf(item.getVarS("Nome")) == -1)
                        {
                            if (isCondottaLinkToPozzetto((zenlelixCondotta)item, p))
                                return true;
                            // The recursive call already added this name as its first step, so
                            // this adds a duplicate, which the IndexOf test tolerates.
                            _listTree.Add(item.getVarS("Nome"));
                        }

                lista = component.getObjects(zenlelixConst.ot_condotta, "Recapito", a.getLinkName());
                if (!Equals(lista, null))
                    foreach (zenlelixObject item in lista)
                        if (_listTree.IndexOf(item.getVarS("Nome")) == -1)
                        {
                            if (isCondottaLinkToPozzetto((zenlelixCondotta)item, p))
                                return true;
                            _listTree.Add(item.getVarS("Nome"));
                        }
            }
            if (!Equals(b, null))
            {
                zenlelixObject[] lista = component.getObjects(zenlelixConst.ot_condotta, "Origine", b.getLinkName());
                if (!Equals(lista, null))
                    foreach (zenlelixObject item in lista)
                        if (_listTree.IndexOf(item.getVarS("Nome")) == -1)
                        {
                            if (isCondottaLinkToPozzetto((zenlelixCondotta)item, p))
                                return true;
                            _listTree.Add(item.getVarS("Nome"));
                        }
                lista = component.getObjects(zenlelixConst.ot_condotta, "Recapito", b.getLinkName());
                if (!Equals(lista, null))
                    foreach (zenlelixObject item in lista)
                        if (_listTree.IndexOf(item.getVarS("Nome")) == -1)
                        {
                            if (isCondottaLinkToPozzetto((zenlelixCondotta)item, p))
                                return true;
                            _listTree.Add(item.getVarS("Nome"));
                        }
            }
            // False means no chain of conduits through shared wells reaches p.
            return false;            
        }

        /// <summary>
        /// restituisce l'elemento di origine ricavandolo dalla stringa di tipo.Nome
        /// </summary>
        /// <param name="origine">stringa rappresantativa dell'orgine es.montante.m1</param>
        /// <returns>riferimento all'elemento se trovato null se non trovato</returns>
        public zenlelixElement getOrigine(string origine)
        {
            // "(non assegnato)" is the unassigned marker and maps to null without any lookup.
            if (origine.Equals("(non assegnato)"))
                return null;

            // The text must split on '.' into exactly two parts. "Montante.m1" works, but text
            // with no dot or with a name containing a dot yields null.
            string[] s = origine.Split(new char[] { '.' });
            if (s.Length != 2) return null;

            int tipo = 0;
            string nome = s[1];

            // Prefixes are compared case-sensitively. An unlisted prefix leaves tipo at 0, and the
            // method returns null.
            if (s[0].Equals("Montante"))
                tipo = zenlelixConst.ot_colonnamontante;
            else if (s[0].Equals("Generatore"))
                tipo = zenlelixConst.ot_generatorecalore;
            else if (s[0].Equals("Collettore"))
                tipo = zenlelixConst.ot_collettoreacqua;

            if (tipo != 0)
                return (zenlelixElement)component.getObject(tipo, "Nome", nome);
            return null;
        }
        /// <summary>
        /// restituisce l'elemento di recapito ricavandolo dalla stringa di tipo.Nome
        /// </summary>
        /// <param name="recapito">stringa rappresantativa del recapito es.collettore.c1</param>
        /// <returns>riferimento all'elemento se trovato null se non trovato</returns>
        public zenlelixElement getRecapito(string recapito)
        {
            // Uses the same parsing rules as getOrigine but recognises different prefixes: risers
            // are not accepted as a destination, and every sanitary fixture kind maps to the
            // single fixture type.
            if (recapito.Equals("(non assegnato)"))
                return null;

            string[] s = recapito.Split(new char[] { '.' });
            if (s.Length != 2) return null;

            int tipo = 0;
            string nome = s[1];

            if (s[0].Equals("Collettore"))
                tipo = zenlelixConst.ot_collettoreacqua;
            else if (s[0].Equals("Generatore"))
                tipo = zenlelixConst.ot_generatorecalore;
            else if (s[0].Length > 1 && s[0].Substring(0, 2).Equals("WC"))
                tipo = zenlelixConst.ot_wcsanitario;
            else if (s[0].Equals("Bidet"))
                tipo = zenlelixConst.ot_wcsanitario;
            else if (s[0].Equals("Lavabo"))
                tipo = zenlelixConst.ot_wcsanitario;
            else if (s[0].Equals("Vasca"))
                tipo = zenlelixConst.ot_wcsanitario;
            else if (s[0].Equals("Doccia"))
                tipo = zenlelixConst.ot_wcsanitario;
            else if (s[0].Equals("Lavello"))
                tipo = zenlelixConst.ot_wcsanitario;
            else if (s[0].Equals("Lavastoviglie"))
                tipo = zenlelixConst.ot_wcsanitario;
            else if (s[0].Length > 8 && s[0].Substring(0, 9).Equals("Lavatrice"))
                tipo = zenlelixConst.ot_wcsanitario;

            if (tipo != 0)
                return (zenlelixElement)component.getObject(tipo, "Nome", nome);
            return null;
        }
        /// <summary>
        /// Extends the base command set with five entries keyed by title, starting from an empty
        /// dictionary if the base returns null. Dictionary.Add throws ArgumentException if the base
        /// set already holds one of these titles.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> commands = base.getCommands();
            if (Equals(commands, null)) commands = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand cmd;
            // The first command targets this plant object through its own type and ID and appears
            // in the CAD view. The other four share cmd 6 and objID 1, differ only in target type,
            // title and icon, and appear in the list and edit views.
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 112;
            cmd.ot_type = zenlelixType();
            cmd.objID = ID;
            cmd.title = "Wizard";
            cmd.icon = 446;
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);
            // tabella 6.9
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 223;
            cmd.objID = 1;
            cmd.title = "Dichiarazione di conformità";
            cmd.icon = 264;
            cmd.bDataListView = true;
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);
            // boiler
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3093;
            cmd.objID = 1;
            cmd.title = "Boiler";
            cmd.icon = 76;
            cmd.bDataListView = true;
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);
            // autoclave
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3094;
            cmd.objID = 1;
            cmd.title = "Autoclave";
            cmd.icon = 1131;
            cmd.bDataListView = true;
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);
            // fabbisogno
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3101;
            cmd.objID = 1;
            cmd.title = "Fabbisogno";
            cmd.icon = 1047;
            cmd.bDataListView = true;
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);
            return commands;
        }
        /// <summary>
        /// Runs the three phases in order, each only if the previous one returned true. Later
        /// phases read values stored by earlier ones; for example, riser flows computed in phase A
        /// are added to well demands in phase B. Messages are cleared first, and the final line
        /// counts warnings and errors from every phase reached.
        /// </summary>
        public override List<zenlelixObjectMsgLink> calculate(int mode)
        {
            component.clearMessages();

            // calcolo calcolaReteSuperiore (fabbisogni impianto interno)
            component.addMessage("A) Calcolo fabbisogno portate impianto interno...");
            component.executeProcessLabel = "Calcolo fabbisogno portate impianto interno";
            component.executeProcess = 10;
            bool bRet = calcolaReteSuperiore();
            // calcolo calcolaReteInferiore
            if (bRet)
            {
                component.executeProcess = 50;
                component.executeProcessLabel = "Calcolo rete esterna di adduzione";
                component.addMessage("B) Calcolo rete esterna di adduzione...");
                bRet = calcolaReteInferiore();
                // calcolo calcolaPressioniReteSuperiore
                if (bRet)
                {
                    component.executeProcess = 80;
                    component.executeProcessLabel = "Calcolo pressioni agli utilizzatori";
                    component.addMessage("C) Calcolo pressioni agli utilizzatori...");
                    // The result of this last phase is not used further; the summary depends only
                    // on the message counts.
                    bRet = calcolaPressioniReteSuperiore();
                }               
            }
            // chiusura processo
            component.executeProcess = 100;
            component.executeProcessLabel = "";
            int wcnt = component.getCountMessages(zenlelixObjectMsgLink.Tipo.warning);
            int ecnt = component.getCountMessages(zenlelixObjectMsgLink.Tipo.error);
            if (wcnt > 0 || ecnt > 0)
                component.addWarning("WARNING("+wcnt+") ERROR("+ecnt+"): sono presenti warning/errori");
            else
                component.addWarning("Verifica eseguita");
 
            return component.messages;
        }
        /// <summary>
        /// Inizializzazione risultati del calcolo
        /// </summary>
        public void initRisultati()
        {
            // Zeroes the stored load units, and riser flows, on the cached arrays.
            // calcolaReteSuperiore sets montanti to null when it finishes, so after a completed
            // run the riser block is skipped. Arrays that were never loaded are skipped as well.
            if (!Equals(diramazioni, null))
            {
                for (int i = 1; i <= diramazioni.Length; i++)
                    diramazioni[i - 1].setVar("UC", 0);
            }
            if (!Equals(collettori, null))
            {
                for (int i = 1; i <= collettori.Length; i++)
                {
                    collettori[i - 1].setVar("UCf", 0);
                    collettori[i - 1].setVar("UCc", 0);
                }
            }
            if (!Equals(montanti, null))
            {
                for (int i = 1; i <= montanti.Length; i++)
                {
                    montanti[i - 1].setVar("UC", 0);
                    montanti[i - 1].setVar("Qo", 0);
                }
            }

        }
        /// <summary>
        /// calcolo rete superiore
        /// </summary>
        /// <returns></returns>
        public bool calcolaReteSuperiore()
        {
            // Loads branches, collectors, risers and wells into the fields. Without any branch the
            // phase returns false, and calculate then skips the other two phases.
            component.executeProcessLabel = "Inizializzazione";
            // acquisizione liste oggetti
            diramazioni = component.getObjects(zenlelixConst.ot_diramazione_carico, true);
            collettori = component.getObjects(zenlelixConst.ot_collettoreacqua);
            montanti = component.getObjects(zenlelixConst.ot_colonnamontante, false);
            pozzetti = component.getObjects(zenlelixConst.ot_pozzettoacquedotto, false);
            if (Equals(diramazioni, null))
            {
                component.addWarning("Non sono presenti diramazioni");
                return false;
            }
            else
            {
                component.addMessage("Numero di diramazioni: " + diramazioni.Length);
                if (!Equals(collettori, null))
                    component.addMessage("Numero di collettori: " + collettori.Length);
                
                component.executeProcessLabel = "Inizializza pozzetti";
                // Intake wells restart with zero flow, and delivery wells with zero flow and head,
                // so this run's sums do not build on older results.
                if (!Equals(pozzetti, null))
                {
                    for (int i = 1; i <= pozzetti.Length; i++)
                    {
                        zenlelixPozzettoAcquedotto pozzetto = (zenlelixPozzettoAcquedotto)pozzetti[i - 1];
                        if (pozzetto.Funzione.Equals("presa")) pozzetto.setVar("Q", 0);
                        if (pozzetto.Funzione.Equals("erogazione")) { pozzetto.setVar("H", 0); pozzetto.setVar("Q", 0); }
                    }
                }

                component.executeProcessLabel = "Calcolo Q montanti";
                double UCtm = 0;
                double Qtotm = 0;
                if (!Equals(montanti, null))
                {
                    // Each riser's UC is rebuilt from zero as the sum over the branches whose
                    // Origine is that riser. Cold-water branches take UCf and hot-water branches
                    // take UCc; for example, two branches with 3.5 and 2.0 give UC 5.5. A branch
                    // of any other Tipo keeps its earlier UC, which is still added.
                    for (int i = 1; i <= montanti.Length; i++)
                    {
                        zenlelixColonnaMontante montante = (zenlelixColonnaMontante)montanti[i - 1];
                        montante.UC = 0;
                        zenlelixObject[] dims = component.getObjects(zenlelixConst.ot_diramazione_carico, "Origine", montante.getLinkName());
                        if (!Equals(dims, null))
                        {
                            for (int j = 1; j <= dims.Length; j++)
                            {
                                zenlelixDiramazioneCarico dim = (zenlelixDiramazioneCarico)dims[j - 1];
                                if (dim.Tipo.Equals("acqua fredda")) dim.UC = dim.getImpiantoProperty("UCf");
                                else if (dim.Tipo.Equals("acqua calda")) dim.UC = dim.getImpiantoProperty("UCc");
                                montante.UC += dim.UC;
                                component.executeProcessLabel = "Calcolo Q montanti "+i+"/"+montanti.Length;
                            }
                        }
                        UCtm += montante.UC;
                        Qtotm += montante.Qo;
                        dims = null;
                    }
                    component.addMessage("Numero di montanti: " + montanti.Length + " UC totale[l/s]: " + UCtm.ToString("0.##") + " Q[l/s]: " + Qtotm);
                }

                // The collector list is fetched again here. Collector load is kept per water type:
                // cold in UCf and hot in UCc, summed from the branches that start at the
                // collector.
                collettori = component.getObjects(zenlelixConst.ot_collettoreacqua, false);
                component.executeProcessLabel = "Calcolo Q collettori";
                double UCtf = 0;
                double UCtc = 0;
                Qtotm = 0;
                if (!Equals(collettori, null))
                {
                    for (int i = 1; i <= collettori.Length; i++)
                    {
                        zenlelixCollettoreAcqua collettore = (zenlelixCollettoreAcqua)collettori[i - 1];
                        collettore.UCf = 0;
                        collettore.UCc = 0;                        
                        zenlelixObject[] dims = component.getObjects(zenlelixConst.ot_diramazione_carico, "Origine", collettore.getLinkName());
                        if (!Equals(dims, null))
                        {
                            for (int j = 1; j <= dims.Length; j++)
                            {
                                zenlelixDiramazioneCarico dim = (zenlelixDiramazioneCarico)dims[j - 1];
                                if (dim.Tipo.Equals("acqua fredda"))
                                {
                                    dim.UC = dim.getImpiantoProperty("UCf");
                                    collettore.UCf += dim.UC;
                                }
                                else if (dim.Tipo.Equals("acqua calda"))
                                {
                                    dim.UC = dim.getImpiantoProperty("UCc");
                                    collettore.UCc += dim.UC;
                                }
                                component.executeProcessLabel = "Calcolo Q collettori " + i + "/" + collettori.Length;
                            }
                        }
                        UCtf += collettore.UCf;
                        UCtc += collettore.UCc;
                        Qtotm += collettore.Qo;
                        dims = null;
                    }
                    component.addMessage("Numero di collettori: " + collettori.Length + " UC totale[l/s]: " + (UCtf+UCtc).ToString("0.##") + " Q[l/s]: " + Qtotm);
                }

                generatori = component.getObjects(zenlelixConst.ot_generatorecalore, false);
                component.executeProcessLabel = "Calcolo Q generatori";
                UCtm = 0;
                Qtotm = 0;
                if (!Equals(generatori, null))
                {
                    // Generators sum the branches that start at them. Only hot-water branches have
                    // their UC refreshed from UCc here; other branches add their existing UC.
                    for (int i = 1; i <= generatori.Length; i++)
                    {
                        zenlelixGeneratoreCalore generatore = (zenlelixGeneratoreCalore)generatori[i - 1];
                        generatore.UC = 0;
                        zenlelixObject[] dims = component.getObjects(zenlelixConst.ot_diramazione_carico, "Origine", generatore.getLinkName());
                        if (!Equals(dims, null))
                        {
                            for (int j = 1; j <= dims.Length; j++)
                            {
                                zenlelixDiramazioneCarico dim = (zenlelixDiramazioneCarico)dims[j - 1];
                                if (dim.Tipo.Equals("acqua calda")) dim.UC = dim.getImpiantoProperty("UCc");
                                generatore.UC += dim.UC;
                                component.executeProcessLabel = "Calcolo Q generatori " + i + "/" + generatori.Length;
                            }
                        }
                        UCtm += generatore.UC;
                        Qtotm += generatore.Qo;
                        dims = null;
                    }
                    component.addMessage("Numero di generatori: " + generatori.Length + " UC totale[l/s]: " + UCtm.ToString("0.##") + " Q[l/s]: " + Qtotm);
                }

                // calcolo portate diramazioni
                if (!Equals(diramazioni, null))
                {
                    // For a branch still at UC 0, the destination is looked up by type and ID, and
                    // if it is a collector, that collector's cold-water UCf becomes the branch's
                    // UC. A branch whose Origine text starts with "Pozzetto" then writes its UC
                    // into that well's Q, replacing any earlier value.
                    for (int i = 1; i <= diramazioni.Length; i++)
                    {
                        zenlelixDiramazioneCarico diramazione = (zenlelixDiramazioneCarico)diramazioni[i - 1];
                        if (diramazione.UC == 0)
                        {
                            IZenlelixElementoImpianto a = diramazione.getRecapito();
                            zenlelixObject o = component.getObject(a.zenlelixType(), "ID", a.getObjID().ToString());
                            if (!Equals(o, null))
                                if (o.zenlelixType() == zenlelixConst.ot_collettoreacqua)
                                    diramazione.UC = o.getVarD("UCf");
                            
                        }
                        if (diramazione.Origine.StartsWith("Pozzetto"))
                        {
                            IZenlelixElementoImpianto a = diramazione.getOrigine();
                            zenlelixObject o = component.getObject(a.zenlelixType(), "ID", a.getObjID().ToString());
                            if (!Equals(o, null))
                                o.setVar("Q", diramazione.UC);
                            
                        }
                    }
                }
                    
                // calcolo portate e verifica diramazioni
                if (!Equals(diramazioni, null))
                {
                    for (int i = 1; i <= diramazioni.Length; i++)
                    {
                        zenlelixDiramazioneCarico diramazione = (zenlelixDiramazioneCarico)diramazioni[i - 1];
                        // calcolo
                        diramazione.Qo = selviRen.libf_QBianche.calcQDiramazione(diramazione.UC);
                        diramazione.setVar("V", selviRen.libf_QBianche.calcVmaxDiramazione(diramazione.Qo, diramazione.diametro));
                        // verifica tubazioni
                        zenlelixVerifica zenlelixVerificaUt = diramazione.getVerifica();
                        if (!Equals(zenlelixVerificaUt, null)) 
                            if (!zenlelixVerificaUt.bResult) 
                                component.addWarning("Warning: " + diramazione.getLinkName() + " " + zenlelixVerificaUt.status, diramazione.zenlelixType(), diramazione.ID);
                        component.executeProcessLabel = "Verifica diramazioni " + i + "/" + diramazioni.Length;
                    }
                }
                // verifica montanti
                if (!Equals(montanti, null))
                {
                    for (int i = 1; i <= montanti.Length; i++)
                    {
                        zenlelixColonnaMontante montante = (zenlelixColonnaMontante)montanti[i - 1];
                        // calcolo
                        montante.Qo = selviRen.libf_QBianche.calcQDiramazione(montante.UC);
                        montante.setVar("V", selviRen.libf_QBianche.calcVmaxDiramazione(montante.Qo, montante.diametro));
                        // verifica 
                        zenlelixVerifica zenlelixVerificaUc = montante.getVerifica();
                        if (!Equals(zenlelixVerificaUc, null)) 
                            if (!zenlelixVerificaUc.bResult) 
                                component.addWarning("Warning: " + montante.getLinkName() + " " + zenlelixVerificaUc.status, montante.zenlelixType(), montante.ID);
                        component.executeProcessLabel = "Verifica montanti " + i + "/" + montanti.Length;
                    }
                }
                // Clearing the field hides this list from initRisultati. calcolaReteInferiore
                // loads its own riser list.
                montanti = null;
                return true;
            }
        }
        /// <summary>
        /// Returns false only when there are no wells or the network solver throws. When no intake
        /// well exists, the method still returns true but solves nothing.
        /// </summary>
        public bool calcolaReteInferiore()
        {
            // acquisizione condotte
            condotte = component.getObjects(zenlelixConst.ot_condotta);
            // Conduits and wells are reloaded here rather than reused from the first phase.
            pozzetti = component.getObjects(zenlelixConst.ot_pozzettoacquedotto);
            if (Equals(pozzetti, null) || pozzetti.Length == 0)
            {
                component.addError("Error: Non sono presenti pozzetti impossibile calcolare la rete inferiore");
                return false;
            }
            // A local riser list, separate from the field of the same name, which is null after
            // the first phase.
            zenlelixObject[] montanti = component.getObjects(zenlelixConst.ot_colonnamontante);
            // calcola Q colonne montanti e assegna al pozzetto di origine
            component.executeProcessLabel = "Assegna Q montanti ai pozzetti";
            if (!Equals(montanti, null))
            {
                int i = 1;
                // Adds each riser's Qo to the Q of its origin well. A well feeding two risers with
                // 0.4 and 0.6 l/s gets 1.0 added to its current Q. The origin messages here are
                // added as errors, so they count in the error total, and a well that is not a
                // delivery well still receives the flow.
                while (i <= montanti.Length)
                {
                    zenlelixColonnaMontante montante = (zenlelixColonnaMontante)montanti[i - 1];
                    zenlelixPozzettoAcquedotto pozzetto = montante.getOrigine();
                    if (Equals(pozzetto, null))
                    {
                        component.addError("Warning: la colonna montante " + montante.Nome + " non ha un origine valida");
                    }
                    else
                    {
                        if (!pozzetto.Funzione.Equals("erogazione"))
                            component.addError("Warning: la colonna montante " + montante.Nome + " ha come origine un pozzetto non di erogazione");
                        pozzetto.Q += montante.Qo;
                    }
                    i++;
                }
            }
            // calcola caduta piezometrica sulle linee

            // cicla sugli elementi di origine
            zenlelixObject[] pozzo = component.getObjects(zenlelixConst.ot_pozzettoacquedotto, "Funzione", "presa");
            if (!Equals(pozzo, null))
            {
                component.addMessage("Numero di linee: " + pozzo.Length);
                for (int i = 1; i <= pozzo.Length; i++)
                {
                    int linkTratto = 0;
                    zenlelixPozzettoAcquedotto pozzRifer = (zenlelixPozzettoAcquedotto)pozzo[i - 1];
                    // Reports the head of the intake well, which becomes the fixed-head node of
                    // this line's network.
                    component.addMessage("Linea(" + pozzRifer.Nome + "): H[mca]=" + pozzRifer.H.ToString("0.##"));
                    component.executeProcessLabel = "Calcolo linea: " + pozzRifer.Nome;
                    selviRen.AcqNet acqnet = new selviRen.AcqNet(true);
                    // scandisce le condotta
                    double df = 100;
                    if (!Equals(condotte, null))
                    {
                        for (int j = 1; j <= condotte.Length; j++)
                        {
                            zenlelixCondotta condotta = (zenlelixCondotta)condotte[j - 1];
                            // The visited list must be empty before each top-level connectivity
                            // test. Otherwise, names left from the previous conduit would hide
                            // parts of the network.
                            _listTree.Clear();
                            if (isCondottaLinkToPozzetto(condotta, pozzRifer))
                            {
                                int linkIniTratto = 0;
                                int linkEndTratto = 0;
                                zenlelixPozzettoAcquedotto pozzOrig = (zenlelixPozzettoAcquedotto)component.getElementoByLinkName(
                                    new int[] { zenlelixConst.ot_pozzettoacquedotto }, condotta.Origine);
                                if (!Equals(pozzOrig, null))
                                {
                                    // An intake well becomes a node with fixed head H through
                                    // addNodoH; a delivery well becomes a node with demand Q
                                    // through addNodoQ. The returned node number is stored in the
                                    // well's Link.
                                    if (pozzOrig.Funzione.Equals("presa"))
                                    {
                                        linkIniTratto = acqnet.addNodoH(pozzOrig.X, pozzOrig.Y, pozzOrig.Z, pozzOrig.H, df, pozzOrig.Nome + "["+ pozzOrig.Funzione+ "]");
                                        pozzOrig.Link = linkIniTratto.ToString();
                                    }
                                    else if (pozzOrig.Funzione.Equals("erogazione"))
                                    {
                                        linkIniTratto = acqnet.addNodoQ(pozzOrig.X, pozzOrig.Y, pozzOrig.Z, pozzOrig.Q, df, pozzOrig.Nome + "[" + pozzOrig.Funzione + "]");
                                        pozzOrig.Link = linkIniTratto.ToString();
                                    }
                                }
                                zenlelixPozzettoAcquedotto pozzRecap = (zenlelixPozzettoAcquedotto)component.getElementoByLinkName(
                                    new int[] { zenlelixConst.ot_pozzettoacquedotto }, condotta.Recapito);
                                if (!Equals(pozzRecap, null))
                                {
                                    if (pozzRecap.Funzione.Equals("presa"))
                                    {
                                        linkEndTratto = acqnet.addNodoH(pozzRecap.X, pozzRecap.Y, pozzRecap.Z, pozzRecap.H, df, pozzRecap.Nome + "[" + pozzRecap.Funzione + "]");
                                        pozzRecap.Link = linkEndTratto.ToString();
                                    }
                                    else if (pozzRecap.Funzione.Equals("erogazione"))
                                    {
                                        linkEndTratto = acqnet.addNodoQ(pozzRecap.X, pozzRecap.Y, pozzRecap.Z, pozzRecap.Q, df, pozzRecap.Nome + "[" + pozzRecap.Funzione + "]");
                                        pozzRecap.Link = linkEndTratto.ToString();
                                    }
                                }
                                // se non ha trovato i pozzetti di origine e recapito ma solo la polilinea
                                // prende come elemento di origine e recapito il primo e l'ultimo della polilinea della condotta in questione
                                if (linkIniTratto == 0)
                                    linkIniTratto = acqnet.addNodoQ(zenlelixRappresentazioneMultiLinea.getFirstVertex(condotta), 0, df, "*");
                                // A node number of 0 means no node was created for that end,
                                // either because no well matched or because its Funzione was
                                // neither value. Such ends get a zero-demand node, labelled "*",
                                // at the first or last vertex of the conduit's polyline.
                                if (linkEndTratto == 0)
                                    linkEndTratto = acqnet.addNodoQ(zenlelixRappresentazioneMultiLinea.getLastVertex(condotta), 0, df, "*");
                                // aggiunge il tratto di condotta
                                linkTratto = acqnet.addTratto(linkIniTratto, linkEndTratto, condotta.Lunghezza, condotta.diametro / 1000, condotta.spessore / 1000, 0.002, 0);
                                // The segment number returned by addTratto is stored in Link so
                                // results can be read back after solving. Diameter and thickness
                                // were divided by 1000 when passed.
                                condotta.Link = linkTratto.ToString();
                                component.addMessage("Condotta: " + condotta.Nome);
                            }
                            else
                                condotta.Link = "";
                        }
                    }
                    // A line with no connected conduits is not solved and writes no results.
                    if (acqnet.Tratti.Count > 0)
                    {
                        try
                        {
                            // Any solver exception aborts the whole calculation. The current
                            // line's log is still saved, and later lines are not processed.
                            acqnet.Calculate();
                        }
                        catch (Exception ex)
                        {
                            component.addError("Errore interno di calcolo: " + ex.Message);
                            acqnet.saveLog(component.getTempPath() + component.getActiveFileName(2) + "_line" + i + ".dat");
                            return false;
                        }

                        // The log file name includes the line index, so each line's network is
                        // saved to its own file in the temp folder.
                        acqnet.saveLog(component.getTempPath() + component.getActiveFileName(2) + "_line" + i + ".dat");

                        if (!Equals(condotte, null))
                        {
                            for (int j = 1; j <= condotte.Length; j++)
                            {
                                zenlelixCondotta condotta = (zenlelixCondotta)condotte[j - 1];
                                // Only conduits given a segment in this line's network are
                                // updated; every other conduit had Link set to an empty string
                                // above.
                                if (!condotta.Link.Equals(""))
                                {
                                    // Convert.ToInt16 limits the parsed segment number to 32767.
                                    int cntTratto = Convert.ToInt16(condotta.Link);
                                    condotta.HIni = acqnet.getTrattoHIni(cntTratto);
                                    condotta.HEnd = acqnet.getTrattoHEnd(cntTratto);
                                    // DH is end head minus start head; for example, HIni 40 and
                                    // HEnd 37.5 give -2.5.
                                    condotta.DH = condotta.HEnd - condotta.HIni;
                                    condotta.Qo = acqnet.getTrattoQ(cntTratto);
                                    condotta.setVar("V", acqnet.getTrattoV(cntTratto));
                                    zenlelixPozzettoAcquedotto pozzetto = (zenlelixPozzettoAcquedotto)component.getElementoByLinkName(
                                        new int[] { zenlelixConst.ot_pozzettoacquedotto }, condotta.Origine);
                                    // An intake well at the origin takes the conduit's computed
                                    // flow. A delivery well takes the start head when it is the
                                    // origin and the end head when it is the destination. When
                                    // several conduits share a well, the last one processed sets
                                    // its value.
                                    if (!Equals(pozzetto, null))
                                        if (pozzetto.Funzione.Equals("presa"))
                                            pozzetto.setVar("Q", condotta.Qo);
                                        else if (pozzetto.Funzione.Equals("erogazione"))
                                            pozzetto.setVar("H", condotta.HIni);
                                    pozzetto = (zenlelixPozzettoAcquedotto)component.getElementoByLinkName(
                                        new int[] { zenlelixConst.ot_pozzettoacquedotto }, condotta.Recapito);
                                    if (!Equals(pozzetto, null))
                                        if (pozzetto.Funzione.Equals("erogazione"))
                                            pozzetto.setVar("H", condotta.HEnd);
                                }
                            }
                        }
                    }
                    acqnet = null;
                }   
                // Riser start heads are copied only from delivery wells that were placed in a
                // network, as shown by a non-empty Link. This pass runs only when at least one
                // intake well was found.
                if (!Equals(montanti, null))
                {
                    int i=1;
                    while (i <= montanti.Length)
                    {
                        zenlelixColonnaMontante montante = (zenlelixColonnaMontante)montanti[i - 1];
                        zenlelixPozzettoAcquedotto pozzetto = montante.getOrigine();
                        if (Equals(pozzetto, null))
                        {
                            component.addError("Warning: la colonna montante " + montante.Nome + " non ha un origine valida");
                        }
                        else
                        {
                            if (!pozzetto.Funzione.Equals("erogazione"))
                                component.addError("Warning: la colonna montante " + montante.Nome + " ha come origine un pozzetto non di erogazione");
                            else if (!pozzetto.Link.Equals("")) montante.HIni = pozzetto.H;
                        }
                        i++;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Always returns true, so failures appear only as warnings. For each fixture, fetched by
        /// index as in check, Pf and Pc are refreshed from the plant properties before getVerifica
        /// is called.
        /// </summary>
        public bool calcolaPressioniReteSuperiore()
        {
            component.executeProcessLabel = "Verifica pressioni alle utenze";

            int cnt = component.getDataCount(zenlelixConst.ot_wcsanitario);
            for (int i = 1; i <= cnt; i++)
            {
                zenlelixIdrosanitario item = (zenlelixIdrosanitario)component.getObject(zenlelixConst.ot_wcsanitario, i, true);
                // calcola pressioni minime
                item.Pf = item.getImpiantoProperty("Pf");
                item.Pc = item.getImpiantoProperty("Pc");
                // verifica pressioni minime
                zenlelixVerifica zenlelixVerificaUc = item.getVerifica();
                component.executeProcessLabel = "Verifica pressioni alle utenze: " + i + "/" + cnt;
                if (!Equals(zenlelixVerificaUc, null)) 
                    if (!zenlelixVerificaUc.bResult) 
                        component.addWarning("Warning: " + item.getLinkName() + " " + zenlelixVerificaUc.status, item.zenlelixType(), item.ID);
            }
            return true;
        }
        #region proprieta pubbliche
        [Category(catElementi)]
        [Description("Numero di unità ACS")]
        public int ACS
        {
            // Each read counts generators and stores the count in the variable store through
            // setVarI, whose return value is the result. The other count properties below follow
            // the same pattern.
            get { 
                int cnt = component.getDataCount(zenlelixConst.ot_generatorecalore);
                return setVarI("ACS", cnt);
            }
        }
        [Category(catElementi)]
        [Description("Numero di colonne montanti")]
        public int Montanti
        {
            get
            {
                int cnt = component.getDataCount(zenlelixConst.ot_colonnamontante);
                return setVarI("Montanti", cnt);
            }
        }
        [Category(catElementi)]
        [Description("Numero di collettori di distribuzione")]
        public int Collettori
        {
            get
            {
                int cnt = component.getDataCount(zenlelixConst.ot_collettoreacqua);
                return setVarI("Collettori", cnt);
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catElementi)]
        [Description("Lunghezza delle diramazioni")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Diramazioni
        {
            get
            {
                // Returns the second entry of the statistics array for the branch field
                // lunghezza_calc. With a null array or fewer than two entries, it stores and
                // returns 0.
                double[] a = component.getStatisticData2(zenlelixConst.ot_diramazione_carico,"lunghezza_calc");
                if (!Equals(a, null) && a.Length>1)
                    return setVarD("Diramazioni", a[1]);
                return setVarD("Diramazioni", 0);
            }
        }
        [Category(catElementi)]
        [Description("Numero di sanitari")]
        public int Sanitari
        {
            get
            {
                int cnt = component.getDataCount(zenlelixConst.ot_wcsanitario);
                return setVarI("Sanitari", cnt);
            }
        }
        [Category(catElementi)]
        [Description("Numero di WC")]
        public int WC
        {
            get
            {
                // The LIKE pattern counts fixtures whose Tipo starts with "WC", matching the
                // prefix test in getRecapito.
                int cnt = component.getDataCount(zenlelixConst.ot_wcsanitario, "Tipo LIKE 'WC%'");
                return setVarI("WC", cnt);
            }
        }
        [Category(catElementi)]
        [Description("Numero di lavabi")]
        public int Lavabi
        {
            get
            {
                int cnt = component.getDataCount(zenlelixConst.ot_wcsanitario, "Tipo LIKE 'Lavabo%'");
                return setVarI("Lavabi", cnt);
            }
        }
        [SdM(uSdM.mca, uSdM.mca)]
        [Category("D) Calcolo")]
        [Description("Pressione minima all'apparecchio")]
        public double Pmin
        {
            // Stored in the variable store. init treats 0 as unset and replaces it with 5.
            get
            {
                return getVarD("Pmin");
            }
            set
            {
                setVar("Pmin", value);
            }
        }
        [SdM(uSdM.mca, uSdM.mca)]
        [Category("D) Calcolo")]
        [Description("Pressione massima all'apparecchio")]
        public double Pmax
        {
            // init replaces a value of 0 with 10.
            get
            {
                return getVarD("Pmax");
            }
            set
            {
                setVar("Pmax", value);
            }
        }
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [Category("D) Calcolo")]
        [DisplayName("Vmax diramazioni")]
        [Description("Velocità massima nelle diramazioni")]
        public double VmaxDir
        {
            // Read by the branch verification through the variable store. init replaces a value of
            // 0 with 1.5.
            get
            {
                return getVarD("VmaxDir");
            }
            set
            {
                setVar("VmaxDir", value);
            }
        }
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [Category("D) Calcolo")]
        [DisplayName("Vmax montanti")]
        [Description("Velocità massima nelle montanti")]        
        public double VmaxCol
        {
            get
            {
                return getVarD("VmaxCol");
            }
            set
            {
                setVar("VmaxCol", value);
            }
        }
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [Category("D) Calcolo")]
        [DisplayName("Vmax adduzioni")]
        [Description("Velocità massima nelle adduzioni")]
        public double VmaxAdd
        {
            get
            {
                return getVarD("VmaxAdd");
            }
            set
            {
                setVar("VmaxAdd", value);
            }
        }
        #endregion

        /// <summary>
        /// Draws the child elements, not the plant itself, and only when the mode asks for
        /// children. For each access entry of this type, drawmode 0 requires bDrawShow and drawmode
        /// 1 requires bDraw3DShow. Every object of the entry's type is then drawn on a layer named
        /// after its list name, with a new mode that carries the entry's own child and container
        /// flags.
        /// </summary>
        public override void draw(zenlelixDrawMode mode)
        {
            if (mode.bShowChildreen == false) return;
            List<zenlelixObjectAccess> coa = component.getAccessObject(zenlelixType());
            if (Equals(coa, null)) return;
            for (int j = 1; j <= coa.Count; j++)
            {
                zenlelixObjectAccess oa = coa[j - 1];
                if (!oa.bDrawShow && mode.drawmode == 0) continue;
                if (!oa.bDraw3DShow && mode.drawmode == 1) continue;
                // component.getDataCount is evaluated again on each iteration of this loop.
                for (int i = 1; i <= component.getDataCount(oa.ot_type); i++)
                {
                    zenlelixObject child = component.getObject(oa.ot_type, i);
                    mode.cadView.changeLayer(child.objectListName());
                    zenlelixDrawMode m = new zenlelixDrawMode(mode.cadView, 4, oa.bShowChildreen, oa.bShowContainer);
                    child.draw(m);
                }
            }
        }

        /// <summary>
        /// Cached wizard data, created by getWizardData and replaced by setWizardData.
        /// </summary>
        public zenlelixWizardDataImpIdr _data = null;
    }
}
