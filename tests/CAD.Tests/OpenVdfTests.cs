using System.IO;
using ConversionUtilities;
using VectorDraw.Professional.vdObjects;
using Xunit;

namespace CAD.Tests
{
    public class OpenVdfTests
    {
        // A 100 x 50 EMF: header, one EMR_POLYLINE16 (three points), EMR_EOF.
        private static byte[] SmallEmf()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(1); w.Write(108);                                   // EMR_HEADER
            w.Write(0); w.Write(0); w.Write(100); w.Write(50);           // rclBounds (device units)
            w.Write(0); w.Write(0); w.Write(2646); w.Write(1323);       // rclFrame (0.01 mm)
            w.Write(0x464D4520); w.Write(0x10000); w.Write(0);          // signature " EMF", version, nBytes (set below)
            w.Write(3); w.Write((short)1); w.Write((short)0);           // nRecords, nHandles, reserved
            w.Write(0); w.Write(0); w.Write(0);                         // description, palette
            w.Write(1024); w.Write(768); w.Write(320); w.Write(240);     // device pixels and millimetres
            w.Write(0); w.Write(0); w.Write(0); w.Write(320000); w.Write(240000);
            w.Write(87); w.Write(38);                                   // EMR_POLYLINE16
            w.Write(0); w.Write(0); w.Write(100); w.Write(50); w.Write(3);
            w.Write((short)0); w.Write((short)0); w.Write((short)100); w.Write((short)0); w.Write((short)100); w.Write((short)50);
            w.Write(14); w.Write(20); w.Write(0); w.Write(16); w.Write(20); // EMR_EOF
            ms.Position = 48; w.Write((int)ms.Length);
            return ms.ToArray();
        }

        // Mono has no gdi32 device context, Metafile.PlayRecord nor Graphics.EnumerateMetafile, so the
        // record parsing (EmfManage.Import) does not run here; the metafile and the header it is read with do.
        [Fact]
        public void EmfManage_reads_the_metafile_header_the_import_works_from()
        {
            byte[] emf = SmallEmf();
            string file = Path.Combine(Path.GetTempPath(), "cad_tests_small.emf");
            File.WriteAllBytes(file, emf);

            vdDocument doc = new vdDocument();
            EmfManage manage = new EmfManage(doc, file);

            Assert.Same(doc, manage._Document);
            Assert.True(manage.Emf_header.IsEmf());
            Assert.Equal(emf.Length, manage.Emf_header.MetafileSize);
            Assert.True(manage.Emf_header.Bounds.Width > 0 && manage.Emf_header.Bounds.Height > 0);
        }
    }
}
