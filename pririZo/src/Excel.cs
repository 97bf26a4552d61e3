/*
 * Wraps Open XML SDK calls for writing and reading xlsx workbooks. CreateWorkbook makes a package
 * with an empty sheet list, which AddWorksheet appends to. AddBasicStyles installs a stylesheet;
 * AddFormat extends it and returns style indices, which ApplyFormat and the numeric SetCellValue
 * then use. Cells are addressed by 1-based column and row numbers and turned into A1 references;
 * getCell finds or creates each row and cell in ascending order. getSheetS and getSheetD read
 * values back, resolving inline, plain and shared strings. AddBasicStyles must run before
 * AddFormat, which reads the styles part without a null check.
 */
using System;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace pririZo
{
    /// <summary>
    /// Funzioni di appoggio per la scrittura e la lettura dei file xlsx (OpenXml) usate da Xls:
    /// cartella, fogli, celle (colonna, riga), larghezza colonne, stili e formati.
    /// </summary>
    public class Excel
    {
        public static SpreadsheetDocument CreateWorkbook(string filename)
        {
            SpreadsheetDocument doc = SpreadsheetDocument.Create(filename, SpreadsheetDocumentType.Workbook);
            WorkbookPart workbookPart = doc.AddWorkbookPart();
            // The Sheets child is required, because AddWorksheet looks it up with GetFirstChild.
            workbookPart.Workbook = new Workbook(new Sheets());
            workbookPart.Workbook.Save();
            return doc;
        }

        public static void AddBasicStyles(SpreadsheetDocument doc)
        {
            // An existing styles part is reused, but its stylesheet is replaced entirely, so
            // formats added earlier by AddFormat are discarded.
            WorkbookStylesPart stylesPart = doc.WorkbookPart.WorkbookStylesPart ?? doc.WorkbookPart.AddNewPart<WorkbookStylesPart>();
            // font 0 normale, 1 grassetto; fill 0 nessuno, 1 gray125; bordo 0 nessuno, 1 sottile; formato 0 standard
            stylesPart.Stylesheet = new Stylesheet(
                new Fonts(
                    new Font(new FontSize() { Val = 11 }, new FontName() { Val = "Calibri" }),
                    new Font(new Bold(), new FontSize() { Val = 11 }, new FontName() { Val = "Calibri" })) { Count = 2 },
                new Fills(
                    new Fill(new PatternFill() { PatternType = PatternValues.None }),
                    new Fill(new PatternFill() { PatternType = PatternValues.Gray125 })) { Count = 2 },
                new Borders(
                    new Border(new LeftBorder(), new RightBorder(), new TopBorder(), new BottomBorder(), new DiagonalBorder()),
                    new Border(
                        new LeftBorder() { Style = BorderStyleValues.Thin },
                        new RightBorder() { Style = BorderStyleValues.Thin },
                        new TopBorder() { Style = BorderStyleValues.Thin },
                        new BottomBorder() { Style = BorderStyleValues.Thin },
                        new DiagonalBorder())) { Count = 2 },
                new CellFormats(new CellFormat() { NumberFormatId = 0, FontId = 0, FillId = 0, BorderId = 0 }) { Count = 1 });
            stylesPart.Stylesheet.Save();
        }

        public static void AddWorksheet(SpreadsheetDocument doc, string name)
        {
            WorksheetPart worksheetPart = doc.WorkbookPart.AddNewPart<WorksheetPart>();
            worksheetPart.Worksheet = new Worksheet(new SheetData());
            worksheetPart.Worksheet.Save();

            Sheets sheets = doc.WorkbookPart.Workbook.GetFirstChild<Sheets>();
            // New ids are one above the highest existing id: with ids 1 and 3 the next is 4, and
            // the first sheet gets 1. The relationship id ties the Sheet entry to its part.
            uint sheetId = 1;
            if (sheets.Elements<Sheet>().Count() > 0)
                sheetId = sheets.Elements<Sheet>().Max(s => s.SheetId.Value) + 1;
            sheets.Append(new Sheet() { Id = doc.WorkbookPart.GetIdOfPart(worksheetPart), SheetId = sheetId, Name = name });
            doc.WorkbookPart.Workbook.Save();
        }

        /// <summary>
        /// Previous content is cleared first, so a cell never keeps both a formula and a value.
        /// Text is stored as an inline string rather than in the shared-string table. A formula
        /// gets no data type and no cached value. bSave lets callers make many writes and save the
        /// worksheet once.
        /// </summary>
        public static void SetCellValue(SpreadsheetDocument doc, Worksheet worksheet, uint column, uint row, string value, bool bFormula, bool bSave)
        {
            Cell cell = getCell(worksheet, column, row);
            cell.CellFormula = null;
            cell.CellValue = null;
            cell.InlineString = null;
            if (bFormula)
            {
                cell.DataType = null;
                cell.CellFormula = new CellFormula(value);
            }
            else
            {
                cell.DataType = CellValues.InlineString;
                cell.InlineString = new InlineString(new Text(value ?? "") { Space = SpaceProcessingModeValues.Preserve });
            }
            if (bSave) worksheet.Save();
        }

        public static void SetCellValue(SpreadsheetDocument doc, Worksheet worksheet, uint column, uint row, double value, uint styleIndex, bool bSave)
        {
            Cell cell = getCell(worksheet, column, row);
            cell.CellFormula = null;
            cell.InlineString = null;
            cell.DataType = CellValues.Number;
            // The "R" format with the invariant culture round-trips the double and always uses '.'
            // as the decimal separator. A styleIndex of 0 leaves the cell's existing style
            // unchanged.
            cell.CellValue = new CellValue(value.ToString("R", CultureInfo.InvariantCulture));
            if (styleIndex > 0) cell.StyleIndex = styleIndex;
            if (bSave) worksheet.Save();
        }

        /// <summary>
        /// The Columns element must come before SheetData in a worksheet, which is why it is
        /// inserted ahead of it. Only an entry whose Min equals the column is reused, and new
        /// entries are kept in ascending Min order. The worksheet is not saved here.
        /// </summary>
        public static void SetColumnWidth(Worksheet worksheet, int column, double width)
        {
            Columns columns = worksheet.GetFirstChild<Columns>();
            if (columns == null)
                columns = worksheet.InsertBefore(new Columns(), worksheet.GetFirstChild<SheetData>());

            Column col = columns.Elements<Column>().FirstOrDefault(c => c.Min.Value == (uint)column);
            if (col == null)
            {
                col = new Column() { Min = (uint)column, Max = (uint)column };
                Column next = columns.Elements<Column>().FirstOrDefault(c => c.Min.Value > (uint)column);
                if (next != null) columns.InsertBefore(col, next);
                else columns.Append(col);
            }
            col.Width = width;
            col.CustomWidth = true;
        }

        /// <summary>
        /// The new format's index is the count minus one; right after AddBasicStyles the count is
        /// 1, so the first call returns 1. Each Apply flag is set only for a nonzero id.
        /// </summary>
        public static uint AddFormat(SpreadsheetDocument doc, uint numberFormatId, uint fontId, uint fillId, uint borderId)
        {
            Stylesheet stylesheet = doc.WorkbookPart.WorkbookStylesPart.Stylesheet;
            CellFormats cellFormats = stylesheet.CellFormats;
            cellFormats.Append(new CellFormat()
            {
                NumberFormatId = numberFormatId,
                FontId = fontId,
                FillId = fillId,
                BorderId = borderId,
                ApplyNumberFormat = numberFormatId > 0,
                ApplyFont = fontId > 0,
                ApplyFill = fillId > 0,
                ApplyBorder = borderId > 0
            });
            cellFormats.Count = (uint)cellFormats.Elements<CellFormat>().Count();
            stylesheet.Save();
            return cellFormats.Count.Value - 1;
        }

        public static void ApplyFormat(SpreadsheetDocument doc, string sheetName, string column, uint row, uint formatId)
        {
            // Column letters become a 1-based index, for example "C" becomes 3.
            ApplyFormat(doc, sheetName, getColumnIndex(column), row, formatId);
        }

        public static void ApplyFormat(SpreadsheetDocument doc, string sheetName, uint column, uint row, uint formatId)
        {
            // An unknown sheet name is silently ignored. Otherwise the cell, created if missing,
            // takes formatId as its style, and the sheet is saved on every call.
            Sheet sheet = doc.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == sheetName).FirstOrDefault();
            if (sheet == null) return;
            Worksheet worksheet = ((WorksheetPart)doc.WorkbookPart.GetPartById(sheet.Id)).Worksheet;
            getCell(worksheet, column, row).StyleIndex = formatId;
            worksheet.Save();
        }

        public static double getSheetD(WorksheetPart wp, string cellReference, double defValue)
        {
            string s = getSheetS(wp, cellReference, null);
            double d;
            // Commas become dots before parsing, so "3,5" gives 3.5, while "1.234,5" becomes
            // "1.234.5", fails to parse and yields defValue.
            if (s == null || !double.TryParse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return defValue;
            return d;
        }

        public static string getSheetS(WorksheetPart wp, string cellReference, string defValue)
        {
            // Scans every cell of the sheet on each call.
            Cell cell = wp.Worksheet.Descendants<Cell>().Where(c => c.CellReference == cellReference).FirstOrDefault();
            if (cell == null) return defValue;

            string s = null;
            // Inline strings return their text. Other cells return the CellValue text; for a
            // shared string, that text is an index into the shared table. A missing table or a
            // non-numeric index returns defValue, and an empty result also yields defValue.
            if (cell.DataType != null && cell.DataType.Value == CellValues.InlineString)
                s = cell.InlineString == null ? null : cell.InlineString.InnerText;
            else if (cell.CellValue != null)
            {
                s = cell.CellValue.Text;
                if (cell.DataType != null && cell.DataType.Value == CellValues.SharedString)
                {
                    SharedStringTablePart sst = ((SpreadsheetDocument)wp.OpenXmlPackage).WorkbookPart.SharedStringTablePart;
                    int index;
                    if (sst == null || !int.TryParse(s, out index)) return defValue;
                    s = sst.SharedStringTable.Elements<SharedStringItem>().ElementAt(index).InnerText;
                }
            }
            if (String.IsNullOrEmpty(s)) return defValue;
            return s;
        }

        #region celle

        /// <summary>
        /// Bijective base-26: 28 gives m=1 ('B') and column (28-1)/26=1, then m=0 ('A'), producing
        /// "AB". 26 gives "Z", and 0 gives "".
        /// </summary>
        private static string getColumnName(uint column)
        {
            string name = "";
            while (column > 0)
            {
                uint m = (column - 1) % 26;
                name = (char)('A' + m) + name;
                column = (column - m) / 26;
            }
            return name;
        }

        /// <summary>
        /// The inverse of getColumnName: "AB" gives 1*26+2 = 28. Characters are not checked to be
        /// letters.
        /// </summary>
        private static uint getColumnIndex(string column)
        {
            uint index = 0;
            foreach (char c in column.ToUpper()) index = index * 26 + (uint)(c - 'A' + 1);
            return index;
        }

        /// <summary>
        /// Builds the reference, for example column 3 and row 5 give "C5". It keeps rows sorted by
        /// RowIndex and cells sorted by column, recovering each existing cell's column from the
        /// letters of its reference. This assumes every existing row and cell carries those
        /// attributes.
        /// </summary>
        private static Cell getCell(Worksheet worksheet, uint column, uint row)
        {
            SheetData sheetData = worksheet.GetFirstChild<SheetData>();
            string reference = getColumnName(column) + row.ToString();

            Row r = sheetData.Elements<Row>().FirstOrDefault(x => x.RowIndex.Value == row);
            if (r == null)
            {
                r = new Row() { RowIndex = row };
                Row next = sheetData.Elements<Row>().FirstOrDefault(x => x.RowIndex.Value > row);
                if (next != null) sheetData.InsertBefore(r, next);
                else sheetData.Append(r);
            }

            Cell cell = r.Elements<Cell>().FirstOrDefault(c => c.CellReference.Value == reference);
            if (cell == null)
            {
                cell = new Cell() { CellReference = reference };
                Cell next = r.Elements<Cell>().FirstOrDefault(c => getColumnIndex(new string(c.CellReference.Value.TakeWhile(char.IsLetter).ToArray())) > column);
                if (next != null) r.InsertBefore(cell, next);
                else r.Append(cell);
            }
            return cell;
        }

        #endregion
    }
}
