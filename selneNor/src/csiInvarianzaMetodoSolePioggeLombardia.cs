/*
 * Sizes a minimum storage volume for a Lombardy rain-law project from the basin's maximum allowed
 * discharge. recalc first lets the base class recompute. When a GEV shape and a return period are
 * set, it can rescale the rain coefficient with a GEV growth factor, then finds the critical
 * duration Dw and the volume and stores both. The two read-only properties only read those stored
 * values back. Qmax, Phi and Stot come from inv and are expected to be filled in before recalc
 * runs.
 */
using System;
using System.Linq;
using System.Windows.Forms.Design;
using selneNor;
using selneNor.core;

namespace selneNor
{
    public class csiInvarianzaMetodoSolePioggeLombardia : csiProgettoInvarianzaLombardiaPiogge
    {

        [SdM(uSdM.mc, uSdM.mc)]
        [System.ComponentModel.DisplayName("Volume minimo calcolato")]
        [System.ComponentModel.Description("Volume minimo calcolato")]
        [System.ComponentModel.Category(catProgetto)]
        [System.ComponentModel.TypeConverter(typeof(selneNor.selneNorDoubleConverter))]
        public double Vmin_calc
        {
            get
            {
                return getVarD("Vmin_calc");
            }
        }

        [SdM(uSdM.ore, uSdM.ore)]
        [System.ComponentModel.DisplayName("Durata critica")]
        [System.ComponentModel.Description("Durata critica")]
        [System.ComponentModel.Category(catProgetto)]
        [System.ComponentModel.TypeConverter(typeof(selneNor.selneNorDoubleConverter))]
        public double Dw
        {
            get
            {
                return getVarD("Dw");
            }
        }

        /// <summary>
        /// Unlike the indexed constructors, this one does not call init().
        /// </summary>
        public csiInvarianzaMetodoSolePioggeLombardia(csiComponent component)
            : base(component, 0)
        {
        }

        #region CONSTRUCTORS
        public csiInvarianzaMetodoSolePioggeLombardia(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Passing bInit false builds the object without running init().
        /// </summary>
        public csiInvarianzaMetodoSolePioggeLombardia(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "InvarianzaMetodoSolePioggeLombardia";
        }

        public override int csiType()
        {
            return 609;
        }

        public override int getIcon(int mode)
        {
            return (int)GEO.ICO.TABCLIV;
        }
        #endregion



        public override bool recalc(string name)
        {
            base.recalc(name);

            // When GEV_K or Tr is zero nothing is written, so wT, aT, Dw and Vmin_calc keep
            // whatever values they held before.
            if ((GEV_K != 0) && (Tr != 0))
            {
                double l_a = a;
                if (TipoLP.Contains("Lombardia"))
                {
                    // GEV growth factor: with eps 0.8, alfa 0.3, K -0.1 and Tr 100, ln(100/99) ≈
                    // 0.01005 raised to -0.1 gives ≈ 1.584, so wT ≈ 0.8 + (-3)(1 - 1.584) ≈ 2.55.
                    double wT = GEV_eps + GEV_alfa / GEV_K * (1 - Math.Pow(Math.Log(Tr / (Tr - 1)), GEV_K));
                    setVar("wT", wT);
                    setVar("aT", wT * a1);
                    // Reads aT back from the variable just stored, so the local becomes wT * a1.
                    l_a = aT;
                }

                // Setting dV/dD of V = 10 Phi a D^n - 3.6 Qmax D to zero gives D^(n-1) = Qmax /
                // (2.78 Phi a n), where 2.78 is 10/3.6. This is the duration of largest volume,
                // and it needs n different from 1.
                double Dw = Math.Pow(inv.Qmax / (2.78 * inv.Phi * l_a * n), 1 / (n - 1));
                double Vmin_calc = 10 * inv.Phi * l_a * Math.Pow(Dw, n) - 3.6 * inv.Qmax * Dw;
                // The volume is scaled by Stot / 10000 before storing, while Dw is stored
                // unscaled.
                setVar("Vmin_calc", Vmin_calc * inv.Stot / 10000);
                setVar("Dw", Dw);
            }
            return true;
        }

    }
}
