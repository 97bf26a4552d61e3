/*
 * Checks whether a sanitary drainage branch of diameter D can carry its fixtures. recalc sums the
 * discharge units of the counted fixtures into Qt, turns that total into the design flow Qww,
 * computes the maximum flow Qmax for D, and compares the two. The system number parsed from
 * Sistema selects the values used by every libf_QNere call. Results go into the variable store
 * with setVar and are read back by the read-only properties.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Data.SqlClient;

namespace selbeZa
{
    // ================================
    // class csiCalcScarSan
    // ================================
    // oggetto di calcolo di una diramazione di scarico sanitario
    // ================================
    public class csiCalcScarSan : csiCalcObject
	{
        /// <summary>
        /// The letter prefixes order these groups after "A) Generale" in the property grid.
        /// </summary>
        private const string catApp = "B) Apparecchi sanitari";
        private const string catDir = "C) Verifica Diramazione";
        
        // costruttore
        public csiCalcScarSan(csiComponent component): base(component, 0)
        {
            // componente collegato
            init();
        }

        // costruttore con indice
        public csiCalcScarSan(csiComponent component, int index)
            : base(component, index)
        {
            // componente collegato
            init();
        }
        // costruttore con indice
        public csiCalcScarSan(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // componente collegato
            if (bInit) init();
        }
        /// <summary>
        /// Inizializza Oggetto
        /// </summary>
        public override void init()
        {
            // No defaults are set beyond those of the base class.
            base.init();

        }
        /// <summary>
        /// Imposta valori di default
        /// </summary>
        public override void setDefault()
        {
            // passa alla classe base
            base.setDefault();
        }


        /// <summary>
        /// Nome dell'oggetto
        /// </summary>
        public override string objectName() { return "CalcScarSan"; }
        /// <summary>
        /// Tipo dell'oggetto
        /// </summary>
        public override int csiType() { return 3277; }
        /// <summary>
        /// Indice di icona per albero
        /// </summary>
        public override int getIcon(int mode) { return 1046; }

        /// <summary>
        /// Ricalcolo
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public override bool recalc(string name)
        {
            // Inizializazzioni
            short sistema = 1;
            // Verifica is cleared to "-" first and replaced by the final outcome at the end.
            setVarS("Verifica", "-");

            // TryParse writes 0 into sistema when Sistema is empty or not a number, overwriting
            // the initial 1.
            short.TryParse(Sistema, out sistema);

            // The zero is turned back into 1; any other parsed number, including values outside 1
            // to 4, is passed on unchanged, so "" gives 1 and "3" gives 3.
            if (sistema == 0) sistema = 1;


            // These locals share names with the properties; setVar stores them below.
            double Qt = 0.0;
            double Qww = 0.0;
            double Qmax = 0.0;

            // Calcola portata totale
            if (lavabi > 0) Qt += lavabi * libf_QNere.getDU("Lavabo", sistema);
            // Like the lavabi line, each fixture type adds its count times its discharge unit for
            // the system and is skipped at zero, so 2 lavabi and 1 vaso give twice the Lavabo unit
            // plus the "WC 9lt" unit, and no fixtures give Qt = 0.
            if (bidet > 0) Qt += bidet * libf_QNere.getDU("Bidet", sistema);
            // Vasi always use the "WC 9lt" entry.
            if (vasi > 0) Qt += vasi * libf_QNere.getDU("WC 9lt", sistema);
            if (vasche > 0) Qt += vasche * libf_QNere.getDU("Vasca", sistema);
            if (docce > 0) Qt += docce * libf_QNere.getDU("Doccia", sistema);
            if (lavelli > 0) Qt += lavelli * libf_QNere.getDU("Lavello", sistema);

            // Calcola il coefficiente di contemporaneità
            Qww = libf_QNere.getQww(0.5, Qt);

            // Calcola Qmax per diametro scelto
            Qmax = libf_QNere.calcQmaxDiramazioneSV((double)D, sistema, false);

            // Setta le variabili
            setVar("Qt", Qt);
            // Qww comes from getQww with 0.5 and the total Qt, and Qmax from D, the system and
            // false.
            setVar("Qww", Qww);
            setVar("Qmax", Qmax);

            // Verifica
            if (Qmax < Qww) setVarS("Verifica", "diametro insufficiente");
            else setVarS("Verifica", "verifica soddisfatta");

            // Always returns true; an undersized branch is reported only through Verifica, for
            // example Qmax 1.0 against Qww 1.2 gives "diametro insufficiente", while equal values
            // pass.
            return true;
        }


        #region addProperty

        /// <summary>
        /// Free text; recalc parses it and falls back to 1 when it is empty or not a number.
        /// </summary>
        [Description("Sistema come da norma valori da 1 a 4")]
        [Category("A) Generale")]
        public string Sistema
        {
            get { return getVarS("Sistema"); }
            set { setVar("Sistema", value); }
        }


        /// <summary>
        /// Each fixture count is limited to 0 to 100 by checkRange; a rejected value calls
        /// showRange and leaves the count unchanged.
        /// </summary>
        [Range("[0;100]")]
        [DisplayName("Numero lavabi")]
        [Description("Numero di lavabi")]
        [Category(catApp)]
        public int lavabi
        {
            get { return getVarI("lavabi"); }
            set { if (checkRange("lavabi", value)) setVar("lavabi", value); else showRange("lavabi"); }
        }

        [Range("[0;100]")]
        [DisplayName("Numero bidet")]
        [Description("Numero di bidet")]
        [Category(catApp)]
        public int bidet
        {
            get { return getVarI("bidet"); }
            set { if (checkRange("bidet", value)) setVar("bidet", value); else showRange("bidet"); }
        }

        [Range("[0;100]")]
        [DisplayName("Numero vasi")]
        [Description("Numero di vasi")]
        [Category(catApp)]
        public int vasi
        {
            get { return getVarI("vasi"); }
            set { if (checkRange("vasi", value)) setVar("vasi", value); else showRange("vasi"); }
        }

        [Range("[0;100]")]
        [DisplayName("Numero vasche")]
        [Description("Numero di vasche")]
        [Category(catApp)]
        public int vasche
        {
            get { return getVarI("vasche"); }
            set { if (checkRange("vasche", value)) setVar("vasche", value); else showRange("vasche"); }
        }

        [Range("[0;100]")]
        [DisplayName("Numero docce")]
        [Description("Numero di docce")]
        [Category(catApp)]
        public int docce
        {
            get { return getVarI("docce"); }
            set { if (checkRange("docce", value)) setVar("docce", value); else showRange("docce"); }
        }

        [Range("[0;100]")]
        [DisplayName("Numero lavelli")]
        [Description("Numero di lavelli")]
        [Category(catApp)]
        public int lavelli
        {
            get { return getVarI("lavelli"); }
            set { if (checkRange("lavelli", value)) setVar("lavelli", value); else showRange("lavelli"); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata totale scaricata")]
        [Description("Portata totale")]
        [Category(catDir)]
        public double Qt
        {
            // Sum of the discharge units, before getQww is applied.
            get { return getVarD("Qt"); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata di progetto")]
        [Description("Portata di progetto")]
        [Category(catDir)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qww
        {
            get { return getVarD("Qww"); }
        }

        /// <summary>
        /// The setter has no checkRange, so values outside 30 to 100 mm are stored and passed to
        /// calcQmaxDiramazioneSV.
        /// </summary>
        [SdM(uSdM.mm, uSdM.mm)]
        [Range("[30;100]")]
        [DisplayName("Diametro di progetto")]
        [Description("Diametro di progetto")]
        [Category(catDir)]
        public double D
        {
            get { return getVarD("D"); }
            set { setVar("D", value); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata massima")]
        [Description("Portata massima scaricabile")]
        [Category(catDir)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qmax
        {
            // Recomputed from D at each recalc; the check passes when it is at least Qww.
            get { return getVarD("Qmax"); }
        }

        [Description("Stato della verifica")]
        [Category(catDir)]
        public string Verifica
        {
            // Holds "-", "diametro insufficiente" or "verifica soddisfatta".
            get { return getVarS("Verifica"); }
        }

        #endregion addProperty
    }
}
