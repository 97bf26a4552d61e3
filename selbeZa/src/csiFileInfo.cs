/*
 * Holds the document's settings: read-only identity fields, an author, and for each of the
 * anagrafica, tipologie and prezzi archives a mode (interno, condiviso or misto) plus an optional
 * file, with a separate territorio file. Whether an archive applies at all comes from the
 * application's getModeArchivio for the model's extension, where -1 means it does not.
 * getHideProperties combines that with the chosen modes to decide which grid rows are hidden,
 * while the is...External checks and getDbmMode turn the same mode strings into booleans and
 * numeric codes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiFileInfo : csiObject
    {
        /// <summary>
        /// Order matters: index 0, interno, is the fallback the three mode getters pass to
        /// getCheckString, and the dropdown lists the modes in this order.
        /// </summary>
        private static string[] _ListofModoArchivio = new string[] { "interno", "condiviso", "misto" };
        // CATEGORIES
        private const string catGenerale = "A) Generale";
        private const string catAnagrafica = "B) Archivio anagrafica";
        private const string catTipologie = "C) Archivio tipologie";
        private const string catPrezzi = "D) Archivio prezzi";
        private const string catTerritorio = "E) Territorio";
        /// <summary>
        /// Restricts the three mode properties to a closed dropdown of the values above; other
        /// properties get no list.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("tipoanagrafica") || context.PropertyDescriptor.Name.Equals("tipotipologie") || context.PropertyDescriptor.Name.Equals("tipoprezzi")) return new StandardValuesCollection(csiFileInfo._ListofModoArchivio);
                return null;
            }
        }
        public csiFileInfo(csiComponent component)
            : base(component)
        {
        }

        public csiFileInfo(csiComponent component, int index)
            : base(component, index)
        {
        }

        public override string objectName()
        {
            return "File";
        }

        public override string objectListName()
        {
            return "Files";
        }

        public override int csiType()
        {
            return 304;
        }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Returns a FileDialog-style filter, a label and a pattern joined by |, for each archive's
        /// file property; other names fall back to the base class.
        /// </summary>
        public override string getOpenDialogFilter(string varname)
        {
            if (varname.Equals("anagrafica")) return "file anagrafica|*.ana";
            if (varname.Equals("tipologie")) return "file tipologie|*.tip";
            if (varname.Equals("prezzi")) return "file prezzi|*.prz";
            if (varname.Equals("territorio")) return "file terrain|*.terrain";
            return base.getOpenDialogFilter(varname);
        }

        public override string[] getHideProperties()
        {
            List<string> h = new List<string>();
            // get mode
            string ext = component.getModelExt();
            // A result of -1 marks the archive as unused for this kind of model; 0 or more enables
            // it, the same test isTipologie and its siblings apply.
            int iAnag = component.app.getModeArchivio(ext, "anagrafica");
            int iTipo = component.app.getModeArchivio(ext, "tipologie");
            int iPrezzi = component.app.getModeArchivio(ext, "prezzi");
            int iTerritorio = component.app.getModeArchivio(ext, "territorio");
            // Territorio is hidden only by its getModeArchivio result; no mode string applies to
            // it.
            if (iTerritorio == -1) h.Add("territorio");
            // An unused archive hides both its mode and its file; a mode of interno hides only the
            // file, so the file row shows only for condiviso or misto. Example: prezzi at -1 and
            // tipoanagrafica interno hide tipoprezzi, prezzi and anagrafica.
            if (iAnag == -1) h.AddRange(new string[] { "tipoanagrafica", "anagrafica" });
            if (iTipo == -1) h.AddRange(new string[] { "tipotipologie", "tipologie" });
            if (iPrezzi == -1) h.AddRange(new string[] { "tipoprezzi", "prezzi" });
            if (tipoanagrafica.Equals("interno")) h.Add("anagrafica");
            if (tipotipologie.Equals("interno")) h.Add("tipologie");
            if (tipoprezzi.Equals("interno")) h.Add("prezzi");
            return h.ToArray();
        }

        public bool isTipologie()
        {
            return (component.app.getModeArchivio(component.getModelExt(), "tipologie") >= 0);
        }

        public bool isAnagrafica()
        {
            return (component.app.getModeArchivio(component.getModelExt(), "anagrafica") >= 0);
        }

        public bool isPrezzi()
        {
            return (component.app.getModeArchivio(component.getModelExt(), "prezzi") >= 0);
        }

        public bool isTipologieExternal()
        {
            // True only when the archive is enabled for the model and its mode is condiviso or
            // misto; interno, or an archive at -1, gives false.
            return (isTipologie() && (tipotipologie.Equals("condiviso") || tipotipologie.Equals("misto")));
        }

        public bool isAnagraficaExternal()
        {
            return (isAnagrafica() && (tipoanagrafica.Equals("condiviso") || tipoanagrafica.Equals("misto")));
        }

        public bool isPrezziExternal()
        {
            return (isPrezzi() && (tipoprezzi.Equals("condiviso") || tipoprezzi.Equals("misto")));
        }

        public bool isTerritorioExternal()
        {
            // Unlike the other three, this does not consult getModeArchivio: any non-empty
            // territorio path counts as external.
            return (!territorio.Equals(""));
        }

        /// <summary>
        /// Maps a mode to a code: misto 0, interno 1, condiviso 2, so tipoprezzi set to condiviso
        /// gives 2 for "prezzi".
        /// </summary>
        public int getDbmMode(string tipoarchivio)
        {
            if (tipoarchivio.Equals("tipologie"))
            {
                if (tipotipologie.Equals("misto")) return 0;
                if (tipotipologie.Equals("interno")) return 1;
                if (tipotipologie.Equals("condiviso")) return 2;
            }
            if (tipoarchivio.Equals("anagrafica"))
            {
                if (tipoanagrafica.Equals("misto")) return 0;
                if (tipoanagrafica.Equals("interno")) return 1;
                if (tipoanagrafica.Equals("condiviso")) return 2;
            }
            if (tipoarchivio.Equals("prezzi"))
            {
                if (tipoprezzi.Equals("misto")) return 0;
                if (tipoprezzi.Equals("interno")) return 1;
                if (tipoprezzi.Equals("condiviso")) return 2;
            }
            // An unknown archive name, or a stored mode outside the three listed, falls through to
            // 0, the same code as misto.
            return 0;
        }

        [CategoryAttribute(catGenerale)]
        [DisplayName("Tipo di modello")]
        [DescriptionAttribute("Dominio di appartenenza")]
        public string dominio
        {
            // Without a setter the grid shows this value read-only; the same holds for appName and
            // appVersion.
            get { return getVarS("dominio"); }
        }

        [CategoryAttribute(catGenerale)]
        [DisplayName("Nome applicazione")]
        [DescriptionAttribute("Nome dell'applicazione")]
        public string appName
        {
            get { return getVarS("appName"); }
        }

        [CategoryAttribute(catGenerale)]
        [DisplayName("Versione documento")]
        [DescriptionAttribute("Versione documento")]
        public string appVersion
        {
            get { return getVarS("appVersion"); }
        }

        [CategoryAttribute(catGenerale)]
        [DisplayName("Autore del documento")]
        [DescriptionAttribute("Autore del file")]
        public string autore
        {
            get { return getVarS("autore"); }
            set { setVar("autore", value); }
        }

        [CategoryAttribute(catAnagrafica)]
        [DisplayName("Modalità")]
        [DescriptionAttribute("tipo di archivio anagrafica")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string tipoanagrafica
        {
            // Passes interno as the fallback value to getCheckString.
            get { return getCheckString("tipoanagrafica", _ListofModoArchivio[0]); }
            set { setVar("tipoanagrafica", value); }
        }

        [CategoryAttribute(catAnagrafica)]
        [DisplayName("Usa archivio")]
        [DescriptionAttribute("Se è valorizzato usa un archivio anagrafica differente dal default")]
        [Editor(typeof(edsReferenceFileNameEditor), typeof(UITypeEditor))]
        public string anagrafica
        {
            // The file row is hidden while tipoanagrafica is interno, and while the archive is
            // unused for the model.
            get { return getVarS("anagrafica"); }
            set { setVar("anagrafica", value); }
        }

        [CategoryAttribute(catTipologie)]
        [DisplayName("Modalità")]
        [DescriptionAttribute("tipo di archivio tipologie")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string tipotipologie
        {
            // Changing this value changes which rows getHideProperties hides and what getDbmMode
            // and isTipologieExternal return for tipologie.
            get { return getCheckString("tipotipologie", _ListofModoArchivio[0]); }
            set { setVar("tipotipologie", value); }
        }

        [CategoryAttribute(catTipologie)]
        [DisplayName("Archivio tipologie")]
        [DescriptionAttribute("Se è valorizzato usa un archivio tipologie differente dal default")]
        [Editor(typeof(edsReferenceFileNameEditor), typeof(UITypeEditor))]
        public string tipologie
        {
            get { return getVarS("tipologie"); }
            set { setVar("tipologie", value); }
        }

        [CategoryAttribute(catPrezzi)]
        [DisplayName("Modalità")]
        [DescriptionAttribute("tipo di archivio prezzi")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string tipoprezzi
        {
            get { return getCheckString("tipoprezzi", _ListofModoArchivio[0]); }
            set { setVar("tipoprezzi", value); }
        }

        [CategoryAttribute(catPrezzi)]
        [DisplayName("Archivio prezzi")]
        [DescriptionAttribute("Se è valorizzato usa un archivio prezzi differente dal default")]
        [Editor(typeof(edsReferenceFileNameEditor), typeof(UITypeEditor))]
        public string prezzi
        {
            get { return getVarS("prezzi"); }
            set { setVar("prezzi", value); }
        }

        [CategoryAttribute(catTerritorio)]
        [DisplayName("Territorio")]
        [DescriptionAttribute("Eventuale utilizzo di un modello di territorio condiviso")]
        [Editor(typeof(edsReferenceFileNameEditor), typeof(UITypeEditor))]
        public string territorio
        {
            // An empty value makes isTerritorioExternal return false.
            get { return getVarS("territorio"); }
            set { setVar("territorio", value); }
        }
    }
}
