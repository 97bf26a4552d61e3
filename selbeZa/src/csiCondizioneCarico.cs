using System.ComponentModel;

namespace selbeZa
{
    public class csiCondizioneCarico : csiObject
    {
        private const string catCmb = "C) Coefficienti di combinazione NTC18.Tab2.5.I";
        private const string catCarichi = "E) Carichi di esercizio NTC18.Tab3.1.II";

        /// <summary>
        /// incrementa il contatore di uno e restituisce un csiCondizioneCarico con index=numerodiobject,non inizializzato.
        /// </summary>
        /// <param name="component">componente grasshopper a cui appartiene l'oggetto</param>
        public csiCondizioneCarico(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// restituisce un csiCondizioneCarico con index=index.
        /// </summary>
        /// <param name="component">componente grasshopper a cui appartiene l'oggetto</param>
        /// <param name="index">codice dell'oggetto</param>
        public csiCondizioneCarico(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// restituisce un csiCondizioneCarico con index=index, ed eventualmente lo inizializza
        /// </summary>
        /// <param name="component">componente grasshopper a cui appartiene l'oggetto</param>
        /// <param name="index">codice dell'oggetto</param>
        /// <param name="bInit">true => inizializzazione</param>
        public csiCondizioneCarico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();

            psi0 = 0.7;
            psi1 = 0.5;
            psi2 = 0.3;
        }

        public override string objectName()
        {
            return "CondizioneCarico";
        }

        public override string objectListName()
        {
            return "CondizioniCarico";
        }

        public override int csiType()
        {
            return 117;
        }

        public override int getIcon(int mode)
        {
            return 1037;
        }

        public static void checkExists(csiComponent component, string Nome, string Descrizione, double psi0, double psi1, double psi2, double qk)
        {
            // verifico se la condizione di carico esiste già:
            //      nel caso non esista la aggiungo al model 
            csiCondizioneCarico obj = (csiCondizioneCarico)component.getObject(117, "Nome", Nome);

            if (Equals(obj, null))
            {
                // la condizione di carico non esiste la aggiungo al model
                obj = new csiCondizioneCarico(component);

                // inizializzazione
                obj.createDataRow();
                obj.setDefault();

                // assegnazione
                obj.Nome = Nome;
                obj.Descrizione = Descrizione;
                obj.psi0 = psi0;
                obj.psi1 = psi1;
                obj.psi2 = psi2;
                obj.qk = qk;

                component.addNewObject(obj);
            }
        }

        public static double getQk(csiComponent component, string Nome)
        {
            double qk = 0;

            csiCondizioneCarico obj = (csiCondizioneCarico)component.getObject(117, "Nome", Nome);
            if (obj != null) qk = obj.qk;

            return qk;
        }

        /// <summary>
        /// Nome della condizione di carico
        /// </summary>
        [Description("Nome"), Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get
            {
                return getVarS("Nome");
            }
            set
            {
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else
                    showPrimaryKey("Nome");
            }
        }

        /// <summary>
        /// Descrizione della condizione di carico
        /// </summary>
        [Description("Descrizione"), Category("A) Generale")]
        [Position(2, 2, 2)]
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

        /// <summary>
        /// coefficiente di combinazione per combinazioni rare
        /// </summary>
        [Description("Coefficiente di combinazione psi0" + "\r\n" + "rara"),
        Category(catCmb)]
        public double psi0
        {
            get
            {
                return getVarD("psi0");
            }
            set
            {
                setVar("psi0", value);
            }
        }

        /// <summary>
        /// coefficiente di combinazione per combinazioni frequenti
        /// </summary>
        [Description("Coefficiente di combinazione psi1" + "\r\n" + "frequente"),
        Category(catCmb)]
        public double psi1
        {
            get
            {
                return getVarD("psi1");
            }
            set
            {
                setVar("psi1", value);
            }
        }

        /// <summary>
        /// coefficiente di combinazione per combinazioni quasi permanenti e sismiche
        /// </summary>
        [Description("Coefficiente di combinazione psi2" + "\r\n" + "q.permanente, sismica"),
        Category(catCmb)]
        public double psi2
        {
            get
            {
                return getVarD("psi2");
            }
            set
            {
                setVar("psi2", value);
            }
        }

        // ------------- Carichi di esercizio ---------------

        /// <summary>
        /// valore caratteristico del carico verticale
        /// </summary>
        [Description("Carico distribuito verticale qk"), Category(catCarichi)]
        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        public double qk
        {
            get
            {
                return getVarD("qk");
            }
            set
            {
                setVar("qk", value);
            }
        }
    }
}
