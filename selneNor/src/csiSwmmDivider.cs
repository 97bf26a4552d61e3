namespace selneNor {
    public class csiSwmmDivider : csiSwmmNode {
        /// <summary>
        /// Unlike the indexed constructor, this one does not call init(); add() builds through this
        /// constructor.
        /// </summary>
        public csiSwmmDivider(csiComponent component) : base(component) {
        }
        public csiSwmmDivider(csiComponent component, int index) : base(component, index) {
            init();
        }
        public override void setDefault() {
            base.setDefault();
        }
        public override void init() {
            base.init();
        }
        public override string objectName() {
            return "SwmmDivider";
        }
        public override string objectListName() {
            return "SwmmDividers";
        }

        public override int csiType() {
            return 1008;
        }
        public override int getIcon(int mode) {
            return 1241;
        }

        /// <summary>
        /// The object is given a data row and defaults first, so the name, coordinates, description
        /// and tag passed in overwrite those defaults. It is added to the component only after
        /// every field is set.
        /// </summary>
        public static csiSwmmDivider add(csiComponent component, string Name, double X, double Y, string Description, string Tag) {
            csiSwmmDivider obj = new csiSwmmDivider(component);
            obj.createDataRow();
            obj.setDefault();

            obj.Name = Name;
            obj.X = X;
            obj.Y = Y;
            obj.Description = Description;
            obj.Tag = Tag;

            component.addNewObject(obj);
            return obj;
        }
        /// <summary>
        /// The mode is ignored: a divider named "D1" always gives "Divider.D1".
        /// </summary>
        public override string getTooltip(csiDrawMode mode) {
            string tooltip;
            tooltip = "Divider." + Name;
            return tooltip;
        }
    }

}
