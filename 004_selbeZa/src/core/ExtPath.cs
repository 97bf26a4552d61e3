using System;
using System.IO;

namespace selbeZa.core
{
    public static class ExtPath
    {
        /// <summary>
        /// aggiunge name alla cartella path (con un solo separatore)
        /// </summary>
        public static string AppendTo(string path, string name)
        {
            if (string.IsNullOrEmpty(path)) return name;
            if (path.EndsWith("\\") || path.EndsWith("/")) return path + name;
            return path + "\\" + name;
        }

        /// <summary>
        /// percorso di file relativo alla cartella dir
        /// </summary>
        public static string RelativePath(string dir, string file)
        {
            if (string.IsNullOrEmpty(dir)) return file;
            Uri from = new Uri(AppendTo(Path.GetFullPath(dir), ""));
            Uri to = new Uri(Path.GetFullPath(file));
            if (from.Scheme != to.Scheme) return file;
            return Uri.UnescapeDataString(from.MakeRelativeUri(to).ToString()).Replace('/', '\\');
        }
    }
}
