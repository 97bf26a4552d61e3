using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    // csiIncaricoParziale estende tutte le caratteristiche di un csiIncarico aggiungendo alcuni campi supplementari:
    // 1) Capogruppo: booleano che indica se quest'incarico parziale corrisponde anche all'incarico principale, per distinguere le situazioni in cui
    // ho un'associazione di persone dove ognuna, svolgendo sostanzialmente attività sullo stesso incarico (qui inteso come oggetto),
    // ha un proprio numero d'incarico.
    // 2) TipoConferimento: similmente al campo "ModalitaConf" dell'incarico principale, serve a specificare se l'incarico è
    // parziale perché collegato ad altri (capogruppo e componenti del raggruppamento), per es. ingegnere-Ato-Comune).
    // 3) PercPertinenza: percentuale d'onorario che spetta a questo professionista.
    public class csiIncaricoParziale: csiIncarico
    {
        public csiIncaricoParziale(csiComponent component) : base(component, 0) 
        { 
        }

        public csiIncaricoParziale(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiIncaricoParziale(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            PercPertinenza = 100;
            Capogruppo = true;
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "IncaricoParziale";
        }
        public override int csiType()
        {
            return 344;
        }
        public override int getIcon(int mode)
        {
            return 264;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        //***************************************************
        // vettori di Lookup su altre tabelle
        //***************************************************
        //Per le tipologie di conferimento, possibilità di aggiungerne altre in coda
        public static string[] _ListofTipoConferimento = new string[] {
            "Incarico singolo",
            "Incarico in associazione/raggruppamento",
            "Incarico congiunto/collegiale"
        };

        class objStringConverter : StringConverter
        { // solo TipoConferimento
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.ComponentType.Name == "csiIncaricoParziale")
                {
                    if (context.PropertyDescriptor.Name == "TipoConferimento") return new StandardValuesCollection(_ListofTipoConferimento);
                }
                return null;
            }
        }

        [Description("Capogruppo dell'incarico"), Category("A) Generale"), TypeConverter(typeof(edsBooleanConverter))]
        public bool Capogruppo
        {
            get { return getVarB("Capogruppo"); }
            set { setVar("Capogruppo", value); }
        }

        [Description("Provvedimento del conferimento"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string TipoConferimento
        {
            get { return getCheckString("TipoConferimento", _ListofTipoConferimento[0]); }
            set { setVar("TipoConferimento", value); }
        }

        [Description("Percentuale di pertinenza"), Category("A) Generale")]
        public double PercPertinenza
        {
            get { return getVarD("PercPertinenza"); }
            set { setVar("PercPertinenza", value); }
        }
    }
}
