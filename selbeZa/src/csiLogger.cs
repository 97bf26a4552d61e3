/*
 * Error log of the library and its hosts: writeLineError(source, message) appends one dated line to
 * csi.log in the user's temporary folder and repeats it on the error output.
 */
using System;
using System.IO;

namespace selbeZa
{
    public static class csiLogger
    {
        public static string fileName = Path.Combine(Path.GetTempPath(), "csi.log");

        public static void writeLineError(string source, string message)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " ERROR " + source + ": " + message;
            Console.Error.WriteLine(line);
            try { File.AppendAllText(fileName, line + Environment.NewLine); }
            catch (IOException) { }
        }
    }
}
