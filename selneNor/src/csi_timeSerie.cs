/*
 * Keeps a named time series of date and value events in the object's "Serie" field as text, each
 * event written as "date#value" and events joined by ';'. init parses the text into a
 * TimeSerieCollection for the property grid, and onExit writes the edited collection back. The
 * static add finds a series by name, creates it if missing, then appends one event and rewrites
 * the stored text at once.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Text;
using selneNor.core;
using System.Drawing.Design;
using System.ComponentModel.Design;


namespace selneNor
{
    public class csiTimeSerie : csiObject
    {
        /// <summary>
        /// In-memory copy of the "Serie" text; null until init parses it.
        /// </summary>
        private TimeSerieCollection _serie = null;

        public csiTimeSerie(csiComponent component) : base(component) { }

        public csiTimeSerie(csiComponent component, int index) : base(component, index)
        {
            this.init();
        }

        public override void init()
        {
            base.init();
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
        public override String objectListName()
        {
            return "TimeSeries";
        }
        public override int csiType()
        {
            return 266;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // The duplicate-name test runs only on insert; an empty name is rejected in every
            // mode.
            if ((mode == checkMode.insert) && (this.component.getDataCount(this.csiType(), "Nome", this.Nome) > 0))
                return csiCheck.getFalse("Nome già utilizzato");
            else if (this.Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Unlike a missing series, an existing one is reused and the event is appended to it.
        /// Events keep call order, with no sorting and no check for repeated dates.
        /// </summary>
        public static void add(csiComponent component, string NomeSerie, DateTime data, double value)
        {
            // The number passed here matches csiType, so only time series are searched.
            csiTimeSerie timeSerie = (csiTimeSerie)component.getObject(266, "Nome", NomeSerie);
            if (timeSerie == null)
            {
                timeSerie = new csiTimeSerie(component);
                timeSerie.createDataRow();
                timeSerie.setDefault();
                timeSerie.Nome = NomeSerie;
                // init runs after the name is set and before the object is added, so the
                // collection exists when the event is appended below.
                timeSerie.init();
                component.addNewObject(timeSerie);
            }
            if (timeSerie != null)
            {
                timeSerie.addEvento(data, value);
            }

        }

        public override void onExit()
        {
            // Without this write, grid edits to the events are not stored in "Serie".
            if (_serie != null)
                this.setVar("Serie", _serie.get(';'));
        }

        void addEvento(DateTime data, double value)
        {
            if (_serie != null)
            {
                _serie.Add(new TimeValue(data, value));
                // Each appended event rewrites the whole "Serie" text, keeping the stored field in
                // step with the collection.
                this.setVar("Serie", _serie.get(';'));
            }
            else
                _serie = new TimeSerieCollection(getVarS("Serie"), ';');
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

        [CategoryAttribute("A) Generale"), DescriptionAttribute("Dati della serie"), Editor(typeof(TimeSerieCollectionEditor), typeof(UITypeEditor))]
        public TimeSerieCollection Serie
        {
            get { return _serie; }
            // Assignments are ignored, so events change only through the collection instance the
            // getter returns.
            set { }
        }

    }

    public class TimeValue
    {
        public TimeValue()
        {
            // New events created without arguments start at the current time with value 0.
            this.data = DateTime.Now;
        }

        public DateTime data
        {
            get; set;
        }

        public double value
        {
            get; set;
        }

        public TimeValue(DateTime data, double value)
        {
            this.data = data;
            this.value = value;
        }
    }

    public class TimeSerieCollection : CollectionBase
    {
        public TimeSerieCollection() { }

        public TimeSerieCollection(string serie, char delim)
        {
            if (serie != null)
            {

                String[] serie_split = serie.Split(delim);
                for (int i = 1; i <= serie_split.Length; i++)
                    if (serie_split != null && (!serie_split[i - 1].Equals("")))
                    {
                        String[] dato_split = serie_split[i - 1].Split('#');
                        if (dato_split != null && dato_split.Length == 2)
                            this.Add(new TimeValue(DateTime.Parse(dato_split[0]), Convert.ToDouble(dato_split[1])));
                    }
            }
        }

        public TimeValue this[int index]
        {
            get
            {
                return (TimeValue)List[index];
            }
        }

        public void Add(TimeValue p)
        {
            List.Add(p);
        }

        public void Remove(TimeValue p)
        {
            List.Remove(p);
        }

        /// <summary>
        /// Dates use DateTime.ToString() in the current culture, whose default pattern has no
        /// fractional seconds, so milliseconds do not survive a write and re-parse. Two events give
        /// "date1#v1;date2#v2", with no delimiter after the last.
        /// </summary>
        public string get(char delim)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 1; i <= Count; i++)
            {
                TimeValue p = this[i - 1];
                if (i < Count)
                    sb.Append(p.data.ToString() + "#" + p.value.ToString() + delim.ToString());
                else
                    sb.Append(p.data.ToString() + "#" + p.value.ToString());
            }

            return sb.ToString();
        }
    }

    public class TimeSerieCollectionEditor : CollectionEditor
    {
        public TimeSerieCollectionEditor(Type type) : base(type) { }

        protected override string GetDisplayText(object value)
        {
            TimeValue point = (TimeValue)value;
            // Shows each event as its date and value separated by a space.
            return base.GetDisplayText(string.Format("{0} {1}", point.data, point.value.ToString()));
        }

        public override string ToString()
        {
            return "TimeSerie";
        }
    }
}
