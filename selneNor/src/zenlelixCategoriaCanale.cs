/*
 * Represents one record whose only stored value is its description, which is read and written
 * through the base class's named variables. Validation, copying, list display and the key property
 * all use that same description.
 */
using System;
using System.ComponentModel;

namespace selneNor
{
    public class zenlelixCategoriaCanale : zenlelixObject
    {
        public zenlelixCategoriaCanale(zenlelixComponent component) : base(component, 0) { }

        public zenlelixCategoriaCanale(zenlelixComponent component, int index) : base(component, index) { }

        public override string objectName() { return "CategoriaCanale"; }
        public override string objectListName() { return "CategoriaCanali"; }

        public override int zenlelixType() { return 3244; }

        public override string getPropKeyName() { return "Descrizione"; }

        public override int getIcon(int mode) { return 1037; }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            // The cast throws InvalidCastException if the source is a different record type.
            zenlelixCategoriaCanale cc = (zenlelixCategoriaCanale)zenlelixObj;

            Descrizione = cc.Descrizione;
        }

        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            // On insert, a duplicate is reported before emptiness is checked; other modes only
            // reject an empty description.
            if (mode == zenlelixObject.checkMode.insert && component.getDataCount(zenlelixType(), "Descrizione", Descrizione) > 0)
                return zenlelixCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals(""))
                return zenlelixCheck.getFalse("Descrizione non assegnata");
            else
                return zenlelixCheck.getTrue();
        }

        public override string ToString() { return this.Descrizione; }

        [DescriptionAttribute("Descrizione")]
        [CategoryAttribute("A) Generale")]
        public string Descrizione
        {
            // This key string must match the one passed to getDataCount and returned by
            // getPropKeyName.
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
    }
}
