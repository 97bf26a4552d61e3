/*
 * Keeps a named, typed curve as a list of two-number points, stored in the object's "Tabella"
 * field as text and edited through a collection shown in the property grid. init parses that text
 * into a CurveTabCollection, grid edits change the collection in memory, and onExit or addRow
 * write it back, so the stored text only reflects edits after one of those runs. Each point is
 * written as "x#y" and points are joined by ';', for example "0#1;2#3.5". The static add creates
 * and fills a curve only when none with the same name and type exists.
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
    public class csiCurveTab : csiObject
    {
        /// <summary>
        /// Closed list for the Tipo drop-down; the Tipo getter passes its first entry to
        /// getCheckString.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "Control", "Diversion", "Pump type1", "Pump type2", "Pump type3", "Pump type4", "Rating", "Shape", "Storage", "Tidal" };
        /// <summary>
        /// In-memory copy of the "Tabella" text; null until init parses it.
        /// </summary>
        private CurveTabCollection _tab = null;

        public csiCurveTab(csiComponent component) : base(component) { }

        public csiCurveTab(csiComponent component, int index) : base(component, index)
        {
            this.init();
        }

        public override void init()
        {
            base.init();
            _tab = new CurveTabCollection(getVarS("Tabella"), ';');
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "CurveTab";
        }
        public override String objectListName()
        {
            return "CurveTabs";
        }
        public override int csiType()
        {
            return 267;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // The duplicate-name test runs only on insert, counting existing objects of this type
            // with the same name; an empty name is rejected in every mode.
            if ((mode == checkMode.insert) && (this.component.getDataCount(this.csiType(), "Nome", this.Nome) > 0))
                return csiCheck.getFalse("Nome già utilizzato");
            else if (this.Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        /// <summary>
        /// When a curve with this name and type already exists nothing happens, so the given points
        /// are not appended to it. Otherwise the order matters: the data row must exist before
        /// defaults and setters write to it, and init runs after Nome and Tipo are set so the
        /// collection is parsed from the new row before points are added.
        /// </summary>
        public static void add(csiComponent component, string NomeTab, string tipo, point2D[] list)
        {
            // The number passed here is the same one csiType returns, so the lookup searches
            // curves of this class.
            csiCurveTab curveTab = (csiCurveTab)component.getObject(267, "Nome", NomeTab, "Tipo", tipo);
            if (curveTab == null)
            {
                curveTab = new csiCurveTab(component);
                curveTab.createDataRow();
                curveTab.setDefault();
                curveTab.Nome = NomeTab;
                curveTab.Tipo = tipo;
                curveTab.init();
                foreach (point2D p in list)
                    curveTab.addRow(p.x, p.y);
                // addRow already rewrites the field after each point; this final write also covers
                // an empty point list, where the field holds the parsed default text.
                curveTab.setVar("Tabella", curveTab._tab.get(';'));
                component.addNewObject(curveTab);
            }

        }

        /// <summary>
        /// Hook run by the Tipo setter after the new type is stored; empty here so subclasses can
        /// react to a type change.
        /// </summary>
        public virtual void onChangeTipo()
        {
        }

        /// <summary>
        /// Writes the edited collection back to "Tabella"; without this call, grid edits to the
        /// points are not stored.
        /// </summary>
        public override void onExit()
        {
            if (_tab != null)
                this.setVar("Tabella", _tab.get(';'));
        }

        void addRow(double value1, double value2)
        {
            if (_tab != null)
            {
                // Each appended point immediately rewrites the whole "Tabella" text, keeping the
                // stored field in step with the collection.
                _tab.Add(new CurvePoint(value1, value2));
                this.setVar("Tabella", _tab.get(';'));
            }
            else
                _tab = new CurveTabCollection(getVarS("Tabella"), ';');
        }

        [CategoryAttribute("A) Generale"), DescriptionAttribute("Nome"), Position(1, 1, 1)]
        public string Nome
        {
            get { return this.getVarS("Nome"); }
            // The value is stored only when checkPrimaryKey accepts it; otherwise showPrimaryKey
            // is called and the name stays unchanged.
            set { if (checkPrimaryKey("Nome", value)) this.setVar("Nome", value); else showPrimaryKey("Nome"); }
        }
        [CategoryAttribute("A) Generale"), DescriptionAttribute("Descrizione")]
        public string Descrizione
        {
            get { return this.getVarS("Descrizione"); }
            set { this.setVar("Descrizione", value); }
        }

        [CategoryAttribute("A) Generale"), DescriptionAttribute("Tipo di curva"), TypeConverter(typeof(objStringConverter)), Refresh(true,false,false)]
        public string Tipo
        {
            get { return this.getCheckString("Tipo", _ListofTipo[0]); }
            set { this.setVar("Tipo", value); onChangeTipo(); }
        }

        [CategoryAttribute("A) Generale"), DescriptionAttribute("Dati della curva"),Editor(typeof(CurveTabCollectionEditor), typeof(UITypeEditor))]
        public CurveTabCollection Tabella
        {
            get { return _tab; }
            // Assignments are ignored, so the points can only change through the collection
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

    public class CurvePoint
    {
        /// <summary>
        /// Parameterless constructor lets a point be created with no arguments, as the collection
        /// editor does for a new row; both values start at 0.
        /// </summary>
        public CurvePoint() { }

        public double value1
        {
            get; set;
        }

        public double value2
        {
            get; set;
        }

        public CurvePoint(double value1, double value2)
        {
            this.value1 = value1;
            this.value2 = value2;
        }
    }

    public class CurveTabCollection : CollectionBase
    {
        public CurveTabCollection() { }

        public CurveTabCollection(string serie, char delim)
        {
            if (serie != null)
            {

                String[] serie_split = serie.Split(delim);
                for (int i = 1; i <= serie_split.Length; i++)
                    if (serie_split != null && (!serie_split[i - 1].Equals("")))
                    {
                        String[] dato_split = serie_split[i - 1].Split('#');
                        if (dato_split != null && dato_split.Length == 2)
                            this.Add(new CurvePoint(Convert.ToDouble((dato_split[0])), Convert.ToDouble(dato_split[1])));
                    }
            }
        }

        public CurvePoint this[int index]
        {
            get
            {
                return (CurvePoint)List[index];
            }
        }

        public void Add(CurvePoint p)
        {
            List.Add(p);
        }

        public void Remove(CurvePoint p)
        {
            List.Remove(p);
        }

        /// <summary>
        /// Joins points as "x#y" with the delimiter between them and none after the last, so
        /// (1,2),(3,4) gives "1#2;3#4" and an empty collection gives "". Numbers use the current
        /// culture's format, matching the parsing constructor.
        /// </summary>
        public string get(char delim)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 1; i <= Count; i++)
            {
                CurvePoint p = this[i - 1];
                if (i < Count)
                    sb.Append(p.value1.ToString() + "#" + p.value2.ToString() + delim.ToString());
                else
                    sb.Append(p.value1.ToString() + "#" + p.value2.ToString());
            }

            return sb.ToString();
        }
    }

    public class CurveTabCollectionEditor : CollectionEditor
    {
        public CurveTabCollectionEditor(Type type) : base(type) { }

        protected override string GetDisplayText(object value)
        {
            CurvePoint point = (CurvePoint)value;
            // Shows each point in the editor list as its two values separated by a space, such as
            // "1 2".
            return base.GetDisplayText(string.Format("{0} {1}", point.value1, point.value2.ToString()));
        }

        public override string ToString()
        {
            return "CurveTab";
        }
    }
}
