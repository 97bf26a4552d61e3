/*
 * A piece of site equipment (type 318, "Attrezzatura"): code, class, unit and unit costs that the site registrations copy.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Equipment record whose properties all read and write the base object's keyed variables, each
    /// under a key equal to its own property name. The General and Costs categories group them in
    /// the property grid.
    /// </summary>
    public class csiAttrezzatura : csiObject
    {
        /// <summary>
        /// This overload passes index 0 to the base constructor, and the other passes the caller's
        /// index through. Neither one calls init() itself.
        /// </summary>
        public csiAttrezzatura(csiComponent component) : base(component, 0) { }
        public csiAttrezzatura(csiComponent component, int index) : base(component, index) { }

        public override string objectName()
        {
            return "Attrezzatura";
        }

        public override string objectListName()
        {
            return "Attrezzature";
        }

        public override int csiType()
        {
            return 318;
        }

        public override string getPropKeyName()
        {
            return "Codice";
        }

        /// <summary>
        /// getPropKeyName names "Codice" as the key property, and getName returns that same Codice
        /// value. So the code is both the lookup key and the displayed name, and an empty code
        /// gives an empty name.
        /// </summary>
        public override string getName()
        {
            return Codice;
        }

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

        [Category("A) Generale"), Description("Classificazione")]
        public string Classificazione
        {
            get { return getVarS("Classificazione"); }
            set { setVar("Classificazione", value); }
        }

        [Category("B) Costi"), Description("Unità di misura")]
        public string Udm
        {
            get { return getVarS("Udm"); }
            set { setVar("Udm", value); }
        }

        /// <summary>
        /// Costo and CostoOrd are two separate doubles, stored under "Costo" and "CostoOrd".
        /// Setting one never changes the other.
        /// </summary>
        [Category("B) Costi"), Description("Costo unitario")]
        public double Costo
        {
            get { return getVarD("Costo"); }
            set { setVar("Costo", value); }
        }

        [Category("B) Costi"), Description("Costo unitario ordinario")]
        public double CostoOrd
        {
            get { return getVarD("CostoOrd"); }
            set { setVar("CostoOrd", value); }
        }
    }
}
