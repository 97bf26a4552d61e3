/*
 * Holds a catalogue category whose only field is its description, stored as the "Descrizione"
 * variable through getVarS and setVar. The static add creates a row, loads defaults from the
 * component's object of this type, sets the given description and hands the object to the
 * component. getCheck rejects an insert whose description already exists and any empty
 * description, and reports the outcome as a csiCheck.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
 public class csiCategoriaRiferimento : csiObject
 {
        /// <summary>
        /// Passes index 0 to the base constructor; add uses this form.
        /// </summary>
        public csiCategoriaRiferimento(csiComponent component) : base(component, 0)
        {
        }
        //viene utilizzato quando creiamo a partire da un csiComponente
        public csiCategoriaRiferimento(csiComponent component, int index) : base(component, index)
        {
        }
        //il nome dei singoli oggetti 
        public override string objectName()
        {
            return "CategoriaRiferimento";
        }

        //il nome della lista 
        public override string objectListName()
        {
            return "Categorie Riferimento";
        }
        //valore da tipo
        public override int csiType()
        {
            return 268;
        }
        //Chiave assegnata nella tabelle degli oggetti 
        public override string getPropKeyName()
        {
            return "Descrizione";
        }
        //icone del singole elementi nell'oggetto
        public override int getIcon(int mode)
        {
            return 1037;
        }
        //caricamento e valori di default
        public override void setDefault()
        {
            base.setDefault();
            // Copies the description from the object the component returns for this type, so a new
            // category starts with that value.
            copyFrom(component.getObject(this.csiType()));
        }

        //assegnazione degli campi variabile dell'oggetto 
        public override void copyFrom(csiObject csiObj)
        {
            // The cast throws InvalidCastException if the object is of another class.
            csiCategoriaRiferimento a = (csiCategoriaRiferimento)csiObj;
            this.Descrizione = a.Descrizione;
        }
        //controlli sui in fase di inserimento 
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // The duplicate count runs only in insert mode, so an update may keep a description
            // that another row already has; because it comes first, an empty description on insert
            // that matches an existing empty one reports "già esistente" rather than "non
            // assegnata".
            if ((mode == csiObject.checkMode.insert) && (this.component.getDataCount(this.csiType(), "Descrizione", this.Descrizione) > 0))
            {
                return csiCheck.getFalse("Descrizione già esistente");
            }
            else if (this.Descrizione.Equals(""))
            {
                return csiCheck.getFalse("Descrizione non assegnata");
            }
            return csiCheck.getTrue();
        }

        //ToString per la visualizzazione 
        public override string ToString()
        {
            return this.Descrizione;
        }

        //- - - - - - - - - - - - - 
        //STATIC METHOD: funzioni statiche 
        //- - - - - - - - - - - - - 

        //Funzione di aggiunta 
        public static csiCategoriaRiferimento add(csiComponent component, String Descrizione)
        {
            csiCategoriaRiferimento obj = new csiCategoriaRiferimento(component);
            obj.createDataRow();
            obj.setDefault();
            // Set after setDefault, because setDefault copies a description in and would otherwise
            // overwrite this argument.
            obj.Descrizione = Descrizione;
            //aggiunta all'elenco (anche insert) 
            component.addNewObject(obj);
            return obj;
        }
        //- - - - - - - - - - - - - 
        //VARIABILI PUBBLICHE 
        //- - - - - - - - - - - - - 

        [Description("Descrizione")]
        [Category("A) Generale")]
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
