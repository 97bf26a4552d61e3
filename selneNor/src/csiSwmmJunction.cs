/*
 * Defines the junction node kind of the SWMM network. Each numeric property reads and writes a
 * named field of the object's data row through getVarD and setVar, and carries its metric and
 * imperial unit pair. The static add method builds a complete junction and registers it with the
 * component. csiSwmmLink looks up its Inlet and Outlet names among objects of this type, 1001,
 * before it tries other node types.
 */
using System.ComponentModel;
using static selneNor.core;

namespace selneNor {
    public class csiSwmmJunction : csiSwmmNode {
        /// <summary>
        /// Unlike the indexed constructor, this one does not call init, so add can create the data
        /// row and apply defaults itself.
        /// </summary>
        public csiSwmmJunction(csiComponent component) : base(component) {
        }
        /// <summary>
        /// Binds the object to an existing row at index, then runs init so references are resolved
        /// before use.
        /// </summary>
        public csiSwmmJunction(csiComponent component, int index) : base(component, index) {
            init();
        }

        /// <summary>
        /// The unit pair tells the unit conversion that this value is a length in metres or feet.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft )]  // Data Units - Add to all number properties with definition of the property Units
        [DisplayName("Invert El.")]
        [Description("Invert Elevation")]
        [CategoryAttribute("A) General")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double InvertEl
        {
            get { return getVarD("InvertEl"); }
            set { setVar("InvertEl", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]  // Data Units - Add to all number properties with definition of the property Units
        [DisplayName("Max. Depth")]
        [Description("Max. Depth")]
        [CategoryAttribute("A) General")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double MaxDepth
        {
            get { return getVarD("MaxDepth"); }
            set { setVar("MaxDepth", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]  // Data Units - Add to all number properties with definition of the property Units
        [DisplayName("Initial Depth")]
        [Description("Initial Depth")]
        [CategoryAttribute("A) General")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double InitialDepth
        {
            get { return getVarD("InitialDepth"); }
            set { setVar("InitialDepth", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]  // Data Units - Add to all number properties with definition of the property Units
        [DisplayName("Surcharge Depth")]
        [Description("Surcharge Depth")]
        [CategoryAttribute("A) General")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SurchargeDepth
        {
            get { return getVarD("SurchargeDepth"); }
            set { setVar("SurchargeDepth", value); }
        }

        /// <summary>
        /// Area uses square units, unlike the length properties above.
        /// </summary>
        [SdM(uSdM.mq, uSdM.ftsq)]  // Data Units - Add to all number properties with definition of the property Units
        [DisplayName("Ponded Area")]
        [Description("Ponded Area")]
        [CategoryAttribute("A) General")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double PondedArea
        {
            get { return getVarD("PondedArea"); }
            set { setVar("PondedArea", value); }
        }

        public override void setDefault() {
            base.setDefault();
        }
        public override void init() {
            base.init();
        }
        public override string objectName() {
            return "SwmmJunction";
        }
        public override string objectListName() {
            return "SwmmJunctions";
        }

        /// <summary>
        /// Type code 1001 is the first type csiSwmmLink searches when it resolves node names, and
        /// the type its setLocation snaps line ends to.
        /// </summary>
        public override int csiType() {
            return 1001;
        }
        public override int getIcon(int mode) {
            return 1239;
        }

        /// <summary>
        /// X and Y are passed on to csiSwmmNode's properties; the remaining values are stored in
        /// this object's own fields.
        /// </summary>
        public static csiSwmmJunction add(csiComponent component, string Name, double X, double Y, string Description, string Tag,
            double InvertEl, double MaxDepth, double InitialDepth, double SurchargeDepth, double PondedArea) {
            csiSwmmJunction obj = new csiSwmmJunction(component);
            // The row is created first because every setter below writes into it through setVar.
            obj.createDataRow();
            // Defaults go in before the arguments so that each argument overwrites its default.
            obj.setDefault();

            obj.Name = Name;
            obj.X = X;
            obj.Y = Y;
            obj.Description = Description;
            obj.Tag = Tag;
            obj.InvertEl = InvertEl;
            obj.MaxDepth = MaxDepth;
            obj.InitialDepth = InitialDepth;
            obj.SurchargeDepth = SurchargeDepth;
            obj.PondedArea = PondedArea;
            // The junction is registered only after all fields are filled, so the component
            // receives a complete object.
            component.addNewObject(obj);
            return obj;
        }
        public override string getTooltip(csiDrawMode mode) {
            string tooltip;
            tooltip = "Junction." + Name;
            return tooltip;
        }
    }

}
