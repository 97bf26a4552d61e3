/*
 * Describes the hydraulic-networks application to its zenlelixApp host: version, code, title,
 * start image, icon, driver name, and a table of feature codes in funzioni. Most methods take a
 * domain string ext and answer by testing it in a fixed if/else order, usually by substring. Many
 * then combine that match with the inherited getFlag on a feature code. The "fgn", "acq" and "def"
 * domains map to the FGN, ACQ and BON codes. The constructor fills the inherited fields config and
 * funzioni, and setFlags later replaces config for a few named modes.
 */
using System;
using System.Linq;

namespace selneNor
{
    public class appEvnoVoIdraulica : zenlelixApp
    {

        #region App Info

        public override string getVersion()
        {
            return "5.0.6.8";
        }

        public override int getCode()
        {
            return 120;
        }
        
        public override string getAppTitle()
        {
            return ("EvnoVo Idraulica 2021");
        }

        /// <summary>
        /// Returns long.MaxValue, so every bit of the result except the sign bit is set.
        /// </summary>
        public override long getTestFlags()
        {
            return long.MaxValue;
        }

        #endregion

        /// <summary>
        /// Passes the display name to the base constructor and then sets the inherited fields. The
        /// mask starts at 1L, the same value setFlags gives for "Modellatore".
        /// </summary>
        public appEvnoVoIdraulica()
            : base("EvnoVo Idraulica")
        {
            config = 1L;

            // The text before the first space of each entry is the same code this class passes to
            // getFlag, for example "FGN.10" or "BON.5". Keep that text in step with the string
            // literals below. There are 53 entries: 18 FGN including X1 and X2, 15 ACQ, 14 BON,
            // and one each for DTM, VERIDR, CONDINT, LEGPIO, BLANC and INV.
            funzioni = new string[]{
                "FGN.1 Modellatore reti fino a 300 collettori",
                "FGN.2 Solutore di calcolo per reti fino a 300 collettori",
                "FGN.3 Estensione del modellatore per reti illimitate",
                "FGN.4 Estensione del solutore di calcolo per reti illimitate",
                "FGN.5 DTM",
                "FGN.6 Profili longitudinali",
                "FGN.7 Progettazione",
                "FGN.8 Computo",
                "FGN.9 Simulazione",
                "FGN.10 EXCEL",
                "FGN.11 CAD",
                "FGN.12 GIS",
                "FGN.13 BIM",
                "FGN.14 Verifica statica delle condotte",
                "FGN.15 Elaborazione legge di pioggia",
                "FGN.16 Estensione a trapezie",
                "FGN.X1 Riservato",
                "FGN.X2 Riservato",

                "ACQ.1 Modellatore reti fino a 300 condotte",
                "ACQ.2 Solutore di calcolo reti fino a 300 condotte",
                "ACQ.3 Estensione del modellatore per reti illimitate",
                "ACQ.4 Estensione del solutore di calcolo per reti illimitate",
                "ACQ.5 DTM",
                "ACQ.6 profili longitudinali",
                "ACQ.7 Progettazione",
                "ACQ.8 Computo",
                "ACQ.9 Simulazione",
                "ACQ.10 EXCEL",
                "ACQ.11 CAD",
                "ACQ.12 GIS",
                "ACQ.13 BIM",
                "ACQ.14 Verifica statica delle condotte",
                "ACQ.15 Blocchi di ancoraggio",

                "BON.1 Modellatore reti fino a 300 canali",
                "BON.2 Solutore di calcolo reti fino a 300 canali",
                "BON.3 Estensione del modellatore per reti illimitate",
                "BON.4 Estensione del solutore di calcolo per reti illimitate",
                "BON.5 DTM",
                "BON.6 Profili longitudinali",
                "BON.7 Progettazione",
                "BON.8 Computo",
                "BON.9 Simulazione",
                "BON.10 EXCEL",
                "BON.11 CAD",
                "BON.12 GIS",
                "BON.13 BIM",
                "BON.14 Elaborazione legge di pioggia",

                "DTM.1 Elaborazione DTM",

                "VERIDR.1 Verifiche idrauliche",

                "CONDINT.1 Calcolo delle condotte interrate",

                "LEGPIO.1 Elaborazione Legge di pioggia",

                "BLANC.1 Progetto e verifica di blocchi di ancoraggio",

                "INV.1 Invarianza idrologica e idraulica"
            };
        }

        #region Funzioni di interfaccia

        /// <summary>
        /// Always reports true, so the host is told this application covers several domains and may
        /// ask the ext-based methods below about each one.
        /// </summary>
        public override bool isMultiDomain()
        {
            return true;
        }

        /// <summary>
        /// ext is matched by substring, and the first branch whose key it contains decides the
        /// result, so the order matters. For example, "epanet" hits the epanet branch and returns
        /// true before the later "net" branch could return false. The network domains depend on one
        /// flag each. DTM, BLANC and CONDINT are also enabled by a related feature of the network
        /// modules, such as "ACQ.15" for BLANC. A null ext throws on the first Contains.
        /// </summary>
        public override bool getDomainEnabled(string ext)
        {
            if (ext.Contains("fgn"))
                return getFlag("FGN.1");

            else if (ext.Contains("acq"))
                return getFlag("ACQ.1");

            else if (ext.Contains("def"))
                return getFlag("BON.1");

            else if (ext.Contains("dtm"))
                return (getFlag("DTM.1") || getFlag("FGN.5") || getFlag("ACQ.5") || getFlag("BON.5"));

            else if (ext.Contains("blanc"))
                return (getFlag("BLANC.1") || getFlag("ACQ.15"));

            else if (ext.Contains("veridr"))
                return getFlag("VERIDR.1");

            else if (ext.Contains("inv"))
                return getFlag("INV.1");
            
            else if (ext.Contains("condint"))
                return (getFlag("CONDINT.1") || getFlag("FGN.14") || getFlag("ACQ.14"));

            else if (ext.Contains("pozz"))
                return false;

            else if (ext.Contains("dep"))
                return false;

            else if (ext.Contains("lamina"))
                return false;

            else if (ext.Contains("legpio"))
                return (getFlag("LEGPIO.1"));

            else if (ext.Contains("epanet"))
                return true;

            else if (ext.Contains("swmm"))
                return true;

            else if (ext.Contains("hecras"))
                return true;

            else if (ext.Contains("mapps"))
                return true;

            else if (ext.Contains("ana"))
                return true;

            else if (ext.Contains("tip"))
                return true;

            else if (ext.Contains("btip"))
                return true;

            else if (ext.Contains("prz"))
                return true;

            else if (ext.Contains("comuni"))
                return false;

            else if (ext.Contains("terrain"))
                return true;

            else if (ext.Contains("net"))
                return false;

            else
                return false;
        }

        /// <summary>
        /// Exact Equals tests and substring Contains tests are mixed here. So "net" alone is
        /// grouped under "Reti", while "epanet" reaches the Contains test and lands in
        /// "Simulatori". Any ext not listed, such as "dtm" or "legpio", falls into "Moduli
        /// accessori".
        /// </summary>
        public override string getGroup(string ext)
        {
            if (ext.Equals("fgn") || ext.Equals("acq") || ext.Equals("def") || ext.Equals("net"))
                return "Reti";

            else if (ext.Contains("epanet") || ext.Contains("swmm") || ext.Contains("hecras"))
                return "Simulatori";

            else if (ext.Equals("terrain"))
                return "Modelli";

            else if (ext.Equals("ana") || ext.Equals("tip") || ext.Equals("btip") || ext.Equals("prz"))
                return "Archivi";

            else
                return "Moduli accessori";
        }

        /// <summary>
        /// "lamina" and "pozz" must match exactly, while the simulator keys and "net" match by
        /// substring. Any ext containing "net" therefore returns true. Together with
        /// getDomainEnabled, "lamina", "pozz" and a bare "net" are disabled there but return true
        /// here.
        /// </summary>
        public override bool getDomainTest(string ext)
        {
            if (ext.Equals("lamina"))
                return true;

            else if (ext.Equals("pozz"))
                return true;

            else if (ext.Contains("epanet"))
                return true;

            else if (ext.Contains("swmm"))
                return true;

            else if (ext.Contains("hecras"))
                return true;

            else if (ext.Contains("net"))
                return true;

            else
                return false;
        }

        /// <summary>
        /// Returns 2 only when ext contains one of the three network keys and tipoArchivio is
        /// exactly "anagrafica" or "tipologie". Every other pair returns -1. The comparisons are
        /// case-sensitive.
        /// </summary>
        public override int getModeArchivio(string ext, string tipoArchivio)
        {
            // These three ifs have no else. Each one returns as soon as it matches, so the result
            // is the same as an else chain.
            if (ext.Contains("fgn") && (tipoArchivio.Equals("anagrafica") || tipoArchivio.Equals("tipologie")))
                return 2;

            if (ext.Contains("acq") && (tipoArchivio.Equals("anagrafica") || tipoArchivio.Equals("tipologie")))
                return 2;

            if (ext.Contains("def") && (tipoArchivio.Equals("anagrafica") || tipoArchivio.Equals("tipologie")))
                return 2;               

            return -1;
        }

        /// <summary>
        /// Like getDomainEnabled, this tests keys by substring in order. Here "dtm" depends only on
        /// "DTM.1", while getDomainEnabled also accepts FGN.5, ACQ.5 or BON.5. An ext enabled
        /// through those flags can still get false from this method.
        /// </summary>
        public override bool WizardTerritorio(string ext)
        {
            if (ext.Contains("fgn"))
                return true;

            else if (ext.Contains("acq"))
                return true;

            else if (ext.Contains("def"))
                return true;

            else if (ext.Contains("dtm"))
                return getFlag("DTM.1");

            else if (ext.Contains("terrain"))
                return true;
                        
            else if (ext.Contains("net"))
                return true;

            else
                return false;
        }

        /// <summary>
        /// True only for an ext containing one of the three network keys, with no feature flag
        /// checked.
        /// </summary>
        public override bool WizardMainObject(string ext)
        {
            if (ext.Contains("fgn"))
                return true;

            else if (ext.Contains("acq"))
                return true;

            else if (ext.Contains("def"))
                return true;
            
            else
                return false;                
        }

        public override string getImageName()
        {
            return "EdsIdraulica_start";
        }

        public override int getImageWidth()
        {
            return 930;
        }

        public override int getImageHeight()
        {
            return 350;
        }

        public override String getIconName()
        {
            return "fognature";
        }

        public override String getDriverName()
        {
            return "EvnoVoIdraulica";
        }

        /// <summary>
        /// Each branch needs both the domain match and its flag. If "fgn" matches but "FGN.10" is
        /// off, the chain moves on to the acq and def tests and ends at false unless ext also
        /// contains one of those keys. The export method below uses the same three flags.
        /// </summary>
        public override bool getFlagImportExcel(string ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.10"))
                return true;

            else if (ext.Contains("acq") && getFlag("ACQ.10"))
                return true;

            else if (ext.Contains("def") && getFlag("BON.10"))
                return true;

            else
                return false;
        }

        public override bool getFlagExportExcel(string ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.10"))
                return true;

            else if (ext.Contains("acq") && getFlag("ACQ.10"))
                return true;

            else if (ext.Contains("def") && getFlag("BON.10"))
                return true;

            else
                return false;
        }

        /// <summary>
        /// CAD import and export follow the same pattern as the Excel pair, gated by the ".11"
        /// codes of each network module.
        /// </summary>
        public override bool getFlagAdvancedImportCAD(String ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.11"))
                return true;

            else if (ext.Contains("acq") && getFlag("ACQ.11"))
                return true;

            else if (ext.Contains("def") && getFlag("BON.11"))
                return true;

            else
                return false;
        }

        public override bool getFlagAdvancedExportCAD(String ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.11"))
                return true;

            else if (ext.Contains("acq") && getFlag("ACQ.11"))
                return true;

            else if (ext.Contains("def") && getFlag("BON.11"))
                return true;

            else
                return false;
        }

        /// <summary>
        /// GIS import and export both use the ".12" codes, in the same branch order and
        /// fall-through as the Excel methods.
        /// </summary>
        public override bool getFlagImportGIS(String ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.12"))
                return true;

            else if (ext.Contains("acq") && getFlag("ACQ.12"))
                return true;

            else if (ext.Contains("def") && getFlag("BON.12"))
                return true;

            else
                return false;
        }

        public override bool getFlagExportGIS(String ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.12"))
                return true;

            else if (ext.Contains("acq") && getFlag("ACQ.12"))
                return true;

            else if (ext.Contains("def") && getFlag("BON.12"))
                return true;

            else
                return false;
        }

        /// <summary>
        /// BIM import and export both use the ".13" codes in the same order.
        /// </summary>
        public override bool getFlagImportBIM(String ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.13"))
                return true;

            else if (ext.Contains("acq") && getFlag("ACQ.13"))
                return true;

            else if (ext.Contains("def") && getFlag("BON.13"))
                return true;

            else
                return false;
        }

        public override bool getFlagExportBIM(String ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.13"))
                return true;

            else if (ext.Contains("acq") && getFlag("ACQ.13"))
                return true;

            else if (ext.Contains("def") && getFlag("BON.13"))
                return true;

            else
                return false;
        }

        /// <summary>
        /// Gated by the ".8" codes, with the same order and fall-through as the other flag methods.
        /// </summary>
        public override bool getFlagAdvancedComputo(String ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.8"))
                return true;

            else if (ext.Contains("acq") && getFlag("ACQ.8"))
                return true;

            else if (ext.Contains("def") && getFlag("BON.8"))
                return true;

            else
                return false;            
        }

        /// <summary>
        /// Gated by the ".5" codes per network domain. These are the same codes getDomainEnabled
        /// accepts for the dtm domain.
        /// </summary>
        public override bool getFlagDTM(String ext)
        {
            if (ext.Contains("fgn") && getFlag("FGN.5"))
                return true;

            else if (ext.Contains("acq") && getFlag("ACQ.5"))
                return true;

            else if (ext.Contains("def") && getFlag("BON.5"))
                return true;

            else
                return false;
        }

                
        /// <summary>
        /// Replaces config with a fixed mask for each exact mode name. Each mask keeps the low bit
        /// that the constructor's default of 1 sets: 3, 7 and 8193 are all odd. An unrecognised
        /// mode leaves config unchanged, and a null mode throws on the first Equals.
        /// </summary>
        public override void setFlags(String mode)
        {
            if (mode.Equals("Modellatore"))
                config = 1L;
            
            else if (mode.Equals("Modellatore+Solutore"))
                config = 3L;

            else if (mode.Equals("Modellatore+Solutore+Profili"))
                config = 7L;
            
            else if (mode.Equals("Modellatore+Simulazione"))
                config = 8193L;         
        }

        #endregion
    }
}
