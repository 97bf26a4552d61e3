/*
 * Converts an XML file, loaded into a DataSet, into an .xlsx workbook built with SpreadsheetLight.
 * Main checks the arguments, reads the XML into the static model, creates the shared document and
 * hands it to WriteXlsModello. WriteXlsModello builds the header style and then adds three sheets
 * in order, each filled from one named table of the model. Every sheet method writes a styled
 * header in row 1 and one row per table row from row 2 on, so the model and the styles must be set
 * before any sheet method runs. When WriteXlsModello returns true, the default sheet is removed
 * and the file is saved.
 */
namespace Cmp2Xls
{
    using SpreadsheetLight;
    using System;
    using System.Data;
    using System.Globalization;
    using System.IO;


    class Program
    {
        static string convertName = "Cmp2Xls Converter 1.00";
        static string MainSW      = "EVNOVO";

        /// <summary>
        /// Parsed input shared by the sheet methods; it is set in Main before WriteXlsModello runs.
        /// </summary>
        static DataSet model;
        static SLDocument _xlsDoc;

        /// <summary>
        /// Header-row style (bold, centered, wrapped, solid fill) used by all three sheets; it is
        /// created at the start of WriteXlsModello, so the sheet methods depend on that call coming
        /// first.
        /// </summary>
        static SLStyle _styHeaderList;
        static SLStyle _styScheda;

        static void Main(string[] args)
        {
            Console.WriteLine(string.Format("Cmp2Xls - Computo->Excel converter v1.00"));
            Console.WriteLine(string.Format("Tutti i diritti riservati - 2018 Norvalix srl"));

            // args[0] is the password and args[1] the input path; an optional args[2] overrides
            // the output path.
            if (args.Length < 2)
            {
                Console.WriteLine(string.Format("Uso: password Cmp2Xls <file.*> <export.xls*>"));
                return;
            }
            // string.Equals compares ordinally, so the match is exact and case-sensitive.
            if (!args[0].Equals("_240364"))
            {
                Console.WriteLine(string.Format("password errata!"));
                return;
            }
            var fileCmp = args[1];
            if (!File.Exists(fileCmp))
            {
                Console.WriteLine("File: " + fileCmp +" non trovato!");
                return;
            }
            model = new DataSet();

            try
            {
                // Without an embedded schema, ReadXml infers tables from element names; the sheet
                // methods look tables up by name, so a missing table yields a sheet with nothing
                // written on it.
                model.ReadXml(fileCmp);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Impossibile aprire il file <" + fileCmp + ">:" + ex.Message);
                return;
            }
            // Creazione ExcelSheet

            var fileXls = Path.ChangeExtension(fileCmp, "xlsx");
            // The default output is the input path with its extension replaced, e.g.
            // data/computo.xml becomes data/computo.xlsx; only exactly three arguments override
            // it, and more arguments keep the default.
            if (args.Length == 3) fileXls = args[2];
            

            _xlsDoc = new SLDocument();
            if (!object.Equals( _xlsDoc,null))
            {
                if (WriteXlsModello(_xlsDoc))
                {
                    // Sheet1 is the default worksheet of a new SLDocument; it is deleted after the
                    // three sheets are added, so the saved file holds only those sheets.
                    _xlsDoc.DeleteWorksheet("Sheet1");
                    _xlsDoc.SaveAs(fileXls);
                }
                // Disposal runs whether or not the file was saved.
                _xlsDoc.Dispose();
            }

        }
        #region "Conversione model -> XLS"

        /// <summary>
        /// AddWorksheet also selects the new sheet, which is why each make method writes bare cell
        /// addresses: they land on the sheet just added. Each fill is wrapped in its own try, so a
        /// failure in one sheet still lets the following sheets be attempted.
        /// </summary>
        static bool WriteXlsModello(SLDocument doc)
        {
           
            _styHeaderList  = new SLStyle();
            _styHeaderList  .SetFontBold    (true);
            _styHeaderList  .SetHorizontalAlignment(DocumentFormat.OpenXml.Spreadsheet.HorizontalAlignmentValues.Center);
            _styHeaderList  .SetWrapText    (true);
            _styHeaderList  .SetPatternFill(DocumentFormat.OpenXml.Spreadsheet.PatternValues.Solid,
              System.Drawing.Color.Aquamarine, System.Drawing.Color.Aquamarine);

            _styScheda = new SLStyle();
            _styScheda .SetFontBold(true);
            _styScheda.SetPatternFill(DocumentFormat.OpenXml.Spreadsheet.PatternValues.Solid,
                 System.Drawing.Color.Aquamarine, System.Drawing.Color.Aquamarine);

            // worksheet: Elenco Prezzi
            try
            {
                // When AddWorksheet returns false, for example for a name already in use, the
                // sheet is skipped and only a message is printed.
                if (doc.AddWorksheet("Elenco Prezzi"))
                {
                    // An exception while filling, such as a missing column or a DBNull cast to
                    // string, leaves the sheet partly written with the rows done so far.
                    try
                    {
                        makeSheetElencoPrezzi(doc, model);
                        Console.WriteLine(string.Format("foglio [Elenco prezzi] creato"));
                    }catch(Exception ex)
                    {
                        Console.WriteLine(string.Format("Impossibile scrivere sul foglio [Elenco prezzi]"));
                    }

                }
                else
                    Console.WriteLine(string.Format("Foglio <[Elenco prezzi> non trovato"));
                // worksheet: Voci
                if (doc.AddWorksheet("Voci"))
                {
                    try
                    {
                        makeSheetVociComputo(doc, model);
                        Console.WriteLine(string.Format("foglio [Voci] creato"));
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(string.Format("Impossibile scrivere sul foglio [Voci]"));
                    }

                }
                else
                    Console.WriteLine(string.Format("Foglio <Voci> non trovato"));

                // worksheet: sommario
                if (doc.AddWorksheet("Sommario"))
                {
                    try
                    {
                        makeSheetSommario(doc, model);
                        Console.WriteLine(string.Format("foglio [Sommario] creato"));
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(string.Format("Impossibile scrivere sul foglio [Sommario]"));
                    }

                }
                else
                    Console.WriteLine(string.Format("Foglio <Voci> non trovato"));
            }
            catch (Exception ex)
            {
                Console.WriteLine("Errore di conversione: " + ex.Message);
            }
            // Makes the price-list sheet the active one when the workbook is opened.
            doc.SelectWorksheet("Elenco Prezzi");

            return true;

        }
        /// <summary>
        /// Writes the VoceElencoPrezzi table, with headers in A1:F1 and table row i at sheet row
        /// i+1, e.g. table row 0 lands in row 2. Text fields are cast directly to string, so a null
        /// field throws and ends the sheet early.
        /// </summary>
        static void makeSheetElencoPrezzi(SLDocument doc ,DataSet model)
        {
            var tbl = model.Tables["VoceElencoPrezzi"];
            if (tbl != null)
            {
                // Intestazione
                doc.SetCellValue("A1", "Categoria");
                doc.SetCellValue("B1", "Tariffa");
                doc.SetCellValue("C1", "Articolo");
                doc.SetCellValue("D1", "Descrizione");
                doc.SetCellValue("E1", "UDM");
                doc.SetCellValue("F1", "Prezzo");
                // Appending a char to a string gives the addresses "A1" through "F1"; the upper
                // bound must match the number of header cells written above.
                for (char c = 'A'; c <= 'F'; c++)
                    doc.SetCellStyle(c + "1", _styHeaderList);
                // Valori
                if (tbl.Rows.Count > 0)
                {
                    // The loop counter is 1-based: iRow-1 indexes the table and iRow+1 picks the
                    // sheet row under the header.
                    for (int iRow = 1; iRow <= tbl.Rows.Count; iRow++)
                    {
                        var r = tbl.Rows[iRow - 1];
                        var categoria = (string)r["Categoria"];
                        var tariffa = (string)r["Tariffa"];
                        var articolo = (string)r["Articolo"];
                        var desc = (string)r["Descrizione"];
                        var udm = (string)r["UnMisura"];
                        // The invariant culture parses a stored text "12.5" as 12.5 on any
                        // machine; a comma-decimal text would not read as intended.
                        var prezzo = Convert.ToDouble(r["Prezzo"], CultureInfo.InvariantCulture);

                        doc.SetCellValue("A" + (iRow + 1).ToString(), categoria);
                        doc.SetCellValue("B" + (iRow + 1).ToString(), tariffa);
                        doc.SetCellValue("C" + (iRow + 1).ToString(), articolo);
                        doc.SetCellValue("D" + (iRow + 1).ToString(), desc);
                        doc.SetCellValue("E" + (iRow + 1).ToString(), udm);
                        // SetCellValueNumeric takes the number as text; invariant formatting keeps
                        // the dot separator, so 12.5 is passed as "12.5" rather than "12,5".
                        doc.SetCellValueNumeric("F" + (iRow + 1).ToString(),
                            prezzo.ToString(CultureInfo.InvariantCulture));
                    }
                }

                // Column 4 (Descrizione) gets a fixed width of 80, while the other five columns
                // are autofitted to their content.
                for (int i = 1; i <= 6; i++)
                    if (i != 4) doc.AutoFitColumn(i);
                    else doc.SetColumnWidth(i, 80);
            }


        }
        /// <summary>
        /// Writes the VoceComputo table into five columns, with Quantita as the only numeric cell
        /// (column D); the row mapping is the same as for the price list: table row i goes to sheet
        /// row i+1.
        /// </summary>
        static void makeSheetVociComputo(SLDocument doc, DataSet model)
        {
            var tbl = model.Tables["VoceComputo"];
            if (tbl != null)
            {
                // Intestazione
                doc.SetCellValue("A1", "Articolo");
                doc.SetCellValue("B1", "Descrizione");
                doc.SetCellValue("C1", "UDM");
                doc.SetCellValue("D1", "Quantità");
                doc.SetCellValue("E1", "Categoria");

                for (char c = 'A'; c <= 'E'; c++)
                    doc.SetCellStyle(c + "1", _styHeaderList);
                // Valori
                if (tbl.Rows.Count > 0)
                {
                    for (int iRow = 1; iRow <= tbl.Rows.Count; iRow++)
                    {
                        var r = tbl.Rows[iRow - 1];
                        var articolo = (string)r["Articolo"];
                        var desc = (string)r["Descrizione"];
                        var udm = (string)r["UnMisura"];
                        // Quantita follows the same invariant parse and format round trip as
                        // Prezzo in the price list.
                        var quantita = Convert.ToDouble(r["Quantita"], CultureInfo.InvariantCulture);
                        var categoria = (string)r["Categoria"];
                      
                        doc.SetCellValue("A" + (iRow + 1).ToString(), articolo);
                        doc.SetCellValue("B" + (iRow + 1).ToString(), desc);
                        doc.SetCellValue("C" + (iRow + 1).ToString(), udm);
                        doc.SetCellValueNumeric("D" + (iRow + 1).ToString(),  quantita.ToString(CultureInfo.InvariantCulture));
                        doc.SetCellValue("E" + (iRow + 1).ToString(), categoria);
                    }
                }

                // Here the description is column 2, so that column is fixed at 80 and the rest are
                // autofitted.
                for (int i = 1; i <= 5; i++)
                    if (i != 2) doc.AutoFitColumn(i);
                    else doc.SetColumnWidth(i, 80);
            }


        }

        /// <summary>
        /// Writes the VoceSommario table into six columns, the last three numeric. Importo is
        /// copied as stored and not computed from Quantita and Prezzo, so the sheet shows whatever
        /// the file holds even if the three disagree.
        /// </summary>
        static void makeSheetSommario(SLDocument doc, DataSet model)
        {
            var tbl = model.Tables["VoceSommario"];
            if (tbl != null)
            {
                // Intestazione
                doc.SetCellValue("A1", "Articolo");
                doc.SetCellValue("B1", "Descrizione");
                doc.SetCellValue("C1", "UDM");
                doc.SetCellValue("D1", "Quantità");
                doc.SetCellValue("E1", "Prezzo");
                doc.SetCellValue("F1", "Importo");

                for (char c = 'A'; c <= 'F'; c++)
                    doc.SetCellStyle(c + "1", _styHeaderList);
                // Valori
                if (tbl.Rows.Count > 0)
                {
                    for (int iRow = 1; iRow <= tbl.Rows.Count; iRow++)
                    {
                        var r = tbl.Rows[iRow - 1];
                        var articolo = (string)r["Articolo"];
                        var desc = (string)r["Descrizione"];
                        var udm = (string)r["UnMisura"];
                        var quantita = Convert.ToDouble(r["Quantita"], CultureInfo.InvariantCulture);
                        var prezzo   = Convert.ToDouble(r["Prezzo"],   CultureInfo.InvariantCulture);
                        // Each numeric field is converted separately, so one unparsable value
                        // throws and stops the sheet at that row.
                        var importo  = Convert.ToDouble(r["Importo"],  CultureInfo.InvariantCulture);

                        doc.SetCellValue("A" + (iRow + 1).ToString(), articolo);
                        doc.SetCellValue("B" + (iRow + 1).ToString(), desc);
                        doc.SetCellValue("C" + (iRow + 1).ToString(), udm);
                        doc.SetCellValueNumeric("D" + (iRow + 1).ToString(), quantita.ToString(CultureInfo.InvariantCulture));
                        doc.SetCellValueNumeric("E" + (iRow + 1).ToString(), prezzo.ToString(CultureInfo.InvariantCulture));
                        doc.SetCellValueNumeric("F" + (iRow + 1).ToString(), importo.ToString(CultureInfo.InvariantCulture));
                    }
                }
                // Column 2 holds Descrizione on this sheet and gets the fixed width; the other
                // five columns are autofitted.
                for (int i = 1; i <= 6; i++)
                    if (i != 2) doc.AutoFitColumn(i);
                    else doc.SetColumnWidth(i, 80);
            }


        }
        #endregion
    }
}
