/*
 * Converts numeric values between units of measure, turns units into bracketed display labels and
 * quantity categories, and reads unit names from text. It converts in two ways. The general uSdM
 * enum uses a fixed list of direct pairs. The family enums (length, area, volume, mass, energy,
 * pressure) use tables that give each unit's size in one base unit, and a conversion is the ratio
 * of two table entries. Those table-based overloads turn the enum value into a number and use it
 * as an array index, so each enum member's numeric value must match its position in the matching
 * array. getConversionTable combines both ways, using the table when the unit's name appears in
 * _unitàL and the pairwise method otherwise.
 */
using System;
using System.Linq;
using System.Text;

namespace selbeZa.core
{
    /// <summary>
    /// Stateless apart from the public static lookup arrays below, which every table-based
    /// conversion and getConversionTable read.
    /// </summary>
    public static class SdM
    {
        /// <summary>
        /// Handles only the listed one-way pairs, and the first matching pair wins. Any other
        /// combination returns value unchanged. That includes the same unit on both sides and the
        /// reverse of a listed pair, so cm to ft divides by 30.48 but ft to cm returns the input as
        /// is.
        /// </summary>
        public static double Convert(uSdM uIn, uSdM uOut, double value)
        {
            if (uIn == uSdM.mm && uOut == uSdM.cm) return value / 10;
            else if (uIn == uSdM.mm && uOut == uSdM.m) return value / 1000;
            else if (uIn == uSdM.cm && uOut == uSdM.m) return value / 100;
            else if (uIn == uSdM.cm && uOut == uSdM.mm) return value * 10;
            else if (uIn == uSdM.m && uOut == uSdM.km) return value / 1000;
            else if (uIn == uSdM.km && uOut == uSdM.m) return value * 1000;
            else if (uIn == uSdM.cm && uOut == uSdM.ft) return value / 30.48;
            else if (uIn == uSdM.cm && uOut == uSdM.inch) return value / 2.54;
            else if (uIn == uSdM.m && uOut == uSdM.yd) return value / 0.9144;
            else if (uIn == uSdM.km && uOut == uSdM.mi) return value / 1.6093;
            else if (uIn == uSdM.mq && uOut == uSdM.ftsq) return value / 0.09290304;
            else if (uIn == uSdM.mmH2O && uOut == uSdM.bar) return value * 9.80665e-05;
            else if (uIn == uSdM.m && uOut == uSdM.ft) return value / 0.3048;
            else return value;
        }

        /// <summary>
        /// Starts from the enum member's own name and swaps in a readable symbol only for the
        /// listed members. The result is always wrapped in square brackets, so uSdM.inch gives
        /// "[in]" and an unlisted member such as mm gives "[mm]".
        /// </summary>
        public static string getString(uSdM u)
        {
            string sRes = u.ToString();
            if (u == uSdM.inch) sRes = "in";
            else if (u == uSdM.litri_sec) sRes = "l/s";
            else if (u == uSdM.mc_sec) sRes = "mc/s";
            else if (u == uSdM.m_sec) sRes = "m/s";
            else if (u == uSdM.km_h) sRes = "km/h";
            else if (u == uSdM.kg_sec) sRes = "kg/s";
            else if (u == uSdM.m_s2) sRes = "m/s^2";
            else if (u == uSdM.kN_m) sRes = "kN/m";
            else if (u == uSdM.kN_mq) sRes = "kN/mq";
            else if (u == uSdM.kN_cmq) sRes = "kN/cmq";
            else if (u == uSdM.kN_cm) sRes = "kN/cm";
            else if (u == uSdM.kN_mmq) sRes = "kN/mmq";
            else if (u == uSdM.N_mq) sRes = "N/mq";
            else if (u == uSdM.kN_mc) sRes = "kN/mc";
            else if (u == uSdM.kg_mc) sRes = "kg/mc";
            else if (u == uSdM.grado_sg) sRes = "°";
            else if (u == uSdM.grado_sd) sRes = "°d";
            else if (u == uSdM.grado_c) sRes = "°c";
            else if (u == uSdM.rad) sRes = "rad";
            else if (u == uSdM.kg_m) sRes = "kg/m";
            else if (u == uSdM.kg_mq) sRes = "kg/mq";
            else if (u == uSdM.t_mq) sRes = "t/mq";
            else if (u == uSdM.daN_mq) sRes = "daN/mq";
            else if (u == uSdM.W_mK) sRes = "W/mK";
            else if (u == uSdM.W_mq) sRes = "W/mq";
            else if (u == uSdM.W_mc) sRes = "W/mc";
            else if (u == uSdM.mqK_W) sRes = "mqK/W";
            else if (u == uSdM.gradoc) sRes = "°C";
            else if (u == uSdM.gradoK) sRes = "°K";
            else if (u == uSdM.gradoF) sRes = "°F";
            else if (u == uSdM.litri_h) sRes = "litri/h";
            else if (u == uSdM.litri_min) sRes = "litri/min";
            else if (u == uSdM.mm_h) sRes = "mm/h";
            else if (u == uSdM.mc_h) sRes = "mc/h";
            else if (u == uSdM.mmH2O_m) sRes = "mmH2O/m";
            else if (u == uSdM.cm4) sRes = "cm^4";
            else if (u == uSdM.cm3) sRes = "cm^3";
            else if (u == uSdM.kPa_m) sRes = "kPa/m";
            else if (u == uSdM.litri_sec_ha) sRes = "l/s/ha";
            else if (u == uSdM.cf) sRes = "cubic feet";
            else if (u == uSdM.kJ_mc) sRes = "kJ/mc";
            else if (u == uSdM.mq_sec) sRes = "mq/sec";
            else if (u == uSdM.V) sRes = "volt";
            else if (u == uSdM.Hz) sRes = "herz";
            else if (u == uSdM.amp) sRes = "ampere";
            else if (u == uSdM.mc_ha) sRes = "mc/ha";
            return "[" + sRes + "]";
        }

        /// <summary>
        /// Unlisted members, and several that are listed explicitly, come back as
        /// uSdM_Type.undefined. Callers cannot tell an unclassified unit from one deliberately left
        /// without a category.
        /// </summary>
        public static uSdM_Type getType(uSdM u)
        {
            uSdM_Type uSdM_res = uSdM_Type.undefined;
            if (u == uSdM.inch) uSdM_res = uSdM_Type.lunghezza;
            else if (u == uSdM.mm) uSdM_res = uSdM_Type.lunghezza;
            else if (u == uSdM.cm) uSdM_res = uSdM_Type.lunghezza;
            else if (u == uSdM.m) uSdM_res = uSdM_Type.lunghezza;
            else if (u == uSdM.litri_sec) uSdM_res = uSdM_Type.portata;
            else if (u == uSdM.mc_sec) uSdM_res = uSdM_Type.portata;
            else if (u == uSdM.m_sec) uSdM_res = uSdM_Type.velocità;
            else if (u == uSdM.kg_sec) uSdM_res = uSdM_Type.undefined;
            else if (u == uSdM.m_s2) uSdM_res = uSdM_Type.undefined;
            else if (u == uSdM.kN_m) uSdM_res = uSdM_Type.carico;
            else if (u == uSdM.kN_mq) uSdM_res = uSdM_Type.pressione;
            else if (u == uSdM.kN_cmq) uSdM_res = uSdM_Type.pressione;
            else if (u == uSdM.N_mq) uSdM_res = uSdM_Type.pressione;
            else if (u == uSdM.kN_mc) uSdM_res = uSdM_Type.densità;
            else if (u == uSdM.kg_mc) uSdM_res = uSdM_Type.densità;
            else if (u == uSdM.grado_sg) uSdM_res = uSdM_Type.angolo;
            else if (u == uSdM.grado_sd) uSdM_res = uSdM_Type.angolo;
            else if (u == uSdM.grado_c) uSdM_res = uSdM_Type.angolo;
            else if (u == uSdM.rad) uSdM_res = uSdM_Type.angolo;
            else if (u == uSdM.kg_m) uSdM_res = uSdM_Type.undefined;
            else if (u == uSdM.kg_mq) uSdM_res = uSdM_Type.pressione;
            else if (u == uSdM.t_mq) uSdM_res = uSdM_Type.pressione;
            else if (u == uSdM.daN_mq) uSdM_res = uSdM_Type.pressione;
            else if (u == uSdM.W_mK) uSdM_res = uSdM_Type.undefined;
            else if (u == uSdM.W_mq) uSdM_res = uSdM_Type.undefined;
            else if (u == uSdM.W_mc) uSdM_res = uSdM_Type.undefined;
            else if (u == uSdM.mqK_W) uSdM_res = uSdM_Type.undefined;
            else if (u == uSdM.gradoc) uSdM_res = uSdM_Type.temperatura;
            else if (u == uSdM.gradoK) uSdM_res = uSdM_Type.temperatura;
            else if (u == uSdM.gradoF) uSdM_res = uSdM_Type.temperatura;
            else if (u == uSdM.litri_h) uSdM_res = uSdM_Type.portata;
            else if (u == uSdM.litri_min) uSdM_res = uSdM_Type.portata;
            else if (u == uSdM.mm_h) uSdM_res = uSdM_Type.intensità;
            else if (u == uSdM.mmH2O_m) uSdM_res = uSdM_Type.perdita_carico;
            else if (u == uSdM.kcal_h) uSdM_res = uSdM_Type.potenza;
            else if (u == uSdM.W) uSdM_res = uSdM_Type.potenza;
            else if (u == uSdM.kW) uSdM_res = uSdM_Type.potenza;
            else if (u == uSdM.kPa) uSdM_res = uSdM_Type.pressione;
            else if (u == uSdM.MPa) uSdM_res = uSdM_Type.pressione;
            return uSdM_res;
        }

        /// <summary>
        /// Each _convL entry is millimetres per unit, so dividing the input factor by the output
        /// factor gives the multiplier. For example, index 1 (10) to index 0 (1) turns 5 into 50.
        /// Indexes outside 0..7 return 0 rather than throwing.
        /// </summary>
        public static double Convert(uSdM_L uIn, uSdM_L uOut, double value)
        {
            int iIn = System.Convert.ToInt16(uIn);
            int iOut = System.Convert.ToInt16(uOut);
            if (iIn < 0 || iIn > 7 || iOut < 0 || iOut > 7) return 0;
            return _convL[iIn] / _convL[iOut] * value;
        }
        /// <summary>
        /// Builds area factors by squaring the length factor at the same index in _convL, so index
        /// 1 to index 0 multiplies by 10²/1² = 100. The 0..7 bound mirrors the length overload.
        /// </summary>
        public static double Convert(uSdM_S uIn, uSdM_S uOut, double value)
        {
            int iIn = System.Convert.ToInt16(uIn);
            int iOut = System.Convert.ToInt16(uOut);
            if (iIn < 0 || iIn > 7 || iOut < 0 || iOut > 7) return 0;
            return Math.Pow(_convL[iIn], 2) / Math.Pow(_convL[iOut], 2) * value;
        }
        /// <summary>
        /// The bound comes from the length of _unitàV, so it tracks the six volume names. Factors
        /// are cubic centimetres per unit: index 2 (1000) to index 0 turns 1 into 1000.
        /// </summary>
        public static double Convert(uSdM_V uIn, uSdM_V uOut, double value)
        {
            int iIn = System.Convert.ToInt16(uIn);
            int iOut = System.Convert.ToInt16(uOut);
            if (iIn < 0 || iIn > _unitàV.Length - 1 || iOut < 0 || iOut > _unitàV.Length - 1) return 0;
            return _convV[iIn] / _convV[iOut] * value;
        }
        /// <summary>
        /// Factors are grams per unit. The force units N, daN and kN enter through standard
        /// gravity, so 1 N counts as about 101.97 g. Out-of-range indexes return 0.
        /// </summary>
        public static double Convert(uSdM_M uIn, uSdM_M uOut, double value)
        {
            int iIn = System.Convert.ToInt16(uIn);
            int iOut = System.Convert.ToInt16(uOut);
            if (iIn < 0 || iIn > 6 || iOut < 0 || iOut > 6) return 0;
            return _convM[iIn] / _convM[iOut] * value;
        }
        /// <summary>
        /// Factors are joules per unit. For example, index 4 (3600000) to index 0 turns 1 kWh into
        /// 3600000 J, and index 6 (4184) to index 5 (4.184) turns 1 kcal into 1000 cal.
        /// </summary>
        public static double Convert(uSdM_E uIn, uSdM_E uOut, double value)
        {
            int iIn = System.Convert.ToInt16(uIn);
            int iOut = System.Convert.ToInt16(uOut);
            if (iIn < 0 || iIn > 6 || iOut < 0 || iOut > 6) return 0;
            return _convE[iIn] / _convE[iOut] * value;
        }
        /// <summary>
        /// Factors in _convP are kilopascals per unit. Index 2 (100) to index 0 (1) turns 1 bar
        /// into 100 kPa. Indexes above iMax or below 0 return 0.
        /// </summary>
        public static double Convert(uSdM_P uIn, uSdM_P uOut, double value)
        {
            int iMax = 10;
            int iIn = System.Convert.ToInt16(uIn);
            int iOut = System.Convert.ToInt16(uOut);
            if (iIn < 0 || iIn > iMax || iOut < 0 || iOut > iMax) return 0;
            return _convP[iIn] / _convP[iOut] * value;
        }


        /// <summary>
        /// Exact, case-sensitive match on the symbol. Any unrecognised text falls back to mm rather
        /// than failing, and a null argument throws because Equals is called on it.
        /// </summary>
        public static uSdM_L getSdM_L(string sdmL)
        {
            if (sdmL.Equals("mm")) return uSdM_L.mm;
            else if (sdmL.Equals("cm")) return uSdM_L.cm;
            else if (sdmL.Equals("m")) return uSdM_L.m;
            else if (sdmL.Equals("km")) return uSdM_L.km;
            else if (sdmL.Equals("inch")) return uSdM_L.inch;
            else if (sdmL.Equals("ft")) return uSdM_L.ft;
            else if (sdmL.Equals("yd")) return uSdM_L.yd;
            else if (sdmL.Equals("mi")) return uSdM_L.mi;
            else return uSdM_L.mm;
        }
        /// <summary>
        /// Same exact-match rule as getSdM_L, with mmq as the fallback for unknown text.
        /// </summary>
        public static uSdM_S getSdM_S(string sdmS)
        {
            if (sdmS.Equals("mmq")) return uSdM_S.mmq;
            else if (sdmS.Equals("cmq")) return uSdM_S.cmq;
            else if (sdmS.Equals("mq")) return uSdM_S.mq;
            else if (sdmS.Equals("kmq")) return uSdM_S.kmq;
            else if (sdmS.Equals("inchsq")) return uSdM_S.inchsq;
            else if (sdmS.Equals("ftsq")) return uSdM_S.ftsq;
            else if (sdmS.Equals("ydsq")) return uSdM_S.ydsq;
            else if (sdmS.Equals("misq")) return uSdM_S.misq;
            else return uSdM_S.mmq;
        }
        /// <summary>
        /// The imperial names contain a space ("cu in") while the enum members use an underscore.
        /// Unknown text falls back to cmc.
        /// </summary>
        public static uSdM_V getSdM_V(string sdmV)
        {
            if (sdmV.Equals("cmc")) return uSdM_V.cmc;
            else if (sdmV.Equals("cu in")) return uSdM_V.cu_in;
            else if (sdmV.Equals("dmc")) return uSdM_V.dmc;
            else if (sdmV.Equals("cu ft")) return uSdM_V.cu_ft;
            else if (sdmV.Equals("cu yd")) return uSdM_V.cu_yd;
            else if (sdmV.Equals("mc")) return uSdM_V.mc;
            else return uSdM_V.cmc;
        }
        /// <summary>
        /// Unknown text falls back to g. The match is case-sensitive, so "n" does not map to N.
        /// </summary>
        public static uSdM_M getSdM_M(string sdmM)
        {
            if (sdmM.Equals("g")) return uSdM_M.g;
            else if (sdmM.Equals("N")) return uSdM_M.N;
            else if (sdmM.Equals("kg")) return uSdM_M.kg;
            else if (sdmM.Equals("daN")) return uSdM_M.daN;
            else if (sdmM.Equals("kN")) return uSdM_M.kN;
            else if (sdmM.Equals("t")) return uSdM_M.t;
            else return uSdM_M.g;
        }
        /// <summary>
        /// Unknown text falls back to J.
        /// </summary>
        public static uSdM_E getSdM_E(string sdmE)
        {
            if (sdmE.Equals("J")) return uSdM_E.J;
            else if (sdmE.Equals("kJ")) return uSdM_E.kJ;
            else if (sdmE.Equals("MJ")) return uSdM_E.MJ;
            else if (sdmE.Equals("Wh")) return uSdM_E.Wh;
            else if (sdmE.Equals("kWh")) return uSdM_E.kWh;
            else if (sdmE.Equals("cal")) return uSdM_E.cal;
            else if (sdmE.Equals("kcal")) return uSdM_E.kcal;
            else return uSdM_E.J;
        }


        /// <summary>
        /// Order matters. getConversionTable parses each of these names into a uSdM member, and
        /// _convL holds the factor for the name at the same index.
        /// </summary>
        public static string[] _unitàL = new string[] { "mm", "cm", "inch", "ft", "yd", "m", "km", "mi" };
        /// <summary>
        /// Millimetres per unit, with entries following the name order of _unitàL.
        /// </summary>
        public static double[] _convL = new double[] { 1.0, 10.0, 25.4, 304.8, 914.4, 1000, 1000000, 1609344 };
        public static string[] _unitàS = new string[] { "mmq", "cmq", "mq", "kmq", "inchsq", "ftsq", "ydsq", "misq" };
        public static string[] _unitàV = new string[] { "cmc", "cu in", "dmc", "cu ft", "cu yd", "mc" };
        /// <summary>
        /// Cubic centimetres per unit, built as cubes of the linear sizes in centimetres (2.54,
        /// 30.48, 91.44 and 100).
        /// </summary>
        public static double[] _convV = new double[] { 1.0, Math.Pow(2.54, 3), 1000, Math.Pow(30.48, 3), Math.Pow(91.44, 3), Math.Pow(100, 3) };
        public static string[] _unitàM = new string[] { "g", "N", "kg", "daN", "kN", "t" };
        /// <summary>
        /// Grams per unit, following the name order of _unitàM.
        /// </summary>
        public static double[] _convM = new double[] { 1.0, 101.971621, 1000, 1019.71621, 101971.621, 1000000 };

        public static string[] _unitàE = new string[] { "J", "kJ", "MJ","Wh","kWh","cal","kcal" };
        /// <summary>
        /// Joules per unit. Wh is 3600 J and cal is 4.184 J.
        /// </summary>
        public static double[] _convE = new double[] { 1.0, 1000, 1000000, 3600, 3600000, 4.184, 4184 };
        

        /// <summary>
        /// Only length is expanded into one line per unit. Every other type yields a single line
        /// with the unit name and the value to at most four decimals.
        /// </summary>
        public static string getConversionTable(uSdM_Type ut, uSdM u, double value)
        {
            StringBuilder sb = new StringBuilder();
            if (ut == uSdM_Type.lunghezza)
                for (int i = 1; i <= _unitàL.Length; i++)
                {
                    // Enum.Parse ignores case here but throws if a name in _unitàL has no uSdM
                    // member.
                    uSdM uOut = (uSdM)Enum.Parse(typeof(uSdM), _unitàL[i - 1], true);
                    // Finds the input unit's position by name. It is -1 when the unit is not one
                    // of the eight length names, and that selects the pairwise fallback below.
                    int iIn = Array.IndexOf(_unitàL, u.ToString());
                    // With u = cm and value 2, iIn is 1. The "mm" row gives 10 / 1 × 2 = 20 and
                    // the "m" row gives 10 / 1000 × 2 = 0.02. In the fallback, unlisted pairs echo
                    // the input value.
                    double cValue = iIn < 0 ? Convert(u, uOut, value) : _convL[iIn] / _convL[i - 1] * value;
                    // Length rows use the default number format, unlike the four-decimal format
                    // used for other types.
                    sb.AppendLine(cValue.ToString() + " " + _unitàL[i - 1]);
                }
            else
                sb.AppendLine(u.ToString() + " " + value.ToString("0.####"));

            return sb.ToString();

        }
        /// <summary>
        /// Each name sits at the same index as its kilopascal factor in _convP.
        /// </summary>
        public static string[] _unitàP = new string[] { "kPa", "MPa", "bar", "kg_cmq", "N_mq", "t_mq", "kN_cmq", "atm","mca","mmH20" };
        /// <summary>
        /// For example, atm is 101.325 kPa, a metre of water column is 9.80665 kPa and a millimetre
        /// of water is 0.00980665 kPa.
        /// </summary>
        public static double[] _convP = new double[] { 1.0, 1000, 100, 98.0665, 0.001, 9.80665, 10000, 101.325, 9.80665, 0.00980665 };

        /// <summary>
        /// Uses case-sensitive substring search, so the order of checks decides the result. "mm",
        /// "cm", "km" and "mi" all contain "m" and must be tested before it, otherwise "12 mm"
        /// would return m. Text that matches none of the units returns def.
        /// </summary>
        public static uSdM_L findUnitL(string source, uSdM_L def)
        {
            if (source.Contains("mm")) return uSdM_L.mm;
            else if (source.Contains("cm")) return uSdM_L.cm;
            else if (source.Contains("km")) return uSdM_L.km;
            else if (source.Contains("mi")) return uSdM_L.mi;
            else if (source.Contains("m")) return uSdM_L.m;
            else if (source.Contains("inch")) return uSdM_L.inch;
            else if (source.Contains("ft")) return uSdM_L.ft;
            else if (source.Contains("yd")) return uSdM_L.yd;
            else return def;
        }


    }

}
