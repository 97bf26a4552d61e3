using System;

namespace vdControls
{
    /// <summary>
    /// Delegate for changing coordinate strings
    /// </summary>
    public delegate void ChangeCoordEventHandler(short stype, double x, double y, double z, ref string NewString);

}
