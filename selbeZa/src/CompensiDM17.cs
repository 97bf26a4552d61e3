/*
 * Provides static lookup tables and formulas for fee parameters. calcP turns an amount into a base
 * percentage. The complexity grade of a work comes from _tabZ1, matched by position against the
 * rows of _Opere. Partial percentages for a service and category come from the fixed grid _tabZ2,
 * or from banded rate strings in _tabZ2v that calcParamXPerc evaluates. calcMaxPercSpese gives an
 * expense percentage that falls as the amount grows. The lookups depend on parallel arrays kept in
 * the same order, and getDestinazione and getOpera narrow a category to its destinations and a
 * destination to its works.
 */
using System;
using selbeZa.core;
using static selbeZa.core.ExtMath;

namespace selbeZa
{
  public class CompensiDM17
  {
    /// <summary>
    /// Computes p = 0.03 + 10 / importo^0.4, so the result falls toward 0.03 as importo grows; for
    /// importo = 1,000,000, importo^0.4 = 10^2.4 ≈ 251.19 and p ≈ 0.03 + 0.0398 = 0.0698. An
    /// importo of 0 makes Math.Pow return 0 and the double division yield positive infinity, and a
    /// negative importo makes Math.Pow return NaN.
    /// </summary>
    public static double calcP(double importo)
    {
      // formula definita in DM 17
      double p = 0.03 + 10 / Math.Pow(importo, 0.4);
      return p;
    }

    /// <summary>
    /// Looks up the work in _Opere and returns the grade stored at the same position in _tabZ1. The
    /// code treats indexOf's result as a 1-based position, so it reads element i - 1. Both arrays
    /// hold 61 entries in matching order, and a result outside 1.._tabZ1.Length gives 0.
    /// </summary>
    public static double getGradoComplessità(string opera)
    {
      int i = ExtStrings.indexOf(opera, _Opere, 2);
      if (i > 0 && i <= _tabZ1.Length)
        return _tabZ1[i - 1];
      else
        return 0;
    }

    /// <summary>
    /// Reads a fixed percentage from _tabZ2, with the row taken from the position of the service in
    /// _SingolePrestazioni and the column from the position of the category in _Categorie. Both
    /// positions are 1-based, so the code subtracts one from each. For example, "Qa002" with
    /// "TERRITORIO E URBANISTICA" gives i = 2 and k = 10, which reads _tabZ2[1, 9] = 0.001.
    /// </summary>
    public static double getPercentualeParziale(string prestazione, string categoria)
    {
      int i = ExtStrings.indexOf(prestazione, _SingolePrestazioni);
      int k = ExtStrings.indexOf(categoria, _Categorie);
      // A service or category that is not found gives a position of 0 or less, and the method then
      // returns 0. A return of 0 therefore cannot be told apart from a cell of the grid that holds
      // 0.
      if (i > 0 && k > 0 && i <= _tabZ2.Length)
        return _tabZ2[i - 1, k - 1];
      else
        return 0;
    }


    /// <summary>
    /// Scans _tabZ2v from top to bottom and returns the rate string of the first row whose category
    /// code and service code both equal the arguments exactly. String.Equals here is case-sensitive
    /// and ordinal. If no row matches, the method returns the empty string, which callers check
    /// before parsing.
    /// </summary>
    public static string getTabZV(string codeCat, string prestazione)
    {
      for (int i = 1; i <= _tabZ2v.GetLength(0); i++)
        if (_tabZ2v[i - 1, 0].Equals(codeCat) && _tabZ2v[i - 1, 1].Equals(prestazione))
          return _tabZ2v[i - 1, 2];
      return "";
    }

    /// <summary>
    /// Evaluates a banded schedule written as "x1|p1|x2|p2|...|xn|pn". Each band from the previous
    /// threshold up to x is charged at its own rate p, and the amount above the last threshold that
    /// was passed is charged at the rate of the band where parametro stops. For
    /// "15000|0.005|50000|0.003|50000|0.001" and parametro = 60000, the result is 15000·0.005 +
    /// 35000·0.003 + 10000·0.001 = 75 + 105 + 10 = 190.
    /// </summary>
    public static double calcParamXPerc(string criterio, double parametro)
    {
      double importo = 0;
      string[] tabR = criterio.Split('|');
      int kr = tabR.Length;
      double prev = 0;
      for (int j = 1; j <= kr; j += 2)
      {
        double x_val = Convert.ToDouble(tabR[j - 1]);
        // The condition j < kr - 1 is false for the final pair, so the final pair always ends in
        // the else branch. Its threshold is never compared: its rate applies to everything above
        // prev. As a result the loop always ends through the break.
        if (parametro >= x_val && j < kr - 1)
        {
          double p = Convert.ToDouble(tabR[j]);
          importo += (x_val - prev) * p;
          prev = x_val;
        }
        else
        {
          // This branch is reached either when parametro lies below the current threshold or when
          // the final pair is reached. It adds only the part of parametro above prev; for example,
          // parametro = 10000 with the schedule above stops here at once and gives 10000 · 0.005 =
          // 50.
          double p = Convert.ToDouble(tabR[j]);
          importo += (parametro - prev) * p;
          break;
        }
      }

      return importo;
    }
    /// <summary>
    /// Computes an average rate from a banded schedule instead of the fixed grid. The i and k guard
    /// is the same as in the two-argument overload. The category position is then mapped to its
    /// short code, which is needed because _tabZ2v rows are keyed by code and not by full name.
    /// </summary>
    public static double getPercentualeParziale(string prestazione, string categoria, double parametro)
    {
      int i = ExtStrings.indexOf(prestazione, _SingolePrestazioni);
      int k = ExtStrings.indexOf(categoria, _Categorie);

      if (i > 0 && k > 0 && i <= _tabZ2.Length)
      {
        // _CategorieCode and _Categorie are in the same order, so position k - 1 turns "TERRITORIO
        // E URBANISTICA" (k = 10) into "U".
        string codeCat = _CategorieCode[k - 1];
        string critTab = getTabZV(codeCat, prestazione);
        // A service and category pair with no row in _tabZ2v returns 0. This holds even when
        // _tabZ2 has a nonzero cell for the same pair.
        if (!critTab.Equals(""))
        {
          double importo = calcParamXPerc(critTab, parametro);
          // Dividing the banded amount by parametro gives its effective average rate; "Qa001" with
          // "U" and parametro = 60000 gives 190 / 60000 ≈ 0.003167. A parametro of 0 makes the
          // amount 0 and the double division 0 / 0 give NaN.
          return importo / parametro;
        }
        else return 0;
      }
      else return 0;
    }

    /// <summary>
    /// Maps a category name to a 1-based range of positions in _Destinazioni. The ten ranges (1–8,
    /// 9, 10–11, 12–13, 14–17, 18–20, 21–23, 24–26, 27–32, 33–35) cover positions 1 to 35 without
    /// gaps or overlaps. An unrecognised name returns an empty array.
    /// </summary>
    public static string[] getDestinazione(string categoria)
    {
      int da = 0;
      int a = 0;
      if (categoria.Equals("EDILIZIA"))
      {
        da = 1;
        a = 8;
      }
      else if (categoria.Equals("STRUTTURE (A)"))
      {
        da = 9;
        a = 9;
      }
      else if (categoria.Equals("STRUTTURE (B)"))
      {
        da = 10;
        a = 11;
      }
      else if (categoria.Equals("IMPIANTI (A)"))
      {
        da = 12;
        a = 13;
      }
      else if (categoria.Equals("IMPIANTI (B)"))
      {
        da = 14;
        a = 17;
      }
      else if (categoria.Contains("MOBILITA"))
      {
        da = 18;
        a = 20;
      }
      else if (categoria.Equals("IDRAULICA"))
      {
        da = 21;
        a = 23;
      }
      else if (categoria.Contains("INFORMAZIONE"))
      {
        da = 24;
        a = 26;
      }
      else if (categoria.StartsWith("PAESAGGIO"))
      {
        da = 27;
        a = 32;
      }
      else if (categoria.StartsWith("TERRITORIO"))
      {
        da = 33;
        a = 35;
      }
      // da and a are always set together, so this test only tells whether one of the branches
      // matched.
      if (da != 0 && a != 0)
        return ExtStrings.sublist(_Destinazioni, da, a);
      else
        return new string[0];
    }

    /// <summary>
    /// Turns a destination into its group of works. The destination's position in _Destinazioni
    /// selects the code of the first work in the group and the number n of consecutive works, and
    /// that slice of _Opere is returned. The switch covers all 35 positions. For any other position
    /// codice keeps its initial value and n stays 0.
    /// </summary>
    public static string[] getOpera(string destinazione)
    {
      string codice = "";
      int n = 0;
      switch (ExtStrings.indexOf(destinazione, _Destinazioni))
      {
        case 1: codice = "E.01"; n = 2; break;
        case 2: codice = "E.03"; n = 2; break;
        case 3: codice = "E.05"; n = 3; break;
        case 4: codice = "E.08"; n = 3; break;
        case 5: codice = "E.11"; n = 3; break;
        case 6: codice = "E.14"; n = 3; break;
        case 7: codice = "E.17"; n = 3; break;
        case 8: codice = "E.20"; n = 3; break;
        case 9: codice = "S.01"; n = 2; break;
        case 10: codice = "S.03"; n = 2; break;
        case 11: codice = "S.05"; n = 2; break;
        case 12: codice = "IA.01"; n = 2; break;
        case 13: codice = "IA.03"; n = 2; break;
        case 14: codice = "IB.04"; n = 2; break;
        case 15: codice = "IB.06"; n = 2; break;
        case 16: codice = "IB.08"; n = 3; break;
        case 17: codice = "IB.11"; n = 2; break;
        case 18: codice = "V.01"; n = 1; break;
        case 19: codice = "V.02"; n = 1; break;
        case 20: codice = "V.03"; n = 1; break;
        case 21: codice = "D.01"; n = 1; break;
        case 22: codice = "D.02"; n = 2; break;
        case 23: codice = "D.04"; n = 2; break;
        case 24: codice = "T.01"; n = 1; break;
        case 25: codice = "T.02"; n = 1; break;
        case 26: codice = "T.03"; n = 1; break;
        case 27: codice = "P.01"; n = 1; break;
        case 28: codice = "P.02"; n = 1; break;
        case 29: codice = "P.03"; n = 1; break;
        case 30: codice = "P.04"; n = 1; break;
        case 31: codice = "P.05"; n = 1; break;
        case 32: codice = "P.06"; n = 1; break;
        case 33: codice = "U.01"; n = 1; break;
        case 34: codice = "U.02"; n = 1; break;
        case 35: codice = "U.03"; n = 1; break;
      }
      // Locates the first code in _Opere; for "Residenza" (position 3), codice = "E.05" and n = 3.
      // If E.05 is reported as row 5, then a = 5 + 3 - 1 = 7, which spans E.05 through E.07. A
      // group is only correct while its rows in _Opere stay next to each other.
      int da = ExtStrings.indexOf(codice, _Opere, 1);
      int a = da + n - 1;
      if (da != 0 && a != 0)
        return ExtStrings.sublist(_Opere, 2, da, a);
      else
        return new string[0];
    }

    /// <summary>
    /// Short category codes in the same order as _Categorie. They key the rows of _tabZ2v through
    /// getPercentualeParziale's k - 1 index.
    /// </summary>
    public static string[] _CategorieCode = new string[]{
      "E","S.A", "S.B", "I.A","I.B",
      "V", "D", "T", "P", "U"};

    /// <summary>
    /// Ten category names. Their order fixes the 1-based k used for _CategorieCode and for the
    /// columns of _tabZ2, and the exact spellings are what getDestinazione tests with Equals,
    /// Contains or StartsWith.
    /// </summary>
    public static string[] _Categorie = new string[]{
      "EDILIZIA","STRUTTURE (A)", "STRUTTURE (B)", "IMPIANTI (A)","IMPIANTI (B)",
      "INFRASTRUTTURE PER LA MOBILITA'", "IDRAULICA", "TECNOLOGIE DELL'INFORMAZIONE E COMUNICAZIONE", "PAESAGGIO,AMBIENTE,NATURALIZZAZIONE,AGRICOLTURA E FORESTE,SICUREZZA ALIMENTARE", "TERRITORIO E URBANISTICA" };

    /// <summary>
    /// The 35 destinations, grouped by category in the order the position ranges in getDestinazione
    /// and the switch cases in getOpera expect. Inserting or removing an entry shifts every later
    /// position in both methods.
    /// </summary>
    public static string[] _Destinazioni = new string[] {
      "Insediamenti Produttivi Agricoltura-Industria-Artigianato",
      "Industria Alberghiera,Turismo e Commercio e Servizi per la Mobilità",
      "Residenza",
      "Sanità,Istruzione,Ricerca",
      "Cultura,Vita sociale,Sport,Culto",
      "Sedi amministrative,giudiziarie delle forze dell'ordine",
      "Arredi,Forniture,Aree esterne pertinenziali allestite",
      "Edifici e manufatti esistenti",
      "Strutture,opere infrastrutturali puntuali,verifiche non soggette ad azioni sismiche",
      "Strutture,opere infrastrutturali puntuali",
      "Strutture speciali",
      "Impianti meccanici a fluido a servizio delle costruzioni",
      "Impianti elettrici e speciali a servizio delle costruzioni - Singole apparecchiature per laboratori e impianti pilota",
      "Impianti industriali - Impianti pilota e impianti di depurazione con ridotte problematiche tecniche - Discariche inerti",
      "Impianti industriali - Impianti pilota e impianti di depurazione complessi - Discariche con trattamenti e termovalorizzatori",
      "Opere elettriche per reti di trasmissione e distribuzione energia e segnali - Laboratori con ridotte problematiche tecniche",
      "Impianti per la produzione di energia - Laboratori complessi",
      "Manutenzioni",
      "Viabilità ordinaria",
      "Viabilità speciale",
      "Navigazione",
      "Opere di bonifica e derivazioni",
      "Acquedotti e fognature",
      "Sistemi informativi",
      "Sistemi e reti di telecomunicazione",
      "Sistemi elettronici e di automazione",
      "Interventi di sistemazione naturalistica o paesaggistica", 
      "Interventi del verde e opere per attività ricreativa o sportiva", 
      "Interventi recupero, riqualificazione ambientale", 
      "Interventi di sfruttamento di cave o torbiere",
      "Interventi di miglioramento e qualificazione della filiera forestale",
      "Interventi di miglioramento fondiario agrario e rurale - Interventi di pianificazione alimentare",
      "Interventi per la valorizzazione delle filiere produttive e agroalimentari - Interventi di controllo - Vigilanza alimentare",
      "Interventi per la valorizzazione della filiera naturalistica e faunistica",
      "Pianificazione"
    };

    /// <summary>
    /// The 61 work codes, in the same order as the first column of _Opere.
    /// </summary>
    public static string[] _OpereCode = new string[]{
      /*EDILIZIA*/
      "E.01", "E.02", "E.03", "E.04", "E.05", "E.06", "E.07", "E.08", "E.09", "E.10",
      "E.11", "E.12", "E.13", "E.14", "E.15", "E.16", "E.17", "E.18", "E.19", "E.20",
      "E.21", "E.22",
      /*STRUTTURE (A)*/
      "S.01", "S.02",
      /*STRUTTURE (B)*/
      "S.03", "S.04", "S.05", "S.06",
      /*IMPIANTI (A)*/
      "IA.01", "IA.02", "IA.03", "IA.04", 
      /*IMPIANTI (B)*/
      "IB.04", "IB.05", "IB.06", "IB.07", "IB.08", "IB.09", "IB.10", "IB.11","IB.12",
      /*MOBILITA'*/"V.01", "V.02", "V.03",
      /*IDRAULICA*/ "D.01", "D.02", "D.03", "D.04", "D.05",
      /*INFORMAZIONE E COMUNICAZIONE*/"T.01", "T.02", "T.03",
      /*PAESAGGIO*/ "P.01", "P.02", "P.03", "P.04", "P.05", "P.06",
      /*TERRITORIO E URBANISTICA*/ "U.01", "U.02", "U.03"
    };

    /// <summary>
    /// Sixty-one rows of work code and description, grouped by category. A row's position is the
    /// index used for _tabZ1 in getGradoComplessità. getOpera relies on each destination's works
    /// sitting in consecutive rows.
    /// </summary>
    public static string[,] _Opere = new string[,]{
    /*EDILIZIA*/
      {"E.01", "Edifici rurali con correti tecnici semplici"},
      {"E.02", "Edifici rurali con correti tecnici complessi"},
      {"E.03", "Ostelli,Pensioni"},
      {"E.04", "Alberghi,Villaggi turistici"},
      {"E.05", "Edifici semplici"},
      {"E.06", "Edilizia residenziale privata e pubblica"},
      {"E.07", "Edifici residenziali di tipo pregiato"},
      {"E.08", "Sede Azienda Sanitaria"},
      {"E.09", "Scuole secondarie"},
      {"E.10", "Poliambulatori"},
      {"E.11", "Padiglioni provvisori per esposizioni"},
      {"E.12", "Aree ed attrezzature per lo sport all'aperto"},
      {"E.13", "Biblioteca,Cinema,Teatro"},
      {"E.14", "Edifici provvisori"},
      {"E.15", "Caserme" },
      {"E.16", "Sedi ed Uffici di Società ed Enti"},
      {"E.17", "Verde"},
      {"E.18", "Arredamenti con elementi acquistati dal mercato"},
      {"E.19", "Arredamenti con elementi singolari"},
      {"E.20", "Interventi di manutenzione straordinaria,ristrutturazione"},
      {"E.21", "Interventi di manutenzione straordinaria,restauro"},
      {"E.22", "Interventi di manutenzione,restauro"},
      /*STRUTTURE (A)*/
      {"S.01", "Strutture o parti di strutture in cemento armato"},
      {"S.02", "Strutture o parti di strutture in muratura"},
      /*STRUTTURE (B)*/
      {"S.03","Strutture o parti di strutture in cemento armato"},
      {"S.04","Strutture o parti di strutture in muratura"},
      {"S.05","Dighe,Conche"},
      {"S.06","Opere strutturali di notevole importanza costruttiva"},
      /*IMPIANTI (A)*/
      {"IA.01","Impianti per l'approvvigionamento"},
      {"IA.02","Impianti di riscaldamento"},
      {"IA.03","Impianti elettrici in genere di tipo semplice"},
      {"IA.04","Impianti elettrici in genere di tipo complesso"},
      /*IMPIANTI (B)*/
      {"IB.04","Depositi e discariche senza trattamento dei rifiuti"},
      {"IB.05","Impianti per le industrie molitorie,cartarie,alimentari,delle fibre tessili naturali,del legno,del cuoio e simili"},
      {"IB.06","Impianti della industria chimica inorganica"},
      {"IB.07","Impianti precedenti con complessità particolarmente rilevante o rischi e problematiche ambientali molto rilevanti"},
      {"IB.08","Impianti di linee e reti per trasmissioni e distribuzione di energia elettrica,telegrafia,telefonia"},
      {"IB.09","Centrali idroelettriche ordinarie"},
      {"IB.10","Impianti termoelettrici"},
      {"IB.11","Campi fotovoltaici-Parchi eolici"},
      {"IB.12","Micro centrali idroelettriche"},
      /*MOBILITA'*/
      {"V.01","Interventi di manutenzione su viabilità ordinaria"},
      {"V.02","Strade,linee tramviarie,ferrovie,strade ferrate,di tipo ordinario - Piste ciclabili"},
      {"V.03","Strade,linee tramviarie,ferrovie,strade ferrate,con particolari difficoltà di studio - Impianti teleferici e funicolari - Piste aeroportuali e simili"},
      /*IDRAULICA*/
      {"D.01","Opere di navigazione interna e portuali"},
      {"D.02","Bonifiche ed irrigazioni a deflusso naturale,sistemazione di corsi d'acqua e di bacini montani"},
      {"D.03","Bonifiche ed irrigazioni con sollevamento meccanico di acqua - Derivazioni d'acqua per forza motrice e produzione di energia elettrica"},
      {"D.04","Impianti per provvista,condotta,distribuzione d'acqua semplici - Fognature urbane semplici - Condotte subacquee, metanodotti e gasdotti, di tipo ordinario"},
      {"D.05","Impianti per provvista,condotta,distribuzione d'acqua - Fognature urbane - Condotte subacquee, metanodotti e gasdotti, con problemi tecnici di tipo speciale"},
      /*INFORMAZIONE E COMUNICAZIONE*/
      {"T.01","Sistemi informativi"},
      {"T.02","Reti locali e geografiche"},
      {"T.03","Elettronica Industriale Sistemi a controllo numerico,Sistemi di automazione,Robotica"},
      /*PAESAGGIO*/
      {"P.01","Opere relative alla sistemazione di ecosistemi naturali o naturalizzati"},
      {"P.02","Opere a verde sia su piccola scala o grande scala"},
      {"P.03","Opere di riqualificazione e risanamento di ambiti naturali"},
      {"P.04","Opere di utilizzazione di bacini estrattivi a parete o a fossa"},
      {"P.05","Opere di assetto ed utilizzazione forestale"},
      {"P.06","Opere di intervento per la realizzazione di infrastrutture e di miglioramento dell'assetto rurale"},
      /*TERRITORIO E URBANISTICA*/
      {"U.01","Opere ed infrastrutture complesse"},
      {"U.02","Interventi di valorizzazione degli ambiti naturali sia di tipo vegetazionale che faunistico"},
      {"U.03","Strumenti di pianificazione generale ed attuativa e di pianificazione di settore"}
   };

    /// <summary>
    /// The complexity grades, 61 values read by position against the rows of _Opere. The group
    /// labels in the comments mark spans of the array, and adding or removing a value shifts every
    /// later grade onto a different work.
    /// </summary>
    public static double[] _tabZ1 = new double[]{ /*EDIFICI-1*/
      0.65,0.95,0.95,1.20,0.65,
    /*EDIFICI-2*/0.95,
      1.20,
      0.95,
      1.15,1.20,
      0.95,1.15,1.20,
      0.65,
      0.95,
      1.20,
    /*EDIFICI-3*/0.65,
      0.95,
      1.20,
      0.95,
    /*EDIFICI-4*/1.20,
      1.55,
    /*STR-A*/0.70,0.50,
    /*STR-B*/0.95,0.90,1.05,1.15,
    /*IMP-A*/0.75,0.85,
    /*IMP-B*/1.15,1.30,
      0.55,
      0.70,
    /*IMP-B*/0.70,0.75,0.50,0.60,0.75,0.90,1.00,
    /*V*/0.45,0.75,0.65,
    /*D*/0.45,0.55,0.65,0.80,0.95,
    /*T*/0.70,1.20,0.85,
    /*P*/0.85,0.85,0.85,0.85,0.85,0.85,
    /*U*/0.90,0.95,1.00
    };

    public static string[] _Prestazioni = new string[]{
      "Pianificazione e programmazione", "Attività propedeutica alla progettazione", "Progettazione", "Direzione esecutiva", "Verifiche e collaudi" };

    /// <summary>
    /// The 95 service codes, whose 1-based positions select the rows of _tabZ2 in
    /// getPercentualeParziale. The same code strings are used as the second key of _tabZ2v.
    /// </summary>
    public static string[] _SingolePrestazioni = new string[]{
      "Qa001", "Qa002", "Qa003", "Qa004", "Qa005", "Qa006", "Qa007",
      "QaI01", "QaI02", "QaI03",
      "QaII01", "QaII02", "QaII03",
      "QaIII01", "QaIII02", "QaIII03",
      "QaIV01",
      "QbI01", "QbI02", "QbI03", "QbI04", "QbI05", "QbI06", "QbI07", "QbI08", "QbI09", "QbI10",
      "QbI11", "QbI12", "QbI13", "QbI14", "QbI15", "QbI16", "QbI17", "QbI18", "QbI19", "QbI20",
      "QbII01", "QbII02", "QbII03", "QbII04", "QbII05", "QbII06", "QbII07", "QbII08", "QbII09", "QbII10",
      "QbII11", "QbII12", "QbII13", "QbII14", "QbII15", "QbII16", "QbII17", "QbII18", "QbII19", "QbII20",
      "QbII21", "QbII22", "QbII23", "QbII24", "QbII25", "QbII26", "QbII27",
      "QbIII01", "QbIII02", "QbIII03", "QbIII04", "QbIII05", "QbIII06", "QbIII07", "QbIII08", "QbIII09", "QbIII10",
      "QbIII11",
      "QcI01", "QcI02", "QcI03", "QcI04", "QcI05", "QcI06", "QcI07", "QcI08", "QcI09", "QcI10",
      "QcI11", "QcI12", "QcI13",
      "QdI01", "QdI02", "QdI03", "QdI04", "QdI05",
      "QeI01", "QeI02" };

    /// <summary>
    /// Rows of category code, service code and banded rate string for calcParamXPerc. In each
    /// string the final threshold repeats the one before it and serves only to pair with the rate
    /// for the rest of the amount. The two-field strings such as "500000|0.060|500000|0.120" mean a
    /// single band followed by a higher rate above 500000.
    /// </summary>
    public static string[,] _tabZ2v = new string[,]{
      {"U", "Qa001", "15000|0.005|50000|0.003|50000|0.001"},
      {"P", "Qa002", "15000|0.001|50000|0.0005|50000|0.0001"},
      {"U", "Qa002", "15000|0.001|50000|0.0005|50000|0.0001"},
      {"P", "Qa006", "7500000|0.026|15000000|0.016|15000000|0.010"},
      {"U", "Qa006", "7500000|0.036|15000000|0.028|15000000|0.020"},
      {"P", "Qa007", "4000000|0.018|10000000|0.012|10000000|0.008"},
      {"U", "Qa007", "4000000|0.018|10000000|0.012|10000000|0.008"},

      {"E", "QbI11", "250000|0.039|500000|0.010|1000000|0.013|2500000|0.018|10000000|0.022|10000000|0.021"},
      {"S.A", "QbI11", "250000|0.039|500000|0.010|1000000|0.013|2500000|0.018|10000000|0.022|10000000|0.021"},
      {"S.B", "QbI11", "250000|0.053|500000|0.048|1000000|0.044|2500000|0.042|10000000|0.027|10000000|0.025"},
      {"I.A", "QbI11", "250000|0.039|500000|0.010|1000000|0.013|2500000|0.018|10000000|0.022|10000000|0.021"},
      {"I.B", "QbI11", "250000|0.039|500000|0.010|1000000|0.013|2500000|0.018|10000000|0.022|10000000|0.021"},
      {"V", "QbI11", "250000|0.068|500000|0.058|1000000|0.047|2500000|0.034|10000000|0.019|10000000|0.018"},
      {"D", "QbI11", "250000|0.053|500000|0.048|1000000|0.044|2500000|0.042|10000000|0.027|10000000|0.025"},
      {"P", "QbI11", "250000|0.053|500000|0.048|1000000|0.044|2500000|0.042|10000000|0.027|10000000|0.025"},

      {"E", "QbI17", "5000000|0.030|20000000|0.015|20000000|0.005"},
      {"S.A", "QbI17", "5000000|0.035|20000000|0.020|20000000|0.008"},
      {"S.B", "QbI17", "5000000|0.035|20000000|0.020|20000000|0.008"},
      {"I.A", "QbI17", "5000000|0.030|20000000|0.015|20000000|0.005"},
      {"I.B", "QbI17", "5000000|0.030|20000000|0.015|20000000|0.005"},
      {"V", "QbI17", "5000000|0.035|20000000|0.020|20000000|0.008"},
      {"D", "QbI17", "5000000|0.035|20000000|0.020|20000000|0.008"},
      {"T", "QbI17", "5000000|0.030|20000000|0.015|20000000|0.005"},
      {"P", "QbI17", "5000000|0.035|20000000|0.020|20000000|0.008"},

      {"E", "QbI18", "5000000|0.018|20000000|0.008|20000000|0.004"},
      {"S.A", "QbI18", "5000000|0.020|20000000|0.010|20000000|0.005"},
      {"S.B", "QbI18", "5000000|0.020|20000000|0.010|20000000|0.005"},
      {"I.A", "QbI18", "5000000|0.018|20000000|0.008|20000000|0.004"},
      {"I.B", "QbI18", "5000000|0.018|20000000|0.008|20000000|0.004"},
      {"V", "QbI18", "5000000|0.020|20000000|0.010|20000000|0.005"},
      {"D", "QbI18", "5000000|0.020|20000000|0.010|20000000|0.005"},
      {"T", "QbI18", "5000000|0.018|20000000|0.008|20000000|0.004"},
      {"P", "QbI18", "5000000|0.020|20000000|0.010|20000000|0.005"},

      {"E", "QbII13", "250000|0.064|500000|0.019|1000000|0.021|2500000|0.029|10000000|0.038|10000000|0.028"},
      {"S.A", "QbII13", "250000|0.064|500000|0.019|1000000|0.021|2500000|0.029|10000000|0.038|10000000|0.028"},
      {"S.B", "QbII13", "250000|0.133|500000|0.107|1000000|0.096|2500000|0.079|10000000|0.054|10000000|0.035"},
      {"I.A", "QbII13", "250000|0.064|500000|0.019|1000000|0.021|2500000|0.029|10000000|0.038|10000000|0.028"},
      {"I.B", "QbII13", "250000|0.064|500000|0.019|1000000|0.021|2500000|0.029|10000000|0.038|10000000|0.028"},
      {"V", "QbII13", "250000|0.145|500000|0.114|1000000|0.070|2500000|0.035|10000000|0.020|10000000|0.018"},
      {"D", "QbII13", "250000|0.133|500000|0.107|1000000|0.096|2500000|0.079|10000000|0.054|10000000|0.035"},
      {"P", "QbII13", "250000|0.133|500000|0.107|1000000|0.096|2500000|0.079|10000000|0.054|10000000|0.035"},

      {"E", "QbII24", "5000000|0.090|20000000|0.045|20000000|0.015"},
      {"S.A", "QbII24", "5000000|0.100|20000000|0.060|20000000|0.025"},
      {"S.B", "QbII24", "5000000|0.100|20000000|0.060|20000000|0.025"},
      {"I.A", "QbII24", "5000000|0.090|20000000|0.045|20000000|0.015"},
      {"I.B", "QbII24", "5000000|0.090|20000000|0.045|20000000|0.015"},
      {"V", "QbII24", "5000000|0.100|20000000|0.060|20000000|0.025"},
      {"D", "QbII24", "5000000|0.100|20000000|0.060|20000000|0.025"},
      {"T", "QbII24", "5000000|0.090|20000000|0.045|20000000|0.015"},
      {"P", "QbII24", "5000000|0.100|20000000|0.060|20000000|0.025"},

      {"E", "QbII25", "5000000|0.018|20000000|0.008|20000000|0.004"},
      {"S.A", "QbII25", "5000000|0.020|20000000|0.010|20000000|0.005"},
      {"S.B", "QbII25", "5000000|0.020|20000000|0.010|20000000|0.005"},
      {"I.A", "QbII25", "5000000|0.018|20000000|0.008|20000000|0.004"},
      {"I.B", "QbII25", "5000000|0.018|20000000|0.008|20000000|0.004"},
      {"V", "QbII25", "5000000|0.020|20000000|0.010|20000000|0.005"},
      {"D", "QbII25", "5000000|0.020|20000000|0.010|20000000|0.005"},
      {"T", "QbII25", "5000000|0.018|20000000|0.008|20000000|0.004"},
      {"P", "QbII25", "5000000|0.020|20000000|0.010|20000000|0.005"},

      {"E", "QcI05", "250000|0.039|500000|0.010|1000000|0.013|2500000|0.018|10000000|0.022|10000000|0.021"},
      {"S.A", "QcI05", "250000|0.039|500000|0.010|1000000|0.013|2500000|0.018|10000000|0.022|10000000|0.021"},
      {"S.B", "QcI05", "250000|0.095|500000|0.081|1000000|0.071|2500000|0.052|10000000|0.042|10000000|0.030"},
      {"I.A", "QcI05", "250000|0.039|500000|0.010|1000000|0.013|2500000|0.018|10000000|0.022|10000000|0.021"},
      {"I.B", "QcI05", "250000|0.039|500000|0.010|1000000|0.013|2500000|0.018|10000000|0.022|10000000|0.021"},
      {"V", "QcI05", "250000|0.127|500000|0.110|1000000|0.077|2500000|0.029|10000000|0.019|10000000|0.018"},
      {"D", "QcI05", "250000|0.095|500000|0.081|1000000|0.071|2500000|0.052|10000000|0.042|10000000|0.030"},
      {"P", "QcI05", "250000|0.095|500000|0.081|1000000|0.071|2500000|0.052|10000000|0.042|10000000|0.030"},

      {"E", "QcI09", "500000|0.060|500000|0.120"},
      {"S.A", "QcI09", "500000|0.060|500000|0.120"},
      {"S.B", "QcI09", "500000|0.060|500000|0.120"},
      {"I.A", "QcI09", "500000|0.045|500000|0.090"},
      {"I.B", "QcI09", "500000|0.045|500000|0.090"},
      {"V", "QcI09", "500000|0.045|500000|0.090"},
      {"D", "QcI09", "500000|0.045|500000|0.090"},
      {"T", "QcI09", "500000|0.045|500000|0.090"},
      {"P", "QcI09", "500000|0.045|500000|0.090"},

      {"E", "QcI10", "500000|0.045|500000|0.090"},
      {"S.A", "QcI10", "500000|0.045|500000|0.090"},
      {"S.B", "QcI10", "500000|0.045|500000|0.090"},
      {"I.A", "QcI10", "500000|0.035|500000|0.070"},
      {"I.B", "QcI10", "500000|0.035|500000|0.070"},
      {"V", "QcI10", "500000|0.035|500000|0.070"},
      {"D", "QcI10", "500000|0.035|500000|0.070"},
      {"T", "QcI10", "500000|0.035|500000|0.070"},
      {"P", "QcI10", "500000|0.035|500000|0.070"}
    };

    /// <summary>
    /// A grid of 95 rows by 10 columns. Rows follow _SingolePrestazioni and columns follow
    /// _Categorie, and the trailing comments number the rows from 1. A 0 cell yields the same 0
    /// that a failed lookup yields.
    /// </summary>
    public static double[,] _tabZ2 = new double[,]{
{0,0,0,0,0,0,0,0,0,.005 }, //1 Qa001
{0,0,0,0,0,0,0,0,.001,.001 }, //2 Qa002
{0,0,0,0,0,0,0,0,.005,.005 }, //3
{0,0,0,0,0,0,0,0,.030,0 }, //4
{0,0,0,0,0,0,0,0,.003,.003 }, //5
{0,0,0,0,0,0,0,0,.026,.036 }, //6
{0,0,0,0,0,0,0,0,.018,.018 }, //7
{.045,.045,.045,.045,.045,.040,.035,.050,.040,0 },  //8
{.090,.090,.090,.090,.090,.080,.070,.100,.080,0 },  //9
{.020,.020,.020,.020,.020,.020,.020,.020,.020,0 },  //10
{.040,.040,.040,.040,.040,.040,.040,.040,.040,0 },  //11
{.080,.080,.080,.080,.080,.080,.080,.080,.090,0 },  //12
{.160,.160,.160,.160,.160,.160,.160,.160,.160,0 },  //13
{0,0,0,0,0,0,0,0,.020,.0003 },  //14
{0,0,0,0,0,0,0,0,.015,.00025 },  //15
{0,0,0,0,0,0,0,0,.025,.03 },  //16
{0,0,0,0,0,0,.005,.005,.005,.0015 },  //17
{.09,.09,.09,.09,.09,.08,.07,.10,.08,0 },  //18
{.01,.01,.01,.01,.01,.01,.01,.01,.01,0 },  //19
{.02,.02,.02,.02,.02,.02,.02,0,.02,0 },  //20
{.03,.03,.03,.03,.03,.03,.03,.03,.03,0 },  //21
{.07,.07,.07,.07,.07,.07,.07,.07,.07,0 },  //22
{.03,.03,.03,.03,.03,.03,.03,0,.03,0 },  //23
{.015,.015,.015,.015,.015,.015,.015,0,.015,0 },  //24
{.015,.015,.015,.015,.015,.015,.015,0,.015,0 },  //25
{.015,.015,.015,.015,.015,.015,.015,0,.015,0 },  //26
{.015,.015,.015,.015,.015,.015,.015,0,.015,.015 },  //27
{.039,.039,.053 ,.039,.039,.068,.053,0,.053,0 }, //28
{.020,.020,.020 ,.020,.020,.020,.020,.020,.020,0 }, //29
{.0300,.0300,.0300,.0100,.0100,.0300,.0100,0,.0300,0 }, //30
{.030,.030,.030,.030,.030,0,0,0,0,0 },  //31
{.005,.005,.005,.005,.005,0,0,0,0,0 },  //32
{.010,.010,.010,.010,.010,.010,.010,.010,.010,0 },  //33
{.030,.035,.035,.030,.030,.035,.035,.030,.035,0 },  //34
{.018,.020,.020,.018,.018,.020,.020,.018,.020,0 },  //35
{.010,.010,.010,.010,.010,.010,.010,.010,.010,0.01 },  //36
{.060,.060,.060,.060,.060,.060,.060,.060,.060,0 },  //37
{.230,.180,.180,.160,.200,.220,.180,.250,.180,0 },  //38
{.040,.040,.040,.040,.040,0,0,0,0,0 },  //39
{.010,.010,.010,.010,.010,.010,.010,.010,.010,0 },  //40
{.040,.040,.040,.040,.040,.040,.040,0,.040,0 },  //41
{.070,.040,.040,.070,.070,.060,.050,.050,.050,0 },  //42
{.030,.030,.030,.010,.010,.030,.010,0,.030,0 },  //43
{.020,.020,.020,.020,.020,.020,.020,.020,.020,0 },  //44
{.070,.070,.070,.080,.080,.070,.070,.070,.070,0 },  //45
{.060,.060,.060,.060,.060,.060,.060,0,.060,0 },  //46
{.030,.030,.030,.030,.030,.030,.030,0,.030,0 },  //47
{.030,.030,.030,.030,.030,.030,.030,0,.030,0 },  //48
{.030,.030,.030,.030,.030,.030,.030,0,.030,0 },  //49
{.064,.064,.133,.064,.064,.145,.133,0,.133,0 },  //50
{0   , .09,.090  ,0   ,0   ,0   ,0 ,0,0   ,0 },   //51
{0   , .12,.120  ,0   ,0   ,0   ,0 ,0,0   ,0 },   //52
{0   , .18,.180  ,0   ,0   ,0   ,0 ,0,0   ,0 },   //53
{.050,.050,.050,.050,.050,.050,.050,.050,.050,0 },  //54
{.060,.060,.060,.060,.060,0,0,0,0,0 }, //55
{.020,.020,.020,.020,.020,.020,.020,.020,.020,0 }, //56
{.020,.020,.020,.020,.020,.020,0,0,0,0 }, //57
{.030,.030,.030,.030,.030,0,0,0,0,0 }, //58
{.020,.020,.020,.020,.020,0,0,0,0,0 }, //59
{.010,.010,.010,.010,.010,.010,.010,.010,.010,0 }, //60
{.090,.100,.100,.090,.090,.100,.100,.090,.100,0 }, //61
{.018,.020,.020,.018,.018,.020,.020,.018,.020,0 }, //62
{.010,.010,.010,.010,.010,.010,.010,.010,.010,0 }, //63
{.013,.013,.013,.013,.013,.013,.013,.013,.013,0 }, //64
{.070,.120,.120,.150,.040,.040,.110,.050,.040,0 }, //65
{.130,.130,.130,.050,.050,.080,.050,.100,.080,0 }, //66
{.040,.030,.030,.050,.050,.030,.040,.030,.030,0 }, //67
{.020,.020,.020,.020,.020,.020,.020,.020,.020,0 }, //68
{.020,.025,.025,.030,.030,.030,.020,.020,.030,0 }, //69
{.030,.030,.030,.030,.030,.030,.030,.030,.030,0 }, //70
{.100,.100,.100,.100,.100,.100,.100,.100,.100,0 }, //71
{.100,.100,.100,.100,.100,.100,.100,.100,.100,0 }, //72
{.130,.130,.130,.130,.130,.130,.130,.130,.130,0 }, //73
{.040,.040,.040,.040,.040,.040,.040,.040,.040,0 }, //74
{.010,.010,.010,.010,.010,.010,.010,.010,.010,0 }, //75
{.320,.380,.380,.320,.450,.420,.420,.350,.110,0 }, //76
{.030,.020,.020,.030,.030,.030,.040,.030,.030,0 }, //77
{.020,.020,.020,.020,.020,.020,.020,.020,.020,0 }, //78
{.020,.020,.020,.020,.020,.020,.020,.020,.020,0 }, //79
{.039,.039,.095,.039,.039,.127,.095,0,.095,0 }, //80
{.060,.060,.060,.060,.060,.060,.060,.060,.060,0 }, //81
{.140,.090,.090,.150,.150,.120,.120,.110,.120,0 }, //82
{.410,.430,.430,.320,.320,.420,.340,.400,.320,0 }, //83
{.060,.060,.060,.045,.045,.045,.045,.045,.045,0 }, //84
{.045,.045,.045,.035,.035,.035,.035,.035,.035,0 }, //85
{.040,.040,.040,.040,.040,.040,.040,.040,.040,0 }, //86
{.250,.250,.250,.250,.250,.250,.250,.250,.250,0 }, //87
{.040,.040,.040,.040,.040,.040,.040,.040,.040,0 }, //88
{.080,.080,.080,.080,.080,.080,.080,.080,.080,0 }, //89
{.020,.020,.020,.020,.020,.020,.020,.020,.020,0 }, //90
{0,.22,.22,0,0,0,0,0,0,0 }, //91
{0,0,0,.18,.18,0,.18,0,0,0 }, //92
{.030,.030,.030,.030,.030,0,0,0,0,0 }, //93
{0,0,0,0,0,0,0,0,.002,.0015 }, //94
{0,0,0,0,0,0,0,0,.022,0 } //95
    };

    /// <summary>
    /// Returns 0.25 up to an amount of 1,000,000 and 0.10 from 25,000,000 upward. In between it
    /// delegates to Interpolazione with the two endpoints; under a straight-line interpolation,
    /// 13,000,000 would give 0.175.
    /// </summary>
    public static double calcMaxPercSpese(double Importo)
    {
      double a = 0.1;
      double b = 0.25;
      double c = 1000000;
      double d = 25000000;
      if (Importo <= c)
        return b;
      else if (Importo >= d)
        return a;
      else
      {
        // The reference points and the values are added in matching order, so c pairs with b and d
        // pairs with a.
        Interpolazione i = new Interpolazione();
        i.rifs.Add(c);
        i.rifs.Add(d);
        i.values.Add(b);
        i.values.Add(a);
        return i.interpolaLIN(Importo);
      }
    }
  }
}
