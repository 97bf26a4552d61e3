using System;
using System.Collections.Generic;

namespace selbeZa.core
{
    /// <summary>
    /// polilinea piana (vertici in ordine)
    /// </summary>
    public class polyline2D
    {
        public List<point2D> points = new List<point2D>();
    }
}
