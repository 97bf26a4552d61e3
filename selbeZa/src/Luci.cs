/*
 * Models outflow openings. The base class reports an area of zero, so its discharge is zero unless
 * a subclass, such as the rectangular one, supplies an area.
 */
using System;

namespace selbeZa
{
    public class Luce
    {
        public double hg; // Quota soglia luce
        public double mu;
        public Luce(double hg, double mu)
        {
            this.hg = hg;
            this.mu = mu;
        }

        public virtual double getArea()
        {
            return 0;
        }

        public double getQ(double h)
        {
            // Discharge is area·mu·√(2·9.81·h). For example, b=h=0.5, mu=0.6 and head 1 give
            // 0.25·0.6·4.429 ≈ 0.664.
            return getArea()*mu*Math.Sqrt(2*9.81*h);
        }
    }

    public class LuceRett : Luce
    {
        public double b; // Base
        public double h; // Altezza
        public LuceRett(double b,double h, double hg, double mu) : base(hg,mu)
        {
            this.b = b;
            this.h = h;
        }
        public override double getArea()
        {
            return b*h;
        }
    }
}
