/*
 * Reads INI-style text in two ways: through the StreamReader that open() leaves in sr, or from an
 * array of lines passed to the static overloads. A section starts at a line that equals "[name]"
 * exactly, and lines starting with ';' are skipped inside it. The instance methods rewind sr
 * before each scan, so after open() they can be called in any order and any number of times.
 * close() releases sr and sw. The DataTable overloads split section lines into string columns
 * named by the caller, and the loadKeySection methods turn lines into key/value dictionaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;

namespace selbeZa
{
    public class IniFile
    {

        /// <summary>
        /// Reader set by open(); every instance load method uses it, so open() must succeed first.
        /// </summary>
        public StreamReader sr = null;
        public StreamWriter sw = null;

        public IniFile()
        {
        }
        /// <summary>
        /// Returns false instead of throwing when the file can't be opened; the constructor either
        /// yields a reader or throws, so the null test just reports success.
        /// </summary>
        public bool open(string filename)
        {
            try
            {
                sr = new StreamReader(filename);
                return !object.Equals(sr, null);
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Unlike open(), exceptions from the StreamWriter constructor reach the caller.
        /// </summary>
        public bool create(string filename)
        {
            sw = new StreamWriter(filename);
            return !object.Equals(sw, null);
        }

        /// <summary>
        /// Collects the lines after the exact header "[section]" until the first empty line or end
        /// of file. A later header line does not end the section, so without a blank line the
        /// following section's lines are included too. A missing section gives an empty array.
        /// </summary>
        public string[] loadSection(string section)
        {
            List<string> ls = new List<string>();
            string line = "";
            // Dropping the buffered text before seeking makes ReadLine restart at the file start;
            // seeking alone would keep returning text the reader had already buffered.
            sr.DiscardBufferedData();
            sr.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
            while ((line = sr.ReadLine()) != null)
            {
                if (line.Equals("[" + section + "]"))
                {
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (line.StartsWith(";")) continue;
                        else
                        {
                            // Only a truly empty line ends the section; a line of spaces is kept
                            // as data.
                            if (line.Equals("")) return ls.ToArray();
                            ls.Add(line);
                        }
                    }
                }
            }
            return ls.ToArray();
        }

        /// <summary>
        /// Returns the name of every bracketed line in file order, trimmed and without the
        /// brackets, e.g. "  [Geo] " gives "Geo"; duplicates are kept.
        /// </summary>
        public string[] loadSectionHeader()
        {
            List<string> ls = new List<string>();
            string line = "";
            sr.DiscardBufferedData();
            sr.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
            while ((line = sr.ReadLine()) != null)
            {
                if (!line.Equals(""))
                {
                    line = line.Trim();
                    if (line.StartsWith("[") && line.EndsWith("]"))
                        ls.Add(line.Substring(1, line.Length - 2));
                }
            }
            return ls.ToArray();
        }

        /// <summary>
        /// Returns null when parameters is null or empty or the section has no lines; every column
        /// is typed string, since s.GetType() is typeof(string).
        /// </summary>
        public DataTable loadSection(string section, string[] parameters)
        {

            DataTable dt = null;
            if (object.Equals(parameters, null) || parameters.Length == 0) return dt;

            string[] lines = this.loadSection(section);
            if (object.Equals(lines, null) || lines.Length == 0) return dt;
            dt = new DataTable(section);
            foreach (string s in parameters)
                dt.Columns.Add(s, s.GetType());

            foreach (string line in lines)
            {
                string newLine = line.Trim();
                // Tokens are split on spaces and tabs: with parameters {"x","y"}, the line "1 2 3"
                // becomes row ("1","2") and the line "1" is skipped.
                string[] strings = newLine.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (object.Equals(strings, null) || strings.Length < parameters.Length)
                {
                    continue;//non considero la riga
                }
                if (strings.Length > parameters.Length) Array.Resize(ref strings, parameters.Length);
                // The string array supplies the row's values, one per column in order.
                dt.Rows.Add(strings);
            }
            return dt;
        }

        /// <summary>
        /// Chiude i file aperti
        /// </summary>
        public void close()
        {
            // Fields are reset to null, so a repeated close() does nothing.
            if (!Object.Equals(sr, null))
            {
                sr.Close();
                sr = null;
            }

            if (!Object.Equals( sw, null))
            {
                sw.Close();
                sw = null;
            }
        }

        /// <summary>
        /// In-memory counterpart of loadSection(string) with different boundaries. Blank lines are
        /// kept, and reading stops at the next header of another name. A repeated "[section]"
        /// header starts reading again, so all blocks with that name are merged.
        /// </summary>
        public static string[] loadSection( string[] lines, string section)
        {
            bool bReadSection = false;
            List<string> ls = new List<string>();
            foreach(string line in lines )
            {
                if (bReadSection)
                {
                    if (line.StartsWith(";")) continue;
                    else
                    {
                        if (line.StartsWith("["))
                        {
                            if (!line.Equals("[" + section + "]")) bReadSection = false;
                        }
                        else
                            ls.Add(line);
                    }
                }
                else
                {
                    if (line.Equals("[" + section + "]")) bReadSection = true;
                }
            }
            return ls.ToArray();
        }

        /// <summary>
        /// Like the stream-based DataTable overload, but with caller-given separators, and short
        /// lines are padded instead of skipped. With parameters {"a","b","c"} and ';' as separator,
        /// "1;2" gives ("1","2","") and "1;2;3;4" gives ("1","2","3"). A blank line gives three
        /// empty cells.
        /// </summary>
        public static DataTable loadSection(string[] lines, string section,
            string [] parameters, char[] separators)
        {
            DataTable dt = null;
            if (object.Equals(parameters, null) || parameters.Length == 0) return dt;

            string[] lines2 = loadSection(lines, section);
            if (object.Equals(lines2, null) || lines2.Length == 0) return dt;
            dt = new DataTable(section);
            foreach (string s in parameters)
                dt.Columns.Add(s, s.GetType());

            foreach (string line in lines2)
            {
                string newLine = line.Trim();
                // Tokens are trimmed and passed through ExtStrings.withoutApex before being
                // stored.
                if (parameters.Length > 1)
                {
                    string[] strings = newLine.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                    if (!Object.Equals(strings, null) && strings.Length > 0)
                        for (int iel = 1; iel <= strings.Length; iel++)
                        {
                            strings[iel - 1 ] = strings[iel - 1].Trim();
                            strings[iel - 1] = ExtStrings.withoutApex(strings[iel - 1]);
                        }
                    if (object.Equals(strings, null) || strings.Length < parameters.Length)
                    {
                        string[] ret = new string[parameters.Length];
                        for (int iel = 1; iel <= strings.Length; iel++)
                        {
                            ret[iel - 1] = strings[iel - 1];
                            if (!ret[iel - 1].Equals(""))
                                ret[iel - 1] = ExtStrings.withoutApex(ret[iel - 1]);
                        }
                        for(int iel = strings.Length + 1; iel <= ret.Length; iel++)
                            ret[iel - 1] = "";
                        dt.Rows.Add(ret);
                    }
                    else if (strings != null && strings.Length > parameters.Length)
                    {
                        string[] ret = new string[parameters.Length];
                        for (int iel = 1; iel <= ret.Length; iel++)
                            ret[iel - 1] = strings[iel - 1];
                        dt.Rows.Add(ret);
                    }
                    else
                        dt.Rows.Add(strings);
                }
                else if (parameters.Length == 1)
                {
                    // With one column the trimmed line is stored whole, separators included,
                    // without splitting.
                    dt.Rows.Add(new string[] { newLine });

                }
            }
            return dt;
        }
        
        /// <summary>
        /// Reads key/value lines from the reader's current position, without rewinding, up to the
        /// first empty line or end of file, so repeated calls walk consecutive blocks. Text before
        /// the first '=' is the key and the rest is the value, both trimmed. Lines without '='
        /// become keys with an empty value.
        /// </summary>
        public static ExtDictionary<string, string> loadKeySection(StreamReader sr)
        {
            string key = "";
            string value = "";
            ExtDictionary<string, string> dic = new ExtDictionary<string, string>();

            string line = null;
            while ((line = sr.ReadLine()) != null)
            {
                if (line.Equals(""))
                {
                    break;
                }
                else if (line.Contains("="))
                {
                    int ieq = line.IndexOf('=');
                    key = line.Substring(0, ieq).Trim();
                    value = line.Substring(ieq + 1).Trim();
                    // For these keys the value is a point count n, and the following lines supply
                    // the data: whitespace tokens are joined by single spaces until at least 2n
                    // tokens are read. With "Reach XY= 2" followed by "0 0 10 5", the stored value
                    // is "0 0 10 5". Convert.ToInt32 throws if the count isn't an integer.
                    if (key.Contains("Reach XY") || key.Contains("XS GIS"))
                    {
                        int nline = Convert.ToInt32(value);
                        value = "";
                        int nlinea = 0;
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (nlinea > 0) value += " ";
                            string[] strings = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            if (!Object.Equals(strings, null) && strings.Length > 0)
                            {
                                for (int iel = 1; iel <= strings.Length; iel++)
                                {
                                    if (iel > 1) value += " ";
                                    value += strings[iel - 1];
                                    nlinea++;
                                }
                            }
                            if (nlinea >= nline * 2) break;
                        }
                        if (!value.Equals(""))
                            dic.Add(key, value);
                    }
                    else
                        dic.Add(key, value);
                }
                else if (line.Equals("BEGIN DESCRIPTION:"))
                {
                    // Description lines are concatenated with no separator until an empty line or
                    // "END DESCRIPTION:". That terminating line is consumed here, so it does not
                    // end the outer block.
                    key = "Description";
                    value = "";
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (line.Equals("") || line.Equals("END DESCRIPTION:"))
                        {
                            break;
                        }
                        else
                            value += line;
                    }
                    if (!value.Equals(""))
                        dic.Add(key, value);
                }
                else
                    dic.Add(line, "");
            }
            return dic;
        }

        /// <summary>
        /// Carica le chiavi di una sezione
        /// </summary>
        public Dictionary<string, string> loadKeySection(string section, string keyRadix)
        {

            // Reuses the stream-based section reader, so open() must have been called; returns
            // null when the section is missing or empty.
            string[] strings = this.loadSection(section);
            if (object.Equals(strings, null) || strings.Length == 0) return null;
            Dictionary<string, string> ret = new Dictionary<string, string>();
            foreach(string s in strings)
            {
                string[] strkeyvalue = s.Split(new char[] { '=' });
                if (Object.Equals(strkeyvalue, null)) continue;
                // Only lines with exactly one '=' are used; key and value are not trimmed.
                if (strkeyvalue.Length != 2) continue;
                // With a non-empty keyRadix, a pair whose right side starts with it and whose left
                // side doesn't is stored reversed: with keyRadix "P", both "P1=abc" and "abc=P1"
                // store key "P1" with value "abc". Repeated keys make Dictionary.Add throw.
                if (keyRadix.Equals(""))
                    ret.Add(strkeyvalue[0], strkeyvalue[1]);
                else
                {
                    if (strkeyvalue[0].StartsWith(keyRadix))
                        ret.Add(strkeyvalue[0], strkeyvalue[1]);
                    else if (strkeyvalue[1].StartsWith(keyRadix))
                        ret.Add(strkeyvalue[1], strkeyvalue[0]);
                    else
                        ret.Add(strkeyvalue[0], strkeyvalue[1]);
                }
            }
            return ret;
        }

    }


}
