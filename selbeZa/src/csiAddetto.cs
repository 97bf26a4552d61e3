/*
 * A site worker (type 363, "Addetto"): code, name and hourly costs (ordinary, overtime) that the site registrations copy.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiAddetto : csiObject
    {
        /// <summary>
        /// Neither constructor calls init, and the one without an index always passes 0 to the
        /// base.
        /// </summary>
        public csiAddetto(csiComponent component) : base(component, 0) { }
        public csiAddetto(csiComponent component, int index) : base(component, index) { }

        public override string objectName()
        {
            return "Addetto";
        }

        public override string objectListName()
        {
            return "Addetti";
        }

        public override int csiType()
        {
            return 363;
        }

        /// <summary>
        /// Codice is both the key property and, through getName, the displayed name, so setting
        /// Codice changes both at once.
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
        /// Each property reads and writes the base variable whose string key matches the property
        /// name. If a property is renamed, that string must stay the same or stored values are no
        /// longer found.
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

        [Category("A) Generale"), Description("Nominativo")]
        public string Nominativo
        {
            get { return getVarS("Nominativo"); }
            set { setVar("Nominativo", value); }
        }

        /// <summary>
        /// Costo, CostoOrd and CostoStr are stored independently, and nothing in this class derives
        /// one from another.
        /// </summary>
        [Category("B) Costi"), Description("Costo orario")]
        public double Costo
        {
            get { return getVarD("Costo"); }
            set { setVar("Costo", value); }
        }

        [Category("B) Costi"), Description("Costo orario ordinario")]
        public double CostoOrd
        {
            get { return getVarD("CostoOrd"); }
            set { setVar("CostoOrd", value); }
        }

        [Category("B) Costi"), Description("Costo orario straordinario")]
        public double CostoStr
        {
            get { return getVarD("CostoStr"); }
            set { setVar("CostoStr", value); }
        }

        /// <summary>
        /// Costi and Pagamenti have plain setters and no calculation here; they hold whatever is
        /// written to them.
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
