/*
 * Moves objects of one type between text files and the component, driven by a section of
 * convert.ini in the component's etc path. The section is chosen by direction, object name and
 * file extension, and is loaded into the shared options map. The base class resolves positions @1,
 * @2 and so on to property names, so the read step must run before any position lookup. The text
 * subclass imports either separator-delimited rows, mapped by position, or NEW/END blocks of
 * name=value lines, adding each object. Export writes two header lines, then one delimited row per
 * object, with values resolved by csiParser.
 */
using System;
using System.IO;
using selneNor.core;
using System.Collections.Generic;
using selneNor;

namespace selneNor
{
    /// <summary>
    /// Oggetto base di conversione di formato dati
    /// </summary>
    public class csiConvert
    {
        /// <summary>
        /// Filled by readImportConvertInfo or readExportConvertInfo and read by
        /// getNamePropertyByPos, getWriteLine and the separator lookups, so one of the read methods
        /// must succeed before those run.
        /// </summary>
        public Dictionary<string, string> options;

        public csiComponent component;
        /// <summary>
        /// Costruttore dell'oggetto. E' sufficiente passare il componente che lo utilizza
        /// </summary>
        /// <param name="component"></param>
        public csiConvert(csiComponent component)
        {
            this.component = component;
        }

        public bool readImportConvertInfo(int ot_type,string ext)
        {
            string filename = component.getEtcPath() + "convert.ini";
            if (!File.Exists(filename)) return false;
            // Path.GetExtension keeps the dot, so a file named a.csv gives the key "Import." +
            // object name + ".csv".
            string key = "Import." + component.getObject(ot_type).objectName() + ext;
            IniFile ini = new IniFile();
            if (!ini.open(filename)) return false;
            options = ini.loadKeySection(key, "@");
            ini.close();
            // Returns false when the file is missing, cannot be opened or yields no section;
            // options then keeps whatever the failed load left.
            return (options != null);
        }
        public bool readExportConvertInfo(int ot_type,string ext)
        {
            string filename = component.getEtcPath() + "convert.ini";
            if (!File.Exists(filename)) return false;
            string key = "Export." + component.getObject(ot_type).objectName() + ext;
            IniFile ini = new IniFile();
            if (!ini.open(filename)) return false;
            options = ini.loadKeySection(key, "@");
            ini.close();
            if (options == null) return false;
            return true;
        }
        public string getNamePropertyByPos(int pos)
        {
            string s = "";
            // When the key is absent, TryGetValue sets s to null, so the caller gets null rather
            // than an empty string.
            options.TryGetValue("@" + pos, out s);
            return s;
        }
        public string[] getWriteLine()
        {
            List<string> l = new List<string>();
            // Collects names from @1 upward and stops at the first gap: with keys @1, @2 and @4
            // only two names are returned, and at most 1000 are read.
            for (int i = 1; i <= 1000; ++i)//io verifico solo 1000 sorgenti differenti
            {
                string s="";
                if (!options.TryGetValue("@" + i, out s))
                {
                    break;
                }
                else
                    l.Add(s);
            } 
            return l.ToArray();
        }
        /// <summary>
        /// Both base versions do nothing and return false, so each format must override them.
        /// </summary>
        public virtual bool Import(int ot_type, string filename) { return false; }
        public virtual bool Export(int ot_type, string filename) { return false; }    
    }
    /// <summary>
    /// Oggetto usato per esportare un qualsiasi oggetto csi in formato csv (comma-separator-value)
    /// </summary>
    /// <example>
    /// <code>
    /// string filename=Application.StartupPath+"\\temp.txt";
    /// csiConvertTxt m = new csiConvertTxt(this);
    /// m.Export(ot_type,filename);
    /// </code>
    /// </example>
    public class csiConvertTxt : csiConvert
    {
        public csiConvertTxt(csiComponent component) : base(component) { }
        public override bool Import(int ot_type ,string filename)
        {
            
            //lettura delle linee di formato dal file di configurazione
            if (!File.Exists(filename)) return false;
            // The format section depends on the file's extension as well as the object type.
            if (!readImportConvertInfo(ot_type,Path.GetExtension(filename))) return false;
            //start di lettura del file e di inserimento oggetti
            bool csiObj_read = false;
            csiObject csiObj = null;
            //la seguente istruzione può fare eccezione
            StreamReader dr = new StreamReader(filename);
            string[] values;
            string line = dr.ReadLine();
            int record = 0;//record elementi importati correttamente
            int error = 0;//record elementi non importati a causa di errori

            string separator = ";";
            // A failed TryGetValue nulls separator, so the default has to be assigned again.
            if (!options.TryGetValue("separator", out separator)) separator = ";";
            while (!object.Equals(line, null))
            {
                // Blank lines and lines starting with '#', such as the header written by Export,
                // are skipped.
                if (line.Equals("") || line[0] == '#')
                {
                    line = dr.ReadLine(); 
                    continue;
                }
                if (line.Equals("NEW"))
                {
                    // NEW starts a block; the lines up to END are name=value pairs for this one
                    // object.
                    csiObj = component.getObject(ot_type,0);
                    ((csiObject)csiObj).createDataRow();
                    ((csiObject)csiObj).setDefault();
                    csiObj_read = true;
                    line = dr.ReadLine();
                    continue;
                }//fine if NEW
                if (line.Equals("END") && csiObj != null)
                {
                    try
                    {
                        // The object adds itself; a failure counts as an error, and finally clears
                        // the block state so the following lines are read as rows again.
                        csiObj.add(csiObj);
                        // Shows the running count of imported records, for example "3" after the
                        // third one.
                        component.executeProcessLabel = (record + 1).ToString();
                        record++;
                    }
                    catch { error++; }
                    finally
                    {
                        csiObj = null;
                        csiObj_read = false;
                    }
                    line = dr.ReadLine();
                    continue;
                }//fine if END
                if (csiObj_read)
                {
                    values = line.Split('=');
                    // Only lines that split into exactly two parts are applied, so a value
                    // containing '=' is ignored.
                    if (values != null && values.Length == 2) csiObj.setImportProperty(values[0], values[1]);
                    line = dr.ReadLine();
                    continue;
                }//fine lettura sotto-parametri
                else
                {
                    // Field i of the row is written to the property named by @i.
                    values = line.Split(new string[] { separator }, StringSplitOptions.None);
                    try
                    {
                        csiObject csiObj2 = component.getObject(ot_type, 0);
                        csiObj2.createDataRow();
                        csiObj2.setDefault();
                        // Each field has its own try, so a bad field is left at its default and
                        // the object is still added; only a failure in creating or adding the
                        // object counts as an error.
                        for (int i = 1; i <= values.Length; i++)
                        {
                            try
                            {
                                string pty = getNamePropertyByPos(i);
                                string value = values[i - 1];
                                Type columnType = csiObj2.getPropertyType(pty);
                                // Positions with no mapped name or unknown properties are skipped.
                                if (columnType == null) continue;
                                else if (columnType.Name.Equals("Double"))
                                {
                                    csiObj2.setVarD(pty, ExtConvert.ToDouble(value));
                                }
                                else if (columnType.Name.Equals("DateTime"))
                                {
                                    csiObj2.setVar(pty, DateTime.Parse(value), false);
                                }
                                else if (columnType.Name.Equals("csiTipologia"))
                                {
                                    csiObj2.setVarS(pty, value);
                                }
                                else if (columnType.Name.Equals(@"point3D[]"))
                                {
                                    string[] coord = value.Split('|');
                                    // Coordinates come in triples separated by '|', and at least
                                    // two points are needed. For "1|2|3|4|5|6" the points are
                                    // (1,2) and (4,5); the third value of each triple is not used.
                                    if (coord.Length < 6 || (coord.Length % 3 != 0)) continue;
                                    point3D[] pts = new point3D[coord.Length / 3];
                                    int k = 0;
                                    for (int j = 1; j <= coord.Length; j += 3)
                                        pts[k++] = new point3D(Convert.ToDouble(coord[j - 1]), Convert.ToDouble(coord[j]));
                                    csiObj2.saveCoords(pts);
                                }
                                else csiObj2.setVarS(pty, value);
                            }
                            catch
                            {
                            }
                        }//fine for parametri oggetto
                        csiObj2.add(csiObj2);
                        component.executeProcessLabel = (record + 1).ToString();
                        record++;
                    }//fine try
                    catch
                    {
                        error++;
                    }//fine catch generica
                    finally
                    {
                        // Reading the next line in finally keeps the loop moving even when the
                        // record fails.
                        line = dr.ReadLine();
                    }
                }//fine lettura dati CSV   
            }
            dr.Close();
            // The import still returns true when records fail; the message only reports how many
            // were not loaded.
            if (error > 0)
                csiActionCommand.ShowMessage(component, this, error.ToString() + " elementi non caricati");
            return true;
        }//fine Import
        public override bool Export(int ot_type, string filename)
        {
            // Export needs an Export.<object name><extension> section, and the @n keys give both
            // the column order and the expressions to evaluate.
            if (!readExportConvertInfo(ot_type, Path.GetExtension(filename))) return false;
            string separator = ";";
            csiParser parser = new csiParser(component);
            if (!options.TryGetValue("separator", out separator)) separator = ";";
            StreamWriter dw = new StreamWriter(filename);
            csiObject[] list=component.getObjects(ot_type);
            if (list != null)
            {
                string[] p = getWriteLine();
                if (p != null && p.Length > 0)
                {
                    // The first header line names the object list, and the second lists the column
                    // expressions, each prefixed by '#' so that Import skips them.
                    dw.WriteLine("#EXPORT AUTOMATICO: " + list[0].objectListName());
                    dw.Write("#");
                    for (int i = 1; i <= p.Length; i++)
                    {
                        string s = p[i - 1];
                        dw.Write(s);
                        if (i < p.Length) dw.Write(separator);
                    }//fine for
                    dw.WriteLine("");
                    for (int i = 1; i <= list.Length; i++)
                    {
                        csiObject obj = list[i - 1];
                        for (int j = 1; j <= p.Length; j++)
                        {
                            string s = p[j - 1];
                            // The parser is pointed at the current object before each expression
                            // is evaluated.
                            parser.setObject(obj);
                            string sf = parser.parse_var(s);
                            // When parse_var returns text that still contains '[', the expression
                            // is evaluated again with parse_var2.
                            if (sf.Contains("[")) sf= parser.parse_var2(s);
                            // Semicolons in values become '|' whatever separator is configured.
                            sf = sf.Replace(";", "|");//perchè non ha senso scrivere su un file csv il separatore csv
                            dw.Write(sf);
                            if (j < p.Length) dw.Write(separator);
                        }//fine for
                        dw.WriteLine("");
                    }//fine for
                }//fine if p!=null
            }//fine if list!=null
            dw.Close();
            return true;

        }
    }//fine csiConvertTxt
}
