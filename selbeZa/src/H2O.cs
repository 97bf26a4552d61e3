/*
 * Static cubic polynomials in temperature t give water density (ro) and kinematic viscosity (vc,
 * whose fit is scaled by 1e-6).
 */
namespace selbeZa
{
    public class H2O
    {
        public static double ro(double t) //kg/mc
        {
            return 1000.18576 + 0.007136 * t -
                0.005718 * t * t + 0.00001468 * t * t * t;
        }

        public static double vc(double t)
        {
            //viscosità cinematica
            return (1.67952 - 0.042328 * t + 0.000499 * t * t -
                0.00000214 * t * t * t) * 0.000001;
        }
    }
}
