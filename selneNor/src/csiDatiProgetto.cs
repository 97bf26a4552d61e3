/*
 * Holds the project's general data (date, description, client and designer) as component variables
 * shown in a property grid, with one instance per component. Client and designer are picked
 * through find. find opens a selection list on the anagrafica archive and stores the chosen
 * entry's Nominativo.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using selneNor.core;

namespace selneNor
{
	public class csiDatiProgetto : csiObject
	{

        /// <summary>
        /// Always uses index 0 and, unlike the other constructor, does not call init.
        /// </summary>
        public csiDatiProgetto(csiComponent component) : base(component, 0)
        {
        }

        public csiDatiProgetto(csiComponent component, int index)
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
            component.updateAnagrafica("Nominativo", true);
        }
		public override string objectName()
		{
			return "DatiProgetto";
		}

		public override int csiType()
		{
			return (int)selneNor.core.csiType.DatiProgetto;
		}

		public override int getIcon(int mode)
		{
			return (int)edsFormResources.IconType.LU;
		}

		public override bool isSingle()
		{
			return true;
		}


        public override string find(object sender, string varname, string value)
        {
            // Only Committente and Progettista open the selection list; any other variable keeps
            // the value passed in. If the list returns no object, the field becomes an empty
            // string rather than keeping its old value.
            if (varname.Equals("Committente") || varname.Equals("Progettista"))
            {
                // The selection is cast to csiAnagrafica, so the list editor has to return objects
                // of that class.
                csiAnagrafica obj = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica", 100, "", false, component.getCmpArchivio("anagrafica"), false);
                if (!object.Equals(obj, null))
                    return obj.Nominativo;
                return "";
            }
            return value;
        }

        [Editor(typeof(DateTimeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Description("Data"),
        Category("A) Generale")]
        public DateTime Data
        {
            get
            {
                return getVarDateTime("Data");
            }
            set
            {
                // Only the short date string is stored, so the time of day is dropped and the text
                // follows the current culture's short date format. The getter reads it back
                // through getVarDateTime.
                setVar("Data", value.ToShortDateString());
            }
        }
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)),
        TypeConverter(typeof(edsMultilineStringConverter)),
        Description("Descrizione"),
        Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Description("Committente"),
        Category("A) Generale")]
        public string Committente
        {
            get
            {
                return getVarS("Committente");
            }
            set
            {
                setVar("Committente", value);
            }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Description("Progettista"),
        Category("A) Generale")]
        public string Progettista
        {
            get
            {
                return getVarS("Progettista");
            }
            set
            {
                setVar("Progettista", value);
            }
        }

    }
}
