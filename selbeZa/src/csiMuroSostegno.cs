/*
 * Stores the input of a retaining wall as named values of the project component, edited in a
 * property grid grouped into general, stem, foundation and pile categories. Each property reads
 * and writes its value through getVar/setVar under a string key, so getter and setter must use the
 * same key. getMuro turns the stem and foundation values into a Muro model and has it compute its
 * geometry. HDente and BDente go into that model only when DenteFondazione is set. find supplies
 * the picker for TerrenoMonte, and setDefault seeds a new wall from the object the component
 * returns for type 458, then gives it a fresh name.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Muro di sostegno del progetto (tipo 458): geometria di paramento, fondazione, dente e pali, e il sondaggio del terreno a monte.
    /// csiProgettoMuroSostegno lo legge per il calcolo e per le armature; getMuro ne dà il modello di calcolo (Muro) con i vertici della sezione.
    /// Unità: lunghezze [m], inclinazioni [°].
    /// </summary>
    public class csiMuroSostegno : csiObject
    {
        /// <summary>
        /// Category labels. The grid sorts categories alphabetically, so the letter prefixes fix
        /// the order of the groups.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catParamento = "B) Paramento";
        private const string catFondazione = "C) Fondazione";
        private const string catPali = "D) Pali";

        /// <summary>
        /// Uses index 0 and does not call init, unlike the other two constructors.
        /// </summary>
        public csiMuroSostegno(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// init runs only after the base constructor has bound the object to component and index.
        /// </summary>
        public csiMuroSostegno(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// init runs only when bInit is true. With false, the object keeps whatever state the base
        /// constructor leaves.
        /// </summary>
        public csiMuroSostegno(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            // Base defaults come first. copyFrom then overwrites them with the values of the
            // object the component returns for this type code, so a new wall starts from those
            // values.
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            // Set last, so the name from getNextName with prefix "M" is the one that stays after
            // copyFrom.
            Nome = component.getNextName(csiType(), "M");
        }

        public override string objectName()
        {
            return "MuroSostegno";
        }

        public override string objectListName()
        {
            return "MuriSostegno";
        }

        public override int csiType()
        {
            // Type code for this class. setDefault uses it both to fetch the source object and to
            // number new names.
            return 458;
        }

        public override string find(object sender, string varname, string value)
        {
            // For TerrenoMonte, a list selector (list code 175) is opened and the chosen object's
            // Nome is returned. Cancelling returns an empty string. Object.Equals tests for no
            // selection without calling a method on p. Every other varname falls through to the
            // base.
            if (varname.Equals("TerrenoMonte"))
            {
                csiSondaggio p = (csiSondaggio)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 175, "", true);
                if (!Object.Equals(p, null)) return p.Nome;
                return "";
            }
            return base.find(sender, varname, value);
        }

        /// <summary>
        /// modello di calcolo del muro in c.a. con la geometria assegnata (vertici 1..8 della sezione)
        /// </summary>
        public Muro getMuro()
        {
            // Calls run in order: material type first, then stem, foundation and the optional
            // dente, and CalcolaGeometria only after all geometry is set. Values pass straight
            // from the properties, in metres and degrees. The pile values and TerrenoMonte are not
            // passed to the model.
            Muro muro = new Muro(false);
            muro.setTipoMuro(Muro.TipoMuro.ca);
            muro.setGeometriaParamento(HParam, LsParam, InclVParam, InclMParam);
            muro.setGeometriaFondazione(HeValle, HiValle, LValle, HeMonte, HiMonte, LMonte, InclFond);
            // When DenteFondazione is false, HDente and BDente are left out of the model even if
            // they hold values.
            if (DenteFondazione)
                muro.setGeometriaSperone(HDente, BDente);
            muro.CalcolaGeometria();
            return muro;
        }

        #region proprietà
        [Category(catGenerale), Description("Nome del muro"), Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set
            {
                // checkPrimaryKey decides whether value may be used as the name. If it may not,
                // nothing is stored, the old name stays and showPrimaryKey is called instead.
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else showPrimaryKey("Nome");
            }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Category(catGenerale), DisplayName("Terreno a monte"), Description("Sondaggio del terreno a monte")]
        public string TerrenoMonte
        {
            // Holds a name string, as returned by find, not the survey object itself.
            get { return getVarS("TerrenoMonte"); }
            set { setVar("TerrenoMonte", value); }
        }

        /// <summary>
        /// SdM marks a length stored in metres with feet as the alternative unit. Properties
        /// without it here are the angles, the flags and the pile count.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catParamento), DisplayName("Altezza paramento"), Description("Altezza del paramento")]
        public double HParam
        {
            get { return getVarD("HParam"); }
            set { setVar("HParam", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Category(catParamento), DisplayName("Spessore in sommità"), Description("Spessore del paramento in sommità")]
        public double LsParam
        {
            get { return getVarD("LsParam"); }
            set { setVar("LsParam", value); }
        }

        /// <summary>
        /// Angle in degrees measured from the vertical, so 0 gives a vertical face. It is passed to
        /// setGeometriaParamento as the third argument.
        /// </summary>
        [Category(catParamento), DisplayName("Inclinazione a valle"), Description("Inclinazione del paramento a valle sulla verticale [°]")]
        public double InclVParam
        {
            get { return getVarD("InclVParam"); }
            set { setVar("InclVParam", value); }
        }

        [Category(catParamento), DisplayName("Inclinazione a monte"), Description("Inclinazione del paramento a monte sulla verticale [°]")]
        public double InclMParam
        {
            get { return getVarD("InclMParam"); }
            set { setVar("InclMParam", value); }
        }

        /// <summary>
        /// HeValle and HiValle together shape the valley slab. If they differ, its depth varies
        /// between the slab edge and the stem.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catFondazione), DisplayName("Altezza esterna a valle"), Description("Altezza della fondazione al bordo di valle")]
        public double HeValle
        {
            get { return getVarD("HeValle"); }
            set { setVar("HeValle", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Category(catFondazione), DisplayName("Altezza interna a valle"), Description("Altezza della fondazione all'attacco del paramento, lato valle")]
        public double HiValle
        {
            get { return getVarD("HiValle"); }
            set { setVar("HiValle", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Category(catFondazione), DisplayName("Mensola a valle"), Description("Lunghezza della mensola di fondazione a valle")]
        public double LValle
        {
            get { return getVarD("LValle"); }
            set { setVar("LValle", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Category(catFondazione), DisplayName("Altezza esterna a monte"), Description("Altezza della fondazione al bordo di monte")]
        public double HeMonte
        {
            get { return getVarD("HeMonte"); }
            set { setVar("HeMonte", value); }
        }

        /// <summary>
        /// HeMonte, HiMonte and LMonte describe the uphill slab the same way the valley trio
        /// describes the downhill one, and follow it in the setGeometriaFondazione call.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catFondazione), DisplayName("Altezza interna a monte"), Description("Altezza della fondazione all'attacco del paramento, lato monte")]
        public double HiMonte
        {
            get { return getVarD("HiMonte"); }
            set { setVar("HiMonte", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Category(catFondazione), DisplayName("Mensola a monte"), Description("Lunghezza della mensola di fondazione a monte (tallone)")]
        public double LMonte
        {
            get { return getVarD("LMonte"); }
            set { setVar("LMonte", value); }
        }

        /// <summary>
        /// Passed to setGeometriaFondazione as its last argument, after the six slab dimensions.
        /// </summary>
        [Category(catFondazione), DisplayName("Inclinazione fondazione"), Description("Inclinazione del piano di posa [°]")]
        public double InclFond
        {
            get { return getVarD("InclFond"); }
            set { setVar("InclFond", value); }
        }

        [Category(catFondazione), DisplayName("Dente di fondazione"), Description("Presenza del dente di fondazione")]
        public bool DenteFondazione
        {
            get { return getVarB("DenteFondazione"); }
            set { setVar("DenteFondazione", value); }
        }

        /// <summary>
        /// Used by getMuro only when DenteFondazione is true.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catFondazione), DisplayName("Altezza dente"), Description("Altezza del dente di fondazione")]
        public double HDente
        {
            get { return getVarD("HDente"); }
            set { setVar("HDente", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Category(catFondazione), DisplayName("Larghezza dente"), Description("Larghezza del dente di fondazione")]
        public double BDente
        {
            get { return getVarD("BDente"); }
            set { setVar("BDente", value); }
        }

        [Category(catPali), DisplayName("Pali"), Description("Fondazione su pali")]
        public bool Pali
        {
            get { return getVarB("Pali"); }
            set { setVar("Pali", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Category(catPali), DisplayName("Lunghezza pali"), Description("Lunghezza dei pali")]
        public double LungPali
        {
            get { return getVarD("LungPali"); }
            set { setVar("LungPali", value); }
        }

        /// <summary>
        /// Integer count read through getVarI; unlike the other pile values it carries no unit.
        /// </summary>
        [Category(catPali), DisplayName("File di pali"), Description("Numero di file di pali")]
        public int NumFilePali
        {
            get { return getVarI("NumFilePali"); }
            set { setVar("NumFilePali", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Category(catPali), DisplayName("Diametro pali"), Description("Diametro dei pali")]
        public double DiamPali
        {
            get { return getVarD("DiamPali"); }
            set { setVar("DiamPali", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Category(catPali), DisplayName("Interasse X"), Description("Interasse dei pali trasversale al muro")]
        public double IntXPali
        {
            get { return getVarD("IntXPali"); }
            set { setVar("IntXPali", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Category(catPali), DisplayName("Interasse Y"), Description("Interasse dei pali lungo il muro")]
        public double IntYPali
        {
            get { return getVarD("IntYPali"); }
            set { setVar("IntYPali", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Category(catPali), DisplayName("Sfasamento"), Description("Sfasamento delle file di pali (0: allineati)")]
        public double SfasamentoPali
        {
            get { return getVarD("SfasamentoPali"); }
            set { setVar("SfasamentoPali", value); }
        }
        #endregion
    }
}
