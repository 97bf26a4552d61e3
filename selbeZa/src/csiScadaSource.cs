/*
 * Describes a live data source by name, protocol, description and connection string, each stored
 * through the csiObject variable accessors. The protocol is limited to the entries of _ListofTipo
 * by a nested converter that offers them as an exclusive drop-down in a property grid. Insertion
 * is refused while the name is empty.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiScadaSource : csiObject
    {
        /// <summary>
        /// Shared by the Tipo getter and the converter; its first entry is the default passed to
        /// getCheckString.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "MQTT", "OPC" };

        #region Proprietà dell'oggetto
        [Description("Nome della sorgente dati live")]
        [Category("A) Generale")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [Description("Tipo di protocollo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get { return getCheckString("Tipo",_ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        [Description("Indica il significato della sorgente dati")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Stringa di connessione per il collegamento")]
        [Category("A) Generale")]
        public string Connessione
        {
            get { return getVarS("Connessione"); }
            set { setVar("Connessione", value); }
        }
        #endregion

        /// <summary>
        /// Offers a fixed, non-editable list, and only for the property named Tipo; any other
        /// property gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return (true); }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return (true); }
            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                return null;
            }
        }

        /// <summary>
        /// Unlike the indexed constructor, this one does not call init.
        /// </summary>
        public csiScadaSource(csiComponent component)
            : base(component, 0)
        {
        }
        public csiScadaSource(csiComponent component, int index)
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

        public override string objectName() { return "ScadaSource"; }
        public override string objectListName() { return "ScadaSources"; }
        public override int csiType() { return 614; }
        public override int getIcon(int mode) { return 463; }
        public override csiCheck getCheck(checkMode mode)
        {
            // Only the insert check requires a name; every other mode passes.
            if ((mode == checkMode.insert) && (Nome.Equals("")))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

    }
}
