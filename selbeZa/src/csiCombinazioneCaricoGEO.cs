/*
 * Defines the geotechnical load combination: partial coefficients for actions, soil parameters and
 * resistances, each kept as a component variable under its own property name. The extension string
 * from getExt selects the variant. With "muro", setDefault and getParameters cover foundation,
 * pile, wall and anchor coefficients too, and no property is hidden. Otherwise only the wall
 * bearing and sliding coefficients are defaulted and exported, and most resistance properties are
 * hidden. New objects follow one sequence in checkExists and add: constructor, createDataRow,
 * setDefault, assignments, addNewObject. The "Genera combinazioni di default" command, built in
 * getCommands and matched in ExecuteAction, clears every combination of this type and rebuilds a
 * standard set.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCombinazioneCaricoGEO : csiCombinazioneCarico
    {
        /// <summary>
        /// Category names for the property grid; each coefficient property is grouped under one of
        /// them through its Category attribute.
        /// </summary>
        private const string catAzioni = "B) Coefficienti A per le Azioni";
        private const string catTerreno = "M) Coefficienti M per il Terreno";
        private const string catFondSup = "R.1) Fondazioni Superficiali - Coeff. Resistenza";
        private const string catPaliTrivAssiale = "R.2) Pali trivellati (carico assiale) - Coeff. Resistenza";
        private const string catPaliTrivTrasv = "R.3) Pali trivellati (carico trasversale) - Coeff. Resistenza";
        private const string catMuri = "R.4) Muri di sostegno - Coeff. Resistenza";
        private const string catAncoraggi = "R.5) Sistemi di ancoraggio - Coeff. Resistenza";
        /// <summary>
        /// Used only by QlimBlk, TauBlk and RibBlk, which read and write the wall keys QlimMuro,
        /// TauMuro and RibMuro.
        /// </summary>
        private const string catBlocchi = "R) Coeff. Resistenza";

        /// <summary>
        /// incrementa il contatore di uno e restituisce un csiCombinazioneCarico con index=numerodiobject,non inizializzato.
        /// </summary>
        /// <param name="component">componente grasshopper a cui appartiene l'oggetto</param>
        public csiCombinazioneCaricoGEO(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// restituisce un csiCombinazioneCarico con index=index, inizializzandolo.
        /// </summary>
        /// <param name="component">componente grasshopper a cui appartiene l'oggetto</param>
        /// <param name="index">codice dell'oggetto</param>
        public csiCombinazioneCaricoGEO(csiComponent component, int index) : base(component, index)
        {
            // This constructor always initialises. The single-argument constructor does not, and
            // its callers in this class run createDataRow and setDefault instead.
            init();
        }

        /// <summary>
        /// restituisce un csiCombinazioneCarico con index=index, ed eventualmente lo inizializza
        /// </summary>
        /// <param name="component">componente grasshopper a cui appartiene l'oggetto</param>
        /// <param name="index">codice dell'oggetto</param>
        /// <param name="bInit">true => inizializzazione</param>
        public csiCombinazioneCaricoGEO(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // With bInit false the object is built without init, and initialisation is left to the
            // caller.
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            // base.setDefault runs first, so the values below override whatever it sets. G2_fav
            // and Q_fav default to 0; every other action and soil coefficient defaults to 1.
            base.setDefault();

            // Coefficienti A per le Azioni
            G1_fav = 1;
            G1_sfav = 1;
            G2_fav = 0;
            G2_sfav = 1;
            Q_fav = 0;
            Q_sfav = 1;

            // Coefficienti M per il Terreno
            tanPhi = 1;
            c = 1;
            cu = 1;
            gamma = 1;

            // Coeff. Resistenza - Muri di sostegno
            QlimMuro = 1;
            TauMuro = 1;

            // Only the "muro" variant defaults the foundation, pile, downstream-soil and anchor
            // coefficients. RibMuro, StabPendioFondSup, StabPendioPali and StabPendioMuro are
            // assigned nowhere in this method, in either variant.
            if (getExt().Equals("muro"))
            {
                // Coefficienti - Fondazioni Superficiali
                QlimSup = 1;
                TauSup = 1;

                // Coeff. Resistenza Pali Trivellati - Carico assiale
                QbPaliTriv = 1;
                QlcPaliTriv = 1;
                QltPaliTriv = 1;

                // Coeff. Resistenza Pali Trivellati - Carico Trasversale
                PaliHTrasv = 1;

                // Coeff. Resistenza - Muri di sostegno
                TerValleMuro = 1;

                // Coeff. Resistenza - Sistemi di ancoraggio
                AncorTmp = 1;
                AncorPerm = 1;
            }
        }

        public override string objectName()
        {
            return "CombinazioneCaricoGEO";
        }

        public override int csiType()
        {
            return 140;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // On insert, the duplicate-name test runs before the blank-name test, so a name
            // already used by another row of this type yields "Nome già esistente". In other modes
            // only the blank-name test applies.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già esistente");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");

            return csiCheck.getTrue();
        }

        public override bool isSingle()
        {
            // Only the "blanc" extension makes this object single; any other extension, "muro"
            // included, returns false.
            if (getExt().Equals("blanc"))
                return true;

            return false;
        }

        public override string[] getHideProperties()
        {
            System.Collections.Generic.List<string> hInq = new System.Collections.Generic.List<string>();

            // Outside "muro", fifteen resistance properties are hidden, including QlimMuro and
            // TauMuro, which setDefault and getParameters still use. QlimBlk, TauBlk and RibBlk
            // are not in the list, so those shared wall values stay visible under catBlocchi. With
            // "muro" the returned array is empty.
            if (!getExt().Equals("muro"))
                hInq.AddRange(new string[] {    "QbPaliTriv", "QlcPaliTriv", "QltPaliTriv", "StabPendioPali",
                                                "PaliHTrasv",
                                                "QlimMuro", "TauMuro", "TerValleMuro", "StabPendioFondSup",
                                                "QlimSup", "RibMuro", "StabPendioMuro", "TauSup",
                                                "AncorTmp", "AncorPerm"
                                            });

            return hInq.ToArray();
        }

        public override void copyFrom(csiObject csiObj)
        {
            // base.copyFrom copies Nome and Descrizione. The cast below throws
            // InvalidCastException if csiObj is not a csiCombinazioneCaricoGEO.
            base.copyFrom(csiObj);
            csiCombinazioneCaricoGEO obj = (csiCombinazioneCaricoGEO)csiObj;

            // copio le variabili
            G1_fav = obj.G1_fav;
            G1_sfav = obj.G1_sfav;
            G2_fav = obj.G2_fav;
            G2_sfav = obj.G2_sfav;
            Q_fav = obj.Q_fav;
            Q_sfav = obj.Q_sfav;

            tanPhi = obj.tanPhi;
            c = obj.c;
            cu = obj.cu;
            gamma = obj.gamma;

            QlimSup = obj.QlimSup;
            TauSup = obj.TauSup;
            StabPendioFondSup = obj.StabPendioFondSup;

            QbPaliTriv = obj.QbPaliTriv;
            QlcPaliTriv = obj.QlcPaliTriv;
            QltPaliTriv = obj.QltPaliTriv;
            StabPendioPali = obj.StabPendioPali;
            PaliHTrasv = obj.PaliHTrasv;

            QlimMuro = obj.QlimMuro;
            TauMuro = obj.TauMuro;
            RibMuro = obj.RibMuro;
            TerValleMuro = obj.TerValleMuro;
            StabPendioMuro = obj.StabPendioMuro;

            AncorTmp = obj.AncorTmp;
            AncorPerm = obj.AncorPerm;

            // These three properties share storage with QlimMuro, TauMuro and RibMuro, so these
            // lines write again the values copied a few lines above.
            QlimBlk = obj.QlimBlk;
            TauBlk = obj.TauBlk;
            RibBlk = obj.RibBlk;

        }

        /// <summary>
        /// Looks the combination up by Nome among objects with type code 140, the same code csiType
        /// returns. An existing object is left untouched, so its coefficients are not refreshed
        /// from these arguments.
        /// </summary>
        public static void checkExists(csiComponent component, string Nome, string Descrizione, double G1_fav, double G1_sfav, double Q_fav, double Q_sfav)
        {
            // verifico se la combinazione di carico esiste già:
            //      nel caso non esista la aggiungo al model 
            csiCombinazioneCaricoGEO obj = (csiCombinazioneCaricoGEO)component.getObject(140, "Nome", Nome);

            // A new object is built only when the lookup returns null. The data row is created
            // before setDefault and the assignments, and addNewObject comes last. G2_fav and
            // G2_sfav keep their defaults of 0 and 1, since this signature does not take them.
            if (Equals(obj, null))
            {
                // la combinazione di carico non esiste la aggiungo al model
                obj = new csiCombinazioneCaricoGEO(component);

                // inizializzazione
                obj.createDataRow();
                obj.setDefault();

                // assegnazione
                obj.Nome = Nome;
                obj.Descrizione = Descrizione;
                obj.G1_fav = G1_fav;
                obj.G1_sfav = G1_sfav;
                obj.Q_fav = Q_fav;
                obj.Q_sfav = Q_sfav;

                component.addNewObject(obj);
            }
        }

        // SLU A1+M1+R3 (1.3, Approccio 2); Batt. 2.6.14 - Terz. 2.6.15 (1.3); Paratie - Tiranti - Puntoni 6.2.4.1.2.1 e 6.2.4.1.3.1;
        // SLU A2+M2+R2 (1.3, Approccio 2); Batt. 2.6.19 - Terz. 2.6.18 (1); Paratie - Tiranti - Puntoni 6.2.4.1.2.2 e 6.2.4.1.3.2;
        // SLV R3       (1.2);              Batt. 7.11.6.3.1 (espon. spinte) - 7.11.6.3.2(espon. azioni Fd) - 7.11.6.3.3 (espon. shifting);
        // SLV R2       (1.2);              Batt. 7.11.6.3.1 (espon. spinte) - 7.11.6.3.2(espon. azioni Fd) - 7.11.6.3.3 (espon. shifting);

        public static csiCombinazioneCaricoGEO add(csiComponent component, string Nome, string Descrizione, double G1_fav, double G1_sfav, double G2_fav, double G2_sfav, double Q_fav, double Q_sfav)
        {
            // Unlike checkExists, add does no lookup by Nome. It returns the object so callers can
            // set the resistance coefficients this signature does not take.
            csiCombinazioneCaricoGEO obj = new csiCombinazioneCaricoGEO(component);

            // inizializzazione
            obj.createDataRow();
            obj.setDefault();

            // assegnazione
            obj.Nome = Nome;
            obj.Descrizione = Descrizione;
            obj.G1_fav = G1_fav;
            obj.G1_sfav = G1_sfav;
            obj.G2_fav = G2_fav;
            obj.G2_sfav = G2_sfav;
            obj.Q_fav = Q_fav;
            obj.Q_sfav = Q_sfav;

            component.addNewObject(obj);

            return obj;
        }

        public override csiParameter.ParametersList getParameters()
        {
            // The list is labelled with Nome. The action, soil, QlimMuro and TauMuro entries are
            // always present, and the block below adds the rest only for "muro".
            csiParameter.ParametersList csiPar = new csiParameter.ParametersList(Nome);

            csiPar.set("G1_fav", G1_fav);
            csiPar.set("G1_sfav", G1_sfav);
            csiPar.set("G2_fav", G2_fav);
            csiPar.set("G2_sfav", G2_sfav);
            csiPar.set("Q_fav", Q_fav);
            csiPar.set("Q_sfav", Q_sfav);

            csiPar.set("tanPhi", tanPhi);
            csiPar.set("c", c);
            csiPar.set("cu", cu);
            csiPar.set("gamma", gamma);

            csiPar.set("QlimMuro", QlimMuro);
            csiPar.set("TauMuro", TauMuro);

            // StabPendioMuro is exported only here. RibMuro, StabPendioFondSup and StabPendioPali
            // are not exported in either variant.
            if (getExt().Equals("muro"))
            {
                csiPar.set("QlimSup", QlimSup);
                csiPar.set("TauSup", TauSup);

                csiPar.set("QbPaliTriv", QbPaliTriv);
                csiPar.set("QlcPaliTriv", QlcPaliTriv);
                csiPar.set("QltPaliTriv", QltPaliTriv);

                csiPar.set("PaliHTrasv", PaliHTrasv);

                csiPar.set("StabPendioMuro", StabPendioMuro);
                csiPar.set("TerValleMuro", TerValleMuro);

                csiPar.set("AncorTmp", AncorTmp);
                csiPar.set("AncorPerm", AncorPerm);
            }

            return csiPar;
        }

        public void generaCombinazioni()
        {
            // Every combination of this type in the component is removed before the standard set
            // is added, so combinations edited by hand are lost. Each add call runs setDefault, so
            // any coefficient not assigned afterwards keeps its default.
            component.clearData(csiType());

            csiCombinazioneCaricoGEO obj;

            if (getExt().Equals("muro"))
            {
                // The "Base" combination has all six action coefficients at 1, and every soil
                // coefficient at 1 through setDefault.
                obj = add(component, "Base", "coefficienti unitari", 1, 1, 1, 1, 1, 1);
                obj.StabPendioFondSup = 1;
                obj.StabPendioPali = 1;
                obj.StabPendioMuro = 1;
                obj.RibMuro = 1;

                // Arguments map in order to G1_fav, G1_sfav, G2_fav, G2_sfav, Q_fav and Q_sfav.
                // Here they are 1, 1.3, 0.8, 1.5, 0 and 1.5, so Q_fav is 0 and Q_sfav is 1.5.
                obj = add(component, "SLU_A1_M1_R3", "SLU A1+M1+R3 statica", 1, 1.3, 0.8, 1.5, 0, 1.5);
                obj.QlimSup = 2.3;
                obj.TauSup = 1.1;
                obj.QbPaliTriv = 1.35; obj.QlcPaliTriv = 1.15; obj.QltPaliTriv = 1.25;
                obj.PaliHTrasv = 1.3;
                obj.QlimMuro = 1.4;
                obj.TauMuro = 1.1;
                obj.RibMuro = 1.15;
                obj.TerValleMuro = 1.4;
                obj.StabPendioFondSup = 1;
                obj.StabPendioPali = 1;
                obj.StabPendioMuro = 1;
                obj.AncorTmp = 1.1;
                obj.AncorPerm = 1.2;

                obj = add(component, "SLU_A2_M2_R2", "SLU A2+M2+R2 statica", 1, 1, 0.8, 1.3, 0, 1.3);
                // Only this combination changes the soil coefficients: tanPhi and c become 1.25
                // and cu becomes 1.4, while gamma keeps its default of 1.
                obj.tanPhi = 1.25; obj.c = 1.25; obj.cu = 1.4;
                obj.StabPendioFondSup = 1.1;
                obj.StabPendioPali = 1.1;
                obj.StabPendioMuro = 1.1;
                obj.RibMuro = 1;

                // Same action coefficients as SLU_A1_M1_R3, but the bearing, sliding, pile and
                // anchor coefficients stay at their setDefault values. Only stability and
                // overturning are set below.
                obj = add(component, "SLU_Strutturale", "SLU Strutturale statica", 1, 1.3, 0.8, 1.5, 0, 1.5);
                obj.StabPendioFondSup = 1;
                obj.StabPendioPali = 1;
                obj.StabPendioMuro = 1;
                obj.RibMuro = 1;

                // SLV_R3 and SLV_R2 both pass 1 for all six action coefficients.
                obj = add(component, "SLV_R3", "SLV R3", 1, 1, 1, 1, 1, 1);
                obj.QlimSup = 2.3;
                obj.TauSup = 1.1;
                obj.QbPaliTriv = 1.35; obj.QlcPaliTriv = 1.15; obj.QltPaliTriv = 1.25;
                obj.PaliHTrasv = 1.3;
                obj.QlimMuro = 1.2;
                obj.TauMuro = 1;
                obj.RibMuro = 1;
                obj.TerValleMuro = 1.2;
                obj.StabPendioFondSup = 1;
                obj.StabPendioPali = 1;
                obj.StabPendioMuro = 1;
                obj.AncorTmp = 1.1;
                obj.AncorPerm = 1.2;
                // These assignments replace the values of 1 set a few lines above, so SLV_R3 ends
                // with 1.2 for all three stability coefficients.
                obj.StabPendioFondSup = 1.2;
                obj.StabPendioPali = 1.2;
                obj.StabPendioMuro = 1.2;

                // SLV_R2 sets only the three stability coefficients, to 1.2 each. Its other
                // resistance coefficients are left as add produced them.
                obj = add(component, "SLV_R2", "SLV R2", 1, 1, 1, 1, 1, 1);
                obj.StabPendioFondSup = 1.2;
                obj.StabPendioPali = 1.2;
                obj.StabPendioMuro = 1.2;
            }
            else
            {
                // Outside "muro" only this one combination is generated. Its QlimMuro and TauMuro
                // replace the defaults of 1 from setDefault, and RibMuro is set although
                // getParameters does not export it.
                obj = add(component, "SLU_A1_M1_R3", "SLU A1+M1+R3 statica", 1, 1.3, 0.8, 1.5, 0, 1.5);
                obj.QlimMuro = 1.4;
                obj.TauMuro = 1.1;
                obj.RibMuro = 1.15;
            }

        }

        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            System.Collections.Generic.Dictionary<string, csiActionCommand> csiActionsList = base.getCommands();

            csiActionCommand csiAct = new csiActionCommand(component, this);
            csiAct.bSend2obj = true;
            // cmd continues the numbering after the inherited commands; with three inherited
            // entries, this command gets 4.
            csiAct.cmd = csiActionsList.Count + 1;
            csiAct.ot_type = csiType();
            csiAct.objID = ID;
            csiAct.icon = 451;
            csiAct.title = "Genera combinazioni di default";
            csiAct.bDataListView = true;
            csiAct.bNoObjAction = true;
            csiAct.bListAction = true;

            // The title is the dictionary key that ExecuteAction compares against, so the two
            // strings must stay identical. Dictionary.Add throws ArgumentException if the
            // inherited list already holds that title.
            csiActionsList.Add(csiAct.title, csiAct);

            return csiActionsList;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is resolved against a freshly built command list, so the key found
            // depends on getCommands producing the same entries each time.
            string key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Genera combinazioni di default"))
            {
                generaCombinazioni();
                return true;
            }

            // Any action other than the generate command is handed to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Coefficiente parziale G1 favorevole
        /// </summary>
        [DisplayName("permanenti favorevoli"), Description("Coefficiente parziale G1 favorevole")]
        [Category(catAzioni)]
        public double G1_fav
        {
            // Each coefficient property stores its value under a key equal to its own name, read
            // with getVarD and written with setVar. The same strings appear in getHideProperties
            // and getParameters, so renaming one means renaming them all.
            get
            {
                return getVarD("G1_fav");
            }
            set
            {
                setVar("G1_fav", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale G1 sfavorevole
        /// </summary>
        [DisplayName("permanenti sfavorevoli"), Description("Coefficiente parziale G1 sfavorevole")]
        [Category(catAzioni)]
        public double G1_sfav
        {
            get
            {
                return getVarD("G1_sfav");
            }
            set
            {
                setVar("G1_sfav", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale G2 favorevole
        /// </summary>
        [DisplayName("permanenti non strutt. favorevoli"), Description("Coefficiente parziale G2 favorevole")]
        [Category(catAzioni)]
        public double G2_fav
        {
            get
            {
                return getVarD("G2_fav");
            }
            set
            {
                setVar("G2_fav", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale G2 sfavorevole
        /// </summary>
        [DisplayName("permamenti non strutt. sfavorevoli"), Description("Coefficiente parziale G2 sfavorevole")]
        [Category(catAzioni)]
        public double G2_sfav
        {
            get
            {
                return getVarD("G2_sfav");
            }
            set
            {
                setVar("G2_sfav", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale Q favorevole
        /// </summary>
        [DisplayName("variabili favorevoli"), Description("Coefficiente parziale Q favorevole")]
        [Category(catAzioni)]
        public double Q_fav
        {
            get
            {
                return getVarD("Q_fav");
            }
            set
            {
                setVar("Q_fav", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale Q sfavorevole
        /// </summary>
        [DisplayName("variabili sfavorevoli"), Description("Coefficiente parziale Q sfavorevole")]
        [Category(catAzioni)]
        public double Q_sfav
        {
            get
            {
                return getVarD("Q_sfav");
            }
            set
            {
                setVar("Q_sfav", value);
            }
        }

        // ---------------- Coefficienti M per il Terreno ----------------------

        /// <summary>
        /// Coefficiente parziale relativo alla tangente dell'angolo di resistenza al taglio
        /// </summary>
        [Description("Coefficiente parziale relativo alla tangente dell'angolo di resistenza al taglio"), Category(catTerreno)]
        public double tanPhi
        {
            // The soil coefficients are reset to 1 by setDefault; in generaCombinazioni only
            // SLU_A2_M2_R2 changes tanPhi, c and cu.
            get
            {
                return getVarD("tanPhi");
            }
            set
            {
                setVar("tanPhi", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale relativo alla coesione efficace
        /// </summary>
        [Description("Coefficiente parziale relativo alla coesione efficace"), Category(catTerreno)]
        public double c
        {
            get
            {
                return getVarD("c");
            }
            set
            {
                setVar("c", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale relativo alla coesione non drenata
        /// </summary>
        [Description("Coefficiente parziale relativo alla coesione non drenata"), Category(catTerreno)]
        public double cu
        {
            get
            {
                return getVarD("cu");
            }
            set
            {
                setVar("cu", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale relativo alla peso nell'unità di volume
        /// </summary>
        [Description("Coefficiente parziale relativo alla peso nell'unità di volume"), Category(catTerreno)]
        public double gamma
        {
            get
            {
                return getVarD("gamma");
            }
            set
            {
                setVar("gamma", value);
            }
        }

        // --------------------------------------------------------

        /// <summary>
        /// Coefficiente parziale Gamma_R relativo alla capacità portante
        /// </summary>
        [DisplayName("capacità portante"), Description("Coefficiente parziale Gamma_R relativo alla capacità portante")]
        [Category(catFondSup)]
        public double QlimSup
        {
            // Defaulted to 1 only in the "muro" variant and hidden otherwise; generaCombinazioni
            // sets 2.3 for SLU_A1_M1_R3 and SLV_R3.
            get
            {
                return getVarD("QlimSup");
            }
            set
            {
                setVar("QlimSup", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale Gamma_R relativo allo scorrimento
        /// </summary>
        [DisplayName("scorrimento"), Description("Coefficiente parziale Gamma_R relativo allo scorrimento")]
        [Category(catFondSup)]
        public double TauSup
        {
            get
            {
                return getVarD("TauSup");
            }
            set
            {
                setVar("TauSup", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale relativo alla stabilità del pendio
        /// </summary>
        [DisplayName("stabilità"), Description("Coefficiente parziale relativo alla stabilità del pendio")]
        [Category(catFondSup)]
        public double StabPendioFondSup
        {
            // Neither setDefault nor getParameters touches this value. generaCombinazioni gives it
            // 1, 1.1 or 1.2 depending on the combination.
            get
            {
                return getVarD("StabPendioFondSup");
            }
            set
            {
                setVar("StabPendioFondSup", value);
            }
        }

        // --------------------------------------------------------

        /// <summary>
        /// Coefficiente parziale relativo alla resistenza alla base
        /// </summary>
        [DisplayName("resistenza alla base"),
        Description("Coefficiente parziale relativo alla resistenza alla base"), Category(catPaliTrivAssiale)]
        public double QbPaliTriv
        {
            // generaCombinazioni sets QbPaliTriv, QlcPaliTriv and QltPaliTriv to 1.35, 1.15 and
            // 1.25 in SLU_A1_M1_R3 and SLV_R3.
            get
            {
                return getVarD("QbPaliTriv");
            }
            set
            {
                setVar("QbPaliTriv", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale relativo alla resistenza laterale in compressione
        /// </summary>
        [DisplayName("resistenza laterale in compress."),
        Description("Coefficiente parziale relativo alla resistenza laterale in compressione"), Category(catPaliTrivAssiale)]
        public double QlcPaliTriv
        {
            get
            {
                return getVarD("QlcPaliTriv");
            }
            set
            {
                setVar("QlcPaliTriv", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale relativo alla resistenza laterale in trazione
        /// </summary>
        [DisplayName("resistenza laterale in trazione"),
        Description("Coefficiente parziale relativo alla resistenza laterale in trazione"), Category(catPaliTrivAssiale)]
        public double QltPaliTriv
        {
            get
            {
                return getVarD("QltPaliTriv");
            }
            set
            {
                setVar("QltPaliTriv", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale relativo alla stabilità del pendio
        /// </summary>
        [DisplayName("stabilità"), Description("Coefficiente parziale relativo alla stabilità del pendio")]
        [Category(catPaliTrivAssiale)]
        public double StabPendioPali
        {
            get
            {
                return getVarD("StabPendioPali");
            }
            set
            {
                setVar("StabPendioPali", value);
            }
        }

        //-----------------------------------------------

        /// <summary>
        /// Coefficiente parziale relativo alla resistenza
        /// </summary>
        [DisplayName("resistenza"),
        Description("Coefficiente parziale relativo alla resistenza"), Category(catPaliTrivTrasv)]
        public double PaliHTrasv
        {
            get
            {
                return getVarD("PaliHTrasv");
            }
            set
            {
                setVar("PaliHTrasv", value);
            }
        }

        //-----------------------------------------------

        /// <summary>
        /// Coefficiente parziale relativo alla capacità portante
        /// </summary>
        [DisplayName("capacità portante"), Description("Coefficiente parziale relativo alla capacità portante")]
        [Category(catMuri)]
        public double QlimMuro
        {
            // Set to 1 by setDefault in both variants, and also reachable through QlimBlk, which
            // uses the same key.
            get
            {
                return getVarD("QlimMuro");
            }
            set
            {
                setVar("QlimMuro", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale relativo allo scorrimento
        /// </summary>
        [DisplayName("scorrimento"), Description("Coefficiente parziale relativo allo scorrimento")]
        [Category(catMuri)]
        public double TauMuro
        {
            get
            {
                return getVarD("TauMuro");
            }
            set
            {
                setVar("TauMuro", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale relativo al ribaltamento
        /// </summary>
        [DisplayName("ribaltamento"), Description("Coefficiente parziale relativo al ribaltamento")]
        [Category(catMuri)]
        public double RibMuro
        {
            // RibBlk uses the same key. This value is not defaulted by setDefault and not exported
            // by getParameters.
            get
            {
                return getVarD("RibMuro");
            }
            set
            {
                setVar("RibMuro", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale relativo al terreno di valle
        /// </summary>
        [DisplayName("resistenza terreno"), Description("Coefficiente parziale relativo al terreno di valle")]
        [Category(catMuri)]
        public double TerValleMuro
        {
            get
            {
                return getVarD("TerValleMuro");
            }
            set
            {
                setVar("TerValleMuro", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale relativo alla stabilità del pendio
        /// </summary>
        [DisplayName("stabilità"), Description("Coefficiente parziale relativo alla stabilità del pendio")]
        [Category(catMuri)]
        public double StabPendioMuro
        {
            get
            {
                return getVarD("StabPendioMuro");
            }
            set
            {
                setVar("StabPendioMuro", value);
            }
        }

        //-----------------------------------------------

        /// <summary>
        /// Coefficiente parziale relativo alla resistenza dei sistemi di ancoraggio temporanei
        /// </summary>
        [DisplayName("temporanei"), Description("Coefficiente parziale relativo alla resistenza dei sistemi di ancoraggio temporanei")]
        [Category(catAncoraggi)]
        public double AncorTmp
        {
            // generaCombinazioni sets AncorTmp to 1.1 and AncorPerm to 1.2 in SLU_A1_M1_R3 and
            // SLV_R3.
            get
            {
                return getVarD("AncorTmp");
            }
            set
            {
                setVar("AncorTmp", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale relativo alla resistenza dei sistemi di ancoraggio permanenti
        /// </summary>
        [DisplayName("permanenti"), Description("Coefficiente parziale relativo alla resistenza dei sistemi di ancoraggio permanenti")]
        [Category(catAncoraggi)]
        public double AncorPerm
        {
            get
            {
                return getVarD("AncorPerm");
            }
            set
            {
                setVar("AncorPerm", value);
            }
        }

        //-----------------------------------------------

        /// <summary>
        /// Coefficiente parziale relativo alla capacità portante
        /// </summary>
        [DisplayName("capacità portante"), Description("Coefficiente parziale relativo alla capacità portante")]
        [Category(catBlocchi)]
        public double QlimBlk
        {
            // Reads and writes the key QlimMuro, so this property always equals QlimMuro and
            // changing either one changes both.
            get
            {
                return getVarD("QlimMuro");
            }
            set
            {
                setVar("QlimMuro", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale relativo allo scorrimento
        /// </summary>
        [DisplayName("scorrimento"), Description("Coefficiente parziale relativo allo scorrimento")]
        [Category(catBlocchi)]
        public double TauBlk
        {
            // Reads and writes the key TauMuro, so this property always equals TauMuro.
            get
            {
                return getVarD("TauMuro");
            }
            set
            {
                setVar("TauMuro", value);
            }
        }

        /// <summary>
        /// Coefficiente parziale relativo al ribaltamento
        /// </summary>
        [DisplayName("ribaltamento"), Description("Coefficiente parziale relativo al ribaltamento")]
        [Category(catBlocchi)]
        public double RibBlk
        {
            // Reads and writes the key RibMuro, so this property always equals RibMuro.
            get
            {
                return getVarD("RibMuro");
            }
            set
            {
                setVar("RibMuro", value);
            }
        }
    }
}
