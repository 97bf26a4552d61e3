// Stand-in for SpreadsheetLight's SLDocument (the library is not to be had here): only the members
// that Cmp2Xls calls. It keeps the sheets, cells, styles and column widths in memory and SaveAs
// writes them as a real .xlsx workbook through DocumentFormat.OpenXml.
namespace SpreadsheetLight
{
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Packaging;
    using DocumentFormat.OpenXml.Spreadsheet;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class SLDocument : IDisposable
    {
        class SLCell
        {
            public string Text;
            public bool Numeric;
            public uint Style;
        }

        class SLSheet
        {
            public string Name;
            public SortedDictionary<uint, SortedDictionary<int, SLCell>> Rows = new SortedDictionary<uint, SortedDictionary<int, SLCell>>();
            public SortedDictionary<int, double> Widths = new SortedDictionary<int, double>();
        }

        List<SLSheet> sheets = new List<SLSheet>();
        List<SLStyle> styles = new List<SLStyle>();
        SLSheet current;

        // A new workbook holds one empty sheet, "Sheet1".
        public SLDocument()
        {
            current = new SLSheet { Name = "Sheet1" };
            sheets.Add(current);
            styles.Add(new SLStyle());
        }

        SLSheet find(string name)
        {
            return sheets.FirstOrDefault(s => s.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        // Adds a sheet and makes it the current one; false when the name is taken.
        public bool AddWorksheet(string WorksheetName)
        {
            if (find(WorksheetName) != null) return false;
            current = new SLSheet { Name = WorksheetName };
            sheets.Add(current);
            return true;
        }

        public bool SelectWorksheet(string WorksheetName)
        {
            var sheet = find(WorksheetName);
            if (sheet == null) return false;
            current = sheet;
            return true;
        }

        // A workbook keeps at least one sheet.
        public bool DeleteWorksheet(string WorksheetName)
        {
            var sheet = find(WorksheetName);
            if (sheet == null || sheets.Count == 1) return false;
            sheets.Remove(sheet);
            // Unlike SpreadsheetLight, which returns false when asked to delete the currently
            // selected worksheet, this stub deletes it and then selects the first sheet left.
            if (current == sheet) current = sheets[0];
            return true;
        }

        static void parseRef(string cellReference, out uint row, out int col)
        {
            col = 0;
            int i = 0;
            for (; i < cellReference.Length && char.IsLetter(cellReference[i]); i++)
                col = col * 26 + (char.ToUpperInvariant(cellReference[i]) - 'A' + 1);
            row = uint.Parse(cellReference.Substring(i));
        }

        static string colName(int col)
        {
            string name = "";
            for (; col > 0; col = (col - 1) / 26)
                name = (char)('A' + (col - 1) % 26) + name;
            return name;
        }

        SLCell cell(string cellReference)
        {
            parseRef(cellReference, out uint row, out int col);
            SortedDictionary<int, SLCell> cells;
            if (!current.Rows.TryGetValue(row, out cells))
                current.Rows[row] = cells = new SortedDictionary<int, SLCell>();
            SLCell c;
            if (!cells.TryGetValue(col, out c))
                cells[col] = c = new SLCell();
            return c;
        }

        public bool SetCellValue(string CellReference, string Data)
        {
            var c = cell(CellReference);
            c.Text = Data;
            c.Numeric = false;
            return true;
        }

        public bool SetCellValueNumeric(string CellReference, string Data)
        {
            var c = cell(CellReference);
            c.Text = Data;
            c.Numeric = true;
            return true;
        }

        // The style is copied as it is now, like a value.
        public bool SetCellStyle(string CellReference, SLStyle Style)
        {
            string key = Style.Key();
            int index = styles.FindIndex(s => s.Key() == key);
            if (index < 0)
            {
                styles.Add(Style.Clone());
                index = styles.Count - 1;
            }
            cell(CellReference).Style = (uint)index;
            return true;
        }

        public bool SetColumnWidth(int ColumnIndex, double ColumnWidth)
        {
            current.Widths[ColumnIndex] = ColumnWidth;
            return true;
        }

        // Width from the longest text now in the column, in characters plus a margin.
        public void AutoFitColumn(int ColumnIndex)
        {
            // This stub counts characters only, ignoring font, bold and wrapping, whereas
            // SpreadsheetLight measures the text as the cells' fonts render it, so the widths can
            // differ from the library's.
            int len = 0;
            foreach (var row in current.Rows.Values)
                if (row.TryGetValue(ColumnIndex, out SLCell c) && c.Text != null)
                    len = Math.Max(len, c.Text.Length);
            if (len > 0)
                current.Widths[ColumnIndex] = Math.Min(255, len + 2);
        }

        Stylesheet makeStylesheet()
        {
            var fonts = new Fonts(new Font(new FontSize { Val = 11 }, new FontName { Val = "Calibri" }),
                                  new Font(new Bold(), new FontSize { Val = 11 }, new FontName { Val = "Calibri" }));
            var fills = new Fills(new Fill(new PatternFill { PatternType = PatternValues.None }),
                                  new Fill(new PatternFill { PatternType = PatternValues.Gray125 }));
            var formats = new CellFormats(new CellFormat { FontId = 0, FillId = 0, BorderId = 0 });
            for (int i = 1; i < styles.Count; i++)
            {
                var s = styles[i];
                var format = new CellFormat { FontId = s.Bold ? 1U : 0U, FillId = 0, BorderId = 0 };
                if (s.Bold) format.ApplyFont = true;
                if (s.Pattern.HasValue)
                {
                    fills.Append(new Fill(new PatternFill(
                        new ForegroundColor { Rgb = s.Foreground.ToArgb().ToString("X8") },
                        new BackgroundColor { Rgb = s.Background.ToArgb().ToString("X8") }) { PatternType = s.Pattern.Value }));
                    format.FillId = (uint)fills.ChildElements.Count - 1;
                    format.ApplyFill = true;
                }
                if (s.Horizontal.HasValue || s.WrapText)
                {
                    var alignment = new Alignment();
                    if (s.Horizontal.HasValue) alignment.Horizontal = s.Horizontal.Value;
                    if (s.WrapText) alignment.WrapText = true;
                    format.Append(alignment);
                    format.ApplyAlignment = true;
                }
                formats.Append(format);
            }
            fonts.Count = (uint)fonts.ChildElements.Count;
            fills.Count = (uint)fills.ChildElements.Count;
            formats.Count = (uint)formats.ChildElements.Count;
            return new Stylesheet(fonts, fills, new Borders(new Border()) { Count = 1 }, formats);
        }

        public void SaveAs(string FileName)
        {
            using (var xls = SpreadsheetDocument.Create(FileName, SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = xls.AddWorkbookPart();
                workbookPart.AddNewPart<WorkbookStylesPart>().Stylesheet = makeStylesheet();
                var list = new Sheets();
                uint sheetId = 1;
                foreach (var sheet in sheets)
                {
                    var worksheet = new Worksheet(new SheetViews(new SheetView { TabSelected = sheet == current, WorkbookViewId = 0 }));
                    if (sheet.Widths.Count > 0)
                        worksheet.Append(new Columns(sheet.Widths.Select(w => new Column { Min = (uint)w.Key, Max = (uint)w.Key, Width = w.Value, CustomWidth = true })));
                    var data = new SheetData();
                    foreach (var row in sheet.Rows)
                    {
                        var r = new Row { RowIndex = row.Key };
                        foreach (var c in row.Value)
                        {
                            var xc = new Cell { CellReference = colName(c.Key) + row.Key };
                            if (c.Value.Style > 0) xc.StyleIndex = c.Value.Style;
                            if (c.Value.Text != null)
                            {
                                if (c.Value.Numeric)
                                    xc.CellValue = new CellValue(c.Value.Text);
                                else
                                {
                                    // Text goes into each cell as an inline string, whereas
                                    // SpreadsheetLight writes text to the workbook's shared string
                                    // table.
                                    xc.DataType = CellValues.InlineString;
                                    xc.InlineString = new InlineString(new Text(c.Value.Text) { Space = SpaceProcessingModeValues.Preserve });
                                }
                            }
                            r.Append(xc);
                        }
                        data.Append(r);
                    }
                    worksheet.Append(data);
                    var worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                    worksheetPart.Worksheet = worksheet;
                    list.Append(new Sheet { Id = workbookPart.GetIdOfPart(worksheetPart), SheetId = sheetId++, Name = sheet.Name });
                }
                workbookPart.Workbook = new Workbook(new BookViews(new WorkbookView { ActiveTab = (uint)sheets.IndexOf(current) }), list);
            }
        }

        /// <summary>
        /// Empty here because the stub keeps everything in plain lists until SaveAs;
        /// SpreadsheetLight's Dispose closes the in-memory package it works on.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
