using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace selbeZa.core
{
    /// <summary>
    /// funzioni su stringhe e liste di stringhe; gli indici restituiti partono da 1 (0 = non trovato)
    /// </summary>
    public static class ExtStrings
    {
        public static int indexOf(this string s, string[] list)
        {
            return indexOf(s, list, true);
        }

        public static int indexOf(string s, string[] list, bool bCaseSensitive)
        {
            if (s == null || list == null) return 0;
            for (int i = 1; i <= list.Length; i++)
                if (string.Equals(s, list[i - 1], bCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
                    return i;
            return 0;
        }

        /// <summary>
        /// riga della tabella in cui la colonna col (da 1) vale s
        /// </summary>
        public static int indexOf(string s, string[,] table, int col)
        {
            if (s == null || table == null) return 0;
            for (int i = 1; i <= table.GetLength(0); i++)
                if (s.Equals(table[i - 1, col - 1]))
                    return i;
            return 0;
        }

        /// <summary>
        /// primo elemento della lista che contiene s
        /// </summary>
        public static int indexOfContain(string s, string[] list)
        {
            if (s == null || list == null) return 0;
            for (int i = 1; i <= list.Length; i++)
                if (!string.IsNullOrEmpty(list[i - 1]) && list[i - 1].Contains(s))
                    return i;
            return 0;
        }

        public static bool existsString(string s, string[] list) { return indexOf(s, list) > 0; }

        /// <summary>
        /// s compare nell'elenco separato da ';' o ','
        /// </summary>
        public static bool existsString(string s, string list)
        {
            if (list == null) return false;
            return existsString(s, list.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToArray());
        }

        /// <summary>
        /// valore associato alla chiave s (0 se assente)
        /// </summary>
        public static double lookup(string s, string[] keys, double[] values)
        {
            int i = indexOf(s, keys);
            return (i > 0 && i <= values.Length) ? values[i - 1] : 0.0;
        }

        public static string ToString(double d, int decimals)
        {
            return ExtConvert.ToString(d, decimals);
        }

        /// <summary>
        /// elementi da..a (da 1) della lista
        /// </summary>
        public static string[] sublist(string[] list, int da, int a)
        {
            List<string> res = new List<string>();
            for (int i = da; i <= a && i <= list.Length; i++)
                if (i >= 1) res.Add(list[i - 1]);
            return res.ToArray();
        }

        /// <summary>
        /// colonna col (da 1) delle righe da..a (da 1) della tabella
        /// </summary>
        public static string[] sublist(string[,] table, int col, int da, int a)
        {
            List<string> res = new List<string>();
            for (int i = da; i <= a && i <= table.GetLength(0); i++)
                if (i >= 1) res.Add(table[i - 1, col - 1]);
            return res.ToArray();
        }

        public static string[] remove(string s, string[] list)
        {
            return list.Where(x => !x.Equals(s)).ToArray();
        }

        public static string combine(string[] list, char sep)
        {
            return string.Join(sep.ToString(), list);
        }

        public static string[] split(string s, char sep)
        {
            return s.Split(new char[] { sep }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// numeri separati da sep; null se non sono almeno n
        /// </summary>
        public static double[] splitToDoubles(string s, char sep, int n)
        {
            if (string.IsNullOrEmpty(s)) return null;
            string[] p = s.Split(sep);
            if (p.Length < n) return null;
            return p.Select(x => ExtConvert.ToDouble(x)).ToArray();
        }

        /// <summary>
        /// riduce a uno i caratteri c ripetuti
        /// </summary>
        public static string eraseMultipleChar(string s, char c)
        {
            string cc = new string(c, 2);
            while (s.Contains(cc)) s = s.Replace(cc, c.ToString());
            return s;
        }

        /// <summary>
        /// toglie gli apici (' o ") che racchiudono il testo
        /// </summary>
        public static string withoutApex(string s)
        {
            if (s != null && s.Length >= 2 && (s[0] == '\'' || s[0] == '"') && s[s.Length - 1] == s[0])
                return s.Substring(1, s.Length - 2);
            return s;
        }

        /// <summary>
        /// "nome[i]" -> "nome" e index = i; senza indice index = 0
        /// </summary>
        public static string getIndexVarArray(string s, out int index)
        {
            index = 0;
            int a = s.IndexOf('['), b = s.LastIndexOf(']');
            if (a > 0 && b > a && int.TryParse(s.Substring(a + 1, b - a - 1), out index))
                return s.Substring(0, a);
            index = 0;
            return s;
        }

        /// <summary>
        /// il token è un nome di variabile (non vuoto, non un numero)
        /// </summary>
        public static bool isTokenVar(string s)
        {
            if (string.IsNullOrEmpty(s)) return false;
            double d;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return false;
            return char.IsLetter(s[0]) || s[0] == '_' || s[0] == '$';
        }

        /// <summary>
        /// valori dei segnaposto '@' del modello trovati nel testo (null se il testo non segue il modello)
        /// es. ("{Filter.@ LIKE @}", "{Filter.Nome LIKE A%}") -> {"Nome", "A%"}
        /// </summary>
        public static string[] getParamsFromTemplate(string template, string text)
        {
            string[] parts = template.Split('@');
            List<string> res = new List<string>();
            if (!text.StartsWith(parts[0])) return null;
            int pos = parts[0].Length;
            for (int i = 1; i < parts.Length; i++)
            {
                int end = parts[i].Equals("") ? text.Length : text.IndexOf(parts[i], pos);
                if (end < 0) return null;
                res.Add(text.Substring(pos, end - pos));
                pos = end + parts[i].Length;
            }
            return res.ToArray();
        }
    }
}
