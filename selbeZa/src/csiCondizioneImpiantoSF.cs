/*
 * Holds one plant condition with three design values: firebox power (Pw), design flue-gas
 * temperature (Tfumi) and design outdoor temperature (Te). Each value is read and written by key
 * through the base class's getVarD and setVar. The static add helper builds a condition on a
 * component, creates its data row, applies defaults, assigns the name, description and values, and
 * registers it.
 */
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Condizione di impianto relativa ai SF
    /// </summary>
    public class csiCondizioneImpiantoSF : csiCondition
    {
        /// <summary>
        /// Costruttore dellla classe componente
        /// </summary>
        /// <param name="component">Componente di riferimento</param>
        public csiCondizioneImpiantoSF(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// The index constructor always runs init, while the component-only constructor uses index
        /// 0 and skips it.
        /// </summary>
        public csiCondizioneImpiantoSF(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Lets the caller choose whether init runs after the base constructor.
        /// </summary>
        public csiCondizioneImpiantoSF(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Inizializza l'oggetto
        /// </summary>
        public override void setDefault()
        {
            // Adds nothing beyond the base defaults; the override only delegates.
            base.setDefault();
        }

        /// <summary>
        /// Inizializzazione dell'oggetto
        /// </summary>
        public override void init()
        {
            // Adds nothing beyond the base initialisation; the override only delegates.
            base.init();
        }

        #region Interfaccia
        /// <summary>
        /// Restituisce il nome univoco associato all'oggetto
        /// </summary>
        /// <returns>Nome Univoco</returns>
        public override string objectName()
        {
            return "CondizioneImpiantoSF";
        }

        /// <summary>
        /// Restituisce il nome univoco della collection associata all'oggetto
        /// </summary>
        /// <returns>Nome Univoco</returns>
        public override string objectListName()
        {
            return "Condizioni";
        }

        /// <summary>
        /// Restituisce il tipo dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return 245;
        }

        public override int getIcon(int mode)
        {
            return 264;
        }

        /// <summary>
        /// Aggiunge una nuova condizione di impianto al componente
        /// </summary>
        public static csiCondizioneImpiantoSF add(csiComponent component, string Nome, string Descrizione, double Pw, double Tfumi, double Te)
        {
            csiCondizioneImpiantoSF oCondizioneImpiantoSF = new csiCondizioneImpiantoSF(component);
            // setDefault runs after the row exists and before the assignments below, so the passed
            // values replace the defaults rather than being overwritten by them.
            oCondizioneImpiantoSF.createDataRow();
            oCondizioneImpiantoSF.setDefault();
            oCondizioneImpiantoSF.Nome = Nome;
            oCondizioneImpiantoSF.Descrizione = Descrizione;
            oCondizioneImpiantoSF.Pw = Pw;
            oCondizioneImpiantoSF.Tfumi = Tfumi;
            oCondizioneImpiantoSF.Te = Te;
            // The object is registered with the component only after every field is set.
            component.addNewObject(oCondizioneImpiantoSF);
            return (oCondizioneImpiantoSF);
        }

        #endregion

        #region Campi
        [SdM(uSdM.kW, uSdM.kW)]
        [Description("Potenza al focolare")]
        [Category("A) Generale")]
        public double Pw
        {
            // The value is stored under the key "Pw" in the object's variables and read back as a
            // double.
            get { return getVarD("Pw"); }
            set { setVar("Pw", value); }
        }
        
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [Description("Temperatura fumi di progetto")]
        [Category("A) Generale")]
        public double Tfumi
        {
            // Stored under the key "Tfumi", the same way as Pw.
            get { return getVarD("Tfumi"); }
            set { setVar("Tfumi", value); }
        }

        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [Description("Temperatura esterna di progetto")]
        [Category("A) Generale")]
        public double Te
        {
            // Stored under the key "Te", the same way as Pw.
            get { return getVarD("Te"); }
            set { setVar("Te", value); }
        }

        #endregion
    }
}
