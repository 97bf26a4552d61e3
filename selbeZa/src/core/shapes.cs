namespace selbeZa.core
{
    /// <summary>
    /// contorni delle forme delle sezioni (coordinate nel piano XY, z = 0)
    /// </summary>
    public static class shapes
    {
        /// <summary>
        /// contorno della sezione ovoidale di diametro D (stessa unità di D), dal fondo in senso antiorario
        /// </summary>
        public static point3D[] calcCoordsOvoidale(double D)
        {
            sezOvoid sez = new sezOvoid();
            sez.D = D;
            point2D[] pts = sez.getPoints();
            point3D[] coords = new point3D[pts.Length];
            for (int i = 0; i < pts.Length; i++)
                coords[i] = new point3D(pts[i].x, pts[i].y, 0);
            return coords;
        }
    }
}
