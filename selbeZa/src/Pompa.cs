
/*
 * Static pump helpers: power from head H, flow Q and efficiency eta, and a step table from power
 * in kW to a maximum count.
 */
namespace selbeZa
{
    public class Pompa
    {
        public static double getPotenza(double H,double Q,double eta)     // Q m.c./s , eta [ ]
        {
            double Q1 = Q * 3600 / 1000;
            double P = Q1 * H / (367 * eta);
            return P;
        }

        public static int getMaxAttacchi(double P)   // P in kW
        {
            // Thresholds are inclusive upper bounds, so P = 5.0 gives 25 and anything above 10
            // gives 10.
            if (P <= 3.0)
                return 30;
            else if (P <= 5.0)
                return 25;
            else if (P <= 7.0)
                return 20;
            else if (P <= 10.0)
                return 15;
            else
                return 10;
        }

        public static string[] Tipo = { "centrifuga", "volumetrica" };
    }
}
