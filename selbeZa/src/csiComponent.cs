/*
 * Keeps a model as one DataTable per object type and provides the operations on it: statistics
 * over a numeric property, inserting, removing and copying objects, renumbering positions, SQL and
 * JSON text export, XML load and save, script import, per-type access rules, and lookup or
 * creation of anagrafica records. addNewObject is the single insert path used by the copy
 * routines, ReadXml, loadScript, Load and the anagrafica creators, and each object's 1-based index
 * is its row position, which removeObject depends on. Load binds the subcomponents, clears
 * csiDataSet, reads the XML with synchronization off, runs onLoad and then each subcomponent's
 * OnLoad, makes sure a file info record exists, applies the ".default" file and finally resets the
 * modified state. Save and Save(string) write csiDataSet and clear every table's bModified flag.
 * The accessObjects and accessSchema dictionaries hold the insert, delete and modify rules and the
 * allowed child types, both keyed by type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Xml;

namespace selbeZa
{
    public partial class csiComponent : core.IComponent
    {
        /// <summary>
        /// Returns five slots: [count, sum, mean, min, max] of propName over every row of the type.
        /// For values 3, 7 and 2 the result is [3, 12, 4, 2, 7]. With no rows it returns [0, 0, 0,
        /// 1E+09, -1E+09], so callers must check slot 0 before trusting min and max.
        /// </summary>
        public double[] getStatisticData2(int ot_type, string propName)
        {
            double[] array = new double[5];
            csiDataRow[] csiDataRows = getCsiDataRows(ot_type);
            double num = 0.0;
            double num2 = 0.0;
            // These starting values survive only when there are no rows. Otherwise both are
            // replaced with the first row's value just below.
            double num3 = 1E+09;
            double num4 = -1E+09;
            if (csiDataRows.Length != 0)
            {
                // Starting from a real value keeps min and max correct even when every value lies
                // outside ±1E+09.
                num3 = csiDataRows[0].getD(propName);
                num4 = num3;
            }
            // The loop is 1-based and reads row i-1, so the first row is visited again. Doing so
            // does not change the sum, the minimum or the maximum.
            for (int i = 1; i <= csiDataRows.Length; i++)
            {
                csiDataRow csiDataRow = csiDataRows[i - 1];
                num2 = csiDataRow.getD(propName);
                // checked only affects integer arithmetic, so this double addition never throws.
                // An oversized total becomes infinity.
                num = checked(num + num2);
                if (num2 < num3)
                {
                    num3 = num2;
                }
                if (num2 > num4)
                {
                    num4 = num2;
                }
            }
            array[0] = csiDataRows.Length;
            array[1] = num;
            if (csiDataRows.Length != 0)
            {
                // The mean is computed only when rows exist. On empty input the slot keeps the
                // array's default 0 instead of becoming 0/0 = NaN.
                array[2] = num / csiDataRows.Length;
            }
            array[3] = num3;
            array[4] = num4;
            return array;
        }

        /// <summary>
        /// Filtered variant that returns only [count, sum, mean]. Rows are chosen by getCsiDataRows
        /// with a single property/value pair. If two matching rows have values 4 and 6, the result
        /// is [2, 10, 5], and with no match it is [0, 0, 0].
        /// </summary>
        public double[] getStatisticData2(int ot_type, string propName, string FilterPropName, string FilterPropValue)
        {
            double[] array = new double[3];
            csiDataRow[] csiDataRows = getCsiDataRows(ot_type, FilterPropName, FilterPropValue);
            double num = 0.0;
            double num2 = 0.0;
            for (int i = 1; i <= csiDataRows.Length; i++)
            {
                csiDataRow csiDataRow = csiDataRows[i - 1];
                num2 = csiDataRow.getD(propName);
                num = checked(num + num2);
            }
            array[0] = csiDataRows.Length;
            array[1] = num;
            if (csiDataRows.Length != 0)
            {
                array[2] = num / csiDataRows.Length;
            }
            return array;
        }

        /// <summary>
        /// Same three-slot result as the previous overload, but rows come from getCsiDataRowsFS
        /// with a free filter string and an empty third argument.
        /// </summary>
        public double[] getStatisticData2(int ot_type, string propName, string Filter)
        {
            double[] array = new double[3];
            csiDataRow[] csiDataRowsFS = getCsiDataRowsFS(ot_type, Filter, "");
            double num = 0.0;
            double num2 = 0.0;
            for (int i = 1; i <= csiDataRowsFS.Length; i++)
            {
                csiDataRow csiDataRow = csiDataRowsFS[i - 1];
                num2 = csiDataRow.getD(propName);
                num = checked(num + num2);
            }
            array[0] = csiDataRowsFS.Length;
            array[1] = num;
            if (csiDataRowsFS.Length != 0)
            {
                array[2] = num / csiDataRowsFS.Length;
            }
            return array;
        }

        /// <summary>
        /// Returns how many items were removed. It returns 0 when no object of the type has that
        /// ID. Otherwise the count is onRemoving's return value plus 1 for the deleted row. The
        /// OnRemovingObject hook and onRemoving both run before the row is touched.
        /// </summary>
        public virtual int removeObject(int ot_type, int objID)
        {
            int num = 0;
            csiObject @object = getObject(ot_type, "ID", objID.ToString());
            if (object.Equals(@object, null))
            {
                return num;
            }
            OnRemovingObject(ot_type, @object);
            // The value returned by the object's own removal step is added to the total reported
            // to the caller.
            num = checked(num + @object.onRemoving());
            DataTable dataTable = getDataSet(ot_type).Tables[@object.objectName()];
            // index is 1-based. addNewObject sets it to Rows.Count right after the add, so the row
            // at position n-1 has index n. The row is found by position, not by ID.
            DataRow dataRow = dataTable.Rows[checked(@object.index - 1)];
            if (dataRow != null)
            {
                csiDataTable obj = (csiDataTable)dataTable;
                // The table is given the ID of the row about to be deleted, just as addNewObject
                // gives it the ID of the row being added.
                int iD = (int)dataRow["ID"];
                obj.ID = iD;
                try
                {
                    // If Delete throws, the count gathered so far is returned: no +1, no modified
                    // flag and no territory refresh.
                    dataRow.Delete();
                }
                catch
                {
                    return num;
                }
                num = checked(num + 1);
                // The table is flagged as modified only when the object reports that removing it
                // changes the model.
                if (@object.modifyModelOnRemove())
                {
                    ((csiDataTable)dataTable).bModified = true;
                }
            }
            // Removing a csiPuntoTopografico or a type 611 object makes the territory rebuild its
            // points. This runs even when no row was deleted above.
            if (ot_type == csiPuntoTopografico.CSI_TYPE || ot_type == 611)
            {
                csiTerritorio territorio = getTerritorio();
                if (territorio != null)
                {
                    territorio.createPoints();
                }
            }
            return num;
        }

        /// <summary>
        /// Deletes every row whose column equals the value and returns how many were deleted.
        /// Single quotes in the value are doubled for the DataTable expression syntax, so O'K
        /// becomes Nome='O''K'. propName goes into the expression as given. A malformed expression
        /// makes Select throw, and the method then returns 0.
        /// </summary>
        public virtual int removeObjects(int ot_type, string propName, string propValue)
        {
            int num = 0;
            DataTable dataTable = getDataTable(ot_type);
            if (object.Equals(dataTable, null))
            {
                return num;
            }
            DataRow[] array = null;
            try
            {
                array = dataTable.Select(propName + "='" + (propValue ?? "").Replace("'", "''") + "'");
            }
            catch
            {
                return num;
            }
            if (!object.Equals(array, null) && (array.Length != 0))
            {
                DataRow[] array2 = array;
                foreach (DataRow dataRow in array2)
                {
                    // Select returns a separate array, so deleting while iterating does not
                    // disturb the loop. Rows added since the last AcceptChanges are removed
                    // outright, and the others are only marked Deleted.
                    dataRow.Delete();
                    num = checked(num + 1);
                }
                // A prototype object of the type is used here only to ask whether removals modify
                // the model.
                if (getObject(ot_type).modifyModelOnRemove())
                {
                    ((csiDataTable)dataTable).bModified = true;
                }
            }
            return num;
        }

        /// <summary>
        /// Same as the single-condition overload, joined with AND. For example, Padre='A' AND
        /// Tipo='B'; both values are quote-escaped.
        /// </summary>
        public virtual int removeObjects(int ot_type, string propName, string propValue, string propName2, string propValue2)
        {
            int num = 0;
            DataTable dataTable = getDataTable(ot_type);
            if (object.Equals(dataTable, null))
            {
                return num;
            }
            DataRow[] array = null;
            try
            {
                array = dataTable.Select(propName + "='" + (propValue ?? "").Replace("'", "''") + "' AND " + propName2 + "='" + (propValue2 ?? "").Replace("'", "''") + "'");
            }
            catch
            {
                return num;
            }
            if (!object.Equals(array, null) && (array.Length != 0))
            {
                DataRow[] array2 = array;
                foreach (DataRow dataRow in array2)
                {
                    dataRow.Delete();
                    num = checked(num + 1);
                }
                if (getObject(ot_type).modifyModelOnRemove())
                {
                    ((csiDataTable)dataTable).bModified = true;
                }
            }
            return num;
        }

        /// <summary>
        /// Copies the objects whose propName equals propValue so that they hang under objDest. Each
        /// clone gets a fresh name, its propName is repointed to objDest's Nome, and it is inserted
        /// with addNewObject, so the create action runs for every clone.
        /// </summary>
        public virtual void copyChildrenObjects(csiObject objDest, int ot_type, string propName, string propValue)
        {
            csiObject[] objects = getObjects(ot_type, propName, propValue);
            if (!object.Equals(objects, null))
            {
                csiObject[] array = objects;
                foreach (csiObject csiObject in array)
                {
                    csiObject csiObject2 = csiObject.clone();
                    // A new name is requested for each clone just before that clone is inserted,
                    // after the previous clone has already been added.
                    csiObject2.setVar("Nome", getNextName(ot_type, ""));
                    csiObject2.setVar(propName, objDest.getVar("Nome"));
                    addNewObject(csiObject2);
                }
            }
        }

        /// <summary>
        /// Two-condition version. Only the first property is repointed to objDest's Nome; the
        /// second filter property keeps the value copied from the source.
        /// </summary>
        public virtual void copyChildrenObjects(csiObject objDest, int ot_type, string propName, string propValue, string propName2, string propValue2)
        {
            csiObject[] objects = getObjects(ot_type, propName, propValue, propName2, propValue2, false);
            if (!object.Equals(objects, null))
            {
                csiObject[] array = objects;
                foreach (csiObject csiObject in array)
                {
                    csiObject csiObject2 = csiObject.clone();
                    csiObject2.setVar("Nome", getNextName(ot_type, ""));
                    csiObject2.setVar(propName, objDest.getVar("Nome"));
                    addNewObject(csiObject2);
                }
            }
        }

        /// <summary>
        /// Scans all objects of the type and copies those whose parent equals linkName. Each copy
        /// gets a fresh name and a parent set to objDest.getLink(), so link values identify parents
        /// here rather than the Nome used by copyChildrenObjects.
        /// </summary>
        public virtual void copyParentObjects(csiObject objDest, int ot_type, string linkName)
        {
            csiObject[] objects = getObjects(ot_type);
            if (!object.Equals(objects, null))
            {
                csiObject[] array = objects;
                foreach (csiObject csiObject in array)
                {
                    if (csiObject.parent.Equals(linkName))
                    {
                        csiObject csiObject2 = csiObject.clone();
                        csiObject2.setVar("Nome", getNextName(ot_type, ""));
                        csiObject2.setVar("parent", objDest.getLink());
                        addNewObject(csiObject2);
                    }
                }
            }
        }

        /// <summary>
        /// The default is a normal insert (bLoad false), so the create action and the territory
        /// refresh run.
        /// </summary>
        public virtual bool addNewObject(csiObject csiObj)
        {
            return addNewObject(csiObj, false);
        }

        public virtual bool addNewObject(csiObject csiObj, bool bLoad)
        {
            int num = csiObj.csiType();
            DataTable dataTable = getDataTable(num);
            if (object.Equals(dataTable, null))
            {
                throw new Exception("Impossibile aggiungere l'oggetto [" + csiObj.objectName() + "]");
            }

            try
            {
                csiDataTable obj = (csiDataTable)dataTable;
                int iD = csiObj.ID;
                obj.ID = iD;
                // DataRowCollection.Add throws on a unique-constraint violation or when the row
                // already belongs to a table. Either case lands in the catch below and turns into
                // false.
                dataTable.Rows.Add(csiObj.getDataRow());

                if (csiObj.modifyModelOnInsert())
                {
                    ((csiDataTable)dataTable).bModified = true;
                }
            } catch (Exception ex)
            {
                csiActionCommand.ShowMessage(this, this, "Impossibile aggiungere l'oggetto [" + csiObj.objectName() + "]: " + ex.Message);
                return false;
            }

            // Rows.Count still includes rows marked Deleted but not yet accepted, so this stays
            // the physical position that removeObject uses to find the row.
            csiObj.index = dataTable.Rows.Count;
            if (!bLoad)
            {
                csiObj.ExecuteAction(this, 99, 0, 0, "@create");

                if (num == 523 || num == 611)
                {
                    csiTerritorio territorio = getTerritorio();
                    if (territorio != null)
                    {
                        territorio.createPoints();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Fills in missing positions among the filtered objects, in the order getObjects returns
        /// them. A Pos of 0 becomes the previous Pos plus 1, and nonzero positions are kept. For
        /// example, 0, 10, 0, 0 becomes 1, 10, 11, 12.
        /// </summary>
        public void initLogicalPos(int ot_type, string filter)
        {
            int num = 0;
            csiObject[] objects = getObjects(ot_type, filter);
            if (objects != null)
            {
                csiObject[] array = objects;
                foreach (csiObject csiObject in array)
                {
                    if (checked(csiObject.Pos == 0))
                    {
                        csiObject.Pos = checked(num + 1);
                    }

                    num = csiObject.Pos;
                }
            }
        }

        /// <summary>
        /// Renumbers every row of the type by its current Pos order to 5, 10, 15, and so on. Rows
        /// with Pos 3, 1 and 8 are sorted to 1, 3, 8 and become 5, 10, 15. The gap of 5 leaves room
        /// to place an object between two neighbours.
        /// </summary>
        public void initLogicalPos(int ot_type)
        {
            DataTable dataTable = getDataTable(ot_type);
            DataRow[] array = dataTable.Select("", "Pos");
            if (array != null)
            {
                for (int i = 1; i <= array.Length; i = checked(i + 1))
                {
                    DataRow dataRow = array[checked(i - 1)];
                    dataRow["Pos"] = checked(i * 5);
                }
            }
        }

        /// <summary>
        /// Places the new object just before the existing one. Positions are renumbered first, so
        /// the existing Pos read afterwards is a multiple of 5 and Pos-1 falls between it and its
        /// predecessor. If the neighbours are at 10 and 15, the new object gets 14. The insert
        /// comes before setting Pos, so a failed add leaves no position change on the new object.
        /// </summary>
        public virtual bool insertNewObjectBefore(csiObject csiNewObj, csiObject csiExistObj)
        {
            initLogicalPos(csiNewObj.csiType());
            if (!addNewObject(csiNewObj))
            {
                return false;
            }

            csiNewObj.Pos = checked(csiExistObj.Pos - 1);
            return true;
        }

        /// <summary>
        /// Removes every row outright with Rows.Clear. No removal hooks run, no territory refresh
        /// happens and bModified is not set.
        /// </summary>
        public virtual void clearObjects(int ot_type)
        {
            DataTable dataTable = getDataTable(ot_type);
            dataTable.Rows.Clear();
        }

        /// <summary>
        /// Builds a CREATE TABLE statement from the type's reflected properties. Archive types, or
        /// types without properties, yield "". ID becomes INTEGER PRIMARY KEY AUTOINCREMENT,
        /// strings become TEXT, Int16/Int32/Boolean become INTEGER, Single/Double become REAL, and
        /// any other type, such as DateTime or Int64, falls back to TEXT.
        /// </summary>
        public string SQLCreate(int ot_type)
        {
            csiObject @object = getObject(ot_type);
            if (@object.isArchivio())
            {
                return "";
            }

            PropertyInfo[] properties = @object.getProperties();
            if (object.Equals(properties, null) || (properties.Length == 0))
            {
                return "";
            }

            string text = "";
            PropertyInfo[] array = properties;
            int num = 0;
            PropertyInfo pInfo;
            while (num < array.Length)
            {
                pInfo = array[num];
                string text2 = "TEXT";
                // Types are matched by the suffix of their full name, so System.Int32 matches
                // Int32 while System.Int64 matches none of the tests and stays TEXT.
                if (pInfo.Name.Equals("ID")) text2 = "INTEGER PRIMARY KEY AUTOINCREMENT";
                else if (pInfo.PropertyType.FullName.EndsWith("String")) text2 = "TEXT";
                else if (pInfo.PropertyType.FullName.EndsWith("Int16") || pInfo.PropertyType.FullName.EndsWith("Int32")) text2 = "INTEGER";
                else if (pInfo.PropertyType.FullName.EndsWith("Float") || pInfo.PropertyType.FullName.EndsWith("Single") || pInfo.PropertyType.FullName.EndsWith("Double")) text2 = "REAL";
                else if (pInfo.PropertyType.FullName.EndsWith("Boolean")) text2 = "INTEGER";
                // Only the first column is written without a leading comma and newline.
                if (text.Equals(""))
                {
                    text = text + "`" + pInfo.Name + "` " + text2;
                }
                else
                {
                    text = text + ",\n`" + pInfo.Name + "` " + text2;
                }

                checked { num++; }
            }

            // For properties ID and Nome on type T the result is CREATE TABLE `T` (\n`ID` INTEGER
            // PRIMARY KEY AUTOINCREMENT,\n`Nome` TEXT);
            return "CREATE TABLE `" + @object.objectName() + "` (\n" + text + ");";
        }

        /// <summary>
        /// Builds one INSERT for the object, with columns in getProperties order and values from
        /// getVarS. Text, DateTime and other types are double-quoted with inner double quotes
        /// doubled, Int types are written bare, and Boolean becomes 1 or 0. With Nome a"b and Pos 3
        /// this gives INSERT INTO `T` (`Nome`,`Pos`) VALUES ("a""b",3);
        /// </summary>
        public string SQLInsert(csiObject obj)
        {
            string str = "";
            PropertyInfo[] properties = obj.getProperties();
            if (object.Equals(properties, null) || (properties.Length == 0))
            {
                return "";
            }

            string text = "";
            string text2 = "";
            PropertyInfo[] array = properties;
            foreach (PropertyInfo pInfo in array)
            {
                if (text.Equals(""))
                {
                    text = text + "`" + pInfo.Name + "`";
                }
                else
                {
                    text = text + ",`" + pInfo.Name + "`";
                }

                str = "";
                string varS = obj.getVarS(pInfo.Name);
                string escaped = (varS ?? "").Replace("\"", "\"\"");
                // These tests use the short type name with StartsWith, so Int16, Int32 and Int64
                // are all written bare. Double reaches the final quoted branch, unlike in
                // SQLFieldsValues.
                if (pInfo.PropertyType.Name.StartsWith("String"))
                {
                    str = "\"" + escaped + "\"";
                }
                else if (pInfo.PropertyType.Name.StartsWith("DateTime"))
                {
                    str = "\"" + escaped + "\"";
                }
                else if (pInfo.PropertyType.Name.StartsWith("Int"))
                {
                    str = varS;
                }
                else if (pInfo.PropertyType.FullName.EndsWith("Boolean"))
                {
                    // Only the exact text "True" maps to 1; every other value maps to 0.
                    str = ((!varS.Equals("True")) ? "0" : "1");
                }
                else
                {
                    str = "\"" + escaped + "\"";
                }

                // An empty result becomes 0. This can only come from a bare Int value, because
                // quoted results always contain their quotes, so an empty string is written as "".
                if (str.Equals(""))
                {
                    str = "0";
                }

                if (text2.Equals(""))
                {
                    text2 += str;
                }
                else
                {
                    text2 = text2 + "," + str;
                }
            }

            return "INSERT INTO `" + obj.objectName() + "` (" + text + ") VALUES (" + text2 + ");";
        }

        /// <summary>
        /// Returns a pair [column list, value list] built with single quotes, with inner single
        /// quotes doubled. Double, Int16 and Int32 are written bare and Boolean becomes 1 or 0. It
        /// returns null when the type has no properties. With Nome O'K and Pos 3 the pair is
        /// "'Nome','Pos'" and "'O''K',3".
        /// </summary>
        public string[] SQLFieldsValues(csiObject obj)
        {
            string str = "";
            PropertyInfo[] properties = obj.getProperties();
            if (object.Equals(properties, null) || (properties.Length == 0))
            {
                return null;
            }

            string text = "";
            string text2 = "";
            PropertyInfo[] array = properties;
            foreach (PropertyInfo pInfo in array)
            {
                if (text.Equals(""))
                {
                    text = text + "'" + pInfo.Name + "'";
                }
                else
                {
                    text = text + ",'" + pInfo.Name + "'";
                }

                str = "";
                string varS = obj.getVarS(pInfo.Name);
                string escaped = (varS ?? "").Replace("'", "''");
                if (pInfo.PropertyType.FullName.EndsWith("String"))
                {
                    str = "'" + escaped + "'";
                }
                else if (pInfo.PropertyType.FullName.EndsWith("DateTime"))
                {
                    str = "'" + escaped + "'";
                }
                else if (pInfo.PropertyType.FullName.EndsWith("Double"))
                {
                    str = varS;
                }
                else if (pInfo.PropertyType.FullName.EndsWith("Int16") || pInfo.PropertyType.FullName.EndsWith("Int32"))
                {
                    str = varS;
                }
                else if (pInfo.PropertyType.FullName.EndsWith("Boolean"))
                {
                    str = ((!varS.Equals("True")) ? "0" : "1");
                }
                else
                {
                    str = "'" + escaped + "'";
                }

                if (str.Equals(""))
                {
                    str = "0";
                }

                if (text2.Equals(""))
                {
                    text2 += str;
                }
                else
                {
                    text2 = text2 + "," + str;
                }
            }

            return new string[2]
            {
            text,
            text2
            };
        }

        /// <summary>
        /// Sets the "selected" column to false in every row. Tables without that column, and types
        /// without a table, are left alone.
        /// </summary>
        public void resetSelectedData(int ot_type)
        {
            DataTable dataTable = getDataTable(ot_type);
            if (object.Equals(dataTable, null))
            {
                return;
            }

            int num = dataTable.Columns.IndexOf("selected");
            if (checked(num >= 0))
            {
                DataRowCollection rows = dataTable.Rows;
                int num2 = 0;
                int count = rows.Count;
                while (num2 < count)
                {
                    DataRow dataRow = rows[num2];
                    dataRow[num] = false;
                    checked { num2++; }
                }
            }
        }

        /// <summary>
        /// Writes the CREATE statements for every registered type, and then INSERT statements for
        /// every non-archive object of every type except 108. The writer is closed at the end, so
        /// the caller cannot keep using it afterwards.
        /// </summary>
        public void ExportSQL(TextWriter writer, bool bSchema, bool bData)
        {
            if (bSchema)
            {
                Dictionary<int, csiObject>.KeyCollection keys = csiObjects.Keys;
                foreach (int item in keys)
                {
                    // SQLCreate returns "" for archive types and for types without properties, and
                    // such types produce no line.
                    string str = SQLCreate(item);
                    if (str.Equals(""))
                    {
                        continue;
                    }

                    writer.WriteLine(str);
                }
            }

            if (bData)
            {
                Dictionary<int, csiObject>.KeyCollection keys = csiObjects.Keys;
                foreach (int num in keys)
                {
                    if (num == 108)
                    {
                        continue;
                    }

                    // A null result means there is nothing of this type to export.
                    csiObject[] objects = getObjects(num, false);
                    if (objects != null)
                    {
                        csiObject[] array = objects;
                        foreach (csiObject obj in array)
                        {
                            if (!obj.isArchivio())
                            {
                                string str = SQLInsert(obj);
                                if (!str.Equals(""))
                                {
                                    writer.WriteLine(str);
                                }
                            }
                        }
                    }
                }
            }

            writer.Close();
        }

        /// <summary>
        /// Reads the shared user data from edsPath\bin\&lt;appClass&gt;.user.xml when that file
        /// exists. On failure it rethrows a new exception that keeps only the file name and the
        /// message.
        /// </summary>
        public virtual void LoadShared()
        {
            string filename = "";
            try
            {
                filename = edsPath + "\\bin\\" + csiTaskManager.app.appClass + ".user.xml";
                if (File.Exists(filename))
                {
                    csiUserDataSet.ReadXml(filename);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Load(" + filename + ") " + ex.Message);
            }
        }

        /// <summary>
        /// Writes the shared user data to the same path LoadShared reads. Any failure is ignored so
        /// that Save can carry on.
        /// </summary>
        public virtual void SaveShared()
        {
            try
            {
                csiUserDataSet.WriteXml(edsPath + "\\bin\\" + csiTaskManager.app.appClass + ".user.xml");
            }
            catch
            {
            }
        }

        public virtual void Load(string filename)
        {
            Load(filename, false);
        }

        /// <summary>
        /// Parses the file and feeds it to ReadXml with synchronization switched off for the
        /// duration. Unlike Load, it does not clear csiDataSet or run the load hooks, so the
        /// objects are added to the data already present.
        /// </summary>
        public bool LoadXml(string filename)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(filename);
            setSyncronize(false);
            ReadXml(xmlDocument);
            setSyncronize(true);
            return true;
        }

        /// <summary>
        /// Loads a model file. Outside archives, user data named after the driver is read first,
        /// and a read error there is shown rather than thrown. The "comuni" archive replaces
        /// csiDataSet with a plain DataSet read directly from the XML. Everything else goes through
        /// ReadXml, after which the hooks, the file info record and the defaults are applied and
        /// the model is marked unmodified.
        /// </summary>
        public virtual void Load(string filename, bool bNew)
        {
            if (!isArchivio(""))
            {
                string text = edsPath + "\\bin\\" + getDriverName() + ".user.xml";
                if (File.Exists(text))
                {
                    try
                    {
                        csiUserDataSet.ReadXml(text);
                    }
                    catch (Exception ex)
                    {
                        csiActionCommand csiActionCommand = new csiActionCommand(this, this);
                        csiActionCommand.ShowError("Impossibile leggere il file: " + ex.Message);
                    }
                }
            }

            if (tArchivio.Equals("comuni"))
            {
                csiDataSet = new DataSet();
                XmlTextReader reader = new XmlTextReader(filename);
                try
                {
                    // With the resolver set to null, the reader does not fetch external DTDs or
                    // entities referenced by the file.
                    reader.XmlResolver = null;
                    XmlReadMode readXmlMode = csiDataSet.ReadXml(reader);
                }
                finally
                {
                    reader.Close();
                }
            }
            else
            {
                IEnumerator enumerator = default;
                try
                {
                    enumerator = subComponents.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        ISubComponent subComponent = (ISubComponent)enumerator.Current;
                        if (!object.Equals(subComponent, null))
                        {
                            // Subcomponents are bound before reading because ReadXml asks them for
                            // instances of types the component cannot create itself.
                            subComponent.setComponent(this);
                        }
                    }
                }
                finally
                {
                    switch (enumerator)
                    {
                        case IDisposable _:
                            (enumerator as IDisposable).Dispose();
                            break;
                    }
                }

                // Clearing first makes the file replace the current data rather than add to it.
                // This happens even when the XML read below is skipped.
                csiDataSet.Clear();
                // This is a substring test on the whole path, so any name containing ".db" or
                // ".sqlite" skips the XML read and leaves the tables empty.
                if (!filename.Contains(".db") && !filename.Contains(".sqlite"))
                {
                    try
                    {
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.Load(filename);
                        setSyncronize(false);
                        // bLoading stays true while the objects are read and is reset below for
                        // every path that reaches it.
                        bLoading = true;
                        ReadXml(xmlDocument);
                        setSyncronize(true);
                    }
                    catch (FormatException ex3)
                    {
                        throw new Exception("Load(" + filename + ") " + ex3.Message);
                    }
                    catch (ConstraintException)
                    {
                    }
                    catch (Exception ex4)
                    {
                        throw new Exception("Load(" + filename + ") " + ex4.Message);
                    }
                }
            }

            bLoading = false;
            // FileName is set before LoadDefault, because that method looks for FileName +
            // ".default" next to the loaded file.
            FileName = filename;

            // The component's own onLoad runs before every subcomponent's OnLoad.
            onLoad(bNew);
            IEnumerator enumerator2 = default;
            try
            {
                enumerator2 = subComponents.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    ISubComponent subComponent2 = (ISubComponent)enumerator2.Current;
                    if (!object.Equals(subComponent2, null))
                    {
                        subComponent2.OnLoad(bNew);
                    }
                }
            }
            finally
            {
                switch (enumerator2)
                {
                    case IDisposable _:
                        (enumerator2 as IDisposable).Dispose();
                        break;
                }
            }

            // A file without a file info record gets a new one. Its author is the current Windows
            // account name, its dominio is the driver name, and its appName is the first
            // subcomponent's text. It is added as a normal insert, so the create action runs.
            csiFileInfo fileInfo = getFileInfo();
            if (fileInfo == null)
            {
                csiFileInfo csiFileInfo = new csiFileInfo(this);
                csiFileInfo.createDataRow();
                csiFileInfo.setDefault();
                csiFileInfo.autore = WindowsIdentity.GetCurrent().Name;
                csiFileInfo.setVar("dominio", getDriverName());
                // Inserisco un nome di default x l'applicazione
                if (subComponents.Count > 0)
                {
                    csiFileInfo.setVar("appName", subComponents[0].ToString());
                }
                addNewObject(csiFileInfo);
            }
            else
            {
                // An existing record with an empty dominio is filled with the driver name.
                if (fileInfo.dominio.Equals("")) fileInfo.setVar("dominio", getDriverName());
            }

            LoadDefault();
            // Resetting the modified state comes last, so the file info record and the defaults
            // applied above do not leave a freshly loaded model marked as changed.
            setModified(false);
        }

        /// <summary>
        /// Saves under a new name. The dataset is written and the ".default" file of the old
        /// FileName is copied alongside the new file. The copy has to happen before FileName is
        /// reassigned, since it reads the old name. Views are then told about the save-as, modified
        /// flags are cleared and the views are cleared.
        /// </summary>
        public virtual void Save(string filename)
        {
            csiDataSet.WriteXml(filename);
            if (File.Exists(FileName + ".default"))
            {
                File.Copy(FileName + ".default", filename + ".default", true);
            }

            FileName = filename;
            IEnumerator enumerator = default;
            try
            {
                enumerator = views.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    IEdsView edsView = (IEdsView)enumerator.Current;
                    edsView.OnSaveAsProject();
                }
            }
            finally
            {
                switch (enumerator)
                {
                    case IDisposable _:
                        (enumerator as IDisposable).Dispose();
                        break;
                }
            }

            DataTableCollection tables = csiDataSet.Tables;
            int num = 0;
            int count = tables.Count;
            while (num < count)
            {
                // Every table is cast to csiDataTable, so all tables in csiDataSet are expected to
                // be of that class.
                csiDataTable csiDataTable = (csiDataTable)tables[num];
                csiDataTable.bModified = false;
                checked { num++; }
            }

            ClearViews();
        }

        /// <summary>
        /// Stamps appVersion "2021" into the file info and refreshes the open views. It then saves
        /// the shared user data and the ".default" file, and writes the dataset only when FileName
        /// is not empty. The modified flags are cleared afterwards, even if no dataset was written.
        /// </summary>
        public virtual void Save()
        {
            csiFileInfo fileInfo = getFileInfo();
            fileInfo.setVar("appVersion", "2021");
            createOpenViews();
            SaveShared();
            SaveDefault();
            if (FileName != "")
            {
                csiDataSet.WriteXml(FileName);
            }

            try
            {
                DataTableCollection tables = csiDataSet.Tables;
                int num = 0;
                int count = tables.Count;
                while (num < count)
                {
                    csiDataTable csiDataTable = (csiDataTable)tables[num];
                    csiDataTable.bModified = false;
                    checked { num++; }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes one element per registered type under a &lt;Default&gt; root, filled by
        /// createXMLNode on the type's prototype object, to FileName + ".default". If createXMLNode
        /// throws, the element is still appended, possibly incomplete.
        /// </summary>
        public virtual void SaveDefault()
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.CreateXmlDeclaration("1.0", "", "");
            XmlNode xmlNode = xmlDocument.CreateElement("Default");
            xmlDocument.AppendChild(xmlNode);
            Dictionary<int, csiObject>.KeyCollection keys = csiObjects.Keys;
            foreach (int key in keys)
            {
                csiObject @object = getObject(key);
                // IsSubclassOf is false for csiObject itself, so only derived types are written.
                if (@object.GetType().IsSubclassOf(Type.GetType("selbeZa.csiObject")))
                {
                    XmlNode xmlNode2 = xmlDocument.CreateElement(@object.objectName());
                    try
                    {
                        @object.createXMLNode(xmlDocument, xmlNode2);
                    }
                    catch
                    {
                    }

                    xmlNode.AppendChild(xmlNode2);
                }
            }
            xmlDocument.Save(FileName + ".default");
        }

        /// <summary>
        /// Applies the ".default" file written by SaveDefault. A missing or unparsable file returns
        /// quietly. For each type, the first Default/&lt;objectName&gt; node goes to that type's
        /// readXMLNode, and an error for one type does not stop the others.
        /// </summary>
        public virtual void LoadDefault()
        {
            if (!File.Exists(FileName + ".default"))
            {
                return;
            }

            XmlDocument xmlDocument = new XmlDocument();
            try
            {
                xmlDocument.Load(FileName + ".default");
            }
            catch
            {
                return;
            }

            Dictionary<int, csiObject>.KeyCollection keys = csiObjects.Keys;
            foreach (int key in keys)
            {
                csiObject @object = getObject(key);
                if (object.Equals(@object, null))
                {
                    continue;
                }

                try
                {
                    if (@object.GetType().IsSubclassOf(Type.GetType("selbeZa.csiObject")))
                    {
                        // SelectNodes returns an empty list rather than null when nothing matches,
                        // and index 0 of an empty list is null, so readXMLNode receives null for
                        // types with no saved node.
                        XmlNodeList xmlNodeList = xmlDocument.SelectNodes("Default/" + @object.objectName());
                        if (!object.Equals(xmlNodeList, null))
                        {
                            @object.readXMLNode(xmlDocument, xmlNodeList[0]);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes a JSON object with one array per type, limited to csiPuntoTopografico and type
        /// 127. Each array's key is objectListName. Objects whose toJson throws are left out, and
        /// the comma logic keeps the separators correct when that happens. For example: {"L": [
        /// {..} ,{..} ]}.
        /// </summary>
        public virtual void SaveAsJson(string filename)
        {
            StreamWriter sw = new StreamWriter(filename);
            try
            {
            sw.WriteLine("{");
            bool firstList = true;
            foreach (int key in csiObjects.Keys)
            {
                csiObject[] arr_obj = getObjects(key, false);
                if (arr_obj == null) continue;
                // The prototype at index 0 is used only to read the type and the list name.
                csiObject obj = getObject(key, 0);
                if (obj.csiType() != csiPuntoTopografico.CSI_TYPE && obj.csiType() != 127) continue;
                sw.WriteLine((firstList ? "" : ",") + "\"" + obj.objectListName() + "\": [");
                firstList = false;
                bool firstObj = true;
                foreach(csiObject csiObj in arr_obj)
                {
                    try
                    {
                        string str = csiObj.toJson() + " ";
                        sw.Write((firstObj ? "" : ",") + str);
                        firstObj = false;
                    } catch { }
                }
                sw.WriteLine("]");
            }
            sw.WriteLine("}");
            }
            finally
            {
                sw.Close();
            }
        }

        /// <summary>
        /// Default import hooks: no file mask and no import. Derived components override them.
        /// </summary>
        public virtual string importMask()
        {
            return "";
        }

        public virtual void importFrom(string filename, int mode)
        {
        }

        /// <summary>
        /// Runs a text script line by line. Only lines starting with # are used: the word up to the
        /// first space is the command, and the rest is split on ';'. Only ADD does anything. "#ADD
        /// T;1;2" creates an object of the type named T and calls setData with ["1","2"]. Finally a
        /// message shows how many objects were added.
        /// </summary>
        public void loadScript(string filename)
        {
            int num = 0;
            StreamReader streamReader = new StreamReader(filename);
            try
            {
            string text = null;
            while (!object.Equals(text = streamReader.ReadLine(), null))
            {
                text = text.Trim();
                if (!text.StartsWith("#"))
                {
                    continue;
                }

                // A # line without a space has no arguments and is skipped.
                int num2 = text.IndexOf(' ');
                if (num2 == -1)
                {
                    continue;
                }

                string text2 = text.Substring(1, num2 - 1);
                string str = text.Substring(num2 + 1);
                string[] array = str.Split(';');
                if (object.Equals(array, null))
                {
                    continue;
                }

                if (text2.Equals("ADD"))
                {
                    int csiTypeByName = getCsiTypeByName(array[0]);
                    if (csiTypeByName > 0)
                    {
                        csiObject @object = getObject(csiTypeByName, 0);
                        if (!object.Equals(@object, null))
                        {
                            // Everything after the type name is shifted down by one. Four fields
                            // give a three-element data array.
                            string[] array2 = new string[checked(array.Length - 1)];
                            for (int i = 2; i <= array.Length; i = checked(i + 1))
                            {
                                array2[checked(i - 2)] = array[checked(i - 1)];
                            }

                            // A fresh row with defaults is prepared before setData, so fields the
                            // script does not supply keep their default values.
                            @object.createDataRow();
                            @object.setDefault();
                            // Objects are inserted and counted only when setData accepts the
                            // values.
                            if (@object.setData(array2))
                            {
                                addNewObject(@object);
                                num = checked(num + 1);
                            }
                            else
                            {
                                @object = null;
                            }
                        }
                    }
                }
            }

            }
            finally
            {
                streamReader.Close();
            }
            csiActionCommand.ShowMessage(this, this, "Add(" + num + ")");
        }

        /// <summary>
        /// Writes the text to the file as it is, replacing any existing content.
        /// </summary>
        public void makeJsonFile(string filename, string JsonData)
        {
            StreamWriter streamWriter = new StreamWriter(filename);
            streamWriter.Write(JsonData);
            streamWriter.Close();
        }

        /// <summary>
        /// Appends ,\n"ListName": [ followed by each object's toJson separated by ",\n", and then
        /// \r\n]. The leading comma means the output must follow an existing JSON member. An empty
        /// PropName takes every object of the type. The same builder is returned for chaining.
        /// </summary>
        public StringBuilder childrenToJson(StringBuilder strJson, string ListName, int ot_type, string PropName, string valueName)
        {
            strJson.AppendLine(",");
            strJson.Append("\"" + ListName + "\": ");
            strJson.AppendLine("[");
            csiObject[] array;
            if (!PropName.Equals(""))
            {
                array = getObjects(ot_type, PropName, valueName);
            }
            else
            {
                array = getObjects(ot_type);
            }

            if (!object.Equals(array, null))
            {
                for (int i = 1; i <= array.Length; i = checked(i + 1))
                {
                    strJson.Append(array[checked(i - 1)].toJson());
                    if (i < array.Length)
                    {
                        strJson.AppendLine(",");
                    }
                }
            }
            strJson.Append("\r\n]");
            return strJson;
        }

        public virtual void ExportModelToJson()
        {
        }

        /// <summary>
        /// Only .xls and .xlsx names are handled, by passing the mode and file name to the main
        /// application's Excel export action. Any other extension does nothing.
        /// </summary>
        public virtual void Export(string filename, int mode)
        {
            if (filename.EndsWith(".xls") || filename.EndsWith(".xlsx"))
            {
                getMainApp().ExecuteAction(this, act_Export2Excel, mode, 0, filename);
            }
        }

        /// <summary>
        /// Reads a model whose root element must be named driver name + "DataSet". Each child
        /// element names a type. An instance comes from getObject or, failing that, from the first
        /// subcomponent that provides one. readXMLNode fills it and addNewObject inserts it in load
        /// mode. Problems with one element are shown and skipped, and the remaining elements are
        /// still read.
        /// </summary>
        public virtual void ReadXml(XmlDocument doc)
        {
            XmlNodeList xmlNodeList = doc.SelectNodes(getDriverName() + "DataSet");
            // Element names that do not resolve to a known type.
            List<string> list = new List<string>();
            // Names of known types for which neither the component nor any subcomponent produced
            // an instance.
            List<string> list2 = new List<string>();
            // Names of element types that were read and inserted.
            List<string> list3 = new List<string>();
            if (checked(xmlNodeList.Count == 1))
            {
                XmlNodeList childNodes = xmlNodeList[0].ChildNodes;
                foreach (XmlNode item in childNodes)
                {
                    int num = 0;
                    try
                    {
                        num = getCsiTypeByName(item.Name);
                    }
                    catch (Exception ex)
                    {
                        csiActionCommand.ShowMessage(this, this, "Errore registrazione tipo in " + item.Name + ": " + ex.Message);
                        continue;
                    }

                    // A value of 0 or less means the name is not a registered type.
                    if (num > 0)
                    {
                        csiObject csiObject = null;
                        try
                        {
                            csiObject = getObject(num, 0);
                        }
                        catch (Exception ex2)
                        {
                            csiActionCommand.ShowMessage(this, this, "Errore creazione istanza in " + item.Name + ": " + ex2.Message);
                            continue;
                        }

                        if (object.Equals(csiObject, null))
                        {
                            IEnumerator enumerator2 = default;
                            try
                            {
                                enumerator2 = subComponents.GetEnumerator();
                                while (enumerator2.MoveNext())
                                {
                                    ISubComponent subComponent = (ISubComponent)enumerator2.Current;
                                    if (!object.Equals(subComponent, null))
                                    {
                                        // Subcomponents are asked in list order, and the first one
                                        // to return an instance stops the search.
                                        csiObject = subComponent.getObject(num, 0, false);
                                        if (!object.Equals(csiObject, null))
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                switch (enumerator2)
                                {
                                    case IDisposable disposable2:
                                        disposable2.Dispose();
                                        break;
                                }
                            }
                        }

                        if (csiObject != null)
                        {
                            try
                            {
                                csiObject.readXMLNode(doc, item);
                            }
                            catch (Exception ex3)
                            {
                                csiActionCommand.ShowMessage(this, this, "Errore di lettura in " + csiObject.getLinkName() + ": " + ex3.Message);
                                continue;
                            }

                            try
                            {
                                // Load mode skips the create action and the territory rebuild for
                                // every element. A false return is not checked, so a failed insert
                                // still reaches the name bookkeeping below.
                                addNewObject(csiObject, true);
                            }
                            catch (Exception ex4)
                            {
                                csiActionCommand.ShowMessage(this, this, "Errore di inserimento in " + csiObject.getLinkName() + ": " + ex4.Message);
                                continue;
                            }

                            // A name is appended only when core.ExtStrings.indexOf returns 0 for
                            // it against the names collected so far.
                            if (core.ExtStrings.indexOf(item.Name, list3.ToArray()) == 0)
                            {
                                list3.Add(item.Name);
                            }
                        }
                        else if (core.ExtStrings.indexOf(item.Name, list2.ToArray()) == 0)
                        {
                            list2.Add(item.Name);
                        }
                    }
                    else if (core.ExtStrings.indexOf(item.Name, list.ToArray()) == 0)
                    {
                        list.Add(item.Name);
                    }
                }

                // Joins the unknown names with commas and shows a warning that saving will drop
                // those elements. For example, A and B become "A,B".
                if (checked(list.Count > 0))
                {
                    string str = "ATTENZIONE il modello caricato include tipi non riconosciuti nella presente applicazione. Salvando il progetto i relativi elementi verranno persi!\r\n";
                    string text = "";
                    int num2 = 1;
                    int num3 = list.Count;
                    while (true)
                    {
                        if (num2 <= num3)
                        {
                            text += list[checked(num2 - 1)];
                            if (num2 < list.Count)
                            {
                                text += ",";
                            }

                            checked { num2++; continue; }
                        }

                        str += text;
                        csiActionCommand.ShowMessage(this, this, str);
                        break;
                    }
                }

                // Unregistered classes are reported only as a count, not by name.
                if (list2.Count > 0)
                {
                    csiActionCommand.ShowMessage(this, this, "Classi non registrate: " + list2.Count);
                }
            }
            else
            {
                csiActionCommand.ShowMessage(this, this, "Modello non riconosciuto: " + getDriverName() + "DataSet");
            }
        }

        /// <summary>
        /// Keeps the directory and extension and swaps in the new base name. For example,
        /// C:\m\old.xml with "new" gives C:\m\new.xml.
        /// </summary>
        public static string ChangePathName(string filename, string newname)
        {
            string directoryName = Path.GetDirectoryName(filename);
            string extension = Path.GetExtension(filename);
            return directoryName + "\\" + newname + extension;
        }

        /// <summary>
        /// Copies the active model next to itself under the new name, overwriting any existing
        /// file. If a companion file named &lt;name&gt;.Territorio.dwg exists in the same folder,
        /// it is copied as well, with the name replaced by the new one. Any failure shows a message
        /// and returns false.
        /// </summary>
        public bool DuplicateModel(string newname)
        {
            string activeFileName = getActiveFileName(0);
            string activeFileName2 = getActiveFileName(2);
            string text = ChangePathName(activeFileName, newname);
            try
            {
                File.Copy(activeFileName, text, true);
                string text2 = ChangePathName(activeFileName, activeFileName2 + ".Territorio");
                text2 = Path.ChangeExtension(text2, "dwg");
                if (File.Exists(text2))
                {
                    string destFileName = text2.Replace(activeFileName2, newname);
                    File.Copy(text2, destFileName, true);
                }
            }
            catch
            {
                csiActionCommand.ShowMessage(this, this, "Impossibile creare il modello");
                return false;
            }
            return true;
        }

        /// <summary>
        /// There is one rule per type; a later call for the same type replaces the earlier rule.
        /// </summary>
        public void setAccessObject(csiObjectAccess accessObj)
        {
            accessObjects[accessObj.ot_type] = accessObj;
        }

        /// <summary>
        /// Types without a rule can always be inserted. With a rule, bNew must be true, and an nMax
        /// of -1 means no limit. Otherwise an insert is allowed only while the current count is
        /// below nMax: with nMax 3, a count of 2 allows it and a count of 3 refuses it.
        /// </summary>
        public bool canInsertNewObject(int ot_type)
        {
            if (accessObjects.TryGetValue(ot_type, out var value))
            {
                if (!value.bNew)
                {
                    return false;
                }

                if (!(value.nMax != -1 && value.nMax <= getDataCount(ot_type)))
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Types without a rule may always be deleted.
        /// </summary>
        public bool canDeleteObject(int ot_type)
        {
            if (accessObjects.TryGetValue(ot_type, out var value))
            {
                return value.bDelete;
            }

            return true;
        }

        /// <summary>
        /// Types without a rule may always be modified.
        /// </summary>
        public bool canModifyObject(int ot_type)
        {
            if (accessObjects.TryGetValue(ot_type, out var value))
            {
                return value.bModify;
            }

            return true;
        }

        /// <summary>
        /// Returns -1 when there is no rule, the same value canInsertNewObject treats as no limit.
        /// </summary>
        public int getNumMaxObjects(int ot_type)
        {
            if (accessObjects.TryGetValue(ot_type, out var value))
            {
                return value.nMax;
            }

            return -1;
        }

        /// <summary>
        /// Stores the list of child-type rules for a parent type, replacing any earlier list.
        /// </summary>
        public void setAccessObject(int ot_type, List<csiObjectAccess> accesslist)
        {
            accessSchema[ot_type] = accesslist;
        }

        /// <summary>
        /// Parses ';'-separated entries into csiObjectAccess rules and drops any entry that yields
        /// ot_type 0. The list is stored only when at least one entry is valid, so an empty or
        /// entirely invalid string leaves the existing list in place.
        /// </summary>
        public void setAccessObject(int ot_type, string accessString)
        {
            if (accessString.Equals(""))
            {
                return;
            }

            string[] array = accessString.Split(';');
            if (object.Equals(array, null) || (array.Length == 0))
            {
                return;
            }

            List<csiObjectAccess> list = new List<csiObjectAccess>();
            string[] array2 = array;
            foreach (string paramString in array2)
            {
                csiObjectAccess csiObjectAccess = new csiObjectAccess(paramString);
                if (csiObjectAccess.ot_type != 0)
                {
                    list.Add(csiObjectAccess);
                }
            }

            if (checked(list.Count > 0))
            {
                setAccessObject(ot_type, list);
            }
        }

        /// <summary>
        /// Returns null when the type has no list, unlike getAccessList.
        /// </summary>
        public List<csiObjectAccess> getAccessObject(int ot_type)
        {
            if (accessSchema.TryGetValue(ot_type, out var value))
            {
                return value;
            }

            return null;
        }

        /// <summary>
        /// Returns the first rule in the parent's list whose type is the child type. It returns
        /// null when the parent has no list or no rule matches.
        /// </summary>
        public csiObjectAccess getAccessChildObject(int ot_type, int ot_childtype)
        {
            if (accessSchema.TryGetValue(ot_type, out var value))
            {
                using (List<csiObjectAccess>.Enumerator enumerator = value.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        csiObjectAccess current = enumerator.Current;
                        if (current.ot_type == ot_childtype)
                        {
                            return current;
                        }
                    }
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// Asks each non-null subcomponent, in list order, to set up its access schema.
        /// </summary>
        public virtual void initializeAccessSchema(string schemaName)
        {
            IEnumerator enumerator = default;
            try
            {
                enumerator = subComponents.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ISubComponent subComponent = (ISubComponent)enumerator.Current;
                    if (!object.Equals(subComponent, null))
                    {
                        subComponent.initializeAccessSchema();
                    }
                }
            } finally
            {
                switch (enumerator)
                {
                    case IDisposable disposable:
                        disposable.Dispose();
                        break;
                }
            }
        }

        /// <summary>
        /// When the type has no list, a new empty list is returned without being stored, so adding
        /// to it registers nothing.
        /// </summary>
        public List<csiObjectAccess> getAccessList(int ot_type)
        {
            List<csiObjectAccess> value = null;
            if (accessSchema.ContainsKey(ot_type) == false)
            {
                return new List<csiObjectAccess>();
            }

            accessSchema.TryGetValue(ot_type, out value);
            return value;
        }

        /// <summary>
        /// Joins each rule's text with ';', the separator that setAccessObject(int, string) splits
        /// on. Two rules give "a;b", and a type without a list gives "".
        /// </summary>
        public string getStringAccessList(int ot_type)
        {
            List<csiObjectAccess> value = null;
            if (accessSchema.ContainsKey(ot_type) == false)
            {
                return "";
            }

            accessSchema.TryGetValue(ot_type, out value);
            string text = "";
            int num = 1;
            int count = value.Count;
            while (true)
            {
                if (num <= count)
                {
                    csiObjectAccess csiObjectAccess = value[checked(num - 1)];
                    if (num > 1)
                    {
                        text += ";";
                    }

                    text += csiObjectAccess.ToString();
                    checked { num++; continue; }
                }

                return text;
            }
        }

        public bool existAccessList(int ot_type)
        {
            return accessSchema.ContainsKey(ot_type);
        }

        /// <summary>
        /// Adds the rule only when the list has no rule for the same type. If one exists, the list
        /// is left as it is.
        /// </summary>
        public void checkObjectAccessList(List<csiObjectAccess> accesslist, csiObjectAccess obj)
        {
            IEnumerator enumerator = default;
            try
            {
                enumerator = accesslist.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    csiObjectAccess csiObjectAccess = (csiObjectAccess)enumerator.Current;
                    if (csiObjectAccess.ot_type == obj.ot_type)
                    {
                        return;
                    }
                }
            }
            finally
            {
                switch (enumerator)
                {
                    case IDisposable disposable:
                        disposable.Dispose();
                        break;
                }
            }

            accesslist.Add(obj);
        }

        /// <summary>
        /// Registers the list only for a type that has none yet. An existing list is kept, not
        /// merged.
        /// </summary>
        public void checkAccessList(int ot_type, List<csiObjectAccess> accesslist)
        {
            if (accessSchema.ContainsKey(ot_type) == false)
            {
                accessSchema.Add(ot_type, accesslist);
            }
        }

        /// <summary>
        /// Rebuilds the cached anagrafica string list, keyed by keyName, which falls back to Codice
        /// when empty.
        /// </summary>
        public void updateAnagrafica(string keyName, bool bNotAssigned)
        {
            if (keyName.Equals(""))
            {
                keyName = "Codice";
            }

            _ListofAnagrafica = fillStringList(_ListofAnagrafica, (int)csiTypes.CSI_ANAGRAFICA, keyName, bNotAssigned);
        }

        /// <summary>
        /// Ensures that a category with this Descrizione exists and creates it with defaults if
        /// not. Repeated calls add nothing more.
        /// </summary>
        public void checkCategoriaAnagrafica(string Descrizione)
        {
            csiCategoriaAnagrafica csiCategoriaAnagrafica =(csiCategoriaAnagrafica) getObject((int)csiTypes.CSI_CATEGORIA_ANAGRAFICA, "Descrizione", Descrizione);
            if (csiCategoriaAnagrafica == null)
            {
                csiCategoriaAnagrafica = new csiCategoriaAnagrafica(this);
                csiCategoriaAnagrafica.createDataRow();
                csiCategoriaAnagrafica.setDefault();
                csiCategoriaAnagrafica.Descrizione = Descrizione;
                addNewObject(csiCategoriaAnagrafica);
            }
        }

        /// <summary>
        /// Ensures the category exists, then returns the record with this Codice, creating it with
        /// the given Codice and Categoria when none exists. An existing record is returned
        /// unchanged, even if its Categoria differs.
        /// </summary>
        public csiAnagrafica createAnagrafica(string Categoria, string Codice)
        {
            checkCategoriaAnagrafica(Categoria);
            csiAnagrafica csiAnagrafica = (csiAnagrafica)getObject((int)csiTypes.CSI_ANAGRAFICA, "Codice", Codice);
            if (csiAnagrafica == null)
            {
                csiAnagrafica = new csiAnagrafica(this);
                csiAnagrafica.createDataRow();
                csiAnagrafica.setDefault();
                csiAnagrafica.Codice = Codice;
                csiAnagrafica.Categoria = Categoria;
                addNewObject(csiAnagrafica);
            }

            return csiAnagrafica;
        }

        /// <summary>
        /// Same as the previous overload, but a new record copies its fields from an. The record
        /// inserted is a new instance, not an itself, and an existing record with the same Codice
        /// is returned without copying.
        /// </summary>
        public csiAnagrafica createAnagrafica(csiAnagrafica an)
        {
            checkCategoriaAnagrafica(an.Categoria);
            csiAnagrafica csiAnagrafica = (csiAnagrafica)getObject((int)csiTypes.CSI_ANAGRAFICA, "Codice", an.Codice);
            if (csiAnagrafica == null)
            {
                csiAnagrafica = new csiAnagrafica(this);
                csiAnagrafica.createDataRow();
                csiAnagrafica.setDefault();
                csiAnagrafica.copyFrom(an);
                addNewObject(csiAnagrafica);
            }

            return csiAnagrafica;
        }

        /// <summary>
        /// Looks in the "anagrafica" base component first and falls back to cmpAnagrafica. It
        /// returns null when neither has the ID.
        /// </summary>
        public csiAnagrafica getAnagraficaByID(int ID)
        {
            csiAnagrafica csiAnagrafica = (csiAnagrafica)getCmpBase("anagrafica").getObject((int)csiTypes.CSI_ANAGRAFICA, ID);
            if (csiAnagrafica == null && cmpAnagrafica != null)
            {
                csiAnagrafica = (csiAnagrafica)cmpAnagrafica.getObject((int)csiTypes.CSI_ANAGRAFICA, ID);
            }

            return csiAnagrafica;
        }

        public csiAnagrafica getAnagraficaByCodice(string Codice)
        {
            // These three values are treated as no code and return null without any lookup.
            if ((Codice.Equals("") || Codice.Equals("0")) || Codice.Equals("(non assegnato)"))
            {
                return null;
            }

            csiAnagrafica csiAnagrafica = (csiAnagrafica)getCmpBase("anagrafica").getObject((int)csiTypes.CSI_ANAGRAFICA, "Codice", Codice);
            if (csiAnagrafica == null && cmpAnagrafica != null)
            {
                csiAnagrafica = (csiAnagrafica)cmpAnagrafica.getObject((int)csiTypes.CSI_ANAGRAFICA, "Codice", Codice);
            }

            return csiAnagrafica;
        }
    }
}
