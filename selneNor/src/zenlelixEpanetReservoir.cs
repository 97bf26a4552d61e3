/*
 * Represents an EPANET reservoir node. Its head settings are stored as named variables, and its
 * result values are read back from the same store. The static add builds a fully initialised
 * reservoir and registers it with the component. The overrides supply its type identity, icon,
 * tooltip, chart list and copy/paste columns. The chart modes 1 to 4 follow the order of the names
 * in getChartList.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using selneNor.dataCore;
using selneNor.core;

namespace selneNor
{
    [Serializable()]
    public class zenlelixEpanetReservoir : zenlelixEpanetNode
    {
        #region EPANETReservoir
        /// <summary>
        /// Unlike the indexed constructor, this one does not call init. It is the one add uses.
        /// </summary>
        public zenlelixEpanetReservoir(zenlelixComponent component) : base(component) { }
        public zenlelixEpanetReservoir(zenlelixComponent component, int index) : base(component, index) { init(); }
        public override void setDefault()
        {
            base.setDefault();

        }   // end SetDefault
        public override void init()
        {

            base.init();
        }   // end init
        // ritorna il identificativo dell'Object
        public override string objectName() { return "EpanetReservoir"; }
        // ritorna il identificativo della lista dell'Object
        public override string objectListName() { return "EpanetReservoir"; }
        // aggiorna il tipo di Object
        public override int zenlelixType() { return (int)zenlelixObjType.tObjNot.EpanetReservoir; }
        // restituisce l'icona/simbolo dell'objetto
        public override int getIcon(int mode) { return 0x124; }
        // restituisce il descrittore dell'objetto
        public override string getTooltip(selneNor.zenlelixDrawMode mode)
        {
            string str;
            // For example, a reservoir named R1 with a head of 10 shows "Reservoir.R1" and "Head:
            // 10". With a head of 12.5 the second line reads "Head: 12.5", because "0.##" drops
            // trailing zeros.
            str = "Reservoir." + Name;
            str = str + "\nHead: " + TotaleHead.ToString("0.##");
            return str;
        }
        public static zenlelixEpanetReservoir add(
            zenlelixComponent component,
            string Name,
            double X, double Y,
            string Description,
            string Tag,
            double TotaleHead,
            string HeadPattern)
        {
            // The data row is created before setDefault and before the setters run, since each
            // property writes through setVar. Caller values are assigned after setDefault so they
            // are not overwritten by defaults.
            zenlelixEpanetReservoir newObject = new zenlelixEpanetReservoir(component);
            newObject.createDataRow();
            newObject.setDefault();
            newObject.Name			= Name;
            newObject.X				= X;
            newObject.Y				= Y;
            newObject.Description	= Description;
            newObject.Tag			= Tag;
            newObject.TotaleHead    = TotaleHead;
            newObject.HeadPattern   = HeadPattern;
            // 
            component.addNewObject(newObject);
            // 
            return newObject;
        }
        // restituisce la lista di grafici disponibili
        public override string[] getChartList() { return new string[] { "NetInflow", "Elevation", "Pressure", "Quality" }; }
        // resituisce il grafico richiesto
        public override zenlelixChartData getChartData(selneNor.zenlelixChartMode mode)
        {
            zenlelixChartData data = null;
            // The mode numbers match getChartList positions: 1 NetInflow, 2 Elevation, 3 Pressure,
            // 4 Quality. Any other mode returns null.
            if (mode.mode == 1) data = component.getSimulChartData(mode, this, "NetInflow");
            else if (mode.mode == 2) data = component.getSimulChartData(mode, this, "Elevation");
            else if (mode.mode == 3) data = component.getSimulChartData(mode, this, "Pressure");
            else if (mode.mode == 4) data = component.getSimulChartData(mode, this, "Quality");
            return data;
        }
        // verifica e corregge il comando prima che venga processato
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac) {
            // Only copy/paste commands are changed here. Copying and pasting a table both use the
            // same column list, so pasted data lines up with copied data. Every other command is
            // returned unchanged.
            if (ac.cmd == (int)zenlelixActionCommand.mode.COPYPASTE) {
                if (ac.mode == (int)zenlelixActionCommand.copyPasteMode.COPYTABLE)
                    ac.columns = "Name;X;Y;Elevation";
                else if (ac.mode == (int)zenlelixActionCommand.copyPasteMode.PASTETABLE)
                    ac.columns = "Name;X;Y;Elevation";
            }
            return ac;
        }
        #endregion
        #region Properties
        //==============================================================================
        // 
        // Dati Comuni a Epanet
        // 
        //==============================================================================
        // TOTALE HEAD
        [Category("A) General"),
        DisplayName("Totale Head"),
        Description("Totale Head"),
        selneNor.core.SdMAttribute(uSdM.m, uSdM.ft),
        TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double TotaleHead {
            // Written to the tooltip with up to two decimals.
            get { return getVarD("TotaleHead"); }
            set { setVar("TotaleHead", value); }
        }
        // HEAD PATTERN
        [Category("A) General"),
        DisplayName("Head Pattern"),
        Description("Head Pattern")]
        public string HeadPattern {
            get { return getVarS("HeadPattern"); }
            set { setVar("HeadPattern", value); }
        }
        // NET INFLOW
        [Category("B) Results"),
        DisplayName("Net Inflow"),
        Description("Net Inflow")]
        public double NetInflow {
            // NetInflow and ActualElevation have no setter, so they can only be filled in by code
            // that writes the variables directly.
            get { return getVarD("NetInflow"); }
        }
        // ACTUAL ELEVATION
        [Category("B) Results"),
        DisplayName("Elevation"),
        Description("Elevation")]
        public double ActualElevation {
            get { return getVarD("ActualElevation"); }
        }
        #endregion
    }
}
