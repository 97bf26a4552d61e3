/*
 * A chamber element in the distribution flow hierarchy that adds no state or behaviour of its own.
 * The component-only constructor passes index 0, and init runs only through the three-argument
 * constructor when bInit is true.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Design;
using System.Security.Cryptography;
using System.Windows;

namespace selbeZa
{
    public class csiDistributionChamberElement : csiDistributionFlowElement
    {
        public csiDistributionChamberElement(csiComponent component) : base(component, 0)
        {
        }
        public csiDistributionChamberElement(csiComponent component, int index) : base(component, index)
        {
        }
        public csiDistributionChamberElement(csiComponent component, int index, Boolean bInit) : base(component, index)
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
