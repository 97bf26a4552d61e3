/*
 * Defines a named curve whose points are kept in two forms: a CurveTabCollection for the property
 * grid, and one delimited string in the object's "Curva" variable. init parses that string into
 * _tab. addRow and onExit write the collection back with get(';'), so edits in the grid reach
 * storage only through those calls. The Tipo choices come from the static _ListofTipo, which init
 * replaces according to getExt(), and objStringConverter offers that array as a closed drop-down.
 * CurvePoint holds one X/Y pair, and CurveTabCollectionEditor lists each point as its two numbers.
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
    public class csiCurveTab : csiObject
    {
        /// <summary>
        /// Shared by every instance and read by objStringConverter. init overwrites it, so the
        /// drop-down shows the list installed by the most recent init call on any curve.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "Pompa" };

        /// <summary>
        /// Parsed view of the "Curva" variable. It stays null until init runs.
        /// </summary>
        private CurveTabCollection _tab = null;

        /// <summary>
        /// Does not call init, so _tab stays null. add uses this form and calls init itself once
        /// the name and type are set.
        /// </summary>
        public csiCurveTab(csiComponent component) : base(component, 0)
        {
        }

        public csiCurveTab(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// A false bInit skips init, leaving _tab null and _ListofTipo unchanged.
        /// </summary>
        public csiCurveTab(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if(bInit)
                init();
        }

        public override void init()
        {
            base.init();
            // "swmm" and "epanet" each install their own list. Any other getExt() value keeps
            // whatever list the static field already holds.
            if (getExt().Equals("swmm"))
                _ListofTipo = new string[] { "Control", "Diversion", "Pump type1", "Pump type2", "Pump type3", "Pump type4", "Rating", "Shape", "Storage", "Tidal" };
            else if (getExt().Equals("epanet"))
                _ListofTipo = new string[] {"Volume","Pump","Efficiency","Headloss" };
            // Rebuilds the collection from the stored string, so in-memory edits to _tab that
            // onExit has not saved yet are dropped.
            _tab = new CurveTabCollection(getVarS("Curva"), ';');
        }
        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "CurveTab";
        }

        public override string objectListName()
        {
            return "CurveTabs";
        }

        public override int csiType()
        {
            return (int)csiTypes.CurveTab;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // On insert, a name already used by a CurveTab object is rejected. An empty name is
            // rejected in every mode.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else
                return csiCheck.getTrue();
        }

        public override int getIcon(int mode)
        {
            return csiIcons.iCurveTab;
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
                // Only the Tipo property gets a list; any other property using this converter gets
                // null.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(csiCurveTab._ListofTipo);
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

        [Description("Tipo di curva")]
        [Category("A) Generale")]
        [TypeConverter(typeof(csiCurveTab.objStringConverter))]
        [Refresh(true,false,false)]
        public string Tipo
        {
            get
            {
                // The default is the first entry of whichever list init last installed, so it
                // differs between swmm, epanet and other files.
                return getCheckString("Tipo", _ListofTipo[0]);
            }
            set
            {
                setVar("Tipo", value);
                // Virtual hook, empty in this class, called after every type change.
                onChangeTipo();
            }
        }

        [Editor(typeof(CurveTabCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Dati della curva")]
        [Category("A) Generale")]
        public CurveTabCollection Curva
        {
            get { return _tab; }
            // Assignments are ignored; the collection editor works on the instance returned by
            // get, and onExit stores its contents.
            set
            {
            }
        }

        /// <summary>
        /// Appends one point and then re-serializes the whole collection into "Curva" at once.
        /// </summary>
        private void addRow(double value1,double value2)
        {
            if (_tab != null)
            {
                _tab.Add(new CurvePoint(value1, value2));
                setVar("Curva", _tab.get(';'));
            }
            else
                _tab=new CurveTabCollection(getVarS("Curva"), ';');
        }

        /// <summary>
        /// Creates a curve only when no object matches both NomeTab and tipo. An existing match is
        /// left as it is, and list is not used. The steps run in order: data row, defaults, name
        /// and type, then init so that _tab exists before addRow appends.
        /// </summary>
        public static void add(csiComponent component,string NomeTab,string tipo,point2D[] list)
        {
            csiCurveTab obj = (csiCurveTab)component.getObject((int)csiTypes.CurveTab, "Nome", NomeTab, "Tipo", tipo);
            if (obj == null)
            {
                obj = new csiCurveTab(component);
                obj.createDataRow();
                obj.setDefault();
                obj.Nome = NomeTab;
                obj.Tipo = tipo;
                obj.init();
                foreach (point2D p in list)
                    obj.addRow(p.x,p.y);
                // This store also covers an empty list: get returns "" and that empty string is
                // saved.
                obj.setVar("Curva", obj._tab.get(';'));
                component.addNewObject(obj);
            }
        }

        public virtual void onChangeTipo()
        {

        }

        /// <summary>
        /// Returns an empty array, so no property is hidden.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>();
            return list.ToArray();
        }

        public override void onExit()
        { 
            // Saves grid edits of _tab to "Curva"; without this call they live only in memory.
            if(_tab!=null)
                setVar("Curva", _tab.get(';'));
        }
    }

    public class CurvePoint
    {
        public CurvePoint()
        {
        }
        public CurvePoint(double value1, double value2)
        {
            this.value1 = value1;
            this.value2 = value2;
        }
        [DisplayName("X")]
        public double value1 { get; set; }
        [DisplayName("Y")]
        public double value2 { get; set; }

    }

    public class CurveTabCollectionEditor : CollectionEditor
    {
        public CurveTabCollectionEditor(Type type) : base(type)
        {
        }

        protected override string GetDisplayText(object value)
        {
            CurvePoint p = (CurvePoint)value;
            // Shows a point as X and Y separated by a space, e.g. 1.5 and 2 give "1.5 2".
            return base.GetDisplayText(string.Format("{0} {1}", p.value1, p.value2.ToString()));
        }
        public override string ToString()
        {
            return "CurveTab";
        }
    }


    public class CurveTabCollection : CollectionBase
    {
        public CurveTabCollection()
        {
        }
        public CurveTabCollection(string serie, char delim)
        {
            if (serie != null)
            { 
                string[] rows = serie.Split(delim);
                for (int i = 1; i <= rows.Length; i++)
                    if (rows != null && !rows[i - 1].Equals(""))
                    {
                        string[] str = rows[i - 1].Split('#');
                        if (str != null && str.Length == 2)
                            this.Add(new CurvePoint(Convert.ToDouble(str[0]), Convert.ToDouble(str[1])));
                    }
            }
        }
        /// <summary>
        /// The typed indexer lets CollectionEditor infer CurvePoint as the item type it creates
        /// through the parameterless constructor.
        /// </summary>
        public CurvePoint this[int index]
        {
            get
            {
                return (CurvePoint)this.List[index];
            }
        }
        public void Add(CurvePoint p)
        {
            this.List.Add(p);
        }
        public void Remove(CurvePoint p)
        {
            this.List.Remove(p);
        }

        /// <summary>
        /// Joins points as value1#value2 with delim only between them: (1,2) and (3,4) give
        /// "1#2;3#4", and an empty collection gives "". The numbers use current-culture formatting,
        /// matching the parse in the constructor.
        /// </summary>
        public string get(char delim)
        {
            StringBuilder ret = new StringBuilder();
            for (int i = 1; i <= this.Count; i++)
            {
                CurvePoint p = this[i - 1];
                if (i < this.Count)
                    ret.Append(p.value1 + "#" + p.value2 + delim);
                else
                    ret.Append(p.value1 + "#" + p.value2);
            }
            return ret.ToString();
        }
    }
}
