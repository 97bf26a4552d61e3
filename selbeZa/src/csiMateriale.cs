/*
 * A site material (type 227, "Materiale"): code, unit, costs and price, and the stock (Giacenza) that the site survey computes from the movements.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// A site material whose properties each read and write a named variable of the object record.
    /// Text values go through getVarS and numbers through getVarD.
    /// </summary>
    public class csiMateriale : csiObject
    {
        public csiMateriale(csiComponent component) : base(component, 0) { }
        public csiMateriale(csiComponent component, int index) : base(component, index) { }

        public override string objectName()
        {
            return "Materiale";
        }

        public override string objectListName()
        {
            return "Materiali";
        }

        public override int csiType()
        {
            // Type 227 identifies this kind of object, and objectName and objectListName give its
            // singular and plural labels.
            return 227;
        }

        public override string getPropKeyName()
        {
            // Codice is the key property, and getName returns it, so the code is the material's
            // name wherever one is shown.
            return "Codice";
        }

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

        [Category("B) Costi"), Description("Unità di misura")]
        public string Udm
        {
            get { return getVarS("Udm"); }
            set { setVar("Udm", value); }
        }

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

        [Category("B) Costi"), Description("Prezzo unitario")]
        public double Prezzo
        {
            get { return getVarD("Prezzo"); }
            set { setVar("Prezzo", value); }
        }

        [Category("C) Magazzino"), Description("Giacenza in cantiere")]
        public double Giacenza
        {
            // The stock is read like the other numbers. Whether it is shown in the grid depends on
            // the static flag below.
            get { return getVarD("Giacenza"); }
            set { setVar("Giacenza", value); }
        }

        /// <summary>
        /// false mentre si elencano le giacenze: la giacenza si mostra solo in quell'elenco
        /// </summary>
        public static bool bMovimentazioni = true;

        public override string[] getHideProperties()
        {
            // Giacenza is added to the base hidden list only while bMovimentazioni is true. The
            // flag is static and shared by every material, so until it is set back to true the
            // stock is visible on all of them.
            List<string> l = new List<string>(base.getHideProperties());
            if (bMovimentazioni) l.Add("Giacenza");
            return l.ToArray();
        }
    }
}
