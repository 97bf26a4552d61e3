/*
 * Defines a drainage fitting subclass of the flow fitting that reports a fixed name, type code and
 * icon, and swaps in its own list of type choices on init. New fittings go through
 * onBeforeGraphCreate, which turns the request query into a drawing style. The strings from
 * getNewObjectName and getNewObjectList contain the same phrases that the query is matched
 * against. Tipo and Tipologia are hidden from the property list, and setTipoByTipologia derives
 * Tipo from the tipologia description.
 */
using System;
using System.Collections.Generic;
using selbeZa;

namespace selbeZa
{
    public class csiRaccordoScarico : csiFlowFitting
    {
        #region costruttori

        public csiRaccordoScarico(csiComponent component) : base(component)
        {
        }

        public csiRaccordoScarico(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Only this constructor, and only with bInit true, calls init. The other two leave
        /// _ListofTipo as the base set it.
        /// </summary>
        public csiRaccordoScarico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        

       
        #endregion
        public override void init()
        {
            base.init();
            
            // This runs after base.init so the base cannot overwrite it. The array is static and
            // shared, so changing its contents affects every instance.
            _ListofTipo = _ListofTipoScarico;
        }


       
        public override void setDefault()
        {
            base.setDefault();
          
        }

        public override string objectName()
        {
            return "RaccordoScarico";
        }
        public override string objectListName()
        {
            return "RaccordiScarico";
        }

        public override int csiType()
        {
            return 456;
        }

        public override int getIcon(int mode)
        {
            return 1068;
        }

        public void setTipoByTipologia()
        {
            // Upper-casing makes the matches ignore case. The checks run in order and the first
            // hit wins, so "Braga45 sifonata" gives "Curva 45°". With no match, Tipo keeps its
            // current value.
            string Descrizione = getTipologia().Descrizione.ToUpper();
            if (Descrizione.Contains("BRAGA45")) {
                Tipo = "Curva 45°";
            }else if (Descrizione.Contains("BRAGAY")) {
                Tipo = "Pezzo a T";
            }
            else if (Descrizione.Contains("SIFONATA")) {
                Tipo = "Cassetta";
            }
        }

        public override string getNewObjectName()
        {
            return "Crea cassetta sifonata";
        }
        public override string[] getNewObjectList()
        {
            return new string[] { "Crea braga 45", "Crea braga Y" };
        }
        
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            list.AddRange(new string[] { "Tipo", "Tipologia" });
            return list.ToArray();
        }
        public override bool isRotation(string viewtype)
        {
            // Equals is case-sensitive, so "Pianta" returns false, and a null viewtype throws.
            if (viewtype.Equals("pianta")) return true;
            return false;
        }
        #region DLE ---------------------------------------------------------------
        public int getTipoDiramazione()
        {
            return 420;
        }
        #endregion DLE ------------------------------------------------------------

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            switch (ac.cmd)
            {
                
                // The column list is set only for command 1 in mode 0. Every other command is
                // returned unchanged.
                case 1:
                    if (ac.mode == 0)
                        ac.columns = "Nome;Tipologia;Tipo;Piano";
                    break;
                default:
                    break;
            }
            return ac;
        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                // An empty query falls back to the siphon box style. Contains is case-sensitive
                // here, so a query with "Braga 45" matches nothing and no style is set.
                if (req.query.Equals("") || req.query.Contains("cassetta sifonata"))
                {
                    req.ac.csiObj.setVar("Stile", "CassettaSifonata");
                }else if (req.query.Contains("braga 45"))
                {
                    req.ac.csiObj.setVar("Stile", "braga45");
                }
                else if (req.query.Contains("braga Y"))
                {
                    req.ac.csiObj.setVar("Stile", "bragaY");
                }
            }
        }
        #region var statiche
        public static string[] _ListofTipoScarico = new string[] { "Cassetta sifonata", "Braga 45", "Braga Y" };
        #endregion

    }
}
