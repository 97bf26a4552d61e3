using System;
using selbeZa;
using selbeZa.core;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
#if DUPLICATE_IN_SELBEZA
    public class csiTrattoSezioneSolaioLC : csiTrattoSezioneSolaio
    {
        public csiTrattoSezioneSolaioLC(csiComponent component) : base(component)
        {
        }
        public csiTrattoSezioneSolaioLC(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Imposta i valori di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Inizializza le variabili interne
        /// </summary>
        public override void init()
        {
            base.init();
        }
        /// <summary>
        /// torna il nome dell'oggetto
        /// </summary>
        /// <returns>nome dell'oggetto</returns>
        public override string objectName()
        {
            return "TrattoSezioneSolaioLC";
        }
        /// <summary>
        /// torna il nome della lista dell'oggetto
        /// </summary>
        /// <returns>lista dell'oggetto</returns>
        public override string objectListName()
        {
            return "TrattiSezioneSolaioLC";
        }
        /// <summary>
        /// Torna il tipo csi dell'oggetto
        /// </summary>
        /// <returns>tipo csi</returns>
        public override int csiType()
        {
            return 583;
        }
        /// <summary>
        /// Torna l'icona dell'oggetto in funzione del modo
        /// </summary>
        /// <param name="mode">modo</param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return 189;
        }
        /// <summary>
        /// Torna il tipo csi del parent
        /// </summary>
        /// <returns>tipo csi</returns>
        public override int csiParent()
        {
            return 578;
        }
        /// <summary>
        /// Torna il nome dell'oggetto e della variabile type di riferimento nel parent
        /// </summary>
        /// <returns>Lista di coppie nome oggetto-campo type</returns>
        public override string[] csiParentRelation()
        {
            return new string[] { "Sezione", "Nome" };
        }

        /// <summary>
        /// Ritorna la action del contesto dell'oggetto
        /// </summary>
        /// <param name="ac">action del contesto</param>
        /// <returns>action del contesto aggiornata</returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                csiSezioneSolaioLC sez = (csiSezioneSolaioLC)getSezione();
                if (!System.Object.Equals(sez, null))
                {
                    if (sez.Combinazione == 1) ac.title = "SLE-Qp Condizione " + sez.Condizione.ToString();
                    else if (sez.Combinazione == 2) ac.title = "SLE-F Condizione " + sez.Condizione.ToString();
                    else if (sez.Combinazione == 3) ac.title = "SLE-R Condizione " + sez.Condizione.ToString();
                    else if (sez.Combinazione == 4) ac.title = "SLU-U Condizione " + sez.Condizione.ToString();
                    else if (sez.Combinazione == 5) ac.title = "SLU-Us Condizione " + sez.Condizione.ToString();

                    ac.columns = "Nome;Luce;Q;M1;T1;M12;M2;T2";

                }
            }
            return ac;
        }

        /// <summary>
        /// torna il risultato dei check degli oggetti
        /// </summary>
        /// <param name="mode">modo</param>
        /// <returns>check</returns>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        #region Variabili interne
        /// <summary>
        /// fascia piena/semipiena a sinistra
        /// </summary>
        [SdM(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Fascia piena/semipiena a sinistra")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double FasciaSx { get { return getVarD("FasciaSx"); } set { setVar("FasciaSx", value); } }
        /// <summary>
        /// fascia piena/semipiena a destra
        /// </summary>
        [SdM(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Fascia piena/semipiena a destra")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double FasciaDx { get { return getVarD("FasciaDx"); } set { setVar("FasciaDx", value); } }
        /// <summary>
        /// altezza soletta
        /// </summary>
        [SdM(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Altezza della soletta")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double Hs { get { return getVarD("Hs"); } set { setVar("Hs", value); } }
        /// <summary>
        /// peso proprio del campo di solaio
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.Browsable(false)]
        public double PesoProprio
        {
            get
            {
                double pp = getCampoSolaio().G1;
                return setVarD("PesoProprio", pp);
            }
        }
        #endregion

        /// <summary>
        /// Esegue l'azione
        /// </summary>
        /// <param name="csiViewOptionObject">oggetto con le opzioni di view per l'esecuzione dell'azione, null se non definito</param>
        /// <returns>true se dopo l'azione è necessario ricaricare l'albero degli oggetti, altrimenti false</returns>
        public override bool ExecuteAction(object csiViewOptionObject)
        {
            csiSezioneCalcoloSolaioViewOption opt = (csiSezioneCalcoloSolaioViewOption)csiViewOptionObject;

            csiSezioneSolaioLC sez = (csiSezioneSolaioLC)getSezione();
            if (!System.Object.Equals(sez, null))
            {
                sez.calculate();
                if (System.Object.Equals(opt, null)) sez.getRisultatiDiCalcolo(1, 1);
                else sez.getRisultatiDiCalcolo(opt.comb, Convert.ToInt16(opt.Condizione));
            }
            return true;
        }
    }
#endif

    /// <summary>
    /// contiene le opzioni di output per il viewer dei risultati di ogni sezione
    /// </summary>
    public class csiSezioneSolaioViewOption
    {
        public bool bRiempiSezioni = false;
        public bool bTravetti = false;
        private csiComponent component = null;
        private csiSezioneSolaioLC sezione = null;
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component">csiComponent</param>
        /// <param name="sezione">oggetto sezione</param>
        public csiSezioneSolaioViewOption(csiComponent component, csiSezioneSolaioLC sezione)
        {
            this.component = component;
            this.sezione = sezione;

            //visualizzazioni
            Vista = "Sezione";
            //mostro il diagramma delle armature
            Armature = true;
            MomentiResistentiMin = true;
            MomentiResistentiCls = true;
            MomentiResistentiFe = true;
            InviluppoMomenti = true;
            InviluppoMomentiTraslato = false;
            InviluppoTagli = false;

            //Calcolo
            updateCombinazioni();
            updateCondizioni();
            Combinazione = csiSezioneSolaio._ListofCombinazioni[0];
            Condizione = "1";
        }

        /// <summary>
        /// Torna il valore numerico corrispondente allo stato limite corrente
        /// </summary>
        /// <returns>numero</returns>
        public int getCombinazioneSLU()
        {
            if (Combinazione.Equals("Quasi permanente")) return 1;
            else if (Combinazione.Equals("Frequente")) return 2;
            else if (Combinazione.Equals("Rara")) return 3;
            else if (Combinazione.Equals("Ultima")) return 4;
            else if (Combinazione.Equals("Ultima sismica")) return 5;
            else return 1;
        }

        public void updateCombinazioni()
        {
            //aggiorno le combinazini in funzione della normativa
            if (!System.Object.Equals(sezione.progetto, null) && sezione.progetto.getVarS("Normativa").StartsWith("DM96"))
            {
                csiSezioneSolaio._ListofCombinazioni = new string[1];
                csiSezioneSolaio._ListofCombinazioni[0] = "Tensioni ammissibili";
            }
            else
            {
                csiSezioneSolaio._ListofCombinazioni = new string[5];
                csiSezioneSolaio._ListofCombinazioni[0] = "Quasi permanente";
                csiSezioneSolaio._ListofCombinazioni[1] = "Frequente";
                csiSezioneSolaio._ListofCombinazioni[2] = "Rara";
                csiSezioneSolaio._ListofCombinazioni[3] = "Ultima";
                csiSezioneSolaio._ListofCombinazioni[4] = "Ultima sismica";
            }
        }

        public void updateCondizioni()
        {
            int nCond = sezione.getNumCondizioni(); //n. condizioni di carico
            if (nCond >= 0)
            {
                csiSezioneSolaio._ListofCondizioni = new string[nCond];
                for (int i = 1; i <= csiSezioneSolaio._ListofCondizioni.Length; i++)
                    csiSezioneSolaio._ListofCondizioni[i - 1] = i.ToString();
            }
        }

        /// <summary>
        /// torna la successiva combinazione all'interno dell'elenco. Torna false se è l'ultima
        /// </summary>
        /// <returns></returns>
        public bool successivaCombinazione()
        {
            int i = ExtStrings.indexOf(Combinazione, csiSezioneSolaio._ListofCombinazioni);
            if (i == 0) return false;
            else if (i < csiSezioneSolaio._ListofCombinazioni.Length)
            {
                i++;
                Combinazione = csiSezioneSolaio._ListofCombinazioni[i - 1];
                return true;
            }
            else return false;
        }
        public bool precedenteCombinazione()
        {
            int i = ExtStrings.indexOf(Combinazione, csiSezioneSolaio._ListofCombinazioni);
            if (i == 0) return false;
            else if (i > 1)
            {
                i--;
                Combinazione = csiSezioneSolaio._ListofCombinazioni[i - 1];
                return true;
            }
            else return false;
        }
        /// <summary>
        /// torna la successiva condizione all'interno dell'elenco. Torna false se è l'ultima
        /// </summary>
        /// <returns></returns>
        public bool successivaCondizione()
        {
            updateCondizioni();
            int i = ExtStrings.indexOf(Condizione, csiSezioneSolaio._ListofCondizioni);
            if (i == 0) return false;
            else if (i < csiSezioneSolaio._ListofCondizioni.Length)
            {
                i++;
                Condizione = csiSezioneSolaio._ListofCondizioni[i - 1];
                return true;
            }
            else return false;
        }
        public bool precedenteCondizione()
        {
            updateCondizioni();
            int i = ExtStrings.indexOf(Condizione, csiSezioneSolaio._ListofCondizioni);
            if (i == 0) return false;
            else if (i > 1)
            {
                i--;
                Condizione = csiSezioneSolaio._ListofCondizioni[i - 1];
                return true;
            }
            else return false;
        }

        //Lista di viste
        internal static string[] _ListofViste = { "Sezione", "Schema", "Sollecitazioni","Verifiche" };

        /// <summary>
        /// vista dei disegni/verifiche scelta dall'utente
        /// </summary>
        [System.ComponentModel.Description("Vista della sezione")]
        [System.ComponentModel.Category("W) Visualizzazione")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Vista { get; set; }

        /// <summary>
        /// visualizza le armature
        /// </summary>
        [System.ComponentModel.Description("Visualizza armature")]
        [System.ComponentModel.Category("W) Visualizzazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Armature { get; set; }
        /// <summary>
        /// visualizza momenti resistenti minimi
        /// </summary>
        [System.ComponentModel.Description("Visualizza momenti resistenti minimi")]
        [System.ComponentModel.Category("W) Visualizzazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool MomentiResistentiMin { get; set; }
        /// <summary>
        /// visualizza momenti resistenti del cls
        /// </summary>
        [System.ComponentModel.Description("Visualizza momenti resistenti del calcestruzzo")]
        [System.ComponentModel.Category("W) Visualizzazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool MomentiResistentiCls { get; set; }
        /// <summary>
        /// visualizza momenti resistenti dell'acciaio
        /// </summary>
        [System.ComponentModel.Description("Visualizza momenti resistenti dell'acciaio")]
        [System.ComponentModel.Category("W) Visualizzazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool MomentiResistentiFe { get; set; }
        /// <summary>
        /// visualizza inviluppo momenti
        /// </summary>
        [System.ComponentModel.Description("Visualizza inviluppo momenti")]
        [System.ComponentModel.Category("W) Visualizzazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool InviluppoMomenti { get; set; }
        /// <summary>
        /// visualizza inviluppo momenti traslato
        /// </summary>
        [System.ComponentModel.Description("Visualizza inviluppo momenti traslato")]
        [System.ComponentModel.Category("W) Visualizzazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool InviluppoMomentiTraslato { get; set; }
        /// <summary>
        /// visualizza inviluppo tagli
        /// </summary>
        [System.ComponentModel.Description("Visualizza inviluppo tagli")]
        [System.ComponentModel.Category("W) Visualizzazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool InviluppoTagli { get; set; }

        /// <summary>
        /// combinazione scelta dall'utente
        /// </summary>
        [System.ComponentModel.Description("Combinazione")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Combinazione { get; set; }
        /// <summary>
        /// condizione scelta dall'utente
        /// </summary>
        [System.ComponentModel.Description("Condizione")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Condizione { get; set; }
        /// <summary>
        /// combinazione scelta dall'utente
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int comb
        {
            get
            {
                int i = ExtStrings.indexOf(Combinazione, csiSezioneSolaio._ListofCombinazioni);
                if(i == 0) return 1;
                else return i;
            }
        }
        class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// contiene le opzioni di output per il viewer dei risultati di calcolo
    /// </summary>
    public class csiSezioneCalcoloSolaioViewOption
    {
        private csiComponent component = null;
        public csiSezioneCalcoloSolaioViewOption(csiComponent component)
        {
            this.component = component;
            string normativa = csiParser.resolve(component, "Progetto.Normativa");
            if (normativa.StartsWith("DM96"))
            {
                csiSezioneSolaio._ListofCombinazioni = new string[1];
                csiSezioneSolaio._ListofCombinazioni[0] = "Ultima";
            }
            else
            {
                csiSezioneSolaio._ListofCombinazioni = new string[5];
                csiSezioneSolaio._ListofCombinazioni[0] = "Quasi permanente";
                csiSezioneSolaio._ListofCombinazioni[1] = "Frequente";
                csiSezioneSolaio._ListofCombinazioni[2] = "Rara";
                csiSezioneSolaio._ListofCombinazioni[3] = "Ultima";
                csiSezioneSolaio._ListofCombinazioni[4] = "Ultima sismica";
            }

            int nCond = 2; //n. condizioni di carico
            csiSezioneSolaio._ListofCondizioni = new string[nCond + 1];
            for (int i = 1; i <= csiSezioneSolaio._ListofCondizioni.Length; i++)
                csiSezioneSolaio._ListofCondizioni[i - 1] = i.ToString();

            Combinazione = csiSezioneSolaio._ListofCombinazioni[0];
            Condizione = csiSezioneSolaio._ListofCondizioni[0];
        }      
        /// <summary>
        /// combinazione scelta dall'utente
        /// </summary>
        [System.ComponentModel.Description("Combinazione")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Combinazione { get; set; }
        /// <summary>
        /// condizione scelta dall'utente
        /// </summary>
        [System.ComponentModel.Description("Condizione")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Condizione { get; set; }
        /// <summary>
        /// combinazione scelta dall'utente
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int comb
        {
            get
            {
                int i = ExtStrings.indexOf(Combinazione, csiSezioneSolaio._ListofCombinazioni);
                if (i == 0) return 1;
                else return i;
            }
        }

        class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                return null;
            }
        }
    }
}
