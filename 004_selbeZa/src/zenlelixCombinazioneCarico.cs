using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixCombinazioneCarico : zenlelixObject
    {
        public zenlelixCombinazioneCarico(zenlelixComponent component) : base(component, 0)
        {

        }

        public zenlelixCombinazioneCarico(zenlelixComponent component, int index) : base(component, index)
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
        public override int zenlelixType() { return (int)zenlelixEnums.ot_type.COMBINAZIONE_CARICO; }
        public override int getIcon(int mode)
        {
            return 1037;
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixCombinazioneCarico zenlelixObj1 = (zenlelixCombinazioneCarico)zenlelixObj;
            Nome = zenlelixObj1.Nome;
            Descrizione = zenlelixObj1.Descrizione;
        }

        public static void checkCombinazioniStructStandard(zenlelixComponent component)
        {
            component.clearData((int)zenlelixEnums.ot_type.COMBINAZIONE_CARICO_STR);
            //----------------Aggiungere i Coefficienti parziali di sicurezza psi2
            zenlelixCondizioneCarico.checkExists(component, "RESID", "Ambienti residenziali", 0.7, 0.5, 0.3,2.0);
            zenlelixCondizioneCarico.checkExists(component, "UFF", "Uffici", 0.7, 0.5, 0.3,2.0);
            zenlelixCondizioneCarico.checkExists(component, "AFFOLL", "Ambienti affollati", 0.7, 0.7, 0.6,4.0);
            zenlelixCondizioneCarico.checkExists(component, "COMM", "Ambienti ad uso commerciale", 0.7, 0.7, 0.6,5.0);
            zenlelixCondizioneCarico.checkExists(component, "BIBL", "Biblioteche", 1, 0.9, 0.8,6.0);
            zenlelixCondizioneCarico.checkExists(component, "PARK", "Parcheggi(auto peso <=30kN)", 0.7, 0.7, 0.6,2.5);
            zenlelixCondizioneCarico.checkExists(component, "PARK2", "Parcheggi(auto peso >30kN)", 0.7, 0.5, 0.3,0);
            zenlelixCondizioneCarico.checkExists(component, "COP", "Coperture", 0, 0, 0,0);
            zenlelixCombinazioneCaricoSTR.checkExists(component, "QPERM", "Quasi permanente", 0.45, 1.6, 0.5, 0.9, 1, 0.9, 1, 0, 1, 0, 0);
            zenlelixCombinazioneCaricoSTR.checkExists(component, "FREQ", "Frequente", 0.52, 1.6, 0.6, 0.9, 1, 0.9, 1, 0, 1, 0, 0);
            zenlelixCombinazioneCaricoSTR.checkExists(component, "RARA", "Rara", 0.6, 1.6, 0.7, 0.9, 1, 0.9, 1, 0, 1, 0, 0);
            zenlelixCombinazioneCaricoSTR.checkExists(component, "ULTIMA", "Ultima", 0.85, 1.6, 1.0, 0.9, 1.3, 0.9, 1.5, 0, 1.5, 0, 0);
            zenlelixCombinazioneCaricoSTR.checkExists(component, "ULTIMAS", "Ultima sismica", 0.85, 1.6, 1.00, 1, 1, 1, 1, 1, 1, 1, 1);
        }
        public static void checkCombinazioniGeoStandard(zenlelixComponent component, bool bEraseAll)
        {
            if (bEraseAll) component.clearData((int)zenlelixEnums.ot_type.COMBINAZIONE_CARICO_GEO);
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
