/*
 * Models a tank that holds a list of outflow openings and a current head. The base class returns
 * zero for area, volume and level change, and the rectangular subclass overrides these using a
 * constant plan area. Outflow is either a fixed value or the sum of the openings' discharges at a
 * given head.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using static selbeZa.libf_Qstrade;

namespace selbeZa
{
    public class Serbatoio
    {
        public double hs;    // Quota di soglia
        /// <summary>
        /// Filled only through addluce or addluceRett, and read by calcQu.
        /// </summary>
        private List<Luce> luci;
        public double Qu; // Deflusso in uscita
        public double h;  // Battente attaule nel serbatoio
        public Serbatoio(double hs)
        {
            this.hs = hs;
            luci = new List<Luce>();
            // With Qu at zero, calcQu falls back to the openings until setQuConst sets a nonzero
            // value.
            this.Qu = 0;
            this.h = 0;
        }

        public virtual double getA(double h)
        {
            return 0;
        }
        public virtual double getW(double h)
        {
            return 0;
        }

        public virtual double getdh(double dW)
        {
            return 0;
        }

        public void addluce(Luce luce)
        {
            luci.Add(luce);
        }

        public void addluceRett(double b, double h, double hg, double mu)
        {
            luci.Add(new LuceRett(b, h, hg, mu));
        }

        public void setQuConst(double Qu)
        {
            this.Qu = Qu;
        }

        public double calcQu(double h)
        {
            double Q = this.Qu;
            // A nonzero Qu overrides every opening. With Qu zero and no openings, the result is 0.
            if(this.Qu==0 && luci.Count>0)
            {
                foreach (Luce e in luci)
                    Q += +e.getQ(h);
            }
            return Q;
        }


        public void seth(double h)
        {
            this.h = h;
        }

        /// <summary>
        /// Restituise la Qu uscente
        /// </summary>
        /// <param name="Qe"></param>
        /// <returns></returns>
        public Ft getQu(Ft Qe)
        {
            Idrogramma Qu = new Idrogramma();
            double dt = 1;
            // Reads the head stored by seth, which starts at zero.
            double W = getW(h);
            return Qu;
        }
    }

    public class SerbatoioRett : Serbatoio
    {
        public double B1;   // Dimensione in pianta b
        public double B2; // Dimensione in pianta l
        public SerbatoioRett(double B1,double B2,double hs) : base(hs)
        {
            this.B1 = B1;
            this.B2 = B2;
        }
        public override double getA(double h)
        {
            return B1 * B2;
        }
        public override double getW(double h)
        {
            // Volume is plan area times head, for example 3·4·1.5 = 18.
            return B1*B2*h;
        }

        public override double getdh(double dW)
        {
            // Plan area does not depend on head, so a volume change of 24 in a 3×4 tank raises the
            // level by 2.
            return dW/getA(h);
        }
    }
}
