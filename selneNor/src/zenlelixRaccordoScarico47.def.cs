/*
 * Specialises the base plumbing fitting for drain fittings. init swaps in drain-specific lists for
 * type and placement. newGraphObject builds the point graphic through
 * zenlelixRappresentazionePunto, then sets Tipo and Stile on the new object from the request query.
 * setTipoByTipologia sets Tipo from the catalogue description, and checkActionCommand supplies
 * default columns for one command. These lists are replaced only when init runs: either the
 * three-argument constructor with bInit true, or an explicit call.
 */
using System;
using zenlelixFoundation;

namespace selneNor
{
    public class zenlelixRaccordoScarico: zenlelixRaccordoImpianto
    {
        /// <summary>
        /// Static, so all fittings share it; init assigns this same array reference to _ListofTipo,
        /// so changing an element affects every instance.
        /// </summary>
        public static string[] _ListofTipoScarico = { "Curva", "Derivazione", "Derivazione doppia", "Manicotto", "Cassetta" };
        public zenlelixRaccordoScarico(zenlelixComponent component) : base(component)
        {
        }

        public zenlelixRaccordoScarico(zenlelixComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Of the three constructors, only this one calls init here, and only when bInit is true.
        /// </summary>
        public zenlelixRaccordoScarico(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void init()
        {
            // The base runs first so that the assignments below replace whatever lists it sets.
            base.init();
            _ListofTipoPosizione = new string[] { "Vano", "Piano", "DiramazioneScarico" };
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

        public override int zenlelixType()
        {
            return 456;
        }

        public override int getIcon(int mode)
        {
            return 1068;
        }
 
        public override int getTipoDiramazione()
        {
 	        return 420;
        }

        public override void setTipoByTipologia()
        {
            // Matching is on the upper-cased description and the first match wins, so "Braga45
            // sifonata" gives "Curva 45°"; with no match, Tipo keeps its previous value.
            string t = getTipologia().Descrizione.ToUpper();
            if (t.Contains("BRAGA45")) Tipo = "Curva 45°";
            else if(t.Contains("BRAGAY")) Tipo = "Pezzo a T";
            else if (t.Contains("SIFONATA")) Tipo = "Cassetta";
        }

        public override string getNewObjectName()
        {
            return "Crea cassetta";
        }

        public override string[] getNewObjectList()
        {
            return new string[] { "Crea curva", "Crea derivazione", "Crea derivazione doppia", "Crea manicotto" };
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // Only command 1 in mode 0 gets this column list; every other command is returned
            // unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia;Tipo";
            }
            return ac;
        }

        public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
        {
            bool bret = zenlelixRappresentazionePunto.newGraphObject(this, req);
            // Tipo and Stile are set only when the graphic was created and an object came back;
            // the result is returned either way.
            if(bret && (req.ac.zenlelixObj != null))
            {
                // An empty query means a trap box. "derivazione doppia" must be tested before
                // "derivazione", which it contains. A query matching none of these leaves Tipo and
                // Stile unset.
                if(req.query.Equals("") || req.query.Contains("cassetta"))
                {
                    req.ac.zenlelixObj.setVar("Tipo", "Cassetta");
                    req.ac.zenlelixObj.setVar("Stile", "Cassetta");
                }
                else if (req.query.Contains("curva"))
                {
                    req.ac.zenlelixObj.setVar("Tipo", "Curva");
                    req.ac.zenlelixObj.setVar("Stile", "Curva45");
                }
                else if (req.query.Contains("derivazione doppia"))
                {
                    req.ac.zenlelixObj.setVar("Tipo", "Derivazione doppia");
                    req.ac.zenlelixObj.setVar("Stile", "Derivazione doppia");
                }
                else if (req.query.Contains("derivazione"))
                {
                    req.ac.zenlelixObj.setVar("Tipo", "Derivazione");
                    req.ac.zenlelixObj.setVar("Stile", "Derivazione");
                }
                else if (req.query.Contains("manicotto"))
                {
                    req.ac.zenlelixObj.setVar("Tipo", "Manicotto");
                    req.ac.zenlelixObj.setVar("Stile", "Manicotto");
                }
            }
            return bret;
        }
    }
}
