/*
 * Computes cost and payment totals over the inclusive date range DataIni to DataEnd and shows them
 * as property-grid values. rileva walks the range day by day and queries the component's
 * statistics for each enabled category (Addetti, Materiali, Attrezzature, Lavori). It adds one
 * csiRilevazioneCantiere record per counted day and stores the period totals with setVar.
 * rilevaAddetti and rilevaFornitori then write Costi and Pagamenti onto each person and supplier
 * object. rilevaGiacenza derives stock from the qtaMat total that rileva leaves, so these four run
 * in that order. The b* flags and the filter strings, shared by every method, choose what is
 * queried, and getChartData plots the daily records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiRilevazioniCantiere: csiObject
    {
        /// <summary>
        /// Category labels for the property grid; the letter and number prefixes give a fixed order
        /// when categories are sorted by name.
        /// </summary>
        public const string catRilevazione = "A) Rilevazione";
        public const string catAddetti = "A.1) Addetti";
        public const string catAttrezzature = "A.2) Attrezzature";
        public const string catMateriali = "A.3) Materiali";
        public const string catLavori = "A.4) Lavori";

        /// <summary>
        /// Binds to index 0 without calling init, so the component's current object is left as it
        /// was.
        /// </summary>
        public csiRilevazioniCantiere(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Calls init, which makes this instance the component's current object.
        /// </summary>
        public csiRilevazioniCantiere(csiComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// Same as the two-argument constructor, but init runs only when bInit is true.
        /// </summary>
        public csiRilevazioniCantiere(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
            // Runs after base initialisation, so the object is fully set up before the component
            // selects it.
            component.setCurrentObject(this);
        }

        #region identification
        public override string objectName() { return "RilevazioniCantiere"; }
        public override int csiType() { return 373; }
        public override int getIcon(int mode) { return 478; }
        public override bool isSingle() { return true; }
        /// <summary>
        /// No validation is done: every mode yields csiCheck.getTrue().
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        #endregion

        /// <summary>
        /// Serves the lookup button of the four filter properties. It opens a list selector for the
        /// matching object type and returns the chosen object's Codice. It returns an empty string
        /// when nothing is picked, which rileva treats as no filter. Any other varname gets value
        /// back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if( varname.Equals("Addetto"))
            {
                csiAddetto addetto = (csiAddetto)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 363, "", true);
                if (!Object.Equals(addetto, null)) return addetto.Codice;
                else return "";
            }
            else if (varname.Equals("Materiale"))
            {
                csiMateriale materiale = (csiMateriale)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 227, "", true);
                if (!Object.Equals(materiale, null)) return materiale.Codice;
                else return "";
            }
            else if (varname.Equals("Attrezzatura"))
            {
                csiAttrezzatura attrezzatura = (csiAttrezzatura)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 318, "", true);
                if (!Object.Equals(attrezzatura, null)) return attrezzatura.Codice;
                else return "";
            }
            else if (varname.Equals("Fornitore"))
            {
                csiFornitore fornitore = (csiFornitore)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", enumCsiType.Fornitore, "", true);
                if (!Object.Equals(fornitore, null)) return fornitore.Codice;
                else return "";
            }

            return value;
        }

        #region getHideProperties
        /// <summary>
        /// Hides every property tied to a category whose flag is off. For example, with only
        /// bAddetti true the result holds eleven names: three for Lavori, five for Materiali and
        /// three for Attrezzature. The names must match the property names exactly.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> props = new List<string>();

            if (!bAddetti) props.AddRange(new string[] { "Addetto", "h", "costoh", "pagamentoh" });
            if (!bLavori) props.AddRange(new string[] { "Fornitore", "costoLav", "pagamentoLav" });
            if (!bMateriali) props.AddRange(new string[] { "Materiale", "qtaMat", "giaMat", "costoMat", "pagamentoMat" });
            if (!bAttrezzature) props.AddRange(new string[] { "Attrezzatura", "costoAtt", "pagamentoAtt" });

            return props.ToArray();
        }
        #endregion

        #region getCommands
        /// <summary>
        /// Extends the base command set with three entries keyed by title. Dictionary.Add throws if
        /// the base set already holds one of these titles. ExecuteAction rebuilds this set to turn
        /// an action number back into a title, so the titles also act as dispatch keys.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();

            // A null base result is replaced by an empty dictionary so that the Add calls below
            // work.
            if (Object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>(); 
            // rileva
            csiActionCommand command = new csiActionCommand(component, this);
            command.cmd = 1;
            command.ot_type = 374; // rilevazione cantiere
            command.title = "Rilevazioni";
            command.icon = 478;
            command.bDataEditView = true;
            commands.Add(command.title, command);

            // giacenza
            command = new csiActionCommand(component, this);
            command.bSend2obj = true;
            // Numbered from the current count. With an empty base set, adding Rilevazioni makes
            // Count 1, so this command gets cmd 2.
            command.cmd = commands.Count + 1;
            command.icon = 1181;
            command.ot_type = 227;
            command.title = "Giacenze materiali";
            command.bDataEditView = true;
            commands.Add(command.title, command);

            // grafico
            command = new csiActionCommand(component, this);
            // Unlike the other two commands, this one carries this object's own type and ID.
            command.cmd = 12;
            command.ot_type = this.csiType();
            command.objID = this.ID;
            command.title = "Grafico";
            command.icon = 250;
            command.bDataEditView = true;
            commands.Add(command.title, command);


            return commands;
        }
        /// <summary>
        /// Action 99 runs the full survey directly. Any other action number is mapped to a command
        /// title and matched by text. Actions that match no title go to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (action == 99)
            {
                // The order matters: rilevaGiacenza reads the qtaMat total that rileva has just
                // stored, and the per-object totals use the same date range.
                this.rileva();
                this.rilevaAddetti();
                this.rilevaFornitori();
                this.rilevaGiacenza();

                return true;
            }

            string key = component.getCommandKey(getCommands(), action);
            // This uses Contains rather than Equals. The title "Rilevazioni" holds "Rileva", so
            // that command lands in this branch.
            if( key.Contains("Rileva") )
            {
                this.rileva();
                this.rilevaAddetti();
                this.rilevaFornitori();
                this.rilevaGiacenza();

                return true;
            }
            else if( key.Equals("Giacenze materiali"))
            {
                // Stock values for all materials are recomputed before the list is shown.
                aggiornaGiacenze();

                // The flag is static, so every csiMateriale sees it as false while the list editor
                // is open. It is set back to true once ShowListEditorMode returns.
                csiMateriale.bMovimentazioni = false;
                csiActionCommand.ShowListEditorMode(component, this, 227, key, 1);
                csiMateriale.bMovimentazioni = true;

                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion

        #region getChartData
        /// <summary>
        /// Builds one line series per enabled category from the records of type 374. The x value is
        /// each record's 1-based position in the returned array, and the y value is its cost field;
        /// costoLav is never plotted. When at least two series exist, a total series is added. For
        /// example, with bAddetti and bMateriali on, a record with costoh 50, costoAtt 0 and
        /// costoMat 30 plots 80 on t-Costo.
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData chart = new csiChartData();
            csiSeriesDataChart serie = null;

            // set title
            chart.Title = "Rilevazioni nel periodo " + (DataIni.ToShortDateString()) + "-" + (DataEnd.ToShortDateString());

            // get rilevazioni
            csiObject[] rilevazioni = component.getObjects(374);
            // A null array yields a chart that carries only its title.
            if( !Object.Equals(rilevazioni, null))
            {
                if( bAddetti )
                {
                    serie = new csiSeriesDataChart("t-Ch", "t[g]", "costo[€]", csiChartType.Line);
                    for (int i = 1; i <= rilevazioni.Length; i++)
                    {
                        csiRilevazioneCantiere rilevazione = (csiRilevazioneCantiere)rilevazioni[i - 1];
                        serie.addPoint(i, rilevazione.costoh);
                    }
                    chart.addSeries(serie);
                }
                if (bAttrezzature)
                {
                    serie = new csiSeriesDataChart("t-CAtt", "t[g]", "costo[€]", csiChartType.Line);
                    for (int i = 1; i <= rilevazioni.Length; i++)
                    {
                        csiRilevazioneCantiere rilevazione = (csiRilevazioneCantiere)rilevazioni[i - 1];
                        serie.addPoint(i, rilevazione.costoAtt);
                    }
                    chart.addSeries(serie);
                }
                if (bMateriali)
                {
                    serie = new csiSeriesDataChart("t-CMat", "t[g]", "costo[€]", csiChartType.Line);
                    for (int i = 1; i <= rilevazioni.Length; i++)
                    {
                        csiRilevazioneCantiere rilevazione = (csiRilevazioneCantiere)rilevazioni[i - 1];
                        serie.addPoint(i, rilevazione.costoMat);
                    }
                    chart.addSeries(serie);
                }
                // The chart starts empty, so this counts only the series added above; a single
                // category gets no total line.
                if( chart.Series.Count > 1 )
                {
                    serie = new csiSeriesDataChart("t-Costo", "t[g]", "costo[€]", csiChartType.Line);
                    for (int i = 1; i <= rilevazioni.Length; i++)
                    {
                        csiRilevazioneCantiere rilevazione = (csiRilevazioneCantiere)rilevazioni[i - 1];
                        serie.addPoint(i, rilevazione.costoh + rilevazione.costoAtt + rilevazione.costoMat);
                    }
                    chart.addSeries(serie);
                }

            }

            return chart;
        }
        #endregion

        #region rileva
        /// <summary>
        /// Recomputes all per-day records and period totals. Records of type 374 are cleared first.
        /// Then one csiRilevazioneCantiere is added per counted day, and a category whose flag is
        /// off keeps its values at 0. If DataIni is after DataEnd, the loop never runs: the records
        /// stay empty and every total is written as 0.
        /// </summary>
        public void rileva()
        {
            double hTot = 0; 
            double costohTot = 0;
            double costoMatTot = 0;
            double qtaMatTot = 0;
            double costoAttTot = 0;
            double costoLavTot = 0;
            double pagamentohTot = 0;
            double pagamentoMatTot = 0;
            double pagamentoAttTot = 0;
            double pagamentoLavTot = 0;

            List<string> lavorazioni = new List<string>();

            component.clearData(374); 
            // Inclusive range stepped one day at a time. With DataIni a Monday and DataEnd the
            // following Sunday, bFestivi false counts 5 days and true counts 7.
            for (DateTime data = DataIni; data <= DataEnd; data = data.AddDays(1))
            {
                // Only Saturdays and Sundays are skipped; no other day is checked.
                if (!bFestivi && (data.DayOfWeek == DayOfWeek.Saturday || data.DayOfWeek == DayOfWeek.Sunday)) continue;
                double[] dati;
                double h = 0;
                double costoh = 0;
                double costoMat = 0;
                double qtaMat = 0;
                double costoAtt = 0;
                double costoLav = 0;
                double pagamentoh = 0;
                double pagamentoMat = 0;
                double pagamentoAtt = 0;
                double pagamentoLav = 0;

                csiObject[] moviOre = null;
                // The list is reused across iterations, so it is emptied for each day.
                lavorazioni.Clear();

                if (bAddetti)
                {
                    // An empty Addetto or "(non assegnato)" means no filter, so the statistic
                    // covers all of the day's records; otherwise it is narrowed to that Addetto
                    // code. Each statistic comes back as an array whose second element is taken as
                    // the value. A null array leaves the value at 0.
                    if (Addetto.Equals("") || Addetto.Equals("(non assegnato)")) dati = component.getStatisticData(365, "hOrd", "Data", data.ToString());
                    else dati = component.getStatisticData(365, "hOrd", "Data", data.ToString(), "Addetto", Addetto);
                    if (!Object.Equals(dati, null)) h = dati[1];

                    if (Addetto.Equals("") || Addetto.Equals("(non assegnato)")) dati = component.getStatisticData(365, "costoOrd", "Data", data.ToString());
                    else dati = component.getStatisticData(365, "costoOrd", "Data", data.ToString(), "Addetto", Addetto);
                    if (!Object.Equals(dati, null)) costoh = dati[1];

                    if (Addetto.Equals("") || Addetto.Equals("(non assegnato)")) dati = component.getStatisticData(397, "Importo", "Data", data.ToString(), "Tipo", "manodopera");
                    else dati = component.getStatisticData(397, "Importo", "Data", data.ToString(), "Tipo", "manodopera", "Beneficiario", this.Addetto);
                    if (!Object.Equals(dati, null)) pagamentoh = dati[1];

                    // This query is by date only, so the Lavorazione names come from all of the
                    // day's records whatever the Addetto filter.
                    moviOre = component.getObjects(365, "Data", data.ToString());

                    if( moviOre != null )
                    {
                        foreach (csiObject movo in moviOre)
                            if (ExtStrings.indexOf(movo.getVarS("Lavorazione"), lavorazioni.ToArray()) <= 0)
                                lavorazioni.Add(movo.getVarS("Lavorazione"));
                    }
                }

                if (bMateriali)
                {
                    // Qta is read only when a specific Materiale is chosen, so qtaMat and its
                    // total stay 0 without a filter. The materiale payment query below never uses
                    // the Materiale filter.
                    if (Materiale.Equals("") || Materiale.Equals("(non assegnato)"))
                    {
                        dati = component.getStatisticData(366, "CostoTot", "Data", data.ToString());
                        if (!Object.Equals(dati, null)) costoMat = dati[1];
                    }
                    else
                    {
                        dati = component.getStatisticData(366, "CostoTot", "Data", data.ToString(), "Materiale", this.Materiale);
                        if (!Object.Equals(dati, null)) costoMat = dati[1];

                        dati = component.getStatisticData(366, "Qta", "Data", data.ToString(), "Materiale", this.Materiale);
                        if (!Object.Equals(dati, null)) qtaMat = dati[1];
                    }
                    dati = component.getStatisticData(397, "Importo", "Data", data.ToString(), "Tipo", "materiale");
                    if (!Object.Equals(dati, null)) pagamentoMat = dati[1];
                }

                if (bAttrezzature)
                {
                    // Same pattern as the materials branch: cost follows the Attrezzatura filter,
                    // while the payment query filters only by Tipo.
                    if (Attrezzatura.Equals("") || Attrezzatura.Equals("(non assegnato)"))
                    {
                        dati = component.getStatisticData(367, "CostoTot", "Data", data.ToString());
                        if (!Object.Equals(dati, null)) costoAtt = dati[1];
                    }
                    else
                    {
                        dati = component.getStatisticData(367, "CostoTot", "Data", data.ToString(), "Attrezzatura", this.Attrezzatura);
                        if (!Object.Equals(dati, null)) costoAtt = dati[1];
                    }
                    dati = component.getStatisticData(397, "Importo", "Data", data.ToString(), "Tipo", "attrezzatura");
                    if (!Object.Equals(dati, null)) pagamentoAtt = dati[1];
                }

                if( bLavori )
                {
                    // Cost follows the Fornitore filter, but the lavoro payment query below is
                    // filtered only by Tipo.
                    if (Fornitore.Equals("") || Fornitore.Equals("(non assegnato)")) 
                    {
                        dati = component.getStatisticData(399, "Costo", "Data", data.ToString());
                        if (!Object.Equals(dati, null)) costoLav = dati[1];
                    }
                    else
                    {
                        dati = component.getStatisticData(399, "Costo", "Data", data.ToString(), "Fornitore", this.Fornitore);
                        if (!Object.Equals(dati, null)) costoLav = dati[1];
                    }
                    dati = component.getStatisticData(397, "Importo", "Data", data.ToString(), "Tipo", "lavoro");
                    if (!Object.Equals(dati, null)) pagamentoLav = dati[1];

                }

                // add data
                csiRilevazioneCantiere rilevazione = csiRilevazioneCantiere.add(component, data, h, costoh, costoMat, costoAtt,
                                                                                costoLav, pagamentoh, pagamentoMat, pagamentoAtt, pagamentoLav);
                // Lavorazioni is set only when add returned a record and the day has at least one
                // name. Names are joined with single spaces, so ["A","B","C"] becomes "A B C" with
                // no trailing space.
                if( !Object.Equals(rilevazione,null) && lavorazioni.Count > 0)
                {
                    string lav = "";
                    for (int i = 1; i <= lavorazioni.Count; i++)
                    {
                        lav += lavorazioni[i - 1];
                        if (i < lavorazioni.Count) lav += " ";
                    }
                    rilevazione.Lavorazioni = lav;
                }

                // update totals
                hTot += h;
                // Totals add up the per-day values, so disabled categories contribute 0.
                costohTot += costoh;
                costoMatTot += costoMat;
                qtaMatTot += qtaMat;
                costoAttTot += costoAtt;
                costoLavTot += costoLav;

                pagamentohTot += pagamentoh;
                pagamentoMatTot += pagamentoMat;
                pagamentoAttTot += pagamentoAtt;
                pagamentoLavTot += pagamentoLav;
                
            }


            setVar("h", hTot);
            setVar("costoh", costohTot);
            setVar("costoMat", costoMatTot);
            setVar("qtaMat", qtaMatTot);
            setVar("costoAtt", costoAttTot);
            setVar("costoLav", costoLavTot);

            // costo and pagamenti are the sums of the four category totals; for example, 100 + 40
            // + 10 + 0 gives 150.
            setVar("costo", costohTot + costoMatTot + costoAttTot + costoLavTot);

            setVar("pagamentoh", pagamentohTot);
            setVar("pagamentoMat", pagamentoMatTot);
            setVar("pagamentoAtt", pagamentoAttTot);
            setVar("pagamentoLav", pagamentoLavTot);

            setVar("pagamenti", pagamentohTot + pagamentoMatTot + pagamentoAttTot + pagamentoLavTot);
        }

        /// <summary>
        /// Handles the filtered Addetto, or every object of type 363 when unfiltered. For each one,
        /// over the counted days, it sums costoOrd and the manodopera payments that name its code
        /// as Beneficiario. It then overwrites that object's Costi and Pagamenti. It does not check
        /// bAddetti.
        /// </summary>
        public void rilevaAddetti()
        {
            double[] dati;
            csiObject[] addetti = null;

            if (!Addetto.Equals("") && !Addetto.Equals("(non assegnato)")) addetti = component.getObjects(363, "Codice", Addetto);
            else addetti = component.getObjects(363);

            // A null result leaves every object untouched.
            if( addetti != null )
            {
                foreach (csiObject obj in addetti)
                {
                    double costi = 0;
                    double pagamenti = 0;
                    double stimaFuturo = 0;
                    csiAddetto addetto = (csiAddetto)obj;

                    for (DateTime data = DataIni; data <= DataEnd; data = data.AddDays(1))
                    {
                        if (!bFestivi && (data.DayOfWeek == DayOfWeek.Saturday || data.DayOfWeek == DayOfWeek.Sunday)) continue;
                        dati = component.getStatisticData(365, "costoOrd", "Data", data.ToString(), "Addetto", addetto.Codice);
                        if (!Object.Equals(dati, null)) costi += dati[1];

                        dati = component.getStatisticData(365, "costoStr", "Data", data.ToString(), "Addetto", addetto.Codice);
                        if (!Object.Equals(dati, null)) stimaFuturo += dati[1];

                        dati = component.getStatisticData(397, "Importo", "Data", data.ToString(), "Tipo", "manodopera", "Beneficiario", addetto.Codice);
                        if (!Object.Equals(dati, null)) pagamenti += dati[1];
                    }
                    addetto.setVar("Costi", costi);
                    addetto.setVar("Pagamenti", pagamenti);
                }
            }
        }

        /// <summary>
        /// Same scheme as rilevaAddetti but for suppliers: it sums Costo and the lavoro payments
        /// whose Beneficiario is the supplier's code into Costi and Pagamenti. It does not check
        /// bLavori.
        /// </summary>
        public void rilevaFornitori()
        {
            double[] dati;
            csiObject[] fornitori = null;

            if (!Fornitore.Equals("") && !Fornitore.Equals("(non assegnato)")) fornitori = component.getObjects(enumCsiType.Fornitore, "Codice", Fornitore);
            else fornitori = component.getObjects(enumCsiType.Fornitore);

            if (fornitori != null)
            {
                foreach (csiObject obj in fornitori)
                {
                    double costi = 0;
                    double pagamenti = 0;
                    csiFornitore fornitore = (csiFornitore)obj;

                    for (DateTime data = DataIni; data <= DataEnd; data = data.AddDays(1))
                    {
                        if (!bFestivi && (data.DayOfWeek == DayOfWeek.Saturday || data.DayOfWeek == DayOfWeek.Sunday)) continue;

                        dati = component.getStatisticData(399, "Costo", "Data", data.ToString(), "Fornitore", fornitore.Codice);
                        if (!Object.Equals(dati, null)) costi += dati[1];

                        dati = component.getStatisticData(397, "Importo", "Data", data.ToString(), "Tipo", "lavoro", "Beneficiario", fornitore.Codice);
                        if (!Object.Equals(dati, null)) pagamenti += dati[1];
                    }
                    fornitore.setVar("Costi", costi);
                    fornitore.setVar("Pagamenti", pagamenti);
                }
            }

        }

        #endregion

        #region materiali
        /// <summary>
        /// Doubles single quotes so a code can sit inside a quoted literal of the filter text: a'b
        /// becomes a''b, and null becomes an empty string.
        /// </summary>
        private static string escapeFilter(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the stored Quantita for material Mat up to DataEnd, minus the Qta summed from
        /// the per-day records over the counted days. For example, 120 stored and 45 used gives 75.
        /// Any exception reaches the caller.
        /// </summary>
        public double calcolaGiacenza(string Mat)
        {
            double giacenzaPre=0;
            double qtaTot=0;
            
            try 
            { 
                double[] dati;
                for( DateTime data=DataIni; data<=DataEnd; data=data.AddDays(1) )
                {
                    if (!bFestivi && (data.DayOfWeek == DayOfWeek.Saturday || data.DayOfWeek == DayOfWeek.Sunday)) continue;
                    dati = component.getStatisticData(366, "Qta", "Data", data.ToString(), "Materiale", Mat);
                    if (!Object.Equals(dati, null)) qtaTot += dati[1];
                }

                // The filter is passed as a single expression string: Risorsa must equal
                // "Materiale." followed by the escaped code, and Data must be no later than
                // DataEnd.
                dati = component.getStatisticData(537, "Quantita", "Risorsa='Materiale."+escapeFilter(Mat)+"' AND Data<='"+DataEnd.ToString()+"'");
                if (!Object.Equals(dati, null)) giacenzaPre = dati[1];

            }
            catch
            {
                // A bare throw keeps the original exception and stack, which aggiornaGiacenze then
                // reports.
                throw;
            }

            return giacenzaPre-qtaTot;
        }

        /// <summary>
        /// Runs only when bMateriali is on and Materiale is non-empty. It relies on rileva having
        /// run with the same Materiale, because it subtracts the stored qtaMat total from the
        /// Quantita up to DataEnd. A failure only shows a message and leaves giaMat unchanged.
        /// </summary>
        public void  rilevaGiacenza()
        {
            if (bMateriali && !Materiale.Equals(""))
            {
                double giacenzaPre=0;

                try { 

                    double[] dati = component.getStatisticData(537, "Quantita", "Risorsa='Materiale."+escapeFilter(Materiale)+"' AND Data<='"+DataEnd.ToString()+"'");
                    if (!Object.Equals(dati, null)) giacenzaPre = dati[1];

                    this.setVar("giaMat", (giacenzaPre-qtaMat));
                }
                catch( Exception )
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile calcolare la giacenza di "+Materiale);
                }
            }
        }

        /// <summary>
        /// Writes Giacenza on every object of type 227, keyed by its Codice. A single try wraps the
        /// whole loop, so the first failure shows a message and the objects after it keep their old
        /// values.
        /// </summary>
        public void aggiornaGiacenze()
        {
            csiObject[] materiali = component.getObjects(227);
            if( materiali != null)
            {
                try
                {
                    foreach (csiObject obj in materiali) obj.setVar("Giacenza", calcolaGiacenza(obj.getVarS("Codice")));
                }
                catch (Exception ex)
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile calcolare le giacenze dei materiali: " + ex.Message);
                }
            }
        }
        #endregion

        #region property

        #region csiRilevazioniCantiere
        /// <summary>
        /// Start of the inclusive period used by every survey loop and by the stock queries.
        /// </summary>
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        [DisplayName("Inizio periodo")]
        [Description("Data")]
        [Category(catRilevazione)]
        public DateTime DataIni { get { return getVarDateTime("DataIni"); } set { setVar("DataIni", value); } }

        /// <summary>
        /// Inclusive end of the period; it also bounds the Data filter in the stock queries.
        /// </summary>
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        [DisplayName("Fine periodo")]
        [Description("Data")]
        [Category(catRilevazione)]
        public DateTime DataEnd { get { return getVarDateTime("DataEnd"); } set { setVar("DataEnd", value); } }

        /// <summary>
        /// When false, the survey loops skip Saturdays and Sundays.
        /// </summary>
        [DisplayName("Rileva festivi")]
        [Description("Indica se rilevare i giorni festivi")]
        [Category(catRilevazione)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool bFestivi { get { return getVarB("bFestivi"); } set { setVar("bFestivi", value); } }

        /// <summary>
        /// Read-only; only rileva writes it, as the sum of the four category costs.
        /// </summary>
        [DisplayName("Costo")]
        [Description("Costo totale nel periodo")]
        [Category(catRilevazione)]
        public double costo { get { return getVarD("costo"); } }

        /// <summary>
        /// Read-only; only rileva writes it, as the sum of the four category payments.
        /// </summary>
        [DisplayName("Pagamenti")]
        [Description("Pagamenti totali nel periodo")]
        [Category(catRilevazione)]
        public double pagamenti { get { return getVarD("pagamenti"); } }
        #endregion

        #region ore
        /// <summary>
        /// Turning a flag off hides its category's properties through getHideProperties and makes
        /// rileva and getChartData skip that category.
        /// </summary>
        [DisplayName("Rileva addetti")]
        [Description("Indica se rilevare gli addetti nel periodo")]
        [Category(catRilevazione)]
        [Refresh(true, false, false)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool bAddetti { get { return getVarB("bAddetti"); } set { setVar("bAddetti", value); } }

        /// <summary>
        /// Empty or "(non assegnato)" selects every Addetto. find fills this with the chosen
        /// Codice.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Filtra per addetto. Cliccare sul pulsante, selezionare nella lista un addetto ed effettuare un doppio click")]
        [Category(catAddetti)]
        public string Addetto { get { return getVarS("Addetto"); } set { setVar("Addetto", value); } }

        /// <summary>
        /// Written by rileva as the sum of the daily hOrd values.
        /// </summary>
        [DisplayName("Numero ore lavorate")]
        [Description("Numero di ore totali manodopera")]
        [Category(catAddetti)]
        public double h { get { return getVarD("h"); } }

        [DisplayName("Costo ore lavorate")]
        [Description("Costo totale manodopera")]
        [Category(catAddetti)]
        public double costoh { get { return getVarD("costoh"); } }

        [DisplayName("Pagamento ore lavorate")]
        [Description("Pagamento totale manodopera")]
        [Category(catAddetti)]
        public double pagamentoh { get { return getVarD("pagamentoh"); } }

        #endregion

        #region materiale

        /// <summary>
        /// Off means no Materiale, qtaMat, giaMat or material cost/payment values are computed or
        /// shown.
        /// </summary>
        [DisplayName("Rileva materiali")]
        [Description("Indica se rilevare i materiali nel periodo")]
        [Category(catRilevazione)]
        [Refresh(true, false, false)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool bMateriali { get { return getVarB("bMateriali"); } set { setVar("bMateriali", value); } }

        /// <summary>
        /// Off hides the Fornitore properties and leaves costoLav at 0, though rilevaFornitori
        /// still runs.
        /// </summary>
        [DisplayName("Rileva lavori")]
        [Description("Indica se rilevare i lavori nel periodo")]
        [Category(catRilevazione)]
        [Refresh(true, false, false)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool bLavori { get { return getVarB("bLavori"); } set { setVar("bLavori", value); } }

        /// <summary>
        /// Empty or "(non assegnato)" means all suppliers, both in rileva and in rilevaFornitori.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Filtra per fornitore. Cliccare sul pulsante, selezionare nella lista un fornitore ed effettuare un doppio click")]
        [Category(catLavori)]
        public string Fornitore { get { return getVarS("Fornitore"); } set { setVar("Fornitore", value); } }

        [DisplayName("Costo lavori")]
        [Description("Costo totale lavori")]
        [Category(catLavori)]
        public double costoLav { get { return getVarD("costoLav"); } }

        [DisplayName("Pagamento lavori")]
        [Description("Pagamento totale lavori")]
        [Category(catLavori)]
        public double pagamentoLav { get { return getVarD("pagamentoLav"); } }

        /// <summary>
        /// Read by rileva for cost and quantity and by rilevaGiacenza for the stock value.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Materiale utilizzato")]
        [Description("Filtra per materiale. Cliccare sul pulsante, selezionare nella lista un materiale ed effettuare un doppio click")]
        [Category(catMateriali)]
        [Refresh(true, false, false)]
        public string Materiale { get { return getVarS("Materiale"); } set { setVar("Materiale", value); } }

        /// <summary>
        /// Stays 0 unless a specific Materiale is set when rileva runs.
        /// </summary>
        [DisplayName("Quantità materiale utilizzato")]
        [Description("Quantità del materiale utilizzato")]
        [Category(catMateriali)]
        public double qtaMat { get { return getVarD("qtaMat"); } }

        /// <summary>
        /// Written only by rilevaGiacenza, as stored Quantita minus qtaMat.
        /// </summary>
        [DisplayName("Giacenza materiale utilizzato")]
        [Description("Giacenza del materiale utilizzato")]
        [Category(catMateriali)]
        public double giaMat { get { return getVarD("giaMat"); } }

        [DisplayName("Costo materiali")]
        [Description("Costo totale materiali")]
        [Category(catMateriali)]
        public double costoMat { get { return getVarD("costoMat"); } }

        [DisplayName("Pagamento materiali")]
        [Description("Pagamento totale materiali")]
        [Category(catMateriali)]
        public double pagamentoMat { get { return getVarD("pagamentoMat"); } }

        #endregion

        #region Attrezzature
        /// <summary>
        /// Controls both the Attrezzature cost query in rileva and the t-CAtt series in the chart.
        /// </summary>
        [DisplayName("Rileva attrezzature")]
        [Description("Indica se rilevare le attrezzature nel periodo")]
        [Category(catRilevazione)]
        [Refresh(true, false, false)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool bAttrezzature { get { return getVarB("bAttrezzature"); } set { setVar("bAttrezzature", value); } }

        /// <summary>
        /// Empty or "(non assegnato)" means the Attrezzature cost covers all equipment.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Filtra per attrezzatura. Cliccare sul pulsante, selezionare nella lista una attrezzatura ed effettuare un doppio click")]
        [Category(catAttrezzature)]
        public string Attrezzatura { get { return getVarS("Attrezzatura"); } set { setVar("Attrezzatura", value); } }

        /// <summary>
        /// Sum of the daily CostoTot values for the counted days, written by rileva.
        /// </summary>
        [DisplayName("Costo attrezzature")]
        [Description("Costo totale attrezzature")]
        [Category(catAttrezzature)]
        public double costoAtt { get { return getVarD("costoAtt"); } }

        [DisplayName("Pagamento attrezzature")]
        [Description("Pagamento totale attrezzature")]
        [Category(catAttrezzature)]
        public double pagamentoAtt { get { return getVarD("pagamentoAtt"); } }
        #endregion

        #endregion
    }
}
