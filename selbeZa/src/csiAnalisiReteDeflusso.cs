/*
 * Analysis of a drainage network (type 3197, the "Analisi" command of the network): the statistics that
 * csiDefNet.calcStatisticheRete gives (length, drained area, mean runoff coefficient, counts, slopes),
 * refreshed by "Aggiorna" and before the calculation report is printed (recalc("@print")).
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Keeps eight network statistics as stored variables of one object; they change only when
    /// update runs.
    /// </summary>
    public class csiAnalisiReteDeflusso : csiObject
    {
        public csiAnalisiReteDeflusso(csiComponent component) : base(component, 0)
        {
        }
        public csiAnalisiReteDeflusso(csiComponent component, int index) : base(component, index)
        {
        }
        public csiAnalisiReteDeflusso(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "AnalisiReteDeflusso";
        }
        public override int csiType()
        {
            return 3197;
        }
        public override bool isSingle()
        {
            return true;
        }

        public override bool recalc(string name)
        {
            if (name.Equals("@print")) update();
            return true;
        }

        public void update()
        {
            // The flag is false here, while the sewer analysis passes true for its "Esplora dati"
            // selection. The array is read by position: 0 length, 1 drained area, 2 runoff
            // coefficient, 3 to 5 counts, 6 and 7 slopes, so it needs at least eight entries.
            double[] ret = component.calcStatisticheRete(false);
            // Length, area and coefficient are rounded to two decimals, so 1234.567 becomes
            // 1234.57. The counts are truncated by the cast, so 3.9 gives 3, and the slopes are
            // stored unrounded.
            setVar("Lunghezza", Math.Round(ret[0], 2));
            setVar("SuperficieBacino", Math.Round(ret[1], 2));
            setVar("Phi", Math.Round(ret[2], 2));
            setVarI("NumCanali", (int)ret[3]);
            setVarI("NumSollevamenti", (int)ret[4]);
            setVarI("NumScaricatori", (int)ret[5]);
            setVar("Pmin", ret[6]);
            setVar("Pmax", ret[7]);
        }

        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            System.Collections.Generic.Dictionary<string, csiActionCommand> dRes =
                new System.Collections.Generic.Dictionary<string, csiActionCommand>();
            csiActionCommand ac = new csiActionCommand(component, this);
            // The dictionary is still empty here, so Aggiorna always gets command number 1.
            ac.cmd = dRes.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = csiType();
            ac.title = "Aggiorna";
            ac.icon = 1087;
            ac.bDataEditView = true;
            dRes.Add(ac.title, ac);
            return dRes;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action code is mapped back to a title. Aggiorna recomputes and then refreshes so
            // the display shows the new values, and every other action goes to the base class.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Aggiorna"))
            {
                update();
                refresh();
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// The properties below are read-only views of the stored variables and return whatever
        /// update last wrote.
        /// </summary>
        [CategoryAttribute("B) Rete"), DisplayName("Lunghezza"), Description("Lunghezza totale dei canali [m]")]
        public double Lunghezza { get { return getVarD("Lunghezza"); } }

        [CategoryAttribute("B) Rete"), DisplayName("Superficie del bacino"), Description("Area colante totale dei canali")]
        public double SuperficieBacino { get { return getVarD("SuperficieBacino"); } }

        [CategoryAttribute("B) Rete"), DisplayName("Coefficiente di afflusso"), Description("Coefficiente di afflusso medio pesato sulle aree")]
        public double Phi { get { return getVarD("Phi"); } }

        [CategoryAttribute("B) Rete"), DisplayName("Pendenza minima"), Description("Pendenza minima dei canali [%]")]
        public double Pmin { get { return getVarD("Pmin"); } }

        [CategoryAttribute("B) Rete"), DisplayName("Pendenza massima"), Description("Pendenza massima dei canali [%]")]
        public double Pmax { get { return getVarD("Pmax"); } }

        [CategoryAttribute("E) Elementi"), DisplayName("Canali"), Description("Numero di canali")]
        public int NumCanali { get { return getVarI("NumCanali"); } }

        [CategoryAttribute("E) Elementi"), DisplayName("Sollevamenti"), Description("Numero di sollevamenti")]
        public int NumSollevamenti { get { return getVarI("NumSollevamenti"); } }

        [CategoryAttribute("E) Elementi"), DisplayName("Scaricatori"), Description("Numero di scaricatori")]
        public int NumScaricatori { get { return getVarI("NumScaricatori"); } }
    }
}
