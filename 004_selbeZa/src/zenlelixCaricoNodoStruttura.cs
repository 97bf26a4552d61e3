using System;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixCaricoNodoStruttura : zenlelixObject
    {
        public zenlelixCaricoNodoStruttura(zenlelixComponent component) : base(component, 0)
        {

        }

        public zenlelixCaricoNodoStruttura(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixCaricoNodoStruttura(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(zenlelixType(), "");
        }

        public override string objectName() { return "CaricoNodoStruttura"; }
        public override int zenlelixType() { return (int)zenlelixEnums.ot_type.CARICO_NODO_STRUTTURA; }
        public override int getIcon(int mode)
        {
            return 147;
        }

        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            if (mode == zenlelixObject.checkMode.insert && this.component.getDataCount(zenlelixType(), "Nome", Nome) > 0) return zenlelixCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals("")) return zenlelixCheck.getFalse("Nome non assegnato");
            else return zenlelixCheck.getTrue();
        }
        public static zenlelixCaricoNodoStruttura find(zenlelixComponent component, double Fx, double Fy)
        {
            zenlelixObject[] objs = component.getObjects((int)zenlelixEnums.ot_type.CARICO_NODO_STRUTTURA);
            if (objs != null)
            {
                foreach (zenlelixObject obj in objs)
                {
                    zenlelixCaricoNodoStruttura caricoNodoStruttura = (zenlelixCaricoNodoStruttura)obj;
                    if (Math.Round(caricoNodoStruttura.Fx, 2) == Math.Round(Fx, 2) && Math.Round(caricoNodoStruttura.Fy, 2) == Math.Round(Fy, 2)) return caricoNodoStruttura;
                }
            }
            return null;
        }
        public static zenlelixCaricoNodoStruttura add(zenlelixComponent component, string Descrizione,  double Fx, double Fy)
        {
            zenlelixCaricoNodoStruttura carico = new zenlelixCaricoNodoStruttura(component);
            carico.createDataRow();
            carico.setDefault();
            carico.Descrizione = Descrizione;
            carico.Fx = Fx;
            carico.Fy = Fy;
            component.addNewObject(carico);
            return carico;
        }
        #region proprieta'
        [Description("Nome assegnato al carico")]
        [Category("A) Generale")]
        public string Nome
        {
            get
            {
                return getVarS("Nome");
            }
            set
            {
                setVar("Nome", value);
            }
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
        [Description("Forza concentrata lungo x")]
        [Category("A) Generale")]
        public double Fx
        {
            get
            {
                return getVarD("Fx");
            }
            set
            {
                setVar("Fx", value);
            }
        }
        [Description("Forza concentrata lungo y")]
        [Category("A) Generale")]
        public double Fy
        {
            get
            {
                return getVarD("Fy");
            }
            set
            {
                setVar("Fy", value);
            }
        }
        #endregion

    }
}
