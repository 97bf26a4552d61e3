/*
 * Defines a named time pattern whose multipliers are kept in two forms: a PatternCollection for
 * the property grid, and one delimited string in the "Pattern" variable. init calls onChangeTipo,
 * which through create pairs the stored values with labels from getDescPattern. onExit writes the
 * values back with get(';'). Subclasses can change the number of slots by overriding
 * getNumPattern, or the rebuild on a type change by overriding onChangeTipo. loadExternalData also
 * imports name and description pairs from a text file, adding one object per usable line.
 */
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.IO;
using System.Text;

namespace selbeZa
{
    public class csiPattern : csiObject
    {
        /// <summary>
        /// A single type choice: objStringConverter offers it and Tipo falls back to it.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "Moltiplicatori" };

        /// <summary>
        /// Protected so subclasses can reach the collection. It is null until create runs.
        /// </summary>
        protected PatternCollection _pattern = null;

        /// <summary>
        /// Does not call init, so _pattern stays null.
        /// </summary>
        public csiPattern(csiComponent component) : base(component, 0)
        {
        }

        public csiPattern(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// A false bInit skips init and so leaves _pattern null.
        /// </summary>
        public csiPattern(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if(bInit)
                init();
        }

        public override void init()
        {
            base.init();
            onChangeTipo();
        }
        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "Pattern";
        }

        public override string objectListName()
        {
            return "Pattern";
        }

        public override int csiType()
        {
            return (int)csiTypes.Pattern;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // On insert, a name already used by a Pattern object is rejected. An empty name is
            // rejected in every mode.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else
                return csiCheck.getTrue();
        }

        private class objStringConverter : StringConverter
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
                    return new StandardValuesCollection(csiPattern._ListofTipo);
                else
                    return null;
            }
        }

        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set
            {
                // When checkPrimaryKey refuses the value, nothing is stored and showPrimaryKey is
                // called instead.
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else
                    showPrimaryKey("Nome");
            }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Tipo di time pattern")]
        [Category("A) Generale")]
        [TypeConverter(typeof(csiPattern.objStringConverter))]
        [Refresh(true,false,false)]
        public string Tipo
        {
            get
            {
                // Without a stored type, the only list entry is the default.
                return getCheckString("Tipo", _ListofTipo[0]);
            }
            set
            {
                setVar("Tipo", value);
                // Rebuilds _pattern from the stored string through onChangeTipo, so grid edits
                // that onExit has not saved yet are dropped.
                onChangeTipo();
            }
        }

        [Editor(typeof(PatternCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Pattern")]
        [Category("A) Generale")]
        public PatternCollection Pattern
        {
            get { return _pattern; }
            // Assignments are ignored; the editor works on the instance returned by get, and
            // onExit saves its values.
            set
            {
            }
        }

        /// <summary>
        /// Import is allowed in every mode.
        /// </summary>
        public override bool canLoadExternalData(int mode)
        { 
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            // The filter string has the description|pattern form that file dialogs take.
            return "File pattern|*.pattern";
        }
        /// <summary>
        /// The first line is read and dropped, so data start on the second line. After trimming,
        /// lines starting with # or // are skipped and the rest are split at ';'. Lines with fewer
        /// than two fields are ignored. An empty field keeps the value from an earlier line: "A;x"
        /// followed by ";y" adds A with x and then A with y. The method returns true once the whole
        /// file has been read.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            string id_pattern = "";
            string pattern = "";
            StreamReader reader = new StreamReader(filename);
            // The finally block closes the reader even when reading throws; the exception still
            // reaches the caller.
            try
            {
            string line = reader.ReadLine();
            line = reader.ReadLine();

            while (!Equals(line, null))
            {
                line = line.Trim();
                if (!line.StartsWith("#") && !line.StartsWith("//"))
                {
                    string[] param = line.Split(';');
                    if (param.Length >= 2)
                    {
                        if (!param[0].Equals(""))
                            id_pattern = param[0];
                        if (!param[1].Equals(""))
                            pattern = param[1];
                        if (!id_pattern.Equals("") && !pattern.Equals(""))
                        {
                            // For each line with both values known, an object is fetched, given a
                            // data row and defaults, filled with the name and description, and
                            // then added to the component.
                            csiPattern obj = (csiPattern)component.getObject((int)csiTypes.Pattern, 0);
                            obj.createDataRow();
                            obj.setDefault();
                            obj.Nome=id_pattern;
                            obj.Descrizione = pattern;
                            component.addNewObject(obj);
                        }
                    }
                }
                line = reader.ReadLine();
            }
            }
            finally
            {
                reader.Close();
            }

            return true;
        }

        /// <summary>
        /// Builds a fresh collection with one entry per label, matching stored values to labels by
        /// position.
        /// </summary>
        public void create()
        {
            _pattern = new PatternCollection(getDescPattern(),getVarS("Pattern"), ';');
        }
        public virtual void onChangeTipo()
        {
            create();
        }

        /// <summary>
        /// Ten slots unless a subclass overrides this.
        /// </summary>
        public virtual int getNumPattern()
        {
            return 10;
        }

        /// <summary>
        /// Labels are "c" followed by the 1-based slot number: three slots give c1, c2, c3.
        /// </summary>
        public virtual string[] getDescPattern()
        {
            int num = getNumPattern();

            List<string> list = new List<string>();
            for (int i = 1; i <= num; i++)
                list.Add("c" + i);
            return list.ToArray();
        }
        public override void onExit()
        {
            // Saves grid edits of the values to "Pattern"; without this call they live only in
            // memory.
            if (_pattern != null)
                setVar("Pattern", _pattern.get(';'));
        }
    }
    public class Pattern
    {
        public Pattern(string desc, double value)
        {
            this.desc = desc;
            this.value = value;
        }

        /// <summary>
        /// The label is fixed at construction; only value can be changed.
        /// </summary>
        public string desc{get;}
        public double value{get;set;}
    }

    public class PatternCollectionEditor : CollectionEditor
    {
        public PatternCollectionEditor(Type type) : base(type)
        {
        }

        protected override string GetDisplayText(object value)
        {
            Pattern p = (Pattern)value;
            // Shows an entry as label and value, e.g. "c2 1.5".
            return base.GetDisplayText(string.Format("{0} {1}", p.desc, p.value.ToString()));
        }
        public override string ToString()
        {
            return "Pattern";
        }
    }

    public class PatternCollection : CollectionBase
    {
        /// <summary>
        /// Builds one entry per label. The i-th part of values, split at delim, goes with the i-th
        /// label, and a missing or empty part becomes 0. With labels c1..c3, "1.2;;3" gives 1.2, 0,
        /// 3 and "1.2" gives 1.2, 0, 0. Parts beyond the number of labels are ignored, and null
        /// descs gives an empty collection.
        /// </summary>
        public PatternCollection(string[] descs,string values, char delim)
        {
            if (descs != null)
            {
                string[] str=null;
                if(values!=null && !values.Equals(""))
                    str = values.Split(delim);
                for (int i = 1; i <= descs.Length; i++)
                    if (str != null && str.Length>=i && !str[i-1].Equals(""))
                        this.Add(new Pattern(descs[i-1], Convert.ToDouble(str[i-1])));
                    else
                        this.Add(new Pattern(descs[i-1], 0));
            }

        }
        /// <summary>
        /// Entries are built only when both arrays have the same length; otherwise the collection
        /// stays empty.
        /// </summary>
        public PatternCollection(string[] descs, double[] values)
        {
            if (descs.Length == values.Length)
            {
                for (int i = 1; i <= descs.Length; i++)
                    this.Add(new Pattern(descs[i - 1], values[i-1]));
            }
        }
        public Pattern this[int index]
        {
              get
              {
                    return (Pattern)this.List[index];
              }
        }        
        public void Add(Pattern p) {
            this.List.Add(p);
        }
        public void Remove(Pattern p) {
            this.List.Remove(p);
        }

        /// <summary>
        /// Writes only the values, in order, separated by delim. Labels are not stored, because
        /// create regenerates them. For example, 1.2, 0, 3 give "1.2;0;3".
        /// </summary>
        public string get(char delim)
        {
            StringBuilder ret = new StringBuilder();
            for (int i = 1; i <= this.Count; i++)
            {
                Pattern p = this[i - 1];
                if(i<this.Count)
                    ret.Append(p.value.ToString() + delim);
                else
                    ret.Append(p.value);
            }
            return ret.ToString();
        }
    }
}
