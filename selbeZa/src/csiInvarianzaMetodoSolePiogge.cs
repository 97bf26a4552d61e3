/*
 * Sizes a storage volume for a catchment from its rain-law coefficients and stores the results in
 * the object's named variable store. recalc first refreshes the areas and the outflow Qu, then
 * derives the emptying time from Vol and Qu. It then finds the rain duration Dw at which the
 * needed storage peaks and scales that need by Stot. The read-only properties only read back what
 * recalc stored.
 */
using System; 
using System.ComponentModel;

namespace selbeZa
{
    public class csiInvarianzaMetodoSolePiogge : csiProgettoInvarianzaPiogge
    {
        /// <summary>
        /// The one-argument constructor uses index 0 and skips init(); the two-argument one always
        /// calls init(), and the three-argument one calls it only when bInit is true.
        /// </summary>
        public csiInvarianzaMetodoSolePiogge(csiComponent component) : base(component, 0) { }
        public csiInvarianzaMetodoSolePiogge(csiComponent component, int index) : base(component, index) { init(); }
        public csiInvarianzaMetodoSolePiogge(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        public override void setDefault() { base.setDefault(); }
        public override void init() { base.init(); }
        #region csiObject Definitions
        public override string objectName() { return "InvarianzaMetodoSolePiogge"; }
        public override int csiType() { return 624; }
        public override int getIcon(int mode) { return 1180; }
        #endregion
        public override bool recalc(string name)
        {
            calcAree();
            // The emptying time "to" divides Vol by Qu*3600/1000, which turns litres per second
            // into cubic metres per hour: Qu=10 gives 36, so Vol=360 gives to=10. Zero or negative
            // Qu stores 0.
            setVar("Qu", calcQu());

            //tempo di svuotamento
            if (Qu > 0)
                setVar("to", Vol / (Qu * 3600.0 / 1000.0));
            else
                setVar("to", 0);

            //calcolo volume minimo
            //---NOVA - HiPlaza (n°19/2012 pag.15)
            double c = a;
            // Dw is where the derivative of W(D)=10·Phi·c·D^n − 3.6·Qmax·D is zero, since
            // 10/3.6≈2.78. For example, Phi=0.5, c=40, n=0.5 and Qmax=27.8 give a base of 1, so
            // Dw=1.
            double Dw = Math.Pow((Qmax / (2.78 * Phi * c * n)), (1.0 / (n - 1.0)));
            // With those numbers Wmin = 200 − 100.08 = 99.92 per hectare.
            double Wmin = 10.0 * Phi * c * Math.Pow(Dw, n) - 3.6 * Qmax * Dw;
            // Wmin is per hectare, so it is scaled by Stot/10000: Stot=20000 doubles it to 199.84.
            setVar("Vmin_calc", Wmin * Stot / 10000);
            setVar("Dw", Dw);
            // to_max is always 48, whatever the inputs.
            setVar("to_max", 48);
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
