/*
 * Writes a project component's data to .xlsx workbooks and reads some of it back, using the Open
 * XML SDK together with an Excel helper class. Each export method creates a workbook at the given
 * path and turns the option strings into flags. It then adds one sheet per chosen section, filled
 * from the component's objects, applies a shared cell format to header cells, and saves and closes
 * the workbook in a finally block. The import methods open a workbook read-only and find sheets by
 * name. Each sheet's part goes to a private reader; the readers for points, pozzetti and condotte
 * clear those objects on the component and re-create them from the rows.
 */
using selbeZa;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Windows;

namespace pririZo
{
    /// <summary>
    /// Only static methods and no fields, so no state is shared between calls. Each export or
    /// import opens its own SpreadsheetDocument and releases it before returning.
    /// </summary>
    public class Xls
    {
        /// <summary>
        /// Builds a workbook at filenameOut with one sheet for each recognised option. Sheets
        /// always appear in the fixed order of the blocks below, whatever order the options arrive
        /// in. All cell writes happen first, then the header formatting, then a single doc.Save.
        /// </summary>
        public static void exportFgn(selbeZa.csiComponent component, string filenameOut, string[] options)
        {
            // The workbook is created before the try. If creation throws, there is nothing to
            // close; once it exists, the finally block closes it on every path, including an
            // exception from any block below.
            SpreadsheetDocument doc = Excel.CreateWorkbook(filenameOut);
            try
            {

            // Every flag starts false, so a section is exported only when some option turns it on.
            // An empty options array yields a workbook with base styles and no sheets.
            bool exp_Territorio = false;
            bool exp_Fognatura = false;
            bool exp_LeggiPioggia = false;
            bool exp_CalcoloFognatura = false;
            bool exp_Punti = false;
            bool exp_Pozzetti = false;
            bool exp_Collettori = false;
            bool exp_TabellaPioggia = false;
            bool exp_VerificaPortateMassime = false;
            bool exp_VerificaPortateNere = false;
            bool exp_VerificaPortateNerePunta = false;
            bool exp_ElencoPrezzi = false;
            bool exp_Computo = false;
            bool exp_Sommario = false;
            bool exp_Capitoli = false;

            // Matching uses StartsWith, so an option only has to begin with the section name and
            // may carry any trailing text. Repeating an option just sets the same flag again. A
            // null options array throws here, and the finally still closes the document.
            foreach (string option in options)
            {
                if (option.StartsWith("Territorio")) exp_Territorio = true;
                if (option.StartsWith("Fognatura")) exp_Fognatura = true;
                if (option.StartsWith("Legge di pioggia")) exp_LeggiPioggia = true;
                if (option.StartsWith("Calcolo")) exp_CalcoloFognatura = true;
                if (option.StartsWith("Punti")) exp_Punti = true;
                if (option.StartsWith("Pozzetti")) exp_Pozzetti = true;
                if (option.StartsWith("Collettori")) exp_Collettori = true;
                if (option.StartsWith("Tabella pioggia")) exp_TabellaPioggia = true;
                if (option.StartsWith("Verifica portate massime")) exp_VerificaPortateMassime = true;
                // "Verifica portate nere di punta" also starts with "Verifica portate nere".
                // Without the exclusion, that one option would turn on both sheets; with it, only
                // exp_VerificaPortateNerePunta is set by it.
                if (option.StartsWith("Verifica portate nere") && !option.StartsWith("Verifica portate nere di punta")) exp_VerificaPortateNere = true;
                if (option.StartsWith("Verifica portate nere di punta")) exp_VerificaPortateNerePunta = true;
                if (option.StartsWith("Elenco prezzi")) exp_ElencoPrezzi = true;
                if (option.StartsWith("Computo")) exp_Computo = true;
                if (option.StartsWith("Sommario")) exp_Sommario = true;
                if (option.StartsWith("Capitoli")) exp_Capitoli = true;
            }

            // Runs once, before any sheet or format is added, so every sheet below is written into
            // a workbook that already carries the helper's basic styles.
            Excel.AddBasicStyles(doc);

            // The sheet is added before the null check. When the component has no territorio, the
            // workbook still contains an empty "Territorio" sheet.
            if (exp_Territorio)
            {
                Excel.AddWorksheet(doc, "Territorio");
                csiTerritorio t = component.getTerritorio();
                if (t != null)
                {
                    // Relies on AddWorksheet appending the new part, so that Last() returns the
                    // sheet just added rather than an earlier one. Every block below fetches its
                    // worksheet the same way.
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    // The first index is the column and the second the row, as the header loops
                    // and readTerritorio's B1–B4 addresses show. Labels therefore run down column
                    // A and values down column B.
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Xo[m]", false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 2, @"Yo[m]", false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 3, @"B[m]", false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 4, @"H[m]", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, t.getX(), 0, true);
                    Excel.SetCellValue(doc, worksheet, 2, 2, t.getY(), 0, true);
                    // Lunghezza goes to B3 under the label "B[m]" and Larghezza to B4 under
                    // "H[m]". readTerritorio reads these same two cells back as B and H.
                    Excel.SetCellValue(doc, worksheet, 2, 3, t.Lunghezza, 0, true);
                    Excel.SetCellValue(doc, worksheet, 2, 4, t.Larghezza, 0, true);
                    worksheet.Save();
                }
            }

            if (exp_Fognatura)
            {
                Excel.AddWorksheet(doc, "Fognatura");
                // A direct cast passes a null main object through to the check below, but throws
                // InvalidCastException when the main object is some other type. The exception is
                // then handled only by the finally.
                csiFognatura fgn = (csiFognatura)component.getMainObject();
                if (fgn != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    // Same label/value layout as Territorio. Nome, Tipo and Ambito land in B1–B3,
                    // the cells readFognatura and readAcquedotto read first.
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Nome", false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 2, @"Tipo", false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 3, @"Ambito", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, fgn.Nome, false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 2, fgn.Tipo, false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 3, fgn.Ambito, false, true);
                    worksheet.Save();
                }
            }

            if (exp_LeggiPioggia)
            {
                Excel.AddWorksheet(doc, "Legge di Pioggia");
                // Nothing is written when getObject returns null, leaving the "Legge di Pioggia"
                // sheet empty apart from its existence.
                csiLeggePioggia lp = (csiLeggePioggia)component.getObject(ListCsi.csiLeggePioggia, 1);
                if (lp != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Tipo legge", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, lp.Descrizione, false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 2, @"a:", false, true);
                    // a and n are turned into strings with the current culture's formatting before
                    // being passed to the string overload. The same applies to Cotecchia and
                    // Precisione in the Calcolo sheet.
                    Excel.SetCellValue(doc, worksheet, 2, 2, lp.a.ToString(), false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 3, @"n:", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 3, lp.n.ToString(), false, true);
                    // Widens columns A and B, which hold the labels and their values in this
                    // vertical layout.
                    Excel.SetColumnWidth(worksheet, 1, 25);
                    Excel.SetColumnWidth(worksheet, 2, 25);
                }
            }

            if (exp_CalcoloFognatura)
            {
                Excel.AddWorksheet(doc, "Calcolo");
                // Cast the same way as the main object above: a null result skips the sheet body,
                // while an object of another class throws.
                csiCalcoloReteFognatura cf = (csiCalcoloReteFognatura)component.getObject(3134, 1);
                if (cf != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    // The five labels go down column A, rows 1 to 5. That is why the formatting
                    // step addresses "Calcolo" by column letter "A" and rows 1–5, unlike the
                    // sheets with a header row.
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Metodo", false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 2, @"Cotecchia", false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 3, @"FormulaK", false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 4, @"Formula di resistenza", false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 5, @"Precisione", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, cf.Metodo, false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 2, cf.Cotecchia.ToString(), false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 3, cf.FormulaK, false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 4, cf.Formula, false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 5, cf.Precisione.ToString(), false, true);
                    Excel.SetColumnWidth(worksheet, 1, 25);
                    Excel.SetColumnWidth(worksheet, 2, 25);
                }
            }

            // Table layout: row 1 holds the headers Nome, X, Y and Z, and each point takes one row
            // below.
            if (exp_Punti)
            {
                Excel.AddWorksheet(doc, "Punti");
                csiObject[] punti = component.getObjects(csiPuntoTopografico.CSI_TYPE, false);
                if (punti != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Nome", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, @"X", false, true);
                    Excel.SetCellValue(doc, worksheet, 3, 1, @"Y", false, true);
                    Excel.SetCellValue(doc, worksheet, 4, 1, @"Z", false, true);
                    // i is 1-based, so point i sits at sheet row i+1: the first array element goes
                    // to row 2 and the tenth to row 11. An empty array leaves only the header row.
                    for (uint i = 1; i <= punti.Length; i++)
                    {
                        // Every element returned for this type must be a csiPuntoTopografico. The
                        // as cast gives null for anything else, and the next property access
                        // throws.
                        var punto_i = punti[i - 1] as csiPuntoTopografico;
                        // Columns A to D match what readPunti reads back (name, X, Y, Z), so a
                        // workbook exported here can be re-imported row for row.
                        Excel.SetCellValue(doc, worksheet, 1, i + 1, punto_i.Nome, false, true);
                        Excel.SetCellValue(doc, worksheet, 2, i + 1, punto_i.getX(), 0, true);
                        Excel.SetCellValue(doc, worksheet, 3, i + 1, punto_i.getY(), 0, true);
                        Excel.SetCellValue(doc, worksheet, 4, i + 1, punto_i.getZ(), 0, true);
                    }
                }
            }

            if (exp_Pozzetti)
            {
                Excel.AddWorksheet(doc, "Pozzetti");
                // Pozzetti are collected by the csiPozzettoFogna type constant, and each element
                // is expected to be a csiPozzettoFogna.
                csiObject[] pozzetti = component.getObjects(csiPozzettoFogna.__OT_POZZETTO_FOGNA, false);
                if (pozzetti != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Nome", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, @"X", false, true);
                    Excel.SetCellValue(doc, worksheet, 3, 1, @"Y", false, true);
                    Excel.SetCellValue(doc, worksheet, 4, 1, @"Funzione", false, true);
                    Excel.SetCellValue(doc, worksheet, 5, 1, @"Salto", false, true);
                    for (uint i = 1; i <= pozzetti.Length; i++)
                    {
                        var pozzetto_i = pozzetti[i - 1] as csiPozzettoFogna;
                        Excel.SetCellValue(doc, worksheet, 1, i + 1, pozzetto_i.Nome, false, true);
                        Excel.SetCellValue(doc, worksheet, 2, i + 1, pozzetto_i.getX(), 0, true);
                        Excel.SetCellValue(doc, worksheet, 3, i + 1, pozzetto_i.getY(), 0, true);
                        // Funzione is written as text while Salto uses the numeric overload, so
                        // only the Salto column holds numbers.
                        Excel.SetCellValue(doc, worksheet, 4, i + 1, pozzetto_i.Funzione, false, true);
                        Excel.SetCellValue(doc, worksheet, 5, i + 1, pozzetto_i.Salto, 0, true);
                    }
                }

            }

            if (exp_Collettori)
            {
                Excel.AddWorksheet(doc, "Collettori");
                // The same type code is queried afresh by each of the following verification
                // sheets. Each sheet therefore reflects the component's state at the moment its
                // own block runs.
                csiObject[] collettori = component.getObjects(115, false);
                if (collettori != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Nome", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, @"Tipologia", false, true);
                    Excel.SetCellValue(doc, worksheet, 3, 1, @"Pendenza[%]", false, true);
                    Excel.SetCellValue(doc, worksheet, 4, 1, @"Qnera[l/s]", false, true);
                    Excel.SetCellValue(doc, worksheet, 5, 1, @"Ac[mq]", false, true);
                    Excel.SetCellValue(doc, worksheet, 6, 1, @"Coeff.afflusso", false, true);
                    Excel.SetCellValue(doc, worksheet, 7, 1, @"Q[mc/s]", false, true);
                    Excel.SetCellValue(doc, worksheet, 8, 1, @"V[m/s]", false, true);
                    for (uint i = 1; i <= collettori.Length; i++)
                    {
                        // Each element must be a csiCollettoreScarico for the property reads below
                        // to work.
                        var collettore_i = collettori[i - 1] as csiCollettoreScarico;
                        Excel.SetCellValue(doc, worksheet, 1, i + 1, collettore_i.Nome, false, true);
                        Excel.SetCellValue(doc, worksheet, 2, i + 1, collettore_i.Tipologia, false, true);
                        Excel.SetCellValue(doc, worksheet, 3, i + 1, collettore_i.pendenza, 0, true);
                        Excel.SetCellValue(doc, worksheet, 4, i + 1, collettore_i.Qn, 0, true);
                        Excel.SetCellValue(doc, worksheet, 5, i + 1, collettore_i.Ac, 0, true);
                        Excel.SetCellValue(doc, worksheet, 6, i + 1, collettore_i.Phi, 0, true);
                        Excel.SetCellValue(doc, worksheet, 7, i + 1, collettore_i.Qo, 0, true);
                        // Only this sheet rounds V, to two decimals with Math.Round's default
                        // to-even rule on exact midpoints. For example, 1.2345 becomes 1.23.
                        // VerificaPortateMassime writes the unrounded V.
                        Excel.SetCellValue(doc, worksheet, 8, i + 1, System.Math.Round(collettore_i.V, 2), 0, true);
                    }
                    // Column 1 (Nome) keeps its default width; columns 2 to 8 are widened, with
                    // Tipologia the widest at 50.
                    Excel.SetColumnWidth(worksheet, 2, 50);
                    Excel.SetColumnWidth(worksheet, 3, 20);
                    Excel.SetColumnWidth(worksheet, 4, 20);
                    Excel.SetColumnWidth(worksheet, 5, 20);
                    Excel.SetColumnWidth(worksheet, 6, 20);
                    Excel.SetColumnWidth(worksheet, 7, 20);
                    Excel.SetColumnWidth(worksheet, 8, 20);
                }

            }

            // Two header rows: names in row 1 and units in row 2. Data therefore starts one row
            // lower than on the Collettori sheet.
            if (exp_TabellaPioggia)
            {
                Excel.AddWorksheet(doc, "TabellaPioggia");
                csiObject[] collettori = component.getObjects(115, false);
                if (collettori != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Nome", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, @"Tipologia", false, true);
                    Excel.SetCellValue(doc, worksheet, 3, 1, @"Actot", false, true);
                    Excel.SetCellValue(doc, worksheet, 4, 1, @"Phi", false, true);
                    Excel.SetCellValue(doc, worksheet, 5, 1, @"Wp", false, true);
                    Excel.SetCellValue(doc, worksheet, 6, 1, @"u", false, true);
                    Excel.SetCellValue(doc, worksheet, 7, 1, @"tr", false, true);
                    Excel.SetCellValue(doc, worksheet, 8, 1, @"intensità", false, true);
                    Excel.SetCellValue(doc, worksheet, 9, 1, @"Qp", false, true);
                    // Units are written only for columns 3 and 5–9. Nome, Tipologia and Phi have
                    // no entry in row 2.
                    Excel.SetCellValue(doc, worksheet, 3, 2, @"[ha]", false, true);
                    Excel.SetCellValue(doc, worksheet, 5, 2, @"[mc]", false, true);
                    Excel.SetCellValue(doc, worksheet, 6, 2, @"[l/s/ha]", false, true);
                    Excel.SetCellValue(doc, worksheet, 7, 2, @"[min]", false, true);
                    Excel.SetCellValue(doc, worksheet, 8, 2, @"[mm/h]", false, true);
                    Excel.SetCellValue(doc, worksheet, 9, 2, @"[mc/s]", false, true);
                    // With the extra units row, collettore i goes to row i+2: the first element
                    // lands in row 3 and the fifth in row 7.
                    for (uint i = 1; i <= collettori.Length; i++)
                    {
                        var collettore_i = collettori[i - 1] as csiCollettoreScarico;
                        Excel.SetCellValue(doc, worksheet, 1, i + 2, collettore_i.Nome, false, true);
                        Excel.SetCellValue(doc, worksheet, 2, i + 2, collettore_i.Tipologia, false, true);
                        Excel.SetCellValue(doc, worksheet, 3, i + 2, collettore_i.SumAc, 0, true);
                        Excel.SetCellValue(doc, worksheet, 4, i + 2, collettore_i.AvgPhi, 0, true);
                        Excel.SetCellValue(doc, worksheet, 5, i + 2, collettore_i.Wp, 0, true);
                        Excel.SetCellValue(doc, worksheet, 6, i + 2, collettore_i.u, 0, true);
                        Excel.SetCellValue(doc, worksheet, 7, i + 2, collettore_i.tr, 0, true);
                        Excel.SetCellValue(doc, worksheet, 8, i + 2, collettore_i.intensità, 0, true);
                        Excel.SetCellValue(doc, worksheet, 9, i + 2, collettore_i.Qpt, 0, true);
                    }
                    // Widths are set for columns 2 to 8 only. Column 9 (Qp) keeps the default
                    // width.
                    Excel.SetColumnWidth(worksheet, 2, 50);
                    Excel.SetColumnWidth(worksheet, 3, 20);
                    Excel.SetColumnWidth(worksheet, 4, 20);
                    Excel.SetColumnWidth(worksheet, 5, 20);
                    Excel.SetColumnWidth(worksheet, 6, 20);
                    Excel.SetColumnWidth(worksheet, 7, 20);
                    Excel.SetColumnWidth(worksheet, 8, 20);
                }

            }

            // Same two-row header and columns as the VerificaPortateNere sheet. The two differ
            // only in which collettore values fill columns 3 and 6.
            if (exp_VerificaPortateMassime)
            {
                Excel.AddWorksheet(doc, "VerificaPortateMassime");
                csiObject[] collettori = component.getObjects(115, false);
                if (collettori != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Nome", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, @"Tipologia", false, true);
                    Excel.SetCellValue(doc, worksheet, 3, 1, @"Q", false, true);
                    Excel.SetCellValue(doc, worksheet, 4, 1, @"h", false, true);
                    Excel.SetCellValue(doc, worksheet, 5, 1, @"Gr", false, true);
                    Excel.SetCellValue(doc, worksheet, 6, 1, @"V", false, true);
                    Excel.SetCellValue(doc, worksheet, 3, 2, @"[mc/s]", false, true);
                    Excel.SetCellValue(doc, worksheet, 4, 2, @"[cm]", false, true);
                    // Gr has no unit, so its units cell is written as an empty string.
                    Excel.SetCellValue(doc, worksheet, 5, 2, @"", false, true);
                    Excel.SetCellValue(doc, worksheet, 6, 2, @"[m/s]", false, true);
                    for (uint i = 1; i <= collettori.Length; i++)
                    {
                        var collettore_i = collettori[i - 1] as csiCollettoreScarico;
                        Excel.SetCellValue(doc, worksheet, 1, i + 2, collettore_i.Nome, false, true);
                        Excel.SetCellValue(doc, worksheet, 2, i + 2, collettore_i.Tipologia, false, true);
                        // Column 3 takes Qo, the same value as column 7 of the Collettori sheet,
                        // and column 6 takes V without rounding.
                        Excel.SetCellValue(doc, worksheet, 3, i + 2, collettore_i.Qo, 0, true);
                        Excel.SetCellValue(doc, worksheet, 4, i + 2, collettore_i.h, 0, true);
                        Excel.SetCellValue(doc, worksheet, 5, i + 2, collettore_i.Gr, 0, true);
                        Excel.SetCellValue(doc, worksheet, 6, i + 2, collettore_i.V, 0, true);
                    }
                    Excel.SetColumnWidth(worksheet, 2, 50);
                    Excel.SetColumnWidth(worksheet, 3, 20);
                    Excel.SetColumnWidth(worksheet, 4, 20);
                    Excel.SetColumnWidth(worksheet, 5, 20);
                    Excel.SetColumnWidth(worksheet, 6, 20);
                }

            }

            // Flag set only by an option starting with "Verifica portate nere" but not with
            // "Verifica portate nere di punta", as parsed above.
            if (exp_VerificaPortateNere)
            {
                Excel.AddWorksheet(doc, "VerificaPortateNere");
                csiObject[] collettori = component.getObjects(115, false);
                if (collettori != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Nome", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, @"Tipologia", false, true);
                    Excel.SetCellValue(doc, worksheet, 3, 1, @"Q", false, true);
                    Excel.SetCellValue(doc, worksheet, 4, 1, @"h", false, true);
                    Excel.SetCellValue(doc, worksheet, 5, 1, @"Gr", false, true);
                    Excel.SetCellValue(doc, worksheet, 6, 1, @"V", false, true);
                    Excel.SetCellValue(doc, worksheet, 3, 2, @"[mc/s]", false, true);
                    Excel.SetCellValue(doc, worksheet, 4, 2, @"[cm]", false, true);
                    Excel.SetCellValue(doc, worksheet, 5, 2, @"", false, true);
                    Excel.SetCellValue(doc, worksheet, 6, 2, @"[m/s]", false, true);
                    for (uint i = 1; i <= collettori.Length; i++)
                    {
                        var collettore_i = collettori[i - 1] as csiCollettoreScarico;
                        Excel.SetCellValue(doc, worksheet, 1, i + 2, collettore_i.Nome, false, true);
                        Excel.SetCellValue(doc, worksheet, 2, i + 2, collettore_i.Tipologia, false, true);
                        // Column 3 takes Qnt and column 6 takes Vmin, while h and Gr are the same
                        // values as on the VerificaPortateMassime sheet.
                        Excel.SetCellValue(doc, worksheet, 3, i + 2, collettore_i.Qnt, 0, true);
                        Excel.SetCellValue(doc, worksheet, 4, i + 2, collettore_i.h, 0, true);
                        Excel.SetCellValue(doc, worksheet, 5, i + 2, collettore_i.Gr, 0, true);
                        Excel.SetCellValue(doc, worksheet, 6, i + 2, collettore_i.Vmin, 0, true);
                    }
                    Excel.SetColumnWidth(worksheet, 2, 50);
                    Excel.SetColumnWidth(worksheet, 3, 20);
                    Excel.SetColumnWidth(worksheet, 4, 20);
                    Excel.SetColumnWidth(worksheet, 5, 20);
                    Excel.SetColumnWidth(worksheet, 6, 20);
                }

            }

            // Five columns: this sheet has no Gr column, and h and V come from hnp and Vnp instead
            // of h and V.
            if (exp_VerificaPortateNerePunta)
            {
                Excel.AddWorksheet(doc, "VerificaPortateNerePunta");
                csiObject[] collettori = component.getObjects(115, false);
                if (collettori != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Nome", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, @"Tipologia", false, true);
                    Excel.SetCellValue(doc, worksheet, 3, 1, @"Q", false, true);
                    Excel.SetCellValue(doc, worksheet, 4, 1, @"h", false, true);
                    Excel.SetCellValue(doc, worksheet, 5, 1, @"V", false, true);
                    Excel.SetCellValue(doc, worksheet, 3, 2, @"[mc/s]", false, true);
                    Excel.SetCellValue(doc, worksheet, 4, 2, @"[cm]", false, true);
                    Excel.SetCellValue(doc, worksheet, 5, 2, @"[m/s]", false, true);
                    for (uint i = 1; i <= collettori.Length; i++)
                    {
                        var collettore_i = collettori[i - 1] as csiCollettoreScarico;
                        Excel.SetCellValue(doc, worksheet, 1, i + 2, collettore_i.Nome, false, true);
                        Excel.SetCellValue(doc, worksheet, 2, i + 2, collettore_i.Tipologia, false, true);
                        // Data rows again start at row 3 because of the units row written above.
                        Excel.SetCellValue(doc, worksheet, 3, i + 2, collettore_i.Qntp, 0, true);
                        Excel.SetCellValue(doc, worksheet, 4, i + 2, collettore_i.hnp, 0, true);
                        Excel.SetCellValue(doc, worksheet, 5, i + 2, collettore_i.Vnp, 0, true);
                    }
                    Excel.SetColumnWidth(worksheet, 2, 50);
                    Excel.SetColumnWidth(worksheet, 3, 20);
                    Excel.SetColumnWidth(worksheet, 4, 20);
                    Excel.SetColumnWidth(worksheet, 5, 20);
                }

            }

            if (exp_ElencoPrezzi)
            {
                Excel.AddWorksheet(doc, "ElencoPrezzi");
            }

            //AddFormat effettuato dopo tutte le aggiunta di sheet visto che ogni addFormat provoca il rewrite del file e quindi delle formule.
            //Il fatto di farlo quando ogni sheet è scritto permette nei vari saveAndReopen di avere i riferimenti alle sheet fatti dopo se ce ne sono.
            uint formatA = Excel.AddFormat(doc, 0, 1, 1, 0);
            // The Calcolo labels run down column A, so here the row varies with the column fixed
            // at "A". The other sheets vary the column along header row 1.
            if (exp_CalcoloFognatura)
            {
                for (uint r = 1; r <= 5; r++) Excel.ApplyFormat(doc, "Calcolo", @"A", r, formatA);
            }

            if (exp_Punti)
            {
                // Despite its name, r is the column index: the format is applied to cells A1–D1,
                // the four headers of the Punti sheet.
                for (uint r = 1; r <= 4; r++) Excel.ApplyFormat(doc, "Punti", r, 1, formatA);
            }

            if (exp_Pozzetti)
            {
                for (uint r = 1; r <= 5; r++) Excel.ApplyFormat(doc, "Pozzetti", r, 1, formatA);
            }

            if (exp_Collettori)
            {
                // Eight columns match the eight headers written in row 1 of the Collettori sheet.
                for (uint r = 1; r <= 8; r++) Excel.ApplyFormat(doc, "Collettori", r, 1, formatA);
            }

            if (exp_TabellaPioggia)
            {
                // Only row 1 is formatted. The units in row 2 keep the basic style, as they do on
                // the other two-row sheets.
                for (uint r = 1; r <= 9; r++) Excel.ApplyFormat(doc, "TabellaPioggia", r, 1, formatA);
            }

            if (exp_VerificaPortateMassime)
            {
                for (uint r = 1; r <= 6; r++) Excel.ApplyFormat(doc, "VerificaPortateMassime", r, 1, formatA);
            }

            if (exp_VerificaPortateNere)
            {
                for (uint r = 1; r <= 6; r++) Excel.ApplyFormat(doc, "VerificaPortateNere", r, 1, formatA);
            }

            // The column count is five, not six, matching the missing Gr column on this sheet.
            if (exp_VerificaPortateNerePunta)
            {
                for (uint r = 1; r <= 5; r++) Excel.ApplyFormat(doc, "VerificaPortateNerePunta", r, 1, formatA);
            }

            // One save after every sheet and format change. Territorio, Fognatura and Legge di
            // Pioggia get no header format because none of these blocks names them.
            doc.Save();
            }
            finally
            {
                doc.Close();
            }

        }

        /// <summary>
        /// Same structure as exportFgn for the acquedotto case: parse options, write the chosen
        /// sheets, format headers, save, and close in a finally. The set of sections differs, and
        /// so do the types queried for pozzetti and condotte.
        /// </summary>
        public static void exportAcq(selbeZa.csiComponent component, string filenameOut, string[] options)
        {
            // Created outside the try, as in exportFgn, so the finally only ever closes a document
            // that was actually created.
            SpreadsheetDocument doc = Excel.CreateWorkbook(filenameOut);
            try
            {

            bool exp_Territorio = false;
            bool exp_Acquedotto = false;
            bool exp_CalcoloAcquedotto = false;
            bool exp_Punti = false;
            bool exp_Pozzetti = false;
            bool exp_Collettori = false;
            bool exp_Verifiche = false;

            // Still prefix matching. The "Condotte" option drives the flag named exp_Collettori,
            // and the resulting sheet is named "Condotte".
            foreach (string option in options)
            {
                if (option.StartsWith("Territorio")) exp_Territorio = true;
                if (option.StartsWith("Acquedotto")) exp_Acquedotto = true;
                if (option.StartsWith("Calcolo")) exp_CalcoloAcquedotto = true;
                if (option.StartsWith("Punti")) exp_Punti = true;
                if (option.StartsWith("Pozzetti")) exp_Pozzetti = true;
                if (option.StartsWith("Condotte")) exp_Collettori = true;
                // Any option beginning with "Verifica" turns this on, so one such option is enough
                // to add the VerificaPortateMassime sheet.
                if (option.StartsWith("Verifica")) exp_Verifiche = true;
            }

            Excel.AddBasicStyles(doc);

            if (exp_Territorio)
            {
                Excel.AddWorksheet(doc, "Territorio");
                csiTerritorio t = component.getTerritorio();
                if (t != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Xo[m]", false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 2, @"Yo[m]", false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 3, @"B[m]", false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 4, @"H[m]", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, t.getX(), 0, true);
                    Excel.SetCellValue(doc, worksheet, 2, 2, t.getY(), 0, true);
                    Excel.SetCellValue(doc, worksheet, 2, 3, t.Lunghezza, 0, true);
                    Excel.SetCellValue(doc, worksheet, 2, 4, t.Larghezza, 0, true);
                    worksheet.Save();
                }
            }

            if (exp_Acquedotto)
            {
                Excel.AddWorksheet(doc, "Acquedotto");
                // Same null/cast behaviour as in exportFgn, here with csiAcquedotto. The
                // Acquedotto sheet puts Nome, Tipo and Ambito in B1–B3, where readAcquedotto reads
                // them.
                csiAcquedotto fgn = (csiAcquedotto)component.getMainObject();
                if (fgn != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Nome", false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 2, @"Tipo", false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 3, @"Ambito", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, fgn.Nome, false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 2, fgn.Tipo, false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 3, fgn.Ambito, false, true);
                    worksheet.Save();
                }
            }

            if (exp_CalcoloAcquedotto)
            {
                Excel.AddWorksheet(doc, "Calcolo");
                // Reads the same type code and casts to the same class as the Calcolo sheet in
                // exportFgn, so both exports produce an identical Calcolo layout.
                csiCalcoloReteFognatura cf = (csiCalcoloReteFognatura)component.getObject(3134, 1);
                if (cf != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Metodo", false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 2, @"Cotecchia", false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 3, @"FormulaK", false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 4, @"Formula di resistenza", false, true);
                    Excel.SetCellValue(doc, worksheet, 1, 5, @"Precisione", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, cf.Metodo, false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 2, cf.Cotecchia.ToString(), false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 3, cf.FormulaK, false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 4, cf.Formula, false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 5, cf.Precisione.ToString(), false, true);
                    Excel.SetColumnWidth(worksheet, 1, 25);
                    Excel.SetColumnWidth(worksheet, 2, 25);
                }
            }

            if (exp_Punti)
            {
                Excel.AddWorksheet(doc, "Punti");
                csiObject[] punti = component.getObjects(csiPuntoTopografico.CSI_TYPE, false);
                if (punti != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Nome", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, @"X", false, true);
                    Excel.SetCellValue(doc, worksheet, 3, 1, @"Y", false, true);
                    Excel.SetCellValue(doc, worksheet, 4, 1, @"Z", false, true);
                    for (uint i = 1; i <= punti.Length; i++)
                    {
                        var punto_i = punti[i - 1] as csiPuntoTopografico;
                        Excel.SetCellValue(doc, worksheet, 1, i + 1, punto_i.Nome, false, true);
                        Excel.SetCellValue(doc, worksheet, 2, i + 1, punto_i.getX(), 0, true);
                        Excel.SetCellValue(doc, worksheet, 3, i + 1, punto_i.getY(), 0, true);
                        Excel.SetCellValue(doc, worksheet, 4, i + 1, punto_i.getZ(), 0, true);
                    }
                }
            }

            if (exp_Pozzetti)
            {
                Excel.AddWorksheet(doc, "Pozzetti");
                // The pozzetti here are queried by csiEntities.csiPozzettoAcquedotto, the same
                // value readPozzettiAcquedotto clears before importing.
                csiObject[] pozzetti = component.getObjects(csiEntities.csiPozzettoAcquedotto, false);
                if (pozzetti != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Nome", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, @"X", false, true);
                    Excel.SetCellValue(doc, worksheet, 3, 1, @"Y", false, true);
                    Excel.SetCellValue(doc, worksheet, 4, 1, @"Funzione", false, true);
                    Excel.SetCellValue(doc, worksheet, 5, 1, @"Salto", false, true);
                    for (uint i = 1; i <= pozzetti.Length; i++)
                    {
                        var pozzetto_i = pozzetti[i - 1] as csiPozzettoAcquedotto;
                        Excel.SetCellValue(doc, worksheet, 1, i + 1, pozzetto_i.Nome, false, true);
                        Excel.SetCellValue(doc, worksheet, 2, i + 1, pozzetto_i.getX(), 0, true);
                        Excel.SetCellValue(doc, worksheet, 3, i + 1, pozzetto_i.getY(), 0, true);
                        Excel.SetCellValue(doc, worksheet, 4, i + 1, pozzetto_i.Funzione, false, true);
                        // Salto is read through getVarD("Salto") rather than a typed property, as
                        // it is in the csiPozzettoFogna loop.
                        Excel.SetCellValue(doc, worksheet, 5, i + 1, pozzetto_i.getVarD("Salto"), 0, true);
                    }
                }

            }

            if (exp_Collettori)
            {
                Excel.AddWorksheet(doc, "Condotte");
                // Type code 124 is also the one readCondotte clears, so this sheet and the import
                // work on the same set of objects.
                csiObject[] collettori = component.getObjects(124, false);
                if (collettori != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Nome", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, @"Tipologia", false, true);
                    Excel.SetCellValue(doc, worksheet, 3, 1, @"Pendenza[%]", false, true);
                    Excel.SetCellValue(doc, worksheet, 4, 1, @"Qnera[l/s]", false, true);
                    Excel.SetCellValue(doc, worksheet, 5, 1, @"Ac[mq]", false, true);
                    Excel.SetCellValue(doc, worksheet, 6, 1, @"Coeff.afflusso", false, true);
                    Excel.SetCellValue(doc, worksheet, 7, 1, @"Q[mc/s]", false, true);
                    Excel.SetCellValue(doc, worksheet, 8, 1, @"V[m/s]", false, true);
                    for (uint i = 1; i <= collettori.Length; i++)
                    {
                        // Each element must be a csiCondotta. The columns and rounding otherwise
                        // mirror the Collettori sheet in exportFgn.
                        var collettore_i = collettori[i - 1] as csiCondotta;
                        Excel.SetCellValue(doc, worksheet, 1, i + 1, collettore_i.Nome, false, true);
                        Excel.SetCellValue(doc, worksheet, 2, i + 1, collettore_i.Tipologia, false, true);
                        Excel.SetCellValue(doc, worksheet, 3, i + 1, collettore_i.pendenza, 0, true);
                        Excel.SetCellValue(doc, worksheet, 4, i + 1, collettore_i.Qn, 0, true);
                        Excel.SetCellValue(doc, worksheet, 5, i + 1, collettore_i.Ac, 0, true);
                        Excel.SetCellValue(doc, worksheet, 6, i + 1, collettore_i.Phi, 0, true);
                        Excel.SetCellValue(doc, worksheet, 7, i + 1, collettore_i.Qo, 0, true);
                        Excel.SetCellValue(doc, worksheet, 8, i + 1, System.Math.Round(collettore_i.V, 2), 0, true);
                    }
                    Excel.SetColumnWidth(worksheet, 2, 50);
                    Excel.SetColumnWidth(worksheet, 3, 20);
                    Excel.SetColumnWidth(worksheet, 4, 20);
                    Excel.SetColumnWidth(worksheet, 5, 20);
                    Excel.SetColumnWidth(worksheet, 6, 20);
                    Excel.SetColumnWidth(worksheet, 7, 20);
                    Excel.SetColumnWidth(worksheet, 8, 20);
                }

            }

            if (exp_Verifiche)
            {
                Excel.AddWorksheet(doc, "VerificaPortateMassime");
                // This sheet queries code 115 and casts to csiCollettoreScarico, like exportFgn's
                // verification sheets, and uses the same sheet name and layout as exportFgn's
                // VerificaPortateMassime.
                csiObject[] collettori = component.getObjects(115, false);
                if (collettori != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Nome", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, @"Tipologia", false, true);
                    Excel.SetCellValue(doc, worksheet, 3, 1, @"Q", false, true);
                    Excel.SetCellValue(doc, worksheet, 4, 1, @"h", false, true);
                    Excel.SetCellValue(doc, worksheet, 5, 1, @"Gr", false, true);
                    Excel.SetCellValue(doc, worksheet, 6, 1, @"V", false, true);
                    Excel.SetCellValue(doc, worksheet, 3, 2, @"[mc/s]", false, true);
                    Excel.SetCellValue(doc, worksheet, 4, 2, @"[cm]", false, true);
                    Excel.SetCellValue(doc, worksheet, 5, 2, @"", false, true);
                    Excel.SetCellValue(doc, worksheet, 6, 2, @"[m/s]", false, true);
                    for (uint i = 1; i <= collettori.Length; i++)
                    {
                        var collettore_i = collettori[i - 1] as csiCollettoreScarico;
                        Excel.SetCellValue(doc, worksheet, 1, i + 2, collettore_i.Nome, false, true);
                        Excel.SetCellValue(doc, worksheet, 2, i + 2, collettore_i.Tipologia, false, true);
                        Excel.SetCellValue(doc, worksheet, 3, i + 2, collettore_i.Qo, 0, true);
                        Excel.SetCellValue(doc, worksheet, 4, i + 2, collettore_i.h, 0, true);
                        Excel.SetCellValue(doc, worksheet, 5, i + 2, collettore_i.Gr, 0, true);
                        Excel.SetCellValue(doc, worksheet, 6, i + 2, collettore_i.V, 0, true);
                    }
                    Excel.SetColumnWidth(worksheet, 2, 50);
                    Excel.SetColumnWidth(worksheet, 3, 20);
                    Excel.SetColumnWidth(worksheet, 4, 20);
                    Excel.SetColumnWidth(worksheet, 5, 20);
                    Excel.SetColumnWidth(worksheet, 6, 20);
                }

            }
            // Same formatting pass as in exportFgn, limited to the five sheets this method can
            // add. Territorio and Acquedotto receive no header format.
            uint formatA = Excel.AddFormat(doc, 0, 1, 1, 0);
            if (exp_CalcoloAcquedotto)
            {
                for (uint r = 1; r <= 5; r++) Excel.ApplyFormat(doc, "Calcolo", @"A", r, formatA);
            }

            if (exp_Punti)
            {
                for (uint r = 1; r <= 4; r++) Excel.ApplyFormat(doc, "Punti", r, 1, formatA);
            }

            if (exp_Pozzetti)
            {
                for (uint r = 1; r <= 5; r++) Excel.ApplyFormat(doc, "Pozzetti", r, 1, formatA);
            }

            if (exp_Collettori)
            {
                // Targets the sheet by its name "Condotte", which is what the exp_Collettori block
                // created.
                for (uint r = 1; r <= 8; r++) Excel.ApplyFormat(doc, "Condotte", r, 1, formatA);
            }

            if (exp_Verifiche)
            {
                for (uint r = 1; r <= 6; r++) Excel.ApplyFormat(doc, "VerificaPortateMassime", r, 1, formatA);
            }

            // Single save after all sheets and formats; the finally below closes the document
            // whether or not this is reached.
            doc.Save();
            }
            finally
            {
                doc.Close();
            }

        }

        /// <summary>
        /// Exports the cost sections: price list, computo, sommario and capitoli, one sheet each,
        /// in that fixed order. Unlike the other two exports, it writes no header format.
        /// </summary>
        public static void exportCmp(selbeZa.csiComponent component, string filenameOut, string[] options)
        {
            SpreadsheetDocument doc = Excel.CreateWorkbook(filenameOut);
            try
            {
            bool exp_ElencoPrezzi = false;
            bool exp_Computo = false;
            bool exp_Sommario = false;
            bool exp_Capitoli = false;

            // Prefix matching again. These four names are the same ones exportFgn also recognises,
            // but only this method writes rows for them.
            foreach (string option in options)
            {
                if (option.StartsWith("Elenco prezzi")) exp_ElencoPrezzi = true;
                if (option.StartsWith("Computo")) exp_Computo = true;
                if (option.StartsWith("Sommario")) exp_Sommario = true;
                if (option.StartsWith("Capitoli")) exp_Capitoli = true;
            }

            Excel.AddBasicStyles(doc);

            if (exp_ElencoPrezzi)
            {
                Excel.AddWorksheet(doc, "ElencoPrezzi");
                // Type code 101. Each element must be a csiVoceElencoPrezzi, and one row per item
                // is written under a single header row.
                csiObject[] elencoPrezzi = component.getObjects(101, false);
                if (elencoPrezzi != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Articolo", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, @"Descrizione", false, true);
                    Excel.SetCellValue(doc, worksheet, 3, 1, @"UnMisura", false, true);
                    Excel.SetCellValue(doc, worksheet, 4, 1, @"Prezzo", false, true);
                    for (uint i = 1; i <= elencoPrezzi.Length; i++)
                    {
                        var ep_i = elencoPrezzi[i - 1] as csiVoceElencoPrezzi;
                        Excel.SetCellValue(doc, worksheet, 1, i + 1, ep_i.Articolo, false, true);
                        Excel.SetCellValue(doc, worksheet, 2, i + 1, ep_i.Descrizione, false, true);
                        Excel.SetCellValue(doc, worksheet, 3, i + 1, ep_i.UnMisura, false, true);
                        // Prezzo is the only numeric column on this sheet; Articolo, Descrizione
                        // and UnMisura go through the string overload.
                        Excel.SetCellValue(doc, worksheet, 4, i + 1, ep_i.Prezzo, 0, true);
                    }
                    Excel.SetColumnWidth(worksheet, 1, 10);
                    Excel.SetColumnWidth(worksheet, 2, 50);
                    Excel.SetColumnWidth(worksheet, 3, 10);
                    Excel.SetColumnWidth(worksheet, 4, 10);
                }
            }

            if (exp_Computo)
            {
                Excel.AddWorksheet(doc, "Computo");
                // Type code 102, seven columns. Num, Quantita, Prezzo and Importo are numeric; the
                // rest are text.
                csiObject[] computo = component.getObjects(102, false);
                if (computo != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Num", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, @"Articolo", false, true);
                    Excel.SetCellValue(doc, worksheet, 3, 1, @"Descrizione", false, true);
                    Excel.SetCellValue(doc, worksheet, 4, 1, @"UnMisura", false, true);
                    Excel.SetCellValue(doc, worksheet, 5, 1, @"Quantita", false, true);
                    Excel.SetCellValue(doc, worksheet, 6, 1, @"Prezzo", false, true);
                    Excel.SetCellValue(doc, worksheet, 7, 1, @"Importo", false, true);
                    for (uint i = 1; i <= computo.Length; i++)
                    {
                        var c_i = computo[i - 1] as csiVoceComputo;
                        Excel.SetCellValue(doc, worksheet, 1, i + 1, c_i.Num, 0, true);
                        Excel.SetCellValue(doc, worksheet, 2, i + 1, c_i.Articolo, false, true);
                        Excel.SetCellValue(doc, worksheet, 3, i + 1, c_i.Descrizione, false, true);
                        Excel.SetCellValue(doc, worksheet, 4, i + 1, c_i.UnMisura, false, true);
                        Excel.SetCellValue(doc, worksheet, 5, i + 1, c_i.Quantita, 0, true);
                        Excel.SetCellValue(doc, worksheet, 6, i + 1, c_i.Prezzo, 0, true);
                        Excel.SetCellValue(doc, worksheet, 7, i + 1, c_i.Importo, 0, true);
                    }
                    // Descrizione in column 3 is widened to 50; every other column is set to 10.
                    Excel.SetColumnWidth(worksheet, 1, 10);
                    Excel.SetColumnWidth(worksheet, 2, 10);
                    Excel.SetColumnWidth(worksheet, 3, 50);
                    Excel.SetColumnWidth(worksheet, 4, 10);
                    Excel.SetColumnWidth(worksheet, 5, 10);
                    Excel.SetColumnWidth(worksheet, 6, 10);
                    Excel.SetColumnWidth(worksheet, 7, 10);
                }
            }

            if (exp_Sommario)
            {
                Excel.AddWorksheet(doc, "Sommario");
                // Type code 122, with the same seven-column layout and widths as the Computo
                // sheet, filled from csiVoceSommario items.
                csiObject[] sommario = component.getObjects(122, false);
                if (sommario != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Num", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, @"Articolo", false, true);
                    Excel.SetCellValue(doc, worksheet, 3, 1, @"Descrizione", false, true);
                    Excel.SetCellValue(doc, worksheet, 4, 1, @"UnMisura", false, true);
                    Excel.SetCellValue(doc, worksheet, 5, 1, @"Quantita", false, true);
                    Excel.SetCellValue(doc, worksheet, 6, 1, @"Prezzo", false, true);
                    Excel.SetCellValue(doc, worksheet, 7, 1, @"Importo", false, true);
                    for (uint i = 1; i <= sommario.Length; i++)
                    {
                        var s_i = sommario[i - 1] as csiVoceSommario;
                        Excel.SetCellValue(doc, worksheet, 1, i + 1, s_i.Num, 0, true);
                        Excel.SetCellValue(doc, worksheet, 2, i + 1, s_i.Articolo, false, true);
                        Excel.SetCellValue(doc, worksheet, 3, i + 1, s_i.Descrizione, false, true);
                        Excel.SetCellValue(doc, worksheet, 4, i + 1, s_i.UnMisura, false, true);
                        Excel.SetCellValue(doc, worksheet, 5, i + 1, s_i.Quantita, 0, true);
                        Excel.SetCellValue(doc, worksheet, 6, i + 1, s_i.Prezzo, 0, true);
                        Excel.SetCellValue(doc, worksheet, 7, i + 1, s_i.Importo, 0, true);
                    }
                    Excel.SetColumnWidth(worksheet, 1, 10);
                    Excel.SetColumnWidth(worksheet, 2, 10);
                    Excel.SetColumnWidth(worksheet, 3, 50);
                    Excel.SetColumnWidth(worksheet, 4, 10);
                    Excel.SetColumnWidth(worksheet, 5, 10);
                    Excel.SetColumnWidth(worksheet, 6, 10);
                    Excel.SetColumnWidth(worksheet, 7, 10);
                }
            }

            if (exp_Capitoli)
            {
                Excel.AddWorksheet(doc, "Capitoli");
                // Type code 189. Two columns, Categoria as text and Importo as a number, one row
                // per csiVoceCategoriaComputo.
                csiObject[] capitoli = component.getObjects(189, false);
                if (capitoli != null)
                {
                    Worksheet worksheet = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(doc, worksheet, 1, 1, @"Categoria", false, true);
                    Excel.SetCellValue(doc, worksheet, 2, 1, @"Importo", false, true);
                    for (uint i = 1; i <= capitoli.Length; i++)
                    {
                        var c_i = capitoli[i - 1] as csiVoceCategoriaComputo;
                        Excel.SetCellValue(doc, worksheet, 1, i + 1, c_i.Categoria, false, true);
                        Excel.SetCellValue(doc, worksheet, 2, i + 1, c_i.Importo, 0, true);
                    }
                    Excel.SetColumnWidth(worksheet, 1, 30);
                    Excel.SetColumnWidth(worksheet, 2, 10);
                }
            }

            // No AddFormat/ApplyFormat step here, so header cells keep the basic styles.
            doc.Save();
            }
            finally
            {
                doc.Close();
            }

        }

        /// <summary>
        /// Opens the file read-only and maps each sheet name to its SheetId. That is the workbook's
        /// sheet number, not the relationship id that GetPartById expects.
        /// </summary>
        public static Dictionary<string, string> getSheetsList(string filenameIn)
        {
            Dictionary<string, string> sheets = new Dictionary<string, string>();

            using (SpreadsheetDocument document = SpreadsheetDocument.Open(filenameIn, false))
            {
                WorkbookPart workbookPart = document.WorkbookPart;
                // Counts positions, not parts. The i-th worksheet part is paired with the i-th
                // Sheet element, and only the Sheet element is used.
                int c = 0;
                foreach (WorksheetPart worksheetPart in workbookPart.WorksheetParts)
                {
                    // ElementAt re-enumerates the Sheet elements from the start on each pass. It
                    // throws if the workbook lists fewer Sheet elements than it has worksheet
                    // parts.
                    Sheet sheet = workbookPart.Workbook.Descendants<Sheet>().ElementAt(c++);
                    // Dictionary.Add throws ArgumentException on a repeated key, so two sheets
                    // with the same name would abort the listing.
                    sheets.Add(sheet.Name, sheet.SheetId);
                }
            }
            // The document is already disposed here; the dictionary holds only copied name/id
            // strings.
            return sheets;
        }

        /// <summary>
        /// Looks for the "Territorio" and "Fognatura" sheets unconditionally and passes each one
        /// found to its reader. A missing sheet is skipped without error, and the component is not
        /// saved here.
        /// </summary>
        public static void importFgn(selbeZa.csiComponent component, string filenameIn, Dictionary<string, string> sheets)
        {
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(filenameIn, false))
            {
                // Exact, case-sensitive name comparison, so a sheet named "territorio" is not
                // picked up.
                Sheet ts = document.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == "Territorio").FirstOrDefault();
                if (ts != null)
                {
                    // The Sheet's Id is a relationship id resolved to its part. The direct cast
                    // throws if that part is not a WorksheetPart, for example a chart sheet with
                    // this name.
                    WorksheetPart wp = (WorksheetPart)document.WorkbookPart.GetPartById(ts.Id);
                    if (wp != null) readTerritorio(component, wp);
                }

                Sheet ps = document.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == "Fognatura").FirstOrDefault();
                if (ps != null)
                {
                    WorksheetPart wp = (WorksheetPart)document.WorkbookPart.GetPartById(ps.Id);
                    if (wp != null) readFognatura(component, wp);
                }
            }
        }

        /// <summary>
        /// Imports only the sections whose names appear in options, then saves the component.
        /// Points are read before condotte and pozzetti because those readers resolve point names
        /// against the component.
        /// </summary>
        public static void importAcq(selbeZa.csiComponent component, string filenameIn, string[] options)
        {
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(filenameIn, false))
            {
                Sheet ts;

                // Contains is an exact element match, unlike the StartsWith matching in the
                // exports. "Territorio" matches, but "Territorio (1)" does not.
                if (options.Contains("Territorio"))
                {
                    ts = document.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == "Territorio").FirstOrDefault();
                    if (ts != null)
                    {
                        WorksheetPart wp = (WorksheetPart)document.WorkbookPart.GetPartById(ts.Id);
                        if (wp != null) readTerritorio(component, wp);
                    }
                }

                if (options.Contains("Acquedotto"))
                {
                    ts = document.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == "Acquedotto").FirstOrDefault();
                    if (ts != null)
                    {
                        WorksheetPart wp = (WorksheetPart)document.WorkbookPart.GetPartById(ts.Id);
                        if (wp != null) readAcquedotto(component, wp);
                    }
                }

                // Must run before the Condotte and Pozzetti blocks. readPunti clears and re-adds
                // the points, and the later readers look up those points by Nome, so reordering
                // would make them resolve against the old points.
                if (options.Contains("Punti"))
                {
                    ts = document.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == "Punti").FirstOrDefault();
                    if (ts != null)
                    {
                        WorksheetPart wp = (WorksheetPart)document.WorkbookPart.GetPartById(ts.Id);
                        if (wp != null) readPunti(component, wp);
                    }
                }

                // Each row becomes a condotta whose vertices come from point names, so it depends
                // on the points imported just above or already on the component.
                if (options.Contains("Condotte"))
                {
                    ts = document.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == "Condotte").FirstOrDefault();
                    if (ts != null)
                    {
                        WorksheetPart wp = (WorksheetPart)document.WorkbookPart.GetPartById(ts.Id);
                        if (wp != null) readCondotte(component, wp);
                    }
                }
                // Also resolves rows by point name, so its outcome depends on the Punti block
                // having run first when both options are given.
                if (options.Contains("Pozzetti"))
                {
                    ts = document.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == "Pozzetti").FirstOrDefault();
                    if (ts != null)
                    {
                        WorksheetPart wp = (WorksheetPart)document.WorkbookPart.GetPartById(ts.Id);
                        if (wp != null) readPozzettiAcquedotto(component, wp);
                    }
                }
            }
            // Called after the using block has closed the workbook. It runs even when no option
            // matched, in which case the component is saved unchanged.
            component.Save();
        }
        #region ImportHelper

        /// <summary>
        /// Reads the four cells the Territorio export writes in column B: Xo from B1, Yo from B2, B
        /// from B3 and H from B4. The second literal is what each call receives alongside the
        /// address, 0 for the coordinates and 1000 for the sizes.
        /// </summary>
        private static void readTerritorio(selbeZa.csiComponent component, WorksheetPart wp)
        {
            double Xo = Excel.getSheetD(wp, "B1", 0f);
            double Yo = Excel.getSheetD(wp, "B2", 0f);
            double B = Excel.getSheetD(wp, "B3", 1000);
            double H = Excel.getSheetD(wp, "B4", 1000);
        }

        /// <summary>
        /// Reads Nome, Tipo and Ambito from B1–B3, matching the Fognatura sheet of exportFgn.
        /// </summary>
        private static void readFognatura(selbeZa.csiComponent component, WorksheetPart wp)
        {
            string nom = Excel.getSheetS(wp, "B1", "1");
            string tip = Excel.getSheetS(wp, "B2", "mista");
            string amb = Excel.getSheetS(wp, "B3", "lottizzazione");
            // B4 and B5 are not written by exportFgn's Fognatura sheet. On a workbook produced by
            // that export, these two reads find empty cells.
            double ckr = Excel.getSheetD(wp, "B4", 1f);
            double ckmin = Excel.getSheetD(wp, "B5", 0.1);
        }

        /// <summary>
        /// Same addresses and literals as readFognatura. The Acquedotto sheet written by exportAcq
        /// puts Nome, Tipo and Ambito in the same B1–B3 cells.
        /// </summary>
        private static void readAcquedotto(selbeZa.csiComponent component, WorksheetPart wp)
        {
            string nom = Excel.getSheetS(wp, "B1", "1");
            string tip = Excel.getSheetS(wp, "B2", "mista");
            string amb = Excel.getSheetS(wp, "B3", "lottizzazione");
            double ckr = Excel.getSheetD(wp, "B4", 1f);
            double ckmin = Excel.getSheetD(wp, "B5", 0.1);
        }

        /// <summary>
        /// Replaces all topographic points on the component with the rows of the sheet. Column
        /// layout is A name, B X, C Y, D Z, with the header in row 1, as exportFgn and exportAcq
        /// write it.
        /// </summary>
        private static void readPunti(selbeZa.csiComponent component, WorksheetPart wp)
        {
            //Clear dei punti
            component.clearData(csiPuntoTopografico.CSI_TYPE); //Punti topografici

            // Reused for each row; it only decides whether the style is set on the point just
            // added.
            csiObject obj;

            // Scans at most rows 2 to 1000, so 999 points at most. For example, names in A2–A4 and
            // an empty A5 import three points.
            for (int r = 2; r <= 1000; r++)
            {
                string nome = Excel.getSheetS(wp, "A" + r.ToString(), "");
                // The first empty name ends the import. Rows after a blank line in column A are
                // ignored even if they hold data.
                if (nome.Equals("")) break;
                double X = Excel.getSheetD(wp, "B" + r.ToString(), 0.0);
                double Y = Excel.getSheetD(wp, "C" + r.ToString(), 0.0);
                double Z = Excel.getSheetD(wp, "D" + r.ToString(), 0.0);

                // A new point3D built from X, Y and Z. The Stile variable is set only when add
                // returns an object.
                obj = csiPuntoTopografico.add(component, nome, new point3D(X, Y, Z));
                if (obj != null)
                {
                    obj.setVar("Stile", "PuntoTopografico");
                }
            }
        }

        /// <summary>
        /// Replaces all pozzetti acquedotto with one per sheet row, positioned on a topographic
        /// point named in column B of that row. Rows run from 2 to 1000 and stop at the first empty
        /// name.
        /// </summary>
        private static void readPozzettiAcquedotto(selbeZa.csiComponent component, WorksheetPart wp)
        {
            //Clear dei pozzetti acquedotto
            component.clearData(csiEntities.csiPozzettoAcquedotto); //Pozzetto acquedotto
            csiPozzettoAcquedotto pozzetto;
            double X;
            double Y;

            for (int r = 2; r <= 1000; r++)
            {
                string nome = Excel.getSheetS(wp, "A" + r.ToString(), "");
                if (nome.Equals("")) break;
                // Column B is taken as the name of an existing topographic point, not as a
                // coordinate.
                string puntoTopografico = Excel.getSheetS(wp, "B" + r.ToString(), "");

                //Cerco il punto topografico
                csiPuntoTopografico pt = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", puntoTopografico);
                // A row whose point name is not found on the component is skipped silently and
                // creates no pozzetto.
                if (pt != null)
                {
                    X = pt.getX();
                    Y = pt.getY();

                    // Only X and Y are passed, so the pozzetto gets no Z from the point. The name
                    // is assigned afterwards because add receives empty strings.
                    pozzetto = csiPozzettoAcquedotto.add(component, new point3D(X, Y), "", "");
                    if (pozzetto != null)
                    {
                        pozzetto.Nome = nome;
                        pozzetto.setVar("Stile", "PozzettoAcquedotto");
                    }
                }
            }
        }

        /// <summary>
        /// Replaces all condotte (type 124) with one per sheet row. Each row lists a start point
        /// name in B, an end point name in C and optional intermediate point names in D.
        /// </summary>
        private static void readCondotte(selbeZa.csiComponent component, WorksheetPart wp)
        {
            // Declared once for the whole loop, so the null test below sees whatever add last
            // returned, not necessarily a value from the current row.
            csiObject obj = null;

            //Clear delle condotte
            component.clearData(124);

            // Rows 2 to 1000, stopping at the first row with an empty name in column A.
            for (int r = 2; r <= 1000; r++)
            {
                string nome = Excel.getSheetS(wp, "A" + r.ToString(), "");
                if (nome.Equals("")) break;
                string sta = Excel.getSheetS(wp, "B" + r.ToString(), "");
                string end = Excel.getSheetS(wp, "C" + r.ToString(), "");
                string vert = Excel.getSheetS(wp, "D" + r.ToString(), "");

                List<point3D> punti = new List<point3D>();
                csiPuntoTopografico pt;

                // Point names are resolved by their "Nome" variable. The start point comes first,
                // then the intermediate vertices, then the end, and each contributes only X and Y.
                pt = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", sta);
                if (pt != null) punti.Add(new point3D(pt.getX(), pt.getY()));

                if (!vert.Equals(""))
                {
                    // Names may be separated by spaces or semicolons. For example, "P2;P3" or "P2
                    // P3" adds P2 then P3 between the start and end points.
                    string[] vertici = vert.Split(new char[] { ' ', ';' });
                    if (vertici != null && vertici.Length > 0)
                    {
                        foreach (string v in vertici)
                        {
                            pt = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", v);
                            // A vertex name with no matching point is dropped, so the condotta
                            // keeps the remaining vertices in their listed order.
                            if (pt != null) punti.Add(new point3D(pt.getX(), pt.getY()));
                        }
                    }
                }
                pt = (csiPuntoTopografico)component.getObject(csiPuntoTopografico.CSI_TYPE, "Nome", end);
                if (pt != null) punti.Add(new point3D(pt.getX(), pt.getY()));

                // At least two resolved points are needed. For example, start P1 and end P4 both
                // found gives a two-point condotta, while an unresolved end with no vertices
                // leaves one point and skips add.
                if (punti.Count >= 2) obj = csiCondotta.add(component, nome, punti.ToArray());
                if (obj != null)
                {
                    // Marks the condotta with the "Condotta" style, as the other readers do with
                    // their own style names.
                    obj.setVar("Stile", "Condotta");
                }
            }
        }
        #endregion

    }
}
