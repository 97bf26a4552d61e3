/*
 * Lombardy variant of the minimum-volume sizing. After the base recalculation it may rescale the
 * rain-law coefficient by a GEV growth factor for return period Tr. It then computes the critical
 * duration Dw and the minimum volume from the flow limit, runoff coefficient and area read through
 * inv. The results go to the variable store, and the two read-only properties read them back.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiInvarianzaMetodoSolePioggeLombardia : csiProgettoInvarianzaLombardiaPiogge
    {
        public csiInvarianzaMetodoSolePioggeLombardia(csiComponent component) : base(component, 0) { }
        public csiInvarianzaMetodoSolePioggeLombardia(csiComponent component, int index) : base(component, index) { init(); }
        public csiInvarianzaMetodoSolePioggeLombardia(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        public override void setDefault() { base.setDefault(); }
        public override void init() { base.init(); }
        #region csiObject Definitions
        public override string objectName() { return "InvarianzaMetodoSolePioggeLombardia"; }
        public override int csiType() { return 609; }
        public override int getIcon(int mode) { return 1180; }
        #endregion
        public override bool recalc(string name)
        {
            // Base results are computed first, and this method returns true whatever the base
            // returned.
            base.recalc(name);

            // If GEV_K or Tr is zero the whole block is skipped, so Vmin_calc and Dw keep the
            // values stored earlier.
            if (GEV_K != 0 && Tr != 0)
            {
                double c = a;
                // Only rain-law types whose name contains "Lombardia" switch c to the scaled
                // coefficient; all others keep a.
                if (TipoLP.Contains("Lombardia"))
                {
                    // wT = eps + alfa/K·(1 − ln(Tr/(Tr−1))^K). For example, Tr=2, K=1, eps=0.8 and
                    // alfa=0.3 give 0.8 + 0.3·(1 − 0.693) ≈ 0.892.
                    double wT = GEV_eps + GEV_alfa / GEV_K * (1 - Math.Pow(Math.Log(Tr / (Tr - 1)), GEV_K));
                    setVar("wT", wT);
                    setVar("aT", wT * a1);
                    c = aT;
                }

                //calcolo volume minimo
                double Dw = Math.Pow((inv.Qmax / (2.78 * inv.Phi * c * n)), (1.0 / (n - 1.0)));
                // Dw is the duration at which Wmin stops growing: its derivative in D is zero
                // there, which is where 2.78 (10/3.6) comes from. Wmin is per hectare and is then
                // scaled by inv.Stot/10000.
                double Wmin = 10.0 * inv.Phi * c * Math.Pow(Dw, n) - 3.6 * inv.Qmax * Dw;
                setVar("Vmin_calc", Wmin * inv.Stot / 10000);
                setVar("Dw", Dw);
            }
            return true;
        }
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume minimo calcolato")]
        [Description("Volume minimo calcolato")]
        [Category(csiProgettoInvarianza.catProgetto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmin_calc { get { return getVarD("Vmin_calc"); } }

        [SdM(uSdM.ore, uSdM.ore)]
        [DisplayName("Durata critica")]
        [Description("Durata critica")]
        [Category(csiProgettoInvarianza.catProgetto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Dw { get { return getVarD("Dw"); } }

    }
}
