/*
 * Holds a time series keyed by time in hours; add stores samples and getF reads them back, and
 * Pluviogramma reuses it unchanged.
 */
using System.Collections.Generic;

namespace selbeZa
{
    public class Ft
    {
        public Dictionary<double, double> F;  // key = tempo [ore], value = misura in quell'ore

        public Ft()
        {
            F = new Dictionary<double, double>();
        }

        public void add(double t, double value)
        {
            // Throws if the same time is added twice.
            F.Add(t, value);
        }

        public double getF(double t)
        {
            double val = 0.0;
            // Matches only the exact key, so a missing time yields 0.0.
            F.TryGetValue(t, out val);
            return val;
        }
    }

    public class Pluviogramma : Ft
    {
        public Pluviogramma() : base() { }
    }
}
