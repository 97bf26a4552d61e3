/*
 * Carries only the clicked point as two doubles; unlike the general mouse carriers, it has no
 * button or shift field and no way for a handler to cancel.
 */
namespace AxVDrawLib5
{
    /// <summary>
    /// occurs when left mouse button is clicked
    /// </summary>
    public class _DVdrawEvents_LeftMouseButtonDownEvent
    {
        /// <summary>
        /// the x coordinate of the clicked point in ucs units
        /// </summary>
        public double xpos;
        /// <summary>
        /// the y coordinate of the clicked point in ucs units
        /// </summary>
        public double ypos;
        /// <param name="xpos">the x coordinate of the clicked point in ucs units</param>
        /// <param name="ypos">the y coordinate of the clicked point in ucs units</param>
        public _DVdrawEvents_LeftMouseButtonDownEvent(double xpos, double ypos)
        {
            this.xpos = xpos;
            // Both coordinates are copied as given, with no conversion or rounding.
            this.ypos = ypos;
        }
    }
}
