/*
 * Sewer network (type 5000): the main object of a FgnNet model. It gives the network types and
 * settings (FgnNet lists), takes the new-model wizard data, and its "Check rete" command asks the
 * component for the network check (action 2001 of csiFgnNet).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiFognatura : csiReteTrasporto
    {
        public csiFognatura(csiComponent component) : base(component)
        {
        }
        /// <summary>
        /// Only this constructor runs init; the one-argument form leaves the object uninitialised.
        /// </summary>
        public csiFognatura(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public override void init()
        {
            base.init();
            // _ListofTipo is a static field of csiReteTrasporto, so after any Fognatura is
            // initialised every reader of that shared list sees the FgnNet types.
            csiReteTrasporto._ListofTipo = FgnNet._ListofTipo;
        }
        public override string objectName() { return "Fognatura"; }
        public override int csiType() { return 5000; }
        public override int getIcon(int mode) { return 176; }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            // The base may return null; a fresh dictionary keeps the Add below working.
            if (Object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand action = new csiActionCommand(component, this);
            // The command number follows the inherited ones. Example: with two base commands,
            // "Check rete" gets cmd 3.
            action.cmd = commands.Count + 1;
            action.bSend2obj = true;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Check rete";
            action.icon = 1055;
            action.bDataEditView = true;
            // Commands are keyed by title, so Dictionary.Add throws if the base already holds a
            // "Check rete" entry.
            commands.Add(action.title, action);
            return commands;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to its key by rebuilding the command list. Any key
            // containing "Check" is forwarded to the component as action 2001, with this object as
            // sender. Other keys go to the base.
            string sCommand = component.getCommandKey(getCommands(), action);
            if (sCommand.Contains("Check"))
            {
                component.ExecuteAction(this, 2001, 0, 0, "Check rete");
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override object getWizardData()
        {
            csiWizardDataFgnNet data = new csiWizardDataFgnNet(component);
            // The proposed name is the component's next free name for type 5000.
            data.Nome = component.getNextName(csiType(), "");
            return data;
        }
        public override void setWizardData(object data)
        {
            // The cast throws InvalidCastException if the wizard hands over another data type.
            csiWizardDataFgnNet wizardData = (csiWizardDataFgnNet)data;
            this.Comune = wizardData.Comune;
            this.Nome = wizardData.Nome;
            this.Tipo = wizardData.Tipo;
            this.Ambito = wizardData.Ambito;
            // The collector becomes the component's default object only when the wizard supplied
            // one.
            if (wizardData.collettore != null) component.setDefaultObject(wizardData.collettore);
        }

        [DescriptionAttribute("Ambito della rete")]
        [CategoryAttribute("A) Generale")]
        public string Ambito
        {
            // Reads the value through getCheckString, passing the first FgnNet ambito as the
            // second argument.
            get { return getCheckString("Ambito", FgnNet._ListofAmbito[0]); }
            set { setVar("Ambito", value); }
        }
    }
}
