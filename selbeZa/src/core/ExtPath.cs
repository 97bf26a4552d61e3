using System;
using System.IO;

namespace selbeZa.core
{
    public static class ExtPath
    {
        /// <summary>
        /// aggiunge name al nome del file path, prima dell'estensione (object.Template.1.docx + "a" = object.Template.1a.docx)
        /// </summary>
        public static string AppendTo(string path, string name)
        {
            int dot = path.LastIndexOf('.');
            if (dot <= Math.Max(path.LastIndexOf('\\'), path.LastIndexOf('/'))) return path + name;
            return path.Insert(dot, name);
        }

        /// <summary>
        /// percorso di file relativo alla cartella dir
        /// </summary>
        public static string RelativePath(string dir, string file)
        {
            if (string.IsNullOrEmpty(dir)) return file;
            string d = Path.GetFullPath(dir);
            Uri from = new Uri(d.EndsWith("\\") || d.EndsWith("/") ? d : d + "\\");
            Uri to = new Uri(Path.GetFullPath(file));
            if (from.Scheme != to.Scheme) return file;
            return Uri.UnescapeDataString(from.MakeRelativeUri(to).ToString()).Replace('/', '\\');
        }
    }
}
