/*
 * Describes a parametric calculation object that keeps only a name and a multiline description,
 * both in its variable store through setVar and getVarS. It adds one "Aggiorna" command to the
 * inherited commands. ExecuteAction calls recalc with the text passed in param3 for action 99, or
 * with "@refresh" when the action resolves to that command's title, and only in the second case
 * does it refresh the data edit views.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

using selneNor;
using selneNor.core;

namespace selneNor {
    /// <summary>
    /// selviRenObject è l'oggetto che definisce la struttura di una calcolo parametrico.
    /// </summary>
    public class selviRenObject : csiObject {

        #region Categorie
        /// <summary>
        /// Shared category label; csiAperturaVerticale also files its Tipo property under it.
        /// </summary>
        public const string catGenerale = "A) Generale";
        #endregion

        public selviRenObject(csiComponent component) : base(component, 0) { 
        }
        public selviRenObject(csiComponent component, int index) : base(component, index) {
        }

        #region ICsiObject Memebers

        /// <summary>
        /// Each new calculation gets the next name the component generates for this object type,
        /// and the name is assigned after the base defaults are applied.
        /// </summary>
        public override void setDefault() {
            base.setDefault();
            Nome = component.getNextName(csiType());
        }

        public override bool isSingle() {
            return true;
        }

        public override bool extendedProperties() {
            return false;
        }

        public override Dictionary<string, csiActionCommand> getCommands() {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            csiActionCommand cmd = null;

            //Ricalcola il calcolo parametrico
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // The command number follows the inherited commands, so with three base commands it
            // becomes 4; ExecuteAction finds the command again by its title, not by this number.
            cmd.cmd = cmds.Count + 1;
            cmd.bRefreshView = false;
            cmd.ot_type = csiType();
            cmd.title = "Aggiorna";
            cmd.icon = 1087;
            cmd.bDataEditView = true;
            cmds.Add(cmd.title, cmd);

            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            // Rebuilds the command list to turn the action number back into its title key.
            string title = component.getCommandKey(getCommands(), action);

            //Ricalcola il calcolo parametrico
            if (action == 99) {                
                // Action 99 is matched by number before any title lookup, and param3 is passed to
                // recalc unchanged.
                recalc(param3);
                return true;
            }
            else
                //Aggiorna
                if (title.Equals("Aggiorna")) {
                    recalc("@refresh");
                    component.UpdateDataEditViews(this);
                    return true;
                }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #endregion

        #region Properties

        [DescriptionAttribute("Nome")]
        [CategoryAttribute(catGenerale)]
        [Position(1, 1)]
        public string Nome {
            set { setVar("Nome", value); }
            get { return getVarS("Nome"); }
        }

        [EditorAttribute(typeof(edsTextEditor), typeof(UITypeEditor))]
        [DescriptionAttribute("Descrizione")]
        [CategoryAttribute(catGenerale)]
        [Position(2, 2)]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        public string Descrizione {
            set { setVar("Descrizione", value); }
            get { return getVarS("Descrizione"); }
        }

        #endregion

    }
}
