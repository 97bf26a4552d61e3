/*
 * Describes one licensed application suite to the host framework by overriding the csiApp hooks.
 * Each extension is mapped to a license check, a menu group, an archive mode, a wizard, a main
 * object type and a usage-statistics slot. License checks call getFlag with names from funzioni,
 * and the base class turns a name's position into a bit of config, so the order of that list
 * decides which bit each feature reads. Every extension test is an ordered if/else chain of
 * Contains, Equals, StartsWith or EndsWith, so the first matching branch wins. onOpen and onClose
 * use getIndex to pick one of the 64 slots in the mod_* arrays created by the constructor, which
 * getStatus in the base class packs into its status block.
 */
using System;

namespace selbeZa
{
    public class appWeltetiaStudio : csiApp
    {
        public override string getVersion()
        {
            // Four-part version string; getCompactVersion in the base class cuts it to "2.0".
            return "2.0.7.2";
        }

        public override int getCode()
        {
            return 121;
        }

        public override string getAppTitle()
        {
            return "WelteTiaStudio 2022";
        }

        /// <summary>
        /// Adds a suffix only for extensions containing "fgn", which includes "prffgn", and only
        /// when exactly one of the two sewer licenses is on. With both on or both off, the plain
        /// title is returned.
        /// </summary>
        public override string getAppTitle(string ext)
        {
            if (ext.Contains("fgn"))
            {
                if (getFlag("Fogne") && !getFlag("Profili fognatura"))
                    return getAppTitle() + " - Fogne";
                if (!getFlag("Fogne") && getFlag("Profili fognatura"))
                    return getAppTitle() + " - Profili fognatura";
            }
 
            return getAppTitle();
        }

        public override long getTestFlags()
        {
            // 2^13 + 2^17 + 2 + 16 = 139282, so bits 13, 17, 1 and 4 are set. getFlag(n) tests bit
            // n-1, so these are the flags for positions 14, 18, 2 and 5 of funzioni. Because bits
            // 13 and 17 lie above 0x1fff, isFree(getTestFlags()) is false.
            return (long)Math.Pow(2,13)+(long)Math.Pow(2,17)+2+16;
        }

        public override bool isFree()
        {
            // 0x1fff is 8191, which covers bits 0 to 12, the bits getFlag reads for positions 1 to
            // 13 of funzioni. A non-negative config with any higher bit set, from position 14
            // onward, is not free. Example: config 4096 (position 13 alone) is free, while 8192
            // (position 14) is not.
            return (config <= 0x1fff);
        }

        public override bool isFree(long flags)
        {
            // Applies the same threshold to a mask supplied by the caller instead of config.
            return (flags <= 0x1fff);
        }
        
        public appWeltetiaStudio()
            : base("WelteTia Studio")
        {
            // Sets bit 0 only, so just getFlag(1), the second entry of funzioni, starts enabled.
            // Every other named feature stays off until config is changed.
            config = 1;
            // Feature names looked up by getFlag(string). A match at position i reads bit i-1 of
            // config, so inserting or reordering entries shifts the bit every later name reads.
            // getFlag(string) only reads a bit for positions above 0, so the entry at position 0
            // never reports true.
            funzioni = new string[] { "StruCalc - Calcolatrice strutturale",
                "HydroCalc - Calcolatrice idraulica",
                "GeoCalc - Calcolatrice geotecnica",
                "TopoCalc - Calcolatrice topografica",
                "ImpCalc - Calcolatrice impiantistica",
                "StudioTools - Strumenti utili per lo studio tecnico",
                "Gare",
                "Analisi prezzi",
                "Chrono",
                "Dicho",
                "P.O.S.",
                "RileDoc",
                "Fulmini",
                "Fogne",
                "Canali",
                "Condotte",
                "Profili acquedotto",
                "Profili fognatura",
                "Legge di pioggia",
                "Condotte interrate",
                "Muri di sostegno in c.a.",
                "Solai in c.a.",
                "Millesimi 3D",
                "Stime 3D",
                "Gestione Studio",
                "Gestione Cantiere",
                "DTM",
                "Reflux",
                "IdroSan",
                "Thermo",
                "Apertura vani",
                "Firestop",
                "Solai in legno",
                "Camini",
                "Gasflux",
                "Capriate in acciaio",
                "Verifiche idrauliche",
                "Blocchi di ancoraggio",
                "Meteor",
                "Progetto stradale",
                "Gestione Impresa",
                "Elektrico",
                "Solai in acciaio",
                "Invarianza",
                "Lamina",
                "Progetto stradale",
                "Profili di corrente",
                "Computo metrico",
                "Curricula",
                "Disegno pozzetti",
                "Carico incendio"
            };
            // One slot per module index from getIndex, whose values stay at or below 51. Each slot
            // holds an open count, a close count, accumulated seconds and the last open time.
            // getStatus writes the first three arrays in that order.
            mod_opened = new ushort[64];
            mod_closed = new ushort[64];
            mod_elapsed = new uint[64];
            // Entries start as DateTime.MinValue, which onClose uses to skip timing for a slot
            // that was never opened.
            mod_start = new DateTime[64];
        }

        public override bool isMultiDomain()
        {
            return true;
        }

        /// <summary>
        /// Core calculators and management modules return true unconditionally, licensed modules
        /// return their getFlag result, test-only modules return bTest, and anything unmatched
        /// returns false. Because most tests are substring matches, an extension is decided by the
        /// first fragment it contains. For example, "studiotools" is tested before "studio", so it
        /// reads the StudioTools license and not Gestione Studio.
        /// </summary>
        public override bool getDomainEnabled(string ext)
        {
            // Exact-match tests (fgn, prffgn, acq, prfacq, def, prf, edi, piano) are used where
            // the fragment also occurs inside other extensions. So "prffgn" skips the "fgn" branch
            // and reaches its own license check.
            if (ext.Contains("hydrocalc"))
                return true;
            else if (ext.Contains("geocalc"))
                return true;
            else if (ext.Contains("solacc"))
                return true;
            else if (ext.Contains("impcalc"))
                return true;
            else if (ext.Contains("strucalc"))
                return true;
            else if (ext.Contains("topocalc"))
                return true;
            else if (ext.Contains("anaprz"))
                return true;
            else if (ext.Contains("dicho"))
                return true;
            else if (ext.Contains("chrono"))
                return true;
            else if (ext.Contains("gara"))
                return true;
            else if (ext.Contains("fulm"))
                return true;
            else if (ext.Contains("pos"))
                return true;
            else if (ext.Contains("computo"))
                return true;
            else if (ext.Contains("sollgn"))
                return getFlag("Solai in legno");
            else if (ext.Equals("fgn"))
                return getFlag("Fogne");
            else if (ext.Equals("prffgn"))
                return getFlag("Profili fognatura");
            else if (ext.Equals("acq"))
                return getFlag("Condotte");
            else if (ext.Equals("prfacq"))
                return getFlag("Profili acquedotto");
            else if (ext.Equals("def"))
                return getFlag("Canali");
            else if (ext.Contains("blanc"))
                return getFlag("Blocchi di ancoraggio");
            else if (ext.Contains("condint"))
                return getFlag("Condotte interrate");
            else if (ext.Contains("inv"))
                return getFlag("Invarianza");
            else if (ext.Contains("lamina"))
                return getFlag("Lamina");
            else if (ext.Contains("pozz"))
                return bTest;
            else if (ext.Contains("dep"))
                return bTest;
            else if (ext.Contains("prfcor"))
                return bTest;
            else if (ext.Contains("carinc"))
                return bTest;
            else if (ext.Equals("prf"))
                return bTest;
            else if (ext.Contains("legpio"))
                return getFlag("Legge di pioggia");
            else if (ext.Contains("depura"))        
                return getFlag("Depura");
            else if (ext.Contains("studiotools"))
                return getFlag("StudioTools");
            else if (ext.Contains("studio"))
                return getFlag("Gestione Studio");
            else if (ext.Contains("muro"))
                return getFlag("Muri di sostegno");
            else if (ext.Contains("dtm"))
                return getFlag("DTM");
            else if (ext.Contains("veridr"))
                return getFlag("Verifiche idrauliche");
            else if (ext.Contains("capriata"))
                return getFlag("Capriate in acciaio");
            else if (ext.Contains("pozz"))
                return getFlag("Disegno pozzetti");
            else if (ext.Contains("cantiere"))
                return getFlag("Gestione Cantiere");
            else if (ext.Contains("impresa"))
                return getFlag("Gestione Impresa");
            else if (ext.Contains("apevani"))
                return getFlag("Apertura vani");
            else if (ext.Contains("strada"))
                return getFlag("Progetto stradale");
            else if (ext.Contains("reflux"))
                return getFlag("Reflux");
            else if (ext.Contains("idrosan"))
                return getFlag("IdroSan");
            else if (ext.Contains("thermo"))
                return getFlag("Thermo");
            else if (ext.Contains("gasflux"))
                return getFlag("Gasflux");
            else if (ext.Contains("camini"))
                return getFlag("Camini");
            else if (ext.Contains("meteor"))
                return getFlag("Meteor");
            else if (ext.Contains("firestop"))
                return getFlag("Firestop");
            else if (ext.Contains("elektrico"))
                return getFlag("Elektrico");
            else if (ext.Contains("solca"))
                return getFlag("Solai in c.a.");
            else if (ext.Contains("stima"))
                return getFlag("Stime 3D");
            else if (ext.Contains("tabmil") || ext.Contains("condo"))
                return getFlag("Millesimi 3D");
            else if (ext.Equals("edi"))
                return (getFlag("Reflux") || getFlag("IdroSan") || getFlag("Thermo"));
            else if (ext.Equals("piano"))
                return false;
            else if (ext.Contains("mapps"))
                return true;
            else if (ext.Contains("ana"))
                return true;
            else if (ext.Contains("btip"))
                return true;
            else if (ext.Contains("tip"))
                return true;
            else if (ext.Contains("prz"))
                return true;
            else if (ext.Contains("comuni"))
                return false;
            else if (ext.Contains("terrain"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Uses exact matches only: the listed extensions are reported as test domains, and every
        /// other string, including an empty one, is not.
        /// </summary>
        public override bool getDomainTest(string ext)
        {
            if (ext.Equals("computo"))
                return true;
            else if (ext.Equals("road"))
                return true;
            else if (ext.Equals("depura"))
                return true;
            else if (ext.Equals("pozz"))
                return true;
            else if (ext.Equals("curricula"))
                return true;
            else if (ext.Equals("pianoman"))
                return true;
            else if (ext.Equals("prfcor"))
                return true;
            else if (ext.Equals("carinc"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the menu group name for an extension, and the first group whose test matches
        /// wins.
        /// </summary>
        public override string getGroup(string ext)
        {
            // The "sol" prefix catches solca, sollgn and solacc. "condint" is caught here before
            // the Gestione test for "condo" is reached. An extension containing "dep" goes to
            // Idraulica unless it also contains "depura", which falls through to Impianti.
            // Extensions that match nothing give "Sconosciuto".
            if (ext.Equals("apevani") || ext.Equals("geocalc") || ext.Equals("strucalc")
                || ext.Equals("capriata") || ext.StartsWith("sol") ||  ext.StartsWith("stru") || ext.StartsWith("muro") 
                || ext.StartsWith("blanc") || ext.StartsWith("condint"))
                return "Strutture,Geotecnica";
            else if (ext.Contains("veridr") || ext.Contains("pozz") || ext.Contains("hydrocalc") || ext.Contains("lamina") || ext.Contains("legpio")
                || ext.Contains("inv") || (ext.Contains("dep") && !ext.Contains("depura")) || ext.Contains("acq") || ext.Contains("fgn") || ext.Contains("def")
                || ext.Contains("prfcor"))
                return "Idraulica";
            else if (ext.Equals("anaprz") || ext.Equals("impresa") || ext.Equals("cantiere") || ext.Contains("studio") || ext.Contains("dicho")
                || ext.Contains("pos") || ext.Contains("gara") || ext.Contains("chrono") || ext.Contains("computo") || ext.Contains("tabmil")
                || ext.Contains("condo") || ext.Contains("stima"))
                return "Gestione";
            else if (ext.Equals("fulm") || ext.Equals("impcalc") || ext.Equals("idrosan") || ext.Equals("meteor") || ext.Contains("reflux")
                || ext.Contains("thermo") || ext.Contains("camini") || ext.Contains("gasflux") || ext.Contains("firestop") || ext.Contains("elektrico")
                || ext.Contains("depura"))
                return "Impianti";
            else if (ext.Equals("dtm") || ext.Equals("road") || ext.Contains("topocalc"))
                return "Topografia,Strade";
            else if (ext.Equals("carinc"))
                return "Antincendio";
            else if (ext.Equals("piano") || ext.Equals("edi") || ext.Equals("terrain"))
                return "Modelli";
            else if (ext.Equals("ana") || ext.Equals("tip") || ext.Equals("prz") || ext.Equals("btip"))
                return "Archivi";
            else
                return "Sconosciuto";
        }

        /// <summary>
        /// Returns an archive mode number for a pair of extension and archive type ("anagrafica",
        /// "tipologie", "prezzi"), or -1 when no mode applies. Example: ("fgn", "tipologie") gives
        /// 3, while ("fgn", "anagrafica") matches no branch and gives -1.
        /// </summary>
        public override int getModeArchivio(string ext, string tipoArchivio)
        {
            if ((ext.Contains("dicho") || ext.Contains("studiotools") || ext.Contains("pos")) && tipoArchivio.Equals("anagrafica"))
                return 1;
            else if ((ext.Contains("strucalc") || ext.Contains("geocalc")) && (tipoArchivio.Equals("tipologie")))
                return 2;
            else if ((ext.Contains("impcalc") || ext.Contains("condint") || ext.Contains("veridr")) && (tipoArchivio.Equals("tipologie")))
                return 1;
            else if ((ext.Contains("fgn") || ext.Contains("acq") || ext.Contains("def")) && (tipoArchivio.Equals("tipologie")))
                return 3;
            else if (ext.Contains("cantiere"))
            {
                // For "cantiere" the mode depends on the archive: "anagrafica" gives 3 and
                // "prezzi" gives 2.
                if (tipoArchivio.Equals("anagrafica"))
                    return 3;
                else if (tipoArchivio.Equals("prezzi"))
                    return 2;
            }
            else if (ext.Contains("studio") || ext.Contains("impresa"))
            {
                // "studio" also matches "studiotools", but a studiotools "anagrafica" request is
                // already answered by the first branch. So only its other archive types reach
                // here, and "prezzi" gives 2.
                if (tipoArchivio.Equals("anagrafica"))
                    return 2;
                else if (tipoArchivio.Equals("prezzi"))
                    return 2;
            }
            else if ((ext.Contains("meteor") || ext.Contains("reflux") || ext.Contains("thermo") || ext.Contains("idrosan")
                || ext.Contains("firestop") || ext.Contains("camini") || ext.Contains("gasflux") || ext.Contains(".dep")) && tipoArchivio.Equals("tipologie"))
                return 1;

            // Reached by every unmatched pair, and by cantiere, studio or impresa with an archive
            // type their blocks do not handle.
            return -1;
        }

        /// <summary>
        /// Keeps two lists of extensions that have a wizard: one when ot_type equals
        /// csiTerritorio.CSI_TYPE and one for every other type. The tests use Contains, so "prffgn"
        /// and "prfacq" match in the same way as "fgn" and "acq".
        /// </summary>
        public override bool existWizard(int ot_type, string ext)
        {
            if (ot_type == csiTerritorio.CSI_TYPE)
            {
                if (ext.Contains("fgn"))
                    return true;
                else if (ext.Contains("acq"))
                    return true;
                else if (ext.Contains("def"))
                    return true;
                else if (ext.Contains("dtm"))
                    return true;
                else if (ext.Contains("terrain"))
                    return true;
                else if (ext.Contains("edi"))
                    return true;
                else
                    return false;
            }
            else
            {
                // Here "dep" also covers any extension containing "depura".
                if (ext.Contains("fgn"))
                    return true;
                else if (ext.Contains("acq"))
                    return true;
                else if (ext.Contains("def"))
                    return true;
                else if (ext.Contains("reflux"))
                    return true;
                else if (ext.Contains("idrosan"))
                    return true;
                else if (ext.Contains("meteor"))
                    return true;
                else if (ext.Contains("thermo"))
                    return true;
                else if (ext.Contains("gasflux"))
                    return true;
                else if (ext.Contains("dep"))
                    return true;
                else if (ext.Contains("camini"))
                    return true;
                else if (ext.Contains("firestop"))
                    return true;
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the main object type code for an extension, and the first match wins. Contains
        /// means "prfacq" also gets 5020, and any extension containing "idr", such as "idrosan" or
        /// "veridr", gets 806.
        /// </summary>
        public override int getTypeMainObject(string ext)
        {
            if (ext.Contains("fgn"))
                return 5000;
            else if (ext.Contains("acq"))
                return 5020;
            else if (ext.Contains("def"))
                return 5017;
            else if (ext.Contains("reflux"))
                return 805;
            else if (ext.Contains("meteor"))
                return 804;
            else if (ext.Contains("idr"))
                return 806;
            else if (ext.Contains("thermo"))
                return 801;
            else if (ext.Contains("gasflux"))
                return 811;
            else if (ext.Contains("camini"))
                return 822;
            else if (ext.Contains("firestop"))
                return 820;
            else if (ext.Contains("edi"))
                return 408;
            // Default for unmatched extensions, the same value the base class returns.
            return 0;
        }

        /// <summary>
        /// Fixed splash resource name and size, replacing the base defaults that are derived from
        /// Name.
        /// </summary>
        public override string getImageName()
        {
            return "WeltetiaStudio_start";
        }

        public override int getImageWidth()
        {
            return 600;
        }

        public override int getImageHeight()
        {  
            return 346;
        }
        /// <summary>
        /// Fixed icon name in place of the "ico" + Name default.
        /// </summary>
        public override string getIconName()
        {
            return "weltetia";
        }
        public override string getDriverName()
        {
            return "Library";
        }
        /// <summary>
        /// Depends only on the named license flag; ext is not consulted. The same holds for the
        /// GIS, advanced CAD export, BIM export, advanced computo and DTM flags below.
        /// </summary>
        public override bool getFlagImportExcel(string ext)
        {
            return getFlag("Importazione da EXCEL");
        }
        public override bool getFlagExportExcel(string ext)
        {
			// Compares exactly with ".computo", including the leading dot, so any other form of
			// the extension returns false.
			if (ext.Equals(".computo"))
				return true;
			else
				return false;
        }
        public override bool getFlagAdvancedImportCAD(string ext)
        {
            // Enabled for extensions containing condo or stima without any license check.
            if (ext.Contains("condo") || ext.Contains("stima"))
                return true;
            else
                return false;
        }
        public override bool getFlagAdvancedExportCAD(string ext)
        {
            return getFlag("Esportazione avanzata verso cad");
        }
        public override bool getFlagImportGIS(string ext)
        {
            return getFlag("Importazione da GIS");
        }
        public override bool getFlagExportGIS(string ext)
        {
            return getFlag("Esportazione verso GIS");
        }
        public override bool getFlagImportBIM(string ext)
        {
            // Always true, whatever the license or extension.
            return true;
        }
        public override bool getFlagExportBIM(string ext)
        {
            return getFlag("Esportazione BIM");
        }
        public override bool getFlagAdvancedComputo(string ext)
        {
            return getFlag("Computo avanzato");
        }
        public override bool getFlagDTM(string ext)
        {
            return getFlag("DTM");
        }
        /// <summary>
        /// Maps an extension to a fixed slot in the mod_* arrays by how it ends. The -1 result
        /// tells onOpen and onClose to skip it.
        /// </summary>
        public override int getIndex(string ext)
        {
            // EndsWith lets dotted or prefixed forms match. The "fgn" and "acq" tests exclude
            // their "prf" forms, so "prfacq" skips slot 15 and returns 16. Invarianza needs the
            // full "invarianza" ending here. Every slot stays below 64, the array length.
            if (ext.EndsWith("strucalc"))
                return 0;
            else if (ext.EndsWith("hydrocalc"))
                return 1;
            else if (ext.EndsWith("geocalc"))
                return 2;
            else if (ext.EndsWith("topocalc"))
                return 3;
            else if (ext.EndsWith("impcalc"))
                return 4;
            else if (ext.EndsWith("studiotools"))
                return 5;
            else if (ext.EndsWith("gara"))
                return 6;
            else if (ext.EndsWith("prz"))
                return 7;
            else if (ext.EndsWith("chrono"))
                return 8;
            else if (ext.EndsWith("dicho"))
                return 9;
            else if (ext.EndsWith("pos"))
                return 10;
            else if (ext.EndsWith("riledoc"))
                return 11;
            else if (ext.EndsWith("fulmini"))
                return 12;
            else if (ext.EndsWith("fgn") && !ext.EndsWith("prffgn"))
                return 13;
            else if (ext.EndsWith("def"))
                return 14;
            else if (ext.EndsWith("acq") && !ext.EndsWith("prfacq"))
                return 15;
            else if (ext.EndsWith("prfacq"))
                return 16;
            else if (ext.EndsWith("prffgn"))
                return 17;
            else if (ext.EndsWith("legpio"))
                return 18;
            else if (ext.EndsWith("condint"))
                return 19;
            else if (ext.EndsWith("muro"))
                return 20;
            else if (ext.EndsWith("solca"))
                return 21;
            else if (ext.EndsWith("condo"))
                return 22;
            else if (ext.EndsWith("stima"))
                return 23;
            else if (ext.EndsWith("studio"))
                return 24;
            else if (ext.EndsWith("cantiere"))
                return 25;
            else if (ext.EndsWith("dtm"))
                return 26;
            else if (ext.EndsWith("reflux"))
                return 27;
            else if (ext.EndsWith("idrosan"))
                return 28;
            else if (ext.EndsWith("thermo"))
                return 29;
            else if (ext.EndsWith("apevani"))
                return 30;
            else if (ext.EndsWith("firestop"))
                return 31;
            else if (ext.EndsWith("sollgn"))
                return 32;
            else if (ext.EndsWith("camini"))
                return 33;
            else if (ext.EndsWith("gasflux"))
                return 34;
            else if (ext.EndsWith("capriata"))
                return 35;
            else if (ext.EndsWith("veridr"))
                return 36;
            else if (ext.EndsWith("blanc"))
                return 37;
            else if (ext.EndsWith("meteor"))
                return 38;
            else if (ext.EndsWith("strada"))
                return 39;
            else if (ext.EndsWith("impresa"))
                return 40;
            else if (ext.EndsWith("elektrico"))
                return 41;
            else if (ext.EndsWith("solacc"))
                return 42;
            else if (ext.EndsWith("invarianza"))
                return 43;
            else if (ext.EndsWith("lamina"))
                return 44;
            else if (ext.EndsWith("prfcor"))
                return 47;
            else if (ext.EndsWith("carinc"))
                return 51;
           // Extensions with no slot are not counted at all.
           return -1;
        }
        /// <summary>
        /// Must run before the matching onClose so that a start time exists for the slot.
        /// </summary>
        public override void onOpen(string ext)
        {
            int index = getIndex(ext);
            if (index != -1)
            {
                // Overwrites the previous start time, so only the most recent open is timed when
                // the slot is closed.
                mod_start[index] = DateTime.Now;
                mod_opened[index]++;
            }
        }

        public override void onClose(string ext)
        {
            int index = getIndex(ext);
            if (index != -1)
            {
                mod_closed[index]++;
                // A slot that was never opened still holds DateTime.MinValue, so it is counted as
                // closed but gets no time added.
                if (mod_start[index] != DateTime.MinValue)
                {
                    TimeSpan span = DateTime.Now.Subtract(mod_start[index]);
                    // Adds whole seconds only: a session lasting 90.7 seconds adds 90.
                    mod_elapsed[index] += (uint)span.TotalSeconds;
                }
            }
        }
    }

}
