// Stand-in for WordToPDF.Word2Pdf (Word automation, not to be had here): only the members that
// doc2pdf calls. Word2PdfCOnversion hands the conversion on to LibreOffice
// (`libreoffice --headless --convert-to pdf`, Debian package libreoffice-writer-nogui).
namespace WordToPDF
{
    using System.Diagnostics;
    using System.IO;

    public class Word2Pdf
    {
        public object InputLocation { get; set; }
        public object OutputLocation { get; set; }

        public void Word2PdfCOnversion()
        {
            string input = Path.GetFullPath((string)InputLocation);
            string output = Path.GetFullPath((string)OutputLocation);
            string outDir = Path.GetDirectoryName(output);
            var info = new ProcessStartInfo("libreoffice",
                "--headless --convert-to pdf --outdir \"" + outDir + "\" \"" + input + "\"") { UseShellExecute = false };
            using (var process = Process.Start(info))
                process.WaitForExit();
            // LibreOffice names the pdf after the input; move it where it was asked for.
            string made = Path.Combine(outDir, Path.GetFileNameWithoutExtension(input) + ".pdf");
            if (made != output && File.Exists(made))
            {
                if (File.Exists(output)) File.Delete(output);
                File.Move(made, output);
            }
        }
    }
}
