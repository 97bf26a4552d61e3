/// Libreria csiCoefficienteTerritorioStiImm
/// Descrizione : questa classe rappresenta i coefficienti della valutazione immobiliare

using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Stores an area-level (territory) valuation coefficient with the same layout as the building
    /// coefficients: a Tipo limited to Ambiente, Parcheggi, Verde and Servizi, a Descrizione and a
    /// Valore declared in ]0;2]. Objects have type 3054. getCheck validates Descrizione, checkCoeff
    /// seeds thirteen defaults when they are absent, and getCoeffLabel turns a Tipo and a Valore
    /// back into the matching Descrizione.
    /// </summary>
    public class csiCoefficienteTerritorioStiImm : csiObject
    {
        public csiCoefficienteTerritorioStiImm(csiComponent component)
            : base(component, 0)
        {
        }
        public csiCoefficienteTerritorioStiImm(csiComponent component, int index)
            : base(component, index)
        {
        }
        public csiCoefficienteTerritorioStiImm(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }
        /// <summary>
        /// This array is the single source for the allowed Tipo values: the getter, the setter and
        /// the converter all read it, so adding a type means adding it here.
        /// </summary>
        private static string[] _ListofTipoCoefficiente = { "Ambiente", "Parcheggi", "Verde" ,"Servizi" };
        [Description("Tipo di coefficiente")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Ambiente;Parcheggi;Verde;Servizi")]
        public string Tipo
        {
            get
            {
                // A stored Tipo outside the array reads back as Ambiente, its first entry.
                string s = getVarS("Tipo");
                for (int i = 1; i <= _ListofTipoCoefficiente.Length; i++)
                    if (_ListofTipoCoefficiente[i - 1] == s)
                        return s;
                return _ListofTipoCoefficiente[0];
            }
            set
            {
                // Only exact matches are written; for example Verde is stored, while verde leaves
                // Tipo unchanged.
                for (int i = 1; i <= _ListofTipoCoefficiente.Length; i++)
                    if (_ListofTipoCoefficiente[i - 1] == value)
                        setVar("Tipo", _ListofTipoCoefficiente[i - 1]);
            }
        }
        [Description("Descrizione")]
        [Category("A) Generale")]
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
        [Description("Valore")]
        [Category("A) Generale")]
        [Range("]0;2]")]
        public double Valore
        {
            get
            {
                return getVarD("Valore");
            }
            set
            {
                // When checkRange rejects the value, nothing is written and showRange is called
                // instead.
                if (checkRange("Valore", value))
                    setVar("Valore", value);
                else
                    showRange("Valore");
            }
        }
        //#####################
        //# Converter Function
        //#####################
        class objStringConverter : StringConverter
        {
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
                // Unlike the unit coefficient converter, this one does not check the owning class,
                // only the property name Tipo.
                if (context.PropertyDescriptor.Name == "Tipo")
                    return new StandardValuesCollection(csiCoefficienteTerritorioStiImm._ListofTipoCoefficiente);
                else
                    return null;
            }
        }
        //#############################################################
        //# overridable functions
        //#############################################################
        public override string objectName()
        {
            return "CoefficienteTerritorioStiImm";
        }

        public override int csiType()
        {
            return 3054;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // The insert check counts existing 3054 objects with the same Descrizione and
            // Tipo, so it tells ottimo under Parcheggi from ottimo under Verde; the
            // empty test applies in all modes.
            if (mode == checkMode.insert && component.getDataCount(this.csiType(), "Tipo", Tipo, "Descrizione", Descrizione) > 0)
                return csiCheck.getFalse("Descrizione già utilizzata");
            else if (Descrizione.Equals(""))
                return csiCheck.getFalse("Descrizione non assegnata");
            else
                return csiCheck.getTrue();
        }
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override int getIcon(int mode)
        {
            return 1038;
        }
        //#############################################################
        //# Static function
        //#############################################################
        public static void checkCoeff(csiComponent component)
        {
            // The descriptions ottimo, medio and carente recur under Parcheggi, Verde and Servizi;
            // each one is a separate record because checkCoefficienteTerritorio looks up
            // Descrizione and Tipo together. Existing records, and any Valore edited on them, are
            // left as they are.
            checkCoefficienteTerritorio(component, "di pregio", "Ambiente", 1.02);
            checkCoefficienteTerritorio(component, "buono", "Ambiente", 1.01);
            checkCoefficienteTerritorio(component, "normale", "Ambiente", 1.0);
            checkCoefficienteTerritorio(component, "degradato", "Ambiente", 0.98);

            checkCoefficienteTerritorio(component, "ottimo", "Parcheggi", 1.01);
            checkCoefficienteTerritorio(component, "medio", "Parcheggi", 1.0);
            checkCoefficienteTerritorio(component, "carente", "Parcheggi", 0.99);

            checkCoefficienteTerritorio(component, "ottimo", "Verde", 1.01);
            checkCoefficienteTerritorio(component, "medio", "Verde", 1.0);
            checkCoefficienteTerritorio(component, "carente", "Verde", 0.99);

            checkCoefficienteTerritorio(component, "ottimo", "Servizi", 1.01);
            checkCoefficienteTerritorio(component, "medio", "Servizi", 1.0);
            checkCoefficienteTerritorio(component, "carente", "Servizi", 0.99);
        }
        public static string getCoeffLabel(csiComponent component, string tipo, double value)
        {
            // Valore is compared as text produced by value.ToString() in the current culture. The
            // record seeded for Servizi with 1.01 is the one described ottimo, and (non assegnato)
            // is returned when nothing matches.
            csiObject[] cf = component.getObjects(3054, "Tipo", tipo, "Valore", value.ToString(),false);
            if (cf != null && cf.Length > 0)
                return cf[0].getVarS("Descrizione");
            else
                return "(non assegnato)";
        }
        public static void checkCoefficienteTerritorio(csiComponent component, string Descrizione, string Tipo, double value)
        {
            // A null result is the only trigger for creating a record; an existing record with the
            // same Descrizione and Tipo is not updated to the given value.
            csiCoefficienteTerritorioStiImm cf = (csiCoefficienteTerritorioStiImm)component.getObject(3054, "Descrizione", Descrizione, "Tipo", Tipo);
            if (Object.Equals(cf, null))
            {
                cf = new csiCoefficienteTerritorioStiImm(component);
                // createDataRow and setDefault run before the fields are assigned, so the given
                // Descrizione, Tipo and value overwrite the defaults. Tipo and Valore still pass
                // through their setters' list and range checks before addNewObject registers the
                // object.
                cf.createDataRow();
                cf.setDefault();
                cf.Descrizione = Descrizione;
                cf.Tipo = Tipo;
                cf.Valore = value;
                component.addNewObject(cf);
            }
        }
    }
}
