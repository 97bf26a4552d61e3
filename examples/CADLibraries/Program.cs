/*
 * One call of each CAD library as a program using it would make:
 * CADLibraries.exe <file.emf>
 */
using System;
using System.Windows.Forms;
using AxVDrawLib5;
using ConversionUtilities;
using VectorDraw.Professional.vdObjects;

namespace CADLibraries
{
    class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("usage: CADLibraries.exe <file.emf>");
                return 1;
            }

            // vdFormsRes.fr: the French print dialog, shown and closed.
            using (vdFormsRes.frmPrintManager dialog = new vdFormsRes.frmPrintManager())
            {
                dialog.Show();
                Application.DoEvents();
                Console.WriteLine("vdFormsRes (fr): shown \"" + dialog.Text + "\", button \"" + dialog.Controls.Find("butPrint", true)[0].Text + "\"");
                dialog.Close();
            }

            // OpenVDF: the EMF file and its header, which the import works from. The import itself
            // (EmfManage.Import) needs gdi32 and Graphics.EnumerateMetafile, which Mono lacks.
            EmfManage emf = new EmfManage(new vdDocument(), args[0]);
            Console.WriteLine("OpenVDF: " + args[0] + ": EMF " + emf.Emf_header.IsEmf() + ", " + emf.Emf_header.MetafileSize + " bytes, bounds " + emf.Emf_header.Bounds);

            // vdControls: a handler of the coordinate event, called as a control calls it when the cursor moves.
            vdControls.ChangeCoordEventHandler changeCoord = delegate (short stype, double x, double y, double z, ref string NewString)
            {
                NewString = string.Format("X {0:0.00}  Y {1:0.00}", x, y);
            };
            string coord = "";
            changeCoord(0, 1234.5, 678.25, 0, ref coord);
            Console.WriteLine("vdControls: ChangeCoord gave \"" + coord + "\"");

            // AxVDrawLib5: the wrapper with a handler on its ChangeCoord event; Mono cannot create the ActiveX control behind it.
            using (AxVDraw vdraw = new AxVDraw())
            {
                vdraw.ChangeCoord += delegate (object sender, _DVdrawEvents_ChangeCoordEvent e) { e.newString = e.x + ", " + e.y; };
                Console.WriteLine("AxVDrawLib5: AxVDraw created, handler added to ChangeCoord");
                try
                {
                    vdraw.CreateControl();
                    Console.WriteLine("AxVDrawLib5: control created: " + vdraw.Created);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("AxVDrawLib5: Mono cannot create the ActiveX control: " + ex.GetType().Name + ": " + ex.Message);
                }
            }
            return 0;
        }
    }
}
