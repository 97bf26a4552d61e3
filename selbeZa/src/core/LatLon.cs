/*
 * Geographic position held in decimal degrees and read from "lat;lon" text, with semicolon or
 * space as separator. It is written back with invariant point decimals.
 */
using System;
using System.Globalization;

namespace selbeZa.core
{
    /// <summary>
    /// posizione geografica (gradi decimali), salvata come testo "lat;lon"
    /// </summary>
    public class LatLon
    {
        public double lat, lon;

        public LatLon(string s)
        {
            // With empty text, or fewer than two parts below, lat and lon stay 0.
            if (string.IsNullOrEmpty(s)) return;
            string[] p = s.Split(new char[] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length >= 2)
            {
                lat = ExtConvert.ToDouble(p[0]);
                lon = ExtConvert.ToDouble(p[1]);
            }
        }

        public override string ToString()
        {
            return lat.ToString(CultureInfo.InvariantCulture) + ";" + lon.ToString(CultureInfo.InvariantCulture);
        }
    }
}
