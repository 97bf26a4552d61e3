/*
 * Models a gas tee fitting that can be both the origin and the recipient of gas branches. Its link
 * name is the text branches use to point at it, and getTipoDiramazione names the branch type that
 * connects to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Drawing.Design;
using System.Windows.Forms;
using selbeZa.Properties;

namespace selbeZa
{
    public class csiRaccordoGas : csiFlowFitting
    {
        public csiRaccordoGas(csiComponent component) : base(component) { }
        public csiRaccordoGas(csiComponent component, int index) : base(component, index) { init(); }
        public csiRaccordoGas(csiComponent component, int index, bool bInit) : base(component, index)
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
            // The name is the component's next free name for this type, so a new fitting gets its
            // own link name.
            Nome = component.getNextName(csiType(), "");
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto
        /// </summary>
        public override string objectName()
        {
            return "RaccordoGas";
        }

        public override string objectListName()
        {
            return "RaccordiGas";
        }

        /// <summary>
        /// Restituisce il tipo dell'oggetto
        /// </summary>
        public override int csiType()
        {
            return edsCsiType.RaccordoGas;
        }

        public override int getIcon(int mode)
        {
            return 1217;
        }
        
        public override string getLinkName()
        {
            // E.g. Nome "T1" gives "RaccordoGas.T1"; changing the format stops stored branch links
            // from matching.
            return "RaccordoGas." + Nome;
        }

        public override string getNewObjectName()
        {
            return "Crea raccordo a T";
        }

        public override string[] getHideProperties()
        {
            List<string> l = new List<string>(base.getHideProperties());
            l.AddRange(new string[] {"Tipo","Tipologia"});
            return l.ToArray();
        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                // An empty query or one containing "raccordo a T" gets the RaccordoT style; any
                // other query sets no style.
                if(req.query.Equals("") || req.query.Contains("raccordo a T"))
                {
                    req.ac.csiObj.setVar("Stile", "RaccordoT");
                }
            }
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)edsCmdListMnu.cmd_Aggiungi)
            {
                if (ac.mode == 0) ac.columns = "Nome;Tipologia";
            }

            return ac;
        }

        public int getTipoDiramazione()
        {
            return edsCsiType.DiramazioneGas;
        }
   }
}
