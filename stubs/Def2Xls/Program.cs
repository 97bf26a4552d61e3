// STAND-IN for the outside tool Def2Xls.exe (drainage network -> Excel), which is not in the repo and cannot be had here.
// The core starts it as: Def2Xls _240364 "<model .def>" "<target .xlsx>" (csiDefNet.export2Excel, no wait).
// It reads the model file as a DataSet, like Cmp2Xls, and writes one sheet per table of the model through the
// SpreadsheetLight stand-in: the column names in the first row, then one row per element (numbers as numbers).
namespace Def2Xls
{
    using SpreadsheetLight;
    using HelperTool;
    using System;
    using System.Data;
    using System.Globalization;
    using System.IO;

    class Program
    {
        static DataSet model;

        static void Main(string[] args)
        {
            Console.WriteLine(string.Format("Def2Xls - Rete di deflusso->Excel converter"));

            if (!Tool.start(args, 2, "Uso: password Def2Xls <file.def> <export.xls*>")) return;
            var fileDef = args[1];
            model = Tool.readModel(fileDef);
            if (model == null) return;

            var fileXls = Path.ChangeExtension(fileDef, "xlsx");
            if (args.Length == 3) fileXls = args[2];

            SLStyle styHeader = new SLStyle();
            styHeader.SetFontBold(true);
            using (SLDocument doc = new SLDocument())
            {
                foreach (DataTable tbl in model.Tables)
                {
                    if (!doc.AddWorksheet(tbl.TableName)) continue;
                    for (int iCol = 1; iCol <= tbl.Columns.Count; iCol++)
                    {
                        doc.SetCellValue(cellName(1, iCol), tbl.Columns[iCol - 1].ColumnName);
                        doc.SetCellStyle(cellName(1, iCol), styHeader);
                    }
                    for (int iRow = 1; iRow <= tbl.Rows.Count; iRow++)
                        for (int iCol = 1; iCol <= tbl.Columns.Count; iCol++)
                        {
                            var r = tbl.Rows[iRow - 1];
                            if (r.IsNull(iCol - 1)) continue;
                            var text = Convert.ToString(r[iCol - 1], CultureInfo.InvariantCulture);
                            double val;
                            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
                                doc.SetCellValueNumeric(cellName(iRow + 1, iCol), text);
                            else
                                doc.SetCellValue(cellName(iRow + 1, iCol), text);
                        }
                    for (int iCol = 1; iCol <= tbl.Columns.Count; iCol++)
                        doc.AutoFitColumn(iCol);
                    Console.WriteLine(string.Format("foglio [{0}] creato", tbl.TableName));
                }
                doc.DeleteWorksheet("Sheet1");
                try
                {
                    doc.SaveAs(fileXls);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Errore di conversione: " + ex.Message);
                }
            }
        }

        static string cellName(int row, int col)
        {
            string name = "";
            for (; col > 0; col = (col - 1) / 26)
                name = (char)('A' + (col - 1) % 26) + name;
            return name + row;
        }
    }
}
