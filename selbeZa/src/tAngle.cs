/*
 * Holds an angle in centesimal units, 400 per full turn, and converts it to radians and to degrees
 * for trigonometry. The static flags b0400 and b0200 are shared by every instance. They decide
 * whether the constructors that take a value wrap it into 0..400 or 0..200, while the default
 * constructor and sum do not wrap.
 */
using System;



namespace selbeZa
{
    public class tAngle
    {
        /// <summary>
        /// Checked before b0200, so when both flags are set the 0..400 range takes precedence.
        /// </summary>
        public static bool b0400;
        public static bool b0200;
        public double cent;

        public tAngle()
        {
            cent = 0.0;
        }
        public tAngle(double value)
        {
            cent = value;
            // Only one correction is applied: with b0400 set, -30 becomes 370 but -450 becomes
            // -50, and exactly 400 is left as it is.
            if (b0400 && cent < 0)
                cent += 400;
            else if (b0400 && cent > 400)
                cent -= 400;
            else if (b0200 && cent < 0)
                cent += 200;
            else if (b0200 && cent > 200)
                cent -= 200;
        }
        public tAngle(double value, mAngle m)
        {
            // 90 in degrees gives 100, and PI in radians gives 200; any other mAngle value leaves
            // cent at 0 before the wrap.
            if (m == mAngle.cent)
                cent = value;
            else if (m == mAngle.sessadec)
                cent = value * 200.0 / 180.0;
            else if (m == mAngle.rad)
                cent = value * 200.0 / Math.PI;
            if (b0400 && cent < 0)
                cent += 400;
            else if (b0400 && cent > 400)
                cent -= 400;
            else if (b0200 && cent < 0)
                cent += 200;
            else if (b0200 && cent > 200)
                cent -= 200;
        }

        public double rad
        {
            get
            {
                return cent * (Math.PI / 200.0);
            }
        }

        public double sessadec
        {
            get
            {
                return cent * (180.0 / 200.0);
            }
        }

        public double sin()
        {
            double dbRet = 0;
            dbRet = Math.Sin(rad);

            return dbRet;
        }
        public double cos()
        {
            double dbRet = 0;
            dbRet = Math.Cos(rad);

            return dbRet;
        }
        /// <summary>
        /// The sum is stored without wrapping, even when b0400 or b0200 is set.
        /// </summary>
        public void sum(tAngle a, tAngle b)
        {
            cent = a.cent + b.cent;
        }
    }
}
