using System;
using System.Globalization;

namespace selbeZa
{
    /// <summary>
    /// range of a property as written in its Range attribute: "[min;max]", with "]" before min or "[" after max for an open end
    /// </summary>
    public static class csiRange
    {
        public static bool inRange(string range, double value)
        {
            string r = range.Trim();
            string[] lim = r.Substring(1, r.Length - 2).Split(';');
            double min = Convert.ToDouble(lim[0], CultureInfo.InvariantCulture);
            double max = Convert.ToDouble(lim[1], CultureInfo.InvariantCulture);
            bool bMin = r.StartsWith("[") ? value >= min : value > min;
            bool bMax = r.EndsWith("]") ? value <= max : value < max;
            return bMin && bMax;
        }
    }
}
