using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Data;

namespace selbeZa
{
    // Le Prestazioni svolte vengono aggiunte dall'utente in tabella per indicare i vari incarichi svolti nel corso degli anni.
    // Va certa la coerenza dal momento che l'incarico è definito da Num, azionabile anche da qui
    // Questa tabella va a completare l'altra relativa agli Incarichi, sempre con correlazione Num.
    // I campi riportati sono basati in generale su quelli della tabella Incarichi, per simulare la struttura della prestazione
    // dal punto di vista del committente (o titolare incarico):
    // Inca Num           -> riferimento 
    // Inca Oggetto       -> descrizione azioni base
    // Prest Tipo         -> BASE/SPECIALISTICA
    // Prest PA           -> Il soggetto che esegue la prestazione nel raggruppamento (per l'incarico è per forza il Titolare, ma con una prestazione potrebbe essere un qualunque cotitolare appartenente al raggruppamento)
    // Prest PP           -> Percentuale di Pertinenza nella prestazione di associazione (%)
    // Prest Impo         -> Onorario d'incarico + Spese
    // Prest DIni         -> Data d'inizio attività, se dichiarata
    // Prest DFin         -> Data di fine attività, se conosciuta
    // Prest PSvolta      -> Percentuale di svolgimento attività (%)

    public class csiPrestazione: csiObject
    {
        public static string[] _ListofIncarichi;
        public static string[] _ListofTipoPrestazione;

        class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.ComponentType.Name == "csiPrestazione")
                {
                    if (context.PropertyDescriptor.Name == "Esecutore") return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                    if (context.PropertyDescriptor.Name == "Incarico") return new StandardValuesCollection(_ListofIncarichi);
                    if (context.PropertyDescriptor.Name == "TipoPrestazione") return new StandardValuesCollection(_ListofTipoPrestazione);
                }
                return null;
            }
        }

        public csiPrestazione(csiComponent component) : base(component, 0) 
        { 
        }

        public csiPrestazione(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiPrestazione(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            component.updateAnagrafica("Nominativo", false);
            _ListofIncarichi = component.fillStringList(_ListofIncarichi, 339, "Num", false);

            DataTable dt = component.getDataTable(341);
            if (!Object.Equals(dt, null))
            {
                _ListofTipoPrestazione = new string[dt.Rows.Count];
                for (int i = 1; i <= dt.Rows.Count; i++)
                    _ListofTipoPrestazione[i-1] = (string)dt.Rows[i - 1]["PrestazioneBase"] + " di " + (string)dt.Rows[i - 1]["Opera"];
            }

        }

        public override string objectName()
        {
            return "Prestazione";
        }
        public override int csiType()
        {
            return 340;
        }
        public override int csiParent()
        {
            return 344;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "Incarico", "Num" };
        }
        public override int getIcon(int mode)
        {
            return 264;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        [Description("Incarico"), Category("A) Generale"), TypeConverter(typeof(objStringConverter)), RefKey(2, "Incarico.Num")]
        public string Incarico
        {
            get { return (_ListofIncarichi != null && _ListofIncarichi.Length > 0) ? getCheckString("Incarico", _ListofIncarichi[0]) : "";}
            set { setVar("Incarico", value); }
        }
        
        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Tipo di prestazione"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string TipoPrestazione
        {
            get { return getVarS("TipoPrestazione"); }
            set { setVar("TipoPrestazione", value); }
        }

        [Description("Soggetto che ha svolto la prestazione (anche se non in qualità di titolare dell’incarico)"), Category("A) Generale"), TypeConverter(typeof(objStringConverter)), RefKey(2, "Anagrafica.Nominativo")]
        public string Esecutore
        {
            get { return getVarS("Esecutore"); }
            set { setVar("Esecutore", value); }
        }
        [Description("Importo"), Category("A) Generale")]
        public double Importo
        {
            get { return getVarD("Importo"); }
            set { setVar("Importo", value); }
        }

        [Description("Data iniziale"), Category("A) Generale"), Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        public DateTime DataIni
        {
            get { return getVarDateTime("DataIni"); }
            set { setVar("DataIni", value); }
        }

        [Description("Data finale"), Category("A) Generale"), Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        public DateTime DataFin
        {
            get { return getVarDateTime("DataFin"); }
            set { setVar("DataFin", value); }
        }

        [Description("Percentuale svolta (qualora la prestazione non abbia data fine  perché ancora in corso)"), Category("A) Generale")]
        public double PercSvolta
        {
            get { return getVarD("PercSvolta"); }
            set { setVar("PercSvolta", value); }
        }

        [Description("Percentuale di pertinenza (es. per prestazioni svolte in qualità di Collaboratore o Associato)"), Category("A) Generale")]
        public double PercPertinenza
        {
            get { return getVarD("PercPertinenza"); }
            set { setVar("PercPertinenza", value); }
        }
    }
}
