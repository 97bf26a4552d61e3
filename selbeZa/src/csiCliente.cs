/*
 * A customer of the practice (type 641, "Cliente"): code, description, its name in the registry (Nominativo) and kind; sales invoices name it by Codice.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCliente : csiObject
    {
        /// <summary>
        /// Unlike the next overload, this one ignores any caller position and always passes index 0
        /// to the base.
        /// </summary>
        public csiCliente(csiComponent component) : base(component, 0) { }
        public csiCliente(csiComponent component, int index) : base(component, index) { }

        public override string objectName()
        {
            return "Cliente";
        }

        public override string objectListName()
        {
            return "Clienti";
        }

        public override int csiType()
        {
            return OBJ_TYPES.CLIENTI;
        }

        /// <summary>
        /// Codice serves as both the key property name and, through getName below, the name the
        /// framework shows, so renaming a client's Codice changes both at once.
        /// </summary>
        public override string getPropKeyName()
        {
            return "Codice";
        }

        /// <summary>
        /// Descrizione and Nominativo play no part in naming; only Codice is returned.
        /// </summary>
        public override string getName()
        {
            return Codice;
        }

        [Category("A) Generale"), Description("Codice")]
        public string Codice
        {
            get { return getVarS("Codice"); }
            // The value is stored as given, with no empty or duplicate check in the setter.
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

        /// <summary>
        /// Tipo is free text: unlike the coefficient classes, no converter limits it to a fixed
        /// list.
        /// </summary>
        [Category("A) Generale"), Description("Tipo di cliente")]
        public string Tipo
        {
            get { return getVarS("Tipo"); }
            set { setVar("Tipo", value); }
        }
    }
}
