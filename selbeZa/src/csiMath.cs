using System;

namespace selbeZa
{
    /// <summary>
    /// conversioni angolari usate nei calcoli geometrici degli oggetti
    /// </summary>
    public static class csiMath
    {
        /// <summary>
        /// angolo da gradi sessagesimali a radianti
        /// </summary>
        public static double graToRad(double gradi)
        {
            return gradi * Math.PI / 180.0;
        }
    }
}
