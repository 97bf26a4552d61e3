/*
 * Estimates a storage volume from peak inflow and outflow with a closed-form expression, and
 * builds a sample rectangular tank with one rectangular opening, routed against a three-point
 * inflow hydrograph.
 */
using static selbeZa.libf_Qstrade;

namespace selbeZa
{
    public class Laminazione
    {
        public static double getVs_AlfonsiOrsi(double tp,double tc,double Qp,double Qu)
        {
            // With tp=1, tc=2, Qp=10 and Qu=4: 10 − 4 − 8 + 2·16/10 = 1.2. If Qp is zero, the last
            // term divides by zero.
            return tp * Qp - tp * Qu - tc * Qu + tc * Qu * Qu / Qp;
        }
        public static void calc()
        {
            Serbatoio serbatoio = new SerbatoioRett(3, 4, 2);
            serbatoio.addluceRett(0.5, 0.5, 1.5, 0.6);
            Idrogramma QeOrig = new Idrogramma();
            QeOrig.add(0, 50);
            QeOrig.add(1, 45);
            QeOrig.add(2, 40);
            Idrogramma QeTrapitz = (Idrogramma)serbatoio.getQu(QeOrig);
        }
    }
}
