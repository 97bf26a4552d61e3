using System;
using System.Data;
using System.IO;

namespace selbeZa.core
{
    public static class ExtDataSet
    {
        /// <summary>
        /// tabella (schema e righe) in una stringa XML
        /// </summary>
        public static string serializeTable2String(DataTable table)
        {
            if (string.IsNullOrEmpty(table.TableName)) table.TableName = "data";
            StringWriter sw = new StringWriter();
            table.WriteXml(sw, XmlWriteMode.WriteSchema);
            return sw.ToString();
        }

        /// <summary>
        /// ricarica nella tabella le righe salvate con serializeTable2String
        /// </summary>
        public static void deserializeTableFromString(DataTable table, string s)
        {
            table.Clear();
            if (string.IsNullOrEmpty(s)) return;
            DataTable t = new DataTable();
            t.ReadXml(new StringReader(s));
            table.Merge(t, false, MissingSchemaAction.Add);
        }
    }
}
