/// Libreria csiCoefficienteUnitaStiImm
/// Descrizione : questa classe rappresenta i coefficienti della valutazione immobiliare

using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Stores a unit-level valuation coefficient and turns a property unit's chosen descriptions
    /// into numbers for a StiImm.Immobile. Each record holds a Tipo from a fourteen-entry list, a
    /// Descrizione, a Valore declared in ]0;2] and an optional Criterio. Records have type 3051 and
    /// are unique per Tipo and Descrizione pair. checkCoeff seeds the default tables once, and
    /// getCoeffValue maps a unit's stored description for a Tipo to its Valore. fillUnità copies
    /// the unit's name, date, surfaces, ratios and price into the Immobile, then adds one
    /// coefficient per characteristic to its _klist.
    /// </summary>
    public class csiCoefficienteUnitaStiImm : csiObject
    {
        public csiCoefficienteUnitaStiImm(csiComponent component): base(component,0)
        {                        
        }
        public csiCoefficienteUnitaStiImm(csiComponent component, int index)
            : base(component, index)
        {
        }
        public csiCoefficienteUnitaStiImm(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }
        /// <summary>
        /// internal, not private, so code elsewhere in the assembly can read the list. Every Tipo
        /// passed by checkCoeff must appear here, because the setter ignores any other value;
        /// PosizionePiano, Servizi, Manutenzione and Impianti are included, and without them those
        /// seeded records would read back as Stato.
        /// </summary>
        internal static string[] _ListofTipoCoefficiente = { "Stato", "Finiture", "Piano","PosizionePiano", "Destinazione", "Estensione", "Luminosità", "Prospetto", "Orientamento", "Altezza", "ClasseEnergetica", "Servizi", "Manutenzione","Impianti" };
        [Description("Tipo di coefficiente")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Stato;Finiture;Piano;Destinazione;Estensione;Luminosità;Prospetto;Orientamento;Altezza;ClasseEnergetica")]
        public string Tipo
        {
            get
            {
                // An unknown or empty stored Tipo reads as Stato, the first entry.
                string s = getVarS("Tipo");
                for (int i = 1; i <= _ListofTipoCoefficiente.Length; i++)
                    if (_ListofTipoCoefficiente[i - 1] == s)
                        return s;
                return _ListofTipoCoefficiente[0];
            }
            set
            {
                // A value not in the list is discarded without error; for example, Altezza is
                // stored, while altezza leaves the previous Tipo in place.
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
                // A value rejected by checkRange is not written; showRange is called and the old
                // Valore remains. The declared range ]0;2] closes at 2, which is where the seeded
                // Servizi value 2.0 sits.
                if (checkRange("Valore", value))
                    setVar("Valore", value);
                else
                    showRange("Valore");
            }
        }
        [Description("Criterio per la selezione automatica")]
        [Category("A) Generale")]
        public string Criterio
        {
            get
            {
                // Criterio is read through getCheckString with an empty second argument;
                // checkCoeff fills it only for the three Estensione records.
                return getCheckString("Criterio", "");
            }
            set
            {
                setVar("Criterio", value);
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
                // Both the owning class name and the property name must match before the list is
                // offered; otherwise null means the grid shows no standard values.
                if (context.PropertyDescriptor.ComponentType.Name == "csiCoefficienteUnitaStiImm")
                {
                    if(context.PropertyDescriptor.Name=="Tipo")
                        return new StandardValuesCollection(csiCoefficienteUnitaStiImm._ListofTipoCoefficiente);
                }
                return null;
            }
        }
        //#############################################################
        //# overridable functions
        //#############################################################
        public override string objectName()
        {
            return "CoefficienteUnitaStiImm";
        }

        public override int csiType()
        {
            return 3051;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // The duplicate count filters on Tipo and Descrizione together, so the same
            // description may exist under different types, for example ottima under Finiture and
            // under Servizi, or E under Orientamento and under ClasseEnergetica. An empty
            // Descrizione is refused in every mode.
            if (mode == checkMode.insert && component.getDataCount(this.csiType(),"Tipo", Tipo, "Descrizione", Descrizione) > 0)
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
            // The numeric value is compared as text from value.ToString() in the current culture;
            // the first matching record's Descrizione is returned, and (non assegnato) when there
            // is none.
            csiObject[] cf = component.getObjects(3051, "Tipo", tipo, "Valore", value.ToString(),false);
            if (cf != null && cf.Length > 0)
                return cf[0].getVarS("Descrizione");
            else
                return "(non assegnato)";
        }
        public static void checkCoeff(csiComponent component)
        {
            // Only the Estensione records pass a criterio; the three strings cover the adjacent
            // intervals [0;70], ]70;120] and ]120;300], which match the square-metre ranges in
            // their descriptions.
            checkCoefficienteUnità(component, "normale [70-120mq]", "Estensione", 1, "]70;120]");
            checkCoefficienteUnità(component, "piccolo [<70 mq]", "Estensione", 1.1, "[0;70]");
            checkCoefficienteUnità(component, "grande [>120 mq]", "Estensione", 0.9, "]120;300]");

            // Each remaining call uses the four-argument overload, so Criterio is empty. A record
            // already present with the same Descrizione and Tipo is kept unchanged, so repeated
            // calls add nothing and values edited by the user remain.
            checkCoefficienteUnità(component, "ottimo", "Stato", 1.1);
            checkCoefficienteUnità(component, "normale", "Stato", 1.0);
            checkCoefficienteUnità(component, "mediocre", "Stato", 0.85);
            checkCoefficienteUnità(component, "degradato", "Stato", 0.75);

            checkCoefficienteUnità(component, "ottima", "Finiture", 1.03);
            checkCoefficienteUnità(component, "normale", "Finiture", 1.0);
            checkCoefficienteUnità(component, "economica", "Finiture", 0.97);

            // piano basso and piano intermedio both have 1.0; they stay distinct records because
            // their Descrizione differs.
            checkCoefficienteUnità(component, "piano interrato", "PosizionePiano", 0.95);
            checkCoefficienteUnità(component, "piano terra", "PosizionePiano", 0.98);
            checkCoefficienteUnità(component, "piano basso", "PosizionePiano", 1.0);
            checkCoefficienteUnità(component, "piano intermedio", "PosizionePiano", 1.0);
            checkCoefficienteUnità(component, "piano alto", "PosizionePiano", 1.05);
            checkCoefficienteUnità(component, "piano attico", "PosizionePiano", 1.10);

            checkCoefficienteUnità(component, "abitazioni residenziali", "Destinazione", 1.0);
            checkCoefficienteUnità(component, "autorimesse comuni", "Destinazione", 0.3);
            checkCoefficienteUnità(component, "magazzini", "Destinazione", 0.8);
            checkCoefficienteUnità(component, "negozi", "Destinazione", 1.5);
            checkCoefficienteUnità(component, "laboratori", "Destinazione", 0.9);
            checkCoefficienteUnità(component, "uffici", "Destinazione", 1.2);
            checkCoefficienteUnità(component, "autorimessa", "Destinazione", 0.6);
            checkCoefficienteUnità(component, "giardino", "Destinazione", 0.6);
            checkCoefficienteUnità(component, "spazio comune", "Destinazione", 0.6);

            checkCoefficienteUnità(component, "N", "Orientamento", 0.95);
            checkCoefficienteUnità(component, "NW", "Orientamento", 0.96);
            checkCoefficienteUnità(component, "NE", "Orientamento", 0.96);
            checkCoefficienteUnità(component, "S", "Orientamento", 1);
            checkCoefficienteUnità(component, "SW", "Orientamento", 0.99);
            checkCoefficienteUnità(component, "SE", "Orientamento", 0.99);
            checkCoefficienteUnità(component, "E", "Orientamento", 0.99);
            checkCoefficienteUnità(component, "W", "Orientamento", 0.99);

            checkCoefficienteUnità(component, "Normale", "Luminosità", 1);
            checkCoefficienteUnità(component, "Molto luminoso", "Luminosità", 1.1);
            checkCoefficienteUnità(component, "Poco luminoso", "Luminosità", 0.95);
            checkCoefficienteUnità(component, "Luminosità insufficiente", "Luminosità", 0.85);

            checkCoefficienteUnità(component, "molto panoramica", "Prospetto", 1.2);
            checkCoefficienteUnità(component, "panoramica", "Prospetto", 1.1);
            checkCoefficienteUnità(component, "su strade normali", "Prospetto", 1.0);
            checkCoefficienteUnità(component, "su strade strette", "Prospetto", 0.99);
            checkCoefficienteUnità(component, "senza vedute o luci", "Prospetto", 0.75);

            checkCoefficienteUnità(component, "inferiore a 200 cm", "Altezza", 0.7);
            checkCoefficienteUnità(component, "da 200 a 270 cm", "Altezza", 0.8);
            checkCoefficienteUnità(component, "da 270 a 300 cm", "Altezza", 1);
            checkCoefficienteUnità(component, "oltre 300 cm", "Altezza", 1.05);

            // These ClasseEnergetica descriptions reuse letters already seeded under Orientamento,
            // such as E; lookup and uniqueness both pair Descrizione with Tipo, so the records do
            // not collide.
            checkCoefficienteUnità(component, "A", "ClasseEnergetica", 1.05);
            checkCoefficienteUnità(component, "B", "ClasseEnergetica", 1.02);
            checkCoefficienteUnità(component, "C", "ClasseEnergetica", 1);
            checkCoefficienteUnità(component, "D", "ClasseEnergetica", 0.98);
            checkCoefficienteUnità(component, "E", "ClasseEnergetica", 0.95);
            checkCoefficienteUnità(component, "F", "ClasseEnergetica", 0.93);
            checkCoefficienteUnità(component, "G", "ClasseEnergetica", 0.9);

            checkCoefficienteUnità(component, "sufficiente", "Servizi", 1.0);
            // Servizi spans 0.5 to 2.0, the widest spread seeded by this method.
            checkCoefficienteUnità(component, "insufficiente", "Servizi", 0.50);
            checkCoefficienteUnità(component, "discreta", "Servizi", 1.5);
            checkCoefficienteUnità(component, "ottima", "Servizi", 2.0);

            checkCoefficienteUnità(component, "sufficiente", "Manutenzione", 1);
            checkCoefficienteUnità(component, "insufficiente", "Manutenzione", 0.8);
            checkCoefficienteUnità(component, "efficiente", "Manutenzione", 1.2);

            checkCoefficienteUnità(component, "recenti", "Impianti", 1);
            checkCoefficienteUnità(component, "obsoleti", "Impianti", 0.8);
        }
        public static void checkCoefficienteUnità(csiComponent component, string Descrizione, string Tipo, double value)
        {
            // Convenience overload that seeds a record with an empty Criterio.
            checkCoefficienteUnità(component, Descrizione, Tipo,value, "");
        }
        public static void checkCoefficienteUnità(csiComponent component, string Descrizione, string Tipo, double value, string criterio)
        {
            // The search keys are Descrizione and Tipo, the same pair getCheck uses, so a record
            // is created only when that exact pair is missing.
            csiCoefficienteUnitaStiImm cf = (csiCoefficienteUnitaStiImm)component.getObject(3051, "Descrizione", Descrizione, "Tipo", Tipo);
            if (Object.Equals(cf, null))
            {
                cf = new csiCoefficienteUnitaStiImm(component);
                cf.createDataRow();
                // Defaults are applied right after the row is created and before the assignments,
                // so Descrizione, Tipo, Valore and Criterio end with the passed values, subject to
                // the Tipo list and Valore range checks in their setters.
                cf.setDefault();
                cf.Descrizione = Descrizione;
                cf.Tipo = Tipo;
                cf.Valore = value;
                cf.Criterio = criterio;
                component.addNewObject(cf);
            }
        }
        public static double getCoeffValue(csiComponent component, string Tipo,csiUnitaImmobiliare u)
        {
            // The unit's text for the characteristic named by Tipo selects the record; if
            // u.getPropertyValue returns SW for Orientamento, the lookup finds the seeded SW
            // record and returns 0.99.
            string val=u.getPropertyValue(Tipo);
            // An empty unit value and a description with no matching record both give 0, so a
            // caller cannot tell the two cases apart from the result.
            if (!val.Equals(""))
            {
                csiObject cf = component.getObject(3051, "Tipo", Tipo, "Descrizione", val);
                if (!Object.Equals(cf, null))
                    return cf.getVarD("Valore");
                else
                    return 0;
            }
            else
                return 0;
        }
        public static void fillUnità(csiComponent component,csiUnitaImmobiliare u,StiImm.Immobile imm)
        {
            // The Immobile is filled field by field from the unit. The five surfaces come from
            // getSuperficie with one TipoSuperficie each, and the ornament and service ratios and
            // the price are copied as they are.
            imm.nome = u.Nome;
            imm.data = u.DataR;
            imm.supComm = u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.commerciale);
            imm.supPrinc = u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.principale);
            imm.supSec = u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.secondaria);
            imm.supOrn = u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.ornamento);
            imm.supServ = u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.servizio);

            imm.alfaOrn = u.CoeffOrnamento;
            imm.alfaServ = u.CoeffServizio;
            imm.prezzo = u.Prezzo;

            // Each coefficient goes into _klist under the key UI. followed by the Tipo name, with
            // 0 wherever getCoeffValue finds no value.
            // The unit keeps its height description in AltezzaInterna; the records are of Tipo Altezza.
            csiObject cfAltezza = component.getObject(3051, "Tipo", "Altezza", "Descrizione", u.AltezzaInterna);
            imm._klist.Add("UI.AltezzaInterna", Object.Equals(cfAltezza, null) ? 0 : cfAltezza.getVarD("Valore"));
            imm._klist.Add("UI.Orientamento", getCoeffValue(component, "Orientamento", u));
            imm._klist.Add("UI.Prospetto", getCoeffValue(component, "Prospetto", u));
            imm._klist.Add("UI.Luminosità", getCoeffValue(component, "Luminosità", u));
            imm._klist.Add("UI.Estensione", getCoeffValue(component, "Estensione", u));
            imm._klist.Add("UI.PosizionePiano", getCoeffValue(component, "PosizionePiano", u));
            imm._klist.Add("UI.Finiture", getCoeffValue(component, "Finiture", u));
            imm._klist.Add("UI.Stato", getCoeffValue(component, "Stato", u));
            imm._klist.Add("UI.ClasseEnergetica", getCoeffValue(component, "ClasseEnergetica", u));
            // Autonomous heating and the lift are not looked up as coefficients; each is stored as
            // 1.0 when present and 0.0 when absent.
            if (u.RiscAuto)
                imm._klist.Add("UI.RiscaldamentoAutonomo", 1.0);
            else
                imm._klist.Add("UI.RiscaldamentoAutonomo", 0.0);

            if (u.isAscensore())
                imm._klist.Add("UI.Ascensore", 1.0);
            else
                imm._klist.Add("UI.Ascensore", 0.0);
        }
    }
}
