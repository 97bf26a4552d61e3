// STAND-IN for the outside tool Xpwe2Cmp.exe (XPWE -> Computo), which is not in the repo and cannot be had here.
// The core starts it as: Xpwe2Cmp _240364 "<model file>" "<source .xpwe>" (csiComponent.importComputoFromXpwe, waits).
// It reads the model file as a DataSet, like Cmp2Xls, puts the EPItem and VCItem of the XPWE document (attributes,
// then child elements, as the core's LoadXPWE reads them) in place of the rows of VoceElencoPrezzi and VoceComputo,
// and writes the model file back with its other tables as they were.
namespace Xpwe2Cmp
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
            Console.WriteLine(string.Format("Xpwe2Cmp - XPWE->Computo converter"));

            if (!Tool.start(args, 3, "Uso: password Xpwe2Cmp <file.*> <import.xpwe>")) return;
            var fileCmp = args[1];
            var fileXpwe = args[2];
            model = Tool.readModel(fileCmp);
            if (model == null) return;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            try
            {
                doc.Load(fileXpwe);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Impossibile aprire il file <" + fileXpwe + ">:" + ex.Message);
                return;
            }

            try
            {
                readItems(doc.SelectNodes("PweDocumento/PweMisurazioni/PweElencoPrezzi/EPItem"), "VoceElencoPrezzi");
                readItems(doc.SelectNodes("PweDocumento/PweMisurazioni/PweVociComputo/VCItem"), "VoceComputo");
                model.WriteXml(fileCmp);
                Console.WriteLine("File <" + fileCmp + "> aggiornato");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Errore di conversione: " + ex.Message);
            }
        }

        static void readItems(XmlNodeList nodes, string tabella)
        {
            DataTable tbl = model.Tables[tabella];
            if (tbl == null) tbl = model.Tables.Add(tabella);
            tbl.Rows.Clear();
            foreach (XmlNode node in nodes)
            {
                DataRow r = tbl.NewRow();
                foreach (XmlAttribute att in node.Attributes)
                    setValue(tbl, r, att.Name, att.Value);
                foreach (XmlNode children in node.ChildNodes)
                    if (children.NodeType == XmlNodeType.Element) setValue(tbl, r, children.Name, children.InnerText);
                tbl.Rows.Add(r);
            }
        }

        static void setValue(DataTable tbl, DataRow r, string name, string value)
        {
            if (!tbl.Columns.Contains(name)) tbl.Columns.Add(name);
            r[name] = value;
        }
    }
}
