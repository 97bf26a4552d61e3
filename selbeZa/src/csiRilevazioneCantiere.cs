/*
 * Stores one site survey record in named variables of the base object: a date, worked hours, the
 * cost and the payment of labour, materials, equipment and works, their two totals and a text of
 * the work done. The static add method builds a complete record and hands it to the component.
 * getCommands offers four detail commands. ExecuteAction turns the chosen command number back into
 * its title and opens a list editor with a mode from 1 to 4, and checkActionCommand picks the
 * columns shown for each mode.
 */
using System;
using selbeZa;
using System.ComponentModel;
using System.Drawing.Design; // required to implement editors
using System.Collections.Generic;

namespace selbeZa
{
    public class csiRilevazioneCantiere : csiObject
    {
        /// <summary>
        /// Passes index 0 and skips init, unlike the index constructor below, which always runs it.
        /// </summary>
        public csiRilevazioneCantiere(csiComponent component)
            : base(component, 0)
        {
        }

        public csiRilevazioneCantiere(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Runs init only when bInit is true, so a caller can build the object now and initialise
        /// it later.
        /// </summary>
        public csiRilevazioneCantiere(csiComponent component, int index, bool bInit)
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
            return "RilevazioneCantiere";
        }
        public override int csiType()
        {
            return 374;
        }
        public override int getIcon(int mode)
        {
            return 478;
        }
        #region override api
        /// <summary>
        /// Appends four commands after whatever the base returns, numbering each as the current
        /// count plus one: with two base commands, manodopera gets 3, materiali 4, attrezzature 5
        /// and lavori 6. Titles are the dictionary keys, so a base command with the same title
        /// would make Add throw.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (object.Equals(cmds, null)) cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac;
            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = cmds.Count + 1;
            ac.icon = 452;
            ac.ot_type = csiType();
            ac.title = "Dettaglio manodopera";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.bNoObjAction = true;
            cmds.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = cmds.Count + 1;
            ac.icon = 1181;
            ac.ot_type = csiType();
            ac.title = "Dettaglio materiali";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.bNoObjAction = true;
            cmds.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = cmds.Count + 1;
            ac.icon = 1148;
            ac.ot_type = csiType();
            ac.title = "Dettaglio attrezzature";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.bNoObjAction = true;
            cmds.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = cmds.Count + 1;
            ac.icon = 1190;
            ac.ot_type = csiType();
            ac.title = "Dettaglio lavori";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.bNoObjAction = true;
            cmds.Add(ac.title, ac);
            return cmds;
        }

        /// <summary>
        /// Rebuilds the command list to map the action number back to its title, then tests the
        /// title for each keyword in turn. The first match opens the list editor with that mode,
        /// and any other command falls through to the base.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            String key = component.getCommandKey(getCommands(), action);
            if (key.Contains("manodopera"))
            {
                csiActionCommand.ShowListEditorMode(component, this, csiType(), "Rilevazione addetti", 1);
                return true;
            }
            else if (key.Contains("materiali"))
            {
                csiActionCommand.ShowListEditorMode(component, this, csiType(), "Rilevazione materiali", 2);
                return true;
            }
            else if (key.Contains("attrezzature"))
            {
                csiActionCommand.ShowListEditorMode(component, this, csiType(), "Rilevazione attrezzature", 3);
                return true;
            }
            else if (key.Contains("lavori"))
            {
                csiActionCommand.ShowListEditorMode(component, this, csiType(), "Rilevazione lavori", 4);
                return true;
            }
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Columns are set only for command number 1, chosen by mode. Mode 0 lists every cost,
        /// payment and total. Modes 1 to 4 each show the date, one cost and payment pair (plus
        /// hours for labour) and the work text, matching the lists ExecuteAction opens. Any other
        /// mode or command returns ac unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Data;h;costoh;pagh;costoMat;pagMat;costoAtt;pagAtt;costoLav;pagLav;costo;pagamento;Lavorazioni";
                else if (ac.mode == 1) ac.columns = "Data;h;costoh;pagh;Lavorazioni";
                else if (ac.mode == 2) ac.columns = "Data;costoMat;pagMat;Lavorazioni";
                else if (ac.mode == 3) ac.columns = "Data;costoAtt;pagAtt;Lavorazioni";
                else if (ac.mode == 4) ac.columns = "Data;costoLav;pagLav;Lavorazioni";
            }
            return ac;
        }
        #endregion
        #region helper
        /// <summary>
        /// Builds a record in a fixed order: the index-0 constructor runs init, createDataRow gives
        /// the variables storage, setDefault fills the defaults, the arguments overwrite them, and
        /// addNewObject registers the finished object. The totals are summed from the arguments, so
        /// costs of 100, 50, 0 and 25 store a costo of 175. The arguments list all four costs
        /// first, then all four payments.
        /// </summary>
        public static csiRilevazioneCantiere add(csiComponent component, DateTime data, double h, double costoh, double costoMat, double costoAtt, double costoLav, double pagh, double pagMat, double pagAtt, double pagLav)
        {
            csiRilevazioneCantiere oCs = new csiRilevazioneCantiere(component,0);
            oCs.createDataRow();

            oCs.setDefault();
            oCs.Data = data;
            oCs.h = h;
            oCs.costoh = costoh;
            oCs.costoMat = costoMat;
            oCs.costoAtt = costoAtt;
            oCs.costoLav = costoLav;
            oCs.costo = costoh + costoMat + costoAtt + costoLav;
            oCs.pagh = pagh;
            oCs.pagMat = pagMat;
            oCs.pagAtt = pagAtt;
            oCs.pagLav = pagLav;
            oCs.pagamento = pagh + pagMat + pagAtt + pagLav;
            component.addNewObject(oCs);
            return oCs;
        }
        #endregion
        #region ShadowProperties
        /// <summary>
        /// Each property reads and writes the base object's variable of the same name, the same
        /// names that checkActionCommand lists as columns.
        /// </summary>
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor)), Description("Data"), Category("A) Generale")]
        public DateTime Data { get { return getVarDateTime("Data"); } set { setVar("Data", value); } }

        [DisplayName("Ore lavorate"), Description("Numero di ore manodopera"), Category("A) Generale")]
        public Double h { get { return getVarD("h"); } set { setVar("h", value); } }
        [DisplayName("Costo manodopera"), Description("costo totale manodopera"), Category("A) Generale")]
        public Double costoh { get { return getVarD("costoh"); } set { setVar("costoh", value); } }
        [DisplayName("Pagamento manodopera"), Description("pagamento manodopera"), Category("A) Generale")]
        public Double pagh { get { return getVarD("pagh"); } set { setVar("pagh", value); } }

        [DisplayName("Costo materiali"), Description("costo totale materiali"), Category("A) Generale")]
        public Double costoMat { get { return getVarD("costoMat"); } set { setVar("costoMat", value); } }
        [DisplayName("Pagamento materiali"), Description("pagamento materiali"), Category("A) Generale")]
        public Double pagMat { get { return getVarD("pagMat"); } set { setVar("pagMat", value); } }

        [DisplayName("Costo attrezzature"), Description("costo totale attrezzature"), Category("A) Generale")]
        public Double costoAtt { get { return getVarD("costoAtt"); } set { setVar("costoAtt", value); } }
        [DisplayName("Pagamento attrezzatura"), Description("pagamento attrezzatura"), Category("A) Generale")]
        public Double pagAtt { get { return getVarD("pagAtt"); } set { setVar("pagAtt", value); } }

        [DisplayName("Costo lavori"), Description("costo totale lavori"), Category("A) Generale")]
        public Double costoLav { get { return getVarD("costoLav"); } set { setVar("costoLav", value); } }
        [DisplayName("Pagamento lavori"), Description("pagamento lavori"), Category("A) Generale")]
        public Double pagLav { get { return getVarD("pagLav"); } set { setVar("pagLav", value); } }

        /// <summary>
        /// costo and pagamento have their own setters, so a later edit to a part or to a total is
        /// not recomputed. Only add keeps each total equal to its parts.
        /// </summary>
        [DisplayName("Costo totale"), Description("Costo totale"), Category("A) Generale")]
        public Double costo { get { return getVarD("costo"); } set { setVar("costo", value); } }
        [DisplayName("Pagamento totale"), Description("Pagamento totale"), Category("A) Generale")]
        public Double pagamento { get { return getVarD("pagamento"); } set { setVar("pagamento", value); } }

        [Description("Lavorazioni eseguite nel periodo"), Category("A) Generale")]
        public String Lavorazioni { get { return getVarS("Lavorazioni"); } set { setVar("Lavorazioni", value); } }

        #endregion

    }



}
