/*
 * Converts the Word document named by the first argument into a PDF with the same base name in the
 * same folder, using Word2Pdf. Without an argument, or with an extension other than .doc/.docx, it
 * does nothing.
 */
using System.IO;
using WordToPDF;

namespace doc2pdf
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                Word2Pdf objWord2Pdf = new Word2Pdf();
                object FilePath = args[0];
                string fileDirectory = Path.GetDirectoryName(Path.GetFullPath(args[0]));
                string fileName = Path.GetFileName(args[0]);
                string extension = Path.GetExtension(fileName).ToLowerInvariant();
                // For example, "Report.DOCX" gives the extension ".docx" after lower-casing and
                // the output file "Report.pdf" in the input's full directory.
                string outputFileName = Path.ChangeExtension(fileName, ".pdf");


                if (extension == ".doc" || extension == ".docx")
                {
                    object outputFileLocation = Path.Combine(fileDirectory, outputFileName);
                    objWord2Pdf.InputLocation = FilePath;
                    objWord2Pdf.OutputLocation = outputFileLocation;
                    objWord2Pdf.Word2PdfCOnversion();
                }
            }
        }
    }
}
