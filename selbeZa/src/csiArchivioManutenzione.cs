/*
 * Defines four dictionary record types for technical interventions, technical anomalies,
 * maintenance check types and technical requirements, all built on csiObject. Each property
 * reads and writes a named field through getVarS and setVar, so every value lives in the base
 * object's storage rather than in fields of these classes. The static add methods build a record
 * in a fixed order: create the data row, apply defaults, copy in the caller's values, then
 * register the object with the component. The overrides only return fixed identity values (names,
 * type code, icon and a check result that does not depend on its mode).
 */
namespace selbeZa
{
    using selbeZa;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms;

    /// <summary>
    /// Oggetto TipoInterventoTecnico
    /// </summary>
    public class csiTipoInterventoTecnico : csiObject
    {

        /// <summary>
        /// Inizializza l'oggetto (vedi csiObject)
        /// </summary>
        /// <param name="component">Oggetto componente</param>
        public csiTipoInterventoTecnico(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Inizializza l'oggetto (vedi csiObject)
        /// </summary>
        /// <param name="component">Oggetto componente</param>
        /// <param name="index">Indice dell'oggetto</param>
        public csiTipoInterventoTecnico(csiComponent component, int index)
            : base(component, index)
        {
        }

        /// <summary>
        /// Inizializza l'oggetto (vedi csiObject)
        /// </summary>
        /// <param name="component">Oggetto componente</param>
        /// <param name="index">Indice dell'oggetto</param>
        /// <param name="bInit">Inizializza i campi sì/no</param>
        public csiTipoInterventoTecnico(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }

        #region Codice studio (manuale)
        /// <summary>
        /// Returns a fixed identifier for this record type, and each class in this file returns a
        /// different string, so a class made by copying one of these must get its own value here.
        /// </summary>
        public override string objectName()
        {
            return "TipoInterventoTecnico";
        }

        /// <summary>
        /// The list name is a separate literal from objectName ("TipoIntervento" against
        /// "TipoInterventoTecnico"), so renaming one does not change the other.
        /// </summary>
        public override string objectListName()
        {
            return "TipoIntervento";
        }

        /// <summary>
        /// Fixed integer type code; the four classes here use 477, 476, 487 and 474, so no two of
        /// them share a code.
        /// </summary>
        public override int csiType()
        {
            return 477;
        }

        /// <summary>
        /// The mode argument is not read: the same icon number is returned for every mode, and all
        /// four classes in this file return it.
        /// </summary>
        public override int getIcon(int mode)
        {
            return 1190;
        }

        /// <summary>
        /// The result comes only from csiCheck.getTrue(), whatever mode is passed, so this
        /// record type adds no condition of its own to any check.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Metodo statico:
        /// aggiunge un nuovo TipoInterventoTecnico 
        /// </summary>
        public static csiTipoInterventoTecnico add(csiComponent component, string titolo, string descrizione)
        {
            // Uses the one-argument constructor, which passes index 0 to the base.
            csiTipoInterventoTecnico obj = new csiTipoInterventoTecnico(component);
            // The row is created first, then defaults are applied, and only then are the caller's
            // values assigned, so titolo and descrizione replace any default that setDefault gives
            // those two fields.
            obj.createDataRow();
            obj.setDefault();
            obj.Titolo = titolo;
            obj.Descrizione = descrizione;
            // The object reaches the component only after all its fields are set, and the same
            // instance is returned to the caller.
            component.addNewObject(obj);
            return obj;
        }

        #endregion Codice studio (manuale)

        #region Proprieta

        /// <summary>
        /// Campo:     Titolo
        /// Variabile: Titolo
        /// Tipo:      varchar(50)
        /// </summary>
        [Description("Titolo")]
        [Category("A) Generale")]
        public string Titolo
        {
            get
            {
                // Reads by field name; the string must match the one used in the setter, or reads
                // and writes would go to different fields.
                return getVarS("Titolo");
            }
            set
            {
                // The value is passed on unchanged; no length or null check happens here, whatever
                // width the field has.
                setVar("Titolo", value);
            }
        }

        /// <summary>
        /// Campo:     Descrizione
        /// Variabile: Descrizione
        /// Tipo:      memo
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            // The Editor and TypeConverter attributes make a property grid open edsTextEditor for
            // this text and convert it with edsMultilineStringConverter instead of the default
            // single-line string handling.
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                // Same field name as the getter, so an edit made in the grid is returned by the
                // next read.
                setVar("Descrizione", value);
            }
        }
        #endregion

    }

    /// <summary>
    /// Oggetto AnomaliaTecnica
    /// </summary>
    public class csiAnomaliaTecnica : csiObject
    {

        /// <summary>
        /// Inizializza l'oggetto (vedi csiObject)
        /// </summary>
        /// <param name="component">Oggetto componente</param>
        public csiAnomaliaTecnica(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Inizializza l'oggetto (vedi csiObject)
        /// </summary>
        /// <param name="component">Oggetto componente</param>
        /// <param name="index">Indice dell'oggetto</param>
        public csiAnomaliaTecnica(csiComponent component, int index)
            : base(component, index)
        {
        }

        /// <summary>
        /// Inizializza l'oggetto (vedi csiObject)
        /// </summary>
        /// <param name="component">Oggetto componente</param>
        /// <param name="index">Indice dell'oggetto</param>
        /// <param name="bInit">Inizializza i campi sì/no</param>
        public csiAnomaliaTecnica(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }

        #region Codice studio (manuale)
        /// <summary>
        /// Distinct from the other identifiers in this file; the list name below is the plural form
        /// "Anomalie", not the same word.
        /// </summary>
        public override string objectName()
        {
            return "AnomaliaTecnica";
        }

        public override string objectListName()
        {
            return "Anomalie";
        }

        public override int csiType()
        {
            // Type code 476, one lower than the intervention type and different from the other two
            // classes.
            return 476;
        }

        public override int getIcon(int mode)
        {
            return 1190;
        }

        /// <summary>
        /// Ignores mode and always returns the result of csiCheck.getTrue().
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Metodo statico:
        /// aggiunge un nuovo AnomaliaTecnica 
        /// </summary>
        public static csiAnomaliaTecnica add(csiComponent component, string titolo, string descrizione)
        {
            // Built the same way as the other add methods: one-argument constructor, so index 0.
            csiAnomaliaTecnica obj = new csiAnomaliaTecnica(component);
            obj.createDataRow();
            // Defaults come before the assignments below, so the caller's title and description
            // win over them.
            obj.setDefault();
            obj.Titolo = titolo;
            obj.Descrizione = descrizione;
            // Registration comes last, once both fields hold the caller's values.
            component.addNewObject(obj);
            return obj;
        }

        #endregion Codice studio (manuale)

        #region Proprieta

        /// <summary>
        /// Campo:     Titolo
        /// Variabile: Titolo
        /// Tipo:      varchar(50)
        /// </summary>
        [Description("Titolo")]
        [Category("A) Generale")]
        public string Titolo
        {
            get
            {
                // Field name "Titolo", matching the setter and the other classes in this file.
                return getVarS("Titolo");
            }
            set
            {
                // Stores the value as given, with no trimming or length check.
                setVar("Titolo", value);
            }
        }

        /// <summary>
        /// Campo:     Descrizione
        /// Variabile: Descrizione
        /// Tipo:      memo
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                // Reads the same "Descrizione" field that the setter writes.
                return getVarS("Descrizione");
            }
            set
            {
                // Multi-line text set through the grid's editor arrives here like any other
                // string.
                setVar("Descrizione", value);
            }
        }
        #endregion

    }

    /// <summary>
    /// Oggetto TipoControlloManutenzione
    /// </summary>
    public class csiTipoControlloManutenzione : csiObject
    {

        /// <summary>
        /// Inizializza l'oggetto (vedi csiObject)
        /// </summary>
        /// <param name="component">Oggetto componente</param>
        public csiTipoControlloManutenzione(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Inizializza l'oggetto (vedi csiObject)
        /// </summary>
        /// <param name="component">Oggetto componente</param>
        /// <param name="index">Indice dell'oggetto</param>
        public csiTipoControlloManutenzione(csiComponent component, int index)
            : base(component, index)
        {
        }

        /// <summary>
        /// Inizializza l'oggetto (vedi csiObject)
        /// </summary>
        /// <param name="component">Oggetto componente</param>
        /// <param name="index">Indice dell'oggetto</param>
        /// <param name="bInit">Inizializza i campi sì/no</param>
        public csiTipoControlloManutenzione(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }

        #region Codice studio (manuale)
        public override string objectName()
        {
            // Fixed identifier; the list name below ("TipoControlli") is a separate literal.
            return "TipoControlloManutenzione";
        }

        public override string objectListName()
        {
            return "TipoControlli";
        }

        public override int csiType()
        {
            // Type code 487, the only one in this file above 477.
            return 487;
        }

        public override int getIcon(int mode)
        {
            return 1190;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Same constant check result for every mode.
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Metodo statico:
        /// aggiunge un nuovo TipoControlloManutenzione 
        /// </summary>
        public static csiTipoControlloManutenzione add(csiComponent component, string titolo, string descrizione)
        {
            csiTipoControlloManutenzione obj = new csiTipoControlloManutenzione(component);
            obj.createDataRow();
            // Only Titolo and Descrizione come from the arguments; Tipologia keeps whatever
            // setDefault gives it until it is set through its own property.
            obj.setDefault();
            obj.Titolo = titolo;
            obj.Descrizione = descrizione;
            // The component gets the object after the two caller values are in place.
            component.addNewObject(obj);
            return obj;
        }

        #endregion Codice studio (manuale)

        #region Proprieta

        /// <summary>
        /// Campo:     Titolo
        /// Variabile: Titolo
        /// Tipo:      varchar(50)
        /// </summary>
        [Description("Titolo")]
        [Category("A) Generale")]
        public string Titolo
        {
            get
            {
                // Reads "Titolo"; the setter must use the same literal.
                return getVarS("Titolo");
            }
            set
            {
                setVar("Titolo", value);
            }
        }

        /// <summary>
        /// Campo:     Tipologia
        /// Variabile: Tipologia
        /// Tipo:      varchar(50)
        /// </summary>
        [Description("Tipologia del requisito")]
        [Category("A) Generale")]
        public string Tipologia
        {
            get
            {
                // Field "Tipologia" is shown in the same grid category as the title and
                // description, even though add does not take it as a parameter.
                return getVarS("Tipologia");
            }
            set
            {
                // Setting it after add is the only way shown here to give it a value other than
                // the default.
                setVar("Tipologia", value);
            }
        }

        /// <summary>
        /// Campo:     Descrizione
        /// Variabile: Descrizione
        /// Tipo:      memo
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                // Same field name as the setter, so grid edits read back here.
                return getVarS("Descrizione");
            }
            set
            {
                // Stores the text unchanged.
                setVar("Descrizione", value);
            }
        }
        #endregion

    }

    /// <summary>
    /// Oggetto RequisitoTecnico
    /// </summary>
    public class csiRequisitoTecnico : csiObject
    {

        /// <summary>
        /// Inizializza l'oggetto (vedi csiObject)
        /// </summary>
        /// <param name="component">Oggetto componente</param>
        public csiRequisitoTecnico(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Inizializza l'oggetto (vedi csiObject)
        /// </summary>
        /// <param name="component">Oggetto componente</param>
        /// <param name="index">Indice dell'oggetto</param>
        public csiRequisitoTecnico(csiComponent component, int index)
            : base(component, index)
        {
        }

        /// <summary>
        /// Inizializza l'oggetto (vedi csiObject)
        /// </summary>
        /// <param name="component">Oggetto componente</param>
        /// <param name="index">Indice dell'oggetto</param>
        /// <param name="bInit">Inizializza i campi sì/no</param>
        public csiRequisitoTecnico(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }

        #region Codice studio (manuale)
        public override string objectName()
        {
            // Fixed identifier, distinct from the other three classes here.
            return "RequisitoTecnico";
        }

        public override string objectListName()
        {
            return "Requisiti";
        }

        public override int csiType()
        {
            // Type code 474, the lowest of the four in this file.
            return 474;
        }

        public override int getIcon(int mode)
        {
            return 1190;
        }

        /// <summary>
        /// The display name is the current title, read on each call, so editing Titolo changes the
        /// name with no separate update.
        /// </summary>
        public override string getName()
        {
            return Titolo;
        }

        public override string getPropKeyName()
        {
            // Must stay equal to the field string used by the Titolo property; if that field were
            // renamed, this literal and getName's source would have to change together.
            return "Titolo";
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // No mode adds a condition; the result is always csiCheck.getTrue().
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Metodo statico:
        /// aggiunge un nuovo RequisitoTecnico 
        /// </summary>
        public static csiRequisitoTecnico add(csiComponent component, string titolo, string tipologia, string descrizione, string prestazioni, string prestazioniMinime, string norme)
        {
            // One-argument constructor, so the base receives index 0.
            csiRequisitoTecnico obj = new csiRequisitoTecnico(component);
            obj.createDataRow();
            // Defaults are applied before all six assignments below, so each argument replaces any
            // default for its field.
            obj.setDefault();
            // Every field in the Proprieta region is filled from a matching parameter, in the same
            // order as the method's parameter list.
            obj.Titolo = titolo;
            obj.Tipologia = tipologia;
            obj.Descrizione = descrizione;
            obj.Prestazioni = prestazioni;
            obj.PrestazioniMinime = prestazioniMinime;
            obj.Norme = norme;
            // The component gets the requirement only once all six fields are set.
            component.addNewObject(obj);
            return obj;
        }

        #endregion Codice studio (manuale)

        #region Proprieta

        /// <summary>
        /// Campo:     Titolo
        /// Variabile: Titolo
        /// Tipo:      varchar(50)
        /// </summary>
        [Description("Titolo")]
        [Category("A) Generale")]
        public string Titolo
        {
            get
            {
                // Also the source of getName, so what is read here is the record's display name.
                return getVarS("Titolo");
            }
            set
            {
                // Writes the field that getPropKeyName names as the key field.
                setVar("Titolo", value);
            }
        }

        /// <summary>
        /// Campo:     Tipologia
        /// Variabile: Tipologia
        /// Tipo:      varchar(50)
        /// </summary>
        [Description("Tipologia del requisito")]
        [Category("A) Generale")]
        public string Tipologia
        {
            get
            {
                // Same field name and grid description as the Tipologia property of the
                // maintenance check type class, but stored in this record's own fields.
                return getVarS("Tipologia");
            }
            set
            {
                // Value stored as given.
                setVar("Tipologia", value);
            }
        }

        /// <summary>
        /// Campo:     Descrizione
        /// Variabile: Descrizione
        /// Tipo:      memo
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                // Reads the description memo field.
                return getVarS("Descrizione");
            }
            set
            {
                // Stores the multi-line text unchanged.
                setVar("Descrizione", value);
            }
        }

        /// <summary>
        /// Campo:     Prestazioni
        /// Variabile: Prestazioni
        /// Tipo:      memo
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Prestazioni")]
        [Category("A) Generale")]
        public string Prestazioni
        {
            get
            {
                // Field "Prestazioni" is separate from "PrestazioniMinime"; each property must
                // keep its own literal so the two values are not mixed up.
                return getVarS("Prestazioni");
            }
            set
            {
                // Stored as given; nothing here compares it with the minimum performance value.
                setVar("Prestazioni", value);
            }
        }

        /// <summary>
        /// Campo:     PrestazioniMinime
        /// Variabile: PrestazioniMinime
        /// Tipo:      memo
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Prestazioni minime da garantire")]
        [Category("A) Generale")]
        public string PrestazioniMinime
        {
            get
            {
                // Reads only the minimum-performance field, never "Prestazioni".
                return getVarS("PrestazioniMinime");
            }
            set
            {
                // Stores the value unchanged, like the other setters.
                setVar("PrestazioniMinime", value);
            }
        }

        /// <summary>
        /// Campo:     Norme
        /// Variabile: Norme
        /// Tipo:      memo
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Norme")]
        [Category("A) Generale")]
        public string Norme
        {
            get
            {
                // Field name must match the setter below.
                return getVarS("Norme");
            }
            set
            {
                // Last field that add sets before it registers the object with the component.
                setVar("Norme", value);
            }
        }
        #endregion
    }
}
