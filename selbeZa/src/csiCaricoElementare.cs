/*
 * Elementary loads are stored as component data rows with a description, a value, a disabled flag
 * and a link, which is set from the static LinkDefault whenever an instance is initialised or
 * reset. The static calc adds up the values of the enabled loads that share a link. The instance
 * calc lets the editor of Valore work the value out from a thickness and a unit weight.
 * getCommands adds a list command, and ExecuteAction matches that command by its title, uses
 * LinkDefault to find a floor field and asks it to create its load analysis.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCaricoElementare : csiObject
    {
        public const int ot_Type = csiEnums.ot_type.CARICO_ELEMENTARE;
        /// <summary>
        /// Assigned to Link by both init and setDefault. It is static and writable, so changing it
        /// changes the link given to every load created afterwards. ExecuteAction also reads it as
        /// an "object|parameter" pair.
        /// </summary>
        public static string LinkDefault = "G2";
        public csiCaricoElementare(csiComponent component) : base(component, 0)
        {

        }

        public csiCaricoElementare(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCaricoElementare(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            // Each instance built through a constructor that runs init takes the current
            // LinkDefault, even one that is read from an existing row.
            Link = LinkDefault;
        }

        public override void setDefault()
        {
            base.setDefault();
            Link = LinkDefault;
        }

        public override string objectName() { return "CaricoElementare"; }
        public override string objectListName() { return "CarichiElementari"; }
        public override int csiType() { return csiEnums.ot_type.CARICO_ELEMENTARE; }
        public override int getIcon(int mode)
        {
            return 147;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiCaricoElementare csiObj1 = (csiCaricoElementare)csiObj;
            Descrizione = csiObj1.Descrizione;
            Disabilitato = csiObj1.Disabilitato;
            Valore = csiObj1.Valore;
            Link = csiObj1.Link;
        }
        /// <summary>
        /// Sums Valore over all enabled elementary loads whose Link equals the given one; an empty
        /// link sums them all. With loads of 1.5 (G2), 2.0 (G2, disabled) and 0.8 (Q), calc("G2")
        /// returns 1.5 and calc("") returns 2.3. If there are no loads, the result is 0.
        /// </summary>
        public static double calc(csiComponent component, string Link) {
            double val = 0;
            csiObject[] objs = component.getObjects(csiEnums.ot_type.CARICO_ELEMENTARE);
            if (objs != null) {
                foreach (csiObject obj in objs) {
                    if (!obj.getVarB("Disabilitato") && (Link.Equals("") || Link.Equals(obj.Link))) val += obj.getVarD("Valore");
                }
            }
            return val;
        }
        /// <summary>
        /// Called by the Valore editor. It asks for a thickness in cm, default 10, and a unit
        /// weight in kN/m³, default 0, and returns the thickness in metres multiplied by the
        /// weight. For example, 10 and 25 give 0.1 × 25 = 2.5.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if(varname.Equals("Valore")) { 
                string sp = "10";
                string ps = "0";
                sp = csiActionCommand.getInputNumber(component, this, "Spessore del carico [cm]", "", sp, 300);
                // An empty answer to either prompt cancels the input and leaves the current value
                // unchanged.
                if(sp.Equals("")) return value;
                ps = csiActionCommand.getInputNumber(component, this, "Peso del carico [kN/mc]", "", ps, 300);
                if(ps.Equals("")) return value;
                double peso = ExtConvert.ToDouble(ps);
                double spessore = ExtConvert.ToDouble(sp);
                return spessore / 100 * peso;
            }
            return value;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is turned back into a command title, so this comparison text must
            // match the title set in getCommands.
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.Equals("Crea analisi dei carichi"))
            {
                if (!LinkDefault.Equals("")) { 
                    // The action does something only when LinkDefault has exactly two parts
                    // separated by '|': an object link, resolved to a csiCampoSolaio, and an
                    // argument for createAnalisiCarichi. With the plain default "G2" nothing
                    // happens, but the action still counts as handled.
                    string[] links = csiCaricoElementare.LinkDefault.Split('|');
                    if (links != null && links.Length==2) { 
                        csiCampoSolaio campo = (csiCampoSolaio)csiObjectLink.getCsiObject(component, links[0]);
                        if(campo!=null) campo.createAnalisiCarichi(links[1]);
                    }
            
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            System.Collections.Generic.Dictionary<string, csiActionCommand> commands = base.getCommands();
            // A null result from the base class is replaced by an empty dictionary, so the new
            // command can always be added.
            if (object.Equals(commands, null)) commands = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
            csiActionCommand cmd_inspect = null;
            cmd_inspect = new csiActionCommand(component, this);
            cmd_inspect.bSend2obj = true;
            // The command number is the next one after the commands that are already present.
            cmd_inspect.cmd = commands.Count + 1;
            cmd_inspect.bDataListView = true;
            cmd_inspect.icon = 203;
            cmd_inspect.ot_type = csiType();
            cmd_inspect.objID = ID;
            cmd_inspect.title = "Crea analisi dei carichi";
            cmd_inspect.bListAction = true;
            cmd_inspect.bNoObjAction = true;
            // The title serves as the dictionary key and as the name that ExecuteAction compares.
            commands.Add(cmd_inspect.title, cmd_inspect);
            return commands;
        }
        public static csiCaricoElementare add(csiComponent component, string descrizione, double valore, string link)
        {
            // The constructor runs init, so Link takes LinkDefault before setDefault and the
            // explicit assignment below set it again.
            csiCaricoElementare caricoelementare = new csiCaricoElementare(component, 0);
            caricoelementare.createDataRow();
            caricoelementare.setDefault();
            caricoelementare.Link = link;
            caricoelementare.Descrizione = descrizione;
            caricoelementare.Valore = valore;
            component.addNewObject(caricoelementare);
            return caricoelementare;
        }
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }
        /// <summary>
        /// The calc editor lets the user fill in Valore through the thickness and weight prompts in
        /// calc.
        /// </summary>
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Valore [kN;kN/mq;kNm]")]
        [Category("A) Generale")]
        public double Valore
        {
            get
            {
                return getVarD("Valore");
            }
            set
            {
                setVar("Valore", value);
            }
        }
        [Description("Disabilitato")]
        [Category("A) Generale")]
        [Extended(true)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            get
            {
                return getVarB("Disabilitato");
            }
            set
            {
                setVar("Disabilitato", value);
            }
        }
    }
}
