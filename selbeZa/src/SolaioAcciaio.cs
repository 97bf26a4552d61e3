/*
 * Runs ultimate and serviceability checks on a floor beam using public fields. Area loads become a
 * line load over a strip Ip/100 wide. The ultimate moment and shear are compared with section
 * resistances, and the mid-span deflections with limits based on the span. Verifica sets gammaM
 * and the end-restraint divisor Km, then runs both checks, which write their results and message
 * strings back into fields. Wy, Ayz and Iy start at zero and must be set before calling it.
 */
using System;

namespace selbeZa
{
    public class SolaioAcciaio
    {


        public double luce=4.0;
        public double alfa = 0;
        public int classe = 0;
        public int categoria = 0;
        public static string[] _ListofTipo = { "Semplice", "Con tavelloni e cls" };

        public static string[] _ListofTipoVincolo =
                { "Appoggio", "Incastro","Semincastro","Personalizzato" };
        public double Ip = 60;
        public double Gp = 78.5;
        public double MassaP= 6;
        public double Wy=0;
        public double Ayz=0;
        public double Iy=0;
        public double E = 210000;
        public double fmk = 18;
        public double fvk = 2;
        public double gammaM = 1.50;
        public int vincolo = 0;
        public double Ke = 12, Km = 12;

       public double G1=0.2, G2 = 1.7, Q1k = 2;
        public double gammaG1 = 1.3, gammaG2 = 1.5, gammaQ = 1.5;
        public double psi01 = 0.7, psi11 = 0.5, psi21 = 0.3;
        public double kmod = 1;

        public double Qp = 0;
        public double qp = 0;
        public double Msd = 0;
        public double Mrd = 0;
        public double Vsd = 0;
        public double Vrd = 0;
        public String verSLU="-";
        public double ufin = 0;
        public String verSLE="-";

        /// <summary>
        /// Example: MassaP 6 and Ip 60 give 6 / 10 / 0.6 = 1.0.
        /// </summary>
        public  double calcG1()
        {
            double G=0;
            G = G+ this.MassaP/10/(this.Ip/100);
            return G;
        }

        public void calcCaratteristiche() { }
        public void calcResistenze() { gammaM= 1.05; }
        /// <summary>
        /// Sets the moment divisor Km, and for cases 1 and 2 also Ke, from vincolo; case 3 keeps
        /// the values already in the fields so custom ones can be used.
        /// </summary>
        public void calcKVincolo() {

            switch (this.vincolo)
            {
                case 0: this.Km = 8;
                       break;
                case 1:this.Km =24;this.Ke=12;
                        break;
                case 2:this.Km =10;this.Ke= 36;
                        break;
                case 3:break;
                
           }
           
        }


        public void verificaSLU()
        {
            this.verSLU = "";
            // With the defaults, Qp = 1.3*0.2 + 1.5*1.7 + 1.5*2 = 5.81 and qp = 5.81*0.6 = 3.486.
            this.Qp = this.gammaG1 * this.G1 + this.gammaG2 * this.G2 + this.gammaQ * this.Q1k;
            this.qp = this.Qp * (this.Ip / 100);
            
            double L = this.luce;

            this.Msd = 0;
            // Avoids dividing by zero; with Km 8 and L 4, Msd = 3.486*16/8 = 6.972.
            if (this.Km !=0)
            {
                this.Msd = this.qp * L * L / this.Km;


            }
            // The factors 1000 and 1000000 together divide Wy*fmk/gammaM by 1000.
            this.Mrd = this.Wy * 1000 * this.fmk / this.gammaM /1000000;
            if (this.Msd > this.Mrd)
                this.verSLU = this.verSLU + " Mmax > Mrd ";

            // Support shear of a uniformly loaded span, qp*L/2, which does not depend on Km.
            this.Vsd = this.qp * L / 2;
            this.Vrd = this.Ayz * ( this.fmk *100) / (this.gammaM * Math.Sqrt( 3)) / 1000;
            if (this.Vsd > this.Vrd)
                this.verSLU = this.verSLU + " Tmax > Vrd";

            // Each failure message is appended, so either or both may appear; only an empty string
            // means the check passed.
            if (this.verSLU.Equals(""))
                this.verSLU = "Verifica soddisfatta";
        }


        double getFreccia(double Q, double L, double E, double Iy)
        {

            return 5 * Q * Math.Pow(L, 4) / (384 * E * Iy);
        }

        public void verificaSLE()
        {
            this.verSLE = "";
            // With the span in cm and E multiplied by 100, getFreccia returns the deflection in
            // cm.
            double Q1 = (this.G1 + this.G2) * (this.Ip / 100)*10;
            // Iy must be above zero for a finite deflection.
            double u1 = getFreccia(Q1, this.luce*100, this.E*100, this.Iy);

            double Q2 = this.Q1k * (this.Ip / 100)*10;
            double u2 = getFreccia(Q2, this.luce * 100, this.E*100, this.Iy);
            this.ufin = u1 + u2;


            // For luce 4 the limits are 0.0033*400 = 1.32 cm on the variable-load deflection u2
            // and 0.004*400 = 1.6 cm on the total.
            double max1 = 0.0033 * (this.luce*100);
            if (u2 > max1)
                this.verSLE = "deformazione > "+max1.ToString("0.##")+ " cm";

            double max2 = 0.004 * (this.luce * 100);
            if (this.ufin > max2)
                this.verSLE = this.verSLE + " deformazione > " + max2.ToString("0.##") + " cm";

            if (this.verSLE.Equals(""))
                this.verSLE = "Verifica soddisfatta";


        }


        public void Verifica()
        {
            // Order matters: calcResistenze replaces gammaM with 1.05, and calcKVincolo sets Km
            // before verificaSLU reads it.
            this.calcResistenze();
            this.calcCaratteristiche();
            this.calcKVincolo();
            this.verificaSLU();
            this.verificaSLE();

        }


}


}
