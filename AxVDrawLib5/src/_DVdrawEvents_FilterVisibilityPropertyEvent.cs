/*
 * Works like the readonly filter carrier but for visibility: the component type name and property
 * name identify the grid entry, and isvisible holds the current answer.
 */
namespace AxVDrawLib5
{
    /// <summary>
    /// Occurs when filtering is applied for visibility of any property in any component
    /// </summary>
    public class _DVdrawEvents_FilterVisibilityPropertyEvent
    {
        /// <summary>
        /// the type name of the component
        /// </summary>
        public string componentTypeName;
        /// <summary>
        /// the name of the property that filtering will be done for
        /// </summary>
        public string propertyName;
        /// <summary>
        /// the output result of filter it can override
        /// </summary>
        public bool isvisible;
        /// <param name="componentTypeName">the type name of the component</param>
        /// <param name="propertyName">the name of the property that filtering will be done for</param>
        /// <param name="isvisible">the output result of filter it can override</param>
        public _DVdrawEvents_FilterVisibilityPropertyEvent(string componentTypeName, string propertyName, bool isvisible)
        {
            this.componentTypeName = componentTypeName;
            this.propertyName = propertyName;
            // A handler that leaves isvisible alone keeps the value passed in; writing to it on
            // this shared instance changes what the caller later reads.
            this.isvisible = isvisible;
        }
    }
}
