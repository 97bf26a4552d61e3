using System;
using System.Data.SqlClient;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Design;
using System.Security.Cryptography;
using System.Windows;

namespace selbeZa
{
    public class csiDistributionFlowElement : csiDistributionElement
    {
        public csiDistributionFlowElement(csiComponent component) : base(component, 0)
        {
        }
        public csiDistributionFlowElement(csiComponent component, int index) : base(component, index)
        {
        }
        public csiDistributionFlowElement(csiComponent component, int index, Boolean bInit) : base(component, index)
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
