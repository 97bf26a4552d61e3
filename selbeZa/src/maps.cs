/*
 * Runs the external program at mapExePath with "/point" or "/bbox" and parses its standard output
 * into the static arrays. The first line holds lat/lon values and the second OSM values, both
 * separated by ';'. mapExePath must be set before any call.
 */
using System;
using selbeZa;
using System.Diagnostics;
using System.IO;

namespace selbeZa
{
    public class maps
    {

        public static string mapExePath = "";
        public static double[] bboxLatLon = new double[4];
        public static double[] bboxOSM = new double[4];
        public static double[] pointLatLon = new double[2];
        public static double[] pointOSM = new double[2];
        
        public static string[] ExecuteMap(string service)
        {
            ProcessStartInfo oInfo = new ProcessStartInfo(mapExePath);
            oInfo.WorkingDirectory = Path.GetDirectoryName(mapExePath);
            oInfo.Arguments = service;
            oInfo.UseShellExecute = false;
            oInfo.RedirectStandardOutput = true;
            oInfo.Verb = "runas";
            using (Process p = new Process())
            {
                p.StartInfo = oInfo;
                bool bok = p.Start();
                if (bok)
                {
                    // Output is read to the end before waiting for exit, so a full output pipe
                    // can't block the child while this waits.
                    string outp2 = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    // Only "\r\n" splits lines; output using bare '\n' comes back as one line,
                    // which getPoint and getBBox reject.
                    string[] sp2 = outp2.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    return sp2;
                }
            }
            // Reached when Start returns false.
            return null;
        }

        public static bool getPoint()
        {
            string[] s2 = ExecuteMap("/point");
            // At least two output lines are required. A line without exactly two fields leaves its
            // array unchanged while true is still returned.
            if (s2 != null && !s2.Equals("") && s2.Length > 1)
            {
                string[] s3 = s2[0].Split(new char[] { ';' });
                if (s3 != null && s3.Length == 2)
                {
                    pointLatLon[0] = ExtConvert.ToDouble(s3[0]);
                    pointLatLon[1] = ExtConvert.ToDouble(s3[1]);
                }
                s3 = s2[1].Split(new char[] { ';' });
                if (s3 != null && s3.Length == 2)
                {
                    pointOSM[0] = ExtConvert.ToDouble(s3[0]);
                    pointOSM[1] = ExtConvert.ToDouble(s3[1]);
                }
                return true;
            }
            return false;
        }

        public static bool getBBox()
        {
            string[] s2 = ExecuteMap("/bbox");
            // Same rules as getPoint, with four fields per line.
            if (s2 != null && !s2.Equals("") && s2.Length > 1)
            {
                string[] s3 = s2[0].Split(new char[] { ';' });
                if (s3 != null && s3.Length == 4)
                {
                    bboxLatLon[0] = ExtConvert.ToDouble(s3[0]);
                    bboxLatLon[1] = ExtConvert.ToDouble(s3[1]);
                    bboxLatLon[2] = ExtConvert.ToDouble(s3[2]);
                    bboxLatLon[3] = ExtConvert.ToDouble(s3[3]);
                }
                s3 = s2[1].Split(new char[] { ';' });
                if (s3 != null && s3.Length == 4)
                {
                    bboxOSM[0] = ExtConvert.ToDouble(s3[0]);
                    bboxOSM[1] = ExtConvert.ToDouble(s3[1]);
                    bboxOSM[2] = ExtConvert.ToDouble(s3[2]);
                    bboxOSM[3] = ExtConvert.ToDouble(s3[3]);
                }
                return true;
            }
            return false;
        }


    }
}
