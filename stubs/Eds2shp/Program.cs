// STAND-IN for the outside tool Eds2shp.exe (list text -> shapefile), which is not in the repo and cannot be had here.
// The core writes <dir>\<ObjName>.txt with csiConvertTxt.Export and then starts it as
// <EdsDIR>\bin\Eds2shp.exe _240364 <ObjName> "<etc>convert.ini" "<file.txt>" "<file.shp>" (csiConvertShp.Export).
// It reads the ';' lines with the columns @1..@n of the convert.ini section Export.<ObjName>.txt and writes a point
// shapefile (.shp/.shx/.dbf, NetTopologySuite.IO.Esri.Shapefile): X, Y and Z are the point, every other column a .dbf field.
namespace Eds2shp
{
    using HelperTool;
    using NetTopologySuite.Features;
    using NetTopologySuite.Geometries;
    using NetTopologySuite.IO.Esri;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;

    class Program
    {
        static void Main(string[] args)
        {
            if (!Tool.start(args, 5, "Uso: password Eds2shp <oggetto> <convert.ini> <file.txt> <file.shp>")) return;
            Dictionary<string, string> sez = Tool.leggiSezione(args[2], "Export." + args[1] + ".txt");
            string sep;
            if (!sez.TryGetValue("separator", out sep)) sep = ";";
            List<string> nomi = new List<string>();
            for (int i = 1; sez.ContainsKey("@" + i); i++) nomi.Add(sez["@" + i]);
            if (!nomi.Contains("X") || !nomi.Contains("Y"))
            {
                Console.WriteLine("L'elenco " + args[1] + " non ha coordinate X, Y");
                return;
            }

            List<IFeature> features = new List<IFeature>();
            foreach (string riga in File.ReadAllLines(args[3]))
            {
                if (riga.Equals("") || riga[0] == '#') continue;
                string[] vals = riga.Split(new string[] { sep }, StringSplitOptions.None);
                double x = 0, y = 0, z = double.NaN;
                AttributesTable attr = new AttributesTable();
                for (int i = 0; i < nomi.Count && i < vals.Length; i++)
                {
                    if (nomi[i].Equals("X")) x = double.Parse(vals[i], CultureInfo.InvariantCulture);
                    else if (nomi[i].Equals("Y")) y = double.Parse(vals[i], CultureInfo.InvariantCulture);
                    else if (nomi[i].Equals("Z")) z = double.Parse(vals[i], CultureInfo.InvariantCulture);
                    else attr.Add(nomi[i], vals[i]);
                }
                features.Add(new Feature(double.IsNaN(z) ? new Point(x, y) : new Point(x, y, z), attr));
            }
            Shapefile.WriteAllFeatures(features, args[4]);
        }
    }
}
