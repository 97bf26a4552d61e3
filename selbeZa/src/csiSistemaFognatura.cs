/*
 * Every override returns a fixed value, so the element's behaviour never depends on its state; its
 * only data is the Nome variable, read and written through the inherited getVarS and setVar.
 */
using System.Collections.Generic;


namespace selbeZa
{
    public class csiSistemaFognatura : csiObject
    {
        /// <summary>
        /// Starts the element at index 0.
        /// </summary>
        public csiSistemaFognatura(csiComponent component) : base(component, 0)
        {
        }

        public csiSistemaFognatura(csiComponent component, int index) : base(component, index)
        {
        }

        public csiSistemaFognatura(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }
        

        public override string objectName()
        {
            { return ("SistemaFognatura"); }
        }
        public override int csiType()
        {
            { return 5054; }
        }

        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// Declared virtual rather than as an override, so subclasses can replace it; here it
        /// always reports false.
        /// </summary>
        public virtual bool check()
        {
            return false;
        }

        public override int getIcon(int mode)
        {
            { return (176); }
        }


        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // A fresh empty dictionary is built on every call, so a caller that adds entries
            // changes nothing for later calls.
            return new Dictionary<string, csiActionCommand>();
        }

        [System.ComponentModel.Description("Nome")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get
            {
                return (this.getVarS("Nome"));


            }

            set
            {
                // A rejected name is never stored: Nome keeps its previous value and
                // showPrimaryKey is called instead.
                if (this.checkPrimaryKey("Nome", value))
                    this.setVar("Nome", value);
                else this.showPrimaryKey("Nome");

            }
        }
    
        /// <summary>
        /// Returns false for every action code and parameter set.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            return (false);
        }

    }

}
