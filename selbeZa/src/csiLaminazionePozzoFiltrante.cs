/*
 * Specializes the lamination object for a filtering well by adding well properties, a command that
 * sets K, and a time-stepped inflow/outflow routine with its result rows. initCalc must run before
 * calcQin or storeResult whenever the inflow type contains "Legge", because only initCalc creates
 * the Bacini those methods call into. initCalc also sets static csiAfflussoDeflusso flags that
 * apply to every result row. recalc with an empty name first calls changeData, which removes all
 * AfflussoDeflusso results from the component and resets Vmax_inv and Verifica. Every base-class
 * input setter that calls changeData triggers the same reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using selbeZa.core;

namespace selbeZa
{
    //Laminazione
    public class csiLaminazionePozzoFiltrante : csiLaminazione
    {
        /// <summary>
        /// The "P)" prefix places this group after the base class's A) to E) categories and before
        /// V) when the grid sorts categories by name.
        /// </summary>
        public const string catPozzo = "P) Caratteristiche pozzo filtrante";

        //Bacino di laminazione
        selbeZa.Bacini bacino = null;

        // Tirante
        private double H = 0;

        public csiLaminazionePozzoFiltrante(csiComponent component) : base(component, 0) { }
        public csiLaminazionePozzoFiltrante(csiComponent component, int index) : base(component, index) { init(); }

        // csiObject
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }

        public override string objectName() { return "LaminazionePozzoFiltrante"; }
        public override int csiType() { return csiObjectType.csiMD_LaminazionePozzoFiltrante; }
        public override int getIcon(int mode) { return 1075; }

        public override string[] getHideProperties()
        {
            List<string> options = new List<string>(base.getHideProperties());
            return options.ToArray();
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from the base command set, whose single Afflussi-Deflussi entry has id 1. The
            // new command therefore gets id 2 from Count + 1 and is keyed by its title.
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd_q = new csiActionCommand(component, this);
            cmd_q.bSend2obj = true;
            cmd_q.cmd = commands.Count + 1;
            cmd_q.ot_type = csiType();
            cmd_q.title = "Assegna valori terreno";
            cmd_q.icon = 1104;
            cmd_q.bDataEditView = true;
            commands.Add(cmd_q.title, cmd_q);
            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to a title through getCommands. A title starting
            // with "Assegna valori terreno" sets K to 1 and returns true without reaching the base
            // handler, and every other action goes to the base.
            string commandKey = component.getCommandKey(getCommands(), action);
            if (commandKey.StartsWith("Assegna valori terreno") == true)
            {
                K = 1;
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public void initCalc()
        {
            // These flags are static, so they hold for every csiAfflussoDeflusso until set again;
            // bPioggia is switched back on only for a rain-law inflow.
            csiAfflussoDeflusso.bPioggia = false;
            csiAfflussoDeflusso.bTirante = true;
            csiAfflussoDeflusso.bVolume = true;
            if (TipoQe.Contains("Legge") == true)
            {
                bacino = new selbeZa.Bacini();
                // Monomia passes the stored a and Arpa passes the read-only aT, both with n; any
                // other TipoLP leaves the rain law unset.
                if (TipoLP.Contains("Monomia") == true)
                    bacino.setLeggePioggia(a, n);
                else if (TipoLP.Contains("Arpa") == true)
                    bacino.setLeggePioggia(aT, n);
                bacino.setArea(Stot, Phi, Tc);
                // Tp is held in minutes and converted to hours here, so Tp = 30 gives a duration
                // of 0.5.
                bacino.setDurata(Tp / 60, 0);
                csiAfflussoDeflusso.bPioggia = true;
            }
        }

        // Metodo eseguito quando viene cambiato un dato
        // deve cancellare i risultati e resettare tutti i parametri che non sono input
        public override void changeData()
        {
            // Runs from every base-class setter that calls changeData, so editing such an input
            // discards earlier result rows and output values.
            component.clearData(csiObjectType.csiMD_AfflussoDeflusso);
            setVar("Vmax_inv", 0);
            setVar("Verifica", "-");
        }
        public double getCaricoEfflusso(double H)
        {
            return 0;
        }

        public override bool recalc(string name)
        {
            // Only an empty name triggers the computation; any other name returns true with
            // nothing changed.
            if (name.Equals("") == true)
            {
                changeData();
                H = 0;
                double Vinv = 0;
                double Hmax = 3;
                double Qin = 0;
                double Qout = 0;
                double SumqIn = 0;
                double SumqOut = 0;
                double diffIn = 0;
                double diffOut = 0;
                double potIn = 0;
                int offset = 1;
                // Ts is in hours and the loop counts seconds, so Ts = 2 gives 7200.
                double finalTime = Ts * 3600;
                double A = 0;
                if (A == 0)
                    return false;
                initCalc();
                for (int time = 1; time <= finalTime; time += offset)
                {
                    double currTime = time * offset;
                    Qin = calcQin(currTime);
                    Qout = calcQu(Vinv);
                    diffIn = Qin * offset;
                    diffOut = Qout * offset;
                    SumqIn += diffIn;
                    SumqOut += diffOut;
                    H = (SumqIn - SumqOut) / A;
                    if (H < 0) H = 0;
                    if (Vinv > Hmax) H = Hmax;
                    Vinv = getCaricoEfflusso(H);
                    if (currTime % passo == 0)
                        storeResult(currTime, Vinv, Qin, Qout, diffIn, diffOut, SumqIn, SumqOut);
                    if ((A * H) > potIn) potIn = A * H;
                }
                setVar("Vmax_inv", potIn);
                if (Vmax_inv <= 0) setVar("Verifica", "Volume sufficiente");
                else setVar("Verifica", "Volume insufficiente");
            }
            return true;
        }
        public double calcQu(double h)
        {
            double Qu = 0;
            if (h == 0) return Qu;
            return (Qu / 1000);
        }
        public double calcQin(double t)
        {
            double Qin = 0;
            // Constant inflow delivers Qe until Te hours have passed: with Te = 2, Qin equals Qe
            // up to t = 7200 s and is 0 from 7201 s. Rain-law inflow reads the basin hydrograph at
            // t converted to hours. Ietogramma and Idrogramma types return 0 here.
            if (TipoQe.Contains("costante") == true)
            {
                Qin = Qe;
                if (t > Te * 3600) Qin = 0;
            }
            else if (TipoQe.Contains("Legge") == true)
            {
                Qin = bacino.idrogrammaQ(t / 3600);
            }
            return Qin;
        }
        public void storeResult(double t, double h, double Qin, double Qout, double VolIn, double VolOut, double SumVolIn, double SumVolOut)
        {
            double W = 0;
            csiAfflussoDeflusso af = null;
            // Constant inflow writes an eight-value row. Rain-law inflow also adds the Chicago
            // hyetograph intensity at t in hours and that intensity scaled by Phi. Other inflow
            // types create no row, and the null check then skips the extra fields.
            if (TipoQe.Contains("costante") == true)
                af = csiAfflussoDeflusso.add(component, t, h, Qin, Qout, VolIn, VolOut, SumVolIn, SumVolOut);
            else if (TipoQe.Contains("Legge") == true)
            {
                double Qic = bacino.ietogrammaChicago(t / 3600);
                af = csiAfflussoDeflusso.add(component, t, Qic, Qic * Phi, h, Qin, Qout, VolIn, VolOut, SumVolIn, SumVolOut);
            }
            if (object.Equals(af, null) == false)
            {
                af.setVar("Htot", H);
                af.setVar("W", W * H);
            }
        }

        // Proprietà visualizzate in GUI
        #region Definizione proprietà

        [DisplayName("Diametro Pozzo"),
        Description("Diametro pozzo"),
        SdM(uSdM.m, uSdM.m),
        Category(catPozzo)]
        public double DiamPozzo
        {
            get { return getVarD("DiamPozzo"); }
            set
            {
                setVar("DiamPozzo", value);
            }
        }
        [DisplayName("Numero pozzi"),
        Description("Numero di pozzi"),
        Category(catPozzo)]
        public int NumPozzi
        {
            get { return getVarI("NumPozzi"); }
            set
            {
                setVar("NumPozzi", value);
            }
        }
        /// <summary>
        /// Also set to 1 by the "Assegna valori terreno" command in ExecuteAction.
        /// </summary>
        [DisplayName("Permeabilità verticale"),
        Description("Valore della permeabilità verticale in funzione del tipo di terreno"),
        SdM(uSdM.m_sec, uSdM.m_sec),
        Category(catPozzo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double K
        {
            get { return getVarD("K"); }
            set
            {
                setVar("K", value);
            }
        }

        [DisplayName("Profondità falda"),
        Description("Profondità falda dal piano campagna"),
        SdM(uSdM.m, uSdM.m),
        Category(catPozzo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double falda
        {
            get { return getVarD("falda"); }
            set {setVar("falda", value); }
        }

        /// <summary>
        /// Read-only here; recalc and changeData write it through setVar under the same key.
        /// </summary>
        [DisplayName("Volume max invasato"),
        Description("Volume max invasato"),
        SdM(uSdM.mc, uSdM.mc),
        Category(catPozzo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmax_inv
        {
            get { return getVarD("Vmax_inv"); }
        }
        #endregion
    }
}
