/*
 * Coordinates the accounting data. It gathers account names from every object type listed in the
 * shared static _ListofTipoConti, totals the entries of data type 314 into each account's debit
 * and credit fields, and builds period summary rows for the reports. printDocument chooses the
 * account types from getExt, then runs updateConti, updateDocumenti and updateContabilità in that
 * order before handing one of the print methods to PrintProcess, so each report sees freshly
 * computed balances. The three static arrays are shared by every instance and stay null until
 * filled. While _ListofTipoConti is null, the update methods yield an empty name list and change
 * no balance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace selbeZa
{
    public class csiContabilita : csiObject
    {
        #region Constructors
        public csiContabilita(csiComponent component)
            : base(component, 0)
        {
        }
        public csiContabilita(csiComponent component, int index)
            : base(component, index) 
        {
        }
        public csiContabilita(csiComponent component, int index, bool bInit)
            : base(component, index) 
        {
        }
        #endregion
        #region csiObject overrridable methods
        public override string objectName()
        {
            return "Contabilita";
        }
        public override int csiType()
        {
            return 160;
        }
        public override int getIcon(int mode)
        {
            return 1037;
        }

        /// <summary>
        /// Exposes a single Aggiorna command, numbered 1 because cmds.Count + 1 is taken on an
        /// empty dictionary; ExecuteAction recognises it by its title through getCommandKey, not by
        /// its number.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd;
            // Azioni standard - di tipo lista: modifica strutture 
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.bDataListView = true;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.title = "Aggiorna";
            cmd.icon = 1087;
            cmds.Add(cmd.title, cmd);
            return cmds;
        }

        /// <summary>
        /// When the action maps to Aggiorna, it only refreshes the names and returns without
        /// calling the base class. The numbered cases below fall through to base.ExecuteAction once
        /// handled, and any other action number returns false.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Aggiorna"))
            {
                updateConti();
                return true;
            }

            csiActionCommand csiAction = new csiActionCommand(component, sender);
            switch (action)
            {
                // CASE lista comandi 
                // Comandi di contabilità
                case 11: 	//lista codici imposte
                    csiAction.ShowListEditor("Imposte", 246, false);
                    break;
                case 12: //riferimento per imputazione costi
                    csiAction.ShowListEditor("Riferimenti", 109, false);
                    break;
                case 13: //lista conti
                    updateConti();
                    csiAction.ShowListEditor("Conti", 128, false);
                    break;
                // Recomputes the account names and the debit/credit totals without opening any
                // editor.
                case 14: //lista scritture contabili
                    updateConti();
                    updateContabilità();
                    break;
                case 1001:
                    ExportExcel(param3, param1);
                    break;

                default:
                    return false;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3); 
        }

        /// <summary>
        /// Collects the bill name of every object of each listed type, in list order; every type in
        /// the list must implement IBill, or the cast throws. With a null type list, _ListofConti
        /// becomes an empty array rather than null.
        /// </summary>
        public void updateConti()
        {
            List<string> list = new List<string>();
            if (!object.Equals(_ListofTipoConti, null))
            {
                foreach (int n in _ListofTipoConti)
                {
                    csiObject[] csiCOs = component.getObjects(n); 
                    if (!object.Equals(csiCOs, null))
                    {
                        for (int i = 1; i <= csiCOs.Length; i++)
                        {
                            IBill csiBill = (IBill)csiCOs[i - 1];
                            list.Add(csiBill.getBillName());
                        }
                    }
                }
            }
            _ListofConti = list.ToArray(); 
        }
        /// <summary>
        /// Builds the document choice list. Slot 0 holds the unassigned entry, purchase invoices
        /// (305) fill slots 1 to count1, and sales invoices (306) follow from count1+1. For
        /// example, 2 purchase and 3 sales invoices give an array of 6 slots, with the sales
        /// invoices at 3, 4 and 5.
        /// </summary>
        public void updateDocumenti()
        {
            int count1 = component.getDataCount(enumCsiType.FatturaAcquisto);
            int count2 = component.getDataCount(306);
            _ListofDocumenti = new string[count1 + count2 + 1];
            _ListofDocumenti[0] = "(non assegnato)"; 
            csiObject[] csiCOs = component.getObjects(enumCsiType.FatturaAcquisto);
            if (!object.Equals(csiCOs, null))
            {
                for (int i = 1; i <= csiCOs.Length; i++)
                {
                    csiFatturaAcquisto csiFatt = (csiFatturaAcquisto)csiCOs[i - 1];
                    _ListofDocumenti[i] = "FatturaAcquisto." + csiFatt.Numero;
                }
            }
            csiCOs = component.getObjects(306);
            if (!object.Equals(csiCOs, null))
            {
                for (int i = 1; i <= csiCOs.Length; i++)
                {
                    csiFatturaVendita csiFatt = (csiFatturaVendita)csiCOs[i - 1];
                    _ListofDocumenti[count1+i] = "FatturaVendita." + csiFatt.Numero;
                }
            }
        }
        /// <summary>
        /// For each object of the listed types, the debit field receives the sum of ImportoDARE
        /// over entries whose DARE equals the bill name, plus entries whose DARE starts with that
        /// name but differs from it, so sub-account entries roll up into the parent. Credit is
        /// computed the same way from AVERE and ImportoAVERE. Example: entries of 100 on CLIENTI
        /// and 50 on CLIENTI.C01 give CLIENTI a debit of 150 and CLIENTI.C01 a debit of 50.
        /// </summary>
        public void updateContabilità()
        {
            double[] arTot = null;
            if (!object.Equals(_ListofTipoConti, null))
            {
                foreach (int n in _ListofTipoConti)
                {
                    csiObject[] csiCOs = component.getObjects(n);
                    if (!object.Equals(csiCOs, null))
                    {
                        double dDARE = 0;
                        double dAVERE = 0;
                        foreach (csiObject obj in csiCOs)
                        {
                            IBill csiBill = (IBill)obj;
                            // Doubling single quotes keeps the LIKE filter string well formed when
                            // a name contains an apostrophe; the unescaped name is still used for
                            // the exact-match query.
                            string sBillName = (csiBill.getBillName() ?? "").Replace("'", "''");
                            // When getVarDARE names no field, no debit total is computed or stored
                            // for this object; the credit block below behaves the same way.
                            if (!csiBill.getVarDARE().Equals(""))
                            {
                                //getStatisticData ritorna 
                                //     -arTot[0] conteggio, 
                                //     -arTot[1] somma ImportoDARE dove DARE=getBillName(), 
                                //     -arTot[2] media ImportoDARE nel campo DARE dove DARE=getBillName()
                                arTot = component.getStatisticData2(314, "ImportoDARE", "DARE", csiBill.getBillName());
                                dDARE = arTot[1];
                                arTot = component.getStatisticData2(314, "ImportoDARE", "DARE LIKE '" + sBillName + "%' AND DARE<>'" + sBillName + "'");
                                dDARE += arTot[1];
                                obj.setVar(csiBill.getVarDARE(), dDARE);
                            }
                            if (!csiBill.getVarAVERE().Equals(""))
                            {
                                arTot = component.getStatisticData2(314, "ImportoAVERE", "AVERE", csiBill.getBillName());
                                dAVERE = arTot[1];
                                arTot = component.getStatisticData2(314, "ImportoAVERE", "AVERE LIKE '" + sBillName + "%' AND AVERE<>'" + sBillName + "'");
                                dAVERE += arTot[1];
                                obj.setVar(csiBill.getVarAVERE(), dAVERE);
                            }
                            // Adegua tipo saldo in conto contabile
                            if (obj.csiType() == 128)
                            {
                                csiConto csiCO = (csiConto)obj;
                                double d = csiCO.Saldo; 
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Replaces all summary rows (type 130) with one row per period of the current year. A
        /// frequenza of 1 gives twelve monthly rows, and 3 gives four quarterly rows starting in
        /// January, April, July and October. tipo and tipo2 select the source of the DARE and AVERE
        /// columns (1 = 314, 2 = 306, 3 = 305), and var and var2 select the summed field. Any other
        /// code leaves that array null, so the column is never assigned.
        /// </summary>
        public void calcRiepilogo(int tipo, string var, int tipo2, string var2, int frequenza)
        {
            // ripulisce data.ot_voce_riepilogo
            component.clearData(130);
            string sWhere = "";
            double[] arTot = null;
            double[] arTot2 = null;
            for (int month = 1; month <= 12; month+=frequenza)
            {
                DateTime datai = new DateTime(DateTime.Today.Year, month, 1);
                // The period ends the day before the next one starts: for April with frequenza 3,
                // 1 April plus 3 months is 1 July, and minus one day gives 30 June.
                DateTime dataf = datai.AddMonths(frequenza).AddDays(-1); 
                // Builds an inclusive date-range filter in yyyy-MM-dd form, with # delimiters
                // around each date, for getStatisticData.
                sWhere = "Data>=#" + datai.ToString("yyyy-MM-dd") + "# AND Data<=#" + dataf.ToString("yyyy-MM-dd") + "#";
                if (tipo == 1) arTot = component.getStatisticData(314, var, sWhere);
                else if (tipo == 2) arTot = component.getStatisticData(306, var, sWhere);
                else if (tipo == 3) arTot = component.getStatisticData(enumCsiType.FatturaAcquisto, var, sWhere);
                if (tipo2 == 1) arTot2 = component.getStatisticData(314, var2, sWhere);
                else if (tipo2 == 2) arTot2 = component.getStatisticData(306, var2, sWhere);
                else if (tipo2 == 3) arTot2 = component.getStatisticData(enumCsiType.FatturaAcquisto, var2, sWhere);

                csiVoceRiepilogo csiVE = new csiVoceRiepilogo(component);
                csiVE.createDataRow();
                csiVE.setDefault();
                // Periodo is the full name of the period's first month, formatted with the current
                // culture.
                csiVE.Periodo = datai.ToString("MMMM");
                if (!object.Equals(arTot, null)) csiVE.DARE = arTot[1];
                if (!object.Equals(arTot2, null)) csiVE.AVERE = arTot2[1];
                // SALDO is DARE minus AVERE; for the VAT settlement this is sales-invoice VAT less
                // purchase-invoice VAT for the period.
                csiVE.SALDO = csiVE.DARE - csiVE.AVERE;
                component.addNewObject(csiVE);
            }
        }
        public void ExportExcel(string filename, int mode) { }
        #endregion
        #region Documentstyles implementing
        /// <summary>
        /// Builds the template path from the output path, the model extension without its first
        /// character and the index, so index 2 ends in \object.Template.2.docx. The method always
        /// returns an empty string; the report itself is produced through PrintProcess.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string template = component.getOutputPath() + component.getModelExt().Substring(1) + @"\object.Template." + index.ToString() + ".docx";
            csiActionCommand csiAction = new csiActionCommand(component, this);
            // Sets the shared account-type list according to the extension before refreshing; with
            // any other extension, the list left by an earlier call, possibly null, is used.
            if (getExt().Equals("studio")) _ListofTipoConti = new int[2] { 128, 343 }; 
            if (getExt().Equals("impresa")) _ListofTipoConti = new int[3] { 128, 389, 3117 }; 
            updateConti();
            updateDocumenti();
            updateContabilità();
            switch (index)
            {
                // Indexes 1 and 5 both use printLiquidazioneIVA, passing 1 or 3 as mode, which
                // becomes calcRiepilogo's frequenza and yields monthly or quarterly periods.
                case 1: // Liquidazione Iva mensile 
                    csiAction.PrintProcess(title, new csiPrintDocument.printDocDelegate(printLiquidazioneIVA), template, 1);
                    break;
                case 2: // Andamento Fatturato media %
                    csiAction.PrintProcess(title, new csiPrintDocument.printDocDelegate(printAndamentoFatturato), template, mode);
                    break;
                case 3: // Analisi Conto Costi
                    csiAction.PrintProcess(title, new csiPrintDocument.printDocDelegate(printAnalisiCosti), template, mode);
                    break;
                case 4: // Stato incassi/pagamenti
                    csiAction.PrintProcess(title, new csiPrintDocument.printDocDelegate(printStatoPagamenti), template, mode);
                    break;
                case 5: // Liquidazione Iva trimestrale
                    csiAction.PrintProcess(title, new csiPrintDocument.printDocDelegate(printLiquidazioneIVA), template, 3);
                    break;
                default:
                    break;
            }
            return ""; // Nessun output
        }
        /// <summary>
        /// Puts sales-invoice VAT (306) in DARE and purchase-invoice VAT (305) in AVERE for each
        /// period. It then fills the template from the Riepilogo rows just rebuilt, calling open,
        /// expandTables, convertText and close before reading the output.
        /// </summary>
        public string printLiquidazioneIVA(string template, int mode)
        {
            calcRiepilogo(2, "ImpIVA", 3, "ImpIVA", mode);
            csiPrintDocument csiPrint = new csiPrintDocument(component, "Riepilogo", 1);
            csiPrint.open(template);
			csiPrint.expandTables(true); //expand detail sections & tables
            csiPrint.convertText(); 
            csiPrint.close();
            return csiPrint.getOutput();
        }
        /// <summary>
        /// Ignores mode and always builds monthly rows, summing sales-invoice Imponibile into DARE;
        /// AVERE is never assigned from a source.
        /// </summary>
        public string printAndamentoFatturato(string template, int mode)
        {
            calcRiepilogo(2, "Imponibile", 0, "", 1);
            csiPrintDocument csiPrint = new csiPrintDocument(component, "Riepilogo", 1);
            csiPrint.open(template);
			csiPrint.expandTables(true); //expand detail sections & tables
            csiPrint.convertText(); 
            csiPrint.close();
            return csiPrint.getOutput();
        }
        /// <summary>
        /// Builds no summary rows and prints from the Conto data, relying on the balances that
        /// printDocument refreshed just before.
        /// </summary>
        public string printAnalisiCosti(string template, int mode)
        {
            csiPrintDocument csiPrint = new csiPrintDocument(component, "Conto", 1);
            csiPrint.open(template);
			csiPrint.expandTables(true); //expand detail sections & tables
            csiPrint.convertText(); 
            csiPrint.close();
            return csiPrint.getOutput();
        }
        /// <summary>
        /// Works exactly like printAnalisiCosti; the only difference is the template chosen by
        /// index in printDocument.
        /// </summary>
        public string printStatoPagamenti(string template, int mode)
        {
            csiPrintDocument csiPrint = new csiPrintDocument(component, "Conto", 1);
            csiPrint.open(template);
			csiPrint.expandTables(true); //expand detail sections & tables
            csiPrint.convertText(); 
            csiPrint.close();
            return csiPrint.getOutput();
        }
        #endregion
        // Dati di dominio da ricalcolare ad ogni aggiornamento
        public static int[] _ListofTipoConti = null;  // Lista di tipo da elaborare
        /// <summary>
        /// Rebuilt by updateConti on every refresh; because it is static, every instance sees the
        /// same array.
        /// </summary>
        public static string[] _ListofConti = null;   // Lista dei conti contabili
        /// <summary>
        /// Rebuilt by updateDocumenti, with the unassigned entry always at index 0.
        /// </summary>
        public static string[] _ListofDocumenti = null; 
    }
}
