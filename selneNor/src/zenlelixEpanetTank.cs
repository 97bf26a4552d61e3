/*
 * Represents an EPANET tank node. It holds levels, elevation, diameter, minimum volume, volume
 * curve name and mixing model as named variables, plus the result values NetInflow and
 * ActualElevation. The static add creates the data row, applies defaults, copies the caller's
 * values and registers the tank with the component. The other overrides give the type identity,
 * icon, a name-only tooltip, four simulation charts and the copy/paste column list. Mixing is
 * limited to the EPANET mixing models by a nested drop-down converter.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using selneNor.dataCore;
using selneNor.core;

namespace selneNor
{
    [Serializable()]
    public class zenlelixEpanetTank : zenlelixEpanetNode
    {
        #region EPANETTank
        /// <summary>
        /// Does not call init, unlike the indexed constructor. The add factory uses this one.
        /// </summary>
        public zenlelixEpanetTank(zenlelixComponent component) : base(component) { }
        public zenlelixEpanetTank(zenlelixComponent component, int index) : base(component, index) { init(); }
        public override void setDefault()
        {
            base.setDefault();
        }   // end SetDefault
        public override void init()
        {
            base.init();
        }   // end init
        // ritorna il identificativo dell'Object
        public override string objectName() { return "EpanetTank"; }
        // ritorna il identificativo della lista dell'Object
        public override string objectListName() { return "EpanetTank"; }
        // aggiorna il tipo di Object
        public override int zenlelixType() { return (int)zenlelixObjType.tObjNot.EpanetTank; }
        // restituisce l'icona/simbolo dell'objetto
        public override int getIcon(int mode) { return 0x124; }
        // restituisce il descrittore dell'objetto
        public override string getTooltip(selneNor.zenlelixDrawMode mode)
        {
            string str;
            // For example, a tank named T1 shows "Tank.T1". No levels or other values are shown.
            str = "Tank." + Name;
            return str;
        }
        public static zenlelixEpanetTank add(
            zenlelixComponent component,
            string Name,
            double X, double Y,
            string Description,
            string Tag)
        {
            // The data row must exist before setDefault and the setters, because all of them store
            // through setVar. Defaults come first so that the arguments override them.
            zenlelixEpanetTank newObject = new zenlelixEpanetTank(component);
            newObject.createDataRow();
            newObject.setDefault();
            newObject.Name			= Name;
            newObject.X				= X;
            newObject.Y				= Y;
            newObject.Description	= Description;
            // The mixing model is set here after defaults, so a new tank always starts with
            // "Complete Mixing". This does not rely on getCheckString's fallback to the first list
            // entry.
            newObject.Mixing        = "Complete Mixing";
            newObject.Tag			= Tag;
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
            // Mode numbers 1 to 4 pick NetInflow, Elevation, Pressure and Quality in getChartList
            // order. Any other mode gives null.
            if (mode.mode == 1) data = component.getSimulChartData(mode, this, "NetInflow");
            else if (mode.mode == 2) data = component.getSimulChartData(mode, this, "Elevation");
            else if (mode.mode == 3) data = component.getSimulChartData(mode, this, "Pressure");
            else if (mode.mode == 4) data = component.getSimulChartData(mode, this, "Quality");
            return data;
        }
        // verifica e corregge il comando prima che venga processato
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac) {
            // For copy and paste of tables, the columns are fixed to Name, X, Y and Elevation, so
            // a pasted table must keep that order. Non-copy/paste commands pass through unchanged.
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
        // INITIAL LEVEL
        [Category("A) General"),
        DisplayName("Initial Level"),
        Description("Initial Level"),
        selneNor.core.SdMAttribute(uSdM.m, uSdM.ft),
        TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double InitialLevel {
            get { return getVarD("InitialLevel"); }
            set { setVar("InitialLevel", value); }
        }
        // MINIMUM LEVEL
        [Category("A) General"),
        DisplayName("Minimum Level"),
        Description("Minimum Level"),
        selneNor.core.SdMAttribute(uSdM.m, uSdM.ft),
        TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double MinimumLevel {
            get { return getVarD("MinimumLevel"); }
            set { setVar("MinimumLevel", value); }
        }
        // MAXIMUM LEVEL
        [Category("A) General"),
        DisplayName("Maximum Level"),
        Description("Maximum Level"),
        selneNor.core.SdMAttribute(uSdM.m, uSdM.ft),
        TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double MaximumLevel {
            get { return getVarD("MaximumLevel"); }
            set { setVar("MaximumLevel", value); }
        }
        // ELEVATION
        [Category("A) General"),
        DisplayName("Elevation"),
        Description("Elevation")
        , selneNor.core.SdMAttribute(uSdM.m, uSdM.ft), TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double Elevation {
            // This is the Elevation used by the copy/paste column list. The read-only
            // ActualElevation below is a separate result variable.
            get { return getVarD("Elevation"); }
            set { setVar("Elevation", value); }
        }
        // DIAMETER
        [Category("A) General"),
        DisplayName("Diameter"),
        Description("Diameter"), 
        selneNor.core.SdMAttribute(uSdM.m, uSdM.ft), TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double Diameter {
            get { return getVarD("Diameter"); }
            set { setVar("Diameter", value); }
        }
        // MINIMUM VOLUME
        [Category("A) General"),
        DisplayName("Minimum Volume"),
        Description("Minimum Volume")
        , selneNor.core.SdMAttribute(uSdM.mc, uSdM.cf), TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double MinimumVolume {
            get { return getVarD("MinimumVolume"); }
            set { setVar("MinimumVolume", value); }
        }
        // CURVE
        [Category("A) General"),
        DisplayName("Curve Volume"),
        Description("Curve Volume")]
        public string CurveVolume {
            get { return getVarS("CurveVolume"); }
            set { setVar("CurveVolume", value); }
        }
        // MIXING
        [Category("A) General"),
        DisplayName("Mixing"),
        Description("Mixing")
        , TypeConverter(typeof(objStringConverter))]
        public string Mixing {
            // If the stored value fails getCheckString's check, the first entry of
            // selviRen.EPANET._ListofMixingModels is used instead.
            get { return getCheckString("Mixing", selviRen.EPANET._ListofMixingModels[0]); }
            set { setVar("Mixing", value); }
        }
        // NET INFLOW
        [Category("B) Results"),
        DisplayName("Net Inflow"),
        Description("Net Inflow")]
        public double NetInflow {
            get { return getVarD("NetInflow"); }
        }
        // ACTUAL ELEVATION
        [Category("B) Results"),
        DisplayName("Elevation"),
        Description("Elevation")]
        public double ActualElevation {
            get { return getVarD("ActualElevation"); }
        }
        /// <summary>
        /// Supplies an exclusive drop-down, so the grid accepts only listed models. It is public
        /// here, while the analysis object's converter of the same name is private.
        /// </summary>
        public class objStringConverter : StringConverter {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                // Only the Mixing property gets the model list; any other property using this
                // converter gets null.
                if (context.PropertyDescriptor.Name.Equals("Mixing")) return new StandardValuesCollection(selviRen.EPANET._ListofMixingModels);
                return null;
            }
        }
        #endregion
    }
}
