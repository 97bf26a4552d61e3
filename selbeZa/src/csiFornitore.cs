/*
 * A supplier of the practice ("Fornitore"): code, description, its name in the registry (Nominativo), kind of supply and cost; purchase invoices name it by Codice.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Each property reads and writes a variable of the same name through getVarS or getVarD and
    /// setVar. The property name and its variable key are the same string, so renaming one without
    /// the other loses the stored value.
    /// </summary>
    public class csiFornitore : csiObject
    {
        public csiFornitore(csiComponent component) : base(component, 0) { }
        public csiFornitore(csiComponent component, int index) : base(component, index) { }

        public override string objectName()
        {
            return "Fornitore";
        }

        public override string objectListName()
        {
            return "Fornitori";
        }

        public override int csiType()
        {
            return enumCsiType.Fornitore;
        }

        /// <summary>
        /// Codice is the key property, and getName returns the same value, so one string serves
        /// both as key and as the name shown for the supplier.
        /// </summary>
        public override string getPropKeyName()
        {
            return "Codice";
        }

        public override string getName()
        {
            return Codice;
        }

        /// <summary>
        /// The "A)" and "B)" prefixes make the property grid, which sorts categories
        /// alphabetically, show the general fields before the cost fields.
        /// </summary>
        [Category("A) Generale"), Description("Codice")]
        public string Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }

        [Category("A) Generale"), Description("Descrizione")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Category("A) Generale"), Description("Nominativo in anagrafica")]
        public string Nominativo
        {
            get { return getVarS("Nominativo"); }
            set { setVar("Nominativo", value); }
        }

        [Category("A) Generale"), Description("Tipo di fornitura")]
        public string Tipo
        {
            get { return getVarS("Tipo"); }
            set { setVar("Tipo", value); }
        }

        /// <summary>
        /// Costo is stored as its own variable. Nothing in this class derives it from Costi or
        /// Pagamenti, or those from it.
        /// </summary>
        [Category("B) Costi"), Description("Costo")]
        public double Costo
        {
            get { return getVarD("Costo"); }
            set { setVar("Costo", value); }
        }

        /// <summary>
        /// Costi and Pagamenti are plain stored values here: this class only reads and writes them,
        /// so whatever code fills them decides their content.
        /// </summary>
        [Category("B) Costi"), Description("Costi rilevati nel periodo delle rilevazioni di cantiere")]
        public double Costi
        {
            get { return getVarD("Costi"); }
            set { setVar("Costi", value); }
        }

        [Category("B) Costi"), Description("Pagamenti rilevati nel periodo delle rilevazioni di cantiere")]
        public double Pagamenti
        {
            get { return getVarD("Pagamenti"); }
            set { setVar("Pagamenti", value); }
        }
    }
}
