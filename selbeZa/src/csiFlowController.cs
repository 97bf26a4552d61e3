/*
 * Adds no state or behaviour to csiDistributionFlowElement. Each constructor passes the component
 * and index to the base, using index 0 when none is given. The three-argument form calls init only
 * when bInit is true. init and setDefault just run the base versions.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Design;
using System.Security.Cryptography;
using System.Windows;

namespace selbeZa
{
    public class csiFlowController : csiDistributionFlowElement
    {
        public csiFlowController(csiComponent component) : base(component, 0)
        {
        }
        public csiFlowController(csiComponent component, int index) : base(component, index)
        {
        }
        public csiFlowController(csiComponent component, int index, Boolean bInit) : base(component, index)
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
