/*
 * Models a declaration of conformity record. It is kept in the component's data store under a
 * Codice key, and its fields are exposed as property-grid properties read and written through
 * getVarS and setVar. getCommands links the declaration to seven plant verification records that
 * share its Codice, creating any missing ones through getIDVerifica, and adds a print command.
 * printObject first renders a declarant section, then one document for each plant verification
 * marked Presente, then the main template, and appends the plant documents to it in a fixed order.
 * Company and professional details are looked up in Anagrafica by Nominativo on each read and
 * copied into the record's own variables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;

namespace selbeZa
{
    public class csiDichiarazioneRispondenza : csiObject
    {
        public static string[] _ListofAnagrafica = null;
        /// <summary>
        /// Choice lists for the property-grid dropdowns served by objStringConverter. The first
        /// entry of each is what the getters pass to getCheckString as the default, so reordering a
        /// list changes that default.
        /// </summary>
        public static string[] _ListofDichiarante = new string[] { "Professionista abilitato", "Responsabile tecnico impresa" };
        public static string[] _ListofProcedura = new string[] { "nuovo impianto", "trasformazione", "ampliamento", "manutenzione straordinaria", "altro" };
        public static string[] _ListofUtilizzo = new string[] { "industriale", "civile", "commercio", "altro uso" };
        /// <summary>
        /// TipoIscrizioneImpresa keeps only these exact strings, and printObject picks the company
        /// declarant template by comparing the value with "CCIAA".
        /// </summary>
        public static string[] _ListofTipoIscrizioneImpresa = new string[] { "CCIAA", "AlboArtigiani" };

        /// <summary>
        /// Values returned by the installation address getters when the stored variable is "" or
        /// "0". They start empty, so unless something assigns them those getters return "".
        /// </summary>
        public string _ComuneInstallazione = "";
        public string _IndirizzoInstallazione = "";
        public string _ProvInstallazione = "";
        public string _CAPInstallazione = "";

        /// <summary>
        /// Unlike the indexed constructor, this one skips init, so component.setDefault is not
        /// applied here.
        /// </summary>
        public csiDichiarazioneRispondenza(csiComponent component) : base(component, 0)
        {
        }

        public csiDichiarazioneRispondenza(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Applies the component's defaults to this object; the indexed constructor calls it.
        /// </summary>
        public override void init()
        {
            component.setDefault(this);
        }

        public override string objectName()
        {
            return "DichiarazioneRispondenza";
        }

        public override int csiType()
        {
            return 229;
        }

        public override int getIcon(int mode)
        {
            return 264;
        }

        /// <summary>
        /// Insert mode rejects a Codice that already appears in rows of type 229, and this count is
        /// checked before the empty test. Any mode rejects an empty Codice, because the plant
        /// verification records and the print lookups are matched on it.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == csiObject.checkMode.insert && this.component.getDataCount(csiType(), "Codice", this.Codice) > 0) return csiCheck.getFalse("Codice già utilizzato");
            else if (this.Codice.Equals("")) return csiCheck.getFalse("Codice non assegnato");
            else return csiCheck.getTrue();
        }

        /// <summary>
        /// Returns the ID of the record of type ot_type whose Codice equals this declaration's.
        /// When none exists, it builds one, creates its data row, applies defaults, sets the Codice
        /// and registers it, so each call from getCommands may add a record. It returns 0 only if
        /// the object is still null after that.
        /// </summary>
        private int getIDVerifica(int ot_type)
        {
            csiObject xObject = this.component.getObject(ot_type, "Codice", this.Codice);
            if (object.Equals(xObject, null))
            {
                xObject = this.component.getObject(ot_type, 0);
                xObject.createDataRow(); xObject.setDefault();
                xObject.setVar("Codice", this.Codice);
                this.component.addNewObject(xObject);
            }
            if (!object.Equals(xObject, null)) return xObject.ID;
            return 0;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from the base commands; a null result is replaced by an empty dictionary so
            // the additions below always have a target.
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd;

            // Flags an inherited Aggiorna command, if there is one, as internal; nothing is added
            // when it is absent.
            if (commands.TryGetValue("Aggiorna", out cmd)) cmd.bIsElementoInterno = true;

            // The plant and print commands need a Codice, because getIDVerifica matches
            // verification records by it. With an empty Codice only the base commands are
            // returned.
            if (!this.Codice.Equals(""))
            {
                // Each plant command uses cmd 6 with the plant type and the ID from getIDVerifica,
                // opening the CAD and data edit views without a refresh. The title doubles as the
                // dictionary key, and Add throws if that key is already present.
                cmd = new csiActionCommand(this.component, this);
                cmd.cmd = 6; cmd.ot_type = csiObjects.csiOT_InstFermo;
                cmd.objID = getIDVerifica(cmd.ot_type);
                cmd.bCADView = true;
                cmd.bDataEditView = true;
                cmd.bRefreshView = false;
                cmd.title = "Impianto Gas";
                cmd.icon = 1125;
                commands.Add(cmd.title, cmd);

                cmd = new csiActionCommand(this.component, this);
                cmd.cmd = 6; cmd.ot_type = csiObjects.csiOT_InstEB;
                cmd.objID = getIDVerifica(cmd.ot_type);
                cmd.bCADView = true;
                cmd.bDataEditView = true;
                cmd.bRefreshView = false;
                cmd.title = "Impianto Elettrico";
                cmd.icon = 1124;
                commands.Add(cmd.title, cmd);

                cmd = new csiActionCommand(this.component, this);
                cmd.cmd = 6; cmd.ot_type = csiObjects.csiOT_InstAntenna;
                cmd.objID = getIDVerifica(cmd.ot_type);
                cmd.bCADView = true;
                cmd.bDataEditView = true;
                cmd.bRefreshView = false;
                cmd.title = "Impianto Antenna";
                cmd.icon = 1123;
                commands.Add(cmd.title, cmd);

                cmd = new csiActionCommand(this.component, this);
                cmd.cmd = 6; cmd.ot_type = csiObjects.csiOT_InstIdrico;
                cmd.objID = getIDVerifica(cmd.ot_type);
                cmd.bCADView = true;
                cmd.bDataEditView = true;
                cmd.bRefreshView = false;
                cmd.title = "Impianto Idrico";
                cmd.icon = 1126;
                commands.Add(cmd.title, cmd);

                cmd = new csiActionCommand(this.component, this);
                cmd.cmd = 6; cmd.ot_type = csiObjects.csiOT_InstAntifurto;
                cmd.objID = getIDVerifica(cmd.ot_type);
                cmd.bCADView = true;
                cmd.bDataEditView = true;
                cmd.bRefreshView = false;
                cmd.title = "Impianto Antifurto";
                cmd.icon = 1121;
                commands.Add(cmd.title, cmd);

                cmd = new csiActionCommand(this.component, this);
                cmd.cmd = 6; cmd.ot_type = csiObjects.csiOT_InstAntincendio;
                cmd.objID = getIDVerifica(cmd.ot_type);
                cmd.bCADView = true;
                cmd.bDataEditView = true;
                cmd.bRefreshView = false;
                cmd.title = "Impianto Antincendio";
                cmd.icon = 1122;
                commands.Add(cmd.title, cmd);

                cmd = new csiActionCommand(this.component, this);
                cmd.cmd = 6; cmd.ot_type = csiObjects.csiOT_InstCaldaia;
                cmd.objID = getIDVerifica(cmd.ot_type);
                cmd.bCADView = true;
                cmd.bDataEditView = true;
                cmd.bRefreshView = false;
                cmd.title = "Impianto Riscaldamento";
                cmd.icon = 1127;
                commands.Add(cmd.title, cmd);

                // The print command 27 targets this declaration itself, by its own type and ID, in
                // the data list view.
                cmd = new csiActionCommand(this.component, this);
                cmd.cmd = 27; cmd.ot_type = this.csiType(); cmd.objID = this.ID;
                cmd.bDataListView = true;
                cmd.bRefreshView = false;
                cmd.title = "Stampa";
                cmd.icon = 1238;
                commands.Add(cmd.title, cmd);
            }

            return commands;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0 the visible columns are set as a semicolon list of property
            // names; every other command passes through unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Codice;Dichiarante;Descrizione;Procedura;Utilizzo;Data;Luogo";
            }

            return ac;
        }

        public override string printObject(int mode)
        {
            // If the declaration's own edit template is not on disk, nothing is rendered and an
            // empty string is returned.
            string filename = this.getDataEditTemplate(0);

            if (!System.IO.File.Exists(filename)) return "";
            else
            {
                // Declarant and per-plant templates are read from the output path, while the
                // rendered plant sections are written to the temp path.
                string inputdir = this.component.getOutputPath();
                csiPrintDocument doc = null;

                // inizializzazione dichiarante
                string dichiarante;

                doc = new csiPrintDocument(this.component, this.objectName(), this.index);
                // When ExtStrings.indexOf returns 1 for Dichiarante, the professional template is
                // used. Any other result uses the company template for the registration type:
                // CCIAA, or the artisans' one for anything else.
                if (ExtStrings.indexOf(this.Dichiarante, _ListofDichiarante) == 1) dichiarante = inputdir + "Dichiarante.Professionista.docx";
                else
                {
                    if (this.TipoIscrizioneImpresa.Equals("CCIAA")) dichiarante = inputdir + "Dichiarante.ImpresaCCIAA.docx";
                    else dichiarante = inputdir + "Dichiarante.ImpresaArtigiano.docx";
                }
                doc.setFormatExt("docx");
                doc.open(dichiarante);
                // The declarant section is rendered to Dichiarante.docx in the same directory and
                // closed before the main template is opened.
                doc.setOutputFilename(inputdir + "Dichiarante.docx");
                doc.testConditionalBlocks();
                doc.convertText();
                doc.close();

                // This order drives both loops below, so the appended plant sections follow it
                // rather than the order of the commands in getCommands.
                int[] OT = { csiObjects.csiOT_InstFermo, csiObjects.csiOT_InstEB, csiObjects.csiOT_InstIdrico, csiObjects.csiOT_InstCaldaia, csiObjects.csiOT_InstAntenna, csiObjects.csiOT_InstAntifurto, csiObjects.csiOT_InstAntincendio };
                string ext = "docx";
                // Indices run from 1 to Length and read OT[i - 1]. Each plant record with this
                // Codice and Presente true is rendered from object.template.<objectName>.docx into
                // <objectName>.docx under the temp path. The cast requires the stored object to be
                // a csiVerificaImpianto.
                for (int i = 1; i <= OT.Length; i++)
                {
                    csiVerificaImpianto xObject = (csiVerificaImpianto)this.component.getObject(OT[i - 1], "Codice", this.Codice);
                    if (!object.Equals(xObject, null) && xObject.Presente)
                    {
                        doc = new csiPrintDocument(this.component, xObject.objectName(), xObject.index);
                        doc.setFormatExt(ext);
                        dichiarante = inputdir + "object.template." + xObject.objectName() + "." + ext;
                        doc.open(dichiarante);
                        doc.setOutputFilename(this.component.getTempPath() + xObject.objectName() + "." + ext);
                        doc.convertText();
                        doc.close();
                    }
                }

                // The main document takes its format from getDataEditOutputFormat(mode) and opens
                // the template returned by getDataEditTemplate(0).
                doc = new csiPrintDocument(this.component, this.objectName(), this.index);
                doc.setFormatExt(this.getDataEditOutputFormat(mode));

                filename = this.getDataEditTemplate(0);
                doc.open(filename);

                // setProcess marks progress at 30, 60, 70 and 100 around the conditional blocks,
                // text conversion and table expansion.
                doc.setProcess(30);
                doc.testConditionalBlocks();

                doc.setProcess(60);
                doc.convertText();

                doc.setProcess(70);
                doc.expandTables(true);

                doc.setProcess(100);

                csiPrintDocument.Document wordFile = null;
                // Repeats the lookup of the first loop and appends each temp file that loop
                // rendered, so it must run after that loop. A plant skipped there is skipped here
                // as well while its Presente flag is unchanged.
                for (int i = 1; i <= OT.Length; i++)
                {
                    csiVerificaImpianto xObject = (csiVerificaImpianto)this.component.getObject(OT[i - 1], "Codice", this.Codice);
                    if (!object.Equals(xObject, null) && xObject.Presente)
                    {
                        wordFile = new csiPrintDocument.Document(this.component.getTempPath() + xObject.objectName() + "." + ext);
                        if (!object.Equals(wordFile, null)) doc.AppendDocument(wordFile);
                    }
                }

                doc.close();
                // The result is whatever getOutput reports after the main document is closed.
                return doc.getOutput();
            }
        }

        /// <summary>
        /// Property-grid converter offering fixed dropdown lists. Because the standard values are
        /// exclusive, the grid accepts only listed values for these properties.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // For the reference properties, a ref type of 2 means the ref value is a
                // Table.Column path. For example, "Anagrafica.Nominativo" splits into names[0] =
                // "Anagrafica" and names[1] = "Nominativo", and the choices are that column's
                // values from the component. Any other type yields no list.
                if (context.PropertyDescriptor.Name == "Proprietario" || context.PropertyDescriptor.Name == "Committente" || context.PropertyDescriptor.Name == "Impresa" || context.PropertyDescriptor.Name == "Professionista" || context.PropertyDescriptor.Name == "ResponsabileTecnico" || context.PropertyDescriptor.Name == "RappresentanteImpresa")
                {
                    csiObject xObject = (csiObject)context.Instance;
                    int cstType = xObject.getRefTypeAttribute(context.PropertyDescriptor.Name);
                    string refValue = xObject.getRefValueAttribute(context.PropertyDescriptor.Name); string[] names;
                    if (cstType == 2) { names = refValue.Split('.'); return new TypeConverter.StandardValuesCollection(xObject.component.getDataColumnsValues(names[0], names[1])); }
                    else return null;
                }
                else if (context.PropertyDescriptor.Name == "Dichiarante")
                    return new TypeConverter.StandardValuesCollection(csiDichiarazioneRispondenza._ListofDichiarante);
                else if (context.PropertyDescriptor.Name == "Procedura")
                    return new TypeConverter.StandardValuesCollection(csiDichiarazioneRispondenza._ListofProcedura);
                else if (context.PropertyDescriptor.Name == "Utilizzo")
                    return new TypeConverter.StandardValuesCollection(csiDichiarazioneRispondenza._ListofUtilizzo);
                else if (context.PropertyDescriptor.Name == "TipoIscrizioneImpresa")
                    return new TypeConverter.StandardValuesCollection(csiDichiarazioneRispondenza._ListofTipoIscrizioneImpresa);
                // Property names not handled above get no standard values.
                return null;
            }
        }

        #region PROPRIETA'

        /// <summary>
        /// Key shared with the plant verification records, checked by getCheck and used by every
        /// lookup in getCommands and printObject.
        /// </summary>
        [Description("Codice"), Category("A) Generale")]
        public string Codice
        {
            get { return this.getVarS("Codice"); }
            set { this.setVar("Codice", value); }
        }

        /// <summary>
        /// Passes the first entry, "Professionista abilitato", to getCheckString as the default;
        /// printObject chooses the declarant template from this value.
        /// </summary>
        [Description("Dichiarante"), Category("A) Generale"), TypeConverterAttribute(typeof(objStringConverter))]
        public string Dichiarante
        {
            get { return this.getCheckString("Dichiarante", _ListofDichiarante[0]); }
            set { this.setVar("Dichiarante", value); }
        }

        [Description("Descrizione dell'impianto"), Category("A) Generale"), Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string Descrizione
        {
            get { return this.getVarS("Descrizione"); }
            set { this.setVar("Descrizione", value); }
        }

        /// <summary>
        /// The RefKey text repeats _ListofProcedura as a semicolon list, so the two must change
        /// together; the same holds for Utilizzo and TipoIscrizioneImpresa.
        /// </summary>
        [Description("Procedura"), Category("A) Generale"), TypeConverterAttribute(typeof(objStringConverter)), RefKey(1, "nuovo impianto;trasformazione;ampliamento;manutenzione straordinaria;altro")]
        public string Procedura
        {
            get { return this.getCheckString("Procedura", _ListofProcedura[0]); }
            set { this.setVar("Procedura", value); }
        }

        [Description("Utilizzo impianto"), Category("A) Generale"), TypeConverterAttribute(typeof(objStringConverter)), RefKey(1, "industriale;civile;commercio;altro uso")]
        public string Utilizzo
        {
            get { return this.getCheckString("Utilizzo", _ListofUtilizzo[0]); }
            set { this.setVar("Utilizzo", value); }
        }

        [Description("Data"), Category("A) Generale"), Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        public DateTime Data
        {
            get { return this.getVarDateTime("Data"); }
            set { this.setVar("Data", value); }
        }

        [Description("Luogo"), Category("A) Generale")]
        public string Luogo
        {
            get { return this.getVarS("Luogo"); }
            set { this.setVar("Luogo", value); }
        }

        /// <summary>
        /// Nominativo of an Anagrafica record; every B.1 getter below looks that record up by this
        /// name.
        /// </summary>
        [Description("Impresa"), Category("B) Anagrafica"), TypeConverterAttribute(typeof(objStringConverter)), RefKey(2, "Anagrafica.Nominativo")]
        public string Impresa
        {
            get { return this.getVarS("Impresa"); }
            set { this.setVar("Impresa", value); }
        }

        [Description("Committente"), Category("B) Anagrafica"), TypeConverterAttribute(typeof(objStringConverter)), RefKey(2, "Anagrafica.Nominativo")]
        public string Committente
        {
            get { return this.getVarS("Committente"); }
            set { this.setVar("Committente", value); }
        }

        [Description("Proprietario"), Category("B) Anagrafica"), TypeConverterAttribute(typeof(objStringConverter)), RefKey(2, "Anagrafica.Nominativo")]
        public string Proprietario
        {
            get { return this.getVarS("Proprietario"); }
            set { this.setVar("Proprietario", value); }
        }

        [Description("Professionista abilitato"), Category("B) Anagrafica"), TypeConverterAttribute(typeof(objStringConverter)), RefKey(2, "Anagrafica.Nominativo")]
        public string Professionista
        {
            get { return this.getVarS("Professionista"); }
            set { this.setVar("Professionista", value); }
        }

        [Description("Responsabile Tecnico"), Category("B) Anagrafica"), TypeConverterAttribute(typeof(objStringConverter)), RefKey(2, "Anagrafica.Nominativo")]
        public string ResponsabileTecnico
        {
            get { return this.getVarS("ResponsabileTecnico"); }
            set { this.setVar("ResponsabileTecnico", value); }
        }

        /// <summary>
        /// Read-only. Each read looks up the Anagrafica record whose Nominativo equals Impresa,
        /// stores its Titolare in the RappresentanteImpresa variable and returns it. With no
        /// Impresa or no match it returns "" and leaves the stored variable as it was.
        /// </summary>
        [Description("Legale rappresentante dell'impresa"), Category("B.1) Anagrafica impresa")]
        public string RappresentanteImpresa
        {
            get
            {
                if (this.Impresa.Equals("")) return "";
                csiAnagrafica xObject = (csiAnagrafica)this.component.getObject(csiObjects.csiOT_Anagrafica, "Nominativo", this.Impresa);
                if (object.Equals(xObject, null)) return "";
                this.setVar("RappresentanteImpresa", xObject.Titolare);
                return xObject.Titolare;
            }
        }

        /// <summary>
        /// Same lookup and store pattern as RappresentanteImpresa, applied to Settore.
        /// </summary>
        [Description("Settore dell'impresa"), Category("B.1) Anagrafica impresa")]
        public string SettoreImpresa
        {
            get
            {
                if (this.Impresa.Equals("")) return "";
                csiAnagrafica xObject = (csiAnagrafica)this.component.getObject(csiObjects.csiOT_Anagrafica, "Nominativo", this.Impresa);
                if (object.Equals(xObject, null)) return "";
                this.setVar("SettoreImpresa", xObject.Settore);
                return xObject.Settore;
            }
        }

        /// <summary>
        /// CCIAA is converted with ToString both when it is stored and when it is returned;
        /// AlboArtigianiImpresa below does the same with AlboArtigiani.
        /// </summary>
        [Description("Camera di Commercio dell'impresa"), Category("B.1) Anagrafica impresa")]
        public string CCIAAImpresa
        {
            get
            {
                if (this.Impresa.Equals("")) return "";
                csiAnagrafica xObject = (csiAnagrafica)this.component.getObject(csiObjects.csiOT_Anagrafica, "Nominativo", this.Impresa);
                if (object.Equals(xObject, null)) return "";
                this.setVar("CCIAAImpresa", xObject.CCIAA.ToString());
                return xObject.CCIAA.ToString();
            }
        }

        [Description("Albo Artigiani dell'impresa"), Category("B.1) Anagrafica impresa")]
        public string AlboArtigianiImpresa
        {
            get
            {
                if (this.Impresa.Equals("")) return "";
                csiAnagrafica xObject = (csiAnagrafica)this.component.getObject(csiObjects.csiOT_Anagrafica, "Nominativo", this.Impresa);
                if (object.Equals(xObject, null)) return "";
                this.setVar("AlboArtigianiImpresa", xObject.AlboArtigiani.ToString());
                return xObject.AlboArtigiani.ToString();
            }
        }

        /// <summary>
        /// The getter returns the stored value only when it exactly matches a list entry, and
        /// otherwise returns "CCIAA". The setter stores only exact matches, so setting "cciaa" or
        /// "" leaves the stored value unchanged.
        /// </summary>
        [Description("Tipo di iscrizione dell'impresa"), Category("B.1) Anagrafica impresa"), TypeConverterAttribute(typeof(objStringConverter)), RefKey(1, "CCIAA;AlboArtigiani")]
        public string TipoIscrizioneImpresa
        {
            get
            {
                string s = this.getVarS("TipoIscrizioneImpresa");
                for (int i = 1; i <= _ListofTipoIscrizioneImpresa.Length; i++) if (_ListofTipoIscrizioneImpresa[i - 1] == s) return s;
                return _ListofTipoIscrizioneImpresa[0];
            }
            set { for (int i = 1; i <= _ListofTipoIscrizioneImpresa.Length; i++) if (_ListofTipoIscrizioneImpresa[i - 1] == value) this.setVar("TipoIscrizioneImpresa", _ListofTipoIscrizioneImpresa[i - 1]); }
        }

        /// <summary>
        /// The address, phone, mail and tax getters through PIVAImpresa repeat this pattern, each
        /// making its own getObject call on every read.
        /// </summary>
        [Description("Indirizzo dell'impresa"), Category("B.1) Anagrafica impresa")]
        public string IndirizzoImpresa
        {
            get
            {
                if (this.Impresa.Equals("")) return "";
                csiAnagrafica xObject = (csiAnagrafica)this.component.getObject(csiObjects.csiOT_Anagrafica, "Nominativo", this.Impresa);
                if (object.Equals(xObject, null)) return "";
                this.setVar("IndirizzoImpresa", xObject.Indirizzo);
                return xObject.Indirizzo;
            }
        }

        [Description("Comune dell'impresa"), Category("B.1) Anagrafica impresa")]
        public string ComuneImpresa
        {
            get
            {
                if (this.Impresa.Equals("")) return "";
                csiAnagrafica xObject = (csiAnagrafica)this.component.getObject(csiObjects.csiOT_Anagrafica, "Nominativo", this.Impresa);
                if (object.Equals(xObject, null)) return "";
                this.setVar("ComuneImpresa", xObject.Comune);
                return xObject.Comune;
            }
        }

        [Description("Provincia dell'impresa"), Category("B.1) Anagrafica impresa")]
        public string ProvImpresa
        {
            get
            {
                if (this.Impresa.Equals("")) return "";
                csiAnagrafica xObject = (csiAnagrafica)this.component.getObject(csiObjects.csiOT_Anagrafica, "Nominativo", this.Impresa);
                if (object.Equals(xObject, null)) return "";
                this.setVar("ProvImpresa", xObject.Provincia);
                return xObject.Provincia;
            }
        }

        [Description("CAP dell'impresa"), Category("B.1) Anagrafica impresa")]
        public string CAPImpresa
        {
            get
            {
                if (this.Impresa.Equals("")) return "";
                csiAnagrafica xObject = (csiAnagrafica)this.component.getObject(csiObjects.csiOT_Anagrafica, "Nominativo", this.Impresa);
                if (object.Equals(xObject, null)) return "";
                this.setVar("CAPImpresa", xObject.CAP);
                return xObject.CAP;
            }
        }

        [Description("Telefono dell'impresa"), Category("B.1) Anagrafica impresa")]
        public string TelImpresa
        {
            get
            {
                if (this.Impresa.Equals("")) return "";
                csiAnagrafica xObject = (csiAnagrafica)this.component.getObject(csiObjects.csiOT_Anagrafica, "Nominativo", this.Impresa);
                if (object.Equals(xObject, null)) return "";
                this.setVar("TelImpresa", xObject.Telefono);
                return xObject.Telefono;
            }
        }

        [Description("Fax dell'impresa"), Category("B.1) Anagrafica impresa")]
        public string FaxImpresa
        {
            get
            {
                if (this.Impresa.Equals("")) return "";
                csiAnagrafica xObject = (csiAnagrafica)this.component.getObject(csiObjects.csiOT_Anagrafica, "Nominativo", this.Impresa);
                if (object.Equals(xObject, null)) return "";
                this.setVar("FaxImpresa", xObject.Fax);
                return xObject.Fax;
            }
        }

        [Description("Mail dell'impresa"), Category("B.1) Anagrafica impresa")]
        public string EmailImpresa
        {
            get
            {
                if (this.Impresa.Equals("")) return "";
                csiAnagrafica xObject = (csiAnagrafica)this.component.getObject(csiObjects.csiOT_Anagrafica, "Nominativo", this.Impresa);
                if (object.Equals(xObject, null)) return "";
                this.setVar("EmailImpresa", xObject.Email);
                return xObject.Email;
            }
        }

        [Description("PIVA dell'impresa"), Category("B.1) Anagrafica impresa")]
        public string PIVAImpresa
        {
            get
            {
                if (this.Impresa.Equals("")) return "";
                csiAnagrafica xObject = (csiAnagrafica)this.component.getObject(csiObjects.csiOT_Anagrafica, "Nominativo", this.Impresa);
                if (object.Equals(xObject, null)) return "";
                this.setVar("PIVAImpresa", xObject.PIVA);
                return xObject.PIVA;
            }
        }

        /// <summary>
        /// The B.2 getters key on Professionista instead of Impresa; OrdineProfessionale is stored
        /// and returned as text via ToString.
        /// </summary>
        [Description("Ordine Professionale"), Category("B.2) Anagrafica professionista")]
        public string OrdineProfessionaleProfessionista
        {
            get
            {
                if (this.Professionista.Equals("")) return "";
                csiAnagrafica xObject = (csiAnagrafica)this.component.getObject(csiObjects.csiOT_Anagrafica, "Nominativo", this.Professionista);
                if (object.Equals(xObject, null)) return "";
                this.setVar("OrdineProfessionaleProfessionista", xObject.OrdineProfessionale.ToString());
                return xObject.OrdineProfessionale.ToString();
            }
        }

        [Description("Settore del professionista"), Category("B.2) Anagrafica professionista")]
        public string SettoreProfessionista
        {
            get
            {
                if (this.Professionista.Equals("")) return "";
                csiAnagrafica xObject = (csiAnagrafica)this.component.getObject(csiObjects.csiOT_Anagrafica, "Nominativo", this.Professionista);
                if (object.Equals(xObject, null)) return "";
                this.setVar("SettoreProfessionista", xObject.Settore);
                return xObject.Settore;
            }
        }

        /// <summary>
        /// A stored "" or "0" is replaced by _ComuneInstallazione. Unlike the other address
        /// getters, both branches write the value back through setVarS and return its result.
        /// </summary>
        [Description("Comune"), Category("C) Luogo di installazione")]
        public string ComuneInstallazione
        {
            get
            {
                string s = this.getVarS("ComuneInstallazione");
                if (s.Equals("") || s.Equals("0")) return this.setVarS("ComuneInstallazione", this._ComuneInstallazione);
                else return this.setVarS("ComuneInstallazione", s);
            }
            set { this.setVar("ComuneInstallazione", value); }
        }

        [Description("Indirizzo"), Category("C) Luogo di installazione")]
        public string IndirizzoInstallazione
        {
            // Falls back to _IndirizzoInstallazione when the stored value is "" or "0", without
            // writing it back; ProvInstallazione and CAPInstallazione follow the same rule.
            get
            {
                string s = this.getVarS("IndirizzoInstallazione");
                if (s.Equals("") || s.Equals("0")) return this._IndirizzoInstallazione;
                else return s;
            }
            set { this.setVar("IndirizzoInstallazione", value); }
        }

        [Description("Prov"), Category("C) Luogo di installazione")]
        public string ProvInstallazione
        {
            get
            {
                string s = this.getVarS("ProvInstallazione");
                if (s.Equals("") || s.Equals("0")) return this._ProvInstallazione;
                else return s;
            }
            set { this.setVar("ProvInstallazione", value); }
        }

        [Description("CAP"), Category("C) Luogo di installazione")]
        public string CAPInstallazione
        {
            get
            {
                string s = this.getVarS("CAPInstallazione");
                if (s.Equals("") || s.Equals("0")) return this._CAPInstallazione;
                else return s;
            }
            set { this.setVar("CAPInstallazione", value); }
        }

        [Description("Scala"), Category("C) Luogo di installazione")]
        public string ScalaInstallazione
        {
            get { return this.getVarS("ScalaInstallazione"); }
            set { this.setVar("ScalaInstallazione", value); }
        }

        [Description("Piano"), Category("C) Luogo di installazione")]
        public string PianoInstallazione
        {
            get { return this.getVarS("PianoInstallazione"); }
            set { this.setVar("PianoInstallazione", value); }
        }

        [Description("Interno"), Category("C) Luogo di installazione")]
        public string InternoInstallazione
        {
            get { return this.getVarS("InternoInstallazione"); }
            set { this.setVar("InternoInstallazione", value); }
        }

        /// <summary>
        /// A stored "" or "0" reads as false before getVarB is consulted; any other stored value is
        /// interpreted by getVarB. Allegato2 behaves the same way.
        /// </summary>
        [DisplayName("Relazione di verifica impianto"), Category("D) Allegati"), TypeConverter(typeof(edsBooleanConverter))]
        public bool Allegato1
        {
            get
            {
                string s = this.getVarS("Allegato1");
                if (s.Equals("0") || s.Equals("")) return false;
                else return this.getVarB("Allegato1");
            }
            set { this.setVar("Allegato1", value); }
        }
        [DisplayName("Copia del certificato di riconoscimento dei requisiti tecnico-professionali"), Category("D) Allegati"), TypeConverter(typeof(edsBooleanConverter))]
        public bool Allegato2
        {
            get
            {
                string s = this.getVarS("Allegato2");
                if (s.Equals("0") || s.Equals("")) return false;
                else return this.getVarB("Allegato2");
            }
            set { this.setVar("Allegato2", value); }
        }

        /// <summary>
        /// A stored "0" is shown as empty text; any other value, including "", is returned as
        /// stored.
        /// </summary>
        [DisplayName("Altri allegati facoltativi"), Category("D) Allegati"), Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        public string Allegati
        {
            get
            {
                string s = this.getVarS("Allegati");
                if (s.Equals("0")) return "";
                else return s;
            }
            set { this.setVar("Allegati", value); }
        }

        #endregion


    }
}
