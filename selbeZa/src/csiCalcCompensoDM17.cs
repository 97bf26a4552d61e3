/*
 * Models one professional-fee calculation as an object edited in a property grid: the user picks a
 * category, a destination and a work, enters amounts and ticks the services performed. recalc
 * first realigns the three linked choices through UpdateCategoria, UpdateDestinazione and
 * UpdateOpera. It then adds up, for each ticked flag, the fraction that CompensiDM17 gives for the
 * current category, and stores section percentages, per-phase fees, the overall percentage and the
 * total fee as named variables. Most read-only properties only read those variables back, while
 * Percentuale, PercSpese, Spese and IDOpera recompute their value on every read. The two static
 * lists are shared by all instances and serve as a fallback source for the nested converter's
 * drop-downs.
 */
using System;
using System.ComponentModel;


namespace selbeZa
{
    /// <summary>
    /// Calculation object for professionals fees, DM 17/06/2016
    /// Permette di calcolare i compensi di un professionista presente anche nelle terne con identificazione "DM17"
    /// </summary>
    public class csiCalcCompensoDM17 : csiCalcObject
    {
        /// <summary>
        /// Static, so every instance shares it: whichever object last ran setDefault or
        /// UpdateCategoria decides its content. The nested converter uses it for the Destinazione
        /// drop-down only when the grid's instance is not a csiCalcCompensoDM17; otherwise the list
        /// is rebuilt from that object's own Categoria.
        /// </summary>
        public static string[] _ListofDestinazioni;
        /// <summary>
        /// Also static and overwritten by each UpdateDestinazione call on any instance, including
        /// with null or an empty array when CompensiDM17.getOpera returns one. The converter falls
        /// back to it for the Opera drop-down in the same cases as the destination list.
        /// </summary>
        public static string[] _ListofOpere;

        #region===================================================================definizione delle categorie delle property
        //mega costanti per semplificare e velocizzare lo sviluppo delle propietà che verranno visualizzate sulle proprietà nel propertygrid
        //standardizzo le stringhe sfruttando le notazioni univoche dei compensi suddivise per categorie e sotto categorie
        //prima stringa ciè rappresenta la cetegoria generale e la successiva la sottocategoria...in assoluto mi sta antipatica ma pur sempre funzionale e da sfruttare per 
        //un maggior legame con i riferimenti di studio.....per chi scrive e per chi traduce le proprietà custom nei XML, quindi è una mia scelta per la prima versione
        private const string catGenerale = "A.1) Dati";
        /// <summary>
        /// Captions passed to the Category attribute group the properties in the grid: catGenerale
        /// holds the input data and catCompensi the computed results. Changing a caption only moves
        /// properties between groups; the variable keys that getVar and setVar use are separate
        /// strings.
        /// </summary>
        private const string catCompensi = "A.2) Compensi";
        
        /// <summary>
        /// Captions a.I to a.IV group the QaI, QaII, QaIII and QaIV flags. recalc stores one
        /// section percentage for each of them, Perc_aI to Perc_aIV, and adds all four to the
        /// overall total.
        /// </summary>
        private const string strFattibilità = "a.I) Studi di fattibilità";
		private const string strStime = "a.II) Stime e valutazioni";
		private const string strRilievi = "a.III) Rilievi studi e analisi";
		private const string strPiani = "a.IV) Piani Economici";
		
		/// <summary>
		/// Caption b.I groups Qa001 to Qa007 and Perc_a0. Captions b.II to b.IV group the QbI, QbII
		/// and QbIII flags, which number 20, 27 and 11. These counts equal the loop bounds in
		/// recalc, so adding a flag to one of these groups also means raising the matching bound.
		/// </summary>
		private const string strPianificazione = "b.I) Pianificazione e programmazione";
		private const string strPrgPreliminare = "b.II) Progettazione preliminare";
		private const string strPrgDefinitivo = "b.III) Progettazione definitiva";
		private const string strPrgEsecutivo = "b.IV) Progettazione esecutiva";
		
		/// <summary>
		/// Groups the thirteen QcI flags. recalc adds their fractions straight into the overall
		/// total, with no section percentage or phase fee stored for them.
		/// </summary>
		private const string strEsecuzione = "c) Esecuzione dei lavori";
		
		/// <summary>
		/// Groups QdI01 to QdI05. Like sections c and e, their sum feeds only the overall total.
		/// </summary>
		private const string strVerifiche = "d) Verifiche e collaudi";
		
		/// <summary>
		/// Groups QeI01 and QeI02, the last block that recalc adds to the overall total.
		/// </summary>
		private const string strMonitoraggi = "e) Monitoraggi";

        
        //et voilà..........prego...si potrà fare di meglio
        #endregion

        public csiCalcCompensoDM17(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Only this overload runs init. The single-argument constructor passes index 0 to the base
        /// and leaves Destinazione, Opera and GradoComplessità unaligned with the category until
        /// init or recalc runs.
        /// </summary>
        public csiCalcCompensoDM17(csiComponent component, int index) : base(component, index) { init(); }
        //impostazioni di default
        public override void setDefault()
        {
            // The base defaults are applied first, so the assignments below overwrite any value
            // the base gives to the same names.
            base.setDefault();
            // A default amount of 100000. Percentuale is derived from Importo on every read, so
            // this also fixes the rate that the first fee calculation will use.
            Importo = 100000;
            // Seeds the shared destination list with a slice of the full table before any category
            // filtering. UpdateCategoria later replaces it with the list for the chosen category.
            _ListofDestinazioni = ExtStrings.sublist(CompensiDM17._Destinazioni, 1, 8);
        }

        /// <summary>
        /// Brings the linked choices into a consistent state: the category narrows the
        /// destinations, the destination narrows the works, and the work sets GradoComplessità. The
        /// order matters because each step reads the value that the step before it may have just
        /// reset.
        /// </summary>
        public override void init()
        {
            // The base is initialised first. The three updates then read Categoria, Destinazione
            // and Opera through their getters, which fall back to the first table entry when
            // getCheckString is handed that default.
            base.init();
            UpdateCategoria();
            UpdateDestinazione();
            UpdateOpera();
        }
        /// <summary>
        /// The name and the type number are constants given to the framework. Neither depends on
        /// the state of the object, and getIcon likewise returns the same number for every mode.
        /// </summary>
        public override string objectName() { return "CalcCompensoDM17"; }
        public override int csiType() { return 3254; }
        //mi serve per il cambio di icona nella vista Workgroup e Treeview per mostrare se ad esempio è stato superato il " massimo" di disponibilità di budget
        public override int getIcon(int mode) { return 259; }
        //nessun componente o singolo componente visto che ognuno avrà il proprio calcolo
        public override bool isSingle() { return true; }

        /// <summary>
        /// Aggiorna le destinazioni in relazione alla categoria
        /// </summary>
        public void UpdateCategoria()
        {
            //restringo il list delle Destinazioni
            _ListofDestinazioni = CompensiDM17.getDestinazione(Categoria);
            //rivedo la seconda lista solo se si è cambiata la categoria...in funzione delle destinazioni all'interno di una 
            //determinata categoria
            if (!Equals(_ListofDestinazioni, null) && _ListofDestinazioni.Length > 0)
            {
                // Only a destination missing from the category's list is replaced, and always by
                // the list's first entry; a choice that is still valid is kept. When
                // getDestinazione returns null or an empty array, Destinazione is left unchanged,
                // but the shared static list still takes that null or empty value.
                if (!ExtStrings.existsString(Destinazione, _ListofDestinazioni)) Destinazione = _ListofDestinazioni[0];
            }
        }
        
        
        /// <summary>
        /// Aggiorna le opere in relazione alla destinazione
        /// </summary>
        public void UpdateDestinazione()
        {
            // The same pattern one level down: the shared work list becomes the works for the
            // current destination, whatever CompensiDM17 returns.
            _ListofOpere = CompensiDM17.getOpera(Destinazione);
            if (!Equals(_ListofOpere, null) && _ListofOpere.Length > 0)
            {
                // When the current work is not in the list, the first work is selected and its
                // degree of complexity is fetched at once. A work that is still valid keeps its
                // current degree until UpdateOpera runs.
                if (!ExtStrings.existsString(Opera, _ListofOpere))
                {
                    Opera = _ListofOpere[0];
                    GradoComplessità = CompensiDM17.getGradoComplessità(Opera);
                }
            }
        }
        
        /// <summary>
        /// Always reloads the degree for the current work from CompensiDM17. Any GradoComplessità
        /// typed into the grid is therefore overwritten by the next init or recalc.
        /// </summary>
        public void UpdateOpera()
        {
            GradoComplessità = CompensiDM17.getGradoComplessità(Opera);
        }

        //recalc variabili
        public override bool recalc(string name)
        {
            // The creation pass returns true without reading or writing anything. Any other name
            // triggers the same full recalculation, because the argument is used only in this
            // test.
            if (name.Equals("@create")) return true;
            // The linked choices are realigned before any sum. This way the percentages are looked
            // up for the category actually in force, and GradoComplessità matches the current
            // work.
            UpdateCategoria();
            UpdateDestinazione();
            UpdateOpera();

            // Tgen accumulates the overall percentage in percent units. Section values for a and b
            // are stored already multiplied by 100 and are added as they are, while the raw
            // fractions for sections d, c and e are multiplied by 100 as they are added.
            double Tgen = 0;
            double p;
            // QP and Pqb hold plain fractions, such as 0.03 for three percent, until they are
            // stored.
            double QP;
            
            //somma di tutte le percentuali delle precedenti prestazioni di cui il professionista è in possesso
            QP = 0;
            // Each ticked flag adds the fraction for the current category, looked up by a key
            // equal to the property name. For example, if QaI01 and QaI03 return 0.02 and 0.01, QP
            // becomes 0.03 and Perc_aI is stored as 3.
            if (QaI01) QP += CompensiDM17.getPercentualeParziale("QaI01", Categoria);
            if (QaI02) QP += CompensiDM17.getPercentualeParziale("QaI02", Categoria);
            if (QaI03) QP += CompensiDM17.getPercentualeParziale("QaI03", Categoria);
            // The sum further down reads the section values back through the Perc_a properties.
            // Each of these stores must therefore happen before that sum, or the total would use
            // the values from the previous recalc.
            setVar("Perc_aI", QP * 100);

            
            // QP is reset at the start of every section. Without the reset, each section's
            // percentage would also include the fractions of the sections before it.
            QP = 0;
            if (QaII01) QP += CompensiDM17.getPercentualeParziale("QaII01", Categoria);
            if (QaII02) QP += CompensiDM17.getPercentualeParziale("QaII02", Categoria);
            if (QaII03) QP += CompensiDM17.getPercentualeParziale("QaII03", Categoria);
            setVar("Perc_aII", QP * 100);

            QP = 0;
            if (QaIII01) QP += CompensiDM17.getPercentualeParziale("QaIII01", Categoria);
            if (QaIII02) QP += CompensiDM17.getPercentualeParziale("QaIII02", Categoria);
            if (QaIII03) QP += CompensiDM17.getPercentualeParziale("QaIII03", Categoria);
            setVar("Perc_aIII", QP * 100);

            // Section a.IV has a single service, so its percentage is either 0 or that service's
            // fraction times 100.
            QP = 0;
            if (QaIV01) QP += CompensiDM17.getPercentualeParziale("QaIV01", Categoria);
            setVar("Perc_aIV", QP * 100);

            // Reads the four section values just stored, so p is already in percent. For example,
            // 3 + 0 + 1.5 + 0 gives 4.5.
            p = Perc_aI + Perc_aII + Perc_aIII + Perc_aIV; 
            Tgen += p;

           //progettazione -------------------------------------------------------

            double Pqb = 0;

            // The loop builds the names QbI01 to QbI20. Format "0#" pads 1 to "01" and leaves 10
            // as "10". getVarB reads each flag by that name rather than through the properties, so
            // the key strings of the properties must keep this exact form, and the bound must
            // match their count.
            for (int c = 1; c <= 20; c++)
            {
                string nomeQ = "QbI" + c.ToString("0#");
                if (getVarB(nomeQ)) Pqb += CompensiDM17.getPercentualeParziale(nomeQ, Categoria);
            }
            // The section percentage is stored in percent for display, while Pqb stays a fraction
            // for the fee on the next line.
            setVar("Perc_bI", Pqb * 100.0);
            // Phase fee = amount × rate × phase fraction × degree. For example, Importo 100000,
            // Percentuale 8.5, Pqb 0.09 and GradoComplessità 1.2 give 100000 × 0.085 × 0.09 × 1.2
            // = 918.
            setVar("Compenso_bI", Importo * Percentuale / 100 * Pqb * GradoComplessità);
            
            
            // Same scheme for the definitive design phase, with names QbII01 to QbII27.
            Pqb = 0;
            for (int c = 1; c <= 27; c++)
            {
                // The prefix "QbII" is followed by the padded number, producing keys such as
                // QbII05 and QbII27.
                string nomeQ = "QbII" + c.ToString("0#");
                if (getVarB(nomeQ)) Pqb += CompensiDM17.getPercentualeParziale(nomeQ, Categoria);
            }
            // Stored in percent, then read back through Perc_bII for the overall sum.
            setVar("Perc_bII", Pqb * 100.0);
            setVar("Compenso_bII", Importo * Percentuale / 100 * Pqb * GradoComplessità);


            
            // Same scheme for the executive design phase, with names QbIII01 to QbIII11.
            Pqb = 0;
            for (int c = 1; c <= 11; c++)
            {
                string nomeQ = "QbIII" + c.ToString("0#");
                if (getVarB(nomeQ)) Pqb += CompensiDM17.getPercentualeParziale(nomeQ, Categoria);
            }
            // Perc_bIII must be stored before the sum below reads all three b values back through
            // their properties.
            setVar("Perc_bIII", Pqb * 100.0);
            // Uses the same fee formula as the other two phases. With nothing ticked in this
            // group, Pqb is 0 and so is the phase fee.
            setVar("Compenso_bIII", Importo * Percentuale / 100 * Pqb * GradoComplessità);
        
       
            
            //percentuale generale
            p = Perc_bI + Perc_bII + Perc_bIII;
            // p is the sum of Perc_bI, Perc_bII and Perc_bIII just stored, again in percent units,
            // so it is added without scaling.
            Tgen += p;

            //Verifiche e collaudi
            //somma di tutte le percentuali delle precedenti prestazioni di cui il professionista è in possesso
            double p4;
            // Section d is summed as a fraction and is not stored on its own. It reaches the
            // result only through Tgen, scaled to percent.
            p4 = 0;
            // Each inspection or test service adds its own fraction for the current category.
            // Ticking several services simply adds their fractions together.
            if (QdI01) p4 += CompensiDM17.getPercentualeParziale("QdI01", Categoria);
            if (QdI02) p4 += CompensiDM17.getPercentualeParziale("QdI02", Categoria);
            if (QdI03) p4 += CompensiDM17.getPercentualeParziale("QdI03", Categoria);
            if (QdI04) p4 += CompensiDM17.getPercentualeParziale("QdI04", Categoria);
            if (QdI05) p4 += CompensiDM17.getPercentualeParziale("QdI05", Categoria);
            //percentuale generale
            Tgen += p4 * 100.0;
            
            //Esecuzione dei lavori
            double p5;
            //somma di tutte le percentuali delle precedenti prestazioni di cui il professionista è in possesso
            p5 = 0;
            // Section c follows the same pattern as section d, with thirteen possible services.
            if (QcI01) p5 += CompensiDM17.getPercentualeParziale("QcI01", Categoria);
            if (QcI02) p5 += CompensiDM17.getPercentualeParziale("QcI02", Categoria);
            if (QcI03) p5 += CompensiDM17.getPercentualeParziale("QcI03", Categoria);
            if (QcI04) p5 += CompensiDM17.getPercentualeParziale("QcI04", Categoria);
            if (QcI05) p5 += CompensiDM17.getPercentualeParziale("QcI05", Categoria);
            if (QcI06) p5 += CompensiDM17.getPercentualeParziale("QcI06", Categoria);
            if (QcI07) p5 += CompensiDM17.getPercentualeParziale("QcI07", Categoria);
            if (QcI08) p5 += CompensiDM17.getPercentualeParziale("QcI08", Categoria);
            // Only these two services also pass Importo, so their fraction can depend on the
            // amount as well as on the category. The rule for that lives in the CompensiDM17
            // overload.
            if (QcI09) p5 += CompensiDM17.getPercentualeParziale("QcI09", Categoria, Importo);
            if (QcI10) p5 += CompensiDM17.getPercentualeParziale("QcI10", Categoria, Importo);
            if (QcI11) p5 += CompensiDM17.getPercentualeParziale("QcI11", Categoria);
            if (QcI12) p5 += CompensiDM17.getPercentualeParziale("QcI12", Categoria);
            if (QcI13) p5 += CompensiDM17.getPercentualeParziale("QcI13", Categoria);
            //percentuale generale
            Tgen += p5 * 100.0;

            //Monitoraggi
            double p6;
            //somma di tutte le percentuali delle precedenti prestazioni di cui il professionista è in possesso
            p6 = 0;
            // Section e has two services and is added to the total like sections c and d.
            if (QeI01) p6 += CompensiDM17.getPercentualeParziale("QeI01", Categoria);
            if (QeI02) p6 += CompensiDM17.getPercentualeParziale("QeI02", Categoria);
            //percentuale generale
            Tgen += p6 * 100.0;
            
            // The total must be stored here, because the next line reads it back through
            // PercentualeCompenso.
            setVar("PercentualeCompenso",Tgen);
            // Total fee = amount × rate% × total% × degree. For example, Importo 100000,
            // Percentuale 8.5, PercentualeCompenso 20 and degree 1.2 give 100000 × 0.085 × 0.20 ×
            // 1.2 = 2040. With nothing ticked, Tgen is 0 and the fee is 0.
            setVar("Compenso", Importo * Percentuale / 100 * PercentualeCompenso / 100 * GradoComplessità);
            // Every path past the creation check reaches this return, so recalc reports true
            // regardless of the values computed.
            return true;
        }



        #region 1. Dati

        /// <summary>
        /// The drop-down for this property offers the whole category table. Each change here
        /// narrows what Destinazione and Opera may hold once UpdateCategoria runs.
        /// </summary>
        [Description("Categoria dell'opera")]
        [Category(catGenerale)]
        [Position(-1, 1)]
        [TypeConverter(typeof(objectStringConverter))]
        public string Categoria
        {
            // getCheckString is given the first category as its default, so a new object starts in
            // that category.
            get { return getCheckString("Categoria", CompensiDM17._Categorie[0]); }
            set { setVar("Categoria", value); }
        }


        /// <summary>
        /// The total amount of the works. It drives only the expense ceiling in PercSpese, while
        /// Importo drives the rate and every fee.
        /// </summary>
        [Range("[1000;100000000]")]
        [DisplayName("Importo totale")]
        [Description("Importo complessivo delle opere")]
        [Category(catGenerale)]
        [Position(-1, 2)]
        public double ImportoTotale
        {
            get { return getVarD("ImportoTotale"); }
            set { setVar("ImportoTotale", value); }
        }

        /// <summary>
        /// The amount of the service, used by Percentuale, by every phase fee and by the total fee.
        /// The Range attribute bounds it between 1000 and 100000000.
        /// </summary>
        [Range("[1000;100000000]")]
        [Description("Importo della prestazione")]
        [Category(catGenerale)]
        [Position(-1, 2)]
        public double Importo
        {
            get { return getVarD("Importo"); }
            set { setVar("Importo", value); }
        }
        

        [Decimal(4)]
        [Description("Percentuale [%]")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Percentuale
        {
            // Recomputed from Importo on every read and written back through setVarD, whose result
            // is returned; there is no setter. calcP's result is scaled by 100, so 0.085 becomes
            // 8.5, and the fee formulas divide by 100 again.
            get { return setVarD("Percentuale", selbeZa.CompensiDM17.calcP(Importo) * 100); }
        }


        [Description("Destinazione funzionale")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objectStringConverter))]
        public string Destinazione
        {
            // The default is the first entry of the full destination table, not the filtered list.
            // UpdateCategoria replaces it if it does not belong to the current category.
            get { return getCheckString("Destinazione", CompensiDM17._Destinazioni[0]); }
            set { setVar("Destinazione", value); }
        }


        [Description("Identificazione dell'opera")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objectStringConverter))]
        public string Opera
        {
            // The stored value is the text in column 1 of a row of _Opere. The default is the
            // first row's text, which UpdateDestinazione may replace.
            get { return getCheckString("Opera", CompensiDM17._Opere[0, 1]); }
            set { setVar("Opera", value); }
        }


        [Description("Identificazione dell'opera")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objectStringConverter))]
        public string IDOpera
        {
            get {
                // Looks the work text up in _Opere. A positive p selects row p−1, column 0; for
                // example, p = 3 returns the entry in row 2. Zero or less yields an empty string.
                // Every read also writes the result under IDOpera.
                int p = ExtStrings.indexOf(Opera, CompensiDM17._Opere, 2);
                if (p > 0)
                    return setVarS("IDOpera", CompensiDM17._Opere[p-1, 0]);
                else
                    return setVarS("IDOpera", "");
            }
            
        }


       
        /// <summary>
        /// Filled from the chosen work by UpdateDestinazione and UpdateOpera, and applied to every
        /// fee. A degree of 0 would make all the fees 0.
        /// </summary>
        [Decimal(4)]
        [DisplayName("Grado di complessità assegnato")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double GradoComplessità
        {
            get { return getVarD("GradoComplessità"); }
            // Unlike the other setters, this one writes through setVarD. recalc overwrites it from
            // the work table anyway before computing the fees.
            set { setVarD("GradoComplessità", value); }
        }

        [Description("Numero di abitanti oggetto dello studio. Necessario unicamente per le prestazioni Qa001 e Qa002")]
        [Category(catGenerale)]
        public double Abitanti
        {
            get { return getVarD("Abitanti"); }
            set { setVar("Abitanti", value); }
        }



        #endregion

        #region 2. Compensi

        /// <summary>
        /// A read-only view of the total that recalc stores. It keeps its last value until the next
        /// recalc, even after flags or amounts change.
        /// </summary>
        [Decimal(4)]
        [DisplayName("Percentuale complessiva del compenso")]
        [Description("Percentuale calcolata per il compenso [%]")]
        [Category(catCompensi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double PercentualeCompenso
        {
            get { return getVarD("PercentualeCompenso"); }
        }

        /// <summary>
        /// Like PercentualeCompenso, this reflects the last recalc and is not recomputed when read.
        /// </summary>
        [DisplayName("Compenso totale")]
        [Description("Compenso totale")]
        [Category(catCompensi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Compenso
        {
            get { return getVarD("Compenso"); }
        }


        [Decimal(4)]
        [DisplayName("Percentuale complessiva delle spese")]
        [Description("Percentuale massima ammissibile per le spese e gli oneri accessori\r\n" +
                    "25% per importi non superiori a 1M€\r\n" +
                    "10% per importi superiori a 25M€\r\n" +
                    "per importi intermedi la percentuale è interpolata")]
        [Category(catCompensi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double PercSpese
        {
            // Recomputed on every read from ImportoTotale, not from Importo. The fraction from
            // calcMaxPercSpese is scaled to percent and also stored.
            get { return setVarD("PercSpese",CompensiDM17.calcMaxPercSpese(ImportoTotale) * 100); }
        }

        [Description("Valore massimo ammissibile per le spese e gli oneri accessori")]
        [Category(catCompensi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Spese
        {
            // The ceiling on expenses, taken as a share of the stored fee. For example, PercSpese
            // 25 and Compenso 2040 give 510. Because it uses the stored Compenso, it changes only
            // after recalc updates the fee.
            get { return setVarD("Spese", PercSpese / 100 * Compenso); }
        }




        #endregion

        #region b. Pianificazione, programmazione, progettazione
        #region b.I Pianificazione e programmazione

        [Range("[0;100000000]")]
        [DisplayName("Pianificazione urbanistica generale")]
        [Category(strPianificazione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Qa001
        {
            // Like every flag, this stores and reads a boolean under a key equal to its own name,
            // which is the convention recalc relies on when building keys.
            get { return getVarB("Qa001"); }
            set { setVar("Qa001", value); }
        }

        [DisplayName("Rilievi e controlli del terreno")]
        [Category(strPianificazione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Qa002
        {
            get { return getVarB("Qa002"); }
            set { setVar("Qa002", value); }
        }

        [DisplayName("Pianificazione forestale,paesaggistica,naturalistica e ambientale")]
        [Category(strPianificazione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Qa003
        {
            get { return getVarB("Qa003"); }
            set { setVar("Qa003", value); }
        }

        [DisplayName("Piani aziendali agronomici,di concimazione,fertilizzazione,reflui e fitoiatrici")]
        [Category(strPianificazione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Qa004
        {
            get { return getVarB("Qa004"); }
            set { setVar("Qa004", value); }
        }

        [DisplayName("Programmazione economica,territoriale,locale e rurale")]
        [Category(strPianificazione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Qa005
        {
            get { return getVarB("Qa005"); }
            set { setVar("Qa005", value); }
        }

        [DisplayName("Piani urbanistici esecutivi,di sviluppo aziendale,di utilizzazione forestale")]
        [Category(strPianificazione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Qa006
        {
            get { return getVarB("Qa006"); }
            set { setVar("Qa006", value); }
        }

        [DisplayName("Rilievi e controlli del terreno")]
        [Category(strPianificazione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Qa007
        {
            get { return getVarB("Qa007"); }
            set { setVar("Qa007", value); }
        }


        [Decimal(4)]
        [DisplayName("Percentuale pianificazione e programmazione")]
        [Category(strPianificazione)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Perc_a0
        {
            get { return getVarD("Perc_a0"); }
        }
        #endregion
        #region b.II Progettazione preliminare
        
        #region b.II.1 Studi di fattibilità
        //a.I Studi di fattibilità
        [DisplayName("Relazione illustrativa")]
        [Category(strFattibilità)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QaI01
        {
            // The key strings must match the ones recalc passes to getPercentualeParziale.
            // Renaming only the property would leave the sum reading the old key.
            get { return getVarB("QaI01"); }
            set { setVar("QaI01", value); }
        }

        [DisplayName("Relazione illustrativa, elaborati progettuali e tecnico economici")]
        [Category(strFattibilità)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QaI02
        {
            get { return getVarB("QaI02"); }
            set { setVar("QaI02", value); }
        }

        [DisplayName("Supporto al RUP")]
        [Category(strFattibilità)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QaI03
        {
            get { return getVarB("QaI03"); }
            set { setVar("QaI03", value); }
        }

        /// <summary>
        /// Has no setter: the value comes only from recalc, in percent, and it is added into the
        /// overall total.
        /// </summary>
        [Decimal(4)]
        [DisplayName("Percentuale studi di fattibilità")]
        [Category(strFattibilità)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Perc_aI
        {
            get { return getVarD("Perc_aI"); }
        }

        #endregion
        #region b.II.2 Stime e Valutazioni
        //a.II Stime e valutazioni
        [DisplayName("Stime sintetiche")]
        [Category(strStime)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QaII01
        {
            // The three flags in this group add up into Perc_aII.
            get { return getVarB("QaII01"); }
            set { setVar("QaII01", value); }
        }

        [DisplayName("Stime particolareggiate")]
        [Category(strStime)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QaII02
        {
            get { return getVarB("QaII02"); }
            set { setVar("QaII02", value); }
        }

        [DisplayName("Stime analitiche")]
        [Category(strStime)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QaII03
        {
            get { return getVarB("QaII03"); }
            set { setVar("QaII03", value); }
        }

        [Decimal(4)]
        [DisplayName("Percentuale Stime e valutazioni")]
        [Category(strStime)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Perc_aII
        {
            get { return getVarD("Perc_aII"); }
        }
        #endregion
        #region b.II.3 Rilievi studi e analisi
        //a.III Rilievi studi e analisi
        [DisplayName("Rilievi,studi e classificazioni economiche...")]
        [Category(strRilievi)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QaIII01
        {
            // The three flags in this group add up into Perc_aIII.
            get { return getVarB("QaIII01"); }
            set { setVar("QaIII01", value); }
        }

        [DisplayName("Rilievo botanico...")]
        [Category(strRilievi)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QaIII02
        {
            get { return getVarB("QaIII02"); }
            set { setVar("QaIII02", value); }
        }

        [DisplayName("Elaborazioni,analisi e valutazioni con modelli numerici...")]
        [Description("Elaborazioni,analisi e valutazioni con modelli numerici,software dedicati,(incendi boschivi,diffusione inquinanti," +
        "idrologia e idrogeologia,regimazione delle acque,idraulica,colate di fango e di detriti,esondazioni,aree di pericolo,stabilità dei pendii," +
        "filtrazioni,reti ecologiche e dinamiche ecologiche")]
        [Category(strRilievi)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QaIII03
        {
            get { return getVarB("QaIII03"); }
            set { setVar("QaIII03", value); }
        }

        [Decimal(4)]
        [DisplayName("Percentuale Rilievi studi e analisi")]
        [Category(strRilievi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Perc_aIII
        {
            get { return getVarD("Perc_aIII"); }
        }
        #endregion
        #region b.II.4 Piani economici


        //a.IV Piani economici
        [DisplayName("Piani economici, aziendali, business plan e di investimento")]
        [Category(strPiani)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QaIV01
        {
            // The only flag in section a.IV, so Perc_aIV is either 0 or this service's percentage.
            get { return getVarB("QaIV01"); }
            set { setVar("QaIV01", value); }
        }

        [Decimal(4)]
        [DisplayName("Percentuale Piani economici")]
        [Category(strPiani)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Perc_aIV
        {
            // Written by recalc and added into the overall total together with the other three a
            // sections.
            get { return getVarD("Perc_aIV"); }
        }
        #endregion
        #region b.II.5 prg.Preliminare
        //b.I Progettazione preliminare
        [DisplayName("Relazione,planimetrie,elaborati grafici")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI01
        {
            // recalc reads the QbI flags through names it builds itself, not through these
            // properties. The key must keep the form QbI plus two digits for the loop to find it.
            get { return getVarB("QbI01"); }
            set { setVar("QbI01", value); }
        }

        [DisplayName("Calcolo sommario spesa,quadro economico di progetto")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI02
        {
            get { return getVarB("QbI02"); }
            set { setVar("QbI02", value); }
        }

        [DisplayName("Piano particellare preliminare delle aree o rilievo di massima degli immobili")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI03
        {
            get { return getVarB("QbI03"); }
            set { setVar("QbI03", value); }
        }

        [DisplayName("Piano economico e finanziario di massima")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI04
        {
            get { return getVarB("QbI04"); }
            set { setVar("QbI04", value); }
        }

        [DisplayName("Capitolato speciale descrittivo e prestazionale,schema di contratto")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI05
        {
            get { return getVarB("QbI05"); }
            set { setVar("QbI05", value); }
        }

        [DisplayName("Relazione geotecnica")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI06
        {
            get { return getVarB("QbI06"); }
            set { setVar("QbI06", value); }
        }

        [DisplayName("Relazione idrologica")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI07
        {
            get { return getVarB("QbI07"); }
            set { setVar("QbI07", value); }
        }

        [DisplayName("Relazione idraulica")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI08
        {
            get { return getVarB("QbI08"); }
            set { setVar("QbI08", value); }
        }

        [DisplayName("Relazione sismica e sulle strutture")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI09
        {
            get { return getVarB("QbI09"); }
            set { setVar("QbI09", value); }
        }

        [DisplayName("Relazione archeologica")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI10
        {
            get { return getVarB("QbI10"); }
            set { setVar("QbI10", value); }
        }

        [DisplayName("Realizzazione geologica")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI11
        {
            get { return getVarB("QbI11"); }
            set { setVar("QbI11", value); }
        }

        [DisplayName("Progettazione integrale e coordinata - Integrazione delle prestazioni specialistiche")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI12
        {
            get { return getVarB("QbI12"); }
            set { setVar("QbI12", value); }
        }

        [DisplayName("Studio di inserimento urbanistico")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI13
        {
            get { return getVarB("QbI13"); }
            set { setVar("QbI13", value); }
        }

        [DisplayName("Relazione tecnica sullo stato di consistenza degli immobili da ristrutturare")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI14
        {
            get { return getVarB("QbI14"); }
            set { setVar("QbI14", value); }
        }

        [DisplayName("Prime indicazioni di progettazione antincendio")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI15
        {
            get { return getVarB("QbI15"); }
            set { setVar("QbI15", value); }
        }

        [DisplayName("Prime indicazioni e prestazioni per la stesura dei piani di sicurezza")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI16
        {
            get { return getVarB("QbI16"); }
            set { setVar("QbI16", value); }
        }

        [DisplayName("Studi di prefattibilità ambientale")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI17
        {
            get { return getVarB("QbI17"); }
            set { setVar("QbI17", value); }
        }

        [DisplayName("Piano di monitoraggio ambientale")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI18
        {
            get { return getVarB("QbI18"); }
            set { setVar("QbI18", value); }
        }

        [DisplayName("Supporto al RUP;supervisione e coordinamento della progettazione preliminare")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI19
        {
            get { return getVarB("QbI19"); }
            set { setVar("QbI19", value); }
        }

        [DisplayName("Supporto al RUP;verifica della progettazione preliminare")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbI20
        {
            get { return getVarB("QbI20"); }
            set { setVar("QbI20", value); }
        }

        [Decimal(4)]
        [DisplayName("Percentuale Progettazione Preliminare")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Perc_bI
        {
            // Written by recalc from the ticked QbI flags, in percent.
            get { return getVarD("Perc_bI"); }
        }
        [DisplayName("Compenso Progettazione Preliminare")]
        [Category(strPrgPreliminare)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Compenso_bI
        {
            // A phase fee based on the QbI fraction. Only the three design phases have a fee of
            // their own.
            get { return getVarD("Compenso_bI"); }
        }
        #endregion
        #region b.II.6 prg. definitiva
        //b.II Progettazione definitiva

        [DisplayName("Relazioni generali e tecniche,elaborati grafici")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII01
        {
            // The first of the 27 QbII flags that the definitive design loop reads through
            // generated names.
            get { return getVarB("QbII01"); }
            set { setVar("QbII01", value); }
        }

        [DisplayName("Rilievo dei manufatti")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII02
        {
            get { return getVarB("QbII02"); }
            set { setVar("QbII02", value); }
        }

        [DisplayName("Disciplinare descrittivo e prestazionale")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII03
        {
            get { return getVarB("QbII03"); }
            set { setVar("QbII03", value); }
        }

        [DisplayName("Piano particellare d'esproprio")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII04
        {
            get { return getVarB("QbII04"); }
            set { setVar("QbII04", value); }
        }

        [DisplayName("Elenco prezzi unitari ed eventuali analisi,Computo metrico estimativo,Quadro economico")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII05
        {
            get { return getVarB("QbII05"); }
            set { setVar("QbII05", value); }
        }

        [DisplayName("Studio di inserimento urbanistico")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII06
        {
            get { return getVarB("QbII06"); }
            set { setVar("QbII06", value); }
        }

        [DisplayName("Rilievi planoaltimetrici")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII07
        {
            get { return getVarB("QbII07"); }
            set { setVar("QbII07", value); }
        }

        [DisplayName("Schema di contratto,Capitolato speciale d'appalto")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII08
        {
            get { return getVarB("QbII08"); }
            set { setVar("QbII08", value); }
        }

        [DisplayName("Relazione geotecnica")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII09
        {
            get { return getVarB("QbII09"); }
            set { setVar("QbII09", value); }
        }

        [DisplayName("Relazione idrologica")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII10
        {
            get { return getVarB("QbII10"); }
            set { setVar("QbII10", value); }
        }

        [DisplayName("Relazione idraulica")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII11
        {
            get { return getVarB("QbII11"); }
            set { setVar("QbII11", value); }
        }

        [DisplayName("Relazione sismica e sulle strutture")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII12
        {
            get { return getVarB("QbII12"); }
            set { setVar("QbII12", value); }
        }

        [DisplayName("Relazione geologica")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII13
        {
            get { return getVarB("QbII13"); }
            set { setVar("QbII13", value); }
        }

        [DisplayName("Analisi storico critica e relazione sulle strutture esistenti")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII14
        {
            get { return getVarB("QbII14"); }
            set { setVar("QbII14", value); }
        }

        [DisplayName("Relazioni sulle indagini dei materiali e delle strutture per edifici esistenti")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII15
        {
            get { return getVarB("QbII15"); }
            set { setVar("QbII15", value); }
        }

        [DisplayName("Verifica sismica delle strutture esistenti ed individuazione delle carenze strutturali")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII16
        {
            get { return getVarB("QbII16"); }
            set { setVar("QbII16", value); }
        }

        [DisplayName("Progettazione integrale e coordinata - Integrazione delle prestazioni specialistiche")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII17
        {
            get { return getVarB("QbII17"); }
            set { setVar("QbII17", value); }
        }

        [DisplayName("Elaborati di progettazione antincendio")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII18
        {
            get { return getVarB("QbII18"); }
            set { setVar("QbII18", value); }
        }

        [DisplayName("Relazione paesaggistica")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII19
        {
            get { return getVarB("QbII19"); }
            set { setVar("QbII19", value); }
        }

        [DisplayName("Elaborati e relazioni per requisiti acustici")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII20
        {
            get { return getVarB("QbII20"); }
            set { setVar("QbII20", value); }
        }

        [DisplayName("Relazione energetica")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII21
        {
            get { return getVarB("QbII21"); }
            set { setVar("QbII21", value); }
        }

        [DisplayName("Diagnosi energetica degli edifici esistenti,esclusi i rilievi e le indagini")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII22
        {
            get { return getVarB("QbII22"); }
            set { setVar("QbII22", value); }
        }

        [DisplayName("Aggiornamento delle prime indicazioni e prescrizioni per la redazione del PSC")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII23
        {
            get { return getVarB("QbII23"); }
            set { setVar("QbII23", value); }
        }

        [DisplayName("Studio di impatto ambientale o di fattibilità ambientale (VIA-VAS-AIA)")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII24
        {
            get { return getVarB("QbII24"); }
            set { setVar("QbII24", value); }
        }

        [DisplayName("Piano di monitoraggio ambientale")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII25
        {
            get { return getVarB("QbII25"); }
            set { setVar("QbII25", value); }
        }

        [DisplayName("Supporto al RUP: supervisione e coordinamento della progettazione definitiva")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII26
        {
            get { return getVarB("QbII26"); }
            set { setVar("QbII26", value); }
        }

        [DisplayName("Supporto al RUP: verifica della progettazione definitiva")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbII27
        {
            get { return getVarB("QbII27"); }
            set { setVar("QbII27", value); }
        }

        [Decimal(4)]
        [DisplayName("Percentuale Progettazione Definitiva")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Perc_bII
        {
            // Written by recalc from the ticked QbII flags, in percent, and added into the overall
            // total.
            get { return getVarD("Perc_bII"); }
        }

        [DisplayName("Compenso Progettazione Definitiva")]
        [Category(strPrgDefinitivo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Compenso_bII
        {
            // Follows the same fee formula as Compenso_bI, using the QbII fraction.
            get { return getVarD("Compenso_bII"); }
        }
        #endregion
        #region b.II.7 prg. esecutivo
        //b.III Progettazione esecutiva

        [DisplayName("Relazioni generali e specialistiche,Elaborati grafici,Calcoli esecutivi")]
        [Category(strPrgEsecutivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbIII01
        {
            // The first of the 11 QbIII flags. Their keys are built in recalc as QbIII01 to
            // QbIII11.
            get { return getVarB("QbIII01"); }
            set { setVar("QbIII01", value); }
        }

        [DisplayName("Particolari costruttivi e decorativi")]
        [Category(strPrgEsecutivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbIII02
        {
            get { return getVarB("QbIII02"); }
            set { setVar("QbIII02", value); }
        }

        [DisplayName("Computo metrico estimativo,Quadro economico,Elenco prezzi e eventuale analisi,Quadro dell'incidenza percentuale della quantità di manodopera")]
        [Category(strPrgEsecutivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbIII03
        {
            get { return getVarB("QbIII03"); }
            set { setVar("QbIII03", value); }
        }

        [DisplayName("Schema di contratto,capitolato speciale d'appalto,cronoprogramma")]
        [Category(strPrgEsecutivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbIII04
        {
            get { return getVarB("QbIII04"); }
            set { setVar("QbIII04", value); }
        }

        [DisplayName("Piano di manutenzione dell'opera")]
        [Category(strPrgEsecutivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbIII05
        {
            get { return getVarB("QbIII05"); }
            set { setVar("QbIII05", value); }
        }

        [DisplayName("Progettazione integrale e coordinata - Integrazione delle prestazioni specialistiche")]
        [Category(strPrgEsecutivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbIII06
        {
            get { return getVarB("QbIII06"); }
            set { setVar("QbIII06", value); }
        }

        [DisplayName("Piano di sicurezza e coordinamento - Piano di sicurezza elementare")]
        [Category(strPrgEsecutivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbIII07
        {
            get { return getVarB("QbIII07"); }
            set { setVar("QbIII07", value); }
        }

        [DisplayName("Supporto al RUP: per la supervisione e coordinamento della progettazione esecutiva")]
        [Category(strPrgEsecutivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbIII08
        {
            get { return getVarB("QbIII08"); }
            set { setVar("QbIII08", value); }
        }

        [DisplayName("Supporto al RUP: per la verifica della progettazione esecutiva")]
        [Category(strPrgEsecutivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbIII09
        {
            get { return getVarB("QbIII09"); }
            set { setVar("QbIII09", value); }
        }

        [DisplayName("Supporto al RUP: per la programmazione e progettazione appalto")]
        [Category(strPrgEsecutivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbIII10
        {
            get { return getVarB("QbIII10"); }
            set { setVar("QbIII10", value); }
        }

        [DisplayName("Supporto al RUP: per la validazione del progetto")]
        [Category(strPrgEsecutivo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QbIII11
        {
            get { return getVarB("QbIII11"); }
            set { setVar("QbIII11", value); }
        }

        [Decimal(4)]
        [DisplayName("Percentuale Progettazione Esecutiva")]
        [Category(strPrgEsecutivo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Perc_bIII
        {
            get { return getVarD("Perc_bIII"); }
        }

        [DisplayName("Compenso Progettazione Esecutiva")]
        [Category(strPrgEsecutivo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Compenso_bIII
        {
            // The last of the three phase fees. Their sum is not stored on its own; the total fee
            // is computed from the overall percentage instead.
            get { return getVarD("Compenso_bIII"); }
        }

        #endregion
        #endregion
        #endregion


        #region c. Esecuzione dei lavori


        [DisplayName("Direzione lavori, assistenza al collaudo,prove d'officina")]
        [Category(strEsecuzione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QcI01
        {
            // Construction-phase flags are each tested by name in recalc, one test per flag,
            // rather than in a loop.
            get { return getVarB("QcI01"); }
            set { setVar("QcI01", value); }
        }

        [DisplayName("Liquidazione")]
        [Category(strEsecuzione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QcI02
        {
            get { return getVarB("QcI02"); }
            set { setVar("QcI02", value); }
        }

        [DisplayName("Controllo aggiornamento elaborati di progetto,aggiornamento dei manuali d'uso e manutenzione")]
        [Category(strEsecuzione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QcI03
        {
            get { return getVarB("QcI03"); }
            set { setVar("QcI03", value); }
        }

        [DisplayName("Coordinamento e supervisione dell'ufficio di direzione lavori")]
        [Category(strEsecuzione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QcI04
        {
            get { return getVarB("QcI04"); }
            set { setVar("QcI04", value); }
        }

        [DisplayName("Ufficio della direzione lavori,per ogni addetto con qualifica di direttore operativo")]
        [Category(strEsecuzione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QcI05
        {
            get { return getVarB("QcI05"); }
            set { setVar("QcI05", value); }
        }

        [DisplayName("Ufficio della direzione lavori,per ogni addetto con qualifica di ispettore di cantiere")]
        [Category(strEsecuzione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QcI06
        {
            get { return getVarB("QcI06"); }
            set { setVar("QcI06", value); }
        }

        [DisplayName("Variante delle quantità di progetto in corso d'opera")]
        [Category(strEsecuzione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QcI07
        {
            get { return getVarB("QcI07"); }
            set { setVar("QcI07", value); }
        }

        [DisplayName("Variante del progetto in corso d'opera")]
        [Category(strEsecuzione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QcI08
        {
            get { return getVarB("QcI08"); }
            set { setVar("QcI08", value); }
        }

        [DisplayName("Contabilità dei lavori a misura")]
        [Category(strEsecuzione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QcI09
        {
            // One of the two services whose fraction CompensiDM17 also computes from Importo, so
            // changing the amount can change its share.
            get { return getVarB("QcI09"); }
            set { setVar("QcI09", value); }
        }

        [DisplayName("Contabilità dei lavori a corpo")]
        [Category(strEsecuzione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QcI10
        {
            get { return getVarB("QcI10"); }
            set { setVar("QcI10", value); }
        }

        [DisplayName("Certificato di regolare esecuzione")]
        [Category(strEsecuzione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QcI11
        {
            get { return getVarB("QcI11"); }
            set { setVar("QcI11", value); }
        }

        [DisplayName("Coordinamento della sicurezza in esecuzione")]
        [Category(strEsecuzione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QcI12
        {
            get { return getVarB("QcI12"); }
            set { setVar("QcI12", value); }
        }

        [DisplayName("Supporto al RUP: per la supervisione e coordinamento della D.L. e della C.S.E.")]
        [Category(strEsecuzione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QcI13
        {
            get { return getVarB("QcI13"); }
            set { setVar("QcI13", value); }
        }


        #endregion

        #region d. Verifiche e collaudi

        [DisplayName("Collaudo tecnico amministrativo")]
        [Category(strVerifiche)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QdI01
        {
            // Each inspection flag adds its fraction to the overall total. No section percentage
            // for d is stored.
            get { return getVarB("QdI01"); }
            set { setVar("QdI01", value); }
        }

        [DisplayName("Revisione tecnico contabile")]
        [Category(strVerifiche)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QdI02
        {
            get { return getVarB("QdI02"); }
            set { setVar("QdI02", value); }
        }

        [DisplayName("Collaudo statico")]
        [Category(strVerifiche)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QdI03
        {
            get { return getVarB("QdI03"); }
            set { setVar("QdI03", value); }
        }

        [DisplayName("Collaudo tecnico funzionale degli impianti")]
        [Category(strVerifiche)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QdI04
        {
            get { return getVarB("QdI04"); }
            set { setVar("QdI04", value); }
        }

        [DisplayName("Attestazione di certificazione energetica esclusa diagnosi energetica")]
        [Category(strVerifiche)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QdI05
        {
            get { return getVarB("QdI05"); }
            set { setVar("QdI05", value); }
        }

        #endregion


        #region e. Monitoraggi

        [DisplayName("Monitoraggi ambientali,naturalistici,fitoiatrici,faunistici,agronomici,zootecnici")]
        [Category(strMonitoraggi)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QeI01
        {
            // The monitoring flags are the last ones recalc adds before it stores the total.
            get { return getVarB("QeI01"); }
            set { setVar("QeI01", value); }
        }

        [DisplayName("Ricerche agricole e/o agro-industriali")]
        [Category(strMonitoraggi)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool QeI02
        {
            get { return getVarB("QeI02"); }
            set { setVar("QeI02", value); }
        }

        #endregion




        #region helper

        /// <summary>
        /// ho necessità di trattare alcune tipologie di proprietà come stringhe simili a delle menù tendini con il testo solo scelto fra alcune stringhe predefinite
        /// questa è una possibilità e non presente nei datatype definiti attualmente
        /// per questo uso questa classe generica per il propertygrid..........se ne deducono altri caso per caso in base alle proprietà personalizzate
        /// </summary>
        class objectStringConverter : StringConverter
        {
            //la lista nell'editor è valida..............c'è sempre
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                // Tells the grid that a list of values exists for every property using this
                // converter.
                return true;
            }
            //consiste in vincolare l'utente a scegliere solso una lista
            //false -> fornire una possibilità di riga d'input su cui scrivere
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // Makes the list exclusive, so the grid offers only the listed values and no
                // free-text entry.
                return true;
            }
                        
            /// <summary>
            /// Picks the value list by property name. Categoria always gets the full table, and the
            /// other two depend on the edited object.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                //gestisco e debbo gestire le varie lista valori che si proporranno a schermo in funzione della proprietà
                if (context.PropertyDescriptor.Name.Equals("Categoria")) return new TypeConverter.StandardValuesCollection(CompensiDM17._Categorie);
                // The instance is cast so that the lists can follow that object's current choices.
                // When the cast fails, the shared static lists are used instead.
                csiCalcCompensoDM17 obj = context.Instance as csiCalcCompensoDM17;
                // Built from the object's current Categoria, so the destination list follows a
                // category change right away, without waiting for recalc to refresh the static
                // list.
                if (obj != null && context.PropertyDescriptor.Name.Equals("Destinazione")) return new TypeConverter.StandardValuesCollection(CompensiDM17.getDestinazione(obj.Categoria));
                // Built from the object's current Destinazione, for the same reason, so the work
                // list is always narrowed by the latest destination.
                if (obj != null && context.PropertyDescriptor.Name.Equals("Opera")) return new TypeConverter.StandardValuesCollection(CompensiDM17.getOpera(obj.Destinazione));
                if (context.PropertyDescriptor.Name.Equals("Destinazione")) return new TypeConverter.StandardValuesCollection(_ListofDestinazioni);
                if (context.PropertyDescriptor.Name.Equals("Opera")) return new TypeConverter.StandardValuesCollection(_ListofOpere);
                // Any other property using this converter gets no list.
                return null;
            }
        }
        #endregion
    }

}
