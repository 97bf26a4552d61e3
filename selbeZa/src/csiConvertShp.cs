/*
 * Moves data between shapefiles and the component by way of an intermediate text file handled by
 * csiConvertTxt. Import runs the external Shp2Eds.exe under edsPath\bin to turn the shapefile into
 * the text file, then imports that text. Export first writes the text file with csiConvertTxt,
 * then runs Eds2shp.exe to build the target file. Both runs pass convert.ini from the etc path and
 * wait for the tool to exit.
 */
namespace selbeZa
{
    using System;
    using System.IO;
    using System.Data.OleDb;

    using System.Diagnostics;

    #region csiConvertShp
    //===========================================
    // csiConvertShp
    //===========================================
    public class csiConvertShp : csiConvert
    {
        public csiConvertShp(csiComponent component) :
            base(component)
        { }

        //---------------------------------------------------------------------------------
        public override Boolean Import(int ot_type, String filename)
        {
            if (!File.Exists(filename)) return false;

            String strEXE = component.edsPath + "\\bin\\Shp2Eds.exe";
            // The object name is both a tool argument and the text file's base name: C:\data\a.shp
            // with object name X gives C:\data\X.txt.
            String strArgObjName = component.getObject(ot_type).objectName();
            String strArgIniFile = component.getEtcPath() + "convert.ini";

            String strtxtFile = Path.GetDirectoryName(filename) + "\\" + strArgObjName + ".txt";

            Process pShp2Txt = new Process();
            pShp2Txt.StartInfo.FileName = strEXE;
            // Each path and the object name are quoted so that spaces in them survive as single
            // arguments.
            pShp2Txt.StartInfo.Arguments = "_240364 \"" + filename + "\" \"" + strArgObjName + "\" \"" + strArgIniFile + "\"";

            pShp2Txt.StartInfo.UseShellExecute = false;
            pShp2Txt.StartInfo.RedirectStandardOutput = true;

            pShp2Txt.Start();
            // Reading standard output to the end before WaitForExit keeps the tool from stalling
            // on a full pipe; the text itself is not used.
            string output = pShp2Txt.StandardOutput.ReadToEnd();

            pShp2Txt.WaitForExit();
            pShp2Txt.Dispose();

            // Success is judged by the text file being present, not by the tool's exit code.
            if (File.Exists(strtxtFile))
            {
                csiConvertTxt cTxt = new csiConvertTxt(component);
                return cTxt.Import(ot_type, strtxtFile);
            }
            else return false;
        }

        //---------------------------------------------------------------------------------
        public override Boolean Export(int ot_type, String filename)
        {
            String strArgObjName = component.getObject(ot_type).objectName();
            String strArgtxtFile = Path.GetDirectoryName(filename) + "\\" + strArgObjName + ".txt";

            csiConvertTxt cTxt = new csiConvertTxt(component);

            // When the text export fails, no tool runs and no message is shown.
            if (!cTxt.Export(ot_type, strArgtxtFile)) return false;

            if (File.Exists(strArgtxtFile))
            {
                String strEXE = component.edsPath + "\\bin\\Eds2shp.exe";
                String strArgIniFile = component.getEtcPath() + "convert.ini";

                Process pShp2Txt = new Process();
                pShp2Txt.StartInfo.FileName = strEXE;
                // Here the object name is unquoted, and the ini file comes before the text file
                // and the target path.
                pShp2Txt.StartInfo.Arguments = "_240364 " + strArgObjName + " \"" + strArgIniFile + "\" \"" + strArgtxtFile + "\" \"" + filename + "\"";
                pShp2Txt.StartInfo.UseShellExecute = false;
                pShp2Txt.StartInfo.RedirectStandardOutput = true;

                pShp2Txt.Start();
                string output = pShp2Txt.StandardOutput.ReadToEnd();

                pShp2Txt.WaitForExit();
                pShp2Txt.Dispose();
                csiActionCommand.ShowMessage(component, this, "Esportazione completata");
                return true;
            }
            else
                csiActionCommand.ShowMessage(component, this, "Impossibile creare il file txt");


            return false;
        }
    } // endregion
    #endregion csiConvertShp
  }
