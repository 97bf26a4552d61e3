/*
 * Defines a steel floor type that picks check positions along each span and builds ultimate,
 * serviceability and fire checks from the span's steel profile. The getProgVerifiche methods give
 * abscissas for a 1-based span index t. The getVerifica methods are meant to be called with those
 * same abscissas, since they choose shear at the ends and bending elsewhere by exact comparison of
 * x.
 */
using csiParameter;

namespace selbeZa
{
    public class SolaioInAcciaio: Solaio
    {

        public ParametersList Acciaio;
        public SolaioInAcciaio(bool bLog): base(bLog)
        {
        }
        /// <summary>
        /// Returns null when span t has no profile, so the checks below then receive a null
        /// section. The abscissa x is not used.
        /// </summary>
        public sezStruct getSez(int t, double x)
        {
            if (tratti[t - 1].profilato != null)
                return new sezStructProfilato(tratti[t - 1].profilato.getNome(),tratti[t - 1].profilato);
            return null;
        }
        /// <summary>
        /// For a span with L = 5 and getZmaxTratto giving 2.5 this returns {0, 2.5, 5}: both span
        /// ends and that inner point.
        /// </summary>
        public override double[] getProgVerificheSLU(int t)
        {
            double L = tratti[t - 1].L;
            double zMax = getZmaxTratto(t);
            return new double[]
            {
                0,
                zMax,
                L
            };
        }
        public override double[] getProgVerificheSLE(int t)
        {
            double zMax=getZmaxTratto(t);
            return new double[]{zMax};
        }
        public override double[] getProgVerificheFUOCO(int t)
        {
            double L = tratti[t - 1].L;
            double zMax = getZmaxTratto(t);
            return new double[]
            {
                0,
                zMax,
                L
            };
        }
        /// <summary>
        /// x is matched with == against 0 and L, so it must equal those values exactly. For
        /// example, x = 0 checks shear with getT1, x = L checks shear with getT2, and any other x,
        /// not only zMax, checks moment with getM12.
        /// </summary>
        public verStruct getVerificaSLU(int t,double x)
        {
            verStruct ver = null;
            sezStruct sezione = getSez(t, x);

            if (x == 0)
                ver = verStruct.createVerSLU_T(sezione, uSdM.kN, getT1(t));
            else if (x == tratti[t - 1].L)
                ver = verStruct.createVerSLU_T(sezione, uSdM.kN, getT2(t));
            else
                ver = verStruct.createVerSLU_My(sezione, uSdM.kNm, getM12(t));
            return ver;
        }
        public verStruct [] getVerificaSLE(int t, double x)
        {
            double dTot = 0;
            double uTot = 0;
            double dFRes = 0;
            sezStruct sezione = getSez(t,x);
            verStruct[] ver= null;
            if (x == tratti[t - 1].L / 2)
            {
                ver = new verStruct[1];
            }
            return ver;
        }
        public verStruct getVerificaFUOCO(int t, double x, double xr,double yr)
        {
            verStruct ver = null;
            sezStruct sezione = getSez(t, x);
            // Only a rectangular section is reduced by the fire depths xr and yr. Any other
            // section passes through unchanged.
            sezStructRett rett = sezione as sezStructRett;
            if (rett != null)
            {
                rett.B -= xr;
                rett.H -= yr;
            }
            if (x == 0)
                ver = verStruct.createVerSLU_T(sezione, uSdM.kN, getT1(t));
            else if (x == tratti[t - 1].L)
                ver = verStruct.createVerSLU_T(sezione, uSdM.kN, getT2(t));
            else
                ver = verStruct.createVerSLU_My(sezione, uSdM.kNm, getM12(t));
            return ver;
        }
    }

}
