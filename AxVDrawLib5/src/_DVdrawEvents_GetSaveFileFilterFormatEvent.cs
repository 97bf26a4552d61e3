/*
 * Mirrors the open-filter carrier for saving: one public fileFilterFormats string that a handler
 * can replace, with the change visible to whoever keeps this instance.
 */
namespace AxVDrawLib5
{
    /// <summary>
    /// Occurs when the dialog for saving file is about to popup. to query for supported file filter
    /// </summary>
    public class _DVdrawEvents_GetSaveFileFilterFormatEvent
    {
        /// <summary>
        /// all acceptable file format list that can be saved within vdrawcontrol and its components 
        /// </summary>
        public string fileFilterFormats;
        /// <param name="fileFilterFormats">all acceptable file format list that can be saved within vdrawcontrol and its components</param>
        public _DVdrawEvents_GetSaveFileFilterFormatEvent(string fileFilterFormats)
        {
            // Copied unchanged; nothing trims, splits or validates the list.
            this.fileFilterFormats = fileFilterFormats;
        }
    }
}
