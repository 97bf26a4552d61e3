/*
 * Runs a minute-by-minute inflow/outflow simulation to find the storage a basin needs when its
 * outflow is limited to Qu. recalc builds a selviRen.Bacini model from the rain law (a, n), the
 * area, the runoff coefficient and Tc. It then steps a Chicago hyetograph and the resulting
 * hydrograph, caps the outflow, and writes each step as a data row of type 612 through
 * csiAfflussoDeflusso.add. getCommands exposes an editor for those same rows. The largest gap
 * between cumulative inflow and outflow becomes Vmax_inv, and an emptying time 'to' is derived
 * from Vol and Qu.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using selneNor;
using selneNor.core;

namespace selneNor
{
    public class csiInvarianzaProceduraDettagliata : csiProgettoInvarianzaPiogge
    {

        /// <summary>
        /// Given in minutes, recalc converts it to hours for the basin model and adds it to Tp to
        /// size the simulated span.
        /// </summary>
        [SdM(uSdM.min, uSdM.min)]
        [System.ComponentModel.DisplayName("Tempo di corrivazione medio")]
        [System.ComponentModel.Description("Tempo di corrivazione medio")]
        [System.ComponentModel.Category(catBacino)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tc
        {
            get
            {
                return getVarD("Tc");
            }
            set
            {
                setVar("Tc", value);
            }
        }


        [SdM(uSdM.mc, uSdM.mc)]
        [System.ComponentModel.DisplayName("Volume max invasato")]
        [System.ComponentModel.Description("Volume max invasato")]
        [System.ComponentModel.Category(catProgetto)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmax_inv
        {
            get
            {
                return getVarD("Vmax_inv");
            }
        }


        [SdM(uSdM.min, uSdM.min)]
        [System.ComponentModel.DisplayName("Durata di pioggia")]
        [System.ComponentModel.Description("Durata della pioggia")]
        [System.ComponentModel.Category(catProgetto)]
        public double Tp
        {
            get
            {
                return getVarD("Tp");
            }
            set
            {
                setVar("Tp", value);
            }
        }

        /// <summary>
        /// This constructor does not call init().
        /// </summary>
        public csiInvarianzaProceduraDettagliata(csiComponent component)
            : base(component, 0)
        {
        }

        #region CONSTRUCTORS
        public csiInvarianzaProceduraDettagliata(csiComponent component, int index)
            : base(component, index)
        {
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
            return "InvarianzaProceduraDettagliata";
        }

        public override int csiType()
        {
            return 625;
        }

        public override int getIcon(int mode)
        {
            return (int)GEO.ICO.TABBELLA;
        }


        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> res = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = null;

            cmd = new csiActionCommand(component, this);
            cmd.cmd = csiActionCommand.cmdEditData;
            // 612 is the data type that recalc clears and fills, so this command opens the step
            // table.
            cmd.ot_type = 612;
            cmd.title = "Afflussi-Deflussi";
            cmd.icon = (int)GEO.ICO.EDIT_DATA;
            cmd.bDataEditView = true;
            res.Add(cmd.title, cmd);

            return res;
        }
        #endregion

        public override bool recalc(string name)
        {
            calcAree();
            double dt = 1;
            // The span covers Tp + Tc minutes plus one step: Tp 30 and Tc 15.5 give trunc(45.5) +
            // 1 = 46 steps, at t = 0..45 min.
            double durata = Math.Truncate(Tp + Tc) + 1; //min
            selviRen.Bacini bac = new selviRen.Bacini();
            bac.setLeggePioggia(a, n);
            // Bacini takes times in hours, so minutes are divided by 60 here and in the loop.
            bac.setArea(Stot, Phi, Tc / 60.0);
            bac.setDurata(Tp / 60.0, dt / 60.0);

            // The local is calcQu's result divided by 1000 so it can be compared with Q, while the
            // stored Qu keeps calcQu's own scale.
            double Qu = calcQu() / 1000.0;
            setVar("Qu", Qu * 1000.0);
            component.clearData(612);

            double Vmax = 0; double Vsoglia = 0;
            bool bRaggiunta = false;
            double deltaV = 0;
            // Old 612 rows are removed so that each recalc writes a fresh table.
            component.clearData(612);
            for (int ii = 1; ii <= durata; ii++)
            {
                double l_t = (ii - 1) * dt;
                double ietog = bac.ietogrammaChicago(l_t / 60.0);
                double Q = bac.idrogrammaQ(l_t / 60.0);
                double l_Qo = Q;

                //Procedura dettagliata
                if (l_Qo > Qu)
                {
                    l_Qo = Qu;
                    bRaggiunta = true;
                }
                // The cap latches. Once inflow first exceeds Qu, outflow stays at Qu for every
                // later step, even after inflow drops: with Qu 0.05, Q values 0.03, 0.08, 0.02
                // give outflows 0.03, 0.05, 0.05.
                if (bRaggiunta) l_Qo = Qu;

                // A step lasts dt minutes, so Q * dt * 60 is its volume. Vmax and Vsoglia
                // accumulate the inflow and outflow volumes.
                Vmax += Q * dt * 60.0;
                Vsoglia += l_Qo * dt * 60.0;
                // deltaV keeps the peak of cumulative inflow minus outflow, which is the storage
                // the basin must hold. Later steps where outflow catches up cannot lower it.
                if (Vmax - Vsoglia > deltaV)
                    deltaV = Vmax - Vsoglia;
                // Each row records the time in seconds, the rainfall and its product with Phi, the
                // time in hours, both discharges, both step volumes and both running totals.
                csiAfflussoDeflusso.add(component, l_t * 60.0, ietog, ietog * Phi, l_t/60.0, Q, l_Qo, Q * dt * 60.0, l_Qo * dt * 60.0, Vmax, Vsoglia);
            }

            setVar("Vmax_inv", deltaV);

            // this.Qu reads the stored, undivided Qu, so 'to' = Vol / (Qu * 3.6). A Qu of zero or
            // less stores 0 instead of dividing.
            if (this.Qu > 0) setVar("to", Vol / (this.Qu * 3600.0 / 1000.0));
            else setVar("to", 0);
            return true;


        }

    }
}
