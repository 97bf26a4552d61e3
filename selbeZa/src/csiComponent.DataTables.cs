/*
 * Builds and queries the component's data layer. It creates one table per registered object type,
 * with columns taken from that type's public properties, and then serves row lookups, counts,
 * deletions, free names, combobox lists and simple statistics from those tables. Most overloads
 * turn property/value pairs into filter expressions of the form Name='value', joined with AND,
 * passing each value through escapeFilterValue, and then hand them to getDataCount or
 * getCsiDataRowsFS. initData has to run before createDataSet, and createDataSet only sees objects
 * already registered in csiObjects. The static fields are shared by every csiComponent instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace selbeZa
{
    //GESTIONE DEI DATI DEL COMPONENTE: tabelle, righe, conteggi, nomi e liste
    public partial class csiComponent : core.IComponent
    {
        // modo di getActiveFileName: percorso del file
        public const int FILEPATH = 3;

        // gestori di comando registrati con addCommandHandler
        public static Dictionary<int, object> handlers = new Dictionary<int, object>();

        //liste per le combobox
        public static string[] _ListofAnagrafica;
        public static string[] _ListofBlocks;
        public static string[] _ListofLayers;
        public static string[] _ListofTextStyles;
        public static string[] _ListofDimensionStyles;
        public static string[] _ListofFonts;
        public static string[] _ListofPolylines;

        // modello in caricamento (Load): gli oggetti rimandano i ricalcoli
        public static bool bLoading = false;
        // ambiente di simulazione attivo
        public static bool bAmbienteSimulazione = false;

        // componente del territorio collegato al modello
        public csiComponent cmpTerritorio;

        public bool IsActiveAmbienteSimulazione()
        {
            return bAmbienteSimulazione;
        }

        // crea il DataSet vuoto del componente
        protected void initData()
        {
            // Both data sets are replaced, so calling this again drops every table and row built
            // before.
            csiDataSet = new DataSet();
            csiUserDataSet = new DataSet();
        }

        // crea le tabelle degli oggetti registrati: una colonna per ogni proprietà, ID autoincrementale
        public virtual void createDataSet()
        {
            csiDataSet.DataSetName = getDriverName() + "DataSet";
            foreach (KeyValuePair<int, csiObject> item in csiObjects)
            {
                // Null entries are skipped, and so is any type whose object name already has a
                // table, so calling this twice does not add duplicate tables.
                if (Equals(item.Value, null) || csiDataSet.Tables.Contains(item.Value.objectName())) continue;
                csiDataTable table = new csiDataTable(this, item.Key);
                foreach (PropertyInfo prop in item.Value.getProperties())
                {
                    // Indexer properties cannot map to a single column, and a property name
                    // already present as a column is skipped to avoid a duplicate-column error.
                    if (prop.GetIndexParameters().Length > 0 || (table.Columns.Contains(prop.Name) && table.Columns[prop.Name].ColumnName == prop.Name)) continue;
                    Type tipo = prop.PropertyType;
                    // Only double, int, bool and DateTime keep their own type; any other property
                    // type, including enums and float, is stored as a string column.
                    if (tipo != typeof(double) && tipo != typeof(int) && tipo != typeof(bool) && tipo != typeof(DateTime))
                        tipo = typeof(string);
                    DataColumn col = table.Columns.Add(prop.Name, tipo);
                    // An ID property gets an auto-increment column starting at 1, so the first row
                    // added gets ID 1, the next 2, and so on.
                    if (prop.Name.Equals("ID"))
                    {
                        col.AutoIncrement = true;
                        col.AutoIncrementSeed = 1;
                    }
                }
                csiDataSet.Tables.Add(table);
            }
        }

        public DataSet getDataSet(int ot_type)
        {
            return csiDataSet;
        }

        public DataTable getDataTable(int ot_type)
        {
            // The table is found through the object's name, so a type that is not registered gives
            // null instead of throwing.
            csiObject obj = getObject(ot_type);
            if (Equals(obj, null)) return null;
            return getDataSet(ot_type).Tables[obj.objectName()];
        }

        public DataTable getDataTable(string tableName)
        {
            return csiDataSet.Tables[tableName];
        }

        //ATTENZIONE l'indice riferito ai dati parte da 1
        public DataRow getDataRow(int ot_type, int index)
        {
            DataTable table = getDataTable(ot_type);
            // The index counts from 1: index 1 returns Rows[0], and index 0, negative numbers or
            // anything past the row count return null.
            if (Equals(table, null) || index < 1 || index > table.Rows.Count) return null;
            return table.Rows[index - 1];
        }

        public csiDataRow getCsiDataRow(int ot_type, int index)
        {
            DataRow dr = getDataRow(ot_type, index);
            if (Equals(dr, null)) return null;
            // Wraps the live DataRow, so reads and writes through the wrapper act on the table
            // row.
            return new csiDataRow(dr);
        }

        public csiDataRow getCsiDataRow(int ot_type, int index, string objName)
        {
            return getCsiDataRow(ot_type, index);
        }

        public csiDataRow getCsiDataRow(int ot_type, string objName, string propName, string propValue)
        {
            // Only the first row that matches is returned; if several rows share the value, which
            // one comes first depends on getCsiDataRowsFS with an empty sort.
            csiDataRow[] rows = getCsiDataRowsFS(ot_type, propName + "='" + escapeFilterValue(propValue) + "'", "");
            if (rows.Length == 0) return null;
            return rows[0];
        }

        public csiDataRow getCsiDataRow(int ot_type, string propName1, string propValue1, string propName2, string propValue2)
        {
            csiDataRow[] rows = getCsiDataRowsFS(ot_type, propName1 + "='" + escapeFilterValue(propValue1) + "' AND " + propName2 + "='" + escapeFilterValue(propValue2) + "'", "");
            if (rows.Length == 0) return null;
            return rows[0];
        }

        public csiDataRow getCsiDataRow(int ot_type, string objName, string propName1, string propValue1, string propName2, string propValue2)
        {
            return getCsiDataRow(ot_type, propName1, propValue1, propName2, propValue2);
        }

        //CONTEGGI
        public int getDataCount(int ot_type)
        {
            DataTable table = getDataTable(ot_type);
            if (Equals(table, null)) return 0;
            // A missing table counts as 0 rows, so name and count helpers still work for types
            // that have no table.
            return table.Rows.Count;
        }

        public int getDataCount(int ot_type, string filter)
        {
            DataTable table = getDataTable(ot_type);
            if (Equals(table, null)) return 0;
            // An empty filter makes DataTable.Select return every row, so the count then equals
            // Rows.Count.
            return table.Select(filter).Length;
        }

        public int getDataCount(int ot_type, string propName, string propValue)
        {
            return getDataCount(ot_type, propName + "='" + escapeFilterValue(propValue) + "'");
        }

        public int getDataCount(int ot_type, string propName1, string propValue1, string propName2, string propValue2)
        {
            return getDataCount(ot_type, propName1 + "='" + escapeFilterValue(propValue1) + "' AND " + propName2 + "='" + escapeFilterValue(propValue2) + "'");
        }

        //CANCELLAZIONE DATI
        public void clearData(int ot_type)
        {
            DataTable table = getDataTable(ot_type);
            if (Equals(table, null)) return;
            table.Rows.Clear();
        }

        public void clearData(int ot_type, string propName, string propValue)
        {
            DataTable table = getDataTable(ot_type);
            if (Equals(table, null)) return;
            // Select returns a separate array, so rows can be removed from the table while looping
            // over it.
            foreach (DataRow dr in table.Select(propName + "='" + escapeFilterValue(propValue) + "'"))
                table.Rows.Remove(dr);
        }

        //restituisce il primo nome libero: prefisso + numero progressivo
        public string getNextName(int ot_type, string prefix)
        {
            return getNextName(ot_type, "Nome", prefix);
        }

        public string getNextName(int ot_type, string propName, string prefix)
        {
            // The search starts at the row count plus one and moves up until the name is free.
            // Example: with rows Pozzo1, Pozzo2 and Pozzo4, i starts at 4, finds Pozzo4 taken, and
            // returns Pozzo5.
            int i = getDataCount(ot_type) + 1;
            while (getDataCount(ot_type, propName, prefix + i.ToString()) > 0) i++;
            return prefix + i.ToString();
        }

        //primo nome libero tra più tipi che condividono i nomi (es. nodi di una rete)
        public string getNextName(int[] ot_types, string propName, string prefix)
        {
            int i = 1;
            // The starting number is 1 plus the row counts of all the given types added together,
            // and the loop then moves up until no type already uses the name.
            foreach (int ot_type in ot_types) i += getDataCount(ot_type);
            while (Array.Exists(ot_types, t => getDataCount(t, propName, prefix + i.ToString()) > 0)) i++;
            return prefix + i.ToString();
        }

        //LISTE DI VALORI PER LE COMBOBOX
        public string[] fillStringList(string[] list, int ot_type, string propName, bool bNotAssigned)
        {
            return fillStringList(list, ot_type, propName, "", bNotAssigned);
        }

        public string[] fillStringList(string[] list, int ot_type, string propName, string filterPropName, string filterPropValue, bool bNotAssigned)
        {
            return fillStringList(list, ot_type, propName, filterPropName + "='" + escapeFilterValue(filterPropValue) + "'", bNotAssigned);
        }

        public string[] fillStringList(string[] list, int ot_type, string propName, string filter, bool bNotAssigned)
        {
            // The list argument is always replaced by a new array, so its incoming contents are
            // ignored and the caller must use the returned array.
            csiDataRow[] rows = getCsiDataRowsFS(ot_type, filter, "");
            if (!bNotAssigned)
            {
                list = new string[rows.Length];
                for (int i = 1; i <= rows.Length; i++)
                    list[i - 1] = rows[i - 1].getS(propName);
            }
            else
            {
                // With bNotAssigned the array has one extra slot: index 0 holds the "(non
                // assegnato)" placeholder and the rows move up by one. Example: 2 matching rows
                // give a length of 3.
                list = new string[rows.Length + 1];
                list[0] = "(non assegnato)";
                for (int i = 1; i <= rows.Length; i++)
                    list[i] = rows[i - 1].getS(propName);
            }
            return list;
        }

        //STATISTICHE: numero, somma e media di una proprietà
        public double[] getStatisticData(int ot_type, string propName)
        {
            return getStatisticData(ot_type, propName, "");
        }

        public double[] getStatisticData(int ot_type, string propName, string filter)
        {
            // The result is [count, sum, mean] over the matching rows. Example: values 2, 4 and 9
            // give [3, 15, 5].
            double[] array = new double[3];
            csiDataRow[] rows = getCsiDataRowsFS(ot_type, filter, "");
            double sum = 0.0;
            foreach (csiDataRow dr in rows)
                sum += dr.getD(propName);
            array[0] = rows.Length;
            array[1] = sum;
            // When no row matches, the mean keeps the array's default of 0 rather than dividing by
            // zero.
            if (rows.Length != 0)
                array[2] = sum / rows.Length;
            return array;
        }

        public double[] getStatisticData(int ot_type, string propName, string filterPropName, string filterPropValue)
        {
            return getStatisticData(ot_type, propName, filterPropName + "='" + escapeFilterValue(filterPropValue) + "'");
        }

        public double[] getStatisticData(int ot_type, string propName, string filterPropName1, string filterPropValue1, string filterPropName2, string filterPropValue2)
        {
            return getStatisticData(ot_type, propName, filterPropName1 + "='" + escapeFilterValue(filterPropValue1) + "' AND " + filterPropName2 + "='" + escapeFilterValue(filterPropValue2) + "'");
        }

        public double[] getStatisticData(int ot_type, string propName, string filterPropName1, string filterPropValue1, string filterPropName2, string filterPropValue2, string filterPropName3, string filterPropValue3)
        {
            return getStatisticData(ot_type, propName, filterPropName1 + "='" + escapeFilterValue(filterPropValue1) + "' AND " + filterPropName2 + "='" + escapeFilterValue(filterPropValue2) + "' AND " + filterPropName3 + "='" + escapeFilterValue(filterPropValue3) + "'");
        }

        //ARCHIVI: tipo "" = qualunque archivio
        public bool isArchivio(string tipo)
        {
            // A null or empty tArchivio means the component is not an archive, whatever tipo is
            // asked for.
            if (string.IsNullOrEmpty(tArchivio)) return false;
            // An empty tipo matches any archive type; otherwise the names are compared without
            // regard to case.
            if (tipo.Equals("")) return true;
            return tArchivio.Equals(tipo, StringComparison.OrdinalIgnoreCase);
        }
    }
}
