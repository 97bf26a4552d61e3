// STAND-IN support, shared by the stand-ins of the outside helper tools that the core starts with its key (Cmp2Xpwe,
// Xpwe2Cmp, Def2Xls, Shp2Eds, Eds2shp; none of them is in the repo): the start that 001 Cmp2Xls makes (usage, the key
// that the core passes, the model file read as a DataSet) and the keys of a convert.ini section.
namespace HelperTool
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;

    static class Tool
    {
        // true with at least n arguments, the first the key that the core passes (checked as 001 Cmp2Xls does)
        public static bool start(string[] args, int n, string uso)
        {
            if (args.Length < n)
            {
                Console.WriteLine(uso);
                return false;
            }
            if (!args[0].Equals("_240364"))
            {
                Console.WriteLine("password errata!");
                return false;
            }
            return true;
        }

        // the model file as a DataSet; null, after the message, if it is missing or can't be read
        public static DataSet readModel(string file)
        {
            if (!File.Exists(file))
            {
                Console.WriteLine("File: " + file + " non trovato!");
                return null;
            }
            DataSet model = new DataSet();
            try
            {
                model.ReadXml(file);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Impossibile aprire il file <" + file + ">:" + ex.Message);
                return null;
            }
            return model;
        }

        // chiavi della sezione [nome] del file ini
        public static Dictionary<string, string> leggiSezione(string fileini, string nome)
        {
            Dictionary<string, string> sez = new Dictionary<string, string>();
            bool dentro = false;
            foreach (string riga in File.ReadAllLines(fileini))
            {
                string r = riga.Trim();
                if (r.StartsWith("[")) dentro = r.Equals("[" + nome + "]", StringComparison.OrdinalIgnoreCase);
                else if (dentro && r.Contains("=")) sez[r.Substring(0, r.IndexOf('=')).Trim()] = r.Substring(r.IndexOf('=') + 1).Trim();
            }
            return sez;
        }
    }
}
