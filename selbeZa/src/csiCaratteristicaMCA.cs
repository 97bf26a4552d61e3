/// Libreria csiCaratteristicaMCA

using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Describes one characteristic used in market comparison: a unique Codice, a description, an
    /// evaluation criterion, a disabled flag, a type and a formula, all kept in the base object's
    /// keyed store and edited in the property grid. getCheck requires Codice to be set and, on
    /// insert, not already present among objects of type 3160. copyFrom carries every field across
    /// but avoids a duplicate Codice inside the same component. The Tipo property is restricted to
    /// StiImm._ListofMCATipoCar through the nested converter.
    /// </summary>
    public class csiCaratteristicaMCA : csiObject
    {
        public csiCaratteristicaMCA(csiComponent component) : base(component,0)
        {
        }
        public csiCaratteristicaMCA(csiComponent component, int index)
            : base(component, index)
        {
        }
        public csiCaratteristicaMCA(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // Only this overload calls init(); the other two constructors leave initialisation to
            // the caller, and the bInit value itself is not read.
            init();
        }
        public override string objectName()
        {
            return "CaratteristicaMCA";
        }
        public override int csiType()
        {
            return 3160;
        }
        public override csiCheck getCheck(checkMode mode)
        { 
            // The duplicate test runs first and only in insert mode, so on insert an empty Codice
            // that other rows already share is reported as already used rather than as unassigned;
            // in other modes only emptiness is checked.
            if (mode == checkMode.insert && component.getDataCount(this.csiType(), "Codice", Codice) > 0)
                return csiCheck.getFalse("Codice già utilizzato");
            else if (Codice.Equals(""))
                return csiCheck.getFalse("Codice non assegnato");
            else
                return csiCheck.getTrue();
        }
        public override int getIcon(int mode)
        {
            return 1038;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException unless csiObj is a csiCaratteristicaMCA.
            csiCaratteristicaMCA c = (csiCaratteristicaMCA)csiObj;
            // Codice is copied only across components; a copy inside the same component keeps its
            // own Codice, so it cannot collide with the source under the insert check.
            if (!c.component.Equals(component))
                Codice = c.Codice;
            Descrizione = c.Descrizione;
            Criterio = c.Criterio;
            Disabilitato = c.Disabilitato;
            Tipo = c.Tipo;
            Formula = c.Formula;
        }
        //#############################################################
        //# Features
        //#############################################################

        [Description("Codice")]
        [Category("A) Generale")]
        public string Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Criterio di valutazione del prezzo marginale")]
        [Category("A) Generale")]
        public string Criterio
        {
            get { return getVarS("Criterio"); }
            set { setVar("Criterio", value); }
        }
        [Description("Caratteristica disabilitata")]
        [Category("A) Generale")]
        [Extended(true)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            get { return getVarB("Disabilitato"); }
            set { setVar("Disabilitato", value); }
        }
        [Description("Tipo di caratteristica")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get
            {
                // The first entry of StiImm._ListofMCATipoCar, the same list the converter offers,
                // is passed to getCheckString together with the key.
                return getCheckString("Tipo", StiImm._ListofMCATipoCar[0]);
            }
            set { setVar("Tipo", value); }
        }
        [Description("Valore in funzione del tipo:\n\r-PREZZO\n\r-Valore costante")]
        [Category("A) Generale")]
        public string Formula
        {
            get { return getVarS("Formula"); }
            set { setVar("Formula", value); }
        }

        public static string[] _ListofDominio = { "Unità immobiliare", "Edificio", "Territorio" };

        //#####################
        //# Converter Function
        //#####################
        class objStringConverter : StringConverter
        {
            /// <summary>
            /// Returning true from this method and the next makes the grid show a drop-down that
            /// accepts only the listed values.
            /// </summary>
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // The class and the property are matched by name strings, so the list is returned
                // only for the Tipo property of this class; any other request gets null, which
                // means no standard values.
                if (context.PropertyDescriptor.ComponentType.Name == "csiCaratteristicaMCA")
                {
                    if (context.PropertyDescriptor.Name == "Tipo")
                        return new StandardValuesCollection(StiImm._ListofMCATipoCar);
                }
                return null;
            }
        }

    }
}
