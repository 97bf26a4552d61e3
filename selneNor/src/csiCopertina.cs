/*
 * Builds a cover-page object whose fields are all stored as named variables through the base class
 * helpers. The fields are shown in a property grid and grouped by category. During init the object
 * scans the module's output\modelli_copertina folder for .docx files and keeps their base names in
 * a static list shared by every instance. A nested converter offers that list as the only choices
 * for Modello. getDataEditTemplate turns the chosen name back into a full .docx path, or falls
 * back to the base template when no model is chosen.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.Common;
using System.IO;

namespace selneNor
{
    public class csiCopertina : csiObject
    {

        #region Delegate e dichiarazioni

        /// <summary>
        /// Supplies the dropdown for Modello. Exclusive standard values stop the grid from
        /// accepting typed text outside the list. The list is read from the static field on each
        /// call, so it reflects whichever init ran last.
        /// </summary>
        public class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the property named Modello gets the template names. Any other property
                // using this converter gets null.
                if (context.PropertyDescriptor.Name.Equals("Modello"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofModelli);
                else
                    return null;
            }
        }

        #endregion

        //------------------------------------------------------------------------------
        public csiCopertina(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Calls init after the base constructor, so the template list is filled in when an object
        /// is built with an index.
        /// </summary>
        public csiCopertina(csiComponent component, int index) : base(component, index)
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


            // Any exception from the directory scan, such as a missing folder, is swallowed. In
            // that case _ListofModelli keeps its previous value: null, or the names left by an
            // earlier init.
            try
            {
                // The folder path is built by plain string concatenation onto getModulePath().
                // Only files matching *.docx are returned.
                _ListofModelli = Directory.GetFiles(component.getModulePath() + "output\\modelli_copertina\\", "*.docx");
            }
            catch { }

            // A null or empty result becomes a single "(non assegnato)" entry. This keeps the
            // dropdown non-empty and matches the default that Modello returns.
            if (Object.Equals(_ListofModelli, null) || _ListofModelli.Length == 0)
            {
                _ListofModelli = new string[1];
                _ListofModelli[0] = "(non assegnato)";
            }
            else
            {
                // Replaces each full path in place with its bare name. For example,
                // "...\modelli_copertina\Standard.docx" becomes "Standard", which is the form
                // getDataEditTemplate expects to rebuild the path from.
                for (int i = 1; i <= _ListofModelli.Length; i++)
                    _ListofModelli[i - 1] = Path.GetFileNameWithoutExtension(_ListofModelli[i - 1]);
            }



        }

        public override string objectName()
        {
            return "Copertina";
        }



        public override int csiType()
        {
            return eOT.csiCopertinaTecnica;
        }

        public override int getIcon(int mode)
        {
            return 342;
        }

        public override bool isSingle()
        {
            return true;
        }



        #region Editors
        /// <summary>
        /// Static, so all instances share one list and each init overwrites it for every open
        /// object.
        /// </summary>
        public static string[] _ListofModelli = null;
        /// <summary>
        /// The mode argument is not used here; the fallback always passes 0 to the base method. The
        /// built path is returned without checking that the file still exists.
        /// </summary>
        public override string getDataEditTemplate(int mode)
        {
            // For example, Modello "Standard" yields module path +
            // "output\modelli_copertina\Standard.docx". Both the placeholder and an empty string
            // fall through to the base template.
            if (!Modello.Equals("(non assegnato)") && !Modello.Equals(""))
                return component.getModulePath() + "output\\modelli_copertina\\" + Modello + ".docx";
            else
                return base.getDataEditTemplate(0);
        }
        #endregion

        #region Properties

        [Description("Modello di copertina"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Modello
        {
            // Passes "(non assegnato)" as the second argument to getCheckString, the same text
            // init uses as the placeholder and getDataEditTemplate tests for.
            get { return getCheckString("Modello", "(non assegnato)"); }
            set { setVar("Modello", value); }
        }

        [Description("Comune"), Category("A) Generale")]
        public string Comune
        {
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }

        [Description("Provincia"), Category("A) Generale")]
        public string Provincia
        {
            get { return getVarS("Provincia"); }
            set { setVar("Provincia", value); }
        }

        [Description("Data"), Category("A) Generale"), Editor(typeof(System.ComponentModel.Design.DateTimeEditor), typeof(UITypeEditor))]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            // Stored with ToShortDateString, so the time of day is dropped and the text follows
            // the current culture's short date format. getVarDateTime has to parse it back.
            set { setVar("Data", value.ToShortDateString()); }
        }

        [Description("Luogo"), Category("A) Generale")]
        public string Luogo
        {
            get { return getVarS("Luogo"); }
            set { setVar("Luogo", value); }
        }


        [Description("Elaborato"), Category("A) Generale")]
        public string Elaborato
        {
            get { return getVarS("Elaborato"); }
            set { setVar("Elaborato", value); }
        }

        [Description("CodiceElaborato"), Category("A) Generale")]
        public string CodiceElaborato
        {
            get { return getVarS("CodiceElaborato"); }
            set { setVar("CodiceElaborato", value); }
        }

        [Description("Scala"), Category("A) Generale")]
        public string Scala
        {
            get { return getVarS("Scala"); }
            set { setVar("Scala", value); }
        }

        /// <summary>
        /// The edsTextEditor and edsMultilineStringConverter pair gives multi-line editing. Most of
        /// the following text fields use the same pair.
        /// </summary>
        [Description("Intervento"), Category("A) Generale"), Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string Intervento
        {
            get { return getVarS("Intervento"); }
            set { setVar("Intervento", value); }
        }

        [Description("Descrizione"), Category("A) Generale"), Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("UbicazioneIntervento"), Category("A) Generale"), Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string UbicazioneIntervento
        {
            get { return getVarS("UbicazioneIntervento"); }
            set { setVar("UbicazioneIntervento", value); }
        }

        [Description("DatiCatastaliIntervento"), Category("A) Generale"), Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string DatiCatastaliIntervento
        {
            get { return getVarS("DatiCatastaliIntervento"); }
            set { setVar("DatiCatastaliIntervento", value); }
        }

        [Description("Allegati"), Category("A) Generale"), Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string Allegati
        {
            get { return getVarS("Allegati"); }
            set { setVar("Allegati", value); }
        }


        /// <summary>
        /// The "B.1)" and "B.2)" prefixes place these groups after "A) Generale" when the grid
        /// orders categories by name.
        /// </summary>
        [Description("Richiedente"), Category("B.1) Lavori Privati"), Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string Richiedente
        {
            get { return getVarS("Richiedente"); }
            set { setVar("Richiedente", value); }
        }

        [Description("NascitaRichiedente"), Category("B.1) Lavori Privati"),  Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string NascitaRichiedente
        {
            get { return getVarS("NascitaRichiedente"); }
            set { setVar("NascitaRichiedente", value); }
        }

        [Description("IndirizzoRichiedente"), Category("B.1) Lavori Privati"), Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string IndirizzoRichiedente
        {
            get { return getVarS("IndirizzoRichiedente"); }
            set { setVar("IndirizzoRichiedente", value); }
        }

        [Description("Tecnico"), Category("B.1) Lavori Privati"), Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string Tecnico
        {
            get { return getVarS("Tecnico"); }
            set { setVar("Tecnico", value); }
        }


        /// <summary>
        /// The public-works group mirrors the private-works group: client, client's office and
        /// address, then designers and consultants.
        /// </summary>
        [Description("Committente"), Category("B.2) Lavori Pubblici"), Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string Committente
        {
            get { return getVarS("Committente"); }
            set { setVar("Committente", value); }
        }

        [Description("UfficioCommittente"), Category("B.2) Lavori Pubblici"), Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string UfficioCommittente
        {
            get { return getVarS("UfficioCommittente"); }
            set { setVar("UfficioCommittente", value); }
        }

        [Description("IndirizzoCommittente"), Category("B.2) Lavori Pubblici"), Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string IndirizzoCommittente
        {
            get { return getVarS("IndirizzoCommittente"); }
            set { setVar("IndirizzoCommittente", value); }
        }

        [Description("Progettisti"), Category("B.2) Lavori Pubblici"), Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string Progettisti
        {
            get { return getVarS("Progettisti"); }
            set { setVar("Progettisti", value); }
        }

        [Description("Consulenti"), Category("B.2) Lavori Pubblici"), Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string Consulenti
        {
            get { return getVarS("Consulenti"); }
            set { setVar("Consulenti", value); }
        }

        /// <summary>
        /// RUP and DirettoreLavori have no editor or converter attributes, so they get ordinary
        /// single-line text editing, unlike the rest of their category.
        /// </summary>
        [Description("RUP"), Category("B.2) Lavori Pubblici")]
        public string RUP
        {
            get { return getVarS("RUP"); }
            set { setVar("RUP", value); }
        }

        [Description("DirettoreLavori"), Category("B.2) Lavori Pubblici")]
        public string DirettoreLavori
        {
            get { return getVarS("DirettoreLavori"); }
            set { setVar("DirettoreLavori", value); }
        }

        #endregion
    }
}
