/*
 * Models a heating installation: it exposes design settings and statistics as grid properties,
 * offers menu actions, and runs the hydraulic calculation of the heating network. calculate clears
 * old results, then makeSchema builds one selviRen.TermNet per generator from collectors,
 * branches, risers and terminals. calculateSchema solves each net, and updateModel writes flows,
 * head losses and effective terminal power back onto the model objects, so these must run in that
 * order on the same list. Separate actions assign room loads as volume times QwSpec and size
 * radiators element by element, reporting through component.executeProcess, executeProcessLabel
 * and the shared message list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Linq;

using selneNor.core;
using DocumentFormat.OpenXml.Bibliography;

namespace selneNor
{
    /// <summary>
    /// Settings are kept in the base object's variable store through getVarD, getVarB, getVarI and
    /// setVar, so every property below reads and writes that store rather than a field of its own.
    /// </summary>
    public class csiImpiantoTermico : csiImpianto
    {
        /// <summary>
        /// Category labels group the properties in the property grid; the property grid sorts
        /// categories alphabetically, so the leading letters set the group order.
        /// </summary>
        const string catRiscaldamento = "B) Riscaldamento";
        const string catACS = "C) ACS";
        const string catElementi = "E) Elementi";
        const string catStatistiche = "S) Statistiche";

        /// <summary>
        /// Passes index 0 to the base and, unlike the other constructor, does not call init, so
        /// maxElemCaloriferi and QwSpec keep whatever the store holds, which may be 0.
        /// </summary>
        public csiImpiantoTermico(csiComponent component) : base(component, 0)
        {

        }

        /// <summary>
        /// Calls init after base construction so the defaults for maxElemCaloriferi and QwSpec are
        /// filled in when they are still 0.
        /// </summary>
        public csiImpiantoTermico(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            // Base initialisation runs first; the two defaults below only replace values that are
            // still 0, so values already set by a user survive a repeated init.
            base.init();
            // A limit of 0 would make dimensionaCalorifero stop at one element, because its check
            // Elementi >= maxElemCaloriferi is true at once, so 24 is used when no limit is set.
            if (maxElemCaloriferi == 0) maxElemCaloriferi = 24;
            // QwSpec multiplies room volume in assegnaQVano; with 0 every room would receive
            // Qtermico 0, so 40 is used when nothing is set.
            if (QwSpec == 0) QwSpec = 40;
        }

        public override int csiType()
        {
            // Fixed type code returned for every instance of this class.
            return 801;
        }

        public override string objectName()
        {
            return "ImpiantoTermico";
        }
        public override string objectListName()
        {
            return "ImpiantiTermici";
        }

        /// <summary>
        /// The same icon is returned for every mode; the argument is ignored.
        /// </summary>
        public override int getIcon(int mode)
        {
            return 1089;
        }

        #region ACTION


        /// <summary>
        /// Extends the base command set. Titles are the dictionary keys and ExecuteAction
        /// dispatches on them, so changing a title here needs the matching change there, and a
        /// title already present in the base set makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            // Guards against a base that returns null, so the additions below always have a
            // dictionary to go into.
            if (object.Equals(cmds, null)) cmds = new Dictionary<string, csiActionCommand>();

            csiActionCommand c;

            c = new csiActionCommand(component, this);
            // Numbered from the current count: with 3 base commands Assegna carichi gets 4 and
            // Dimensiona caloriferi 5, so these numbers shift whenever the base set changes size.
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

            //inserzioni
            c = new csiActionCommand(component, this);
            // The insertion commands all share cmd 6 and objID 1 and differ only by ot_type, icon
            // and title; they open list and edit views instead of being sent back to this object.
            c.cmd = 6;
            c.ot_type = 223;
            c.objID = 1;
            c.title = "Dichiarazione di conformità";
            c.icon = 264;
            c.bDataListView = true;
            c.bDataEditView = true;
            cmds.Add(c.title, c);

            // ot_type 3098 is also the object that ExecuteAction fills with Ti and Te when param3
            // carries this same title.
            c = new csiActionCommand(component, this);
            c.cmd = 6;
            c.ot_type = 3098;
            
            c.objID = 1;
            c.title = "Calcolo carico termico";
            c.icon = 1133;
            c.bDataListView = true;
            c.bDataEditView = true;
            cmds.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.cmd = 6;
            c.ot_type = 3099;

            c.objID = 1;
            c.title = "Calcolo radiatore";
            c.icon = 1130;
            c.bDataListView = true;
            c.bDataEditView = true;
            cmds.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.cmd = 6;
            c.ot_type = 3100;
           
            c.objID = 1;
            c.title = "Calcolo pannello radiante";
            c.icon = 1134;
            c.bDataListView = true;
            c.bDataEditView = true;
            cmds.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.cmd = 6;
            c.ot_type = 3192;
            c.objID = 1;
            c.title = "Verifica diramazione";
            c.icon = 1020;
            c.bDataListView = true;
            c.bDataEditView = true;
            
            cmds.Add(c.title, c);

            // Aggiorna is numbered after the five insertion commands were added: with 3 base
            // commands the count is 10 here, so its cmd is 11. ExecuteAction answers it by
            // recomputing the statistics.
            c = new csiActionCommand(component, this);
            c.cmd = cmds.Count + 1;
            c.bSend2obj = true;
            c.title = "Aggiorna";
            c.icon = 1087;
            c.bDataEditView = true;
            c.bRefreshView = false;
            cmds.Add(c.title, c);


            return cmds;
        }

        /// <summary>
        /// Rebuilds the command set to turn the action number back into a title, then dispatches on
        /// that title; the two calculation commands hand a method to
        /// csiActionCommand.CalculateProcess, and anything unmatched falls through to the base.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // key is used with Equals immediately, so getCommandKey has to return a non-null
            // string for every action that reaches this method, otherwise a NullReferenceException
            // follows.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Aggiorna"))
            {
                updateStatistiche();
                return true;
            }

            if (key.Equals("Assegna carichi"))
            {
                csiActionCommand cmd = new csiActionCommand(component, sender);
                // The method is passed as a delegate so CalculateProcess runs AssegnaCarichi with
                // its own progress handling; the new command is built with the sender, not with
                // this object.
                cmd.CalculateProcess("Assegna carichi", AssegnaCarichi, 0);
                return true;
            }

            if (key.Equals("Dimensiona caloriferi"))
            {
                csiActionCommand cmd = new csiActionCommand(component, sender);
                cmd.CalculateProcess("Dimensiona caloriferi", DimensionaCaloriferi, 0);
                return true;
            }


            // Insertion commands are recognised by the title in param3 rather than by key, and
            // param3 is checked for null first because other actions may not carry it.
            if (!object.Equals(param3, null))
            { 
                if (param3.Equals("Calcolo carico termico"))
                {
                    try
                    {
                        // Copies this installation's design temperatures into the first object of
                        // type 3098; the empty catch means the action is still reported as handled
                        // when that object is missing or refuses the values.
                        component.getObject(3098, 1).setVar("Ti", Ti);
                        component.getObject(3098, 1).setVar("Te", Te);
                    }
                    catch { }
                    // Returns true without calling the base, so the base implementation is not run
                    // for this title.
                    return true;
                }
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Esegue il controllo degli elementi di progetto: verifica che siano completi e corretti
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override List<csiObjectMsgLink> check(int mode)
        {
            // Types whose objects are verified; every object of each type is visited, so progress
            // can be shown as a running count against the total.
            int[] holderTypes = { 535, 552, 549, 550, 481, 124, 143 };
            component.executeProcessLabel = "Check elementi";
            component.executeProcess = 10;
            component.clearMessages();

            int tot_recs = 0;
            // The total is used only as the progress denominator; when every count is 0 the inner
            // loop never runs, so the division by tot_recs is not reached.
            for (int i = 1; i <= holderTypes.Length; i++) tot_recs += component.getDataCount(holderTypes[i - 1]);
            csiDrawMode mode3d = new csiDrawMode();

            int ir = 0;
            for (int i = 1; i <= holderTypes.Length; i++)
            {

                int count = component.getDataCount(holderTypes[i - 1]);
                for (int k = 1; k <= count; k++)
                {
                    // The cast means every object of these types has to be a csiProduct, otherwise
                    // an InvalidCastException stops the whole check.
                    csiProduct c = (csiProduct)component.getObject(holderTypes[i - 1], k, true);
                    // Disabled elements are skipped before ir is incremented, so when some are
                    // disabled the progress bar stops below 80 and the label never reaches
                    // tot_recs.
                    if (c.Disabilitato) continue;
                    // A null check result means there is nothing to report; only a failed result
                    // adds a warning, linked to the element's type and ID so the user can jump to
                    // it.
                    csiCheck chk = c.getCheck(csiObject.checkMode.verify);
                    if (!object.Equals(chk, null))
                    {
                        if (!chk.bResult) component.addWarning("Warning: " + c.getLinkName() + " " + chk.status, c.csiType(), c.ID);
                    }
                    ir++;
                    component.executeProcessLabel = "Check elementi (" + ir + "/" + tot_recs + ")";
                    // Maps progress into the 10 to 80 band: ir 5 of tot_recs 10 gives 5/10*100*0.7
                    // = 35, so executeProcess becomes 45.
                    component.executeProcess = 10 + Convert.ToInt16(Convert.ToDouble(ir) / tot_recs * 100.0 * 0.7);
                }
                // One summary message per type that has objects, using the list name of the object
                // that getObject returns for the type alone.
                if (count > 0) component.addMessage(component.getObject(holderTypes[i - 1]).objectListName() + " n." + count);
            }

            // The counts only include messages from this run, because clearMessages was called at
            // the start, so earlier warnings do not affect the verdict.
            int nWarn = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int nErr = component.getCountMessages(csiObjectMsgLink.Tipo.error);

            if (nWarn > 0 || nErr > 0)
                component.addWarning("WARNING(" + nWarn + ") ERROR(" + nErr + "): prima di effettuare il calcolo modificare gli elementi di progetto");
            else
                component.addWarning("Controllo elementi di progetto superato");


            component.executeProcessLabel = "Controllo effettuato";
            component.executeProcess = 100;
            // Returns component.messages, the same list the warnings above were added to.
            return component.messages;
        }


        /// <summary>
        /// Aggiorna le variabili di statistiche dell'impianto
        /// </summary>
        public void updateStatistiche()
        {
            // Totals for heated rooms only; they start at zero, so a model with no rooms still
            // stores zeros below.
            int nvaniRisc = 0;
            double SupRisc = 0d;
            double VolRisc = 0d;
            double Qcalorif = 0;
            double Qpannelli = 0;

            //vani riscaldati
            csiObject[] vani = component.getObjects(407);
            // A null result from getObjects is treated as no rooms, and the zero totals are still
            // written.
            if (!object.Equals(vani, null))
            {
                foreach (csiObject o in vani)
                {
                    csiVano vano = (csiVano)o;
                    // A case-sensitive substring test on Condizionamento: either word anywhere in
                    // the text counts the room as heated, any other text leaves it out of every
                    // total.
                    if (vano.Condizionamento.Contains("riscaldamento") || vano.Condizionamento.Contains("Condizionamento"))
                    {
                        nvaniRisc++;
                        SupRisc += vano.getSuperficie();
                        VolRisc += vano.getVolume();
                        // Side effect: each heated room's Qradiatori and Qpannelli are recomputed
                        // and stored on the room before being summed, so room values and totals
                        // agree after this call.
                        vano.Qradiatori = vano.calcQRadiatori();
                        vano.Qpannelli = vano.calcQPannelli();
                        Qcalorif += vano.Qradiatori;
                        Qpannelli += vano.Qpannelli;
                    }
                }
            }
            
            // Stored under the names the read-only statistics properties read back, so the grid
            // shows them only after this method has run.
            setVar("nVaniRisc", nvaniRisc);
            setVar("SupRisc", SupRisc);
            setVar("VolRisc", VolRisc);
            setVar("QCaloriferi", Qcalorif);
            setVar("Qpannelli", Qpannelli);

            //lunghezza diramazioni
            double[] statistics = component.getStatisticData(549, "Lunghezza");
            // Only the element at index 1 of the returned array is used, divided by 100: 12500
            // gives 125. A null result leaves the previous LDiramazioni value untouched.
            if (!object.Equals(statistics, null))
            {
                setVar("LDiramazioni", statistics[1] / 100.0);
            }
        }



        /// <summary>
        /// Assegna i fabbisogni ai vani
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public List<csiObjectMsgLink> AssegnaCarichi(int mode)
        {
            // Clears messages, gives every room a Qtermico through assegnaQVani, then adds a
            // closing warning that either reports the warning and error counts or confirms the
            // assignment.
            component.clearMessages();
            component.addMessage("#ASSEGNAZIONE CARICHI TERMICI AI VANI");
            component.executeProcessLabel = "Assegna carichi ai vani";
            component.executeProcess = 30;

            // The empty string disables the floor filter in assegnaQVani, so all rooms in the
            // model are processed.
            assegnaQVani("");

            // Progress jumps straight from 80 to 100; no work happens between these two
            // assignments.
            component.executeProcess = 80;
            component.executeProcess = 100;



            component.executeProcessLabel = "";

            int nWarn = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int nErr = component.getCountMessages(csiObjectMsgLink.Tipo.error);

            if (nWarn > 0 || nErr > 0)
                component.addWarning("WARNING(" + nWarn + ") ERROR(" + nErr + "): sono presenti warning/errori");
            else
                component.addWarning("Assegnazione eseguita");
            return component.messages;
        }


        /// <summary>
        /// Dimensiona i caloriferi dei vani
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public List<csiObjectMsgLink> DimensionaCaloriferi(int mode)
        {
            // Messages are cleared first so the counts at the end reflect only this sizing run;
            // the two notes state its preconditions, since radiators are found by room name and
            // shared out from the room's Qtermico.
            component.clearMessages();
            component.addMessage("#DIMENSIONAMENTO CALORIFERI");
            component.executeProcess = 30;
            component.addMessage("I vani devono avere già assegnato il carico termico");
            component.addMessage("I caloriferi devono essere già posizionati in ogni vano");

            // The answer decides the load source: yes splits each room's Qtermico equally over its
            // radiators and overwrites their Qfab, no sizes every radiator on the Qfab it already
            // has.
            if (csiActionCommand.ShowQueryYesNo(component, this, "Riassegno i Q dei caloriferi"))
            {
                component.addMessage("Il carico termico del vano viene distribuito equamente tra i caloriferi ubicati nel vano stesso");
                dimensionaCaloriferiVani("", true);
            }
            else
            {
                component.addMessage("Verranno utilizzati i carichi assegnati ad ogni calorifero");
                dimensionaCaloriferiVani("", false);
            }

            component.executeProcess = 80;
            component.executeProcess = 100;



            component.executeProcessLabel = "";

            int nWarn = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int nErr = component.getCountMessages(csiObjectMsgLink.Tipo.error);

            if (nWarn > 0 || nErr > 0)
                component.addWarning("WARNING(" + nWarn + ") ERROR(" + nErr + "): sono presenti warning/errori");
            else
                component.addWarning("Dimensionamento eseguito");
            return component.messages;
        }

        #endregion ACTION
  
        #region CALCOLI

        /// <summary>
        /// Esegue il calcolo della rete termica
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override List<csiObjectMsgLink> calculate(int mode)
        {
            // Runs the four stages in a fixed order; updateModel needs the nets that makeSchema
            // built and calculateSchema solved in this same call.
            component.loglevel = 3;
            component.clearMessages();

            component.addMessage("1) INIZIALIZZAZIONE");
            component.executeProcessLabel = "INIZIALIZZAZIONE";
            //Azzera i risultati
            initResult();
            // initResult has cleared earlier results on all network element types before the
            // schema is rebuilt, so stale values do not survive when an element drops out of the
            // net.
            component.executeProcess = 10;

            component.addMessage("2) CREAZIONE SCHEMA DI CALCOLO");
            component.executeProcessLabel = "CREAZIONE SCHEMA DI CALCOLO";
            // One net per generator; when there are no generators the list is empty and the later
            // stages do nothing.
            List<selviRen.TermNet> _calculatorsTherm = makeSchema();
            component.executeProcess = 30;

            component.addMessage("3) ELABORAZIONE DELLO SCHEMA");
            component.executeProcessLabel = "ELABORAZIONE DELLO SCHEMA";
            //calcolo della rete termica
            calculateSchema(_calculatorsTherm);
            component.executeProcess = 60;

            component.addMessage("4) AGGIORNAMENTO DEL MODELLO E VERIFICA ELEMENTI");
            component.executeProcessLabel = "AGGIORNAMENTO DEL MODELLO E VERIFICA ELEMENTI";
            //ricarica i risultati nel modello
            updateModel(_calculatorsTherm);
            component.executeProcess = 100;
            component.executeProcessLabel = "";

            // Counts cover warnings and errors added by all three stages, including terminals
            // without a load, out-of-range collector DT and solver failures.
            int nWarn = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int nErr = component.getCountMessages(csiObjectMsgLink.Tipo.error);

            if (nWarn > 0 || nErr > 0)
                component.addWarning("WARNING(" + nWarn + ") ERROR(" + nErr + "): sono presenti warning/errori");
            else
                component.addWarning("Verifica eseguita");

            return component.messages;
        }

        /// <summary>
        /// Walks backwards from the collector through getImpiantoPrevious, stopping at the
        /// generator's link name, at any object of type 542 or at a null link, and excludes both
        /// ends. Example: for generator, A, B, collector it collects B then A and returns A, B.
        /// </summary>
        public ICsiElementoImpianto[] getElementiFromGeneratoreToCollettore(ICsiElementoImpianto generatore, ICsiElementoImpianto collettore)
        {
            List<ICsiElementoImpianto> lstEl = new List<ICsiElementoImpianto>();

            for (ICsiElementoImpianto p = collettore.getImpiantoPrevious(); p != null; p = p.getImpiantoPrevious())
            {
                if (p == null) break;
                if (p.getLinkName() == generatore.getLinkName()) break;
                if (p.csiType() == 542) break;
                lstEl.Add(p);
            }
            // Reversing puts the element nearest the generator first, which makeSchema needs
            // because its supply chain starts at the generator's supply node and ends at the
            // collector's.
            lstEl.Reverse();
            return lstEl.ToArray();
        }

        /// <summary>
        /// Walks forward from the collector through getImpiantoNext with the same stop rules but
        /// does not reverse, so the element nearest the collector comes first; makeSchema builds
        /// the return leg in that order, from the collector's return node to the generator's.
        /// </summary>
        public ICsiElementoImpianto[] getElementiFromCollettoreToGeneratore(ICsiElementoImpianto collettore, ICsiElementoImpianto generatore)
        {
            List<ICsiElementoImpianto> lstEl = new List<ICsiElementoImpianto>();

            for (ICsiElementoImpianto p = collettore.getImpiantoNext(); p != null; p = p.getImpiantoNext())
            {
                if (p == null) break;
                if (p.getLinkName() == generatore.getLinkName()) break;
                if (p.csiType() == 542) break;
                lstEl.Add(p);
            }
            return lstEl.ToArray();
        }

        /// <summary>
        /// Azzera i risultati
        /// </summary>
        public override void initResult()
        {
            // Clears results on generators, branches, risers, collectors, fittings, radiators and
            // panels before a new calculation writes fresh values.
            component.initResult(component.getObjects(542));
            component.initResult(component.getObjects(549));
            component.initResult(component.getObjects(550));
            component.initResult(component.getObjects(481));
            component.initResult(component.getObjects(551));
            component.initResult(component.getObjects(535));
            component.initResult(component.getObjects(552));
        }

        //torna la gmassica necessaria al terminale calcolandola dalla formula Q/1.163/DT
        //moltiplica la potenza per FCT = 1.1 se per pavimento
        private double getGTerminale(csiObject terminale, double DT)
        {
            // Only radiators and panels produce a flow; any other type returns 0 and adds nothing
            // to the generator total.
            if (terminale.csiType() == 535)	//calorifero
            {
                // Example: Qfab 1163 with DT 10 gives 1163 / 1.163 / 10 = 100. DT comes from the
                // collector and was checked to be above 0 before this is called.
                return terminale.getVarD("Qfab") / 1.163 / DT;
            }
            else if (terminale.csiType() == 552) 	//pannelli
            {
                // Same Qfab 1163 and DT 10 give 1163 * 1.1 / 1.163 / 10 = 110 for a panel.
                double Q = terminale.getVarD("Qfab") * 1.1;
                return Q / 1.163 / DT;
            }
            else
                return 0;
        }

        //trova la potenza nominale del terminale data la portata
        private double getQeTerminale(csiObject terminale, double G)
        {
            // Reverses getGTerminale with a fixed temperature difference: for a radiator, G 100
            // gives 100 * 1.163 * 10 = 1163.
            if (terminale.csiType() == 535)	//calorifero
            {
                double DT1 = 10;
                double x = G * 1.163 * DT1;
                return x;
            }
            else if (terminale.csiType() == 552) 	//pannelli
            {
                // Panels use a difference of 25 - 20 = 5 and a factor of 0.9: G 100 gives 100 *
                // 1.163 * 5 * 0.9 = 523.35.
                double DT1 = 25 - 20;
                double x = G * 1.163 * DT1;
                return x * 0.9;
            }
            else
                return 0;
        }



        /// <summary>
        /// disegna lo schema di impianto
        /// </summary>
        /// <returns></returns>
        public List<selviRen.TermNet> makeSchema()
        {
            // Tmax and Tmin are the current collector's supply and return temperatures and are not
            // reset per generator; Tmax1 and Tmin1 only collect extremes from collectors with a
            // valid DT.
            double Tmax = 0, Tmin = 0;
            double Tmax1 = 0, Tmin1 = 0;
            // DT is overwritten by each collector before any terminal flow is computed from it.
            double DT = 10; //presunto

            double Q = 0;
            double H = 0;
            double lrif;
            double Kvrif;
            double Rid;
            // R collects the resistance of the current terminal connection and is reset to 0 for
            // each terminal.
            double R = 0;
            selviRen.TermNet.TTratto trattoAcum = null;
            selviRen.TermNet.TNodo nodoAcum = null;

            List<selviRen.TermNet> _calculators = new List<selviRen.TermNet>();

            // carica i dati dei terminali
            csiObject[] generatori = component.getObjects(542);
            // A null result means no generators and an empty list is returned.
            if (!object.Equals(generatori, null))
            {
                foreach (csiObject generatore in generatori)
                {
                    // Q sums the getGTerminale flows of all terminals under this generator and is
                    // reset for each generator.
                    Q = 0;
                    point3D p = generatore.getBasePoint();
                    // Each generator gets its own net, so networks of different generators are
                    // solved independently.
                    selviRen.TermNet _calculator = new selviRen.TermNet(true);
                    _calculators.Add(_calculator);
                    _calculator.Formula = 0;
                    // The generator's supply node is created with addNodoH and value 0, while its
                    // return node below uses addNodoQ with a flow that starts at 0 and is set only
                    // after all terminals are known.
                    int mandata = _calculator.addNodoH(p, 0, generatore.getLinkName() + "_m", generatore.csiType());
                    // The return node is placed 30 units above the supply node; p is reused from
                    // here on and no longer holds the base point.
                    p.z += 30;
                    int ritorno = _calculator.addNodoQ(p, Q / 3600, generatore.getLinkName() + "_r", generatore.csiType());

                    //crea collettore e sottoschemi
                    csiObject[] collettori = component.getObjects(481, "Generatore", generatore.getLinkName());

                    // Collectors are selected by their Generatore field equal to this generator's
                    // link name, so a collector naming another generator is not part of this net.
                    if (!object.Equals(collettori, null))
                    {
                        foreach (csiObject collettore in collettori)
                        {
                            // Each collector gets a supply node named _m and a return node named
                            // _r placed 50 units lower; every terminal connection runs between
                            // these two nodes.
                            p = ((ICsiElementoImpianto)collettore).getImpiantoPoint();
                            int cm = _calculator.addNodoQ(p, collettore.getLinkName() + "_m", collettore.csiType());
                            p.z -= 50;
                            int cr = _calculator.addNodoQ(p, collettore.getLinkName() + "_r", collettore.csiType());


                            csiCollettoreTermico collettoreTermico = (csiCollettoreTermico)collettore;
                            // DT is supply minus return temperature: Tm 70 and Tr 55 give DT 15.
                            Tmax = collettoreTermico.getVarD("Tm");
                            Tmin = collettoreTermico.getVarD("Tr");
                            DT = Tmax - Tmin;
                            // DT 0 or below would make getGTerminale divide by zero or return a
                            // negative flow, and values above 50 are rejected as well. Such a
                            // collector is reported, its branches and pipe chain are skipped, but
                            // its two nodes stay in the net and its temperatures still reach the
                            // generator.
                            if (DT <= 0 || DT > 50)
                            {
                                component.addError("ERRORE: Collettore " + collettoreTermico.getLinkName() + " DT fuori limite: " + DT.ToString("0.##"), collettoreTermico.csiType(), collettoreTermico.ID);
                            }
                            else
                            {
                                if (Tmax > Tmax1) Tmax1 = Tmax;
                                if (Tmin < Tmin1) Tmin1 = Tmin;

                                component.addMessage("Collettore " + collettoreTermico.getLinkName() + " Tmax=" + Tmax.ToString("0.##") + " DT=" + DT.ToString("0.##"), collettoreTermico.csiType(), collettoreTermico.ID);
                                if (!Regolazione)
                                    component.addMessage("collettore " + collettore.getLinkName());
                                else
                                    component.addMessage("collettore " + collettore.getLinkName() + " DHprogetto=" + collettoreTermico.DHprg.ToString("0.##") + " kPa");

                                //crea le diramazioni
                                csiObject[] diramazioni = component.getObjects(549, "Origine", collettore.getLinkName(), "Tipo", "mandata/ritorno", false);

                                if (!object.Equals(diramazioni, null))
                                {
                                    foreach (csiObject diramazione in diramazioni)
                                    {
                                        csiDiramazioneTermico dt = (csiDiramazioneTermico)diramazione;
                                        // The terminal is found by the branch's Recapito link name
                                        // among the types the branch accepts; when none matches,
                                        // the branch is skipped without a message.
                                        csiProduct rkt = (csiProduct)component.getElementoByLinkName(dt.getTipiRecapito().ToArray(), dt.Recapito);
                                        if (rkt != null)
                                        {
                                            #region radiatore
                                            
                                            R = 0;
                                            double QN = rkt.getVarD("Qfab"); 
                                            // A terminal with Qfab 0 is warned about and left out
                                            // of the net entirely: no tratto and no contribution
                                            // to the generator flow.
                                            if ( QN == 0) //calorifero senza fabb assegnato
                                            {
                                                component.addWarning("Il terminale <" + rkt.getLinkName() + "> non ha un fabbisogno assegnato", rkt.csiType(), rkt.ID);
                                            }
                                            else
                                            {
                                                // g puts G into the solver's flow unit: G 100 gives
                                                // 100 / 3600 / 1000, about 2.78e-5. updateModel
                                                // multiplies by 1000 * 3600 to get back to G.
                                                double G = getGTerminale(rkt, DT);
                                                double g = G / 3600 / 1000;

                                                lrif = dt.getVarD("La");
                                                Kvrif = dt.getVarD("Kv");
                                                Rid = dt.getVarD("csiLoc");
                                                // calcolo perdite carico  collegamento

                                                double Kcw = dt.getTipologia().getParameter("Kcw");
                                                // A Kcw of 0 in the branch type's parameters falls
                                                // back to 0.005 before it reaches setFormulaCW;
                                                // every pipe segment below applies the same
                                                // fallback.
                                                if (Kcw == 0.0)
                                                    Kcw = 0.005;

                                                // A single tratto models the whole terminal
                                                // connection from collector supply to collector
                                                // return: twice the branch length for the two legs
                                                // plus the extra length La, with diameter divided by
                                                // 1000. Length 4 and La 1 give 9.
                                                trattoAcum = _calculator.addTratto(cm, cr, 2 * dt.getLunghezza() + lrif, dt.diametro_interno / 1000, 0, rkt.getLinkName(), rkt.csiType()); //calorifero
                                                trattoAcum.setFormulaCW(Kcw);
                                                trattoAcum.T = Tmax;
                                                trattoAcum.csiLoc = Rid;
                                                // potenza is Qfab divided by 1.163: 1163 gives 1000.
                                                trattoAcum.potenza = QN/1.163;
                                                trattoAcum.color = csiColor.grey;
                                                // R is the tratto's resistance at flow g, so R * g²
                                                // is the connection's head loss, shown in the
                                                // messages after scaling by 10.
                                                R += trattoAcum.getR(g);
                                                H = R * Math.Pow(g, 2) * 10;//converto in mbar


                                                //se presente Kvrif assegna lo stesso alla trattoAcum
                                                double Kvcalc;

                                                // With Regolazione on and a positive DHprg on the
                                                // collector, the branch's Kv is recomputed so the
                                                // connection uses up the design head: the remaining
                                                // resistance RE = (dHM - R*g²) / g² is turned into a
                                                // Kv by the tratto. Example: dHM 2, R*g² 0.5 and g²
                                                // 1e-6 give RE 1.5e6. A negative remainder, where
                                                // the pipe alone exceeds the design head, sets Kv to
                                                // 0.
                                                if (Regolazione && collettoreTermico.DHprg > 0.0)
                                                {
                                                    double dHM = collettoreTermico.DHprg / 10; //kPa->mbar
                                                    double gq = Math.Pow(g, 2);
                                                    double VA = R * gq;
                                                    double RE = (dHM - VA) / gq;
                                                    if (RE < 0)
                                                        dt.Kv = 0;
                                                    else
                                                    {
                                                        // Rounded to two decimals before being stored on the
                                                        // branch, so the value in the message and in the
                                                        // model is the one the tratto receives below.
                                                        double Kv1 = Math.Round(trattoAcum.getKv(RE), 2);
                                                        dt.Kv = Kv1;
                                                    }
                                                    component.addMessage("-" + dt.getLinkName() + ": DH=" + H.ToString("0.##") + "-> kv=" + dt.Kv.ToString("0.##"));
                                                }
                                                else
                                                    component.addMessage("-" + dt.getLinkName() + ": DH=" + H.ToString("0.##"));

                                                // Whatever Kv the branch now has, computed above or
                                                // entered earlier, is set on the tratto only after R
                                                // and H were taken.
                                                trattoAcum.Kv = dt.Kv;
                                                Kvcalc = trattoAcum.getR(g) * Math.Pow(g, 2);

                                                // getGTerminale runs again with the same terminal
                                                // and DT, so this adds exactly G to the generator
                                                // total.
                                                Q += getGTerminale(rkt, DT);
                                            }
                                            
                                            #endregion
                                        }
                                    }
                                }


                                // attraverso dispositivi tra generatore e collettore (nodi nel collegamento)
                                ICsiElementoImpianto[] lista;
                                // Builds the supply chain from the generator's supply node to this
                                // collector's supply node, one tratto per branch or riser met
                                // along the way.
                                lista = getElementiFromGeneratoreToCollettore((ICsiElementoImpianto)generatore, (ICsiElementoImpianto)collettore);
                                if (lista != null)
                                {
                                    // m_out is the node the next segment starts from; m_in stays 0
                                    // until a segment has set its end node, which the fitting case
                                    // below depends on.
                                    int m_out = mandata;	//nodo
                                    int m_in = 0;	//nodo

                                    for (int i = 1; i <= lista.Length; i++)
                                    {
                                        ICsiElementoImpianto impianto = (ICsiElementoImpianto)lista[i - 1];

                                        #region  diramazione centrale caldaia in mandata
                                        if (impianto.csiType() == 549)
                                        {
                                            csiDiramazioneTermico diramazione = (csiDiramazioneTermico)lista[i - 1];
                                            lrif = diramazione.getVarD("La");
                                            Kvrif = diramazione.getVarD("Kv");
                                            Rid = diramazione.getVarD("csiLoc");
                                            // calcolo perdite carico  collegamento

                                            double Kcw = diramazione.getTipologia().getParameter("Kcw");
                                            if (Kcw == 0.0)
                                                Kcw = 0.005;

                                            // The segment ends at the branch's last vertex lifted
                                            // to its floor's quota_pc, and the node the segment
                                            // starts from is moved to the same height.
                                            p = csiRappresentazioneMultiLinea.getLastVertex(diramazione);
                                            p.z = diramazione.getPiano().quota_pc;
                                            _calculator.GetNodo(m_out).z = p.z;
                                            // An intermediate branch ends at the existing flow
                                            // node named after its Recapito when there is one, so
                                            // chains can join, otherwise at a new _end node; the
                                            // last element always ends at the collector's supply
                                            // node cm.
                                            if (i < lista.Length)
                                            {
                                                selviRen.TermNet.TNodo nr = _calculator.findNodoQByLinkName(diramazione.Recapito);
                                                if (nr != null)
                                                    m_in = nr.num;
                                                else
                                                    m_in = _calculator.addNodoQ(p, impianto.getLinkName() + "_end", diramazione.csiType());
                                            }
                                            else
                                                m_in = cm;

                                            // Length is the branch length plus La, and the
                                            // temperature is the collector's supply temperature
                                            // Tmax.
                                            trattoAcum = _calculator.addTratto(m_out, m_in, diramazione.getLunghezza() + lrif, diramazione.diametro_interno / 1000, 0, impianto.getLinkName(), diramazione.csiType()); //diramazione mandata
                                            trattoAcum.setFormulaCW(Kcw);
                                            trattoAcum.color = csiColor.red;
                                            trattoAcum.T = Tmax;
                                            trattoAcum.Kv = Kvrif;
                                            trattoAcum.csiLoc = Rid;
                                            // The end node becomes the start of the next segment,
                                            // so consecutive elements form one connected chain.
                                            m_out = m_in;
                                        }
                                        #endregion

                                        
                                        else if (impianto.csiType() == 551)	//raccordo
                                        {
                                            // A fitting adds no segment; it only renames the node
                                            // where the previous segment ended and marks it type
                                            // 551. When it comes before any segment m_in is 0 and
                                            // nothing is renamed.
                                            if (m_in > 0)
                                            {
                                                selviRen.TermNet.TNodo nodo = _calculator.GetNodo(m_in);
                                                if (nodo != null)
                                                {
                                                    nodo.linkName = impianto.getLinkName();
                                                    nodo.ot_type = 551;
                                                }
                                            }
                                        }

                                        #region montante centrale caldaia
                                        else if (impianto.csiType() == 550)
                                        {
                                            csiColonnaMontanteTermico montante = (csiColonnaMontanteTermico)lista[i - 1];
                                            lrif = montante.getVarD("La");
                                            Kvrif = montante.getVarD("Kv");
                                            Rid = montante.getVarD("csiLoc");
                                            // calcolo perdite carico  collegamento
                                                                             
                                            double Kcw = montante.getTipologia().getParameter("Kcw");
                                            if (Kcw == 0.0)
                                                Kcw = 0.005;

                                            // A riser segment ends at its base point; unlike
                                            // branches, an intermediate riser always gets a new
                                            // _end node and the start node's height is not
                                            // changed.
                                            p = montante.getBasePoint();
                                            
                                            if (i < lista.Length)
                                                m_in = _calculator.addNodoQ(p, impianto.getLinkName() + "_end", montante.csiType());
                                            else
                                                m_in = cm;

                                            // Riser Lunghezza is divided by 100 before La is
                                            // added, so 350 gives 3.5 plus La; branches use
                                            // getLunghezza() as returned.
                                            trattoAcum = _calculator.addTratto(m_out, m_in, montante.Lunghezza / 100 + lrif, montante.diametro_interno / 1000, 0, impianto.getLinkName(), montante.csiType()); //montante mandata
                                            trattoAcum.setFormulaCW(Kcw);
                                            trattoAcum.color = csiColor.red;
                                            trattoAcum.T = Tmax;
                                            trattoAcum.Kv = Kvrif;
                                            trattoAcum.csiLoc = Rid;
                                            m_out = m_in;
                                        }
                                        #endregion
                                    }
                                }

                                // attraverso dispositivi tra centrale caldaia e collettore (nodi nel collegamento)
                                lista = getElementiFromCollettoreToGeneratore((ICsiElementoImpianto)collettore, (ICsiElementoImpianto)generatore);
                                // The return chain mirrors the supply chain, running from the
                                // collector's return node cr to the generator's return node
                                // ritorno.
                                if (lista != null)
                                {
                                    int m_out = cr;	//nodo
                                    int m_in = 0;	//nodo
                                    for (int i = 1; i <= lista.Length; i++)
                                    {
                                        ICsiElementoImpianto impianto = (ICsiElementoImpianto)lista[i - 1];
                                        #region  diramazione centrale caldaia in ritorno
                                        if (impianto.csiType() == 549)
                                        {
                                            csiDiramazioneTermico diramazione = (csiDiramazioneTermico)lista[i - 1];
                                            lrif = diramazione.getVarD("La");
                                            Kvrif = diramazione.getVarD("Kv");
                                            Rid = diramazione.getVarD("csiLoc");
                                            // calcolo perdite carico  collegamento

                                            double Kcw = diramazione.getTipologia().getParameter("Kcw");
                                            if (Kcw == 0.0)
                                                Kcw = 0.005;

                                            p = csiRappresentazioneMultiLinea.getLastVertex(diramazione);
                                            p.z = diramazione.getPiano().quota_pc;
                                            // Same node rule as on the supply side, except that
                                            // the last element ends at the generator's return
                                            // node.
                                            if (i < lista.Length)
                                            {
                                                selviRen.TermNet.TNodo nr = _calculator.findNodoQByLinkName(diramazione.Recapito);
                                                if (nr != null)
                                                    m_in = nr.num;
                                                else
                                                    m_in = _calculator.addNodoQ(p, impianto.getLinkName() + "_end", diramazione.csiType());
                                            }
                                            else
                                                m_in = ritorno;

                                            trattoAcum = _calculator.addTratto(m_out, m_in, diramazione.getLunghezza() + lrif, diramazione.diametro_interno / 1000, 0, impianto.getLinkName(), diramazione.csiType()); //diramazione ritorno
                                            trattoAcum.setFormulaCW(Kcw);
                                            trattoAcum.color = csiColor.blue;
                                            // Tmax - DT equals the collector's return temperature,
                                            // so return segments are evaluated at Tr.
                                            trattoAcum.T = Tmax - DT;
                                            trattoAcum.Kv = Kvrif;
                                            trattoAcum.csiLoc = Rid;
                                            m_out = m_in;
                                        }
                                        #endregion
                                        else if (impianto.csiType() == 551)	//raccordo
                                        {
                                            if (m_in > 0)
                                            {
                                                selviRen.TermNet.TNodo nodo = _calculator.GetNodo(m_in);
                                                if (nodo != null)
                                                {
                                                    nodo.linkName = impianto.getLinkName();
                                                    nodo.ot_type = 551;
                                                }
                                            }
                                        }
                                        #region montante centrale caldaia in ritorno
                                        else if (impianto.csiType() == 550)
                                        {
                                            csiColonnaMontanteTermico montante = (csiColonnaMontanteTermico)lista[i - 1];
                                            lrif = montante.getVarD("La");
                                            Kvrif = montante.getVarD("Kv");
                                            Rid = montante.getVarD("csiLoc");
                                            // calcolo perdite carico  collegamento
                                                                              
                                            double Kcw = montante.getTipologia().getParameter("Kcw");
                                            if (Kcw == 0.0)
                                                Kcw = 0.005;

                                            p = montante.getBasePoint();
                                            // Return risers follow the supply riser rules, ending
                                            // at the generator's return node when last.
                                            if (i < lista.Length)
                                                m_in = _calculator.addNodoQ(p, impianto.getLinkName() + "_end", montante.csiType());
                                            else
                                                m_in = ritorno;
                                            trattoAcum = _calculator.addTratto(m_out, m_in, montante.Lunghezza / 100 + lrif, montante.diametro_interno / 1000, 0, impianto.getLinkName(), montante.csiType()); //montante ritorno
                                            trattoAcum.setFormulaCW(Kcw);
                                            trattoAcum.color = csiColor.blue;
                                            trattoAcum.T = Tmax - DT;
                                            trattoAcum.Kv = Kvrif;
                                            trattoAcum.csiLoc = Rid;
                                            m_out = m_in;
                                        }
                                        #endregion
                                    }
                                }
                            }
                        }
                    }

                    // Only now is the total known: the generator's return node gets the summed
                    // terminal flow divided by 3600, so 360 gives 0.1.
                    _calculator.GetNodo(ritorno).Q = Q / 3600;
                    // Written from the last collector processed, valid DT or not; a generator
                    // without collectors receives the values left by the previous generator, or 0
                    // for the first one.
                    generatore.setVar("Tm", Tmax);
                    generatore.setVar("Tr", Tmin);

                }
            }
            return _calculators;
        }
        /// <summary>
        /// Solves each net on its own; a failure is recorded as an error and the loop goes on. The
        /// log is saved for every net, failed or not, as g1.net, g2.net and so on in the temp path,
        /// numbered by list position.
        /// </summary>
        public void calculateSchema(List<selviRen.TermNet> _list)
        {
            for (int i = 1; i <= _list.Count; i++)
            {
                selviRen.TermNet _calculatorTherm = _list[i - 1];
                try
                {
                    _calculatorTherm.Calculate(false);
                }
                catch (Exception e1)
                {
                    component.addError("Errore: " + e1.Message);
                }
                _calculatorTherm.saveLog(component.getTempPath() + "g" + i + ".net");
            }
        }

        /// <summary>
        /// Writes solver results back onto model objects by matching node and tratto link names and
        /// type codes. Collector supply nodes get flow and heads, generator return nodes get flow
        /// and head, branches and risers get flow, losses, velocity and temperature, and terminals
        /// get effective power. Every failed verification becomes a warning.
        /// </summary>
        public void updateModel(List<selviRen.TermNet> _list)
        {
            csiProduct p = null;
            csiVerifica v = null;
            for (int i = 1; i <= _list.Count; i++)
            {
                selviRen.TermNet _calculatorTherm = _list[i - 1];
                // generatore is set by the first generator node met in NodiQ, so a collector met
                // before it gets no Generatore value.
                csiObject generatore = null;
                csiObject collettore = null;

                // nodi
                for (int k = 1; k <= _calculatorTherm.NodiQ.Count; k++)
                {
                    selviRen.TermNet.TNodo n = _calculatorTherm.NodiQ[k - 1];

                    //mandata collettore
                    if (n.ot_type == 481 && n.linkName.EndsWith("_m"))
                    {
                        p = component.getElementByLinkName(n.ot_type, n.getLinkName());
                        if (p != null)
                        {
                            collettore = p;
                            // Flow goes back to the model unit: a summed node flow of 2.78e-5
                            // gives about 100 after * 1000 * 3600. Heads are multiplied by 10, the
                            // same factor makeSchema uses.
                            p.setVar("G", Math.Abs(_calculatorTherm.getSumQeNodo(n.num)) * 1000 * 3600);
                            p.setVar("DHmax", Math.Abs(n.H * 10));
                            selviRen.TermNet.TNodo o = _calculatorTherm.findNodoQByLinkName(p.getLinkName() + "_r");
                            if (o != null) p.setVar("DHc", Math.Abs((o.H - n.H) * 10));
                            if (generatore != null) p.setVar("Generatore", generatore.getLinkName());
                        }
                    }

                    //generatore
                    else if (n.ot_type == 542)
                    {
                        p = component.getElementByLinkName(n.ot_type, n.getLinkName());
                        if (p != null)
                        {
                            generatore = p;
                            if (n.linkName.EndsWith("_r"))
                            {
                                // Generator flow is n.Q * 3600 without the factor 1000, undoing
                                // the Q / 3600 set in makeSchema: 0.1 gives 360.
                                p.setVar("G", n.Q * 3600);
                                p.setVar("H", Math.Abs(n.H * 10));
                            }
                        }
                    }
                }

                //tratti collettori diramazioni e montanti
                for (int k = 1; k <= _calculatorTherm.Tratti.Count; k++)
                {
                    selviRen.TermNet.TTratto t = _calculatorTherm.Tratti[k - 1];
                    //verifica diramazioni montanti
                    if (t.ot_type == 549 || t.ot_type == 550)
                    {
                        p = component.getElementByLinkName(t.ot_type, t.getLinkName());
                        if (p != null)
                        {
                            p.setVar("G", t.Q * 1000 * 3600);
                            // DH_m divides the segment loss by t.L, the length that makeSchema
                            // gave the tratto.
                            p.setVar("DH", t.dY * 10);
                            p.setVar("DH_m", t.dY * 10 / t.L);
                            p.setVar("V", t.calcV());
                            p.setVar("T", t.T);
                            // getVerifica(0) checks the values just stored, and a failed result is
                            // reported as a warning with the element's type and ID.
                            v = p.getVerifica(0);
                            if (v != null)
                                if (!v.bResult)
                                    component.addWarning("Warning: " + p.getLinkName() + " " + v.status, p.csiType(), p.ID);
                        }
                    }
                    //terminali //radiatori
                    else if (t.ot_type == 535 || t.ot_type == 552)
                    {
                        p = component.getElementByLinkName(t.ot_type, t.getLinkName());
                        if (p != null)
                        {
                            double QN = p.getVarD("Qfab");
                            // Supply temperature defaults to 80 for radiators and 45 for panels
                            // and is replaced by the collector's Tm when the tratto's start node
                            // maps to a collector, which is the collector supply node for every
                            // terminal tratto built in makeSchema.
                            double TF = 80;
                            if (t.ot_type == 552) TF = 45;
                            collettore = component.getElementByLinkName(481, _calculatorTherm.GetNodo(t.num1).getLinkName());
                            if (collettore != null)
                                TF = collettore.getVarD("Tm");

                            // Ta starts at 20 but both branches below replace it with the room's
                            // Ta.
                            double Ta = 20;
                            double G = t.Q * 1000 * 3600;
                            // r is first the temperature drop implied by demand and solved flow:
                            // Qfab 1163 with G 100 gives 10. calcQeff turns supply temperature,
                            // that drop and room temperature into effective power x, and r is then
                            // recomputed from x and stored as DTcalc.
                            double r = QN / 1.163 / G;
                            double x = 0;
                            if (t.ot_type == 535)
                            {
                                csiCalorifero calo = (csiCalorifero)p;
                                Ta = calo.getVano().getVarD("Ta");
                                x = calo.calcQeff(TF, r, Ta);
                            }
                            else
                            {
                                csiPannelloRadiante pann = (csiPannelloRadiante)p;
                                Ta = pann.getVano().getVarD("Ta");
                                x = pann.calcQeff(TF, r, Ta);
                            }
                            r = x / 1.163 / G;

                            p.setVar("Gcalc", G);
                            p.setVar("Qcalc", x);
                            p.setVar("DTcalc", r);
                            v = p.getVerifica(0);
                            if (v != null)
                                if (!v.bResult)
                                    component.addWarning("Warning: " + p.getLinkName() + " " + v.status, p.csiType(), p.ID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Assegna i carichi ai vani
        /// </summary>
        /// <param name="Piano"></param>
        public void assegnaQVani(String Piano)
        {
            // An empty Piano selects every room, any other value filters on the rooms' Piano
            // field; a null result adds no message.
            csiObject[] vani = null;
            if (!Piano.Equals(""))
                vani = component.getObjects(407, "Piano", Piano);
            else
                vani = component.getObjects(407);

            if (!object.Equals(vani, null))
            {
                foreach (csiObject obj in vani)
                    assegnaQVano((csiVano)obj);

                // The count includes every room returned, heated or not, since each one received a
                // load.
                component.addMessage("Assegnato Qtermico a " + vani.Length + " vani");
            }
        }
        /// <summary>
        /// Assegna il fabbisogno termico al vano
        /// </summary>
        /// <param name="vano"></param>
        public void assegnaQVano(csiVano vano)
        {
            // Load is volume times QwSpec: 50 at 40 gives 2000, stored on Qtermico whatever the
            // room's Condizionamento says.
            double volume = vano.getVolume();
            double Q = volume * QwSpec;

            vano.Qtermico = Q;
        }
        /// <summary>
        /// Dimensiona i caloriferi per ogni vano del piano
        /// </summary>
        /// <param name="Piano"></param>
        /// <param name="bRiassegnaQ"></param>
        public void dimensionaCaloriferiVani(String Piano, Boolean bRiassegnaQ)
        {
            // Uses the same floor filter as assegnaQVani; n totals the radiators processed, and
            // the closing message is added even when there are no rooms.
            int n = 0;
            csiObject[] vani = null;
            if (!Piano.Equals(""))
                vani = component.getObjects(407, "Piano", Piano);
            else
                vani = component.getObjects(407);

            if (!object.Equals(vani, null))
            {
                foreach (csiObject obj in vani)
                    n += dimensionaCaloriferiVano((csiVano)obj, bRiassegnaQ);
            }
            component.addMessage("Dimensionati " + n + " caloriferi");
        }

        /// <summary>
        /// Dimensiona il calorifero per il vano
        /// </summary>
        /// <param name="vano"></param>
        /// <param name="bRiassegnaQ">Riassegna ai caloriferi del vano il carico termico</param>
        /// <returns>Numero di radiatori trovati</returns>
        public int dimensionaCaloriferiVano(csiVano vano, Boolean bRiassegnaQ)
        {
            int n = 0;
            csiObject[] caloriferi = null;
            // Radiators are tied to the room only through their Vano field equal to the room's
            // Nome, so a radiator whose Vano does not match is never sized.
            caloriferi = component.getObjects(535, "Vano", vano.Nome);
            if (!object.Equals(caloriferi, null))
            {
                if (caloriferi.Length > 0)
                {
                    // Equal share rounded with Math.Round's default to-even rule: 2000 over 3
                    // radiators gives 667 each, 2000 over 4 gives 500. The length check above
                    // keeps this from dividing by zero.
                    double Q = Math.Round(vano.Qtermico / caloriferi.Length);
                    foreach (csiObject obj in caloriferi)
                    {
                        // Without reassignment each radiator keeps its own Qfab and is sized on
                        // that value.
                        if (bRiassegnaQ)
                            obj.setVar("Qfab", Q);
                        dimensionaCalorifero((csiCalorifero)obj);
                        n++;
                    }
                }
            }
            return n;
        }

        /// <summary>
        /// Starts from one element and adds elements while Qnom is below Qfab; when the limit is
        /// reached first the loop returns with Qfab still unmet and no message, and if Qnom does
        /// not change with Elementi only the limit ends the loop.
        /// </summary>
        public void dimensionaCalorifero(csiCalorifero calorifero)
        {

            calorifero.Elementi = 1;
            while (calorifero.Qnom < calorifero.Qfab)
            {
                // Checked before incrementing, so Elementi stops at maxElemCaloriferi, for example
                // 24 with the default, unless the limit is below 1.
                if (calorifero.Elementi >= maxElemCaloriferi) return;
                calorifero.Elementi++;
            }
        }
        #endregion

        [DisplayName("Impianto centralizzato"),
        Description("Impianto centralizzato"),
        Category(catRiscaldamento),
        TypeConverter(typeof(edsBooleanConverter))]
        public bool centralizzato
        {
            get { return getVarB("centralizzato"); }
            set { setVar("centralizzato", value); }
        }

        /// <summary>
        /// Design indoor temperature; the setter stores a value only when checkRange accepts it and
        /// otherwise calls showRange and keeps the old value. ExecuteAction copies it to object
        /// 3098.
        /// </summary>
        [SdM(uSdM.grado_c, uSdM.grado_c),
         Range("[18;27]"),
        DisplayName("Temperatura di progetto"),
        Description("Temperatura interna di progetto\r\nTutti i vani per default questo valore"),
        Category(catRiscaldamento)]
        public double Ti
        {
            get { return getVarD("Ti"); }
            set { if (checkRange("Ti", value)) setVar("Ti", value); else showRange("Ti"); }
        }

        /// <summary>
        /// Design outdoor temperature, range-checked the same way and copied to object 3098
        /// together with Ti.
        /// </summary>
        [SdM(uSdM.grado_c, uSdM.grado_c),
        Range("[-20;45]"),
        DisplayName("Temperatura esterna"),
        Description("Temperatura esterna di progetto"),
        Category(catRiscaldamento)]
        public double Te
        {
            get { return getVarD("Te"); }
            set { if (checkRange("Te", value)) setVar("Te", value); else showRange("Te"); }
        }


        


        /// <summary>
        /// Read by makeSchema: when true and a collector has DHprg above 0, each terminal branch's
        /// Kv is overwritten with a computed value during every calculation and every schema
        /// drawing.
        /// </summary>
        [DisplayName("Regolazione"),
        Description("Effettua il calcolo automatico per il Kv di regolazione"),
        Category(catRiscaldamento),
        TypeConverter(typeof(edsBooleanConverter))]
        public bool Regolazione
        {
            get { return getVarB("Regolazione"); }
            set { setVar("Regolazione", value); }
        }
        /// <summary>
        /// Static option lists; among them only _ListofCalcoloPerditeLocalizzate and
        /// _ListofCalcoloCollettori are served by objStringConverter below.
        /// </summary>
        public static string[] _ListofTipoImpianto = { "Autonomo", "Centralizzato" };
        public static String[] _ListofCondIsolamentoDistr = { "Discrete (1977-1993)" };
        public static String[] _ListofTempDistr = { "70/55°C (radiatori)" };
        public static String[] _ListofTipoRegolazione = { "Solo climatica" };
        public static String[] _ListofCarattRegolazione = { "Compensazione con sonda esterna" };
        public static String[] _ListofTipoTerminali = { "Sistemi a bassa inerzia termica (radiatori)" };
        public static String[] _ListofTipoHLocali = { "Minore di 4 metri" };
        public static String[] _ListofCaricoTermico = { "Maggiore di 10 W/mc" };
        public static String[] _ListofTipoTerminale = { "Radiatori su parete esterna non isolata" };
        public static String[] _ListofCalcoloPerditeLocalizzate = { "Coefficienti", "Perdite" };
        public static String[] _ListofCalcoloCollettori = { "Diametri assegnati", "Perdita assegnata" };

        /// <summary>
        /// Stored as entered, with no range check in the setter.
        /// </summary>
        [SdM(uSdM.m_sec, uSdM.m_sec),
        DisplayName("Vmax diramazioni"),
        Description("Velocità massima nelle diramazioni"),
        Category(catRiscaldamento),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmax_dir
        {
            get { return getVarD("Vmax_dir"); }
            set { setVar("Vmax_dir", value); }
        }

        [SdM(uSdM.kPa, uSdM.kPa),
        DisplayName("kPa/m max diramazioni"),
        Description("Perdite di carico unitaria massima nelle diramazioni"),
        Category(catRiscaldamento),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double rmax_dir
        {
            get { return getVarD("rmax_dir"); }
            set { setVar("rmax_dir", value); }
        }

        /// <summary>
        /// Multiplier used by assegnaQVano per unit of room volume; init sets 40 when it is 0.
        /// </summary>
        [SdM(uSdM.W_mc, uSdM.W_mc),
        DisplayName("Potenza termica specifica"),
        Description("La potenza termica specifica per il dimensionamento"),
        Category(catRiscaldamento)]
        public double QwSpec
        {
            get { return getVarD("QwSpec"); }
            set { setVar("QwSpec", value); }
        }

        /// <summary>
        /// Upper bound for dimensionaCalorifero; init sets 24 when it is 0.
        /// </summary>
        [DisplayName("Numero di elementi massimo per i caloriferi"),
        Description("Numero massimo di elementi nel dimensionamento dei caloriferi"),
        Category(catRiscaldamento)]
        public int maxElemCaloriferi
        {
            get { return getVarI("maxElemCaloriferi"); }
            set { setVar("maxElemCaloriferi", value); }
        }

        /// <summary>
        /// Each count property reads the live count of its type from the component, passes it
        /// through setVarI and returns that result, so displaying the property refreshes the stored
        /// count.
        /// </summary>
        [Description("Numero di generatori"),
        Category(catElementi)]
        public int Generatori
        {
            get
            {
                return setVarI("Generatori", component.getDataCount(542));
            }
        }

        [Description("Numero di caloriferi"),
        Category(catElementi)]
        public int Caloriferi
        {
            get
            {
                return setVarI("Caloriferi", component.getDataCount(535));
            }
        }

        [DisplayName("Pannelli radianti"),
        Description("Numero di pannelli radianti"),
        Category(catElementi)]
        public int PannelliRadianti
        {
            get
            {
                return setVarI("PannelliRadianti", component.getDataCount(552));
            }
        }


        [Description("Numero di collettori"),
        Category(catElementi)]
        public int Collettori
        {
            get
            {
                return setVarI("Collettori", component.getDataCount(481));
            }
        }

        [Description("Numero di raccordi"),
        Category(catElementi)]
        public int Raccordi
        {
            get
            {
                return setVarI("Raccordi", component.getDataCount(551));
            }
        }

        [Description("Numero di montanti"),
        Category(catElementi)]
        public int Montanti
        {
            get
            {
                return setVarI("Montanti", component.getDataCount(550));
            }
        }

        [Description("Numero di diramazioni"),
        Category(catElementi)]
        public int Diramazioni
        {
            get
            {
                return setVarI("Diramazioni", component.getDataCount(549));
            }
        }

        [DisplayName("Numero elementi di linea"),
        Description("Numero di elementi di linea"),
        Category(catElementi)]
        public int ElementiLinea
        {
            get
            {
                return setVarI("ElementiLinea", component.getDataCount(186));
            }
        }


        /// <summary>
        /// The statistics properties only read stored values, which change when updateStatistiche
        /// runs, for example through the Aggiorna command.
        /// </summary>
        [SdM(uSdM.kcal_h, uSdM.kcal_h),
        DisplayName("Potenza caloriferi"),
        Description("Potenza totale effettiva dei caloriferi"),
        Category(catStatistiche),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double QCaloriferi
        {
            get
            {
                return getVarD("QCaloriferi");
            }
        }

        [SdM(uSdM.kcal_h, uSdM.kcal_h),
        DisplayName("Potenza pannelli radianti"),
        Description("Potenza totale effettiva dei pannelli radianti"),
        Category(catStatistiche),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qpannelli
        {
            get
            {
                return getVarD("Qpannelli");
            }
        }


        [SdM(uSdM.kcal_h, uSdM.kcal_h),
        DisplayName("Potenza generatori"),
        Description("Potenza totale dei generatori"),
        Category(catStatistiche),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qgeneratori
        {
            get
            {
                return getVarD("Qgeneratori");
            }
        }

        /// <summary>
        /// Stored by updateStatistiche from index 1 of the branch length statistic divided by 100.
        /// </summary>
        [SdM(uSdM.m, uSdM.m),
        DisplayName("Lunghezza diramazioni"),
        Description("Lunghezza totale delle diramazioni"),
        Category(catStatistiche),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double LDiramazioni
        {
            get
            {
                return getVarD("LDiramazioni");
            }
        }

        [DisplayName("Vani riscaldati"),
        Description("Numero di vani riscaldati"),
        Category(catStatistiche)]
        public int nVaniRisc
        {
            get
            {
                return getVarI("nVaniRisc");
            }
        }

        [SdM(uSdM.m, uSdM.m),
        DisplayName("Superficie riscaldata"),
        Description("Superficie totale riscaldata"),
        Category(catStatistiche),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupRisc
        {
            get
            {
                return getVarD("SupRisc");
            }
        }

        [SdM(uSdM.mc, uSdM.mc),
        DisplayName("Volume riscaldato"),
        Description("Volume totale riscaldato"),
        Category(catStatistiche),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double VolRisc
        {
            get
            {
                return getVarD("VolRisc");
            }
        }

        #region DRAW

        /// <summary>
        /// Builds and solves fresh nets instead of reading model results, so the drawing follows
        /// the current model without calculate; the same makeSchema side effects apply, rewriting
        /// generator Tm and Tr and, with Regolazione on, branch Kv values, and net logs are saved
        /// again.
        /// </summary>
        public override void drawSchema(csiDrawMode mode)
        {
            List<selviRen.TermNet> _list = makeSchema();
            calculateSchema(_list);
            String path = component.getBlocksPath();
            // Every node of every net is drawn with this one block file from the blocks path.
            String fname_nodo1 = path + "punto1.dwg";

            for (int i = 1; i <= _list.Count; i++)
            {
                selviRen.TermNet _calculatorTherm = _list[i - 1];

                for (int k = 1; k <= _calculatorTherm.NodiQ.Count; k++)
                {
                    selviRen.TermNet.TNodo n = _calculatorTherm.NodiQ[k - 1];
                    mode.cadView.setTooltip("n" + n.num + " (" + n.linkName + ") H=" + n.H.ToString("0.####"));
                    mode.cadView.addBlock3d(n.x, n.y, n.z, fname_nodo1, 1, 1, 0, "", false);
                }
                for (int k = 1; k <= _calculatorTherm.NodiH.Count; k++)
                {
                    selviRen.TermNet.TNodo n = _calculatorTherm.NodiH[k - 1];
                    mode.cadView.setTooltip("n" + n.num + " (" + n.linkName + ") H=" + n.H.ToString("0.####"));
                    mode.cadView.addBlock3d(n.x, n.y, n.z, fname_nodo1, 1, 1, 0, "", false);
                }
                for (int k = 1; k <= _calculatorTherm.Tratti.Count; k++)
                {
                    selviRen.TermNet.TTratto t = _calculatorTherm.Tratti[k - 1];
                    // Tratti whose end nodes cannot be resolved are skipped.
                    selviRen.TermNet.TNodo n1 = _calculatorTherm.GetNodo(t.num1);
                    selviRen.TermNet.TNodo n2 = _calculatorTherm.GetNodo(t.num2);
                    if (n1 != null && n2 != null)
                    {
                        // Tooltip values undo makeSchema's scaling: L * 100, D * 1000, and Q *
                        // 1000 * 3600 as in updateModel.
                        String stooltip = "t" + t.num + " (" + t.linkName + ")\rn" + n1.num + "(" + n1.linkName + ")-> n" + n2.num + "(" + n2.linkName + ")\rL=" + (t.L * 100).ToString("0.##") + " D=" + (t.D * 1000).ToString() + " Q=" + (t.Q * 1000 * 3600).ToString("0.####");
                        mode.cadView.setTooltip(stooltip);
                        // Colour is set per tratto, grey for terminal connections, red for supply
                        // and blue for return, and reset to byLayer after each polyline so later
                        // drawing is unaffected.
                        mode.cadView.setColor(t.color);
                        mode.cadView.polyline3DStart(csiColor.byLayer, "", 2);
                        mode.cadView.polyline3DAdd(n1.x, n1.y, n1.z);
                        mode.cadView.polyline3DAdd(n2.x, n2.y, n2.z);
                        mode.cadView.polyline3DEnd(false);
                        mode.cadView.setColor(csiColor.byLayer);
                    }
                }
            }
        }

        public override void draw(csiDrawMode mode)
        {
            base.draw(mode);
        }
        #endregion


        private static List<string> _listTree = new List<string>();

        /// <summary>
        /// Supplies drop-down values chosen by the property's name; because the values are
        /// exclusive the grid only accepts list entries, and null is returned for any other
        /// property.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("CalcoloPerditeLocalizzate"))
                    return new TypeConverter.StandardValuesCollection(_ListofCalcoloPerditeLocalizzate);
                else if (context.PropertyDescriptor.Name.Equals("CalcoloCollettori"))
                    return new TypeConverter.StandardValuesCollection(_ListofCalcoloCollettori);
                
                
                else
                    return null;
            }

        }
        /// <summary>
        /// Returns the given value unchanged.
        /// </summary>
        public override String find(Object sender, String varname, String value)
        {
            
            return value;
        }
    }
}
