using System.Drawing.Imaging;
using VectorDraw.Professional.vdObjects;

namespace ConversionUtilities
{
    /// <summary>
    /// Holds an EMF file being imported into a CAD document: the document, the metafile and its header
    /// (what OpenEmf.ParseEmfRecord reads), and starts the import.
    /// </summary>
    public class EmfManage
    {
        public vdDocument _Document;
        public Metafile _Emf;
        public MetafileHeader Emf_header;

        public EmfManage(vdDocument document, string fileName)
        {
            _Document = document;
            _Emf = new Metafile(fileName);
            Emf_header = _Emf.GetMetafileHeader();
        }

        /// <summary>
        /// Replaces the document's drawing with the figures of the metafile; false when the records could not be read.
        /// </summary>
        public bool Import()
        {
            return new OpenVDF.OpenEmf.ParseEmfRecord(this).Enumerate();
        }
    }
}
