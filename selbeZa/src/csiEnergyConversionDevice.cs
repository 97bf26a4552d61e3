/*
 * Defines a distribution flow element that adds no behaviour of its own: its constructors pass the
 * component and index to the base class, and its overrides defer to the base.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Design;
using System.Security.Cryptography;
using System.Windows;

namespace selbeZa
{
    public class csiEnergyConversionDevice : csiDistributionFlowElement
    {
        /// <summary>
        /// The index is fixed at 0 here.
        /// </summary>
        public csiEnergyConversionDevice(csiComponent component) : base(component, 0)
        {
        }
        public csiEnergyConversionDevice(csiComponent component, int index) : base(component, index)
        {
        }
        public csiEnergyConversionDevice(csiComponent component, int index, Boolean bInit) : base(component, index)
        {
            // init runs here only when bInit is true, and only after the base constructor has
            // finished.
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
