/*
 * Keeps a named pattern as a fixed number of multipliers labelled c1, c2 and so on, stored
 * together in the "Pattern" field as values joined by ';'. init calls onChangeTipo, which calls
 * create to build a PatternCollection from the labels of getDescPattern and the stored values;
 * onExit writes the values back. Subclasses can change the count or the labels through the virtual
 * getNumPattern and getDescPattern. loadExternalData imports names and descriptions from a text
 * file, creating one new pattern for each usable line.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using selneNor.core;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.IO;


namespace selneNor
{
    public class csiPattern : csiObject
    {
        /// <summary>
        /// Only one type is offered; the Tipo getter passes it to getCheckString.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "Moltiplicatori" };
        /// <summary>
        /// Collection being edited; null until create runs, and replaced each time create runs.
        /// </summary>
        protected PatternCollection _pattern = null;

        public csiPattern(csiComponent component) : base(component) { }

        public csiPattern(csiComponent component, int index) : base(component, index)
        {
            this.init();
        }

        public override void init()
        {
            base.init();
            this.onChangeTipo();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "Pattern";
        }
        public override String objectListName()
        {
            return "Pattern";
        }
        public override int csiType()
        {
            return 157;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            if ((mode == checkMode.insert) && (this.component.getDataCount(this.csiType(), "Nome", this.Nome) > 0))
                return csiCheck.getFalse("Nome già utilizzato");
            else if (this.Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Enables file import for this object; the filter below limits the file dialog to
        /// ".pattern" files.
        /// </summary>
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {

            return "File pattern|*.pattern";
        }

        /// <summary>
        /// Reads a ';'-separated file of name and description pairs. Returns true once the whole
        /// file has been read; exceptions from reading or from creating objects propagate after the
        /// reader is closed.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            string nome = "";
            string desc = "";
            StreamReader sr = new StreamReader(filename);
            try
            {
            string linea = sr.ReadLine();
            // The first line is read and overwritten at once, so it never becomes a pattern; an
            // empty file leaves linea null and the loop does not run.
            linea = sr.ReadLine();
            while (!object.Equals(linea, null))
            {
                linea = linea.Trim();
                // Lines starting with "#" or "//" after trimming are ignored.
                if (linea.StartsWith("#") || linea.StartsWith("//")) 
                {
                }
                else {
                    string[] sep = linea.Split(';');
                    // Lines with fewer than two fields, including blank lines, are skipped.
                    if (sep.Length >= 2)
                    {
                        // An empty field keeps the value from an earlier line, so after "A;first"
                        // the line ";second" creates another pattern named A with description
                        // "second".
                        if (!sep[0].Equals("")) nome = sep[0];
                        if (!sep[1].Equals("")) desc = sep[1];
                        if (!nome.Equals("") && !desc.Equals(""))
                        {
                            // The number passed here matches csiType. The object obtained gets a
                            // fresh data row and defaults before its name and description are set
                            // and it is added to the component.
                            csiPattern pat = (csiPattern)this.component.getObject(157, 0);
                            pat.createDataRow();
                            pat.setDefault();
                            pat.Nome = nome;
                            pat.Descrizione = desc;
                            this.component.addNewObject(pat);
                        }
                    }
                }
                linea = sr.ReadLine();
            }
            }
            finally
            {
                // Closes the file on every path, including when an exception leaves the loop.
                sr.Close();
            }
            return true;
        }


        public void create()
        {
            // Rebuilds the collection from the stored text; edits made to the previous collection
            // and not yet written by onExit are dropped.
            _pattern = new PatternCollection(this.getDescPattern(), this.getVarS("Pattern"), ';');
        }

        public virtual void onChangeTipo()
        {
            // Called by init and by the Tipo setter, so a type change rebuilds the multipliers
            // from the stored values.
            this.create();
        }

        public virtual int getNumPattern()
        {
            // Default number of multipliers; it decides how many entries the collection has.
            return 10;
        }

        /// <summary>
        /// Generates one label per multiplier: with 3 the result is "c1", "c2", "c3".
        /// </summary>
        public virtual String[] getDescPattern()
        {
            int np = this.getNumPattern();
            List<String> l = new List<String>();
            for (int p = 1; p <= np; p++)
                l.Add("c" + p);
            return l.ToArray();
        }

        public override void onExit()
        {
            // Stores only the values; the labels are regenerated by getDescPattern when the
            // collection is rebuilt.
            if (_pattern != null)
                this.setVar("Pattern", _pattern.get(';'));
        }

        [CategoryAttribute("A) Generale"), DescriptionAttribute("Nome"), Position(1, 1, 1)]
        public string Nome
        {
            get { return this.getVarS("Nome"); }
            set { if (checkPrimaryKey("Nome", value)) this.setVar("Nome", value); else showPrimaryKey("Nome"); }
        }
        [CategoryAttribute("A) Generale"), DescriptionAttribute("Descrizione")]
        public string Descrizione
        {
            get { return this.getVarS("Descrizione"); }
            set { this.setVar("Descrizione", value); }
        }

        [CategoryAttribute("A) Generale"), DescriptionAttribute("Tipo di time pattern"), TypeConverter(typeof(objStringConverter)), Refresh(true,false,false)]
        public string Tipo
        {
            get { return this.getCheckString("Tipo", _ListofTipo[0]); }
            set { this.setVar("Tipo", value); onChangeTipo(); }
        }

        [CategoryAttribute("A) Generale"), DescriptionAttribute("Pattern"), Editor(typeof(PatternCollectionEditor), typeof(UITypeEditor))]
        public PatternCollection Pattern
        {
            get { return _pattern; }
            // Assignments are ignored, so the multipliers change only through the collection
            // instance the getter returns.
            set { }
        }

        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                return null;
            }
        }
    }

    /// <summary>
    /// One labelled multiplier; the label is fixed at construction, while the value can be edited.
    /// </summary>
    public class Pattern
    {
        public Pattern(string desc, double value)
        {
            this.desc = desc;
            this.value = value;
        }

        public string desc
        {
            get;
        }

        public double value
        {
            get; set;
        }
    }

    public class PatternCollection : CollectionBase
    {
        /// <summary>
        /// Builds exactly one entry per label, whatever the number of stored values. A missing,
        /// empty or null value gives 0.0 and extra values are ignored: labels c1, c2, c3 with
        /// "1.5;;2;7" give 1.5, 0, 2, and the 7 is dropped. Null labels give an empty collection.
        /// </summary>
        public PatternCollection(string[] descs, string values, char delim) 
        {
            if (descs != null)
            {
                string[] vals = null;
                if (values != null && !values.Equals(""))
                    vals = values.Split(delim);
                for (int i = 1; i <= (descs.Length); i++)
                    if (vals != null && vals.Length >= i && !vals[i - 1].Equals(""))
                        this.Add(new Pattern(descs[i - 1], Convert.ToDouble(vals[i - 1])));
                    else
                        this.Add(new Pattern(descs[i - 1], 0.0));
            }

        }

        public PatternCollection(string[] descs, double[] values)
        {
            // Arrays of different length leave the collection empty.
            if (descs.Length == values.Length)
            {
                for (int i = 1; i <= (descs.Length); i++)
                    this.Add(new Pattern(descs[i - 1], values[i - 1]));
            }
        }

        public Pattern this[int index]
        {
            get
            {
                return (Pattern)List[index];
            }
        }

        public void Add(Pattern p)
        {
            List.Add(p);
        }

        public void Remove(Pattern p)
        {
            List.Remove(p);
        }

        /// <summary>
        /// Writes the values only, joined by the delimiter, so c1=1, c2=0, c3=2 gives "1;0;2";
        /// numbers use the current culture's format, matching the parsing constructor.
        /// </summary>
        public string get(char delim)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 1; i <= Count; i++)
            {
                Pattern p = this[i - 1];
                if (i < Count)
                    sb.Append(p.value.ToString() + delim.ToString());
                else
                    sb.Append(p.value.ToString());
            }

            return sb.ToString();
        }
    }

    public class PatternCollectionEditor : CollectionEditor
    {
        public PatternCollectionEditor(Type type) : base(type) { }

        protected override string GetDisplayText(object value)
        {
            Pattern pat = (Pattern)value;
            // Shows each entry as its label and value, such as "c1 1.5".
            return base.GetDisplayText(string.Format("{0} {1}", pat.desc, pat.value.ToString()));
        }

        public override string ToString()
        {
            return "Pattern";
        }
    }


}
