/*
 * NTC08 supplies built-in defaults for three tables of the Italian building code: combination
 * coefficients, partial load factors and timber material factors. It also holds a few label lists.
 * Each table has a pair of methods. getTable* builds a DataTable from a string of
 * invariant-culture numbers separated by spaces, commas or semicolons, or uses the defaults when
 * the string is empty. getData* writes the numeric column back as a space-separated string that
 * the matching getTable* parses again.
 */
using System;
using System.Data;
using System.Globalization;

namespace selbeZa
{
    // Norme Tecniche per le Costruzioni D.M. 14/01/2008: the tables and lists that the wall and floor projects still read
    // (same layout as NTC18, so that the data strings of the two pass from one to the other)
    public static class NTC08
    {
        /// <summary>
        /// These defaults fill the three rows of Tab. 2.6.I when no data string is given.
        /// </summary>
        public const double gamma_G1 = 1.30;
        public const double gamma_G2 = 1.50;
        public const double gamma_Q = 1.50;

        #region Tables and Data Management

        // Tab. 2.5.I - Valori dei coefficienti di combinazione
        public static DataTable getTableTab2_5_I(string data)
        {
            DataTable dataTable = new DataTable("tab2_5_I");
            // getDataTab2_5_I reads columns by index 1 to 3, so the three Psi columns must stay in
            // this order after the description.
            dataTable.Columns.Add("Descrizione", typeof(string));
            dataTable.Columns.Add("Psi0i", typeof(double));
            dataTable.Columns.Add("Psi1i", typeof(double));
            dataTable.Columns.Add("Psi2i", typeof(double));

            string[] descr = new string[]
            {
                "Categoria A Ambienti ad uso residenziale",
                "Categoria B Uffici",
                "Categoria C Ambienti suscettibili di affollamento",
                "Categoria D Ambienti ad uso commerciale",
                "Categoria E Biblioteche, archivi, magazzini e ambienti ad uso industriale",
                "Categoria F Rimesse e parcheggi (per autoveicoli di peso ≤ 30 kN)",
                "Categoria G Rimesse e parcheggi (per autoveicoli di peso > 30 kN)",
                "Categoria H Coperture",
                "Vento",
                "Neve (a quota ≤ 1000 m s.l.m.)",
                "Neve (a quota > 1000 m s.l.m.)",
                "Variazioni termiche"
            };

            // Row i of this array belongs to descr[i], and its columns hold Psi0, Psi1 and Psi2 in
            // that order.
            double[,] data2 = new double[12, 3]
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
                { 0.6, 0.2, 0.0 },     //Vento
                { 0.5, 0.2, 0.0 },     //Neve (a quota <= 1000 m s.l.m.)
                { 0.7, 0.5, 0.2 },     //Neve (a quota > 1000 m s.l.m.)
                { 0.6, 0.5, 0.0 }      //Variazioni termiche
            };

            // An empty string keeps the defaults above. The string itself must not be null,
            // because Equals is called on it.
            if (!data.Equals(""))
            {
                // Empty entries are dropped, so "0.7, 0.5" gives two tokens. A decimal comma such
                // as "0,7" would split into "0" and "7".
                string[] ff = data.Split(" ,;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                // Exactly 36 tokens are needed, 12 rows times 3 values. Any other count returns
                // null rather than a partly filled table.
                if ((ff != null) && (ff.Length == 36))
                {
                    for (int i = 1; i <= 12; i++)
                    {
                        data2[i - 1, 0] = Convert.ToDouble(ff[(i - 1) * 3], CultureInfo.InvariantCulture);
                        data2[i - 1, 1] = Convert.ToDouble(ff[(i - 1) * 3 + 1], CultureInfo.InvariantCulture);
                        data2[i - 1, 2] = Convert.ToDouble(ff[(i - 1) * 3 + 2], CultureInfo.InvariantCulture);
                    }
                }
                else { return null; }
            }

            for (int i = 1; i <= 12; i++)
                dataTable.Rows.Add(new object[] { descr[i - 1], data2[i - 1, 0], data2[i - 1, 1], data2[i - 1, 2] });

            return dataTable;
        }

        /// <summary>
        /// The table must have at least 12 rows. The method writes the three Psi values of each row
        /// in row order, which gives the 36 tokens that getTableTab2_5_I expects.
        /// </summary>
        public static string getDataTab2_5_I(DataTable data)
        {
            string strData = "";

            for (int i = 1; i <= 12; i++)
            {
                strData += Convert.ToString(data.Rows[i - 1][1], CultureInfo.InvariantCulture) + " " +
                    Convert.ToString(data.Rows[i - 1][2], CultureInfo.InvariantCulture) + " " +
                    Convert.ToString(data.Rows[i - 1][3], CultureInfo.InvariantCulture);
                // The separator goes only between values, so the string has no trailing space.
                if (i < 12) strData += " ";
            }
            return strData;
        }

        // Tab. 2.6.I - Coefficienti parziali per le azioni nelle verifiche SLU (colonna A1 STR, sfavorevoli)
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
            double[] data2 = new double[3] { gamma_G1, gamma_G2, gamma_Q };

            if (!data.Equals(""))
            {
                string[] fx = data.Split(" ,;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                // This table is all or nothing: exactly three tokens replace all three defaults,
                // and any other count returns null.
                if ((fx != null) && (fx.Length == 3))
                {
                    for (int i = 1; i <= 3; i++) data2[i - 1] = Convert.ToDouble(fx[i - 1], CultureInfo.InvariantCulture);
                }
                else { return null; }
            }

            for (int i = 1; i <= 3; i++) dataTable.Rows.Add(new object[] { descr[i - 1], data2[i - 1] });

            return dataTable;
        }

        /// <summary>
        /// This writes the first three values of column 1, which is the inverse of
        /// getTableTab2_6_I.
        /// </summary>
        public static string getDataTab2_6_I(DataTable data)
        {
            string strData = "";
            for (int i = 1; i <= 3; i++)
            {
                strData += Convert.ToString(data.Rows[i - 1][1], CultureInfo.InvariantCulture);
                if (i < 3) strData += " ";
            }
            return strData;
        }

        // Tab. 4.4.III - Coefficienti parziali gammaM per le proprietà dei materiali (legno)
        public static DataTable getTableTab4_4_III(string data)
        {
            DataTable dataTable = new DataTable("tab4_4_III");
            dataTable.Columns.Add("Descrizione", typeof(string));
            dataTable.Columns.Add("gammaA", typeof(double));

            string[] descr = new string[]
            {
                "Legno massiccio (SLU)",
                "Legno Lamellare incollato (SLU)",
                "Pannelli di particelle o di fibre (SLU)",
                "LVL,compensato,pannelli di scaglie orientate (SLU)",
                "Unioni (SLU)",
                "Combinazioni eccezionali"
            };
            // These are the defaults, in the same order as descr; the last one is for exceptional
            // combinations.
            double[] data2 = new double[6] { 1.50, 1.45, 1.50, 1.40, 1.50, 1.0 };

            if (!data.Equals(""))
            {
                string[] fx = data.Split(" ,;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                // Up to six tokens are accepted, and they overwrite only the leading rows. For
                // example, "1.4 1.35" sets the first two rows and leaves 1.50, 1.40, 1.50 and 1.0
                // for the rest. A non-empty string with no tokens keeps every default, and more
                // than six tokens returns null.
                if ((fx != null) && (fx.Length <= descr.Length))
                {
                    for (int i = 1; i <= fx.Length; i++) data2[i - 1] = Convert.ToDouble(fx[i - 1], CultureInfo.InvariantCulture);
                }
                else { return null; }
            }

            for (int i = 1; i <= descr.Length; i++) dataTable.Rows.Add(new object[] { descr[i - 1], data2[i - 1] });

            return dataTable;
        }

        // the SLU values (all rows but the last, the exceptional combinations)
        public static string getDataTab4_4_III(DataTable data)
        {
            string strData = "";
            // With the six rows built above, n is 5, so the last row is never written and keeps
            // its default of 1.0 when the string is read back. An empty table gives n = -1, and
            // the method returns "".
            int n = data.Rows.Count - 1;

            for (int i = 1; i <= n; i++)
            {
                strData += Convert.ToString(data.Rows[i - 1][1], CultureInfo.InvariantCulture);
                if (i < n) strData += " ";
            }
            return strData;
        }

        #endregion

        #region Liste

        /// <summary>
        /// These arrays are public and not readonly, so any caller can replace them or change their
        /// entries.
        /// </summary>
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

        /// <summary>
        /// The load-duration labels run from permanent to instantaneous.
        /// </summary>
        public static string[] _ListofDurataCarico = new string[]
        {
            "Permanente",
            "Lunga",
            "Media",
            "Breve",
            "Istantanea"
        };

        #endregion
    }
}
