/*
 * Holds geographic data for one selected municipality and turns Italian administrative codes into
 * region names. The municipality name sits in a static field, so setComune changes it for every
 * caller at once and no instance is needed to read it. The global solar radiation getter combines
 * the direct and diffuse getters. The two static region lookups stand alone and need no prior
 * setup. Both compare strings exactly and case-sensitively, and return a fixed fallback instead of
 * throwing on an unknown code.
 */
using System;

// Classe di acquisizione dei dati geografici

namespace selbeZa
{
  /// <summary>
  /// Classe di acquisizione dei dati geografici
  /// </summary>
  public class GeoData
  {
    public enum tFonteSolare
    { Uni10349, // complemento italiano a Uni10349 : radCPS
      ENEA1994_1999, // ENEA : dati con Cielo_Pieno
      ASHRAEClearSky
    }

    /// <summary>
    /// Static, so a single value is shared by every GeoData instance; it stays null until setComune
    /// is first called, and each later call overwrites the previous name.
    /// </summary>
    public static string Nome;

    public static void setComune(string vNome)
    {
      Nome = vNome;
    }

    public enum tCoordinate
    { WGS84 // latitudine, longitudine in formato WGS84
    }

    public double[] getCoordinate()
    {
      return null;
    } // latMin,lonMin, latMax, lonMax;

    // da letture geografiche
    public double[] getAltitudine() // altMin, altRefer, altMax;
    {
      return null;
    }

    public double[] getTempGiorno()
    {
      return new double[] { 12.0, 3.0, 18.0 };
    } // tgMin, tgRefer, tgMax;

    public double[] getTempMese()
    {
      return new double[12];
    } // (dictionary) tm( (mm, tm)*

    public double getRadSolGm_Diretta() // rsDir
    {
      return 0;
    }

    public double getRadSolGm_Diffusa()
    {
      return 0;
    } // rsRis

    /// <summary>
    /// Radiazione totale al mese [MJ/giorno]
    /// </summary>
    /// <returns></returns>
    public double getRadSolGm_Globale()
    {
      // Global daily radiation is the plain sum of the direct and diffuse components, so 10.0
      // direct plus 4.0 diffuse gives 14.0; any change to either getter flows straight into this
      // total.
      return getRadSolGm_Diretta() + getRadSolGm_Diffusa();
    } // rsTot = rsDir+rsRis

    /// <summary>
    /// Maps a single-letter region code to the region name by testing each letter in turn; J and O
    /// have no branch, so they, lowercase letters and any other string return "Sconosciuta". A null
    /// argument throws NullReferenceException because Equals is called on it.
    /// </summary>
    public static string getITRegionByCode(string codiceReg)
    {
      if (codiceReg.Equals("A")) return "Piemonte"; else
       if (codiceReg.Equals("B")) return "Valle d'Aosta"; else
       if (codiceReg.Equals("C")) return "Lombardia"; else
       if (codiceReg.Equals("D")) return "Veneto"; else
       if (codiceReg.Equals("E")) return "Trentino-Alto Adige"; else
       if (codiceReg.Equals("F")) return "Friuli-Venezia Giulia"; else
       if (codiceReg.Equals("G")) return "Liguria"; else
       if (codiceReg.Equals("H")) return "Emilia-Romagna"; else
       if (codiceReg.Equals("I")) return "Toscana"; else
       if (codiceReg.Equals("K")) return "Marche"; else
       if (codiceReg.Equals("L")) return "Umbria"; else
       if (codiceReg.Equals("M")) return "Lazio"; else
       if (codiceReg.Equals("N")) return "Abruzzo"; else
       if (codiceReg.Equals("P")) return "Molise"; else
       if (codiceReg.Equals("Q")) return "Campania"; else
       if (codiceReg.Equals("R")) return "Puglia"; else
       if (codiceReg.Equals("S")) return "Basilicata"; else
       if (codiceReg.Equals("T")) return "Calabria"; else
       if (codiceReg.Equals("U")) return "Sicilia"; else
       if (codiceReg.Equals("V")) return "Sardegna"; else
        return "Sconosciuta";
    } // getITRegionDescription

    /// <summary>
    /// Maps a two-letter province abbreviation to its region name with an ordinal, case-sensitive
    /// match, so "MB" gives "Lombardia" while "mb" falls through every branch and returns an empty
    /// string. Unlike getITRegionByCode, an unknown value yields "" rather than "Sconosciuta", so
    /// callers must check for the right failure value. A null argument throws
    /// NullReferenceException.
    /// </summary>
    public static string getITRegionByProv(string prov)
    {
      // Branches run top to bottom and the first list holding the value wins; no abbreviation
      // appears in two lists, so reordering changes only how many comparisons run, not the result.
      if (prov.Equals("NA") || prov.Equals("BN") || prov.Equals("SA") || prov.Equals("CE") || prov.Equals("AV")) return "Campania"; else
       if (prov.Equals("MT") || prov.Equals("PZ")) return "Basilicata"; else
       if (prov.Equals("CZ") || prov.Equals("CS") || prov.Equals("KR") || prov.Equals("RC") || prov.Equals("VV")) return "Calabria"; else
       if (prov.Equals("CH") || prov.Equals("AQ") || prov.Equals("PE") || prov.Equals("TE")) return "Abruzzo"; else
       if (prov.Equals("BO") || prov.Equals("FE") || prov.Equals("FC") || prov.Equals("MO") || prov.Equals("PR") || prov.Equals("PC") || prov.Equals("RA") || prov.Equals("RE") || prov.Equals("RN")) return "Emilia-Romagna"; else
       if (prov.Equals("GO") || prov.Equals("PN") || prov.Equals("TS") || prov.Equals("UD")) return "Friuli-Venezia Giulia"; else
       if (prov.Equals("FR") || prov.Equals("LT") || prov.Equals("RI") || prov.Equals("RM") || prov.Equals("VT")) return "Lazio"; else
       if (prov.Equals("GE") || prov.Equals("IM") || prov.Equals("SP") || prov.Equals("SV")) return "Liguria"; else
       if (prov.Equals("BG") || prov.Equals("BS") || prov.Equals("CO") || prov.Equals("CR") || prov.Equals("LC") || prov.Equals("LO") || prov.Equals("MN") || prov.Equals("MI") || prov.Equals("MB") || prov.Equals("PV") || prov.Equals("SO") || prov.Equals("VA")) return "Lombardia"; else
       if (prov.Equals("AN") || prov.Equals("AP") || prov.Equals("FM") || prov.Equals("MC") || prov.Equals("PU")) return "Marche"; else
       if (prov.Equals("CB") || prov.Equals("IS")) return "Molise"; else
       if (prov.Equals("AL") || prov.Equals("AT") || prov.Equals("BI") || prov.Equals("CN") || prov.Equals("NO") || prov.Equals("TO") || prov.Equals("VB") || prov.Equals("VC")) return "Piemonte"; else
       if (prov.Equals("BA") || prov.Equals("BT") || prov.Equals("BR") || prov.Equals("FG") || prov.Equals("LE") || prov.Equals("TA")) return "Puglia"; else
       if (prov.Equals("CA") || prov.Equals("CI") || prov.Equals("VS") || prov.Equals("NU") || prov.Equals("OG") || prov.Equals("OT") || prov.Equals("OR") || prov.Equals("SS")) return "Sardegna"; else
       if (prov.Equals("AG") || prov.Equals("CL") || prov.Equals("CT") || prov.Equals("EN") || prov.Equals("ME") || prov.Equals("PA") || prov.Equals("RG") || prov.Equals("SR") || prov.Equals("TP")) return "Sicilia"; else
       if (prov.Equals("AR") || prov.Equals("FI") || prov.Equals("GR") || prov.Equals("LI") || prov.Equals("LU") || prov.Equals("MS") || prov.Equals("PI") || prov.Equals("PT") || prov.Equals("PO") || prov.Equals("SI")) return "Toscana"; else
       if (prov.Equals("BZ") || prov.Equals("TN")) return "Trentino-Alto Adige"; else
       if (prov.Equals("PG") || prov.Equals("TR")) return "Umbria"; else
       if (prov.Equals("AO")) return "Valle d'Aosta"; else
       if (prov.Equals("BL") || prov.Equals("PD") || prov.Equals("RO") || prov.Equals("TV") || prov.Equals("VE") || prov.Equals("VR") || prov.Equals("VI")) return "Veneto"; else
        return "";
    } // getITRegionByProv
  } // GeoData
} // selbeZa
