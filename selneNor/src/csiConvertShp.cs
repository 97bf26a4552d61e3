/*
 * Imports and exports the objects of one type through shapefiles by running external converter
 * programs from edsPath\bin. A text file named after the type, in the same folder as the given
 * file, carries the data between the converter and csiConvertTxt. Import runs the converter first
 * and then imports that text file. Export writes the text file first and then has the converter
 * turn it into the target file.
 */
using System.IO;
using System.Windows.Forms;
using System.Drawing.Design;

namespace selneNor
{
  public class csiConvertShp : csiConvert
  {
      public csiConvertShp(csiComponent component) : base(component) { }
      public override bool Import(int ot_type, string filename)
      {
          // A missing source file returns false before any process is started.
          if (!File.Exists(filename))
              return false;

          string exefile = component.edsPath+"\\bin\\Shp2Eds.exe";
          string ot_name=component.getObject(ot_type).objectName();

          //file di conversione
          string configFile=component.getEtcPath()+"convert.ini";

          // risultato
          string res = Path.GetDirectoryName(filename) + "\\" + ot_name+".txt";

          // The converter runs to completion: standard output is read to the end before
          // WaitForExit, so the child process cannot stall on a full output pipe.
          System.Diagnostics.Process proc = new System.Diagnostics.Process();
          proc.StartInfo.FileName = exefile;
          proc.StartInfo.Arguments = "_240364 \"" + filename + "\" \"" + ot_name + "\" \"" + configFile + "\"";
          proc.StartInfo.UseShellExecute = false;
          proc.StartInfo.RedirectStandardOutput = true;
          proc.Start();
          string output = proc.StandardOutput.ReadToEnd(); //The output result
          proc.WaitForExit();
          proc.Dispose();
          // Success is decided by whether the expected text file exists after the process ends,
          // not by the process exit code.
          if (File.Exists(res))
          {
              csiConvertTxt ct = new csiConvertTxt(component);
              return ct.Import(ot_type, res);
          }
          return false; 
      }

      public override bool Export(int ot_type, string filename)
      {
          string ot_name = component.getObject(ot_type).objectName();
          string res = Path.GetDirectoryName(filename) + "\\" + ot_name + ".txt";

          csiConvertTxt ct = new csiConvertTxt(component);
          if (!ct.Export(ot_type, res))
              return false;

          if (File.Exists(res))
          {
              string exefile = component.edsPath + "\\bin\\Eds2shp.exe";

              //file di conversione
              string configFile = component.getEtcPath() + "convert.ini";

              System.Diagnostics.Process proc = new System.Diagnostics.Process();
              proc.StartInfo.FileName = exefile;
              // Export passes its arguments in a different order from import: type name unquoted,
              // then the config file, the text file and the target file.
              proc.StartInfo.Arguments = "_240364 " + ot_name + " \""+ configFile+"\" \"" + res + "\" \"" + filename + "\"";
              proc.StartInfo.UseShellExecute = false;
              proc.StartInfo.RedirectStandardOutput = true;
              proc.Start();
              string output = proc.StandardOutput.ReadToEnd(); //The output result
              proc.WaitForExit();
              proc.Dispose();

              // Once the text file exists the method reports completion and returns true, whatever
              // the converter did.
              csiActionCommand.ShowMessage(this.component, this, "Esportazione completata");
              return true;
          }
          else
              csiActionCommand.ShowMessage(this.component, this, "Impossibile creare il file txt");
          return false;
      }
  }
}
