/*
 * Holds the single public string fileFilterFormats; a handler can append to it or replace it, and
 * the caller holding this instance sees the result.
 */
namespace AxVDrawLib5
{
    /// <summary>
    /// Occurs when open file dialog is about to popup. to query for supported file filter
    /// </summary>
    public class _DVdrawEvents_GetOpenFileFilterFormatEvent
    {
        /// <summary>
        /// all acceptable file format list that can be opened within vdrawcontrol and its components 
        /// </summary>
        public string fileFilterFormats;
        /// <param name="fileFilterFormats">all acceptable file format list that can be opened within vdrawcontrol and its components</param>
        public _DVdrawEvents_GetOpenFileFilterFormatEvent(string fileFilterFormats)
        {
            // Stored as given, so a null argument stays null.
            this.fileFilterFormats = fileFilterFormats;
        }
    }
}
