using System;
using System.Collections.Generic;
using System.Globalization;

namespace selbeZa
{
    /// <summary>
    /// Self-test of the calculation objects (csiComponent.testStandard/testObjStandard, csiTaskManager.execTest).
    /// The file test\&lt;ext&gt;.test holds one section per object, named as objectName(); its lines give the tests by number:
    ///   [VerIdrUniformePeloLiberoCirc]
    ///   1.var.D=0.5        value set on the object before recalc("@test")
    ///   1.check.h=0.123    value expected after recalc: met when the result is within half a unit of the last digit written
    /// </summary>
    public static class test
    {
        static string objName = "";
        static SortedDictionary<int, Dictionary<string, string>> vars = new SortedDictionary<int, Dictionary<string, string>>();
        static SortedDictionary<int, Dictionary<string, double>> checks = new SortedDictionary<int, Dictionary<string, double>>();
        static Dictionary<string, double> tolerances = new Dictionary<string, double>();
        static int nTests = 0;
        static int nChecks = 0;
        static List<string> errors = new List<string>();

        /// <summary>
        /// Reads the tests of one object; returns the number of the last test (0 when the object has none).
        /// </summary>
        public static int loadStandardTest(string filename, string objectName)
        {
            objName = objectName;
            vars.Clear();
            checks.Clear();
            tolerances.Clear();
            nTests = 0;
            nChecks = 0;
            errors.Clear();

            IniFile ini = new IniFile();
            if (!ini.open(filename)) return 0;
            string[] lines = ini.loadSection(objectName);
            ini.close();

            int n = 0;
            foreach (string line in lines)
            {
                int ieq = line.IndexOf('=');
                if (ieq < 0) continue;
                string[] key = line.Substring(0, ieq).Trim().Split(new char[] { '.' }, 3);
                string value = line.Substring(ieq + 1).Trim();
                int i;
                if (key.Length != 3 || !int.TryParse(key[0], out i)) continue;
                if (key[1].Equals("var"))
                {
                    if (!vars.ContainsKey(i)) vars.Add(i, new Dictionary<string, string>());
                    vars[i][key[2]] = value;
                }
                else if (key[1].Equals("check"))
                {
                    if (!checks.ContainsKey(i)) checks.Add(i, new Dictionary<string, double>());
                    checks[i][key[2]] = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    int ipt = value.IndexOf('.');
                    int dec = ipt < 0 ? 0 : value.Length - ipt - 1;
                    tolerances[i + "." + key[2]] = 0.5 * Math.Pow(10, -dec);
                }
                else continue;
                n = Math.Max(n, i);
            }
            nTests = n;
            return n;
        }

        public static Dictionary<string, string> getVars(int i)
        {
            return vars.ContainsKey(i) ? vars[i] : new Dictionary<string, string>();
        }

        public static Dictionary<string, double> getChecks(int i)
        {
            return checks.ContainsKey(i) ? checks[i] : new Dictionary<string, double>();
        }

        /// <summary>
        /// Compares a result of test i with its expected value; returns true when it is met.
        /// </summary>
        public static bool checkResTest(int i, string varname, double value)
        {
            nChecks++;
            double expected = checks[i][varname];
            if (Math.Abs(value - expected) <= tolerances[i + "." + varname] * (1 + 1e-9))
                return true;
            errors.Add("  test " + i + ": " + varname + " = " + value.ToString(CultureInfo.InvariantCulture) +
                " (atteso " + expected.ToString(CultureInfo.InvariantCulture) + ")");
            return false;
        }

        /// <summary>
        /// One line for the object with the counts, then one line for each result that was not met.
        /// </summary>
        public static string getResultWithInfo()
        {
            string res = objName + ": " + nTests + " test, " +
                nChecks + " verifiche, " + errors.Count + " errori\r\n";
            foreach (string s in errors)
                res += s + "\r\n";
            return res;
        }
    }
}
