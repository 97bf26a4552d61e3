/// Libreria csiCoefficienteEdificioStiImm
/// Descrizione : questa classe rappresenta i coefficienti della valutazione immobiliare

using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Stores a building-level valuation coefficient: a Tipo from a fixed three-entry list, a
    /// unique Descrizione and a Valore declared in the range ]0;2]. The static list feeds the Tipo
    /// getter, the setter and the grid converter, so only its entries can be read back or stored.
    /// checkCoeff seeds eleven default records through checkCoefficienteEdificio, which creates
    /// each one only when no record with the same Descrizione and Tipo exists. getCoeffLabel maps a
    /// Tipo and a numeric Valore back to the Descrizione of a matching object of type 3053.
    /// </summary>
    public class csiCoefficienteEdificioStiImm : csiObject
    {
        public csiCoefficienteEdificioStiImm(csiComponent component): base(component,0)
        {                        
        }
        public csiCoefficienteEdificioStiImm(csiComponent component, int index)
            : base(component, index)
        {
        }
        public csiCoefficienteEdificioStiImm(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }
        private static string[] _ListofTipoCoefficiente = { "Stato", "Tipologia", "Dotazioni" };
        [Description("Tipo di coefficiente")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Stato;Tipologia;Dotazioni")]
        public string Tipo
        {
            get
            {
                // Any stored value not in the list, including an empty one, is reported as the
                // first entry, so a fresh record reads as Stato.
                string s = getVarS("Tipo");
                for (int i = 1; i <= _ListofTipoCoefficiente.Length; i++)
                    if (_ListofTipoCoefficiente[i - 1] == s)
                        return s;
                return _ListofTipoCoefficiente[0];
            }
            set
            {
                // The comparison is exact and case-sensitive; a value outside the list, such as
                // stato, is dropped without error and the previous Tipo stays.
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
                // An out-of-range value is not stored; showRange is called and Valore keeps its
                // earlier value.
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
                // Only the property name is tested here, not the owning class.
                if (context.PropertyDescriptor.Name == "Tipo")
                    return new StandardValuesCollection(csiCoefficienteEdificioStiImm._ListofTipoCoefficiente);
                else
                    return null;
            }
        }
        //#############################################################
        //# overridable functions
        //#############################################################
        public override string objectName()
        {
            return "CoefficienteEdificioStiImm";
        }

        public override int csiType()
        {
            return 3053;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // Uniqueness is by Descrizione and Tipo together, and is tested only
            // on insert; an empty Descrizione fails in every mode.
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
        public static string getCoeffLabel(csiComponent component, string tipo, double value)
        {
            // value.ToString() uses the current culture, so the text matched for 0.95 is 0,95
            // under a comma-decimal culture. The first match's Descrizione is returned, and a null
            // or empty result gives (non assegnato).
            csiObject[] cf = component.getObjects(3053, "Tipo", tipo, "Valore", value.ToString(),false);
            if (cf != null && cf.Length > 0)
                return cf[0].getVarS("Descrizione");
            else
                return "(non assegnato)";
        }

        public static void checkCoeff(csiComponent component)
        {
            // Each call only adds records that are missing, so running it again adds no duplicate
            // defaults and does not reset a Valore a user has changed. All seeded values lie
            // between 0.9 and 1.02, inside the declared range.
            checkCoefficienteEdificio(component, "ottimo", "Stato", 1.02);
            checkCoefficienteEdificio(component, "normale", "Stato", 1.0);
            checkCoefficienteEdificio(component, "mediocre", "Stato", 0.95);
            checkCoefficienteEdificio(component, "degradato", "Stato", 0.9);

            checkCoefficienteEdificio(component, "lusso", "Tipologia", 1.02);
            checkCoefficienteEdificio(component, "signorile", "Tipologia", 1.01);
            checkCoefficienteEdificio(component, "civile", "Tipologia", 1.0);
            checkCoefficienteEdificio(component, "economico", "Tipologia", 0.98);

            checkCoefficienteEdificio(component, "elevate", "Dotazioni", 1.01);
            checkCoefficienteEdificio(component, "normali", "Dotazioni", 1.0);
            checkCoefficienteEdificio(component, "carenti", "Dotazioni", 0.99);
        }
        public static void checkCoefficienteEdificio(csiComponent component, string Descrizione, string Tipo, double value)
        {
            // The lookup uses both Descrizione and Tipo, as getCheck does.
            csiCoefficienteEdificioStiImm cf = (csiCoefficienteEdificioStiImm)component.getObject(3053, "Descrizione", Descrizione, "Tipo", Tipo);
            if (Object.Equals(cf, null))
            {
                cf = new csiCoefficienteEdificioStiImm(component);
                // The row is created and defaults are applied first; the explicit assignments that
                // follow then replace whatever setDefault wrote for these three fields, after
                // which addNewObject adds the object to the component.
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
