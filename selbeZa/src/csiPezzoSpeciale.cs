/*
 * Defines a special piece whose Tipo is picked from the static _ListofTipo list. The nested
 * converter offers that list in a property grid. The tooltip joins Tipo and Nome. Drawing in mode
 * 0 depends on the static csiCondottaPressione.bVisualizzaPezziSpeciali flag. The report-list
 * command narrows its columns in data-list view.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiPezzoSpeciale : csiElementoInterno
    {
        public csiPezzoSpeciale(csiComponent component):base(component)
        {
        }
        public csiPezzoSpeciale(csiComponent component,int index, bool bInit):base(component, index, bInit)
        {
            // init runs here whether bInit is true or false.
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
            //definito il nome dell'oggetto
            return "PezzoSpeciale";
        }

        public override string objectListName()
        {
            //definito il nome dell'oggetto
            return "PezziSpeciali";
        }

        public override int csiType()
        {
            return 153;
        }

        public override int getIcon(int mode)
        {
            return 1129;
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            // For example, Tipo "Curva" with Nome "C1" gives "Curva C1".
            return Tipo + " " + Nome;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only the report-list command in data-list-view mode is changed; every other command
            // is returned as it came.
            if (ac.cmd == (int)csiActionCommand.evCommand.cmReportList)
            {
                if (ac.mode == (int)csiActionCommand.evMode.cmDataListView)
                {
                    //nascondo colonne inutili
                    ac.columns = "Nome;Tipo;Posizione;Stile;Tipologia";
                }
            }
            return ac;
        }

        public override bool canDraw(csiDrawMode mode)
        {
            // The flag is static, so one setting hides or shows every instance in mode 0; other
            // modes always draw.
            if (mode.drawmode == 0 && !csiCondottaPressione.bVisualizzaPezziSpeciali)
                return false;
            return true;
        }

        /// <summary>
        /// Static and shared: entry 0 is the value passed to getCheckString for Tipo, and the whole
        /// array is what the converter offers.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "Curva","PezzoT"};

        #region Property
        [Description("Tipo"), Category("A) Generale")]
        //----
        [TypeConverter(typeof(objStringConverter))]
        //----
        public string Tipo 
        {
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        /// <summary>
        /// Exclusive standard values limit the grid to a drop-down of the listed strings; any
        /// property other than Tipo gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool
            GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool
            GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection
            GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else
                    return null;
            }
        }
        #endregion
    }
}
