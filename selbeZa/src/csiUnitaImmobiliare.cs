/*
 * Models one real-estate unit as a property-grid object whose values live in named variables of a
 * shared component, reached through getVarS, getVarD and setVar. Its rooms are the type 407
 * objects whose "Unita" field equals this unit's Nome, and it reads them to count rooms, build the
 * layout string and sum the surface totals, which calc and recalc write back. Drop-down choices
 * come from static arrays shared by every instance and served by the nested objStringConverter, so
 * a refresh made for one unit shows up for all. The value returned by getExt(), "stima" or
 * "condo", changes which properties are hidden, which list columns show, whether new units go
 * through a wizard, and how init fills unset characteristics. The type also imports and exports a
 * four-field semicolon text format, writes an XML element and a JSON child list, and reacts to
 * rooms and buildings being removed or renamed.
 */
using selbeZa;
using System;
using System.Xml;
using System.Text;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;


namespace selbeZa
{
    /// <summary>
    /// Child of type 408 objects (csiEdificio), linked through this unit's Edificio matched against
    /// the building's Nome; its own type number is 406.
    /// </summary>
    public class csiUnitaImmobiliare : csiObject, ICsiViewObject
    {
        /// <summary>
        /// The letter prefixes put the categories in a fixed order, because the property grid sorts
        /// category names alphabetically by default.
        /// </summary>
        private const string catCaratteristiche1 = "K1) Caratteristiche dirette";
        private const string catCaratteristiche2 = "K2) Caratteristiche indirette";
        private const string catMillesimi = "M) Tabelle millesimali";
        private const string catPrezzi = "P) Prezzi";
        private const string catSuperfici = "S) Superfici";
        private const string catDatiCatastali = "T) Dati Catastali";
        private const string catPertinenze = "U) Pertinenze e accessori";


        /// <summary>
        /// These arrays are static, so every instance shares them. This class only assigns
        /// _ListofPiani, _ListofScale, _ListofAnagrafica and _ListofEdifici. objStringConverter
        /// reads the others exactly as they are, and may get null from them.
        /// </summary>
        internal static string[] _ListofScale = null;
        internal static string[] _ListofPiani = null;
        internal static string[] _ListofAnagrafica = null;
        internal static string[] _ListofImmobili = null;
        static public string[] _ListofEstensione = null;
        static public string[] _ListofOrientamento = null;
        static public string[] _ListofLuminosita = null;
        static public string[] _ListofProspetto = null;
        static public string[] _ListofAltezzaInterna = null;
        static public string[] _ListofStato = null;
        static public string[] _ListofClasseEnergetica = null;
        static public string[] _ListofFiniture = null;
        static public string[] _ListofServizi = null;
        static public string[] _ListofImpianti = null;
        static public string[] _ListofManutenzione = null;
        static public string[] _ListofRiscAutonomo = null;
        static public string[] _ListofDestinazione = null;
        static public string[] _ListofPosizionePiano = null;
        static public string[] _ListofFunzionalita = null;
        static private string[] _ListofEdifici = null;


        /// <summary>
        /// Metodo costruttore dell'oggetto Unità Immobiliare
        /// </summary>
        /// <param name="component"></param>
        public csiUnitaImmobiliare(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Clears the shared floor and staircase lists before init, so fillStringList rebuilds them
        /// instead of reusing arrays that were filtered for another unit's building.
        /// </summary>
        public csiUnitaImmobiliare(csiComponent component, int index)
            : base(component, index)
        {
            _ListofPiani = null;
            _ListofScale = null;
            init();
        }

        /// <summary>
        /// Same as the indexed constructor, but callers can pass bInit false to skip init and its
        /// list and default filling. The two shared lists are still cleared either way.
        /// </summary>
        public csiUnitaImmobiliare(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            _ListofPiani = null;
            _ListofScale = null;
            if (bInit)
                init();
        }

        /// <summary>
        /// Doubles every single quote so a value stays inside the quoted literal of a filter
        /// string; for example, Scala A' becomes Scala A''. A null value gives an empty string, so
        /// a filter built from it is still well formed.
        /// </summary>
        private static string escapeFilter(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Copies values from the object the component returns for this type, then replaces the
        /// copied Nome with the next free name. The name has to be assigned after copyFrom, which
        /// would otherwise leave the template's name in place.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            this.copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        /// <summary>
        /// Refreshes the shared lists, applies the component's defaults, and under "stima" fills in
        /// any characteristic still left unset. component.setDefault must run before the checks
        /// below, since they test the values it leaves.
        /// </summary>
        public override void init()
        {
            base.init();
            // The floor and staircase lists are built here without a building filter; checkList
            // narrows them later, once Edificio is known.
            _ListofPiani = component.fillStringList(_ListofPiani, 400, "Nome", true);
            _ListofScale = component.fillStringList(_ListofScale, 544, "Nome", true);
            _ListofAnagrafica = component.fillStringList(_ListofAnagrafica, (int)csiTypes.CSI_ANAGRAFICA, "Codice", true);
            _ListofEdifici = component.fillStringList(_ListofEdifici, 408, "Nome", true);
            component.setDefault(this);
            // Each characteristic that is still "(non assegnato)" gets the label that
            // getCoeffLabel returns for coefficient 1.00 in its category. Values that are already
            // set are left as they are.
            if (getExt().Equals("stima"))
            {
                if (AltezzaInterna.Equals("(non assegnato)")) AltezzaInterna = csiCoefficienteUnitaStiImm.getCoeffLabel(component, "Altezza", 1.00F);
                if (PosizionePiano.Equals("(non assegnato)")) PosizionePiano = csiCoefficienteUnitaStiImm.getCoeffLabel(component, "PosizionePiano", 1.00F);
                if (Prospetto.Equals("(non assegnato)")) Prospetto = csiCoefficienteUnitaStiImm.getCoeffLabel(component, "Prospetto", 1.00F);
                if (ClasseEnergetica.Equals("(non assegnato)")) ClasseEnergetica = csiCoefficienteUnitaStiImm.getCoeffLabel(component, "ClasseEnergetica", 1.00F);
                if (Orientamento.Equals("(non assegnato)")) Orientamento = csiCoefficienteUnitaStiImm.getCoeffLabel(component, "Orientamento", 1.00F);
                if (Finiture.Equals("(non assegnato)")) Finiture = csiCoefficienteUnitaStiImm.getCoeffLabel(component, "Finiture", 1.00F);
                if (Stato.Equals("(non assegnato)")) Stato = csiCoefficienteUnitaStiImm.getCoeffLabel(component, "Stato", 1.00F);
                if (Estensione.Equals("(non assegnato)")) Estensione = csiCoefficienteUnitaStiImm.getCoeffLabel(component, "Estensione", 1.00F);
                if (Luminosità.Equals("(non assegnato)")) Luminosità = csiCoefficienteUnitaStiImm.getCoeffLabel(component, "Luminosità", 1.00F);
                if (Servizi.Equals("(non assegnato)")) Servizi = csiCoefficienteUnitaStiImm.getCoeffLabel(component, "Servizi", 1.00F);
                if (Manutenzione.Equals("(non assegnato)")) Manutenzione = csiCoefficienteUnitaStiImm.getCoeffLabel(component, "Manutenzione", 1.00F);
                if (Impianti.Equals("(non assegnato)")) Impianti = csiCoefficienteUnitaStiImm.getCoeffLabel(component, "Impianti", 1.00F);
                if (Destinazione.Equals("(non assegnato)")) Destinazione = csiCoefficienteUnitaStiImm.getCoeffLabel(component, "Destinazione", 1.00F);
            }
        }

        public override string objectName()
        {
            return "UnitaImmobiliare";
        }

        public override string objectListName()
        {
            return "Unità Immobiliari";
        }

        public override int csiType()
        {
            return 406;
        }

        public override int getIcon(int mode)
        {
            return 140;
        }

        public override int csiParent()
        {
            return 408;
        }

        /// <summary>
        /// Pairs this type's field "Edificio" with the parent's field "Nome", which is how a unit
        /// is tied to its building.
        /// </summary>
        public override string[] csiParentRelation()
        {
            string[] str = { "Edificio", "Nome" };
            return str;
        }

        [Description("Edificio"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Edificio
        {
            get
            {
                // The whole building list goes to getCheckString, while Piano and Scala pass only
                // the first element of their lists.
                return getCheckString("Edificio", _ListofEdifici);
            }
            set { setVar("Edificio", value); }
        }

        [Description("Nome"), Category("A) Generale"), Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        public override string getName()
        {
            return this.Nome;
        }
        #region Caratteristiche unita

        [Description("Descrizione dell'unità immobiliare"), Category("A) Generale")]
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        /// <summary>
        /// Every read calls checkList, which refills the static floor and staircase lists for this
        /// unit's building. Just showing the value therefore changes the drop-down for every
        /// instance. If the list is null, the getter returns "(non assegnato)" without calling
        /// getCheckString.
        /// </summary>
        [Description("Piano"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Piano
        {
            get
            {
                checkList();
                if (_ListofPiani != null)
                    return getCheckString("Piano", _ListofPiani[0]);
                else
                    return "(non assegnato)";
            }
            set { setVar("Piano", value); }
        }

        [Description("Num. di interno"), Category("A) Generale")]
        public string Interno
        {
            get { return getVarS("Interno"); }
            set { setVar("Interno", value); }
        }

        /// <summary>
        /// Works like Piano: each read refilters the shared staircase list, and the first list
        /// entry is handed to getCheckString.
        /// </summary>
        [Description("Scala"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Scala
        {
            get
            {
                checkList();
                if (_ListofScale != null)
                    return getCheckString("Scala", _ListofScale[0]);
                else
                    return "(non assegnato)";
            }
            set { setVar("Scala", value); }
        }

        [DisplayName("Riscaldamento autonomo"), Description("Riscaldamento autonomo"), Category("A) Generale"), TypeConverter(typeof(edsBooleanConverter))]
        public bool RiscAuto
        {
            get { return getVarB("RiscAuto"); }
            set { setVar("RiscAuto", value); }
        }

        /// <summary>
        /// Counts the rooms linked to this unit by name. The overload below also filters on the
        /// room's "Tipo".
        /// </summary>
        public int getNumVani()
        {
            return component.getDataCount(407, "Unita", Nome);
        }

        public int getNumVani(string Tipo)
        {
            return component.getDataCount(407, "Unita", Nome, "Tipo", Tipo);
        }

        /// <summary>
        /// Counts this unit's rooms whose Tipo is Camera, Soggiorno or Pranzo. The name goes
        /// through escapeFilter so a quote in it cannot break the filter expression.
        /// </summary>
        public int getNumLocali()
        {
            int n = 0;
            string sql = "Unita='" + escapeFilter(this.Nome) + "' AND (Tipo='Camera'" +
                " OR Tipo='Soggiorno' OR Tipo='Pranzo')";
            n = component.getDataCount(407, sql);
            return n;
        }
        /// <summary>
        /// Counts only Bagno and WC rooms. getNumServizi below also counts Lavanderia, so a unit
        /// with one Bagno and one Lavanderia gives 1 here and 2 there.
        /// </summary>
        public int getNumBagni()
        {
            int n = 0;
            string sql = "Unita='" + escapeFilter(this.Nome) + "' AND (Tipo='Bagno'" +
                " OR Tipo='WC')";
            n = component.getDataCount(407, sql);
            return n;
        }

        public int getNumServizi()
        {
            int n = 0;
            string sql = "Unita='" + escapeFilter(this.Nome) + "' AND (Tipo='Bagno'" +
                " OR Tipo='WC' OR Tipo='Lavanderia')";
            n = component.getDataCount(407, sql);
            return n;
        }

        /// <summary>
        /// Counts Balcone and Loggia rooms; Terrazzo and Portico are not counted.
        /// </summary>
        public int getNumBalconi()
        {
            int n = 0;
            string sql = "Unita='" + escapeFilter(this.Nome) + "' AND (Tipo='Balcone'" +
                " OR Tipo='Loggia')";
            n = component.getDataCount(407, sql);
            return n;
        }

        public int getNumRipostigli()
        {
            int n = 0;
            string sql = "Unita='" + escapeFilter(this.Nome) + "' AND (Tipo='Cantina'" +
                " OR Tipo='Ripostiglio')";
            n = component.getDataCount(407, sql);
            return n;
        }

        public bool includiInTavola()
        {
            return false;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// The argument must be a csiUnitaImmobiliare; any other type makes the cast below throw
        /// InvalidCastException. Values go through this class's setters, so Piano and Scala take
        /// what the source's getters return, including a list default.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiUnitaImmobiliare csiObjTo = (csiUnitaImmobiliare)csiObj;

            this.Descrizione = csiObjTo.Descrizione;
            this.Piano = csiObjTo.Piano;
            this.Interno = csiObjTo.Interno;
            this.Scala = csiObjTo.Scala;
            this.ClasseEnergetica = csiObjTo.ClasseEnergetica;
            this.Stato = csiObjTo.Stato;
            this.Finiture = csiObjTo.Finiture;
            this.Estensione = csiObjTo.Estensione;
            this.Luminosità = csiObjTo.Luminosità;
            this.Prospetto = csiObjTo.Prospetto;
            this.Orientamento = csiObjTo.Orientamento;
            this.AltezzaInterna = csiObjTo.AltezzaInterna;
            this.SupPrincipale = csiObjTo.SupPrincipale;
            this.SupSecondaria = csiObjTo.SupSecondaria;
            this.SupOrnamento = csiObjTo.SupOrnamento;
            this.SupServizio = csiObjTo.SupServizio;
            this.CoeffOrnamento = csiObjTo.CoeffOrnamento;
            this.CoeffServizio = csiObjTo.CoeffServizio;
            this.SupComm = csiObjTo.SupComm;
            this.Pu = csiObjTo.Pu;
            this.Prezzo = csiObjTo.Prezzo;
            this.Rn = csiObjTo.Rn;
            this.Conduttore = csiObjTo.Conduttore;
            this.Funzionalità = csiObjTo.Funzionalità;
            this.CoeffPiano = csiObjTo.CoeffPiano;
            this.CoeffDestinazione = csiObjTo.CoeffDestinazione;
            this.PosizionePiano = csiObjTo.PosizionePiano;
            this.Destinazione = csiObjTo.Destinazione;
            this.Proprietario = csiObjTo.Proprietario;
            this.Disabilitato = csiObjTo.Disabilitato;
            this.Manutenzione = csiObjTo.Manutenzione;
            this.Servizi = csiObjTo.Servizi;
            this.Impianti = csiObjTo.Impianti;
            this.Edificio = csiObjTo.Edificio;
            this.Tabelle = csiObjTo.Tabelle;
            // Layout has no setter, so the copied string is written straight into the variable. A
            // later read of Layout will rebuild it from this unit's own rooms.
            setVar("Layout", csiObjTo.Layout);
            // The interactive part runs only when the component is not loading, the source has a
            // nonzero ID and the source has a name. This keeps loading and copies of blank
            // templates from prompting the user.
            if (!csiComponent.bLoading)
                if (csiObjTo.ID != 0)
                    if (!csiObjTo.Nome.Equals(""))
                    {
                        string ret = "";
                        // Asks the user for the new unit's name, offering the source name as the
                        // starting value. An empty answer leaves Nome as it is.
                        ret = csiActionCommand.getInputString(component, this, "Nome", csiObjTo.Nome);
                        if (!ret.Equals(""))
                            this.Nome = ret;

                        // The rooms are looked up under the source's name. Nome has already been
                        // updated above, so copied rooms attach to the new unit, not the old one.
                        csiObject[] vani = component.getObjects(407, "Unita", csiObjTo.Nome);
                        if (vani != null)
                            if (vani.Length > 0)
                            {
                                if (!csiObjTo.Nome.Equals(""))
                                    if (csiActionCommand.ShowQueryYesNo(component, this, "Copiare anche i vani(" + vani.Length + ")?"))
                                        foreach (csiObject o in vani)
                                        {
                                            csiVano vb = o as csiVano;
                                            // Each copied room gets the next free room name and
                                            // keeps the source room's floor, coordinates, Tipo and
                                            // Tipologia. Unita is set again after the add, for any
                                            // room that add returns.
                                            csiVano vano = csiVano.add(component, component.getNextName(407, ""),
                                               vb.Piano, vb.loadCoords(0), vb.Tipo, vb.Tipologia, this.Nome);
                                            if (vano != null)
                                            {
                                                vano.Unita = this.Nome;
                                            }
                                        }
                            }
                    }
        }

        /// <summary>
        /// Builds the list of property names the grid hides, which depends on the project
        /// extension. Any extension other than "stima" or "condo" hides nothing and returns an
        /// empty array.
        /// </summary>
        public override string[] getHideProperties()
        {
            System.Collections.Generic.List<string> lst = new System.Collections.Generic.List<string>();

            if (getExt().Equals("stima"))
            {
                lst.AddRange(new string[]{
                "Funzionalità",
                "CoeffGlobale",
                "SupVirtualeVani",
                "SupVirtuale",
                "Superficie",
                "SupRadiante",
                "quota_pc",
                "Tabelle",
                "Volume",
                "CoeffFunzionalità"});
                    
                // Rn is hidden unless the resolved project method contains "reddito". DataR is
                // hidden for the unit whose name matches the resolved
                // "ProgettoStiImm.UnitàImmobiliare".
                string metodo=csiParser.resolve(this.component, "ProgettoStiImm.Metodo");
                if (!metodo.Contains("reddito"))
                    lst.AddRange(new string[] { "Rn" });
                string n = csiParser.resolve(this.component, "ProgettoStiImm.UnitàImmobiliare");
                if (this.Nome == n)
                    lst.AddRange(new string[] { "DataR" });
            }
            else if (getExt().Equals("condo"))
                lst.AddRange(
                    new string[]{
                "LivelloAmbiente",
                "ParcheggiAmbiente",
                "VerdeAmbiente",
                "ServiziAmbiente",
                "CoeffAlfa",
                "AltezzaInterna",
                "CoeffGamma",
                "CoeffTot",
                "DataR",
                "nMesi",
                "Pu",
                "Prezzo",
                "Rn",
                "CoeffGlobale",
                "Orientamento",
                "Prospetto",
                "Luminosità",
                "Estensione",
                "Finiture",
                "Stato",
                "ClasseEnergetica",
                "Manutenzione",
                "Impianti",
                "Servizi",
                "DotazioniEdificio",
                "TipologiaEdificio",
                "StatoEdificio",
                "CoeffBeta",
                "Bagni",
                "Camere",
                "Cucina",
                "Balconi",
                "Ripostigli",
                "Locali" });

            return lst.ToArray(); 
        }

        /// <summary>
        /// Returns true for "condo" and "stima", in which case new objects go through
        /// onAlternativeNewObject, which opens the wizard for this type.
        /// </summary>
        public override bool isAlternativeNew()
        {
            return this.getExt().Equals("condo") || getExt().Equals("stima");
        }

        public override void onAlternativeNewObject()
        {
            csiActionCommand.ShowWizard(component, this, csiType(), 0);
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }

        public override string getFilterExportData(int mode)
        {
            return "Unità(file in formato unità)|*.txt";
        }

        /// <summary>
        /// Salva unità immobiliari csv
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public override bool saveExternalData(string filename, string filter)
        {
            String sep = ";";
            // Writes a header line starting with "#", then one line per unit with the fields
            // Nome;Descrizione;Piano;Interno. loadExternalData skips "#" lines, so an exported
            // file can be read back in. If no exception occurs, the method returns true.
            System.IO.StreamWriter file = new System.IO.StreamWriter(filename);
            file.WriteLine("#Nome" + sep + "Descrizione" + sep + "Piano" + sep + "Interno");
            csiObject[] o = component.getObjects(406);
            if (!Object.Equals(o, null))
            {
                for (int i = 1; i <= o.Length; i++)
                {
                    csiUnitaImmobiliare ui = (csiUnitaImmobiliare)o[i - 1];
                    // In the description, ";" becomes "," and CR and LF become spaces. Each record
                    // therefore stays on one line with exactly four fields, which is the field
                    // count loadExternalData requires.
                    string descr = ui.Descrizione.Replace(sep, ",").Replace("\r", " ").Replace("\n", " ");
                    // Piano is read with getVarS rather than the property. This writes the stored
                    // value and avoids the getter's list refresh and default.
                    file.WriteLine(ui.Nome + sep + descr + sep + ui.getVarS("Piano") + sep + ui.Interno);
                }
            }

            file.Close();
            return true;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            return "Unità(file in formato unità)|*.txt";
        }

        /// <summary>
        /// Importa un file csv di unità immobiliari
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public override bool loadExternalData(string filename)
        {
            // Only names ending in ".txt" are accepted, and the check is case-sensitive. Anything
            // else returns false before the file is opened.
            if (!filename.EndsWith(".txt"))
                return false;

            csiTerritorio t = component.getTerritorio();
            int nLines = 0;

            // Resets the component's progress counter and label. The label is updated on every
            // physical line, skipped ones included, so it shows how far the file has been read.
            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";

            string line;
            System.IO.StreamReader file = new System.IO.StreamReader(filename);
            while ((line = file.ReadLine()) != null)
            {
                nLines++;
                component.executeProcessLabel = "Caricamento dati " + nLines;
                // Blank lines and comment lines, including the header that saveExternalData
                // writes, are skipped but still counted in nLines.
                if (line.Equals("") || line.StartsWith("#")) continue;
                string[] sLine = line.Split(';');
                // Lines that do not split into exactly four fields are dropped without notice; for
                // example, "U1;Bilocale;P1" has three fields and is skipped.
                if (sLine.Length == 4)
                {
                    string Nome = sLine[0];
                    string descrizione = sLine[1];
                    string piano = sLine[2];
                    string interno = sLine[3];
                    // With "U1;Bilocale;P1;3", add creates unit U1 with description Bilocale,
                    // floor P1 and Interno 3. An empty first field makes add generate the name.
                    add(component, Nome, descrizione, this.Nome, "1", piano, interno);
                }
            }

            file.Close();

            return true;
        }

        /// <summary>
        /// Serializza l'unità immobiliare in formato zenlelix
        /// </summary>
        /// <param name="writer"></param>
        public override void exportModel(XmlWriter writer, string format)
        {
            // The format argument is ignored. The element is named after objectName(), and Piano
            // is written through its getter, so it may carry the list default or "(non
            // assegnato)".
            writer.WriteStartElement(objectName());
            writer.WriteElementString("Nome", Nome);
            writer.WriteElementString("Descrizione", Descrizione);
            writer.WriteElementString("Piano", Piano);
            writer.WriteEndElement();
        }

        //anche lista oggetti
        public override StringBuilder childrenToJson(StringBuilder strJson)
        {
            // Emits this unit's rooms as a "Vani" child list, using the same Unita = Nome link as
            // the rest of the class.
            strJson = component.childrenToJson(strJson, "Vani",
                                407, "Unita", Nome);
            return strJson;
        }

        public static csiUnitaImmobiliare add(csiComponent component,
            string Nome, string descrizione, string edificio,
            string scala, string piano, string interno)
        {
            // Uses the component's instance at index 0 as the working object, gives it a new data
            // row and defaults, sets the fields, and only then registers it with addNewObject.
            csiUnitaImmobiliare p = (csiUnitaImmobiliare)component.getObject(406, 0);
            p.createDataRow();
            p.setDefault();
            // With an empty Nome, the name comes from getNextName, which gets the staircase as its
            // second argument, or an empty string when there is no staircase.
            if (!Nome.Equals(""))
                p.Nome = Nome;
            else
            {
                string pv = "";
                if (!scala.Equals(""))
                    pv = scala;
                p.Nome = component.getNextName(406, pv);
            }
            p.Descrizione = descrizione;
            p.Edificio = edificio;
            p.Scala = scala;
            p.Piano = piano;
            p.Interno = interno;
            component.addNewObject(p);
            return p;
        }

        /// <summary>
        /// Imposta le colonne della lista delle unità immobiliari
        /// in base al tipo di progetto
        /// </summary>

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only the list command (cmd 1, mode 0) is changed. It gets price columns under
            // "stima" and millesimal tables under "condo"; every other command passes through
            // unchanged.
            if (ac.cmd == 1)
                if (ac.mode == 0)
                {
                    if (getExt().Equals("stima"))
                        ac.columns = "Nome;Edificio;Descrizione;Layout;Piano;SupLorda;SupComm;Prezzo;Pu";
                    else if (getExt().Equals("condo"))
                        ac.columns = "Nome;Edificio;Descrizione;Layout;Piano;SupLorda;Tabelle";
                }
            return ac;
        }

        /// <summary>
        /// Commands are keyed by title, so the four titles must stay distinct or Dictionary.Add
        /// throws. The last two take cmd equal to the count so far plus one, which gives 3 and 4.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> _commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand actions;

            actions = new csiActionCommand(component, this);
            actions.cmd = 6;
            actions.ot_type = this.csiType();
            actions.objID = this.ID;
            actions.title = "Proprietà";
            actions.icon = 14;
            actions.bDataListView = true;
            _commands.Add(actions.title, actions);

            // The "Vani" entry lists the type 407 rows whose Unita equals this unit's name. The
            // name is escaped so quotes keep the filter valid, and bRO is set on the command.
            actions = new csiActionCommand(component, this);
            actions.cmd = 1;
            actions.ot_type = 407;
            actions.filter = "Unita='" + escapeFilter(Nome) + "'";
            actions.bRO = true;
            actions.title = "Vani";
            actions.icon = 1012;
            actions.bDataEditView = true;
            actions.bDataListView = true;
            actions.bDataTreeView = false;
            _commands.Add(actions.title, actions);

            actions = new csiActionCommand(component, this);
            actions.cmd = _commands.Count + 1;
            actions.bSend2obj = true;
            actions.ot_type = this.csiType();
            actions.objID = this.ID;
            actions.title = "Aggiorna vani e superfici";
            actions.icon = 1087;
            actions.bDataEditView = true;
            actions.bDataTreeView = false;
            _commands.Add(actions.title, actions);

            //Zone Termiche
            actions = new csiActionCommand(component, this);
            actions.cmd = _commands.Count + 1;
            actions.bSend2obj = true;
            actions.ot_type = 508;
            actions.objID = 1;
            actions.title = "Zona termica";
            actions.bDataEditView = true;
            actions.icon = 1065;
            _commands.Add(actions.title, actions);

            return _commands;
        }

        /// <summary>
        /// Action 99 recalculates the variable named in param3 and then runs the base handler,
        /// returning true whatever the base returns. Other actions are matched by command title.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key;

            switch (action)
            {
                case 99:
                    recalc(param3);
                    base.ExecuteAction(sender, action, param1, param2, param3);
                    return true;
            }

            key = component.getCommandKey(this.getCommands(), action);

            // "Aggiorna vani e superfici" recalculates every room first, then this unit, then unit
            // price, and returns without calling the base handler.
            if (key.Equals("Aggiorna vani e superfici"))
            {
                this.updateVars();
                recalc("");
                return true;
            }
            else if (key.Equals("Zona termica"))
            {
                // Copies the description, gross usable area and room volume into the zone object
                // at index 1 of type 508, sets its GG and eta values, and opens its editor.
                // Control then also reaches the base handler.
                csiZonaTermica zt;
                zt = (csiZonaTermica)component.getObject(508, 1);
                if (!Object.Equals(zt, null))
                {
                    zt.Descrizione = Descrizione;
                    zt.Apav=SupUtileLorda;
                    zt.Vlordo = Volume;
                    zt.GG = 2190;
                    zt.eta = 1;
                    csiActionCommand.ShowDataEdit(component, this, zt.csiType(), zt.ID);
                }
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Metodo che permette di aggiornare l'oggetto in base alla variazione di altri oggetti
        /// </summary>
        public override List<csiObjectEvent> getListener()
        {
            // Subscribes this type to removals of rooms (407) and buildings (408), and to changes
            // of a building's "Nome".
            List<csiObjectEvent> evs = new List<csiObjectEvent>();
            evs.Add(new csiObjectEvent(event_type.removeObject, this.csiType(), 407));
            evs.Add(new csiObjectEvent(event_type.removeObject, this.csiType(), 408));
            evs.Add(new csiObjectEvent(event_type.changeProperty, this.csiType(), 408, "Nome"));
            return evs;
        }

        public override void onEvent(csiObjectEvent objEvent)
        {
            // A removed room belonging to this unit triggers a surface recount. A removed building
            // matching Edificio clears the link.
            if (objEvent.type == event_type.removeObject
                && objEvent.ot_type_event == 407
                && objEvent.toRemove.getVarS("Unita").Equals(this.Nome))
                recalc("@remove_vano");
            else if (objEvent.type == event_type.removeObject
                && objEvent.ot_type_event == 408
                && objEvent.toRemove.getVarS("Nome").Equals(this.Edificio))
                this.Edificio = "(non assegnato)";
            else if(objEvent.type==event_type.changeProperty
                && objEvent.ot_type_event == 408 
                && objEvent.name.Equals("Nome"))
            {
                // On a building rename, the link is reset to "(non assegnato)" rather than moved
                // to the new name. This happens only when the old name matched Edificio and the
                // renamed object can still be fetched.
                csiObject obj = this.component.getObject(objEvent.ot_type_event, objEvent.IDChange);
                if (obj!=null)
                    if (objEvent.oldValue.Equals(this.Edificio))
                        this.Edificio = "(non assegnato)";
            }
        }

        /// <summary>
        /// Notifies the component about each room of this unit before they are removed, then
        /// returns how many were removed, so rooms never outlive their unit.
        /// </summary>
        public override int onRemoving()
        {
            int n = 0;
            component.onRemoving(407, "Unita", this.Nome);
            n += component.removeObjects(407, "Unita", this.Nome);
            return n;
        }

        /// <summary>
        /// Picks the floor-position label from the floor's quota_pc: up to 6 gives "piano basso",
        /// up to 9 gives "piano intermedio", and above that gives "piano alto". For example, 7.5
        /// gives intermedio. A floor that cannot be found counts as 0, which gives basso.
        /// </summary>
        public void setDefaultPosizionePiano()
        {
            double quota_pc = getQuotaPc();
            if (quota_pc <= 6)
                this.PosizionePiano = "piano basso";
            else if (quota_pc <= 9)
                this.PosizionePiano = "piano intermedio";
            else
                this.PosizionePiano = "piano alto";
        }

        /// <summary>
        /// Joins the names of every enabled type 3009 object with single spaces, for example "A B
        /// P", to match the format the Tabelle description asks for. If none is enabled, Tabelle
        /// keeps its current value.
        /// </summary>
        public void setDefaultTabelle()
        {
            string sTabs = "";
            csiObject[] o = this.component.getObjects(3009);
            if (o != null)
                for (int i = 1; i <= o.Length; i++)
                    if (!o[i - 1].getVarB("Disabilitato"))
                    {
                        if (!sTabs.Equals(""))
                            sTabs += " ";
                        sTabs += o[i - 1].getVarS("Nome");
                    }
            if (!sTabs.Equals(""))
                this.Tabelle = sTabs;
        }
        /// <summary>
        /// Genera il layout in base il numero dei vani
        /// </summary>
        /// <returns></returns>

        public string getLayout()
        {
            // Builds a compact layout code from this unit's rooms, in the order S, SK, K, L, WC,
            // R, joined by "+". Camera and Letto both count as L, and Bagno and WC both count as
            // WC. For example, Soggiorno, Cucina, two Camera, one Bagno and one WC give
            // "S+K+2L+2WC". A unit without rooms gives an empty string.
            string s = "";
            bool bSoggiorno = false;
            bool bSoggiornoPranzo = false;
            bool bCucina = false;
            int nCamera = 0;
            int nBagno = 0;
            bool bRipostiglio = false;

            csiObject[] vani = component.getObjects(407, "Unita", this.Nome);

            if (vani != null)
                foreach (csiObject vano in vani)
                {
                    string Tipo = vano.getVarS("Tipo");
                    if (Tipo.Equals("Soggiorno"))
                        bSoggiorno = true;
                    else if (Tipo.Equals("Cucina"))
                        bCucina = true;
                    else if (Tipo.Equals("WC") || Tipo.Equals("Bagno"))
                        nBagno++;
                    else if (Tipo.Equals("Camera") || Tipo.Equals("Letto"))
                        nCamera++;
                    else if (Tipo.Equals("Ripostiglio"))
                        bRipostiglio = true;
                }

            if (bSoggiorno)
            {
                if (!s.Equals(""))
                    s += "+";
                s += "S";
            }
            if (bSoggiornoPranzo)
            {
                if (!s.Equals(""))
                    s += "+";
                s += "SK";
            }
            if (bCucina)
            {
                if (!s.Equals(""))
                    s += "+";
                s += "K";
            }
            if (nCamera > 0)
            {
                if (!s.Equals(""))
                    s += "+";
                if (nCamera > 1)
                    s += nCamera + "L";
                else
                    s += "L";
            }
            if (nBagno > 0)
            {
                if (!s.Equals(""))
                    s += "+";
                if (nBagno > 1)
                    s += nBagno + "WC";
                else
                    s += "WC";
            }
            if (bRipostiglio)
            {
                if (!s.Equals(""))
                    s += "+";
                s += "R";
            }

            return s;
        }

        /// <summary>
        /// Refilters the shared floor and staircase lists on this unit's building; with an empty
        /// Edificio the lists are left as they are. Because the lists are static, the last unit to
        /// call this decides what every drop-down shows.
        /// </summary>
        public void checkList()
        {
            if (!this.Edificio.Equals(""))
            {
                _ListofPiani = component.fillStringList(_ListofPiani, 400, "Nome", "Edificio='" + escapeFilter(Edificio) + "'", true);
                _ListofScale = component.fillStringList(_ListofScale, 544, "Nome", "Edificio='" + escapeFilter(Edificio) + "'", true);
            }
        }

        /// <summary>
        /// Copies rooms only when dest is also a unit and ot_type is 407; otherwise it returns 0.
        /// Each new room takes Tipo and SupVano from the source row, sets Utilizzazione equal to
        /// Tipo, and uses dest's stored name and floor. The method returns how many rooms were
        /// added.
        /// </summary>
        public override int copyElements(csiObject dest, int ot_type)
        {
            int n = 0;
            if (dest.csiType() != this.csiType()) return n;
            if (ot_type != 407) return n;
            csiDataRow[] orows = component.getCsiDataRows(407, "Unita", this.Nome);
            if (Object.Equals(orows, null)) return n;

            string u = dest.getVarS("Nome");
            for (int i = 1; i <= orows.Length; i++)
            {
                csiVano v = new csiVano(component);
                v.createDataRow();
                v.setDefault();
                v.Tipo = orows[i - 1].get("Tipo");
                v.SupVano = orows[i - 1].getD("SupVano");
                v.Unita = u;
                v.Piano = dest.getVarS("Piano");
                v.Utilizzazione = v.Tipo;
                component.addNewObject(v);
                n++;
            }
            return n;
        }

        public enum TipoSuperficie
        {
            commerciale,
            principale,
            secondaria,
            ornamento,
            servizio,
            utile_lorda,
            utile_netta,
            virtuale,
            virtuale_vani,
            radiante_vani,
            muri,
            esterna
        }

        /// <summary>
        /// Sums the SupVano values of this unit's room rows for the requested kind of surface. If
        /// the unit has no room rows it returns 0 before any branch, the commercial one included.
        /// </summary>
        public double getSuperficie(TipoSuperficie ts)
        {
            double s = 0;
            string Tipo = "";

            csiDataRow[] vani = component.getCsiDataRows(407, "Unita", this.Nome);
            if (Object.Equals(vani, null)) return 0;

            // The commercial figure is element 1 of the statistic array for SupComm over this
            // unit's rooms, plus the stored SupMuri.
            if (ts == TipoSuperficie.commerciale)
            {
                double[] vsup = component.getStatisticData(407, "SupComm", "Unita", this.Nome);
                return vsup[1] + this.SupMuri;
            }
            // Principale sums Camera, Cucina, Soggiorno and Pranzo rooms; secondaria sums Bagno,
            // Corridoio, WC, Ripostiglio, Disimpegno, Scala and Ingresso. For example, Camera 14,
            // Cucina 10 and Bagno 5 give 24 principale and 5 secondaria.
            if (ts == TipoSuperficie.principale)
            {
                foreach (csiDataRow v in vani)
                {
                    Tipo = v.getS("Tipo");
                    if (Tipo.Equals("Camera") || Tipo.Equals("Cucina") ||
                       Tipo.Equals("Soggiorno") || Tipo.Equals("Pranzo"))
                        s += v.getD("SupVano");
                }
            }
            else if (ts == TipoSuperficie.secondaria)
                foreach (csiDataRow v in vani)
                {
                    Tipo = v.getS("Tipo");
                    if (Tipo.Equals("Bagno") || Tipo.Equals("Corridoio") ||
                       Tipo.Equals("WC") || Tipo.Equals("Ripostiglio") ||
                       Tipo.Equals("Disimpegno") || Tipo.Equals("Scala") ||
                       Tipo.Equals("Ingresso"))
                        s += v.getD("SupVano");
                }
            else if (ts == TipoSuperficie.ornamento)
            {
                foreach (csiDataRow v in vani)
                    if (v.getS("Tipo").Equals("Balcone") || v.getS("Tipo").Equals("Loggia") ||
                       v.getS("Tipo").Equals("Portico"))
                        s += v.getD("SupVano");
            }
            else if (ts == TipoSuperficie.servizio)
                foreach (csiDataRow v in vani)
                    if (v.getS("Tipo").Equals("Cantina"))
                        s += v.getD("SupVano");
            // Gross usable area is the sum of every room except Balcone, Loggia and Portico, plus
            // the stored SupMuri. It does not recompute the wall area from the muri case below.
            if (ts == TipoSuperficie.utile_lorda)
            {
                foreach (csiDataRow v in vani)
                {
                    Tipo = v.getS("Tipo");
                    if (!v.getS("Tipo").Equals("Balcone") &&
                       !v.getS("Tipo").Equals("Loggia") &&
                       !v.getS("Tipo").Equals("Portico"))
                        s += v.getD("SupVano");
                }
                return s + this.SupMuri;
            }
            else if (ts == TipoSuperficie.muri)
            {
                // The wall area is the stored SupUtileLorda minus the interior room sum; for
                // example, 100 minus 85 gives 15. When SupUtileLorda is not positive, s is still 0
                // here, so the result is 0.
                if (SupUtileLorda > 0)
                {
                    foreach (csiDataRow v in vani)
                    {
                        Tipo = v.getS("Tipo");
                        if (!v.getS("Tipo").Equals("Balcone") &&
                           !v.getS("Tipo").Equals("Loggia") &&
                           !v.getS("Tipo").Equals("Portico"))
                            s += v.getD("SupVano");
                    }
                    return SupUtileLorda - s;
                }
            }

            return s;
        }

        public void updateVars()
        {
            csiObject[] vani = component.getObjects(407, "Unita", Nome);
            if (vani != null)
                foreach (csiObject v in vani) v.recalc("Unita");
            recalc("@remove_vano");
        }

        /// <summary>
        /// Checks every type 400 object in index order and counts those that hold at least one room
        /// of this unit.
        /// </summary>
        public int getNPiani()
        {
            int n = 0;
            for (int j = 1; j <= component.getDataCount(400); j++)
            {
                csiPiano p = (csiPiano)component.getObject(400, j);
                if (getNVani(p.Nome) > 0) n++;
            }
            return n;
        }

        public int getNVani(string Piano)
        {
            return component.getDataCount(407, "Unita", this.Nome, "Piano", Piano);
        }

        /// <summary>
        /// Reads the Ascensore flag of the type 408 object at index 1, not of the building named in
        /// Edificio, and returns false when there is none.
        /// </summary>
        public bool isAscensore()
        {
            csiEdificio ed = (csiEdificio)component.getObject(408, 1);
            if (ed != null)
                return ed.Ascensore;
            else
                return false;
        }

        /// <summary>
        /// Adds up the VolumeVano values of this unit's rooms, and gives 0 when it has none.
        /// </summary>
        public double getVolumeVani()
        {
            double v = 0;
            csiDataRow[] o = component.getCsiDataRows(407, "Unita", this.Nome);
            if (!Object.Equals(o, null))
                foreach (csiDataRow d in o)
                    v += d.getD("VolumeVano");
            return v;
        }

        /// <summary>
        /// Looks up the floor whose Nome equals Piano and returns its quota_pc. A missing floor
        /// gives 0.
        /// </summary>
        public double getQuotaPc()
        {
            csiPiano ip = (csiPiano)component.getObject(400, "Nome", this.Piano);
            if (!Object.Equals(ip, null))
                return ip.quota_pc;
            return 0;
        }

        #endregion

        #region Caratteristiche intrinsiche
        /// <summary>
        /// Like the other characteristic strings below, the getter passes "(non assegnato)" as the
        /// fallback to getCheckString, which is also the sentinel that init replaces under "stima".
        /// </summary>
        [Description("Parametro di funzionalità"), Category(catCaratteristiche1), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        public string Funzionalità
        {
            get { return getCheckString("Funzionalità", "(non assegnato)"); }
            set { setVar("Funzionalità", value); }
        }

        [Description("Dotazione dei servizi"), Category(catCaratteristiche1), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        public string Servizi
        {
            get { return getCheckString("Servizi", "(non assegnato)"); }
            set { setVar("Servizi", value); }
        }

        [Description("Stato degli impianti"), Category(catCaratteristiche1), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        public string Impianti
        {
            get { return getCheckString("Impianti", "(non assegnato)"); }
            set { setVar("Impianti", value); }
        }

        [Description("Livello di manutenzione"), Category(catCaratteristiche1), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        public string Manutenzione
        {
            get { return getCheckString("Manutenzione", "(non assegnato)"); }
            set { setVar("Manutenzione", value); }
        }

        [Description("Classe energetica"), Category(catCaratteristiche1), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        [DisplayName("Classe energetica")]
        public string ClasseEnergetica
        {
            get { return getCheckString("ClasseEnergetica", "(non assegnato)"); }
            set { setVar("ClasseEnergetica", value); }
        }

        [Description("Stato di conservazione"), Category(catCaratteristiche1), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        public string Stato
        {
            get { return getCheckString("Stato", "(non assegnato)"); }
            set { setVar("Stato", value); }
        }

        [Description("Qualità delle finiture"), Category(catCaratteristiche1), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        public string Finiture
        {
            get { return getCheckString("Finiture", "(non assegnato)"); }
            set { setVar("Finiture", value); }
        }

        [Description("Parametro di piano"), Category(catCaratteristiche1), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        [DisplayName("Posizione del piano")]
        public string PosizionePiano
        {
            get { return getCheckString("PosizionePiano", "(non assegnato)"); }
            set { setVar("PosizionePiano", value); }
        }


        [Description("Destinazione d'uso"), Category(catCaratteristiche1), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        [DisplayName("Destinazione d'uso")]
        public string Destinazione
        {
            get { return getCheckString("Destinazione", "(non assegnato)"); }
            set { setVar("Destinazione", value); }
        }

        [Description("Parametro di estensione"), Category(catCaratteristiche1), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        public string Estensione
        {
            get { return getCheckString("Estensione", "(non assegnato)"); }
            set { setVar("Estensione", value); }
        }

        [Description("Caratteristica di luminosità"), Category(catCaratteristiche1), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        public string Luminosità
        {
            get { return getCheckString("Luminosità", "(non assegnato)"); }
            set { setVar("Luminosità", value); }
        }

        [Description("Caratteristica di prospetto"), Category(catCaratteristiche1), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        public string Prospetto
        {
            get { return getCheckString("Prospetto", "(non assegnato)"); }
            set { setVar("Prospetto", value); }
        }

        [Description("Caratteristica di orientamento"), Category(catCaratteristiche1), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        public string Orientamento
        {
            get { return getCheckString("Orientamento", "(non assegnato)"); }
            set { setVar("Orientamento", value); }
        }

        [Description("Caratteristica di altezza interna"), Category(catCaratteristiche1), Position(0, 1, 0), TypeConverter(typeof(objStringConverter))]
        [DisplayName("Altezza interna")]
        public string AltezzaInterna
        {
            get { return getCheckString("AltezzaInterna", "(non assegnato)"); }
            set { setVar("AltezzaInterna", value); }
        }

        [Description("Coefficiente di funzionalità"), Category(catCaratteristiche1), TypeConverter(typeof(selneNorDoubleConverter))]
        [DisplayName("Coeff.funzionalità")]
        public double CoeffFunzionalità
        {
            get { return getVarD("CoeffFunzionalità"); }
            set { setVar("CoeffFunzionalità", value); }
        }

        /// <summary>
        /// CoeffGamma and CoeffTot have only getters here; their stored values can be changed only
        /// through setVar.
        /// </summary>
        [Description("Coefficiente gamma"), Category(catCaratteristiche1), TypeConverter(typeof(selneNorDoubleConverter))]
        [DisplayName("Coeff.gamma")]
        public double CoeffGamma
        {
            get { return getVarD("CoeffGamma"); }
        }

        [Description("Coefficiente totale"), Category(catCaratteristiche1), TypeConverter(typeof(selneNorDoubleConverter))]
        [DisplayName("Coeff.totale")]
        public double CoeffTot
        {
            get { return getVarD("CoeffTot"); }
        }

        [Description("Coefficiente di piano"), Category(catCaratteristiche1), TypeConverter(typeof(selneNorDoubleConverter))]
        [DisplayName("Coeff.piano")]
        public double CoeffPiano
        {
            get { return getVarD("CoeffPiano"); }
            set { setVar("CoeffPiano", value); }
        }

        [Description("Coefficiente di destinazione"), Category(catCaratteristiche1), TypeConverter(typeof(selneNorDoubleConverter))]
        [DisplayName("Coeff.destinazione")]
        public double CoeffDestinazione
        {
            get { return getVarD("CoeffDestinazione"); }
            set { setVar("CoeffDestinazione", value); }
        }

        [Description("Data di riscontro dei prezzi"), Category(catPrezzi), Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        [DisplayName("Data riscontro")]
        public DateTime DataR
        {
            get { return getVarDateTime("DataR"); }
            set { setVar("DataR", value); }
        }

        [Description("Numero di mesi intercorrenti dalla data di stima e quella della rilevazione"), Category(catPrezzi), Browsable(false)]
        public int nMesi
        {
            get
            {
                // Months are the day count divided by 30 and rounded to the nearest whole number
                // by Convert.ToInt16, with ties going to the even value. For example, 45 days
                // gives 2 and 75 days gives 2. The result is stored before it is returned.
                TimeSpan n = DateTime.Now.Subtract(DataR);
                int v = Convert.ToInt16(n.TotalDays / 30);
                return setVarI("nMesi", v);
            }
        }

        [Description("Prezzo unitario di vendita [euro/mq]"), Category(catPrezzi), TypeConverter(typeof(selneNorDoubleConverter))]
        [DisplayName("Prezzo unitario")]
        public double Pu
        {
            get { return getVarD("Pu"); }
            set { setVar("Pu", value); }
        }

        [Description("Prezzo di vendita dell'immobile [euro]"), Category(catPrezzi), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Prezzo
        {
            get { return getVarD("Prezzo"); }
            set { setVar("Prezzo", value); }
        }

        [Description("Reddito netto annuo [euro]"), Category(catPrezzi), TypeConverter(typeof(selneNorDoubleConverter))]
        [DisplayName("Reddito netto")]
        public double Rn
        {
            get { return getVarD("Rn"); }
            set { setVar("Rn", value); }
        }

        #endregion

        #region Millesimi
        [DisplayName("Coeff. globale"), Category(catMillesimi), Description("Coeff.globale")]
        public double CoeffGlobale
        {
            get { return getVarD("CoeffGlobale"); }
            set { setVar("CoeffGlobale", value); }
        }

        /// <summary>
        /// Like SupVirtuale and SupRadiante, this getter computes its surface kind through
        /// getSuperficie and stores it with setVarD, which returns the value that is shown.
        /// </summary>
        [DisplayName("Sup.virtuale vani"), Category(catMillesimi), Description("Superficie virtuale vani")]
        [TypeConverter(typeof(selneNorDoubleConverter)), SdMAttribute(uSdM.mq, uSdM.ftsq)]
        public double SupVirtualeVani
        {
            get { return setVarD("SupVirtualeVani", getSuperficie(TipoSuperficie.virtuale_vani)); }
        }

        [DisplayName("Sup.virtuale"), Category(catMillesimi), Description("Superficie virtuale")]
        [TypeConverter(typeof(selneNorDoubleConverter)), SdMAttribute(uSdM.mq, uSdM.ftsq)]
        public double SupVirtuale
        {
            get { return setVarD("SupVirtuale", getSuperficie(TipoSuperficie.virtuale)); }
        }

        [DisplayName("Sup.radiante"), Category(catMillesimi), Description("Superficie radiante")]
        [TypeConverter(typeof(selneNorDoubleConverter)), SdMAttribute(uSdM.mq, uSdM.ftsq)]
        public double SupRadiante
        {
            get { return setVarD("SupRadiante", getSuperficie(TipoSuperficie.radiante_vani)); }
        }

        /// <summary>
        /// Reading the property stores the floor height from getQuotaPc, so the variable follows
        /// whatever floor Piano currently names.
        /// </summary>
        [DisplayName("Quota"), Category(catMillesimi), Description("Quota media dell'unità dal piano campagna")]
        [TypeConverter(typeof(selneNorDoubleConverter)), SdMAttribute(uSdM.m, uSdM.ft)]
        public double quota_pc
        {
            get
            {
                double v = getQuotaPc();
                setVar("quota_pc", v);
                return v;
            }
        }

        /// <summary>
        /// Holds table names separated by single spaces, the same form that setDefaultTabelle
        /// builds.
        /// </summary>
        [Description("Tabelle millesimi separate da spazio:\r\nEs: A B P"), Category(catMillesimi)]
        public string Tabelle
        {
            get { return getVarS("Tabelle"); }
            set { setVar("Tabelle", value); }
        }
        #endregion

        #region Proprietà e Superfici

        [Description("Proprietario"), Category("A) Generale"), RefKey(2, "Anagrafica.Nominativo"), Json(true)]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Proprietario
        {
            get { return getVarS("Proprietario"); }
            set { setVar("Proprietario", value); }
        }

        [Description("Unità disabilitato"), Category("A) Generale"), TypeConverter(typeof(edsBooleanConverter)), Extended(true)]
        public bool Disabilitato
        {
            get
            {
                // A stored "0" or empty string counts as false without calling getVarB; any other
                // text is interpreted by getVarB.
                string v = getVarS("Disabilitato");
                if (v.Equals("0") || v.Equals(""))
                    return false;
                else
                    return getVarB("Disabilitato");
            }
            set { setVar("Disabilitato", value); }
        }

        [Description("Conduttore"), Category("A) Generale"), RefKey(2, "Anagrafica.Nominativo")]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Conduttore
        {
            get { return getVarS("Conduttore"); }
            set { setVar("Conduttore", value); }
        }

        /// <summary>
        /// Each read rebuilds the layout from the current rooms and stores it, so the stored value
        /// can lag behind until the property is read again.
        /// </summary>
        [Description("Layout"), Category("A) Generale")]
        public string Layout
        {
            get { return setVarS("Layout", getLayout()); }
        }

        /// <summary>
        /// The volume is recomputed from the rooms and stored on each read.
        /// </summary>
        [Description("Volume"), Category(catMillesimi), TypeConverter(typeof(selneNorDoubleConverter)), SdMAttribute(uSdM.mc, uSdM.mc)]
        public double Volume
        {
            get
            {
                double v = getVolumeVani();
                setVar("Volume", v);
                return v;
            }
        }

        /// <summary>
        /// The stored gross usable area also feeds the wall computation in getSuperficie, and is
        /// copied to the thermal zone's Apav by the "Zona termica" command.
        /// </summary>
        [Description("Superficie utile lorda"), Category(catSuperfici), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Utile lorda"), TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        public double SupUtileLorda
        {
            get { return getVarD("SupUtileLorda"); }
            set { setVar("SupUtileLorda", value); }
        }

        [Description("Superficie principale"), Category(catSuperfici), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Principale"), TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        public double SupPrincipale
        {
            get { return getVarD("SupPrincipale"); }
            set { setVar("SupPrincipale", value); }
        }

        [Description("Superficie secondaria"), Category(catSuperfici), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Secondaria"), TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        public double SupSecondaria
        {
            get { return getVarD("SupSecondaria"); }
            set { setVar("SupSecondaria", value); }
        }

        [Description("Superficie pertinenze esclusive di ornamento: balconi,terrazzi,ecc"), Category(catSuperfici), Position(99, 1, 0), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Ornamento"), TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        public double SupOrnamento
        {
            get { return getVarD("SupOrnamento"); }
            set { setVar("SupOrnamento", value); }
        }

        [Description("Coeff. di omogeneizzazione di pertinenze esclusive di ornamento: balconi,terrazze,ecc"), Category(catSuperfici), Position(99, 1, 0), TypeConverter(typeof(selneNorDoubleConverter)), Extended(true)]
        [DisplayName("Coeff.Omog.Ornamento")]
        public double CoeffOrnamento
        {
            get { return getVarD("CoeffOrnamento"); }
            set { setVar("CoeffOrnamento", value); }
        }

        [Description("Superficie pertinenze esclusive di servizio: soffitte,cantine,ecc"), Category(catSuperfici), Position(99, 1, 0), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Servizio"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupServizio
        {
            get { return getVarD("SupServizio"); }
            set { setVar("SupServizio", value); }
        }

        [Description("Coeff. di omogeneizzazione di pertinenze esclusive di servizio: soffitte,cantine,ecc"), Category(catSuperfici), Position(99, 1, 0), TypeConverter(typeof(selneNorDoubleConverter)), Extended(true)]
        [DisplayName("Coeff.Omog.Servizio")]
        public double CoeffServizio
        {
            get { return getVarD("CoeffServizio"); }
            set { setVar("CoeffServizio", value); }
        }

        /// <summary>
        /// The stored wall area is added to both the commercial and gross usable results of
        /// getSuperficie.
        /// </summary>
        [Description("Superficie complessiva delle murature"), Category(catSuperfici), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Muri")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupMuri
        {
            get { return getVarD("SupMuri"); }
            set { setVar("SupMuri", value); }
        }

        [Description("Superficie commerciale"), Category(catSuperfici), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), Position(4, 1, 0)]
        [DisplayName("Commerciale"), TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        public double SupComm
        {
            get { return getVarD("SupComm"); }
            set { setVar("SupComm", value); }
        }

        [Description("Presenza di balconi e/o terrazzi"), Category(catPertinenze)]
        [DisplayName("Balconi e terrazzi")]
        public string Balconi
        {
            get { return getVarS("Balconi"); }
        }

        [Description("Presenza di posti auto/moto"), Category(catPertinenze)]
        [DisplayName("Posto auto")]
        public string PostoAuto
        {
            get { return getVarS("PostoAuto"); }
            set { setVar("PostoAuto", value); }
        }

        [Description("Presenza di giardino/orto"), Category(catPertinenze)]
        [DisplayName("Giardino")]
        public string Giardino
        {
            get { return getVarS("Giardino"); }
            set { setVar("Giardino", value); }
        }

        [Description("Aree esterne"), Category(catPertinenze)]
        [Editor(typeof(edsIncludeObjectsEditor), typeof(UITypeEditor))]
        [DisplayName("Aree esterne")]
        public string[] AreeEsterne
        {
            get
            {
                // Before reading, the getter rebuilds the editor's choices as "AreaEsterna.<Nome>"
                // for every type 114 row, so the editor always offers the current outdoor areas.
                swap.title = "Aree esterne";
                int n = component.getDataCount(114);
                swap.selections = new string[n];
                for (int i = 1; i <= n; i++)
                {
                    csiDataRow o = component.getCsiDataRow(114, i);
                    swap.selections[i - 1] = "AreaEsterna." + o.getS("Nome");
                }

                // An empty stored value or "0" means nothing is selected and returns null.
                string uids = getVarS("AreeEsterne");
                if (uids.Equals("") || uids.Equals("0"))
                    return null;
                else
                {
                    // Stored ids look like "AreaEsterna.Cortile;AreaEsterna.Orto". Entries without
                    // exactly one dot, with another prefix, or naming an area that no longer
                    // exists stay null in the returned array, which keeps the same length as the
                    // stored list.
                    string[] sus = uids.Split(';');
                    string[] osus = new string[sus.Length];
                    for (int j = 1; j <= sus.Length; j++)
                    {
                        string[] sv = sus[j - 1].Split('.');
                        if (sv.Length == 2)
                            if (sv[0].Equals("AreaEsterna"))
                            {
                                csiAreaEsterna u = (csiAreaEsterna)component.getObject(114,
                                    "Nome", sv[1]);
                                if (!Object.Equals(u, null)) osus[j - 1] = "AreaEsterna." + u.Nome;
                            }
                    }
                    return osus;
                }
            }
            // Joins the selections with ";" and no trailing separator; for example, two entries
            // give "a;b". The getter splits on the same character.
            set
            {
                string sus = "";
                for (int i = 1, v = value.Length; i <= v; i++)
                {
                    sus += value[i - 1];
                    if (i < v)
                        sus += ";";
                }
                setVar("AreeEsterne", sus);
            }
        }
        #endregion

        #region D.CAT
        [Description("Dati Catastali"), Category(catDatiCatastali), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string DatiCatastali
        {
            get { return getVarS("DatiCatastali"); }
            set { setVar("DatiCatastali", value); }
        }
        #endregion

        public override void draw(csiDrawMode mode)
        {
            double d = 0;
            if (mode.viewmode == 2)
                mode.cadView.addText(0, 0, "OK", 100);

            // Each floor that has rooms of this unit draws only those rooms, and then the offset
            // passed to setGlobal grows by 1000. Floors with no rooms are skipped and do not move
            // the offset.
            int np = component.getDataCount(400);
            for (int j = 1; j <= np; j++)
            {

                csiPiano p = (csiPiano)component.getObject(400, j);
                int nv = getNVani(p.Nome);
                if (nv == 0)
                    continue;
                int tv = component.getDataCount(407);
                for (int i = 1; i <= tv; i++)
                {
                    csiVano v = (csiVano)component.getObject(407, i);
                    if (v.Piano.Equals(p.Nome))
                        if (v.Unita.Equals(this.Nome))
                            v.draw(new csiDrawMode(mode.cadView, mode.drawmode, mode.bShowChildreen, mode.bShowContainer));
                }

                d += 1000;
                mode.cadView.setGlobal(d, 0, 1, 0);
            }
        }

        /// <summary>
        /// Returns true on the first room whose Tipo equals any of the given types, and false when
        /// there are no rooms or no match.
        /// </summary>
        public bool HasTipoVani(string[] tipi)
        {
            csiObject[] vs = component.getObjects(407, "Unita", this.Nome);
            if (vs != null)
                foreach (csiObject o in vs)
                    foreach (string t in tipi)
                        if (o.getVarS("Tipo").Equals(t)) return true;
            return false;
        }

        #region Eventi calciolo variabili
        /// <summary>
        /// Metodo chiamato in fase di calcolo delle variabili
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <returns></returns>

        public override double calc(object sender, string varname, double value)
        {
            // Maps each surface variable to its getSuperficie kind. "Commerciale" and "SupComm"
            // both give the commercial figure, and "SupServizi" gives the service figure. Any
            // other name returns the incoming value unchanged.
            if (varname.Equals("Commerciale") ||
                varname.Equals("SupComm"))
                return getSuperficie(TipoSuperficie.commerciale);
            else if (varname.Equals("SupPrincipale"))
                return getSuperficie(TipoSuperficie.principale);
            else if (varname.Equals("SupSecondaria"))
                return getSuperficie(TipoSuperficie.secondaria);
            else if (varname.Equals("SupServizi"))
                return getSuperficie(TipoSuperficie.servizio);
            else if (varname.Equals("SupOrnamento"))
                return getSuperficie(TipoSuperficie.ornamento);
            else if (varname.Equals("SupUtileLorda"))
                return getSuperficie(TipoSuperficie.utile_lorda);
            else if (varname.Equals("SupMuri"))
                return getSuperficie(TipoSuperficie.muri);
            else
                return value;
        }
        /// <summary>
        /// Verifica se bisogna calcolare delle variabili
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>

        public override bool recalc(string name)
        {
            // An empty name derives the unit price from price and commercial surface; for example,
            // Prezzo 150000 over SupComm 100 gives Pu 1500. With SupComm at 0 or below, Pu keeps
            // its previous value.
            if (name.Equals(""))
            {
                if (SupComm > 0)
                    Pu = Prezzo / SupComm;
                return true;
            }
            else if (name.Equals("@activate"))
            {
                // Sets Balconi to "si" when any room is a Balcone or Terrazzo, and to "no"
                // otherwise.
                if (HasTipoVani(new string[] { "Balcone", "Terrazzo" }))
                    setVarS("Balconi", "si");
                else
                    setVarS("Balconi", "no");

                return true;
            }
            else if (name.Equals("@print"))
            {
                return true;
            }
            else if (name.Equals("@remove_vano"))
            {
                // Recomputes the stored surfaces from the rooms. SupComm comes last and reads the
                // stored SupMuri, which this branch does not refresh.
                this.SupPrincipale = getSuperficie(TipoSuperficie.principale);
                this.SupSecondaria = getSuperficie(TipoSuperficie.secondaria);
                this.SupOrnamento = getSuperficie(TipoSuperficie.ornamento);
                this.SupServizio = getSuperficie(TipoSuperficie.servizio);
                this.SupComm = getSuperficie(TipoSuperficie.commerciale);
                return true;
            }
            else if (ExtStrings.existsString(name,
                "SupComm;Prezzo"))
            {
                // A change to SupComm or Prezzo recomputes Pu from the stored variables, with the
                // same positive-surface guard as the empty-name case.
                if (getVarD("SupComm") > 0)
                    setVar("Pu", getVarD("Prezzo") / getVarD("SupComm"));
                return true;
            }
            else if (ExtStrings.existsString(name, 
                "ClasseEnergetica;Stato;Finiture;PosizionePiano;Destinazione;Estensione;Luminosità;Prospetto;Orientamento;AltezzaInterna"))
            {
                return true;
            }
            else if (name.Equals("") ||
                ExtStrings.existsString(name,
                "Funzionalità;PosizionePiano;Destinazione"))
            {
                return true;
            }
            // Names that match no branch return false.
            return false;
        }
        /// <summary>
        /// Metodo di ricerca di valori nella lista
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        
        public override string find(object sender, string varname, string value)
        {
            // Owner and tenant come from a list picker over anagrafica objects and take their
            // Nominativo. Cancelling gives "(non assegnato)".
            if (varname.Equals("Proprietario") ||
                varname.Equals("Conduttore"))
            {
                csiAnagrafica o = (csiAnagrafica)csiActionCommand.SelectByListEditor(
                      component,this,"Seleziona da lista anagrafica", (int)csiTypes.CSI_ANAGRAFICA, "", true);
                if (o != null)
                    return o.Nominativo;
                else
                    return "(non assegnato)";
            }
            else if (varname.Equals("Piano"))
            {
                csiPiano p = (csiPiano)csiActionCommand.SelectByListEditor(
                    component,this,"Seleziona da lista", 400, "", true);
                if (p != null)
                    return p.Nome;
                else
                    return "(non assegnato)";
            }
            else if (varname.Equals("DatiCatastali"))
            {
                // The cadastral reference is built as Comune.Foglio.Particella from the picked
                // record, or is empty when nothing is picked.
                csiDatiCatastali dc = (csiDatiCatastali)csiActionCommand.SelectByListEditor(
                   component,this,"Seleziona da lista", 222, "", true);
                if (dc != null)
                    return dc.Comune + "." + dc.Foglio + "." + dc.Particella;
                else
                    return "";
            }

            // For every other variable, the value passes through unchanged.
            return value;
        }

        #endregion

        #region Ereditato
        /// <summary>
        /// Classe per la gestione della combobox negli eds
        /// </summary>

        public class objStringConverter : StringConverter
        {
            /// <summary>
            /// Standard values are supported and exclusive, so the grid shows a closed drop-down
            /// and accepts no free text.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Picks the shared static list by the grid property's name. An unknown name returns
            /// null, and a list that was never filled gives a collection built from null. Since the
            /// lists are static, each drop-down reflects the most recent init or checkList call
            /// from any instance.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Scala"))
                    return new TypeConverter.StandardValuesCollection(_ListofScale);
                else if (context.PropertyDescriptor.Name.Equals("Edificio"))
                    return new TypeConverter.StandardValuesCollection(_ListofEdifici);
                else if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new TypeConverter.StandardValuesCollection(_ListofPiani);
                else if (context.PropertyDescriptor.Name.Equals("Funzionalità"))
                    return new TypeConverter.StandardValuesCollection(_ListofFunzionalita);
                else if (context.PropertyDescriptor.Name == "Immobile")
                    return new TypeConverter.StandardValuesCollection(_ListofImmobili);
                else if (context.PropertyDescriptor.Name == ("Proprietario"))
                    return new TypeConverter.StandardValuesCollection(_ListofAnagrafica);
                else if (context.PropertyDescriptor.Name == ("Conduttore"))
                    return new TypeConverter.StandardValuesCollection(_ListofAnagrafica);
                else if (context.PropertyDescriptor.Name.Equals("Destinazione"))
                    return new TypeConverter.StandardValuesCollection(_ListofDestinazione);
                else if (context.PropertyDescriptor.Name.Equals("PosizionePiano"))
                    return new TypeConverter.StandardValuesCollection(_ListofPosizionePiano);
                else if (context.PropertyDescriptor.Name == ("Stato"))
                    return new TypeConverter.StandardValuesCollection(_ListofStato);
                else if (context.PropertyDescriptor.Name == ("Finiture"))
                    return new TypeConverter.StandardValuesCollection(_ListofFiniture);
                else if (context.PropertyDescriptor.Name == ("Estensione"))
                    return new TypeConverter.StandardValuesCollection(_ListofEstensione);
                else if (context.PropertyDescriptor.Name == ("Luminosità"))
                    return new TypeConverter.StandardValuesCollection(_ListofLuminosita);
                else if (context.PropertyDescriptor.Name == ("Orientamento"))
                    return new TypeConverter.StandardValuesCollection(_ListofOrientamento);
                else if (context.PropertyDescriptor.Name == ("Prospetto"))
                    return new TypeConverter.StandardValuesCollection(_ListofProspetto);
                else if (context.PropertyDescriptor.Name == ("AltezzaInterna"))
                    return new TypeConverter.StandardValuesCollection(_ListofAltezzaInterna);
                else if (context.PropertyDescriptor.Name == ("ClasseEnergetica"))
                    return new TypeConverter.StandardValuesCollection(_ListofClasseEnergetica);
                else if (context.PropertyDescriptor.Name == ("Servizi"))
                    return new TypeConverter.StandardValuesCollection(_ListofServizi);
                else if (context.PropertyDescriptor.Name == ("Manutenzione"))
                    return new TypeConverter.StandardValuesCollection(_ListofManutenzione);
                else if (context.PropertyDescriptor.Name == ("Impianti"))
                    return new TypeConverter.StandardValuesCollection(_ListofImpianti);
                else
                    return null;
            }
        }
        #endregion
    }
}
