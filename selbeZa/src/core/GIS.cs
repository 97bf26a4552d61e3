/*
 * Converts WGS84 latitude/longitude to and from UTM using the transverse Mercator series
 * expansions. It also fits an affine map from UTM to a model's own N/E frame. LLtoUTM chooses the
 * zone, including the southern Norway and Svalbard exceptions, and appends the latitude band
 * letter. UTMtoLL reads the zone number and hemisphere back from that string. ConversioneWGS84
 * projects each known point with LLtoUTM, accumulates least-squares normal equations, and solves
 * them with Cramer's rule.
 */
using System;
using System.Collections.Generic;

namespace selbeZa.core
{
    /// <summary>
    /// conversioni di coordinate WGS84: latitudine/longitudine (gradi) e UTM (N,E in metri, zona es. "33T")
    /// </summary>
    public static class GIS
    {
        const double a = 6378137.0;               // semiasse maggiore WGS84
        const double eccSquared = 0.00669438;      // eccentricità al quadrato
        /// <summary>
        /// UTM scale factor on the zone's central meridian.
        /// </summary>
        const double k0 = 0.9996;

        static string latitudeBand(double lat)
        {
            const string bands = "CDEFGHJKLMNPQRSTUVWX";
            // Band letters exist only from 80°S to 84°N, and outside that range "Z" is returned.
            if (lat < -80 || lat > 84) return "Z";
            // Each band covers 8°. For example, lat 45 gives floor(125/8) = 15, which is 'T'. The
            // 12° band X at the top is covered by the Min clamp, so lat 84 gives index 20, clamped
            // to 19, which is 'X'.
            int i = (int)Math.Floor((lat + 80) / 8);
            return bands[Math.Min(i, bands.Length - 1)].ToString();
        }

        public static void LLtoUTM(double lat, double lon, out double N, out double E, out string zone)
        {
            // Wraps longitude into [-180, 180). For example, 190 gives 370 - 360 - 180 = -170.
            double lonTmp = (lon + 180) - Math.Floor((lon + 180) / 360) * 360 - 180;
            // Zones are 6° wide starting at -180. For example, lon 12.5 gives (192.5/6) + 1, which
            // is zone 33.
            int zoneNumber = (int)((lonTmp + 180) / 6) + 1;
            // Southern Norway exception: zone 32 is widened to cover 3°..12° between 56° and 64°
            // N.
            if (lat >= 56.0 && lat < 64.0 && lonTmp >= 3.0 && lonTmp < 12.0) zoneNumber = 32;
            // Svalbard exception: between 72° and 84° N these longitude ranges use only the odd
            // zones 31, 33, 35 and 37.
            if (lat >= 72.0 && lat < 84.0)
            {
                if (lonTmp >= 0.0 && lonTmp < 9.0) zoneNumber = 31;
                else if (lonTmp >= 9.0 && lonTmp < 21.0) zoneNumber = 33;
                else if (lonTmp >= 21.0 && lonTmp < 33.0) zoneNumber = 35;
                else if (lonTmp >= 33.0 && lonTmp < 42.0) zoneNumber = 37;
            }
            double latRad = lat * Math.PI / 180, lonRad = lonTmp * Math.PI / 180;
            // Central meridian of the zone. For example, zone 33 gives 15°.
            double lonOriginRad = ((zoneNumber - 1) * 6 - 180 + 3) * Math.PI / 180;
            double eccPrimeSquared = eccSquared / (1 - eccSquared);
            double n = a / Math.Sqrt(1 - eccSquared * Math.Sin(latRad) * Math.Sin(latRad));
            double t = Math.Tan(latRad) * Math.Tan(latRad);
            double c = eccPrimeSquared * Math.Cos(latRad) * Math.Cos(latRad);
            double aa = Math.Cos(latRad) * (lonRad - lonOriginRad);
            // Meridian arc length from the equator to the latitude.
            double m = a * ((1 - eccSquared / 4 - 3 * eccSquared * eccSquared / 64 - 5 * eccSquared * eccSquared * eccSquared / 256) * latRad
                - (3 * eccSquared / 8 + 3 * eccSquared * eccSquared / 32 + 45 * eccSquared * eccSquared * eccSquared / 1024) * Math.Sin(2 * latRad)
                + (15 * eccSquared * eccSquared / 256 + 45 * eccSquared * eccSquared * eccSquared / 1024) * Math.Sin(4 * latRad)
                - (35 * eccSquared * eccSquared * eccSquared / 3072) * Math.Sin(6 * latRad));
            // A false easting of 500 000 m keeps eastings positive on both sides of the central
            // meridian.
            E = k0 * n * (aa + (1 - t + c) * aa * aa * aa / 6 + (5 - 18 * t + t * t + 72 * c - 58 * eccPrimeSquared) * Math.Pow(aa, 5) / 120) + 500000.0;
            N = k0 * (m + n * Math.Tan(latRad) * (aa * aa / 2 + (5 - t + 9 * c + 4 * c * c) * Math.Pow(aa, 4) / 24
                + (61 - 58 * t + t * t + 600 * c - 330 * eccPrimeSquared) * Math.Pow(aa, 6) / 720));
            // In the southern hemisphere a false northing of 10 000 000 m keeps northings
            // positive.
            if (lat < 0) N += 10000000.0;
            zone = zoneNumber.ToString() + latitudeBand(lat);
        }

        public static void UTMtoLL(double N, double E, string zone, out double lat, out double lon)
        {
            // The zone string is read as leading digits followed by an optional band letter.
            string z = (zone ?? "").Trim().ToUpper();
            int k = 0;
            while (k < z.Length && char.IsDigit(z[k])) k++;
            // With no leading digits the zone number defaults to 33.
            int zoneNumber = k > 0 ? int.Parse(z.Substring(0, k)) : 33;
            // A band letter before 'N' (C..M) means southern hemisphere. For example, "23K" is
            // south and "33T" is north. With no letter the point is taken as north.
            bool south = k < z.Length && z[k] < 'N';
            double eccPrimeSquared = eccSquared / (1 - eccSquared);
            double e1 = (1 - Math.Sqrt(1 - eccSquared)) / (1 + Math.Sqrt(1 - eccSquared));
            // Removes the false easting and, for the south, the false northing added by LLtoUTM.
            double x = E - 500000.0, y = south ? N - 10000000.0 : N;
            double lonOrigin = (zoneNumber - 1) * 6 - 180 + 3;
            double m = y / k0;
            double mu = m / (a * (1 - eccSquared / 4 - 3 * eccSquared * eccSquared / 64 - 5 * eccSquared * eccSquared * eccSquared / 256));
            // Footpoint latitude: the latitude whose meridian arc equals the northing, from the
            // series in mu.
            double phi1 = mu + (3 * e1 / 2 - 27 * e1 * e1 * e1 / 32) * Math.Sin(2 * mu)
                + (21 * e1 * e1 / 16 - 55 * e1 * e1 * e1 * e1 / 32) * Math.Sin(4 * mu)
                + (151 * e1 * e1 * e1 / 96) * Math.Sin(6 * mu);
            double n1 = a / Math.Sqrt(1 - eccSquared * Math.Sin(phi1) * Math.Sin(phi1));
            double t1 = Math.Tan(phi1) * Math.Tan(phi1);
            double c1 = eccPrimeSquared * Math.Cos(phi1) * Math.Cos(phi1);
            double r1 = a * (1 - eccSquared) / Math.Pow(1 - eccSquared * Math.Sin(phi1) * Math.Sin(phi1), 1.5);
            double d = x / (n1 * k0);
            lat = phi1 - (n1 * Math.Tan(phi1) / r1) * (d * d / 2 - (5 + 3 * t1 + 10 * c1 - 4 * c1 * c1 - 9 * eccPrimeSquared) * Math.Pow(d, 4) / 24
                + (61 + 90 * t1 + 298 * c1 + 45 * t1 * t1 - 252 * eccPrimeSquared - 3 * c1 * c1) * Math.Pow(d, 6) / 720);
            // lat is in radians up to here and is converted to degrees.
            lat = lat * 180 / Math.PI;
            lon = (d - (1 + 2 * t1 + c1) * d * d * d / 6 + (5 - 2 * c1 + 28 * t1 - 3 * c1 * c1 + 8 * eccPrimeSquared + 24 * t1 * t1) * Math.Pow(d, 5) / 120) / Math.Cos(phi1);
            // lon is an offset from the zone's central meridian, so the meridian is added back.
            lon = lonOrigin + lon * 180 / Math.PI;
        }

        /// <summary>
        /// punto noto sia in WGS84 (lat, lon) sia nelle coordinate del modello (N, E)
        /// </summary>
        public class geoPoint3D
        {
            public double lat, lon, N, E;

            public geoPoint3D(double lat, double lon, double N, double E) { this.lat = lat; this.lon = lon; this.N = N; this.E = E; }
        }

        /// <summary>
        /// trasformazione affine (minimi quadrati) dalle coordinate UTM WGS84 a quelle del modello, da almeno 3 punti noti
        /// </summary>
        public class ConversioneWGS84
        {
            /// <summary>
            /// Known points; their order does not change the fit.
            /// </summary>
            List<geoPoint3D> points = new List<geoPoint3D>();
            // E = cE[0] + cE[1]*Eutm + cE[2]*Nutm ; N = cN[0] + cN[1]*Eutm + cN[2]*Nutm
            public double[] cE, cN;

            public void addPoint(geoPoint3D p) { points.Add(p); }

            public bool calc()
            {
                // Three coefficients per axis need at least three points. With fewer, it returns
                // false and leaves cE and cN unchanged.
                if (points.Count < 3) return false;
                double[,] m = new double[3, 3];
                double[] bE = new double[3], bN = new double[3];
                foreach (geoPoint3D p in points)
                {
                    double n, e; string zone;
                    // The zone string from the projection is discarded; only the easting and
                    // northing feed the fit.
                    LLtoUTM(p.lat, p.lon, out n, out e, out zone);
                    // Row [1, e, n]. m accumulates the sum of r·rᵀ, and bE/bN accumulate r times
                    // the model E and N, forming the normal equations.
                    double[] r = { 1, e, n };
                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 3; j++) m[i, j] += r[i] * r[j];
                        bE[i] += r[i] * p.E;
                        bN[i] += r[i] * p.N;
                    }
                }
                // Both axes share the same matrix. A singular matrix, for example with all points
                // collinear, yields null and calc returns false.
                cE = solve3(m, bE);
                cN = solve3(m, bN);
                return cE != null && cN != null;
            }

            static double[] solve3(double[,] m, double[] b)
            {
                double det = det3(m);
                // Near-zero determinant is treated as unsolvable. Otherwise each unknown comes
                // from replacing column k with b (Cramer's rule).
                if (Math.Abs(det) < 1e-9) return null;
                double[] x = new double[3];
                for (int k = 0; k < 3; k++)
                {
                    double[,] mk = (double[,])m.Clone();
                    for (int i = 0; i < 3; i++) mk[i, k] = b[i];
                    x[k] = det3(mk) / det;
                }
                return x;
            }

            static double det3(double[,] m)
            {
                // Cofactor expansion along the first row.
                return m[0, 0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1]) - m[0, 1] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0]) + m[0, 2] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]);
            }
        }
    }
}
