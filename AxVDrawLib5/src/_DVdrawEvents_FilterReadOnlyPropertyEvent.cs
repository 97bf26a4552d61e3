/*
 * Carries one property-grid filter query: the component type name and property name being asked
 * about, plus a readonly answer already filled in. All three fields are public and writable, so a
 * handler that receives this instance can overwrite isreadonly, and the caller holding the same
 * reference reads the changed value.
 */
namespace AxVDrawLib5
{
    /// <summary>
    /// Occurs when filtering is applied for readonly status of any property in any component
    /// </summary>
    public class _DVdrawEvents_FilterReadOnlyPropertyEvent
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
        public bool isreadonly;
        /// <param name="componentTypeName">the type name of the component</param>
        /// <param name="propertyName">the name of the property that filtering will be done for</param>
        /// <param name="isreadonly">the output result of filter it can override</param>
        public _DVdrawEvents_FilterReadOnlyPropertyEvent(string componentTypeName, string propertyName, bool isreadonly)
        {
            this.componentTypeName = componentTypeName;
            this.propertyName = propertyName;
            // The incoming value is the answer before any handler runs; leaving it untouched keeps
            // that answer.
            this.isreadonly = isreadonly;
        }
    }
}
