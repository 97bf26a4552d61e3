/*
 * Pairs the property-grid item being left with the one being selected, each named by a component
 * type name and a property name, plus a writable cancel flag. The constructor only copies its five
 * arguments and checks nothing, so it does not ensure that the old and new pairs differ or that
 * either pair is non-null. Handlers should not assume those strings are set.
 */
namespace AxVDrawLib5
{
    /// <summary>
    /// Occurs when a new Grid Item is selected
    /// </summary>
    public class _DVdrawEvents_SelectedGridItemChangedEvent
    {
        /// <summary>
        /// the type name of the old component
        /// </summary>
        public string oldComponentTypeName;
        /// <summary>
        /// the name of the  property that was selected before
        /// </summary>
        public string oldPropertyName;
        /// <summary>
        /// the type name of the new component 
        /// </summary>
        public string newComponentTypeName;
        /// <summary>
        /// the name of the new selected item
        /// </summary>
        public string newPropertyName;
        /// <summary>
        /// have to set to true if you want to cancel the selection correspond to the new item
        /// </summary>
        public bool cancel;
        /// <param name="oldComponentTypeName">the type name of the old component</param>
        /// <param name="oldPropertyName">the name of the  property that was selected before</param>
        /// <param name="newComponentTypeName">the type name of the new component </param>
        /// <param name="newPropertyName">the name of the new selected item</param>
        /// <param name="cancel">have to set to true if you want to cancel the selection correspond to the new item</param>
        public _DVdrawEvents_SelectedGridItemChangedEvent(string oldComponentTypeName, string oldPropertyName, string newComponentTypeName, string newPropertyName, bool cancel)
        {
            this.oldComponentTypeName = oldComponentTypeName;
            this.oldPropertyName = oldPropertyName;
            this.newComponentTypeName = newComponentTypeName;
            this.newPropertyName = newPropertyName;
            // cancel is a bool here, unlike the short cancel fields of most other carriers in this
            // namespace, so handlers assign true or false rather than a number.
            this.cancel = cancel;
        }
    }
}
