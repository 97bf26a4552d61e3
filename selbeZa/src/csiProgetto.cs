/*
 * Holds the single project record: type, cover template, subject, location, client, applicant,
 * design and works-direction data, all stored as named variables and edited in a property grid.
 * init rebuilds a static list of cover templates from the .docx files in output\modelli_copertina.
 * The private converter serves that list, a fixed type list and the shared anagrafica names as
 * drop-down choices. find fills client and designer from anagrafica and place fields from a list
 * of comuni, also setting Provincia. csiDocumentoProgetto reads this object's Copertina to choose
 * its template.
 */
using System;
using System.IO;
using System.Windows.Forms;
using selbeZa.Properties;

namespace selbeZa
{
    public class csiProgetto : csiObject
    {
        /// <summary>
        /// Fixed choices for Tipo. The Tipo getter passes "(non assegnato)" to getCheckString, a
        /// text that is not in this list.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "Privato", "Pubblico" };
        /// <summary>
        /// Shared by every instance and rebuilt on each init. It is null until the first init, then
        /// holds either bare template names or the placeholder alone.
        /// </summary>
        public static string[] _ListofModelloCopertina = null;

        /// <summary>
        /// Category names for the grid, where the letter prefix sets the order when categories are
        /// sorted alphabetically. catDirezioneLavori reads H) Progettazione, so its fields form
        /// their own group after G) Progettazione.
        /// </summary>
        const string catGenerale = "A) Generale";
        const string catModello = "B) Modello";
        const string catOggetto = "C) Oggetto";
        const string catUbicazione = "D) Ubicazione";
        const string catRichiedente = "E) Richiedente";
        const string catCommittente = "F) Committente";
        const string catProgettazione = "G) Progettazione";
        const string catDirezioneLavori = "H) Progettazione";
        const string catImpresa = "I) Impresa";

        /// <summary>
        /// Gives any property using it a closed drop-down, since Supported and Exclusive both
        /// return true.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Picks the list by property name. Copertina gets the template names, Committente
                // and Progettista get csiComponent._ListofAnagrafica, and Tipo gets the
                // Privato/Pubblico pair. Any other name gets null. Of the properties in this
                // class, only Tipo and Copertina declare this converter.
                if (context.PropertyDescriptor.Name.Equals("Copertina")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofModelloCopertina);
                else if (context.PropertyDescriptor.Name.Equals("Committente")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                else if (context.PropertyDescriptor.Name.Equals("Progettista")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                else if (context.PropertyDescriptor.Name.Equals("Tipo")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipo);
                else
                    return null;
            }
        }

        /// <summary>
        /// Index 0 with no init, so the template list and anagrafica are left as they are.
        /// </summary>
        public csiProgetto(csiComponent component) : base(component, 0)
        {
        }
        public csiProgetto(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
            component.updateAnagrafica("Nominativo", true);
            try
            {
                // Scan errors are swallowed, and the array then keeps its previous value, which is
                // null on a first call. The folder text is appended to getModulePath() with no
                // separator added.
                _ListofModelloCopertina = Directory.GetFiles(component.getModulePath() + @"output\modelli_copertina\", "*.docx");
            }
            catch
            {
            }
            // No files, or a failed first scan, leaves the single placeholder entry.
            if (Object.Equals(_ListofModelloCopertina, null) || _ListofModelloCopertina.Length == 0)
            {
                _ListofModelloCopertina = new string[1] { "(non assegnato)" };
            }
            else
            {
                // Strips each path to its bare name in place, so
                // ...\modelli_copertina\Relazione.docx becomes Relazione. Writing index i-1 for i
                // from 1 to Length covers indices 0 to Length-1.
                for (int i = 1; i <= _ListofModelloCopertina.Length; i++) _ListofModelloCopertina[i - 1] = Path.GetFileNameWithoutExtension(_ListofModelloCopertina[i - 1]);
            }
        }
        public override string objectName()
        {
            return "Progetto";
        }
        public override int csiType()
        {
            return 4004;
        }

        public override int getIcon(int mode)
        {
            return 114;
        }
        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// Dispatches on the variable being edited. Committente and Progettista return the chosen
        /// anagrafica entry's Nominativo, and Luogo and Comune return the chosen comune's Nome. In
        /// both branches, choosing nothing returns an empty string. Any other variable returns
        /// value unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Committente") || varname.Equals("Progettista"))
            {
                csiAnagrafica elemento = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"),
                    this, "Seleziona da lista anagrafica", (int)csiTypes.CSI_ANAGRAFICA, "", false, component.getCmpArchivio("anagrafica"), false);
                if (!Object.Equals(elemento, null)) return elemento.Nominativo;
                else return "";
            }
            else if (varname.Equals("Luogo") || varname.Equals("Comune"))
            {
                // Type code 108 is passed to the list editor, and the result is cast to csiComune.
                csiComune localita = (csiComune)csiActionCommand.SelectByListEditor(component,
                    this, "Seleziona da lista", 108, "", false);
                if (!Object.Equals(localita, null)) {
                    // Provincia is written before the name is returned, so picking a place for
                    // either Luogo or Comune also overwrites Provincia. For example, a comune with
                    // Nome X and Provincia Y returns X and sets Provincia to Y.
                    Provincia = localita.Provincia;
                    return localita.Nome;
                }
                else return "";
            }
            else
                return value;
        }

        // proprietà ////////////////////////////////////////////////////////////////////////////////////////////////////////////

        [System.ComponentModel.Editor(typeof(csiDateTimeEditor),
        typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Data"),
        System.ComponentModel.Category(catGenerale)]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            // Stored as short date text, so the time of day is lost.
            set { setVar("Data", value.ToShortDateString()); }
        }
        /// <summary>
        /// Luogo and Comune use edsFindObjectEditor, and find answers for both names.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Luogo"),
        System.ComponentModel.Category(catGenerale)]
        public string Luogo
        {
            get { return getVarS("Luogo"); }
            set { setVar("Luogo", value); }
        }
        [System.ComponentModel.Description("Tipo di progetto"),
        System.ComponentModel.Category(catGenerale),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // Reads Tipo via getCheckString with the placeholder as second argument. The setter
            // accepts any text, not just the two listed choices.
            get { return getCheckString("Tipo", "(non assegnato)"); }
            set { setVar("Tipo", value); }
        }
        [System.ComponentModel.DisplayName("Modello di copertina"),
        System.ComponentModel.Description("Modello di copertina documento pdf/doc\r\nicona stampante a sinistra"),
        System.ComponentModel.Category(catGenerale),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Copertina
        {
            // Read by csiDocumentoProgetto.getDataEditTemplate, where the placeholder or an empty
            // value means the base template. Any other stored value must match a .docx file name
            // without its extension.
            get { return getCheckString("Copertina", "(non assegnato)"); }
            set { setVar("Copertina", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Intervento"),
        System.ComponentModel.Category(catOggetto)]
        public string Intervento
        {
            get { return getVarS("Intervento"); }
            set { setVar("Intervento", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Descrizione"),
        System.ComponentModel.Category(catOggetto)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Comune"),
        System.ComponentModel.Category(catUbicazione)]
        public string Comune
        {
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }
        [System.ComponentModel.Description("Provincia"),
        System.ComponentModel.Category(catUbicazione)]
        public string Provincia
        {
            // Provincia has no editor of its own and is also set by find whenever a comune is
            // chosen.
            get { return getVarS("Provincia"); }
            set { setVar("Provincia", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.DisplayName("Indirizzo"),
        System.ComponentModel.Description("UbicazioneIntervento"),
        System.ComponentModel.Category(catUbicazione)]
        public string UbicazioneIntervento
        {
            get { return getVarS("UbicazioneIntervento"); }
            set { setVar("UbicazioneIntervento", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.DisplayName("Dati catastali"),
        System.ComponentModel.Description("Dati catastali dell'intervento"),
        System.ComponentModel.Category(catUbicazione)]
        public string DatiCatastaliIntervento
        {
            get { return getVarS("DatiCatastaliIntervento"); }
            set { setVar("DatiCatastaliIntervento", value); }
        }
        /// <summary>
        /// The stored text is the chosen anagrafica entry's Nominativo, not an ID.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Committente"),
        System.ComponentModel.Category(catCommittente)]
        public string Committente
        {
            get { return getVarS("Committente"); }
            set { setVar("Committente", value); }
        }
        /// <summary>
        /// UfficioCommittente and IndirizzoCommittente are multiline text fields.
        /// IndirizzoCommittente shares the display name Indirizzo with UbicazioneIntervento, and
        /// the two are told apart only by category.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.DisplayName("Ufficio"),
        System.ComponentModel.Description("Ufficio del committente"),
        System.ComponentModel.Category(catCommittente)]
        public string UfficioCommittente
        {
            get { return getVarS("UfficioCommittente"); }
            set { setVar("UfficioCommittente", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.DisplayName("Indirizzo"),
        System.ComponentModel.Description("Indirizzo del committente"),
        System.ComponentModel.Category(catCommittente)]
        public string IndirizzoCommittente
        {
            get { return getVarS("IndirizzoCommittente"); }
            set { setVar("IndirizzoCommittente", value); }
        }
        [System.ComponentModel.Description("RUP"),
        System.ComponentModel.Category(catCommittente)]
        public string RUP
        {
            get { return getVarS("RUP"); }
            set { setVar("RUP", value); }
        }
        /// <summary>
        /// The applicant fields are free multiline text under E) Richiedente.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Richiedente"),
        System.ComponentModel.Category(catRichiedente)]
        public string Richiedente
        {
            get { return getVarS("Richiedente"); }
            set { setVar("Richiedente", value); }
        }
        /// <summary>
        /// NascitaRichiedente is stored as free text, not a DateTime, so no date parsing or
        /// formatting applies.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.DisplayName("Data di nascita richiedente"),
        System.ComponentModel.Description("Data di nascita del richiedente"),
        System.ComponentModel.Category(catRichiedente)]
        public string NascitaRichiedente
        {
            get { return getVarS("NascitaRichiedente"); }
            set { setVar("NascitaRichiedente", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.DisplayName("Indirizzo del richiedente"),
        System.ComponentModel.Description("Indirizzo del richiedente"),
        System.ComponentModel.Category(catRichiedente)]
        public string IndirizzoRichiedente
        {
            get { return getVarS("IndirizzoRichiedente"); }
            set { setVar("IndirizzoRichiedente", value); }
        }
        /// <summary>
        /// The design fields are multiline text under G) Progettazione.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Progettisti"),
        System.ComponentModel.Category(catProgettazione)]
        public string Progettisti
        {
            get { return getVarS("Progettisti"); }
            set { setVar("Progettisti", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Tecnico"),
        System.ComponentModel.Category(catProgettazione)]
        public string Tecnico
        {
            get { return getVarS("Tecnico"); }
            set { setVar("Tecnico", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Consulenti"),
        System.ComponentModel.Category(catProgettazione)]
        public string Consulenti
        {
            get { return getVarS("Consulenti"); }
            set { setVar("Consulenti", value); }
        }
        /// <summary>
        /// Placed in catDirezioneLavori, so it appears under H) Progettazione, separate from the G)
        /// design fields.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.DisplayName("Direzione lavori"),
        System.ComponentModel.Description("Direzione lavori"),
        System.ComponentModel.Category(catDirezioneLavori)]
        public string DirezioneLavori
        {
            // Like every field here, the key string matches the property name.
            get { return getVarS("DirezioneLavori"); }
            set { setVar("DirezioneLavori", value); }
        }
    }
}
