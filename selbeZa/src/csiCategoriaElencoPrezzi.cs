/*
 * Defines a price-list category whose only stored value, Descrizione, serves as its key, display
 * text and lookup field. getCheck validates a category before it is saved, and add returns the
 * category already registered under a given Descrizione or builds and registers a new one.
 */
using System;
namespace selbeZa
{
    public class csiCategoriaElencoPrezzi : csiObject
    {
        public csiCategoriaElencoPrezzi(csiComponent component) : base(component, 0)
        {
        }
        public csiCategoriaElencoPrezzi(csiComponent component, int index) : base(component, index)
        {
        }
        public override string objectName()
        {
            return "CategoriaElencoPrezzi";
        }
        public override string objectListName()
        {
            return "Categoria Elenco Prezzi";
        }
        public override int csiType()
        {
            return 107;
        }
        public override string getPropKeyName()
        {
            return "Descrizione";
        }
        public override int getIcon(int mode)
        {
            return 1037;
        }
        /// <summary>
        /// The cast throws InvalidCastException if the source is another csiObject subtype;
        /// only Descrizione is copied.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            csiCategoriaElencoPrezzi Other = (csiCategoriaElencoPrezzi)csiObj;
            Descrizione = Other.Descrizione;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // The duplicate count runs only in insert mode, so other modes check only that
            // Descrizione is not empty.
            if ((mode == checkMode.insert) && (component.getDataCount(csiType(), "Descrizione", Descrizione) > 0))
                return csiCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals(""))
                return csiCheck.getFalse("Descrizione non assegnata");
            else
                return csiCheck.getTrue();
        }
        public override string ToString()
        {
            return Descrizione;
        }
        public static csiCategoriaElencoPrezzi add(csiComponent component, string Descrizione)
        {
            // 107 matches csiType(), so the lookup searches only this category type by its key
            // field.
            csiCategoriaElencoPrezzi obj = (csiCategoriaElencoPrezzi)component.getObject(107, "Descrizione", Descrizione);
            if (Object.Equals(obj, null))
            {
                obj = new csiCategoriaElencoPrezzi(component);
                obj.createDataRow();
                obj.setDefault();
                // Descrizione is set after setDefault, so the caller's value is the one kept.
                obj.Descrizione = Descrizione;
                component.addNewObject(obj);
            }
            return obj;
        }
        [System.ComponentModel.Description("Descrizione")]
        public string Descrizione
        {
            // The same "Descrizione" key is used by getPropKeyName, getCheck and add.
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
    }
}
