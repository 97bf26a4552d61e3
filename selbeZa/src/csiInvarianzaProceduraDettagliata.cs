/*
 * Simulates a design storm minute by minute to find the largest volume a capped outlet must hold
 * back. recalc builds a Bacini model from the rain law, area, runoff coefficient, Tc and Tp. It
 * then steps through time, taking rain intensity and inflow from that model and capping outflow at
 * Qu. Along the way it adds up inflow and outflow volumes and keeps their widest gap as Vmax_inv.
 * Each step is also written as a row of data type 612 through csiAfflussoDeflusso, and getCommands
 * offers one command for that same data type.
 */
using System; 
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiInvarianzaProceduraDettagliata : csiProgettoInvarianzaPiogge
    {
        public csiInvarianzaProceduraDettagliata(csiComponent component) : base(component, 0) { }
        public csiInvarianzaProceduraDettagliata(csiComponent component, int index) : base(component, index) { init(); }
        public csiInvarianzaProceduraDettagliata(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        public override void setDefault() { base.setDefault(); }
        public override void init() { base.init(); }
        #region csiObject Definitions
        public override string objectName() { return "InvarianzaProceduraDettagliata"; }
        public override int csiType() { return 625; }
        public override int getIcon(int mode) { return 250; }
        #endregion
        /// <summary>
        /// Returns one command, keyed by its title, that opens data type 612 (where recalc writes
        /// its rows) in the data-edit view.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac_bot = null;

            ac_bot = new csiActionCommand(component, this);
            ac_bot.cmd = 1;
            ac_bot.ot_type = 612;
            ac_bot.title = "Afflussi-Deflussi";
            ac_bot.icon = 250;
            ac_bot.bDataEditView = true;
            cmds.Add(ac_bot.title, ac_bot);

            return cmds;
        }
        public override bool recalc(string name)
        {

            calcAree();
            //---calcolo pluviogramme
            double delta_t = 1; 				//Questo valore rappresenta il delta t (intervallo in minuti) nei calcoli dettagliati
            // There is one step per minute from t=0 through the storm plus the concentration time:
            // Tp=30 and Tc=12.5 give trunc(42.5)+1 = 43 steps, t=0…42.
            double tmax = Math.Truncate(Tp + Tc) + 1;

            Bacini b = new Bacini();
            b.setLeggePioggia(a, n);
            // Tc, Tp, the step length and each t are in minutes and are divided by 60 before they
            // reach Bacini.
            b.setArea(Stot, Phi, Tc / 60);
            b.setDurata(Tp / 60, delta_t / 60);
            // Qmax1 is calcQu()/1000, the scale inflow is compared in; Qu stores it multiplied by
            // 1000 again, which is just calcQu().
            double Qmax1 = calcQu() / 1000.0;
            setVar("Qu", Qmax1 * 1000);
            component.clearData(612);
            double V1 = 0;
            double V2 = 0;
            bool bOverQ = false;
            double Vmax = 0.0;
            // Rows of type 612 are cleared before the loop adds new ones, so a rerun does not pile
            // up old rows.
            component.clearData(612);
            for (int j = 1; j <= tmax; j++)
            {
                double t = (j - 1) * delta_t;
                double ip = b.ietogrammaChicago(t / 60.0);
                double Qaff = b.idrogrammaQ(t / 60);
                double Qus = Qaff;
                // Once inflow first exceeds Qmax1, bOverQ latches and outflow stays at Qmax1 for
                // every later step, even when inflow falls. For example, Qmax1=0.05 and inflows
                // 0.03, 0.06, 0.04 give outflows 0.03, 0.05, 0.05.
                if (Qus > Qmax1)
                {
                    Qus = Qmax1;
                    bOverQ = true;
                }
                if (bOverQ) Qus = Qmax1;
                // Each step adds flow times 60 seconds. In the example V1 runs 1.8, 5.4, 7.8 and
                // V2 runs 1.8, 4.8, 7.8, so Vmax is 0.6, reached at the second step.
                V1 += Qaff * delta_t * 60.0;
                V2 += Qus * delta_t * 60.0;
                if (V1 - V2 > Vmax) Vmax = V1 - V2;

                // The static flags on csiAfflussoDeflusso are reset to false on every step before
                // the row is added.
                csiAfflussoDeflusso.bInfiltrazione = false;
                csiAfflussoDeflusso.bUscita = false;
                csiAfflussoDeflusso.add(component,
                    t * 60, ip, ip * Phi,
                    t / 60, Qaff, Qus, Qaff * delta_t * 60, Qus * delta_t * 60,
                    V1, V2);
            }

            setVar("Vmax_inv", Vmax);

            //tempo di svuotamento
            if (Qu > 0)
                setVar("to", Vol / (Qu * 3600.0 / 1000.0));
            else
                setVar("to", 0);
            return true;
        }
        /// <summary>
        /// Tc is in minutes and is read from the variable store; recalc reads it but never writes
        /// it.
        /// </summary>
        [SdM(uSdM.min, uSdM.min)]
        [DisplayName("Tempo di corrivazione medio")]
        [Description("Tempo di corrivazione medio")]
        [Category(csiProgettoInvarianza.catBacino)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tc { 
            get { return getVarD("Tc"); }
            set { setVar("Tc", value); }
        }

        /// <summary>
        /// Written only by recalc, as the largest cumulative inflow minus cumulative outflow.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume max invasato")]
        [Description("Volume max invasato")]
        [Category(csiProgettoInvarianza.catProgetto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmax_inv { get { return getVarD("Vmax_inv"); } }

        [SdM(uSdM.min, uSdM.min)]
        [DisplayName("Durata di pioggia")]
        [Description("Durata della pioggia")]
        [Category(csiProgettoInvarianza.catProgetto)]
        public double Tp { 
            get { return getVarD("Tp"); }
            set { setVar("Tp", value); }
        }
    }
}
