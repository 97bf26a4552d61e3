using System;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixCaricoElementare : zenlelixObject
    {
        public static string LinkDefault = "G2";
        public zenlelixCaricoElementare(zenlelixComponent component) : base(component, 0)
        {

        }

        public zenlelixCaricoElementare(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixCaricoElementare(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            Link = LinkDefault;
        }

        public override void setDefault()
        {
            base.setDefault();
            Link = LinkDefault;
        }

        public override string objectName() { return "CaricoElementare"; }
        public override string objectListName() { return "CarichiElementari"; }
        public override int zenlelixType() { return (int)zenlelixEnums.ot_type.CARICO_ELEMENTARE; }
        public override int getIcon(int mode)
        {
            return 147;
        }

        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixCaricoElementare zenlelixObj1 = (zenlelixCaricoElementare)zenlelixObj;
            Descrizione = zenlelixObj1.Descrizione;
            Disabilitato = zenlelixObj1.Disabilitato;
            Valore = zenlelixObj1.Valore;
            Link = zenlelixObj1.Link;
        }
        public static double calc(zenlelixComponent component, string Link) {
            double val = 0;
            zenlelixObject[] objs = component.getObjects((int)zenlelixEnums.ot_type.CARICO_ELEMENTARE);
            if (objs != null) {
                foreach (zenlelixObject obj in objs) {
                    if (!obj.getVarB("Disabilitato") && (Link.Equals("") || Link.Equals(obj.Link))) val += obj.getVarD("Valore");
                }
            }
            return val;
        }
        public override double calc(object sender, string varname, double value)
        {
            if(varname.Equals("Valore")) { 
                string sp = "10";
                string ps = "0";
                sp = zenlelixActionCommand.getInputNumber(component, this, "Spessore del carico [cm]", "", sp, 300);
                if(sp.Equals("")) return value;
                ps = zenlelixActionCommand.getInputNumber(component, this, "Peso del carico [kN/mc]", "", ps, 300);
                if(ps.Equals("")) return value;
                double peso = ExtConvert.ToDouble(ps);
                double spessore = ExtConvert.ToDouble(sp);
                return spessore / 100 * peso;
            }
            return value;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.Equals("Crea analisi dei carichi"))
            {
                if (!LinkDefault.Equals("")) { 
                    string[] links = zenlelixCaricoElementare.LinkDefault.Split('|');
                    if (links != null && links.Length==2) { 
                        zenlelixCampoSolaio campo = (zenlelixCampoSolaio)zenlelixObjectLink.getZenlelixObject(component, links[0]);
                        if(campo!=null) campo.createAnalisiCarichi(links[1]);
                    }
            
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override System.Collections.Generic.Dictionary<string, zenlelixActionCommand> getCommands()
        {
            System.Collections.Generic.Dictionary<string, zenlelixActionCommand> commands = base.getCommands();
            if (object.Equals(commands, null)) commands = new System.Collections.Generic.Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand cmd_inspect = null;
            cmd_inspect = new zenlelixActionCommand(component, this);
            cmd_inspect.bSend2obj = true;
            cmd_inspect.cmd = commands.Count + 1;
            cmd_inspect.bDataListView = true;
            cmd_inspect.icon = 203;
            cmd_inspect.ot_type = zenlelixType();
            cmd_inspect.objID = ID;
            cmd_inspect.title = "Crea analisi dei carichi";
            cmd_inspect.bListAction = true;
            cmd_inspect.bNoObjAction = true;
            commands.Add(cmd_inspect.title, cmd_inspect);
            return commands;
        }
        public static zenlelixCaricoElementare add(zenlelixComponent component, string descrizione, double valore, string link)
        {
            zenlelixCaricoElementare caricoelementare = new zenlelixCaricoElementare(component, 0);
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
