/*
 * Reports a property change by name with only its previous value; the new value has no field here,
 * so this carrier alone cannot show what the property became.
 */
namespace AxVDrawLib5
{
    /// <summary>
    /// Occurs when value of the property is changed
    /// </summary>
    public class _DVdrawEvents_PropertyValueChangedEvent
    {
        /// <summary>
        /// The name of the property whose value is changed
        /// </summary>
        public string propertyName;
        /// <summary>
        /// the old value of the property
        /// </summary>
        public object oldValue;

        /// <param name="propertyName">The name of the property whose value is changed</param>
        /// <param name="oldValue">the old value of the property</param>
        public _DVdrawEvents_PropertyValueChangedEvent(string propertyName, object oldValue)
        {
            this.propertyName = propertyName;
            // oldValue is typed object, so value types arrive boxed and must be cast back by the
            // handler.
            this.oldValue = oldValue;
        }
    }
}
