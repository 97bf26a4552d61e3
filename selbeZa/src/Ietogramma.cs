using System;

namespace selbeZa
{
    /// <summary>
    /// ietogramma sintetico asssegnato ad una legge di pioggia IY
    /// </summary>
    public class Ietogramma : Ft
    {
        public enum IetoType {rett, triang, chicago};
        public Ietogramma():base()
        { }

        public Ietogramma(double durata, double dt, LeggePioggia lp, IetoType distribuzione):base()
        { 
            if( distribuzione == IetoType.rett)  this.makeIetoRett(durata, dt, lp);
            else    
            if( distribuzione == IetoType.triang) this.makeIetoTriang(durata, dt, lp);
            else
            if( distribuzione == IetoType.chicago) this.makeIetoChicago(durata, dt, lp);
        }

        public void makeIetoRett(double durata, double dt, LeggePioggia lp)
        {
            double im = lp.getI(durata);
            this.makeIetoRett(durata, dt, im);
        }

        public void makeIetoRett(double durata, double dt, double im)
        {
            F.Clear();
            for( double t=0; t <= durata; t += dt)
                add(t, im);
        }

        public void makeIetoTriang(double durata, double dt, LeggePioggia lp)
        {
            F.Clear();
        }

        public void makeIetoChicago(double durata, double dt, LeggePioggia lp)
        {
            F.Clear();
            for (double t = 0; t <= durata; t += dt)
                add(t, makeIetoChicago(durata, lp.a, lp.n, t));  // lp.a orario
        }

        public double makeIetoChicago(double durata, double lp_a, double lp_n, double t)
        {
            // t appartiene ad un intervallo di X
            int dt0 = (int)Math.Truncate(t*60);
            int dt1 = dt0 + 1;

            t = (dt0 + dt1) / 2.0 / 60.0;
            // posizione del picco di pioggia
            double r = 0.40;        // 20-80%
            double tt = durata * r; // picco del ietogramma di Chicago
            double t1 = 0.97 * tt;
            double t2 = 1.08 * tt;

            if (t >= durata) return 0.0;

            if (t > t1 && t <= tt) t = t1;      // durata del ramo di salita
            else
            if (t >= tt && t <= t2) t = t2;    // durata del ramo di discesa

            double h = 0.0; // ordinata del ietogramma di Chicago
            if (t <= tt)
                h = lp_n * lp_a * Math.Pow((tt - t) / r, lp_n - 1); // ramo ascendete
            else
                h = lp_n * lp_a * Math.Pow((t - tt) / (1-r), lp_n - 1); // ramo discendente

            return h;
        }

    }
}
