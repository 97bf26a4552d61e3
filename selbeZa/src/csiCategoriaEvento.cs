/*
 * Defines an event category that holds only a description, which is required and must be unique
 * among stored categories when inserted. csiEvento reads these descriptions, through the same
 * type code 308, to build its list of allowed Tipo values.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCategoriaEvento : csiObject
    {
        public csiCategoriaEvento(csiComponent component)
            : base(component, 0)
        {
        }

        public csiCategoriaEvento(csiComponent component, int index)
            : base(component, index)
        {
        }

        public csiCategoriaEvento(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }

        public override string objectName()
        {
            return "CategoriaEvento";
        }

        public override string objectListName()
        {
            return "CategorieEventi";
        }

        public override int csiType()
        {
            // The same code csiEvento.init passes to getDataTable to load the category rows.
            return 308;
        }

        public override string getPropKeyName()
        {
            return "Descrizione";
        }

        public override int getIcon(int mode)
        {
            return 1037;
        }

        public override void copyFrom(csiObject csiObj)
        {
            csiCategoriaEvento t = (csiCategoriaEvento)csiObj;
            Descrizione = t.Descrizione;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                // Only on insert: if any stored row of this type already has the same Descrizione,
                // the check fails before the empty test runs, so adding a second "Visita" is
                // refused.
                if (component.getDataCount(csiType(), "Descrizione", Descrizione) > 0) return csiCheck.getFalse("Descrizione già esistente");
            }
            if (Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
            return csiCheck.getTrue();
        }

        public override string ToString()
        {
            return Descrizione;
        }

        [DescriptionAttribute("Descrizione")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
    }
}
