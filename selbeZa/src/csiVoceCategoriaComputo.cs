/*
 * Rebuilds the list of csiVoceCategoriaComputo records, one per category, each holding a total
 * amount. makeComputo reads the csiCategoriaComputo records, gathers each category's
 * csiVoceComputo items and prices them from csiVoceElencoPrezzi entries. It then adds one new
 * record for every category whose total is not zero. The remaining members map properties onto
 * stored variables.
 */
using System;

namespace selbeZa
{
    #region Oggetto Gerarchia di computo per computo
    public class csiVoceCategoriaComputo : csiObject
    {
        #region Costruttori
        /// <summary>
        /// Unlike the other constructors, this one always uses index 0 and never calls init;
        /// makeComputo uses it before creating the data row itself.
        /// </summary>
        public csiVoceCategoriaComputo(csiComponent component) : base(component, 0)
        {
        }

        public csiVoceCategoriaComputo(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiVoceCategoriaComputo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        #endregion
        #region Funzioni Obbligatorie
        public override void setDefault()
        {
            base.setDefault();

            // After the base defaults, values are copied from the object the component returns for
            // this type's own id (189).
            copyFrom(component.getObject(csiType()));
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "VoceCategoriaComputo";
        }
        public override string objectListName()
        {
            return "Computo";
        }
        public override int csiType()
        {
            return 189;
        }
        public override int getIcon(int mode)
        {
            return 264;
        }
        #endregion
        #region Funzioni Public
        public static void makeComputo(csiComponent component, int mode)
        {
            component.addCommentMessage("Creazione computo per categorie");
            // Clearing every existing 189 record first means each run replaces the previous
            // results instead of adding to them.
            component.clearData(189);
            csiVoceCategoriaComputo vcc = null;
            int nCate = component.getDataCount(121);
            for (int nCat = 1; nCat <= nCate; nCat++)
            {
                double dImporto = 0;
                csiCategoriaComputo vcg = (csiCategoriaComputo)component.getObject(121, nCat);
                // Cerco voci di questa categoria
                csiObject[] voci = component.getObjects(102, "Categoria", vcg.Descrizione);
                if (voci != null)
                    for (int i = 1; i <= voci.Length; i++)
                    {
                        csiVoceComputo vc = (csiVoceComputo)voci[i - 1];
                        double dPrezzo = 0;
                        csiVoceElencoPrezzi vep = (csiVoceElencoPrezzi)component.getObject(101, "Articolo", vc.Articolo);
                        // An article with no price entry adds nothing to the total, because its
                        // price stays 0.
                        if (!Object.Equals(vep, null))
                            dPrezzo = vep.Prezzo;
                        // For example, quantities 2 and 3 at prices 10 and 5 give 2*10 + 3*5 = 35.
                        dImporto = dImporto + vc.Quantita * dPrezzo;
                    }
                // Categories with no items, only unpriced items, or amounts that sum to exactly
                // zero produce no record.
                if (dImporto == 0)
                    continue;
                vcc = new csiVoceCategoriaComputo(component);
                // The data row must exist before setDefault and setVar write values into it.
                vcc.createDataRow();
                vcc.setDefault();
                vcc.Categoria = vcg.Descrizione;
                // Importo has no setter, so the total is written through setVar.
                vcc.setVar("Importo", dImporto);
                component.addNewObject(vcc);
            }
            // The reported count covers every 189 record present after the loop.
            component.addCommentMessage("generate " + component.getDataCount(189).ToString() + " voci");
        }
        #endregion
        #region Propietà Varibili
        /// <summary>
        /// Oggetto proprietario del riferimento
        /// </summary>
        [System.ComponentModel.Description("Oggetto proprietario del riferimento")]
        [Position(0, 0, 0)]
        [System.ComponentModel.Browsable(false)]
        public string objLink
        {
            get { return getVarS("objLink"); }
            set { setVar("objLink", value); }
        }

        /// <summary>
        /// Categoria
        /// </summary>
        [System.ComponentModel.Description("Categoria")]
        [System.ComponentModel.Category("A) Generale")]
        public string Categoria
        {
            get { return getVarS("Categoria"); }
            set { setVar("Categoria", value); }
        }
        /// <summary>
        /// Importo
        /// </summary>
        [System.ComponentModel.Description("Importo")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Importo
        {
            get { return getVarD("Importo"); }
        }
        #endregion
    }
    #endregion
}
