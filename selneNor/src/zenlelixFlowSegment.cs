/*
 * Flow element that adds nothing to its base class: constructors pass the component and an index
 * (0 if omitted) to the base, and init and setDefault just call the base versions.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Design;
using System.Security.Cryptography;
using System.Windows;

namespace selneNor
{
    public class zenlelixFlowSegment : zenlelixDistributionFlowElement
    {
        public zenlelixFlowSegment(zenlelixComponent component) : base(component, 0)
        {
        }
        public zenlelixFlowSegment(zenlelixComponent component, int index) : base(component, index)
        {
        }
        /// <summary>
        /// Only this overload can run init while constructing, and only when bInit is true; the
        /// other two leave init to the caller.
        /// </summary>
        public zenlelixFlowSegment(zenlelixComponent component, int index, Boolean bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
    }
}
