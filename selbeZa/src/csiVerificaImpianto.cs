/*
 * Plant verification records attached to a declaration by sharing its Codice. The base type holds
 * the Codice, a Presente flag and an Esito outcome chosen from a fixed list. The declaration's
 * printObject renders and appends a plant's section only when Presente is true.
 * csiVerificaImpiantoIdrico adds the water plant's type, name and icon, plus three Prova checks
 * whose dropdown comes from _ListofEsitoProva.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiVerificaImpianto : csiObject
    {
        /// <summary>
        /// The first entries are the defaults passed to getCheckString: "Idoneo" for Esito and
        /// "Verifica non effettuata" for every Prova.
        /// </summary>
        public static string[] _ListofEsitoVerifica = new string[] { "Idoneo", "Non idoneo" };
        public static string[] _ListofEsitoProva = new string[] { "Verifica non effettuata", "Esito positivo", "Esito negativo" };

        /// <summary>
        /// Skips init, so component.setDefault is not applied by this constructor.
        /// </summary>
        public csiVerificaImpianto(csiComponent component) : base(component, 0)
        {
        }

        public csiVerificaImpianto(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            component.setDefault(this);
        }

        public override int getIcon(int mode)
        {
            return 264;
        }

        /// <summary>
        /// Only Esito gets a list here; the derived class declares its own converter for the Prova
        /// properties.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name == "Esito")
                    return new TypeConverter.StandardValuesCollection(csiVerificaImpianto._ListofEsitoVerifica);
                return null;
            }
        }

        #region PROPRIETA'

        [Description("Codice"), Category("A) Generale")]
        public string Codice
        {
            get { return this.getVarS("Codice"); }
            set { this.setVar("Codice", value); }
        }


        /// <summary>
        /// The declaration's printObject includes this plant's section only when this is true.
        /// </summary>
        [Description("Impianto presente e da verificare"), Category("A) Generale"), TypeConverter(typeof(edsBooleanConverter))]
        public bool Presente
        {
            get { return this.getVarB("Presente"); }
            set { this.setVar("Presente", value); }
        }

        [Description("Esito verifica impianto"), Category("A) Generale"), TypeConverterAttribute(typeof(objStringConverter))]
        public string Esito
        {
            get { return this.getCheckString("Esito", _ListofEsitoVerifica[0]); }
            set { this.setVar("Esito", value); }
        }

        #endregion


    }

    public class csiVerificaImpiantoIdrico : csiVerificaImpianto
    {
        public csiVerificaImpiantoIdrico(csiComponent component) : base(component, 0)
        {
        }
        public csiVerificaImpiantoIdrico(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public override void init()
        {
            component.setDefault(this);
        }

        /// <summary>
        /// This name builds both the template path object.template.VerificaImpiantoIdrico.docx and
        /// the temp file name in the declaration's printObject.
        /// </summary>
        public override string objectName()
        {
            return "VerificaImpiantoIdrico";
        }

        /// <summary>
        /// The declaration matches and creates this record by this type, using csiOT_InstIdrico
        /// both in getCommands and in printObject.
        /// </summary>
        public override int csiType()
        {
            return csiObjects.csiOT_InstIdrico;
        }

        public override int getIcon(int mode)
        {
            return 1126;
        }

        /// <summary>
        /// This nested class hides the inherited objStringConverter inside
        /// csiVerificaImpiantoIdrico, so the Prova attributes below bind to it, while Esito,
        /// declared in the base class, keeps the base converter. Any property name starting with
        /// "Prova" gets the outcome list.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.StartsWith("Prova"))
                    return new TypeConverter.StandardValuesCollection(csiVerificaImpianto._ListofEsitoProva);
                return null;
            }
        }

        [DisplayName("Verificata l'efficienza dei sistemi di scarico"), Category("B) Verifiche"), TypeConverterAttribute(typeof(objStringConverter))]
        public string Prova1
        {
            get { return this.getCheckString("Prova1", _ListofEsitoProva[0]); }
            set { this.setVar("Prova1", value); }
        }
        [DisplayName("Effettuata la verifica di scarico dell'impianto"), Category("B) Verifiche"), TypeConverterAttribute(typeof(objStringConverter))]
        public string Prova2
        {
            get { return this.getCheckString("Prova2", _ListofEsitoProva[0]); }
            set { this.setVar("Prova2", value); }
        }
        [DisplayName("Verificata l'efficienza dell'impianto di addolcimento/depurazione"), Category("B) Verifiche"), TypeConverterAttribute(typeof(objStringConverter))]
        public string Prova3
        {
            get { return this.getCheckString("Prova3", _ListofEsitoProva[0]); }
            set { this.setVar("Prova3", value); }
        }
    }
}
