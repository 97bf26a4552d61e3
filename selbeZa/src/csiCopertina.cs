/*
 * Describes a cover-sheet object whose fields are stored as named variables through the csiObject
 * base and edited in a property grid. init rebuilds a static list of cover templates from the
 * .docx files in the module's output\modelli_copertina folder and reduces each to a bare name. The
 * nested converter offers that list as the only choices for Modello. getDataEditTemplate turns the
 * chosen name back into a full .docx path, so a name stored in Modello must match a file in that
 * folder. The list is static and shared by every instance, and each init call overwrites it.
 */
using System;
using System.IO;

namespace selbeZa
{
    public class csiCopertina : csiObject
    {
        /// <summary>
        /// Holds the template names for the Modello drop-down. It is null until some instance runs
        /// init. After that it holds either bare file names or the single placeholder "(non
        /// assegnato)".
        /// </summary>
        public static string[] _ListofModelli = null;

        /// <summary>
        /// Makes Modello a closed drop-down in the property grid. Supported and Exclusive both
        /// return true, so the grid lists the values and accepts only those.
        /// </summary>
        public class objStringConverter : System.ComponentModel.StringConverter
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
                // Only the property named Modello gets a list, and any other property using this
                // converter gets null. The static array is read at the moment the grid asks, so
                // names found by a later init appear the next time the drop-down opens.
                if (context.PropertyDescriptor.Name.Equals("Modello")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofModelli);
                else
                    return null;
            }
        }

        /// <summary>
        /// Passes index 0 and skips init, so neither the template list nor updateAnagrafica is
        /// touched. The two-argument form runs init at once.
        /// </summary>
        public csiCopertina(csiComponent component) : base(component, 0)
        {
        }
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
            component.updateAnagrafica("Nominativo",true);
            try
            {
                // Any exception from the scan, such as a missing folder, is swallowed. The array
                // then keeps its previous value, which is null on a first call. The folder text is
                // appended straight onto getModulePath() with no separator added between them.
                _ListofModelli = Directory.GetFiles(component.getModulePath() + @"output\modelli_copertina\", "*.docx");
            }
            catch
            {
            }
            // With no templates found, the list becomes the single entry "(non assegnato)". This
            // is the same text the Modello getter passes to getCheckString and the text that
            // getDataEditTemplate treats as meaning no template.
            if (Object.Equals(_ListofModelli,null) || _ListofModelli.Length == 0) 
            {
                _ListofModelli = new string[1] { "(non assegnato)" };
            }
            else
            {
                // Replaces each full path in place with its file name minus extension, so
                // ...\modelli_copertina\Tavola.docx becomes Tavola. The loop runs i from 1 to
                // Length and writes index i-1, so every element from 0 to Length-1 is converted.
                for (int i = 1; i <= _ListofModelli.Length; i++) _ListofModelli[i - 1] = Path.GetFileNameWithoutExtension(_ListofModelli[i-1]);
            }
        }
        public override string objectName()
        {
            return "Copertina";
        }
        public override int csiType()
        {
            return 141;
        }

        public override int getIcon(int mode)
        {
            return 342;
        }
        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// Rebuilds the template path from the stored name. With Modello = Tavola the result is
        /// getModulePath() + output\modelli_copertina\Tavola.docx. The placeholder or an empty
        /// value falls back to the base template, which is always asked with mode 0 whatever mode
        /// was passed in.
        /// </summary>
        public override string getDataEditTemplate(int mode)
        {
            if (!Modello.Equals("(non assegnato)") && !Modello.Equals(""))
                return component.getModulePath() + @"output\modelli_copertina\" + Modello + ".docx";
            else
                return base.getDataEditTemplate(0);
        }

        // proprietà ////////////////////////////////////////////////////////////////////////////////////////////////////////////

        [System.ComponentModel.Description("Modello di copertina"),
        System.ComponentModel.Category("A) Generale"),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Modello
        {
            // Reads Modello via getCheckString with "(non assegnato)" as its second argument, the
            // same placeholder that init and getDataEditTemplate use. The setter stores the value
            // as given and does not check it against the list.
            get { return getCheckString("Modello","(non assegnato)"); }
            set { setVar("Modello", value); }
        }
        [System.ComponentModel.Description("Comune"),
        System.ComponentModel.Category("A) Generale")]
        public string Comune
        {
            // Each getter and setter works on a stored variable whose key string matches the
            // property name. Changing a key string changes which stored variable the property
            // reads and writes.
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }
        [System.ComponentModel.Description("Provincia"),
        System.ComponentModel.Category("A) Generale")]
        public string Provincia
        {
            get { return getVarS("Provincia"); }
            set { setVar("Provincia", value); }
        }
        [System.ComponentModel.Editor(typeof(csiDateTimeEditor),
        typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Data"),
        System.ComponentModel.Category("A) Generale")]
        public DateTime Data
        {
            // The getter returns getVarDateTime of the same key.
            get { return getVarDateTime("Data"); }
            // ToShortDateString drops the time of day and follows the current culture's short date
            // format, so only that text is kept.
            set { setVar("Data", value.ToShortDateString()); }
        }
        [System.ComponentModel.Description("Luogo"),
        System.ComponentModel.Category("A) Generale")]
        public string Luogo
        {
            get { return getVarS("Luogo"); }
            set { setVar("Luogo", value); }
        }
        [System.ComponentModel.Description("Elaborato"),
        System.ComponentModel.Category("A) Generale")]
        public string Elaborato
        {
            get { return getVarS("Elaborato"); }
            set { setVar("Elaborato", value); }
        }
        [System.ComponentModel.Description("CodiceElaborato"),
        System.ComponentModel.Category("A) Generale")]
        public string CodiceElaborato
        {
            get { return getVarS("CodiceElaborato"); }
            set { setVar("CodiceElaborato", value); }
        }
        [System.ComponentModel.Description("Scala"),
        System.ComponentModel.Category("A) Generale")]
        public string Scala
        {
            get { return getVarS("Scala"); }
            set { setVar("Scala", value); }
        }
        /// <summary>
        /// Multiline fields pair edsTextEditor with edsMultilineStringConverter. Storage is the
        /// same plain getVarS/setVar pair as the single-line fields.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Intervento"),
        System.ComponentModel.Category("A) Generale")]
        public string Intervento
        {
            get { return getVarS("Intervento"); }
            set { setVar("Intervento", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Descrizione"),
        System.ComponentModel.Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("UbicazioneIntervento"),
        System.ComponentModel.Category("A) Generale")]
        public string UbicazioneIntervento
        {
            get { return getVarS("UbicazioneIntervento"); }
            set { setVar("UbicazioneIntervento", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("DatiCatastaliIntervento"),
        System.ComponentModel.Category("A) Generale")]
        public string DatiCatastaliIntervento
        {
            get { return getVarS("DatiCatastaliIntervento"); }
            set { setVar("DatiCatastaliIntervento", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Allegati"),
        System.ComponentModel.Category("A) Generale")]
        public string Allegati
        {
            get { return getVarS("Allegati"); }
            set { setVar("Allegati", value); }
        }
        /// <summary>
        /// From here on, fields sit under B.1) Lavori Privati and then B.2) Lavori Pubblici, so the
        /// grid groups them apart from the A) Generale fields.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Richiedente"),
        System.ComponentModel.Category("B.1) Lavori Privati")]
        public string Richiedente
        {
            get { return getVarS("Richiedente"); }
            set { setVar("Richiedente", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("NascitaRichiedente"),
        System.ComponentModel.Category("B.1) Lavori Privati")]
        public string NascitaRichiedente
        {
            get { return getVarS("NascitaRichiedente"); }
            set { setVar("NascitaRichiedente", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("IndirizzoRichiedente"),
        System.ComponentModel.Category("B.1) Lavori Privati")]
        public string IndirizzoRichiedente
        {
            get { return getVarS("IndirizzoRichiedente"); }
            set { setVar("IndirizzoRichiedente", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Tecnico"),
        System.ComponentModel.Category("B.1) Lavori Privati")]
        public string Tecnico
        {
            get { return getVarS("Tecnico"); }
            set { setVar("Tecnico", value); }
        }
        /// <summary>
        /// Start of the B.2) Lavori Pubblici group, which runs to the end of the class.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Committente"),
        System.ComponentModel.Category("B.2) Lavori Pubblici")]
        public string Committente
        {
            get { return getVarS("Committente"); }
            set { setVar("Committente", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("UfficioCommittente"),
        System.ComponentModel.Category("B.2) Lavori Pubblici")]
        public string UfficioCommittente
        {
            get { return getVarS("UfficioCommittente"); }
            set { setVar("UfficioCommittente", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("IndirizzoCommittente"),
        System.ComponentModel.Category("B.2) Lavori Pubblici")]
        public string IndirizzoCommittente
        {
            get { return getVarS("IndirizzoCommittente"); }
            set { setVar("IndirizzoCommittente", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Progettisti"),
        System.ComponentModel.Category("B.2) Lavori Pubblici")]
        public string Progettisti
        {
            get { return getVarS("Progettisti"); }
            set { setVar("Progettisti", value); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Consulenti"),
        System.ComponentModel.Category("B.2) Lavori Pubblici")]
        public string Consulenti
        {
            get { return getVarS("Consulenti"); }
            set { setVar("Consulenti", value); }
        }
        /// <summary>
        /// RUP and DirettoreLavori are single-line fields with no editor attributes.
        /// </summary>
        [System.ComponentModel.Description("RUP"),
        System.ComponentModel.Category("B.2) Lavori Pubblici")]
        public string RUP
        {
            get { return getVarS("RUP"); }
            set { setVar("RUP", value); }
        }
        [System.ComponentModel.Description("DirettoreLavori"),
        System.ComponentModel.Category("B.2) Lavori Pubblici")]
        public string DirettoreLavori
        {
            get { return getVarS("DirettoreLavori"); }
            set { setVar("DirettoreLavori", value); }
        }



    }
}
