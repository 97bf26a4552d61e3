/*
 * Adds a per-item refresh command to the base command set and sends it, along with action 99, to
 * recalc before falling back to the base handler. A new item takes the next free name for its type
 * from its component. Nome and Descrizione are stored through the base variables getVarS and
 * setVar.
 */
using System;
using System.Collections.Generic;
namespace selbeZa
{
    public class csiCalcObject : csiObject
    {
        public const string catGenerale = "A) Generale";
        public csiCalcObject(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcObject(csiComponent component, int index) : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }

        public override bool isSingle()
        {
            return true;
        }

        public override bool extendedProperties()
        {
            return false;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dict = base.getCommands();
            csiActionCommand act = null;
            act = new csiActionCommand(component, this);
            act.bSend2obj = true;
            // The command number is one past the count of base commands, so three base commands
            // give cmd 4; ExecuteAction maps the number back to a title through getCommandKey.
            act.cmd = dict.Count + 1;
            act.bRefreshView = false;
            act.ot_type = csiType();
            act.title = "Aggiorna";
            act.icon = 1087;
            act.bDataEditView = true;
            // Commands are keyed by title, so ExecuteAction matches the literal "Aggiorna", and
            // renaming the title means changing both places.
            dict.Add(act.title, act);
            return dict;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // Action 99 is tested before the key, so it always recalculates with the caller's
            // param3 and never reaches the base.
            if (action == 99)
            {
                recalc(param3);
                return true;
            }
            else if (key.Equals("Aggiorna"))
            {
                recalc("@refresh");
                // The command has bRefreshView set to false, so this path updates the data-edit
                // views itself after recalculating.
                component.UpdateDataEditViews(this);
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        [System.ComponentModel.Description("Nome")]
        [System.ComponentModel.Category(catGenerale)]
        [Position(1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [System.ComponentModel.Editor(typeof(edsTextEditor),
            typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category(catGenerale)]
        [Position(2, 2)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
    }
}
