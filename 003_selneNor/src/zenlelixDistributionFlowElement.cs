using System;
using System.Data.SqlClient;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Design;
using System.Security.Cryptography;
using System.Windows;

namespace selneNor
{
    public class zenlelixDistributionFlowElement : zenlelixDistributionElement
    {
        public zenlelixDistributionFlowElement(zenlelixComponent component) : base(component, 0)
        {
        }
        public zenlelixDistributionFlowElement(zenlelixComponent component, int index) : base(component, index)
        {
        }
        public zenlelixDistributionFlowElement(zenlelixComponent component, int index, Boolean bInit) : base(component, index)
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
        public virtual double getXe()
        {
            return 0.0;
        }
        public virtual double getYe()
        {
            return 0.0;
        }
    }
}
