using System;

namespace selbeZa.core
{
    /// <summary>
    /// georeferenziazione di un raster (world file): dimensione del pixel, rotazioni e coordinate del primo pixel
    /// </summary>
    public class worldData
    {
        public double A, D, B, E, C, F;
    }
}
