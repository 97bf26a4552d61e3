/*
 * Defines the base load-combination object. It keeps a name and a description as component
 * variables and reports its type code, list names and icon to the framework. The name setter goes
 * through the component's primary-key check, so a rejected name leaves the stored one unchanged.
 * Two static helpers reset combination data. The structural one clears its rows, then registers
 * standard load conditions and five standard structural combinations. The geotechnical one only
 * clears, and only when asked to.
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiCombinazioneCarico : csiObject
    {
        /// <summary>
        /// Builds the object with index 0 and leaves it uninitialised; unlike the indexed
        /// constructor, it does not call init.
        /// </summary>
        public csiCombinazioneCarico(csiComponent component) : base(component, 0)
        {

        }

        /// <summary>
        /// The indexed constructor always runs init once the base constructor has finished.
        /// </summary>
        public csiCombinazioneCarico(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName() { return "CombinazioneCarico"; }
        public override string objectListName() { return "CombinazioniCarico"; }
        public override int csiType() { return csiEnums.ot_type.COMBINAZIONE_CARICO; }
        public override int getIcon(int mode)
        {
            return 1037;
        }

        /// <summary>
        /// The base copy runs before Nome and Descrizione are copied. The cast throws
        /// InvalidCastException unless csiObj is a csiCombinazioneCarico or a subclass of it.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiCombinazioneCarico csiObj1 = (csiCombinazioneCarico)csiObj;
            Nome = csiObj1.Nome;
            Descrizione = csiObj1.Descrizione;
        }

        public static void checkCombinazioniStructStandard(csiComponent component)
        {
            // Structural combination rows are cleared first, so the five csiCombinazioneCaricoSTR
            // entries below are registered again on every call. Load-condition rows are not
            // cleared here.
            component.clearData(csiEnums.ot_type.COMBINAZIONE_CARICO_STR);
            //----------------Aggiungere i Coefficienti parziali di sicurezza psi2
            csiCondizioneCarico.checkExists(component, "RESID", "Ambienti residenziali", 0.7, 0.5, 0.3,2.0);
            csiCondizioneCarico.checkExists(component, "UFF", "Uffici", 0.7, 0.5, 0.3,2.0);
            csiCondizioneCarico.checkExists(component, "AFFOLL", "Ambienti affollati", 0.7, 0.7, 0.6,4.0);
            csiCondizioneCarico.checkExists(component, "COMM", "Ambienti ad uso commerciale", 0.7, 0.7, 0.6,5.0);
            csiCondizioneCarico.checkExists(component, "BIBL", "Biblioteche", 1, 0.9, 0.8,6.0);
            csiCondizioneCarico.checkExists(component, "PARK", "Parcheggi(auto peso <=30kN)", 0.7, 0.7, 0.6,2.5);
            csiCondizioneCarico.checkExists(component, "PARK2", "Parcheggi(auto peso >30kN)", 0.7, 0.5, 0.3,0);
            csiCondizioneCarico.checkExists(component, "COP", "Coperture", 0, 0, 0,0);
            csiCombinazioneCaricoSTR.checkExists(component, "QPERM", "Quasi permanente", 0.45, 1.6, 0.5, 0.9, 1, 0.9, 1, 0, 1, 0, 0);
            csiCombinazioneCaricoSTR.checkExists(component, "FREQ", "Frequente", 0.52, 1.6, 0.6, 0.9, 1, 0.9, 1, 0, 1, 0, 0);
            csiCombinazioneCaricoSTR.checkExists(component, "RARA", "Rara", 0.6, 1.6, 0.7, 0.9, 1, 0.9, 1, 0, 1, 0, 0);
            csiCombinazioneCaricoSTR.checkExists(component, "ULTIMA", "Ultima", 0.85, 1.6, 1.0, 0.9, 1.3, 0.9, 1.5, 0, 1.5, 0, 0);
            csiCombinazioneCaricoSTR.checkExists(component, "ULTIMAS", "Ultima sismica", 0.85, 1.6, 1.00, 1, 1, 1, 1, 1, 1, 1, 1);
        }
        public static void checkCombinazioniGeoStandard(csiComponent component, bool bEraseAll)
        {
            // With bEraseAll false this method changes nothing. In neither case does it add any
            // combination.
            if (bEraseAll) component.clearData(csiEnums.ot_type.COMBINAZIONE_CARICO_GEO);
        }
        #region proprieta'
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get
            {
                return getVarS("Nome");
            }
            set
            {
                // If checkPrimaryKey rejects the value, showPrimaryKey is called and the stored
                // name stays as it was.
                if (checkPrimaryKey("Nome", value)) setVar("Nome", value);
                else showPrimaryKey("Nome");
            }
        }
        [Description("Descrizione")]
        [Category("A) Generale")]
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
        #endregion
    }
}
