/*
 * Holds the settings and results of a property valuation for one chosen real-estate unit, and runs
 * it by one of three methods. The first is a points-of-merit comparison that averages
 * price-per-coefficient ratios of other units. The second is a market comparison delegated to
 * selviRen.StiImm. The third capitalises net income or discounts yearly flows. Coefficients are
 * products of factor rows matched by Tipo and Descrizione; they feed each unit's CoeffTot, which
 * both the merit method and calculatePrezzi rely on. Commands built by getCommands come back
 * through ExecuteAction and are matched by title, so both must use the same strings. Property
 * values live in the object's variable store through getVar/setVar, while drop-down lists are
 * static and shared.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Drawing.Design;

using selneNor.core;

namespace selneNor
{
    /// <summary>
    /// Edited through a property grid: the letter prefixes of the category constants order the
    /// groups, and list-valued string properties draw their choices from objStringConverter.
    /// </summary>
    public class csiProgettoStiImm : csiObject
    {
        /// <summary>
        /// Territory object taken from type 113, record 1, in init; calcCoeffTerritorio reads its
        /// fields, so it must be set before CoeffAlfa or any calculation is used.
        /// </summary>
        private csiTerritorio territorio;
        /// <summary>
        /// Building object taken from type 408, record 1, in init; its Nome also labels every
        /// comparable row copied into the estimate table.
        /// </summary>
        private csiEdificio edificio;

        /// <summary>
        /// Unlike the indexed constructor, this one does not call init, so territorio, edificio and
        /// the static name lists stay unset until init runs.
        /// </summary>
        public csiProgettoStiImm(csiComponent component) : base(component, 0)
        {
        }
        public csiProgettoStiImm(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Default discount rate of 5%; calculateIncomeApproach rejects values at or below
            // zero, and with this default an Rn of 12000 capitalises to 240000.
            saggio_r = 0.05;
        }
        public override void init()
        {
            base.init();
            // The lists are static, so each init refreshes the choices for every instance:
            // Nominativo of type 100 rows feeds Committente and Valutatore, and Nome of type 406
            // rows feeds UnitàImmobiliare.
            _ListofAnagrafica = component.fillStringList(_ListofAnagrafica, 100, "Nominativo", false);
            _ListofUnita = component.fillStringList(_ListofUnita, 406, "Nome", true);
            // recupero dati territorio
            territorio = (csiTerritorio)component.getObject(113, 1);
            // recupero dati edificio
            edificio = (csiEdificio)component.getObject(408, 1);
        }

        public override string objectName()
        {
            return "ProgettoStiImm";
        }

        public override int csiType()
        {
            return 3050;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return 1037;
        }
        /// <summary>
        /// Called with the name of a changed property (ExecuteAction passes it in param3 for action
        /// 99); a change to any input of the income method clears Valore so an old result is not
        /// left showing. Returns false for names it does not handle.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("Durata"))
            {
                Valore = 0.00f;
                // A finite duration makes the income method use discounted yearly flows, which
                // never read Rn, so Rn is zeroed; Durata 0 keeps Rn because the perpetuity formula
                // Rn / saggio_r needs it.
                if (Durata > 0) Rn = 0.00f;
                return true;
            }
            else if (name.Equals("Rn"))
            {
                Valore = 0.00f;
                return true;
            }
            else if (name.Equals("Metodo"))
            {
                Valore = 0.00f;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Used by the find editor of Committente and Valutatore; any other variable name gets its
        /// current value back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Committente") || varname.Equals("Valutatore")  )
            {
                csiAnagrafica a = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", 100, "", true);
                // A null result means no entry was picked, so the field keeps the value it had.
                if (!Object.Equals(a, null)) return (a.Nominativo);
                return (value);
            }
            return (value);
        }
        /// <summary>
        /// Keys are the titles, and ExecuteAction compares against those exact titles, so renaming
        /// a command here needs the same change there; Dictionary.Add throws on a duplicate title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            // Count is 0 here, so this command gets number 1; after the two table commands (fixed
            // at 1) are added, Flussi finanziari gets 4 and Calcola prezzi gets 5.
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.title = "Calcola stima";
            cmd.icon = 1055;
            cmd.bDataEditView = true;
            cmd.ot_type = csiType();
            cmd.objID = 1;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            // Type 3161 is the table that calculateMCA clears and refills with csiTabellaMCA rows.
            cmd.ot_type = 3161;
            cmd.title = "Tabella MCA";
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            // Type 3048 is the table that calculatePuntiDiMerito clears and refills with
            // csiUnitaStiImm rows.
            cmd.ot_type = 3048;
            cmd.title = "Tabella PDM";
            cmd.icon = 264;
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.title = "Flussi finanziari";
            cmd.icon = 1143;
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);

            // calcolo prezzi secondo sistema di stima impostato
            cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.title = "Calcola prezzi";
            cmd.icon = 1037;
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);

            return (commands);
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is turned back into a title by getCommandKey over a freshly built
            // command list, so dispatch depends on getCommands yielding the same titles each time;
            // actions 99 and 173 are matched by number instead.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Calcola stima"))
            {
                csiActionCommand cmd = new csiActionCommand(component, this);
                // calculate runs inside ExecuteProcess, which is why the calculation methods keep
                // updating executeProcessLabel as they go.
                cmd.ExecuteProcess("Calcolo stima", calculate);
                return true;
            }
            // calcolo dei prezzi delle unità immobiliari
            else if (key.Equals("Calcola prezzi"))
            {   
                calculatePrezzi();
                return true;
            }
            else if (key.Equals("Flussi finanziari"))
            {   
                // With Durata 0 there are no yearly flows, so nothing is shown, yet the action
                // still counts as handled.
                if (Durata > 0)
                {
                    // Brings the number of type 3055 flow rows in line with Durata before the list
                    // is opened.
                    preparaFlussi();
                    csiActionCommand cmd = new csiActionCommand(component, this);
                    cmd.ShowListEditor("Flussi annuali", 3055, false);
                }
                return true;
            }
            else if (action == 99)
            {
                recalc(param3);
                return true;
            }
            else if (action == 173)
            {   // stampa da modello editor
                // Only the ElencoImmobili print model is handled; any other model returns false.
                if (param3.Equals("ElencoImmobili"))
                {   // Lista 
                    makeListaImmobili((csiPrintDocument)sender);
                    return true;
                }
                else return (false);
            }
            return (false);
        }
        #region private setup methods
        /// <summary>
        /// Returns 0 when no row of table 3054 matches both Tipo and Descrizione; since
        /// calcCoeffTerritorio multiplies the four factors, one unmatched description makes the
        /// whole territorial coefficient 0.
        /// </summary>
        public double getCoeffTerritorio(string tipo, string descrizione)
        {
            csiDataRow r = component.getCsiDataRow(3054,"Tipo",tipo,"Descrizione",descrizione);
            if (!Object.Equals(r, null)) 
                return (r.getD("Valore"));
            return (0);
        }

        public double calcCoeffTerritorio(csiTerritorio territorio)
        {
            // Example: Ambiente 1.10, Parcheggi 0.95, Verde 1.00 and Servizi 1.05 give 1.10 × 0.95
            // × 1.00 × 1.05 ≈ 1.097.
            return (getCoeffTerritorio("Ambiente", territorio.LivelloAmbiente)
                * getCoeffTerritorio("Parcheggi", territorio.Parcheggi)
                * getCoeffTerritorio("Verde", territorio.Verde)
                * getCoeffTerritorio("Servizi", territorio.Servizi));
        }

        /// <summary>
        /// Same lookup as getCoeffTerritorio but on table 3053; a missing row yields 0.
        /// </summary>
        public double getCoeffEdificio(string tipo, string descrizione)
        {
            csiDataRow r = component.getCsiDataRow(3053, "Tipo", tipo, "Descrizione", descrizione);
            if (!Object.Equals(r, null)) 
                return (r.getD("Valore"));
            return (0);
        }

        public double calcCoeffEdificio(csiEdificio edificio)
        {
            // Product of three factors, e.g. 1.0 × 1.1 × 0.9 = 0.99; any unmatched value zeroes
            // CoeffBeta and, through calcCoeffUnita, the CoeffTot of every unit of the project.
            return (getCoeffEdificio("Stato",edificio.Stato) 
                * getCoeffEdificio("Tipologia", edificio.Tipologia)
                * getCoeffEdificio("Dotazioni", edificio.Dotazioni));
        }

        public double getCoeffVano(string tipo, string descrizione)
        {
            csiDataRow r = component.getCsiDataRow(3052, "Tipo", tipo, "Descrizione", descrizione);
            if (!Object.Equals(r, null))
                return (r.getD("Valore"));
            return (0);
        }

        /// <summary>
        /// Writes the factor straight into the vano row's CoeffUtilizzazione column; an unmatched
        /// Utilizzazione stores 0.
        /// </summary>
        public void calcCoeffVano(csiDataRow r_vano)
        {
            r_vano.set("CoeffUtilizzazione", getCoeffVano("Utilizzazione", r_vano.get("Utilizzazione")));
        }

        /// <summary>
        /// Lookup on table 3051, with the same zero-on-miss rule as the other getCoeff methods.
        /// </summary>
        public double getCoeffUnità(string tipo, string descrizione)
        {
            csiDataRow r = component.getCsiDataRow(3051, "Tipo", tipo, "Descrizione", descrizione);
            if (!Object.Equals(r, null))
                return (r.getD("Valore"));
            return (0);
        }

        /// <summary>
        /// Writes two columns into the given unit row: CoeffGamma, the product of ten unit factors,
        /// and CoeffTot = CoeffGamma × coeffBeta × coeffAlfa. The row may belong to another
        /// project's component, but the factor tables are always read from this component. The
        /// Altezza factor is looked up with the row's AltezzaInterna column.
        /// </summary>
        public void calcCoeffUnita(double coeffAlfa, double coeffBeta, csiDataRow r_unità)
        {
            // coefficiente aggiuntivo unità immobiliare
            double coeff = getCoeffUnità("Stato", r_unità.get("Stato"))
                * getCoeffUnità("Finiture", r_unità.get("Finiture"))
                *getCoeffUnità("Destinazione", r_unità.get("Destinazione"))
                *getCoeffUnità("PosizionePiano", r_unità.get("PosizionePiano"))
                *getCoeffUnità("Estensione", r_unità.get("Estensione"))
                *getCoeffUnità("Luminosità", r_unità.get("Luminosità"))
                *getCoeffUnità("Prospetto", r_unità.get("Prospetto"))
                *getCoeffUnità("Orientamento", r_unità.get("Orientamento"))
                *getCoeffUnità("Altezza", r_unità.get("AltezzaInterna"))
                *getCoeffUnità("ClasseEnergetica", r_unità.get("ClasseEnergetica"));
            // If any of the ten lookups fails, CoeffGamma is 0; calculatePuntiDiMerito and
            // calculatePrezzi then skip that unit with a warning.
            r_unità.set("CoeffGamma", coeff);
                // Coefficiente totale 
            double tot = coeff * coeffBeta * coeffAlfa;
                // Example: CoeffGamma 1.2, CoeffBeta 0.99 and CoeffAlfa 1.097 give CoeffTot ≈
                // 1.303.
                r_unità.set("CoeffTot", tot);
        }

        /// <summary>
        /// Creates the flow row for year i with default values and adds it to the component;
        /// preparaFlussi calls it for years 1 to Durata.
        /// </summary>
        public void addFlussoAnnuale(int i)
        {
            csiFlussoAnnuale a = new csiFlussoAnnuale(component);
            a.createDataRow();
            a.setDefault();
            a.setVar("Anno", i);
            component.addNewObject(a);
        }
        /// <summary>
        /// Rebuilds all yearly flow rows whenever their count differs from Durata. For example,
        /// Durata 10 with 8 rows clears them and creates years 1 to 10, discarding flows already
        /// entered. When the count matches, existing rows and their values are kept.
        /// </summary>
        public void preparaFlussi()
        {
            int nFlussi = component.getDataCount(3055);
            int sync = Durata - nFlussi;
            if (sync != 0)
            {
                component.clearData(3055);
                for (int i = 1; i <= Durata; i++) addFlussoAnnuale(i);
            }
        }

        public void makeListaImmobili(csiPrintDocument print)
        {
            string fileName = component.getTempPath() + "ListaImmobili.docx";
            if (File.Exists(fileName))
            {
            }
        }
        #endregion
        #region private string conversion
        /// <summary>
        /// Supplies drop-down choices for string properties of csiProgettoStiImm; because the
        /// values are exclusive, the grid accepts only list entries.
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
                // Matching is by the owning type's name and the property's name, so renaming
                // either removes that property's list.
                if (context.PropertyDescriptor.ComponentType.Name == "csiProgettoStiImm")
                {
                    if (context.PropertyDescriptor.Name == "UnitàImmobiliare")
                        return (new StandardValuesCollection(csiProgettoStiImm._ListofUnita));
                    if (context.PropertyDescriptor.Name == "Metodo")
                        return (new StandardValuesCollection(csiProgettoStiImm._ListofMetodo));
                    if (context.PropertyDescriptor.Name == "FaseMercato")
                        return (new StandardValuesCollection(csiProgettoStiImm._ListofFaseMercato));
                    if (context.PropertyDescriptor.Name == "Destinazione")
                        return (new StandardValuesCollection(csiProgettoStiImm._ListofDestinazione));
                    // Committente and Valutatore share the names list filled by init; before init
                    // it is null.
                    if (context.PropertyDescriptor.Name == "Committente")
                        return (new StandardValuesCollection(csiProgettoStiImm._ListofAnagrafica));
                    if (context.PropertyDescriptor.Name == "Valutatore")
                        return (new StandardValuesCollection(csiProgettoStiImm._ListofAnagrafica));
                }
                // Null for any other property, meaning it offers no standard values.
                return (null);
            }

        } // classe di conversione della stringa estesa a lookup grid
        #endregion
        #region proprietà di classe
        /// <summary>
        /// These two are filled from the component's data by init, so they start as null.
        /// </summary>
        public static string[] _ListofAnagrafica = null;
        public static string[] _ListofUnita = null;
        /// <summary>
        /// Order matters: calculate picks the method by comparing Metodo with entries 0, 1 and 2,
        /// and entry 0 is the value Metodo falls back on.
        /// </summary>
        public static string[] _ListofMetodo = new string[] {"Stima per punti di merito","Market Comparison Approach (MCA)","Stima per capitalizzazione del reddito" };
        public static string[] _ListofDestinazione = new string[] {"Abitazione","Ufficio","Commerciale" };
        public static string[] _ListofTipologiaImm = new string[] {"Nuovo","Usato","Ristrutturato" };
        public static string[] _ListofTipologiaTelvatia = new string[] {"Condominio", "Villa" };
        public static string[] _ListofDimensione = new string[] { "Piccola", "Media", "Grande" };
        public static string[] _ListofFaseMercato = new string[] { "Espansione", "Contrazione", "Recessione", "Recupero" };

        /// <summary>
        /// The property grid sorts categories alphabetically, so these letter prefixes fix the
        /// order in which the groups appear.
        /// </summary>
        const string catGenerale = "A) Generale";
        const string catAnagrafica = "B) Anagrafica";
        const string catMercato = "M) Mercato";
        const string catStatistiche = "S) Statistiche";
        const string catMCA = "T) MCA";
        #endregion

        [Category(catGenerale), Description("Data della stima")]
        public DateTime Data
        {
            get
            {
                return (getVarDateTime("Data"));
            }
            set
            {
                setVar("Data", value);
            }
        }

        
        [Category(catGenerale), Description("Unità immobiliare da sottoporre a stima"), TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "UnitaImmobiliare.Nome")]
        public string UnitàImmobiliare
        {
            get
            {
                // Every calculation looks up the unit whose Nome equals this value, so it must
                // match a unit's name exactly.
                string u = getCheckString("UnitàImmobiliare", "(non assegnato)");
                return (u);
            }
            set
            {
                setVar("UnitàImmobiliare", value);
            }
        }

        [Category(catGenerale), Description("Confronta con unità immobiliari di progetti esterni"), TypeConverter(typeof(edsBooleanConverter))]
        public bool UnitaEsterne
        {
            get
            {
                string val = getVarS("UnitaEsterne");
                // An unset or "0" stored value is read as false before getVarB converts it.
                if (val.Equals("0") || val.Equals("")) return (false);
                return (getVarB("UnitaEsterne"));
            }
            set
            {
                setVar("UnitaEsterne", value);
            }
        }


        [Category(catGenerale), Description("Metodo di stima"), TypeConverter(typeof(objStringConverter))]
        public string Metodo
        {
            get
            {
                // Falls back on the first list entry, the points-of-merit method.
                return (getCheckString("Metodo", _ListofMetodo[0]));
            }
            set
            {
                setVar("Metodo", value);
            }
        }

        [Category(catGenerale), Description("Durata dell'investimento [anni] (0=infinito)")]
        public int Durata   
        {
            get
            {
                return (getVarI("Durata"));
            }
            set
            {
                setVar("Durata", value);
            }
        }

        [Category(catGenerale), Description("Reddito netto annuo [euro]"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Rn
        {
            get
            {
                return (getVarD("Rn"));
            }
            set
            {
                setVar("Rn", value);
            }
        }

        [Category(catGenerale), Description("Valore più probabile [euro]"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Valore
        {
            get
            {
                return (getVarD("Valore"));
            }
            set
            {
                setVar("Valore", value);
            }
        }

        
        [Category(catAnagrafica), Description("Committente"), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [RefKey(2, "Anagrafica.Nominativo")]
        public string Committente
        {
            get
            {
                return (getVarS("Committente"));
            }
            set
            {
                setVar("Committente", value);
            }
        }

        [Category(catAnagrafica), Description("Valutatore"), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [RefKey(2, "Anagrafica.Nominativo")]
        public string Valutatore
        {
            get
            {
                return (getVarS("Valutatore"));
            }
            set
            {
                setVar("Valutatore", value);
            }
        }

        /// <summary>
        /// Recomputed from the territory object on every read, with no caching; it needs territorio
        /// set by init.
        /// </summary>
        public double CoeffAlfa
        {
            get
            {
                return (calcCoeffTerritorio(territorio));
            }
        }

        /// <summary>
        /// Recomputed from the building object on every read; it needs edificio set by init.
        /// </summary>
        public double CoeffBeta
        {
            get
            {
                return (calcCoeffEdificio(edificio));
            }
        }

        [Category(catMercato), Description("Prezzo unitario di vendita [euro/mq]")]
        public double Pu
        {
            get
            {
                return (getVarD("Pu"));
            }
            set
            {
                setVar("Pu", value);
            }
        }

        [Category(catMercato), Description("Fase del mercato"), TypeConverter(typeof(objStringConverter)), RefKey(1, "Espansione;Contrazione;Recessione;Recupero")]
        public string FaseMercato
        {
            get
            {
                return (getCheckString("FaseMercato", _ListofFaseMercato[0]));
            }
            set
            {
                setVar("FaseMercato", value);
            }
        }

        [Category(catMercato), Description("Destinazione"), TypeConverter(typeof(objStringConverter)), RefKey(1, "Abitazione;Ufficio;Commerciale")]
        public string Destinazione
        {
            get
            {
                return (getCheckString("Destinazione", _ListofDestinazione[0]));
            }
            set
            {
                setVar("Destinazione", value);
            }
        }

        [Category(catMercato), Description("Saggio di sconto"),DisplayName("r")]
        public double saggio_r
        {
            get
            {
                return (getVarD("saggio_r"));
            }
            set
            {
                setVar("saggio_r", value);
            }
        }


        [Category(catStatistiche), Description("Numero di piani")]
        public int NumPiani
        {
            get
            {
                return(component.getDataCount(400));
            }
        }

        [Category(catStatistiche), Description("Numero di unità immobiliari")]
        public int NumUnita
        {
            get
            {
                return (component.getDataCount(406));
            }
        }

        [Category(catStatistiche), Description("Numero di vani")]
        public int NumVani
        {
            get
            {
                return (component.getDataCount(407));
            }
        }

        [Category(catStatistiche), Description("Prezzo totale di vendita [euro]"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double PV
        {
            get
            {
                // Reads element 1 of the statistics array that getStatisticData returns for the PV
                // column of the unit rows.
                double[] stat = component.getStatisticData(406, "PV");
                return (stat[1]);
            }
        }

        [Category(catStatistiche), Description("Superficie commerciale totale"), TypeConverter(typeof(selneNorDoubleConverter)), SdM(uSdM.mq, uSdM.mq)]
        public double SupComm
        {
            get
            {
                double[] stat = component.getStatisticData(406, "SupComm");
                return (stat[1]);
            }
        }

        [Category(catMCA), Description("Errore % medio deve essere<=3%"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Em
        {
            get
            {
                return (getVarD("Em"));
            }
        }

        [Category(catMCA), Description("Errore % stima monoparametrica"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double EmonoP
        {
            get
            {
                return (getVarD("EmonoP"));
            }
        }

        /// <summary>
        /// Number of comparables from the last MCA run, hidden from the grid; calculateMCA rejects
        /// counts outside 3 to 5.
        /// </summary>
        [Browsable(false)]
        public int Nc
        {
            get
            {
                return (getVarI("Nc"));
            }
        }

        #region metodi utente private
        /// <summary>
        /// calcola coefficienti e attribuisce valore delle unità immobiliari
        /// ritorna true se trova il subject
        /// </summary>
        public bool calculatePuntiDiMerito()
        {
            // The subject is valued as the mean of Pu ÷ CoeffTot over all usable comparables,
            // times its own CoeffTot and surface. Example: comparables 2400/1.2 and 2100/1.05 both
            // give 2000, so a subject with CoeffTot 1.1 and SupComm 90 gets Pu 2200 and Prezzo
            // 198000.
            csiDataRow r_unità;
            csiDataRow r_vani;
            csiUnitaStiImm s_subject = null;
            csiUnitaStiImm s_unità = null;
            // trova il subject (prima congruenza)
            csiUnitaImmobiliare subject = (csiUnitaImmobiliare)component.getObject(406, "Nome", UnitàImmobiliare);
            // Without a unit named as UnitàImmobiliare the method returns before clearing or
            // computing anything.
            if (Object.Equals(subject, null)) return (false);
            // The subject's raw row is kept so it can be copied into the estimate table further
            // down.
            csiDataRow ru_subject = component.getCsiDataRow(406, "UnitàImmobiliare", "Nome", UnitàImmobiliare );

            // The estimate table is rebuilt from scratch on every run.
            component.clearData(3048);

            component.executeProcessLabel = "Calcolo coefficienti territorio";
            // Both building-level factors are computed once and reused for every unit of this
            // project.
            double coeffAlfa = calcCoeffTerritorio(territorio); 
            component.executeProcessLabel = "Calcolo coefficienti edificio";
            double coeffBeta = calcCoeffEdificio(edificio);
            // calcola coefficienti locali
            int n = component.getDataCount(407);
            // Vani are processed first, each getting its CoeffUtilizzazione.
            for (int i = 1; i <= n; i++)
            {
                r_vani = component.getCsiDataRow(407, i);
                component.executeProcessLabel = "Calcolo coefficienti vano "+i.ToString()+"/"+n.ToString();
                calcCoeffVano(r_vani);
            }
            // calcola coefficienti unità
            n = component.getDataCount(406);
            // Every unit row, the subject included, gets fresh CoeffGamma and CoeffTot before any
            // of them is read below.
            for (int i = 1; i <= n; i++)
            {
                r_unità = component.getCsiDataRow(406, i);

                component.executeProcessLabel = "Calcolo coefficienti unità " + i.ToString() + "/" + n.ToString();
                calcCoeffUnita(coeffAlfa, coeffBeta, r_unità);
            }
            // aggiungi unità immobiliare stimata come first entry nella tabella di stima
            s_subject = new csiUnitaStiImm(component);
            s_subject.createDataRow();
            s_subject.setDefault();
            s_subject.importFrom(edificio.Nome, ru_subject);
            // The suffix tells the subject's row apart from the comparable rows added after it.
            s_subject.Nome = s_subject.Nome + " (stimata)";
            component.addNewObject(s_subject);
            // itera su tutte le unità per trovare medie
            s_unità = s_subject;
            int numeroUnità = 0;
            double mediaRapportoPrezzoCoeff = 0;
            n = component.getDataCount(406);
            component.addMessage("Confrontro con unità interne allo stesso fabbricato del subject:");
            for (int i = 1; i <= n; i++)
            {
                r_unità = component.getCsiDataRow(406, i);
                // The subject is recognised by Nome and never serves as its own comparable.
                if (r_unità.get("Nome").Equals(UnitàImmobiliare)) continue; // doppione subject salta
                if (r_unità.getB("Disabilitato")) continue;

                // The Pu column is the comparable's price. A Pu of 0 means no price, so the unit
                // is skipped silently; a CoeffTot of 0 would make the ratio a division by zero, so
                // that unit is skipped with a warning.
                double prezzo = r_unità.getD("Pu");
                double coeffTot = r_unità.getD("CoeffTot");
                if (prezzo == 0) continue; // unità non valutata, no prezzo (saltala) 
                if (coeffTot == 0)
                {
                    component.addWarning("Il CoeffTot di " + r_unità.get("Nome") + " è nullo: scartato", 406, r_unità.getI("ID"));
                    continue;
                }
                component.executeProcessLabel = "Confronto con immobili interni: " + i.ToString() + "/" + n.ToString();
                // Only the sum is kept here; it is divided by numeroUnità once internal and
                // external units have all been added.
                mediaRapportoPrezzoCoeff += prezzo / coeffTot;
                numeroUnità++;
                s_unità = new csiUnitaStiImm(component);
                s_unità.createDataRow();
                s_unità.setDefault();
                s_unità.importFrom(edificio.Nome,r_unità);
                component.addNewObject(s_unità);
                component.addMessage("Unità "+edificio.Nome+"."+r_unità.get("Nome"));
            }
            if (numeroUnità == 0) component.addMessage("Nessun confronto");
            // External comparables come only from other open components whose class is csiEdiMod.
            if (UnitaEsterne)
            {
                component.addMessage("Confronto con unità esterne:");
                foreach (csiComponent c in component.components)
                {
                    if (c.Equals(component)) continue; // salta questo progetto
                    if (!c.GetType().Name.Equals("csiEdiMod")) continue;
                    string nomeEdificio = "";
                    csiTerritorio territorioEst = (csiTerritorio)c.getObject(113, 1);
                    csiEdificio edificioEst = (csiEdificio)c.getObject(408, 1);
                    if (!Object.Equals(edificioEst, null)) nomeEdificio = edificioEst.Nome;
                    // When the other project lacks a territory or building, its units are not
                    // recomputed and their stored CoeffTot is used as found.
                    bool coeffEst = !Object.Equals(territorioEst, null) && !Object.Equals(edificioEst, null);
                    double coeffAlfaEst = coeffEst ? calcCoeffTerritorio(territorioEst) : 0;
                    double coeffBetaEst = coeffEst ? calcCoeffEdificio(edificioEst) : 0;
                    // itera su tutte le unità per trovare medie
                    n = c.getDataCount(406);
                    for (int i = 1; i <= n; i++)
                    {
                        r_unità = c.getCsiDataRow(406, i);
                        if (r_unità.getB("Disabilitato")) continue;
                        double prezzo = r_unità.getD("Pu");
                        // Recalculation writes CoeffGamma and CoeffTot into the other project's
                        // unit rows, using this project's factor tables.
                        if (coeffEst) calcCoeffUnita(coeffAlfaEst, coeffBetaEst, r_unità);
                        double coeffTot = r_unità.getD("CoeffTot");
                        if (prezzo == 0) continue; // unità non valutata, no prezzo (saltala) 
                        if (coeffTot == 0)
                        {
                            component.addWarning(new csiObjectMsgLink(c, "Il CoeffTot di " + nomeEdificio + "." + r_unità.get("Nome") + " è nullo: scartato", 406, r_unità.getI("ID"))); 
                            continue;
                        }
                        component.executeProcessLabel = "Confronto con immobili esterni: " + i.ToString() + "/" + n.ToString();
                        mediaRapportoPrezzoCoeff += prezzo / coeffTot;
                        numeroUnità++;
                        s_unità = new csiUnitaStiImm(component);
                        s_unità.createDataRow();
                        s_unità.setDefault();
                        s_unità.importFrom(nomeEdificio, r_unità);
                        component.addNewObject(s_unità);
                        component.addMessage("Unità " + nomeEdificio + "." + r_unità.get("Nome") + " coeff:"+coeffTot.ToString("0.##"));
                    }
                }
            }       
            // prezzo e superficie subject
            mediaRapportoPrezzoCoeff /= numeroUnità;
            // With no comparables the method ends with false, and the subject's prices are left
            // untouched.
            if (numeroUnità > 0) component.addWarning(numeroUnità.ToString()+" unità totali confrontate");
            else
            {
                component.addWarning("Non ci sono unità da confrontare");
                return (false); // anomalia, non dovrebbe essere!
            }

            // Pu e Prezzo (non serviranno più)
            subject.setVar("Pu", mediaRapportoPrezzoCoeff * subject.CoeffTot);
            // Prezzo equals the mean ratio × CoeffTot × SupComm, i.e. the Pu just stored times the
            // commercial surface.
            subject.Prezzo = mediaRapportoPrezzoCoeff * subject.CoeffTot * subject.SupComm;
            // aggiorna righe di stima
            s_subject.Prezzo = subject.Prezzo;
            Valore = subject.Prezzo;

            return (true);
        }

        /// <summary>
        /// Builds a selviRen.StiImm model from the enabled characteristics (type 3160) and from the
        /// enabled units of this project and, optionally, of other projects, then copies the
        /// subject price and a comparison table back. Returns false, with a message, when there are
        /// no characteristics, the subject is not found or the comparable count lies outside 3 to
        /// 5.
        /// </summary>
        public bool calculateMCA()
        {
            csiUnitaImmobiliare subject = null;
            selviRen.StiImm mca = new selviRen.StiImm();
            mca.data = Data;
            // ciclo sulle caratteristiche
            csiObject[] cars = component.getObjects(3160);
            // A null array means there are no characteristics; messages are cleared only after
            // this check.
            if (Object.Equals(cars, null)) return (false);
            component.clearMessages();
            component.addMessage("S T I M A   C O N   I L   M E T O D O   M C A");
            component.addMessage("ELENCO CARATTERISTICHE:");
            for (int ic = 1; ic <= cars.Length; ic++)
            {
                csiCaratteristicaMCA car = (csiCaratteristicaMCA)cars[ic- 1];
                if (car.Disabilitato) continue;
                // The characteristic's type is mapped by its position in StiImm._ListofMCATipoCar.
                // Index 0 is reported as unavailable and not added, 1 is the date, and 2 to 6 are
                // the surface kinds. Any other index becomes a user characteristic under its own
                // Tipo.
                switch(selneNor.core.ExtStrings.indexOf(car.Tipo, selviRen.StiImm._ListofMCATipoCar))
                {
                    case 0:
                        component.addWarning("Warning: caratteristica: "+car.Codice+" "+car.Tipo+" non disponibile");
                        break;
                    case 1:
                        mca.addCaratteristicaData(car.Codice, car.Formula);
                        component.addMessage("-Caratteristica: Data");
                        break;
                    case 2:
                        mca.addCaratteristicaSup(car.Codice, selviRen.StiImm.TipoSuperficie.Commerciale, car.Formula);
                        component.addMessage("-Caratteristica: Superficie commerciale");
                        break;
                    case 3:
                        mca.addCaratteristicaSup(car.Codice, selviRen.StiImm.TipoSuperficie.Principale, car.Formula);
                        component.addMessage("-Caratteristica: Superficie principale");
                        break;
                    case 4:
                        mca.addCaratteristicaSup(car.Codice, selviRen.StiImm.TipoSuperficie.Secondaria, car.Formula);
                        component.addMessage("-Caratteristica: Superficie secondaria");
                        break;
                    case 5:
                        mca.addCaratteristicaSup(car.Codice, selviRen.StiImm.TipoSuperficie.Ornamento, car.Formula);
                        component.addMessage("-Caratteristica: Superficie di ornamento");
                        break;
                    case 6:
                        mca.addCaratteristicaSup(car.Codice, selviRen.StiImm.TipoSuperficie.Servizio, car.Formula);
                        component.addMessage("-Caratteristica: Superficie di servizio");
                        break;
                    default:
                        mca.addCaratteristicaUser(car.Codice, car.Tipo, car.Formula);
                        component.addMessage("-Caratteristica: "+car.Codice+" "+car.Tipo);
                        break;
                }

            }
            // Only characteristics that reached the model are counted, so a list made only of
            // disabled or index-0 entries stops here.
            if (mca.getNumCaratteristiche() == 0)
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile effettuare il calcolo caratteristiche MCA non inserite");
                return (false);
            }
            // ciclo sulle unità immobiliari
            csiObject[] objs = component.getObjects(406);
            if (Object.Equals(objs, null)) return (false);
            component.addMessage("Confrontro con UNITA' INTERNE allo stesso fabbricato del subject:");
            for (int iu = 1; iu <= objs.Length; iu++)
            {
                csiUnitaImmobiliare u = (csiUnitaImmobiliare)objs[iu - 1];
                if (u.Disabilitato)
                {
                    component.addMessage("Unità " + u.getVarS("Nome")+"(disabilitata)");
                    continue;
                }
                // The subject goes into the model together with the comparables, and its reference
                // date DataR is overwritten with the estimate's Data.
                if (u.getVarS("Nome").Equals(UnitàImmobiliare))
                {
                    subject = u;
                    u.DataR = Data; // aggiorna data riferimento
                }
                selviRen.StiImm.Immobile imm = mca.addImmobile(u.Nome);
                // When addImmobile returns null, that unit is neither filled nor listed in the
                // messages.
                if (!Object.Equals(imm, null))
                {
                    csiCoefficienteUnitaStiImm.fillUnità(component, u, imm);
                    if (!u.getVarS("Nome").Equals(UnitàImmobiliare))
                        component.addMessage("Unità " + u.getVarS("Nome") + " (" + u.Prezzo.ToString("0.##") + "€)");
                    else
                        component.addMessage("Unità " + u.getVarS("Nome") + " (subject)");
                    // Each Immobile takes the unit's DataR as its date.
                    imm.data = u.DataR;
                }
            }
            if (UnitaEsterne)
            {
                component.addMessage("Confrontro con UNITA' ESTERNE:");
                foreach (csiComponent c in component.components)
                {
                    if (c.Equals(component)) continue; // salta questo progetto
                    // External units are taken only from non-archive components whose main
                    // application has the same objectName as this one.
                    if (c.isArchivio("")) continue;
                    if (Object.Equals(c.getMainApp(), null)) continue;
                    if (!c.getMainApp().objectName().Equals(component.getMainApp().objectName())) continue;
                    string nomeProgetto = "";
                    objs = c.getObjects(406);
                    if (!Object.Equals(objs, null))
                    {
                        for (int iu = 1; iu <= objs.Length; iu++)
                        {
                            csiUnitaImmobiliare u = (csiUnitaImmobiliare)objs[iu - 1];
                            if (u.Disabilitato) continue;
                            selviRen.StiImm.Immobile imm = mca.addImmobile(u.Nome);
                            if (!Object.Equals(imm, null))
                            {
                                csiCoefficienteUnitaStiImm.fillUnità(component, u, imm);
                                component.addMessage("Unità " + nomeProgetto + "." + u.getVarS("Nome") + " (" + u.Prezzo.ToString("0.##") + "€)");

                            }
                        }
                    }
                }
            }
            // The subject is located by name among the units added above; the comparable count is
            // read only after it is set.
            mca.setSubject(UnitàImmobiliare);
            if (Object.Equals(mca.getSubject(), null))
            {
                csiActionCommand.ShowMessage(component, this, "Subject errato: " + UnitàImmobiliare);
                return (false);
            }
            setVar("Nc", mca.getNumComparables());
            // Nc is stored before the range check, so the property also shows a count that was
            // rejected.
            if (Nc < 3 || Nc > 5)
            {
                csiActionCommand.ShowMessage(component, this, "Numero di comparables errato [3-5]: " + Nc);
                return (false);
            }
            component.addMessage("Numero di comparabili totali: " + Nc);
            mca.calcMCA();
            // aggiornamento prezzi
            Valore = mca.subject.prezzoMCA;
            // Valore holds the model's prezzoMCA, and the subject unit found in the loop gets the
            // same figure as Prezzo.
            if (!Object.Equals(subject, null)) subject.Prezzo = Valore;

            // stampa finale
            component.clearData(3161);
            // Table 3161 is rebuilt; the INIT row carries each comparable's price in Prezzo1 to
            // PrezzoNc, formatted with no decimals.
            csiTabellaMCA r_mca = csiTabellaMCA.add(component, "INIT");
            int i;
            for (int ic = 1; ic <= Nc; ic++)
            {
                selviRen.StiImm.Immobile imm = mca.getComparable(ic);
                r_mca.setVar("Prezzo" + ic, imm.prezzo.ToString("0"));
            }
            int cou = 0;
            for (int ic = 1; ic <= cars.Length; ic++)
            {
                csiCaratteristicaMCA car = (csiCaratteristicaMCA)cars[ic - 1];
                if (car.Disabilitato) continue;
                // Each enabled characteristic gets its own row keyed by Codice. The arrays dati,
                // calc and pmi are indexed by 0-based position, while findImmobile and
                // getAbsIndexComparable return 1-based positions, hence the minus one.
                selviRen.StiImm.Caratteristica c_car = mca.getCaratteristica(car.Codice);
                r_mca = csiTabellaMCA.add(component, car.Codice);
                i = mca.findImmobile(UnitàImmobiliare);
                // Dati0 holds the subject's value for this characteristic; columns 1 to Nc hold
                // the comparables'.
                r_mca.Dati0 = c_car.dati[i - 1];
                for (int icomp = 1; icomp <= Nc; icomp++)
                {
                    selviRen.StiImm.Immobile imm = mca.getComparable(icomp);
                    int abs = mca.getAbsIndexComparable(icomp);
                    r_mca.setVar("Dati" + icomp, c_car.dati[abs - 1]);
                    r_mca.setVar("Calcolo" + icomp, c_car.calc[abs - 1]);
                    r_mca.setVar("Prezzo" + icomp, c_car.pmi[abs - 1].ToString("0"));
                }
                cou++;
            }
            // cou counts only enabled characteristics, so the two-line message appears whenever
            // any characteristic is disabled.
            if (cou == cars.Length) component.addMessage("Numero di caratteristiche: " + cou);
            else
            {
                component.addMessage("Numero di caratteristiche totali: " + cars.Length);
                component.addMessage("Numero di caratteristiche considerate: " + cou);
            }
            
            // Both error percentages are stored first and then read back through Em and EmonoP for
            // the messages.
            setVar("Em", mca.errPercMCA);
            setVar("EmonoP", mca.errPercMonoP);
            component.addMessage("Errore percentuale: " + Em.ToString("0.##") + "%");
            component.addMessage("Errore percentuale stima monoparametrica: " + EmonoP.ToString("0.##") + "%");
            return (true);
        }

        public void calculateSistemaDiStima()
        {
            throw new ApplicationException("Metodo non supportato nella versione attuale");
        }
        /// <summary>
        /// Ends with an error message and false when the subject is missing, when Rn is 0 with
        /// Durata 0, when saggio_r is at or below zero, or when the discounted flows sum to 0.
        /// </summary>
        public bool calculateIncomeApproach()
        {
            // Clears the type 3048 table before any check, so even a failed run leaves it empty.
            component.clearData(3048);
            // trova il subject (prima congruenza)
            csiUnitaImmobiliare subject = (csiUnitaImmobiliare)component.getObject(406, "Nome", UnitàImmobiliare);
            if (Object.Equals(subject, null 
                ))
            {
                component.addError("Unità immobiliare da stimare non definita o inesistente nella scheda stima");
                return (false);
            }
            // Durata 0 means perpetual income: Valore = Rn / saggio_r, e.g. 12000 / 0.05 = 240000.
            if (Durata == 0)
            {
                if (Rn == 0)
                {
                    component.addError("Reddito netto non impostato nella scheda stima");
                    return (false);
                }
                component.addMessage("Reddito netto annuale " + Rn.ToString("0.##") + " euro");
                if (saggio_r <= 0)
                {
                    component.addError("Saggio di sconto non valido nella scheda stima");
                    return (false);
                }
                component.addMessage("Saggio di sconto " + saggio_r.ToString("0.##"));
                component.addMessage("Durata indefinita");
                Valore = Rn / saggio_r;
                subject.Prezzo = Valore;
            }
            else
            {
                double totRn = 0;
                if (saggio_r <= 0)
                {
                    component.addError("Saggio di sconto non valido nella scheda stima");
                    return (false);
                }
                component.addMessage("Saggio di sconto " + saggio_r.ToString("0.##"));
                // The number of years is the count of flow rows, not Durata; preparaFlussi makes
                // them equal when the Flussi finanziari command is used.
                int n = component.getDataCount(3055);
                component.addMessage("Durata " + n + " anni");
                // The factor for year i is 1/(1+r)^i. With r 0.05 and a flow of 10000 in each of
                // years 1 and 2, the discounted flows are about 9523.81 and 9070.29, which total
                // 18594.10.
                double span = 1.0f + saggio_r;
                for (int i = 1; i <= n; i++)
                {
                    csiFlussoAnnuale fl = (csiFlussoAnnuale)component.getObject(3055, i);
                    // Sconto and FlussoScontato are written back to each flow row, and
                    // FlussoScontato is read back from it for the sum.
                    fl.setVar("Sconto", 1.0 / System.Math.Pow(span, i));
                    fl.setVar("FlussoScontato", fl.Flusso * fl.Sconto);
                    totRn += fl.FlussoScontato;
                }
                if (totRn == 0)
                {
                    component.addError("Reddito netto totale pari a zero: occorre inserire i flussi annuali nella scheda stima");
                    return (false);
                }
                component.addMessage("Reddito netto totale " + totRn.ToString("0.##") + " euro");
                Valore = totRn;
                subject.Prezzo = totRn;
            }
            return (true);
        }
        public void calculateCostApproach()
        {
            throw new ApplicationException("Metodo non supportato nella versione attuale");
        }

        /// <summary>
        /// Prices every enabled unit from the project's Pu and the unit's CoeffTot without
        /// recomputing coefficients, so it uses whatever CoeffTot the unit rows hold, such as those
        /// set by the last calculatePuntiDiMerito.
        /// </summary>
        public bool calculatePrezzi()
        {
            component.clearMessages();
            component.addMessage("#CALCOLO PREZZI");
            int n = component.getDataCount(406);
            // ciclo sulle unità immobiliari
            for (int i = 1; i <= n; i++)
            {
                csiUnitaImmobiliare ui = (csiUnitaImmobiliare)component.getObject(406, i);
                if (ui.Disabilitato) continue;
                // Units with CoeffTot 0 or SupComm 0 are skipped with a warning linked to that
                // unit's type and ID.
                if (ui.CoeffTot == 0)
                {
                    component.addWarning("Il CoeffTot. di: " + ui.Nome + " è nullo: scartato", ui.csiType(), ui.ID);
                    continue;
                }
                if (ui.SupComm == 0)
                {
                    component.addWarning("La sup.commerciale di: " + ui.Nome + " è nullo: scartato", ui.csiType(), ui.ID);
                    continue;
                }
                component.executeProcessLabel = "Immobili: " + i.ToString() + "/" + n.ToString();
                component.addMessage("Unità abitativa: "+ui.Nome);
                // Example: project Pu 2000 and CoeffTot 1.2 give a unit Pu of 2400; with SupComm
                // 80 the Prezzo is 192000, rounded to whole euros.
                ui.Pu = Pu * ui.CoeffTot;
                ui.Prezzo = Math.Round(ui.Pu * ui.SupComm);
                component.addMessage("Valore dell'unità abitativa: " + ui.Prezzo.ToString("0") + "€");
            }
            return (true);
        }

        /// <summary>
        /// Resets the progress counter and the messages, logs the inputs, then dispatches on
        /// Metodo. A Metodo that matches none of the three list entries leaves st false and
        /// computes nothing.
        /// </summary>
        public bool calculate()
        {
            bool st = false;
            component.executeProcess = 0;
            component.executeProcessLabel = "Calcolo Stima";
            component.clearMessages();
            component.addMessage("#CALCOLO STIMA");
            component.addMessage("Data della stima: "+Data.ToShortDateString());
            component.addMessage("Unità abitativa da stimare: " + UnitàImmobiliare);
            component.addMessage("Metodo di calcolo: " + Metodo);
            if (Metodo.Equals(_ListofMetodo[0])) st=calculatePuntiDiMerito();
            else if (Metodo.Equals(_ListofMetodo[1])) st = calculateMCA();
            else if (Metodo.Equals(_ListofMetodo[2])) st = calculateIncomeApproach();
            // The final value is reported only when the chosen method returned true.
            if (st) component.addMessage("Valore dell'unità abitativa: " + Valore.ToString("0.00") + "€");
            return (st);
        }
        #endregion
    }
}
