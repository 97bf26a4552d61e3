using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    public partial class Muro
    {
        #region DATI GENERALI
        public List<StratoTerreno> Strati;
        public StratoTerreno StratoFond;
        public List<Carico> Carichi;
        public List<Ferro> Ferri;
        public List<Palo> Pali;

        List<MensolaRes> ParamentoResZ;
        List<MensolaRes> FondazioneMonteResX;
        List<MensolaRes> FondazioneValleResX;
        List<MensolaRes> MarciapiedeResX;

        List<Striscia> Strisce;

        List<CombinazioneMuro> CombinazioniMuro;
        CombinazioneMuro combMuro ;
        CombinazioneMuro Inviluppo ;

        StratoTerreno strato;
        #endregion

        #region VARIABILI PRIVATE

        #region strutturali
        double FCopr;           // Ricoprimento delle barre
        double FLancor;
        double FDrip;           // Coeff. di riduzione delle pressioni passive nel terreno
        double FPassorip;       // Passo di calcolo per la spinta passiva
        double FDleg;
        int    FNleg;
        #endregion

        bool IsCalc;

        #region Area
        double FAmensV;         // Area mensola di valle
        double FAmensM;         // Area mensola di monte
        #endregion

        #region Geometria
        double FH;              // Altezza globale del muro
        double FOrt;            // Spinta orizzontale terreno
        double FOrq;            // Spinta orizzontale sovraccarico distribuito
        double FOrc;            // Spinta orizzontale carico verticale conc/lin
        double FPiph;           // Spinta orizzontale passiva pali
        double FSpavert;
        double FVet;            // Spinta verticale terreno
        double FVeq;            // Spinta verticale sovraccarico distribuito
        double FVec;            // Spinta verticale carico verticale conc/lin
        double FPipv;           // Spinta verticale passiva pali
        double FLant;           // Bracci
        double FLanq;           //
        double FLanc;           //
        double FLwc;            //
        double FLans;
        double FLan1;
        double FLaner, FLanerT; // Bracci spinta inerziale
        double FLap;
        #endregion

        #region sisma
        double FLsism;
        double FSspitOR;        // Spinta orizzontale
        double SpaOld;
        double FDelta;
        double FSpaoriz;
        double FSpaOld;
        double FSspitVER;       // Spinta verticale
        double FDeltas;
        double FSFW;            // Spinta sismica dell'acqua

        double FSwc;
        double FLda;
        double FPosSper;        // Variabile Posiz. Sperone
        double FHsper;          // Spessore Sperone
        double FAlfa;
        double FPressFond;
        #endregion

        #region Risultanti
        public double Fo;
        public double Mo;       // EVENTUALI azioni esterne
        public double Fvert;
        double FM;
        double FN;
        double FT;
        #endregion

        #region (PROTECTED) SLU
        double FHsez;           // Altezza utile per la sezione a flessione
        double FAfsup;          // Armat super
        double FAfinf;          // Armat infer
        double Fxc;             // Profondità A.N.
        double Fsigmac;         // Massima tensione cls
        double Fsigmaf;         // Massima tensione ferro
        double FM1fess;
        double FWk;             // ampiezza fessure
        double Ftau;            // Tensione tangenziale max
        #endregion

        #region (PROTECTED) SLE
        double FCr;
        double FCs;
        double Fsigmapietr;     // Tensione max pietra
        double FSigmaMaxCls;
        double FSigmaMedCls;
        double FtauCls;
        double FAparCentr;
        double FAparEst;
        double FAparInt;
        double Feccent;         // eccentricità massima
        #endregion

        #region TAGLIO
        double AfStPar;         // Striscia paramento [cmqcm]
        double SigmaStPar;      // Tensione limite paramento [Kg/cmq]
        double AfStFond;        // Striscia fondazione [cmqcm]
        double SigmaStFond;     // Tensione limite fondazione [Kg/cmq]
        double AfStMarc;        // Striscia marciapiede [cmqcm]
        double SigmaStMarc;     // Tensione limite marciapiede [Kg/cmq]
        double FVcu;            // verifica taglio resistente calcestruzzo
        double FVsu;            // verifica taglio resistente staffature
        #endregion

        int VerificaTaglio, Verifica;   // FLAG per il taglio !!!

        double FAfStPar;

        // Terminali Spinta
        public double FSnv;     // Coeff. Spinta sisma
        public double FTaglio;  // Taglio
        public double FPpt;
        public double FTxb;     // Centro di spinta X
        public double FTyb;     // Centro di spinta Y
        public double FPpq;

        double Fcoeff;          // Coeff. per le stabilizzazioni
        public double Fktt;
        public double Fkrr;
        public double Fkqq;

        double FCrp;
        double FFad;
        double FOmee;
        double FLar2;
        double FHpc;
        double FSovr;

        #region LETTURA dinamica
        double FSpip;
        double FTheta;
        double FU;
        double FEcc;
        #endregion dinamica

        double FQQ1,
            FQQ2;
        double FAsseN;
        int FFlagSottofond;     // Flag di comodo per il calcolo della pressione limite (qlimite)

        public double Fqlimite;
        double Fsigmax;

        #region pali
        public double LPali;
        public int nFilePali;
        public double DiamPali;
        public double iPaliX;
        public double iPaliY;
        public int alignPali;
        public double deltaXPali;
        double coeffy;
        double coeffm;
        double coeffn;
        int ifilapalo;
        #endregion

        int MetodoStab;                 // Metodo stab.ribaltamento
        int indexCMin;

        public double hmx;
        public double hmy;
        public double hvx;
        public double hvy;
        double SumNum;
        double SumDen;
        double Kstab;
        double deltaXmPali;
        double x2estr;
        double y2estr;

        public double Qfalda;
        public double R;

        #region TAGLIO armature
        bool bArmTaglioPar;
        bool bArmTaglioFond;
        bool bArmTaglioMarc;
        double StaffePar;       // Area staffatura paramento         [cmqcm]
        double StaffeFond;      // Area staffatura fondazione        [cmqcm]
        double StaffeMarc;      // Area staffatura marciapiede       [cmqcm]
        double passoStaffePar;      // passo delle staffature
        double passoStaffeFond;     //
        double passoStaffeMarc;     //
        int NferristPar;
        int NferristFond;
        int NferristMarc;
        #endregion

        #region VERIFICHE
        public int VerificheMetodo= 0; //Scegliere se utilizzare un metodo basato sulla maggiorazione delle spinte ("maggiorazione" o un metodo basato sui relativi coefficienti di sicurezza ("sicurezza") o un metodo semiprobabilistico basato sui partial_factor della spinta terreno ("semiprobabilistico")
        #endregion

        public int Zona;        // 
        public int Suolo;       // 

        // Geometria muro
        public double Hpar;	    // Altezza paramento in c.a.
        public double Base;     // Larghezza fondazione in c.a.
        public int Tipo;        // Tipo struttura; 1=A mensola; 2=A contrafforti; 3=paratia di pali; 4=gravità in pietra
        public int Materiale;   // Materiale di costruzione, per ora solo calcestruzzo o muratura

        public bool bPali;
        public bool bMarc;      
        public int PosSper;             // Flag per indentificare posizione dello sperone

        public double Lm;               // Sbalzo mensola di monte
        public double Hestm;            // Altezza mensola di monte esterna
        public double Hintm;            // Altezza mensola di monte interna
        public double Lv;               // Sbalzo mensola di valle
        public double Hestv;            // Altezza mensola di valle esterna
        public double Hintv;            // Altezza mensola di valle interna
        public double Lsommita;         // Spessore muro in sommità
        public double Inclm;            // Inclinazione paramento lato monte [°]
        public double Inclv;            // Inclinazione paramento lato valle [°]
        public double Alfa;             // Inclinazione fondazione [°]
        public double eps_terreno;      // Inclinazione terreno a monte [°]
        public double hw;               // Falda a monte

        #region SLE
        double Fs;
        double HPiede;
        double HParamInt;
        double Lfond, Lbase;
        int vp1, vp2;
        double Hmuro, Hparz;
        #endregion

        #region direzione
        double Hsper;           // Spessore sperone
        double Bsper;           // Larghezza sperone
        double Hmax;

        double Qsisma;
        #endregion

        // Inerzia Parasismica
        double FOrw;
        double FLanw;
        double Fhw_True;
        double FPress;
        public double ka;
        public double ksisma;

        public double FMrib;
        public double FMstab;

        double qlimite;

        #region Spinte
        public double Spa;
        public double Lstat;		// Braccio statico
        double Spaoriz;
        double Spavert;
        public double FSspit;
        double Lsism;
        double SspitOR;
        double SspitVER;
        public double Spit;
        public double Ort;
        public double Vet;
        public double Lant;
        public double Spiq;
        public double Orq;
        public double Veq;
        public double Laqq;		// Braccio q sovraccarico distribuito
        public double Lanq;		//
        double SpiqUnif;
        double SpiqLin;
        double SpiqConc;
        double VeqUnif;
        double VeqLin;
        double VeqConc;
        double OrqUnif;
        double OrqLin;
        double OrqConc;
        double LaqqUnif;
        double LaqqLin;
        double LaqqConc;
        double PressAcqua;
        double SIner;
        double Laner;
        double SInerT;
        double LanerT;
        double Spip;
        double Piph;
        double Pipv;
        double Lap;			// Braccio resistenze passive
        double InerVPm;
        double InerVPt;
        double InerziaVM;
        double InerziaVTer;
        double FSIner;
        double FSInerT;
        double Spic;
        double Orc;
        double Vec;
        double Lanc;		// Braccio spinta carico concentrato
        double Swc;
        double Lwc;			//
        double Deltas;
        double Lans;
        double SFW;
        #endregion

        #region sismica
        public double[] CoeffGammaComb;

        /// <summary> Caratteristica del sisma </summary>
        public double Kh, Kv;

        /// <summary> Condizione falda </summary>
        double hw_True;

        /// <summary> Altezza collasso per accelerazione </summary>
        double AltezzaC;

        /// <summary> Variabili di comodo </summary>
        double SpNeg, SpNegOr, SpNegV, LNeg;
        #endregion

        #region sisma
        public bool FlagFeps;
        public bool FlagHwCoes;
        public bool FlagCoes;
        public bool FlagFalda;
        #endregion

        /// <summary> Attrito muro terreno </summary>
        double Delta;
        double Lan1;

        #region Sisma
        /// <summary> Coefficiente di intensità sismica </summary>
        public double Ag;

        /// <summary> Fattore struttura </summary>
        public double FattR;

        /// <summary> Fattore terreno </summary>
        public double FattS;

        public double CoeffTopogr;
        #endregion Sisma

        // Armature
        double FNu;
        double FMu;
        double FTu;

        // Verifiche a Fessurazione
        double FKpf;
        double FKt;
        double FKtens;       
        double FKfess;

        // Marciapiede
        double MarcHest;	// Altezza marciapiede esterna
        double MarcHint;	// Altezza marciapiede interna
        double MarcL;		// Larghezza marciapiede
        double MarcQ;		// Carico distribuito sul marciapiede
        double MarcFo;		// Forza orizzontale [kg]
        double MarcFv;		// Forza verticale [kg]
        double MarcM;		// Momento [kgm]
        double Gmarc;             // Forza di gravita' parte marciapiede;
        double Xmarc;             // Ascissa del baricentro della forza di gravita' del marciapiede;
        double Ymarc;             // Ordinata del baricentro della forza di gravita' del marciapiede
        double Gmarc1;            // Forza di gravita' prima parte del marciapiede;
        double Gmarc2;            // Forza di gravita' area marciapiede esterna;
        double Gmarc3;            // Forza di gravita' area marciapiede interna;
        double xmg1;              // Ascisse delle forze di gravita';
        double ymg1;              // Ordinate delle forze di gravita'
        double xmg2;              //
        double ymg2;              //
        double xmg3;              //
        double ymg3;              //

        double FXXb, FYYb;

        /// <summary> Inerzia parasismica </summary>
        double PressInerzia;
        #endregion

        #region DATI materiali
        #region CA
        // CALCESTRUZZO
        /// <summary> Dati materiali
        /// Lista di tutti parametri per descrivere calcestruzzo, acciaio e pietrame
        /// </summary>
        public csiParameter.ParametersList Cls, Acciaio, Pietrame;
        /// <summary> Calcestruzzo
        /// Descrizione stringa come presente nel database
        /// </summary>
        public string matRck;
        /// <summary> Calcestruzzo
        /// PESO SPECIFICO MATERIALE
        /// </summary>
        public double Gcls;
        /// <summary> Calcestruzzo
        /// Tensione ammissibile
        /// </summary>
        public double sigmacamm;
        public double tauc0, tauc1;

        // ACCIAIO
        /// <summary> Acciaio
        /// Descrizione stringa come presente nel database
        /// </summary>
        public string matFeB;
        /// <summary> Acciaio
        /// Tensione ammissibile
        /// </summary>
        public double sigmafamm;
        public double Ef;
        #endregion CA

        #region PIETRAME
        /// <summary> Pietrame
        /// Descrizione stringa come presente nel database
        /// </summary>
        public string matPietr;
        /// <summary> Pietrame
        /// Peso specifico
        /// </summary>
        public double Gpietr;
        /// <summary> Pietrame
        /// Angolo di attrito interno
        /// </summary>
        public double Fipietr;
        /// <summary> Carico di compressione limite
        /// </summary>
        public double Rcpietr;
        /// <summary> Carico di trazione limite
        /// </summary>
        public double Rtpietr;
        public double beta;
        #endregion PIETRAME
        #endregion DATI materiali

        double La;        // Braccio leva spinta attiva
        double Am;		  // Area sezione muro
        public double Gm;		  // Peso muro

        /// <summary> Peso specifico muro </summary>
        double Ga;
        /// <summary> Ascissa baricentro </summary>
        double Xb;
        /// <summary> Ordinata baricentro </summary>
        double Yb;
        public int nVertici;
        double Psm;

        #region DATI_GENERALI
        public List<string> warnings;
        public List<string> log;
        #endregion DATI_GENERALI

        TipoMuro tipo = TipoMuro.ca;

        #region SPINTE GLOBALI
        Spinta SpintaT = new Spinta(), // Terreno
                SpintaC = new Spinta(), // Carico distribuito
                SpintaQ = new Spinta(), // Carichi verticali eccentrici
                SpintaW = new Spinta(), // Falda
                SpintaP = new Spinta(), // Spinta passiva
                SpintaA = new Spinta(), // Attrito
                SpintaDelta = new Spinta(),
                SpintaDeltas = new Spinta(),
                SpintaS = new Spinta(),
                SpintaG = new Spinta(),
                SpintaN = new Spinta();
        #endregion

        int AmbFess = 0;    // Flag per indentificare condizioni ambientali di calcolo delle fessure Muri in elevazione
        int ArmFess = 0;    // Flag per indentificare tipologia di armatura calcolo delle fessure Muri in elevazione

        double Wlim = 0;

        #region Finali
        public double FStot = 0;    // FS totale
        public double Spiw = 0;
        public double FSpve = 0;
        public double FSpor = 0;
        public double PercSpip = 0;
        #endregion

        double FLun = 10;           // Variabile di comodo

        double[] PaloN = new double[100]; // Vettore sollecitazioni normali
        double[] PaloT = new double[100]; // Vettore sollecitazioni taglianti
        double[] y = new double[100];
        double[] N = new double[100];
        double[] T = new double[100];

        double[] xc = new double[36], yc = new double[36], eta = new double[36];
        double[] xcerchio = new double[101], ycerchio = new double[101];
        double[] xcurva = new double[26], ycurva = new double[26];

        #region SCRITTURA
        double FForizz = 0;
        double FFverticale = 0;
        double FMomento = 0;
        #endregion

        #region LETTURA statica
        double Rd = 0, Ed = 0;
        double gammaA_Gm = 1;
        double gammaA_Ppt = 1;
        double gammaA_Ppq = 1;
        double coeff_a=0;       
        double coeff_b=0;
        double coeff_c=0;
        double coeff_a1=0;     
        double coeff_b1=0;
        double coeff_c1=0;
        double coeff_a2=0;    
        double coeff_b2=0;
        double coeff_c2=0;
        #endregion statica

        public int NormaSisma = 1;
        int condizioneSL = 0;
        double gw = 1;

        double FRcSLU_c = 1.5;      // coeff. di sicurezza calcestruzzo
        double FRcSLU_f = 1.15;     // coeff. di sicurezza acciaio

        public double[,] Vertici = new double[10, 2];
        public double[,] Marciapiede = new double[10, 2];
        public double[,] VerticiMensola = new double[10, 2];

        public bool bLogActive = true;
        public bool[] logFlags = new bool[] { true };

        public Muro(bool bLog)
        {
            init(bLog);
        }

        public void init(bool bLog)
        {
            Strati = new List<StratoTerreno>();
            Carichi = new List<Carico>();
            Ferri = new List<Ferro>();
            Pali = new List<Palo>();

            setTerrenoMonte(1.8, 30, 0, 0, 0);
            setTerrenoFondazione(1.8, 30, 0);

            CombinazioniMuro = new List<CombinazioneMuro>();
            Inviluppo = new CombinazioneMuro();
            Inviluppo.Nome = "Inviluppo";

            ParamentoResZ = new List<MensolaRes>();
            FondazioneMonteResX = new List<MensolaRes>();
            FondazioneValleResX = new List<MensolaRes>();
            MarciapiedeResX = new List<MensolaRes>();
            Strisce = new List<Striscia>();

            warnings = new List<string>();
            log = new List<string>();
            bLogActive = bLog;
        }

        #region METODI
        void SetError(Err errCode)
        {
            SetError(errCode.ToString());
        }

        void SetError(string msg)
        {
            throw new Exception(msg);
        }

        void AddWarning(string msg)
        {
            warnings.Add(msg);
        }

        void AddLog(string msg)
        {
            if (bLogActive)
                log.Add(msg);
        }

        void AddLog(string msg, int flag)
        {
            if (bLogActive && logFlags[flag - 1])
                log.Add(msg);
        }

        public void SaveLog(string filename)
        {
            if (bLogActive)
                File.WriteAllLines(filename, log.ToArray());
        }
        #endregion METODI

        public void SalvaDatiStrutturali(CombinazioneMuro c)
        {
            SalvaStrutturaAMensola(c, c.ParamentoResZ, ParamentoResZ);
            SalvaStrutturaAMensola(c, c.FondazioneMonteResX, FondazioneMonteResX);
            SalvaStrutturaAMensola(c, c.FondazioneValleResX, FondazioneValleResX);
            if (bMarc)
                SalvaMarciapiedeRes(c);
        }

        public void Calculate()
        {
            AddLog("->Calculate()");
            if (eps_terreno != 0 && FlagFeps)
            {
                strato = Strati[0];
                strato.ystar = Lm * Math.Tan(eps_terreno * Math.PI / 180);
            }

            init();
            CalcolaGeometria();
            CalcolaGeometriaFerri();

            AddLog("##### CALCOLA LE SINGOLE COMBINAZIONI");
            for (int i = 0; i < CombinazioniMuro.Count; i++)
            {
                combMuro = CombinazioniMuro[i];
                ImpostaDatiCombinazione();
                EseguiCalcolo();
                SalvaDatiCombinazioni(combMuro);
                if (combMuro.IsVerificaStrutturale())
                    SalvaDatiStrutturali(combMuro);
                if (combMuro.verifica == TipoVerifica.stabilità_globale)
                    SalvaStabilitaGlobale(combMuro);
            }

            AddLog("##### CALCOLA INVILUPPO");
            Inviluppo.Reset();
            foreach (CombinazioneMuro comb in CombinazioniMuro)
                Inviluppo.CheckInviluppo(comb);
            AddLog("<-Calculate()");
        }

        public void init()
        {
            AddLog("->init()");
            warnings.Clear();

            AddLog("Assegna materiale cls");
            matRck = Cls.Nome;
            Ga = Gcls = Cls.get("gamma", 2.5);
            sigmacamm = Cls.get("sigma_amm_c", 85);
            sezStructCA.fck = Cls.get("fck", 24.9);
            sezStructCA.fcd = sezStructCA.fck / FRcSLU_c;

            AddLog("Assegna materiale acciaio");
            matFeB = Acciaio.Nome;
            sigmafamm = Acciaio.get("sigma_amm_f", 2200);
            sezStructCA.fyk = Acciaio.get("fyk", 380);
            sezStructCA.fyd = sezStructCA.fyk / FRcSLU_f;

            AddLog("Imposta parametri per il modulo verifiche");
            sezStructCA.Cls = Cls;
            sezStructCA.Acciaio = Acciaio;
            sezStructCA.copriferro = FCopr;
            sezStructCA.copriferro2 = FCopr;
            AddLog("<-init()");
        }

        /// <summary> Sollecitazioni nel paramento alla profondità z dalla testa </summary>
        void CalcolaSollecitazioni(double z)
        {
            AddLog("CalcolaSollecitazioni(z=" + z.ToString("0.##") + ")");
            double tanV = Math.Tan(Inclv * Math.PI / 180);
            double tanM = Math.Tan(Inclm * Math.PI / 180);

            // aree e bracci delle tre parti del paramento
            double areaRett = Lsommita * z;
            double xRett = Lsommita / 2 + z * tanV;
            double areaValle = z * tanV * z / 2;
            double xValle = 2.0 / 3.0 * z * tanV;
            double areaMonte = z * tanM * z / 2;
            double xMonte = z * tanV + Lsommita + 1.0 / 3.0 * z * tanM;

            double pesoRett = areaRett * Ga;
            double pesoValle = areaValle * Ga;
            double pesoMonte = areaMonte * Ga;
            double pesoTot = pesoRett + pesoValle + pesoMonte;
            double momPesi = pesoRett * xRett + pesoValle * xValle + pesoMonte * xMonte;
            double momSpinta = SpintaG._H() * Math.Cos(Inclm * Math.PI / 180) * SpintaG.y;

            double xRis;
            if (pesoTot > 0)
                xRis = (momPesi - momSpinta) / pesoTot;
            else
                xRis = 0;

            double ecc = (Lsommita + z * tanV + z * tanM) / 2 - xRis;

            FM = -Mo - Fo * z - pesoTot * ecc;
            FT = -Fo - SpintaG._H() * Math.Cos(Inclm * Math.PI / 180);
            FN = Fvert + pesoTot + InerVPm;
            AddLog("FM=" + FM.ToString("0.####") + " FT=" + FT.ToString("0.####") + " FN=" + FN.ToString("0.####"));
        }

        /// <summary> Distanza fra le intersezioni della verticale per x con le due rette di riferimento </summary>
        double CalcolaD(double x)
        {
            double x1 = 0, y1 = 0, x2 = 0, y2 = 0;
            coeff_a = 1;
            coeff_b = 0;
            coeff_c = -x;
            IntersecaRette(coeff_a, coeff_b, coeff_c, coeff_a1, coeff_b1, coeff_c1, ref x1, ref y1);
            IntersecaRette(coeff_a, coeff_b, coeff_c, coeff_a2, coeff_b2, coeff_c2, ref x2, ref y2);
            return Math.Sqrt(Math.Pow(x1 - x2, 2) + Math.Pow(y1 - y2, 2));
        }

        double BisezioneVertice(double x1, double x2)
        {
            const int maxIter = 200;
            const double tolleranza = 0.001;

            double f1 = CalcolaD(x1) - Hintm;
            double f2 = CalcolaD(x2) - Hintm;
            if (!(f1 * f2 < 0))
                return 0;

            double xInf = x1;
            double xSup = x2;
            double xMed = (xInf + xSup) / 2;
            for (int iter = 0; iter <= maxIter; iter++)
            {
                double fInf = CalcolaD(xInf) - Hintm;
                double fMed = CalcolaD(xMed) - Hintm;
                double prodotto = fInf * fMed;
                if (prodotto == 0)
                    break;
                if (prodotto < 0)
                    xSup = xMed;
                else if (prodotto > 0)
                    xInf = xMed;

                double xNuovo = (xInf + xSup) / 2;
                if (xNuovo == 0)
                    break;
                double errore = Math.Abs((xNuovo - xMed) / xNuovo) * 100;
                if (errore < tolleranza)
                    break;
                xMed = xNuovo;
            }
            return (xInf + xSup) / 2;
        }

        void CalcolaVertice()
        {
            double xA = 0, yA = 0, xB = 0, yB = 0;
            double tanM = Math.Tan(Inclm * Math.PI / 180);

            coeff_a1 = 1;
            coeff_b1 = tanM;
            coeff_c1 = -(Vertici[4, 0] + Vertici[4, 1] * tanM);
            coeff_a2 = Math.Tan(Alfa * Math.PI / 180);
            coeff_b2 = 1;
            coeff_c2 = 0;
            coeff_a = 1;
            coeff_b = 0;
            coeff_c = -Vertici[4, 0];

            IntersecaRette(coeff_a, coeff_b, coeff_c, coeff_a2, coeff_b2, coeff_c2, ref xA, ref yA);
            IntersecaRette(coeff_a1, coeff_b1, coeff_c1, coeff_a2, coeff_b2, coeff_c2, ref xB, ref yB);
            Vertici[5, 0] = BisezioneVertice(xA, xB);
        }

        public void CalcolaGeometria()
        {
            AddLog("->CalcolaGeometria()");
            double tanAlfa = Math.Tan(Alfa * Math.PI / 180);
            double tanV = Math.Tan(Inclv * Math.PI / 180);
            double tanM = Math.Tan(Inclm * Math.PI / 180);

            nVertici = 8;
            Vertici[0, 0] = 0;
            Vertici[0, 1] = 0;
            Vertici[1, 0] = Vertici[0, 0];
            Vertici[1, 1] = Hestv;
            Vertici[2, 0] = Lv;
            Vertici[2, 1] = Hintv - Lv * tanAlfa;
            Vertici[3, 0] = Lv + Hpar * tanV;
            Vertici[3, 1] = Hpar + Vertici[2, 1];
            Vertici[4, 0] = Vertici[3, 0] + Lsommita;
            Vertici[4, 1] = Vertici[3, 1];
            if (Inclm != 0)
            {
                CalcolaVertice();
                HParamInt = (Vertici[5, 0] - Vertici[4, 0]) / tanM;
            }
            else
            {
                Vertici[5, 0] = Vertici[4, 0];
                HParamInt = Vertici[4, 1] + Vertici[5, 0] * tanAlfa - Hintm;
            }
            Vertici[5, 1] = Vertici[4, 1] - HParamInt;
            Lfond = Lv + Hpar * tanV + Lsommita + HParamInt * tanM + Lm;
            Vertici[6, 0] = Vertici[5, 0] + Lm;
            Vertici[6, 1] = Vertici[0, 1] + Hestm - Lfond * tanAlfa;
            Vertici[7, 0] = Vertici[6, 0];
            Vertici[7, 1] = Vertici[0, 1] - Lfond * tanAlfa;
            Vertici[8, 0] = 0;
            Vertici[8, 1] = 0;
            vp1 = 4;
            vp2 = 7;

            Marciapiede[3, 0] = Vertici[3, 0];
            Marciapiede[3, 1] = Vertici[3, 1];
            Marciapiede[2, 0] = Vertici[3, 0] - MarcL;
            Marciapiede[2, 1] = Vertici[3, 1];
            Marciapiede[1, 0] = Marciapiede[2, 0];
            Marciapiede[1, 1] = Marciapiede[2, 1] - MarcHest;
            Marciapiede[0, 0] = Marciapiede[3, 0] - MarcHint * Math.Tan(Inclv * 3.14159 / 180);
            Marciapiede[0, 1] = Marciapiede[3, 1] - MarcHint;

            // area e baricentro del poligono del muro
            double area = 0;
            Xb = 0;
            Yb = 0;
            for (int i = 0; i < nVertici; i++)
            {
                double x0 = Vertici[i, 0], y0 = Vertici[i, 1];
                double x1 = Vertici[i + 1, 0], y1 = Vertici[i + 1, 1];
                area += (y0 + y1) * (x1 - x0) / 2;
                Xb += (Math.Pow(x0, 2) + x0 * x1 + Math.Pow(x1, 2)) * (y0 - y1) / 6;
                Yb += (Math.Pow(y0, 2) + y0 * y1 + Math.Pow(y1, 2)) * (x1 - x0) / 6;
            }
            Am = area;
            Xb /= area;
            Yb /= area;
            Gm = Ga * Am;
            FH = Vertici[vp1, 1] - Vertici[vp2, 1];
            Base = Lfond;
            Lbase = Lsommita + Hpar * tanV + HParamInt * tanM;

            double pesoSper = 0, xSper = 0, ySper = 0;
            Gmarc = Gmarc1 = Gmarc2 = Gmarc3 = 0;
            xmg1 = xmg2 = xmg3 = 0;
            ymg1 = ymg2 = ymg3 = 0;
            double momX = Gm * Xb;
            double momY = Gm * Yb;

            if (PosSper == 1)
            {
                pesoSper = Ga * (Hsper * Bsper);
                xSper = Vertici[0, 0] + Lfond - Bsper / 2;
                ySper = Vertici[0, 1] - Hsper / 2;
                Hparz = FH;
                FH += Hsper;
            }

            if (bMarc)
            {
                Gmarc1 = (Marciapiede[0, 0] - Marciapiede[2, 0]) * MarcHest * 1 * Ga;
                xmg1 = Marciapiede[2, 0] + (Marciapiede[0, 0] - Marciapiede[2, 0]) / 2;
                ymg1 = Marciapiede[2, 1] - MarcHest / 2;
                Gmarc2 = (Marciapiede[0, 0] - Marciapiede[1, 0]) * Math.Abs(Marciapiede[0, 1] - Marciapiede[1, 1]) / 2 * 1 * Ga;
                xmg2 = Marciapiede[1, 0] + (Marciapiede[0, 0] - Marciapiede[1, 0]) * 2 / 3;
                ymg2 = Marciapiede[0, 1] + (Marciapiede[1, 1] - Marciapiede[0, 1]) * 2 / 3;
                Gmarc3 = (Vertici[3, 0] - Marciapiede[0, 0]) * MarcHint / 2 * 1 * Ga;
                xmg3 = Vertici[3, 0] - (Vertici[3, 0] - Marciapiede[0, 0]) * 2 / 3;
                ymg3 = Vertici[3, 1] - (Vertici[3, 1] - Marciapiede[0, 1]) * 1 / 3;
                Gmarc = Gmarc1 + Gmarc2 + Gmarc3;
                Xmarc = (Gmarc1 * xmg1 + Gmarc2 * xmg2 + Gmarc3 * xmg3) / Gmarc;
                Ymarc = (Gmarc1 * ymg1 + Gmarc2 * ymg2 + Gmarc3 * ymg3) / Gmarc;
            }

            if (PosSper == 1 || bMarc)
            {
                Gm = Gm + pesoSper + Gmarc;
                Xb = (momX + pesoSper * xSper + Gmarc1 * xmg1 + Gmarc2 * xmg2 + Gmarc3 * xmg3) / Gm;
                Yb = (momY + pesoSper * ySper + Gmarc1 * ymg1 + Gmarc2 * ymg2 + Gmarc3 * ymg3) / Gm;
            }

            // quote degli strati di terreno a monte
            for (int p = 0; p < Strati.Count; p++)
            {
                strato = Strati[p];
                if (p == 0)
                {
                    if (eps_terreno != 0 && FlagFeps)
                        strato.y = FH + Lm * Math.Tan(eps_terreno * Math.PI / 180);
                    else
                        strato.y = FH;
                }
                else
                    strato.y = Strati[p - 1].y - Strati[p - 1]._s();
            }

            // mensola di valle
            int nLati = 4;
            VerticiMensola[0, 0] = 0;
            VerticiMensola[0, 1] = 0;
            VerticiMensola[1, 0] = VerticiMensola[0, 0];
            VerticiMensola[1, 1] = Hestv;
            VerticiMensola[2, 0] = Lv;
            VerticiMensola[2, 1] = Hintv - Lv * tanAlfa;
            VerticiMensola[3, 0] = VerticiMensola[2, 0];
            VerticiMensola[3, 1] = VerticiMensola[2, 1] - Hintv;
            VerticiMensola[4, 0] = 0;
            VerticiMensola[4, 1] = 0;
            FAmensV = 0;
            for (int i = 0; i < nLati; i++)
                FAmensV += (VerticiMensola[i, 1] + VerticiMensola[i + 1, 1]) * (VerticiMensola[i + 1, 0] - VerticiMensola[i, 0]) / 2;

            // mensola di monte
            nLati = 4;
            VerticiMensola[0, 0] = Vertici[5, 0];
            VerticiMensola[0, 1] = Vertici[5, 1] - Hintm;
            VerticiMensola[1, 0] = Vertici[5, 0];
            VerticiMensola[1, 1] = Vertici[5, 1];
            VerticiMensola[2, 0] = Vertici[6, 0];
            VerticiMensola[2, 1] = Vertici[6, 1];
            VerticiMensola[3, 0] = Vertici[7, 0];
            VerticiMensola[3, 1] = Vertici[7, 1];
            VerticiMensola[4, 0] = Vertici[5, 0];
            VerticiMensola[4, 1] = Vertici[5, 1] - Hintm;
            FAmensM = 0;
            for (int i = 0; i < nLati; i++)
                FAmensM += (VerticiMensola[i, 1] + VerticiMensola[i + 1, 1]) * (VerticiMensola[i + 1, 0] - VerticiMensola[i, 0]) / 2;

            AddLog("Altezza=" + FH.ToString());
            AddLog("Xb=" + ExtConvert.ToString(Xb) + " Yb=" + ExtConvert.ToString(Yb));
            AddLog("<-CalcolaGeometria()");
        }

        public point2D getVertice(int i, uSdM u)
        {
            double scala = 1;
            if (u == uSdM.cm)
                scala = 100;

            if (i <= 8)
                return new point2D(Vertici[i - 1, 0] * scala, Vertici[i - 1, 1] * scala);
            if (i == 100)
                return getIntersezione(3, 4, 1, 8, u);
            if (i == 101)
                return getIntersezione(5, 6, 1, 8, u);
            return null;
        }

        public double getDistVertici(int i, int j, uSdM u)
        {
            point2D p1 = getVertice(i, u);
            point2D p2 = getVertice(j, u);
            if (!object.Equals(p1, null) && !object.Equals(p2, null))
                return geometry.calcDist(p1.x, p1.y, p2.x, p2.y);
            return 0;
        }

        public double getInclVertici(int i, int j, uSdM u)
        {
            double scala = 1;
            if (u == uSdM.grado_sd)
                scala = 180 / Math.PI;
            point2D p1 = getVertice(i, uSdM.m);
            point2D p2 = getVertice(j, uSdM.m);
            if (!object.Equals(p1, null) && !object.Equals(p2, null))
                return geometry.calcAngle(p1.x, p1.y, p2.x, p2.y) * scala;
            return 0;
        }

        public double getDistVertici(int[] vi, uSdM u)
        {
            double somma = 0;
            for (int k = 1; k < vi.Length; k++)
                somma += getDistVertici(vi[k - 1], vi[k], u);
            return somma;
        }

        public point2D getIntersezione(int v1, int v2, int v3, int v4, uSdM u)
        {
            retta r1 = new retta(Vertici[v1 - 1, 0], Vertici[v1 - 1, 1], Vertici[v2 - 1, 0], Vertici[v2 - 1, 1], false);
            retta r2 = new retta(Vertici[v3 - 1, 0], Vertici[v3 - 1, 1], Vertici[v4 - 1, 0], Vertici[v4 - 1, 1], false);
            point3D p = r1.interseca2(r2);
            if (object.Equals(p, null))
                return null;
            if (u == uSdM.cm)
                p = p.toScale(100);
            return p.get2D();
        }

        public bool isFondazioneDiritta()
        {
            return Hestv - Hintv == 0 && Hestm - Hintm == 0;
        }

        public bool isFondazionePseudoSimmetrica()
        {
            return Hestv - Hintv != 0 && Hestm - Hintm != 0;
        }

        void CalcolaCaricoConcentrato(Carico carico)
        {
            if (carico.forma == TipoFormaCarico.forza_orizzontale)
                Fo = carico.q;
            if (carico.forma == TipoFormaCarico.forza_verticale)
                Fvert = carico.q;
            if (carico.forma == TipoFormaCarico.coppia)
                Mo = carico.q;
        }
    }
}
