/*
 * Models a pressurised fire-protection pipe built on csiCondottaPressione, using Hazen-Williams as
 * its formula name. It fixes the object types allowed at its origin, its destination and inside
 * it, and checks flow velocity against the plant-level Vmax. The static add factory creates, links
 * and registers a pipe between two elements. getCommands drops several inherited commands and adds
 * two, and ExecuteAction later resolves an action number back to a title through that same list
 * and branches on the title's prefix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    /// <summary>
    /// Uses the enum type code condottaAntincendio in place of a fields constant. That code is used
    /// for name lookups, the default Tipologia and command ownership.
    /// </summary>
    public class csiCondottaAntincendio : csiCondottaPressione
    {
        public csiCondottaAntincendio(csiComponent component) : base (component) { }
        public csiCondottaAntincendio(csiComponent component, int index) : base(component, index) { init(); }
        public csiCondottaAntincendio(csiComponent component, int index, bool bInit) : base(component, index) {  if (bInit) init(); }

        public override string objectName() { return "CondottaAntincendio"; }
        public override string objectListName() { return "CondotteAntincendio"; }
        public override int csiType() { return (int)typeObject.condottaAntincendio; }
        /// <summary>
        /// Returns an empty string for view modes above 1. Qo is multiplied by 60 to show it as
        /// l/min, and getTipologia() is read twice for the name and description lines.
        /// </summary>
        public override string getTooltip(csiDrawMode drawmode)
        {
            string tt = "";
            if (drawmode.viewmode <= 1)
            {
                tt += "Condotta " + Nome;
                if (Disabilitato) tt += " (disabilitata)";
                if (!Tags.Equals("")) tt += " [" + Tags + "]";
                tt += "\r\n" + getTipologia().Nome;
                tt += "\r\n" + getTipologia().Descrizione;
                tt += "\r\nL=" + Lunghezza.ToString("0.##") + " m";
                tt += "\r\n" + Origine + "-->" + Recapito;
                tt += "\r\nQ=" + ((Qo * 60).ToString("0.##")) + " l/min V=" + V.ToString("0.##") + " m/s DH=" + DH.ToString("0.##") + " mca";
            }
            return tt;
        }

        /// <summary>
        /// Order matters: the data row exists before the defaults and setters run, and registration
        /// comes last. If another pipe already has Name, the default name from setDefault is kept.
        /// The two coordinates are the endpoints' base points, and Tipologia is the first
        /// "Materiali.tubazioni" entry for this type.
        /// </summary>
        public static csiCondottaAntincendio add(csiComponent component, string Name, csiElement Origine, csiElement Recapito)
        {
            csiCondottaAntincendio obj = new csiCondottaAntincendio(component);
            obj.createDataRow();
            obj.setDefault();
            if (component.getObject(obj.csiType(),"Nome",Name) == null) 
                obj.Nome = Name;
            obj.coords = new point3D[2];
            obj.coords[0] = Origine.getBasePoint();
            obj.coords[1] = Recapito.getBasePoint();
            obj.saveCoords(obj.coords);
            obj.Origine = Origine.getLinkName();
            obj.Recapito = Recapito.getLinkName();
            obj.Tipologia = component.getFirstTipologia((int)typeObject.condottaAntincendio, "Materiali.tubazioni").Nome;
            component.addNewObject(obj);
            return obj;
        }

        public override string getNomeFormula() { return "Hazen-Williams"; }

        /// <summary>
        /// Any assigned destination is reported as a hydrant, whatever object it actually names.
        /// </summary>
        public override int getTipoRecapito()
        {
            if (Recapito.Equals("(non assegnato)")) return (int)typeObject.none;
            return (int)typeObject.hydrant;
        }
        public override List<int> getTipiOrigine()
        {
            List<int> types = new List<int>();
            types.Add((int)typeObject.hydrant);
            types.Add((int)typeObject.vasserbatoio);
            types.Add((int)typeObject.pompaAlimentazione);
            return types;
        }
        public override List<int> getTipiRecapito()
        {
            List<int> types = new List<int>();
            types.Add((int)typeObject.hydrant);
            types.Add((int)typeObject.pompaAlimentazione);
            types.Add((int)typeObject.vasserbatoio);
            return types;
        }
        public override List<int> getTipoElementiInterni()
        {
            List<int> types = new List<int>();
            types.Add((int)typeObject.hydrant);
            types.Add((int)typeObject.pompaAlimentazione);
            types.Add((int)typeObject.innesto);
            types.Add((int)typeObject.valvolaRapida);
            types.Add((int)typeObject.valvolaAntincendio);
            return types;
        }
        public override List<int> getTipoElementiEsterni()
        {
            List<int> types = new List<int>();
            types.Add((int)typeObject.hydrant);
            types.Add((int)typeObject.pompaAlimentazione);
            types.Add((int)typeObject.vasserbatoio);
            return types;
        }
        /// <summary>
        /// Equal velocities pass. For example, V 2.1 with Vmax 2 fails with "Velocità troppo alta
        /// &gt;2". The status is kept in "VerificaIdraulica".
        /// </summary>
        public override csiVerificaIdraulica getVerificaIdraulica(int mode)
        {
            csiVerificaIdraulica verifica = new csiVerificaIdraulica();
            verifica.V = V;
            verifica.Vmax = csiParser.resolveD(component, "ImpiantoAntincendio.Vmax");
            verifica.bResult = true;
            verifica.status = "Verifica soddisfatta";
            if (verifica.V > verifica.Vmax) { verifica.bResult = false; verifica.status = "Velocità troppo alta >" + verifica.Vmax.ToString(); }
            setVarS("VerificaIdraulica", verifica.status);
            return verifica;
        }

        #region Gestione comandi
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (commands == null) commands = new Dictionary<string, csiActionCommand>();
            // Removal is by title, and a missing title is a no-op.
            commands.Remove("Inserisci elemento interno");
            commands.Remove("Visualizza elementi interni");
            commands.Remove("Collega al precedente");
            commands.Remove("Allinea al precedente");
            commands.Remove("Sezione trasversale");
            commands.Remove("Disegna profilo");
            commands.Remove("Sposta su");
            commands.Remove("Sposta giù");

            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // Numbers are Count + 1 after the removals, so they depend on how many inherited
            // commands remain. For example, with five left the new commands get 6 and 7.
            cmd.cmd = commands.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 240;
            cmd.ot_type = csiType();
            cmd.title = "Visualizza elementi di linea";
            cmd.bMultipleAction = false;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.ot_type = csiType();
            cmd.title = "Connetti";
            cmd.bMultipleAction = true;
            cmd.bRefreshView = false;
            commands.Add(cmd.title, cmd);
            return commands;
        }
        /// <summary>
        /// Extra equivalent length for fittings and valves, stored as the "La" field.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza aggiuntiva")]
        [Description("Lunghezza aggiuntiva in funzione degli accessori (pezzi speciali e valvole) presenti in linea")]
        [Category("D) Caratteristiche idrauliche")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double La
        {
            get { return getVarD("La"); }
            set { setVar("La", value); }
        }

        public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            // The key is looked up from a freshly built command list, so numbering must stay the
            // same between building and execution.
            string actkey = component.getCommandKey(getCommands(), action);
            // "Connetti" is reported as handled without any further action.
            if (actkey.StartsWith("Connetti"))
            {
                return true;
            }
            else if (actkey.StartsWith("Inserisci"))
            {
                IEdsView view = (IEdsView)sender;
                foreach (int type in getTipoElementiInterni())
                {
                    csiObject obj = component.getObject(type);
                    if (obj != null)
                        if (("Inserisci " + obj.objectName()).Equals(actkey))
                        {
                            // For view type 1, generic action 187 inserts the element and the view
                            // is redrawn. The continue then moves on to the next internal type.
                            switch (view.getTypeView())
                            {
                                case 1:
                                    component.ExecuteAction(sender, 187, type, csiType(), ID.ToString());
                                    csiActionCommand.Redraw(component, sender, csiType(), ID, false);
                                    continue;
                                case 2:
                                case 3:
                                    // An empty quantity cancels the whole action. A non-numeric
                                    // quantity is swallowed by the empty catch.
                                    string qta = csiActionCommand.getInputNumber(component, this,"Quantità", "[1;5]", "1");
                                    if (qta.Equals("")) return true;
                                    string tipo = csiActionCommand.getInputList(component, this, "Tipo", new string[] { "Curva45", "Curva90", "Curva90L","Pezzo a T" }, "Curva45");
                                    try
                                    {
                                        int c = Convert.ToInt16(qta);
                                        if (c > 0)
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
            else if (actkey.StartsWith("Visualizza"))
            {
                // "Visualizza elementi di linea" also lands here, because it starts with
                // "Visualizza". It rebuilds the internal elements and then opens their list.
                makeElementiInterni();
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.cmd = 1;
                cmd.ot_type = (int)typeObject.listObject;
                cmd.title = "Elementi interni a " + getLinkName();
                component.handleCommand(cmd);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
    }
}
