/*
 * Holds nodal loads for the structure as component rows, each with a name, a description and two
 * force components, Fx and Fy. find looks up an existing load with the same forces, rounded to two
 * decimals, and add creates a new one with a generated name. A caller can therefore try find first
 * and call add only when it returns null, so that equal forces share one load.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCaricoNodoStruttura : csiObject
    {
        /// <summary>
        /// This constructor skips init. add uses it.
        /// </summary>
        public csiCaricoNodoStruttura(csiComponent component) : base(component, 0)
        {

        }

        public csiCaricoNodoStruttura(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCaricoNodoStruttura(csiComponent component, int index, bool bInit) : base(component, index)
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
            // The name comes from getNextName with an empty prefix.
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName() { return "CaricoNodoStruttura"; }
        public override int csiType() { return csiEnums.ot_type.CARICO_NODO_STRUTTURA; }
        public override int getIcon(int mode)
        {
            return 147;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // On insert, a name that is already used fails first; in any mode, an empty name fails
            // next; otherwise the check passes.
            if (mode == csiObject.checkMode.insert && this.component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            else return csiCheck.getTrue();
        }
        /// <summary>
        /// Returns the first load whose Fx and Fy both equal the given values once each is rounded
        /// to two decimals, or null if none does. For example, a stored Fx of 1.004 matches a query
        /// of 0.996, since both round to 1.00.
        /// </summary>
        public static csiCaricoNodoStruttura find(csiComponent component, double Fx, double Fy)
        {
            csiObject[] objs = component.getObjects(csiEnums.ot_type.CARICO_NODO_STRUTTURA);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    csiCaricoNodoStruttura caricoNodoStruttura = (csiCaricoNodoStruttura)obj;
                    // Every object of this type is cast to csiCaricoNodoStruttura, so the
                    // component must return only objects of this class here.
                    if (Math.Round(caricoNodoStruttura.Fx, 2) == Math.Round(Fx, 2) && Math.Round(caricoNodoStruttura.Fy, 2) == Math.Round(Fy, 2)) return caricoNodoStruttura;
                }
            }
            return null;
        }
        /// <summary>
        /// Always creates a new row, without looking for an existing load with the same forces;
        /// Nome comes from setDefault.
        /// </summary>
        public static csiCaricoNodoStruttura add(csiComponent component, string Descrizione,  double Fx, double Fy)
        {
            csiCaricoNodoStruttura carico = new csiCaricoNodoStruttura(component);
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
