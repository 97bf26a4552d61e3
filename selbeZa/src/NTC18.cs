/*
 * Builds coefficient tables and runs three load calculators. Each table has a getTable builder
 * that starts from built-in defaults and replaces them with numbers parsed from a space-, comma-
 * or semicolon-separated string. A matching getData writer emits that string form, and getPrint
 * variants render the table as text. Sisma keeps every input and result in static fields, so its
 * calc must run after ag, Tc_star, suolo and topografia are set, and before Se or Sve is called.
 * Neve and Vento are instance calculators whose calc fills derived fields from their input fields.
 * Vento's pressure methods also read qb, kr, z0 and zmin as left by a prior calc.
 */
using System;
using System.Data;
using System.Globalization;

namespace selbeZa
{
    /// <summary>
    /// The constants below are also used as plain numbers outside the table factors. For example,
    /// 1.50 is read through gamma_c as a soil cap, as a default load value and as table defaults,
    /// so changing either constant shifts those results too.
    /// </summary>
    public static class NTC18
    {
        /// <summary>
        /// Also read by the Ss upper bound for soil C, by the qsk value at or below 200 for Neve
        /// zones 1 and 2, and by several default table entries.
        /// </summary>
        public const double gamma_c = 1.50;
        /// <summary>
        /// Also read as the leading coefficient of Cc for soil E in Sisma.calc.
        /// </summary>
        public const double gamma_s = 1.15;

        #region Tables and Data Management

        public static DataTable getTableTab2_5_I(string data)
        {
            DataTable dataTable = new DataTable("tab2_5_I");
            dataTable.Columns.Add("Descrizione", typeof(string));
            dataTable.Columns.Add("Psi0i", typeof(double));
            dataTable.Columns.Add("Psi1i", typeof(double));
            dataTable.Columns.Add("Psi2i", typeof(double));

            string[] descr = new string[]
            {
                "Categoria A Ambienti ad uso residenziale",          //Categoria ‐ Ambiente U.M.
                "Categoria B Uffici",       //Categoria ‐ Ambiente U.M.
                "Categoria C Ambienti suscettibili di affollamento",          //Categoria ‐ Ambiente U.M.
                "Categoria D Ambienti ad uso commerciale",       //Categoria ‐ Ambiente U.M.
                "Categoria E Biblioteche, archivi, magazzini e ambienti ad uso industriale",       //Categoria ‐ Ambiente U.M.
                "Categoria F Rimesse e parcheggi (per autoveicoli di peso ≤ 30 kN)",       //Categoria ‐ Ambiente U.M.
                "Categoria G Rimesse e parcheggi (per autoveicoli di peso > 30 kN)",       //Categoria ‐ Ambiente U.M.
                "Categoria H - Coperture accessibili per la sola manutenzione",       //Categoria ‐ Ambiente U.M.
                "Categoria I - Coperture praticabili",       //Categoria ‐ Ambiente U.M.
                "Categoria K - Coperture per usi speciali",       //Categoria ‐ Ambiente U.M.
                "Vento",       //Categoria ‐ Ambiente U.M.
                "Neve (a quota ≤ 1000 m s.l.m.)",       //Categoria ‐ Ambiente U.M.
                "Neve (a quota > 1000 m s.l.m.)",       //Categoria ‐ Ambiente U.M.
                "Variazioni termiche"       //Categoria ‐ Ambiente U.M.                               
            };

            // Default factors in the same row order as descr. Parsed input overwrites only the
            // first 12 rows.
            double[,] data2 = new double[14, 3]
            {
                //Psi0j, Psi1j, Psi2j
                { 0.7, 0.5, 0.3 },     //Categoria A
                { 0.7, 0.5, 0.3 },     //Categoria B
                { 0.7, 0.7, 0.6 },     //Categoria C
                { 0.7, 0.7, 0.6 },     //Categoria D
                { 1.0, 0.9, 0.8 },     //Categoria E
                { 0.7, 0.7, 0.6 },     //Categoria F
                { 0.7, 0.5, 0.3 },     //Categoria G
                { 0.0, 0.0, 0.0 },     //Categoria H
                { 0.0, 0.0, 0.0 },     //Categoria I
                { 0.0, 0.0, 0.0 },     //Categoria K
                { 0.6, 0.2, 0.0 },     //Vento
                { 0.5, 0.2, 0.0 },     //Neve (q quota < 1000 m s.l.m.)
                { 0.7, 0.5, 0.2 },     //Neve (a quota > 1000 m s.l.m.)
                { 0.6, 0.5, 0.0 }      //Variazioni termiche
            };

            if (!data.Equals(""))
            {
                // The comma is a separator, so decimals must use a dot. For example, "0,7" becomes
                // the two tokens "0" and "7", which changes the token count.
                string[] ff = data.Split(" ,;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                if ((ff != null) && (ff.Length == 36))
                {
                    // Row i takes tokens (i-1)*3 through (i-1)*3+2. For example, row 2 reads
                    // ff[3], ff[4] and ff[5].
                    for (int i = 1; i <= 12; i++)
                    {
                        //Psi0j, Psi1j, Psi2j
                        data2[i - 1, 0] = Convert.ToDouble(ff[(i - 1) * 3], System.Globalization.CultureInfo.InvariantCulture);
                        data2[i - 1, 1] = Convert.ToDouble(ff[(i - 1) * 3 + 1], System.Globalization.CultureInfo.InvariantCulture);
                        data2[i - 1, 2] = Convert.ToDouble(ff[(i - 1) * 3 + 2], System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                else { return null; }
            }

            // Only the first 12 entries of descr and data2 become table rows.
            for (int i = 1; i <= 12; i++)
            {
                dataTable.Rows.Add(new object[] { descr[i - 1], data2[i - 1, 0], data2[i - 1, 1], data2[i - 1, 2] });
            }

            return dataTable;
        }

        /// <summary>
        /// Writes the three factor columns of the first 12 rows as 36 space-separated
        /// invariant-culture numbers, which is the string format getTableTab2_5_I parses. The table
        /// must have at least 12 rows, or Rows indexing throws.
        /// </summary>
        public static string getDataTab2_5_I(DataTable data)
        {
            string strData = "";

            for (int i = 1; i <= 12; i++)
            {
                strData += Convert.ToString(data.Rows[i - 1][1], System.Globalization.CultureInfo.InvariantCulture) + " " +
                    Convert.ToString(data.Rows[i - 1][2], System.Globalization.CultureInfo.InvariantCulture) + " " +
                    Convert.ToString(data.Rows[i - 1][3], System.Globalization.CultureInfo.InvariantCulture);
                if (i < 12) strData += " ";
            }
            return strData;
        }

        /// <summary>
        /// Builds one line per row in the form "description: a,b,c". Each line ends with a space, a
        /// line feed and a carriage return, in that order.
        /// </summary>
        public static string getPrintTab2_5_I(DataTable data)
        {
            string strData = "";

            for (int i = 1; i <= 12; i++)
                strData += data.Rows[i - 1][0].ToString() + ": " +
                    Convert.ToString(data.Rows[i - 1][1], System.Globalization.CultureInfo.InvariantCulture) + "," +
                    Convert.ToString(data.Rows[i - 1][2], System.Globalization.CultureInfo.InvariantCulture) + "," +
                    Convert.ToString(data.Rows[i - 1][3], System.Globalization.CultureInfo.InvariantCulture) + " \n\r";


            return strData;
        }
        
        /// <summary>
        /// Parses the string and then prints it. The string must be one the parser accepts, because
        /// a rejected string yields a null table.
        /// </summary>
        public static string getPrintTab2_5_I(string data)
        {
            return getPrintTab2_5_I(getTableTab2_5_I(data));
        }


        /// <summary>
        /// Returns three partial factors. An empty string gives the defaults 1.10, 1.10 and 1.50
        /// (from gamma_c). Any other string must split into exactly three invariant-culture
        /// numbers, or the method returns null.
        /// </summary>
        public static DataTable getTableTab2_6_I(string data)
        {
            DataTable dataTable = new DataTable("tab2_6_I");
            dataTable.Columns.Add("Descrizione", typeof(string));
            dataTable.Columns.Add("gamma", typeof(double));

            string[] descr = new string[]
            {
                "Carichi permanenti (gammaG1)"
                ,"Carichi permanenti non strutturali (gammaG2)"
                ,"Carichi variabili (gammaQi)"
            };
            double[] data2 = new double[3]
            {
                1.10
                ,1.10
                ,gamma_c
            };

            if (!data.Equals(""))
            {
                string[] fx = data.Split(" ,;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                if ((fx != null) && (fx.Length == 3))
                {
                    for (int i = 1; i <= 3; i++) { data2[i - 1] = Convert.ToDouble(fx[i - 1], System.Globalization.CultureInfo.InvariantCulture); }
                }
                else { return null; }
            }

            for (int i = 1; i <= 3; i++) dataTable.Rows.Add(new object[] { descr[i - 1], data2[i - 1] });

            return dataTable;
        }

        /// <summary>
        /// Emits the three factor values, space-separated, in the format getTableTab2_6_I parses
        /// back.
        /// </summary>
        public static string getDataTab2_6_I(DataTable data)
        {
            string strData = "";
            for (int i = 1; i <= 3; i++)
            {
                strData += Convert.ToString(data.Rows[i - 1][1], System.Globalization.CultureInfo.InvariantCulture);
                if (i < 3) strData += " ";
            }
            return strData;
        }

        /// <summary>
        /// Builds one "description=value" line per row, each ending with a space, a line feed and a
        /// carriage return.
        /// </summary>
        public static string getPrintTab2_6_I(DataTable data)
        {
            string strData = "";

            for (int i = 1; i <= 3; i++)
                strData += data.Rows[i - 1][0].ToString() + "=" + Convert.ToString(data.Rows[i - 1][1], System.Globalization.CultureInfo.InvariantCulture) + " \n\r";
            
            return strData;
        }
        
        public static string getPrintTab2_6_I(string data)
        {
            return getPrintTab2_6_I(getTableTab2_6_I(data));
        }


        /// <summary>
        /// Returns seven material factors. Unlike the other tables, a non-empty string may supply
        /// from zero to seven numbers, and these replace the defaults from the first row onward.
        /// For example, "1.3 1.4" changes rows 1 and 2 and keeps the other five. More than seven
        /// tokens gives null.
        /// </summary>
        public static DataTable getTableTab4_4_III(string data)
        {
            DataTable dataTable = new DataTable("tab4_4_III");
            DataColumn column = new DataColumn("Descrizione", typeof(string));
            dataTable.Columns.Add(column);
            column = new DataColumn("gammaA", typeof(double));
            dataTable.Columns.Add(column);

            string[] descr = new string[]
            {
                "Legno massiccio (SLU)",
                "Legno Lamellare incollato (SLU)",
                "Pannelli di tavole incollate a strati incrociati (SLU)",
                "Pannelli di particelle o di fibre (SLU)",
                "LVL,compensato,pannelli di scaglie orientate (SLU)",
                "Unioni (SLU)",
                "Combinazioni eccezionali"
            };
            double[] data2 = new double[7]
            {
                gamma_c,
                1.45,
                1.45,
                gamma_c,
                1.40,
                gamma_c,
                1.0
            };

            if (!data.Equals(""))
            {
                string[] fx = data.Split(" ,;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                // A whitespace-only string splits to zero tokens, so this branch passes and all
                // defaults stay.
                if ((fx != null) && (fx.Length <= descr.Length))
                {
                    for (int i = 1; i <= fx.Length; i++) data2[i - 1] = Convert.ToDouble(fx[i - 1], System.Globalization.CultureInfo.InvariantCulture);
                }
                else { return null; }
            }

            for (int i = 1; i <= descr.Length; i++) dataTable.Rows.Add(new object[] { descr[i - 1], data2[i - 1] });

            return dataTable;
        }

        /// <summary>
        /// Writes only rows 1 through 6. Feeding this string back to getTableTab4_4_III therefore
        /// leaves row 7 at its default 1.0.
        /// </summary>
        public static string getDataTab4_4_III(DataTable data)
        {
            string strData = "";

            for (int i = 1; i <= 6; i++)
            {
                strData += Convert.ToString(data.Rows[i - 1][1], System.Globalization.CultureInfo.InvariantCulture);
                if (i < 6) strData += " ";
            }
            return strData;
        }

        /// <summary>
        /// Prints only rows 1 through 6 of the table, one "description=value" line each.
        /// </summary>
        public static string getPrintTab4_4_III(DataTable data)
        {
            string strData = "";
            
            for (int i = 1; i <= 6; i++)
                strData += data.Rows[i - 1][0].ToString() + "=" + Convert.ToString(data.Rows[i - 1][1], System.Globalization.CultureInfo.InvariantCulture) + " \n\r";
           
            return strData;
        }
        
        public static string getPrintTab4_4_III(string data)
        {
            return getPrintTab4_4_III(getTableTab4_4_III(data));
        }

        #endregion

        #region Variabili Comuni a Sisma, Neve, Vento

        public static string[] _ListofTipoLegno = new string[]
        {
            "Massiccio",
            "Lamellare incollato",
            "LVL",
            "Compensato",
            "Pannelli di scaglie orientate (OSB)",
            "Pannelli di particelle (truciolare)",
            "Pannelli di fibre,pannelli duri",
            "Pannelli di fibre,pannelli semiduri",
            "Pannello di fibra di legno,ottenuto per via secca (MDF)" 
        };

        public static string località = "";

        public static string[] _ListofCombinazioniSL = new string[]
        {
            "Quasi permanente",
            "Frequente",
            "Rara",
            "Ultima",
            "Ultima sismica"
        };

        public static string[] _ListofCombinazioniTA = new string[]
        {
            "Tensioni ammissibili"
        };

        public static string[] _ListofTipoAmbiente = new string[]
        {
            "ordinario",
            "aggressivo",
            "molto aggressivo"
        };

        public static string[] _ListofTipoArmatura = new string[]
        {
            "sensibile",
            "poco sensibile"
        };

        public static string[] _ListofClasseServizio = new string[]
        {
            "1: T=20°C U<65%",
            "2: U>85% poche settim.",
            "3: U>85%"
        };

        public static string[] _ListofDurataCarico = new string[]
        {
            "Permanente",
            "Lunga",
            "Media",
            "Breve",
            "Istantanea"
        };

        #endregion

        /// <summary>
        /// Every member is static, so all callers share one set of spectrum inputs and results.
        /// </summary>
        public class Sisma
        {
            public const double const_g = 9.81;

            #region Variabili d'uso pubblico

            /// <summary>
            /// calc compares suolo and topografia against the same literal codes that these lists
            /// hold.
            /// </summary>
            public static string[] _ListofCatSuolo =    { "A", "B", "C", "D", "E" };
            public static string[] _ListofTopografia =  { "T1", "T2", "T3", "T4" };
            public static string[] _ListofTipoCostruzione =
                {
                    "Opere provvisorie",
                    "Opere ordinarie,opere infrastrutturali di ordinaria importanza",
                    "Grandi opere di importanza strategica"
                };
            /// <summary>
            /// getCu maps entries by position. Reordering this list changes which coefficient each
            /// string returns.
            /// </summary>
            public static string[] _ListofClasseUso =
                {
                    "Presenza occasionale di persone",
                    "Normali affollamenti,industrie non pericolose",
                    "Affollamenti significativi,industrie pericolose",
                    "Opere strategiche,industrie molto pericolose"
                };
            /// <summary>
            /// getVPr maps entries by position, from index 0 to index 3.
            /// </summary>
            public static string[] _ListofStatiLimite = { "SLO", "SLD", "SLV", "SLC" };
            public static string[] _ListofTipoStruttura =
                {
                    "Telaio cemento armato",
                    "Telaio acciaio",
                    "Altro"
                };

            public static double ag = 0.15;     //Accelerazione al sito
            public static double Tc_star = 0;   //T*_c funzione di ag e di PVr tab. 3.2.V
            public static string suolo = "A";
            public static string topografia = "T1";
            public static double Ss = 1;        //Tab. 3.2.VI
            public static double St = 1;        //Tab. 3.2.IV
            /// <summary>
            /// The static initializers on this line and the ones below are evaluated once, at type
            /// initialization, from the starting values. Assigning ag or Ss later does not update
            /// them until calc runs.
            /// </summary>
            public static double S = Ss * St;
            public static double eta = 1;       //Smorzamento viscoso
            /// <summary>
            /// calc does not reassign agmax, so it keeps its initial value 0.15·1·1 = 0.15.
            /// </summary>
            public static double agmax = ag * S * eta; //Accelerazione massima orizzontale
            public static double Fo = 2.200;    //Fattore di amplificazione spettro in accelerazione massimo orizzontale
            public static double Cc = 1;        //T*_c funzione di ag e di PVr
            /// <summary>
            /// Starts at 0 because Tc_star starts at 0, which also makes Tb 0.
            /// </summary>
            public static double Tc = Cc * Tc_star; //Tempo di inizio del tratto a velocità costante dello spettro
            public static double Tb = Tc / 3;   //Tc/3
            /// <summary>
            /// With the initial ag this gives 4·0.15/9.81 + 1.6 ≈ 1.661.
            /// </summary>
            public static double Td = 4 * ag / 9.81 + 1.6; //Periodo corrispondente TcSTc  al passaggio dalla zona di accelerazione globale costante, a quella di velocità costante

            public static double Ss_v = 1;      //Coefficiente di amplificazione stratigrafica funzione di S e di ag dell'accelerazioneal sito
            public static double Tc_v = 0.15;   //Tempo di inizio del tratto a velocità costante dello spettro in termini di accelerazione verticale
            public static double Tb_v = 0.05;   //Limite inferiore del periodo dello spettro di progetto in termini di accelerazione verticale
            public static double Td_v = 1.0;    //Periodo di inizio del campo di spostamento costante dello spettro di progetto in termini di accelerazione verticale
            /// <summary>
            /// calc sets this to ag / 9.81.
            /// </summary>
            public static double agg = 0;       //accelerazione della gravità
            public static double amax = ag * S;    //Accelerazione massima
            public static double beta = 0.38;   //amax=beta * ag (SLV) 0.270(quando a g/g < 0.15) o beta=0.30 (quando agg /g > 0.25) (SLD) 0,20 (SLV) 0,31 (SLC) 0,4
            public static double Kh = 1;
            public static double Kv = 1;
            /// <summary>
            /// Written as 1.0/2 so the division is floating point; the integer expression 1/2 would
            /// give 0.
            /// </summary>
            public static double rKvKh = 1.0 / 2;   //Rapporto tra Kv e Kh

            #endregion


            /// <summary>
            /// The steps run in a fixed order. First St comes from topografia, then Ss and Cc from
            /// suolo, and only then the derived S, Tc, Tb, Td, amax, agg, Kh and Kv. An
            /// unrecognised code leaves the previous St, Ss or Cc in place. Example: soil B, ag
            /// 0.15, Fo 2.2 gives Ss = 1.4 − 0.88·0.15/9.81 ≈ 1.387, which is clamped to 1.2. With
            /// Tc_star 0.3, Cc ≈ 1.40, Tc ≈ 0.42 and Tb ≈ 0.14.
            /// </summary>
            public static void calc()
            {
                //D.M. 14/01/08 - 3.2 AZIONE SISMICA-4 Spettri di risposta N.T.C.
                //Integrazioni alla cNTC n Circ 2/10/09 - 3.2.4 - C3.2.4

                // SUOLO
                if (topografia.Equals("T1")) St = 1.0;
                else if (topografia.Equals("T2")) St = 1.2;
                else if (topografia.Equals("T3")) St = 1.3;
                else if (topografia.Equals("T4")) St = 1.4;
                // For soil A, Cc is reset to 1 whatever Tc_star is.
                if (suolo.Equals("A")) { Ss = 1; Cc = 1; }
                else if (suolo.Equals("B")) //suolo B
                {
                    Ss = 1.4 - 0.4 * Fo * ag / const_g;
                    if (Ss < 1.0) Ss = 1.0;
                    if (Ss > 1.2) Ss = 1.2;
                    // The guard avoids Math.Pow(0, negative), which returns positive infinity.
                    // When Tc_star is 0, Cc keeps its previous value, and Tc still becomes 0.
                    if (Tc_star != 0) Cc = 1.1 * Math.Pow(Tc_star, -0.20);
                }
                else if (suolo.Equals("C")) //suolo C
                {
                    Ss = 1.7 - 0.6 * Fo * ag / const_g;
                    if (Ss < 1.0) Ss = 1.0;
                    // Caps Ss at 1.5; the comparison reads the value through gamma_c.
                    if (Ss > (NTC18.gamma_c)) Ss = 1.5;
                    if (Tc_star != 0) Cc = 1.05 * Math.Pow(Tc_star, -0.33);
                }
                else if (suolo.Equals("D")) //suolo D
                {
                    Ss = 2.4 - 1.5 * Fo * ag / const_g;
                    if (Ss < 0.9) Ss = 0.9;
                    if (Ss > 1.8) Ss = 1.8;
                    if (Tc_star != 0) Cc = 1.25 * Math.Pow(Tc_star, -0.5);
                }
                else if (suolo.Equals("E")) //suolo E
                {
                    Ss = 2.0 - 1.1 * Fo * ag / const_g;
                    if (Ss < 1.0) Ss = 1.0;
                    if (Ss > 1.6) Ss = 1.6;
                    if (Tc_star != 0) Cc = gamma_s * Math.Pow(Tc_star, -0.4);
                }
                // Continuing the soil B example with T1: S = 1.2, amax = 0.18, and Kh =
                // 0.18/9.81·0.38 ≈ 0.00697, so Kv ≈ 0.00349.
                S = St * Ss;
                Tc = Cc * Tc_star;
                Tb = Tc / 3.0;
                Td = 4 * ag / 9.81 + 1.6;
                amax = ag * S;
                agg = ag / 9.81;
                Kh = amax / const_g * beta;
                Kv = rKvKh * Kh;
            }

            /// <summary>
            /// Returns a fixed probability for each limit-state code. Any other string returns 0.
            /// </summary>
            public static double getVPr(string StatoLimite)
            {
                if (StatoLimite.Equals(_ListofStatiLimite[0]))
                    return 0.81;
                else if (StatoLimite.Equals(_ListofStatiLimite[1]))
                    return 0.63;
                else if (StatoLimite.Equals(_ListofStatiLimite[2]))
                    return 0.1;
                else if (StatoLimite.Equals(_ListofStatiLimite[3]))
                    return 0.05;
                return 0.0;
            }

            /// <summary>
            /// Returns the coefficient for a use-class description. A string matching no list entry
            /// returns 0.
            /// </summary>
            public static double getCu(string ClasseUso)
            {
                if (ClasseUso.Equals(_ListofClasseUso[0])) return 0.7;
                else if (ClasseUso.Equals(_ListofClasseUso[1])) return 1.0;
                else if (ClasseUso.Equals(_ListofClasseUso[2])) return 1.5;
                else if (ClasseUso.Equals(_ListofClasseUso[3])) return 2.0;
                return 0.0;
            }

            /// <summary>
            /// Computes Tr = −Vr / ln(1 − p). Example: Vr 50, p 0.1 gives −50 / ln 0.9 ≈ 474.6. A p
            /// of 0, which is getVPr's fallback, divides by zero and gives negative infinity.
            /// </summary>
            public static double getTr(double Vr, double p)
            {
                return (-Vr / Math.Log(1.0 - p));
            }

            /// <summary>
            /// A four-branch spectrum built from the state left by calc. At T = 0 it equals ag·S
            /// and rises linearly to the plateau ag·S·eta·Fo at Tb. It then falls as Tc/T up to Td
            /// and as Tc·Td/T² beyond, and each branch joins the next without a jump. With ag 0.15,
            /// S 1.2 and Fo 2.2, the plateau is 0.396.
            /// </summary>
            public static double Se(double T)
            {
                double r = 0;
                if (T < Tb) r = ag * S * eta * Fo * (T / Tb + 1 / (eta * Fo) * (1 - T / Tb));
                else if (T < Tc) r = ag * S * eta * Fo;
                else if (T < Td) r = ag * S * eta * Fo * Tc / T;
                else if (T >= Td) r = ag * S * eta * Fo * Tc * Td / Math.Pow(T, 2);
                return r;
            }

            /// <summary>
            /// A vertical counterpart that uses the fixed periods Tb_v, Tc_v and Td_v and amplifier
            /// Fv = 1.35·Fo·√(ag/g). With ag 0.15, Fv ≈ 0.367 and the plateau is about 0.055 when
            /// Ss_v and St are 1. St comes from the last calc.
            /// </summary>
            public static double Sve(double T)
            {
                double r = 0;
                double Fv = 1.35 * Fo * Math.Pow(ag / const_g, 0.5);
                if (T < Tb_v) r = ag * Ss_v * St * eta * Fv * (T / Tb_v + 1 / (eta * Fv) * (1 - T / Tb_v));
                else if (T < Tc_v) r = ag * Ss_v * St * eta * Fv;
                else if (T < Td_v) r = ag * Ss_v * St * eta * Fv * Tc_v / T;
                else if (T >= Td_v) r = ag * Ss_v * St * eta * Fv * Tc_v * Td_v / Math.Pow(T, 2);
                return r;
            }
        }

        /// <summary>
        /// Each instance computes roof loads from zona (1–4), esp (1–3), altitude a_s and the pitch
        /// angles. Results appear only after calc runs.
        /// </summary>
        public class Neve
        {
            //Neve----------
            public static string[] _ListofZona = 
            { "Zona I - Alpina", "Zona I - Mediterranea", "Zona II", "Zona III" };
            public static string[] _ListofCatEsposizione =
            { "Topografia battuta dai venti", "Topografia normale", "Topografia riparata" };
            public static string[] _ListofTipoCopertura =
            { "a una falda", "a due falde" };

            /// <summary>
            /// Read by calc as 1 to 4. Any other value leaves qsk at its previous value.
            /// </summary>
            public int zona;
            /// <summary>
            /// Read by calc as 1 to 3. The default 0 matches no case, so Ce keeps 1.
            /// </summary>
            public int esp;
            public double a_s;
            public double qsk = 0;
            public double qs = 0;
            public double qs2 = 0;
            public double Ce = 1;       //Coefficiente di esposizione
            public double Ct = 1;       //Coefficiente termico - ATTENZIONE: si suppone che il fattore termico in condizione ec sia=1
            public double alfa = 33;    //Angolo di inclinazione della falda
            public double alfa1 = 33;   //Angolo di inclinazione 1 a due falde
            public double alfa2 = 33;   //Angolo di inclinazione 2 a due falde
            public double mu = 0.8;     //Coefficiente di forma        
            public double mu2 = 0.8;    //Coefficiente di forma        
            public bool bParapetto = false;
            public int copertura = 1;
            public double fqs1 = 0;
            public double fqs2 = 0;
            public double fqs3 = 0;
            public double fqs4 = 0;

            /// <summary>
            /// Only zona is set. esp stays 0, which means calc leaves Ce at 1.
            /// </summary>
            public Neve()
            {
                zona = 1;
            }

            /// <summary>
            /// First qsk is picked from zone and altitude, then Ce from exposure, then the shape
            /// factor from pitch. Example: zone 3 at a_s 500 gives qsk = 0.85·(1 + (500/481)²) ≈
            /// 1.769. The shape factor is 0.8 up to 30°, falls linearly to 0 at 60°, and is forced
            /// to 0.8 by bParapetto. At the default 33° it is 0.72.
            /// </summary>
            public void calc()
            {
                switch (zona)
                {
                    case 1:
                        if (a_s <= 200) qsk = gamma_c; else qsk = 1.39 * (1 + Math.Pow(a_s / 728, 2));
                        break;
                    case 2:
                        if (a_s <= 200) qsk = gamma_c; else qsk = 1.35 * (1 + Math.Pow(a_s / 602, 2));
                        break;
                    case 3:
                        if (a_s <= 200) qsk = 1.00; else qsk = 0.85 * (1 + Math.Pow(a_s / 481, 2));
                        break;
                    case 4:
                        if (a_s <= 200) qsk = 0.6; else qsk = 0.51 * (1 + Math.Pow(a_s / 481, 2));
                        break;
                }

                switch (esp)
                {
                    case 1:
                        Ce = 0.9;
                        break;
                    case 2:
                        Ce = 1;
                        break;
                    case 3:
                        Ce = 1.1;
                        break;
                }

                if (alfa >= 60) mu = 0;
                else if (alfa > 30) mu = 0.8 * (60 - alfa) / 30;
                else mu = 0.8;
                if (bParapetto) mu = 0.8;
                // qs uses the pitch alfa. The field mu is then overwritten with the value for
                // alfa1, so after calc mu does not describe qs.
                qs = mu * qsk * Ce * Ct;

                if (alfa1 >= 60) mu = 0;
                else if (alfa1 > 30) mu = 0.8 * (60 - alfa1) / 30;
                else mu = 0.8;
                if (bParapetto) mu = 0.8;

                if (alfa2 >= 60) mu2 = 0;
                else if (alfa2 > 30) mu2 = 0.8 * (60 - alfa2) / 30;
                else mu2 = 0.8;
                if (bParapetto) mu2 = 0.8;

                // fqs1 and fqs2 are the full loads for the two pitches. fqs3 and fqs4 are half of
                // each.
                fqs1 = mu * qsk * Ce * Ct;
                fqs2 = mu2 * qsk * Ce * Ct;
                fqs3 = 0.5 * (mu * qsk * Ce * Ct);
                fqs4 = 0.5 * (mu2 * qsk * Ce * Ct);
            }
        }

        /// <summary>
        /// Each instance computes reference and peak velocities, reference pressure qb and surface
        /// pressures. The pressure methods depend on fields that calc sets, so calc must run first.
        /// </summary>
        public class Vento
        {
            //Vento----------
            public static string[] _ListofCatEsposizione = { "I", "II", "III", "IV", "V" };
            public static string[] _ListofTipoCopertura = {
                                                             "piana", 
                                                             "a falde" 
                                                         };
            public static string[] _ListofTipoAperture =
            { 
                "costruzione con una parete aperta per meno del 33% della superficie totale", 
                "costruzione con una parete sopravento aperta per non meno del 33% della superficie totale",  
                "costruzione con una parete sottovento o parallela alla direzione del vento aperta per non meno del 33% della superficie totale", 
                "costruzione con due pareti in direzione normale al vento aperte per non meno del 33% della superficie totale" 
            };
            public static string[] _ListofTipoRugosità =
            {
                "A)",
                "B)",
                "C)",
                "D)"
            };

            /// <summary>
            /// Selects vref0, a0 and ka in calc. Values 1 to 9 have cases; any other value keeps
            /// the previous parameters.
            /// </summary>
            public int zona;
            public double vref0;
            public double a0;
            public double vref;
            public double Tr;
            public double dist_costa;
            public int rugosita;
            public double ka;
            public double a_s;
            /// <summary>
            /// Selects kr, z0 and zmin in calc from 1 to 5. Any other value, including 0 from
            /// getCatEsposizione, keeps the previous values.
            /// </summary>
            public int cat_Esp;
            public double kr;
            public double z0;
            public double zmin;
            public double vr;
            public double cev;
            public double vm=0;//velocità media del vento
            public double vp=0;
            public double ct = 1;
            /// <summary>
            /// The density factor used in qb = 0.5·da·vr².
            /// </summary>
            public double da = 1.25;
            public double qb = 0;
            public double cd = 1;
            public int copertura = 0;
            public int aperture = 0;
            public double alfa = 35;
            public double Hcolmo=10;
            public double Hgronda=5;

            /// <summary>
            /// The constructors only set inputs. Derived fields such as vref, vr, kr, z0 and qb
            /// stay zero until calc runs.
            /// </summary>
            public Vento()
            {
                zona = 1;
                Tr = 50;
                a_s = 0;
                cat_Esp = 1;
            }

            public Vento(int zona, double Tr, double a_s, int cat_Esp)
            {
                this.zona = zona;
                this.Tr = Tr;
                this.a_s = a_s;
                this.cat_Esp = cat_Esp;
            }

            /// <summary>
            /// Derives zona from the region name and province code through getZona.
            /// </summary>
            public Vento(string codReg, string prov, double Tr, double a_s, int cat_Esp)
            {
                this.zona = getZona(codReg, prov);
                this.Tr = Tr;
                this.a_s = a_s;
                this.cat_Esp = cat_Esp;
            }

            /// <summary>
            /// Matches the region by prefix, then lets the province code override the result
            /// regardless of region. Example: "Sardegna" with "SS" first gives 5 and then 6. A
            /// region that matches no prefix and a province with no override give 0. A null
            /// argument throws.
            /// </summary>
            public static int getZona(string Reg, string prov)
            {
               int r = 0;
               if (Reg.StartsWith("Lombardia") || Reg.StartsWith("Piemonte") || Reg.StartsWith("Veneto") ||
                   Reg.StartsWith("Friuli") || Reg.StartsWith("Trentino") || Reg.StartsWith("Valle")) r = 1;
               else if (Reg.StartsWith("Emilia")) r = 2;
               else if (Reg.StartsWith("Toscana") ||Reg.StartsWith("Lazio") || Reg.StartsWith("Umbria") ||
                        Reg.StartsWith("Marche")  ||Reg.StartsWith("Abruzzo") || Reg.StartsWith("Molise") ||
                        Reg.StartsWith("Puglia")  ||Reg.StartsWith("Campania") || Reg.StartsWith("Basilicata") ||
                        Reg.StartsWith("Calabria")) r = 3;
               else if (Reg.StartsWith("Sicilia")) r = 4;
               else if (Reg.StartsWith("Sardegna")) r = 5;
               else if (Reg.StartsWith("Liguria")) r = 7;
               if (prov.Equals("TS")) r = 8;
               else if (prov.Equals("RC")) r = 4;
               else if (prov.Equals("CI") || prov.Equals("VS") || prov.Equals("OR") || prov.Equals("SS")) r = 6;
               return r;
            }

            /// <summary>
            /// For zones up to 5, a distance of 2 or less returns 1. Between 2 and 10, the result
            /// depends on rugosita: 1 gives 4, 2 gives 3, 3 gives 3 in zone 5 and 2 otherwise, and
            /// 4 gives 2. Beyond 10, or with any other rugosita, the method falls through to 0.
            /// Zones 6 to 8 return 0, zone 9 returns 1, and all other zones return 0.
            /// </summary>
            public static int getCatEsposizione(int zona, int rugosita, double dist_costa, double a_s)
            {
                if (zona <= 5)
                {
                    //Determinazione della Classe di Rugosità
                    //A)  AREE URBANE IN CUI ALMENO IL 15% DELLA SUPERFICIE E' COPERTO DA
                    //  EDIFICI DI ALTEZZA MEDIA SUPERIORE A 15 M
                    //B)  AREE URBANE, SUBURBANE, INDUSTRIALI E BOSCOSE
                    //C)  AREE CON OSTACOLI DIFFUSI (ALBERI, EDIFICI, MURI, RECINZIONI, ECC...)
                    //    CON ALTEZZA MASSIMA DI 15 M E DISTANZA TRA I SINGOLI OSTACOLI CHE
                    //    NON SUPERI DICIASSETTE VOLTE L'ALTEZZA DEL SINGOLO OSTACOLO;
                    //    AREE CON INSEDIAMENTI DI DENISTA' MEDIA O CON PRESENZA
                    //    SALTUARIA DI OSTACOLI ISOLATI (ALBERI, EDIFICI, MURI, RECINZIONI, ECC...)
                    //D)  AREE PIANE O AMBIENTI MARINI AFFACCIATI SUL MARE PER ALMENO 2 KM
                    //    IN DIREZIONE DEL VENTO PREVALENTE, DISTANTI OLTRE 30 VOLTE L'ALTEZZA
                    //    DELLE COSTRUZIONI O DEGLI OSTACOLI PERPENDICOLARI RISPETTO ALLA
                    //    DIREZIONE DEL VENTO PREVALENTE

                    //Determinazione della Distanza dalla Costa

                    //Determinazione della Categoria Di Esposizione del Sito (Rif. Costruzioni 201)

                    //CATEGORIA  CLASSE DI RUGOSITA'  DISTANZA DALLA COSTA
                    //    II          ( D )             <= 2 KM
                    //    II          ( A , B , C )     <= 10 KM
                    //    III         ( A )             > 10 KM
                    //    III         ( B , C )         species zone 5
                    //    IV          ( B , C )         > 10 KM species zona 5

                    //0: II-A,1: I-D, 2: II-B, 3: II-C, 4: III-A, 5: III-B, 6: III-D

                    if (dist_costa <= 2.0) return 1;
                    else if (dist_costa <= 10.0)
                    {
                        if (rugosita == 1) return 4;
                        else if (rugosita == 2) return 3;
                        else if (rugosita == 3)
                        {
                            if (zona == 5) return 3;
                            return 2;
                        }
                        else if (rugosita == 4) return 2;
                    }
                }
                else
                {
                    if (zona == 6) //III-B zona 10
                    {
                        return 0;
                    }
                    else if (zona == 7 || zona == 8) //III-B zona 11 e 12
                    {
                        return 0;
                    }
                    else if (zona == 9) //III-A zona 13
                    {
                        return 1;
                    }
                }
                return 0;
            }

            /// <summary>
            /// The order matters. The zone parameters set vref, which vr_T reads, and the exposure
            /// parameters must be set before vm_z and vp_z read kr, z0 and zmin. Example: zone 3 at
            /// a_s 700 gives vref = 27 + 0.02·200 = 31. With Tr 50, vr is 31 and qb = 0.5·1.25·31²
            /// ≈ 600.6.
            /// </summary>
            public void calc()
            {
                switch (zona)
                {
                    case 1:
                        vref0 = 25;
                        a0 = 1000;
                        ka = 0.01;
                        break;
                    case 2:
                        vref0 = 25;
                        a0 = 750;
                        ka = 0.015;
                        break;
                    case 3:
                        vref0 = 27;
                        a0 = 500;
                        ka = 0.02;
                        break;
                    case 4:
                        vref0 = 28;
                        a0 = 500;
                        ka = 0.02;
                        break;
                    case 5:
                        vref0 = 28;
                        a0 = 750;
                        ka = 0.015;
                        break;
                    case 6:
                        vref0 = 28;
                        a0 = 500;
                        ka = 0.02;
                        break;
                    case 7:
                        vref0 = 28;
                        a0 = 1000;
                        ka = 0.015;
                        break;
                    case 8:
                        vref0 = 30;
                        a0 = 1500;
                        ka = 0.01;
                        break;
                    case 9:
                        vref0 = 31;
                        a0 = 500;
                        ka = 0.02;
                        break;
                }
                // Below the altitude a0 the base velocity applies. Above it, the velocity grows by
                // ka per unit of altitude.
                if (a_s <= a0) vref = vref0;
                else vref = vref0 + ka * (a_s - a0);
                vr = vr_T(Tr);
                switch (cat_Esp)
                {
                    case 1:
                        kr = 0.17;
                        z0 = 0.01;
                        zmin = 2;
                        break;
                    case 2:
                        kr = 0.19;
                        z0 = 0.05;
                        zmin = 4;
                        break;
                    case 3:
                        kr = 0.20;
                        z0 = 0.1;
                        zmin = 5;
                        break;
                    case 4:
                        kr = 0.22;
                        z0 = 0.3;
                        zmin = 8;
                        break;
                    case 5:
                        kr = 0.23;
                        z0 = 0.7;
                        zmin = 12;
                        break;
                }

                // a_s is raised to at least zmin and then used as the height for vm and vp. The
                // field keeps the raised value, so a later calc also starts from it.
                if (a_s < zmin) a_s = zmin;
                vm = vm_z(a_s);
                vp = vp_z(a_s);

                qb = 0.5 * da * Math.Pow(vr, 2);
            }

            /// <summary>
            /// Normalised so that T = 50 gives 1. At 50, 1 − 1/T equals 0.98 and numerator and
            /// denominator match. T = 100 gives (1.920/1.780)^0.5 ≈ 1.038. T must exceed 1 for the
            /// inner logarithms to be defined.
            /// </summary>
            public double alfar_T(double T)
            {
                double cas = 0.2; double ni1 = 0.5;
                double pTr = 1 / T; //probabilità annuale di supeameto        
                double alfar = 1 - cas * Math.Log(-Math.Log(1 - pTr));
                alfar = alfar / (1 - cas * Math.Log(-Math.Log(0.98)));  // a.1 
                alfar = Math.Pow(alfar, ni1);
                return alfar;
            }

            /// <summary>
            /// Needs z0 from calc; before calc z0 is 0.
            /// </summary>
            public double alfa_z(double z)
            {
                return Math.Log(z / z0);                    // a.5
            }

            public double vr_T(double T)
            {
                return alfar_T(T) * vref;                   // a.3
            }

            /// <summary>
            /// Example: exposure 2 (kr 0.19, z0 0.05), z 10 and vr 25 give 0.19·ln 200·25 ≈ 25.2.
            /// </summary>
            public double vm_z(double z)
            {
                return kr * ct * alfa_z(z) * vr_T(Tr);      // a.4
            }

            /// <summary>
            /// Multiplies the exposure coefficient at z by the reference velocity for Tr.
            /// </summary>
            public double vp_z(double z)
            {
                return cev_z(z) * vr_T(Tr);                 // a.2
            }

            /// <summary>
            /// Heights below zmin use zmin. Example: exposure 2 at z 10 gives 0.0361·5.298·12.298 ≈
            /// 2.352, and at z = zmin = 4 it gives about 1.80.
            /// </summary>
            public double cev_z(double z)
            {
                if (z < zmin) z = zmin;
                return kr * kr * ct * Math.Log(z / (z0)) * (7 + ct * Math.Log(z / z0)); //(cedv IDEM cev)   
            }

            /// <summary>
            /// Ignores z and returns the fixed cd.
            /// </summary>
            public double cdv_z(double z)
            {
                return cd;
            }

            /// <summary>
            /// Like the methods below, it returns qb · cev_z(z) · coefficient · cd. Example: qb
            /// 390.6, cev 2.352 and 0.8 give about 735.
            /// </summary>
            public double peParetiSopraventoEdi_z(double z)
            {
                double cpei = 0.8;
                return qb * cev_z(z) * cpei * cdv_z(z);
            }

            public double peParetiSottoventoEdi_z(double z)
            {
                double cpee = -0.4;
                return qb * cev_z(z) * cpee * cdv_z(z);
            }

            /// <summary>
            /// The coefficient is 0.2 by default, 0.8 for aperture 2 and −0.5 for aperture 3.
            /// </summary>
            public double piParetiSopraventoEdi_z(double z)
            {
                double cpii = 0.2;
                if (aperture == 2) cpii = 0.8;
                else if (aperture == 3) cpii = -0.5;
                return qb * cev_z(z) * cpii * cdv_z(z);
            }

            /// <summary>
            /// The coefficient is 0.2 by default and −0.5 for aperture 2 or 3.
            /// </summary>
            public double piParetiSottoventoEdi_z(double z)
            {
                double cpie = 0.2;
                if (aperture == 2) cpie = -0.5;
                else if (aperture == 3) cpie = -0.5;
                return qb * cev_z(z) * cpie * cdv_z(z);
            }

            /// <summary>
            /// The coefficient is 0.03·alfa − 1, clamped to −0.4 at or below 20° and to 0.8 at or
            /// above 60°. Both limits meet the formula's own values, and the default 35° gives
            /// 0.05.
            /// </summary>
            public double peCoperturaSopraventoEdi_z(double z)
            {
                double coi = 0.03 * alfa - 1;
                if (alfa >= 60) coi = 0.8;
                else if (alfa <= 20) coi = -0.4;
                return qb * cev_z(z) * coi * cdv_z(z);
            }

            public double peCoperturaSottoventoEdi_z(double z)
            {
                double coe = -0.4;
                return qb * cev_z(z) * coe * cdv_z(z);
            }

            public double piCoperturaSopraventoEdi_z(double z)
            {
                double cis = 0.2;
                return qb * cev_z(z) * cis * cdv_z(z);
            }

            public double piCoperturaSottoventoEdi_z(double z)
            {
                double cie = -0.2;
                return qb * cev_z(z) * cie * cdv_z(z);
            }
        }
    }
}
