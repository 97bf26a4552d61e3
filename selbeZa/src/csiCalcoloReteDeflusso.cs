/*
 * Opzioni di calcolo della rete di deflusso ("CalcoloReteDeflusso"): metodo, formula di resistenza,
 * formula per il tempo di corrivazione, precisione, Cotecchia (invaso-Iannelli), limiti di verifica
 * (velocità massima e franco minimo) e l'esito dell'ultimo calcolo. csiDefNet.calculate legge questi
 * valori e scrive "verifica"; canali e alvei li leggono per nome tramite csiParser.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// oggetto csiCalcoloReteDeflusso (Calcolo rete di deflusso)
    /// </summary>
    public class csiCalcoloReteDeflusso : csiObject
    {
        /// <summary>
        /// The prefixes A) to D) fix the order of the grid categories, since the grid sorts
        /// category names alphabetically.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catMetodo = "B) Metodo di calcolo";
        public const string catVerifiche = "C) Verifiche";
        public const string catRisultati = "D) Risultati";

        #region costruttori ###################################################
        public csiCalcoloReteDeflusso(csiComponent component)
            : base(component, 0)
        {
        }
        public csiCalcoloReteDeflusso(csiComponent component, int index)
            : base(component, index)
        {
        }
        #endregion

        #region metodi obbligatori ########################################
        /// <summary>
        /// The base class defaults are set first. The name then comes from component.getNextName
        /// for this object's type, in the same way as in the other calculation-options objects.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }
        public override string objectName()
        {
            return "CalcoloReteDeflusso";
        }
        public override int csiType()
        {
            return csiObjectType.CalcoloReteDeflusso;
        }
        public override int getIcon(int mode)
        {
            return 1192;
        }
        public override bool isSingle()
        {
            return true;
        }
        #endregion

        #region liste enumerate e converters
        /// <summary>
        /// One converter serves three properties. With Supported and Exclusive both true, the grid
        /// offers a drop-down limited to the returned list.
        /// </summary>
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
                // Each branch compares the property's name, so Metodo, Formula and FormulaQ each
                // get their own DefNet list. Any other property gets null, and a renamed property
                // would lose its list.
                if (context.PropertyDescriptor.Name.Equals("Metodo"))
                    return new StandardValuesCollection(DefNet._ListofMetodo);
                else if (context.PropertyDescriptor.Name.Equals("Formula"))
                    return new StandardValuesCollection(DefNet._ListofFormula);
                else if (context.PropertyDescriptor.Name.Equals("FormulaQ"))
                    return new StandardValuesCollection(DefNet._ListofFormulaQ);
                else
                    return null;
            }
        }
        #endregion

        #region proprietà
        [DisplayName("Nome")]
        [Description("Nome")]
        [Category(catGenerale)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [DisplayName("Metodo")]
        [Description("Metodo di calcolo delle portate (corrivazione, invaso, invaso-Iannelli, razionale)")]
        [Category(catMetodo)]
        [TypeConverter(typeof(objStringConverter))]
        public string Metodo
        {
            // The fallback here is the literal "Razionale", whereas FormulaQ and Formula fall back
            // to the first entry of their lists.
            get { return getCheckString("Metodo", "Razionale"); }
            set { setVar("Metodo", value); }
        }

        [DisplayName("Formula portate")]
        [Description("Formula per il tempo di corrivazione dei bacini (Giandotti, Ventura, Pasini, Kirpich)")]
        [Category(catMetodo)]
        [TypeConverter(typeof(objStringConverter))]
        public string FormulaQ
        {
            // The fallback is DefNet._ListofFormulaQ[0], so reordering that list changes the
            // default formula.
            get { return getCheckString("FormulaQ", DefNet._ListofFormulaQ[0]); }
            set { setVar("FormulaQ", value); }
        }

        [DisplayName("Formula di resistenza")]
        [Description("Formula di moto uniforme dei canali: il coefficiente di scabrezza si legge dalla tipologia (Kgs, Kms, Kcb, Kck)")]
        [Category(catMetodo)]
        [TypeConverter(typeof(objStringConverter))]
        public string Formula
        {
            get { return getCheckString("Formula", DefNet._ListofFormula[0]); }
            set { setVar("Formula", value); }
        }

        [DisplayName("Precisione")]
        [Description("Precisione delle iterazioni di calcolo")]
        [Category(catMetodo)]
        public double Precisione
        {
            get
            {
                // A stored value of zero or below is never returned; 0.001 is returned in its
                // place. The setter stores the raw value, so writing 0 or -1 still reads back as
                // 0.001.
                double d = getVarD("Precisione");
                return d > 0 ? d : 0.001;
            }
            set { setVar("Precisione", value); }
        }

        [DisplayName("Cotecchia")]
        [Description("Metodo invaso-Iannelli: volume proprio della rete calcolato sull'intera sezione (Cotecchia)")]
        [Category(catMetodo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Cotecchia
        {
            // The booleans go through getVarB and setVarB rather than getVar and setVar, and
            // edsBooleanConverter handles how they appear in the grid.
            get { return getVarB("Cotecchia"); }
            set { setVarB("Cotecchia", value); }
        }

        [DisplayName("Verifiche")]
        [Description("Verifica del franco minimo negli alvei")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Verifiche
        {
            get { return getVarB("Verifiche"); }
            set { setVarB("Verifiche", value); }
        }

        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità massima")]
        [Description("Velocità massima ammessa nei canali (0 = nessun controllo)")]
        [Category(catVerifiche)]
        public double Vmax
        {
            get { return getVarD("Vmax"); }
            set { setVar("Vmax", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Franco minimo")]
        [Description("Franco minimo ammesso nei canali (0 = nessun controllo)")]
        [Category(catVerifiche)]
        public double Fmin
        {
            get { return getVarD("Fmin"); }
            set { setVar("Fmin", value); }
        }

        /// <summary>
        /// ReadOnly(true) only stops the grid from editing this value. The public setter still lets
        /// code write the result of the calculation, under the lowercase key "verifica".
        /// </summary>
        [DisplayName("Verifica")]
        [Description("Esito dell'ultimo calcolo della rete")]
        [Category(catRisultati)]
        [ReadOnly(true)]
        public string verifica
        {
            get { return getVarS("verifica"); }
            set { setVar("verifica", value); }
        }
        #endregion
    }
}
