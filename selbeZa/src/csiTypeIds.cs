/*
 * Persistent type numbers (csiType()) of the model classes, under the names their code uses.
 * Each value is the class's own number: the literal of its twin copy, else the number its callers pass
 * to component.getObject, else one not used by any other class (6000 and up). Numbers stay unique.
 */
namespace selbeZa
{
    /// <summary>
    /// Icon numbers and type numbers are kept together under OT.
    /// </summary>
    public static class CSIIcons
    {
        public static class OT
        {
            /// <summary>
            /// All three icon constants share 1166, so these objects show the same icon.
            /// </summary>
            public const int ICON_LAMINAZIONE = 1166;
            public const int ICON_LAMINAZIONE_TRINCEA_DRENANTE = 1166;
            public const int ICON_LAMINAZIONE_ARER_VERDE_PERMEABILE = 1166;
            public const int OT_DATA_AFFLUSSO_DEFLUSSO = 6100;
            public const int OT_LAMINAZIONE_TRINCEA_DRENANTE = 6012;
        }
    }

    public static class CSIOBJECT
    {
        /// <summary>
        /// PROGETTO here is 6231, while OTypes.PROGETTO and csiCodeOT.OT_PROJECT are 4004, so the
        /// same name means different numbers depending on the enclosing class.
        /// </summary>
        public const int COPERTURA = 6230;
        public const int GPROTEZIONE = 6232;
        public const int PROGETTO = 6231;
    }

    public static class GEO
    {
        /// <summary>
        /// areaEsterna, unitaImmobiliare and vano repeat csiObjectType.oAreaEsterna (114),
        /// csiObjectType.csiUnitaImmobiliare (406) and csiTypology.Vano (407).
        /// </summary>
        public const int areaEsterna = 114;
        /// <summary>
        /// defaultCommand is 0, a command value rather than a type number.
        /// </summary>
        public const int defaultCommand = 0;
        public const int tabCalcoloMillesimi = 6055;
        public const int tabDefMillesimi = 6101;
        /// <summary>
        /// The identifier ends in a non-ASCII letter, which C# accepts; callers must spell it
        /// exactly the same way.
        /// </summary>
        public const int tabMillesimiUnità = 3011;
        public const int tabMillesimiVano = 3010;
        public const int unitaImmobiliare = 406;
        public const int vano = 407;
    }

    public static class ListCsi
    {
        /// <summary>
        /// All four rain values also appear in csiObjectType: LeggePioggia, MassimiAnnualiPioggia,
        /// ProbabilitaPioggia and StazionePioggia.
        /// </summary>
        public const int csiLeggePioggia = 3122;
        public const int csiMassimiAnnualiPioggia = 6049;
        public const int csiProbabilitaPioggia = 5034;
        public const int csiStazionePluviometrica = 5012;
    }

    public static class OTypes
    {
        public const int ALLINEAMENTO = 6032;
        public const int OSSERVAZIONE_CELERIMETRICA = 6033;
        /// <summary>
        /// POLIGONALE_TOPOGRAFICA is 524, next to PuntoTopografico 523 in TypeOfObject.
        /// </summary>
        public const int POLIGONALE_TOPOGRAFICA = 524;
        public const int PROGETTO = 4004;
        public const int SQUADRO = 6031;
        public const int STAZIONE_CELERIMETRICA = 6034;
        /// <summary>
        /// 601 is also csiCodeOT.OT_GEO_STRATISEZIONESTRADALE.
        /// </summary>
        public const int STRATO_SEZIONESTRADALE = 601;
        /// <summary>
        /// 113 recurs under many names: csiCodeOT.OT_GEO_TERRITORIO, csiConstant.OT_TERRITORIO,
        /// csiDataStore.ObjTypes.csiTerritorio, eiEntityName.core_Territorio and
        /// selbeZa.core.csiType.csiTerritorio.
        /// </summary>
        public const int TERRITORIO = 113;
    }

    public static class ObjectType
    {
        public const int ObjDocReference = 282;
    }

    public static class TipoOggetto
    {
        /// <summary>
        /// These are the numbers csiTravaturaReticolare2D passes as literals: 3234 for nodes, 3235
        /// for members, 3247 for member loads and 3248 for verifications. Changing a value here
        /// does not change those literals.
        /// </summary>
        public const int csiAstaStruttura = 3235;
        public const int csiCaricoAstaStruttura = 3247;
        /// <summary>
        /// 3242 equals csiEnums.ot_type.CARICO_NODO_STRUTTURA, the constant calculate uses to fetch
        /// nodal loads.
        /// </summary>
        public const int csiCaricoNodoStruttura = 3242;
        public const int csiNodoStruttura = 3234;
        public const int csiOpzioniMaterialiSolaio = 6013;
        /// <summary>
        /// 3236 for the structure itself; csiTravaturaReticolare2D returns its own number, 3239.
        /// </summary>
        public const int csiStruttura2D = 3236;
        public const int csiVerificaAstaStruttura = 3248;
    }

    public static class coObjectType
    {
        public const int cotActivity = 380;
        public const int cotAnagrafica = 100;
        public const int cotComune = 108;
        public const int cotCostruzione = 6002;
        public const int cotLavorazione = 310;
        public const int cotManutenzione = 6005;
        public const int cotMovimento = 6105;
        public const int cotProcess = 6006;
        /// <summary>
        /// 208 is the most repeated number: constants._CN_TIPOLOGIA, csiConst.ot_Tipologia,
        /// csiObj._Tipologia, csiObjectType.Tipologia, OggettoType.OT_Tipologia and two csiTypes
        /// members all equal it.
        /// </summary>
        public const int cotTipologia = 208;
    }

    public static class comp
    {
        /// <summary>
        /// csiCurveTab and csiSimulazione repeat csiDataStore.ObjTypes (267, 177), and 267 is also
        /// csiTypes.CurveTab.
        /// </summary>
        public const int csiCurveTab = 267;
        public const int csiEmTrasportoData = 6106;
        /// <summary>
        /// The EPANET types occupy 1101 to 1113 without gaps.
        /// </summary>
        public const int csiEpanet = 1103;
        public const int csiEpanetControl = 1113;
        public const int csiEpanetCurve = 1112;
        public const int csiEpanetDemand = 1109;
        public const int csiEpanetJunction = 1101;
        public const int csiEpanetOptions = 1102;
        public const int csiEpanetPattern = 1111;
        public const int csiEpanetPipe = 1106;
        public const int csiEpanetPump = 1107;
        public const int csiEpanetQuality = 1110;
        public const int csiEpanetReservoir = 1104;
        public const int csiEpanetTank = 1105;
        public const int csiEpanetValve = 1108;
        public const int csiSimulazione = 177;
    }

    public static class constants
    {
        /// <summary>
        /// 124 is also csiConstants.TIPO_condotta_idrica.
        /// </summary>
        public const int _CN_CONDOTTA_MANDATA = 124;
        /// <summary>
        /// 146 is the number csiTrinceaScavo's base class name suggests, but csiTrinceaScavo itself
        /// returns 171.
        /// </summary>
        public const int _CN_EMTI_INTERRATO = 146;
        public const int _CN_OPZIONI_VERIFICA_STATICA = 6110;
        /// <summary>
        /// 262 is also csiTypes.ot_TipoAcciaio, the same number under a different name.
        /// </summary>
        public const int _CN_TIPI_BASE = 262;
        public const int _CN_TIPOLOGIA = 208;
        public const int _CN_VERIFICA_STATICA_TUBO = 3124;
        // icone dei comandi
        public const int _CN_ICON_RESET = 1087;
        /// <summary>
        /// The remaining members are icon numbers for commands, as the heading above them states.
        /// </summary>
        public const int _CN_ICON_VERIFICASTATICA = 264;
        public const int _CN_ICON_VARIABLE = 1055;
        public const int _CN_ICON_SAVE = 2;
    }

    public static class csiCodeOT
    {
        /// <summary>
        /// 600 and 588 equal csiDB.DB.ot_SezioneEMT_El and ot_SezioneEMT.
        /// </summary>
        public const int OT_GEO_ELEMENTISEZIONESTRADALE = 600;
        public const int OT_GEO_SEZIONISTRADALI = 588;
        public const int OT_GEO_STRATISEZIONESTRADALE = 601;
        public const int OT_GEO_TERRITORIO = 113;
        public const int OT_GLOBALCONSTANT = 6118;
        public const int OT_PROJECT = 4004;
        public const int OT_RN_ELEMENTOTRACCIATO = 198;
        public const int OT_RN_ELEMENTOTRACCIATOALT = 247;
        public const int OT_RN_RETESTRADALE = 3186;
        public const int OT_RN_STRADA = 192;
        /// <summary>
        /// SWMM types run from 1001 to 1015 and match csiDataStore.ObjTypes and csiConstant member
        /// for member.
        /// </summary>
        public const int OT_SWMM_CONDUIT = 1002;
        public const int OT_SWMM_DIVIDER = 1008;
        public const int OT_SWMM_JUNCTION = 1001;
        public const int OT_SWMM_OPTIONS = 1005;
        public const int OT_SWMM_ORIFICE = 1011;
        public const int OT_SWMM_OUTFALL = 1007;
        public const int OT_SWMM_OUTLET = 1013;
        public const int OT_SWMM_PROJECT = 1006;
        public const int OT_SWMM_PUMP = 1010;
        public const int OT_SWMM_RAINGAGE = 1003;
        public const int OT_SWMM_STORAGE_UNIT = 1009;
        public const int OT_SWMM_SUBCATCHMENT = 1004;
        /// <summary>
        /// Time patterns carry different numbers under similar names: 6121 here, 1014 in
        /// selbeZa.core.csiType and 182 in csiDataStore.ObjTypes.
        /// </summary>
        public const int OT_SWMM_TIMEPATTERNS = 6121;
        public const int OT_SWMM_TIMESERIES = 1015;
        public const int OT_SWMM_WEIR = 1012;
    }

    public static class csiComponentModel
    {
        public const int cmCalcoloSolaioAcciaio = 6126;
        /// <summary>
        /// 595 is also csiConst.ot_SolaioAccSez and csiTypes.ot_SezioneSolaioAcciaio; 631 is also
        /// csiTypes.ot_SezioneSolaioAcciaioSLE.
        /// </summary>
        public const int cmSezioneSolaioAcciaio = 595;
        public const int cmSezioneVerificaSolaioAcciaio = 629;
        public const int cmSezioneVerificaSolaioAcciaioFUOCO = 593;
        public const int cmSezioneVerificaSolaioAcciaioSLE = 631;
    }

    public static class csiConst
    {
        /// <summary>
        /// Nome and Link are field names, not type numbers; "Nome" is the field the shown lookups
        /// match on, for example in getObject(3234, "Nome", ...).
        /// </summary>
        public const string Nome = "Nome";
        public const string Link = "Link";
        public const string vuoto = "";
        public const string file_appoggio = "appoggio.dwg";
        public const int ibMODIESP = 1073;
        public const int ibMODINE = 1072;
        public const int ibMODIL = 1092;
        public const int ibMODII = 1093;
        public const int ilSZFA = 1176;
        /// <summary>
        /// ilSZTR and ot_VoceCategoriaComputo share 189 inside this same class.
        /// </summary>
        public const int ilSZTR = 189;
        public const int ot_CampoSolaio = 404;
        public const int ot_Capitolo = 6127;
        public const int ot_CriterioComputo = 168;
        public const int ot_PannelloComputo = 6036;
        public const int ot_RigoComputo = 103;
        public const int ot_SolaioAccSez = 595;
        public const int ot_SolaioAnCar = 6129;
        public const int ot_SolaioCampoLC = 6059;
        public const int ot_SolaioLCSez = 6130;
        public const int ot_SolaioLCSezFascia = 533;
        /// <summary>
        /// 579 also appears as csiGlobal.csiSezioneSolaioLegno and csiTypes.ot_SezioneSolaioLegno.
        /// </summary>
        public const int ot_SolaioLongSez = 579;
        public const int ot_SolaioOpzLC = 6067;
        public const int ot_SolaioSez = 578;
        /// <summary>
        /// 462 equals csiTypes.ot_Tratto and ot_TrattoSezioneSolaio.
        /// </summary>
        public const int ot_SolaioSezTratto = 462;
        public const int ot_TipTralicci = 6133;
        public const int ot_Tipologia = 208;
        public const int ot_VoceCategoriaComputo = 189;
        public const int ot_VoceComputo = 102;
        public const int ot_VoceElencoPrezzi = 101;
        public const int ot_VoceSommario = 122;
    }

    public static class csiConstant
    {
        public const int OT_SWMM_JUNCTION = 1001;
        public const int OT_SWMM_OUTFALL = 1007;
        /// <summary>
        /// Storage is 6134 here, while csiCodeOT.OT_SWMM_STORAGE_UNIT and
        /// selbeZa.core.csiType.csiSewerStorage are 1009.
        /// </summary>
        public const int OT_SWMM_STORAGE = 6134;
        public const int OT_TERRITORIO = 113;
        // codici comando (csiActionCommand.cmd / cmd_cad) e icone
        public const int CMD_OBJECT_NEW = 16;
        /// <summary>
        /// These two alias csiActionCommand constants, so those must be compile-time constants too;
        /// their values are fixed into this class when it is compiled.
        /// </summary>
        public const int CMD_MODIFY_OBJECT = csiActionCommand.CSI_ACTION_EDIT_OBJECT;
        public const int CMD_EXE_ACTION = csiActionCommand.EXEC_METHOD;
        public const int CMD_CAD_UPDATE_OBJECT = 6;
        public const int CMD_CAD_LOCALIZE_OBJECT = 15;
        public const int ICO_OBJECT_SWMMOUTFALL = 1240;
    }

    public static class csiConstants
    {
        /// <summary>
        /// 6021, 479, 143 and 542 recur in e_ot_type and edsCsiType, and 542 also in csiFactory.
        /// </summary>
        public const int TIPO_collettore_idrico = 6021;
        public const int TIPO_condotta_idrica = 124;
        public const int TIPO_diramazione_idrico = 479;
        public const int TIPO_generatore = 542;
        public const int TIPO_idrosanitario = 411;
        public const int TIPO_impianto_idrico = 806;
        public const int TIPO_montante_idrico = 463;
        public const int TIPO_pozzetto_acquedotto = 143;
        /// <summary>
        /// A variable name rather than a number.
        /// </summary>
        public const string VAR_lunghezza_calc = "lunghezza_calc";
    }

    public static class csiCsiType
    {
        /// <summary>
        /// The DEP_ values match enum_OT entries of the same names.
        /// </summary>
        public const int DEP_DENITRIFICAZIONE = 6024;
        public const int DEP_GRIGLIATURA = 270;
        public const int DEP_OSSIDAZIONE = 276;
        public const int DEP_PREISPESSIMENTO = 277;
    }

    public static class csiDB
    {
        public static class DB
        {
            public const int ot_SezioneEMT = 588;
            public const int ot_SezioneEMT_El = 600;
            /// <summary>
            /// 485 is the type number for excavation sections.
            /// </summary>
            public const int ot_SezioneScavo = 485;
        }
    }

    public static class csiDataStore
    {
        public static class ObjTypes
        {
            public const int csiCurveTab = 267;
            /// <summary>
            /// Only the EPANET results type, 178, is unique to this list; the others repeat comp,
            /// csiCodeOT or csiTypes.
            /// </summary>
            public const int csiEpanetWaterResults = 178;
            public const int csiSimulazione = 177;
            public const int csiSwmmConduit = 1002;
            public const int csiSwmmDivider = 1008;
            public const int csiSwmmJunction = 1001;
            public const int csiSwmmOptions = 1005;
            public const int csiSwmmOrifice = 1011;
            public const int csiSwmmOutfall = 1007;
            public const int csiSwmmOutlet = 1013;
            public const int csiSwmmProject = 1006;
            public const int csiSwmmPump = 1010;
            public const int csiSwmmRainGage = 1003;
            public const int csiSwmmStorageUnit = 1009;
            public const int csiSwmmSubcatchment = 1004;
            public const int csiSwmmWeir = 1012;
            public const int csiTerritorio = 113;
            public const int csiTimePattern = 182;
            public const int csiTimeSerie = 266;
        }
    }

    public static class csiDataType
    {
        public const int CalcDeflussoStradale = 3257;
    }

    public static class csiElements
    {
        public const int edsESMalg_RF_Impianto = 574;
        public const int edsESMalg_RF_Linea = 561;
        public const int edsESMalg_RF_Struttura = 560;
        public const int edsESMalg_RF_Zona = 563;
    }

    public static class csiEntities
    {
        public const int csiAreaConsumo = 538;
        public const int csiFlowSegment = 6141;
        /// <summary>
        /// 400 is the floor type that csiTrave returns from csiParent.
        /// </summary>
        public const int csiPiano = 400;
        public const int csiPozzettoAcquedotto = 143;
        /// <summary>
        /// Segments carry three different numbers under similar names: csiTratto 6142 here,
        /// eiEntityName.core_Tratto 6203 and csiTypes.ot_Tratto 462.
        /// </summary>
        public const int csiTratto = 6142;
        public const int csiTubazioneFriElem = 6143;
    }

    public static class csiEnums
    {
        public static class ot_type
        {
            public const int CARICO_ELEMENTARE = 199;
            /// <summary>
            /// csiTravaturaReticolare2D.calculate uses CARICO_NODO_STRUTTURA to fetch nodal loads;
            /// it equals TipoOggetto.csiCaricoNodoStruttura.
            /// </summary>
            public const int CARICO_NODO_STRUTTURA = 3242;
            public const int COMBINAZIONE_CARICO = 118;
            /// <summary>
            /// 140 is repeated by matCsi.csiCombinazioneGEO and
            /// csiObjectsCode.csiCombinazioneCaricoGEO_code.
            /// </summary>
            public const int COMBINAZIONE_CARICO_GEO = 140;
            public const int COMBINAZIONE_CARICO_STR = 139;
        }
    }

    public static class csiFactory
    {
        public const int TIPO_CALORIFERO = 535;
        public const int TIPO_COLLETTORETERMICO = 481;
        public const int TIPO_COLONNAMONANTETERMICO = 550;
        public const int TIPO_DIRMAZIONETERMICA = 549;
        public const int TIPO_ELEMENTOLINEA = 6144;
        public const int TIPO_GENERATORETERMICO = 542;
        public const int TIPO_IMPIANTOTERMICO = 801;
        public const int TIPO_PANNELLORADIANTE = 552;
        /// <summary>
        /// TIPO_PIANO and TIPO_VANO repeat the floor and room numbers 400 and 407.
        /// </summary>
        public const int TIPO_PIANO = 400;
        public const int TIPO_RACCORDO = 551;
        public const int TIPO_VANO = 407;
    }

    public static class csiGenericObjectType
    {
        public const int csiTipoProfilato = 6068;
    }

    public static class csiGlobal
    {
        /// <summary>
        /// 3207 equals csiTypes.ot_ProgettoSolaioLegno.
        /// </summary>
        public const int csiProgettoSolaioLegno = 3207;
        public const int csiSezioneCementoArmato = 6145;
        public const int csiSezioneSolaioLegno = 579;
        public const int csiSezioneVerificaSolaioLegno = 633;
        public const int csiSezioneVerificaSolaioLegnoFUOCO = 634;
        public const int csiSezioneVerificaSolaioLegnoSLE = 635;
    }

    public static class csiIType
    {
        public const int Cassetta = 6146;
        public const int Cavo = 6147;
        public const int Circuito = 6148;
        /// <summary>
        /// ColonnaMontante is 6060 here but 6061 in csiSpecService.Types; DispositivoElettrico
        /// (534) and ImpiantoElettrico (6029) match there.
        /// </summary>
        public const int ColonnaMontante = 6060;
        public const int Diramazione = 6149;
        public const int DispositivoElettrico = 534;
        public const int ImpiantoElettrico = 6029;
        public const int PuntoLuce = 504;
        public const int Quadro = 6150;
        public const int cassettaPuntoLuce = 6151;
    }

    public static class csiNewType
    {
        public const int ptCompAnti = 6062;
        public const int ptExpLandXML = 6057;
        public const int ptImpExpIfc = 6056;
        public const int ptImpLandXML = 6058;
    }

    public static class csiObj
    {
        public const int _Caminetto = 587;
        public const int _RaccordoAntincendio = 6037;
        public const int _Tipologia = 208;
        public const int _ValvolaAntincendio = 6042;
    }

    public static class csiObjType
    {
        public const int CSI_OPZIONIMATERIALI = 3147;
        public const int CSI_TIPOBASE = 6152;
        /// <summary>
        /// tObjNot is reached as csiObjType.tObjNot.BIMManagerReteFognatura.
        /// </summary>
        public static class tObjNot
        {
            public const int BIMManagerReteFognatura = 6018;
        }
    }

    public static class csiObjTypes
    {
        public const int DocTemplate = 6019;
    }

    public static class csiObjectType
    {
        public const int AreaColante = 530;
        public const int CalcoloReteDeflusso = 3133;
        public const int Canale = 127;
        public const int ComputoReteDeflusso = 3199;
        public const int DatoEventoPioggia = 5041;
        public const int EMTFLUIDO = 6007;
        public const int ElementoRete = 6155;
        public const int ElementoTracciato = 198;
        public const int ElementoTrasporto = 6156;
        /// <summary>
        /// HecRasJunction and Profilo are reused by selbeZa.core.csiType, so changing them changes
        /// csiSewerJunction_river and profilo too.
        /// </summary>
        public const int HecRasJunction = 1201;
        public const int HecRasPlan = 1208;
        public const int HecRasStation = 1206;
        public const int HecRasSteadyFlow = 1209;
        /// <summary>
        /// LeggePioggia and oLeggePioggia share 3122 in this same class.
        /// </summary>
        public const int LeggePioggia = 3122;
        public const int MassimiAnnualiPioggia = 6049;
        public const int Nodo = 6158;
        public const int Posizione = 6159;
        public const int Pozzetto = 6160;
        public const int ProbabilitaPioggia = 5034;
        public const int Profilo = 5026;
        public const int ProgettoReteDeflusso = 3198;
        /// <summary>
        /// 523 equals TypeOfObject.PuntoTopografico.
        /// </summary>
        public const int Punto = 523;
        public const int ReteDeflusso = 5017;
        public const int Scaricatore = 174;
        public const int SimulazioneReteDeflusso = 3245;
        public const int Sollevamento = 173;
        public const int StatisticaPioggia = 5018;
        public const int StazionePioggia = 5012;
        public const int SwmmOptions = 1005;
        public const int Tipologia = 208;
        public const int VerificaReteDeflusso = 3197;
        public const int csiMD_AfflussoDeflusso = 612;
        public const int csiMD_Condition = 6008;
        public const int csiMD_ConditionRec = 6009;
        public const int csiMD_LaminazionePozzoFiltrante = 6011;
        public const int csiUnitaImmobiliare = 406;
        public const int ePianta = 6035;
        public const int oAreaEsterna = 114;
        /// <summary>
        /// The o-prefixed drainage values match eTypeObject: 546, 432, 429, 116 and 547, and
        /// oMassetto 431 matches esob_area_pendenza.
        /// </summary>
        public const int oCanalePluviale = 546;
        public const int oCollettoreScarico = 115;
        public const int oFaldaTetto = 432;
        public const int oImpiantoMeteorico = 6030;
        public const int oLeggePioggia = 3122;
        public const int oMassetto = 431;
        public const int oPiano = 400;
        public const int oPluvialeSchema = 429;
        public const int oPozzettoFogna = 116;
        public const int oScaricoPluviale = 547;
        public const int oVascaAccumulo = 575;
    }

    public static class csiObjects
    {
        /// <summary>
        /// 100 recurs as coObjectType.cotAnagrafica, csiTypeCode.typeAnagrafica,
        /// enumCsiType.Anagrafica and csiTypes.CSI_ANAGRAFICA.
        /// </summary>
        public const int csiOT_Anagrafica = 100;
        public const int csiOT_InstAntenna = 6165;
        public const int csiOT_InstAntifurto = 6166;
        public const int csiOT_InstAntincendio = 6167;
        public const int csiOT_InstCaldaia = 6168;
        public const int csiOT_InstEB = 6169;
        public const int csiOT_InstFermo = 6170;
        public const int csiOT_InstIdrico = 6044;
    }

    public static class csiObjectsCode
    {
        public const int csiCombinazioneCaricoGEO_code = 140;
        public const int csiStimaParametriKStat_code = 3285;
        public const int csiCalcTiranti_code = 3280;
    }

    public static class csiObjectsType
    {
        public const int cso_configurazione = 156;
        public const int cso_parametroConfigurazione = 253;
        public const int cso_voceConfigurazione = 170;
        public const int cso_voceConfronto = 6001;
    }

    public static class csiSpecService
    {
        public static class Types
        {
            public const int CassettaElettrico = 6171;
            public const int CaviDiramazioneElettrico = 6172;
            public const int CircuitoElettrico = 604;
            public const int ColonnaMontanteElettrico = 6061;
            public const int ContatoreElettrico = 603;
            public const int DiramazioneElettrico = 6063;
            public const int DispositivoElettrico = 534;
            /// <summary>
            /// 408 recurs as csiTypeCode.typeEdificio, OggettoType.OT_Edificio and
            /// csiComponent.csiType.Edificio.
            /// </summary>
            public const int Edificio = 408;
            public const int ImpiantoElettrico = 6029;
            public const int LineaTerminaleElettrica = 6173;
            public const int QuadroElettrico = 505;
        }
    }

    public static class csiTipoObject
    {
        public const int NTCSISMA = 3114;
        public const int SETTOAPERTURA = 566;
        public const int SETTOMURARIO = 3084;
    }

    public static class csiTypeCode
    {
        public const int typeAnagrafica = 100;
        public const int typeDocAPE = 6028;
        public const int typeEdificio = 408;
        public const int typeZona = 6174;
    }

    public static class csiTypeCompProc
    {
        public const int Curriculum = 6047;
        public const int Gantt = 6048;
        public const int Skill = 6046;
        public const int TipoPrestazione = 6045;
        public const int Wbs = 6175;
    }

    /// <summary>
    /// Casting a member to int gives its type number, e.g. ot_Trave gives 403, which csiTrave
    /// returns. Some values appear twice (408, 208, 462), so ToString or Enum.GetName on such a
    /// value yields one of its names, and it is not defined which. CSI_NULL = 0 is the default
    /// value of the enum.
    /// </summary>
    public enum csiTypes
    {
        CSI_ANAGRAFICA = 100,
        CSI_CATEGORIA_ANAGRAFICA = 120,
        CSI_CLIPPING = 6176,
        CSI_COMUNE = 108,
        CSI_EVENTO = 126,
        CSI_NULL = 0,
        CSI_OT_LINK_ARC = 6177,
        CSI_OT_TIPOLOGIA = 208,
        CSI_REFERENZA = 6178,
        CurveTab = 267,
        ID_CalcolaCalorifero = 3287,
        ID_Calorifero = 535,
        ID_CarichiTermici = 3286,
        ID_DiramazioneRiscaldamento = 6180,
        ID_Edificio = 408,
        ID_Impianto = 800,
        ID_Tubazioni = 6064,
        Pattern = 157,
        Serie = 266,
        Signal = 375,
        SignalModel = 613,
        VerIdrUniformePeloLiberoGen = 6071,
        VerIdrUniformePeloLiberoOvoid = 6072,
        VerIdrUniformePeloLiberoRett = 6073,
        VerIdrUniformePeloLiberoScat = 6074,
        VerIdrUniformePeloLiberoTrap = 6075,
        csiCaratteristicaMCA = 3160,
        csiEdificio = 408,
        csiProgettoStiImm = 3050,
        csiTabellaMCA = 3161,
        csiTabellaPDM = 6181,
        csiUnitaImmobiliare = 406,
        csiUnitaStimatePDM = 6182,
        ot_CampoSolaioAcciaio = 559,
        ot_CampoSolaioLC = 6059,
        ot_CampoSolaioLegno = 558,
        ot_Carico = 136,
        ot_ListinoMateriali = 6183,
        ot_Muro = 401,
        ot_OpzioniStampaSolaio = 3119,
        ot_Piano = 400,
        ot_ProgettoSolaioAcciaio = 3250,
        ot_ProgettoSolaioLegno = 3207,
        ot_ResFuocoSolaioLegno = 6184,
        ot_SezioneFondazioneSLU = 6185,
        ot_SezioneSolaio = 6041,
        ot_SezioneSolaioAcciaio = 595,
        ot_SezioneSolaioAcciaioSLE = 631,
        ot_SezioneSolaioAcciaioSLU = 630,
        ot_SezioneSolaioLegno = 579,
        ot_SezioneSolaioSLU = 6188,
        ot_SldLSLE = 6189,
        ot_SldLSLU = 6190,
        ot_TipoAcciaio = 262,
        ot_Tipologia = 208,
        ot_Tratto = 462,
        ot_TrattoSezioneSolaio = 462,
        ot_Trave = 403
    }

    public static class csiTypology
    {
        public const int AmbienteDisegno = 6193;
        public const int ImpiantoPiano = 6194;
        /// <summary>
        /// Piano and Vano repeat 400 and 407 again.
        /// </summary>
        public const int Piano = 400;
        public const int RaccordoImpianto = 570;
        public const int ValvolaImpianto = 6017;
        public const int Vano = 407;
    }

    public static class eEntityType
    {
        /// <summary>
        /// 271 equals enum_OT.DEPDISSABBIATURA.
        /// </summary>
        public const int CSI_DEP_DISSAB = 271;
    }

    public static class eTypeObject
    {
        public const int esob_area_pendenza = 431;
        public const int esob_canale_pluviale = 546;
        public const int esob_falda_inclinata = 432;
        public const int esob_pluviale = 429;
        public const int esob_positione_discesa_FC = 6197;
        public const int esob_pozzetto_sifonato_ispezionabile = 116;
        public const int esob_punto_fognature = 6199;
        public const int esob_raccordo_meteoriche = 592;
        public const int esob_scarico_pluviale = 547;
    }

    public static class e_ot_type
    {
        /// <summary>
        /// Same numbers as csiConstants' TIPO_ values, under other names.
        /// </summary>
        public const int csiCollettoreIdrico = 6021;
        public const int csiColonnaMontante = 463;
        public const int csiDiramazioneIdrico = 479;
        public const int csiGeneratoreCalore = 542;
        public const int csiIdrosanitario = 411;
        public const int csiImpiantoIdrico = 806;
        public const int csiPiano = 400;
        public const int csiPozzettoAcquedotto = 143;
        public const int csiRaccordoIdrico = 6069;
        public const int csiValvolaIdrico = 6070;
    }

    public static class e_xom
    {
        public const int csiUserPnt = 6200;
        public const int csiCalcPothenot = 6051;
        public const int csiCalcTriangolo = 6053;
        public const int csiCalcTrilaterazione = 6054;
    }

    public static class edsCsiType
    {
        public const int ApparecchioGas = 6201;
        public const int Caldaia = 6202;
        public const int CollettoreIdrico = 6021;
        /// <summary>
        /// Gas types use this list only; CollettoreIdrico, DiramazioneIdrico and ValvolaIdrico
        /// repeat the water numbers.
        /// </summary>
        public const int DiramazioneGas = 554;
        public const int DiramazioneIdrico = 479;
        public const int ImpiantoGas = 811;
        public const int RaccordoGas = 555;
        public const int SerbatoioGas = 6039;
        public const int UtenzaGas = 580;
        public const int ValvolaGas = 197;
        public const int ValvolaIdrico = 6070;
    }

    public static class eiEntityName
    {
        public const int core_RcAreaColante = 530;
        public const int core_Territorio = 113;
        public const int core_Tratto = 6203;
    }

    public static class enumAPIObject
    {
        public const int csiCollettoreAcqua = 480;
        public const int csiDiramazioneAcqua = 479;
    }

    public static class enumActionCommand
    {
        /// <summary>
        /// SelectWizard and actionView.ACT_DATA both alias csiActionCommand.CSI_LIST_EDIT, so they
        /// compare equal.
        /// </summary>
        public const int SelectWizard = csiActionCommand.CSI_LIST_EDIT;
    }

    public static class OggettoType
    {
        public const int OT_CondottoImpiantoFumi = 585;
        public const int OT_Edificio = 408;
        public const int OT_Tipologia = 208;
    }

    public static class Icons
    {
        /// <summary>
        /// Both values are icon numbers, not type numbers.
        /// </summary>
        public const int IM_CondottoImpiantoFumi = 1211;
        public const int IM_Tipologie = 1057;
    }

    public static class actionView
    {
        public const int ACT_DATA = csiActionCommand.CSI_LIST_EDIT;
        /// <summary>
        /// ACT_APPLICATION aliases another csiActionCommand constant and is fixed at compile time.
        /// </summary>
        public const int ACT_APPLICATION = csiActionCommand.CSI_ACTION_EDIT_PARAMETERS_OBJECT;
    }

    public static class enumCsiType
    {
        public const int Anagrafica = 100;
        public const int Conto = 128;
        public const int FatturaAcquisto = 305;
        public const int Fornitore = 398;
        public const int VocePrimaNota = 314;
    }

    public static class enum_OT
    {
        public const int COLLETTORESCARICO = 115;
        public const int DEPCLORAZIONE = 273;
        public const int DEPCONTATTOSTABILIZZAZIONE = 281;
        public const int DEPDENITRIFICAZIONE = 6024;
        public const int DEPDIGESTIONEAEROBICA = 278;
        public const int DEPDIGESTIONEANAEROBICA = 279;
        public const int DEPDISIDRATAZIONE = 290;
        public const int DEPDISOLEAZIONE = 286;
        public const int DEPDISSABBIATURA = 271;
        public const int DEPFILTROPERCOLATORE = 289;
        public const int DEPGRIGLIATURA = 270;
        public const int DEPOSSIDAZIONE = 276;
        public const int DEPPREISPESSIMENTO = 277;
        public const int DEPSEDIMENTAZIONEPRIMARIA = 274;
        public const int DEPSEDIMENTAZIONESECONDARIA = 275;
        public const int DEPSFIORATORE = 291;
        public const int DEPSOLLEVAMENTO = 272;
        public const int DEPSTABILIZZAZIONECHIMICA = 280;
        public const int DEPSTRIPPAGGIOAZOTO = 288;
        public const int IMPIANTODEPURAZIONE = 5037;
        public const int NORMATIVA = 823;
        public const int POZZETTOFOGNA = 116;
    }

    public static class fmArch
    {
        public static class type
        {
            public const int CalcCorrugato = 3290;
            public const int CalcDVLinea = 3291;
            public const int CalcFotovoltaico = 6020;
        }

        public static class icons
        {
            /// <summary>
            /// All three icons share 1020.
            /// </summary>
            public const int menu_telvatia = 1020;
            public const int menu_dv = 1020;
            public const int inspector = 1020;
        }
    }

    public static class iTypes
    {
        public const int PrfCorData = 3167;
        public const int VerIdrPermanentePeloLiberoCirc = 3266;
        public const int VerIdrPermanentePeloLiberoRett = 3267;
    }

    public static class matCsi
    {
        public const int csiCombinazioneGEO = 140;
        public const int csiSondaggio = 175;
        public const int csiStratoTerreno = 134;
        public const int csiCalcQlim = 3292;
    }

    public static class typeObject
    {
        public const int risorsa = 6014;
    }

    public static class uCsiType
    {
        public const int vertice = 154;
    }

    public static class vCsiType
    {
        public const int csitCalcGronde = 6050;
    }

    public static class TypeOfObject
    {
        public const int CalcQuadrilatero = 6052;
        public const int PuntoTopografico = 523;
    }

    public partial class csiComponent
    {
        /// <summary>
        /// Reached as csiComponent.csiType.Piano and so on. Inside csiComponent the name csiType
        /// refers to this nested class, while selbeZa.core.csiType is a separate class in another
        /// namespace.
        /// </summary>
        public static class csiType
        {
            public const int CartellaDisegno = 6122;
            public const int ColonnaMontanteAntincendio = 567;
            public const int Confluenza = 6123;
            public const int DiramazioneAntincendio = 6025;
            public const int Edificio = 408;
            public const int IdranteAntincendioInterno = 568;
            public const int ImpiantoAntincendio = 6124;
            /// <summary>
            /// Piano and PozzettoAcquedotto repeat 400 and 143 from the lists above.
            /// </summary>
            public const int Piano = 400;
            public const int PozzettoAcquedotto = 143;
            public const int Prospetto = 6125;
        }
    }
}

namespace selbeZa.core
{
    public static class eds
    {
        public const int FGNReteFgn = 6015;
    }

    public static class csiType
    {
        /// <summary>
        /// This class shares its name with csiComponent.csiType; files that import both namespaces
        /// must qualify which one they mean.
        /// </summary>
        public const int Net = 6207;
        public const int SistemaIntegrato = 6016;
        public const int csiSWMMoptions = 1005;
        public const int csiSwmmCurves = 6208;
        public const int csiSwmmRainGage = 1003;
        public const int csiSwmmTimePattern = 1014;
        public const int csiSwmmTimeSeries = 1015;
        /// <summary>
        /// Written with the full selbeZa prefix, and its value follows csiObjectType.HecRasJunction
        /// (1201) at compile time.
        /// </summary>
        public const int csiSewerJunction_river = selbeZa.csiObjectType.HecRasJunction;
        public const int csiSewerStorage = 1009;
        public const int csiTerritorio = 113;
        /// <summary>
        /// profilo follows csiObjectType.Profilo, currently 5026.
        /// </summary>
        public const int profilo = selbeZa.csiObjectType.Profilo;
    }
}
