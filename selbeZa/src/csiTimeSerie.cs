/*
 * Defines a named series of date and value events. It is kept as a TimeSerieCollection for the
 * property grid and as one delimited string in the "Serie" variable. init parses the string into
 * _serie, and addEvento and onExit serialize the collection back. Through that path, the static
 * add can create a series on first use and append one event per call. TimeValue holds one event,
 * and TimeSerieCollectionEditor lists each event as its date and value.
 */
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Text;

namespace selbeZa
{
    public class csiTimeSerie : csiObject
    {
        /// <summary>
        /// Parsed view of "Serie"; it is null until init runs.
        /// </summary>
        private TimeSerieCollection _serie = null;

        /// <summary>
        /// Does not call init, so _serie stays null; add calls init after setting the name.
        /// </summary>
        public csiTimeSerie(csiComponent component) : base(component, 0)
        {
        }

        public csiTimeSerie(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();
            // Rebuilds from the stored string, dropping in-memory edits that onExit has not saved
            // yet.
            _serie = new TimeSerieCollection(getVarS("Serie"), ';');
        }
        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "TimeSerie";
        }

        public override string objectListName()
        {
            return "TimeSeries";
        }

        public override int csiType()
        {
            return (int)csiTypes.Serie;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // On insert, a name already used by a series is rejected. An empty name is rejected in
            // every mode.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else
                return csiCheck.getTrue();
        }

        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set
            {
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

        [Editor(typeof(TimeSerieCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Dati della serie")]
        [Category("A) Generale")]
        public TimeSerieCollection Serie
        {
            get { return _serie; }
            // Assignments are ignored; the editor works on the instance returned by get, and
            // onExit saves it.
            set
            {
            }
        }

        /// <summary>
        /// Appends at the end without ordering by date. Each call then re-serializes the whole
        /// collection into "Serie".
        /// </summary>
        private void addEvento(DateTime data,double value)
        {
            if (_serie != null)
            {
                _serie.Add(new TimeValue(data, value));
                setVar("Serie", _serie.get(';'));
            }
            else
                _serie=new TimeSerieCollection(getVarS("Serie"), ';');
        }

        /// <summary>
        /// Looks the series up by name only. When none is found, it is created, named, initialised
        /// and added to the component before the event is appended, so later calls that find it
        /// append to that same object.
        /// </summary>
        public static void add(csiComponent component,string NomeSerie,DateTime data,double value)
        {
            csiTimeSerie obj = (csiTimeSerie)component.getObject((int)csiTypes.Serie, "Nome", NomeSerie);
            if (obj == null)
            {
                obj = new csiTimeSerie(component);
                obj.createDataRow();
                obj.setDefault();
                obj.Nome = NomeSerie;
                // init must precede addEvento so that _serie is not null.
                obj.init();
                component.addNewObject(obj);
            }
            if (obj != null)
            {
                obj.addEvento(data, value);
            }
        }

        public override void onExit()
        { 
            if(_serie!=null)
                setVar("Serie", _serie.get(';'));
        }
    }

    public class TimeValue
    {
        /// <summary>
        /// The collection editor creates new rows through this constructor, so they start at the
        /// current local time with value 0.
        /// </summary>
        public TimeValue()
        {
            data = DateTime.Now;
        }
        public TimeValue(DateTime data, double value)
        {
            this.data = data;
            this.value = value;
        }
        public DateTime data { get; set; }
        public double value { get; set; }

    }

    public class TimeSerieCollectionEditor : CollectionEditor
    {
        public TimeSerieCollectionEditor(Type type) : base(type)
        {
        }

        protected override string GetDisplayText(object value)
        {
            TimeValue p = (TimeValue)value;
            return base.GetDisplayText(string.Format("{0} {1}", p.data, p.value.ToString()));
        }
        public override string ToString()
        {
            return "TimeSerie";
        }
    }

    public class TimeSerieCollection : CollectionBase
    {
        public TimeSerieCollection()
        {
        }
        public TimeSerieCollection(string serie, char delim)
        {
            if (serie != null)
            { 
                string[] rows = serie.Split(delim);
                for (int i = 1; i <= rows.Length; i++)
                    if (rows != null && !rows[i - 1].Equals(""))
                    {
                        string[] str = rows[i - 1].Split('#');
                        if (str != null && str.Length == 2)
                            this.Add(new TimeValue(DateTime.Parse(str[0]), Convert.ToDouble(str[1])));
                    }
            }
        }
        public TimeValue this[int index]
        {
            get
            {
                return (TimeValue)this.List[index];
            }
        }
        public void Add(TimeValue p)
        {
            this.List.Add(p);
        }
        public void Remove(TimeValue p)
        {
            this.List.Remove(p);
        }

        /// <summary>
        /// Writes each event as date#value, with delim only between events; two events give
        /// "d1#1.5;d2#2". The date uses DateTime's default string form, which holds whole seconds,
        /// so fractions of a second are lost on the next parse.
        /// </summary>
        public string get(char delim)
        {
            StringBuilder ret = new StringBuilder();
            for (int i = 1; i <= this.Count; i++)
            {
                TimeValue p = this[i - 1];
                if (i < this.Count)
                    ret.Append(p.data + "#" + p.value + delim);
                else
                    ret.Append(p.data + "#" + p.value);
            }
            return ret.ToString();
        }
    }
}
