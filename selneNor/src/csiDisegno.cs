/*
 * Describes a drawing object on top of csiObject. Its init and setDefault only call the base
 * versions, so all of its state comes from csiObject.
 */
using System;

namespace selneNor
{
    public class csiDisegno : csiObject
    {
        /// <summary>
        /// Without an index argument, the object is created at index 0.
        /// </summary>
        public csiDisegno(csiComponent component) : base(component, 0) { }
        public csiDisegno(csiComponent component, int index) : base(component, index) { }
        public csiDisegno(csiComponent component, int index, bool bInit) : base(component, index) 
        {
            // init runs here only when bInit is true; the other constructors leave it to the
            // caller.
            if (bInit)
                init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override String objectName()
        {
            return "Disegno";
        }
        public override String objectListName()
        {
            return "Disegni";
        }
        public override int csiType()
        {
            return 159;
        }
        // DISPLAY
        public override void draw(csiDrawMode mode)
        {
        }
    }
}
