/*
 * Defines the document-type category record, which has a single Descrizione text field stored
 * through getVarS/setVar and serves as both its key property and its display text. New records go
 * through add, which builds the row, applies defaults, sets the description and registers the
 * object with the component. getCheck requires the description to be filled in and, on insert, not
 * already used by another record of the same type.
 */
using System;

namespace selbeZa
{
    /// <summary>
    /// Categoria tipo documento
    /// </summary>
    public class zenlelixCategoriaTipo:zenlelixObject
    {
        public zenlelixCategoriaTipo(zenlelixComponent component)
            : base(component, 0)
        {
        }

        public zenlelixCategoriaTipo(zenlelixComponent component, int index)
            : base(component, index)
        {
        }

        public override string objectName()
        {
            return "CategoriaTipo";
        }
        public override string objectListName()
        {
            return "Categorie Tipo";
        }
        public override int zenlelixType()
        {
            return 263;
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
        /// The cast throws InvalidCastException if the source is any other record type, and only
        /// Descrizione is copied.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            zenlelixCategoriaTipo srcObj = (zenlelixCategoriaTipo)zenlelixObj;

            Descrizione = srcObj.Descrizione;
        }

        /// <summary>
        /// The duplicate test runs only in insert mode, counting stored records of this type whose
        /// Descrizione matches, so an edit that reuses an existing description passes. The empty
        /// check applies in every mode.
        /// </summary>
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Descrizione", Descrizione) > 0)
                return zenlelixCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals(""))
                return zenlelixCheck.getFalse("Descrizione non assegnata");
            else
                return zenlelixCheck.getTrue();
        }

        public override string ToString()
        {
            return Descrizione; 
        }

        /// <summary>
        /// Aggiunge un nuova categoria tipo...
        /// </summary>
        public static zenlelixCategoriaTipo add(zenlelixComponent component, string Descrizione)
        {
            zenlelixCategoriaTipo obj = new zenlelixCategoriaTipo(component);
            obj.createDataRow();
            obj.setDefault();

            obj.Descrizione = Descrizione;

            component.addNewObject(obj);

            return obj;
        }

        [System.ComponentModel.Description("Descrizione")]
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
    }
}
