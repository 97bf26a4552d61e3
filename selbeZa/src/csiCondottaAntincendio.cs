/*
 * Models a fire-fighting pressure pipe (type 573) linking elements of types 143, 571 and 575. init
 * fills csiEMTrasporto's static origin and destination name lists from those types, so it changes
 * state shared outside the object. The hydraulic check compares the pipe's speed with the
 * plant-wide Vmax and writes the outcome to VerificaIdraulica. getCommands trims the inherited
 * commands and adds "Connetti", and ExecuteAction chooses a branch by the prefix of the resolved
 * command key. The static add draws a straight two-point pipe between two elements.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace selbeZa
{
    public class csiCondottaAntincendio : csiCondottaPressione
    {
        public csiCondottaAntincendio(csiComponent component) : base(component) { }
        /// <summary>
        /// Only this constructor and the bInit overload run init, so the component-only constructor
        /// does not refill the shared lists.
        /// </summary>
        public csiCondottaAntincendio(csiComponent component, int index) : base(component, index) { init(); }
        public csiCondottaAntincendio(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        public override void init()
        {
            base.init();
            bImpianti = true;

            // Assigned through the class name, so these lists are static and replace whatever
            // another object set before.
            csiEMTrasporto._ListofOrigini = component.fillLinkNameList(getTipiOrigine().ToArray(), true);
            csiEMTrasporto._ListofRecapiti = component.fillLinkNameList(getTipiRecapito().ToArray(), true);
        }
        public override string objectName() { return "CondottaAntincendio"; }
        public override string objectListName() { return "CondotteAntincendio"; }
        public override int csiType() { return 573; }
        public override string getTooltip(csiDrawMode drawmode)
        {
            string s = "";
            csiTipologia t = getTipologia();
            // Only view modes up to 1 get text; in any other mode the tooltip is an empty string.
            if (drawmode.viewmode <= 1)
            {
                s = s + "Condotta " + Nome;
                if (Disabilitato) s += " (disabilitata)";
                if (!Tags.Equals("")) s = s + " [" + Tags + "]";
                if (!t.Nome.Equals("(non assegnato)")) s = s + "\r\n" + t.Nome;
                if (!t.Descrizione.Equals("")) s = s + "\r\n" + t.Descrizione;

                s += "\r\nL=" + Lunghezza.ToString("0.##") + " m";
                s = s + "\r\n" + Origine + "-->" + Recapito;

                double p = Math.Round(Math.Abs(DH * 1000 / Lunghezza), 0);
                // Qo is multiplied by 60 for the l/min label, so a Qo of 0.5 shows as Q=30.
                s += "\r\nQ=" + (Qo * 60).ToString("0.##") + " l/min V=" + V.ToString("0.##") + " m/s DH=" + DH.ToString("0.##") + " mca";
            }
            return s;
        }
        /// <summary>
        /// A plan contains the pipe only when its name matches Piano and its quota_pc is exactly 0.
        /// </summary>
        public override bool isInPiano(csiPiano piano) { return piano.getVarS("Nome").Equals(Piano) && piano.quota_pc == 0; }
        public override string[] getNewObjectList() { return null; }
        public static csiCondottaAntincendio add(csiComponent component, string Name, csiElement Origine, csiElement Recapito)
        {
            csiCondottaAntincendio a = new csiCondottaAntincendio(component);
            a.createDataRow();
            a.setDefault();
            if (Equals(component.getObject(a.csiType(), "Nome", Name), null)) a.Nome = Name;

            // The path is a single straight segment from the origin element's base point to the
            // destination element's base point.
            a.coords = new point3D[2];
            a.coords[0] = Origine.getBasePoint();
            a.coords[1] = Recapito.getBasePoint();

            // The two points are saved as coordinate set 0.
            a.saveCoords(0, a.coords);
            a.Origine = Origine.getLinkName();
            a.Recapito = Recapito.getLinkName();
            // Takes the first tipologia for type 573 under "Materiali.tubazioni".
            a.Tipologia = component.getFirstTipologia(573, "Materiali.tubazioni").Nome;
            component.addNewObject(a);

            return a;
        }
        public override string getNomeFormula() { return "Hazen-Williams"; }
        /// <summary>
        /// Returns 0 when no destination is assigned and 143 in every other case, whatever element
        /// is linked.
        /// </summary>
        public override int getTipoRecapito() { if (Recapito.Equals("(non assegnato)")) return 0; else return 143; }
        public override List<int> getTipiOrigine() { List<int> a = new List<int>(); a.Add(143); a.Add(575); a.Add(571); return a; }
        /// <summary>
        /// Accepts the same three types as getTipiOrigine, listed in a different order.
        /// </summary>
        public override List<int> getTipiRecapito() { List<int> a = new List<int>(); a.Add(143); a.Add(571); a.Add(575); return a; }
        public override List<int> getTipoElementiInterni() { return new List<int>(); }
        public override List<int> getTipoElementiEsterni() { List<int> a = new List<int>(); a.Add(143); a.Add(571); a.Add(575); return a; }
        public override csiVerificaIdraulica getVerificaIdraulica(int mode)
        {
            csiVerificaIdraulica r = new csiVerificaIdraulica();
            r.V = V;
            // Vmax is one plant-wide value from "ImpiantoAntincendio.Vmax", not a per-pipe value.
            r.Vmax = csiParser.resolveD(component, "ImpiantoAntincendio.Vmax");
            r.bResult = true;
            r.status = "Verifica soddisfatta";
            bool a = (r.V > r.Vmax);
            // The comparison is strict, so a speed equal to Vmax passes. With V=2.5 and Vmax=2 the
            // check fails with the status "Velocità troppo alta >2".
            if (r.V > r.Vmax) { r.bResult = false; r.status = "Velocità troppo alta >" + r.Vmax.ToString(); }
            setVarS("VerificaIdraulica", r.status);
            return r;
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 in mode 0 gets its column list; any other command is returned
            // unchanged.
            if (ac.cmd == 1)//tabella
            {
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Lunghezza;Qo;Stile";
            }
            return ac;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> c = base.getCommands();
            if (Equals(c, null)) c = new Dictionary<string, csiActionCommand>();
            // Dictionary.Remove returns false on a missing key, so these removals are harmless
            // when the base never added a command.
            c.Remove("Inserisci elemento interno");
            c.Remove("Visualizza elementi interni");
            c.Remove("Collega al precedente");
            c.Remove("Allinea al precedente");
            c.Remove("Sezione trasversale");
            c.Remove("Disegna profilo");
            c.Remove("Sposta su");
            c.Remove("Sposta giù");
            csiActionCommand a = new csiActionCommand(component, this);
            a.bSend2obj = true;
            // The new command number follows the commands left after removal; if 6 remain,
            // Connetti gets 7.
            a.cmd = c.Count + 1;
            a.ot_type = csiType();
            a.title = "Connetti";
            a.bMultipleAction = true;
            a.bRefreshView = false;
            // Add throws if the base dictionary already holds a command titled "Connetti".
            c.Add(a.title, a);
            return c;
        }
        public override bool isEnabledInView(csiObject view)
        {
            // Views of type 400 are cast to csiPiano and enabled only at quota_pc 0, matching
            // isInPiano.
            if (view.csiType() == 400) return ((csiPiano)view).quota_pc == 0; else return true;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command list is rebuilt on each call to map the action number to its key.
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.StartsWith("Connetti"))
            {
                return true;
            }
            else if (cmd.StartsWith("Inserisci"))
            {
                IEdsView o = (IEdsView)sender;
                foreach (int c in getTipoElementiInterni())
                {
                    csiObject op = component.getObject(c);
                    if (!Equals(op, null))
                        if (("Inserisci " + op.objectName()).Equals(cmd))
                        {
                            switch (o.getTypeView())
                            {
                                case 1:
                                    // In view type 1 the insertion goes to component action 187
                                    // with the element type, this pipe's type and its ID, and the
                                    // view is then redrawn.
                                    component.ExecuteAction(sender, 187, c, csiType(), ID.ToString());
                                    csiActionCommand.Redraw(component, sender, csiType(), ID, false);
                                    break;
                                case 2:
                                case 3:
                                    string sN = csiActionCommand.getInputNumber(component, this, "Quantità", "[1;5]", "1", 0);
                                    // An empty answer to the quantity prompt ends the action.
                                    if (sN.Equals("")) return true;
                                    string s = csiActionCommand.getInputList(component, this, "Tipo", new string[] { "Curva45", "Curva90", "Curva90L", "Pezzo a T" }, "Curva45", 0);
                                    try
                                    {
                                        int n = Convert.ToInt16(sN);
                                        if (n > 0)
                                        {
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    break;
                            }
                        }
                }
                return true;
            }
            else if (cmd.StartsWith("Visualizza"))
            {
                // The internal elements are rebuilt before the table for type 210 opens on them.
                makeElementiInterni();
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.ot_type = 210;
                ac.title = "Elementi interni a " + getLinkName();
                component.handleCommand(ac);
                return true;
            }
            else return base.ExecuteAction(sender,action,param1,param2,param3);
        }
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            // Both null checks are needed because the request may come without an action command
            // or without an object.
            if (req.ac != null)
                if (req.ac.csiObj != null)
                {
                    req.ac.csiObj.setVar("Stile", "CondottaAntincendio");//per disegnare lo stile con cond. antincendio ancora non salvata
                    // The default tipologia applies only when none has been set, so a chosen one
                    // is kept.
                    if (req.ac.csiObj.getVarS("Tipologia").Equals("")) req.ac.csiObj.setVar("Tipologia", "AZ25");//per disegnare lo stile con cond. antincendio ancora non salvata
                }
        }
        #region Grandezze
        /// <summary>
        /// The extra length for fittings and valves is stored under "La" and displayed through the
        /// decimal converter.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Lunghezza aggiuntiva"), Description("Lunghezza aggiuntiva in funzione degli accessori (pezzi speciali e valvole) presenti in linea"), Category("D) Caratteristiche idrauliche")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double La { get { return getVarD("La"); } set { setVar("La", value); } }
        #endregion
    }
}
