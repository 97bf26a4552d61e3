/*
 * Sizes a detention volume for a catchment with the rainfall-versus-outflow balance, using the
 * rain law a·t^n and the project fields inherited from the base classes. recalc first refreshes
 * areas and the outflow Qu. It then finds the rain duration at which stored volume peaks and
 * writes that duration and the volume into the variable store. The read-only properties Dw and
 * Vmin_calc only read those stored values back, so they are current only after recalc has run.
 */
using System;
using System.ComponentModel.Design;
using System.Design;
using System.ComponentModel;
using selviRen;
using System.Xml.XPath;
using Microsoft.Win32;
using selneNor.tables;
using selneNor.Files;
using System.Net.NetworkInformation;
using csiLicenziamento.Config;
using selneNor.core;
using selneNor.utility;
using static selneNor.csiProgettoInvarianza;

namespace selneNor
{
    /// <summary>
    /// Metodo sole piogge per invarianza idraulica
    /// </summary>
    public class csiInvarianzaMetodoSolePiogge : csiProgettoInvarianzaPiogge
    {

        /// <summary>
        /// Unlike the indexed constructors, this one passes index 0 and never calls init, so the
        /// variables stay as the base constructor left them.
        /// </summary>
        public csiInvarianzaMetodoSolePiogge(csiComponent component)
            : base(component, 0)
        {
        }

        public csiInvarianzaMetodoSolePiogge(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// bInit lets a caller build the object without running init, for example before loading
        /// stored values.
        /// </summary>
        public csiInvarianzaMetodoSolePiogge(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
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
            return "InvarianzaMetodoSolePiogge";
        }

        public override int csiType()
        {
            return (int)csiDef.csiCompType.csiCT_InvarMetodoSP;
        }
        public override int getIcon(int mode)
        {
            return 1180;
        }

        #region proprietà 

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume minimo calcolato")]
        [Description("Volume minimo calcolato")]
        [Category("P) Progetto")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmin_calc
        {
            get { return getVarD("Vmin_calc"); }
        }

        [SdMAttribute(uSdM.ore, uSdM.ore)]
        [DisplayName("Durata critica")]
        [Description("Durata critica")]
        [Category("P) Progetto")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Dw
        {
            get { return getVarD("Dw"); }
        }


        #endregion proprietà

        /// <summary>
        /// forza il Recalc per i cambi valore
        /// </summary>
        public override bool recalc(string name)
        {
            this.calcAree();
            setVar("Qu", this.calcQu());
            // Qu is scaled by 3600/1000 before dividing, e.g. Qu = 10 gives 36, so Vol = 720 gives
            // to = 20; a zero or negative Qu stores 0 instead of dividing.
            if (Qu > 0) setVar("to", Vol / ((double)Qu * 3600d / 1000d));
            else setVar("to", 0);
            double a = this.a;
            // tp is where the rain inflow rate 10·Phi·a·n·t^(n−1) equals the outflow 3.6·Qmax,
            // since 10/3.6 ≈ 2.78; e.g. Qmax = 20, Phi = 0.5, a = 50, n = 0.5 gives (20/34.75)^−2
            // ≈ 3.02.
            double tp = Math.Pow(Qmax / (2.78d * this.Phi * a * this.n), 1 / (this.n - 1));
            // Stored depth is rain minus outflow at tp; with the numbers above, 10·0.5·50·√3.02 −
            // 3.6·20·3.02 ≈ 434.4 − 217.4 = 217 mm.
            double Vmin = (10 * this.Phi * a * Math.Pow(tp, this.n)) - (3.6 * Qmax * tp);//mm
            // Multiplying the depth by Stot/10000 gives the volume, so 217 mm over Stot = 10000
            // stores 217.
            setVar("Vmin_calc", Vmin * Stot / 10000);
            setVar("Dw", tp);
            setVar("to_max", 48);
            return (true);
        }
    }
}
