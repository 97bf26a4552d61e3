/*
 * Runs a real-estate valuation project: one single-instance object holds the subject unit, the
 * valuation method, market inputs and the result. It also fills the shared drop-down lists used by
 * units, buildings and rooms. calculate, started by "Calcola stima", dispatches on Metodo to
 * calculatePuntiDiMerito, calculateMCA or calculateIncomeApproach. Each of these writes Valore and
 * the subject unit's Prezzo, and Calcolato records whether the method succeeded. recalc resets the
 * result when inputs change, and printDocument asks before printing an uncalculated estimate.
 * Coefficients are looked up by Tipo and Descrizione in rows of types 3051 to 3054 and multiplied
 * together.
 */
namespace selbeZa
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Drawing.Design;
    using System.Linq;

    public class csiProgettoStiImm : csiObject
	{
        #region V A R I A B L E S ##################################################### 
        /// <summary>
        /// Static lists shared by all instances; they stay null until init fills them.
        /// </summary>
        public static string[] _ListofAnagrafica = null;
        public static string[] _ListofUnita = null;
        /// <summary>
        /// The order of _ListofMetodo matters: calculate dispatches on entries 0, 1 and 2, and
        /// Metodo defaults to entry 0. getHideProperties, getCommands and printDocument compare
        /// against these same texts, so renaming an entry must be matched there.
        /// </summary>
        public static string[] _ListofMetodo = new string[] { "Stima per punti di merito", "Market Comparison Approach (MCA)", "Stima per capitalizzazione del reddito" };
        public static string[] _ListofDestinazione = new string[] { "Abitazione", "Ufficio", "Commerciale" };
        public static string[] _ListofTipologiaImm = new string[] { "Nuovo", "Usato", "Ristrutturato" };
        public static string[] _ListofTipologiaTelvatia = new string[] { "Condominio", "Villa" };
        public static string[] _ListofDimensione = new string[] { "Piccola", "Media", "Grande" };
        public static string[] _ListofFaseMercato = new string[] { "Espansione", "Contrazione", "Recessione", "Recupero" };

        /// <summary>
        /// Answers only for properties of csiProgettoStiImm, matched by property name, and returns
        /// null for anything else. The lists are exclusive, so the grid accepts only listed values.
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

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.ComponentType.Name == "csiProgettoStiImm")
                {
                    if (context.PropertyDescriptor.Name == "UnitàImmobiliare") return new TypeConverter.StandardValuesCollection(_ListofUnita);
                    if (context.PropertyDescriptor.Name == "Metodo") return new TypeConverter.StandardValuesCollection(_ListofMetodo);
                    if (context.PropertyDescriptor.Name == "FaseMercato") return new TypeConverter.StandardValuesCollection(_ListofFaseMercato);
                    if (context.PropertyDescriptor.Name == "Destinazione") return new TypeConverter.StandardValuesCollection(_ListofDestinazione);
                    if (context.PropertyDescriptor.Name == "Committente") return new TypeConverter.StandardValuesCollection(_ListofAnagrafica);
                    if (context.PropertyDescriptor.Name == "Valutatore") return new TypeConverter.StandardValuesCollection(_ListofAnagrafica);
                }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Both fields are loaded in init from object 1 of their type.
        /// </summary>
        private csiTerritorio territorio;
        private csiEdificio edificio;

        // Gruppi di proprietà
        private const string catGenerale = "A) Generale";
        private const string catAnagrafica = "B) Anagrafica";
        private const string catMercato = "M) Mercato";
        private const string catStatistiche = "S) Statistiche";
        private const string catMCA = "T) MCA";

        #region C O N S T R U C T O R -------------------------

        /// <summary>
        /// Index-0 constructor that skips init.
        /// </summary>
        public csiProgettoStiImm(csiComponent component)
            : base(component, 0)
        { }

        /// <summary>
        /// Runs init, which refreshes the shared lists and may create the coefficient tables.
        /// </summary>
        public csiProgettoStiImm(csiComponent component, int index)
            : base(component, index)
        {
            this.init();
        }

        #endregion

        #region overridable functions -------------------------

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // Committente and Valutatore choose from the Nominativo values, and UnitàImmobiliare
            // from the unit names. The two calls pass different final flags.
            _ListofAnagrafica = this.component.fillStringList(_ListofAnagrafica, (int)csiTypes.CSI_ANAGRAFICA, "Nominativo",false);
            _ListofUnita = this.component.fillStringList(_ListofUnita, (int)csiTypes.csiUnitaImmobiliare, "Nome",true);
            this.territorio = (csiTerritorio)this.component.getObject(csiTerritorio.CSI_TYPE, 1);
            this.edificio = (csiEdificio)this.component.getObject((int)csiTypes.csiEdificio, 1);
            // Only when there are no rows of type 3051 are the four coefficient sets checked
            // through checkCoeff and the choice lists rebuilt. When rows already exist, setUICoeff
            // is not called from here.
            if (this.component.getDataCount(3051) == 0)
            {
                csiCoefficienteUnitaStiImm.checkCoeff(this.component);
                csiCoefficienteTerritorioStiImm.checkCoeff(this.component);
                csiCoefficienteEdificioStiImm.checkCoeff(this.component);
                csiCoefficienteVanoStiImm.checkCoeff(this.component);
                this.setUICoeff();
            }
        }

        /// <summary>
        /// Rebuilds the static choice lists of csiUnitaImmobiliare, csiEdificio and csiVano from
        /// the Descrizione of coefficient rows, filtered by Tipo. The types and Tipo strings match
        /// those read back by getCoeffUnità (3051), getCoeffVano (3052), getCoeffEdificio (3053)
        /// and getCoeffTerritorio (3054). Note that Tipo "Altezza" feeds the AltezzaInterna list.
        /// </summary>
        public void setUICoeff()
        {
            csiUnitaImmobiliare._ListofStato = this.component.fillStringList(csiUnitaImmobiliare._ListofStato, 3051, "Descrizione", "Tipo", "Stato",true);//stato immobile
            csiUnitaImmobiliare._ListofFiniture = this.component.fillStringList(csiUnitaImmobiliare._ListofFiniture, 3051, "Descrizione", "Tipo", "Finiture",true);
            csiUnitaImmobiliare._ListofDestinazione = this.component.fillStringList(csiUnitaImmobiliare._ListofDestinazione, 3051, "Descrizione", "Tipo", "Destinazione",true);
            csiUnitaImmobiliare._ListofPosizionePiano = this.component.fillStringList(csiUnitaImmobiliare._ListofPosizionePiano, 3051, "Descrizione", "Tipo", "PosizionePiano",true);
            csiUnitaImmobiliare._ListofEstensione = this.component.fillStringList(csiUnitaImmobiliare._ListofEstensione, 3051, "Descrizione", "Tipo", "Estensione",true);
            csiUnitaImmobiliare._ListofOrientamento = this.component.fillStringList(csiUnitaImmobiliare._ListofOrientamento, 3051, "Descrizione", "Tipo", "Orientamento",true);
            csiUnitaImmobiliare._ListofProspetto = this.component.fillStringList(csiUnitaImmobiliare._ListofProspetto, 3051, "Descrizione", "Tipo", "Prospetto",true);
            csiUnitaImmobiliare._ListofAltezzaInterna = this.component.fillStringList(csiUnitaImmobiliare._ListofAltezzaInterna, 3051, "Descrizione", "Tipo", "Altezza",true);
            csiUnitaImmobiliare._ListofLuminosita = this.component.fillStringList(csiUnitaImmobiliare._ListofLuminosita, 3051, "Descrizione", "Tipo", "Luminosità",true);
            csiUnitaImmobiliare._ListofClasseEnergetica = this.component.fillStringList(csiUnitaImmobiliare._ListofClasseEnergetica, 3051, "Descrizione", "Tipo", "ClasseEnergetica",true);
            csiUnitaImmobiliare._ListofServizi = this.component.fillStringList(csiUnitaImmobiliare._ListofServizi, 3051, "Descrizione", "Tipo", "Servizi",true);
            csiUnitaImmobiliare._ListofManutenzione = this.component.fillStringList(csiUnitaImmobiliare._ListofManutenzione, 3051, "Descrizione", "Tipo", "Manutenzione",true);
            csiUnitaImmobiliare._ListofImpianti = this.component.fillStringList(csiUnitaImmobiliare._ListofImpianti, 3051, "Descrizione", "Tipo", "Impianti",true);
            csiEdificio._ListofLivelloAmbiente = this.component.fillStringList(csiEdificio._ListofLivelloAmbiente, 3054, "Descrizione", "Tipo", "Ambiente",true);
            csiEdificio._ListofParcheggiAmbiente = this.component.fillStringList(csiEdificio._ListofParcheggiAmbiente, 3054, "Descrizione", "Tipo", "Parcheggi",true);
            csiEdificio._ListofVerdeAmbiente = this.component.fillStringList(csiEdificio._ListofVerdeAmbiente, 3054, "Descrizione", "Tipo", "Verde",true);
            csiEdificio._ListofServiziAmbiente = this.component.fillStringList(csiEdificio._ListofServiziAmbiente, 3054, "Descrizione", "Tipo", "Servizi",true);
            csiEdificio._ListofStatoEdificio = this.component.fillStringList(csiEdificio._ListofStatoEdificio, 3053, "Descrizione", "Tipo", "Stato",true);
            csiEdificio._ListofTipologiaEdificio = this.component.fillStringList(csiEdificio._ListofTipologiaEdificio, 3053, "Descrizione", "Tipo", "Tipologia",true);
            csiEdificio._ListofDotazioneEdificio = this.component.fillStringList(csiEdificio._ListofDotazioneEdificio, 3053, "Descrizione", "Tipo", "Dotazioni",true);
            csiVano._ListofUtilizzazione = this.component.fillStringList(csiVano._ListofUtilizzazione, 3052, "Descrizione", "Tipo", "Utilizzazione",true);
        }

        public override string objectName()
        {
            return "ProgettoStiImm";
        }

        public override int csiType()
        {
            return (int)csiTypes.csiProgettoStiImm;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return csiIcons.csiPrjStiImm;
        }

        /// <summary>
        /// Receives the name of a changed variable and returns true only for Durata, Rn and Metodo,
        /// each of which zeroes Valore and clears Calcolato. A positive Durata also zeroes Rn,
        /// because calculateIncomeApproach uses Rn only when Durata is 0. Any other name not
        /// starting with "@" just clears Calcolato and returns false.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("Durata"))
            {
                this.Valore = 0;
                if (this.Durata > 0) this.Rn = 0;//metodo a capitalizzazione
                this.Calcolato = false;
                return true;
            }
            else if (name.Equals("Rn"))
            {
                this.Valore = 0;
                this.Calcolato = false;
                return true;
            }
            else if (name.Equals("Metodo"))
            {
                this.Valore = 0;
                this.Calcolato = false;
                return true;
            }
            else
            {
                if(!name.StartsWith("@")) this.Calcolato = false;
                return false;
            }
        }

        /// <summary>
        /// For Committente and Valutatore it opens an Anagrafica list picker and returns the chosen
        /// Nominativo. If nothing is picked, or for any other variable, the current value is
        /// returned unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Committente") || varname.Equals("Valutatore"))
            {
                csiAnagrafica o = (csiAnagrafica)csiActionCommand.SelectByListEditor(this.component, this, "Seleziona da lista anagrafica", (int)csiTypes.CSI_ANAGRAFICA, "", true);
                if (!object.Equals(o, null)) return o.Nominativo;
                else return value;
            }
            return value;
        }

        // Genera elenco delle proprietà da non mostrare nella ui
        public override string[] getHideProperties()
        {
            // Hides the inputs the selected method does not read. Punti di merito hides the rate,
            // duration, income and MCA errors; MCA hides the rate, duration and income;
            // capitalisation hides the MCA errors. An unknown Metodo hides nothing.
            List<string> l = new List<string>();
            if (this.Metodo.Equals("Stima per punti di merito"))
                l.AddRange(new string[]{
                    "saggio_r","Durata","Rn","Em","EmonoP"
                });
            else if (this.Metodo.Equals("Market Comparison Approach (MCA)"))
                l.AddRange(new string[]{
                    "saggio_r","Durata","Rn"
                });
            else if (this.Metodo.Equals("Stima per capitalizzazione del reddito"))
                l.AddRange(new string[]{
                    "Em","EmonoP"
                });
            return l.ToArray();
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The set is rebuilt on each call from the current Metodo, so action numbers map to
            // titles only for that Metodo. Calcola stima is cmd 1 and Calcola prezzi comes last as
            // count plus one. The table commands use cmd 1 with their own ot_type and do not set
            // bSend2obj. Example for capitalisation: Calcola stima 1, Flussi finanziari 2, Calcola
            // prezzi 3. For MCA: Calcola stima 1, Tabella MCA 1, Calcola prezzi 3.
            Dictionary<string, csiActionCommand> k = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(this.component, this);
            cmd.cmd = k.Count + 1;
            cmd.bSend2obj = true;
            cmd.title = "Calcola stima";
            cmd.icon = csiIcons.command;
            cmd.bDataEditView = true;
            cmd.ot_type = csiType();
            cmd.objID = 1;
            k.Add(cmd.title, cmd);

            if (this.Metodo.Equals("Market Comparison Approach (MCA)"))
            {
                cmd = new csiActionCommand(this.component, this);
                cmd.cmd = 1;
                cmd.ot_type = (int)csiTypes.csiTabellaMCA;
                cmd.title = "Tabella MCA";
                cmd.icon = csiIcons.editor;
                cmd.bDataEditView = true;
                cmd.bDataTreeView = false;
                k.Add(cmd.title, cmd);
            }

            if (this.Metodo.Equals("Stima per punti di merito"))
            {
                cmd = new csiActionCommand(this.component, this);
                cmd.cmd = 1;
                cmd.ot_type = (int)csiTypes.csiTabellaPDM;
                cmd.title = "Tabella PDM";
                cmd.icon = csiIcons.editor;
                cmd.bDataEditView = true;
                cmd.bDataTreeView = false;
                k.Add(cmd.title, cmd);
            }
        
            if (this.Metodo.Equals("Stima per capitalizzazione del reddito"))
            {
                cmd = new csiActionCommand(this.component, this);
                cmd.cmd = k.Count + 1;
                cmd.bSend2obj = true;
                cmd.title = "Flussi finanziari";
                cmd.icon = 1143;
                cmd.bDataEditView = true;
                cmd.bDataTreeView = false;
                k.Add(cmd.title, cmd);
            }

            // calcolo prezzi secondo sistema di stima impostato
            cmd = new csiActionCommand(this.component, this);
            cmd.cmd = k.Count + 1;
            cmd.bSend2obj = true;
            cmd.title = "Calcola prezzi";
            cmd.icon = 1037;
            cmd.bDataEditView = true;
            k.Add(cmd.title, cmd);

            return k;
        }

        // Azioni da compiere nell'interfaccia utente
        public override bool ExecuteAction(object sender,int action, int param1, int param2, string param3)
        {
            // Resolves the action number through getCommands, so it depends on the current Metodo.
            // Calcola stima runs calculate inside ExecuteProcess; Calcola prezzi calls
            // calculatePrezzi directly.
            string cmd = this.component.getCommandKey(this.getCommands(), action);
            if (cmd.Equals("Calcola stima"))
            {
                csiActionCommand a = new csiActionCommand(this.component, this);
                a.ExecuteProcess("Calcolo stima", this.calculate);
                return true;
            }
            else if (cmd.Equals("Calcola prezzi"))
            {
                this.calculatePrezzi();
                return true;
            }
            else if (cmd.Equals("Flussi finanziari"))
            {
                // With Durata 0 there is no yearly list to edit. Otherwise preparaFlussi first
                // makes one row per year, and then the list editor for type 3055 opens.
                if (this.Durata > 0)
                {
                    preparaFlussi();
                    csiActionCommand a = new csiActionCommand(this.component,this);
                    a.ShowListEditor("Flussi annuali", 3055, false);
                }
                return true;
            }
            else if (action == csiAction.Tree_Print)
            {
                if (param3.Equals("ElencoImmobili")) {
                    makeListaImmobili((csiPrintDocument)sender);
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns the Valore of the type-3054 row matching Tipo and Descrizione, or 0 when no row
        /// matches.
        /// </summary>
        public static double getCoeffTerritorio(csiComponent component, string tipo, string descrizione)
        {
            csiDataRow r = component.getCsiDataRow(3054, "Tipo", tipo, "Descrizione", descrizione);
            if (!object.Equals(r, null)) return r.getD("Valore");
            else return 0;
        }

        /// <summary>
        /// The territorial coefficient (alfa in calculatePuntiDiMerito) is the product of four
        /// lookups, so one missing row gives 0 overall. Example: 1.1 × 0.9 × 1.0 × 1.05 = 1.0395.
        /// </summary>
        public static double calcCoeffTerritorio(csiComponent component, csiEdificio edi)
        {
            return getCoeffTerritorio(component, "Ambiente", edi.LivelloAmbiente) * getCoeffTerritorio(component, "Parcheggi", edi.ParcheggiAmbiente) * getCoeffTerritorio(component, "Verde", edi.VerdeAmbiente) * getCoeffTerritorio(component, "Servizi", edi.ServiziAmbiente);
        }

        /// <summary>
        /// Finds the building named in the unit row's Edificio field. It returns 0 when no building
        /// matches, which then zeroes the unit's CoeffTot.
        /// </summary>
        public static double calcCoeffTerritorio(csiComponent component, csiDataRow r_ui)
        {
            csiEdificio edi = (csiEdificio)component.getObject((int)csiTypes.csiEdificio, "Nome", r_ui.get("Edificio"));
            if (edi != null) return calcCoeffTerritorio(component, edi);
            else return 0;
        }

        /// <summary>
        /// Same lookup as getCoeffTerritorio, but on rows of type 3053.
        /// </summary>
        public static double getCoeffEdificio(csiComponent component, string tipo, string descrizione)
        {
            csiDataRow r = component.getCsiDataRow(3053, "Tipo", tipo, "Descrizione", descrizione);
            if (!object.Equals(r, null)) return r.getD("Valore");
            else return 0;
        }

        /// <summary>
        /// The building coefficient (beta) is the product of the Stato, Tipologia and Dotazioni
        /// lookups; any missing row makes it 0.
        /// </summary>
        public static double calcCoeffEdificio(csiComponent component, csiEdificio edi)
        {
            return getCoeffEdificio(component, "Stato", edi.StatoEdificio) * getCoeffEdificio(component, "Tipologia", edi.TipologiaEdificio) * getCoeffEdificio(component, "Dotazioni", edi.DotazioniEdificio);
        }

        /// <summary>
        /// Same building lookup as for the territorial coefficient; a missing building gives 0.
        /// </summary>
        public static double calcCoeffEdificio(csiComponent component, csiDataRow r_ui)
        {
            csiEdificio edi = (csiEdificio)component.getObject((int)csiTypes.csiEdificio, "Nome", r_ui.get("Edificio"));
            if (edi != null) return calcCoeffEdificio(component, edi);
            else return 0;
        }

        /// <summary>
        /// Room coefficient lookup on rows of type 3052; it returns 0 when nothing matches.
        /// </summary>
        public double getCoeffVano(string tipo, string descrizione)
        {
            csiDataRow r = this.component.getCsiDataRow(3052, "Tipo", tipo, "Descrizione", descrizione);
            if (!object.Equals(r, null)) return r.getD("Valore");
            else return 0;
        }

        /// <summary>
        /// Stores the coefficient for the room's Utilizzazione in its CoeffUtilizzazione field.
        /// </summary>
        public void calcCoeffVano(csiDataRow r_vano)
        {
            r_vano.set("CoeffUtilizzazione", getCoeffVano("Utilizzazione", r_vano.get("Utilizzazione")));
        }

        /// <summary>
        /// Unit coefficient lookup on rows of type 3051, returning 0 when no row matches.
        /// </summary>
        public static double getCoeffUnità(csiComponent component, string tipo, string descrizione)
        {
            csiDataRow r = component.getCsiDataRow(3051, "Tipo", tipo, "Descrizione", descrizione);
            if (!object.Equals(r, null)) return r.getD("Valore");
            else return 0;
        }

        /// <summary>
        /// CoeffGamma is the product of ten unit lookups and is stored on the row; then CoeffTot =
        /// gamma × beta × alfa. Example: 0.95 × 1.05 × 1.1 ≈ 1.097. One unmatched Descrizione makes
        /// CoeffTot 0, and both calculatePuntiDiMerito and calculatePrezzi then skip the unit. Note
        /// that Tipo "Altezza" reads the AltezzaInterna field.
        /// </summary>
        public static void calcCoeffUnita(csiComponent component, double coeffAlfa, double coeffBeta, csiDataRow r_unità)
        {
            double coeffGamma = getCoeffUnità(component, "Stato", r_unità.get("Stato")) * getCoeffUnità(component, "Finiture", r_unità.get("Finiture")) * getCoeffUnità(component, "Destinazione", r_unità.get("Destinazione")) * getCoeffUnità(component, "PosizionePiano", r_unità.get("PosizionePiano")) * getCoeffUnità(component, "Estensione", r_unità.get("Estensione")) * getCoeffUnità(component, "Luminosità", r_unità.get("Luminosità")) * getCoeffUnità(component, "Prospetto", r_unità.get("Prospetto")) * getCoeffUnità(component, "Orientamento", r_unità.get("Orientamento")) * getCoeffUnità(component, "Altezza", r_unità.get("AltezzaInterna")) * getCoeffUnità(component, "ClasseEnergetica", r_unità.get("ClasseEnergetica"));
            r_unità.set("CoeffGamma", coeffGamma);
            double coeffTot = coeffGamma * coeffBeta * coeffAlfa;
            r_unità.set("CoeffTot", coeffTot);
        }

        /// <summary>
        /// Creates a yearly flow row with default values, sets Anno to i and adds it to the
        /// component.
        /// </summary>
        public void addFlussoAnnuale(int i)
        {
            csiFlussoAnnuale fa = new csiFlussoAnnuale(this.component);
            fa.createDataRow();
            fa.setDefault();
            fa.setVar("Anno", i);
            this.component.addNewObject(fa);
        }

        /// <summary>
        /// The rows are rebuilt only when their count differs from Durata. In that case every
        /// existing row is cleared and years 1 to Durata are added with defaults, so entered flows
        /// are kept only while Durata stays the same. Example: Durata 10 with 8 rows gives ten new
        /// rows.
        /// </summary>
        public void preparaFlussi()
        {
            int count=this.component.getDataCount(3055);
            int delta=this.Durata - count;
            if (delta!= 0)
            {
                this.component.clearData(3055);
                for (int i = 1; i <= this.Durata; i++) addFlussoAnnuale(i);
            }
            
        }

        public void makeListaImmobili(csiPrintDocument print)
        {
            string path = component.getTempPath() + "ListaImmobili.docx";
            if (System.IO.File.Exists(path))
            {
            }
        }

        #endregion

        #region P R O P E R T I E S #######################
        #region A) Generale
        [Description("Data della stima"), Category("A) Generale")]
        public DateTime Data
        {
            get { return this.getVarDateTime("Data"); }
            set { this.setVar("Data", value); }
        }

        /// <summary>
        /// Name of the unit being valued, defaulting to "(non assegnato)". The calculation and
        /// print methods look the unit up by this name.
        /// </summary>
        [Description("Unità immobiliare da sottoporre a stima"), Category("A) Generale"), TypeConverter(typeof(objStringConverter)), RefKey(2, "UnitaImmobiliare.Nome")]
        public string UnitàImmobiliare
        {
            get { return this.getCheckString("UnitàImmobiliare", "(non assegnato)"); }
            set { this.setVar("UnitàImmobiliare", value); }
        }

        [Description("Metodo di stima"), Category("A) Generale"), TypeConverter(typeof(objStringConverter)), Refresh(true,false,false)]
        public string Metodo
        {
            get { return this.getCheckString("Metodo", _ListofMetodo[0]); }
            set { this.setVar("Metodo", value); }
        }

        /// <summary>
        /// 0 means an indefinite duration: calculateIncomeApproach then capitalises Rn. Any
        /// positive value switches it to discounting the yearly flows instead.
        /// </summary>
        [Description("Durata dell'investimento [anni] (0=infinito)"), Category("A) Generale")]
        public int Durata
        {
            get { return this.getVarI("Durata"); }
            set { this.setVar("Durata", value); }
        }

        [Description("Reddito netto annuo [euro]"), DisplayName("Reddito netto"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Rn
        {
            get { return this.getVarD("Rn"); }
            set { this.setVar("Rn", value); }
        }
        
        /// <summary>
        /// Result of the last calculation; recalc zeroes it when Durata, Rn or Metodo change.
        /// </summary>
        [Description("Valore più probabile [euro]"), DisplayName("Valore di stima"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Valore
        {
            get { return getVarD("Valore"); }
            set { setVar("Valore", value); }
        }
        #endregion
        #region B) Anagrafica

        [Description("Committente"), Category("B) Anagrafica"),RefKey(2,"Anagrafica.Nominativo"),Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor))]
        public string Committente
        {
            get { return this.getVarS("Committente"); }
            set { this.setVar("Committente", value); }
        }

        [Description("Valutatore"), Category("B) Anagrafica"), RefKey(2, "Anagrafica.Nominativo"),Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor))]
        public string Valutatore
        {
            get { return this.getVarS("Valutatore"); }
            set { this.setVar("Valutatore", value); }
        }
        #endregion
        #region M) Mercato
        /// <summary>
        /// Market unit price that calculatePrezzi multiplies by each unit's CoeffTot.
        /// </summary>
        [Description("Prezzo unitario di vendita [euro/mq]"), DisplayName("Prezzo unitario"), Category("M) Mercato")]
        public double Pu
        {
            get { return this.getVarD("Pu"); }
            set { this.setVar("Pu", value); }
        }

        /// <summary>
        /// Used as a fraction: calculateIncomeApproach needs it above 0 and divides by it or by
        /// powers of 1 + saggio_r. Example: Rn 10000 with saggio_r 0.05 gives 200000.
        /// </summary>
        [Description("Saggio di sconto"), DisplayName("Saggio di sconto"), Category("M) Mercato")]
        public double saggio_r
        {
            get { return this.getVarD("saggio_r"); }
            set { this.setVar("saggio_r", value); }
        }

        [Description("Fase del mercato"), DisplayName("Fase di mercato"), Category("M) Mercato"), TypeConverter(typeof(objStringConverter)), RefKey(1,"Espansione;Contrazione;Recessione;Recupero")]
        public string FaseMercato
        {
            get { return getCheckString("FaseMercato", _ListofFaseMercato[0]); }
            set { setVar("FaseMercato", value); }
        }

        [Description("Destinazione"), Category("M) Mercato"), TypeConverter(typeof(objStringConverter)), RefKey(1, "Abitazione;Ufficio;Commerciale")]
        public string Destinazione
        {
            get { return getCheckString("Destinazione", _ListofDestinazione[0]); }
            set { setVar("Destinazione", value); }
        }
        #endregion
        #region S) Statistiche
        /// <summary>
        /// The statistics below are counted or computed from component data on every read and are
        /// never stored.
        /// </summary>
        [Description("Numero di piani"), DisplayName("Numero di piani"), Category("S) Statistiche")]
        public int NumPiani
        {
            get { return this.component.getDataCount(400); }
        }

        [Description("Numero di unità immobiliari"), DisplayName("Numero di unità immobiliari"), Category("S) Statistiche")]
        public int NumUnita
        {
            get { return this.component.getDataCount((int)csiTypes.csiUnitaImmobiliare); }
        }

        [Description("Numero di vani"), DisplayName("Numero di vani"), Category("S) Statistiche")]
        public int NumVani
        {
            get { return this.component.getDataCount(407); }
        }
        
        [Description("Prezzo totale di vendita [euro]"), DisplayName("Prezzo di vendita"), Category("S) Statistiche"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double PV
        {
            get
            {
                // Element 1 of the array returned by getStatisticData is the value shown; SupComm
                // reads it the same way.
                double[] d = this.component.getStatisticData((int)csiTypes.csiUnitaImmobiliare, "PV");
                return d[1];
            }
        }

        [Description("Superficie commerciale totale"), DisplayName("Superficie commerciale"), Category("S) Statistiche"), TypeConverter(typeof(selneNorDoubleConverter)),SdM(uSdM.mq,uSdM.mq)]
        public double SupComm
        {
            get
            {
                double[] d = this.component.getStatisticData((int)csiTypes.csiUnitaImmobiliare, "SupComm");
                return d[1];
            }
        }
        #endregion
        #region MCA
        /// <summary>
        /// Written by calculateMCA from the StiImm model; read-only in the grid.
        /// </summary>
        [Description("Errore % medio deve essere<=3%"), DisplayName("Errore % medio"), Category("T) MCA"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Em
        {
            get { return this.getVarD("Em"); }
        }

        [Description("Errore % stima monoparametrica"), DisplayName("Errore % stima"), Category("T) MCA"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double EmonoP
        {
            get { return this.getVarD("EmonoP"); }
        }

        /// <summary>
        /// Number of comparables set by calculateMCA. Both the calculation and MCA printing require
        /// it to be between 3 and 5.
        /// </summary>
        [Browsable(false)]
        public int Nc
        {
            get { return this.getVarI("Nc"); }
        }
        #endregion
        /// <summary>
        /// Set by calculate to the result of the chosen method and cleared by recalc; printDocument
        /// asks for confirmation when it is false.
        /// </summary>
        [Browsable(false)]
        public bool Calcolato
        {
            get { return this.getVarB("Calcolato"); }
            set { this.setVar("Calcolato", value); }
        }

        #endregion
        #region PRINT DOCUMENT #########################

        /// <summary>
        /// Index 1 prints the valuation report with a template chosen by Metodo, index 2 the price
        /// list, and index 3 the unit sheet; other indexes do nothing. Template names add a suffix
        /// after "object.Template.1": "_pdm", "_cap0" or "_capN", or "_mca" plus Nc (Nc 4 gives
        /// "object.Template.1_mca4.docx"). The method always returns "".
        /// </summary>
        public override string printDocument(int index,string title,int mode)
        {
            csiActionCommand a = new csiActionCommand(this.component,this);

            string outputDir = this.component.getOutputPath();
            string fileName = "";
            switch (index)
            {
                case 1:
                    {
                        // An uncalculated estimate prints only if the user answers yes.
                        if (!this.Calcolato) if (!csiActionCommand.ShowQueryYesNo(this.component, this, "Stima non calcolata. Proseguire?")) return "";
                        if (this.UnitàImmobiliare.Equals("") || this.UnitàImmobiliare.Equals("(non assegnato)"))
                        {
                            a.ShowMessage("Nessuna unità immobiliare selezionata! Impostarla nella scheda di Analisi");
                            return "";
                        }
                        // The unit and then its building are made current objects in turn; a
                        // missing unit or building stops printing.
                        csiUnitaImmobiliare uib = (csiUnitaImmobiliare)component.getObject((int)csiTypes.csiUnitaImmobiliare, "Nome", this.UnitàImmobiliare);
                        if (uib == null) return "";
                        component.setCurrentObject(uib);
                        if (uib.Edificio.Equals("") || uib.Edificio.Equals("(non assegnato)"))
                        {
                            a.ShowMessage("L'unità immobiliare non appartiene a nessun edificio!");
                            return "";
                        }
                        csiEdificio edi = (csiEdificio)component.getObject((int)csiTypes.csiEdificio, "Nome", uib.Edificio);
                        if (edi == null) return "";
                        component.setCurrentObject(edi);
                        if (this.Metodo.Contains("merito"))
                        {
                            fileName = outputDir + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + "_pdm.docx";
                            a.PrintProcess(title, this.printStimaMetodoConfronto, fileName,mode);
                        }
                        else if (this.Metodo.Contains("capitalizzazione"))
                        {
                            // An indefinite duration uses the perpetual-income template and
                            // requires a non-zero Rn; any positive Durata uses the multi-year
                            // template.
                            if (this.Durata == 0)
                            {
                                if (this.Rn == 0)
                                {
                                    a.ShowMessage("L'unità immobiliare selezionata non ha rendita! Impossibile applicare il metodo finanziario");
                                    return "";
                                }
                                fileName = outputDir + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + "_cap0.docx";
                            }
                            else fileName = outputDir + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + "_capN.docx";

                            try
                            {
                                a.PrintProcess(title, this.printStimaFinanziario, fileName,mode);
                            }
                            catch
                            {
                                a.ShowMessage("Impossibile generare il documento");
                            }
                        }
                        else if (this.Metodo.Contains("MCA"))
                        {
                            // Printing stops without a message unless Nc is between 3 and 5, since
                            // Nc is part of the template name.
                            if (this.Nc < 3 || this.Nc > 5) return "";
                            fileName = outputDir + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + "_mca" + this.Nc.ToString() + ".docx";
                            a.PrintProcess(title, this.printStimaMetodoMCA, fileName, mode);
                        }
                        break;
                    }

                case 2:
                    {
                        fileName = outputDir + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
                        a.PrintProcess(title, this.printListinoPrezzi, fileName, mode);
                    }
                    break;

                case 3:
                    {
                        // Case 3 rejects only "(non assegnato)", not an empty name.
                        if (this.UnitàImmobiliare.Equals("(non assegnato)"))
                        {
                            a.ShowMessage("Nessuna unità immobiliare selezionata! Impostarla nella scheda di Analisi");
                            return "";
                        }
                        fileName = outputDir + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
                        a.PrintProcess(title, this.printSchedaImmobile, fileName, mode);
                    }
                    break;
                case 5:
                    break;
            }
            
            return "";
        }

        /// <summary>
        /// Builds ListaImmobili.docx in the model folder from template 6. For each unit whose
        /// Disabilitato is "false", except the subject, it appends the document printed from that
        /// unit's own data-edit template, followed by a space; units without a template are
        /// skipped. It returns false only if template 6 fails to open.
        /// </summary>
        public bool printListaImmobili()
        {
            string outputDir = this.component.getOutputPath();
            string fileName = outputDir + component.getModelExt().Substring(1) + "\\ListaImmobili.docx";

            System.IO.File.Delete(fileName);
            string template = outputDir + component.getModelExt().Substring(1) + "\\object.Template.6.docx";

            csiPrintDocument doc = new csiPrintDocument(this.component, this.objectName(), this.index);
            doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            if (!doc.open(template)) return false;

            csiObject[] obj = this.component.getObjects((int)csiTypes.csiUnitaImmobiliare, "Disabilitato", "false");
            if (!object.Equals(obj, null))
            {
                foreach(csiObject o in obj)
                {
                    if (o.getVarS("Nome").Equals(this.UnitàImmobiliare)) continue;

                    string tpl = o.getDataEditTemplate(0);
                    if (tpl.Equals("")) continue;

                    string outFile = o.printTemplate(tpl,1);
                    doc.appendDocument(outFile);
                    doc.appendText(" ");
                }
            }
            doc.close();

            System.IO.File.Copy(doc.getOutput(), fileName,true);
            return true;
        }

        /// <summary>
        /// Builds the comparables list before rendering and stops if that fails. It then renders
        /// with the subject unit as the current object, reporting progress at 30, 60, 80 and 100.
        /// Mode 1 switches from the view format to the edit format. If the subject is missing, the
        /// message text is returned in place of a file path.
        /// </summary>
        public string printStimaMetodoConfronto(string template, int mode)
        {
            if (!printListaImmobili()) return "";
            
            csiPrintDocument doc = new csiPrintDocument(this.component, this.objectName(), this.index);
            doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            if (!doc.open(template)) return "";

            csiUnitaImmobiliare uib = (csiUnitaImmobiliare)this.component.getObject((int)csiTypes.csiUnitaImmobiliare, "Nome", this.UnitàImmobiliare);
            if (object.Equals(uib, null)) return "Unità da valutare non assegnata";

            int idx = this.component.getIndexObject((int)csiTypes.csiUnitaImmobiliare, uib.ID);
            doc.open(template);
            doc.setCurrent(uib.objectName(), idx);
            doc.testConditionalBlocks();
            doc.setProcess(30);
            doc.expandBlocks();
            doc.setProcess(60);
            doc.expandTables(true);
            doc.setProcess(80);
            doc.convertText();
            doc.setProcess(100);
            doc.close();

            return doc.getOutput();
        }

        /// <summary>
        /// Same rendering sequence as printStimaMetodoConfronto, without building the comparables
        /// list.
        /// </summary>
        public string printStimaFinanziario(string template,int mode)
        {
            csiPrintDocument doc = new csiPrintDocument(this.component, this.objectName(), this.index);
            doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            if (!doc.open(template)) return "";

            csiUnitaImmobiliare uib = (csiUnitaImmobiliare)this.component.getObject((int)csiTypes.csiUnitaImmobiliare, "Nome", this.UnitàImmobiliare);
            if (object.Equals(uib, null)) return "Unità da valutare non assegnata";

            int idx = this.component.getIndexObject((int)csiTypes.csiUnitaImmobiliare, uib.ID);
            doc.open(template);
            doc.setCurrent(uib.objectName(), idx);
            doc.testConditionalBlocks();
            doc.setProcess(30);
            doc.expandBlocks();
            doc.setProcess(60);
            doc.expandTables(true);
            doc.setProcess(80);
            doc.convertText();
            doc.setProcess(100);
            doc.close();

            return doc.getOutput();
        }

        /// <summary>
        /// The current object is set by the name "UnitàImmobiliare" with this project's index, not
        /// with a looked-up unit.
        /// </summary>
        public string printListinoPrezzi(string template,int mode)
        {
            csiPrintDocument doc = new csiPrintDocument(this.component, this.objectName(), this.index);
            doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            if (!doc.open(template)) return "";
            doc.open(template);

            doc.setCurrent("UnitàImmobiliare", this.index);
            doc.testConditionalBlocks();
            doc.setProcess(30);
            doc.expandBlocks();
            doc.setProcess(60);
            doc.expandTables(true);
            doc.setProcess(80);
            doc.convertText();
            doc.setProcess(100);
            doc.close();

            return doc.getOutput();
        }

        /// <summary>
        /// Renders the unit sheet with the subject unit as current, using the same step sequence.
        /// </summary>
        public string printSchedaImmobile(string template,int mode)
        {
            csiPrintDocument doc = new csiPrintDocument(this.component, this.objectName(), this.index);
            doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            if (!doc.open(template)) return "";

            csiUnitaImmobiliare uib = (csiUnitaImmobiliare)this.component.getObject((int)csiTypes.csiUnitaImmobiliare, "Nome", this.UnitàImmobiliare);
            if (object.Equals(uib, null)) return "Unità da valutare non assegnata";

            int idx = this.component.getIndexObject((int)csiTypes.csiUnitaImmobiliare, uib.ID);
            doc.open(template);
            doc.setCurrent(uib.objectName(), idx);
            doc.testConditionalBlocks();
            doc.setProcess(30);
            doc.expandBlocks();
            doc.setProcess(60);
            doc.expandTables(true);
            doc.setProcess(80);
            doc.convertText();
            doc.setProcess(100);
            doc.close();

            return doc.getOutput();
        }

        /// <summary>
        /// Builds the comparables list first; the subject is looked up before the template is
        /// opened.
        /// </summary>
        public string printStimaMetodoMCA(string template,int mode)
        {
            if (!printListaImmobili()) return "";
            csiPrintDocument doc = new csiPrintDocument(this.component, this.objectName(), this.index);
            doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            csiUnitaImmobiliare uib = (csiUnitaImmobiliare)this.component.getObject((int)csiTypes.csiUnitaImmobiliare, "Nome", this.UnitàImmobiliare);
            if (object.Equals(uib, null)) return "Unità da valutare non assegnata";
            int idx = this.component.getIndexObject((int)csiTypes.csiUnitaImmobiliare, uib.ID);

            if (!doc.open(template)) return "";

            doc.setCurrent(uib.objectName(), idx);
            doc.testConditionalBlocks();
            doc.setProcess(30);
            doc.expandBlocks();
            doc.setProcess(60);
            doc.expandTables(true);
            doc.setProcess(80);
            doc.convertText();
            doc.setProcess(100);
            doc.close();

            return doc.getOutput();
        }
        #endregion

        #region CALC METHODS ------------------------
        /// <summary>
        /// Point-of-merit valuation. It recomputes room and unit coefficients, averages each usable
        /// comparable's Pu / CoeffTot to a normalised unit price, then scales that by the subject's
        /// CoeffTot and SupComm. Example: comparables with Pu 2000 / CoeffTot 1.0 and Pu 2400 /
        /// CoeffTot 1.2 both give 2000. With a subject CoeffTot of 1.1 the result is Pu 2200, and
        /// with SupComm 80 the Prezzo is 176000.
        /// </summary>
        public bool calculatePuntiDiMerito()
        {
            // Recupero unità da valutare
            csiDataRow r_ui = null;
            csiUnitaStiImm stimData = null;
            csiUnitaStiImm stiDataPtr = null;
            // Cerca dati unità da valutare
            csiUnitaImmobiliare uib = (csiUnitaImmobiliare)this.component.getObject((int)csiTypes.csiUnitaImmobiliare, "Nome", this.UnitàImmobiliare);
            if (object.Equals(uib, null)) return false;
            csiDataRow r_uib = this.component.getCsiDataRow((int)csiTypes.csiUnitaImmobiliare, "UnitaImmobiliare", "Nome", this.UnitàImmobiliare);
            // AC1
            this.component.clearData((int)csiTypes.csiUnitaStimatePDM);
            int count = this.component.getDataCount(407);
            for (int i = 1; i <= count; i++)
            {
                r_ui = this.component.getCsiDataRow(407,i);
                this.component.executeProcessLabel = "Calcolo coefficienti vano " + i.ToString() + "/" + count.ToString();
                this.calcCoeffVano(r_ui);
            }
            // AC2
            count = this.component.getDataCount((int)csiTypes.csiUnitaImmobiliare);
            // Every unit, including disabled ones and the subject, gets CoeffGamma and CoeffTot
            // before any comparison is made.
            for (int i = 1; i <= count; i++)
            {
                r_ui = this.component.getCsiDataRow((int)csiTypes.csiUnitaImmobiliare,i);
                this.component.executeProcessLabel = "Calcolo coefficienti unità " + i.ToString() + "/" + count.ToString();
                double coeffAlfa = calcCoeffTerritorio(this.component, r_ui);
                double coeffBeta = calcCoeffEdificio(this.component, r_ui);
                calcCoeffUnita(this.component, coeffAlfa, coeffBeta, r_ui);
            }
            // AC5 creates stimData , modify R4
            // Prepara prima il soggetto
            stimData = new csiUnitaStiImm(this.component);
            stimData.createDataRow();
            stimData.setDefault();
            stimData.importFrom("",r_uib);
            stimData.Nome = stimData.Nome + " (stimata)";
            this.component.addNewObject(stimData);
            stiDataPtr = stimData;
            int n = 0;
            double sum_pu = 0;
            count = this.component.getDataCount((int)csiTypes.csiUnitaImmobiliare);
            // Seleziona dati di mercato
            this.component.addMessage("Confrontro con unità interne allo stesso fabbricato del subject:");
            for (int i = 1; i <= count; i++)
            {
                r_ui = this.component.getCsiDataRow((int)csiTypes.csiUnitaImmobiliare,i);
                // A unit is skipped if it is the subject, is disabled, or has Pu 0. A unit with
                // CoeffTot 0 is skipped with a warning, because it would divide by zero.
                if (r_ui.get("Nome").Equals(this.UnitàImmobiliare)) continue; // salta l'autoconfronto
                if (r_ui.getB("Disabilitato")) continue;
                double Pu = r_ui.getD("Pu");
                double coeffTot = r_ui.getD("CoeffTot");
                if (Pu == 0) continue;  // Salta unita non valutate
                if (coeffTot == 0)
                {
                    this.component.addWarning("Il CoeffTot di " + r_ui.get("Nome") + " è nullo: scartato", (int)csiTypes.csiUnitaImmobiliare, r_ui.getI("ID"));
                    continue;
                }
                this.component.executeProcessLabel = "Confronto con immobili interni: " + i.ToString() + "/" + count.ToString();
                sum_pu += Pu / coeffTot;
                n++;
                // AC5
                stimData = new csiUnitaStiImm(this.component);
                stimData.createDataRow();
                stimData.setDefault();
                stimData.importFrom("",r_ui);
                this.component.addNewObject(stimData);
                this.component.addMessage("Unità " + r_ui.get("Nome"));
            }
            if (n == 0) this.component.addMessage("Nessun confronto");
            // When n is 0 the method returns false before the average is used.
            sum_pu /= n;
            if (n > 0) this.component.addWarning(n.ToString() + " unità totali confrontate");
            else
            {
                this.component.addWarning("Non ci sono unità da confrontare");
                return false;
            }
            // scrive risultati
            uib.setVar("Pu", sum_pu * uib.CoeffTot);
            uib.Prezzo = sum_pu * uib.CoeffTot * uib.SupComm;
            stiDataPtr.Prezzo = uib.Prezzo;
            this.Valore = uib.Prezzo;
            return true;
        }
        
        // Metodo MCA
        public bool calculateMCA()
        {
            csiUnitaImmobiliare uib_s = null;
            // Nuovo database stima
            StiImm stima = new StiImm();
            stima.data = this.Data;//importa la data di valutazione

            csiObject[] objCar = this.component.getObjects((int)csiTypes.csiCaratteristicaMCA);
            if (object.Equals(objCar, null)) return false;
            this.component.clearMessages();
            this.component.addMessage("S T I M A   C O N   I L   M E T O D O   M C A");
            this.component.addMessage("ELENCO CARATTERISTICHE:");

            // Aggiunge all database le caratteristiche definite nella scheda stima
            for (int i = 1; i <= objCar.Length; i++)
            {
                csiCaratteristicaMCA c = (csiCaratteristicaMCA)objCar[i - 1];
                if (c.Disabilitato) continue;

                // The position of Tipo in StiImm._ListofMCATipoCar picks the kind. 0 is only
                // warned about and not added, 1 is the date, 2 to 6 are surface kinds, and any
                // other position becomes a user characteristic with its own formula.
                int t = ExtStrings.indexOf(c.Tipo, StiImm._ListofMCATipoCar);
                switch (t)
                {
                    case 0: // Unknown
                        this.component.addWarning("Warning: caratteristica: " + c.Codice + " " + c.Tipo + " non disponibile");
                        break;
                    case 1:// Data
                        stima.addCaratteristicaData(c.Codice, c.Formula);
                        this.component.addMessage("-Caratteristica: Data");
                        break;
                    case 2:// SupComm
                        stima.addCaratteristicaSup(c.Codice, StiImm.TipoSuperficie.Commerciale, c.Formula);
                        this.component.addMessage("-Caratteristica: Superficie commerciale");
                        break;
                    case 3:// SupPrinc
                        stima.addCaratteristicaSup(c.Codice, StiImm.TipoSuperficie.Principale, c.Formula);
                        this.component.addMessage("-Caratteristica: Superficie principale");
                        break;
                    case 4:// SupSecondaria
                        stima.addCaratteristicaSup(c.Codice, StiImm.TipoSuperficie.Secondaria, c.Formula);
                        this.component.addMessage("-Caratteristica: Superficie secondaria");
                        break;
                    case 5:// SupOrnamento
                        stima.addCaratteristicaSup(c.Codice, StiImm.TipoSuperficie.Ornamento, c.Formula);
                        this.component.addMessage("-Caratteristica: Superficie di ornamento");
                        break;
                    case 6:// SupServizio
                        stima.addCaratteristicaSup(c.Codice, StiImm.TipoSuperficie.Servizio, c.Formula);
                        this.component.addMessage("-Caratteristica: Superficie di servizio");
                        break;
                    default:
                        stima.addCaratteristicaUser(c.Codice, c.Tipo, c.Formula);
                        this.component.addMessage("-Caratteristica: " + c.Codice + " " + c.Tipo);
                        break;
                }
            }
             //AC4
            if (stima.getNumCaratteristiche() == 0)
            {
                csiActionCommand.ShowMessage(this.component, this, "Impossibile effettuare il calcolo caratteristiche MCA non inserite");
                return false;
            }
            //AC1 AC2 AC3 Immobile (UIB ed Edificio)
            csiObject[] objUib = this.component.getObjects((int)csiTypes.csiUnitaImmobiliare);
            if (object.Equals(objUib, null)) return false;
            this.component.addMessage("Confrontro con UNITA' IMMOBILIARI presenti negli edifici di progetto:");
            for (int i = 1; i <= objUib.Length; i++)
            {
                StiImm.Immobile imm = null;
                csiUnitaImmobiliare uib = (csiUnitaImmobiliare)objUib[i - 1];
                // Disabled units are logged and left out of the model.
                if (uib.Disabilitato) { this.component.addMessage("Edificio: " + uib.Edificio + " Unità: " + uib.getVarS("Nome") + "(disabilitata)"); continue; }
                if (uib.getVarS("Nome").Equals(this.UnitàImmobiliare))
                {
                    // The subject's DataR is set to the valuation date, and imm.data is then taken
                    // from DataR for every unit, the subject included.
                    uib_s = uib;
                    uib.DataR = this.Data;
                }

                imm = stima.addImmobile(uib.Nome);
                if (!object.Equals(imm, null))
                {
                    csiCoefficienteUnitaStiImm.fillUnità(this.component, uib, imm);
                    if(!uib.getVarS("Nome").Equals(this.UnitàImmobiliare))
                        this.component.addMessage("Edificio: " + uib.Edificio + " Unità: " + uib.getVarS("Nome") + " ("+uib.Prezzo.ToString("0.##")+"€)");
                    else
                        this.component.addMessage("Edificio: " + uib.Edificio + " Unità: " + uib.getVarS("Nome") + " (subject)");
                    imm.data = uib.DataR; // Data ricavata dal database
                }
            }


            // The subject is chosen by name from the units already added; if it is not found, the
            // calculation stops.
            stima.setSubject(this.UnitàImmobiliare);
            if (object.Equals(stima.getSubject(), null))
            {
                csiActionCommand.ShowMessage(this.component, this, "Subject errato: " + this.UnitàImmobiliare);
                return false;
            }
            // The count of comparables comes from the model, and any value outside 3 to 5 stops
            // the calculation.
            this.setVar("Nc", stima.getNumComparables());
            if (this.Nc < 3 || this.Nc > 5)
            {
                csiActionCommand.ShowMessage(this.component, this, "Numero di comparables errato [3-5]: " + this.Nc.ToString());
                return false;
            }
            this.component.addMessage("Numero di comparabili totali: " + this.Nc.ToString());
            stima.calcMCA();
            //R3
            this.Valore = stima.subject.prezzoMCA;
            if(uib_s!=null)
                uib_s.Prezzo = this.Valore;
            
            //R7
            this.component.clearData((int)csiTypes.csiTabellaMCA);
            // The first table row, "INIT", holds each comparable's price with no decimals. One row
            // per enabled characteristic found in the model follows.
            csiTabellaMCA r_row = csiTabellaMCA.add(this.component, "INIT");
            for (int i = 1; i <= this.Nc; i++)
            {
                StiImm.Immobile comp = stima.getComparable(i);
                r_row.setVar("Prezzo" + i.ToString(), comp.prezzo.ToString("0"));
            }

            int nCar = 0;
            for (int i = 1; i <= objCar.Length; i++)
            {
                csiCaratteristicaMCA _objCar = (csiCaratteristicaMCA)objCar[i - 1];
                if (_objCar.Disabilitato) continue;// scarta caratteristiche disabilitate
                StiImm.Caratteristica c = stima.getCaratteristica(_objCar.Codice);
                if (object.Equals(c, null)) continue;// scarta caratteristiche non disponibili
                r_row = csiTabellaMCA.add(this.component, _objCar.Codice);

                // AC3
                int xsub = stima.findImmobile(this.UnitàImmobiliare);
                r_row.Dati0 = c.dati[xsub - 1];
                for (int i2 = 1; i2 <= this.Nc; i2++)
                {
                    StiImm.Immobile imm = stima.getComparable(i2);
                    int id = stima.getAbsIndexComparable(i2);
                    r_row.setVar("Dati" + i2.ToString(), c.dati[id - 1]);
                    r_row.setVar("Calcolo" + i2.ToString(), c.calc[id - 1]);
                    r_row.setVar("Prezzo" + i2.ToString(), c.pmi[id - 1].ToString("0"));
                }
                nCar++;
            }
            // The counts are reported separately when some characteristics were disabled or not
            // found.
            if (nCar == objCar.Length)
                this.component.addMessage("Numero di caratteristiche: " + nCar.ToString());
            else
            {
                this.component.addMessage("Numero di caratteristiche totali: " + objCar.Length.ToString());
                this.component.addMessage("Numero di caratteristiche considerate: " + nCar.ToString());
            }
            this.setVar("Em", stima.errPercMCA);
            this.setVar("EmonoP", stima.errPercMonoP);
            this.component.addMessage("Errore percentuale: " + this.Em.ToString("0.##") + "%");
            this.component.addMessage("Errore percentuale stima monoparametrica: " + this.EmonoP.ToString("0.##") + "%");
            return true;
        }

        public void calculateSistemaDiStima()
        {
            throw (new ApplicationException("Metodo non supportato nella versione attuale"));
        }

        /// <summary>
        /// Capitalisation method. With Durata 0, Valore = Rn / saggio_r. Otherwise each yearly flow
        /// i is multiplied by 1/(1+r)^i and the results are summed. Example: r 0.05 with two flows
        /// of 1000 gives 952.38 + 907.03 = 1859.41.
        /// </summary>
        public bool calculateIncomeApproach()
        {
            // AC4
            this.component.clearData((int)csiTypes.csiUnitaStimatePDM);
            csiUnitaImmobiliare uib = (csiUnitaImmobiliare)this.component.getObject((int)csiTypes.csiUnitaImmobiliare, "Nome",this.UnitàImmobiliare);
            if (object.Equals(uib,null))
            {
                this.component.addError("Unità immobiliare da stimare non definita o inesistente nella scheda stima");
                return false;
            }
            if (this.Durata == 0)
            {
                if (this.Rn == 0)
                {
                    this.component.addError("Reddito netto non impostato nella scheda stima");
                    return false;
                }
                this.component.addMessage("Reddito netto annuale " + this.Rn.ToString("0.##") + " euro");
                if (this.saggio_r <= 0)
                {
                    this.component.addError("Saggio di sconto non valido nella scheda stima");
                    return false;
                }
                this.component.addMessage("Saggio di sconto " + this.saggio_r.ToString("0.##"));
                this.component.addMessage("Durata indefinita");
                this.Valore = this.Rn / this.saggio_r;
                uib.Prezzo = this.Valore;
                return true;
            }
            else
            {
                double val = 0;
                // Verifica saggio di sconto
                if (this.saggio_r <= 0)
                {
                    this.component.addError("Saggio di sconto non valido nella scheda stima");
                    return false;
                }

                this.component.addMessage("Saggio di sconto " + this.saggio_r.ToString("0.##"));
                // The number of years is the count of flow rows, not Durata; preparaFlussi aligns
                // the two when "Flussi finanziari" is opened.
                int count = this.component.getDataCount(3055);
                this.component.addMessage("Durata " + count.ToString() + " anni");
                double zj = 1 + this.saggio_r;
                for (int i = 1; i <= count; i++)
                {
                    csiFlussoAnnuale fa = (csiFlussoAnnuale)this.component.getObject(3055, i);
                    // Sconto and FlussoScontato are written to the row and read back through the
                    // properties, so the values shown in the flow list are the ones summed.
                    fa.setVar("Sconto", 1 / Math.Pow(zj, i));
                    fa.setVar("FlussoScontato", fa.Flusso * fa.Sconto);
                    val += fa.FlussoScontato;
                }
                // A zero total, for example when no flows were entered, stops the calculation.
                if (val == 0)
                {
                    this.component.addError("Reddito netto totale pari a zero: occorre inserire i flussi annuali nella scheda stima");
                    return false;
                }
                this.component.addMessage("Reddito netto totale " + val.ToString("0.##") + " euro");
                this.Valore = val;
                uib.Prezzo = val;
                return true;
            }
        }

        public void calculateCostApproach()
        {
            throw (new ApplicationException("Metodo non supportato nella versione attuale"));
        }

        /// <summary>
        /// Prices every enabled unit from the project unit price: Pu = project Pu × CoeffTot, and
        /// Prezzo = Pu × SupComm rounded to units. Example: 2000 × 1.1 = 2200, and with SupComm
        /// 75.5 the Prezzo is 166100. Units with CoeffTot or SupComm of 0 are skipped with a
        /// warning. This does not depend on Metodo or Calcolato.
        /// </summary>
        public bool calculatePrezzi()
        {
            this.component.clearMessages();

            this.component.addMessage("#CALCOLO PREZZI");
            int count = this.component.getDataCount(csiObjectType.csiUnitaImmobiliare);
            for (int i = 1; i <= count; i++)
            {
                csiUnitaImmobiliare uib = (csiUnitaImmobiliare)this.component.getObject(csiObjectType.csiUnitaImmobiliare,i);//R.1
                if (uib.Disabilitato) continue; // Skippa disabilitati

                if (uib.CoeffTot == 0) // Se il coefficiente totale dell'immobile è nullo, segnala errore: prezzo nullo
                { this.component.addWarning("Il CoeffTot. di: " + uib.Nome + " è nullo: scartato", uib.csiType(), uib.ID); continue; }

                if (uib.SupComm == 0) // Se la superficie commerciale del'immobile è nulla, segnala errore: prezzo nullo
                { this.component.addWarning("La sup.commerciale di: " + uib.Nome + " è nullo: scartato", uib.csiType(), uib.ID); continue; }

                this.component.executeProcessLabel = "Immobili: " + i.ToString() + "/" + count.ToString();
                this.component.addMessage("Unità abitativa: " + uib.Nome);
                uib.Pu = this.Pu * uib.CoeffTot; //R.5

                uib.Prezzo = Math.Round(uib.Pu * uib.SupComm, 0); // riga6: valore dell'immobile
                this.component.addMessage("Valore dell'unità abitativa: " + uib.Prezzo.ToString("0") + "€");
            }
            return true;
        }

        /// <summary>
        /// Clears Calcolato and the messages, logs the inputs, and dispatches by comparing Metodo
        /// with _ListofMetodo entries 0, 1 and 2. A Metodo matching none leaves Calcolato false.
        /// Only a successful run logs the final value, with two decimals.
        /// </summary>
        public bool calculate()
        {
            this.Calcolato = false;
            this.component.executeProcess = 0;
            this.component.executeProcessLabel = "Calcolo Stima";
            this.component.clearMessages();
            // Genera messaggi iniziali (R2)
            this.component.addMessage("#CALCOLO STIMA");
            this.component.addMessage("Data della stima: " + this.Data.ToShortDateString());
            this.component.addMessage("Unità abitativa da stimare: " + this.UnitàImmobiliare);
            this.component.addMessage("Metodo di calcolo: " + this.Metodo);
            if (this.Metodo.Equals(_ListofMetodo[0])) this.Calcolato = this.calculatePuntiDiMerito();
            else if (this.Metodo.Equals(_ListofMetodo[1])) this.Calcolato = this.calculateMCA();
            else if (this.Metodo.Equals(_ListofMetodo[2])) this.Calcolato = this.calculateIncomeApproach();
            if(this.Calcolato) this.component.addMessage("Valore dell'unità abitativa: " + this.Valore.ToString("0.00") + "€");
            return this.Calcolato;
        }
        #endregion
    }
}
