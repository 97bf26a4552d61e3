/*
 * Models a gas installation: it exposes the gas properties read from a selected typology, checks
 * the project elements, and builds and solves a pipe network from pipes, risers and branches.
 * check goes through every element of a fixed list of types and collects warnings and progress in
 * the component's shared message list and progress fields. calculate loads the element arrays into
 * the instance fields, turns each pipe, riser floor and branch into nodes and segments of an
 * ImpGasNet, and solves it. It then writes velocities, pressure drops and flows back onto the
 * elements and compares each consumer's total drop with dpmax. initRisultati acts only on the
 * arrays left by an earlier calculate, and the gas constants are set on static ImpGasNet fields
 * before the network is built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;

using selneNor;
using selneNor.core;
using selviRen;

namespace selneNor
{
    /// <summary>
    /// Classe relativa all'impianto gas
    /// </summary>
    public class zenlelixImpiantoGas : zenlelixImpianto
    {
        /// <summary>
        /// Category names that group these properties in the property grid; catGas covers the gas
        /// inputs and catRisultati the Verifica result.
        /// </summary>
        const string catGas = "G) Gas";
        const string catRisultati = "R) Risultati";

        /// <summary>
        /// Element arrays are filled by calculate and kept after it returns; they stay null before
        /// the first calculate, and every use checks them for null.
        /// </summary>
        private zenlelixObject[] piani = null;
        private zenlelixObject[] generatori = null;
        private zenlelixObject[] utenze = null;
        private zenlelixObject[] condotte = null;
        private zenlelixObject[] montanti = null;
        private zenlelixObject[] pozzetti = null;
        private zenlelixObject[] diramazioni = null;


        /// <summary>
        /// Inizializza la classe alla posizione 0
        /// </summary>
        /// <param name="component"></param>
        public zenlelixImpiantoGas(zenlelixComponent component)
			: base(component, 0)
        {
        }

        /// <summary>
        /// Inizializza la classe alla posizione index
        /// </summary>        
        /// <param name="component"></param>
        /// <param name="index"></param>
        public zenlelixImpiantoGas(zenlelixComponent component, int index)
            : base(component, index)
        {
            // Called after the base constructor, so the dpmax default below is applied to the new
            // object.
            init();
        }



        #region Inizializzazione e funzioni di base
        /// <summary>
        /// Inizializza la classe
        /// </summary>
        public override void init()
        {
            base.init();

            // A dpmax of 0 is treated as unset and replaced with 2, the value listed for LPG
            // mixtures in the dpmax description; any nonzero value the user entered is left as is.
            if (dpmax == 0) dpmax = 2;
        }



        /// <summary>
        /// Funzione di richiesta del nome di questa classe
        /// </summary>
        /// <returns>Il nome dell' oggetto</returns>
        public override string objectName()
        {
            // Fixed type name; objectListName returns the plural form, which check puts in its
            // per-type count messages.
            return "ImpiantoGas";
        }

        /// <summary>
        /// Funzione di richiesta del nome di questa lista di oggetti
        /// </summary>
        /// <returns>Il nome dell' oggetto</returns>
        public override string objectListName()
        {
            return "ImpiantiGas";
        }

        /// <summary>
        /// Funzione di richiesta del tipo di questa classe
        /// </summary>
        /// <returns>Il tipo dell' oggetto</returns>
        public override int zenlelixType()
        {
            return (int)objectsType.gImpGas;
        }

        /// <summary>
        /// Funzione di richiesta dell'indice dell' icona relativa al tipo di oggetto
        /// </summary>
        /// <param name="mode">Indica quale icona ritorare (Calcolata/Standard)</param>
        /// <returns>Indice dell' icona relativa als' oggetto</returns>
        public override int getIcon(int mode)
        {
            // The same icon index is returned whatever mode is passed.
            return 451;
        }
        #endregion

        /// <summary>
        /// Apre la finestra di ricerca di una variabile
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="varname">Nome della variabile da richiedere</param>
        /// <param name="value">Valore della variabile</param>
        /// <returns></returns>
        public override string find(object sender, string varname, string value)
        {
            // Only the "Gas" variable opens a picker, filtered to typologies of category
            // 'Sostanze.gas'; if nothing is picked it returns the empty string, and any other
            // variable name gets its current value back unchanged.
            if (varname.Equals("Gas"))
            {
                zenlelixObject tmp = zenlelixActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona tipo di gas", 208, "Categoria='Sostanze.gas'", true, component.getCmpArchivio("tipologie"), false);
                if (tmp != null) return tmp.getName();
                return "";
            }
            else
                return value;
        }

        
        /// <summary>
        /// Funzione di pre-calcolo dell' impianto
        /// </summary>
        /// <param name="mode">Indica quali controlli fare</param>
        /// <returns>Stringa con i risultati</returns>
        public override List<zenlelixObjectMsgLink> check(int mode)
        {
            // The order of this array sets the order in which elements are checked and in which
            // their count messages appear.
            int[] types = 
            {
                (int)objectsType.ConsegnaGas,
                (int)objectsType.SerbatoioGas,
                (int)objectsType.Diramazione,
                (int)objectsType.ColonnaMontanteGas,
                (int)objectsType.CondottaGas,
                (int)objectsType.Tee,
                (int)objectsType.generatoreCalore,
                (int)objectsType.Utenza
            };

            int i, j, k, l, tot;
            component.executeProcessLabel = "Check elementi";
            component.executeProcess = 10;
            component.clearMessages();


            // The total is counted first so the progress label can show "i/tot" while elements are
            // visited.
            tot = 0;
            for (j = 1; j <= types.Length; j++)
                tot += component.getDataCount(types[j - 1]);


            zenlelixDrawMode drawMode = new zenlelixDrawMode();
            i = 0;
            for (j = 1; j <= types.Length; j++)
            {
                k = component.getDataCount(types[j - 1]);

                for (l = 1; l <= k; l++)
                {
                    // Element indices are 1-based, which is why the loops run from 1 to the count.
                    zenlelixProduct p = (zenlelixProduct)component.getObject(types[j - 1], l, true);
                    // Disabled elements are skipped before i is incremented, so i can end below
                    // tot. For example, with tot 10 and 2 disabled, i stops at 8 and the progress
                    // stops at 10 + 8/10*70 = 66.
                    if (p.Disabilitato)
                        continue;

                    zenlelixCheck chack = p.getCheck(zenlelixObject.checkMode.verify);
                    if (!object.Equals(chack, null))
                        if (!chack.bResult)
                            component.addWarning("Warning: " + p.getTooltip(drawMode) + " " + chack.status, p.zenlelixType(), p.ID);

                    i++;
                    component.executeProcessLabel = "Check elementi (" + i + "/" + tot + ")";
                    // Maps progress onto 10..80: 10 + i/tot*70. For example, i=5 and tot=10 gives
                    // 45. When tot is 0 the inner loop never runs, so there is no division by
                    // zero.
                    component.executeProcess = 10 + Convert.ToInt16(Convert.ToDouble(i) / tot * 100 * 0.7);
                }

                
                // k counts every element of the type, disabled ones included.
                if (k > 0) component.addMessage(component.getObject(types[j - 1]).objectListName() + " n." + k);
            }


            // Exactly one supply point is required: zero, or two or more deliveries and tanks
            // together, give the same warning. The count includes disabled elements.
            k = component.getDataCount((int)objectsType.ConsegnaGas) + component.getDataCount((int)objectsType.SerbatoioGas);
            component.executeProcessLabel = "Check consegna(" + k + ")";
            if (k != 1) component.addWarning("Warning: deve esistere una consegna o un serbatoio");


            // Because the messages were cleared at the start, these counts cover only this check
            // run. The final summary is added as a warning even when the check passes.
            int warnings = component.getCountMessages(zenlelixObjectMsgLink.Tipo.warning);
            int errors = component.getCountMessages(zenlelixObjectMsgLink.Tipo.error);
			if (warnings > 0 || errors > 0)
				component.addWarning("WARNING(" + warnings + ") ERROR(" + errors + "): prima di effettuare il calcolo modificare gli elementi di progetto");
			else
				component.addWarning("Controllo elementi di progetto superato");

            component.executeProcessLabel = "Controllo effettuato";        
            component.executeProcess = 100;
            return component.messages;
        }

        /// <summary>
        /// Resets "Qo" to 0 on the pipes, branches and risers loaded by the last calculate; before
        /// any calculate all three arrays are null and nothing happens.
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

        /// <summary>
        /// Funzione di calcolo dell' impianto
        /// </summary>
        /// <param name="mode">Indica quali calcoli fare</param>
        /// <returns>Stringa con i risultati</returns>
        public override List<zenlelixObjectMsgLink> calculate(int mode)
        {
            // Clearing here drops any check messages, so the error and warning counts at the end
            // refer to this calculation only.
            component.clearMessages();
            component.addMessage("#GAS");            
            // Each gas property read looks up the typology again and stores the value through
            // setVarD.
            component.addMessage(Gas);
            component.addMessage("Densità: " + ro);
            component.addMessage("Potere calorifico superiore: " + Hs);
            component.addMessage("Potere calorifico inferiore: " + Hi);
            component.addMessage("Viscosità cinematica: " + nic);


            component.addMessage("#CALCOLO FABBISOGNO PORTATE DI GAS");

            component.executeProcessLabel = "Calcolo fabbisogno portate di gas";
            component.executeProcess = 10;

            
            // The same L0 value is passed to every node added to the network.
            double L0 = 0.1;
            // Counts the pipes whose origin is a delivery or a tank; each one adds a supply node.
            int num_linee = 0;
            string verifica = "OK";

            zenlelixEdificio drGas = (zenlelixEdificio)component.getMainObject();

            // The arrays are kept in fields so the result loops below, and initRisultati, can
            // reach the same elements.
            piani = component.getObjects((int)objectsType.Piano, false);
            condotte = component.getObjects((int)objectsType.CondottaGas, true);
            diramazioni = component.getObjects((int)objectsType.Diramazione, true);
            montanti = component.getObjects((int)objectsType.ColonnaMontanteGas, false);
            generatori = component.getObjects((int)objectsType.generatoreCalore, false);
            utenze = component.getObjects((int)objectsType.Utenza, false);

            // The log file is the temp path plus the active file name plus "_gas.dat". It is
            // started before the network is built and saved after Calculate, so it covers the
            // whole solve.
            Log.init(component.getTempPath() + component.getActiveFileName(zenlelixComponent.percorsi.fileName) + "_gas.dat", true);
            Log.start();
            ImpGasNet rete = new ImpGasNet();

            ImpGasNet.Nodo n1 = null;
            ImpGasNet.Nodo n2 = null;

            zenlelixTerritorio t = component.getTerritorio();
            // These are static fields on ImpGasNet, so they must be set before Calculate and are
            // shared by every network instance.
            ImpGasNet.Hs_gas = Hs;
            ImpGasNet.Hi_gas = Hi;
            ImpGasNet.nic_gas = nic;
            ImpGasNet.ro_gas = ro;
            // A pipe may start at a delivery, a tank or a tee, but must end at a tee; if either
            // end cannot be found it is skipped with a warning.
            if (condotte != null)
            {
                foreach (zenlelixCondottaGas cp in condotte)
                {
                    zenlelixProduct p1 = (zenlelixProduct)component.getElementoByLinkName(new int[] { (int)objectsType.ConsegnaGas, (int)objectsType.SerbatoioGas, (int)objectsType.Tee }, cp.Origine);
                    if (p1 == null)
                    {
                        component.addWarning("Non esiste: <" + cp.Origine + "> nella condotta: " + cp.Nome);
                        continue;
                    }

                    zenlelixProduct p2 = (zenlelixProduct)component.getElementoByLinkName(new int[] { (int)objectsType.Tee }, cp.Recapito);
                    if (p2 == null)
                    {
                        component.addWarning("Non esiste: <" + cp.Recapito + "> nella condotta: " + cp.Nome);
                        continue;
                    }


                    // A delivery or tank becomes a supply node carrying the element's "H" value; a
                    // tee becomes an internal node. The lookup allows only these three types, so
                    // n1 is always assigned.
                    if (p1.zenlelixType() == (int)objectsType.ConsegnaGas || p1.zenlelixType() == (int)objectsType.SerbatoioGas)
                    {
                        n1 = rete.addNodoAlimentazione(p1.getAbsPoint(), p1.getVarD("H"), L0, p1.getLinkName());
                        num_linee++;
                    }
                    else if (p1.zenlelixType() == (int)objectsType.Tee)
                        n1 = rete.addNodoInterno(p1.getAbsPoint(), L0, p1.getLinkName());
                    n2 = rete.addNodoInterno(
                        p2.getAbsPoint(),
                        L0,
                        p2.getLinkName()
                        );

                    // Segment length is the calculated length plus the equivalent length Leq.
                    if (n1 != null && n2 != null)
                        rete.addTratto(n1.num, n2.num, cp.lunghezza_calc + cp.Leq, cp.diametro, cp.getLinkName());
                    else
                    {
                        component.addWarning("Impossibile inserire la condotta: " + cp.Nome);
                    }
                }
            }


            if (montanti != null)
            {
                // Each riser becomes a chain of segments, one per floor, all using the riser's
                // diameter.
                foreach (zenlelixColonnaMontanteGas m in montanti)
                {
                    zenlelixProduct p1 = (zenlelixProduct)component.getElementoByLinkName(new int[] { (int)objectsType.Tee }, m.Origine);
                    if (p1 == null)
                    {
                        component.addWarning("Non esiste: <" + m.Origine + "> nella montante: " + m.Nome);
                        continue;
                    }


                    // The riser's own absolute point, shifted vertically for each floor below.
                    point3D p2 = m.getAbsPoint();

                    ImpGasNet.Tratto t1 = null;
                    // If there are no floors the loop does not run, and the riser adds nothing to
                    // the network.
                    for (int i = 1; piani != null && i <= piani.Length; i++)
                    {
                        zenlelixPiano piano = (zenlelixPiano)piani[i - 1];

                        // The first floor starts at the base point of the origin tee; each later
                        // floor starts from the previous floor's top node, so the segments are
                        // linked in series.
                        if (i == 1)
                            n1 = rete.addNodoInterno(p1.getBasePoint(), L0, p1.getLinkName());
                        else
                            n1 = n2;

                        // Node height is the riser's z plus QuotaPC*100 plus the floor's quota_pc.
                        // For example, QuotaPC 1.5 and quota_pc 300 add 450 to z.
                        n2 = rete.addNodoInterno(
                            p2.toTranslate(0, 0, drGas.QuotaPC * 100 + piano.quota_pc),
                            L0,
                            m.getLinkName()
                            );

                        // Segment length is (h + hSolaio)/100 + Leq, for example (270 + 30)/100 =
                        // 3 plus Leq. The name gets the suffix "_" plus the floor number, so each
                        // floor segment has its own link name.
                        if (n1 != null && n2 != null)
                            t1 = rete.addTratto(n1.num, n2.num, (piano.h + piano.hSolaio) / 100 + m.Leq, m.diametro, m.getLinkName() + "_" + i);
                        else
                        {
                            component.addWarning("Impossibile inserire la montante: " + m.Nome);
                        }
                    }
                }
            }


            if (diramazioni != null)
            {
                foreach (zenlelixDiramazioneGas cp in diramazioni)
                {
                    // A branch may start at a riser, a tee or a manhole.
                    zenlelixProduct p1 = (zenlelixProduct)component.getElementoByLinkName(new int[] { (int)objectsType.ColonnaMontanteGas, (int)objectsType.Tee, (int)objectsType.PozzettoGas }, cp.Origine);
                    if (p1 == null)
                    {
                        component.addWarning("Non esiste: <" + cp.Origine + "> nella diramazione: " + cp.Nome);
                        continue;
                    }

                    // When the branch starts at a riser, the start node is raised by the same
                    // QuotaPC*100 + quota_pc offset used for the riser's nodes, using the branch's
                    // floor and the riser's link name, so it sits at that floor's riser node
                    // position.
                    if (p1.zenlelixType() == (int)objectsType.ColonnaMontanteGas)
                    {
                        zenlelixPiano pp = cp.getPiano();
                        point3D p_tmp = p1.getAbsPoint();
                        p_tmp.z = p_tmp.z + drGas.QuotaPC * 100 + pp.quota_pc;

                        n1 = rete.addNodoInterno(p_tmp, L0, p1.getLinkName());
                    }
                    else
                        n1 = rete.addNodoInterno(p1.getAbsPoint(), L0, p1.getLinkName());

                    // A branch must end at a manhole, a heat generator or a consumer. A missing
                    // end is recorded as an error tied to the branch, not a warning, and any error
                    // later prevents all results from being written back.
                    zenlelixProduct p2 = (zenlelixProduct)component.getElementoByLinkName(new int[] { (int)objectsType.PozzettoGas, (int)objectsType.generatoreCalore, (int)objectsType.Utenza }, cp.Recapito);
                    if (p2 == null)
                    {
                        component.addError("Non esiste: <" + cp.Recapito + "> nella diramazione: " + cp.Nome, cp.zenlelixType(), cp.ID);
                        continue;
                    }

                    // Generators and consumers become demand nodes carrying their "Qn" value; a
                    // manhole becomes an internal node.
                    if (p2.zenlelixType() == (int)objectsType.PozzettoGas)
                        n2 = rete.addNodoInterno(p2.getAbsPoint(), L0, p2.getLinkName());
                    else if (p2.zenlelixType() == (int)objectsType.generatoreCalore || p2.zenlelixType() == (int)objectsType.Utenza)
                        n2 = rete.addNodoUtenza(p2.getAbsPoint(), p2.getVarD("Qn"), L0, p2.getLinkName());

                    // Branch length comes from getLunghezza plus Leq, whereas pipes use
                    // lunghezza_calc.
                    if (n1 != null && n2 != null)
                        rete.addTratto(n1.num, n2.num, cp.getLunghezza() + cp.Leq, cp.diametro, cp.getLinkName());
                    else
                    {
                        component.addWarning("Impossibile inserire la diramazione: " + cp.Nome);
                        continue;
                    }
                }
            }

            component.addMessage("" + num_linee + " linee di gas");
            // A failure in the solver is logged and added as an error, so the result section below
            // is skipped.
            try
            {
                rete.Calculate();
            }
            catch (Exception e)
            {
                Log.add("Errore nel calcolo: " + e.Message);
                component.addError("Errore interno: " + e.Message);
            }

            // Includes the errors for missing branch ends recorded while the network was built.
            int errors = component.getCountMessages(zenlelixObjectMsgLink.Tipo.error);

            Log.stop();
            Log.save();

            // Results are written back only when no error was recorded; warnings alone do not
            // block them.
            if (errors == 0)
            {
                component.executeProcessLabel = "Calcolo perdite di carico nelle tubazioni";

                component.addMessage("#ELENCO CONDOTTE");
                if (condotte != null)
                {
                    foreach (zenlelixObject cp in condotte)
                    {
                        zenlelixCondottaGas cp2 = cp as zenlelixCondottaGas;
                        selviRen.ImpGasNet.Tratto tr = rete.findTrattoByLinkName(cp2.getLinkName());
                        if (tr == null) continue;

                        // A segment with zero flow is treated as disconnected and gets no results.
                        if (tr.Qv != 0)
                        {
                            component.addMessage(tr.linkName + " D[mm]=" + tr.di + " V[m/s]=" + tr.V.ToString("0.##") + " DH[mbar]=" + tr.dp.ToString("0.####"));
                            cp2.V = tr.V;
                            // DH_m is the drop per L/100. For example, dp 0.5 with L 200 gives
                            // 0.25. Pipes store their flow in Qo, branches in Qv.
                            cp2.setVar("DH_m", tr.dp / (tr.L / 100.0));
                            cp2.setVar("DH", tr.dp);
                            cp2.Qo = tr.Qv;
                        }
                        else
                            component.addWarning("Attenzione " + tr.linkName + " ha una portata nulla => il tratto è scollegato");
                    }
                }

                component.addMessage("#ELENCO DIRAMAZIONI");
                if (diramazioni != null)
                {
                    foreach (zenlelixObject cp in diramazioni)
                    {
                        zenlelixDiramazioneGas cp2 = cp as zenlelixDiramazioneGas;
                        selviRen.ImpGasNet.Tratto tr = rete.findTrattoByLinkName(cp2.getLinkName());
                        if (tr == null) continue;

                        if (tr.Qv != 0)
                        {
                            component.addMessage(tr.linkName + " D[mm]=" + tr.di + " V[m/s]=" + tr.V.ToString("0.##") + " DH[mbar]=" + tr.dp.ToString("0.####"));
                            
                            // Branches set "V" through setVar, while pipes use their V property.
                            cp2.setVar("V", tr.V);
                            cp2.setVar("DH_m", tr.dp / (tr.L / 100.0));
                            cp2.setVar("DH", tr.dp);
                            cp2.Qv = tr.Qv;
                        }
                        else
                            component.addWarning("Attenzione " + tr.linkName + " ha una portata nulla => il tratto è scollegato");
                    }
                }

                component.addMessage("#PRESSIONI ALLE UTENZE");
                component.executeProcessLabel = "Verifica pressioni alle utenze";
                //esamino i generatori
                if (generatori != null)
                {
                    foreach (zenlelixObject c in generatori)
                    {
                        zenlelixGeneratoreCalore g = c as zenlelixGeneratoreCalore;

                        // Generators and consumers are found by link name, so only those that are
                        // the end of some branch have a node.
                        ImpGasNet.Nodo n = rete.findNodoByLinkName(g.getLinkName());
                        if (n == null)
                        {
                            component.addWarning("Attenzione " + g.getLinkName() + " non è collegato alla rete");
                            continue;
                        }
                        // calcDHtot gives the total drop up to this node, which is compared with
                        // dpmax; the node's H is stored as "Pr".
                        double dp = rete.calcDHtot(n);
                        g.setVar("Pr", n.H);
                        component.addMessage(g.getLinkName() + " P[mbar]=" + n.H.ToString("0.##") + " dpmax=" + dp.ToString("0.####"));
                        
                        // Only the first generator or consumer over the limit is named in
                        // verifica; later ones add a warning only.
                        if (dp > dpmax)
                        {
                            component.addWarning("Perdita di carico superiore a quella ammissibile: " + dpmax);
                            if (verifica.Equals("OK"))
                            {
                                verifica = "";
                                verifica = "dp>dpmax in: " + g.getLinkName();
                            }

                        }
                    }
                }

                //esamino le utenze
                if (utenze != null)
                {
                    foreach (zenlelixObject c in utenze)
                    {
                        zenlelixUtenzaGas u = c as zenlelixUtenzaGas;

                        ImpGasNet.Nodo n = rete.findNodoByLinkName(u.getLinkName());
                        if (n == null)
                        {
                            component.addWarning("Attenzione " + u.getLinkName() + " non è collegato alla rete");
                            continue;
                        }
                        double dp = rete.calcDHtot(n);
                        u.setVar("Pr", n.H);
                        component.addMessage(u.getLinkName() + " P[mbar]=" + n.H.ToString("0.##") + " dpmax=" + dp.ToString("0.####"));
                        if (dp > dpmax)
                        {
                            component.addWarning("Perdita di carico superiore a quella ammissibile: " + dpmax);
                            if (verifica.Equals("OK"))
                            {
                                verifica = "";
                                verifica = "dp>dpmax in: " + u.getLinkName();
                            }
                        }
                    }
                }

                // Stays "OK" when no generator or consumer exceeds dpmax. When errors block this
                // section, Verifica keeps its previous value.
                setVar("Verifica", verifica);


            }


            component.executeProcess = 100;
            component.executeProcessLabel = "";


            int warnings = component.getCountMessages(zenlelixObjectMsgLink.Tipo.warning);
            errors = component.getCountMessages(zenlelixObjectMsgLink.Tipo.error);
            // The closing line is added as a warning either way: a count summary if anything was
            // reported, otherwise the verifica text.
            if (warnings > 0 || errors > 0)
                component.addWarning("WARNING(" + warnings + ") ERROR(" + errors + "): sono presenti warning/errori");
            else
                component.addWarning("Verifica eseguita: " + verifica);


            return component.messages;
        }



        #region Proprietà parametri di calcolo

        private static List<string> _listTree = new List<string>();

        #endregion



        /// <summary>
        /// Convertitore di stringhe (x gestire le combobox nel form delle proprietà)
        /// </summary>
        private class objStringConverter : StringConverter
        {

            /// <summary>
            /// Indica che sono supportati valori standard
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Indica che i valori standard sono esclusivi
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            /// <summary>
            /// Restituisce i valori standard
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {

                return null;
            }

        }

        #region Parametri calcolo

        /// <summary>
        /// Tipo di gas
        /// </summary>
        [Editor(typeof(pellelixFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Gas")]
        [Description("Tipologia di gas")]
        [Category(catGas)]
        public string Gas
        {
            // Holds the typology name chosen through find; the gas properties below look up that
            // name.
            get
            {
                return getVarS("Gas");
            }
            set
            {
                setVar("Gas", value);
            }
        }



        /// <summary>
        /// Densità
        /// </summary>
        [SdMAttribute(uSdM.kg_mc, uSdM.kg_mc)]
        [DisplayName("Densità")]
        [Description("Densità")]
        [Category(catGas)]
        public double ro
        {
            // Looks up the selected gas typology on every read and takes "ro" from it, or 0 if no
            // typology is found. The value is then stored through setVarD, and the result of that
            // call is returned.
            get
            {
                double v = 0;
                zenlelixTipologia t = component.getTipologia(Gas, true);
                if (t != null)
                    v = t.getParameter("ro");

                return setVarD("ro", v);
            }
        }


        /// <summary>
        /// Potere calorifico superiore
        /// </summary>
        [SdMAttribute(uSdM.kJ_mc, uSdM.kJ_mc)]
        [DisplayName("Potere calorifico superiore")]
        [Description("Potere calorifico superiore")]
        [Category(catGas)]
        public double Hs
        {
            // Same pattern as ro, taking the "Hs" parameter of the selected typology.
            get
            {
                double v = 0;
                zenlelixTipologia t = component.getTipologia(Gas, true);
                if (t != null)
                    v = t.getParameter("Hs");

                return setVarD("Hs", v);
            }
        }

        /// <summary>
        /// Potere calorifico inferiore
        /// </summary>
        [SdMAttribute(uSdM.kJ_mc, uSdM.kJ_mc)]
        [DisplayName("Potere calorifico inferiore")]
        [Description("Potere calorifico inferiore")]
        [Category(catGas)]
        public double Hi
        {
            // Same pattern as ro, taking the "Hi" parameter.
            get
            {
                double v = 0;
                zenlelixTipologia t = component.getTipologia(Gas, true);
                if (t != null)
                    v = t.getParameter("Hi");

                return setVarD("Hi", v);
            }
        }

        /// <summary>
        /// Viscosità cinematica
        /// </summary>
        [SdMAttribute(uSdM.mq_sec, uSdM.mq_sec)]
        [DisplayName("Viscosità cinematica")]
        [Description("Viscosità cinematica")]
        [Category(catGas)]
        public double nic
        {
            // Same pattern as ro, taking the "nic" parameter.
            get
            {
                double v = 0;
                zenlelixTipologia t = component.getTipologia(Gas, true);
                if (t != null)
                    v = t.getParameter("nic");

                return setVarD("nic", v);
            }
        }

        /// <summary>
        /// Massima perdita di carico ammissibile
        /// </summary>
        [SdMAttribute(uSdM.mbar, uSdM.mbar)]
        [DisplayName("Massima perdita ammissibile")]
        [Description("Massima perdita ammissibile nella linea:\r\n" +
            "-0.5 gas manifatturato\r\n" +
            "-1.0 gas naturale\r\n" +
            "-2.0 miscele di GPL\r\n" +
            "-valori raddoppiati in presenza di regol.pressione a monte"
            )]
        [Category("A) Generale")]
        public double dpmax
        {
            get
            {
                // Stored value compared against each consumer's total drop in calculate; init
                // replaces a stored 0 with 2.
                return getVarD("dpmax");
            }
            set
            {
                setVar("dpmax", value);
            }
        }

        /// <summary>
        /// Verifica
        /// </summary>        
        [Description("Verifica")]
        [Category(catRisultati)]
        public string Verifica
        {
            get
            {
                // Read-only here; calculate sets it through setVar after checking the consumer
                // pressures.
                return getVarS("Verifica");
            }
        }
        

        #endregion




    }
}
