/*
 * Defines an event category that holds only a description, which is required and must be unique
 * among stored categories when inserted. zenlelixEvento reads these descriptions, through the same
 * type code 308, to build its list of allowed Tipo values.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixCategoriaEvento : zenlelixObject
    {
        public zenlelixCategoriaEvento(zenlelixComponent component)
            : base(component, 0)
        {
        }

        public zenlelixCategoriaEvento(zenlelixComponent component, int index)
            : base(component, index)
        {
        }

        public zenlelixCategoriaEvento(zenlelixComponent component, int index, bool bInit)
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

        public override int zenlelixType()
        {
            // The same code zenlelixEvento.init passes to getDataTable to load the category rows.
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

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            zenlelixCategoriaEvento t = (zenlelixCategoriaEvento)zenlelixObj;
            Descrizione = t.Descrizione;
        }

        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                // Only on insert: if any stored row of this type already has the same Descrizione,
                // the check fails before the empty test runs, so adding a second "Visita" is
                // refused.
                if (component.getDataCount(zenlelixType(), "Descrizione", Descrizione) > 0) return zenlelixCheck.getFalse("Descrizione già esistente");
            }
            if (Descrizione.Equals("")) return zenlelixCheck.getFalse("Descrizione non assegnata");
            return zenlelixCheck.getTrue();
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
