/*
 * Describes the whole water supply system as one object, as isSingle states, and exposes only a
 * Nome property kept as a stored variable. It offers no commands, check returns false and it
 * handles no actions.
 */
using System.Collections.Generic;

namespace selbeZa
{
    public class csiSistemaAcquedotto : csiObject
    {
        public csiSistemaAcquedotto(csiComponent component) : base(component, 0)
        {
        }

        public csiSistemaAcquedotto(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName() { return "SistemaAcquedotto"; }
        public override int csiType() { return 5050; }
        public override bool isSingle() { return true; }

        public virtual bool check()
        {
            return false;
        }

        public override int getIcon(int mode) { return 176; }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // A new empty dictionary is built on every call, so a caller that changes it affects
            // no other caller.
            return new Dictionary<string, csiActionCommand>();
        }

        [System.ComponentModel.Description("Nome")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            // A name that fails checkPrimaryKey is not stored; showPrimaryKey is called instead
            // and the old value stays.
            set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            return false;
        }
    }
}
