/*
 * Models a work activity as a csiActivity with its own type and icon. The static add method takes
 * the component's object of this type, gives it a data row, defaults and the supplied fields,
 * derives Durata from the two dates, and registers it with the component. getNumAddetti counts the
 * associated workers through the component's association query.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiLavorazione : csiActivity
    {
        public csiLavorazione(csiComponent component)
            : base(component, 0)
        {
        }

        public csiLavorazione(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Passing bInit false skips init, unlike the two-argument constructor, which always runs
        /// it.
        /// </summary>
        public csiLavorazione(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        public override void init()
        {
            base.init();  
        }

        #region Interface
        public override string objectName()
        {
            return "Lavorazione";
        }
        public override string objectListName()
        {
            return "Lavorazioni";
        }

        public override int csiType()
        {
            return coObjectType.cotLavorazione;
        }

        public override int getIcon(int mode)
        {
            return 1197;
        }
        #endregion
        public static csiWp add(csiComponent component, string codice, string titolo, string descrizione, DateTime DataIni, DateTime DataEnd, double costo)
        {
            // The object comes from the component at index 0 rather than from a constructor, so
            // the cast throws if that object is not a csiLavorazione.
            csiLavorazione lo = (csiLavorazione)component.getObject(coObjectType.cotLavorazione, 0);
            lo.createDataRow();
            lo.setDefault();
            lo.Codice = codice;
            lo.Titolo = titolo;
            lo.Descrizione = descrizione;
            lo.DataInizio = DataIni;
            lo.DataFine = DataEnd;
            lo.Pos = lo.ID;
            lo.Costo = costo;
            // Durata counts both end days: from the 1st to the 3rd, ts.Days is 2, so Durata is 3.
            // Equal dates give 1.
            TimeSpan ts = DataEnd - DataIni;
            lo.Durata = ts.Days+1;
            component.addNewObject(lo);
            return lo;
        }
        #region Actions

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiActionCommand.eAction.List)
            {
                // Only list mode 0 gets this column set; other modes return the command unchanged.
                if (ac.mode == 0)
                    ac.columns = "Codice;Titolo;Descrizione;DataInizio;DataFine;Durata;Costo;Raggruppamento;Classificazione";
            }
            return ac;
        }

        #endregion
        #region Property
        public int getNumAddetti()
        {
            // The result is the number of objects the query returns.
            csiObject[] s = component.queryAssociazioni("Addetto", "Includi in", getAssociationName());
            return s.Length;
        }
        #endregion
    }
}
