/*
 * Describes one thousandths table: a named set of allocation settings whose Tipo picks one of five
 * kinds from _ListofTipo. Every property reads and writes the object's data row through getVarS,
 * getVarD, getVarB and setVar, keyed by its own name. setDefault turns the table on, and getCheck
 * requires a non-empty name that, on insert, no other table of this type already uses. The nested
 * converter turns Tipo into a closed drop-down list in the property grid, and the category
 * constants order the grid sections A to D.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// definizione di una tabella millesimale (proprietà, riscaldamento, scala, ascensore o combinazione di due tabelle)
    /// </summary>
    public class csiTabellaTabMil : csiObject
    {
        /// <summary>
        /// The letter prefixes make an alphabetical category sort show general data first, then
        /// property/stair/lift, heating and combination settings.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catProprieta = "B) Proprietà, scala e ascensore";
        public const string catRiscaldamento = "C) Riscaldamento";
        public const string catCombinazione = "D) Combinazione";

        /// <summary>
        /// The order matters: the Tipo getter passes the first entry as its fallback value.
        /// </summary>
        internal static string[] _ListofTipo = { "Proprietà", "Riscaldamento", "Scala", "Ascensore", "Combinazione" };

        /// <summary>
        /// Only serves properties named Tipo; for any other property GetStandardValues returns
        /// null, so no list is offered.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            /// <summary>
            /// Exclusive means the grid accepts only the listed values, not free text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(_ListofTipo);
                return null;
            }
        }

        public csiTabellaTabMil(csiComponent component) : base(component, 0) { }
        public csiTabellaTabMil(csiComponent component, int index) : base(component, index) { }
        public csiTabellaTabMil(csiComponent component, int index, bool bInit) : base(component, index) { }

        public override string objectName() { return "TabellaMillesimi"; }
        public override string objectListName() { return "TabelleMillesimi"; }
        public override int csiType() { return GEO.tabDefMillesimi; }
        public override string getPropKeyName() { return "Nome"; }
        public override int getIcon(int mode) { return DEF.ICO32_MILLESIMI_DEFTAB; }

        /// <summary>
        /// Base defaults are applied first, and then Attiva is forced on, so a new table takes part
        /// in the calculation.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Attiva = true;
        }

        /// <summary>
        /// Checks run in order and the first failure is returned. The duplicate-name test runs only
        /// in insert mode, where any existing table of this type with the same Nome counts; in
        /// other modes only an empty name fails.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            else return csiCheck.getTrue();
        }

        #region Object Properties
        [Description("Nome della tabella"), Category(catGenerale)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        [Description("Tipo di tabella"), Category(catGenerale), TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // The stored value goes through getCheckString with "Proprietà" as the fallback
            // argument.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }
        [Description("Tabella usata nel calcolo"), Category(catGenerale)]
        public bool Attiva
        {
            get { return getVarB("Attiva"); }
            set { setVar("Attiva", value); }
        }
        [Description("Applica i coefficienti delle unità"), Category(catProprieta)]
        public bool CoeffUnità
        {
            get { return getVarB("CoeffUnità"); }
            set { setVar("CoeffUnità", value); }
        }
        [Description("Applica i coefficienti dei vani"), Category(catProprieta)]
        public bool CoeffVano
        {
            get { return getVarB("CoeffVano"); }
            set { setVar("CoeffVano", value); }
        }
        /// <summary>
        /// The two percentages in this section are kept as separate fields and are not checked
        /// against each other here.
        /// </summary>
        [Description("Percentuale ripartita sulla tabella di proprietà"), Category(catProprieta)]
        public double PercTabellaProprietà
        {
            get { return getVarD("PercTabellaProprietà"); }
            set { setVar("PercTabellaProprietà", value); }
        }
        [Description("Percentuale ripartita sull'altezza dal suolo"), Category(catProprieta)]
        public double PercAltezzaSuolo
        {
            get { return getVarD("PercAltezzaSuolo"); }
            set { setVar("PercAltezzaSuolo", value); }
        }
        [Description("Piano escluso dalla ripartizione"), Category(catProprieta)]
        public string PianoEscluso
        {
            get { return getVarS("PianoEscluso"); }
            set { setVar("PianoEscluso", value); }
        }
        [Description("Percentuale ripartita sulla superficie radiante"), Category(catRiscaldamento)]
        public double PercSupRadiante
        {
            get { return getVarD("PercSupRadiante"); }
            set { setVar("PercSupRadiante", value); }
        }
        [Description("Percentuale ripartita sul volume"), Category(catRiscaldamento)]
        public double PercVolume
        {
            get { return getVarD("PercVolume"); }
            set { setVar("PercVolume", value); }
        }
        /// <summary>
        /// A combination table refers to two other tables by the names stored in Tabella1 and
        /// Tabella2, each with its own percentage.
        /// </summary>
        [Description("Prima tabella combinata"), Category(catCombinazione)]
        public string Tabella1
        {
            get { return getVarS("Tabella1"); }
            set { setVar("Tabella1", value); }
        }
        [Description("Percentuale della prima tabella"), Category(catCombinazione)]
        public double PercTabella1
        {
            get { return getVarD("PercTabella1"); }
            set { setVar("PercTabella1", value); }
        }
        [Description("Seconda tabella combinata"), Category(catCombinazione)]
        public string Tabella2
        {
            get { return getVarS("Tabella2"); }
            set { setVar("Tabella2", value); }
        }
        [Description("Percentuale della seconda tabella"), Category(catCombinazione)]
        public double PercTabella2
        {
            get { return getVarD("PercTabella2"); }
            set { setVar("PercTabella2", value); }
        }
        #endregion
    }
}
