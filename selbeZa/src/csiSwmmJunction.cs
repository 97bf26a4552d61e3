/*
 * Defines a junction node type that adds invert elevation, maximum, initial and surcharge depths
 * and ponded area to what csiSwmmNode provides, each kept as a named double through getVarD and
 * setVar. The static add creates the data row and applies defaults. It then sets the name,
 * position, description, tag and the five values in turn, so the caller's values replace the
 * defaults, and registers the junction only at the end. The tooltip and type code come from a
 * fixed prefix and csiCodeOT.
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiSwmmJunction : csiSwmmNode
    {
        public csiSwmmJunction(csiComponent component)
            : base(component)
        {
        }

        /// <summary>
        /// The index constructor always runs init, the bInit overload lets the caller skip it, and
        /// the single-argument constructor used by add never runs it.
        /// </summary>
        public csiSwmmJunction(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiSwmmJunction(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
            {
                init();
            }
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
            return "SwmmJunction";
        }

        public override string objectListName()
        {
            return "SwmmJunctions";
        }

        public override int csiType()
        {
            return csiCodeOT.OT_SWMM_JUNCTION;
        }

        public override int getIcon(int mode)
        {
            if (mode == 1)
                return csiResources.ICON_SWM_JUNCTION_NODE;
            else
                return csiResources.ICON_SWM_JUNCTION_NODE;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            return "Junction." + Name;
        }

        /// <summary>
        /// Registration with the component comes last, so the component receives the junction only
        /// after every field has been written to its data row.
        /// </summary>
        public static csiSwmmJunction add(csiComponent component, string Name, double X, double Y, string Description, 
                        string Tag, double InvertEl, double MaxDepth, double InitialDepth, double SurchargeDepth, double PondedArea)
        {
            csiSwmmJunction d = new csiSwmmJunction(component);
            d.createDataRow();
            d.setDefault();
            d.Name = Name;
            d.X = X;
            d.Y = Y;
            d.Description = Description;
            d.Tag = Tag;
            d.InvertEl = InvertEl;
            d.MaxDepth = MaxDepth;
            d.InitialDepth = InitialDepth;
            d.SurchargeDepth = SurchargeDepth;
            d.PondedArea = PondedArea;
            component.addNewObject(d);
            return d;
        }

        /// <summary>
        /// Each of these properties reads and writes the named variable with the same name as the
        /// property. DisplayName, Description and Category set how the property editor labels and
        /// groups it, and selneNorDoubleConverter is the converter it uses.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Invert El.")]
        [Description("Invert Elevation")]
        [Category("A) General")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double InvertEl
        {
            get { return getVarD("InvertEl"); }
            set { setVar("InvertEl", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Max. Depth")]
        [Description("Max. Depth")]
        [Category("A) General")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double MaxDepth
        {
            get { return getVarD("MaxDepth"); }
            set { setVar("MaxDepth", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Initial Depth")]
        [Description("Initial Depth")]
        [Category("A) General")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double InitialDepth
        {
            get { return getVarD("InitialDepth"); }
            set { setVar("InitialDepth", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Surcharge Depth")]
        [Description("Surcharge Depth")]
        [Category("A) General")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SurchargeDepth
        {
            get { return getVarD("SurchargeDepth"); }
            set { setVar("SurchargeDepth", value); }
        }
        /// <summary>
        /// Ponded Area carries a different SdMAttribute pair from the four elevation and depth
        /// values above it.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Ponded Area")]
        [Description("Ponded Area")]
        [Category("A) General")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double PondedArea
        {
            get { return getVarD("PondedArea"); }
            set { setVar("PondedArea", value); }
        }
    }

}
