/*
 * Pairs a fileExtension with a bool bvalid answer; a handler sets bvalid on this shared instance
 * to accept or reject that extension.
 */
namespace AxVDrawLib5
{
    public class _DVdrawEvents_IsValidOpenFormatEvent
    {
        /// <summary>
        /// the extention of the file
        /// </summary>
        public string fileExtension;
        /// <summary>
        /// if the it can be opened within the drawing control
        /// </summary>
        public bool bvalid;

        /// <param name="fileExtension">the extention of the file</param>
        /// <param name="bvalid">if the it can be opened within the drawing control</param>
        public _DVdrawEvents_IsValidOpenFormatEvent(string fileExtension, bool bvalid)
        {
            this.fileExtension = fileExtension;
            // Leaving bvalid untouched keeps the value passed in.
            this.bvalid = bvalid;
        }
    }
}
