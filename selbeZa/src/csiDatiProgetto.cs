/*
 * Holds general project data (date, description, client and designer) as named variables. Client
 * and designer are picked from the anagrafica list through find. Construction may run init, which
 * calls updateAnagrafica after base.init, and the third constructor lets the caller skip it.
 */
using System;
using System.Windows.Forms;
using selbeZa.Properties;

namespace selbeZa
{
    public class csiDatiProgetto : csiObject
    {
        public csiDatiProgetto(csiComponent component) : base(component, 0)
        {
        }
        /// <summary>
        /// Runs init immediately after the base constructor.
        /// </summary>
        public csiDatiProgetto(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// With bInit false, the object is built without init, like the one-argument constructor.
        /// With true, it behaves like the two-argument one.
        /// </summary>
        public csiDatiProgetto(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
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
            return 3131;
        }

        public override int getIcon(int mode)
        {
            return 478;
        }
        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// Committente and Progettista open a selection list of anagrafica entries and return the
        /// chosen entry's Nominativo. If none is chosen, they return an empty string rather than
        /// the current value. Any other variable name returns value unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Committente") || varname.Equals("Progettista"))
            {
                csiAnagrafica elemento = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"),
                    this, "Seleziona da lista anagrafica", (int)csiTypes.CSI_ANAGRAFICA, "", false, component.getCmpArchivio("anagrafica"), false);
                if (!Object.Equals(elemento, null)) return elemento.Nominativo;
                else return "";
            }
            else
                return value;
        }

        // proprietà ////////////////////////////////////////////////////////////////////////////////////////////////////////////

        [System.ComponentModel.Editor(typeof(csiDateTimeEditor),
        typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Data"),
        System.ComponentModel.Category("A) Generale")]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            // Stored as short date text, so any time part is dropped.
            set { setVar("Data", value.ToShortDateString()); }
        }
        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Descrizione"),
        System.ComponentModel.Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        /// <summary>
        /// Committente and Progettista use edsFindObjectEditor and are the two names that find
        /// resolves. The stored text is the entry's Nominativo, not an ID.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Committente"),
        System.ComponentModel.Category("A) Generale")]
        public string Committente
        {
            get { return getVarS("Committente"); }
            set { setVar("Committente", value); }
        }
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Progettista"),
        System.ComponentModel.Category("A) Generale")]
        public string Progettista
        {
            get { return getVarS("Progettista"); }
            set { setVar("Progettista", value); }
        }

    }
}
