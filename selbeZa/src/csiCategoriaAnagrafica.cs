/*
 * Keeps a list of categories identified only by their description. Their description is also their
 * key and their text form, and insert rejects duplicate and empty descriptions. The static check
 * looks a category up by its description and creates it if none exists, so callers can use it to
 * get or create a category in one step.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// categoria dell'anagrafica (clienti, fornitori, tecnici...): padre delle voci csiAnagrafica per Descrizione
    /// </summary>
    public class csiCategoriaAnagrafica : csiObject
    {
        public const string catGenerale = "A) Generale";

        [Description("Descrizione"), Category(catGenerale)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        /// <summary>
        /// None of the three constructors calls init; the bInit argument is accepted but not used.
        /// </summary>
        public csiCategoriaAnagrafica(csiComponent component) : base(component, 0) { }
        public csiCategoriaAnagrafica(csiComponent component, int index) : base(component, index) { }
        public csiCategoriaAnagrafica(csiComponent component, int index, bool bInit) : base(component, index) { }

        public override string objectName() { return "CategoriaAnagrafica"; }
        public override string objectListName() { return "Categorie anagrafica"; }
        public override int csiType() { return (int)csiTypes.CSI_CATEGORIA_ANAGRAFICA; } // 120
        public override string getPropKeyName() { return "Descrizione"; }
        public override int getIcon(int mode) { return 1037; }
        public override string ToString() { return Descrizione; }

        public override csiCheck getCheck(checkMode mode)
        {
            // On insert a description that is already used fails, and an empty description fails
            // in every mode.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0)
                return csiCheck.getFalse("Descrizione già esistente");
            if (Descrizione.Equals(""))
                return csiCheck.getFalse("Descrizione non assegnata");
            return csiCheck.getTrue();
        }

        /// <summary>
        /// crea la categoria se non esiste ancora
        /// </summary>
        public static csiCategoriaAnagrafica check(csiComponent component, string Descrizione)
        {
            // When a category with this description already exists, it is returned without any
            // change; otherwise a new one is created, set to defaults, given the description and
            // added to the component.
            csiCategoriaAnagrafica cat = (csiCategoriaAnagrafica)component.getObject((int)csiTypes.CSI_CATEGORIA_ANAGRAFICA, "Descrizione", Descrizione);
            if (cat == null)
            {
                cat = new csiCategoriaAnagrafica(component);
                cat.createDataRow();
                cat.setDefault();
                cat.Descrizione = Descrizione;
                component.addNewObject(cat);
            }
            return cat;
        }
    }
}
