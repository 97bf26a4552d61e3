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
    public class csiCategoriaTipo:csiObject
    {
        public csiCategoriaTipo(csiComponent component)
            : base(component, 0)
        {
        }

        public csiCategoriaTipo(csiComponent component, int index)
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
        public override int csiType()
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
        public override void copyFrom(csiObject csiObj)
        {
            csiCategoriaTipo srcObj = (csiCategoriaTipo)csiObj;

            Descrizione = srcObj.Descrizione;
        }

        /// <summary>
        /// The duplicate test runs only in insert mode, counting stored records of this type whose
        /// Descrizione matches, so an edit that reuses an existing description passes. The empty
        /// check applies in every mode.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0)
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

        /// <summary>
        /// Aggiunge un nuova categoria tipo...
        /// </summary>
        public static csiCategoriaTipo add(csiComponent component, string Descrizione)
        {
            csiCategoriaTipo obj = new csiCategoriaTipo(component);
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
