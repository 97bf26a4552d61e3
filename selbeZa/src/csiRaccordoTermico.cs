/*
 * Models two thermal network parts: a fitting that answers flow property queries by summing them
 * over the branch objects linked to it, and a valve controller that carries loss coefficients. The
 * fitting picks linked branches of type getTipoDiramazione through their "Origine" or "Recapito"
 * field, chosen by the sign of dir, and asks each branch for the same property. Before summing
 * "G", branches with no temperature take the static _temperatura, which every fitting shares and
 * which needs to be set before such queries. Both classes report fixed names and type codes.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiRaccordoTermico : csiFlowFitting
    {
        /// <summary>
        /// Static, so one value serves all instances. It is copied into branch objects whose T is 0
        /// when G is queried, and its default of 0.0 leaves those branches at 0.
        /// </summary>
        public static double _temperatura;

        public csiRaccordoTermico(csiComponent component) : base(component) { }

        /// <summary>
        /// Unlike the one-argument constructor, this one always calls init.
        /// </summary>
        public csiRaccordoTermico(csiComponent component, int index) : base(component, index) 
        {
            init();
        }

        public csiRaccordoTermico(csiComponent component, int index, bool bInit) : base(component, index)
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
        }

        public override string objectName()
        {
            return "RaccordoTermico";
        }
        public override string objectListName()
        {
            return "RaccordiTermico";
        }

        public override int csiType()
        {
            return 551;
        }

        public override int getIcon(int mode)
        {
            return 1217; // id raccordo senza calcolo
        }

        public override string[] getHideProperties()
        {
            List<string> i = new List<string>(base.getHideProperties());
            i.Add("Tipo");
            i.Add("Tipologia");
            return i.ToArray();
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {

            switch (ac.cmd)
            { //0new 1list 2change 3fromJson 4replace 5check/warning 6getpoints
                case 1:
                    if (ac.mode == 0)
                    {
                        // The list view of this type shows these columns, with Stile in place of
                        // Tipo, which getHideProperties hides.
                        ac.columns = "Nome;Tipologia;Stile";
                    }
                    break;

                default:
                    break;
            }
            return ac;
        }
        public int getTipoDiramazione()
        { //devo sapere quali sono le dirmazioni
            return 549;
        }

        /// <summary>
        /// Returns the sum of Name over linked branches for G, Q and Hct. A dir of 0 or more
        /// selects branches whose Origine is this fitting, and a negative dir selects those whose
        /// Recapito is. Each linked object has to implement ICsiElementoImpianto, or the cast
        /// throws InvalidCastException. With no linked objects the sum is 0.
        /// </summary>
        public override double getImpiantoProperty(string Name, int dir, selbeZa.ICsiElementoImpianto end)
        {
            csiObject[] obj = null;
            double p = 0;
            double g = 0;
            double k = 0;
            double q = 0;


            if (Name.Equals("G"))
            {
                if (dir >= 0)
                    obj = component.getObjects(getTipoDiramazione(), "Origine", getLinkName()); //cerco i tronchi che hanno quel Raccordo come l'origine
                else
                    obj = component.getObjects(getTipoDiramazione(), "Recapito", getLinkName());  //cerco i tronchi che hanno quel Raccordo come la Destinazione

                if (!Equals(obj, null))
                {
                    foreach (csiObject o in obj)
                    {
						// Only a T of exactly 0 counts as unset. The branch is changed in place,
						// so the default temperature stays on it after the query.
						if (o.getVarD("T") == 0)
			
							o.setVarD("T", _temperatura);
						
                        g += ((selbeZa.ICsiElementoImpianto)o).getImpiantoProperty(Name, dir, end);
                    }
                }
                return g;
            }
            else if (Name.Equals("Q"))
            {
                if (dir >= 0)
                    obj = component.getObjects(getTipoDiramazione(), "Origine", getLinkName());
                else
                    obj = component.getObjects(getTipoDiramazione(), "Recapito", getLinkName());
                if (!Equals(obj, null))
                { 
                    foreach (csiObject o in obj)
                    {
                        q += ((selbeZa.ICsiElementoImpianto)o).getImpiantoProperty(Name, dir, end);
                    }
                }
                return q;
            }
            else if (Name.Equals("Hct"))
            {
                if (dir >= 0)
                    obj = component.getObjects(getTipoDiramazione(), "Origine", getLinkName());
                else
                    obj = component.getObjects(getTipoDiramazione(), "Recapito", getLinkName());
                if (!Equals(obj, null))
                {
                    foreach (csiObject o in obj)
                    {
                        k += ((selbeZa.ICsiElementoImpianto)o).getImpiantoProperty(Name, dir, end);
                    }
                }
                return k;
            }

            else
            {
                // Any other Name returns 0 without looking at linked branches.
                if (p > 0)
                    component.addLog(getLinkName() + ": " + p.ToString("0.##"), csiLogMode.L_ERROR);
                return p;
            }
        }
    } //fine classe
    public class csiValvolaTermico : csiFlowController
    {

        public csiValvolaTermico(csiComponent component) : base(component)
        {
        }

        public csiValvolaTermico(csiComponent component, int index) : base(component, index, false) 
        {
            init();
        }
        public csiValvolaTermico(csiComponent component, int index, bool bInit) : base(component, index, bInit)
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
            // Nome comes from the component's next name for csiType and is set after the base
            // defaults.
            Nome = component.getNextName(csiType(), "");
        }

        [DisplayName("Coeff. perdita localizzata"),
         Description("Coefficiente di perdita localizzata\r\nL'effettiva perdita verrà calcolata con la formula H=csiLoc*V^2/2g"),
         TypeConverter(typeof(selneNorDoubleConverter)),
         Category("D) Calcolo")]
        public double csiLoc
        {
            // Stored in the object's variable table under its own name, as Kv is.
            get { return getVarD("csiLoc"); }
            set { setVar("csiLoc", value); }
        }


        [SdM(uSdM.mc_h, uSdM.mc_h),
        DisplayName("Coefficiente volumetrico valvole"),
        Description("Coefficiente volumetrico valvole sulla diramazione"),
        Category("D) Calcolo")]
        public double Kv
        {
            get { return getVarD("Kv"); }
            set { setVar("Kv", value); }
        }





        public override string objectName()
        {
            return "ValvolaTermico";
        }
        public override string objectListName()
        {
            return "ValvolaTermico";
        }

        public override int csiType()
        {
            return 196;
        }





    } //fine classe
}
