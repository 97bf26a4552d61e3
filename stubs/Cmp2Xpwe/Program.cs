// STAND-IN for the outside tool Cmp2Xpwe.exe (Computo -> XPWE), which is not in the repo and cannot be had here.
// The core starts it as: Cmp2Xpwe _240364 "<model file>" "<target .xpwe>" (csiComponent.exportComputo2Xpwe, no wait).
// It reads the model file as a DataSet, like Cmp2Xls, and writes its price list (VoceElencoPrezzi) and its items
// (VoceComputo) as PweDocumento/PweMisurazioni/PweElencoPrezzi/EPItem and .../PweVociComputo/VCItem, one child
// element per column of the model (the core's property names), the layout that the core's LoadXPWE reads.
namespace Cmp2Xpwe
{
    using HelperTool;
    using System;
    using System.Data;
    using System.IO;
    using System.Xml;

    class Program
    {
        static DataSet model;

        static void Main(string[] args)
        {
            Console.WriteLine(string.Format("Cmp2Xpwe - Computo->XPWE converter"));

            if (!Tool.start(args, 2, "Uso: password Cmp2Xpwe <file.*> <export.xpwe>")) return;
            var fileCmp = args[1];
            model = Tool.readModel(fileCmp);
            if (model == null) return;

            var fileXpwe = Path.ChangeExtension(fileCmp, "xpwe");
            if (args.Length == 3) fileXpwe = args[2];

            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlElement documento = doc.CreateElement("PweDocumento");
            doc.AppendChild(documento);
            XmlElement misurazioni = doc.CreateElement("PweMisurazioni");
            documento.AppendChild(misurazioni);
            misurazioni.AppendChild(makeItems(doc, "PweElencoPrezzi", "EPItem", model.Tables["VoceElencoPrezzi"]));
            misurazioni.AppendChild(makeItems(doc, "PweVociComputo", "VCItem", model.Tables["VoceComputo"]));
            try
            {
                doc.Save(fileXpwe);
                Console.WriteLine("File <" + fileXpwe + "> creato");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Errore di conversione: " + ex.Message);
            }
        }

        static XmlElement makeItems(XmlDocument doc, string sezione, string voce, DataTable tbl)
        {
            XmlElement elem = doc.CreateElement(sezione);
            if (tbl == null) return elem;
            foreach (DataRow r in tbl.Rows)
            {
                XmlElement item = doc.CreateElement(voce);
                foreach (DataColumn col in tbl.Columns)
                {
                    if (r.IsNull(col)) continue;
                    XmlElement child = doc.CreateElement(col.ColumnName);
                    child.InnerText = Convert.ToString(r[col], System.Globalization.CultureInfo.InvariantCulture);
                    item.AppendChild(child);
                }
                elem.AppendChild(item);
            }
            return elem;
        }
    }
}
