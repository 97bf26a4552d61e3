/*
 * Declares the enumerations and string constants shared across the selbeZa namespace: object-kind
 * flags, update event kinds, unit kinds, several separate unit lists and the static keys class.
 * csiViewObjects is a flags enum whose members are powers of two, so Tutti = 15 equals Piani |
 * CampiSolai | Pannelli | Corree (1 + 2 + 4 + 8). Each unit enum numbers its members from zero on
 * its own, so a member name that appears in more than one enum has a different value in each, and
 * converting between them has to go by name or by a mapping rather than by an integer cast. uSdM
 * and uSdM_L sit in the nested namespace selbeZa.core, while the other enums sit in selbeZa.
 * Nothing here holds state or needs any call order.
 */
using System;


namespace selbeZa
{

    #region enum

    /// <summary>
    /// tipi di oggetti gestiti da squickCadInterface
    /// </summary>
    [Flags]
    public enum csiViewObjects
    {
        /// <summary>
        /// Nessun oggetto
        /// </summary>
        None = 0,
        /// <summary>
        /// Piani
        /// </summary>
        Piani = 1,
        /// <summary>
        /// Campi solai
        /// </summary>
        CampiSolai = 2,
        /// <summary>
        /// Gruppi di superfici
        /// </summary>
        Pannelli = 4,
        /// <summary>
        /// Gruppi di correggiati
        /// </summary>
        Corree = 8,
        /// <summary>
        /// Tutti gli oggetti
        /// </summary>
        Tutti = 15
    }

    /// <summary>
    /// tipo di evento ricevuto all'update
    /// </summary>
    public enum event_type
    {
        /// <summary>
        /// L'oggetto è stato modificato
        /// </summary>
        changeProperty = 0,
        /// <summary>
        /// L'oggetto è stato rimosso
        /// </summary>
        removeObject = 1,
        /// <summary>
        /// E' stato aggiunto un nuovo oggetto
        /// </summary>
        addObject = 2
    }

    // Unità di misura ------------------------------------------------------------------------------

    /// <summary>
    /// Tipologia unità di misura
    /// </summary>
    public enum uSdM_Type
    {
        /// <summary>
        /// Zero is the default value of any uSdM_Type field or array element, so an unset kind
        /// reads as undefined rather than as a real kind such as lunghezza.
        /// </summary>
        undefined = 0,
        lunghezza = 1,
        area = 2,
        volume = 3,
        massa = 4,
        energia = 5,
        pressione = 6,
        velocità = 7,
        portata = 8,
        temperatura = 9,
        angolo = 10,
        densità = 11,
        intensità = 12,
        perdita_carico = 13,
        carico = 14,
        /// <summary>
        /// C# accepts the trailing comma; a member added after potenza without an explicit value
        /// would take 16.
        /// </summary>
        potenza = 15,
    }
    /// <summary>
    /// Elenco unità di misura
    /// </summary>
    namespace core {
    /// <summary>
    /// Numbered 0 to 95 with no gaps, so an integer cast in that range always yields a named
    /// member; kPa here is 45, while uSdM_P.kPa is 0.
    /// </summary>
    public enum uSdM
    {
        /// <summary>
        /// Zero is the default value, so an unassigned uSdM reads as undefined rather than as mm.
        /// </summary>
        undefined = 0,
        mm = 1,
        cm = 2,
        m = 3,
        km = 4,
        mq = 5,
        mc = 6,
        inch = 7,
        ft = 8,
        yd = 9,
        mi = 10,
        cf = 11,
        ftsq = 12,
        kmq = 13,
        ha = 14,
        litri = 15,
        litri_sec = 16,
        m_sec = 17,
        litri_min = 18,
        litri_h = 19,
        mc_h = 20,
        litri_sec_ha = 21,
        km_h = 22,
        kg_sec = 23,
        mc_sec = 24,
        m_s2 = 25,
        cmq = 26,
        mmq = 27,
        g = 28,
        N = 29,
        kg = 30,
        daN = 31,
        kN = 32,
        t = 33,
        kNm = 34,
        daNm = 35,
        tm = 36,
        kgm = 37,
        daNcm = 38,
        kN_m = 39,
        kg_m = 40,
        kN_cm = 41,
        kN_mq = 42,
        kg_mq = 43,
        MPa = 44,
        kPa = 45,
        Pa = 46,
        N_cmq = 47,
        N_mq = 48,
        t_mq = 49,
        daN_mq = 50,
        N_mmq = 51,
        kN_cmq = 52,
        kN_mmq = 53,
        kg_cmq = 54,
        kPa_m = 55,
        kN_mc = 56,
        kg_mc = 57,
        mca = 58,
        mmH2O = 59,
        mmH2O_m = 60,
        bar = 61,
        atm = 62,
        mbar = 63,
        grado_sg = 64,
        grado_sd = 65,
        /// <summary>
        /// grado_c (66) and gradoc (84) are separate values, so a switch that handles one does not
        /// handle the other.
        /// </summary>
        grado_c = 66,
        rad = 67,
        sec = 68,
        min = 69,
        ore = 70,
        gg = 71,
        mW = 72,
        W = 73,
        kW = 74,
        MW = 75,
        W_mq = 76,
        W_mc = 77,
        kWh = 78,
        W_mK = 79,
        mqK_W = 80,
        mm_h = 81,
        kcal = 82,
        kcal_h = 83,
        gradoc = 84,
        gradoK = 85,
        gradoF = 86,
        anno = 87,
        cm4 = 88,
        cm3 = 89,
        kJ_mc=90,
        mq_sec=91,
        V = 92,
        Hz = 93,
        amp = 94,
        /// <summary>
        /// Last member; a new unit appended here would take 96 unless it is given a value.
        /// </summary>
        mc_ha=95
    };
    }
    /// <summary>
    /// ENERGIA
    /// </summary>
    public enum uSdM_E
    {
        J = 0,
        kJ = 1,
        MJ = 2,
        Wh = 3,
        /// <summary>
        /// Casting uSdM_E.kWh to int gives 4, which in uSdM is km, not kWh (78).
        /// </summary>
        kWh = 4,
        cal = 5,
        kcal = 6,
    }
    /// <summary>
    /// PRESSIONE
    /// </summary>
    public enum uSdM_P
    {
        /// <summary>
        /// kPa is 0 here but 45 in uSdM, so an integer cast between the two enums changes the unit.
        /// </summary>
        kPa = 0,
        MPa = 1,
        bar = 2,
        kg_cmq = 3,
        N_mq = 4,
        t_mq = 5,
        kN_cmq = 6,
        atm = 7,
        mca = 8,
    }
    /// <summary>
    /// MASSA
    /// </summary>
    public enum uSdM_M
    {
        /// <summary>
        /// There is no undefined member, so the default uSdM_M is g.
        /// </summary>
        g = 0,
        N = 1,
        kg = 2,
        daN = 3,
        kN = 4,
        t = 5,
    }
    /// <summary>
    /// LUNGHEZZA
    /// </summary>
    namespace core {
    /// <summary>
    /// Members ascend by length, from mm (0) through inch (25.4 mm) and yd (0.9144 m) to mi (about
    /// 1.6 km), so comparing values also orders by size; the default value is mm.
    /// </summary>
    public enum uSdM_L
    {
        mm = 0,
        cm = 1,
        inch = 2,
        ft = 3,
        yd = 4,
        m = 5,
        km = 6,
        mi = 7,
    }
    }
    /// <summary>
    /// SUPERFICIE
    /// </summary>
    public enum uSdM_S
    {
        /// <summary>
        /// Members ascend by area in the same way, from mmq (0) to misq (7); for example inchsq
        /// (about 6.45 cmq) lies between cmq and ftsq.
        /// </summary>
        mmq = 0,
        cmq = 1,
        inchsq = 2,
        ftsq = 3,
        ydsq = 4,
        mq = 5,
        kmq = 6,
        misq = 7,
    }
    /// <summary>
    /// VOLUME
    /// </summary>
    public enum uSdM_V
    {
        /// <summary>
        /// Values follow size: cmc, then cu_in (about 16.4 cmc), dmc (1000 cmc), cu_ft (about 28.3
        /// dmc), cu_yd (about 0.76 mc) and mc.
        /// </summary>
        cmc = 0,
        cu_in = 1,
        dmc = 2,
        cu_ft = 3,
        cu_yd = 4,
        mc = 5,
    }

    #endregion


    /// <summary>
    /// Costanti di sistema
    /// </summary>
    public static class keys
    {

        #region urls
        public const string urlWelteTiaSite = "http://www.vendor-site.example/products/";
        public const string urlWelteTiaApps = "http://www.vendor-site.example/apps/";
        public const string urlEdsIdraulicaSite = "http://www.partner-site.example/idraulica/";
        #endregion

        #region messaggi

        /// <summary>
        /// Because these are const, their text is copied into every assembly that uses them at
        /// build time, so a changed message appears there only after those assemblies are rebuilt.
        /// </summary>
        public const string msgErrNewDoc = "Impossibile creare un nuovo documento";
        public const string msgFileNotValid = "Il file non è valido";
        public const string msgErrExecCmd = "Impossibile eseguire il comando";
        #endregion

        #region data partecipata e non assegnato

        /// <summary>
        /// Dicitura elemento non assegnato
        /// </summary>
        public const string NonAssegnato = "(non assegnato)";
        /// <summary>
        /// Dicitura elemento assegnato a modalità automatica
        /// </summary>
        public const string Automatico = "(automatico)";
        /// <summary>
        /// Dicitura tutti gli elementi
        /// </summary>
        public const string All = "(Tutti)";

        #endregion

        #region Categorie

        /// <summary>
        /// Categoria tutte le proprietà
        /// </summary>
        public const string catALL = "_ALL";

        /// <summary>
        /// Impostazioni, Generali
        /// </summary>
        public const string catGenerale = "A) Generale";
        /// <summary>
        /// Anagrafica, Dati anagrafici
        /// </summary>
        public const string catAnagrafica = "B) Anagrafica";
        /// <summary>
        /// Posizione e rotazione del blocco
        /// </summary>
        public const string catPosizione = "B) Posizione";
        /// <summary>
        /// This shares the "B) " prefix with catAnagrafica and catPosizione; under ordinal
        /// comparison the order is Anagrafica, Blocchi, Posizione.
        /// </summary>
        public const string catBlocchi = "B) Blocchi";
        /// <summary>
        /// Proprietà necessarie per disegnare il piano
        /// </summary>
        public const string catGeometria = "C) Geometria";
        public const string catConsulenza = "C) Consulenza";
        public const string catCalcolo = "D) Calcolo";
        public const string catCaratteristicheIdrauliche = "D) Caratteristiche idrauliche";
        public const string catElementi = "E) Elementi";
        public const string catGenerazione = "G) Generazione";
        /// <summary>
        /// Under ordinal comparison "G) Generazione" comes before "G.1)" because ')' (0x29) is
        /// lower than '.' (0x2E); "G.1)", "G.2)" and "G.3)" then follow in digit order.
        /// </summary>
        public const string catGenerazione1 = "G.1) Generazione - criteri";
        public const string catGenerazione2 = "G.2) Generazione - pannello";
        public const string catGenerazione3 = "G.3) Generazione - opzioni";
        /// <summary>
        /// catInfo and catImpostazioni share the "I) " prefix; ordinally "I) Impostazioni" comes
        /// before "I) Info" ('m' before 'n'), and both come before "I.1)" and "I.2)".
        /// </summary>
        public const string catInfo = "I) Info";
        /// <summary>
        /// Sort position depends only on the letter, not on where the constant is declared: "K) "
        /// comes after every "I" entry and before "M) ".
        /// </summary>
        public const string catCaratteristiche = "K) Caratteristiche";
        public const string catImpostazioni = "I) Impostazioni";
        public const string catInfoFiscali = "I.1) Info fiscali";
        public const string catInfoTitoli = "I.2) Info iscrizioni/abilitazioni";
        public const string catMillesimi = "M) Tabelle millesimali";
        public const string catMonitoraggio = "N) Monitoraggio";
        public const string catCarichi = "Q) Carichi";
        /// <summary>
        /// Three categories share the "R) " prefix; ordinally they order as Recapiti, Riepilogo,
        /// Risultati.
        /// </summary>
        public const string catRiepilogo = "R) Riepilogo";
        public const string catRecapiti = "R) Recapiti";
        public const string catRisultati = "R) Risultati";
        public const string catStatistiche = "S) Statistiche";
        public const string catVisualizzazione = "W) Visualizzazione";

        #endregion

        #region Descrizioni

        public const string dscNome = "Nome";
        public const string dscData = "Data";
        public const string dscPiano = "Piano";
        public const string dscCliente = "Cliente";
        public const string dscOggetto = "Oggetto";
        public const string dscTelefono = "Telefono";
        public const string dscDescrizione = "Descrizione";
        /// <summary>
        /// This label describes absolute coordinates, while the X, Y and Z labels below describe
        /// relative ones.
        /// </summary>
        public const string dscPuntoBase = "Coordinate assolute del punto base";
        public const string dscPuntoBaseX = "Coordinata relativa X del punto base";
        public const string dscPuntoBaseY = "Coordinata relativa Y del punto base";
        public const string dscPuntoBaseZ = "Coordinata relativa Z del punto base";
        /// <summary>
        /// One label per axis, matching the X, Y and Z coordinate labels above.
        /// </summary>
        public const string dscPuntoBaseRotX = "Rotazione X-X del punto base";
        public const string dscPuntoBaseRotY = "Rotazione Y-Y del punto base";
        public const string dscPuntoBaseRotZ = "Rotazione Z-Z del punto base";

        #endregion

        #region Nomi blocchi eds

        /// <summary>
        /// Each value equals its constant name without the objn prefix, for example objnPuntoLuce
        /// is "PuntoLuce".
        /// </summary>
        public const string objnCassettaSifonata = "CassettaSifonata";
        public const string objnCassettaElettrica = "CassettaElettrica";
        public const string objnPuntoLuce = "PuntoLuce";
        public const string objnQuadroElettrico = "QuadroElettrico";
        public const string objnLineaElettrica = "LineaElettrica";

        #endregion

    }






}
