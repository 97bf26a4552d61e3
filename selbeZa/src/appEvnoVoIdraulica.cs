/*
 * Describes one hydraulics application variant to a shared host by overriding the hooks of csiApp.
 * The constructor fills `funzioni` with a catalogue of licensable functions, each starting with a
 * code such as "FGN.10". The other methods answer per-extension questions by mapping an extension
 * string to one or more of those codes and querying `getFlag`. Those questions cover which domains
 * are enabled, how they are grouped, whether a wizard exists, how archives may be opened, and
 * which import/export features apply. `setFlags` replaces the `config` bitmask with a preset
 * chosen by a mode name, so flag-based answers read after it may change.
 */
using System;
using System.Windows.Forms;
using DocumentFormat.OpenXml.CustomProperties;

namespace selbeZa
{
    /// <summary>
    /// Classe di gestione delle funzionalità specifiche di EvnoVo Idraulica
    /// </summary>
    public class appEvnoVoIdraulica : csiApp
    {
        public override string getVersion()
        {
            return "6.0.7.1";    
        }
        public override int getCode()
        {
            return 120;
        }
        public override string getAppTitle()
        {
            return "EvnoVo Idraulica 2022";
        }
        /// <summary>
        /// Returns long.MaxValue, a value with every bit set except the sign bit.
        /// </summary>
        public override long getTestFlags()
        {
            return 9223372036854775807L;
        }
        /// <summary>
        /// Costruttore
        /// </summary>
        public appEvnoVoIdraulica()
            : base("EvnoVo Idraulica")
        {
            // Configurazione di defaulr
            config = 0x0001;
           
            // Used as this variant's code string, distinct from the display name passed to the
            // base constructor.
            code = "EvnoVoIdraulica";
            // The trailing numeric comments give each entry's zero-based position in the array, so
            // inserting or removing an entry shifts every later position. The codes passed to
            // getFlag in this class match the first token of these entries. For example, "FGN.10"
            // is entry 09 and "LAM.1" is entry 53.
            funzioni = new string[] {
                         "FGN.1 Modellatore reti fino a 300 collettori",                            // 00
                         "FGN.2 Solutore di calcolo per reti fino a 300 collettori",                // 01
                         "FGN.3 Estensione del modellatore per reti illimitate",                    // 02
                         "FGN.4 Estensione del solutore di calcolo per reti illimitate",            // 03
                         "FGN.5 DTM",                                                               // 04
                         "FGN.6 Profili longitudinali",                                             // 05
                         "FGN.7 Progettazione",                                                     // 06
                         "FGN.8 Computo",                                                           // 07
                         "FGN.9 Simulazione",                                                       // 08
                         "FGN.10 EXCEL",                                                            // 09
                         "FGN.11 CAD",                                                              // 10
                         "FGN.12 GIS",                                                              // 11
                         "FGN.13 BIM",                                                              // 12
                         "FGN.14 Verifica statica delle condotte",                                  // 13
                         "FGN.15 Elaborazione legge di pioggia",                                    // 14
                         "FGN.16 Estensione a trapezie",                                            // 15
                         "FGN.X1 Riservato",                                                        // 16
                         "FGN.X2 Riservato",                                                        // 17
                         "ACQ.1 Modellatore reti fino a 300 condotte",                              // 18
                         "ACQ.2 Solutore di calcolo reti fino a 300 condotte",                      // 19
                         "ACQ.3 Estensione del modellatore per reti illimitate",                    // 20
                         "ACQ.4 Estensione del solutore di calcolo per reti illimitate",            // 21
                         "ACQ.5 DTM",                                                               // 22
                         "ACQ.6 profili longitudinali",                                             // 23
                         "ACQ.7 Progettazione",                                                     // 24
                         "ACQ.8 Computo",                                                           // 25
                         "ACQ.9 Simulazione",                                                       // 26
                         "ACQ.10 EXCEL",                                                            // 27
                         "ACQ.11 CAD",                                                              // 28
                         "ACQ.12 GIS",                                                              // 29
                         "ACQ.13 BIM",                                                              // 30
                         "ACQ.14 Verifica statica delle condotte",                                  // 31
                         "ACQ.15 Blocchi di ancoraggio",                                            // 32
                         // ----- BONIFICA -----
                         "BON.1 Modellatore reti fino a 300 canali",                                // 33
                         "BON.2 Solutore di calcolo reti fino a 300 canali",                        // 34
                         "BON.3 Estensione del modellatore per reti illimitate",                    // 35
                         "BON.4 Estensione del solutore di calcolo per reti illimitate",            // 36
                         "BON.5 DTM",                                                               // 37
                         "BON.6 Profili longitudinali",                                             // 38
                         "BON.7 Progettazione",                                                     // 39
                         "BON.8 Computo",                                                           // 40
                         "BON.9 Simulazione",                                                       // 41
                         "BON.10 EXCEL",                                                            // 42
                         "BON.11 CAD",                                                              // 43
                         "BON.12 GIS",                                                              // 44
                         "BON.13 BIM",                                                              // 45
                         "BON.14 Elaborazione legge di pioggia",                                    // 46
                         // ----- Altri -----
                         "DTM.1 Elaborazione DTM",                                                  // 47
                         "VERIDR.1 Verifiche idrauliche",                                           // 48
                         "CONDINT.1 Calcolo delle condotte interrate",                              // 49
                         "LEGPIO.1 Elaborazione Legge di pioggia",                                  // 50
                         "BLANC.1 Progetto e verifica di blocchi di ancoraggio",                    // 51
                         "INV.1 Invarianza idrologica e idraulica",                                 // 52
                         // ----- Altre funzioni -----
                         "LAM.1 Laminazione",                                        // 53
                     };
        }
        /// <summary>
        /// Returns true, declaring that this application hosts several domains (fgn, acq, def and
        /// the accessory modules) rather than a single one.
        /// </summary>
        public override bool isMultiDomain()
        {
            return true;
        }
        /// <summary>
        /// Matches `ext` with Contains, so any string holding a keyword qualifies and the first
        /// test that hits decides the result. For example, "epanet" is tested before "net", so it
        /// returns the test-mode value rather than the false of the generic-network case. A null
        /// `ext` would throw on the first Contains call.
        /// </summary>
        public override bool getDomainEnabled(string ext)
        {
            // Each network domain is enabled by the flag of its base modeller function (entry 00,
            // 18 or 33 respectively).
            if (ext.Contains("fgn"))
                return getFlag("FGN.1");                                // moduli FGN
            if (ext.Contains("acq"))
                return getFlag("ACQ.1");                                // moduli ACQ
            if (ext.Contains("def"))
                return getFlag("BON.1");                                // moduli BON
            // Because || binds tighter than ?:, this evaluates as DTM.1 || FGN.5 || ACQ.5 ||
            // BON.5. The DTM module is enabled by the standalone DTM function or by the DTM
            // extension of any one of the three network domains.
            if (ext.Contains("dtm"))
                return getFlag("DTM.1") || getFlag("FGN.5") || getFlag("ACQ.5") ? true : getFlag("BON.5");            // moduli DTM
            if (ext.Contains("blanc"))
                return getFlag("BLANC.1") || getFlag("ACQ.15");          // moduli BLANC
            if (ext.Contains("veridr"))
                return getFlag("VERIDR.1");                             // moduli VERIDR
            if (ext.Contains("inv"))
                return getFlag("INV.1");                                // moduli INV
            // Same precedence as the DTM case: CONDINT.1 || FGN.14 || ACQ.14, so any pipe
            // static-verification function unlocks the buried-pipe module.
            if (ext.Contains("condint"))
                return getFlag("CONDINT.1") || getFlag("FGN.14") ? true : getFlag("ACQ.14");            // moduli CONDINT
            // These domains depend on no licence code here; they are enabled only when
            // csiTaskManager.test is true.
            if (ext.Contains("pozz"))
                return csiTaskManager.test;                                 // moduli POZZ (smaltimento liquidi)
            if (ext.Contains("dep"))
                return csiTaskManager.test;                                 // moduli DEP (Depolverizzazione)
            if (ext.Contains("lamina"))
                return getFlag("LAM.1");                                 // moduli Laminazione
            if (ext.Contains("legpio"))
                return getFlag("LEGPIO.1");                              // moduli Legge di pioggia (anche, drenaggio urbano)
            if (ext.Contains("epanet"))
                return csiTaskManager.test;                                 // modelli epanet
            if (ext.Contains("swmm"))
                return csiTaskManager.test;                                 // modelli swmm
            if (ext.Contains("hecras"))
                return csiTaskManager.test;                                 // modelli hecras
            // Map, registry, typology and price archives and terrain models are always enabled,
            // whatever the flags.
            if (ext.Contains("mapps"))
                return true;                                                // moduli MAPPS
            if (ext.Contains("ana"))
                return true;                                                // archivi anagrafici
            if (ext.Contains("tip"))
                return true;                                                // archivi tipologici
            if (ext.Contains("btip"))
                return true;                                                // archivi tipologici delle bcs
            if (ext.Contains("prz"))
                return true;                                                // archivi prezzari
            // The common archives and the generic network are always disabled. An extension
            // matching none of the keywords also falls through to false.
            if (ext.Contains("comuni"))
                return false;                                               // archivi comuni (non più?)
            if (ext.Contains("terrain"))
                return true;                                                // modelli terrain
            if (ext.Contains("net"))
                return false;                                               // rete generica
            return false;
        }
        /// <summary>
        /// The network and archive groups use Equals, so only the bare extension qualifies. With
        /// "fgn", step 155 returns "Reti", while ".fgn" or "fgnx" fails every test and falls to
        /// "Moduli accessori". Simulators use Contains, so any extension holding those names is
        /// grouped as "Simulatori".
        /// </summary>
        public override string getGroup(string ext)
        {
            if (ext.Equals("fgn") || ext.Equals("acq") || ext.Equals("def") || ext.Equals("net"))
                return "Reti";
            if (ext.Contains("epanet") || ext.Contains("swmm") || ext.Contains("hecras"))
                return "Simulatori";
            if (ext.Equals("terrain"))
                return "Modelli";
            if (ext.Equals("ana") || ext.Equals("tip") || ext.Equals("btip") || ext.Equals("prz"))
                return "Archivi";
            return "Moduli accessori";
        }
        /// <summary>
        /// Marks domains that are tied to test mode. "pozz" must match exactly, while the others
        /// only need to appear in `ext`; any extension containing "net", including "epanet",
        /// returns true.
        /// </summary>
        public override bool getDomainTest(string ext)
        {
            if (ext.Equals("pozz"))
                return true;
            if (ext.Contains("epanet"))
                return true;
            if (ext.Contains("swmm"))
                return true;
            if (ext.Contains("hecras"))
                return true;
            if (ext.Contains("net"))
                return true;
            return false;
        }
        /// <summary>
        /// Gestione delle modalità di accesso
        /// </summary>
        /// <param name="ext"></param>
        /// <param name="tipoArchivio"></param>
        /// <returns></returns>
        public override int getModeArchivio(string ext, string tipoArchivio)
        {
            // Checks run in order and the first match wins. For ext "fgn", "anagrafica" and
            // "tipologie" give 2, "territorio" reaches step 193 and gives 1, and any other archive
            // type gives -1. Only fgn has the "territorio" case, so acq or def with "territorio"
            // also give -1.
            if (ext.Contains("fgn") && (tipoArchivio.Equals("anagrafica") || tipoArchivio.Equals("tipologie")))
                return 2;                                   // update
            if (ext.Contains("acq") && (tipoArchivio.Equals("anagrafica") || tipoArchivio.Equals("tipologie")))
                return 2;                                   // update
            if (ext.Contains("def") && (tipoArchivio.Equals("anagrafica") || tipoArchivio.Equals("tipologie")))
                return 2;                                   // update
            if (ext.Contains("fgn") && tipoArchivio.Equals("territorio"))
                return 1;                                   // select
            // Returned for every combination not listed above, including every extension other
            // than fgn, acq and def.
            return -1;
        }
        /// <summary>
        /// Verifica se esiste il wizard in funzione al tipo di OT e dell'estensione
        /// </summary>
        /// <param name="ot_type"></param>
        /// <param name="ext"></param>
        /// <returns></returns>
        public override bool existWizard(int ot_type, string ext)
        {
            // Unlike the other methods, the extension here is compared exactly and includes the
            // leading dot, so "fgn" without a dot returns false. The territory object type accepts
            // more extensions than the other types do.
            if (ot_type == csiTerritorio.CSI_TYPE)
            {
                if (ext.Equals(".fgn") == true)
                    return true;
                if (ext.Equals(".acq") == true)
                    return true;
                if (ext.Equals(".def") == true)
                    return true;
                // Only the standalone DTM.1 function gives a DTM wizard; the per-domain DTM flags
                // FGN.5, ACQ.5 and BON.5 that enable the DTM domain in getDomainEnabled are not
                // consulted here.
                if (ext.Equals(".dtm") == true)
                    return getFlag("DTM.1");
                if (ext.Equals(".terrain") == true)
                    return true;
                if (ext.Equals(".net") == true)
                    return true;
            }
            else
            {
                // For any object type other than the territory, only the three network extensions
                // have a wizard; dtm, terrain and net return false.
                if (ext.Equals(".fgn") == true)
                    return true;
                if (ext.Equals(".acq") == true)
                    return true;
                if (ext.Equals(".def") == true)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the object type code of the main element for each network domain, whose meaning
        /// is given by the inline comments. Matching uses Contains, so "fgn" and ".fgn" both give
        /// 5000. Any other extension gives 0.
        /// </summary>
        public override int getTypeMainObject(string ext)
        {
            if (ext.Contains("fgn"))
                return 5000;                            // collettore
            if (ext.Contains("acq"))                    
                return 5020;                            // condotta
            if (ext.Contains("def"))
                return 5017;                            // canale
            return 0;
        }
        /// <summary>
        /// Nome immagine di startup del sistema
        /// </summary>
        /// <returns></returns>
        public override string getImageName()
        {
            return "EdsIdraulica_start"; 
        }
        /// <summary>
        /// Larghezza immagine di startup del sistema
        /// </summary>
        /// <returns></returns>
        public override int getImageWidth()
        {
            return 930;
        }
        /// <summary>
        /// Altezza immagine di startup del sistema
        /// </summary>
        /// <returns></returns>
        public override int getImageHeight()
        {
            return 350;
        }
        /// <summary>
        /// Nome del file dell'icona del sistema
        /// </summary>
        /// <returns></returns>
        public override string getIconName()
        {
            return "fognature";
        }
        /// <summary>
        /// Nome del driver di connessione ai dati
        /// </summary>
        /// <returns></returns>
        public override string getDriverName()
        {
            return "EvnoVoIdraulica";
        }
        /// <summary>
        /// Each domain's Excel import depends on its Excel function (FGN.10, ACQ.10, BON.10). The
        /// same check appears in getFlagExportExcel, so import and export are always enabled
        /// together.
        /// </summary>
        public override bool getFlagImportExcel(string ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.10"))
                return true;
            if (ext.Contains("acq") && getFlag("ACQ.10"))
                return true;
            if (ext.Contains("def") && getFlag("BON.10"))
                return true;
            return false;
        }
        /// <summary>
        /// Mirrors getFlagImportExcel exactly: the flag that allows importing a domain also allows
        /// exporting it.
        /// </summary>
        public override bool getFlagExportExcel(string ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.10"))
                return true;
            if (ext.Contains("acq") && getFlag("ACQ.10"))
                return true;
            if (ext.Contains("def") && getFlag("BON.10"))
                return true;
            return false;
        }
        /// <summary>
        /// Advanced CAD import and export (the next method) both depend on the CAD function of each
        /// domain (FGN.11, ACQ.11, BON.11) and return identical results.
        /// </summary>
        public override bool getFlagAdvancedImportCAD(string ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.11"))
                return true;
            if (ext.Contains("acq") && getFlag("ACQ.11"))
                return true;
            if (ext.Contains("def") && getFlag("BON.11"))
                return true;
            return false;
        }
        public override bool getFlagAdvancedExportCAD(string ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.11"))
                return true;
            if (ext.Contains("acq") && getFlag("ACQ.11"))
                return true;
            if (ext.Contains("def") && getFlag("BON.11"))
                return true;
            return false;
        }
        /// <summary>
        /// GIS import and export (the next method) both depend on FGN.12, ACQ.12 or BON.12
        /// according to the domain, so one cannot be enabled without the other.
        /// </summary>
        public override bool getFlagImportGIS(string ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.12"))
                return true;
            if (ext.Contains("acq") && getFlag("ACQ.12"))
                return true;
            if (ext.Contains("def") && getFlag("BON.12"))
                return true;
            return false;
        }
        public override bool getFlagExportGIS(string ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.12"))
                return true;
            if (ext.Contains("acq") && getFlag("ACQ.12"))
                return true;
            if (ext.Contains("def") && getFlag("BON.12"))
                return true;
            return false;
        }
        /// <summary>
        /// BIM import and export (the next method) both depend on FGN.13, ACQ.13 or BON.13. An
        /// extension containing none of the three domain keywords returns false regardless of
        /// flags.
        /// </summary>
        public override bool getFlagImportBIM(string ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.13"))
                return true;
            if (ext.Contains("acq") && getFlag("ACQ.13"))
                return true;
            if (ext.Contains("def") && getFlag("BON.13"))
                return true;
            return false;
        }
        public override bool getFlagExportBIM(string ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.13"))
                return true;
            if (ext.Contains("acq") && getFlag("ACQ.13"))
                return true;
            if (ext.Contains("def") && getFlag("BON.13"))
                return true;
            return false;
        }
        /// <summary>
        /// The advanced estimate depends on each domain's Computo function (entries 07, 25 and 40).
        /// </summary>
        public override bool getFlagAdvancedComputo(string ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.8"))
                return true;
            if (ext.Contains("acq") && getFlag("ACQ.8"))
                return true;
            if (ext.Contains("def") && getFlag("BON.8"))
                return true;
            return false;
        }
        /// <summary>
        /// This per-domain DTM test does not look at DTM.1. Unlike getDomainEnabled, it returns
        /// true for a network extension only when that network's own DTM function is enabled.
        /// </summary>
        public override bool getFlagDTM(string ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.5"))
                return true;
            if (ext.Contains("acq") && getFlag("ACQ.5"))
                return true;
            if (ext.Contains("def") && getFlag("BON.5"))
                return true;
            return false;
        }
        /// <summary>
        /// Replaces the whole `config` value rather than OR-ing bits into it, so each call discards
        /// any previous preset. Mode names must match exactly, case included; an unknown mode
        /// returns with `config` unchanged.
        /// </summary>
        public override void setFlags(string mode)
        {
            // "Modellatore" sets bit 0 only, the same value the constructor assigns as default.
            if (mode.Equals("Modellatore"))
            {
                config = 0x0001;
                return;
            }
            // Each preset in this chain sets one more low bit than the one before.
            // "Modellatore+Solutore" gives 0x0003 (bits 0 and 1), and
            // "Modellatore+Solutore+Profili" gives 0x0007 (bits 0, 1 and 2).
            if (mode.Equals("Modellatore+Solutore"))
            {
                config = 0x0003;
                return;
            }
            if (mode.Equals("Modellatore+Solutore+Profili"))
            {
                config = 0x0007;
                return;
            }
            if (mode.Equals("Modellatore+Simulazione"))
            {
                // 0x2001 combines bit 0 with bit 13 (0x2000) and leaves bits 1 and 2 clear, so
                // this preset does not include the bits set by the solver presets.
                config = 0x2001;
                return;
            }
        }
    }
}
