/*
 * Defines a condition object whose name, multiline description and check status are stored as
 * named variables through getVarS and setVar. Its command list extends the base list with a
 * Risultati entry that opens a data-edit view of condition-result objects.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;


namespace selbeZa
{
    public class csiCondition : csiObject
    {
        /// <summary>
        /// Unlike the indexed constructor, this one passes index 0 and does not call init.
        /// </summary>
        public csiCondition(csiComponent component) : base(component, 0) { }
        public csiCondition(csiComponent component, int index) : base(component, index) { init(); }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }

        // csiObject
        public override string objectName() { return "Condizione"; }
        public override string objectListName() { return "Condizioni"; }
        public override int csiType() { return csiObjectType.csiMD_Condition; }
        public override int getIcon(int mode) { return 264; }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> listOfCommands = base.getCommands();

            csiActionCommand cmd_show_rec = new csiActionCommand(component, this);
            // The number is fixed at 1 rather than derived from the list size, and the title is
            // the dictionary key, so a base command already titled Risultati would make Add throw.
            cmd_show_rec.cmd = 1;
            cmd_show_rec.ot_type = csiObjectType.csiMD_ConditionRec;
            cmd_show_rec.icon = 1135;
            cmd_show_rec.bDataEditView = true;
            cmd_show_rec.title = "Risultati";
            listOfCommands.Add(cmd_show_rec.title, cmd_show_rec);

            return listOfCommands;
        }

        // Proprietà visualizzate in GUI
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        [TypeConverterAttribute(typeof(edsMultilineStringConverter)),
        Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [Description("Descrizione dell'impianto")]
        [Category("A) Generale")]
        [Position(2, 2, 2)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [Description("Stato della verifica")]
        [Category("A) Generale")]
        public string Verifica
        {
            get { return getVarS("Verifica"); }
        }
    }
}
