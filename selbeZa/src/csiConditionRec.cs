/*
 * Defines a record object with four free-text fields (Condizione, Link, var, value). Each field is
 * read with getVarS and written with setVar under a key equal to its property name. The static add
 * builds a record in a fixed order and registers it with the given component. The overrides supply
 * the name, list title, type code and icon that the component uses for this type.
 */
using System.ComponentModel;
using System.Drawing.Design;


namespace selbeZa
{
    public class csiConditionRec : csiObject
    {
        /// <summary>
        /// Unlike the indexed constructor, this one skips init, so add has to create the data row
        /// and apply the defaults itself.
        /// </summary>
        public csiConditionRec(csiComponent component) : base(component, 0) { }
        public csiConditionRec(csiComponent component, int index) : base(component, index) { init(); }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }

        // csiObject
        public override string objectName() { return "ConditionRec"; }
        public override string objectListName() { return "Registrazioni"; }
        public override int csiType() { return csiObjectType.csiMD_ConditionRec; }
        public override int getIcon(int mode) { return 264; }

        // Aggiunge una nuova registrazione
        public static csiConditionRec add(csiComponent component, string _condizione, string _link, string _var, string _value)
        {
            csiConditionRec cond = new csiConditionRec(component);
            cond.createDataRow();
            // Defaults are applied before the four fields are set, so the caller's values are the
            // ones that remain.
            cond.setDefault();
            cond.Condizione = _condizione;
            cond.Link = _link;
            cond.var = _var;
            cond.value = _value;
            component.addNewObject(cond);
            return cond;
        }

        // Proprietà visualizzate in GUI
        public string Condizione
        {
            get { return getVarS("Condizione"); }
            set { setVar("Condizione", value); }
        }
        [Browsable(true)]
        public string Link
        {
            get { return getVarS("Link"); }
            set { setVar("Link", value); }
        }
        public string var
        {
            get { return getVarS("var"); }
            set { setVar("var", value); }
        }
        public string value
        {
            get { return getVarS("value"); }
            set { setVar("value", value); }
        }
    }
}
