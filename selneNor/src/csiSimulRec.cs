/*
 * Holds simulation records and imports them from a text file. Each record has a date, a time text,
 * a link, a variable name and a value, all stored through the base object's named variables.
 * loadExternalData reads the file line by line and splits each line into two or three fields. It
 * adds one record for each line after which the time, link, variable and value are all non-empty.
 * add builds a single record from given values. Both paths call createDataRow, setDefault, the
 * setters and then addNewObject, in that order.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;

namespace selneNor
{
    public class csiSimulRec : csiObject
    {
        /// <summary>
        /// Unlike the indexed constructor, this one does not run init, so the object is only bound
        /// to its component.
        /// </summary>
        public csiSimulRec(csiComponent component)
            : base(component, 0)
        {
        }

        public csiSimulRec(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "SimulRec";
        }

        public override string objectListName()
        {
            return "Registrazioni";
        }

        public override int csiType()
        {
            return (int)selneNor.csiTYPE.csiSimulRec;
        }

        public override int getIcon(int mode)
        {
            return 264;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            csiCheck e = csiCheck.getTrue();
            return e;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            return "File simulazione|*.simul";
        }

        /// <summary>
        /// Parses lines such as D-T;L7;P1=3.5, where D is a date text and fields may be separated
        /// by ';', spaces or tabs. The first field gives the date (text before the first '-',
        /// parsed with DateTime.Parse) and the time text (after it). The middle field, when
        /// present, is the link. The last field is split at the first '=' into variable and value,
        /// here P1 and 3.5. Parsed values carry over from one line to the next, and the method
        /// returns true once the file has been read.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            string data = "";
            DateTime ora = DateTime.Now;
            string sz_ora = "";
            string sz_Link = "";
            string _var = "";
            string _value = "";
            string _varvalue = "";

            StreamReader stream = new StreamReader(filename);
            string record = stream.ReadLine();
            while (!object.Equals(record, null))
            {
                record = record.Trim();
                // Blank lines and lines starting with '#' are skipped without touching any
                // carried-over value.
                if (record.Equals("") || record.StartsWith("#"))
                {
                    record = stream.ReadLine();
                    continue;
                }
                if (record.StartsWith("//"))
                {
                    record = stream.ReadLine();
                    continue;
                }
                // Because spaces also split fields, a variable=value pair containing a space
                // yields more than three fields, and the whole line is ignored.
                string[] line = record.Split(new char[] { ';', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if ((line.Length == 2) || (line.Length == 3))
                {
                    if (line.Length == 3)
                    {
                        if (!line[0].Equals("")) data = line[0];
                        if (!line[1].Equals("")) sz_Link = line[1];
                        if (!line[2].Equals("")) _varvalue = line[2];
                    }
                    else
                    {
                        // With two fields there is no link field, so sz_Link keeps the link of the
                        // last three-field line. Before any such line it is empty, and the check
                        // below drops the record.
                        if (!line[0].Equals("")) data = line[0];
                        if (!line[1].Equals("")) _varvalue = line[1];
                    }
                    // Without a '-', the whole first field becomes the time text, and ora keeps
                    // the date from the previous line, or the current time at the start.
                    int i = data.IndexOf('-');
                    if (i >= 0)
                    {
                        try
                        {
                            // A date part that DateTime.Parse rejects makes the whole line be
                            // skipped.
                            ora = DateTime.Parse(data.Substring(0, i));
                        }
                        catch
                        {
                            record = stream.ReadLine();
                            continue;
                        }
                        sz_ora = data.Substring(i + 1);
                    }
                    else
                        sz_ora = data;
                    // Without '=', variable and value are cleared, so the line adds nothing even
                    // if earlier lines had set them.
                    i = _varvalue.IndexOf('=');
                    if (i >= 0)
                    {
                        _var = _varvalue.Substring(0, i);
                        _value = _varvalue.Substring(i + 1);
                    }
                    else
                    {
                        _var = "";
                        _value = "";
                    }
                    if (!sz_ora.Equals("") && !sz_Link.Equals("") && !_var.Equals("") && !_value.Equals(""))
                    {
                        // Each accepted line fills the object the component returns for this type
                        // at index 0, not a fresh instance, and passes it to addNewObject.
                        selneNor.csiSimulRec current = (selneNor.csiSimulRec)this.component.getObject((int)selneNor.csiTYPE.csiSimulRec, 0);
                        current.createDataRow();
                        current.setDefault();
                        current.data = ora;
                        current.ora = sz_ora;
                        current.Link = sz_Link;
                        current.var = _var;
                        current.value = _value;
                        component.addNewObject(current);
                    }
                }
                record = stream.ReadLine();
            }
            stream.Close();
            return true;
        }


        /// <summary>
        /// Builds a record from the given values using the constructor that skips init, registers
        /// it with the component and returns it.
        /// </summary>
        public static csiSimulRec add(csiComponent component,
             DateTime _data, string _ora, string _link, string _var, string _value)
        {
            csiSimulRec current = new csiSimulRec(component);
            current.createDataRow();
            current.setDefault();
            current.data = _data;
            current.ora = _ora;
            current.Link = _link;
            current.var = _var;
            current.value = _value;
            
            component.addNewObject(current);
            return current;
        }


        /// <summary>
        /// Backed by the variable "data"; the property grid edits it with the DateTime editor.
        /// </summary>
        [Editor(typeof(System.ComponentModel.Design.DateTimeEditor), typeof(UITypeEditor))]
        public DateTime data
        {
            get
            {
                return getVarDateTime("data");
            }
            set
            {
                setVar("data", value);
            }
        }

        [Description("ora")]
        public string ora 
        {
            get
            {
                return getVarS("ora");
            }
            set
            {
                setVar("ora", value);
            }
        }

        [Browsable(true)]
        public string Link
        {
            get
            {
                return getVarS("Link");
            }
            set
            {
                setVar("Link", value);
            }
        }

        public string var
        {
            get
            {
                return getVarS("var");
            }
            set
            {
                setVar("var", value);
            }
        }

        public string value
        {
            get
            {
                return getVarS("value");
            }
            set
            {
                setVar("value", value);
            }
        }


    }
}
