// STAND-IN for the outside tool Shp2Eds.exe (shapefile -> list text), which is not in the repo and cannot be had here.
// The core starts it as <EdsDIR>\bin\Shp2Eds.exe _240364 "<file.shp>" "<ObjName>" "<etc>convert.ini" (csiConvertShp.Import)
// and then reads <dir of shp>\<ObjName>.txt with csiConvertTxt. It reads the points of the .shp and the attributes of
// the .dbf (NetTopologySuite.IO.Esri.Shapefile) and writes one ';' line a point, with the columns @1..@n of the
// convert.ini section Import.<ObjName>.shp (else Import.<ObjName>.txt, the one csiConvertTxt reads): X, Y and Z
// from the geometry, every other column from the .dbf field of that name.
namespace Shp2Eds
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
            if (!Tool.start(args, 4, "Uso: password Shp2Eds <file.shp> <oggetto> <convert.ini>")) return;
            Dictionary<string, string> sez = Tool.leggiSezione(args[3], "Import." + args[2] + ".shp");
            if (sez.Count == 0) sez = Tool.leggiSezione(args[3], "Import." + args[2] + ".txt");
            string sep;
            if (!sez.TryGetValue("separator", out sep)) sep = ";";
            List<string> nomi = new List<string>();
            for (int i = 1; sez.ContainsKey("@" + i); i++) nomi.Add(sez["@" + i]);

            StreamWriter wstr = new StreamWriter(Path.Combine(Path.GetDirectoryName(args[1]), args[2] + ".txt"));
            wstr.WriteLine("#" + string.Join(sep, nomi));
            foreach (Feature f in Shapefile.ReadAllFeatures(args[1]))
            {
                Coordinate p = f.Geometry.Coordinate;
                List<string> vals = new List<string>();
                foreach (string nome in nomi)
                {
                    object val = null;
                    if (nome.Equals("X")) val = p.X;
                    else if (nome.Equals("Y")) val = p.Y;
                    else if (nome.Equals("Z") && !double.IsNaN(p.Z)) val = p.Z;
                    else
                        foreach (string campo in f.Attributes.GetNames())   // i nomi dei campi dbf hanno al più 10 caratteri
                            if (campo.Equals(nome.Length > 10 ? nome.Substring(0, 10) : nome, StringComparison.OrdinalIgnoreCase)) val = f.Attributes[campo];
                    vals.Add(Convert.ToString(val, CultureInfo.InvariantCulture).Trim().Replace(sep, "|"));
                }
                wstr.WriteLine(string.Join(sep, vals));
            }
            wstr.Close();
        }
    }
}
