/*
 * Imports and exports a sewer-network model held in a selneNor.csiComponent to and from an .xlsx
 * workbook, using the Open XML SDK and the project's Excel helper class. The import side opens the
 * file read-only, finds named sheets and reads single cells from each. The export side creates a
 * new workbook, adds one sheet per requested section in a fixed order, fills it from the
 * component's objects, and then applies bold formatting by sheet name and cell address. Export
 * must finish with Save and Close to write the package.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace csiOffice.fgnnet
{
    /// <summary>
    /// Static helpers only; no state is kept between calls, and each public method opens and
    /// releases its own workbook.
    /// </summary>
    public class Xls
    {
        /// <summary>
        /// Returns a map from sheet name to its SheetId rendered as a string, with one entry per
        /// worksheet part in the file.
        /// </summary>
        public static Dictionary<String, String> getSheetsList(String filenameIn)
        {
            Dictionary<String, String> result = new Dictionary<string, string>();
            // Opened with isEditable false, so the file is only read and disposed when the using
            // block ends.
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(filenameIn, false))
            {
                var workbookPart = document.WorkbookPart;
                int pos = 0;
                // The loop only counts worksheet parts; the name and id come from the Sheet
                // element at the same position in the workbook's sheet list, so pos advances once
                // per part.
                foreach (var part in workbookPart.WorksheetParts)
                {
                    var sheet = workbookPart.Workbook.Descendants<Sheet>().ElementAt(pos++);
                    // Dictionary.Add throws on a repeated key, so a name seen twice would abort
                    // the listing.
                    result.Add(sheet.Name, (String)(OpenXmlSimpleType)sheet.SheetId);
                }
            }
            // An empty dictionary is returned for a workbook with no worksheet parts.
            return result;
        }
        /// <summary>
        /// Reads the "Territorio" and then the "Fognatura" sheet; a sheet that is missing or whose
        /// relationship does not resolve is silently skipped.
        /// </summary>
        public static void import(selneNor.csiComponent component, String filenameIn, Dictionary<String,String> sheets)
        {
            // Open the document as read-only.
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(filenameIn, false))
            {
                // The name match is exact and case-sensitive; FirstOrDefault yields null when no
                // sheet carries that name.
                var theSheet = document.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == "Territorio").FirstOrDefault();
                if (theSheet != null)
                {
                    // A Sheet element only holds a relationship id, so the worksheet part is
                    // fetched from the workbook part through GetPartById.
                    WorksheetPart wsPart = (WorksheetPart)(document.WorkbookPart.GetPartById((String)theSheet.Id));
                    if (wsPart != null)
                        readTerritorio(component, wsPart);
                }
                // Reuses theSheet for the second lookup; the two reads are independent and neither
                // depends on the other succeeding.
                theSheet = document.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == "Fognatura").FirstOrDefault();
                if (theSheet != null)
                {
                    WorksheetPart wsPart = (WorksheetPart)(document.WorkbookPart.GetPartById((String)theSheet.Id));
                    if (wsPart != null)
                        readFognatura(component, wsPart);
                }
            }
        }
        /// <summary>
        /// Reads four numbers from cells B1 to B4 of the territory sheet, the same cells that
        /// export fills with the origin and the two extents.
        /// </summary>
        private static void readTerritorio(selneNor.csiComponent component, WorksheetPart wp)
        {
            // The third argument of each getSheetD call differs per cell: 0 for the origin
            // coordinates, 1000 for the two extents.
            double X0 = fgnnet.Excel.getSheetD(wp, "B1", 0);
            double Y0 = fgnnet.Excel.getSheetD(wp, "B2", 0);
            double B = fgnnet.Excel.getSheetD(wp, "B3", 1000);
            double H = fgnnet.Excel.getSheetD(wp, "B4", 1000);
        }
        /// <summary>
        /// Reads three strings from B1 to B3 and two numbers from B4 and B5; export writes only the
        /// first three of these cells.
        /// </summary>
        private static void readFognatura(selneNor.csiComponent component, WorksheetPart wp)
        {
            String nome = fgnnet.Excel.getSheetS(wp, "B1", "1");
            String tipo = fgnnet.Excel.getSheetS(wp, "B2", "mista");
            String ambito = fgnnet.Excel.getSheetS(wp, "B3", "lottizzazione");
            double kappaS = fgnnet.Excel.getSheetD(wp, "B4", 1.0);
            double cotecchia = fgnnet.Excel.getSheetD(wp, "B5", 0.1);
        }
        /// <summary>
        /// Replaces every topographic point in the component with points built from the rows of
        /// sheetData, each created at the origin.
        /// </summary>
        private static void readPunti(selneNor.csiComponent component, SheetData sheetData)
        {
            // val is declared outside the row loop, so a row with no cells keeps the previous
            // row's value.
            String val = "";
            selneNor.csiObject obj = null;

            // Existing points are cleared before any row is read, so the points in the component
            // afterwards come only from this sheet.
            component.clearData((int)selneNor.csiObjectType.PuntoTopografico);
            int rows = sheetData.Elements<Row>().Count();
            foreach (Row row in sheetData.Elements<Row>())
            {
                // Each cell overwrites val, so only the last cell of a row survives to become the
                // point's name.
                foreach (Cell cell in row.Elements<Cell>())
                {
                    val = cell.CellValue.Text;
                }
                // Rows whose final value is the empty string produce no point.
                if (!val.Equals(""))
                    obj = selneNor.csiPuntoTopografico.add(component, val, new csiCore.point3D(0, 0, 0));
            }
        }
        /// <summary>
        /// Writes the sections named in options to a new workbook at filenameOut; option order does
        /// not matter because sections are always emitted in the order below.
        /// </summary>
        public static void export(selneNor.csiComponent component, String filenameOut, String[] options)
        {
            SpreadsheetDocument xlsFile = Excel.CreateWorkbook(filenameOut);
            Boolean hasTerritorio = false;
            Boolean hasFognatura = false;
            Boolean hasLegge = false;
            Boolean hasCalcoli = false;
            Boolean hasPunti = false;
            Boolean hasPozzetti = false;
            Boolean hasCollettori = false;

            // Matching is by prefix, so an option such as "Punti (tutti)" still selects the points
            // sheet; a flag set twice stays true.
            foreach (String fn in options)
            {
                if (fn.StartsWith("Territorio")) hasTerritorio = true;
                if (fn.StartsWith("Fognatura")) hasFognatura = true;
                if (fn.StartsWith("Legge di pioggia")) hasLegge = true;
                if (fn.StartsWith("Calcolo")) hasCalcoli = true;
                if (fn.StartsWith("Punti")) hasPunti = true;
                if (fn.StartsWith("Pozzetti")) hasPozzetti = true;
                if (fn.StartsWith("Collettori")) hasCollettori = true;
            }
            // Styles are added before any sheet so the cells written below can use them.
            Excel.AddBasicStyles(xlsFile);
            if (hasTerritorio)
            {
                // The sheet is created even when the component has no territory, leaving an empty
                // sheet in that case.
                Excel.AddWorksheet(xlsFile, "Territorio");
                selneNor.csiTerritorio territorio = component.getTerritorio();
                if (territorio != null)
                {
                    // The worksheet just added is taken as the last worksheet part enumerated;
                    // every section below relies on the same assumption.
                    Worksheet sheet = xlsFile.WorkbookPart.WorksheetParts.Last().Worksheet;
                    // Labels go down the first index position 1 and values below use position 2
                    // with the same second index, so each label sits beside its value, e.g.
                    // "Xo[m]" at 1,1 and the X origin at 2,1.
                    Excel.SetCellValue(xlsFile, sheet, 1, 1, "Xo[m]", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 1, 2, "Yo[m]", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 1, 3, "B[m]", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 1, 4, "H[m]", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 2, 1, territorio.getX(), 0);
                    Excel.SetCellValue(xlsFile, sheet, 2, 2, territorio.getY(), 0);
                    // Lunghezza is written under the "B[m]" label and Larghezza under "H[m]".
                    Excel.SetCellValue(xlsFile, sheet, 2, 3, territorio.Lunghezza, 0);
                    Excel.SetCellValue(xlsFile, sheet, 2, 4, territorio.Larghezza, 0);

                    sheet.Save();
                }
            }
            if (hasFognatura)
            {
                Excel.AddWorksheet(xlsFile, "Fognatura");
                // The main object is cast directly, so a main object of another type throws
                // InvalidCastException instead of producing null.
                selneNor.csiFognatura fognatura = (selneNor.csiFognatura)component.getMainObject();
                if (fognatura != null)
                {
                    Worksheet sheet = xlsFile.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(xlsFile, sheet, 1, 1, "Nome", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 1, 2, "Tipo", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 1, 3, "Ambito", false, true);
                    // Name, type and scope are written as text; the later numeric fields read by
                    // readFognatura have no counterpart here.
                    Excel.SetCellValue(xlsFile, sheet, 2, 1, fognatura.Nome, false, true);
                    Excel.SetCellValue(xlsFile, sheet, 2, 2, fognatura.Tipo, false, true);
                    Excel.SetCellValue(xlsFile, sheet, 2, 3, fognatura.Ambito, false, true);

                    sheet.Save();
                }
            }
            if (hasLegge)
            {
                Excel.AddWorksheet(xlsFile, "Legge di Pioggia");
                // Only the rain law with index 1 is exported; a and n are written as strings
                // through ToString, so their format follows the current culture.
                selneNor.csiLeggePioggia legge = (selneNor.csiLeggePioggia)component.getObject((int)selneNor.csiObjectType.LeggePioggia, 1);
                if (legge != null)
                {
                    Worksheet sheet = xlsFile.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(xlsFile, sheet, 1, 1, "Tipo legge", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 2, 1, legge.Descrizione, false, true);
                    Excel.SetCellValue(xlsFile, sheet, 1, 2, "a:", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 2, 2, legge.a.ToString(), false, true);
                    Excel.SetCellValue(xlsFile, sheet, 1, 3, "n:", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 2, 3, legge.n.ToString(), false, true);

                    // Columns 1 and 2 are widened to 25 so the description and labels fit.
                    Excel.SetColumnWidth(sheet, 1, 25);
                    Excel.SetColumnWidth(sheet, 2, 25);
                }
            }
            if (hasCalcoli)
            {
                Excel.AddWorksheet(xlsFile, "Calcolo");
                // The calculation object with index 1 is exported; Cotecchia and Precisione are
                // written as culture-formatted text rather than numbers.
                selneNor.selviRenoloReteFognatura calcolo = (selneNor.selviRenoloReteFognatura)component.getObject((int)selneNor.csiObjectType.CalcoloReteFognature, 1);
                if (calcolo != null)
                {
                    Worksheet sheet = xlsFile.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(xlsFile, sheet, 1, 1, "Metodo", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 1, 2, "Cotecchia", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 1, 3, "FormulaK", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 1, 4, "Formula di resistenza", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 1, 5, "Precisione", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 2, 1, calcolo.Metodo, false, true);
                    Excel.SetCellValue(xlsFile, sheet, 2, 2, calcolo.Cotecchia.ToString(), false, true);
                    Excel.SetCellValue(xlsFile, sheet, 2, 3, calcolo.FormulaK, false, true);
                    Excel.SetCellValue(xlsFile, sheet, 2, 4, calcolo.Formula, false, true);
                    Excel.SetCellValue(xlsFile, sheet, 2, 5, calcolo.Precisione.ToString(), false, true);

                    Excel.SetColumnWidth(sheet, 1, 25);
                    Excel.SetColumnWidth(sheet, 2, 25);
                }
            }
            if (hasPunti)
            {
                Excel.AddWorksheet(xlsFile, "Punti");
                // getObjects returns every topographic point; an empty array still yields the
                // header row alone.
                selneNor.csiObject[] punti = component.getObjects((int)selneNor.csiObjectType.PuntoTopografico, false);
                if (punti != null)
                {
                    Worksheet sheet = xlsFile.WorkbookPart.WorksheetParts.Last().Worksheet;
                    // Here the first index is the column and the second the row, giving a header
                    // row of Nome, X, Y, Z.
                    Excel.SetCellValue(xlsFile, sheet, 1, 1, "Nome", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 2, 1, "X", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 3, 1, "Y", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 4, 1, "Z", false, true);
                    // i runs from 1 so that item i-1 lands on row i+1 below the header; with three
                    // points the data fills rows 2, 3 and 4.
                    for (int i=1;i <= punti.Length;i++)
                    {
                        // The as cast gives null for an object of another type, which would make
                        // the next line throw.
                        selneNor.csiPuntoTopografico punto = punti[i - 1] as selneNor.csiPuntoTopografico;
                        // (uint)i+1 converts i first and then adds, so the row is computed in
                        // uint.
                        Excel.SetCellValue(xlsFile, sheet, 1, (uint)i+1, punto.Nome, false, true);
                        Excel.SetCellValue(xlsFile, sheet, 2, (uint)i+1, punto.getX(), 0);
                        Excel.SetCellValue(xlsFile, sheet, 3, (uint)i+1, punto.getY(), 0);
                        Excel.SetCellValue(xlsFile, sheet, 4, (uint)i+1, punto.getZ(), 0);
                    }

                }
            }
            if (hasPozzetti)
            {
                Excel.AddWorksheet(xlsFile, "Pozzetti");
                // Drain wells follow the same header-plus-rows layout as the points, with five
                // columns.
                selneNor.csiObject[] pozzetti = component.getObjects((int)selneNor.csiObjectType.PozzettoScarico, false);
                if (pozzetti != null)
                {
                    Worksheet sheet = xlsFile.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(xlsFile, sheet, 1, 1, "Nome", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 2, 1, "X", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 3, 1, "Y", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 4, 1, "Funzione", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 5, 1, "Salto", false, true);
                    for (int i = 1; i <= pozzetti.Length; i++)
                    {
                        selneNor.csiPozzettoScarico pozzetto = pozzetti[i - 1] as selneNor.csiPozzettoScarico;
                        Excel.SetCellValue(xlsFile, sheet, 1, (uint)i + 1, pozzetto.Nome, false, true);
                        Excel.SetCellValue(xlsFile, sheet, 2, (uint)i + 1, pozzetto.getX(), 0);
                        Excel.SetCellValue(xlsFile, sheet, 3, (uint)i + 1, pozzetto.getY(), 0);
                        Excel.SetCellValue(xlsFile, sheet, 4, (uint)i + 1, pozzetto.Funzione, false, true);
                        // Salto is written as a number while Funzione is written as text.
                        Excel.SetCellValue(xlsFile, sheet, 5, (uint)i + 1, pozzetto.Salto, 0);
                    }
                }
            }
            if (hasCollettori)
            {
                Excel.AddWorksheet(xlsFile, "Collettori");
                // Collectors fill eight columns, mixing text fields with numeric hydraulic values.
                selneNor.csiObject[] collettori = component.getObjects((int)selneNor.csiObjectType.CollettoreScarico, false);
                if (collettori != null)
                {
                    Worksheet sheet = xlsFile.WorkbookPart.WorksheetParts.Last().Worksheet;
                    Excel.SetCellValue(xlsFile, sheet, 1, 1, "Nome", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 2, 1, "Tipologia", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 3, 1, "Pendenza[%]", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 4, 1, "Qnera[l/s]", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 5, 1, "Ac[mq]", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 6, 1, "Coeff.afflusso", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 7, 1, "Q[mc/s]", false, true);
                    Excel.SetCellValue(xlsFile, sheet, 8, 1, "V[m/s]", false, true);
                    for (int i = 1; i <= collettori.Length; i++)
                    {
                        selneNor.csiCollettoreScarico collettore = collettori[i - 1] as selneNor.csiCollettoreScarico;
                        Excel.SetCellValue(xlsFile, sheet, 1, (uint)i + 1, collettore.Nome, false, true);
                        Excel.SetCellValue(xlsFile, sheet, 2, (uint)i + 1, collettore.Tipologia, false, true);
                        Excel.SetCellValue(xlsFile, sheet, 3, (uint)i + 1, collettore.pendenza, 0);
                        Excel.SetCellValue(xlsFile, sheet, 4, (uint)i + 1, collettore.Qn, 0);
                        Excel.SetCellValue(xlsFile, sheet, 5, (uint)i + 1, collettore.Ac, 0);
                        Excel.SetCellValue(xlsFile, sheet, 6, (uint)i + 1, collettore.Phi, 0);
                        Excel.SetCellValue(xlsFile, sheet, 7, (uint)i + 1, collettore.Qo, 0);
                        // Velocity is rounded to two decimals before writing, so 1.236 becomes
                        // 1.24; the other numeric fields are written unrounded.
                        Excel.SetCellValue(xlsFile, sheet, 8, (uint)i + 1, Math.Round(collettore.V,2), 0);
                    }

                    // Column 1 keeps its default width; the type column gets 50 and the numeric
                    // columns 20.
                    Excel.SetColumnWidth(sheet, 2, 50);
                    Excel.SetColumnWidth(sheet, 3, 20);
                    Excel.SetColumnWidth(sheet, 4, 20);
                    Excel.SetColumnWidth(sheet, 5, 20);
                    Excel.SetColumnWidth(sheet, 6, 20);
                    Excel.SetColumnWidth(sheet, 7, 20);
                    Excel.SetColumnWidth(sheet, 8, 20);
                }
            }
            // Bolding runs after all data is written and addresses sheets by name, so it applies
            // to the sheets created above regardless of which options were chosen.
            for (uint i = 1; i <= 5; i++)
                Excel.AddBold(xlsFile, "Calcolo", "A", i);
            // Row 1 of the points, wells and collectors sheets holds their header labels, so only
            // those cells are bolded.
            Excel.AddBold(xlsFile, "Punti", "A", 1);
            Excel.AddBold(xlsFile, "Punti", "B", 1);
            Excel.AddBold(xlsFile, "Punti", "C", 1);
            Excel.AddBold(xlsFile, "Punti", "D", 1);
            Excel.AddBold(xlsFile, "Pozzetti", "A", 1);
            Excel.AddBold(xlsFile, "Pozzetti", "B", 1);
            Excel.AddBold(xlsFile, "Pozzetti", "C", 1);
            Excel.AddBold(xlsFile, "Pozzetti", "D", 1);
            Excel.AddBold(xlsFile, "Pozzetti", "E", 1);
            Excel.AddBold(xlsFile, "Collettori", "A", 1);
            Excel.AddBold(xlsFile, "Collettori", "B", 1);
            Excel.AddBold(xlsFile, "Collettori", "C", 1);
            Excel.AddBold(xlsFile, "Collettori", "D", 1);
            Excel.AddBold(xlsFile, "Collettori", "E", 1);
            Excel.AddBold(xlsFile, "Collettori", "F", 1);
            Excel.AddBold(xlsFile, "Collettori", "G", 1);
            Excel.AddBold(xlsFile, "Collettori", "H", 1);

            // Save writes the workbook parts to the package and Close then releases the file; the
            // sheets built above exist only in memory until this point.
            xlsFile.Save();
            xlsFile.Close();
        }
    }
}
