/*
 * Models a two-dimensional truss built from node objects (type 3234) and member objects (type
 * 3235) held by the component, and analyses it with Struct2D. An extra menu command, after a
 * yes/no prompt, turns distributed member loads (type 3247) into nodal loads. It gives half of
 * each member's load to each end node, then links those nodes to matching nodal-load records.
 * check only reports too few nodes or members, and calculate does not call it. calculate builds
 * its own solver model from the material modulus, one load combination, the restrained and loaded
 * nodes, and members whose bending inertia is forced close to zero. After solving, it writes
 * displacements to the nodes and end forces to the members, then rebuilds the per-member
 * verification records (type 3248).
 */
using selbeZa;
using selbeZa;
using selbeZa.core;
using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// two dimensional truss structure
    /// </summary>
	public class csiTravaturaReticolare2D: csiStruttura2D
	{
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="component">zenlelix component</param>
		public csiTravaturaReticolare2D(csiComponent component): base(component, 0)
		{
		}

        /// <summary>
        /// constructor with index
        /// </summary>
        /// <param name="component">zenlelix component</param>
        /// <param name="index">data row index</param>
		public csiTravaturaReticolare2D(csiComponent component, int index): base(component, index)
		{
			// Only this indexed constructor runs init; the one taking just the component passes
			// row index 0 to the base and skips init.
			this.init();
		}

        /// <summary>
        /// init object
        /// </summary>
		public override void init()
		{
			// init and setDefault add nothing beyond the base class behaviour.
			base.init();
		}

        /// <summary>
        /// set default parameters
        /// </summary>
		public override void setDefault()
		{
			base.setDefault();
		}

        /// <summary>
        /// dtype name
        /// </summary>
        /// <returns></returns>
		public override string objectName()
		{
			return "Travatura2D";
		}

        /// <summary>
        /// Type number 3239 identifies this structure object; the node, member, load and
        /// verification objects it works on use 3234, 3235, 3242, 3247 and 3248.
        /// </summary>
        public override int csiType()
        {
            return 3239;
        }

        public override int getIcon(int mode)
        {
            return 1155;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from the base commands so their numbers stay unchanged; the new command takes
            // the next number, Count + 1, e.g. 5 when the base returns four. The dictionary is
            // keyed by title, so Add throws if the base already holds a command with the same
            // title.
            Dictionary<string, csiActionCommand> commands = base.getCommands();

            // nodal loads assignment
            csiActionCommand command = new csiActionCommand(component, this);
            command.bSend2obj = true;
            command.cmd = commands.Count + 1;
            command.bDataEditView = true;
            command.icon = 228;
            command.ot_type = this.csiType();
            command.title = "Assegna carichi nodali";
            // The title is both the dictionary key and the text ExecuteAction searches for when it
            // maps an action code back to this command.
            commands.Add(command.title, command);

            return commands;
        }

        /// <summary>
        /// select array of ViewMode value for current object
        /// </summary>
        /// <param name="drawmode">current draw mode</param>
        /// <returns></returns>
        public override List<string> getViewMode(int drawmode)
        {
            // The same five view modes come back for every drawmode: the model, then axial (N),
            // bending (M) and shear (T) results, then deformations.
            List<string> vModel = new List<string>();
            vModel.Add("Modello");
            vModel.Add("Sollecitazioni N");
            vModel.Add("Sollecitazioni M");
            vModel.Add("Sollecitazioni T");
            vModel.Add("Deformazioni");
            return vModel;
        }

        /// <summary>
        /// execute a custom action
        /// </summary>
        /// <param name="sender">object who fired event</param>
        /// <param name="action">triggered action code</param>
        /// <param name="param1">parameter</param>
        /// <param name="param2">parameter</param>
        /// <param name="param3">parameter</param>
        /// <returns>true if this object manage it</returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, String param3)
        {
            // getCommands builds a fresh dictionary on each call, and the action code is mapped to
            // a key through it. The key is matched by substring, so any command whose title
            // contains "Assegna" is handled here rather than by the base.
            string key = component.getCommandKey(getCommands(), action);

            if (key.Contains("Assegna"))
            {
                if (csiActionCommand.ShowQueryYesNo(component, this, "Assegnare ai nodi i carichi distribuiti sulle aste?"))
                    this.AssegnaCarichiNodali();
                // Returns true even when the user answers no, so the base class never receives
                // this action.
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Uses the horizontal projection of each member: len is |x2 − x1| rounded to 2 decimals,
        /// and each end node gets Qy·len/2, also rounded. Example: Qy = 10 on a member from x = 0
        /// to x = 3 adds 15 to both nodes, and a node shared by two loaded members sums both
        /// halves. Accumulators are indexed by each node's index minus one, so node indices are
        /// expected to run from 1 to the node count.
        /// </summary>
        public void AssegnaCarichiNodali()
        {
            int nNodi = component.getDataCount(3234);
            int nAste = component.getDataCount(3235);

            // Without both nodes and members there is nothing to distribute, and the method
            // returns without touching any node.
            if (nNodi == 0 || nAste == 0) return;

            // One accumulator per node, created only when a loaded member reaches it; x stays 0
            // and only y collects load.
            point2D[] cNodo = new point2D[nNodi];

            csiObject[] aAste = component.getObjects(3235);
            foreach (csiObject obj in aAste)
            {
                // Skips members with no load type, and also members whose named load record or end
                // nodes cannot be found.
                if (!obj.getVarS("TipoCarico").Equals(""))
                {
                    csiAstaStruttura asta = ((csiAstaStruttura)obj);
                    csiObject objCarico = component.getObject(3247, "Nome", asta.TipoCarico);
                    if (objCarico != null)
                    {
                        double Qy = objCarico.getVarD("Qy");
                        csiNodoStruttura nodo1 = (csiNodoStruttura)component.getObject(3234, "Nome", asta.Nodo1);
                        csiNodoStruttura nodo2 = (csiNodoStruttura)component.getObject(3234, "Nome", asta.Nodo2);
                        if (nodo1 != null && nodo2 != null)
                        {
                            double len = Math.Round(Math.Abs(nodo2.getX() - nodo1.getX()), 2);
                            if (cNodo[nodo1.index - 1] == null)
                                cNodo[nodo1.index - 1] = new point2D(0,0);

                            if (cNodo[nodo2.index - 1] == null)
                                cNodo[nodo2.index - 1] = new point2D(0, 0);

                            cNodo[nodo1.index - 1].y += Math.Round(Qy * len / 2, 2);
                            cNodo[nodo2.index - 1].y += Math.Round(Qy * len / 2, 2);
                        }
                    }
                }
            }

            // Nodes whose total is zero keep whatever TipoCarico they already had; only nodes with
            // a nonzero sum are reassigned.
            for (int i = 1; i <= cNodo.Length; i ++)
            {
                if (cNodo[i-1] != null && cNodo[i - 1].y != 0)
                {
                    double Fx = Math.Round(cNodo[i - 1].x, 2);
                    double Fy = Math.Round(cNodo[i - 1].y, 2);
                    // An existing nodal load with the same rounded Fx and Fy is reused, so nodes
                    // with equal totals share one record; otherwise a new record is added with an
                    // empty name, and the node takes the name that record ends up with.
                    csiCaricoNodoStruttura carico = csiCaricoNodoStruttura.find(component, Fx, Fy);
                    if (carico == null)
                        carico = csiCaricoNodoStruttura.add(component, "", Fx, Fy);

                    if (carico != null)
                    {
                        // This lookup finds the node by position i, whereas the accumulation step
                        // used each node's index field.
                        csiNodoStruttura nodo = (csiNodoStruttura)component.getObject(3234, i);
                        if (nodo != null)
                            nodo.TipoCarico = carico.Nome;
                    }
                }
            }
        }
        /// <summary>
        /// called by csiActionCommand::Action
        /// </summary>
        /// <returns></returns> 
        public override List<csiObjectMsgLink> check(int mode)
        {
            // Only reports problems: fewer than three nodes, or no members, add errors to the
            // freshly cleared message list, and nothing is blocked here. A null result from
            // getObjects counts the same as none.
            component.clearMessages();

            csiObject[] nodi = component.getObjects(3234);
            csiObject[] aste = component.getObjects(3235);

            if (nodi == null || nodi.Length < 3)
                component.addError("Nodi insufficienti");

            if (aste == null || aste.Length < 1)
                component.addError("Aste insufficienti");
            return component.messages;

        }

        /// <summary>
        /// called by csiActionCommand::DoAction
        /// </summary>
        /// <returns></returns>
        public override List<csiObjectMsgLink> calculate(int mode)
        {
            // Messages are cleared first, so the returned list holds only this run's report and
            // errors.
            component.clearMessages();
            component.addMessage("VERIFICA STRUTTURA");

            // Define Structure
            Struct2D calc = new Struct2D(true);

            // define e
            double Es = this.getEs();
            // Es / 1e3 · 1e6 equals Es · 1e3: 210000 N/mm² becomes 2.1e8, the same modulus
            // expressed in kN/m².
            calc.FE = Es / 1e3 * Math.Pow(1e3, 2);
            component.addMessage("Materiale: acciaio E="+Es+" N/mmq");

            // define loads
            calc.AddCombinazioneCarico(1, 0,0,0,0,0,0, 0,0,0);

            // Only combination 1 exists, with all factors zero; every nodal load below is attached
            // to it, and Calcola(1) solves it.
            component.addMessage("Singola combinazione di carico");

            // define vinculs
            csiObject[] oNodi = component.getObjects(3234);

            // A null array aborts with an error; an empty array passes and adds no nodes.
            if (oNodi != null)
            {
                component.addMessage("Numero di nodi: " + oNodi.Length);
                foreach (csiObject oNodo in oNodi)
                {
                    csiNodoStruttura nodo = (csiNodoStruttura)oNodo;
                    // Node names must be integer text within the Int16 range, because that number
                    // identifies the node to Struct2D and links members to it; any other name
                    // throws here.
                    int n = Convert.ToInt16(nodo.Nome);

                    // Restraint labels map to Struct2D codes: Appoggio → v011, Carrello blocca Y →
                    // v001, Carrello blocca X → v010, Incastro → v111. Any other label leaves the
                    // node free as v000.
                    Struct2D.tVincolo v = Struct2D.tVincolo.v000;
                    String Fn = nodo.TipoCarico;
                    if (nodo.TipoVincolo.Equals("Appoggio")) v = Struct2D.tVincolo.v011;
                    else if (nodo.TipoVincolo.Equals("Carrello blocca Y")) v = Struct2D.tVincolo.v001;
                    else if (nodo.TipoVincolo.Equals("Carrello blocca X")) v = Struct2D.tVincolo.v010;
                    else if (nodo.TipoVincolo.Equals("Incastro")) v = Struct2D.tVincolo.v111;
              
                    calc.AddNodo(n, nodo.getX(), nodo.getY(), v);

                    // A blank load name or "0" means no load. Otherwise the named nodal load adds
                    // its Fx and Fy, with zero moment, to combination 1; a name with no matching
                    // record is ignored.
                    if (!Fn.Equals("") && !Fn.Equals("0"))
                    {
                        csiCaricoNodoStruttura carico = (csiCaricoNodoStruttura)component.getObject(csiEnums.ot_type.CARICO_NODO_STRUTTURA, "Nome", Fn);
                        if (carico != null)
                            calc.AddCaricoNodo(n, carico.Fx, carico.Fy, 0, 1);
                    }
                } // foreach (nodi)
            }
            else
            {
                component.addError("Non sono presenti nodi");
                return component.messages;
            }

            // define astes
            csiObject[] oAste = component.getObjects(3235);
            if (oAste != null)
            {
                foreach (csiObject oAsta in oAste)
                {
                    csiAstaStruttura asta = (csiAstaStruttura)oAsta;

                    // numero
                    int n = Convert.ToInt16(asta.Nome);

                    // section
                    csiTipologia tipo = asta.getTipologia();
                    // Members without a Tipologia are left out of the solver model with no
                    // message, yet they are still counted below and still get a verification
                    // record.
                    if (tipo != null)
                    {
                        // Section properties arrive in centimetre units and are converted: the
                        // inertia from cm⁴ to m⁴ (÷1e8) and the area from cm² to m² (÷1e4). For
                        // example, A = 20 cm² becomes 0.002 m².
                        double Iy = tipo.getParameter("Iy") / Math.Pow(100, 4);
                        double A = tipo.getParameter("A") / Math.Pow(100, 2);
                        // Replaces the computed inertia with 1e-30, so bending stiffness is
                        // practically nil and members work through axial force, as truss bars.
                        Iy = 1e-30; // libero
                        // Each member gets its own section entry, even when several members share
                        // one Tipologia.
                        int n_sezione = calc.AddSezione(Iy, A);

                        // archi collegati
                        csiNodoStruttura nodo1 = (csiNodoStruttura)component.getObject(3234, "Nome", asta.Nodo1);
                        csiNodoStruttura nodo2 = (csiNodoStruttura)component.getObject(3234, "Nome", asta.Nodo2);

                        // A missing end node adds an error, but the loop continues, so the solver
                        // still runs on the remaining members.
                        if (nodo1 != null && nodo2 != null)
                        {
                            calc.AddAsta(Convert.ToInt16(nodo1.Nome), Convert.ToInt16(nodo2.Nome), n_sezione);
                        } // nodo1 && nodo2
                        else
                        {
                            component.addError("L'asta: " + asta.Nome + " non è collegata correttamente ai nodi");
                        }

                    } // if (tipo)

                } // foreach (aste)

               

                // Counts every member object, including those skipped for lacking a section or end
                // nodes.
                component.addMessage("Numero di aste: " + oAste.Length);
            } // if (aste != null)
            else
            {
                component.addError("Non sono presenti aste");
                return component.messages;
            }

            component.addMessage("Calcolo matriciale");

            // calc 
            calc.Calcola(1);
            // The solver log is written to the component's temporary folder and named after the
            // active file, with a .log extension.
            calc.saveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");

            // set nodes outputs
            for (int i = 1; i <= calc.GetNumNodi(); i ++)
            {
                selbeZa.Struct2D.Nodo nodi = calc.Nodi[i - 1];
                // Results are matched back to nodes whose Nome equals the solver's node number
                // written as text.
                csiNodoStruttura nodo = (csiNodoStruttura)component.getObject(3234, "Nome", nodi.num.ToString() );
                if (nodo != null)
                {
                    nodo.setVar("u", nodi.u);
                    nodo.setVar("v", nodi.v);
                    nodo.setVar("fi", nodi.fi);
                }
            }

            // set astes outputs
            for (int i = 1; i <= calc.GetNumAste(); i++)
            {
                Struct2D.Asta asta = calc.Aste[i - 1];
                // Members are found by their pair of end-node names, in the same order that was
                // given to AddAsta.
                csiAstaStruttura a = (csiAstaStruttura)component.getObject(3235, "Nodo1", asta.nodo1.ToString(), "Nodo2", asta.nodo2.ToString());
                if (a != null)
                {
                    // sforzi holds six end forces: moment, shear and axial force at end 1, then
                    // the same three at end 2.
                    a.setVar("M1", asta.sforzi[0]);
                    a.setVar("T1", asta.sforzi[1]);
                    a.setVar("N1", asta.sforzi[2]);
                    a.setVar("M2", asta.sforzi[3]);
                    a.setVar("T2", asta.sforzi[4]);
                    a.setVar("N2", asta.sforzi[5]);
                }
            }

            // verify astes structures
            component.addMessage("Verifica aste");
            // Old verification records (type 3248) are cleared before one new record is added for
            // every member in oAste.
            component.clearData(3248);
            if (oAste != null)
            {
                foreach (csiObject oAsta in oAste)
                {
                    csiVerificaAstaStruttura verifica = csiVerificaAstaStruttura.add(component, this, (csiAstaStruttura)oAsta);
                    
                }
            }

            return component.messages;
        }
    }
}
