/*
 * Models a channel category keyed by its description, storing that value in the base object's
 * variable store, copying it from another category and checking it before it is saved.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Data.OleDb;
using System.CodeDom;
using Microsoft.CSharp;

namespace selbeZa
{
    public class csiCategoriaCanale : csiObject
    {
        #region Variabili Pubbliche

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            // The value is kept under the key "Descrizione", the same name getPropKeyName reports
            // as the record's key.
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        #endregion


        #region Variabili Protette

        #endregion


        #region Variabili Private

        #endregion

        #region Metodi Pubblici

        public csiCategoriaCanale(csiComponent component) : base(component, 0) { }
        public csiCategoriaCanale(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// init runs only when bInit is true; the other constructors leave initialisation to the
        /// caller.
        /// </summary>
        public csiCategoriaCanale(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override string objectName() { return "CategoriaCanale"; }
        public override string objectListName() { return "CategoriaCanali"; }
        public override int csiType() { return 3244; }
        public override string getPropKeyName() { return "Descrizione"; }
        public override int getIcon(int mode) { return 1037; }
        public override void copyFrom(csiObject csiObj)
        {
            // The cast throws InvalidCastException if the argument is not a category of this type.
            csiCategoriaCanale obj = (csiCategoriaCanale)csiObj;
            Descrizione = obj.Descrizione;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // The duplicate count runs only on insert and before the empty check. For example,
            // inserting "Web" when one "Web" already exists gives a count of 1 and returns the
            // duplicate message.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0) return csiCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
            else return csiCheck.getTrue();
        }

        public override string ToString()
        {
            // Lists and combo boxes that call ToString show the description.
            return Descrizione;
        }


        #endregion

        #region Metodi Protetti

        #endregion


        #region Metodi Privati

        #endregion

    }

}
